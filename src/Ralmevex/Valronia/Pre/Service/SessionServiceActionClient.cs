using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;

namespace Ralmevex.Valronia.Pre.Service
{
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SessionServiceActionClient : System.ServiceModel.ClientBase<SessionServiceAction>, SessionServiceAction {
        
        public SessionServiceActionClient() {
        }
        
        public SessionServiceActionClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SessionServiceActionClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SessionServiceActionClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SessionServiceActionClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public object GetPropertyValue(string key, string sessionID) {
            return base.Channel.GetPropertyValue(key, sessionID);
        }
        
        public void SetPropertyValue(string key, object value, string sessionID) {
            base.Channel.SetPropertyValue(key, value, sessionID);
        }
    }
}
