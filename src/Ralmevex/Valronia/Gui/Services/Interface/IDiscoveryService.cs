/*
 * Contract for device discovery that returns its results as a string. A search can cover an
 * explicit IP list, a from-to IP pair, or search and exclude lists with names, a USB type and
 * per-key condition lists.
 */
using System;
using System.Collections.Generic;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    public interface IDiscoveryService : IDisposable
    {
        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="ipList">要扫描的ip列表。</param>
        /// <returns>结果xml字符串</returns>
        string Discovery(List<string> ipList);

        string Discovery(string fromIP, string toIP);

        string DiscoveryList(List<string> searchList, List<string> excludeList, List<string> name,
            string usbType,Dictionary<string,List<string>> condition);
    }
}
