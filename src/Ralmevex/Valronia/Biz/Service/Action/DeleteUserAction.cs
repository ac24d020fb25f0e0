/*
 * Deletes a user, but waits if that user is logged in. DoExecute scans the live sessions for one
 * whose "user" property has the same ID. If it finds one, DeleteUser is registered as that
 * session's destroy handler and runs only when the session ends; otherwise DeleteUser runs at
 * once. DeleteUser reloads the user by ID, deletes it and resynchronizes access control.
 */
using System;
using System.Collections.Generic;

using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.Session;
using Ralmevex.Valronia.Biz.Session;
using Ralmevex.Valronia.Biz.Common.AccessControl;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class DeleteUserAction : Action
    {
        private readonly int userId;

        public DeleteUserAction(int userId)
        {
            this.userId = userId;
        }

        public override void DoExecute(Action act)
        {
            IUserComponent userComponent = UserFactory.GetInstance().GetComponent();
            IUser user = userComponent.GetUser(this.userId);
            List<ISession> sessionList = SessionFactory.GetInstance().GetComponent().GetSession();
            foreach (ISession session in sessionList)
            {
                IUser sessionUser = session.GetProperty("user") as IUser;
                if (sessionUser != null && sessionUser.GetUserID() == user.GetUserID())
                {
                    session.RegistDestroyHandler(new DestroyHandler(DeleteUser));
                    // Only the first matching session gets the handler, and DoExecute returns here
                    // without deleting anything.
                    return;
                }
            }
            DeleteUser();
        }

        private void DeleteUser()
        {
            IUserComponent userComponent = UserFactory.GetInstance().GetComponent();
            IUser user = userComponent.GetUser(this.userId);
            user.Delete();
            AccessControlFactory.GetInstance().GetComponent().SyncronizeUser();
        }
    }
}
