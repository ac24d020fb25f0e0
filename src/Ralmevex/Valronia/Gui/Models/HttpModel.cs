/*
 * Form model for HTTP transfer settings, covering addresses, port, SSL, proxy and connection
 * limits, all kept as strings, with HTTPID never read as null.
 */
using System.Web;

namespace Ralmevex.Valronia.Gui.Models
{
    //HTTP模型
    public class HttpModel
    {
        public string ManagementDataAddress { get; set; }
        public string ErrorLogAddress { get; set; }
        public string HttpPort { get; set; }
        public string SslSuport { get; set; }
        public string ProxyServer { get; set; }
        public string ProxyPort { get; set; }
        public string ProxyUser { get; set; }
        public string ProxyPassword { get; set; }
        public string ConnectionTimeout { get; set; }
        public string ConnectionRetry { get; set; }
        private string _httpId;
        public string HTTPID
        {
            // A null or unset id reads as "", so callers can use it without a null check.
            get { return _httpId == null ? "" : _httpId; }
            set { _httpId = value; }
        }

    }
}
