/*
 * Reports the delete-log scheduler's settings as a dictionary with "isAlive" and "day" entries.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Scheduler;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    public class GetDelLogSchedulerAction : Action
    {
        public override void DoExecute(Ralmevex.Valronia.Biz.Service.Action.Action act)
        {
            Dictionary<String, String> dict = new Dictionary<String, String>();

            IScheduler component = SchedulerFactory.GetInstance().GetComponent();
            List<IActionConfig> deleteLog = component.GetActionConfigByType("DeleteLogScheduler");
            // Only the first DeleteLogScheduler config is read; when there is none, or the list is
            // null, the result is an empty dictionary rather than null.
            if (deleteLog != null && deleteLog.Count != 0)
            {
                IActionConfig config = deleteLog[0];
                dict.Add("isAlive", config.IsAlive.ToString());
                dict.Add("day", config.ActionInfo["day"]);
            }

            act.SetResult(dict);
        }
    }
}
