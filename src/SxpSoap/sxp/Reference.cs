namespace SxpSoap.sxp {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="setPrintCostsResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class setPrintCostsResponse {
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ErrorReasonType> errorReason;
        /// <remarks/>
        public setPrintCostsResponse() {
        }
        /// <remarks/>
        public setPrintCostsResponse(bool result, System.Nullable<ErrorReasonType> errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="setPrintDiscountRateRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class setPrintDiscountRateRequest {
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<uint> duplex;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<uint> highTonerSave;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<uint> middleTonerSave;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=4)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<uint> lowTonerSave;
        
        /// <remarks/>
        public setPrintDiscountRateRequest() {
        }
        
        /// <remarks/>
        public setPrintDiscountRateRequest(string sessionId, System.Nullable<uint> duplex, System.Nullable<uint> highTonerSave, System.Nullable<uint> middleTonerSave, System.Nullable<uint> lowTonerSave) {
            this.sessionId = sessionId;
            this.duplex = duplex;
            this.highTonerSave = highTonerSave;
            this.middleTonerSave = middleTonerSave;
            this.lowTonerSave = lowTonerSave;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="setPrintDiscountRateResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class setPrintDiscountRateResponse {
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ErrorReasonType> errorReason;
        
        /// <remarks/>
        public setPrintDiscountRateResponse() {
        }
        
        /// <remarks/>
        public setPrintDiscountRateResponse(bool result, System.Nullable<ErrorReasonType> errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="resetPrintChargingRuleRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class resetPrintChargingRuleRequest {
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        /// <remarks/>
        public resetPrintChargingRuleRequest() {
        }
        
        /// <remarks/>
        public resetPrintChargingRuleRequest(string sessionId) {
            this.sessionId = sessionId;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="resetPrintChargingRuleResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class resetPrintChargingRuleResponse {
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ErrorReasonType> errorReason;
        
        /// <remarks/>
        public resetPrintChargingRuleResponse() {
        }
        
        /// <remarks/>
        public resetPrintChargingRuleResponse(bool result, System.Nullable<ErrorReasonType> errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="setQuotaControlCommonSettingsRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class setQuotaControlCommonSettingsRequest {
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> enabled;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<RestrictionModeType> restrictionMode;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<uint> waitTimeout;
        
        /// <remarks/>
        public setQuotaControlCommonSettingsRequest() {
        }
        
        /// <remarks/>
        public setQuotaControlCommonSettingsRequest(string sessionId, System.Nullable<bool> enabled, System.Nullable<RestrictionModeType> restrictionMode, System.Nullable<uint> waitTimeout) {
            this.sessionId = sessionId;
            this.enabled = enabled;
            this.restrictionMode = restrictionMode;
            this.waitTimeout = waitTimeout;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="setQuotaControlCommonSettingsResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class setQuotaControlCommonSettingsResponse {
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ErrorReasonType> errorReason;
        
        /// <remarks/>
        public setQuotaControlCommonSettingsResponse() {
        }
        
        /// <remarks/>
        public setQuotaControlCommonSettingsResponse(bool result, System.Nullable<ErrorReasonType> errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="setAccountSettingsRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class setAccountSettingsRequest {
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        public AccountType accountType;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> quota;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> restriction;
        
        /// <remarks/>
        public setAccountSettingsRequest() {
        }
        
        /// <remarks/>
        public setAccountSettingsRequest(string sessionId, AccountType accountType, System.Nullable<int> quota, System.Nullable<bool> restriction) {
            this.sessionId = sessionId;
            this.accountType = accountType;
            this.quota = quota;
            this.restriction = restriction;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="setAccountSettingsResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class setAccountSettingsResponse {
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ErrorReasonType> errorReason;
        
        /// <remarks/>
        public setAccountSettingsResponse() {
        }
        
        /// <remarks/>
        public setAccountSettingsResponse(bool result, System.Nullable<ErrorReasonType> errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getQuotaControlSettingsRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class getQuotaControlSettingsRequest {
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        /// <remarks/>
        public getQuotaControlSettingsRequest() {
        }
        
        /// <remarks/>
        public getQuotaControlSettingsRequest(string sessionId) {
            this.sessionId = sessionId;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getQuotaControlSettingsResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class getQuotaControlSettingsResponse {
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ErrorReasonType> errorReason;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public QuotaControlSettingsType settings;
        
        /// <remarks/>
        public getQuotaControlSettingsResponse() {
        }
        
        /// <remarks/>
        public getQuotaControlSettingsResponse(bool result, System.Nullable<ErrorReasonType> errorReason, QuotaControlSettingsType settings) {
            this.result = result;
            this.errorReason = errorReason;
            this.settings = settings;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="setUserDefaultAccountRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class setUserDefaultAccountRequest {
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public UserIDType userId;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public AccountIDType defaultAccount;
        
        /// <remarks/>
        public setUserDefaultAccountRequest() {
        }
        
        /// <remarks/>
        public setUserDefaultAccountRequest(string sessionId, UserIDType userId, AccountIDType defaultAccount) {
            this.sessionId = sessionId;
            this.userId = userId;
            this.defaultAccount = defaultAccount;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="setUserDefaultAccountResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class setUserDefaultAccountResponse {
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ErrorReasonType> errorReason;
        
        /// <remarks/>
        public setUserDefaultAccountResponse() {
        }
        
        /// <remarks/>
        public setUserDefaultAccountResponse(bool result, System.Nullable<ErrorReasonType> errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getUserDefaultAccountRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class getUserDefaultAccountRequest {
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public UserIDType userId;
        
        /// <remarks/>
        public getUserDefaultAccountRequest() {
        }
        
        /// <remarks/>
        public getUserDefaultAccountRequest(string sessionId, UserIDType userId) {
            this.sessionId = sessionId;
            this.userId = userId;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getUserDefaultAccountResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class getUserDefaultAccountResponse {
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ErrorReasonType> errorReason;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public AccountIDType defaultAccount;
        
        /// <remarks/>
        public getUserDefaultAccountResponse() {
        }
        
        /// <remarks/>
        public getUserDefaultAccountResponse(bool result, System.Nullable<ErrorReasonType> errorReason, AccountIDType defaultAccount) {
            this.result = result;
            this.errorReason = errorReason;
            this.defaultAccount = defaultAccount;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getAPIVersionRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class getAPIVersionRequest {
        
        /// <remarks/>
        public getAPIVersionRequest() {
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getAPIVersionResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class getAPIVersionResponse {
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ErrorReasonType> errorReason;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string version;
        
        /// <remarks/>
        public getAPIVersionResponse() {
        }
        
        /// <remarks/>
        public getAPIVersionResponse(bool result, System.Nullable<ErrorReasonType> errorReason, string version) {
            this.result = result;
            this.errorReason = errorReason;
            this.version = version;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getDeviceInfoRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class getDeviceInfoRequest {
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        /// <remarks/>
        public getDeviceInfoRequest() {
        }
        
        /// <remarks/>
        public getDeviceInfoRequest(string sessionId) {
            this.sessionId = sessionId;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getDeviceInfoResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class getDeviceInfoResponse {
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ErrorReasonType> errorReason;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public DeviceInfoType deviceInfo;
        
        /// <remarks/>
        public getDeviceInfoResponse() {
        }
        
        /// <remarks/>
        public getDeviceInfoResponse(bool result, System.Nullable<ErrorReasonType> errorReason, DeviceInfoType deviceInfo) {
            this.result = result;
            this.errorReason = errorReason;
            this.deviceInfo = deviceInfo;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getDeviceStatusListRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class getDeviceStatusListRequest {
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        /// <remarks/>
        public getDeviceStatusListRequest() {
        }
        
        /// <remarks/>
        public getDeviceStatusListRequest(string sessionId) {
            this.sessionId = sessionId;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getDeviceStatusListResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class getDeviceStatusListResponse {
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ErrorReasonType> errorReason;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("entries")]
        public DeviceStatusType[] deviceStatus;
        
        /// <remarks/>
        public getDeviceStatusListResponse() {
        }
        
        /// <remarks/>
        public getDeviceStatusListResponse(bool result, System.Nullable<ErrorReasonType> errorReason, DeviceStatusType[] deviceStatus) {
            this.result = result;
            this.errorReason = errorReason;
            this.deviceStatus = deviceStatus;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getDeviceLogsRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class getDeviceLogsRequest {
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<uint> fromIndex;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<uint> count;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public DateFilterType filters;
        
        /// <remarks/>
        public getDeviceLogsRequest() {
        }
        
        /// <remarks/>
        public getDeviceLogsRequest(string sessionId, System.Nullable<uint> fromIndex, System.Nullable<uint> count, DateFilterType filters) {
            this.sessionId = sessionId;
            this.fromIndex = fromIndex;
            this.count = count;
            this.filters = filters;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getDeviceLogsResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class getDeviceLogsResponse {
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ErrorReasonType> errorReason;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public CommonListInfoType listInfo;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=3)]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("logs")]
        public DeviceLogType[] deviceLogList;
        
        /// <remarks/>
        public getDeviceLogsResponse() {
        }
        
        /// <remarks/>
        public getDeviceLogsResponse(bool result, System.Nullable<ErrorReasonType> errorReason, CommonListInfoType listInfo, DeviceLogType[] deviceLogList) {
            this.result = result;
            this.errorReason = errorReason;
            this.listInfo = listInfo;
            this.deviceLogList = deviceLogList;
        }
    }
}
