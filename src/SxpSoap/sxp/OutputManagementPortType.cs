namespace SxpSoap.sxp {
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement")]
    public enum PermissionValueType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Allow")]
        permit,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Deny")]
        deny,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DenyFixed")]
        denyFixed,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement")]
    public enum PrintJobType {
        
        /// <remarks/>
        Normal,
        
        /// <remarks/>
        StoredJob,
        
        /// <remarks/>
        SecuredJob,
        
        /// <remarks/>
        EncryptedJob,
        
        /// <remarks/>
        IDSecureJob,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement")]
    public enum ProcessStateType {
        
        /// <remarks/>
        Aborted,
        
        /// <remarks/>
        Canceled,
        
        /// <remarks/>
        Completed,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement")]
    public enum RestrictionModeType {
        
        /// <remarks/>
        Job,
        
        /// <remarks/>
        Page,
        
        /// <remarks/>
        None,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement", ConfigurationName="sxp.OutputManagementPortType")]
    public interface OutputManagementPortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/login", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        loginResponse login(loginRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/logout", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        logoutResponse logout(logoutRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/createLocalU" +
            "ser", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        createLocalUserResponse createLocalUser(createLocalUserRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/createLocalU" +
            "sers", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        createLocalUsersResponse createLocalUsers(createLocalUsersRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/deleteLocalUs" +
            "er", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        deleteLocalUserResponse deleteLocalUser(deleteLocalUserRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/deleteAllLoc" +
            "alUser", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        deleteAllLocalUserResponse deleteAllLocalUser(deleteAllLocalUserRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/setLocalUser" +
            "Info", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        setLocalUserInfoResponse setLocalUserInfo(setLocalUserInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/changePasswor" +
            "d", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        changePasswordResponse changePassword(changePasswordRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/deleteAllExt" +
            "ernalUserInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        deleteAllExternalUserInfoResponse deleteAllExternalUserInfo(deleteAllExternalUserInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/getUserIDLis" +
            "t", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getUserIDListResponse getUserIDList(getUserIDListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/getUserInfo" +
            "", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getUserInfoResponse getUserInfo(getUserInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/getUserInfoL" +
            "ist", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getUserInfoListResponse getUserInfoList(getUserInfoListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/createGroup" +
            "", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        createGroupResponse createGroup(createGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/deleteGroup" +
            "", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        deleteGroupResponse deleteGroup(deleteGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/deleteAllGro" +
            "up", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        deleteAllGroupResponse deleteAllGroup(deleteAllGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/setGroupInfo" +
            "", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        setGroupInfoResponse setGroupInfo(setGroupInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/getGroupInfo" +
            "", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getGroupInfoResponse getGroupInfo(getGroupInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/getGroupInfo" +
            "List", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getGroupInfoListResponse getGroupInfoList(getGroupInfoListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/addUserToGrou" +
            "ps", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addUserToGroupsResponse addUserToGroups(addUserToGroupsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/addUsersToGr" +
            "oup", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addUsersToGroupResponse addUsersToGroup(addUsersToGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/removeUserFro" +
            "mGroups", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removeUserFromGroupsResponse removeUserFromGroups(removeUserFromGroupsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/removeUsersF" +
            "romGroup", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removeUsersFromGroupResponse removeUsersFromGroup(removeUsersFromGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/setLdapInter" +
            "nalAttrMap", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        setLdapInternalAttrMapResponse setLdapInternalAttrMap(setLdapInternalAttrMapRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/clearLdapInt" +
            "ernalAttrMap", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        clearLdapInternalAttrMapResponse clearLdapInternalAttrMap(clearLdapInternalAttrMapRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/getLdapInter" +
            "nalAttrMap", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getLdapInternalAttrMapResponse getLdapInternalAttrMap(getLdapInternalAttrMapRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/keepAliveSe" +
            "ssion", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        keepAliveSessionResponse keepAliveSession(keepAliveSessionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/createRole" +
            "", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        createRoleResponse createRole(createRoleRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/deleteRole" +
            "", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        deleteRoleResponse deleteRole(deleteRoleRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/deleteAllRol" +
            "e", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        deleteAllRoleResponse deleteAllRole(deleteAllRoleRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/setRoleInfo" +
            "", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        setRoleInfoResponse setRoleInfo(setRoleInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/addPermiss" +
            "ion", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addPermissionResponse addPermission(addPermissionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/changePermi" +
            "ssion", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        changePermissionResponse changePermission(changePermissionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/removePermi" +
            "ssion", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removePermissionResponse removePermission(removePermissionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/getRoleInfo" +
            "", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getRoleInfoResponse getRoleInfo(getRoleInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/getRoleInfo" +
            "List", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getRoleInfoListResponse getRoleInfoList(getRoleInfoListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/getPermiss" +
            "ionDefinitionList", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getPermissionDefinitionListResponse getPermissionDefinitionList(getPermissionDefinitionListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/addUserToRol" +
            "es", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addUserToRolesResponse addUserToRoles(addUserToRolesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/addUsersToRo" +
            "le", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addUsersToRoleResponse addUsersToRole(addUsersToRoleRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/removeUserFr" +
            "omRoles", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removeUserFromRolesResponse removeUserFromRoles(removeUserFromRolesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/removeUsers" +
            "FromRole", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        removeUsersFromRoleResponse removeUsersFromRole(removeUsersFromRoleRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/addLdapRole" +
            "MappingInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addLdapRoleMappingInfoResponse addLdapRoleMappingInfo(addLdapRoleMappingInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/deleteLdapRo" +
            "leMappingInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        deleteLdapRoleMappingInfoResponse deleteLdapRoleMappingInfo(deleteLdapRoleMappingInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/clearLdapRol" +
            "eMapping", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        clearLdapRoleMappingResponse clearLdapRoleMapping(clearLdapRoleMappingRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/getLdapRol" +
            "eMappingList", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getLdapRoleMappingListResponse getLdapRoleMappingList(getLdapRoleMappingListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/createShared" +
            "Account", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        createSharedAccountResponse createSharedAccount(createSharedAccountRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/deleteShare" +
            "dAccount", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        deleteSharedAccountResponse deleteSharedAccount(deleteSharedAccountRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/deleteAllSh" +
            "aredAccount", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        deleteAllSharedAccountResponse deleteAllSharedAccount(deleteAllSharedAccountRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/getSharedAc" +
            "countList", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getSharedAccountListResponse getSharedAccountList(getSharedAccountListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/setAccountI" +
            "nfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        setAccountInfoResponse setAccountInfo(setAccountInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/getAccountI" +
            "nfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getAccountInfoResponse getAccountInfo(getAccountInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/resetAccoun" +
            "t", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        resetAccountResponse resetAccount(resetAccountRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/getPrintCha" +
            "rgingRule", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getPrintChargingRuleResponse getPrintChargingRule(getPrintChargingRuleRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/setPrintCo" +
            "sts", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        setPrintCostsResponse setPrintCosts(setPrintCostsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/setPrintDis" +
            "countRate", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        setPrintDiscountRateResponse setPrintDiscountRate(setPrintDiscountRateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/resetPrintC" +
            "hargingRule", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        resetPrintChargingRuleResponse resetPrintChargingRule(resetPrintChargingRuleRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/setQuotaCon" +
            "trolCommonSettings", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        setQuotaControlCommonSettingsResponse setQuotaControlCommonSettings(setQuotaControlCommonSettingsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/setAccountS" +
            "ettings", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        setAccountSettingsResponse setAccountSettings(setAccountSettingsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/getQuotaCon" +
            "trolSettings", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getQuotaControlSettingsResponse getQuotaControlSettings(getQuotaControlSettingsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/setUserDefa" +
            "ultAccount", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        setUserDefaultAccountResponse setUserDefaultAccount(setUserDefaultAccountRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/getUserDefa" +
            "ultAccount", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getUserDefaultAccountResponse getUserDefaultAccount(getUserDefaultAccountRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/getAPIVersio" +
            "n", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getAPIVersionResponse getAPIVersion(getAPIVersionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/getDeviceIn" +
            "fo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getDeviceInfoResponse getDeviceInfo(getDeviceInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/getDeviceSt" +
            "atusList", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getDeviceStatusListResponse getDeviceStatusList(getDeviceStatusListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/getDeviceLog" +
            "s", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getDeviceLogsResponse getDeviceLogs(getDeviceLogsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/getAccessLog" +
            "s", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getAccessLogsResponse getAccessLogs(getAccessLogsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/getWorkflowL" +
            "ogs", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getWorkflowLogsResponse getWorkflowLogs(getWorkflowLogsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/subscribeNot" +
            "ification", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        subscribeNotificationResponse subscribeNotification(subscribeNotificationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/renewSubscr" +
            "iption", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        renewSubscriptionResponse renewSubscription(renewSubscriptionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/getSubscrip" +
            "tionStatus", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getSubscriptionStatusResponse getSubscriptionStatus(getSubscriptionStatusRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/unsubscribe" +
            "Notification", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        unsubscribeNotificationResponse unsubscribeNotification(unsubscribeNotificationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/syncComplet" +
            "ed", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        syncCompletedResponse syncCompleted(syncCompletedRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/setLoggedIn" +
            "User", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        setLoggedInUserResponse setLoggedInUser(setLoggedInUserRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/setLoggedOu" +
            "tUser", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        setLoggedOutUserResponse setLoggedOutUser(setLoggedOutUserRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/lockPanelScr" +
            "een", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        lockPanelScreenResponse lockPanelScreen(lockPanelScreenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/unlockPanel" +
            "Screen", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        unlockPanelScreenResponse unlockPanelScreen(unlockPanelScreenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/setScreenLo" +
            "ckSettings", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        setScreenLockSettingsResponse setScreenLockSettings(setScreenLockSettingsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/getScreenLo" +
            "ckSettings", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getScreenLockSettingsResponse getScreenLockSettings(getScreenLockSettingsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/setChargingS" +
            "ettings", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        setChargingSettingsResponse setChargingSettings(setChargingSettingsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/getChargingS" +
            "ettings", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getChargingSettingsResponse getChargingSettings(getChargingSettingsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/setPrintCo" +
            "stForStandardType", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        setPrintCostForStandardTypeResponse setPrintCostForStandardType(setPrintCostForStandardTypeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/getPrintCos" +
            "tForStandardType", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getPrintCostForStandardTypeResponse getPrintCostForStandardType(getPrintCostForStandardTypeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/resetPrintCo" +
            "st", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        resetPrintCostResponse resetPrintCost(resetPrintCostRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/getSupporte" +
            "dMediaList", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getSupportedMediaListResponse getSupportedMediaList(getSupportedMediaListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/getWorkflowL" +
            "ogsById", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getWorkflowLogsByIdResponse getWorkflowLogsById(getWorkflowLogsByIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.okizenrorix.com/sXP2/schemas/v1/OutputManagement/getWorkflowL" +
            "ogById", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getWorkflowLogByIdResponse getWorkflowLogById(getWorkflowLogByIdRequest request);
    }
}
