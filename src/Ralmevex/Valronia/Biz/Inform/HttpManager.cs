/*
 * Keeps one shared HttpManager that builds HttpRequest objects addressed from the HttpServer
 * settings, and that reads and writes the maximum request size in the system settings. Each Create
 * method picks the request subtype and then formats its Url from the SSL flag, a destination host
 * and the server port. The size is stored in kilobytes under a single settings key and read back
 * in bytes, so SetMaxHttpRequestSize and GetMaxHttpRequestSize must keep using the same key.
 * Release disposes the shared HttpServer.
 */
using System;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Setting;

namespace Ralmevex.Valronia.Biz.Inform
{
    public class HttpManager : IHttpManager
    {
        private static volatile HttpManager httpManager;
        private static volatile object objLock = new Object();

        private HttpServer httpServer;

        public HttpManager()
        {
            httpServer = HttpServer.GetInstance();
        }


        /// <summary>
        /// The outer null test skips the lock once the instance exists. The inner test stops two
        /// racing first callers from both constructing it.
        /// </summary>
        public static HttpManager GetInstance()
        {
            if (httpManager == null)
            {
                lock (objLock)
                {
                    if (httpManager == null)
                    {
                        httpManager = new HttpManager();
                    }
                }
            }

            return httpManager;
        }

        public HttpRequest CreateCSVFileHttpRequest(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                throw new GaiaException("入力したパラメータ値が不正", GaiaError.CODE_ERROR, GaiaLevel.DOWN);
            }

            HttpRequest request = new CSVHttpRequest(filePath);

            // The scheme is https when HttpSSLSupport is set and http otherwise. The host is
            // HttpAmountReportDestination, the port follows a colon, and no path is appended.
            request.Url = string.Format(
                httpServer.HttpSSLSupport ? "https://{0}:{1}" : "http://{0}:{1}",
                httpServer.HttpAmountReportDestination, httpServer.HttpPort);

            return request;
        }

        public HttpRequest CreateErrorLogHttpRequest(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                throw new GaiaException("入力したパラメータ値が不正", GaiaError.CODE_ERROR, GaiaLevel.DOWN);
            }

            HttpRequest request = new ErrorLogHttpRequest(filePath);

            request.Url = string.Format(
                httpServer.HttpSSLSupport ? "https://{0}:{1}" : "http://{0}:{1}",
                httpServer.HttpErrorLogDestination, httpServer.HttpPort);

            return request;
        }

        /// <summary>
        /// Unlike the other two builders, the caller supplies the host here, and it is not checked
        /// for null or empty.
        /// </summary>
        public HttpRequest CreateTestHttpRequest(string Url)
        {
            TestHttpRequest request = new TestHttpRequest();

            request.Url = string.Format(
                httpServer.HttpSSLSupport ? "https://{0}:{1}" : "http://{0}:{1}",
                Url, httpServer.HttpPort);

            return request;
        }

        public HttpServer GetHttpServer()
        {
            return httpServer;
        }

        /// <summary>
        /// 送信するHttpServerの上限値を設定する。単位はKb。
        /// </summary>
        public void SetMaxHttpRequestSize(int size) 
        {
            if (size <= 0)
            {
                throw new GaiaException("Setting http maxsize not valid",
                                        GaiaError.CODE_ERROR,
                                        GaiaLevel.DEV);
            }

            SettingFactory sf = SettingFactory.GetInstance();
            ISetting si = sf.GetComponent();
            // Stores the kilobyte count exactly as given; for example, 50 is saved as the text 50.
            si.SetSystemSetting("MaxHttpReuestSize", size.ToString());
          
        }


        /// <summary>
        /// 送信するHttpServerの上限値を取得する。単位はbyte。
        /// </summary>
        public int GetMaxHttpRequestSize()
        {
            SettingFactory sf = SettingFactory.GetInstance();
            ISetting si = sf.GetComponent();
            string strSize = si.GetSystemSetting("MaxHttpReuestSize");
            
            // Converts kilobytes to bytes, so a stored 50 gives 51200. A missing or non-numeric
            // value makes Int32.Parse throw, and the catch then returns 102400, which is 100 KB.
            try
            {
                return Int32.Parse(strSize) * 1024;
            }
            catch
            {
                return 102400;
            }
        }

        internal void Release()
        {
            httpServer.Dispose();
        }   
    }
}
