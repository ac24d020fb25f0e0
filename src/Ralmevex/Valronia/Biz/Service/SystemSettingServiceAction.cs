using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Activation;


using Ralmevex.Valronia.Biz.Common.Service;
using Ralmevex.Valronia.Biz.Service.Action;
using Ralmevex.Valronia.Biz.Service.ServiceLog;
using System.Security.Cryptography.X509Certificates;

namespace Ralmevex.Valronia.Biz.Service
{
    /// <summary>
    /// System Setting Service.
    /// </summary>
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [ServiceBehavior(IncludeExceptionDetailInFaults = false)]
    [ServiceContract(ConfigurationName = "SystemSettingServiceAction")]
    public class SystemSettingServiceAction : BizAction
    {

        #region User Setting

        /// <summary>
        /// Gets the user setting.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="key">The key.</param>
        /// <param name="sessionId">The session id.</param>
        /// <returns></returns>
        [ServiceLog.DoLog]
        [OperationContract(Name = "GetUserSetting")]
        public object GetUserSetting(int userId, string key, string sessionId)
        {
            GetUserSettingAction _action = new GetUserSettingAction(userId, key);
            _action.Run();
            return _action.GetResult<Object>();
        }

        /// <summary>
        /// Gets all the user setting.
        /// </summary>
        /// <param name="userId">The user id list.</param>
        /// <param name="key">The key.</param>
        /// <param name="sessionId">The session id.</param>
        /// <returns></returns>
        [OperationContract(Name = "GetAllUserSetting")]
        [ServiceLog.DoLog]
        public Dictionary<int, string> GetAllUserSetting(List<int> userId, string key, string sessionId)
        {
            GetAllUserSettingAction _action = new GetAllUserSettingAction(userId, key);
            _action.Run();
            return _action.GetResult<Dictionary<int, string>>();
        }

        /// <summary>
        /// Sets the user setting.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        /// <param name="sessionId">The sessionid.</param>
        [ServiceLog.DoLog]
        [OperationContract(Name = "SetUserSetting")]
        public void SetUserSetting(int userId, string key, string value, string sessionId)
        {
            SetUserSettingAction _action = new SetUserSettingAction(userId, key, value);
            _action.Run();
        }

        /// <summary>
        /// Sets the user setting no sync.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        /// <param name="sessionId">The session id.</param>
        [OperationContract(Name = "SetUserSettingNoSync")]
        [ServiceLog.DoLog]
        public void SetUserSettingNoSync(int userId, string key, string value, string sessionId)
        {
            SetUserSettingNoSyncAction _action = new SetUserSettingNoSyncAction(userId, key, value);
            _action.Run();
        }
        #endregion

        #region User Group Setting

        /// <summary>
        /// Gets the user group setting.
        /// </summary>
        /// <param name="userGroupId">The user group id.</param>
        /// <param name="key">The key.</param>
        /// <param name="sessionId">The session id.</param>
        /// <returns></returns>
        [OperationContract(Name = "GetUserGroupSetting")]
        [ServiceLog.DoLog]
        public object GetUserGroupSetting(int userGroupId, string key, string sessionId)
        {
            GetUserGroupSettingAction _action = new GetUserGroupSettingAction(userGroupId, key);
            _action.Run();
            return _action.GetResult<Object>();
        }

        /// <summary>
        /// Sets the user group setting.
        /// </summary>
        /// <param name="userGroupId">The user group id.</param>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        /// <param name="sessionId">The session id.</param>
        [OperationContract(Name = "SetUserGroupSetting"), ServiceLog.DoLog]
        public void SetUserGroupSetting(int userGroupId, string key, string value, string sessionId)
        {
            SetUserGroupSettingAction _action = new SetUserGroupSettingAction(userGroupId, key, value);
            _action.Run();
        }
        #endregion

        #region System Setting

        /// <summary>
        /// Gets the system setting.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        [OperationContract(Name = "GetSystemSetting")]
        [ServiceLog.DoLog]
        public object GetSystemSetting(string key)
        {
            GetSystemSettingAction _action = new GetSystemSettingAction(key);
            _action.Run();
            return _action.GetResult<Object>();
        }

        /// <summary>
        /// Sets the system setting.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        [ServiceLog.DoLog]
        [OperationContract(Name = "SetSystemSetting")]
        public void SetSystemSetting(string key, string value)
        {
            SetSystemSettingAction _action = new SetSystemSettingAction(key, value);
            _action.Run();
        }
        #endregion

        /// <summary>
        /// Is exist specified pinId in pin table.
        /// </summary>
        /// <param name="pinId">pinId</param>
        /// <returns>true exist,false not exist</returns>
        [ServiceLog.DoLog]
        [OperationContract]
        public bool ExistsPinId(string pinId)
        {
            ExistsPinIdAction _action = new ExistsPinIdAction(pinId);
            _action.Run();
            return _action.GetResult<bool>();
        }

        /// <summary>
        /// Determines whether [is communicate biz].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is communicate biz]; otherwise, <c>false</c>.
        /// </returns>
        [ServiceLog.DoLog]
        [OperationContract]
        public bool IsCommunicateBiz()
        {
            IsCommunicateBiz _action = new IsCommunicateBiz();
            _action.Run();
            return _action.GetResult<bool>();
        }
    }
}
