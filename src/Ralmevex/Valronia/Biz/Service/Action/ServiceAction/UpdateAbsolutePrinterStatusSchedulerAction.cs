/*
 * Re-saves the absolute-time printer status schedules that match the model's time. IsExist loads
 * every "AbsolutePrinterStatusScheduler" configuration into actionList. UpDateScheduler replaces
 * each whose stored "time" equals model.AbsoultTimePrinterStatus with a new
 * AddAbsolutePrinterStatusSchedulerAction. The new schedule is built from the model's date, hour
 * and minute, and CheckALive supplies its alive flag.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Action;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    public class UpdateAbsolutePrinterStatusSchedulerAction:Action
    {
        private List<IActionConfig> actionList;
        private CollectionIntervalModel model;

        public UpdateAbsolutePrinterStatusSchedulerAction (CollectionIntervalModel m)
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
            var sc = SchedulerFactory.GetInstance().GetComponent();

            // The list is reassigned on each call, so repeated runs never carry over earlier
            // results.
            actionList = sc.GetActionConfigByType("AbsolutePrinterStatusScheduler");

            return actionList != null && actionList.Count != 0;
        }
        

        private void UpDateScheduler()
        {
            foreach (var action in actionList)
            {
                // The match is an exact string comparison, so a stored "6:30" does not match
                // "06:30".
                if (action.ActionInfo["time"] == model.AbsoultTimePrinterStatus)
                {
                    SchedulerFactory fac = SchedulerFactory.GetInstance();
                    var schedulerAction = new AddAbsolutePrinterStatusSchedulerAction(model);

                    AbstractDateTimeConfig dateTimeconfig = SchedulerRegister.CreatSchedule(CreatSchedulerObj(model));
                    var sca = fac.GetComponent();
                    sca.UpdateAction(action.ActionName, schedulerAction, true, dateTimeconfig, CheckALive(model));//一般用于外部插入调度配置
                } 

            }
        }

        private bool CheckALive(CollectionIntervalModel m)
        {
            // Only "true" in any letter case counts as alive; null or any other text gives false.
            return m.IsAlivePrinterStatus != null && "true".Equals(m.IsAlivePrinterStatus.ToLowerInvariant());
        }

        private SchedulerObject CreatSchedulerObj(CollectionIntervalModel model)
        {
            SchedulerObject obj = new SchedulerObject();
            // Empty fields default to "0". With no date the repeat is Day; with a date it is
            // Custom. For example, date "", hour "6", minute "30" gives a Day repeat at hour 6,
            // minute 30.
            obj.ExecuteData = string.IsNullOrEmpty(model.TimePrinterStatusDate) ? "0" : model.TimePrinterStatusDate;
            obj.ExecuteHour = string.IsNullOrEmpty(model.TimePrinterStatusHour) ? "0" : model.TimePrinterStatusHour;
            obj.ExecuteMinite = string.IsNullOrEmpty(model.TimePrinterStatusMinute)
                                    ? "0"
                                    : model.TimePrinterStatusMinute;
            obj.Repeat = string.IsNullOrEmpty(model.TimePrinterStatusDate)
                             ? RepeatUnit.Day.ToString()
                             : RepeatUnit.Custom.ToString();
            obj.ActionType = "AbsolutePrinterStatusScheduler";
            return obj;
        }
    }
}
