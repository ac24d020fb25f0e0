namespace Velrotro.ZenroRix.OutputManagement.Proxy {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log" +
        "")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class printCountType {
        
        private int pagesField;
        
        private printInfoType printInfoField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int Pages {
            get {
                return this.pagesField;
            }
            set {
                this.pagesField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public printInfoType PrintInfo {
            get {
                return this.printInfoField;
            }
            set {
                this.printInfoField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log" +
        "")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class annotationType {
        
        private bool pageNumberField;
        
        private bool timeStampField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool PageNumber {
            get {
                return this.pageNumberField;
            }
            set {
                this.pageNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool TimeStamp {
            get {
                return this.timeStampField;
            }
            set {
                this.timeStampField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eFilingConnectorLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(faxSentLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(connectorLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(printLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(mailConnectorLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(saveAsFileConnectorLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(generalConnectorLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(accessLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(maintenanceLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(faxReceptionLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(scanLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(applicationLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(operationLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(faxLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(jobLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(deviceLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(copyLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(workflowInfoLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eraseLogEntryType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log" +
        "")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public abstract partial class basicLogEntryType {
        
        private int idField;
        
        private System.DateTime registeredTimeField;
        
        private entityType[] extensionField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public System.DateTime RegisteredTime {
            get {
                return this.registeredTimeField;
            }
            set {
                this.registeredTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Entity", IsNullable=false, Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/Common")]
        public entityType[] Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log" +
        "")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class deviceLogEntryType : basicLogEntryType {
        
        private System.DateTime timeField;
        
        private bool timeFieldSpecified;
        
        private string levelField;
        
        private string messageField;
        
        private string messageCodeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public System.DateTime Time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimeSpecified {
            get {
                return this.timeFieldSpecified;
            }
            set {
                this.timeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Level {
            get {
                return this.levelField;
            }
            set {
                this.levelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string MessageCode {
            get {
                return this.messageCodeField;
            }
            set {
                this.messageCodeField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eFilingConnectorLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(faxSentLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(connectorLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(printLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(mailConnectorLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(saveAsFileConnectorLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(generalConnectorLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(accessLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(maintenanceLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(faxReceptionLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(scanLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(applicationLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(jobLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eraseLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(faxLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(copyLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(workflowInfoLogEntryType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log" +
        "")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class operationLogEntryType : basicLogEntryType {
        
        private basicInfoType basicInfoField;
        
        private string iPAddressField;
        
        private accessTypeNameType accessTypeField;
        
        private bool accessTypeFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public basicInfoType BasicInfo {
            get {
                return this.basicInfoField;
            }
            set {
                this.basicInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string IPAddress {
            get {
                return this.iPAddressField;
            }
            set {
                this.iPAddressField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public accessTypeNameType AccessType {
            get {
                return this.accessTypeField;
            }
            set {
                this.accessTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AccessTypeSpecified {
            get {
                return this.accessTypeFieldSpecified;
            }
            set {
                this.accessTypeFieldSpecified = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/Common")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class basicInfoType {
        
        private string userNameField;
        
        private string domainField;
        
        private string departmentCodeField;
        
        private System.DateTime submissionTimeField;
        
        private bool submissionTimeFieldSpecified;
        
        private System.DateTime startTimeField;
        
        private bool startTimeFieldSpecified;
        
        private System.DateTime finishTimeField;
        
        private bool finishTimeFieldSpecified;
        
        private string statusField;
        
        private string statusCodeField;
        
        private string[] statusReasonField;
        
        private entityType[] extensionField;
        
        private string pINField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Domain {
            get {
                return this.domainField;
            }
            set {
                this.domainField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string DepartmentCode {
            get {
                return this.departmentCodeField;
            }
            set {
                this.departmentCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public System.DateTime SubmissionTime {
            get {
                return this.submissionTimeField;
            }
            set {
                this.submissionTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SubmissionTimeSpecified {
            get {
                return this.submissionTimeFieldSpecified;
            }
            set {
                this.submissionTimeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public System.DateTime StartTime {
            get {
                return this.startTimeField;
            }
            set {
                this.startTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StartTimeSpecified {
            get {
                return this.startTimeFieldSpecified;
            }
            set {
                this.startTimeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public System.DateTime FinishTime {
            get {
                return this.finishTimeField;
            }
            set {
                this.finishTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FinishTimeSpecified {
            get {
                return this.finishTimeFieldSpecified;
            }
            set {
                this.finishTimeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string StatusCode {
            get {
                return this.statusCodeField;
            }
            set {
                this.statusCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("StatusReason", Order=8)]
        public string[] StatusReason {
            get {
                return this.statusReasonField;
            }
            set {
                this.statusReasonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=9)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Entity", IsNullable=false)]
        public entityType[] Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string PIN {
            get {
                return this.pINField;
            }
            set {
                this.pINField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log" +
        "")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class maintenanceLogEntryType : operationLogEntryType {
        
        private string maintenanceTypeField;
        
        private string operationInfoField;
        
        private string detailField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string MaintenanceType {
            get {
                return this.maintenanceTypeField;
            }
            set {
                this.maintenanceTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string OperationInfo {
            get {
                return this.operationInfoField;
            }
            set {
                this.operationInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Detail {
            get {
                return this.detailField;
            }
            set {
                this.detailField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log" +
        "")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class accessLogEntryType : operationLogEntryType {
        
        private string operationTypeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string OperationType {
            get {
                return this.operationTypeField;
            }
            set {
                this.operationTypeField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(faxReceptionLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(mailConnectorLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(saveAsFileConnectorLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(generalConnectorLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eFilingConnectorLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eraseLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(faxLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(faxSentLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(connectorLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(copyLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(printLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(scanLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(jobLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(applicationLogEntryType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log" +
        "")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class workflowInfoLogEntryType : operationLogEntryType {
        
        private string workflowIdField;
        
        private string workflowNameField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string WorkflowId {
            get {
                return this.workflowIdField;
            }
            set {
                this.workflowIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string WorkflowName {
            get {
                return this.workflowNameField;
            }
            set {
                this.workflowNameField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log" +
        "")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class applicationLogEntryType : workflowInfoLogEntryType {
        
        private string applicationNameField;
        
        private nameValueType[] parameterField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ApplicationName {
            get {
                return this.applicationNameField;
            }
            set {
                this.applicationNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Parameter", IsNullable=false, Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/Common")]
        public nameValueType[] Parameter {
            get {
                return this.parameterField;
            }
            set {
                this.parameterField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(mailConnectorLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(saveAsFileConnectorLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(generalConnectorLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eFilingConnectorLogEntryType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log" +
        "")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class connectorLogEntryType : workflowInfoLogEntryType {
        
        private string documentNameField;
        
        private string documentSizeField;
        
        private string documentFormatField;
        
        private string colorModeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string DocumentName {
            get {
                return this.documentNameField;
            }
            set {
                this.documentNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string DocumentSize {
            get {
                return this.documentSizeField;
            }
            set {
                this.documentSizeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string DocumentFormat {
            get {
                return this.documentFormatField;
            }
            set {
                this.documentFormatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string ColorMode {
            get {
                return this.colorModeField;
            }
            set {
                this.colorModeField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log" +
        "")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class generalConnectorLogEntryType : connectorLogEntryType {
        
        private string connectorNameField;
        
        private nameValueType[] parameterField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ConnectorName {
            get {
                return this.connectorNameField;
            }
            set {
                this.connectorNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Parameter", IsNullable=false, Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/Common")]
        public nameValueType[] Parameter {
            get {
                return this.parameterField;
            }
            set {
                this.parameterField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log" +
        "")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class mailConnectorLogEntryType : connectorLogEntryType {
        
        private string[] destinationEmailAddressListField;
        
        private string fromField;
        
        private string[] carbonCopyEmailAddressListField;
        
        private string[] bCCEmailAddressListField;
        
        private string typeField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Item", IsNullable=false, Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/Common")]
        public string[] DestinationEmailAddressList {
            get {
                return this.destinationEmailAddressListField;
            }
            set {
                this.destinationEmailAddressListField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string From {
            get {
                return this.fromField;
            }
            set {
                this.fromField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Item", IsNullable=false, Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/Common")]
        public string[] CarbonCopyEmailAddressList {
            get {
                return this.carbonCopyEmailAddressListField;
            }
            set {
                this.carbonCopyEmailAddressListField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Item", IsNullable=false, Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/Common")]
        public string[] BCCEmailAddressList {
            get {
                return this.bCCEmailAddressListField;
            }
            set {
                this.bCCEmailAddressListField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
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
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log" +
        "")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class eFilingConnectorLogEntryType : connectorLogEntryType {
        
        private string boxNumberField;
        
        private string pathField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string BoxNumber {
            get {
                return this.boxNumberField;
            }
            set {
                this.boxNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Path {
            get {
                return this.pathField;
            }
            set {
                this.pathField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log" +
        "")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class saveAsFileConnectorLogEntryType : connectorLogEntryType {
        
        private string destinationTypeField;
        
        private string pathField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string DestinationType {
            get {
                return this.destinationTypeField;
            }
            set {
                this.destinationTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Path {
            get {
                return this.pathField;
            }
            set {
                this.pathField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(faxLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eraseLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(copyLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(printLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(faxReceptionLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(faxSentLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(scanLogEntryType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log" +
        "")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class jobLogEntryType : workflowInfoLogEntryType {
        
        private string[] originalSizeField;
        
        private int originalPagesField;
        
        private bool originalPagesFieldSpecified;
        
        private string[] colorModeField;
        
        private string originalModeField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Item", IsNullable=false, Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/Common")]
        public string[] OriginalSize {
            get {
                return this.originalSizeField;
            }
            set {
                this.originalSizeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int OriginalPages {
            get {
                return this.originalPagesField;
            }
            set {
                this.originalPagesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OriginalPagesSpecified {
            get {
                return this.originalPagesFieldSpecified;
            }
            set {
                this.originalPagesFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Item", IsNullable=false, Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/Common")]
        public string[] ColorMode {
            get {
                return this.colorModeField;
            }
            set {
                this.colorModeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string OriginalMode {
            get {
                return this.originalModeField;
            }
            set {
                this.originalModeField = value;
            }
        }
    }
}
