using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ServiceModel;
using Ralmevex.Valronia.Biz.Common;

namespace Ralmevex.Valronia.Pre.Service
{
    [ServiceContract(ConfigurationName = "SystemSettingServiceAction")]
    [GeneratedCode("System.ServiceModel", "3.0.0.0")]
    public interface SystemSettingServiceAction
    {
        [OperationContract]
        object GetUserSetting(int userId, string key, string sessionId);

        [OperationContract]
        Dictionary<int, string> GetAllUserSetting(List<int> userId, string key, string sessionId);

        [OperationContract]
        void SetUserSetting(int userId, string key, string value, string sessionId);

        [OperationContract]
        void SetUserSettingNoSync(int userId, string key, string value, string sessionId);

        [OperationContract]
        object GetUserGroupSetting(int userGroupId, string key, string sessionId);

        [OperationContract]
        void SetUserGroupSetting(int userGroupId, string key, string value, string sessionId);

        [OperationContract]
        object GetSystemSetting(string key);

        [OperationContract]
        void SetSystemSetting(string key, string value);

        [OperationContract]
        bool ExistsPinId(string pinId);

        [OperationContract]
        bool IsCommunicateBiz();
    }
}
