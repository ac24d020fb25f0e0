/*
 * Reports the scheduler state of one printer's actions of a given type as a list of strings. A
 * config matches when its ActionInfo is non-empty and its PrinterID entry equals the given id. The
 * first entry is the IsAlive flag of the first matching config. It is followed by the time value
 * of every matching config that has one.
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
using System.Linq;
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
    /// 得到Job Log Scheduler Action
    /// </summary>
    public class GetJobLogSchedulerAction : Action
    {
        private string PrinterID;

        private string actionType;

        public GetJobLogSchedulerAction(string actionType, string PrinterID)
        {
            this.PrinterID = PrinterID;
            this.actionType = actionType;
        }

        public override void DoExecute(Action act)
        {
            IScheduler sc = SchedulerFactory.GetInstance().GetComponent();

            List<IActionConfig> actions = sc.GetActionConfigByType(actionType);
            List<string> result = new List<string>();
            foreach (IActionConfig actionEn in actions)
            {
                // Configs with an empty ActionInfo are skipped before PrinterID is read.
                if (actionEn.ActionInfo.Count() > 0 && actionEn.ActionInfo["PrinterID"] == PrinterID)
                {
                    // bool.ToString gives "True" or "False". For example, two matches with times
                    // "02:00" and "03:00", where the first is alive, give ["True", "02:00",
                    // "03:00"]. With no match the list is empty.
                    result.Add(actionEn.IsAlive.ToString());
                    break;
                }
            }

            // This is a separate second pass over the same list, so the alive flag stays at index
            // 0 ahead of all time values.
            foreach (IActionConfig actionEn in actions)
            {
                if (actionEn.ActionInfo.Count() > 0 && actionEn.ActionInfo["PrinterID"] == PrinterID)
                {
                    string actionName = actionEn.ActionName;
                    string tt = "";
                    // Matching configs without a time entry add nothing.
                    if (actionEn.ActionInfo.TryGetValue("time", out tt))
                    {
                        result.Add(tt);
                    }
                }
            }
            act.SetResult(result);
        }
    }
}
