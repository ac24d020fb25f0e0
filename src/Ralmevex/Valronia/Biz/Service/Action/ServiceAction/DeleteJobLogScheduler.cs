/*
 * Unregisters scheduled job-log actions for one printer or printer group at the given times.
 * DoExecute picks the action type from the id's prefix. For each action whose "PrinterID" entry
 * equals the id, it compares the "time" entry with every listed time and unregisters each match by
 * action name. No result is set.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.Mvc;
using System.ServiceModel;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceProcess;
using System.Collections.Generic;
using System.Xml.XPath;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.User;
using Ralmevex.Valronia.Biz.Printer;
using Ralmevex.Valronia.Biz.Setting;
using Ralmevex.Valronia.Biz.Common.Collect;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Action;
using Ralmevex.Valronia.Biz.Common.Service;
using Ralmevex.Valronia.Biz.Models;
namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    /// <summary>
    /// 删除Job Log Scheduler
    /// </summary>
    public class DeleteJobLogScheduler : Action
    {
        /// <summary>
        /// Times are compared as exact strings against each action's "time" entry. An action whose
        /// time matches none of them stays registered.
        /// </summary>
        private List<string> deleteTimeList;
        private readonly string sessionId;
        /// <summary>
        /// This is not readonly because DoExecute overwrites it with the "g." removed. A second
        /// DoExecute on the same instance would therefore search printer job-log actions instead of
        /// group ones.
        /// </summary>
        private string PrinterID;

        public DeleteJobLogScheduler(List<string> deleteTimeList,string PrinterID, string sessionId)
        {
            this.deleteTimeList = deleteTimeList;
            this.sessionId = sessionId;
            this.PrinterID = PrinterID;
        }

        public override void DoExecute(Action act)
        {
            IScheduler sc = SchedulerFactory.GetInstance().GetComponent();
            
            List<IActionConfig> actions = new List<IActionConfig>(); 
            // A "g." prefix marks a group id: group job-log actions are searched and the prefix is
            // stripped before matching.
            if (PrinterID.StartsWith("g."))
            {
                actions = sc.GetActionConfigByType("GetGroupJobLog");
                // Replace removes every "g." in the string, not just the leading one. For example,
                // "g.12" becomes "12", which is then compared with each action's "PrinterID".
                PrinterID = PrinterID.Replace("g.", "");
            }
            else
            {
                actions = sc.GetActionConfigByType("GetJobLog");
            }
            foreach (IActionConfig actionEn in actions)
            {
                // Each action is expected to carry both "PrinterID" and "time" keys; a missing key
                // throws.
                if(actionEn.ActionInfo["PrinterID"] ==PrinterID)
                {
                    foreach (string deleteTime in deleteTimeList)
                    {
                        // If a time appears twice in the list, Unregister is called twice with the
                        // same action name.
                        if (actionEn.ActionInfo["time"] == deleteTime)
                        {
                            try
                            {
                                // Unregister failures are ignored so the remaining times are still
                                // processed.
                                sc.Unregister(actionEn.ActionName);
                            }
                            catch { }
                        }
                    }
                }
            }
        }
    }
}
