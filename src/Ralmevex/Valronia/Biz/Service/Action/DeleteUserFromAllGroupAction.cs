/*
 * Removes one user from every group it belongs to and saves each group right after the removal.
 * The user is looked up by id through the user component, and its group list is read once. Each
 * group is then edited and persisted in turn. No result is set, and the stored session id is not
 * read during execution.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.User;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Printer;
namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// 删除User From所有组
    /// </summary>
    public class DeleteUserFromAllGroupAction:Action
    {
       
        /// <summary>
        /// session
        /// </summary>
        private string sessionId;
        /// <summary>
        /// user ID
        /// </summary>
        private int userId;

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="userId">user ID</param>
        /// <param name="sessionId">session</param>
        public DeleteUserFromAllGroupAction(int userId,string sessionId)
        {
            this.sessionId = sessionId;
            this.userId=userId;
        }


        #region Action抽象方法实现
        /// <summary>
        /// 执行操作
        /// </summary>
        /// <param name="act"></param>
        public override void DoExecute(Action act)
        {
           
            // 取工场和组件(user)
            IUserComponent userComponent = UserFactory.GetInstance().GetComponent();
            // 取用户
            IUser iUser = userComponent.GetUser(userId);
            // A user with no groups gives an empty list, so the loop does nothing.
            List<IUserGroup> groupList = iUser.GetUserGroup();
            foreach(IUserGroup group in groupList)
            {
                 group.DeleteUser(iUser);
                 // Save runs inside the loop for each group. If DeleteUser or Save throws, the
                 // groups already handled keep their change and the later groups are left
                 // untouched.
                 group.Save();
            }
        }
         #endregion
    }
}
