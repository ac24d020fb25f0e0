/*
 * Rebuilds the schedule of an already registered "PrinterSynchScheduler" action from the
 * collection-interval model, and does nothing if none is registered. A daily run at an absolute
 * time is used when no hour interval is set, and a custom repeat on the hour value is used
 * otherwise. IsExist caches the matching configs in a field that UpDateScheduler reads, so IsExist
 * must be called first.
 */
using System;
using System.Globalization;
using Ralmevex.Valronia.Biz.Common.Action;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    /// <summary>
    /// if no PrinterSynchScheduler, nothing happened,
    /// if has(only one), then upDate by schedulerModel from collectionInterval 
    /// </summary>
    public class UpdatePrinterSynchSchedulerAction : Action
    {
        /// <summary>
        /// Populated by IsExist, and only its first element is updated.
        /// </summary>
        private System.Collections.Generic.List<IActionConfig> _actionList;
        private readonly CollectionIntervalModel _model;

        public UpdatePrinterSynchSchedulerAction(CollectionIntervalModel m)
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
            _actionList = scheduler.GetActionConfigByType("PrinterSynchScheduler");
            return _actionList != null && _actionList.Count != 0;
        }

        private void UpDateScheduler()
        {
            IActionConfig ac = _actionList[0];
            SchedulerFactory schedulerFactory = SchedulerFactory.GetInstance();
            var schedulerAction = new AddPrinterSynchSchedulerAction(_model);
            var time = SchedulerRegister.CreatSchedule(CreatSchedulerObj(_model));
            // The existing action name is kept while the action object, schedule and alive flag
            // are replaced.
            schedulerFactory.GetComponent().UpdateAction(ac.ActionName, schedulerAction, true, time, CheckALive(_model));
        }

        private bool CheckALive(CollectionIntervalModel m)
        {
            return m.IsAlivePrinterSynch != null && "true".Equals(m.IsAlivePrinterSynch.ToLowerInvariant());
        }

        private SchedulerObject CreatSchedulerObj(CollectionIntervalModel model)
        {
            var result = new SchedulerObject
                         {
                             ExecuteData = "0"
                         };
            // With no hour interval, the absolute time is parsed. For example, "14:30" gives hour
            // "14", minute "30" and a Day repeat. When parsing fails, spanResult stays
            // TimeSpan.Zero, which gives "0" and "0".
            if (string.IsNullOrEmpty(model.TimePrinterSynchHour))
            {
                TimeSpan spanResult;
                TimeSpan.TryParse(model.AbsoultTimePrinterSynch,out spanResult);
                result.ExecuteHour = spanResult.Hours.ToString(CultureInfo.InvariantCulture);
                result.ExecuteMinite = spanResult.Minutes.ToString(CultureInfo.InvariantCulture);
                result.Repeat = RepeatUnit.Day.ToString();
            }
            else
            {
                // The hour value is copied as written and the minute is fixed at "0", for example
                // hour "2" gives ExecuteHour "2" with a Custom repeat.
                result.ExecuteHour = model.TimePrinterSynchHour;
                result.ExecuteMinite = "0";
                result.Repeat = RepeatUnit.Custom.ToString();
            }
            // Read the same way as CheckALive: null or text other than "true", in any casing,
            // reads as false.
            result.IsAlive = CheckALive(model);
            result.ActionType = "PrinterSynchScheduler";
            return result;
        }
    }
}
