/*
 * Re-registers the printer status scheduler action from a CollectionIntervalModel, using the same
 * two steps as the access control variant. IsExist loads configs of type "PrinterStatusScheduler".
 * If any exist, UpDateScheduler swaps the first one's action for a new
 * AddPrinterStatusSchedulerAction, with a schedule and alive flag drawn from the model's printer
 * status fields. No result is set on the passed action.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Action;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    public class UpdatePrinterStatusSchedulerAction : Action
    {
        /// <summary>
        /// Written by IsExist and read by UpDateScheduler; calling the latter alone would index a
        /// null list and throw.
        /// </summary>
        private List<IActionConfig> actionList;

        private CollectionIntervalModel model;

        /// <summary>
        /// UpdatePrinterStatusSchedulerAction.
        /// </summary>
        /// <param name="m">model</param>
        public UpdatePrinterStatusSchedulerAction(CollectionIntervalModel m)
        {
            model = m;
        }

        /// <summary>
        /// DoExecute.
        /// </summary>
        public override void DoExecute(Action act)
        {
            if (IsExist())
            {
                UpDateScheduler();
            }
        }

        /// <summary>
        /// IsExist.
        /// </summary>
        private bool IsExist()
        {
            IScheduler sc = SchedulerFactory.GetInstance().GetComponent();
            actionList = sc.GetActionConfigByType("PrinterStatusScheduler");
            return (actionList != null) && (actionList.Count != 0);
        }

        /// <summary>
        /// UpDateScheduler.
        /// </summary>
        private void UpDateScheduler()
        {
            IActionConfig configItem = actionList[0];
            SchedulerFactory factory = SchedulerFactory.GetInstance();
            AddPrinterStatusSchedulerAction action = new AddPrinterStatusSchedulerAction(model);
            var daInfo = SchedulerRegister.CreatSchedule(CreatSchedulerObj(model));
            // The first config's ActionName identifies which registration is replaced.
            factory.GetComponent().UpdateAction(configItem.ActionName, action, true, daInfo, CheckALive(model));
        }

        /// <summary>
        /// CheckALive.
        /// </summary>
        /// <param name="m">model</param>
        private bool CheckALive(CollectionIntervalModel m)
        {
            // Null gives false; any casing of "true" gives true.
            return ((m.IsAlivePrinterStatus != null) && "true".Equals(m.IsAlivePrinterStatus.ToLowerInvariant()));
        }

        /// <summary>
        /// CreatSchedulerObj.
        /// </summary>
        /// <param name="model">model</param>
        private SchedulerObject CreatSchedulerObj(CollectionIntervalModel model)
        {
            SchedulerObject info = new SchedulerObject();
            // Missing date, hour or minute each default to "0".
            info.ExecuteData = string.IsNullOrEmpty(model.TimePrinterStatusDate) ? "0" : model.TimePrinterStatusDate;
            info.ExecuteHour = string.IsNullOrEmpty(model.TimePrinterStatusHour) ? "0" : model.TimePrinterStatusHour;
            info.ExecuteMinite = string.IsNullOrEmpty(model.TimePrinterStatusMinute) ? "0" : model.TimePrinterStatusMinute;
            // The repeat unit depends only on the minute: an empty minute gives Day, so hour "8"
            // with no minute gives minute "0" and Day, while minute "15" gives Custom.
            info.Repeat = string.IsNullOrEmpty(model.TimePrinterStatusMinute) ? RepeatUnit.Day.ToString() : RepeatUnit.Custom.ToString();
			info.ActionType = "PrinterStatusScheduler";
            return info;
        }
    }
}
