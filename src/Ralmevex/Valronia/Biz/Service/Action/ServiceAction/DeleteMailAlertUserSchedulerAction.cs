/*
 * Unregisters every scheduled "MailAlert" action whose stored user type and user ID match the
 * given key, where a "g." prefix marks a group and anything else a user.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Action;
using Ralmevex.Valronia.Biz.Common.Scheduler;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    /// <summary>
    /// DeleteMailAlertUserSchedulerAction
    /// </summary>
    public class DeleteMailAlertUserSchedulerAction : Action
    {
        private string userTypeId;

        /// <param name="userTypeId"></param>
        public DeleteMailAlertUserSchedulerAction(string userTypeId)
        {
            this.userTypeId = userTypeId;
        }

        public override void DoExecute(Action act)
        {
            string id = userTypeId;
            string userType = "user";
            // Replace removes every "g." in the string, not only the leading one, so "g.5" becomes
            // id "5" with type "group".
            if (userTypeId.StartsWith("g."))
            { 
                id=userTypeId.Replace("g.","");
                userType="group";
            }
            try
            {
                IScheduler scheduler = SchedulerFactory.GetInstance().GetComponent();
                List<IActionConfig> list = scheduler.GetActionConfigByType("MailAlert");
                foreach (IActionConfig config in list)
                {
                    // UserType is matched regardless of case, but UserID must match exactly.
                    if (config.ActionInfo["UserType"].ToLowerInvariant().Equals(userType) && config.ActionInfo["UserID"] == id)
                    {
                        scheduler.Unregister(config.ActionName);
                    }
                }
            }
            catch
            {
                // ignored
            }

        }
    }
}
