/*
 * Builds a string list for one printer's scheduler configs of a given type: the alive state of the
 * first match, then the time value of every match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Service.ServiceLog;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    public class GetRestrictionSchedulerAction : Action
    {
        private String PrinterID;

        private String actionType;
        /// <summary>
        /// 获得 printerID 是否相等  and 通信时长
        /// </summary>
        /// <param name="PrinterID"></param>
        public GetRestrictionSchedulerAction(String actionType, String PrinterID)
        {
            this.PrinterID = PrinterID;
            this.actionType = actionType;
        }
        public override void DoExecute(Ralmevex.Valronia.Biz.Service.Action.Action act)
        {
            IScheduler component = SchedulerFactory.GetInstance().GetComponent();
            List<IActionConfig> acList = component.GetActionConfigByType(actionType);
            List<String> list=new List<String>();

            foreach (IActionConfig ic in acList)
            {
                // The Count() check skips configs with an empty ActionInfo before the PrinterID
                // lookup; the break keeps only the first match's IsAlive.
                if (ic.ActionInfo.Count() > 0 && ic.ActionInfo["PrinterID"] == PrinterID)
                {
                    list.Add(ic.IsAlive.ToString());
                    break;
                }
            }

            // Matches are scanned again, adding "time" for each that has it; two matches with
            // times "10" and "20" give [first IsAlive, "10", "20"], and no match gives an empty
            // list.
            for (int i = 0; i < acList.Count; i++)
            {
                IActionConfig ic = acList[i];
                if (ic.ActionInfo.Count() > 0 && ic.ActionInfo["PrinterID"] == PrinterID)
                {
                    String actionName = ic.ActionName;
                    String time = "";
                    if (ic.ActionInfo.TryGetValue("time", out time))
                    {
                        list.Add(time);
                    }
                }
            }
            act.SetResult(list);
        }
    }
}
