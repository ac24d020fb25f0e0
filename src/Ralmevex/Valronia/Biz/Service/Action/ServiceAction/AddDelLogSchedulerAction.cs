/*
 * The constructor stores the model's DelLogDate as "day" and sets the type DeleteLogScheduler.
 * When the job fires, it runs DeleteLogAction with the stored "day" and records Success or Error
 * in ScheduleLog.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    /// <summary>
    /// Daily job that deletes the logs older than the configured number of days ("day").
    /// </summary>
    [DataContract]
    public class AddDelLogSchedulerAction : SchedulerAction
    {
        private DeleteLogModel model;

        public AddDelLogSchedulerAction(DeleteLogModel model)
        {
            this.model = model;
            // AddDBClearByDaySchedulerAction reads this same "day" through the DeleteLogScheduler
            // config to set its own cutoff.
            dic = new Dictionary<string, string>
                  {
                      {"day", model.DelLogDate}
                  };
            SetActionInfo(dic);
            SetActionType("DeleteLogScheduler");
        }

        /// <summary>
        /// Every day at 0:00; alive when the model's IsAlive is "on".
        /// </summary>
        public override SchedulerObject GetSchedulerObj()
        {
            // The IsAlive check ignores case, so "ON" also enables the job; a null IsAlive throws
            // here.
            return new SchedulerObject
                   {
                       ExecuteData = DateTime.Now.ToString(),
                       ExecuteHour = "0",
                       ExecuteMinite = "0",
                       Repeat = RepeatUnit.Day.ToString(),
                       ActionType = "DeleteLogScheduler",
                       IsAlive = "on".Equals(model.IsAlive.ToLowerInvariant())
                   };
        }

        public override void DoExecute(SchedulerAction act)
        {
            try
            {
                // Reading "day" from the action info rather than from the model uses the value
                // that was persisted with the schedule.
                new DeleteLogAction(GetActionInfo()["day"]).Run();
                ScheduleLog.Log(DateTime.Now, "AddDelLogSchedulerAction", ExecuteResult.Success, "");
            }
            catch
            {
                ScheduleLog.Log(DateTime.Now, "AddDelLogSchedulerAction", ExecuteResult.Error, "");
            }
        }
    }
}
