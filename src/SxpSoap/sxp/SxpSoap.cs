namespace SxpSoap.sxp {
    using System;
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class OutputManagementPortTypeClient : System.ServiceModel.ClientBase<OutputManagementPortType>, OutputManagementPortType {
        
        public OutputManagementPortTypeClient() {
        }
        
        public OutputManagementPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public OutputManagementPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public OutputManagementPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public OutputManagementPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public loginResponse login(loginRequest request) {
            return base.Channel.login(request);
        }
        
        public logoutResponse logout(logoutRequest request) {
            return base.Channel.logout(request);
        }
        
        public createLocalUserResponse createLocalUser(createLocalUserRequest request) {
            return base.Channel.createLocalUser(request);
        }
        
        public createLocalUsersResponse createLocalUsers(createLocalUsersRequest request) {
            return base.Channel.createLocalUsers(request);
        }
        
        public deleteLocalUserResponse deleteLocalUser(deleteLocalUserRequest request) {
            return base.Channel.deleteLocalUser(request);
        }
        
        public deleteAllLocalUserResponse deleteAllLocalUser(deleteAllLocalUserRequest request) {
            return base.Channel.deleteAllLocalUser(request);
        }
        
        public setLocalUserInfoResponse setLocalUserInfo(setLocalUserInfoRequest request) {
            return base.Channel.setLocalUserInfo(request);
        }
        
        public changePasswordResponse changePassword(changePasswordRequest request) {
            return base.Channel.changePassword(request);
        }
        
        public deleteAllExternalUserInfoResponse deleteAllExternalUserInfo(deleteAllExternalUserInfoRequest request) {
            return base.Channel.deleteAllExternalUserInfo(request);
        }
        
        public getUserIDListResponse getUserIDList(getUserIDListRequest request) {
            return base.Channel.getUserIDList(request);
        }
        
        public getUserInfoResponse getUserInfo(getUserInfoRequest request) {
            return base.Channel.getUserInfo(request);
        }
        
        public getUserInfoListResponse getUserInfoList(getUserInfoListRequest request) {
            return base.Channel.getUserInfoList(request);
        }
        
        public createGroupResponse createGroup(createGroupRequest request) {
            return base.Channel.createGroup(request);
        }
        
        public deleteGroupResponse deleteGroup(deleteGroupRequest request) {
            return base.Channel.deleteGroup(request);
        }
        
        public deleteAllGroupResponse deleteAllGroup(deleteAllGroupRequest request) {
            return base.Channel.deleteAllGroup(request);
        }
        
        public setGroupInfoResponse setGroupInfo(setGroupInfoRequest request) {
            return base.Channel.setGroupInfo(request);
        }
        
        public getGroupInfoResponse getGroupInfo(getGroupInfoRequest request) {
            return base.Channel.getGroupInfo(request);
        }
        
        public getGroupInfoListResponse getGroupInfoList(getGroupInfoListRequest request) {
            return base.Channel.getGroupInfoList(request);
        }
        
        public addUserToGroupsResponse addUserToGroups(addUserToGroupsRequest request) {
            return base.Channel.addUserToGroups(request);
        }
        
        public addUsersToGroupResponse addUsersToGroup(addUsersToGroupRequest request) {
            return base.Channel.addUsersToGroup(request);
        }
        
        public removeUserFromGroupsResponse removeUserFromGroups(removeUserFromGroupsRequest request) {
            return base.Channel.removeUserFromGroups(request);
        }
        
        public removeUsersFromGroupResponse removeUsersFromGroup(removeUsersFromGroupRequest request) {
            return base.Channel.removeUsersFromGroup(request);
        }
        
        public setLdapInternalAttrMapResponse setLdapInternalAttrMap(setLdapInternalAttrMapRequest request) {
            return base.Channel.setLdapInternalAttrMap(request);
        }
        
        public clearLdapInternalAttrMapResponse clearLdapInternalAttrMap(clearLdapInternalAttrMapRequest request) {
            return base.Channel.clearLdapInternalAttrMap(request);
        }
        
        public getLdapInternalAttrMapResponse getLdapInternalAttrMap(getLdapInternalAttrMapRequest request) {
            return base.Channel.getLdapInternalAttrMap(request);
        }
        
        public keepAliveSessionResponse keepAliveSession(keepAliveSessionRequest request) {
            return base.Channel.keepAliveSession(request);
        }
        
        public createRoleResponse createRole(createRoleRequest request) {
            return base.Channel.createRole(request);
        }
        
        public deleteRoleResponse deleteRole(deleteRoleRequest request) {
            return base.Channel.deleteRole(request);
        }
        
        public deleteAllRoleResponse deleteAllRole(deleteAllRoleRequest request) {
            return base.Channel.deleteAllRole(request);
        }
        
        public setRoleInfoResponse setRoleInfo(setRoleInfoRequest request) {
            return base.Channel.setRoleInfo(request);
        }
        
        public addPermissionResponse addPermission(addPermissionRequest request) {
            return base.Channel.addPermission(request);
        }
        
        public changePermissionResponse changePermission(changePermissionRequest request) {
            return base.Channel.changePermission(request);
        }
        
        public removePermissionResponse removePermission(removePermissionRequest request) {
            return base.Channel.removePermission(request);
        }
        
        public getRoleInfoResponse getRoleInfo(getRoleInfoRequest request) {
            return base.Channel.getRoleInfo(request);
        }
        
        public getRoleInfoListResponse getRoleInfoList(getRoleInfoListRequest request) {
            return base.Channel.getRoleInfoList(request);
        }
        
        public getPermissionDefinitionListResponse getPermissionDefinitionList(getPermissionDefinitionListRequest request) {
            return base.Channel.getPermissionDefinitionList(request);
        }
        
        public addUserToRolesResponse addUserToRoles(addUserToRolesRequest request) {
            return base.Channel.addUserToRoles(request);
        }
        
        public addUsersToRoleResponse addUsersToRole(addUsersToRoleRequest request) {
            return base.Channel.addUsersToRole(request);
        }
        
        public removeUserFromRolesResponse removeUserFromRoles(removeUserFromRolesRequest request) {
            return base.Channel.removeUserFromRoles(request);
        }
        
        public removeUsersFromRoleResponse removeUsersFromRole(removeUsersFromRoleRequest request) {
            return base.Channel.removeUsersFromRole(request);
        }
        
        public addLdapRoleMappingInfoResponse addLdapRoleMappingInfo(addLdapRoleMappingInfoRequest request) {
            return base.Channel.addLdapRoleMappingInfo(request);
        }
        
        public deleteLdapRoleMappingInfoResponse deleteLdapRoleMappingInfo(deleteLdapRoleMappingInfoRequest request) {
            return base.Channel.deleteLdapRoleMappingInfo(request);
        }
        
        public clearLdapRoleMappingResponse clearLdapRoleMapping(clearLdapRoleMappingRequest request) {
            return base.Channel.clearLdapRoleMapping(request);
        }
        
        public getLdapRoleMappingListResponse getLdapRoleMappingList(getLdapRoleMappingListRequest request) {
            return base.Channel.getLdapRoleMappingList(request);
        }
        
        public createSharedAccountResponse createSharedAccount(createSharedAccountRequest request) {
            return base.Channel.createSharedAccount(request);
        }
        
        public deleteSharedAccountResponse deleteSharedAccount(deleteSharedAccountRequest request) {
            return base.Channel.deleteSharedAccount(request);
        }
        
        public deleteAllSharedAccountResponse deleteAllSharedAccount(deleteAllSharedAccountRequest request) {
            return base.Channel.deleteAllSharedAccount(request);
        }
        
        public getSharedAccountListResponse getSharedAccountList(getSharedAccountListRequest request) {
            return base.Channel.getSharedAccountList(request);
        }

        public setAccountInfoResponse setAccountInfo(setAccountInfoRequest request) {
            return base.Channel.setAccountInfo(request);
        }
        
        public getAccountInfoResponse getAccountInfo(getAccountInfoRequest request) {
            return base.Channel.getAccountInfo(request);
        }

        public resetAccountResponse resetAccount(resetAccountRequest request) {
            return base.Channel.resetAccount(request);
        }

        public getPrintChargingRuleResponse getPrintChargingRule(getPrintChargingRuleRequest request) {
            return base.Channel.getPrintChargingRule(request);
        }
        
        public setPrintCostsResponse setPrintCosts(setPrintCostsRequest request) {
            return base.Channel.setPrintCosts(request);
        }
        
        public setPrintDiscountRateResponse setPrintDiscountRate(setPrintDiscountRateRequest request) {
            return base.Channel.setPrintDiscountRate(request);
        }

        public resetPrintChargingRuleResponse resetPrintChargingRule(resetPrintChargingRuleRequest request) {
            return base.Channel.resetPrintChargingRule(request);
        }
        
        public setQuotaControlCommonSettingsResponse setQuotaControlCommonSettings(setQuotaControlCommonSettingsRequest request) {
            return base.Channel.setQuotaControlCommonSettings(request);
        }
        
        public setAccountSettingsResponse setAccountSettings(setAccountSettingsRequest request) {
            return base.Channel.setAccountSettings(request);
        }
        
        public getQuotaControlSettingsResponse getQuotaControlSettings(getQuotaControlSettingsRequest request) {
            return base.Channel.getQuotaControlSettings(request);
        }
        
        public setUserDefaultAccountResponse setUserDefaultAccount(setUserDefaultAccountRequest request) {
            return base.Channel.setUserDefaultAccount(request);
        }
        
        public getUserDefaultAccountResponse getUserDefaultAccount(getUserDefaultAccountRequest request) {
            return base.Channel.getUserDefaultAccount(request);
        }
        
        public getAPIVersionResponse getAPIVersion(getAPIVersionRequest request) {
            return base.Channel.getAPIVersion(request);
        }
        
        public getDeviceInfoResponse getDeviceInfo(getDeviceInfoRequest request) {
            return base.Channel.getDeviceInfo(request);
        }
        
        public getDeviceStatusListResponse getDeviceStatusList(getDeviceStatusListRequest request) {
            return base.Channel.getDeviceStatusList(request);
        }
        
        public getDeviceLogsResponse getDeviceLogs(getDeviceLogsRequest request) {
            return base.Channel.getDeviceLogs(request);
        }
        
        public getAccessLogsResponse getAccessLogs(getAccessLogsRequest request) {
            return base.Channel.getAccessLogs(request);
        }
        
        public getWorkflowLogsResponse getWorkflowLogs(getWorkflowLogsRequest request) {
            return base.Channel.getWorkflowLogs(request);
        }
        
        public subscribeNotificationResponse subscribeNotification(subscribeNotificationRequest request) {
            return base.Channel.subscribeNotification(request);
        }
        
        public renewSubscriptionResponse renewSubscription(renewSubscriptionRequest request) {
            return base.Channel.renewSubscription(request);
        }
        
        public getSubscriptionStatusResponse getSubscriptionStatus(getSubscriptionStatusRequest request) {
            return base.Channel.getSubscriptionStatus(request);
        }
        
        public unsubscribeNotificationResponse unsubscribeNotification(unsubscribeNotificationRequest request) {
            return base.Channel.unsubscribeNotification(request);
        }
        
        public syncCompletedResponse syncCompleted(syncCompletedRequest request) {
            return base.Channel.syncCompleted(request);
        }
        
        public setLoggedInUserResponse setLoggedInUser(setLoggedInUserRequest request) {
            return base.Channel.setLoggedInUser(request);
        }
        
        public setLoggedOutUserResponse setLoggedOutUser(setLoggedOutUserRequest request) {
            return base.Channel.setLoggedOutUser(request);
        }
        
        public lockPanelScreenResponse lockPanelScreen(lockPanelScreenRequest request) {
            return base.Channel.lockPanelScreen(request);
        }
        
        public unlockPanelScreenResponse unlockPanelScreen(unlockPanelScreenRequest request) {
            return base.Channel.unlockPanelScreen(request);
        }
        
        public setScreenLockSettingsResponse setScreenLockSettings(setScreenLockSettingsRequest request) {
            return base.Channel.setScreenLockSettings(request);
        }
        
        public getScreenLockSettingsResponse getScreenLockSettings(getScreenLockSettingsRequest request) {
            return base.Channel.getScreenLockSettings(request);
        }
        
        public setChargingSettingsResponse setChargingSettings(setChargingSettingsRequest request) {
            return base.Channel.setChargingSettings(request);
        }
        
        public getChargingSettingsResponse getChargingSettings(getChargingSettingsRequest request) {
            return base.Channel.getChargingSettings(request);
        }
        
        public setPrintCostForStandardTypeResponse setPrintCostForStandardType(setPrintCostForStandardTypeRequest request) {
            return base.Channel.setPrintCostForStandardType(request);
        }
        
        public getPrintCostForStandardTypeResponse getPrintCostForStandardType(getPrintCostForStandardTypeRequest request) {
            return base.Channel.getPrintCostForStandardType(request);
        }
        
        public resetPrintCostResponse resetPrintCost(resetPrintCostRequest request) {
            return base.Channel.resetPrintCost(request);
        }
        
        public getSupportedMediaListResponse getSupportedMediaList(getSupportedMediaListRequest request) {
            return base.Channel.getSupportedMediaList(request);
        }
        
        public getWorkflowLogsByIdResponse getWorkflowLogsById(getWorkflowLogsByIdRequest request) {
            return base.Channel.getWorkflowLogsById(request);
        }
        
        public getWorkflowLogByIdResponse getWorkflowLogById(getWorkflowLogByIdRequest request) {
            return base.Channel.getWorkflowLogById(request);
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="SessionStateChangeEvent", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SessionStateChangeEvent {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public SessionInfoType sessionInfo;
        
        public SessionStateChangeEvent() {
        }
        
        public SessionStateChangeEvent(SessionInfoType sessionInfo) {
            this.sessionInfo = sessionInfo;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="SynchronizedSessionEvent", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SynchronizedSessionEvent {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public SessionInfoType sessionInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string syncId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration", IsNullable=true)]
        public string expires;
        
        public SynchronizedSessionEvent() {
        }
        
        public SynchronizedSessionEvent(SessionInfoType sessionInfo, string syncId, string expires) {
            this.sessionInfo = sessionInfo;
            this.syncId = syncId;
            this.expires = expires;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeviceStatusEvent", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class DeviceStatusEvent {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("conditions", IsNullable=true)]
        public DeviceStatusConditionType[] conditions;
        
        public DeviceStatusEvent() {
        }
        
        public DeviceStatusEvent(DeviceStatusConditionType[] conditions) {
            this.conditions = conditions;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="WorkflowCompletionEvent", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class WorkflowCompletionEvent {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public WorkflowInfoType workflowInfo;
        
        public WorkflowCompletionEvent() {
        }
        
        public WorkflowCompletionEvent(WorkflowInfoType workflowInfo) {
            this.workflowInfo = workflowInfo;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="SubscriptionEndEvent", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SubscriptionEndEvent {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string subscriptionId;
        
        public SubscriptionEndEvent() {
        }
        
        public SubscriptionEndEvent(string subscriptionId) {
            this.subscriptionId = subscriptionId;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ServiceAvailableEvent", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ServiceAvailableEvent {
        
        public ServiceAvailableEvent() {
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ScreenLockRequestEvent", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ScreenLockRequestEvent {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string subjectId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        public bool logout;
        
        public ScreenLockRequestEvent() {
        }
        
        public ScreenLockRequestEvent(string subjectId, bool logout) {
            this.subjectId = subjectId;
            this.logout = logout;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ScreenStateChangeEvent", WrapperNamespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ScreenStateChangeEvent {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool locked;
        
        public ScreenStateChangeEvent() {
        }
        
        public ScreenStateChangeEvent(bool locked) {
            this.locked = locked;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class OutputManagementClientPortTypeClient : System.ServiceModel.ClientBase<OutputManagementClientPortType>, OutputManagementClientPortType {
        
        public OutputManagementClientPortTypeClient() {
        }
        
        public OutputManagementClientPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public OutputManagementClientPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public OutputManagementClientPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public OutputManagementClientPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public void SessionStateChangeEvent(SessionStateChangeEvent request) {
            base.Channel.SessionStateChangeEvent(request);
        }
        
        public void SynchronizedSessionEvent(SynchronizedSessionEvent request) {
            base.Channel.SynchronizedSessionEvent(request);
        }
        
        public void DeviceStatusEvent(DeviceStatusEvent request) {
            base.Channel.DeviceStatusEvent(request);
        }
        
        public void WorkflowCompletionEvent(WorkflowCompletionEvent request) {
            base.Channel.WorkflowCompletionEvent(request);
        }
        
        public void SubscriptionEndEvent(SubscriptionEndEvent request) {
            base.Channel.SubscriptionEndEvent(request);
        }
        
        public void ServiceAvailableEvent(ServiceAvailableEvent request) {
            base.Channel.ServiceAvailableEvent(request);
        }
        
        public void ScreenLockRequestEvent(ScreenLockRequestEvent request) {
            base.Channel.ScreenLockRequestEvent(request);
        }
        
        public void ScreenStateChangeEvent(ScreenStateChangeEvent request) {
            base.Channel.ScreenStateChangeEvent(request);
        }
    }
}

namespace SxpSoap {
    public delegate void DeviceStatusEventCBDe(SxpSoap.sxp.DeviceStatusEvent Event);

    public delegate void ScreenLockRequestEventCBDe(SxpSoap.sxp.ScreenLockRequestEvent Event);

    public delegate void ScreenStateChangeEventCBDe(SxpSoap.sxp.ScreenStateChangeEvent Event);

    public delegate void ServiceAvailableEventCBDe(SxpSoap.sxp.ServiceAvailableEvent Event);

    public delegate void SessionStateChangeEventCBDe(SxpSoap.sxp.SessionStateChangeEvent Event);

    public delegate void SubscriptionEndEventCBDe(SxpSoap.sxp.SubscriptionEndEvent Event);

    public delegate void SynchronizedSessionEventCBDe(SxpSoap.sxp.SynchronizedSessionEvent Event);

    public delegate void WorkflowCompletionEventCBDe(SxpSoap.sxp.WorkflowCompletionEvent Event);
}

namespace SxpSoap.sxp {
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement")]
    public enum AccessPathType {
        
        Panel,
        
        WebPage,
        
        WebService,
        
        Application,
        
        Unknown,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement")]
    public enum AccountType {
        
        SharedAccount,
        
        GroupAccount,
        
        PersonalAccount,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement")]
    public enum ColorEntryType {
        
        BlackAndWhite1,
        
        Grayscale4,
        
        Grayscale8,
        
        Grayscale16,
        
        RGB24,
        
        RGB48,
        
        RGBa32,
        
        RGBa64,
        
        CMYK32,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement")]
    public enum ColorProcessType {
        
        BlackAndWhite,
        
        CMYK,
        
        White,
        
        Clear,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement")]
    [System.SerializableAttribute()]
    public enum ConsumableColorType {
        
        Cyan,
        
        Magenta,
        
        Yellow,
        
        Black,
        
        White,
        
        Clear,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement")]
    public enum ConsumableEntryType {
        
        Toner,
        
        ImageDrum,
        
        BeltUnit,
        
        FuserUnit,
        
        Staple,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement")]
    public enum DeviceConditionType {
        
        Active,
        
        Cleared,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement")]
    public enum EmailDestinationType {
        
        To,
        
        Cc,
        
        Bcc,
        
        From,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement")]
    public enum ErrorReasonType {
        
        AuthenticationError,
        
        InvalidSession,
        
        AlreadyExists,
        
        UnsupportedOperation,
        
        AccessDenied,
        
        NotFound,
        
        MaximumNumberExceeded,
        
        InvalidArgument,
        
        UnexpectedError,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement")]
    public enum FaxCallDirectionType {
        
        Incoming,
        
        Outgoing,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement")]
    public enum FaxCompressionType {
        
        MH,
        
        MR,
        
        MMR,
        
        JBIG,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement")]
    public enum FaxResolutionType {
        
        Normal,
        
        Fine,
        
        ExtraFine,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement")]
    public enum FeedDirectionType {
        
        LongEdgeFirst,
        
        ShortEdgeFirst,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement")]
    public enum FileFormatType {
        
        dib,
        
        exf,
        
        jbig,
        
        jfif,
        
        jpeg2k,
        
        pdf,
        
        [System.Xml.Serialization.XmlEnumAttribute("pdf-a")]
        pdfa,
        
        png,
        
        tiff,
        
        xps,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement")]
    public enum FileSharingProtocolType {
        
        CIFS,
        
        FTP,
        
        HTTP,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement")]
    public enum LockScreenType {
        
        WebBrowser,
        
        LoginScreen,
        
        SimpleImage,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement")]
    public enum OperationType {
        
        Login,
        
        Logout,
        
        Reboot,
        
        Shutdown,
    }
}
