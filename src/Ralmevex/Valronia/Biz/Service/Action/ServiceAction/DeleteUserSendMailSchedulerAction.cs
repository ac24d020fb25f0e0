/*
 * Unregisters the mail-sending scheduler jobs that belong to one recipient; the recipient string
 * names either a user or, with a g. prefix, a user group.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Scheduler;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    [Serializable]
    public class DeleteUserSendMailSchedulerAction : Ralmevex.Valronia.Biz.Service.Action.Action
    {
        private String actionName;

        public DeleteUserSendMailSchedulerAction(String actionName)
        {
            this.actionName = actionName;
        }

        public override void DoExecute(Ralmevex.Valronia.Biz.Service.Action.Action act)
        {
            String newAction = actionName;
            String userType = "user";
            // For example g.7 becomes UserID 7 with type group, while 15 stays 15 with type user;
            // Replace strips every g. occurrence, not only the prefix.
            if (actionName.StartsWith("g."))
            {
                newAction = actionName.Replace("g.", "");
                userType = "group";
            }
            IScheduler scheduler = SchedulerFactory.GetInstance().GetComponent();
            List<IActionConfig> actionList = scheduler.GetActionConfigByType("UserSendMailSchedulerAction");

            foreach (IActionConfig aciton in actionList)
            {
                // UserType is compared case-insensitively and UserID exactly, and every matching
                // job is unregistered, not just the first.
                if (aciton.ActionInfo["UserType"].ToLowerInvariant().Equals(userType) && aciton.ActionInfo["UserID"] == newAction)
                {
                    scheduler.Unregister(aciton.ActionName);
                }
            }
        }
    }
}
