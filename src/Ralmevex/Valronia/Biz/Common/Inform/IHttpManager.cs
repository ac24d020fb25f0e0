using Ralmevex.Valronia.Biz.Common.SystemMonitor;
namespace Ralmevex.Valronia.Biz.Common.Inform
{
    /**
     @brief   IHttpManager interface.
     @note    interface IHttpManager
     */
    public interface IHttpManager
    {
        /**
         @brief      Create the CSV File Http Request.
         @param      filePath the full path of CSV FIle.
         @return     result The CSV File Http Request.
         */
        HttpRequest CreateCSVFileHttpRequest( string filePath );

        /**
         @brief      Create the Error Log Http Request.
         @param      filePath the full path of Error Log.
         @return     result The Error Log Http Request.
         */
        HttpRequest CreateErrorLogHttpRequest( string filePath );

        /**
         @brief      Create the Http Test Request.
         @param      Url the Url of Test Http.
         @return     result The Http Test Request.
         */
        HttpRequest CreateTestHttpRequest( string Url );

        /**
         @brief      Get the Http Server.
         @param      None
         @return     result The Http Server.
         */
        HttpServer GetHttpServer();

        /**
         @brief      Set the Max Http Request Size.
         @param      size Max Http Request Size.
         @return     None.
         */
        void SetMaxHttpRequestSize( int size );

        /**
         @brief      Get the Max Http Request Size.
         @param      None
         @return     result Max Http Request Size.
         */
        int GetMaxHttpRequestSize();
    }
}
