using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;
using System.Collections.Generic;

namespace Ralmevex.Valronia.Pre.Service
{
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class AggregateServiceActionClient : System.ServiceModel.ClientBase<AggregateServiceAction>, AggregateServiceAction {
        
        public AggregateServiceActionClient() {
        }
        
        public AggregateServiceActionClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public AggregateServiceActionClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AggregateServiceActionClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AggregateServiceActionClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string ExecuteAggregate(string reportID, System.Collections.Generic.Dictionary<string, string> condition, string formatClass, string sessionID) {
            return base.Channel.ExecuteAggregate(reportID, condition, formatClass, sessionID);
        }
        
        public string ExecuteAggregate2(string reportID, System.Collections.Generic.Dictionary<string, string[]> condition, string formatClass, string sessionID) {
            return base.Channel.ExecuteAggregate2(reportID, condition, formatClass, sessionID);
        }
        
        public string ExecuteDBAggregate(string reportID, System.Data.DataTable table, string formatClass, string sessionID) {
            return base.Channel.ExecuteDBAggregate(reportID, table, formatClass, sessionID);
        }
        
        public string Transform(string reportId, System.Collections.Generic.Dictionary<string, string[]> condition, string sessionId) {
            return base.Channel.Transform(reportId, condition, sessionId);
        }
        
        public string Transform2(string reportId, System.Collections.Generic.Dictionary<string, string> condition, string sessionId) {
            return base.Channel.Transform2(reportId, condition, sessionId);
        }
        
        public string Transform3(string reportId, System.Collections.Generic.Dictionary<string, string[]> condition, string viewFormat, string sessionId) {
            return base.Channel.Transform3(reportId, condition, viewFormat, sessionId);
        }
    }
}
