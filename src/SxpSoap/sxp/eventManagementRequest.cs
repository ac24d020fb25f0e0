using System.Diagnostics;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.ServiceModel;

namespace SxpSoap.sxp {
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="subscribeNotificationRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class subscribeNotificationRequest {
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public string sessionId;
        
        [XmlElementAttribute(DataType="anyURI", IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        public string destination;
        
        [XmlElementAttribute(DataType="duration", IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        public string expires;
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=3)]
        public string eventName;
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=4)]
        public string filter;
        
        public subscribeNotificationRequest() {
        }
        
        public subscribeNotificationRequest(string sessionId, string destination, string expires, string eventName, string filter) {
            this.sessionId = sessionId;
            this.destination = destination;
            this.expires = expires;
            this.eventName = eventName;
            this.filter = filter;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="subscribeNotificationResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class subscribeNotificationResponse {
        
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        public ErrorReasonType? errorReason;
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        public string subscriptionId;
        
        [XmlElementAttribute(DataType="duration", IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=3)]
        public string expires;
        
        public subscribeNotificationResponse() {
        }
        
        public subscribeNotificationResponse(bool result, ErrorReasonType? errorReason, string subscriptionId, string expires) {
            this.result = result;
            this.errorReason = errorReason;
            this.subscriptionId = subscriptionId;
            this.expires = expires;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="renewSubscriptionRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class renewSubscriptionRequest {
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public string sessionId;
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        public string subscriptionId;
        
        [XmlElementAttribute(DataType="duration", IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        public string expires;
        
        public renewSubscriptionRequest() {
        }
        
        public renewSubscriptionRequest(string sessionId, string subscriptionId, string expires) {
            this.sessionId = sessionId;
            this.subscriptionId = subscriptionId;
            this.expires = expires;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="renewSubscriptionResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class renewSubscriptionResponse {
        
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        public ErrorReasonType? errorReason;
        
        [XmlElementAttribute(DataType="duration", IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        public string expires;
        
        public renewSubscriptionResponse() {
        }
        
        public renewSubscriptionResponse(bool result, ErrorReasonType? errorReason, string expires) {
            this.result = result;
            this.errorReason = errorReason;
            this.expires = expires;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="getSubscriptionStatusRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class getSubscriptionStatusRequest {
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public string sessionId;
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        public string subscriptionId;
        
        public getSubscriptionStatusRequest() {
        }
        
        public getSubscriptionStatusRequest(string sessionId, string subscriptionId) {
            this.sessionId = sessionId;
            this.subscriptionId = subscriptionId;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="getSubscriptionStatusResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class getSubscriptionStatusResponse {
        
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        public ErrorReasonType? errorReason;
        
        [XmlElementAttribute(DataType="duration", IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        public string expires;
        
        public getSubscriptionStatusResponse() {
        }
        
        public getSubscriptionStatusResponse(bool result, ErrorReasonType? errorReason, string expires) {
            this.result = result;
            this.errorReason = errorReason;
            this.expires = expires;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="unsubscribeNotificationRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class unsubscribeNotificationRequest {
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public string sessionId;
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        public string subscriptionId;
        
        public unsubscribeNotificationRequest() {
        }
        
        public unsubscribeNotificationRequest(string sessionId, string subscriptionId) {
            this.sessionId = sessionId;
            this.subscriptionId = subscriptionId;
        }
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [MessageContractAttribute(WrapperName="unsubscribeNotificationResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class unsubscribeNotificationResponse {
        
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [XmlElementAttribute(IsNullable=true)]
        [MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        public ErrorReasonType? errorReason;
        
        public unsubscribeNotificationResponse() {
        }
        
        public unsubscribeNotificationResponse(bool result, ErrorReasonType? errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
}
