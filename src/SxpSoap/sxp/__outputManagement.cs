namespace SxpSoap.sxp {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="addPermissionRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class addPermissionRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string roleName;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string permissionName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public PermissionValueType? permissionValue;
        
        public addPermissionRequest() {
        }
        
        public addPermissionRequest(string sessionId, string roleName, string permissionName, PermissionValueType? permissionValue) {
            this.sessionId = sessionId;
            this.roleName = roleName;
            this.permissionName = permissionName;
            this.permissionValue = permissionValue;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="addPermissionResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class addPermissionResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        public bool result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType? errorReason;
        
        public addPermissionResponse() {
        }
        
        public addPermissionResponse(bool result, ErrorReasonType? errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="changePermissionRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class changePermissionRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string roleName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string permissionName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 3)]
        public PermissionValueType permissionValue;
        
        public changePermissionRequest() {
        }
        
        public changePermissionRequest(string sessionId, string roleName, string permissionName, PermissionValueType permissionValue) {
            this.sessionId = sessionId;
            this.roleName = roleName;
            this.permissionName = permissionName;
            this.permissionValue = permissionValue;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="changePermissionResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class changePermissionResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        public bool result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType? errorReason;
        
        public changePermissionResponse() {
        }
        
        public changePermissionResponse(bool result, ErrorReasonType? errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="removePermissionRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class removePermissionRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string roleName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string permissionName;
        
        public removePermissionRequest() {
        }
        
        public removePermissionRequest(string sessionId, string roleName, string permissionName) {
            this.sessionId = sessionId;
            this.roleName = roleName;
            this.permissionName = permissionName;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="removePermissionResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class removePermissionResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        public bool result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType? errorReason;
        
        public removePermissionResponse() {
        }
        
        public removePermissionResponse(bool result, ErrorReasonType? errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getRoleInfoRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class getRoleInfoRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string roleName;
        
        public getRoleInfoRequest() {
        }
        
        public getRoleInfoRequest(string sessionId, string roleName) {
            this.sessionId = sessionId;
            this.roleName = roleName;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getRoleInfoResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class getRoleInfoResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        public bool result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType? errorReason;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public RoleInfoType roleInfo;
        
        public getRoleInfoResponse() {
        }
        
        public getRoleInfoResponse(bool result, ErrorReasonType? errorReason, RoleInfoType roleInfo) {
            this.result = result;
            this.errorReason = errorReason;
            this.roleInfo = roleInfo;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getRoleInfoListRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class getRoleInfoListRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public uint? fromIndex;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public uint? count;
        
        public getRoleInfoListRequest() {
        }
        
        public getRoleInfoListRequest(string sessionId, uint? fromIndex, uint? count) {
            this.sessionId = sessionId;
            this.fromIndex = fromIndex;
            this.count = count;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getRoleInfoListResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class getRoleInfoListResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        public bool result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType? errorReason;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public CommonListInfoType listInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 3)]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("roles")]
        public RoleInfoType[] roleInfoList;
        
        public getRoleInfoListResponse() {
        }
        
        public getRoleInfoListResponse(bool result, ErrorReasonType? errorReason, CommonListInfoType listInfo, RoleInfoType[] roleInfoList) {
            this.result = result;
            this.errorReason = errorReason;
            this.listInfo = listInfo;
            this.roleInfoList = roleInfoList;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getPermissionDefinitionListRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class getPermissionDefinitionListRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public uint? fromIndex;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public uint? count;
        
        public getPermissionDefinitionListRequest() {
        }
        
        public getPermissionDefinitionListRequest(string sessionId, uint? fromIndex, uint? count) {
            this.sessionId = sessionId;
            this.fromIndex = fromIndex;
            this.count = count;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getPermissionDefinitionListResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class getPermissionDefinitionListResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        public bool result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType? errorReason;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public CommonListInfoType listInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 3)]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("definitions")]
        public PermissionDefinitionType[] definitionList;
        
        public getPermissionDefinitionListResponse() {
        }
        
        public getPermissionDefinitionListResponse(bool result, ErrorReasonType? errorReason, CommonListInfoType listInfo, PermissionDefinitionType[] definitionList) {
            this.result = result;
            this.errorReason = errorReason;
            this.listInfo = listInfo;
            this.definitionList = definitionList;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="addUserToRolesRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class addUserToRolesRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public UserIDType userId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 2)]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("elements")]
        public string[] roleNameList;
        
        public addUserToRolesRequest() {
        }
        
        public addUserToRolesRequest(string sessionId, UserIDType userId, string[] roleNameList) {
            this.sessionId = sessionId;
            this.userId = userId;
            this.roleNameList = roleNameList;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="addUserToRolesResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class addUserToRolesResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        public bool result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType? errorReason;
        
        public addUserToRolesResponse() {
        }
        
        public addUserToRolesResponse(bool result, ErrorReasonType? errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="addUsersToRoleRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class addUsersToRoleRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("userIds")]
        public UserIDType[] userIdList;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string roleName;
        
        public addUsersToRoleRequest() {
        }
        
        public addUsersToRoleRequest(string sessionId, UserIDType[] userIdList, string roleName) {
            this.sessionId = sessionId;
            this.userIdList = userIdList;
            this.roleName = roleName;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="addUsersToRoleResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class addUsersToRoleResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        public bool result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType? errorReason;
        
        public addUsersToRoleResponse() {
        }
        
        public addUsersToRoleResponse(bool result, ErrorReasonType? errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="removeUserFromRolesRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class removeUserFromRolesRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public UserIDType userId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 2)]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("elements")]
        public string[] roleNameList;
        
        public removeUserFromRolesRequest() {
        }
        
        public removeUserFromRolesRequest(string sessionId, UserIDType userId, string[] roleNameList) {
            this.sessionId = sessionId;
            this.userId = userId;
            this.roleNameList = roleNameList;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="removeUserFromRolesResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class removeUserFromRolesResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        public bool result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType? errorReason;
        
        public removeUserFromRolesResponse() {
        }
        
        public removeUserFromRolesResponse(bool result, ErrorReasonType? errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="removeUsersFromRoleRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class removeUsersFromRoleRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("userIds")]
        public UserIDType[] userIdList;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string roleName;
        
        public removeUsersFromRoleRequest() {
        }
        
        public removeUsersFromRoleRequest(string sessionId, UserIDType[] userIdList, string roleName) {
            this.sessionId = sessionId;
            this.userIdList = userIdList;
            this.roleName = roleName;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="removeUsersFromRoleResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class removeUsersFromRoleResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        public bool result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType? errorReason;
        
        public removeUsersFromRoleResponse() {
        }
        
        public removeUsersFromRoleResponse(bool result, ErrorReasonType? errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="addLdapRoleMappingInfoRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class addLdapRoleMappingInfoRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public LdapRoleMappingEntryType info;
        
        public addLdapRoleMappingInfoRequest() {
        }
        
        public addLdapRoleMappingInfoRequest(string sessionId, LdapRoleMappingEntryType info) {
            this.sessionId = sessionId;
            this.info = info;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="addLdapRoleMappingInfoResponse", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class addLdapRoleMappingInfoResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        public bool result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType? errorReason;
        
        public addLdapRoleMappingInfoResponse() {
        }
        
        public addLdapRoleMappingInfoResponse(bool result, ErrorReasonType? errorReason) {
            this.result = result;
            this.errorReason = errorReason;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="deleteLdapRoleMappingInfoRequest", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped = true)]
    public class deleteLdapRoleMappingInfoRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order = 1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public LdapRoleMappingEntryType info;
        
        public deleteLdapRoleMappingInfoRequest() {
        }
        
        public deleteLdapRoleMappingInfoRequest(string sessionId, LdapRoleMappingEntryType info) {
            this.sessionId = sessionId;
            this.info = info;
        }
    }
}
