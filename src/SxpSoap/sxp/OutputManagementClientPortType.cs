namespace SxpSoap.sxp
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", ConfigurationName="sxp.OutputManagementClientPortType")]
    public interface OutputManagementClientPortType
    {
        
        // CODEGEN: Generating message contract since the wrapper name (SessionStateChangeEvent) of message SessionStateChangeEvent does not match the default value (SessionStateChangeEvent1)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement/SessionStateChangeEve" +
            "nt", IsOneWay=true)]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void SessionStateChangeEvent(SxpSoap.sxp.SessionStateChangeEvent request);
        
        // CODEGEN: Generating message contract since the wrapper name (SynchronizedSessionEvent) of message SynchronizedSessionEvent does not match the default value (SynchronizedSessionEvent1)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement/SynchronizedSessionEv" +
            "ent", IsOneWay=true)]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void SynchronizedSessionEvent(SxpSoap.sxp.SynchronizedSessionEvent request);
        
        // CODEGEN: Generating message contract since the wrapper name (DeviceStatusEvent) of message DeviceStatusEvent does not match the default value (DeviceStatusEvent1)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement/DeviceStatusEvent", IsOneWay=true)]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void DeviceStatusEvent(SxpSoap.sxp.DeviceStatusEvent request);
        
        // CODEGEN: Generating message contract since the wrapper name (WorkflowCompletionEvent) of message WorkflowCompletionEvent does not match the default value (WorkflowCompletionEvent1)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement/WorkflowCompletionEv" +
            "ent", IsOneWay=true)]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void WorkflowCompletionEvent(SxpSoap.sxp.WorkflowCompletionEvent request);
        
        // CODEGEN: Generating message contract since the wrapper name (SubscriptionEndEvent) of message SubscriptionEndEvent does not match the default value (SubscriptionEndEvent1)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement/SubscriptionEndEvent" +
            "", IsOneWay=true)]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void SubscriptionEndEvent(SxpSoap.sxp.SubscriptionEndEvent request);
        
        // CODEGEN: Generating message contract since the wrapper name (ServiceAvailableEvent) of message ServiceAvailableEvent does not match the default value (ServiceAvailableEvent1)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement/ServiceAvailableEven" +
            "t", IsOneWay=true)]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void ServiceAvailableEvent(SxpSoap.sxp.ServiceAvailableEvent request);
        
        // CODEGEN: Generating message contract since the wrapper name (ScreenLockRequestEvent) of message ScreenLockRequestEvent does not match the default value (ScreenLockRequestEvent1)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement/ScreenLockRequestEven" +
            "t", IsOneWay=true)]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void ScreenLockRequestEvent(SxpSoap.sxp.ScreenLockRequestEvent request);
        
        // CODEGEN: Generating message contract since the wrapper name (ScreenStateChangeEvent) of message ScreenStateChangeEvent does not match the default value (ScreenStateChangeEvent1)
        [System.ServiceModel.OperationContractAttribute(Action="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement/ScreenStateChangeEven" +
            "t", IsOneWay=true)]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void ScreenStateChangeEvent(SxpSoap.sxp.ScreenStateChangeEvent request);
    }
}
