using System.Diagnostics;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.ServiceModel;

namespace SxpSoap.sxp {
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="syncCompletedRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class syncCompletedRequest {
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public string syncId;
        
        public syncCompletedRequest() {
        }
        
        public syncCompletedRequest(string syncId) {
            this.syncId = syncId;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="syncCompletedResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class syncCompletedResponse {
        
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        public ErrorReasonType? errorReason;
        
        public syncCompletedResponse() {
        }
        
        public syncCompletedResponse(bool result, ErrorReasonType? errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="setLoggedInUserRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class setLoggedInUserRequest {
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public string sessionId;
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        public UserIDType userId;
        
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        public AccessPathType accessPath;
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=3)]
        public string option;
        
        public setLoggedInUserRequest() {
        }
        
        public setLoggedInUserRequest(string sessionId, UserIDType userId, AccessPathType accessPath, string option) {
            this.sessionId = sessionId;
            this.userId = userId;
            this.accessPath = accessPath;
            this.option = option;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="setLoggedInUserResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class setLoggedInUserResponse {
        
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        public ErrorReasonType? errorReason;
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        public string subjectId;
        
        public setLoggedInUserResponse() {
        }
        
        public setLoggedInUserResponse(bool result, ErrorReasonType? errorReason, string subjectId) {
            this.result = result;
            this.errorReason = errorReason;
            this.subjectId = subjectId;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="setLoggedOutUserRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class setLoggedOutUserRequest {
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public string sessionId;
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        public string subjectId;
        
        public setLoggedOutUserRequest() {
        }
        
        public setLoggedOutUserRequest(string sessionId, string subjectId) {
            this.sessionId = sessionId;
            this.subjectId = subjectId;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="setLoggedOutUserResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class setLoggedOutUserResponse {
        
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        public ErrorReasonType? errorReason;
        
        public setLoggedOutUserResponse() {
        }
        
        public setLoggedOutUserResponse(bool result, ErrorReasonType? errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="lockPanelScreenRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class lockPanelScreenRequest {
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public string sessionId;
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        public string subjectId;
        
        public lockPanelScreenRequest() {
        }
        
        public lockPanelScreenRequest(string sessionId, string subjectId) {
            this.sessionId = sessionId;
            this.subjectId = subjectId;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="lockPanelScreenResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class lockPanelScreenResponse {
        
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        public ErrorReasonType? errorReason;
        
        public lockPanelScreenResponse() {
        }
        
        public lockPanelScreenResponse(bool result, ErrorReasonType? errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="unlockPanelScreenRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class unlockPanelScreenRequest {
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public string sessionId;
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        public string subjectId;
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        public uint? timeout;
        
        public unlockPanelScreenRequest() {
        }
        
        public unlockPanelScreenRequest(string sessionId, string subjectId, uint? timeout) {
            this.sessionId = sessionId;
            this.subjectId = subjectId;
            this.timeout = timeout;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="unlockPanelScreenResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class unlockPanelScreenResponse {
        
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        public ErrorReasonType? errorReason;
        
        public unlockPanelScreenResponse() {
        }
        
        public unlockPanelScreenResponse(bool result, ErrorReasonType? errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
}
