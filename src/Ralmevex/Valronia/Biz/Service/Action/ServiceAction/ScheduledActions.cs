/*
 * Holds two actions driven by a collection-interval model. One unregisters the absolute-time
 * printer-synch schedules whose time matches the model. The other describes a device-info schedule
 * through GetSchedulerObj and, when run, refreshes all collected data before resetting each
 * printer's relative time.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ionic.Zip;
using Ralmevex.Valronia.Biz.Common.Collect;
using Ralmevex.Valronia.Biz.Common.JobAccount;
using Ralmevex.Valronia.Biz.Common.Log;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Common.Session;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    public class DeleteAbsolutePrinterSynchSchedulerAction : Action
    {
        #region Fields
        private Models.CollectionIntervalModel model;
        #endregion

        #region Constructor
        public DeleteAbsolutePrinterSynchSchedulerAction(Models.CollectionIntervalModel m)
        {
            this.model = m;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Unregisters each AbsolutePrinterSynchScheduler config whose time value equals the
        /// model's time text exactly. An exception from one Unregister is swallowed, so the
        /// remaining matches are still tried.
        /// </summary>
        public override void DoExecute(Action act)
        {
            IScheduler component = SchedulerFactory.GetInstance().GetComponent();
            List<IActionConfig> list = component.GetActionConfigByType("AbsolutePrinterSynchScheduler");
            foreach (IActionConfig config in list)
            {
                if (config.ActionInfo["time"] == this.model.AbsoultTimePrinterSynch)
                {
                    try
                    {
                        component.Unregister(config.ActionName);
                    }
                    catch { }
                }
            }
        }

        #endregion
    }

    [DataContract]
    public class AddDeviceInfoSchedulerAction : SchedulerAction
    {
        #region Fields

        private Models.CollectionIntervalModel model;
        #endregion

        #region Constructor
        /// <summary>
        /// Starts with an empty action-info dictionary, stored in the inherited dic field, and sets
        /// the action type to DeviceInfoScheduler.
        /// </summary>
        public AddDeviceInfoSchedulerAction(Models.CollectionIntervalModel m)
        {
            model = m;
            dic = new Dictionary<string, string>();
            SetActionInfo(dic);
            SetActionType("DeviceInfoScheduler");
        }
        #endregion

        #region Methods

        /// Returns the scheduler info object
        public override Models.SchedulerObject GetSchedulerObj()
        {
            // The schedule repeats in the Custom unit, with day and hour set to "0" and the minute
            // taken from the model. IsAliveDeviceInfo must read true or false, or Boolean.Parse
            // throws.
            Models.SchedulerObject obj = new Models.SchedulerObject()
            {
                ExecuteData = "0",
                ExecuteHour = "0",
                ExecuteMinite = model.TimeDeviceInfoMinute,
                IsAlive = Boolean.Parse(this.model.IsAliveDeviceInfo),
                Repeat = Models.RepeatUnit.Custom.ToString(),
                ActionType = "DeviceInfoScheduler"
            };
            return obj;
        }

        /// The act.
        public override void DoExecute(SchedulerAction act)
        {
            ICollectComponent component = CollectFactory.GetInstance().GetComponent();
            IRefreshCollect refreshCollect = component.GetRefreshCollect();
            // Collected data is refreshed before any printer's relative time is set.
            refreshCollect.RefreshAll();

            // A null printer group or list skips the loop. A GaiaException from one printer moves
            // on to the next printer, while any other exception ends the run.
            IPrinterGroup printers = PrinterFactory.GetInstance().GetComponent().GetAllPrinters();
            if (printers != null)
            {
                List<IPrinter> listPrinters = printers.GetPrinters();
                if (listPrinters != null)
                {
                    foreach (IPrinter printer in listPrinters)
                    {
                        try
                        {
                            printer.SetRelativeTime();
                        }
                        catch (GaiaException)
                        {
                            continue;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
