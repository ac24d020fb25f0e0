/*
 * Re-schedules the existing print job scheduler action from a collection interval model. IsExist
 * loads the configs of type PrintJobScheduler into actionList, and UpDateScheduler reads that
 * field, so it must only run after IsExist has returned true. The first config's action is
 * replaced by a new AddPrintJobSchedulerAction built from the model. That action gets a daily
 * schedule and an alive flag taken from the model. When no config exists, nothing happens, and no
 * result is set in either case.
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
using Ralmevex.Valronia.Biz.Common.AccessControl;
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
    /// 更新Scheduler Action
    /// </summary>
    public class UpdatePrintJobSchedulerAction : Action
    {
        private List<IActionConfig> actionList = null;
        private CollectionIntervalModel model = null;

        public UpdatePrintJobSchedulerAction(CollectionIntervalModel m)
        {
            model = m;
        }

        public override void DoExecute(Action act)
        {
            if (IsExist())
            {
                UpDateScheduler();
            }
        }

        private bool IsExist()
        {
            IScheduler sc = SchedulerFactory.GetInstance().GetComponent();
            this.actionList = sc.GetActionConfigByType("PrintJobScheduler");
            // Both a null list and an empty list count as absent.
            return this.actionList != null && this.actionList.Count != 0;
        }

        private void UpDateScheduler()
        {
            // Only the first config is updated. If several exist, the others keep their old
            // schedule.
            IActionConfig list1 = this.actionList[0];
            SchedulerFactory schedulerFactory = SchedulerFactory.GetInstance();
            AddPrintJobSchedulerAction newAction = new AddPrintJobSchedulerAction(model);
            AbstractDateTimeConfig  newSchedule = SchedulerRegister.CreatSchedule(this.CreatSchedulerObj(this.model));
            schedulerFactory.GetComponent().UpdateAction(list1.ActionName, newAction, true, newSchedule, CheckALive(model));
        }

        private bool CheckALive(CollectionIntervalModel m)
        {
            // The match ignores case, so "True" or "TRUE" enable the action. Null or any other
            // text, such as "yes", disables it.
            return m.IsAlivePrintJob != null && "true".Equals(m.IsAlivePrintJob.ToLowerInvariant());
        }

        private SchedulerObject CreatSchedulerObj(CollectionIntervalModel model)
        {
            // An empty or null date, hour or minute becomes "0". A model with only hour "3"
            // therefore yields date "0", hour "3" and minute "0", repeated daily.
            return new SchedulerObject
            { 
                ExecuteData = string.IsNullOrEmpty(model.TimePrintJobDate)?"0":model.TimePrintJobDate,
                ExecuteHour = string.IsNullOrEmpty(model.TimePrintJobHour) ? "0" : model.TimePrintJobHour,
                ExecuteMinite = string.IsNullOrEmpty(model.TimePrintJobMinute) ? "0" : model.TimePrintJobMinute,
                Repeat = RepeatUnit.Day.ToString(),
                ActionType = "PrintJobScheduler"
            };
        }
    }
}
