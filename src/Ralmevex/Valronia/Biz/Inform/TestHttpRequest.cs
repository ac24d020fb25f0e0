/*
 * An HttpRequest titled "test", which DominoSender posts as a single probe payload without reading
 * files.
 */
using Ralmevex.Valronia.Biz.Common.Inform;

namespace Ralmevex.Valronia.Biz.Inform
{
    public class TestHttpRequest : HttpRequest
    {
        public TestHttpRequest()
        {
            this.TitleOfData = "test";
        }
    }
}
