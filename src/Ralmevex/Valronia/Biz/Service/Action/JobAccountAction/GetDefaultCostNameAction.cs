/*
 * Asks the job-account component whether the given cost name is a default cost name and sets that
 * answer as the action's result. The stored session ID is not used here.
 */
using System;

using Ralmevex.Valronia.Biz.Common.JobAccount;
using Ralmevex.Valronia.Biz.Common.Setting;

namespace Ralmevex.Valronia.Biz.Service.Action.JobAccountAction
{
    public class GetDefaultCostNameAction : Action
    {
        private readonly string costName;
        private readonly string sessionID;

        public GetDefaultCostNameAction(string costname, string sessionID)
        {
            this.costName = costname;
            this.sessionID = sessionID;
        }

        public override void DoExecute(Action act)
        {
            IJobAccountComponent jobAccountComponent = JobAccountFactory.GetInstance().GetComponent();
            act.SetResult(jobAccountComponent.IsDefaultCostName(this.costName));
        }
    }
}
