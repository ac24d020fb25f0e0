/*
 * Reads one per-user setting. The user is loaded by ID through the shared user component, and the
 * value stored under the given key becomes the result on the passed-in action.
 */
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// ユーザ情報よりユーザデフォルト値の取得
    /// </summary>
    public class GetUserSettingAction : Action
    {
       private readonly int userId;
        private readonly string key;

        public GetUserSettingAction(int userId, string key)
        {
            this.userId = userId;
            this.key = key;
        }

        public override void DoExecute(Action act)
        {
            Common.User.IUserComponent userCmp = UserFactory.GetInstance().GetComponent();
            IUser us = userCmp.GetUser(userId);
            act.SetResult(us.GetUserSetting(key));
        }
    }
}
