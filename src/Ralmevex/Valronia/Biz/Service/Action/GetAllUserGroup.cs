/*
 * Three actions that read from the user component and pass their result to the given action
 * through SetResult. One returns the users of a group, one returns every group whose name and
 * description fit length limits, and one returns a named setting for each id in a list. Each
 * action gets the component from UserFactory every time it runs.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Biz.Service.Action
{
	/// <summary>
	/// 取得指定用户组的用户Action
	/// </summary>
	public class GetUserByGroupAction : Action
	{
		private readonly int groupId;

		public GetUserByGroupAction(int groupId)
		{
			this.groupId = groupId;
		}

		public override void DoExecute(Action act)
		{
		    IUserComponent userComponent = UserFactory.GetInstance().GetComponent();
            List<IUser> users = new List<IUser>();

            // A group id of zero or below skips the lookup, and the result is an empty list.
            if (groupId > 0)
            {
                IUserGroup userGroup = userComponent.GetGroup(groupId);
                users = userGroup.GetUser();
            }

		    act.SetResult(users);
		}
	}
    /// <summary>
    /// 取得所有用户组信息Action
    /// </summary>
    public class GetFilterAllUserGroupAction : Action
    {
        public GetFilterAllUserGroupAction()
        {
            // Registers DoExecute as this action's handler.
            this.actionHandler = DoExecute;
        }

        public override void DoExecute(Action act)
        {
            IUserComponent userComponent = UserFactory.GetInstance().GetComponent();
            List<IUserGroup> userGroups = userComponent.GetGroup();
            List<IUserGroup> listResult = new List<IUserGroup>();
            foreach (var userGroup in userGroups)
            {
                // A group is kept only when both checks pass. For example, a 40-character name is
                // dropped, while a 20-character name with a 64-character description is kept.
                if (CheckUserGroupName(userGroup) && CheckUserGroupDisp(userGroup))
                {
                    listResult.Add(userGroup);
                }
            }
            act.SetResult(listResult);
        }

        /// <summary>
        /// Rejects a null group and any name longer than 32 characters. A name of exactly 32
        /// characters passes.
        /// </summary>
        private bool CheckUserGroupName(IUserGroup userGroup)
        {
            if (userGroup == null)
            {
                return false;
            }
            string groupName = userGroup.GetGroupName();
            if (groupName.Length > 32)
            {
                return false;
            }
            return true;
        }

        private bool CheckUserGroupDisp(IUserGroup userGroup)
        {
            if (userGroup == null)
            {
                return false;
            }
            try
            {
                // Any exception while reading or measuring the description is caught and counts as
                // a pass, such as a null value failing on Length. So only a readable description
                // over 64 characters rejects the group.
                string groupDispName = userGroup.GetPropertys()["description"];
                if (groupDispName.Length > 64)
                {
                    return false;
                }
            }
            catch
            {
                return true;
            }
            return true;
        }

        public static List<char> IllegalChars = new List<char>() { '#', '%', '&', '/', '\\' };
    }


    /// <summary>
    /// 取得指定用户所有自定义列
    /// </summary>
    public class GetAllUserSettingAction : Action
    {
        private readonly string _key;
        private readonly List<int> _userId;

        public GetAllUserSettingAction(List<int> userId, string key)
        {
            _key = key;
            _userId = userId;
        }

        public override void DoExecute(Action act)
        {
            var userComponent = Ralmevex.Valronia.Biz.Common.User.UserFactory.GetInstance().GetComponent();
            Dictionary<int, string> result = new Dictionary<int, string>();
            // Each id is looked up separately. Ids must be distinct, because an id listed twice
            // makes Dictionary.Add throw.
            foreach (var id in _userId)
            {
                var user = userComponent.GetUser(id);

                result.Add(id, user.GetUserSetting(_key));
            }
            act.SetResult(result);
        }
    }
}
