/*
 * Runs discovery over an IP range or an explicit IP list, returning one result.
 */
using System.Collections.Generic;

namespace Ralmevex.Valronia.Biz.Common.Collect
{
    //发现采集接口
    public interface IDiscoveryCollect
    {
        ICollectData ExecuteDiscoveryCollect(string fromIP, string toIP);

        ICollectData ExecuteDiscoveryCollect(List<string> IPList);
    }
}
