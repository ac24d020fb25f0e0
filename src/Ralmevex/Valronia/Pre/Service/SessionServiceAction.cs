using System.CodeDom.Compiler;
using System.ServiceModel;
using Ralmevex.Valronia.Biz.User;
using Ralmevex.Valronia.Biz.Common.User;
namespace Ralmevex.Valronia.Pre.Service
{
    /// <summary>
    /// SessionServiceAction
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(ConfigurationName = "SessionServiceAction")]
    public interface SessionServiceAction
    {
        [OperationContract]
        [ServiceKnownType(typeof(object[]))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(Biz.User.User))]
        [ServiceKnownType(typeof(LoginAccount[]))]
        [ServiceKnownType(typeof(LoginAccount))]
        [ServiceKnownType(typeof(LoginType))]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(Property))]
        [ServiceKnownType(typeof(UserGroup))]
        [ServiceKnownType(typeof(UserPermissionInfo))]
        [ServiceKnownType(typeof(UserPermissionInfo[]))]
        [ServiceKnownType(typeof(UserType))]
        object GetPropertyValue(string key, string sessionID);

        [OperationContract]
        [ServiceKnownType(typeof(object[]))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(Biz.User.User))]
        [ServiceKnownType(typeof(LoginAccount[]))]
        [ServiceKnownType(typeof(LoginAccount))]
        [ServiceKnownType(typeof(LoginType))]
        [ServiceKnownType(typeof(GaiaAccount))]
        [ServiceKnownType(typeof(Property))]
        [ServiceKnownType(typeof(UserGroup))]
        [ServiceKnownType(typeof(UserPermissionInfo))]
        [ServiceKnownType(typeof(UserPermissionInfo[]))]
        [ServiceKnownType(typeof(UserType))]
        void SetPropertyValue(string key, object value, string sessionID);
    }
}
