/*
 * Passes one user's property dictionary to the access control component obtained from its factory.
 */
using System;
using System.Collections.Generic;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// Stores the access control properties of one user.
    /// </summary>
    public class SetUserAccessControlAction : Action
    {
        private readonly int userId;
        private readonly Dictionary<string, string> propertys;

        public SetUserAccessControlAction(int userId, Dictionary<string, string> propertys)
        {
            this.userId = userId;
            this.propertys = propertys;
        }

        public override void DoExecute(Action act)
        {
            // The instance is cast to the concrete factory type, so any other type returned by
            // GetInstance throws InvalidCastException.
            Common.AccessControl.AccessControlFactory factory = (Common.AccessControl.AccessControlFactory)Common.AccessControl.AccessControlFactory.GetInstance();
            Common.AccessControl.IAccessControlComponent component = factory.GetComponent();
            // The dictionary is handed over as given, and no result is set on the action.
            component.SetUserProperty(userId, propertys);
        }
    }
}
