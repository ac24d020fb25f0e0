/*
 * Performs HTTP HEAD, GET and POST calls that return a string. Overloads add an Encoding, a
 * dictionary of POST fields, or both. Every call except HttpHead also takes a setting dictionary.
 */
using System.Collections.Generic;
using System.Text;

namespace Ralmevex.Valronia.Biz.Common.ComApi
{
    /// <summary>
    /// HTTP管理インターフェイス
    /// </summary>
    public interface IComHttpManager
    {
        string HttpHead(string url);

        string HttpGet(string url, Dictionary<string, string> setting);

        string HttpGet(string url, Encoding encoding, Dictionary<string, string> setting);

        string HttpPost(string url, Dictionary<string, string> setting);

        string HttpPost(string url, Encoding encoding, Dictionary<string, string> setting);

        string HttpPost(string url, Dictionary<string, string> postData, Dictionary<string, string> setting);

        string HttpPost(string url, Dictionary<string, string> postData, Encoding encoding, Dictionary<string, string> setting);
    }
}
