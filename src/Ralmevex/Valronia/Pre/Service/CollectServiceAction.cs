namespace Ralmevex.Valronia.Pre.Service {
    using System;
    using System.ServiceModel;
    using System.Collections.Generic;
    using Ralmevex.Valronia.Biz.Common.Collect;
    using Ralmevex.Valronia.Biz.Common.Printer;
    using Ralmevex.Valronia.Biz;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="CollectServiceAction")]
    public interface CollectServiceAction {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/CollectServiceAction/ExecuteCollection", ReplyAction="http://tempuri.org/CollectServiceAction/ExecuteCollectionResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Ralmevex.Valronia.Biz.Printer.Printer))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Ralmevex.Valronia.Biz.Collect.CollectDataImpl))]
        System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Ralmevex.Valronia.Biz.Common.Collect.ICollectData>> ExecuteCollection(string name, System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<string, string>> settings, string sessionID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/CollectServiceAction/ExecuteAjaxCollection", ReplyAction="http://tempuri.org/CollectServiceAction/ExecuteAjaxCollectionResponse")]
        void ExecuteAjaxCollection(System.Collections.Generic.Dictionary<string, string> filter, string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/CollectServiceAction/CollectDeviceInfo", ReplyAction="http://tempuri.org/CollectServiceAction/CollectDeviceInfoResponse")]
        void CollectDeviceInfo(string searchKey, string sessionId);
    }
}
