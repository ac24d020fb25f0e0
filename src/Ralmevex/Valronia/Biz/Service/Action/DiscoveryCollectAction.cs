/*
 * Runs a discovery collection through the collect component, either over an explicit IP list or
 * over a from/to IP range. The resulting ICollectData is stored on the passed-in action.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Service.Action;
using Ralmevex.Valronia.Biz.Common.Collect;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class DiscoveryCollectAction : Action
    {
        private List<string> ipList;
        private string fromIP;
        private string toIP;
        private CollectType collectType;

        public DiscoveryCollectAction(CollectType collectType, List<string> ipList, string fromIP, string toIP)
        {
            this.ipList = ipList;
            this.fromIP = fromIP;
            this.toIP = toIP;
            this.collectType = collectType;
        }

        #region Action implementation
        public override void DoExecute(Action act)
        {
            CollectFactory factory = CollectFactory.GetInstance();
            ICollectComponent component = factory.GetComponent();
            IDiscoveryCollect collect = component.GetDiscoveryCollect();
            ICollectData result;
            // Only CollectType.IP reads ipList. Every other type reads fromIP and toIP, so the
            // fields that are not used can be null.
            if (collectType == CollectType.IP)
            {
                result = collect.ExecuteDiscoveryCollect(this.ipList);
            }
            else
            {
                result = collect.ExecuteDiscoveryCollect(this.fromIP, this.toIP);
            }
            act.SetResult(result);
        }
        #endregion
	}
}
