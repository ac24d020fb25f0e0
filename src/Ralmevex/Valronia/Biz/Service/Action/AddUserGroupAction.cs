using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// Class AddUserGroupAction
    /// </summary>
    public class AddUserGroupAction : Action
    {
        private readonly string displayName;
        private readonly Dictionary<string, string> propertys;
        private readonly string parentGroupId;

        /// <summary>
        /// Initializes a new instance of the <see cref="AddUserGroupAction" /> class.
        /// </summary>
        /// <param name="displayName">The display name.</param>
        /// <param name="propertys">The property.</param>
        /// <param name="parentGroupId">The parent group id.</param>
        public AddUserGroupAction(string displayName, Dictionary<string, string> propertys, string parentGroupId)
        {
            this.displayName = displayName;
            this.propertys = propertys;
            this.parentGroupId = parentGroupId;
        }

        /// <summary>
        /// Does the execute.
        /// </summary>
        /// <param name="act">The act.</param>
        public override void DoExecute(Action act)
        {
            IUserComponent userComponent = UserFactory.GetInstance().GetComponent();
            // The group is created and saved before it is attached to a parent, so a parent lookup
            // that fails still leaves a saved top-level group.
            IUserGroup userGroup = userComponent.AddGroup(displayName);
            userGroup.SetPropertys(propertys, false);
            userGroup.Save();
            // Null, empty and "0" all mean no parent; any other value must parse as an int or
            // Int32.Parse throws after the group is already saved.
            if (!string.IsNullOrEmpty(parentGroupId) && !parentGroupId.Equals("0"))
            {
                IUserGroup parUserGroup = userComponent.GetGroup(Int32.Parse(parentGroupId));
                parUserGroup.AddSubGroup(userGroup);
            }

            // The result is the new group, whether or not it was attached to a parent.
            act.SetResult(userGroup);
        }
    }
}
