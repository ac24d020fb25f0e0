namespace Ralmevex.Valronia.Pre.Service {
    using System;
    using System.ServiceModel;
    using System.Collections.Generic;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="DiscoveryServiceAction")]
    public interface DiscoveryServiceAction {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/DiscoveryServiceAction/DiscoveryIPList", ReplyAction="http://tempuri.org/DiscoveryServiceAction/DiscoveryIPListResponse")]
        string DiscoveryIPList(System.Collections.Generic.List<string> ipList, string sessionID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/DiscoveryServiceAction/DiscoveryIPRange", ReplyAction="http://tempuri.org/DiscoveryServiceAction/DiscoveryIPRangeResponse")]
        string DiscoveryIPRange(string fromIP, string toIP, string sessionID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/DiscoveryServiceAction/DiscoveryList", ReplyAction="http://tempuri.org/DiscoveryServiceAction/DiscoveryListResponse")]
        string DiscoveryList(System.Collections.Generic.List<string> searchList, System.Collections.Generic.List<string> excludeList, System.Collections.Generic.List<string> name, string usbType, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> condition, string sessionID);
    }
}
