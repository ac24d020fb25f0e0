/*
 * Defines the access-control collection job for the scheduler. The constructor keeps the interval
 * model and registers the job under the type "AccessControlScheduler" with empty action info.
 * GetSchedulerObj then turns the model's minute and liveness values into a schedule object that
 * the scheduler uses.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    [DataContract()]
    public class AddAccessControlSchedulerAction : SchedulerAction
    {
        private CollectionIntervalModel model;

        /// <summary>
        ///  Consructor..
        /// </summary>
        /// <param name="m"></param>
        public AddAccessControlSchedulerAction(CollectionIntervalModel m)
        {
            model = m;
            // The action info starts empty, and the type set below matches the ActionType written
            // in GetSchedulerObj.
            dic = new Dictionary<string, string>();
            SetActionInfo(dic);
            SetActionType("AccessControlScheduler");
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
            obj.ExecuteHour = "0"; 
            // Only the minute comes from the model, while the date and hour stay "0", on a
            // relative time base with Custom repeat.
            obj.ExecuteMinite = model.TimeAccessControlMinute;
            // bool.Parse throws unless IsAliveAccessControl is "true" or "false".
            obj.IsAlive = bool.Parse(model.IsAliveAccessControl);
            obj.Repeat = RepeatUnit.Custom.ToString();
            obj.ActionType = "AccessControlScheduler";
            obj.TimerBase = BaseTime.Relative.ToString();
            // bool.ToString stores the flag as the text "True".
            obj.Parallelism = true.ToString();
	     

			return obj;
        }

        public override void DoExecute(SchedulerAction act)
        {
			var acf = AccessControlFactory.GetInstance().GetComponent();

        }
    }
}
