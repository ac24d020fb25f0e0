/*
 * Builds an HTTP request that posts the file at the given path under the data title "error".
 */
namespace Ralmevex.Valronia.Biz.Inform
{
    using Ralmevex.Valronia.Biz.Common.Inform;

    public class ErrorLogHttpRequest : HttpRequest
    {
        public ErrorLogHttpRequest(string path)
        {
            this.PostFile = path;
            this.TitleOfData = "error";
        }
    }
}
