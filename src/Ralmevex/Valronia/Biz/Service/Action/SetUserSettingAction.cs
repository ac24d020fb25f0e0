/*
 * Stores a setting key and value for users, then resynchronises the access control module's user
 * data. The keys PrinterList_Custom and AllPrinterList_Custom are written to every user the user
 * component returns, ignoring userId. Any other key goes only to the user with userId. The sync
 * runs after the write, and its failures are logged, not rethrown, so a stored setting is kept
 * even when the sync fails.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System;
using Ralmevex.Valronia.Biz.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    using Log = Ralmevex.Valronia.Biz.SystemMonitor.Log;
    /// <summary>
    /// 设置user Setting
    /// </summary>
    public class SetUserSettingAction : Action
    {
        private readonly int userId;
        private readonly string key;
        private readonly string value;

       /// <summary>
        /// 构造方法
       /// </summary>
       /// <param name="userId">User Id</param>
       /// <param name="key">key</param>
       /// <param name="value">value</param>
        public SetUserSettingAction(int userId, string key, string value)
        {
            this.userId = userId;
            this.key = key;
            this.value = value;
        }

        /// <summary>
        /// 执行操作
        /// </summary>
        /// <param name="act">该动作</param>
        /// <returns></returns>
        public override void DoExecute(Action act)
        {
            // 取工场和组件(user)
            IUserComponent userComponent = UserFactory.GetInstance().GetComponent();
            // The comparison is exact and case sensitive, so "printerlist_custom" takes the
            // single-user path.
            if (this.key == "PrinterList_Custom" || this.key == "AllPrinterList_Custom")
            {
                List<IUser> userList = userComponent.GetUser();
                foreach (IUser user in userList)
                {
                    // Each user gets the same value; an empty user list writes nothing.
                    user.SetUserSetting(key, value);
                }
            }
            else
            {
                // 取用户
                IUser iUser = userComponent.GetUser(userId);
                  //设置Setting
                iUser.SetUserSetting(key, value);
            }

            #region 同步权限模块中Printer和Folder
            try
            {
                // 获取权限工场
                AccessControlFactory controlFactory = AccessControlFactory.GetInstance();
                // 获取权限组件
                IAccessControlComponent accessControlComponent = controlFactory.GetComponent();

                // This runs on both paths, only after the settings have been written.
                accessControlComponent.SyncronizeUser();
            }
            catch (Exception e)
            {
                // 出错时仅记录日志
                Log.WriteLog("GaiaException", "SyncronizeUser", e.Message);
            }
            #endregion
        }
    }
}
