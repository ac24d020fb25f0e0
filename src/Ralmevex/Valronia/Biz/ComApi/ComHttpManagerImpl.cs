/*
 * Process-wide singleton that sends HEAD, GET and POST requests. Each public overload fills in
 * UTF-8 or null post data and passes everything to GetHtml, which builds a new ComHttpEntity for
 * each call. Requests therefore share nothing except the default encoding.
 */
using System.Collections.Generic;
using System.Text;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.ComApi
{
    /// <summary>
    /// Http通信管理のクラス
    /// </summary>
    public class ComHttpManagerImpl : IComHttpManager
    {
        #region Singleton

        /// <summary>
        /// Http通信管理のインスタンス。
        /// </summary>
        private static volatile ComHttpManagerImpl instance;

        /// <summary>
        /// 既定コード形式。
        /// </summary>
        private Encoding defaultEncoding = Encoding.UTF8;

        /// <summary>
        /// インスタンス生成用のロック。
        /// </summary>
        private static volatile object mainLock = new object();

        /// <summary>
        /// デフォルトコンストラクタ。
        /// </summary>
        private ComHttpManagerImpl()
        {
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Http通信管理のインスタンスを取得する。
        /// </summary>
        /// <returns>Http通信管理のインスタンス</returns>
        public static ComHttpManagerImpl GetInstance()
        {
            // Double-checked creation: the outer check skips the lock once an instance exists, and
            // the inner check stops two threads that both saw null from each creating one.
            if (instance == null)
            {
                lock (mainLock)
                {
                    if (instance == null)
                    {
                        instance = new ComHttpManagerImpl();
                    }
                }
            }
            return instance;
        }

        /// <summary>
        /// 自ｃｌａｓｓ内部のリソースを開放する。
        /// </summary>
        public static void Release()
        {
            // The next GetInstance creates a new instance; references already held still point to
            // the old one.
            instance = null;
        }

        #endregion

        #region Private Method

        private string GetHtml(string url, string httpMethod, Dictionary<string, string> postData, Encoding encoding)
        {
            // The HEAD path has no caller settings, so the entity gets an empty dictionary rather
            // than null.
            Dictionary<string, string> setting = new Dictionary<string, string>();
            ComHttpEntity entity = new ComHttpEntity();
            entity.httpMethod = httpMethod;
            entity.postData = postData;
            entity.encoding = encoding;
            entity.setting = setting;

            return entity.GetHtml(url);
        }
        private string GetHtml(string url, string httpMethod, Dictionary<string, string> postData, Encoding encoding, Dictionary<string, string> setting)
        {

            // The caller's settings dictionary is passed through unchanged.
            ComHttpEntity entity = new ComHttpEntity();
            entity.httpMethod = httpMethod;
            entity.postData = postData;
            entity.encoding = encoding;
            entity.setting = setting;

            return entity.GetHtml(url);
        }

        #endregion

        #region IComHttpManager メンバ

        public string HttpHead(string url)
        {
            // HEAD sends no body and always uses UTF-8.
            return GetHtml(url, "HEAD", null, defaultEncoding);
        }

        public string HttpGet(string url, Dictionary<string, string> setting)
        {
            return HttpGet(url, defaultEncoding, setting);
        }

        public string HttpGet(string url, Encoding encoding, Dictionary<string, string> setting)
        {
            return GetHtml(url, "GET", null, encoding, setting);
        }
        public string HttpPost(string url, Dictionary<string, string> setting)
        {
            // POST without form data passes null post data.
            return HttpPost(url, null, defaultEncoding, setting);
        }

        public string HttpPost(string url, Encoding encoding, Dictionary<string, string> setting)
        {
            return HttpPost(url, null, encoding, setting);
        }

        public string HttpPost(string url, Dictionary<string, string> postData, Dictionary<string, string> setting)
        {
            return HttpPost(url, postData, defaultEncoding, setting);
        }

        public string HttpPost(string url, Dictionary<string, string> postData, Encoding encoding, Dictionary<string, string> setting)
        {
            // Every POST overload ends here, with the method fixed to "POST".
            return GetHtml(url, "POST", postData, encoding, setting);
        }

        #endregion
    }
}
