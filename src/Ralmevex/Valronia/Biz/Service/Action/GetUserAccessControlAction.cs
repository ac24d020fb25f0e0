/*
 * Fetches one user's property map from the access-control component and sets that dictionary as
 * the result of the action passed in.
 */
using System;
using System.Collections.Generic;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class GetUserAccessControlAction : Action
    {
        private readonly int  userId;
        public GetUserAccessControlAction(int userId)
        {   
            this.userId = userId;
        }
        public override void DoExecute(Action act)
        {
            Dictionary<string, string> dics = new Dictionary<string, string>();
            // The cast throws InvalidCastException if GetInstance returns any other factory type.
            Common.AccessControl.AccessControlFactory factory = (Common.AccessControl.AccessControlFactory)Common.AccessControl.AccessControlFactory.GetInstance();
            Common.AccessControl.IAccessControlComponent component = factory.GetComponent();
            // This replaces the empty dictionary created above, so the result is whatever the
            // component returns.
            dics = component.GetUserProperty(userId);
            act.SetResult(dics);
        }
    }
}
