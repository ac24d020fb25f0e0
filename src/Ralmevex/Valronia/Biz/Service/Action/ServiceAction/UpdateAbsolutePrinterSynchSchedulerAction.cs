/*
 * Reschedules the existing absolute-time printer synchronisation jobs from a
 * CollectionIntervalModel. IsExist loads all AbsolutePrinterSynchScheduler actions into the
 * actionList field. Only if some exist does UpDateScheduler replace each one whose stored time
 * matches the model with a new add action, schedule and alive flag, so IsExist must run first.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Action;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Models;
using Ralmevex.Valronia.Biz.Printer;
using Ralmevex.Valronia.Biz.Common.Printer;

using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Inform;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    [Serializable]
    public class UpdateAbsolutePrinterSynchSchedulerAction : Ralmevex.Valronia.Biz.Service.Action.Action
    {
        public UpdateAbsolutePrinterSynchSchedulerAction(CollectionIntervalModel m)
        {
            this.model = m;
        }

        public override void DoExecute(Ralmevex.Valronia.Biz.Service.Action.Action act)
        {
            if (IsExist())
            {
                UpDateScheduler();
            }
        }

        private bool IsExist()
        {
            IScheduler scheduler = SchedulerFactory.GetInstance().GetComponent();
            actionList = scheduler.GetActionConfigByType("AbsolutePrinterSynchScheduler");

            return actionList != null && actionList.Count != 0;
        }

        private void UpDateScheduler()
        {
            foreach (IActionConfig aciton in actionList)
            {
                // Jobs whose time value differs from AbsoultTimePrinterSynch are left untouched.
                if (aciton.ActionInfo["time"] == model.AbsoultTimePrinterSynch)
                {
                    SchedulerFactory.GetInstance().GetComponent().UpdateAction(aciton.ActionName, new AddAbsolutePrinterSynchSchedulerAction(model),
                        true, SchedulerRegister.CreatSchedule(CreatSchedulerObj(model)), this.CheckALive(model)); //update Action
                }
            }
        }

        private bool CheckALive(CollectionIntervalModel m)
        {
            // Only the text true, in any letter case, counts as alive; null or any other text
            // gives false.
            return m.IsAlivePrinterSynch != null && ("true").Equals(m.IsAlivePrinterSynch.ToLowerInvariant());
        }

        private SchedulerObject CreatSchedulerObj(CollectionIntervalModel model)
        {
            // Empty parts default to 0, and an empty date means a daily repeat, otherwise Custom;
            // e.g. an empty date, hour 3 and an empty minute give 0, 3, 0 with Repeat Day.
            SchedulerObject so = new SchedulerObject
            {
                ExecuteData = String.IsNullOrEmpty(model.TimePrinterSynchDate) ? "0" : model.TimePrinterSynchDate,
                ExecuteHour = String.IsNullOrEmpty(model.TimePrinterSynchHour) ? "0" : model.TimePrinterSynchHour,
                ExecuteMinite = String.IsNullOrEmpty(model.TimePrinterSynchMinute) ? "0" : model.TimePrinterSynchMinute,
                Repeat = String.IsNullOrEmpty(model.TimePrinterSynchDate) ? RepeatUnit.Day.ToString() : RepeatUnit.Custom.ToString(),
                ActionType = "AbsolutePrinterSynchScheduler"
            };
            return so;
        }

        /// <summary>
        /// Filled by IsExist and read by UpDateScheduler; it is null until IsExist runs.
        /// </summary>
        private List<IActionConfig> actionList;

        private CollectionIntervalModel model;
    }
}
