/*
 * Posts the data of an HttpRequest to the request URL through the COM API HTTP manager and reports
 * the outcome as a string dictionary. Send gets one form payload per split file from
 * GetPostContents, or a single probe payload for a TestHttpRequest. It gets connection and proxy
 * settings from the HttpServer instance through GetSystemSetting, then posts the payloads in
 * order. The first "OK" response yields RESULT=OK. Failures yield RESULT=Exception with a
 * RESULTEXCEPTION code, and running out of payloads without an OK yields RESULT=Error.
 */
namespace Ralmevex.Valronia.Biz.Inform
{
    using System;
    using System.Net;
    using System.Text;
    using System.IO;
    using System.Collections.Generic;
    using Ralmevex.Valronia.Biz.Common.Inform;
    using Ralmevex.Valronia.Biz.Common.ComApi;

    public class DominoSender
    {
        /// <summary>
        /// Keys of the settings dictionary handed to HttpPost; the string values, not the constant
        /// names, are what the HTTP manager receives.
        /// </summary>
        private const string HTTPSERVERTIMEOUT = "HTTPSERVERTIMEOUT";
        private const string HTTPSERVERRETRY = "HTTPSERVERRETRY";
        private const string HTTPSERVERPROXYSERVER = "HTTPSERVERPROXYSERVER";
        private const string HTTPSERVERPROXYPORT = "HTTPSERVERROXYPORT";
        private const string HTTPSERVERPROXYNAME = "HTTPSERVERPROXYNAME";
        private const string HTTPSERVERPROXYPASSWORD = "HTTPSERVERPROXYPASSWORD";

        /// <summary>
        /// Keys and values of the dictionary Send returns.
        /// </summary>
        private const string Result = "RESULT";
        private const string ResultException = "RESULTEXCEPTION";
        private const string ResultOK = "OK";
        private const string ResultExc = "Exception";
        private const string ResultError = "Error";


        public DominoSender(HttpRequest request)
        {
            this.Request = request;
        }

        public HttpRequest Request
        {
            get;
            set;
        }

        /// <summary>
        /// Stops at the first response equal to "OK" in any case, so later payloads are never
        /// posted. If the parts answer "NG" and then "ok", two posts are made and the result is
        /// RESULT=OK. An empty payload list skips the loop and falls through to RESULT=Error.
        /// </summary>
        public Dictionary<string, string> Send()
        {
            Dictionary<string, string> result = new Dictionary<string, string>();

            try
            {
                IComApiComponent comApiComponent = ComApiFactory.GetInstance().GetComponent();

                IComHttpManager comHttp = comApiComponent.GetHttpManager();

                List<Dictionary<string, string>> postContents = this.GetPostContents();

                Dictionary<string, string> systemSetting = GetSystemSetting();

                foreach (Dictionary<string, string> postContent in postContents)
                {
                    // A null response would fail on ToUpperInvariant and land in the general catch
                    // as UnKnowException.
                    string response = comHttp.HttpPost(this.Request.Url, postContent, new UTF8Encoding(), systemSetting);

                    if (response.ToUpperInvariant() == ResultOK)
                    {
                        result.Add(Result, ResultOK);
                        return result;
                    }
                }
            }
            catch (UriFormatException)
            {
                // A malformed request URL is reported the same way as an HTTP 404.
                result.Add(Result, ResultExc);
                result.Add(ResultException, DominoExcetion.NotFond.ToString());
                return result;
            }
            catch (WebException webExc)
            {
                // Timeout, connection failure, certificate trust failure and the two protocol
                // cases each map to their own code; every other status falls through to
                // UnKnowException.
                if (webExc.Status == WebExceptionStatus.Timeout)
                {
                    result.Add(Result, ResultExc);
                    result.Add(ResultException, DominoExcetion.TimeOut.ToString());
                    return result;
                }
                else if (webExc.Status == WebExceptionStatus.ConnectFailure)
                {
                    result.Add(Result, ResultExc);
                    result.Add(ResultException, DominoExcetion.ProxyPort.ToString());
                    return result;
                }
                else if (webExc.Status == WebExceptionStatus.TrustFailure)
                {
                    result.Add(Result, ResultExc);
                    result.Add(ResultException, DominoExcetion.SSLException.ToString());
                    return result;
                }
                else if (webExc.Status == WebExceptionStatus.ProtocolError)
                {
                    // For a protocol error, the response is cast to HttpWebResponse to read its
                    // status code; 407 and 404 are mapped, and any other code falls through below.
                    if (HttpStatusCode.ProxyAuthenticationRequired == ((HttpWebResponse)webExc.Response).StatusCode)
                    {
                        result.Add(Result, ResultExc);
                        result.Add(ResultException, DominoExcetion.ProxyUserInfo.ToString());
                        return result;
                    }
                    else if (HttpStatusCode.NotFound == ((HttpWebResponse)webExc.Response).StatusCode) 
                    {
                        result.Add(Result, ResultExc);
                        result.Add(ResultException, DominoExcetion.NotFond.ToString());
                        return result;
                    }
                }

                result.Add(Result, ResultExc);
                result.Add(ResultException, DominoExcetion.UnKnowException.ToString());

                return result;
            }
            catch (Exception)
            {
                result.Add(Result, ResultExc);
                result.Add(ResultException, DominoExcetion.UnKnowException.ToString());
                return result;
            }

            result.Add(Result, ResultError);
            return result;
        }

