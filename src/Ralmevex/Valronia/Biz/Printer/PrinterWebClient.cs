using System;
using System.Net;

namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    /// プリンタのWebページにアクセスするWebClient（ディープスリープからのウェイクアップ用）。
    /// A sleeping device answers slowly or not at all, so each request waits at most Timeout.
    /// </summary>
    public class PrinterWebClient : WebClient
    {
        /// <summary>
        /// 要求のタイムアウト（ミリ秒）
        /// </summary>
        public int Timeout { get; set; } = 5000;

        protected override WebRequest GetWebRequest(Uri address)
        {
            var request = base.GetWebRequest(address);
            if (request != null)
            {
                request.Timeout = this.Timeout;
            }

            return request;
        }
    }
}
