/*
 * All four actions go through IUserComponent from the user factory. The list action copies every
 * user's ID and name into a two-column table and hands it to ExecuteDBAggregateAction under
 * "UserList" with the caller's format string, returning its string output. Both group-name actions
 * share GetGroupNames, which returns the component's ID-to-name map either as is or reordered with
 * ungrouped users first.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// ADドメインのグループに所属するユーザを取得する
    /// </summary>
    public class GetADGroupMemberFromADDomainAction : Action
    {
        private readonly string adGroupName;

        public GetADGroupMemberFromADDomainAction(string adGroupName)
        {
            this.adGroupName = adGroupName;
        }

        public override void DoExecute(Action act)
        {
            IUserComponent uc = UserFactory.GetInstance().GetComponent();
            // The component's answer is passed through unchanged.
            act.SetResult(uc.GetADGroupMembersFromDomain(adGroupName));
        }
    }

    /// <summary>
    /// 全ユーザ（ID、名前）を集計「UserList」の指定形式で出力する
    /// </summary>
    public class GetUserListAction : Action
    {
        private readonly string formater;
        private readonly int userId;
        private readonly string sessionId;

        public GetUserListAction(string formater, int userId, string sessionId)
        {
            this.formater = formater;
            this.userId = userId;
            this.sessionId = sessionId;
        }

        public override void DoExecute(Action act)
        {
            IUserComponent uc = UserFactory.GetInstance().GetComponent();
            DataTable table = new DataTable();
            table.Columns.Add("UserID");
            table.Columns.Add("UserName");
            foreach (IUser user in uc.GetUser())
            {
                // Rows.Add fills by position, so the value order must follow the column order
                // above.
                table.Rows.Add(user.GetUserID(), user.GetUserName());
            }
            var action = new ExecuteDBAggregateAction("UserList", table, formater, sessionId);
            action.Run();
            act.SetResult(action.GetResult<string>());
        }
    }

    /// <summary>
    /// 対象ユーザごとに所属するユーザグループ名を取得する
    /// </summary>
    public class GetUserGroupNameByUserAction : Action
    {
        private readonly List<int> userIds;
        private readonly string sessionId;

        public GetUserGroupNameByUserAction(List<int> userIds, string sessionId)
        {
            this.userIds = userIds;
            this.sessionId = sessionId;
        }

        public override void DoExecute(Action act)
        {
            act.SetResult(GetGroupNames(userIds, false));
        }

        /// <summary>
        /// ユーザID→グループ名。ungroupedFirstの場合、所属なしのユーザを先に並べる。
        /// </summary>
        internal static Dictionary<int, string> GetGroupNames(List<int> userIds, bool ungroupedFirst)
        {
            IUserComponent uc = UserFactory.GetInstance().GetComponent();
            Dictionary<int, string> names = uc.GetUserGroupName(userIds);
            // Without reordering, the component's own dictionary is returned, so its order is
            // whatever the component produced.
            if (!ungroupedFirst)
            {
                return names;
            }
            // OrderBy is stable, so users keep their relative order within each block, and null
            // and empty names both count as ungrouped. Example: {1:"A", 2:"", 3:"B", 4:null} is
            // rebuilt in the order 2, 4, 1, 3.
            return names.OrderBy(n => string.IsNullOrEmpty(n.Value) ? 0 : 1).ToDictionary(n => n.Key, n => n.Value);
        }
    }

    /// <summary>
    /// 対象ユーザリストの所属グループ名。所属なしのユーザが先、所属ありのユーザが後。
    /// </summary>
    public class GetUserGroupNameByUserListAction : Action
    {
        private readonly List<int> userIds;
        private readonly string sessionId;

        public GetUserGroupNameByUserListAction(List<int> userIds, string sessionId)
        {
            this.userIds = userIds;
            this.sessionId = sessionId;
        }

        public override void DoExecute(Action act)
        {
            // Same lookup as the per-user action, with ungroupedFirst set to true.
            act.SetResult(GetUserGroupNameByUserAction.GetGroupNames(userIds, true));
        }
    }
}
