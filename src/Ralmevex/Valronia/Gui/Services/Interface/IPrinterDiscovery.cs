using System;
using System.Collections.Generic;
using System.Web;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    /// <summary>
    /// Printer discovery. Every method returns a serialized string result rather than typed
    /// objects.
    /// </summary>
    public interface IPrinterDiscovery:IDisposable
    {
        /// <summary>
        /// Overload that scans an explicit IP list instead of a from/to range.
        /// </summary>
        string Discovery(List<string> ipList);

        /// <summary>
        /// Searches a range of IP Addresses and returns the printers found
        /// </summary>
        /// <param name="fromIP">Starting IP Address</param>
        /// <param name="toIP">End IP Address</param>
        /// <returns>Result</returns>
        string Discovery(string fromIP, string toIP);

        /// <summary>
        /// エクセルからのIPリストを取得する。
        /// </summary>
        /// <param name="files"></param>
        /// <returns></returns>
        List<string> GetIPList(HttpFileCollectionBase files);


        /// <summary>
        /// プリンタ一覧の取得
        /// </summary>
        /// <returns></returns>
       string DiscoveryList(List<string> searchList, List<string> excludeList, List<string> name, string usbType, Dictionary<string, List<string>> condition);

    }
}
