/*
 * Looks up a single user by integer id through the user component and sets the returned user
 * object as the result on the passed action.
 */
using System;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Service.ServiceLog;
using System.ServiceModel;
using System.ServiceModel.Activation;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.User;
namespace Ralmevex.Valronia.Biz.Service.Action {
    /// <summary>
    /// 通过id获取用户action
    /// </summary>
    public class GetUserAction : Action {
        private readonly int userID;

        /// <summary>
        /// 构造init用户ID
        /// </summary>
        /// <param name="id">是一个整数类型</param>
        public GetUserAction(int id) {
            this.userID = id;
        }

        /// <summary>
        /// 执行执行action
        /// </summary>
        /// <param name="act">执行之前的action</param>
        /// <returns>执行之后的action</returns>
        public override void DoExecute(Action act) {
            //得到已存在的真实用户
            IUserComponent userComponent = UserFactory.GetInstance().GetComponent();
            // Whatever GetUser returns or throws for an unknown id reaches the caller unchanged;
            // there is no check here.
            act.SetResult(userComponent.GetUser(this.userID));
        }
    }
}
