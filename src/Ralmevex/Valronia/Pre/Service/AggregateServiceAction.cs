namespace Ralmevex.Valronia.Pre.Service {
    using System;
    using System.ServiceModel;
    using System.Data;
    using System.Collections.Generic;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="AggregateServiceAction")]
    public interface AggregateServiceAction {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AggregateServiceAction/ExecuteAggregate", ReplyAction="http://tempuri.org/AggregateServiceAction/ExecuteAggregateResponse")]
        string ExecuteAggregate(string reportID, System.Collections.Generic.Dictionary<string, string> condition, string formatClass, string sessionID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AggregateServiceAction/ExecuteAggregate2", ReplyAction="http://tempuri.org/AggregateServiceAction/ExecuteAggregate2Response")]
        string ExecuteAggregate2(string reportID, System.Collections.Generic.Dictionary<string, string[]> condition, string formatClass, string sessionID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AggregateServiceAction/ExecuteDBAggregate", ReplyAction="http://tempuri.org/AggregateServiceAction/ExecuteDBAggregateResponse")]
        string ExecuteDBAggregate(string reportID, System.Data.DataTable table, string formatClass, string sessionID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AggregateServiceAction/Transform", ReplyAction="http://tempuri.org/AggregateServiceAction/TransformResponse")]
        string Transform(string reportId, System.Collections.Generic.Dictionary<string, string[]> condition, string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AggregateServiceAction/Transform2", ReplyAction="http://tempuri.org/AggregateServiceAction/Transform2Response")]
        string Transform2(string reportId, System.Collections.Generic.Dictionary<string, string> condition, string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AggregateServiceAction/Transform3", ReplyAction="http://tempuri.org/AggregateServiceAction/Transform3Response")]
        string Transform3(string reportId, System.Collections.Generic.Dictionary<string, string[]> condition, string viewFormat, string sessionId);
    }
}