        /// <summary>
        /// Numbers are converted with the current culture's ToString. Proxy fields may be empty
        /// strings, because HttpServer replaces missing values with "".
        /// </summary>
        private Dictionary<string, string> GetSystemSetting()
        {
            HttpServer httpServer = HttpServer.GetInstance();
            Dictionary<string, string> systemSetting = new Dictionary<string, string>();
            systemSetting[HTTPSERVERTIMEOUT] = httpServer.HttpConnectionTimeout.ToString();
            systemSetting[HTTPSERVERRETRY] = httpServer.HttpConnectionRetry.ToString();
            systemSetting[HTTPSERVERPROXYSERVER] = httpServer.HttpProxyServer;
            systemSetting[HTTPSERVERPROXYPORT] = httpServer.HttpProxyServerPort.ToString();
            systemSetting[HTTPSERVERPROXYNAME] = httpServer.HttpProxyUserName;
            systemSetting[HTTPSERVERPROXYPASSWORD] = httpServer.HttpProxyPassword;

            return systemSetting;
        }

        /// <summary>
        /// For a test request, one payload is built holding only ID and an empty entry under
        /// TitleOfData, and no file is read. Otherwise SplitFile maps part numbers to paths. For
        /// parts {1: a.txt, 2: b.txt}, the first payload holds File "a.txt", Number "1", MaxNumber
        /// "2", the ID and a.txt's contents. A null map yields an empty list.
        /// </summary>
        private List<Dictionary<string, string>> GetPostContents()
        {
            List<Dictionary<string, string>> postContents = new List<Dictionary<string, string>>();

            // test case
            if (this.Request is TestHttpRequest)
            {
                HttpServer httpServer = HttpServer.GetInstance();
                string httpId = httpServer.HttpId;
                Dictionary<string, string> postContent = new Dictionary<string, string>();
                postContent["ID"] = httpId;
                postContent[this.Request.TitleOfData] = "";
                postContents.Add(postContent);
                return postContents;
            }

            Dictionary<int, string> splitFiles = this.Request.SplitFile();
            if (splitFiles != null)
            {
                HttpServer httpServer = HttpServer.GetInstance();
                string httpId = httpServer.HttpId;

                foreach (var splitfile in splitFiles)
                {
                    Dictionary<string, string> postContent = new Dictionary<string, string>();
                    postContent["File"] = Path.GetFileName(splitfile.Value);
                    postContent["Number"] = splitfile.Key.ToString();
                    postContent["MaxNumber"] = splitFiles.Count.ToString();
                    postContent["ID"] = httpId;

                    // Reads each whole part into memory as UTF-8; a leading UTF-8 byte order mark
                    // is skipped by the reader.
                    using (StreamReader reader = new StreamReader(splitfile.Value, new UTF8Encoding()))
                    {
                        postContent[this.Request.TitleOfData] = reader.ReadToEnd();
                    }

                    postContents.Add(postContent);
                }
            }

            return postContents;
        }
    }
}
