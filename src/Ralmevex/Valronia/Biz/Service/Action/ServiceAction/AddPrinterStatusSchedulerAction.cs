/*
 * Defines and runs the recurring printer-status collection. The constructor registers an empty
 * action-info dictionary under the type "PrinterStatusScheduler". GetSchedulerObj builds from the
 * CollectionIntervalModel a custom, relative schedule whose minute and alive flag come from the
 * model. When the scheduler fires, DoExecute refreshes the "Status" of all printers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Models;


namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    [DataContract()]
    public class AddPrinterStatusSchedulerAction : SchedulerAction
    {
        private CollectionIntervalModel model;

        /// <summary>
        ///  Consructor..
        /// </summary>
        /// <param name="m"></param>
        public AddPrinterStatusSchedulerAction(CollectionIntervalModel m)
        {
            model = m;
            dic = new Dictionary<string, string>();
            SetActionInfo(dic);
            SetActionType("PrinterStatusScheduler");
        }

        /// <summary>
        ///  GetScheduler Config Object..
        /// </summary>
        /// <returns></returns>
        public override SchedulerObject GetSchedulerObj()
        {
            //CreateAction
            SchedulerObject obj = new SchedulerObject();
            obj.ExecuteData = "0";
            // Date and hour are fixed at "0", so among the values set here only the minute varies
            // from the model.
            obj.ExecuteHour = "0"; 
            obj.ExecuteMinite = model.TimePrinterStatusMinute;
            // Boolean.Parse accepts only "true" or "false" (case-insensitive); any other value, or
            // null, throws.
            obj.IsAlive = Boolean.Parse(model.IsAlivePrinterStatus);
            obj.Repeat = RepeatUnit.Custom.ToString();
            obj.ActionType = "PrinterStatusScheduler";
            obj.TimerBase = BaseTime.Relative.ToString();
            // Parallelism is stored as the string "True".
            obj.Parallelism = true.ToString();

			return obj;
        }

        public override void DoExecute(SchedulerAction act)
        {
			var spc = PrinterFactory.GetInstance().GetComponent();
			spc.GetAllPrinters().Refresh("Status");

        }
    }
}
