/*
 * Contract for a collect unit. It fetches a named condition set and runs it, returning results
 * grouped under string keys. It also runs AD user or group queries against filter conditions.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.Common.ComApi;

namespace Ralmevex.Valronia.Biz.Common.Collect
{
    /// <summary>
    /// collect unit 
    /// </summary>
    public interface ICollectUnit
    {
        //获取按照条件的采集信息
        ICollectCondition GetCollectCondition(string collectName);
        //执行采集操作
        Dictionary<string, List<ICollectData>> ExecuteCollection(ICollectCondition collectCondition);

        List<ICollectData> ExecuteADCollection(RequestType requestType, Dictionary<string, string> conditions);

        /// <summary>
        /// Same query as the overload above, with the AD service entry supplied by the caller.
        /// </summary>
        List<ICollectData> ExecuteADCollection(ADServiceEntry serviceEntry, RequestType requestType,
            Dictionary<string, string> conditions);

    }
}
