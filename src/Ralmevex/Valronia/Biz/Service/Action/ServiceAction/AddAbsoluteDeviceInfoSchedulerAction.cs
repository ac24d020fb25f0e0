/*
 * Defines a daily scheduled action that refreshes device information at an absolute time of day.
 * The constructor records the model's absolute time as action info and sets the action type.
 * GetSchedulerObj builds a daily schedule from the model's hour and minute. DoExecute refreshes
 * all collections and then sets the relative time on each printer, skipping any printer that fails
 * with GaiaException.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ralmevex.Valronia.Biz.Common.Collect;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    /// <summary>
    /// AddAbsoluteDeviceInfoSchedulerAction
    /// </summary>
    [DataContract]
    public class AddAbsoluteDeviceInfoSchedulerAction : SchedulerAction
    {
        /// <summary>
        /// Holds the model that both the schedule object and the action info are read from.
        /// </summary>
        private CollectionIntervalModel model;

        /// <summary>
        /// Initializes a new instance of the <see cref="AddAbsoluteDeviceInfoSchedulerAction"/> class.
        /// </summary>
        /// <param name="m"></param>
        public AddAbsoluteDeviceInfoSchedulerAction(CollectionIntervalModel m)
        {
            model = m;
            // dic is not declared in this class, and the single "time" entry is what SetActionInfo
            // receives.
            dic = new Dictionary<string, string>
                  {
                      {"time", model.AbsoultTimeDeviceInfo}
                  };
            SetActionInfo(dic);
            SetActionType("AbsoluteDeviceInfoScheduler");
        }

        public override SchedulerObject GetSchedulerObj()
        {
            // bool.Parse throws when IsAliveDeviceInfo is null or is anything other than "true" or
            // "false", in any casing and with surrounding spaces allowed.
            return new SchedulerObject
                   {
                       ExecuteData = "0",
                       ExecuteHour = model.TimeDeviceInfoHour,
                       ExecuteMinite = model.TimeDeviceInfoMinute,
                       IsAlive = bool.Parse(model.IsAliveDeviceInfo),
                       Repeat = RepeatUnit.Day.ToString(),
                       ActionType = "AbsoluteDeviceInfoScheduler"
                   };
        }

        /// <summary>
        /// DoExecute
        /// </summary>
        /// <param name="act"></param>
        public override void DoExecute(SchedulerAction act)
        {
            var collectFactory = CollectFactory.GetInstance();
            var collect = collectFactory.GetComponent();
            var RefreshCollect = collect.GetRefreshCollect();
            // The full collection refresh completes before any printer's relative time is set.
            RefreshCollect.RefreshAll();
            var p = PrinterFactory.GetInstance().GetComponent();
            var printers = p.GetAllPrinters();
            if (printers != null)
            {
                var allPrinters = printers.GetPrinters();
                if (allPrinters != null)
                {
                    foreach (var printer in allPrinters)
                    {
                        // A GaiaException from one printer is swallowed so the loop continues with
                        // the next printer, while any other exception type leaves the method.
                        try
                        {
                            PrinterEx.SetRelativeTime(printer);
                        }
                        catch (GaiaException)
                        {
                        }
                    }
                }
            }
        }
    }
}
