/*
 * Adds a set of users to one user group through the user component, then resynchronizes access
 * control and returns the group as the action result.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.AccessControl;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class AddUserToUserGroupAction : Action
    {
        private readonly Int32 groupId;
        private readonly List<Int32> userIds;
        public AddUserToUserGroupAction(Int32 groupId, List<Int32> userIds)
        {
            this.groupId = groupId;
            this.userIds = userIds;
        }

        /// <summary>
        /// Every user is added before SyncronizeUser runs, so synchronization sees the whole batch;
        /// an empty list adds nothing but still synchronizes and returns the group.
        /// </summary>
        public override void DoExecute(Ralmevex.Valronia.Biz.Service.Action.Action act)
        {
            IUserComponent comp = UserFactory.GetInstance().GetComponent();
            IUserGroup group = comp.GetGroup(groupId);
            foreach (Int32 userId in this.userIds)
            {
                IUser user = comp.GetUser(userId);
                group.AddUser(user);
            }
            IAccessControlComponent accessComp = AccessControlFactory.GetInstance().GetComponent();
            accessComp.SyncronizeUser();
            act.SetResult(group);
        }
    }
}
