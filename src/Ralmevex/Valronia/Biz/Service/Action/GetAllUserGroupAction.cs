using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// GetAllUserGroupAction,Implements Action.
    /// </summary>
    public class GetAllUserGroupAction : Action
    {
        /// <summary>
        /// the action for get all user group
        /// </summary>
        public GetAllUserGroupAction()
        {
            // Without this binding the inherited handler has no target for this action, so
            // DoExecute would never be reached through it.
            this.actionHandler = this.DoExecute;
        }

        /// <summary>
        /// get all user group
        /// </summary>
        /// <param name="act">the parent action</param>
        public override void DoExecute(Action act)
        {
            IUserComponent _user = UserFactory.GetInstance().GetComponent();
            // The group list goes to the parent action passed in, not to this instance.
            act.SetResult(_user.GetGroup());
        }
    }
}
