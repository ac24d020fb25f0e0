/*
 * Parses a comma-separated list of group IDs, in priority order, into integers and passes the list
 * to access control as the user group limit priority.
 */
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.Printer;
using System;
using System.Linq;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class SetUserGroupPriorityAction : Action
    {
        private string groupOrderListStr = string.Empty;

        public SetUserGroupPriorityAction(string groupOrder, string sessionID)
        {
            this.groupOrderListStr = groupOrder;
        }

        public override void DoExecute(Action act)

        {
            var access = AccessControlFactory.GetInstance().GetComponent();

            var groupOrderStringList = groupOrderListStr.Split(',').ToList();
            // int.Parse throws on any empty or non-numeric entry, such as "3,,1" or a trailing
            // comma. In that case no priority is set.
            var groupOrderIntList = groupOrderStringList.Select(int.Parse).ToList();

            access.SetUserGroupLimitPriority(groupOrderIntList);

        }
    }
}
