/*
 * Fetches the user list from the shared user component's parameterless GetUser and stores it as
 * the result on the passed-in action.
 */
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class GetAllUserAction : Action
    {
        public GetAllUserAction()
        {
            actionHandler = DoExecute;
        }

        public override void DoExecute(Action act)
        {
            IUserComponent uc = UserFactory.GetInstance().GetComponent();
            act.SetResult(uc.GetUser());
        }
    }
}
