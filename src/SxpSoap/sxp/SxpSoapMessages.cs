namespace SxpSoap.sxp {
    using System.Xml.Serialization;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="addUserToGroupsRequest", WrapperNamespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement")]
    public partial class addUserToGroupsRequest {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public string sessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public UserIDType userId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("elements")]
        public string[] groupNameList;
        
        public addUserToGroupsRequest() {
        }
        
        public addUserToGroupsRequest(string sessionId, UserIDType userId, string[] groupNameList) {
            this.sessionId = sessionId;
            this.userId = userId;
            this.groupNameList = groupNameList;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="addUserToGroupsResponse", WrapperNamespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement")]
    public partial class addUserToGroupsResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType? errorReason;
        
        public addUserToGroupsResponse() {
        }
        
        public addUserToGroupsResponse(bool result, ErrorReasonType? errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="addUsersToGroupRequest", WrapperNamespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement")]
    public partial class addUsersToGroupRequest {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public string sessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("userIds")]
        public UserIDType[] userIdList;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string groupName;
        
        public addUsersToGroupRequest() {
        }
        
        public addUsersToGroupRequest(string sessionId, UserIDType[] userIdList, string groupName) {
            this.sessionId = sessionId;
            this.userIdList = userIdList;
            this.groupName = groupName;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="addUsersToGroupResponse", WrapperNamespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement")]
    public partial class addUsersToGroupResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType? errorReason;
        
        public addUsersToGroupResponse() {
        }
        
        public addUsersToGroupResponse(bool result, ErrorReasonType? errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="removeUserFromGroupsRequest", WrapperNamespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement")]
    public partial class removeUserFromGroupsRequest {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public string sessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public UserIDType userId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("elements")]
        public string[] groupNameList;
        
        public removeUserFromGroupsRequest() {
        }
        
        public removeUserFromGroupsRequest(string sessionId, UserIDType userId, string[] groupNameList) {
            this.sessionId = sessionId;
            this.userId = userId;
            this.groupNameList = groupNameList;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="removeUserFromGroupsResponse", WrapperNamespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement")]
    public partial class removeUserFromGroupsResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType? errorReason;
        
        public removeUserFromGroupsResponse() {
        }
        
        public removeUserFromGroupsResponse(bool result, ErrorReasonType? errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="removeUsersFromGroupRequest", WrapperNamespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement")]
    public partial class removeUsersFromGroupRequest {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public string sessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("userIds")]
        public UserIDType[] userIdList;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string groupName;
        
        public removeUsersFromGroupRequest() {
        }
        
        public removeUsersFromGroupRequest(string sessionId, UserIDType[] userIdList, string groupName) {
            this.sessionId = sessionId;
            this.userIdList = userIdList;
            this.groupName = groupName;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="removeUsersFromGroupResponse", WrapperNamespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement")]
    public partial class removeUsersFromGroupResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType? errorReason;
        
        public removeUsersFromGroupResponse() {
        }
        
        public removeUsersFromGroupResponse(bool result, ErrorReasonType? errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="setLdapInternalAttrMapRequest", WrapperNamespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement")]
    public partial class setLdapInternalAttrMapRequest {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public string sessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        public UserInternalAttrType internalAttribute;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ldapAttribute;
        
        public setLdapInternalAttrMapRequest() {
        }
        
        public setLdapInternalAttrMapRequest(string sessionId, UserInternalAttrType internalAttribute, string ldapAttribute) {
            this.sessionId = sessionId;
            this.internalAttribute = internalAttribute;
            this.ldapAttribute = ldapAttribute;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="setLdapInternalAttrMapResponse", WrapperNamespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement")]
    public partial class setLdapInternalAttrMapResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType? errorReason;
        
        public setLdapInternalAttrMapResponse() {
        }
        
        public setLdapInternalAttrMapResponse(bool result, ErrorReasonType? errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="clearLdapInternalAttrMapRequest", WrapperNamespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement")]
    public partial class clearLdapInternalAttrMapRequest {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public string sessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        public UserInternalAttrType internalAttribute;
        
        public clearLdapInternalAttrMapRequest() {
        }
        
        public clearLdapInternalAttrMapRequest(string sessionId, UserInternalAttrType internalAttribute) {
            this.sessionId = sessionId;
            this.internalAttribute = internalAttribute;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="clearLdapInternalAttrMapResponse", WrapperNamespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement")]
    public partial class clearLdapInternalAttrMapResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType? errorReason;
        
        public clearLdapInternalAttrMapResponse() {
        }
        
        public clearLdapInternalAttrMapResponse(bool result, ErrorReasonType? errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="getLdapInternalAttrMapRequest", WrapperNamespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement")]
    public partial class getLdapInternalAttrMapRequest {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public string sessionId;
        
        public getLdapInternalAttrMapRequest() {
        }
        
        public getLdapInternalAttrMapRequest(string sessionId) {
            this.sessionId = sessionId;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="getLdapInternalAttrMapResponse", WrapperNamespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement")]
    public partial class getLdapInternalAttrMapResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType? errorReason;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("entries")]
        public LdapInternalAttrMapEntryType[] map;
        
        public getLdapInternalAttrMapResponse() {
        }
        
        public getLdapInternalAttrMapResponse(bool result, ErrorReasonType? errorReason, LdapInternalAttrMapEntryType[] map) {
            this.result = result;
            this.errorReason = errorReason;
            this.map = map;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="keepAliveSessionRequest", WrapperNamespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement")]
    public partial class keepAliveSessionRequest {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public string sessionId;
        
        public keepAliveSessionRequest() {
        }
        
        public keepAliveSessionRequest(string sessionId) {
            this.sessionId = sessionId;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="keepAliveSessionResponse", WrapperNamespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement")]
    public partial class keepAliveSessionResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType? errorReason;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration", IsNullable=true)]
        public string expires;
        
        public keepAliveSessionResponse() {
        }
        
        public keepAliveSessionResponse(bool result, ErrorReasonType? errorReason, string expires) {
            this.result = result;
            this.errorReason = errorReason;
            this.expires = expires;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="createRoleRequest", WrapperNamespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement")]
    public partial class createRoleRequest {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public string sessionId;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        public string roleName;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        public string description;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=3)]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("permissions")]
        public PermissionType[] permissionList;
        
        public createRoleRequest() {
        }
        
        public createRoleRequest(string sessionId, string roleName, string description, PermissionType[] permissionList) {
            this.sessionId = sessionId;
            this.roleName = roleName;
            this.description = description;
            this.permissionList = permissionList;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="createRoleResponse", WrapperNamespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement")]
    public partial class createRoleResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType? errorReason;
        
        public createRoleResponse() {
        }
        
        public createRoleResponse(bool result, ErrorReasonType? errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="deleteRoleRequest", WrapperNamespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement")]
    public partial class deleteRoleRequest {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public string sessionId;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        public string roleName;
        
        public deleteRoleRequest() {
        }
        
        public deleteRoleRequest(string sessionId, string roleName) {
            this.sessionId = sessionId;
            this.roleName = roleName;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="deleteRoleResponse", WrapperNamespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement")]
    public partial class deleteRoleResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType? errorReason;
        
        public deleteRoleResponse() {
        }
        
        public deleteRoleResponse(bool result, ErrorReasonType? errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="deleteAllRoleRequest", WrapperNamespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement")]
    public partial class deleteAllRoleRequest {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public string sessionId;
        
        public deleteAllRoleRequest() {
        }
        
        public deleteAllRoleRequest(string sessionId) {
            this.sessionId = sessionId;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="deleteAllRoleResponse", WrapperNamespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement")]
    public partial class deleteAllRoleResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType? errorReason;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public CommonListInfoType listInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=3)]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("elements")]
        public string[] roleNameList;
        
        public deleteAllRoleResponse() {
        }
        
        public deleteAllRoleResponse(bool result, ErrorReasonType? errorReason, CommonListInfoType listInfo, string[] roleNameList) {
            this.result = result;
            this.errorReason = errorReason;
            this.listInfo = listInfo;
            this.roleNameList = roleNameList;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="setRoleInfoRequest", WrapperNamespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement")]
    public partial class setRoleInfoRequest {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public string sessionId;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        public string roleName;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        public string description;
        
        public setRoleInfoRequest() {
        }
        
        public setRoleInfoRequest(string sessionId, string roleName, string description) {
            this.sessionId = sessionId;
            this.roleName = roleName;
            this.description = description;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="setRoleInfoResponse", WrapperNamespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement")]
    public partial class setRoleInfoResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType? errorReason;
        
        public setRoleInfoResponse() {
        }
        
        public setRoleInfoResponse(bool result, ErrorReasonType? errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
}
