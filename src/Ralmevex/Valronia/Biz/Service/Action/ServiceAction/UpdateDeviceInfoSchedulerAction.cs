/*
 * Re-registers an existing "DeviceInfoScheduler" action from the collection-interval model's
 * device-info fields, and leaves the scheduler untouched when none exists. IsExist must run before
 * UpDateScheduler because it loads the shared action list.
 */
using Ralmevex.Valronia.Biz.Common.Action;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    /// <summary>
    /// if no DeviceInfoScheduler, nothing happened,
    /// if has(only one), then upDate by schedulerModel from collectionInterval 
    /// </summary>
    public class UpdateDeviceInfoSchedulerAction : Action
    {
        /// <summary>
        /// Filled by IsExist, and its first entry is the one that UpDateScheduler replaces.
        /// </summary>
        private System.Collections.Generic.List<IActionConfig> actionList;
        private CollectionIntervalModel model;

        public UpdateDeviceInfoSchedulerAction(CollectionIntervalModel m)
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
            IScheduler scheduler = SchedulerFactory.GetInstance().GetComponent();
            actionList = scheduler.GetActionConfigByType("DeviceInfoScheduler");
            return actionList != null && actionList.Count != 0;
        }

        private void UpDateScheduler()
        {
            // Only the first matching config is updated.
            IActionConfig ac = actionList[0];
            SchedulerFactory schedulerFactory = SchedulerFactory.GetInstance();
            var schedulerAction = new AddDeviceInfoSchedulerAction(model);
            var time = SchedulerRegister.CreatSchedule(CreatSchedulerObj(model));
            // The name of the existing action is reused, so the registration is replaced in place
            // by a new AddDeviceInfoSchedulerAction.
            schedulerFactory.GetComponent().UpdateAction(ac.ActionName, schedulerAction, true, time, CheckALive(model));
        }

        private bool CheckALive(CollectionIntervalModel m)
        {
            // Null or any value other than "true", ignoring case, reads as not alive.
            return m.IsAliveDeviceInfo != null && "true".Equals(m.IsAliveDeviceInfo.ToLowerInvariant());
        }

        private SchedulerObject CreatSchedulerObj(CollectionIntervalModel model)
        {
            // Empty date, hour or minute fields become "0".
            var result = new SchedulerObject
                         {
                             ExecuteData = string.IsNullOrEmpty(model.TimeDeviceInfoDate) ? "0" : model.TimeDeviceInfoDate,
                             ExecuteHour = string.IsNullOrEmpty(model.TimeDeviceInfoHour) ? "0" : model.TimeDeviceInfoHour,
                             ExecuteMinite = string.IsNullOrEmpty(model.TimeDeviceInfoMinute) ? "0" : model.TimeDeviceInfoMinute,
                             Repeat = string.IsNullOrEmpty(model.TimeDeviceInfoMinute) ? RepeatUnit.Day.ToString() : RepeatUnit.Custom.ToString(),
                             ActionType = "DeviceInfoScheduler"
                         };
            return result;
        }
    }
}
