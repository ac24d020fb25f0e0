/*
 * Unregisters each "ResetUsageExpire" scheduler action whose target matches the given user or
 * group. It sets no result on the action.
 */
using System;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.Common.Scheduler;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    public class DeleteResetUserUsageExpireSchedulerAction : Action
    {
        private string userTypeId;

        public DeleteResetUserUsageExpireSchedulerAction(string userTypeId) 
        {
            this.userTypeId = userTypeId;
        }

        public override void DoExecute(Action act)
        {
            string userId = userTypeId;
            string type = "user";
            // Replace removes every "g.", not only the prefix. "g.12" becomes "12" with type
            // "group", and "g.ag.1" becomes "a1".
            if (userTypeId.StartsWith("g."))
            {
                userId = userTypeId.Replace("g.", "");
                type = "group";
            }
            var manager = SchedulerFactory.GetInstance().GetComponent();
            var configList = manager.GetActionConfigByType("ResetUsageExpire");
            foreach (var config in configList)
            {
                // UserType is compared case-insensitively after lowercasing, while UserID must
                // match exactly.
                if (config.ActionInfo["UserType"].ToLowerInvariant().Equals(type) &&
                    config.ActionInfo["UserID"] == userId)
                {
                    manager.Unregister(config.ActionName);
                }
            }
        }
    }
}
