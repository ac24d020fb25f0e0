using System.CodeDom.Compiler;
using System.ServiceModel;
using System.ServiceModel.Activation;
using Ralmevex.Valronia.Biz.User;
using Ralmevex.Valronia.Biz.Common.Service;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Service.Action;
using Ralmevex.Valronia.Biz.Service.ServiceLog;

namespace Ralmevex.Valronia.Biz.Service
{
    /// <summary>
    /// 处理Session服务动作类。
    /// </summary>
    [GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [ServiceContract(ConfigurationName = "SessionServiceAction")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(IncludeExceptionDetailInFaults = false)]
    public class SessionServiceAction : BizAction
    {
        [ServiceKnownType(typeof (User.User))]
        [ServiceKnownType(typeof(UserGroup))]
        [ServiceKnownType(typeof(UserType))]
        [ServiceKnownType(typeof(GaiaAccount))]
        [OperationContract(Name = "GetPropertyValue")]
        [DoLog]
        public object GetPropertyValue(string key, string sessionID)
        {
            GetSessionPropretyAction act = new GetSessionPropretyAction(key, sessionID);
            act.Run();
            return act.GetResult<object>();
        }

        [ServiceKnownType(typeof (User.User))]
        [ServiceKnownType(typeof(UserGroup))]
        [ServiceKnownType(typeof(UserType))]
        [ServiceKnownType(typeof(GaiaAccount))]
        [OperationContract(Name = "SetPropertyValue")]
        [DoLog]
        public void SetPropertyValue(string key, object value,string sessionID)
        {
            SetSessionPropretyAction act = new SetSessionPropretyAction(key, value,sessionID);
            act.Run();
        }
    }
}
