using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    /// <summary>
    /// Refreshes the status of every printer daily at the configured absolute time (the
    /// absolute-time twin of AddPrinterStatusSchedulerAction).
    /// </summary>
    [DataContract]
    public class AddAbsolutePrinterStatusSchedulerAction : SchedulerAction
    {
        private CollectionIntervalModel model;

        public AddAbsolutePrinterStatusSchedulerAction(CollectionIntervalModel m)
        {
            model = m;
            // The absolute time is stored in the action info under "time".
            dic = new Dictionary<string, string>
                  {
                      {"time", model.AbsoultTimePrinterStatus}
                  };
            SetActionInfo(dic);
            SetActionType("AbsolutePrinterStatusScheduler");
        }

        /// <summary>
        /// A daily repeat at the configured hour and minute.
        /// </summary>
        public override SchedulerObject GetSchedulerObj()
        {
            return new SchedulerObject
                   {
                       ExecuteData = "0",
                       ExecuteHour = model.TimePrinterStatusHour,
                       ExecuteMinite = model.TimePrinterStatusMinute,
                       IsAlive = bool.Parse(model.IsAlivePrinterStatus),
                       Repeat = RepeatUnit.Day.ToString(),
                       ActionType = "AbsolutePrinterStatusScheduler"
                   };
        }

        public override void DoExecute(SchedulerAction act)
        {
            var spc = PrinterFactory.GetInstance().GetComponent();
            spc.GetAllPrinters().Refresh("Status");
        }
    }
}
