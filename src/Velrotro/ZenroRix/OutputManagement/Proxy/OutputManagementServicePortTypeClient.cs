namespace Velrotro.ZenroRix.OutputManagement.Proxy {
    using System.Diagnostics;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class OutputManagementServicePortTypeClient : System.ServiceModel.ClientBase<Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType>, Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType {
        
        public OutputManagementServicePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public OutputManagementServicePortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public OutputManagementServicePortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public OutputManagementServicePortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public OutputManagementServicePortTypeClient() {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.getAllWorkflowResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.getAllWorkflow(Velrotro.ZenroRix.OutputManagement.Proxy.getAllWorkflowRequest request) {
            return base.Channel.getAllWorkflow(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.getAllWorkflowResponse getAllWorkflow(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.getAllWorkflow getAllWorkflow1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.getAllWorkflowRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.getAllWorkflowRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.getAllWorkflow = getAllWorkflow1;
            Velrotro.ZenroRix.OutputManagement.Proxy.getAllWorkflowResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).getAllWorkflow(inValue);
            return retVal.getAllWorkflowResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.getWorkflowResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.getWorkflow(Velrotro.ZenroRix.OutputManagement.Proxy.getWorkflowRequest request) {
            return base.Channel.getWorkflow(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.getWorkflowResponse getWorkflow(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.getWorkflow getWorkflow1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.getWorkflowRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.getWorkflowRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.getWorkflow = getWorkflow1;
            Velrotro.ZenroRix.OutputManagement.Proxy.getWorkflowResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).getWorkflow(inValue);
            return retVal.getWorkflowResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.endWorkflowResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.endWorkflow(Velrotro.ZenroRix.OutputManagement.Proxy.endWorkflowRequest request) {
            return base.Channel.endWorkflow(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.endWorkflowResponse endWorkflow(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.endWorkflow endWorkflow1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.endWorkflowRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.endWorkflowRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.endWorkflow = endWorkflow1;
            Velrotro.ZenroRix.OutputManagement.Proxy.endWorkflowResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).endWorkflow(inValue);
            return retVal.endWorkflowResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.suspendWorkflowResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.suspendWorkflow(Velrotro.ZenroRix.OutputManagement.Proxy.suspendWorkflowRequest request) {
            return base.Channel.suspendWorkflow(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.suspendWorkflowResponse suspendWorkflow(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.suspendWorkflow suspendWorkflow1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.suspendWorkflowRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.suspendWorkflowRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.suspendWorkflow = suspendWorkflow1;
            Velrotro.ZenroRix.OutputManagement.Proxy.suspendWorkflowResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).suspendWorkflow(inValue);
            return retVal.suspendWorkflowResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.resumeWorkflowResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.resumeWorkflow(Velrotro.ZenroRix.OutputManagement.Proxy.resumeWorkflowRequest request) {
            return base.Channel.resumeWorkflow(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.resumeWorkflowResponse resumeWorkflow(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.resumeWorkflow resumeWorkflow1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.resumeWorkflowRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.resumeWorkflowRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.resumeWorkflow = resumeWorkflow1;
            Velrotro.ZenroRix.OutputManagement.Proxy.resumeWorkflowResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).resumeWorkflow(inValue);
            return retVal.resumeWorkflowResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.subscribeDeviceEventResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.subscribeDeviceEvent(Velrotro.ZenroRix.OutputManagement.Proxy.subscribeDeviceEventRequest request) {
            return base.Channel.subscribeDeviceEvent(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.subscribeDeviceEventResponse subscribeDeviceEvent(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.subscribeDeviceEvent subscribeDeviceEvent1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.subscribeDeviceEventRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.subscribeDeviceEventRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.subscribeDeviceEvent = subscribeDeviceEvent1;
            Velrotro.ZenroRix.OutputManagement.Proxy.subscribeDeviceEventResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).subscribeDeviceEvent(inValue);
            return retVal.subscribeDeviceEventResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.renewDeviceEventSubscriptionResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.renewDeviceEventSubscription(Velrotro.ZenroRix.OutputManagement.Proxy.renewDeviceEventSubscriptionRequest request) {
            return base.Channel.renewDeviceEventSubscription(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.renewDeviceEventSubscriptionResponse renewDeviceEventSubscription(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.renewDeviceEventSubscription renewDeviceEventSubscription1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.renewDeviceEventSubscriptionRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.renewDeviceEventSubscriptionRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.renewDeviceEventSubscription = renewDeviceEventSubscription1;
            Velrotro.ZenroRix.OutputManagement.Proxy.renewDeviceEventSubscriptionResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).renewDeviceEventSubscription(inValue);
            return retVal.renewDeviceEventSubscriptionResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.unsubscribeDeviceEventResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.unsubscribeDeviceEvent(Velrotro.ZenroRix.OutputManagement.Proxy.unsubscribeDeviceEventRequest request) {
            return base.Channel.unsubscribeDeviceEvent(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.unsubscribeDeviceEventResponse unsubscribeDeviceEvent(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.unsubscribeDeviceEvent unsubscribeDeviceEvent1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.unsubscribeDeviceEventRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.unsubscribeDeviceEventRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.unsubscribeDeviceEvent = unsubscribeDeviceEvent1;
            Velrotro.ZenroRix.OutputManagement.Proxy.unsubscribeDeviceEventResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).unsubscribeDeviceEvent(inValue);
            return retVal.unsubscribeDeviceEventResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.getAllDeviceEventSubscriptionInfoResponse OutputManagementServicePortType.getAllDeviceEventSubscriptionInfo(Velrotro.ZenroRix.OutputManagement.Proxy.getAllDeviceEventSubscriptionInfoRequest request) {
            return base.Channel.getAllDeviceEventSubscriptionInfo(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.deviceEventListSubscriptionInfoType[] getAllDeviceEventSubscriptionInfo(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.getAllDeviceEventSubscriptionInfo getAllDeviceEventSubscriptionInfo1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.getAllDeviceEventSubscriptionInfoRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.getAllDeviceEventSubscriptionInfoRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.getAllDeviceEventSubscriptionInfo = getAllDeviceEventSubscriptionInfo1;
            Velrotro.ZenroRix.OutputManagement.Proxy.getAllDeviceEventSubscriptionInfoResponse retVal = ((OutputManagementServicePortType)(this)).getAllDeviceEventSubscriptionInfo(inValue);
            return retVal.getAllDeviceEventSubscriptionInfoResponse1;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.subscribeUserEventResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.subscribeUserEvent(Velrotro.ZenroRix.OutputManagement.Proxy.subscribeUserEventRequest request) {
            return base.Channel.subscribeUserEvent(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.subscribeUserEventResponse subscribeUserEvent(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.subscribeUserEvent subscribeUserEvent1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.subscribeUserEventRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.subscribeUserEventRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.subscribeUserEvent = subscribeUserEvent1;
            Velrotro.ZenroRix.OutputManagement.Proxy.subscribeUserEventResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).subscribeUserEvent(inValue);
            return retVal.subscribeUserEventResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.renewUserEventSubscriptionResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.renewUserEventSubscription(Velrotro.ZenroRix.OutputManagement.Proxy.renewUserEventSubscriptionRequest request) {
            return base.Channel.renewUserEventSubscription(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.renewUserEventSubscriptionResponse renewUserEventSubscription(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.renewUserEventSubscription renewUserEventSubscription1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.renewUserEventSubscriptionRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.renewUserEventSubscriptionRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.renewUserEventSubscription = renewUserEventSubscription1;
            Velrotro.ZenroRix.OutputManagement.Proxy.renewUserEventSubscriptionResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).renewUserEventSubscription(inValue);
            return retVal.renewUserEventSubscriptionResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.unsubscribeUserEventResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.unsubscribeUserEvent(Velrotro.ZenroRix.OutputManagement.Proxy.unsubscribeUserEventRequest request) {
            return base.Channel.unsubscribeUserEvent(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.unsubscribeUserEventResponse unsubscribeUserEvent(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.unsubscribeUserEvent unsubscribeUserEvent1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.unsubscribeUserEventRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.unsubscribeUserEventRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.unsubscribeUserEvent = unsubscribeUserEvent1;
            Velrotro.ZenroRix.OutputManagement.Proxy.unsubscribeUserEventResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).unsubscribeUserEvent(inValue);
            return retVal.unsubscribeUserEventResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.getAllUserEventSubscriptionInfoResponse OutputManagementServicePortType.getAllUserEventSubscriptionInfo(Velrotro.ZenroRix.OutputManagement.Proxy.getAllUserEventSubscriptionInfoRequest request) {
            return base.Channel.getAllUserEventSubscriptionInfo(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.userEventListSubscriptionInfoType[] getAllUserEventSubscriptionInfo(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.getAllUserEventSubscriptionInfo getAllUserEventSubscriptionInfo1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.getAllUserEventSubscriptionInfoRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.getAllUserEventSubscriptionInfoRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.getAllUserEventSubscriptionInfo = getAllUserEventSubscriptionInfo1;
            Velrotro.ZenroRix.OutputManagement.Proxy.getAllUserEventSubscriptionInfoResponse retVal = ((OutputManagementServicePortType)(this)).getAllUserEventSubscriptionInfo(inValue);
            return retVal.getAllUserEventSubscriptionInfoResponse1;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.subscribeWorkflowEventResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.subscribeWorkflowEvent(Velrotro.ZenroRix.OutputManagement.Proxy.subscribeWorkflowEventRequest request) {
            return base.Channel.subscribeWorkflowEvent(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.subscribeWorkflowEventResponse subscribeWorkflowEvent(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.subscribeWorkflowEvent subscribeWorkflowEvent1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.subscribeWorkflowEventRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.subscribeWorkflowEventRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.subscribeWorkflowEvent = subscribeWorkflowEvent1;
            Velrotro.ZenroRix.OutputManagement.Proxy.subscribeWorkflowEventResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).subscribeWorkflowEvent(inValue);
            return retVal.subscribeWorkflowEventResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.renewWorkflowEventSubscriptionResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.renewWorkflowEventSubscription(Velrotro.ZenroRix.OutputManagement.Proxy.renewWorkflowEventSubscriptionRequest request) {
            return base.Channel.renewWorkflowEventSubscription(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.renewWorkflowEventSubscriptionResponse renewWorkflowEventSubscription(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.renewWorkflowEventSubscription renewWorkflowEventSubscription1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.renewWorkflowEventSubscriptionRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.renewWorkflowEventSubscriptionRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.renewWorkflowEventSubscription = renewWorkflowEventSubscription1;
            Velrotro.ZenroRix.OutputManagement.Proxy.renewWorkflowEventSubscriptionResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).renewWorkflowEventSubscription(inValue);
            return retVal.renewWorkflowEventSubscriptionResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.unsubscribeWorkflowEventResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.unsubscribeWorkflowEvent(Velrotro.ZenroRix.OutputManagement.Proxy.unsubscribeWorkflowEventRequest request) {
            return base.Channel.unsubscribeWorkflowEvent(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.unsubscribeWorkflowEventResponse unsubscribeWorkflowEvent(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.unsubscribeWorkflowEvent unsubscribeWorkflowEvent1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.unsubscribeWorkflowEventRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.unsubscribeWorkflowEventRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.unsubscribeWorkflowEvent = unsubscribeWorkflowEvent1;
            Velrotro.ZenroRix.OutputManagement.Proxy.unsubscribeWorkflowEventResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).unsubscribeWorkflowEvent(inValue);
            return retVal.unsubscribeWorkflowEventResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.getAllWorkflowEventSubscriptionInfoResponse OutputManagementServicePortType.getAllWorkflowEventSubscriptionInfo(Velrotro.ZenroRix.OutputManagement.Proxy.getAllWorkflowEventSubscriptionInfoRequest request) {
            return base.Channel.getAllWorkflowEventSubscriptionInfo(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.workflowEventListSubscriptionInfoType[] getAllWorkflowEventSubscriptionInfo(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.getAllWorkflowEventSubscriptionInfo getAllWorkflowEventSubscriptionInfo1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.getAllWorkflowEventSubscriptionInfoRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.getAllWorkflowEventSubscriptionInfoRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.getAllWorkflowEventSubscriptionInfo = getAllWorkflowEventSubscriptionInfo1;
            Velrotro.ZenroRix.OutputManagement.Proxy.getAllWorkflowEventSubscriptionInfoResponse retVal = ((OutputManagementServicePortType)(this)).getAllWorkflowEventSubscriptionInfo(inValue);
            return retVal.getAllWorkflowEventSubscriptionInfoResponse1;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.getUserListResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.getUserList(Velrotro.ZenroRix.OutputManagement.Proxy.getUserListRequest request) {
            return base.Channel.getUserList(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.getUserListResponse getUserList(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.getUserList getUserList1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.getUserListRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.getUserListRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.getUserList = getUserList1;
            Velrotro.ZenroRix.OutputManagement.Proxy.getUserListResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).getUserList(inValue);
            return retVal.getUserListResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.getDepartmentListResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.getDepartmentList(Velrotro.ZenroRix.OutputManagement.Proxy.getDepartmentListRequest request) {
            return base.Channel.getDepartmentList(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.getDepartmentListResponse getDepartmentList(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.getDepartmentList getDepartmentList1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.getDepartmentListRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.getDepartmentListRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.getDepartmentList = getDepartmentList1;
            Velrotro.ZenroRix.OutputManagement.Proxy.getDepartmentListResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).getDepartmentList(inValue);
            return retVal.getDepartmentListResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.getDepartmentUserListResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.getDepartmentUserList(Velrotro.ZenroRix.OutputManagement.Proxy.getDepartmentUserListRequest request) {
            return base.Channel.getDepartmentUserList(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.getDepartmentUserListResponse getDepartmentUserList(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.getDepartmentUserList getDepartmentUserList1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.getDepartmentUserListRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.getDepartmentUserListRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.getDepartmentUserList = getDepartmentUserList1;
            Velrotro.ZenroRix.OutputManagement.Proxy.getDepartmentUserListResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).getDepartmentUserList(inValue);
            return retVal.getDepartmentUserListResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.getGroupListResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.getGroupList(Velrotro.ZenroRix.OutputManagement.Proxy.getGroupListRequest request) {
            return base.Channel.getGroupList(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.getGroupListResponse getGroupList(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.getGroupList getGroupList1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.getGroupListRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.getGroupListRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.getGroupList = getGroupList1;
            Velrotro.ZenroRix.OutputManagement.Proxy.getGroupListResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).getGroupList(inValue);
            return retVal.getGroupListResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.getGroupUserListResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.getGroupUserList(Velrotro.ZenroRix.OutputManagement.Proxy.getGroupUserListRequest request) {
            return base.Channel.getGroupUserList(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.getGroupUserListResponse getGroupUserList(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.getGroupUserList getGroupUserList1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.getGroupUserListRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.getGroupUserListRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.getGroupUserList = getGroupUserList1;
            Velrotro.ZenroRix.OutputManagement.Proxy.getGroupUserListResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).getGroupUserList(inValue);
            return retVal.getGroupUserListResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.createUserResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.createUser(Velrotro.ZenroRix.OutputManagement.Proxy.createUserRequest request) {
            return base.Channel.createUser(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.createUserResponse createUser(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.createUser createUser1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.createUserRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.createUserRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.createUser = createUser1;
            Velrotro.ZenroRix.OutputManagement.Proxy.createUserResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).createUser(inValue);
            return retVal.createUserResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.deleteUserResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.deleteUser(Velrotro.ZenroRix.OutputManagement.Proxy.deleteUserRequest request) {
            return base.Channel.deleteUser(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.deleteUserResponse deleteUser(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.deleteUser deleteUser1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.deleteUserRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.deleteUserRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.deleteUser = deleteUser1;
            Velrotro.ZenroRix.OutputManagement.Proxy.deleteUserResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).deleteUser(inValue);
            return retVal.deleteUserResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.getUserInfoResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.getUserInfo(Velrotro.ZenroRix.OutputManagement.Proxy.getUserInfoRequest request) {
            return base.Channel.getUserInfo(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.getUserInfoResponse getUserInfo(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, string[] getUserInfo1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.getUserInfoRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.getUserInfoRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.getUserInfo = getUserInfo1;
            Velrotro.ZenroRix.OutputManagement.Proxy.getUserInfoResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).getUserInfo(inValue);
            return retVal.getUserInfoResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.setUserInfoResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.setUserInfo(Velrotro.ZenroRix.OutputManagement.Proxy.setUserInfoRequest request) {
            return base.Channel.setUserInfo(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.setUserInfoResponse setUserInfo(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.setUserInfo setUserInfo1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.setUserInfoRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.setUserInfoRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.setUserInfo = setUserInfo1;
            Velrotro.ZenroRix.OutputManagement.Proxy.setUserInfoResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).setUserInfo(inValue);
            return retVal.setUserInfoResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.getAllQuotaResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.getAllQuota(Velrotro.ZenroRix.OutputManagement.Proxy.getAllQuotaRequest request) {
            return base.Channel.getAllQuota(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.getAllQuotaResponse getAllQuota(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.getAllQuota getAllQuota1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.getAllQuotaRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.getAllQuotaRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.getAllQuota = getAllQuota1;
            Velrotro.ZenroRix.OutputManagement.Proxy.getAllQuotaResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).getAllQuota(inValue);
            return retVal.getAllQuotaResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.setAllQuotaResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.setAllQuota(Velrotro.ZenroRix.OutputManagement.Proxy.setAllQuotaRequest request) {
            return base.Channel.setAllQuota(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.setAllQuotaResponse setAllQuota(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.setAllQuota setAllQuota1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.setAllQuotaRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.setAllQuotaRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.setAllQuota = setAllQuota1;
            Velrotro.ZenroRix.OutputManagement.Proxy.setAllQuotaResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).setAllQuota(inValue);
            return retVal.setAllQuotaResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.getJobQuotaResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.getJobQuota(Velrotro.ZenroRix.OutputManagement.Proxy.getJobQuotaRequest request) {
            return base.Channel.getJobQuota(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.getJobQuotaResponse getJobQuota(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.getJobQuota getJobQuota1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.getJobQuotaRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.getJobQuotaRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.getJobQuota = getJobQuota1;
            Velrotro.ZenroRix.OutputManagement.Proxy.getJobQuotaResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).getJobQuota(inValue);
            return retVal.getJobQuotaResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.setJobQuotaResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.setJobQuota(Velrotro.ZenroRix.OutputManagement.Proxy.setJobQuotaRequest request) {
            return base.Channel.setJobQuota(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.setJobQuotaResponse setJobQuota(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.setJobQuota setJobQuota1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.setJobQuotaRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.setJobQuotaRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.setJobQuota = setJobQuota1;
            Velrotro.ZenroRix.OutputManagement.Proxy.setJobQuotaResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).setJobQuota(inValue);
            return retVal.setJobQuotaResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.resetAllQuotaResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.resetAllQuota(Velrotro.ZenroRix.OutputManagement.Proxy.resetAllQuotaRequest request) {
            return base.Channel.resetAllQuota(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.resetAllQuotaResponse resetAllQuota(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.resetAllQuota resetAllQuota1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.resetAllQuotaRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.resetAllQuotaRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.resetAllQuota = resetAllQuota1;
            Velrotro.ZenroRix.OutputManagement.Proxy.resetAllQuotaResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).resetAllQuota(inValue);
            return retVal.resetAllQuotaResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.getNetworkSettingResponse OutputManagementServicePortType.getNetworkSetting(Velrotro.ZenroRix.OutputManagement.Proxy.getNetworkSettingRequest request) {
            return base.Channel.getNetworkSetting(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.abstractNetworkSettingType[] getNetworkSetting(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.getNetworkSetting getNetworkSetting1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.getNetworkSettingRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.getNetworkSettingRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.getNetworkSetting = getNetworkSetting1;
            Velrotro.ZenroRix.OutputManagement.Proxy.getNetworkSettingResponse retVal = ((OutputManagementServicePortType)(this)).getNetworkSetting(inValue);
            return retVal.getNetworkSettingResponse1;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.setNetworkSettingResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.setNetworkSetting(Velrotro.ZenroRix.OutputManagement.Proxy.setNetworkSettingRequest request) {
            return base.Channel.setNetworkSetting(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.setNetworkSettingResponse setNetworkSetting(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.abstractNetworkSettingType[] setNetworkSetting1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.setNetworkSettingRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.setNetworkSettingRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.setNetworkSetting = setNetworkSetting1;
            Velrotro.ZenroRix.OutputManagement.Proxy.setNetworkSettingResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).setNetworkSetting(inValue);
            return retVal.setNetworkSettingResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.getQuotaManagementSettingResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.getQuotaManagementSetting(Velrotro.ZenroRix.OutputManagement.Proxy.getQuotaManagementSettingRequest request) {
            return base.Channel.getQuotaManagementSetting(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.getQuotaManagementSettingResponse getQuotaManagementSetting(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.getQuotaManagementSetting getQuotaManagementSetting1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.getQuotaManagementSettingRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.getQuotaManagementSettingRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.getQuotaManagementSetting = getQuotaManagementSetting1;
            Velrotro.ZenroRix.OutputManagement.Proxy.getQuotaManagementSettingResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).getQuotaManagementSetting(inValue);
            return retVal.getQuotaManagementSettingResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.setQuotaManagementSettingResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.setQuotaManagementSetting(Velrotro.ZenroRix.OutputManagement.Proxy.setQuotaManagementSettingRequest request) {
            return base.Channel.setQuotaManagementSetting(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.setQuotaManagementSettingResponse setQuotaManagementSetting(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.setQuotaManagementSetting setQuotaManagementSetting1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.setQuotaManagementSettingRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.setQuotaManagementSettingRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.setQuotaManagementSetting = setQuotaManagementSetting1;
            Velrotro.ZenroRix.OutputManagement.Proxy.setQuotaManagementSettingResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).setQuotaManagementSetting(inValue);
            return retVal.setQuotaManagementSettingResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.getApplicationEnvironmentSettingResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.getApplicationEnvironmentSetting(Velrotro.ZenroRix.OutputManagement.Proxy.getApplicationEnvironmentSettingRequest request) {
            return base.Channel.getApplicationEnvironmentSetting(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.getApplicationEnvironmentSettingResponse getApplicationEnvironmentSetting(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.getApplicationEnvironmentSetting getApplicationEnvironmentSetting1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.getApplicationEnvironmentSettingRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.getApplicationEnvironmentSettingRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.getApplicationEnvironmentSetting = getApplicationEnvironmentSetting1;
            Velrotro.ZenroRix.OutputManagement.Proxy.getApplicationEnvironmentSettingResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).getApplicationEnvironmentSetting(inValue);
            return retVal.getApplicationEnvironmentSettingResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.setApplicationEnvironmentSettingResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.setApplicationEnvironmentSetting(Velrotro.ZenroRix.OutputManagement.Proxy.setApplicationEnvironmentSettingRequest request) {
            return base.Channel.setApplicationEnvironmentSetting(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.setApplicationEnvironmentSettingResponse setApplicationEnvironmentSetting(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.setApplicationEnvironmentSetting setApplicationEnvironmentSetting1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.setApplicationEnvironmentSettingRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.setApplicationEnvironmentSettingRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.setApplicationEnvironmentSetting = setApplicationEnvironmentSetting1;
            Velrotro.ZenroRix.OutputManagement.Proxy.setApplicationEnvironmentSettingResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).setApplicationEnvironmentSetting(inValue);
            return retVal.setApplicationEnvironmentSettingResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.getAllStandardSoftwareInfoResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.getAllStandardSoftwareInfo(Velrotro.ZenroRix.OutputManagement.Proxy.getAllStandardSoftwareInfoRequest request) {
            return base.Channel.getAllStandardSoftwareInfo(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.getAllStandardSoftwareInfoResponse getAllStandardSoftwareInfo(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.getAllStandardSoftwareInfo getAllStandardSoftwareInfo1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.getAllStandardSoftwareInfoRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.getAllStandardSoftwareInfoRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.getAllStandardSoftwareInfo = getAllStandardSoftwareInfo1;
            Velrotro.ZenroRix.OutputManagement.Proxy.getAllStandardSoftwareInfoResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).getAllStandardSoftwareInfo(inValue);
            return retVal.getAllStandardSoftwareInfoResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.getRoleNamesResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.getRoleNames(Velrotro.ZenroRix.OutputManagement.Proxy.getRoleNamesRequest request) {
            return base.Channel.getRoleNames(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.getRoleNamesResponse getRoleNames(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.getRoleNames getRoleNames1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.getRoleNamesRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.getRoleNamesRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.getRoleNames = getRoleNames1;
            Velrotro.ZenroRix.OutputManagement.Proxy.getRoleNamesResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).getRoleNames(inValue);
            return retVal.getRoleNamesResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.getRoleResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.getRole(Velrotro.ZenroRix.OutputManagement.Proxy.getRoleRequest request) {
            return base.Channel.getRole(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.getRoleResponse getRole(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.getRole getRole1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.getRoleRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.getRoleRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.getRole = getRole1;
            Velrotro.ZenroRix.OutputManagement.Proxy.getRoleResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).getRole(inValue);
            return retVal.getRoleResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.setRoleResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.setRole(Velrotro.ZenroRix.OutputManagement.Proxy.setRoleRequest request) {
            return base.Channel.setRole(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.setRoleResponse setRole(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.setRole setRole1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.setRoleRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.setRoleRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.setRole = setRole1;
            Velrotro.ZenroRix.OutputManagement.Proxy.setRoleResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).setRole(inValue);
            return retVal.setRoleResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.createRoleResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.createRole(Velrotro.ZenroRix.OutputManagement.Proxy.createRoleRequest request) {
            return base.Channel.createRole(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.createRoleResponse createRole(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.createRole createRole1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.createRoleRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.createRoleRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.createRole = createRole1;
            Velrotro.ZenroRix.OutputManagement.Proxy.createRoleResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).createRole(inValue);
            return retVal.createRoleResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.deleteRoleResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.deleteRole(Velrotro.ZenroRix.OutputManagement.Proxy.deleteRoleRequest request) {
            return base.Channel.deleteRole(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.deleteRoleResponse deleteRole(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.deleteRole deleteRole1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.deleteRoleRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.deleteRoleRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.deleteRole = deleteRole1;
            Velrotro.ZenroRix.OutputManagement.Proxy.deleteRoleResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).deleteRole(inValue);
            return retVal.deleteRoleResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.importRoleInfoFileResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.importRoleInfoFile(Velrotro.ZenroRix.OutputManagement.Proxy.importRoleInfoFileRequest request) {
            return base.Channel.importRoleInfoFile(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.importRoleInfoFileResponse importRoleInfoFile(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.importRoleInfoFile importRoleInfoFile1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.importRoleInfoFileRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.importRoleInfoFileRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.importRoleInfoFile = importRoleInfoFile1;
            Velrotro.ZenroRix.OutputManagement.Proxy.importRoleInfoFileResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).importRoleInfoFile(inValue);
            return retVal.importRoleInfoFileResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.exportRoleInfoFileResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.exportRoleInfoFile(Velrotro.ZenroRix.OutputManagement.Proxy.exportRoleInfoFileRequest request) {
            return base.Channel.exportRoleInfoFile(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.exportRoleInfoFileResponse exportRoleInfoFile(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.exportRoleInfoFile exportRoleInfoFile1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.exportRoleInfoFileRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.exportRoleInfoFileRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.exportRoleInfoFile = exportRoleInfoFile1;
            Velrotro.ZenroRix.OutputManagement.Proxy.exportRoleInfoFileResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).exportRoleInfoFile(inValue);
            return retVal.exportRoleInfoFileResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.getSecuritySettingResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.getSecuritySetting(Velrotro.ZenroRix.OutputManagement.Proxy.getSecuritySettingRequest request) {
            return base.Channel.getSecuritySetting(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.getSecuritySettingResponse getSecuritySetting(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.getSecuritySetting getSecuritySetting1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.getSecuritySettingRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.getSecuritySettingRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.getSecuritySetting = getSecuritySetting1;
            Velrotro.ZenroRix.OutputManagement.Proxy.getSecuritySettingResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).getSecuritySetting(inValue);
            return retVal.getSecuritySettingResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.setSecuritySettingResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.setSecuritySetting(Velrotro.ZenroRix.OutputManagement.Proxy.setSecuritySettingRequest request) {
            return base.Channel.setSecuritySetting(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.setSecuritySettingResponse setSecuritySetting(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.setSecuritySetting setSecuritySetting1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.setSecuritySettingRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.setSecuritySettingRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.setSecuritySetting = setSecuritySetting1;
            Velrotro.ZenroRix.OutputManagement.Proxy.setSecuritySettingResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).setSecuritySetting(inValue);
            return retVal.setSecuritySettingResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.getAuthenticationInfoResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.getAuthenticationInfo(Velrotro.ZenroRix.OutputManagement.Proxy.getAuthenticationInfoRequest request) {
            return base.Channel.getAuthenticationInfo(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.getAuthenticationInfoResponse getAuthenticationInfo(Velrotro.ZenroRix.OutputManagement.Proxy.getAuthenticationInfo getAuthenticationInfo1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.getAuthenticationInfoRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.getAuthenticationInfoRequest();
            inValue.getAuthenticationInfo = getAuthenticationInfo1;
            Velrotro.ZenroRix.OutputManagement.Proxy.getAuthenticationInfoResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).getAuthenticationInfo(inValue);
            return retVal.getAuthenticationInfoResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.createDepartmentResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.createDepartment(Velrotro.ZenroRix.OutputManagement.Proxy.createDepartmentRequest request) {
            return base.Channel.createDepartment(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.createDepartmentResponse createDepartment(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.createDepartment createDepartment1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.createDepartmentRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.createDepartmentRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.createDepartment = createDepartment1;
            Velrotro.ZenroRix.OutputManagement.Proxy.createDepartmentResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).createDepartment(inValue);
            return retVal.createDepartmentResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.deleteDepartmentResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.deleteDepartment(Velrotro.ZenroRix.OutputManagement.Proxy.deleteDepartmentRequest request) {
            return base.Channel.deleteDepartment(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.deleteDepartmentResponse deleteDepartment(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.deleteDepartment deleteDepartment1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.deleteDepartmentRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.deleteDepartmentRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.deleteDepartment = deleteDepartment1;
            Velrotro.ZenroRix.OutputManagement.Proxy.deleteDepartmentResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).deleteDepartment(inValue);
            return retVal.deleteDepartmentResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.getDepartmentInfoResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.getDepartmentInfo(Velrotro.ZenroRix.OutputManagement.Proxy.getDepartmentInfoRequest request) {
            return base.Channel.getDepartmentInfo(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.getDepartmentInfoResponse getDepartmentInfo(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, string[] getDepartmentInfo1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.getDepartmentInfoRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.getDepartmentInfoRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.getDepartmentInfo = getDepartmentInfo1;
            Velrotro.ZenroRix.OutputManagement.Proxy.getDepartmentInfoResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).getDepartmentInfo(inValue);
            return retVal.getDepartmentInfoResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.setDepartmentInfoResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.setDepartmentInfo(Velrotro.ZenroRix.OutputManagement.Proxy.setDepartmentInfoRequest request) {
            return base.Channel.setDepartmentInfo(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.setDepartmentInfoResponse setDepartmentInfo(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.setDepartmentInfo setDepartmentInfo1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.setDepartmentInfoRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.setDepartmentInfoRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.setDepartmentInfo = setDepartmentInfo1;
            Velrotro.ZenroRix.OutputManagement.Proxy.setDepartmentInfoResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).setDepartmentInfo(inValue);
            return retVal.setDepartmentInfoResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.createGroupResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.createGroup(Velrotro.ZenroRix.OutputManagement.Proxy.createGroupRequest request) {
            return base.Channel.createGroup(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.createGroupResponse createGroup(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.createGroup createGroup1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.createGroupRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.createGroupRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.createGroup = createGroup1;
            Velrotro.ZenroRix.OutputManagement.Proxy.createGroupResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).createGroup(inValue);
            return retVal.createGroupResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.deleteGroupResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.deleteGroup(Velrotro.ZenroRix.OutputManagement.Proxy.deleteGroupRequest request) {
            return base.Channel.deleteGroup(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.deleteGroupResponse deleteGroup(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.deleteGroup deleteGroup1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.deleteGroupRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.deleteGroupRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.deleteGroup = deleteGroup1;
            Velrotro.ZenroRix.OutputManagement.Proxy.deleteGroupResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).deleteGroup(inValue);
            return retVal.deleteGroupResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.getGroupResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.getGroup(Velrotro.ZenroRix.OutputManagement.Proxy.getGroupRequest request) {
            return base.Channel.getGroup(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.getGroupResponse getGroup(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.getGroup getGroup1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.getGroupRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.getGroupRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.getGroup = getGroup1;
            Velrotro.ZenroRix.OutputManagement.Proxy.getGroupResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).getGroup(inValue);
            return retVal.getGroupResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.setGroupResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.setGroup(Velrotro.ZenroRix.OutputManagement.Proxy.setGroupRequest request) {
            return base.Channel.setGroup(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.setGroupResponse setGroup(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.setGroup setGroup1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.setGroupRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.setGroupRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.setGroup = setGroup1;
            Velrotro.ZenroRix.OutputManagement.Proxy.setGroupResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).setGroup(inValue);
            return retVal.setGroupResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.loginResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.login(Velrotro.ZenroRix.OutputManagement.Proxy.loginRequest request) {
            return base.Channel.login(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.loginResponse login(Velrotro.ZenroRix.OutputManagement.Proxy.login login1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.loginRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.loginRequest();
            inValue.login = login1;
            Velrotro.ZenroRix.OutputManagement.Proxy.loginResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).login(inValue);
            return retVal.loginResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.logoutResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.logout(Velrotro.ZenroRix.OutputManagement.Proxy.logoutRequest request) {
            return base.Channel.logout(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.logoutResponse logout(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.logout logout1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.logoutRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.logoutRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.logout = logout1;
            Velrotro.ZenroRix.OutputManagement.Proxy.logoutResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).logout(inValue);
            return retVal.logoutResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.keepSessionAliveResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.keepSessionAlive(Velrotro.ZenroRix.OutputManagement.Proxy.keepSessionAliveRequest request) {
            return base.Channel.keepSessionAlive(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.keepSessionAliveResponse keepSessionAlive(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.keepSessionAlive keepSessionAlive1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.keepSessionAliveRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.keepSessionAliveRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.keepSessionAlive = keepSessionAlive1;
            Velrotro.ZenroRix.OutputManagement.Proxy.keepSessionAliveResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).keepSessionAlive(inValue);
            return retVal.keepSessionAliveResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.getLogResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.getLog(Velrotro.ZenroRix.OutputManagement.Proxy.getLogRequest request) {
            return base.Channel.getLog(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.getLogResponse getLog(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.getLog getLog1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.getLogRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.getLogRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.getLog = getLog1;
            Velrotro.ZenroRix.OutputManagement.Proxy.getLogResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).getLog(inValue);
            return retVal.getLogResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.clearAllLogResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.clearAllLog(Velrotro.ZenroRix.OutputManagement.Proxy.clearAllLogRequest request) {
            return base.Channel.clearAllLog(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.clearAllLogResponse clearAllLog(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.clearAllLog clearAllLog1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.clearAllLogRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.clearAllLogRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.clearAllLog = clearAllLog1;
            Velrotro.ZenroRix.OutputManagement.Proxy.clearAllLogResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).clearAllLog(inValue);
            return retVal.clearAllLogResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.clearLogResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.clearLog(Velrotro.ZenroRix.OutputManagement.Proxy.clearLogRequest request) {
            return base.Channel.clearLog(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.clearLogResponse clearLog(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.clearLog clearLog1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.clearLogRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.clearLogRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.clearLog = clearLog1;
            Velrotro.ZenroRix.OutputManagement.Proxy.clearLogResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).clearLog(inValue);
            return retVal.clearLogResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.getCounterResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.getCounter(Velrotro.ZenroRix.OutputManagement.Proxy.getCounterRequest request) {
            return base.Channel.getCounter(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.getCounterResponse getCounter(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.getCounter getCounter1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.getCounterRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.getCounterRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.getCounter = getCounter1;
            Velrotro.ZenroRix.OutputManagement.Proxy.getCounterResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).getCounter(inValue);
            return retVal.getCounterResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.getPrintCountResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.getPrintCount(Velrotro.ZenroRix.OutputManagement.Proxy.getPrintCountRequest request) {
            return base.Channel.getPrintCount(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.getPrintCountResponse getPrintCount(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.getPrintCount getPrintCount1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.getPrintCountRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.getPrintCountRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.getPrintCount = getPrintCount1;
            Velrotro.ZenroRix.OutputManagement.Proxy.getPrintCountResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).getPrintCount(inValue);
            return retVal.getPrintCountResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.getScanCountResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.getScanCount(Velrotro.ZenroRix.OutputManagement.Proxy.getScanCountRequest request) {
            return base.Channel.getScanCount(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.getScanCountResponse getScanCount(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.getScanCount getScanCount1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.getScanCountRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.getScanCountRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.getScanCount = getScanCount1;
            Velrotro.ZenroRix.OutputManagement.Proxy.getScanCountResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).getScanCount(inValue);
            return retVal.getScanCountResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.getFaxTransmissionCountResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.getFaxTransmissionCount(Velrotro.ZenroRix.OutputManagement.Proxy.getFaxTransmissionCountRequest request) {
            return base.Channel.getFaxTransmissionCount(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.getFaxTransmissionCountResponse getFaxTransmissionCount(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.getFaxTransmissionCount getFaxTransmissionCount1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.getFaxTransmissionCountRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.getFaxTransmissionCountRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.getFaxTransmissionCount = getFaxTransmissionCount1;
            Velrotro.ZenroRix.OutputManagement.Proxy.getFaxTransmissionCountResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).getFaxTransmissionCount(inValue);
            return retVal.getFaxTransmissionCountResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.getFaxReceptionCountResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.getFaxReceptionCount(Velrotro.ZenroRix.OutputManagement.Proxy.getFaxReceptionCountRequest request) {
            return base.Channel.getFaxReceptionCount(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.getFaxReceptionCountResponse getFaxReceptionCount(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.getFaxReceptionCount getFaxReceptionCount1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.getFaxReceptionCountRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.getFaxReceptionCountRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.getFaxReceptionCount = getFaxReceptionCount1;
            Velrotro.ZenroRix.OutputManagement.Proxy.getFaxReceptionCountResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).getFaxReceptionCount(inValue);
            return retVal.getFaxReceptionCountResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.getDeviceTotalResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.getDeviceTotal(Velrotro.ZenroRix.OutputManagement.Proxy.getDeviceTotalRequest request) {
            return base.Channel.getDeviceTotal(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.getDeviceTotalResponse getDeviceTotal(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.getDeviceTotal getDeviceTotal1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.getDeviceTotalRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.getDeviceTotalRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.getDeviceTotal = getDeviceTotal1;
            Velrotro.ZenroRix.OutputManagement.Proxy.getDeviceTotalResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).getDeviceTotal(inValue);
            return retVal.getDeviceTotalResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.resetAllCountersResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.resetAllCounters(Velrotro.ZenroRix.OutputManagement.Proxy.resetAllCountersRequest request) {
            return base.Channel.resetAllCounters(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.resetAllCountersResponse resetAllCounters(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.resetAllCounters resetAllCounters1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.resetAllCountersRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.resetAllCountersRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.resetAllCounters = resetAllCounters1;
            Velrotro.ZenroRix.OutputManagement.Proxy.resetAllCountersResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).resetAllCounters(inValue);
            return retVal.resetAllCountersResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.resetCounterResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.resetCounter(Velrotro.ZenroRix.OutputManagement.Proxy.resetCounterRequest request) {
            return base.Channel.resetCounter(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.resetCounterResponse resetCounter(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.resetCounter resetCounter1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.resetCounterRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.resetCounterRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.resetCounter = resetCounter1;
            Velrotro.ZenroRix.OutputManagement.Proxy.resetCounterResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).resetCounter(inValue);
            return retVal.resetCounterResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.lockControlPanelResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.lockControlPanel(Velrotro.ZenroRix.OutputManagement.Proxy.lockControlPanelRequest request) {
            return base.Channel.lockControlPanel(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.lockControlPanelResponse lockControlPanel(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.lockControlPanel lockControlPanel1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.lockControlPanelRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.lockControlPanelRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.lockControlPanel = lockControlPanel1;
            Velrotro.ZenroRix.OutputManagement.Proxy.lockControlPanelResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).lockControlPanel(inValue);
            return retVal.lockControlPanelResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.releaseControlPanelResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.releaseControlPanel(Velrotro.ZenroRix.OutputManagement.Proxy.releaseControlPanelRequest request) {
            return base.Channel.releaseControlPanel(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.releaseControlPanelResponse releaseControlPanel(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.releaseControlPanel releaseControlPanel1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.releaseControlPanelRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.releaseControlPanelRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.releaseControlPanel = releaseControlPanel1;
            Velrotro.ZenroRix.OutputManagement.Proxy.releaseControlPanelResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).releaseControlPanel(inValue);
            return retVal.releaseControlPanelResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.lockScreenResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.lockScreen(Velrotro.ZenroRix.OutputManagement.Proxy.lockScreenRequest request) {
            return base.Channel.lockScreen(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.lockScreenResponse lockScreen(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.lockScreen lockScreen1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.lockScreenRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.lockScreenRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.lockScreen = lockScreen1;
            Velrotro.ZenroRix.OutputManagement.Proxy.lockScreenResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).lockScreen(inValue);
            return retVal.lockScreenResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.releaseScreenResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.releaseScreen(Velrotro.ZenroRix.OutputManagement.Proxy.releaseScreenRequest request) {
            return base.Channel.releaseScreen(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.releaseScreenResponse releaseScreen(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.releaseScreen releaseScreen1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.releaseScreenRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.releaseScreenRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.releaseScreen = releaseScreen1;
            Velrotro.ZenroRix.OutputManagement.Proxy.releaseScreenResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).releaseScreen(inValue);
            return retVal.releaseScreenResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.getBasicDeviceInfoResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.getBasicDeviceInfo(Velrotro.ZenroRix.OutputManagement.Proxy.getBasicDeviceInfoRequest request) {
            return base.Channel.getBasicDeviceInfo(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.getBasicDeviceInfoResponse getBasicDeviceInfo(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.getBasicDeviceInfo getBasicDeviceInfo1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.getBasicDeviceInfoRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.getBasicDeviceInfoRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.getBasicDeviceInfo = getBasicDeviceInfo1;
            Velrotro.ZenroRix.OutputManagement.Proxy.getBasicDeviceInfoResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).getBasicDeviceInfo(inValue);
            return retVal.getBasicDeviceInfoResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.getDeviceStatusResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.getDeviceStatus(Velrotro.ZenroRix.OutputManagement.Proxy.getDeviceStatusRequest request) {
            return base.Channel.getDeviceStatus(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.getDeviceStatusResponse getDeviceStatus(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.getDeviceStatus getDeviceStatus1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.getDeviceStatusRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.getDeviceStatusRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.getDeviceStatus = getDeviceStatus1;
            Velrotro.ZenroRix.OutputManagement.Proxy.getDeviceStatusResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).getDeviceStatus(inValue);
            return retVal.getDeviceStatusResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.requestPowerControlResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.requestPowerControl(Velrotro.ZenroRix.OutputManagement.Proxy.requestPowerControlRequest request) {
            return base.Channel.requestPowerControl(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.requestPowerControlResponse requestPowerControl(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.requestPowerControl requestPowerControl1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.requestPowerControlRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.requestPowerControlRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.requestPowerControl = requestPowerControl1;
            Velrotro.ZenroRix.OutputManagement.Proxy.requestPowerControlResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).requestPowerControl(inValue);
            return retVal.requestPowerControlResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.deleteAllEWBHistoryResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.deleteAllEWBHistory(Velrotro.ZenroRix.OutputManagement.Proxy.deleteAllEWBHistoryRequest request) {
            return base.Channel.deleteAllEWBHistory(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.deleteAllEWBHistoryResponse deleteAllEWBHistory(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.deleteAllEWBHistory deleteAllEWBHistory1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.deleteAllEWBHistoryRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.deleteAllEWBHistoryRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.deleteAllEWBHistory = deleteAllEWBHistory1;
            Velrotro.ZenroRix.OutputManagement.Proxy.deleteAllEWBHistoryResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).deleteAllEWBHistory(inValue);
            return retVal.deleteAllEWBHistoryResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.getImageLogResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.getImageLog(Velrotro.ZenroRix.OutputManagement.Proxy.getImageLogRequest request) {
            return base.Channel.getImageLog(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.getImageLogResponse getImageLog(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.getImageLog getImageLog1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.getImageLogRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.getImageLogRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.getImageLog = getImageLog1;
            Velrotro.ZenroRix.OutputManagement.Proxy.getImageLogResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).getImageLog(inValue);
            return retVal.getImageLogResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.clearAllImageLogResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.clearAllImageLog(Velrotro.ZenroRix.OutputManagement.Proxy.clearAllImageLogRequest request) {
            return base.Channel.clearAllImageLog(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.clearAllImageLogResponse clearAllImageLog(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.clearAllImageLog clearAllImageLog1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.clearAllImageLogRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.clearAllImageLogRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.clearAllImageLog = clearAllImageLog1;
            Velrotro.ZenroRix.OutputManagement.Proxy.clearAllImageLogResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).clearAllImageLog(inValue);
            return retVal.clearAllImageLogResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.clearImageLogResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.clearImageLog(Velrotro.ZenroRix.OutputManagement.Proxy.clearImageLogRequest request) {
            return base.Channel.clearImageLog(request);
        }

        public Velrotro.ZenroRix.OutputManagement.Proxy.clearImageLogResponse clearImageLog(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.clearImageLog clearImageLog1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.clearImageLogRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.clearImageLogRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.clearImageLog = clearImageLog1;
            Velrotro.ZenroRix.OutputManagement.Proxy.clearImageLogResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).clearImageLog(inValue);
            return retVal.clearImageLogResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.getImageLogSettingResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.getImageLogSetting(Velrotro.ZenroRix.OutputManagement.Proxy.getImageLogSettingRequest request) {
            return base.Channel.getImageLogSetting(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.getImageLogSettingResponse getImageLogSetting(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.getImageLogSetting getImageLogSetting1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.getImageLogSettingRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.getImageLogSettingRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.getImageLogSetting = getImageLogSetting1;
            Velrotro.ZenroRix.OutputManagement.Proxy.getImageLogSettingResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).getImageLogSetting(inValue);
            return retVal.getImageLogSettingResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.setImageLogSettingResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.setImageLogSetting(Velrotro.ZenroRix.OutputManagement.Proxy.setImageLogSettingRequest request) {
            return base.Channel.setImageLogSetting(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.setImageLogSettingResponse setImageLogSetting(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.setImageLogSetting setImageLogSetting1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.setImageLogSettingRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.setImageLogSettingRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.setImageLogSetting = setImageLogSetting1;
            Velrotro.ZenroRix.OutputManagement.Proxy.setImageLogSettingResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).setImageLogSetting(inValue);
            return retVal.setImageLogSettingResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.getComponentInfoResponse OutputManagementServicePortType.getComponentInfo(Velrotro.ZenroRix.OutputManagement.Proxy.getComponentInfoRequest request) {
            return base.Channel.getComponentInfo(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.abstractComponentType[] getComponentInfo(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.getComponentInfo getComponentInfo1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.getComponentInfoRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.getComponentInfoRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.getComponentInfo = getComponentInfo1;
            Velrotro.ZenroRix.OutputManagement.Proxy.getComponentInfoResponse retVal = ((OutputManagementServicePortType)(this)).getComponentInfo(inValue);
            return retVal.getComponentInfoResponse1;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Velrotro.ZenroRix.OutputManagement.Proxy.deleteAllUserCacheResponse1 Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType.deleteAllUserCache(Velrotro.ZenroRix.OutputManagement.Proxy.deleteAllUserCacheRequest request) {
            return base.Channel.deleteAllUserCache(request);
        }
        
        public Velrotro.ZenroRix.OutputManagement.Proxy.deleteAllUserCacheResponse deleteAllUserCache(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.deleteAllUserCache deleteAllUserCache1) {
            Velrotro.ZenroRix.OutputManagement.Proxy.deleteAllUserCacheRequest inValue = new Velrotro.ZenroRix.OutputManagement.Proxy.deleteAllUserCacheRequest();
            inValue.sessionHeader = sessionHeader;
            inValue.deleteAllUserCache = deleteAllUserCache1;
            Velrotro.ZenroRix.OutputManagement.Proxy.deleteAllUserCacheResponse1 retVal = ((Velrotro.ZenroRix.OutputManagement.Proxy.OutputManagementServicePortType)(this)).deleteAllUserCache(inValue);
            return retVal.deleteAllUserCacheResponse;
        }
    }
}
