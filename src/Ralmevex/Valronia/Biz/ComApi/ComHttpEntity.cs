/*
 * Fetches a URL over HTTP GET or POST with HttpWebRequest and returns the body as a string.
 * Callers set httpMethod, encoding, postData and setting, then call GetHtml. GetHtml loads
 * timeout, retry and proxy values through GetSystemSetting, builds a form body through PostString
 * for a POST with data, and calls HttpProcess in a loop. HttpProcess leaves its outcome in the
 * shared ret field. That outcome is the body, "OK" for an empty body, or a timeout sentinel that
 * makes GetHtml try again. Retries are counted down in retryNum, and a timeout with no retries
 * left is thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.ComApi
{
    public class ComHttpEntity
    {
        private const string HTTPSERVERTIMEOUT = "HTTPSERVERTIMEOUT";
        private const string HTTPSERVERRETRY = "HTTPSERVERRETRY";
        private const string HTTPSERVERPROXYSERVER = "HTTPSERVERPROXYSERVER";
        private const string HTTPSERVERPROXYPORT = "HTTPSERVERROXYPORT";
        private const string HTTPSERVERPROXYNAME = "HTTPSERVERPROXYNAME";
        private const string HTTPSERVERPROXYPASSWORD = "HTTPSERVERPROXYPASSWORD";
        private const string COMAPIHTTPTIMEOUT = "ComApiHttpTimeOut";
        private const string COMAPIHTTPRETRY = "ComApiHttpRetry";

        private string url;
        private bool overFlag;
        /// <summary>
        /// Result of the last HttpProcess call. GetHtml resets it to an empty string before its
        /// loop.
        /// </summary>
        private string ret;

        private int timeOut;
        private int retryNum;

        private string proxyServer;
        private int proxyPort;
        private string proxyName;
        private string proxyPassword;

        /// <summary>
        /// Used to decode the response body and must be set before GetHtml, since StreamReader
        /// throws on a null encoding.
        /// </summary>
        public Encoding encoding;
        private string postString;

        public string httpMethod = "GET";
        public Dictionary<string, string> postData = new Dictionary<string, string>();
        /// <summary>
        /// Keys are the values of the HTTPSERVER constants. A POST needs every key present, while a
        /// GET reads only the timeout and retry keys from it.
        /// </summary>
        public Dictionary<string, string> setting = new Dictionary<string, string>();

        public ComHttpEntity()
        {
        }

        public string GetHtml(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                throw new GaiaException("url is null", GaiaError.ERR_PARAM, GaiaLevel.LEVEL_4);
            }

            this.url = url;
            this.ret = "";
            // For POST, settings come from the setting dictionary. For GET, timeout and retry come
            // from it too when it holds them, else from the system settings, and the proxy fields
            // keep their earlier values, which are zero or null on a new instance.
            this.GetSystemSetting();

            // Only a POST with at least one field builds a form body.
            if (httpMethod.ToUpperInvariant().Equals("POST") && postData != null && postData.Count > 0)
            {
                this.PostString();
            }

            // count starts at retryNum and only grows, so the while test stays true. The loop ends
            // by returning a non-timeout result or by the break. Example: retryNum 2 and three
            // timeouts. The first two attempts decrement retryNum to 1 and then 0. On the third
            // attempt HttpProcess throws the WebException, because retryNum is then 0.
            var count = this.retryNum;
            while (count >= 0)
            {
                this.HttpProcess();

                if (ret != WebExceptionStatus.Timeout.ToString())
                {
                    return ret;
                }
                if (retryNum > 0)
                {
                    retryNum--;
                }
                else
                {
                    break;
                }
                count++;
            }

            return ret;
        }

        /// <summary>
        /// Joins every postData pair, in the dictionary's enumeration order, as URL-encoded
        /// key=value with a leading &amp; on each, then drops the first &amp;. Example: {a: "1", b:
        /// "x y"} gives "a=1&amp;b=x+y".
        /// </summary>
        private void PostString()
        {
            var stringBuilder = new StringBuilder();
            foreach (var params1 in postData)
            {
                var str = string.Format("&{0}={1}", WebUtility.UrlEncode(params1.Key), WebUtility.UrlEncode(params1.Value));
                stringBuilder.Append(str);
            }
            // GetHtml calls this only with at least one pair, so the builder is never empty here.
            stringBuilder.Remove(0, 1);
            postString = stringBuilder.ToString();
        }

        private string UrlEncode(string str)
        {
            var buffer = new StringBuilder();

            var encodedBytes = encoding.GetBytes(str);

            for (var i = 0; i < encodedBytes.Length; i++)
            {
                buffer.Append("%" + Convert.ToString(encodedBytes[i], 16));
            }

            return buffer.ToString();
        }

        private void GetSystemSetting()
        {
            // A POST reads every value from setting, and a missing key throws
            // KeyNotFoundException. The exception is the proxy port, where a failed lookup or
            // parse falls back to 0.
            if (httpMethod.ToUpperInvariant().Equals("POST"))
            {
                timeOut = int.Parse(setting[HTTPSERVERTIMEOUT]);
                retryNum = int.Parse(setting[HTTPSERVERRETRY]);
                proxyServer = setting[HTTPSERVERPROXYSERVER];
                try
                {
                    proxyPort = int.Parse(setting[HTTPSERVERPROXYPORT]);
                }
                catch (Exception)
                {
                    proxyPort = 0;
                }
                proxyName = setting[HTTPSERVERPROXYNAME];
                proxyPassword = setting[HTTPSERVERPROXYPASSWORD];
            }
            else
            {
                // For a GET, setting may be null. Each value then falls back to the system setting
                // named by the ComApi constants.
                timeOut = int.Parse(setting != null && setting.ContainsKey(HTTPSERVERTIMEOUT) ? setting[HTTPSERVERTIMEOUT] : GetSystemInfo(COMAPIHTTPTIMEOUT));
                retryNum = int.Parse(setting != null && setting.ContainsKey(HTTPSERVERRETRY) ? setting[HTTPSERVERRETRY] : GetSystemInfo(COMAPIHTTPRETRY));
            }
        }
        private string GetSystemInfo(string infoName)
        {
            return SettingFactory.GetInstance().GetComponent().GetSystemSetting(infoName);
        }
        /// <summary>
        /// Makes one request attempt and writes its outcome into ret instead of returning it. Any
        /// WebException is thrown on, except a timeout while retries remain. Each call also
        /// replaces the ServicePointManager certificate callback, which is process-wide and applies
        /// to every HttpWebRequest in the process.
        /// </summary>
        private void HttpProcess()
        {
            HttpWebResponse httpWebRes = null;

            try
            {
                //https:
                ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(RemoteCertificateValidationCallback);

                // HttpWebRequestのインスタンスを生成  
                var httpWebReq = (HttpWebRequest)HttpWebRequest.Create(url);
                // The method string is passed as given; only the POST check is case-insensitive.
                httpWebReq.Method = httpMethod;
                if (httpMethod.ToUpperInvariant().Equals("POST"))
                {
                    httpWebReq.ContentType = "application/x-www-form-urlencoded";
                }
                else
                {
                    httpWebReq.KeepAlive = true;
                }
                httpWebReq.UserAgent = "Jakarta Commons-HttpClient/3.1";

                // A proxy is used only when a server name is set, and credentials are built from
                // proxyName and proxyPassword as they stand.
                if (!string.IsNullOrEmpty(proxyServer))
                {
                    IWebProxy proxy = new WebProxy(proxyServer, proxyPort);
                    proxy.Credentials = new NetworkCredential(proxyName, proxyPassword);

                    httpWebReq.Proxy = proxy;
                }

                // POSTデータをリクエスト・ストリームへ書き込む  
                if (!string.IsNullOrEmpty(postString))
                {
                    // The body is always sent as UTF-8, whatever encoding is set for reading the
                    // response.
                    var postData = Encoding.UTF8.GetBytes(postString);
                    httpWebReq.ContentLength = postData.Length;
                    var reqStream = httpWebReq.GetRequestStream();
                    reqStream.Write(postData, 0, postData.Length);
                    reqStream.Close();
                }
                else {
                    httpWebReq.ContentLength = 0;
                }

                // timeOut is in seconds and HttpWebRequest.Timeout takes milliseconds, so 30
                // becomes 30000.
                httpWebReq.Timeout = timeOut * 1000;

                // レスポンス・ストリームを受け取る  
                httpWebRes = (HttpWebResponse)httpWebReq.GetResponse();
                // A non-200 status that GetResponse does not throw for leaves ret unchanged, so
                // GetHtml returns the empty string it set.
                if (httpWebRes.StatusCode == HttpStatusCode.OK)
                {
                    var resStrm = httpWebRes.GetResponseStream();
                    var strmReader = new StreamReader(resStrm, encoding);

                    // レスポンス・ストリームからHTMLデータを読み込む  
                    ret = strmReader.ReadToEnd();
                    strmReader.Close();
                    resStrm.Close();
                    // An empty 200 body is reported as "OK", so it differs from the empty string
                    // GetHtml starts with.
                    if (string.IsNullOrEmpty(ret))
                    {
                        ret = "OK";
                    }
                }
            }
            catch (WebException e)
            {
                // The sentinel is the enum name "Timeout", which GetHtml compares against to
                // decide on another attempt.
                if (e.Status == WebExceptionStatus.Timeout && retryNum != 0)
                {
                    ret = WebExceptionStatus.Timeout.ToString();
                }
                else
                    throw e;
            }
            finally
            {
                // Closing the response releases its connection even when reading failed.
                if (httpWebRes != null)
                {
                    httpWebRes.Close();
                }
            }
        }

        //HTTPS　CODE
        public static bool RemoteCertificateValidationCallback(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            // Accepts a server certificate only when no policy errors are reported. Any name
            // mismatch, chain error or missing certificate rejects the connection.
            if (sslPolicyErrors == System.Net.Security.SslPolicyErrors.None)
                return true;
            return false;

        }    
    }
}
