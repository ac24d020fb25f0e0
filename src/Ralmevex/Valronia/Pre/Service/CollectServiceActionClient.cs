using System.Collections.Generic;
using System.ServiceModel;
using Ralmevex.Valronia.Biz.Common.Collect;

namespace Ralmevex.Valronia.Pre.Service
{
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class CollectServiceActionClient : ClientBase<CollectServiceAction>, CollectServiceAction
    {
        public CollectServiceActionClient()
        {
        }

        public CollectServiceActionClient(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
        }

        public CollectServiceActionClient(string endpointConfigurationName, string remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public CollectServiceActionClient(string endpointConfigurationName, EndpointAddress remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public CollectServiceActionClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        #region CollectServiceAction メンバー

        public Dictionary<string, List<ICollectData>> ExecuteCollection(string name, Dictionary<int, Dictionary<string, string>> settings, string sessionID)
        {
            return Channel.ExecuteCollection(name, settings, sessionID);
        }

        public void ExecuteAjaxCollection(Dictionary<string, string> filter, string sessionId)
        {
            Channel.ExecuteAjaxCollection(filter, sessionId);
        }

        public void CollectDeviceInfo(string searchKey, string sessionId)
        {
            Channel.CollectDeviceInfo(searchKey, sessionId);
        }

        #endregion
    }
}
