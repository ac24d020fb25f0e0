namespace Ralmevex.Valronia.Biz.Common.Inform
{
    /**
     @brief   IDBSizeExceedEventHandler interface.
     @note    interface IDBSizeExceedEventHandler
     */
    public interface IDBSizeExceedEventHandler
    {

        /**
         @brief      Send the mail to administractor.
         @param      language languageType
         @param      myDBFileSize Pkm file size
         @return     result Mail send result.
                        True:Transmitted by email success.
                        False: E-mail delivery failed.
         */
        bool Send( string language, long myDBFileSize );
    }
}
