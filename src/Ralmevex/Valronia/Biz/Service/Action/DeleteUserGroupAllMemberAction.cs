/*
 * Removes members from one user group and resynchronizes access control afterwards. With no user
 * id it deletes every member; otherwise it deletes only the user whose numeric id is parsed from
 * the string. The group it loaded, or null when the group id is not positive, is set as the result
 * of the action passed to DoExecute.
 */
namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// ユーザグループのメンバー削除Action。
    /// ユーザを削除してからアクセス制御情報にも同期化する
    /// </summary>
    public class DeleteUserGroupAllMemberAction : Action
    {
        /// <summary>
        /// ユーザーGroupId参数
        /// </summary>
        private readonly int groupId;

        /// <summary>
        /// ユーザーId参数
        /// </summary>
        private readonly string userId;
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="groupId">ユーザーグループId</param>
        /// <param name="userId">ユーザーのID</param>
        public DeleteUserGroupAllMemberAction(int groupId,string userId)
        {
            this.groupId = groupId;
            this.userId = userId;
        }

        /// <summary>
        /// 実行。
        /// </summary>
        /// <param name="act">Action</param>
        public override void DoExecute(Action act)
        {
            Ralmevex.Valronia.Biz.Common.User.IUserComponent component = Ralmevex.Valronia.Biz.Common.User.UserFactory.GetInstance().GetComponent();
            Ralmevex.Valronia.Biz.Common.User.IUserGroup group = null;
            // A group id of zero or less skips every step, so the result stays null.
            if (groupId>0)
            {
                group = component.GetGroup(groupId);
                System.Collections.Generic.List<Ralmevex.Valronia.Biz.Common.User.IUser> users = group.GetUser();
                // If the group returns a null user list, nothing is deleted, saved or
                // synchronized, but the group is still returned.
                if (users != null)
                {
                    if (string.IsNullOrEmpty(userId))
                    {
                        group.DeleteUser();
                    }
                    else
                    {
                        // The user id must be integer text, since int.Parse throws on anything
                        // else.
                        Ralmevex.Valronia.Biz.Common.User.IUser iUser = component.GetUser(int.Parse(userId));
                        group.DeleteUser(iUser);
                    }
                    // The group is saved before the access control sync, so the sync runs after
                    // the membership change is stored.
                    group.Save();
                    Ralmevex.Valronia.Biz.Common.AccessControl.AccessControlFactory.GetInstance().GetComponent().SyncronizeUser();
                }
            }
            act.SetResult(group);
        }
    }
}
