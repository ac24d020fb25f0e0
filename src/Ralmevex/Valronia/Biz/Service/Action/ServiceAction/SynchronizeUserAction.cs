/*
 * Scheduled job that calls the user component to synchronize AD users and then AD groups, passing
 * null to both calls. Its schedule comes from a SynchronizeUserModel: the constructor sets the
 * action type from the model's scheduler type, and GetSchedulerObj builds a SchedulerObject from
 * the model's date, hour, minute, repeat and type.
 */
using System;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    using System;
    using System.Globalization;
    using Ralmevex.Valronia.Biz.Common;
    using Ralmevex.Valronia.Biz.Common.AccessControl;
    using Ralmevex.Valronia.Biz.Common.Inform;
    using Ralmevex.Valronia.Biz.Models;
    using Ralmevex.Valronia.Biz.Service.Action;
    using System.Runtime.Serialization;

    [DataContract]
    public class SynchronizeUserAction : SchedulerAction
    {
        private SynchronizeUserModel model;
        public SynchronizeUserAction(SynchronizeUserModel m)
        {
            this.model = m;
            base.SetActionType(model.SchedulerType);
        }

        /// <summary>
        /// Unlike GetSchedulerObj, this normalizes the date: it parses SynchDate with the current
        /// culture and writes only the date part in invariant format, and an unparsable date
        /// throws.
        /// </summary>
        private SchedulerObject CreatSchedulerObj(SynchronizeUserModel model)
        {
            SchedulerObject obj = new SchedulerObject()
            {
                ExecuteData = DateTime.Parse(model.SynchDate).Date.ToString(CultureInfo.InvariantCulture),
                ExecuteHour = model.SynchHour,
                ExecuteMinite = model.SynchMinute,
                Repeat = model.Repeat,
                ActionType = model.SchedulerType,
            };

            return obj;
        }
        public override void DoExecute(SchedulerAction act)
        {
            IUserComponent userComponent = UserFactory.GetInstance().GetComponent();
            userComponent.SynchronizeADUser(null);
            userComponent.SynchronizeADGroup(null);
        }

        public override SchedulerObject GetSchedulerObj()
        {
            // The date is passed through as the raw model string, with no parsing.
            SchedulerObject obj = new SchedulerObject()
            {
                ExecuteData = model.SynchDate,
                ExecuteHour = model.SynchHour,
                ExecuteMinite = model.SynchMinute,
                Repeat = model.Repeat,
                ActionType = model.SchedulerType,
            };

            return obj;
        }
    }
}
