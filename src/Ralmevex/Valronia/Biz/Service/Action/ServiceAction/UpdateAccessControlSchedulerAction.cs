/*
 * Re-registers the access control scheduler action with timing taken from a
 * CollectionIntervalModel. DoExecute first loads the action configs of type
 * "AccessControlScheduler" into actionList. Only when that list is non-empty does UpDateScheduler
 * replace the first config's action. The replacement is a new AddAccessControlSchedulerAction, a
 * schedule built from the model's date, hour and minute, and an alive flag. Nothing is set as the
 * action's result.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Action;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    public class UpdateAccessControlSchedulerAction : Action
    {
        /// <summary>
        /// Filled by IsExist and read by UpDateScheduler, so IsExist must run first.
        /// </summary>
        private List<IActionConfig> actionList;

        private CollectionIntervalModel model;

        /// <summary>
        /// UpdateAccessControlSchedulerAction.
        /// </summary>
        /// <param name="m">model</param>
        public UpdateAccessControlSchedulerAction(CollectionIntervalModel m)
        {
            model = m;
        }

        /// <summary>
        /// DoExecute.
        /// </summary>
        public override void DoExecute(Action act)
        {
            if (IsExist())
            {
                UpDateScheduler();
            }
        }

        /// <summary>
        /// IsExist.
        /// </summary>
        private bool IsExist()
        {
            IScheduler sc = SchedulerFactory.GetInstance().GetComponent();
            actionList = sc.GetActionConfigByType("AccessControlScheduler");
            return (actionList != null) && (actionList.Count != 0);
        }

        /// <summary>
        /// UpDateScheduler.
        /// </summary>
        private void UpDateScheduler()
        {
            // Only the first matching config is updated; any further ones are left as they are.
            IActionConfig configItem = actionList[0];
            SchedulerFactory factory = SchedulerFactory.GetInstance();
            AddAccessControlSchedulerAction action = new AddAccessControlSchedulerAction(model);
            var daInfo = SchedulerRegister.CreatSchedule(CreatSchedulerObj(model));
            factory.GetComponent().UpdateAction(configItem.ActionName, action, true, daInfo, CheckALive(model));
        }

        /// <summary>
        /// CheckALive.
        /// </summary>
        /// <param name="m">model</param>
        private bool CheckALive(CollectionIntervalModel m)
        {
            // Case-insensitive match on "true": "True" gives true, while null, "yes" or "1" give
            // false.
            return ((m.IsAliveAccessControl != null) && "true".Equals(m.IsAliveAccessControl.ToLowerInvariant()));
        }

        /// <summary>
        /// CreatSchedulerObj.
        /// </summary>
        /// <param name="model">model</param>
        private SchedulerObject CreatSchedulerObj(CollectionIntervalModel model)
        {
            SchedulerObject info = new SchedulerObject();
            // Null or empty time parts become "0", so a model with only minute "30" yields date
            // "0", hour "0", minute "30".
            info.ExecuteData = string.IsNullOrEmpty(model.TimeAccessControlDate) ? "0" : model.TimeAccessControlDate;
            info.ExecuteHour = string.IsNullOrEmpty(model.TimeAccessControlHour) ? "0" : model.TimeAccessControlHour;
            info.ExecuteMinite = string.IsNullOrEmpty(model.TimeAccessControlMinute) ? "0" : model.TimeAccessControlMinute;
            // The repeat unit is RepeatUnit.Munite whatever the model holds, and ActionType
            // matches the type searched for in IsExist.
            info.Repeat = RepeatUnit.Munite.ToString();
			info.ActionType = "AccessControlScheduler";
            return info;
        }
    }
}
