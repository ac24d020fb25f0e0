/*
 * Loads a user by ID from the shared user component and records that user's groups as the result.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// ユーザが所属を属しているユーザグループ情報を取得する
    /// </summary>
    public class GetUserGroupByUserAction : Action
    {
        private string sessionId;
        private int userId;

        public GetUserGroupByUserAction(int userId, string sessionId)
        {
            this.sessionId = sessionId;
            this.userId = userId;
        }

        public override void DoExecute(Action act)
        {

            IUserComponent uc = UserFactory.GetInstance().GetComponent();
            IUser user = uc.GetUser(userId);
            // The result goes to this instance through SetResult, not to the act argument.
            SetResult(user.GetUserGroup());
        }
    }
}
