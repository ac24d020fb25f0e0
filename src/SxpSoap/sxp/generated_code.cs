namespace SxpSoap.sxp {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="loginRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputM" +
        "anagement", IsWrapped=true)]
    public class loginRequest {

        /// <summary>
        /// Remarks:
        /// Generated from the userId element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public UserIDType userId;
        
        /// <summary>
        /// Remarks:
        /// Generated from the password element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string password;
        
        public loginRequest() {
        }
        
        public loginRequest(UserIDType userId, string password) {
            this.userId = userId;
            this.password = password;
        }
    }
    
    /// <summary>
    /// Remarks:
    /// Generated from the loginResponse element.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="loginResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputM" +
        "anagement", IsWrapped=true)]
    public class loginResponse {

        /// <summary>
        /// Remarks:
        /// Generated from the result element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        /// <summary>
        /// Remarks:
        /// Generated from the errorReason element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType?errorReason;
        
        /// <summary>
        /// Remarks:
        /// Generated from the sessionId element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        /// Remarks:
        /// Generated from the expires element.
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration", IsNullable=true)]
        public string expires;

        public loginResponse() {
        }
        
        public loginResponse(bool result, ErrorReasonType?errorReason, string sessionId, string expires) {
            this.result = result;
            this.errorReason = errorReason;
            this.sessionId = sessionId;
            this.expires = expires;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="logoutRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputM" +
        "anagement", IsWrapped=true)]
    public class logoutRequest {

        /// <summary>
        /// Remarks:
        /// Generated from the sessionId element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        public logoutRequest() {
        }
        
        public logoutRequest(string sessionId) {
            this.sessionId = sessionId;
        }
    }
    
    /// <summary>
    /// Remarks:
    /// Generated from the logoutResponse element.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="logoutResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputM" +
        "anagement", IsWrapped=true)]
    public class logoutResponse {

        /// <summary>
        /// Remarks:
        /// Generated from the result element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        /// Remarks:
        /// Generated from the errorReason element.
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType?errorReason;

        public logoutResponse() {
        }
        
        public logoutResponse(bool result, ErrorReasonType?errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="createLocalUserRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputM" +
        "anagement", IsWrapped=true)]
    public class createLocalUserRequest {
        
        /// <summary>
        /// Remarks:
        /// Generated from the sessionId element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        /// <summary>
        /// Remarks:
        /// Generated from the userAttribute element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public UserAttributeType userAttribute;

        public createLocalUserRequest() {
        }
        
        public createLocalUserRequest(string sessionId, UserAttributeType  userAttribute) {
            this.sessionId = sessionId;
            this.userAttribute = userAttribute;
        }
    }
    
    /// <summary>
    /// Remarks:
    /// Generated from the createLocalUserResponse element.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="createLocalUserResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputM" +
        "anagement", IsWrapped=true)]
    public class createLocalUserResponse {

        /// <summary>
        /// Remarks:
        /// Generated from the result element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        /// <summary>
        /// Remarks:
        /// Generated from the errorReason element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType?errorReason;
        
        public createLocalUserResponse() {
        }
        
        public createLocalUserResponse(bool result, ErrorReasonType?errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="createLocalUsersRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputM" +
        "anagement", IsWrapped=true)]
    public class createLocalUsersRequest {
        
        /// <summary>
        /// Remarks:
        /// Generated from the sessionId element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        /// Remarks:
        /// Generated from the userAttributeList element.
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("userAttribute")]
        public UserAttributeType[] userAttributeList;

        public createLocalUsersRequest() {
        }
        
        public createLocalUsersRequest(string sessionId, UserAttributeType[] userAttributeList) {
            this.sessionId = sessionId;
            this.userAttributeList = userAttributeList;
        }
    }
    
    /// <summary>
    /// Remarks:
    /// Generated from the createLocalUsersResponse element.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="createLocalUsersResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputM" +
        "anagement", IsWrapped=true)]
    public class createLocalUsersResponse {

        /// <summary>
        /// Remarks:
        /// Generated from the result element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        /// <summary>
        /// Remarks:
        /// Generated from the errorReason element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType?errorReason;
        
        public createLocalUsersResponse() {
        }
        
        public createLocalUsersResponse(bool result, ErrorReasonType?errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="deleteLocalUserRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputM" +
        "anagement", IsWrapped=true)]
    public class deleteLocalUserRequest {
        
        /// <summary>
        /// Remarks:
        /// Generated from the sessionId element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        /// <summary>
        /// Remarks:
        /// Generated from the userName element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string userName;
        
        public deleteLocalUserRequest() {
        }
        
        public deleteLocalUserRequest(string sessionId, string userName) {
            this.sessionId = sessionId;
            this.userName = userName;
        }
    }
    
    /// <summary>
    /// Remarks:
    /// Generated from the deleteLocalUserResponse element.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="deleteLocalUserResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputM" +
        "anagement", IsWrapped=true)]
    public class deleteLocalUserResponse {

        /// <summary>
        /// Remarks:
        /// Generated from the result element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        /// <summary>
        /// Remarks:
        /// Generated from the errorReason element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType?errorReason;
        
        public deleteLocalUserResponse() {
        }
        
        public deleteLocalUserResponse(bool result, ErrorReasonType?errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="deleteAllLocalUserRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputM" +
        "anagement", IsWrapped=true)]
    public class deleteAllLocalUserRequest {
        
        /// <summary>
        /// Remarks:
        /// Generated from the sessionId element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        public deleteAllLocalUserRequest() {
        }
        
        public deleteAllLocalUserRequest(string sessionId) {
            this.sessionId = sessionId;
        }
    }
    
    /// <summary>
    /// Remarks:
    /// Generated from the deleteAllLocalUserResponse element.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="deleteAllLocalUserResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputM" +
        "anagement", IsWrapped=true)]
    public class deleteAllLocalUserResponse {

        /// <summary>
        /// Remarks:
        /// Generated from the result element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        /// <summary>
        /// Remarks:
        /// Generated from the errorReason element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType?errorReason;
        
        /// <summary>
        /// Remarks:
        /// Generated from the listInfo element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public CommonListInfoType listInfo;
        
        /// <summary>
        /// Remarks:
        /// Generated from the userIdList element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=3)]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("userIds")]
        public UserIDType[] userIdList;
        
        public deleteAllLocalUserResponse() {
        }
        
        public deleteAllLocalUserResponse(bool result, ErrorReasonType?errorReason, CommonListInfoType listInfo, UserIDType[] userIdList) {
            this.result = result;
            this.errorReason = errorReason;
            this.listInfo = listInfo;
            this.userIdList = userIdList;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="setLocalUserInfoRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputM" +
        "anagement", IsWrapped=true)]
    public class setLocalUserInfoRequest {
        
        /// Remarks:
        /// Generated from the sessionId element.
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        /// <summary>
        /// Remarks:
        /// Generated from the userName element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string userName;
        
        /// <summary>
        /// Remarks:
        /// Generated from the personalInfo element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public PersonalInfoType personalInfo;
        
        public setLocalUserInfoRequest() {
        }
        
        public setLocalUserInfoRequest(string sessionId, string userName, PersonalInfoType personalInfo) {
            this.sessionId = sessionId;
            this.userName = userName;
            this.personalInfo = personalInfo;
        }
    }
    
    /// <summary>
    /// Remarks:
    /// Generated from the setLocalUserInfoResponse element.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="setLocalUserInfoResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputM" +
        "anagement", IsWrapped=true)]
    public class setLocalUserInfoResponse {

        /// <summary>
        /// Remarks:
        /// Generated from the result element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        /// <summary>
        /// Remarks:
        /// Generated from the errorReason element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType?errorReason;
        
        public setLocalUserInfoResponse() {
        }
        
        public setLocalUserInfoResponse(bool result, ErrorReasonType?errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
}
