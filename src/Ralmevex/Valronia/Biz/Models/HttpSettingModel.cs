/*
 * Plain data holder for HTTP settings: report and error-log destinations, port, SSL flag, proxy
 * server, port and credentials, timeout, retry and a test destination with its result, all held as
 * strings with no parsing or checks.
 */
namespace Ralmevex.Valronia.Biz.Models
{
    public class HttpSettingModel
    {
        public string HttpId { get; set; }
        public string HttpAmountReportDestination { get; set; }
        public string HttpErrorLogDestination { get; set; }
        public string HttpPort { get; set; }
        public string HttpSSLSupport { get; set; }
        public string HttpProxyServer { get; set; }
        public string HttpProxyServerPort { get; set; }
        public string HttpProxyUserName { get; set; }
        public string HttpProxyPassword { get; set; }
        /// <summary>
        /// Timeout and retry are strings like every other member here, so any caller that needs
        /// numbers must parse them itself.
        /// </summary>
        public string HttpConnectionTimeout { get; set; }
        public string HttpConnectionRetry { get; set; }
        public string HttpTestDestination { get; set; }
        public string HttpTestResult { get; set; }
    }
}
