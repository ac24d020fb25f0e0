/*
 * Writes new properties for one user group, resynchronizes users, and then runs access control for
 * just that group through the access control component. No result is set on the action in any
 * path.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.Authentication;
using Ralmevex.Valronia.Biz.Common.Session;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class SetUserGroupAccessControlAction : Action
    {
        private readonly int userGroupId;
        private readonly Dictionary<string, string> propertys;


        /// <summary>
        /// Initializes a new instance of the <see cref="SetUserGroupAccessControlAction" /> class.
        /// </summary>
        /// <param name="userGroupId">The user group id.</param>
        /// <param name="propertys">The propertys.</param>
        public SetUserGroupAccessControlAction(int userGroupId, Dictionary<string, string> propertys)
        {
            this.userGroupId = userGroupId;
            this.propertys = propertys;
        }

        public override void DoExecute(Action act)
        {
            AccessControlFactory factory = AccessControlFactory.GetInstance();
            IAccessControlComponent component = factory.GetComponent();
            // An id of zero or below skips every step, so the action then does nothing.
            if (userGroupId > 0)
            {
                // The property write comes first, and the user sync and the group's access control
                // run after it, in that order.
                component.SetUserGroupProperty(userGroupId, this.propertys);
                //用户组属性发生变化之后，立即检查组内用户是否需要团队化
                component.SyncronizeUser();

                // The id is passed as a string alongside the fixed category "usergroup". For
                // example, group 12 gives the condition category "usergroup" and id "12".
                Dictionary<string, string> condition = new Dictionary<string, string>(){
                    {"category", "usergroup"},
                    {"id", userGroupId.ToString()}
                };
                // Applies access control only to this group, selected by category and id.
                component.AccessControl(condition);
            }
        }
    }
}
