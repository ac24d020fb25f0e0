using System;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.User;
using System.IO;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// Class PrinterJobAccountAction
    /// </summary>
    public class PrinterJobAccountAction : Action
    {

        private readonly string path;
        private readonly string sessionId;
        private readonly bool userTableEnable;


        /// <summary>
        /// Initializes a new PrinterJobAccountAction instance.
        /// </summary>
        /// <param name="path">The path to generate printer side job account file.</param>
        /// <param name="userTableEnable">True to enable printer side in-device authentication.</param>
        /// <param name="sessionId">The sessionId to generate printer side job account file.</param>
        public PrinterJobAccountAction(string path, bool userTableEnable, string sessionId)
        {
            this.path = path;
            this.userTableEnable = userTableEnable;
            this.sessionId = sessionId;


        }

        /// <summary>
        /// Does the execute.
        /// </summary>
        /// <param name="act">The act.</param>
        public override void DoExecute(Action act)
        {
            //验证路径是否有效
            IUserComponent userComponent = UserFactory.GetInstance().GetComponent();
            // The target directory must already exist; it is checked before either branch, so
            // disabling also needs a valid path.
            if (!Directory.Exists(this.path))
            {
                throw new GaiaException("Path is illegal", GaiaError.GaiaPathIllegal, GaiaLevel.Warn);
            }

            if (this.userTableEnable)
            {
                //在Printer Side中
                //在IUserComponent中决定是否执行UserTable的处理。
                //指出处理内容
                //开启UserTable功能，启动UserTable向Printer Side推出机制
                IUserChangeHandler userChangeHandler = new PrinterJobAccountUserListHander(this.path, this.sessionId);
                // Once registered, the file is rewritten on each user add, and the
                // DoUserChange(null) call below writes it immediately for the current users.
                userComponent.ResistUserChangeEventHandler(UserChangeEventType.UserAdd, userChangeHandler);
                userChangeHandler.DoUserChange(null);
            }
            else
            {
                //在非Printer Side中
                //如果存在处理则需要取消处理。
                //在IUserComponent的实例中处理

                IUserChangeHandler userChangeHandler = userComponent.GetUserChangeEventHandler(UserChangeEventType.UserAdd);
                if (null != userChangeHandler)
                {
                    // Removing the handler stops future updates; a file already written in the
                    // directory is not deleted.
                    userComponent.DeleteUserChangeEventHandler(UserChangeEventType.UserAdd);
                }
            }
        }
    }
}
