/*
 * Runs printer discovery over either an address range or an explicit address list, picking the
 * matching CollectType, and hands back one ICollectData produced by a DiscoveryDeviceObject.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Collect;

namespace Ralmevex.Valronia.Biz.Collect
{
    //发现采集：打印机组件的Discovery，结果放在一个ICollectData里
    public class DiscoveryCollectImpl : IDiscoveryCollect
    {
        public ICollectData ExecuteDiscoveryCollect(string fromIP, string toIP)
        {
            // The range is passed as a two-element list with the start address first, and only
            // element 0 of the returned list is given back.
            return new DiscoveryDeviceObject(CollectType.DiscoveryRange, new List<string> { fromIP, toIP }).GetData()[0];
        }

        public ICollectData ExecuteDiscoveryCollect(List<string> IPList)
        {
            return new DiscoveryDeviceObject(CollectType.DiscoveryIPList, IPList).GetData()[0];
        }
    }
}
