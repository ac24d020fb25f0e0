/*
 * Updates existing "AbsoluteADRefreshScheduler" actions whose stored "time" matches the model's
 * absolute AD-refresh time. Each match is replaced with a new add-action built from the same
 * model, a date-time config and an alive flag. DoExecute first calls IsExist, which loads the
 * scheduler's actions of that type into _actionList. UpDateScheduler then walks that list, so the
 * two must run in that order. When no such actions exist, nothing is changed.
 */
using Ralmevex.Valronia.Biz.Common.Action;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    /// <summary>
    /// AbsoluteADRefreshSchedulerを更新するAction。
    /// </summary>
    public class UpdateAbsoluteADRefreshSchedulerAction : Action
    {
        /// <summary>
        /// ActionList
        /// </summary>
        private  System.Collections.Generic.List<Ralmevex.Valronia.Biz.Common.Scheduler.IActionConfig> 
            _actionList;

        /// <summary>
        /// CollectionIntervalModel
        /// </summary>
        private readonly Ralmevex.Valronia.Biz.Models.CollectionIntervalModel _model;

        /// <summary>
        /// 构造。
        /// </summary>
        /// <param name="m">設定したモデル</param>
        public UpdateAbsoluteADRefreshSchedulerAction(Ralmevex.Valronia.Biz.Models.CollectionIntervalModel m)
        {
            _model = m;
        }

        /// <summary>
        /// 実行。
        /// </summary>
        /// <param name="act">Action</param>
        public override void DoExecute(Action act)
        {
            if (IsExist())
            {
                UpDateScheduler();
            }
        }

        /// <summary>
        /// Schedulerを存在チェック。
        /// </summary>
        /// <returns>存在の場合、true; 不存在の場合、false。</returns>
        private bool IsExist()
        {
            Ralmevex.Valronia.Biz.Common.Scheduler.IScheduler scheduler =
                Ralmevex.Valronia.Biz.Common.Scheduler.SchedulerFactory.
                    GetInstance().GetComponent();
            // This fills _actionList as a side effect for UpDateScheduler; a null or empty list
            // makes IsExist return false.
            _actionList = scheduler.GetActionConfigByType(
                "AbsoluteADRefreshScheduler");
            return _actionList != null && _actionList.Count != 0;
        }

        /// <summary>
        /// Schedulerを更新。
        /// </summary>
        private void UpDateScheduler()
        {
            
            foreach (var iActionConfig in _actionList)
            {
                // Only entries whose "time" equals AbsoultTimeADRefresh are updated; the others
                // are left untouched.
                if (iActionConfig.ActionInfo["time"] == _model.AbsoultTimeADRefresh)
                {
                    Ralmevex.Valronia.Biz.Common.Scheduler.SchedulerFactory scheduler = Ralmevex.Valronia.Biz.Common.Scheduler.SchedulerFactory.GetInstance();
                    AddAbsoluteADRefreshSchedulerAction actionAdd = new AddAbsoluteADRefreshSchedulerAction(_model);
                    // The date-time config comes from the SchedulerObject that CreatSchedulerObj
                    // derives from the model.
                    Ralmevex.Valronia.Biz.Common.Scheduler.AbstractDateTimeConfig config = SchedulerRegister.CreatSchedule(this.CreatSchedulerObj(_model));
                    // Keeps the existing ActionName while passing the new add-action, the literal
                    // true, the config and the CheckALive flag.
                    scheduler.GetComponent().UpdateAction(
                        iActionConfig.ActionName,
                        actionAdd,
                        true ,config, CheckALive(_model));
                }
            }
        }

        /// <summary>
        /// ALive判定
        /// </summary>
        /// <param name="m">設定したモデル</param>
        /// <returns>有効の場合、true</returns>
        private bool CheckALive(CollectionIntervalModel m)
        {
            // Compared case-insensitively: "True" or "TRUE" gives true, while null or any other
            // text, such as "yes", gives false.
            return (m.IsAliveADRefresh != null && ("true".Equals(m.IsAliveADRefresh.ToLowerInvariant())));
        }

        /// <summary>
        ///  CreatSchedulerObj
        /// </summary>
        /// <param name="model">設定したモデル</param>
        /// <returns>SchedulerObject</returns>
        private SchedulerObject CreatSchedulerObj(CollectionIntervalModel model)
        {
            SchedulerObject schedulerObject = new SchedulerObject();
            // Empty or null date, hour and minute each fall back to "0". For example, date "",
            // hour "3" and minute "" give ExecuteData "0", ExecuteHour "3" and ExecuteMinite "0".
            schedulerObject.ExecuteData = string.IsNullOrEmpty(model.TimeADRefreshDate)
                                   ? "0"
                                   : model.TimeADRefreshDate;
            schedulerObject.ExecuteHour = string.IsNullOrEmpty(model.TimeADRefreshHour)
                                   ? "0"
                                   : model.TimeADRefreshHour;
            schedulerObject.ExecuteMinite = string.IsNullOrEmpty(model.TimeADRefreshMinute)
                                     ? "0"
                                     : model.TimeADRefreshMinute;
            // Repeat depends only on the date field: an empty date gives Day and a set date gives
            // Custom, so the example above repeats daily.
            schedulerObject.Repeat = string.IsNullOrEmpty(model.TimeADRefreshDate)
                              ? RepeatUnit.Day.ToString()
                              : RepeatUnit.Custom.ToString();
            // This type tag is the same one IsExist searches for.
            schedulerObject.ActionType = "AbsoluteADRefreshScheduler";
            return schedulerObject;
        }
    }
}
