/*
 * Rebuilds the registered "AbsoluteDeviceInfoScheduler" actions from a CollectionIntervalModel.
 * DoExecute first calls IsExist, which loads the matching action configs into _actionList.
 * UpDateScheduler then loops over that field, so it depends on IsExist having run first. Each
 * matching action is replaced with a new AddAbsoluteDeviceInfoSchedulerAction and a config built
 * by SchedulerRegister.CreatSchedule.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Action;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    public class UpdateAbsoluteDeviceInfoSchedulerAction : Action
    {
        /// <summary>
        /// Set by IsExist and read by UpDateScheduler; it holds the result of the last IsExist
        /// call.
        /// </summary>
        private List<IActionConfig> _actionList;
        private readonly CollectionIntervalModel _model;

        public UpdateAbsoluteDeviceInfoSchedulerAction(CollectionIntervalModel m)
        {
            _model = m;
        }

        #region Overrides of Action

        /// <summary>
        /// Acts the specified act.
        /// </summary>
        /// <param name="act">The act.</param>
        public override void DoExecute(Action act)
        {
            if (IsExist())
                UpDateScheduler();
        }

        #endregion

        /// <summary>
        /// Determines whether this instance is exist.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is exist; otherwise, <c>false</c>.
        /// </returns>
        private bool IsExist()
        {
            IScheduler _ischeduler = SchedulerFactory.GetInstance().GetComponent();
            _actionList = _ischeduler.GetActionConfigByType("AbsoluteDeviceInfoScheduler");
            // A null list or an empty list both mean there is nothing to update.
            return _actionList != null && _actionList.Count != 0;
        }


        private void UpDateScheduler()
        {
            foreach (IActionConfig actionConfig in _actionList)
            {
                // Only configs whose "time" entry equals the model's AbsoultTimeDeviceInfo
                // exactly, compared case-sensitively, are updated.
                if (actionConfig.ActionInfo["time"] != _model.AbsoultTimeDeviceInfo) continue;
                // A fresh config is built for each matching action. CreatSchedule may clear
                // IsAlive on the new object, but the alive flag passed here comes from the model
                // instead.
                SchedulerFactory.GetInstance().GetComponent().
                    UpdateAction(actionConfig.ActionName, new AddAbsoluteDeviceInfoSchedulerAction(_model),
                                 true, SchedulerRegister.CreatSchedule(CreatSchedulerObj(_model)), CheckALive(_model));
            }
        }

        private static bool CheckALive(CollectionIntervalModel m)
        {
            // The check is case-insensitive and returns false for null instead of throwing: "True"
            // gives true, while " true" or "yes" give false.
            return m.IsAliveDeviceInfo != null && "true".Equals(m.IsAliveDeviceInfo.ToLowerInvariant());
        }


        private SchedulerObject CreatSchedulerObj(CollectionIntervalModel model)
        {
            // An empty date produces a Day repeat with day part "0", and CreatSchedule then puts
            // the repeat count 1 into the days part. For example, hour "6" with an empty minute
            // gives 1.06:00:00. A non-empty date instead selects Custom, which uses only the hour
            // and minute.
            SchedulerObject obj = new SchedulerObject()
                                      {
                                          ExecuteData = string.IsNullOrEmpty(model.TimeDeviceInfoDate) ? "0" : model.TimeDeviceInfoDate,
                                          ExecuteHour = string.IsNullOrEmpty(model.TimeDeviceInfoHour) ? "0" : model.TimeDeviceInfoHour,
                                          ExecuteMinite =
                                              string.IsNullOrEmpty(model.TimeDeviceInfoMinute) ? "0" : model.TimeDeviceInfoMinute,
                                          Repeat =
                                              string.IsNullOrEmpty(model.TimeDeviceInfoDate)
                                                  ? RepeatUnit.Day.ToString()
                                                  : RepeatUnit.Custom.ToString(),
                                          ActionType = "AbsoluteDeviceInfoScheduler"
                                      };
            return obj;
        }
    }
}
