/*
 * Deletes the user group whose id is given at construction, then has the access-control component
 * resynchronize users.
 */
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// Deleting a user group.
    /// </summary>
    public class DeleteUserGroupAction : Action
    {
        readonly int groupId;
        public DeleteUserGroupAction(int groupId)
        {
            this.groupId = groupId;
        }

        public override void DoExecute(Action act)
        {
            var comp = UserFactory.GetInstance().GetComponent();
            var group = comp.GetGroup(groupId);
            group.Delete();
            var accessComp = AccessControlFactory.GetInstance().GetComponent();
            // Runs only after Delete returns, so an exception from the deletion skips the resync.
            accessComp.SyncronizeUser();
        }
    }
}
