/*
 * Finds printers by a single address, a list of addresses, the local network, or a from-to range,
 * optionally with a community string. Overloads that return a list give the printers found.
 */
using System.Collections.Generic;

namespace Ralmevex.Valronia.Biz.Common.ComApi
{
    /// <summary>
    /// 検索管理インターフェイス
    /// </summary>
    public interface IComDiscoveryManager
    {
        List<PrinterInfo> Discovery(string ipaddress);

        List<PrinterInfo> Discovery(string ipaddress, string community);

        List<PrinterInfo> Discovery(List<string> ipaddress, string community);

        /// <summary>
        /// The void overloads report through the handler instead: once for each printer, then once
        /// with null to mark the end.
        /// </summary>
        void Discovery(string ipaddress, ComDiscoveryHandler disHandler);

        void Discovery(string ipaddress, string community, ComDiscoveryHandler disHandler);

        List<PrinterInfo> DiscoveryLocal();

        List<PrinterInfo> DiscoveryRange(string ipfrom, string ipto);

        List<PrinterInfo> DiscoveryRange(string ipfrom, string ipto, string community);

        void DiscoveryRange(string ipfrom, string ipto, ComDiscoveryHandler disHandler);

        void DiscoveryRange(string ipfrom, string ipto, string community, ComDiscoveryHandler disHandler);
    }
}
