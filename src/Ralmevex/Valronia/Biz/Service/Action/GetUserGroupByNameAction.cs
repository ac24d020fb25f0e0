/*
 * Looks up a user group by the name given to the constructor and sets whatever the user
 * component's GetGroup returns as the action's result.
 */
namespace Ralmevex.Valronia.Biz.Service.Action
{
    using Ralmevex.Valronia.Biz.Common.User;

    public class GetUserGroupByNameAction : Action
    {
        private readonly string gourpName;

        /// <summary>
        /// GetUserGroupByNameAction
        /// </summary>
        /// <param name="gourpName">gourpName</param>
        public GetUserGroupByNameAction(string gourpName)
        {
            this.gourpName = gourpName;
        }

        /// <summary>
        /// DoExecute
        /// </summary>
        /// <param name="act">act</param>
        public override void DoExecute(Action act)
        {
            IUserComponent userCom = UserFactory.GetInstance().GetComponent();
            // No check is made on the name or on the returned group before it is set.
            act.SetResult(userCom.GetGroup(this.gourpName));
        }
    }
}
