using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Ralmevex.Valronia.Pre.Service
{
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    public class DiscoveryServiceActionClient : System.ServiceModel.ClientBase<DiscoveryServiceAction>, DiscoveryServiceAction {
        
        public DiscoveryServiceActionClient() {
        }
        
        public DiscoveryServiceActionClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DiscoveryServiceActionClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DiscoveryServiceActionClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DiscoveryServiceActionClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string DiscoveryIPList(System.Collections.Generic.List<string> ipList, string sessionID) {
            return base.Channel.DiscoveryIPList(ipList, sessionID);
        }
        
        public string DiscoveryIPRange(string fromIP, string toIP, string sessionID) {
            return base.Channel.DiscoveryIPRange(fromIP, toIP, sessionID);
        }
        
        public string DiscoveryList(System.Collections.Generic.List<string> searchList, System.Collections.Generic.List<string> excludeList, System.Collections.Generic.List<string> name, string usbType, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> condition, string sessionID) {
            return base.Channel.DiscoveryList(searchList, excludeList, name, usbType, condition, sessionID);
        }
    }
}
