/*
 * Reports the cut-off-day schedule's settings. The first config registered under the
 * CutOffDayScheduler type supplies five ActionInfo values, which are copied under the same keys
 * into a dictionary that becomes the action's result.
 */
using Ralmevex.Valronia.Biz.Common.Scheduler;
using System;
using System.Collections.Generic;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    public class GetCutOffDaySchedulerAction : Action
    {
        #region Methods (1)

        /// The act.
        public override void DoExecute(Action act)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            IScheduler component = SchedulerFactory.GetInstance().GetComponent();
            List<IActionConfig> cutOffDaySchedule = component.GetActionConfigByType("CutOffDayScheduler");
            // A null or empty config list still yields a result: an empty dictionary rather than
            // null. Configs after the first are ignored.
            if (cutOffDaySchedule != null && cutOffDaySchedule.Count != 0)
            {
                IActionConfig schedule = cutOffDaySchedule[0];
                dic.Add("cutOffDay", schedule.ActionInfo["cutOffDay"]);
                dic.Add("cutToNextMonth", schedule.ActionInfo["cutToNextMonth"]);
                dic.Add("protocol", schedule.ActionInfo["protocol"]);
                dic.Add("mailAddress", schedule.ActionInfo["mailAddress"]);
                dic.Add("comment", schedule.ActionInfo["comment"]);
            }

            act.SetResult(dic);
        }
        #endregion Methods
    }
}
