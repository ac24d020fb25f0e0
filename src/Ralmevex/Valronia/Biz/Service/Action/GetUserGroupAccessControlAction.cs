/*
 * Fetches the property map of one user group from the access-control component and stores it as
 * the action's result. A group id of zero or below gives an empty dictionary without asking the
 * component.
 */
namespace Ralmevex.Valronia.Biz.Service.Action
{
    using System;
    using System.Collections.Generic;
    using Ralmevex.Valronia.Biz.Common.AccessControl;

    public class GetUserGroupAccessControlAction : global::Ralmevex.Valronia.Biz.Service.Action.Action
    {
        private readonly int userGroupId;

        public GetUserGroupAccessControlAction(int userGroupId)
        {
            this.userGroupId = userGroupId;
        }

        public override void DoExecute(global::Ralmevex.Valronia.Biz.Service.Action.Action act)
        {
            Dictionary<string, string> userGroupDictionary = new Dictionary<string, string>();
            AccessControlFactory accessControlFactory = AccessControlFactory.GetInstance();
            // The component is obtained even when the id is not positive and the component will
            // not be queried.
            IAccessControlComponent component = accessControlFactory.GetComponent();
            if (this.userGroupId > 0)
            {
                userGroupDictionary = component.GetUserGroupProperty(this.userGroupId);
            }

            act.SetResult(userGroupDictionary);
        }
    }
}
