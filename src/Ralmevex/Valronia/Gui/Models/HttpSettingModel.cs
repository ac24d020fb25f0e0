namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// HttpSetting model
    /// </summary>
    public class HttpSettingModel
    {
        /// <summary>
        /// Get or Set HttpId
        /// </summary>
        public string HttpId { get; set; }

        /// <summary>
        /// Get or Set HttpAmountReportDestination
        /// </summary>
        public string HttpAmountReportDestination { get; set; }

        /// <summary>
        /// Get or Set HttpErrorLogDestination
        /// </summary>
        public string HttpErrorLogDestination { get; set; }

        /// <summary>
        /// Get or Set HttpPort
        /// </summary>
        public string HttpPort { get; set; }

        /// <summary>
        /// Get or Set HttpSSLSupport
        /// </summary>
        public string HttpSSLSupport { get; set; }

        /// <summary>
        /// Get or Set HttpProxyServer
        /// </summary>
        public string HttpProxyServer { get; set; }

        /// <summary>
        /// Get or Set HttpProxyServerPort
        /// </summary>
        public string HttpProxyServerPort { get; set; }

        /// <summary>
        /// Get or Set HttpProxyUserName
        /// </summary>
        public string HttpProxyUserName { get; set; }

        /// <summary>
        /// Get or Set HttpProxyPassword
        /// </summary>
        public string HttpProxyPassword { get; set; }

        /// <summary>
        /// Get or Set HttpConnectionTimeout
        /// </summary>
        public string HttpConnectionTimeout { get; set; }

        /// <summary>
        /// Get or Set HttpConnectionRetry
        /// </summary>
        public string HttpConnectionRetry { get; set; }

        /// <summary>
        /// Get or Set HttpTestDestination
        /// </summary>
        public string HttpTestDestination { get; set; }

        /// <summary>
        /// Get or Set HttpTestResult
        /// </summary>
        public string HttpTestResult { get; set; }
    }
}
