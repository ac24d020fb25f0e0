/*
 * Builds an HttpRequest that posts the file at the given path under the data title "kakin".
 */
using Ralmevex.Valronia.Biz.Common.Inform;

namespace Ralmevex.Valronia.Biz.Inform
{
    public class CSVHttpRequest : HttpRequest
    {

        public CSVHttpRequest(string path)
        {
            PostFile = path;
            TitleOfData = "kakin";
        }  
    }
}
