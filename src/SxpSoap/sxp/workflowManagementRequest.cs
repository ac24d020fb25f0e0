using System.Diagnostics;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.ServiceModel;

namespace SxpSoap.sxp {
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="getWorkflowLogsRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class getWorkflowLogsRequest {
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public string sessionId;
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        public uint? fromIndex;
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        public uint? count;
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=3)]
        public WorkflowFilterType filters;
        
        public getWorkflowLogsRequest() {
        }
        
        public getWorkflowLogsRequest(string sessionId, uint? fromIndex, uint? count, WorkflowFilterType filters) {
            this.sessionId = sessionId;
            this.fromIndex = fromIndex;
            this.count = count;
            this.filters = filters;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="getWorkflowLogsResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class getWorkflowLogsResponse {
        
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        public ErrorReasonType? errorReason;
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        public CommonListInfoType listInfo;
        
        [XmlArrayItemAttribute("workflows")]
        [XmlArrayAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=3)]
        public WorkflowInfoType[] workflowList;
        
        public getWorkflowLogsResponse() {
        }
        
        public getWorkflowLogsResponse(bool result, ErrorReasonType? errorReason, CommonListInfoType listInfo, WorkflowInfoType[] workflowList) {
            this.result = result;
            this.errorReason = errorReason;
            this.listInfo = listInfo;
            this.workflowList = workflowList;
        }
    }
}
