/*
 * Reschedules the existing delete-log job from a DeleteLogModel. DoExecute first calls IsExist,
 * which loads every "DeleteLogScheduler" configuration into actionList. UpDateScheduler then
 * replaces the first of them with a new AddDelLogSchedulerAction on a daily schedule at hour 0,
 * minute 0. When no such configuration exists, nothing changes and no result is set.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Action;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    public class UpdateDelLogSchedulerAction : Action
    {
        private List<IActionConfig> actionList;
        private DeleteLogModel model;

        public UpdateDelLogSchedulerAction(DeleteLogModel m)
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
            IScheduler schCompo = SchedulerFactory.GetInstance().GetComponent();
            actionList = schCompo.GetActionConfigByType("DeleteLogScheduler");

            // Treating both null and empty as absent guarantees that index 0 exists when
            // UpDateScheduler runs.
            return actionList != null && actionList.Count != 0;
        }

        private void UpDateScheduler()
        {
            // Only the first matching configuration is updated, so any later ones keep their old
            // schedule.
            IActionConfig actionConfig = actionList[0];
            SchedulerFactory factory = SchedulerFactory.GetInstance();
            AddDelLogSchedulerAction actionExcution = new AddDelLogSchedulerAction(model);
        
            AbstractDateTimeConfig schedule =SchedulerRegister.CreatSchedule(CreatSchedulerObj(model));
            factory.GetComponent().UpdateAction(
            actionConfig.ActionName
            , actionExcution
            , true, schedule,CheckALive(model)); 
        }

        private bool CheckALive(DeleteLogModel m)
        {
            // Matching is case-insensitive, so "ON" and "On" give true, while null, "off" or any
            // other text give false.
            return m.IsAlive != null && "on".Equals(m.IsAlive.ToLowerInvariant());
        }

        private SchedulerObject CreatSchedulerObj (DeleteLogModel model)
        {
            var obj = new SchedulerObject()
                        {
                            ExecuteData = DateTime.Now.ToString(),
                            ExecuteHour = "0",
                            ExecuteMinite = "0",
                            Repeat = RepeatUnit.Day.ToString(),
                            ActionType = "DeleteLogScheduler"
                        };
            return obj;
        }
    }
}
