/*
 * Looks up the user by the stored name with UserKind.GUN through the shared user component, and
 * stores the match as the result on the action passed to DoExecute.
 */
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// ユーザ情報を取得する
    /// </summary>
    public class GetUserByUserNameAction : Action
    {
        private readonly string userName;

        public GetUserByUserNameAction(string userName)
        {
            this.userName = userName;
        }

        public override void DoExecute(Action act)
        {
            IUserComponent uc = UserFactory.GetInstance().GetComponent();
            act.SetResult(uc.GetUser(userName, UserKind.GUN));
        }
    }
}
