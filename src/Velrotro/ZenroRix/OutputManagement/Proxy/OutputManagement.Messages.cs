namespace Velrotro.ZenroRix.OutputManagement.Proxy {
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getAllWorkflowRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/JobService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getAllWorkflow getAllWorkflow;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getAllWorkflowResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/JobService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getAllWorkflowResponse getAllWorkflowResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/JobService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getAllWorkflow {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/JobService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getAllWorkflowResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getWorkflowRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/JobService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getWorkflow getWorkflow;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getWorkflowResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/JobService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getWorkflowResponse getWorkflowResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/JobService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getWorkflow {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/JobService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getWorkflowResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class endWorkflowRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/JobService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.endWorkflow endWorkflow;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class endWorkflowResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/JobService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.endWorkflowResponse endWorkflowResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/JobService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class endWorkflow {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/JobService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class endWorkflowResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class suspendWorkflowRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/JobService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.suspendWorkflow suspendWorkflow;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class suspendWorkflowResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/JobService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.suspendWorkflowResponse suspendWorkflowResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/JobService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class suspendWorkflow {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/JobService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class suspendWorkflowResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class resumeWorkflowRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/JobService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.resumeWorkflow resumeWorkflow;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class resumeWorkflowResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/JobService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.resumeWorkflowResponse resumeWorkflowResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/JobService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class resumeWorkflow {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/JobService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class resumeWorkflowResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class subscribeDeviceEventRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.subscribeDeviceEvent subscribeDeviceEvent;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class subscribeDeviceEventResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.subscribeDeviceEventResponse subscribeDeviceEventResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class subscribeDeviceEvent {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class subscribeDeviceEventResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class renewDeviceEventSubscriptionRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.renewDeviceEventSubscription renewDeviceEventSubscription;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class renewDeviceEventSubscriptionResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.renewDeviceEventSubscriptionResponse renewDeviceEventSubscriptionResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class renewDeviceEventSubscription {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class renewDeviceEventSubscriptionResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class unsubscribeDeviceEventRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.unsubscribeDeviceEvent unsubscribeDeviceEvent;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class unsubscribeDeviceEventResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.unsubscribeDeviceEventResponse unsubscribeDeviceEventResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class unsubscribeDeviceEvent {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class unsubscribeDeviceEventResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getAllDeviceEventSubscriptionInfoRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getAllDeviceEventSubscriptionInfo getAllDeviceEventSubscriptionInfo;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getAllDeviceEventSubscriptionInfoResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getAllDeviceEventSubscriptionInfoResponse", Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.deviceEventListSubscriptionInfoType[] getAllDeviceEventSubscriptionInfoResponse1;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getAllDeviceEventSubscriptionInfo {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class subscribeUserEventRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.subscribeUserEvent subscribeUserEvent;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class subscribeUserEventResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.subscribeUserEventResponse subscribeUserEventResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class subscribeUserEvent {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class subscribeUserEventResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class renewUserEventSubscriptionRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.renewUserEventSubscription renewUserEventSubscription;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class renewUserEventSubscriptionResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.renewUserEventSubscriptionResponse renewUserEventSubscriptionResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class renewUserEventSubscription {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class renewUserEventSubscriptionResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class unsubscribeUserEventRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.unsubscribeUserEvent unsubscribeUserEvent;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class unsubscribeUserEventResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.unsubscribeUserEventResponse unsubscribeUserEventResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class unsubscribeUserEvent {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class unsubscribeUserEventResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getAllUserEventSubscriptionInfoRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getAllUserEventSubscriptionInfo getAllUserEventSubscriptionInfo;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getAllUserEventSubscriptionInfoResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getAllUserEventSubscriptionInfoResponse", Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.userEventListSubscriptionInfoType[] getAllUserEventSubscriptionInfoResponse1;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getAllUserEventSubscriptionInfo {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class subscribeWorkflowEventRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.subscribeWorkflowEvent subscribeWorkflowEvent;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class subscribeWorkflowEventResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.subscribeWorkflowEventResponse subscribeWorkflowEventResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class subscribeWorkflowEvent {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class subscribeWorkflowEventResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class renewWorkflowEventSubscriptionRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.renewWorkflowEventSubscription renewWorkflowEventSubscription;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class renewWorkflowEventSubscriptionResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.renewWorkflowEventSubscriptionResponse renewWorkflowEventSubscriptionResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class renewWorkflowEventSubscription {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class renewWorkflowEventSubscriptionResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class unsubscribeWorkflowEventRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.unsubscribeWorkflowEvent unsubscribeWorkflowEvent;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class unsubscribeWorkflowEventResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.unsubscribeWorkflowEventResponse unsubscribeWorkflowEventResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class unsubscribeWorkflowEvent {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class unsubscribeWorkflowEventResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getAllWorkflowEventSubscriptionInfoRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getAllWorkflowEventSubscriptionInfo getAllWorkflowEventSubscriptionInfo;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getAllWorkflowEventSubscriptionInfoResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getAllWorkflowEventSubscriptionInfoResponse", Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.workflowEventListSubscriptionInfoType[] getAllWorkflowEventSubscriptionInfoResponse1;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/EventService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getAllWorkflowEventSubscriptionInfo {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getUserListRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getUserList getUserList;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getUserListResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getUserListResponse getUserListResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getUserList {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getUserListResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.basicUserInfoType[] userListField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("User", IsNullable=false)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.basicUserInfoType[] UserList {
            get {
                return this.userListField;
            }
            set {
                this.userListField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getDepartmentListRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getDepartmentList getDepartmentList;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getDepartmentListResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getDepartmentListResponse getDepartmentListResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getDepartmentList {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getDepartmentListResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getDepartmentUserListRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getDepartmentUserList getDepartmentUserList;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getDepartmentUserListResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getDepartmentUserListResponse getDepartmentUserListResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getDepartmentUserList {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getDepartmentUserListResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getGroupListRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getGroupList getGroupList;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getGroupListResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getGroupListResponse getGroupListResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getGroupList {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getGroupListResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getGroupUserListRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getGroupUserList getGroupUserList;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getGroupUserListResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getGroupUserListResponse getGroupUserListResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getGroupUserList {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getGroupUserListResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class createUserRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.createUser createUser;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class createUserResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.createUserResponse createUserResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class createUser {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType userInfoField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType UserInfo {
            get {
                return this.userInfoField;
            }
            set {
                this.userInfoField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class createUserResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class deleteUserRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.deleteUser deleteUser;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class deleteUserResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.deleteUserResponse deleteUserResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class deleteUser {
        
        private string userIDField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string UserID {
            get {
                return this.userIDField;
            }
            set {
                this.userIDField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class deleteUserResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getUserInfoRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public string[] getUserInfo;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getUserInfoResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getUserInfoResponse getUserInfoResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getUserInfoResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType[] userInfoListField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("UserInfo", IsNullable=false)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType[] UserInfoList {
            get {
                return this.userInfoListField;
            }
            set {
                this.userInfoListField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class setUserInfoRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.setUserInfo setUserInfo;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class setUserInfoResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.setUserInfoResponse setUserInfoResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class setUserInfo {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType[] userInfoListField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("UserInfo", IsNullable=false)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.userInfoType[] UserInfoList {
            get {
                return this.userInfoListField;
            }
            set {
                this.userInfoListField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class setUserInfoResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getAllQuotaRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getAllQuota getAllQuota;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getAllQuotaResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getAllQuotaResponse getAllQuotaResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getAllQuota {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getAllQuotaResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class setAllQuotaRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.setAllQuota setAllQuota;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class setAllQuotaResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.setAllQuotaResponse setAllQuotaResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class setAllQuota {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class setAllQuotaResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getJobQuotaRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getJobQuota getJobQuota;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getJobQuotaResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getJobQuotaResponse getJobQuotaResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getJobQuota {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getJobQuotaResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class setJobQuotaRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.setJobQuota setJobQuota;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class setJobQuotaResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.setJobQuotaResponse setJobQuotaResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class setJobQuota {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class setJobQuotaResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class resetAllQuotaRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.resetAllQuota resetAllQuota;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class resetAllQuotaResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.resetAllQuotaResponse resetAllQuotaResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class resetAllQuota {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class resetAllQuotaResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getNetworkSettingRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getNetworkSetting getNetworkSetting;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getNetworkSettingResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getNetworkSettingResponse", Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.abstractNetworkSettingType[] getNetworkSettingResponse1;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getNetworkSetting {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class setNetworkSettingRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.abstractNetworkSettingType[] setNetworkSetting;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class setNetworkSettingResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.setNetworkSettingResponse setNetworkSettingResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class setNetworkSettingResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getQuotaManagementSettingRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getQuotaManagementSetting getQuotaManagementSetting;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getQuotaManagementSettingResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getQuotaManagementSettingResponse getQuotaManagementSettingResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getQuotaManagementSetting {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getQuotaManagementSettingResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class setQuotaManagementSettingRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.setQuotaManagementSetting setQuotaManagementSetting;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class setQuotaManagementSettingResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.setQuotaManagementSettingResponse setQuotaManagementSettingResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class setQuotaManagementSetting {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class setQuotaManagementSettingResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getApplicationEnvironmentSettingRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getApplicationEnvironmentSetting getApplicationEnvironmentSetting;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getApplicationEnvironmentSettingResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getApplicationEnvironmentSettingResponse getApplicationEnvironmentSettingResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getApplicationEnvironmentSetting {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getApplicationEnvironmentSettingResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class setApplicationEnvironmentSettingRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.setApplicationEnvironmentSetting setApplicationEnvironmentSetting;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class setApplicationEnvironmentSettingResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.setApplicationEnvironmentSettingResponse setApplicationEnvironmentSettingResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class setApplicationEnvironmentSetting {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class setApplicationEnvironmentSettingResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getAllStandardSoftwareInfoRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getAllStandardSoftwareInfo getAllStandardSoftwareInfo;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getAllStandardSoftwareInfoResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getAllStandardSoftwareInfoResponse getAllStandardSoftwareInfoResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getAllStandardSoftwareInfo {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getAllStandardSoftwareInfoResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getRoleNamesRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getRoleNames getRoleNames;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getRoleNamesResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getRoleNamesResponse getRoleNamesResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getRoleNames {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getRoleNamesResponse {
        
        private string[] nameListField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Name", IsNullable=false)]
        public string[] NameList {
            get {
                return this.nameListField;
            }
            set {
                this.nameListField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getRoleRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getRole getRole;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getRoleResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getRoleResponse getRoleResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getRole {
        
        private string roleNameField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string RoleName {
            get {
                return this.roleNameField;
            }
            set {
                this.roleNameField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getRoleResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.roleSettingType roleSettingField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.roleSettingType RoleSetting {
            get {
                return this.roleSettingField;
            }
            set {
                this.roleSettingField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class setRoleRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.setRole setRole;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class setRoleResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.setRoleResponse setRoleResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class setRole {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class setRoleResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class createRoleRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.createRole createRole;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class createRoleResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.createRoleResponse createRoleResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class createRole {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class createRoleResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class deleteRoleRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.deleteRole deleteRole;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class deleteRoleResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.deleteRoleResponse deleteRoleResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class deleteRole {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class deleteRoleResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class importRoleInfoFileRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.importRoleInfoFile importRoleInfoFile;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class importRoleInfoFileResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.importRoleInfoFileResponse importRoleInfoFileResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class importRoleInfoFile {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class importRoleInfoFileResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class exportRoleInfoFileRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.exportRoleInfoFile exportRoleInfoFile;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class exportRoleInfoFileResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.exportRoleInfoFileResponse exportRoleInfoFileResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class exportRoleInfoFile {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class exportRoleInfoFileResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getSecuritySettingRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getSecuritySetting getSecuritySetting;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getSecuritySettingResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getSecuritySettingResponse getSecuritySettingResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getSecuritySetting {
        
        private string typeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getSecuritySettingResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.authenticationSettingType securitySettingField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.authenticationSettingType SecuritySetting {
            get {
                return this.securitySettingField;
            }
            set {
                this.securitySettingField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class setSecuritySettingRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.setSecuritySetting setSecuritySetting;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class setSecuritySettingResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.setSecuritySettingResponse setSecuritySettingResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class setSecuritySetting {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.authenticationSettingType securitySettingField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.authenticationSettingType SecuritySetting {
            get {
                return this.securitySettingField;
            }
            set {
                this.securitySettingField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class setSecuritySettingResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getAuthenticationInfoRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService/UserAuthenti" +
            "cation", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getAuthenticationInfo getAuthenticationInfo;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getAuthenticationInfoResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService/UserAuthenti" +
            "cation", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getAuthenticationInfoResponse getAuthenticationInfoResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService/UserAuthenti" +
            "cation")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getAuthenticationInfo {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService/UserAuthenti" +
            "cation")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getAuthenticationInfoResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class createDepartmentRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.createDepartment createDepartment;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class createDepartmentResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.createDepartmentResponse createDepartmentResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class createDepartment {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class createDepartmentResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class deleteDepartmentRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.deleteDepartment deleteDepartment;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class deleteDepartmentResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.deleteDepartmentResponse deleteDepartmentResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class deleteDepartment {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class deleteDepartmentResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getDepartmentInfoRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public string[] getDepartmentInfo;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getDepartmentInfoResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getDepartmentInfoResponse getDepartmentInfoResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getDepartmentInfoResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class setDepartmentInfo {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class setDepartmentInfoResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getGroupResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class logoutResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService/UserAuthenti" +
            "cation", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.logoutResponse logoutResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService/UserAuthenti" +
            "cation")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class logout {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getLogResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getLogResponse getLogResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class clearAllLogResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.clearAllLogResponse clearAllLogResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class clearAllLog {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class clearLogRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.clearLog clearLog;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class clearLogResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.clearLogResponse clearLogResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getCounterRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getCounter getCounter;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getCounterResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getCounterResponse getCounterResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getCounter {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getCounterResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getPrintCountRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getPrintCount getPrintCount;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getPrintCountResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getPrintCountResponse getPrintCountResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getPrintCount {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getPrintCountResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getScanCountRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getScanCount getScanCount;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getScanCountResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getScanCountResponse getScanCountResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getScanCount {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getScanCountResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getFaxTransmissionCountRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getFaxTransmissionCount getFaxTransmissionCount;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getFaxTransmissionCountResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getFaxTransmissionCountResponse getFaxTransmissionCountResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getFaxTransmissionCount {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getFaxTransmissionCountResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getFaxReceptionCountRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getFaxReceptionCount getFaxReceptionCount;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getFaxReceptionCountResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getFaxReceptionCountResponse getFaxReceptionCountResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getFaxReceptionCount {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getFaxReceptionCountResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getDeviceTotalRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getDeviceTotal getDeviceTotal;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getDeviceTotalResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getDeviceTotalResponse getDeviceTotalResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getDeviceTotal {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getDeviceTotalResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class resetAllCountersRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.resetAllCounters resetAllCounters;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class resetAllCountersResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.resetAllCountersResponse resetAllCountersResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class resetAllCounters {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class resetAllCountersResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class resetCounterRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.resetCounter resetCounter;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class resetCounterResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.resetCounterResponse resetCounterResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class resetCounter {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class resetCounterResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class lockControlPanelRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.lockControlPanel lockControlPanel;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class lockControlPanelResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.lockControlPanelResponse lockControlPanelResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class lockControlPanel {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class lockControlPanelResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class releaseControlPanelRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.releaseControlPanel releaseControlPanel;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class releaseControlPanelResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.releaseControlPanelResponse releaseControlPanelResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class releaseControlPanel {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class releaseControlPanelResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class lockScreenRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.lockScreen lockScreen;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class lockScreenResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.lockScreenResponse lockScreenResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class lockScreen {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class lockScreenResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class releaseScreenRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.releaseScreen releaseScreen;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class releaseScreenResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.releaseScreenResponse releaseScreenResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class releaseScreen {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class releaseScreenResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getBasicDeviceInfoRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getBasicDeviceInfo getBasicDeviceInfo;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getBasicDeviceInfoResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getBasicDeviceInfoResponse getBasicDeviceInfoResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getBasicDeviceInfo {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getBasicDeviceInfoResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.deviceBasicInfoType basicInfoField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.deviceBasicInfoType BasicInfo {
            get {
                return this.basicInfoField;
            }
            set {
                this.basicInfoField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getDeviceStatusRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getDeviceStatus getDeviceStatus;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getDeviceStatusResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getDeviceStatusResponse getDeviceStatusResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getDeviceStatus {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getDeviceStatusResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class requestPowerControlRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.requestPowerControl requestPowerControl;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class requestPowerControlResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.requestPowerControlResponse requestPowerControlResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class requestPowerControl {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class requestPowerControlResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class deleteAllEWBHistoryRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.deleteAllEWBHistory deleteAllEWBHistory;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class deleteAllEWBHistoryResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.deleteAllEWBHistoryResponse deleteAllEWBHistoryResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class deleteAllEWBHistory {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class deleteAllEWBHistoryResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getImageLogRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getImageLog getImageLog;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getImageLogResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getImageLogResponse getImageLogResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getImageLog {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getImageLogResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class clearAllImageLogRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.clearAllImageLog clearAllImageLog;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class clearAllImageLogResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.clearAllImageLogResponse clearAllImageLogResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class clearAllImageLog {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class clearAllImageLogResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class clearImageLogRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.clearImageLog clearImageLog;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class clearImageLogResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.clearImageLogResponse clearImageLogResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class clearImageLog {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class clearImageLogResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getImageLogSettingRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getImageLogSetting getImageLogSetting;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getImageLogSettingResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getImageLogSettingResponse getImageLogSettingResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getImageLogSetting {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getImageLogSettingResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class setImageLogSettingRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.setImageLogSetting setImageLogSetting;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class setImageLogSettingResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.setImageLogSettingResponse setImageLogSettingResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class setImageLogSetting {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class setImageLogSettingResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getComponentInfoRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getComponentInfo getComponentInfo;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getComponentInfoResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getComponentInfoResponse", Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration", Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.abstractComponentType[] getComponentInfoResponse1;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceConf" +
            "iguration")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getComponentInfo {
        
        private string nameField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class deleteAllUserCacheRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.deleteAllUserCache deleteAllUserCache;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class deleteAllUserCacheResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.deleteAllUserCacheResponse deleteAllUserCacheResponse;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class deleteAllUserCache {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class deleteAllUserCacheResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.operationResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
}
