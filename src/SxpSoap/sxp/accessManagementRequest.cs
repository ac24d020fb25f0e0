using System.Diagnostics;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.ServiceModel;

namespace SxpSoap.sxp {
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="getAccessLogsRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class getAccessLogsRequest {
        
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
        public UserAccessFilterType filters;
        
        public getAccessLogsRequest() {
        }
        
        public getAccessLogsRequest(string sessionId, uint? fromIndex, uint? count, UserAccessFilterType filters) {
            this.sessionId = sessionId;
            this.fromIndex = fromIndex;
            this.count = count;
            this.filters = filters;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="getAccessLogsResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class getAccessLogsResponse {
        
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        public ErrorReasonType? errorReason;
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        public CommonListInfoType listInfo;
        
        [XmlArrayItemAttribute("logs")]
        [XmlArrayAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=3)]
        public AccessLogType[] accessLogList;
        
        public getAccessLogsResponse() {
        }
        
        public getAccessLogsResponse(bool result, ErrorReasonType? errorReason, CommonListInfoType listInfo, AccessLogType[] accessLogList) {
            this.result = result;
            this.errorReason = errorReason;
            this.listInfo = listInfo;
            this.accessLogList = accessLogList;
        }
    }
}
