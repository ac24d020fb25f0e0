namespace Velrotro.ZenroRix.OutputManagement.Proxy {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService", ConfigurationName="Velrotro::ZenroRix::OutputManagement::Proxy.OutputManagementServicePortType")]
    public interface OutputManagementServicePortType {
        
        // CODEGEN: Generating message contract since the operation getAllWorkflow is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getAllWor" +
            "kflow", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getAllWor" +
            "kflow", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.getAllWorkflowResponse1 getAllWorkflow(Velrotro.ZenroRix.OutputManagement.Proxy.getAllWorkflowRequest request);
        
        // CODEGEN: Generating message contract since the operation getWorkflow is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getWorkf" +
            "low", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getWorkf" +
            "low", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.getWorkflowResponse1 getWorkflow(Velrotro.ZenroRix.OutputManagement.Proxy.getWorkflowRequest request);
        
        // CODEGEN: Generating message contract since the operation endWorkflow is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/endWorkf" +
            "low", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/endWorkf" +
            "low", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.endWorkflowResponse1 endWorkflow(Velrotro.ZenroRix.OutputManagement.Proxy.endWorkflowRequest request);
        
        // CODEGEN: Generating message contract since the operation suspendWorkflow is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/suspend" +
            "Workflow", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/suspend" +
            "Workflow", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.suspendWorkflowResponse1 suspendWorkflow(Velrotro.ZenroRix.OutputManagement.Proxy.suspendWorkflowRequest request);
        
        // CODEGEN: Generating message contract since the operation resumeWorkflow is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/resume" +
            "Workflow", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/resume" +
            "Workflow", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.resumeWorkflowResponse1 resumeWorkflow(Velrotro.ZenroRix.OutputManagement.Proxy.resumeWorkflowRequest request);
        
        // CODEGEN: Generating message contract since the operation subscribeDeviceEvent is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/subscri" +
            "beDeviceEvent", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/subscri" +
            "beDeviceEvent", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.subscribeDeviceEventResponse1 subscribeDeviceEvent(Velrotro.ZenroRix.OutputManagement.Proxy.subscribeDeviceEventRequest request);
        
        // CODEGEN: Generating message contract since the operation renewDeviceEventSubscription is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/renewDe" +
            "viceEventSubscription", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/renewDe" +
            "viceEventSubscription", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.renewDeviceEventSubscriptionResponse1 renewDeviceEventSubscription(Velrotro.ZenroRix.OutputManagement.Proxy.renewDeviceEventSubscriptionRequest request);
        
        // CODEGEN: Generating message contract since the operation unsubscribeDeviceEvent is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/unsubsc" +
            "ribeDeviceEvent", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/unsubsc" +
            "ribeDeviceEvent", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.unsubscribeDeviceEventResponse1 unsubscribeDeviceEvent(Velrotro.ZenroRix.OutputManagement.Proxy.unsubscribeDeviceEventRequest request);
        
        // CODEGEN: Generating message contract since the operation getAllDeviceEventSubscriptionInfo is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getAllD" +
            "eviceEventSubscriptionInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getAllD" +
            "eviceEventSubscriptionInfo", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.getAllDeviceEventSubscriptionInfoResponse getAllDeviceEventSubscriptionInfo(Velrotro.ZenroRix.OutputManagement.Proxy.getAllDeviceEventSubscriptionInfoRequest request);
        
        // CODEGEN: Generating message contract since the operation subscribeUserEvent is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/subscri" +
            "beUserEvent", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/subscri" +
            "beUserEvent", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.subscribeUserEventResponse1 subscribeUserEvent(Velrotro.ZenroRix.OutputManagement.Proxy.subscribeUserEventRequest request);
        
        // CODEGEN: Generating message contract since the operation renewUserEventSubscription is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/renew" +
            "UserEventSubscription", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/renew" +
            "UserEventSubscription", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.renewUserEventSubscriptionResponse1 renewUserEventSubscription(Velrotro.ZenroRix.OutputManagement.Proxy.renewUserEventSubscriptionRequest request);
        
        // CODEGEN: Generating message contract since the operation unsubscribeUserEvent is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/unsubsc" +
            "ribeUserEvent", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/unsubsc" +
            "ribeUserEvent", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.unsubscribeUserEventResponse1 unsubscribeUserEvent(Velrotro.ZenroRix.OutputManagement.Proxy.unsubscribeUserEventRequest request);
        
        // CODEGEN: Generating message contract since the operation getAllUserEventSubscriptionInfo is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getAllU" +
            "serEventSubscriptionInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getAllU" +
            "serEventSubscriptionInfo", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.getAllUserEventSubscriptionInfoResponse getAllUserEventSubscriptionInfo(Velrotro.ZenroRix.OutputManagement.Proxy.getAllUserEventSubscriptionInfoRequest request);
        
        // CODEGEN: Generating message contract since the operation subscribeWorkflowEvent is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/subscri" +
            "beWorkflowEvent", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/subscri" +
            "beWorkflowEvent", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.subscribeWorkflowEventResponse1 subscribeWorkflowEvent(Velrotro.ZenroRix.OutputManagement.Proxy.subscribeWorkflowEventRequest request);
        
        // CODEGEN: Generating message contract since the operation renewWorkflowEventSubscription is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/renew" +
            "WorkflowEventSubscription", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/renew" +
            "WorkflowEventSubscription", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.renewWorkflowEventSubscriptionResponse1 renewWorkflowEventSubscription(Velrotro.ZenroRix.OutputManagement.Proxy.renewWorkflowEventSubscriptionRequest request);
        
        // CODEGEN: Generating message contract since the operation unsubscribeWorkflowEvent is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/unsubsc" +
            "ribeWorkflowEvent", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/unsubsc" +
            "ribeWorkflowEvent", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.unsubscribeWorkflowEventResponse1 unsubscribeWorkflowEvent(Velrotro.ZenroRix.OutputManagement.Proxy.unsubscribeWorkflowEventRequest request);
        
        // CODEGEN: Generating message contract since the operation getAllWorkflowEventSubscriptionInfo is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getAllW" +
            "orkflowEventSubscriptionInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getAllW" +
            "orkflowEventSubscriptionInfo", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.getAllWorkflowEventSubscriptionInfoResponse getAllWorkflowEventSubscriptionInfo(Velrotro.ZenroRix.OutputManagement.Proxy.getAllWorkflowEventSubscriptionInfoRequest request);
        
        // CODEGEN: Generating message contract since the operation getUserList is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getUserL" +
            "ist", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getUserL" +
            "ist", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.getUserListResponse1 getUserList(Velrotro.ZenroRix.OutputManagement.Proxy.getUserListRequest request);
        
        // CODEGEN: Generating message contract since the operation getDepartmentList is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getDepa" +
            "rtmentList", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getDepa" +
            "rtmentList", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.getDepartmentListResponse1 getDepartmentList(Velrotro.ZenroRix.OutputManagement.Proxy.getDepartmentListRequest request);
        
        // CODEGEN: Generating message contract since the operation getDepartmentUserList is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getDepa" +
            "rtmentUserList", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getDepa" +
            "rtmentUserList", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.getDepartmentUserListResponse1 getDepartmentUserList(Velrotro.ZenroRix.OutputManagement.Proxy.getDepartmentUserListRequest request);
        
        // CODEGEN: Generating message contract since the operation getGroupList is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getGrou" +
            "pList", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getGrou" +
            "pList", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.getGroupListResponse1 getGroupList(Velrotro.ZenroRix.OutputManagement.Proxy.getGroupListRequest request);
        
        // CODEGEN: Generating message contract since the operation getGroupUserList is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getGrou" +
            "pUserList", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getGrou" +
            "pUserList", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.getGroupUserListResponse1 getGroupUserList(Velrotro.ZenroRix.OutputManagement.Proxy.getGroupUserListRequest request);
        
        // CODEGEN: Generating message contract since the operation createUser is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/create" +
            "User", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/create" +
            "User", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.createUserResponse1 createUser(Velrotro.ZenroRix.OutputManagement.Proxy.createUserRequest request);
        
        // CODEGEN: Generating message contract since the operation deleteUser is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/delete" +
            "User", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/delete" +
            "User", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.deleteUserResponse1 deleteUser(Velrotro.ZenroRix.OutputManagement.Proxy.deleteUserRequest request);
        
        // CODEGEN: Generating message contract since the operation getUserInfo is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getUser" +
            "Info", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getUser" +
            "Info", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.getUserInfoResponse1 getUserInfo(Velrotro.ZenroRix.OutputManagement.Proxy.getUserInfoRequest request);
        
        // CODEGEN: Generating message contract since the operation setUserInfo is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/setUser" +
            "Info", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/setUser" +
            "Info", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.setUserInfoResponse1 setUserInfo(Velrotro.ZenroRix.OutputManagement.Proxy.setUserInfoRequest request);
        
        // CODEGEN: Generating message contract since the operation getAllQuota is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getAllQ" +
            "uota", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getAllQ" +
            "uota", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.getAllQuotaResponse1 getAllQuota(Velrotro.ZenroRix.OutputManagement.Proxy.getAllQuotaRequest request);
        
        // CODEGEN: Generating message contract since the operation setAllQuota is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/setAllQ" +
            "uota", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/setAllQ" +
            "uota", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.setAllQuotaResponse1 setAllQuota(Velrotro.ZenroRix.OutputManagement.Proxy.setAllQuotaRequest request);
        
        // CODEGEN: Generating message contract since the operation getJobQuota is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getJobQ" +
            "uota", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getJobQ" +
            "uota", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.getJobQuotaResponse1 getJobQuota(Velrotro.ZenroRix.OutputManagement.Proxy.getJobQuotaRequest request);
        
        // CODEGEN: Generating message contract since the operation setJobQuota is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/setJobQ" +
            "uota", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/setJobQ" +
            "uota", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.setJobQuotaResponse1 setJobQuota(Velrotro.ZenroRix.OutputManagement.Proxy.setJobQuotaRequest request);
        
        // CODEGEN: Generating message contract since the operation resetAllQuota is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/resetA" +
            "llQuota", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/resetA" +
            "llQuota", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.resetAllQuotaResponse1 resetAllQuota(Velrotro.ZenroRix.OutputManagement.Proxy.resetAllQuotaRequest request);
        
        // CODEGEN: Generating message contract since the operation getNetworkSetting is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getNetw" +
            "orkSetting", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getNetw" +
            "orkSetting", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.getNetworkSettingResponse getNetworkSetting(Velrotro.ZenroRix.OutputManagement.Proxy.getNetworkSettingRequest request);
        
        // CODEGEN: Generating message contract since the operation setNetworkSetting is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/setNetw" +
            "orkSetting", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/setNetw" +
            "orkSetting", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.setNetworkSettingResponse1 setNetworkSetting(Velrotro.ZenroRix.OutputManagement.Proxy.setNetworkSettingRequest request);
        
        // CODEGEN: Generating message contract since the operation getQuotaManagementSetting is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getQuot" +
            "aManagementSetting", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getQuot" +
            "aManagementSetting", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.getQuotaManagementSettingResponse1 getQuotaManagementSetting(Velrotro.ZenroRix.OutputManagement.Proxy.getQuotaManagementSettingRequest request);
        
        // CODEGEN: Generating message contract since the operation setQuotaManagementSetting is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/setQuot" +
            "aManagementSetting", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/setQuot" +
            "aManagementSetting", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.setQuotaManagementSettingResponse1 setQuotaManagementSetting(Velrotro.ZenroRix.OutputManagement.Proxy.setQuotaManagementSettingRequest request);
        
        // CODEGEN: Generating message contract since the operation getApplicationEnvironmentSetting is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getAppl" +
            "icationEnvironmentSetting", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getAppl" +
            "icationEnvironmentSetting", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.getApplicationEnvironmentSettingResponse1 getApplicationEnvironmentSetting(Velrotro.ZenroRix.OutputManagement.Proxy.getApplicationEnvironmentSettingRequest request);
        
        // CODEGEN: Generating message contract since the operation setApplicationEnvironmentSetting is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/setAppl" +
            "icationEnvironmentSetting", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/setAppl" +
            "icationEnvironmentSetting", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.setApplicationEnvironmentSettingResponse1 setApplicationEnvironmentSetting(Velrotro.ZenroRix.OutputManagement.Proxy.setApplicationEnvironmentSettingRequest request);
        
        // CODEGEN: Generating message contract since the operation getAllStandardSoftwareInfo is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getAllS" +
            "tandardSoftwareInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getAllS" +
            "tandardSoftwareInfo", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.getAllStandardSoftwareInfoResponse1 getAllStandardSoftwareInfo(Velrotro.ZenroRix.OutputManagement.Proxy.getAllStandardSoftwareInfoRequest request);
        
        // CODEGEN: Generating message contract since the operation getRoleNames is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getRoleN" +
            "ames", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getRoleN" +
            "ames", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.getRoleNamesResponse1 getRoleNames(Velrotro.ZenroRix.OutputManagement.Proxy.getRoleNamesRequest request);
        
        // CODEGEN: Generating message contract since the operation getRole is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getRole" +
            "", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getRole" +
            "", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.getRoleResponse1 getRole(Velrotro.ZenroRix.OutputManagement.Proxy.getRoleRequest request);
        
        // CODEGEN: Generating message contract since the operation setRole is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/setRole" +
            "", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/setRole" +
            "", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.setRoleResponse1 setRole(Velrotro.ZenroRix.OutputManagement.Proxy.setRoleRequest request);
        
        // CODEGEN: Generating message contract since the operation createRole is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/creat" +
            "eRole", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/creat" +
            "eRole", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.createRoleResponse1 createRole(Velrotro.ZenroRix.OutputManagement.Proxy.createRoleRequest request);
        
        // CODEGEN: Generating message contract since the operation deleteRole is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/delet" +
            "eRole", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/delet" +
            "eRole", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.deleteRoleResponse1 deleteRole(Velrotro.ZenroRix.OutputManagement.Proxy.deleteRoleRequest request);
        
        // CODEGEN: Generating message contract since the operation importRoleInfoFile is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/impor" +
            "tRoleInfoFile", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/impor" +
            "tRoleInfoFile", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.importRoleInfoFileResponse1 importRoleInfoFile(Velrotro.ZenroRix.OutputManagement.Proxy.importRoleInfoFileRequest request);
        
        // CODEGEN: Generating message contract since the operation exportRoleInfoFile is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/expor" +
            "tRoleInfoFile", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/expor" +
            "tRoleInfoFile", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.exportRoleInfoFileResponse1 exportRoleInfoFile(Velrotro.ZenroRix.OutputManagement.Proxy.exportRoleInfoFileRequest request);
        
        // CODEGEN: Generating message contract since the operation getSecuritySetting is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getSecu" +
            "ritySetting", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getSecu" +
            "ritySetting", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.getSecuritySettingResponse1 getSecuritySetting(Velrotro.ZenroRix.OutputManagement.Proxy.getSecuritySettingRequest request);
        
        // CODEGEN: Generating message contract since the operation setSecuritySetting is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/setSecu" +
            "ritySetting", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/setSecu" +
            "ritySetting", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.setSecuritySettingResponse1 setSecuritySetting(Velrotro.ZenroRix.OutputManagement.Proxy.setSecuritySettingRequest request);
        
        // CODEGEN: Generating message contract since the operation getAuthenticationInfo is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getAuth" +
            "enticationInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getAuth" +
            "enticationInfo", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.getAuthenticationInfoResponse1 getAuthenticationInfo(Velrotro.ZenroRix.OutputManagement.Proxy.getAuthenticationInfoRequest request);
        
        // CODEGEN: Generating message contract since the operation createDepartment is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/creat" +
            "eDepartment", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/creat" +
            "eDepartment", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.createDepartmentResponse1 createDepartment(Velrotro.ZenroRix.OutputManagement.Proxy.createDepartmentRequest request);
        
        // CODEGEN: Generating message contract since the operation deleteDepartment is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/delet" +
            "eDepartment", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/delet" +
            "eDepartment", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.deleteDepartmentResponse1 deleteDepartment(Velrotro.ZenroRix.OutputManagement.Proxy.deleteDepartmentRequest request);
        
        // CODEGEN: Generating message contract since the operation getDepartmentInfo is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getDepa" +
            "rtmentInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getDepa" +
            "rtmentInfo", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.getDepartmentInfoResponse1 getDepartmentInfo(Velrotro.ZenroRix.OutputManagement.Proxy.getDepartmentInfoRequest request);
        
        // CODEGEN: Generating message contract since the operation setDepartmentInfo is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/setDepa" +
            "rtmentInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/setDepa" +
            "rtmentInfo", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.setDepartmentInfoResponse1 setDepartmentInfo(Velrotro.ZenroRix.OutputManagement.Proxy.setDepartmentInfoRequest request);
        
        // CODEGEN: Generating message contract since the operation createGroup is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/creat" +
            "eGroup", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/creat" +
            "eGroup", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.createGroupResponse1 createGroup(Velrotro.ZenroRix.OutputManagement.Proxy.createGroupRequest request);
        
        // CODEGEN: Generating message contract since the operation deleteGroup is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/delet" +
            "eGroup", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/delet" +
            "eGroup", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.deleteGroupResponse1 deleteGroup(Velrotro.ZenroRix.OutputManagement.Proxy.deleteGroupRequest request);
        
        // CODEGEN: Generating message contract since the operation getGroup is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getGrou" +
            "p", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getGrou" +
            "p", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.getGroupResponse1 getGroup(Velrotro.ZenroRix.OutputManagement.Proxy.getGroupRequest request);
        
        // CODEGEN: Generating message contract since the operation setGroup is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/setGrou" +
            "p", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/setGrou" +
            "p", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.setGroupResponse1 setGroup(Velrotro.ZenroRix.OutputManagement.Proxy.setGroupRequest request);
        
        // CODEGEN: Generating message contract since the operation login is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/login" +
            "", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/login" +
            "", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.loginResponse1 login(Velrotro.ZenroRix.OutputManagement.Proxy.loginRequest request);
        
        // CODEGEN: Generating message contract since the operation logout is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/logou" +
            "t", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/logou" +
            "t", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.logoutResponse1 logout(Velrotro.ZenroRix.OutputManagement.Proxy.logoutRequest request);
        
        // CODEGEN: Generating message contract since the operation keepSessionAlive is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/keepS" +
            "essionAlive", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/keepS" +
            "essionAlive", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.keepSessionAliveResponse1 keepSessionAlive(Velrotro.ZenroRix.OutputManagement.Proxy.keepSessionAliveRequest request);
        
        // CODEGEN: Generating message contract since the operation getLog is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getLog" +
            "", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getLog" +
            "", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.getLogResponse1 getLog(Velrotro.ZenroRix.OutputManagement.Proxy.getLogRequest request);
        
        // CODEGEN: Generating message contract since the operation clearAllLog is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/clear" +
            "AllLog", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/clear" +
            "AllLog", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.clearAllLogResponse1 clearAllLog(Velrotro.ZenroRix.OutputManagement.Proxy.clearAllLogRequest request);
        
        // CODEGEN: Generating message contract since the operation clearLog is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/clear" +
            "Log", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/clear" +
            "Log", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.clearLogResponse1 clearLog(Velrotro.ZenroRix.OutputManagement.Proxy.clearLogRequest request);
        
        // CODEGEN: Generating message contract since the operation getCounter is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getCoun" +
            "ter", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getCoun" +
            "ter", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.getCounterResponse1 getCounter(Velrotro.ZenroRix.OutputManagement.Proxy.getCounterRequest request);
        
        // CODEGEN: Generating message contract since the operation getPrintCount is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getPrin" +
            "tCount", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getPrin" +
            "tCount", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.getPrintCountResponse1 getPrintCount(Velrotro.ZenroRix.OutputManagement.Proxy.getPrintCountRequest request);
        
        // CODEGEN: Generating message contract since the operation getScanCount is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getScan" +
            "Count", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getScan" +
            "Count", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.getScanCountResponse1 getScanCount(Velrotro.ZenroRix.OutputManagement.Proxy.getScanCountRequest request);
        
        // CODEGEN: Generating message contract since the operation getFaxTransmissionCount is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getFaxT" +
            "ransmissionCount", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getFaxT" +
            "ransmissionCount", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.getFaxTransmissionCountResponse1 getFaxTransmissionCount(Velrotro.ZenroRix.OutputManagement.Proxy.getFaxTransmissionCountRequest request);
        
        // CODEGEN: Generating message contract since the operation getFaxReceptionCount is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getFaxR" +
            "eceptionCount", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getFaxR" +
            "eceptionCount", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.getFaxReceptionCountResponse1 getFaxReceptionCount(Velrotro.ZenroRix.OutputManagement.Proxy.getFaxReceptionCountRequest request);
        
        // CODEGEN: Generating message contract since the operation getDeviceTotal is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getDevi" +
            "ceTotal", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getDevi" +
            "ceTotal", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.getDeviceTotalResponse1 getDeviceTotal(Velrotro.ZenroRix.OutputManagement.Proxy.getDeviceTotalRequest request);
        
        // CODEGEN: Generating message contract since the operation resetAllCounters is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/reset" +
            "AllCounters", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/reset" +
            "AllCounters", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.resetAllCountersResponse1 resetAllCounters(Velrotro.ZenroRix.OutputManagement.Proxy.resetAllCountersRequest request);
        
        // CODEGEN: Generating message contract since the operation resetCounter is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/reset" +
            "Counter", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/reset" +
            "Counter", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.resetCounterResponse1 resetCounter(Velrotro.ZenroRix.OutputManagement.Proxy.resetCounterRequest request);
        
        // CODEGEN: Generating message contract since the operation lockControlPanel is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/lockC" +
            "ontrolPanel", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/lockC" +
            "ontrolPanel", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.lockControlPanelResponse1 lockControlPanel(Velrotro.ZenroRix.OutputManagement.Proxy.lockControlPanelRequest request);
        
        // CODEGEN: Generating message contract since the operation releaseControlPanel is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/relea" +
            "seControlPanel", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/relea" +
            "seControlPanel", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.releaseControlPanelResponse1 releaseControlPanel(Velrotro.ZenroRix.OutputManagement.Proxy.releaseControlPanelRequest request);
        
        // CODEGEN: Generating message contract since the operation lockScreen is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/lockS" +
            "creen", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/lockS" +
            "creen", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.lockScreenResponse1 lockScreen(Velrotro.ZenroRix.OutputManagement.Proxy.lockScreenRequest request);
        
        // CODEGEN: Generating message contract since the operation releaseScreen is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/relea" +
            "seScreen", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/relea" +
            "seScreen", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.releaseScreenResponse1 releaseScreen(Velrotro.ZenroRix.OutputManagement.Proxy.releaseScreenRequest request);
        
        // CODEGEN: Generating message contract since the operation getBasicDeviceInfo is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getBasi" +
            "cDeviceInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getBasi" +
            "cDeviceInfo", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.getBasicDeviceInfoResponse1 getBasicDeviceInfo(Velrotro.ZenroRix.OutputManagement.Proxy.getBasicDeviceInfoRequest request);
        
        // CODEGEN: Generating message contract since the operation getDeviceStatus is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getDevi" +
            "ceStatus", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getDevi" +
            "ceStatus", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.getDeviceStatusResponse1 getDeviceStatus(Velrotro.ZenroRix.OutputManagement.Proxy.getDeviceStatusRequest request);
        
        // CODEGEN: Generating message contract since the operation requestPowerControl is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/reque" +
            "stPowerControl", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/reque" +
            "stPowerControl", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.requestPowerControlResponse1 requestPowerControl(Velrotro.ZenroRix.OutputManagement.Proxy.requestPowerControlRequest request);
        
        // CODEGEN: Generating message contract since the operation deleteAllEWBHistory is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/delet" +
            "eAllEWBHistory", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/delet" +
            "eAllEWBHistory", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.deleteAllEWBHistoryResponse1 deleteAllEWBHistory(Velrotro.ZenroRix.OutputManagement.Proxy.deleteAllEWBHistoryRequest request);
        
        // CODEGEN: Generating message contract since the operation getImageLog is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getImag" +
            "eLog", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getImag" +
            "eLog", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.getImageLogResponse1 getImageLog(Velrotro.ZenroRix.OutputManagement.Proxy.getImageLogRequest request);
        
        // CODEGEN: Generating message contract since the operation clearAllImageLog is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/clear" +
            "AllImageLog", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/clear" +
            "AllImageLog", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.clearAllImageLogResponse1 clearAllImageLog(Velrotro.ZenroRix.OutputManagement.Proxy.clearAllImageLogRequest request);
        
        // CODEGEN: Generating message contract since the operation clearImageLog is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/clear" +
            "ImageLog", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/clear" +
            "ImageLog", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.clearImageLogResponse1 clearImageLog(Velrotro.ZenroRix.OutputManagement.Proxy.clearImageLogRequest request);
        
        // CODEGEN: Generating message contract since the operation getImageLogSetting is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getImag" +
            "eLogSetting", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getImag" +
            "eLogSetting", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.getImageLogSettingResponse1 getImageLogSetting(Velrotro.ZenroRix.OutputManagement.Proxy.getImageLogSettingRequest request);
        
        // CODEGEN: Generating message contract since the operation setImageLogSetting is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/setImag" +
            "eLogSetting", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/setImag" +
            "eLogSetting", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.setImageLogSettingResponse1 setImageLogSetting(Velrotro.ZenroRix.OutputManagement.Proxy.setImageLogSettingRequest request);
        
        // CODEGEN: Generating message contract since the operation getComponentInfo is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getComp" +
            "onentInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/getComp" +
            "onentInfo", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.getComponentInfoResponse getComponentInfo(Velrotro.ZenroRix.OutputManagement.Proxy.getComponentInfoRequest request);
        
        // CODEGEN: Generating message contract since the operation deleteAllUserCache is not RPC/encoded nor Doc/Bare.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/delet" +
            "eAllUserCache", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(eBridgeServiceExceptionType), Action="http://www.lanrelia.com/type_tt/schemas/v1/OutputManagementService/delet" +
            "eAllUserCache", Name="e-BridgeServiceException", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common/Exception")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractConnectorParameterType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(basicLogEntryType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(destinationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractApplicationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractLogType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractAuthenticationMethodSettingType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(abstractJobParameterType))]
        Velrotro.ZenroRix.OutputManagement.Proxy.deleteAllUserCacheResponse1 deleteAllUserCache(Velrotro.ZenroRix.OutputManagement.Proxy.deleteAllUserCacheRequest request);
    }
}
