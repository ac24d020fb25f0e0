/*
 * Re-registers an existing "ADRefreshScheduler" action with a schedule and alive flag built from
 * the collection-interval model, and does nothing when none is registered. IsExist fills the
 * shared action list that UpDateScheduler then reads, so the two must run in that order.
 */
using Ralmevex.Valronia.Biz.Common.Action;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    /// <summary>
    /// if no ADRefreshScheduler, nothing happened,
    /// if has(only one), then upDate by schedulerModel from collectionInterval 
    /// </summary>
    public class UpdateADRefreshSchedulerAction : Action
    {
        /// <summary>
        /// Set only by IsExist, and read by UpDateScheduler.
        /// </summary>
        private System.Collections.Generic.List<IActionConfig> _actionList;
        private readonly CollectionIntervalModel _model;

        public UpdateADRefreshSchedulerAction(CollectionIntervalModel m)
        {
            _model = m;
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
            _actionList = scheduler.GetActionConfigByType("ADRefreshScheduler");
            return _actionList != null && _actionList.Count != 0;
        }

        private void UpDateScheduler()
        {
            // Only the first registered config is updated, and any further ones are left
            // unchanged.
            IActionConfig ac = _actionList[0];
            SchedulerFactory schedulerFactory = SchedulerFactory.GetInstance();
            var schedulerAction = new AddADRefreshSchedulerAction(_model);
            var time = SchedulerRegister.CreatSchedule(CreatSchedulerObj(_model));
            // The existing action name is kept, while a fresh AddADRefreshSchedulerAction, the new
            // schedule and the alive flag replace its settings.
            schedulerFactory.GetComponent().UpdateAction(ac.ActionName, schedulerAction, true, time, CheckALive(_model));
        }

        private bool CheckALive(CollectionIntervalModel m)
        {
            // Null, or any text other than "true" in any casing, gives false.
            return m.IsAliveADRefresh != null && "true".Equals(m.IsAliveADRefresh.ToLowerInvariant());
        }

        private SchedulerObject CreatSchedulerObj(CollectionIntervalModel model)
        {
            var result = new SchedulerObject
                         {
                             ExecuteData = string.IsNullOrEmpty(model.TimeADRefreshDate) ? "0" : model.TimeADRefreshDate,
                             ExecuteHour = string.IsNullOrEmpty(model.TimeADRefreshHour) ? "0" : model.TimeADRefreshHour,
                             ExecuteMinite = string.IsNullOrEmpty(model.TimeADRefreshMinute) ? "0" : model.TimeADRefreshMinute
                         };
            // Repeat is Day only when both hour and minute are empty. For example, hour "6" with
            // an empty minute gives Custom with ExecuteHour "6" and ExecuteMinite "0".
            if (string.IsNullOrEmpty(model.TimeADRefreshHour) && string.IsNullOrEmpty(model.TimeADRefreshMinute))
            {
                result.Repeat = RepeatUnit.Day.ToString();
            }
            else
            {
                result.Repeat = RepeatUnit.Custom.ToString();
            }
            result.ActionType = "ADRefreshScheduler";
            return result;
        }
    }
}
