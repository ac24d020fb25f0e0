/*
 * Fetches the log reasonable-interval map for the id given at construction from the access-control
 * component and stores that dictionary as the result on the action passed to DoExecute.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Log;
using Ralmevex.Valronia.Biz.Common.AccessControl;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class GetLogReasonableIntervalAction : Action
    {
        private int pid;
        public GetLogReasonableIntervalAction(int pid)
        {
            this.pid = pid;
        }
        public override void DoExecute(Action act)
        {
            AccessControlFactory af = AccessControlFactory.GetInstance();
            IAccessControlComponent ac = af.GetComponent();
            Dictionary<string, int> obj = ac.GetLogReasonableInterval(pid);
            act.SetResult(obj);
        }
    }
}
