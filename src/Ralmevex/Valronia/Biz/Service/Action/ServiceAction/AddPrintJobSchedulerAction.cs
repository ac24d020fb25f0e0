/*
 * Schedules periodic collection of print job logs. DoExecute asks the printer component for every
 * printer and hands them to PrinterKakinEx.GetAndSaveJobLog. GetSchedulerObj turns the interval
 * model into a custom-repeat schedule entry.
 */
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Models;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    [DataContract]
    public class AddPrintJobSchedulerAction : SchedulerAction
    {
        private CollectionIntervalModel model;

        public AddPrintJobSchedulerAction(CollectionIntervalModel model)            
        {
            this.model = model;
            // Registers an empty action-info dictionary, so no printer or time keys travel with
            // this action.
            dic = new Dictionary<String, String>
                                {
                                };
            SetActionInfo(dic);
            SetActionType("PrintJobScheduler");
        }

        public override void DoExecute(SchedulerAction act)
        {
            var printer = (PrinterFactory.GetInstance()).GetComponent();
            PrinterKakinEx.GetAndSaveJobLog(printer.GetAllPrinters());
        }


        public override SchedulerObject GetSchedulerObj()
        {
            // Only the minute comes from the model; Boolean.Parse requires IsAlivePrintJob to read
            // "true" or "false" in any case, otherwise it throws FormatException.
            SchedulerObject schdeuObj = new SchedulerObject()
            {
                ExecuteData = "0",
                ExecuteHour = "0",
                ExecuteMinite = model.TimePrintJobMinute,
                Repeat = RepeatUnit.Custom.ToString(),
                IsAlive = Boolean.Parse(model.IsAlivePrintJob),
                ActionType = "PrintJobScheduler",
            };
            return schdeuObj;
        }
    }
}
