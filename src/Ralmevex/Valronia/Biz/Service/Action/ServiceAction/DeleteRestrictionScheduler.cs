/*
 * Unregisters scheduled restriction jobs for one printer or printer group at the given times. A
 * "g." prefix on the printer id selects the group restriction jobs and is stripped; otherwise the
 * plain restriction jobs are used. Each job whose PrinterID and time info both match is
 * unregistered, and a failing unregister is ignored so that the remaining jobs are still
 * processed.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Scheduler;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    public class DeleteRestrictionScheduler : Action
    {
        private List<string> deleteTimeList;
        private readonly string sessionId;
        private string PrinterID;
        public DeleteRestrictionScheduler(List<string> deleteTimeList, string PrinterID, string sessionId)
        {
            this.deleteTimeList = deleteTimeList;
            this.sessionId = sessionId;
            this.PrinterID = PrinterID;

        }
        public override void DoExecute(Action act)
        {
            IScheduler c = SchedulerFactory.GetInstance().GetComponent();
            List<IActionConfig> listActionConfig = new List<IActionConfig>();
            if (PrinterID.StartsWith("g."))
            {
                listActionConfig = c.GetActionConfigByType("GetGroupRestriction");
                // The field itself is overwritten, so after one run it no longer carries the "g."
                // prefix.
                PrinterID = PrinterID.Replace("g.", "");

            }
            else
            {
                listActionConfig = c.GetActionConfigByType("GetRestriction");

            }

            foreach (IActionConfig config in listActionConfig)
            {
                // Matching is exact string equality for both id and time, so "12" does not match
                // "012".
                if (config.ActionInfo["PrinterID"] == PrinterID)
                {
                    foreach (string delTime in deleteTimeList)
                    {
                        if (config.ActionInfo["time"] == delTime)
                        {
                            try
                            {
                                c.Unregister(config.ActionName);
                            }
                            catch
                            {
                            }

                        }
                    }


                }
            }
        }
    }
}
