namespace SxpSoap.sxp
{
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="deleteLdapRoleMappingInfoResponse", WrapperNamespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class deleteLdapRoleMappingInfoResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ErrorReasonType> errorReason;
        
        public deleteLdapRoleMappingInfoResponse() {
        }
        
        public deleteLdapRoleMappingInfoResponse(bool result, System.Nullable<ErrorReasonType> errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="clearLdapRoleMappingRequest", WrapperNamespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class clearLdapRoleMappingRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        public clearLdapRoleMappingRequest() {
        }
        
        public clearLdapRoleMappingRequest(string sessionId) {
            this.sessionId = sessionId;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="clearLdapRoleMappingResponse", WrapperNamespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class clearLdapRoleMappingResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ErrorReasonType> errorReason;
        
        public clearLdapRoleMappingResponse() {
        }
        
        public clearLdapRoleMappingResponse(bool result, System.Nullable<ErrorReasonType> errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getLdapRoleMappingListRequest", WrapperNamespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class getLdapRoleMappingListRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<uint> fromIndex;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<uint> count;
        
        public getLdapRoleMappingListRequest() {
        }
        
        public getLdapRoleMappingListRequest(string sessionId, System.Nullable<uint> fromIndex, System.Nullable<uint> count) {
            this.sessionId = sessionId;
            this.fromIndex = fromIndex;
            this.count = count;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getLdapRoleMappingListResponse", WrapperNamespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class getLdapRoleMappingListResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ErrorReasonType> errorReason;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public CommonListInfoType listInfo;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=3)]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("info", IsNullable=false)]
        public LdapRoleMappingEntryType[] ldapRoleMappingList;
        
        public getLdapRoleMappingListResponse() {
        }
        
        public getLdapRoleMappingListResponse(bool result, System.Nullable<ErrorReasonType> errorReason, CommonListInfoType listInfo, LdapRoleMappingEntryType[] ldapRoleMappingList) {
            this.result = result;
            this.errorReason = errorReason;
            this.listInfo = listInfo;
            this.ldapRoleMappingList = ldapRoleMappingList;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="createSharedAccountRequest", WrapperNamespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class createSharedAccountRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string accountName;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> quota;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> balance;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=4)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> restriction;
        
        public createSharedAccountRequest() {
        }
        
        public createSharedAccountRequest(string sessionId, string accountName, System.Nullable<int> quota, System.Nullable<int> balance, System.Nullable<bool> restriction) {
            this.sessionId = sessionId;
            this.accountName = accountName;
            this.quota = quota;
            this.balance = balance;
            this.restriction = restriction;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="createSharedAccountResponse", WrapperNamespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class createSharedAccountResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ErrorReasonType> errorReason;
        
        public createSharedAccountResponse() {
        }
        
        public createSharedAccountResponse(bool result, System.Nullable<ErrorReasonType> errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="deleteSharedAccountRequest", WrapperNamespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class deleteSharedAccountRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string accountName;
        
        public deleteSharedAccountRequest() {
        }
        
        public deleteSharedAccountRequest(string sessionId, string accountName) {
            this.sessionId = sessionId;
            this.accountName = accountName;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="deleteSharedAccountResponse", WrapperNamespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class deleteSharedAccountResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ErrorReasonType> errorReason;
        
        public deleteSharedAccountResponse() {
        }
        
        public deleteSharedAccountResponse(bool result, System.Nullable<ErrorReasonType> errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="deleteAllSharedAccountRequest", WrapperNamespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class deleteAllSharedAccountRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        public deleteAllSharedAccountRequest() {
        }
        
        public deleteAllSharedAccountRequest(string sessionId) {
            this.sessionId = sessionId;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="deleteAllSharedAccountResponse", WrapperNamespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class deleteAllSharedAccountResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ErrorReasonType> errorReason;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public CommonListInfoType listInfo;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=3)]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("elements", IsNullable=false)]
        public string[] accountNameList;
        
        public deleteAllSharedAccountResponse() {
        }
        
        public deleteAllSharedAccountResponse(bool result, System.Nullable<ErrorReasonType> errorReason, CommonListInfoType listInfo, string[] accountNameList) {
            this.result = result;
            this.errorReason = errorReason;
            this.listInfo = listInfo;
            this.accountNameList = accountNameList;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getSharedAccountListRequest", WrapperNamespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class getSharedAccountListRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<uint> fromIndex;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<uint> count;
        
        public getSharedAccountListRequest() {
        }
        
        public getSharedAccountListRequest(string sessionId, System.Nullable<uint> fromIndex, System.Nullable<uint> count) {
            this.sessionId = sessionId;
            this.fromIndex = fromIndex;
            this.count = count;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getSharedAccountListResponse", WrapperNamespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class getSharedAccountListResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ErrorReasonType> errorReason;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public CommonListInfoType listInfo;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=3)]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("elements", IsNullable=false)]
        public string[] accountNameList;
        
        public getSharedAccountListResponse() {
        }
        
        public getSharedAccountListResponse(bool result, System.Nullable<ErrorReasonType> errorReason, CommonListInfoType listInfo, string[] accountNameList) {
            this.result = result;
            this.errorReason = errorReason;
            this.listInfo = listInfo;
            this.accountNameList = accountNameList;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="setAccountInfoRequest", WrapperNamespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class setAccountInfoRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public AccountIDType accountId;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> quota;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> balance;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=4)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> restriction;
        
        public setAccountInfoRequest() {
        }
        
        public setAccountInfoRequest(string sessionId, AccountIDType accountId, System.Nullable<int> quota, System.Nullable<int> balance, System.Nullable<bool> restriction) {
            this.sessionId = sessionId;
            this.accountId = accountId;
            this.quota = quota;
            this.balance = balance;
            this.restriction = restriction;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="setAccountInfoResponse", WrapperNamespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class setAccountInfoResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ErrorReasonType> errorReason;
        
        public setAccountInfoResponse() {
        }
        
        public setAccountInfoResponse(bool result, System.Nullable<ErrorReasonType> errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getAccountInfoRequest", WrapperNamespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class getAccountInfoRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public AccountIDType accountId;
        
        public getAccountInfoRequest() {
        }
        
        public getAccountInfoRequest(string sessionId, AccountIDType accountId) {
            this.sessionId = sessionId;
            this.accountId = accountId;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getAccountInfoResponse", WrapperNamespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class getAccountInfoResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ErrorReasonType> errorReason;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public AccountInfoType accountInfo;
        
        public getAccountInfoResponse() {
        }
        
        public getAccountInfoResponse(bool result, System.Nullable<ErrorReasonType> errorReason, AccountInfoType accountInfo) {
            this.result = result;
            this.errorReason = errorReason;
            this.accountInfo = accountInfo;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="resetAccountRequest", WrapperNamespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class resetAccountRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public AccountIDType accountId;
        
        public resetAccountRequest() {
        }
        
        public resetAccountRequest(string sessionId, AccountIDType accountId) {
            this.sessionId = sessionId;
            this.accountId = accountId;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="resetAccountResponse", WrapperNamespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class resetAccountResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ErrorReasonType> errorReason;
        
        public resetAccountResponse() {
        }
        
        public resetAccountResponse(bool result, System.Nullable<ErrorReasonType> errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getPrintChargingRuleRequest", WrapperNamespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class getPrintChargingRuleRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        public getPrintChargingRuleRequest() {
        }
        
        public getPrintChargingRuleRequest(string sessionId) {
            this.sessionId = sessionId;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getPrintChargingRuleResponse", WrapperNamespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class getPrintChargingRuleResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ErrorReasonType> errorReason;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public PrintCostsTableType rule;
        
        public getPrintChargingRuleResponse() {
        }
        
        public getPrintChargingRuleResponse(bool result, System.Nullable<ErrorReasonType> errorReason, PrintCostsTableType rule) {
            this.result = result;
            this.errorReason = errorReason;
            this.rule = rule;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="setPrintCostsRequest", WrapperNamespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public partial class setPrintCostsRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string mediaSize;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<uint> baseCost;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<uint> monoPrinting;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=4)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<uint> colorPrinting;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=5)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<uint> whitePrinting;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputvendor.example/sXP2/schemas/v1/OutputManagement", Order=6)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<uint> clearPrinting;
        
        public setPrintCostsRequest() {
        }
        
        public setPrintCostsRequest(string sessionId, string mediaSize, System.Nullable<uint> baseCost, System.Nullable<uint> monoPrinting, System.Nullable<uint> colorPrinting, System.Nullable<uint> whitePrinting, System.Nullable<uint> clearPrinting) {
            this.sessionId = sessionId;
            this.mediaSize = mediaSize;
            this.baseCost = baseCost;
            this.monoPrinting = monoPrinting;
            this.colorPrinting = colorPrinting;
            this.whitePrinting = whitePrinting;
            this.clearPrinting = clearPrinting;
        }
    }
}
