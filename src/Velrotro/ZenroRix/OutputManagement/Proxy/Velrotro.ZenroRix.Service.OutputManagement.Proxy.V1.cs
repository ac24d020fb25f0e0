namespace Velrotro.ZenroRix.OutputManagement.Proxy {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log" +
        "")]
    public partial class eraseLogEntryType : jobLogEntryType {
        
        private string[] paperTypeField;
        
        private string[] paperSizeField;
        
        private int setsField;
        
        private string[] duplexModeField;
        
        private string catchTrayField;
        
        private int erasedPagesField;
        
        private int totalPapersField;
        
        private eraseCountType[] eraseCountListField;
        
        private string jobTypeField;
        
        private string reuseCountField;
        
        private string rejectCountField;
        
        private string paperSizeCountField;
        
        private string tooMuchTonerCountField;
        
        private string tooMuchReuseCountField;
        
        private string damagedPaperCountField;
        
        private string notEcoPrintCountField;
        
        private string forceRejectCountField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Item", Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/Common", IsNullable=false)]
        public string[] PaperType {
            get {
                return this.paperTypeField;
            }
            set {
                this.paperTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Item", Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/Common", IsNullable=false)]
        public string[] PaperSize {
            get {
                return this.paperSizeField;
            }
            set {
                this.paperSizeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int Sets {
            get {
                return this.setsField;
            }
            set {
                this.setsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Item", Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/Common", IsNullable=false)]
        public string[] DuplexMode {
            get {
                return this.duplexModeField;
            }
            set {
                this.duplexModeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string CatchTray {
            get {
                return this.catchTrayField;
            }
            set {
                this.catchTrayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public int ErasedPages {
            get {
                return this.erasedPagesField;
            }
            set {
                this.erasedPagesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public int TotalPapers {
            get {
                return this.totalPapersField;
            }
            set {
                this.totalPapersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=7)]
        [System.Xml.Serialization.XmlArrayItemAttribute("EraseCount", IsNullable=false)]
        public eraseCountType[] EraseCountList {
            get {
                return this.eraseCountListField;
            }
            set {
                this.eraseCountListField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string JobType {
            get {
                return this.jobTypeField;
            }
            set {
                this.jobTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=9)]
        public string ReuseCount {
            get {
                return this.reuseCountField;
            }
            set {
                this.reuseCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=10)]
        public string RejectCount {
            get {
                return this.rejectCountField;
            }
            set {
                this.rejectCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=11)]
        public string PaperSizeCount {
            get {
                return this.paperSizeCountField;
            }
            set {
                this.paperSizeCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=12)]
        public string TooMuchTonerCount {
            get {
                return this.tooMuchTonerCountField;
            }
            set {
                this.tooMuchTonerCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=13)]
        public string TooMuchReuseCount {
            get {
                return this.tooMuchReuseCountField;
            }
            set {
                this.tooMuchReuseCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=14)]
        public string DamagedPaperCount {
            get {
                return this.damagedPaperCountField;
            }
            set {
                this.damagedPaperCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=15)]
        public string NotEcoPrintCount {
            get {
                return this.notEcoPrintCountField;
            }
            set {
                this.notEcoPrintCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=16)]
        public string ForceRejectCount {
            get {
                return this.forceRejectCountField;
            }
            set {
                this.forceRejectCountField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log" +
        "")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(faxReceptionLogEntryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(faxSentLogEntryType))]
    public partial class faxLogEntryType : jobLogEntryType {
        
        private int numberField;
        
        private int receptionNumberField;
        
        private string durationField;
        
        private int outputPagesField;
        
        private bool outputPagesFieldSpecified;
        
        private string communicationModeField;
        
        private int speedField;
        
        private string resolutionField;
        
        private string compressionModeField;
        
        private string faxTypeField;
        
        private string lineField;
        
        private string fCodeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int Number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int ReceptionNumber {
            get {
                return this.receptionNumberField;
            }
            set {
                this.receptionNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int OutputPages {
            get {
                return this.outputPagesField;
            }
            set {
                this.outputPagesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OutputPagesSpecified {
            get {
                return this.outputPagesFieldSpecified;
            }
            set {
                this.outputPagesFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string CommunicationMode {
            get {
                return this.communicationModeField;
            }
            set {
                this.communicationModeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public int Speed {
            get {
                return this.speedField;
            }
            set {
                this.speedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string Resolution {
            get {
                return this.resolutionField;
            }
            set {
                this.resolutionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string CompressionMode {
            get {
                return this.compressionModeField;
            }
            set {
                this.compressionModeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string FaxType {
            get {
                return this.faxTypeField;
            }
            set {
                this.faxTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string Line {
            get {
                return this.lineField;
            }
            set {
                this.lineField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string FCode {
            get {
                return this.fCodeField;
            }
            set {
                this.fCodeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log" +
        "")]
    public partial class faxSentLogEntryType : faxLogEntryType {
        
        private string toField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string To {
            get {
                return this.toField;
            }
            set {
                this.toField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log" +
        "")]
    public partial class faxReceptionLogEntryType : faxLogEntryType {
        
        private string fromField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string From {
            get {
                return this.fromField;
            }
            set {
                this.fromField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log" +
        "")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(printLogEntryType))]
    public partial class copyLogEntryType : jobLogEntryType {
        
        private string[] paperTypeField;
        
        private string[] paperSizeField;
        
        private int setsField;
        
        private string[] outputLayoutField;
        
        private string[] duplexModeField;
        
        private annotationType annotatonField;
        
        private string catchTrayField;
        
        private finishingOptionType finishingOptionField;
        
        private int printedPagesField;
        
        private int totalPapersField;
        
        private printCountType[] printCountListField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Item", Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/Common", IsNullable=false)]
        public string[] PaperType {
            get {
                return this.paperTypeField;
            }
            set {
                this.paperTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Item", Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/Common", IsNullable=false)]
        public string[] PaperSize {
            get {
                return this.paperSizeField;
            }
            set {
                this.paperSizeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int Sets {
            get {
                return this.setsField;
            }
            set {
                this.setsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Item", Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/Common", IsNullable=false)]
        public string[] OutputLayout {
            get {
                return this.outputLayoutField;
            }
            set {
                this.outputLayoutField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=4)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Item", Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/Common", IsNullable=false)]
        public string[] DuplexMode {
            get {
                return this.duplexModeField;
            }
            set {
                this.duplexModeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public annotationType Annotaton {
            get {
                return this.annotatonField;
            }
            set {
                this.annotatonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string CatchTray {
            get {
                return this.catchTrayField;
            }
            set {
                this.catchTrayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public finishingOptionType FinishingOption {
            get {
                return this.finishingOptionField;
            }
            set {
                this.finishingOptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public int PrintedPages {
            get {
                return this.printedPagesField;
            }
            set {
                this.printedPagesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public int TotalPapers {
            get {
                return this.totalPapersField;
            }
            set {
                this.totalPapersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=10)]
        [System.Xml.Serialization.XmlArrayItemAttribute("PrintCount", IsNullable=false)]
        public printCountType[] PrintCountList {
            get {
                return this.printCountListField;
            }
            set {
                this.printCountListField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/Common")]
    public partial class finishingOptionType {
        
        private string sortModeField;
        
        private string stapleField;
        
        private string holePunchField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string SortMode {
            get {
                return this.sortModeField;
            }
            set {
                this.sortModeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Staple {
            get {
                return this.stapleField;
            }
            set {
                this.stapleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string HolePunch {
            get {
                return this.holePunchField;
            }
            set {
                this.holePunchField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log" +
        "")]
    public partial class printLogEntryType : copyLogEntryType {
        
        private string jobTypeField;
        
        private string printTypeField;
        
        private string documentNameField;
        
        private bool tonerSaveField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string JobType {
            get {
                return this.jobTypeField;
            }
            set {
                this.jobTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string PrintType {
            get {
                return this.printTypeField;
            }
            set {
                this.printTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string DocumentName {
            get {
                return this.documentNameField;
            }
            set {
                this.documentNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool TonerSave {
            get {
                return this.tonerSaveField;
            }
            set {
                this.tonerSaveField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log" +
        "")]
    public partial class scanLogEntryType : jobLogEntryType {
        
        private string scanTypeField;
        
        private string resolutionField;
        
        private string[] duplexModeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ScanType {
            get {
                return this.scanTypeField;
            }
            set {
                this.scanTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Resolution {
            get {
                return this.resolutionField;
            }
            set {
                this.resolutionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Item", Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/Common", IsNullable=false)]
        public string[] DuplexMode {
            get {
                return this.duplexModeField;
            }
            set {
                this.duplexModeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log" +
        "")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(deviceLogType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(operationLogType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(accessLogType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(jobLogType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(scanLogType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(copyLogType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(printLogType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(faxLogType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eraseLogType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(faxSentLogType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(faxReceptionLogType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eFilingConnectorLogType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(saveAsFileConnectorLogType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(mailConnectorLogType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(otherConnectorsLogType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(connectorLogType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(applicationLogType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(maintenanceLogType))]
    public abstract partial class abstractLogType {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log" +
        "")]
    public partial class operationLogType : abstractLogType {
        
        private accessLogType accessLogField;
        
        private jobLogType jobLogField;
        
        private connectorLogType connectorLogField;
        
        private applicationLogType applicationLogField;
        
        private maintenanceLogType maintenanceLogField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public accessLogType AccessLog {
            get {
                return this.accessLogField;
            }
            set {
                this.accessLogField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public jobLogType JobLog {
            get {
                return this.jobLogField;
            }
            set {
                this.jobLogField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public connectorLogType ConnectorLog {
            get {
                return this.connectorLogField;
            }
            set {
                this.connectorLogField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public applicationLogType ApplicationLog {
            get {
                return this.applicationLogField;
            }
            set {
                this.applicationLogField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public maintenanceLogType MaintenanceLog {
            get {
                return this.maintenanceLogField;
            }
            set {
                this.maintenanceLogField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log" +
        "")]
    public partial class accessLogType : abstractLogType {
        
        private accessLogEntryType[] accessLogEntryField;
        
        [System.Xml.Serialization.XmlElementAttribute("AccessLogEntry", Order=0)]
        public accessLogEntryType[] AccessLogEntry {
            get {
                return this.accessLogEntryField;
            }
            set {
                this.accessLogEntryField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log" +
        "")]
    public partial class jobLogType : abstractLogType {
        
        private scanLogType scanLogField;
        
        private copyLogType copyLogField;
        
        private printLogType printLogField;
        
        private faxLogType faxLogField;
        
        private eraseLogType eraseLogField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public scanLogType ScanLog {
            get {
                return this.scanLogField;
            }
            set {
                this.scanLogField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public copyLogType CopyLog {
            get {
                return this.copyLogField;
            }
            set {
                this.copyLogField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public printLogType PrintLog {
            get {
                return this.printLogField;
            }
            set {
                this.printLogField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public faxLogType FaxLog {
            get {
                return this.faxLogField;
            }
            set {
                this.faxLogField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public eraseLogType EraseLog {
            get {
                return this.eraseLogField;
            }
            set {
                this.eraseLogField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log" +
        "")]
    public partial class scanLogType : abstractLogType {
        
        private scanLogEntryType[] scanLogEntryField;
        
        [System.Xml.Serialization.XmlElementAttribute("ScanLogEntry", Order=0)]
        public scanLogEntryType[] ScanLogEntry {
            get {
                return this.scanLogEntryField;
            }
            set {
                this.scanLogEntryField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log" +
        "")]
    public partial class copyLogType : abstractLogType {
        
        private copyLogEntryType[] copyLogEntryField;
        
        [System.Xml.Serialization.XmlElementAttribute("CopyLogEntry", Order=0)]
        public copyLogEntryType[] CopyLogEntry {
            get {
                return this.copyLogEntryField;
            }
            set {
                this.copyLogEntryField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log" +
        "")]
    public partial class printLogType : abstractLogType {
        
        private printLogEntryType[] printLogEntryField;
        
        [System.Xml.Serialization.XmlElementAttribute("PrintLogEntry", Order=0)]
        public printLogEntryType[] PrintLogEntry {
            get {
                return this.printLogEntryField;
            }
            set {
                this.printLogEntryField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log" +
        "")]
    public partial class faxLogType : abstractLogType {
        
        private faxReceptionLogType faxReceptionLogField;
        
        private faxSentLogType faxSentLogField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public faxReceptionLogType FaxReceptionLog {
            get {
                return this.faxReceptionLogField;
            }
            set {
                this.faxReceptionLogField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public faxSentLogType FaxSentLog {
            get {
                return this.faxSentLogField;
            }
            set {
                this.faxSentLogField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log" +
        "")]
    public partial class faxReceptionLogType : abstractLogType {
        
        private faxReceptionLogEntryType[] faxReceptionLogEntryField;
        
        [System.Xml.Serialization.XmlElementAttribute("FaxReceptionLogEntry", Order=0)]
        public faxReceptionLogEntryType[] FaxReceptionLogEntry {
            get {
                return this.faxReceptionLogEntryField;
            }
            set {
                this.faxReceptionLogEntryField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log" +
        "")]
    public partial class faxSentLogType : abstractLogType {
        
        private faxSentLogEntryType[] faxSentLogEntryField;
        
        [System.Xml.Serialization.XmlElementAttribute("FaxSentLogEntry", Order=0)]
        public faxSentLogEntryType[] FaxSentLogEntry {
            get {
                return this.faxSentLogEntryField;
            }
            set {
                this.faxSentLogEntryField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log" +
        "")]
    public partial class eraseLogType : abstractLogType {
        
        private eraseLogEntryType[] eraseLogEntryField;
        
        [System.Xml.Serialization.XmlElementAttribute("EraseLogEntry", Order=0)]
        public eraseLogEntryType[] EraseLogEntry {
            get {
                return this.eraseLogEntryField;
            }
            set {
                this.eraseLogEntryField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log" +
        "")]
    public partial class connectorLogType : abstractLogType {
        
        private saveAsFileConnectorLogType saveAsFileField;
        
        private eFilingConnectorLogType efilingField;
        
        private mailConnectorLogType mailField;
        
        private otherConnectorsLogType otherConnectorsField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public saveAsFileConnectorLogType SaveAsFile {
            get {
                return this.saveAsFileField;
            }
            set {
                this.saveAsFileField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public eFilingConnectorLogType Efiling {
            get {
                return this.efilingField;
            }
            set {
                this.efilingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public mailConnectorLogType Mail {
            get {
                return this.mailField;
            }
            set {
                this.mailField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public otherConnectorsLogType OtherConnectors {
            get {
                return this.otherConnectorsField;
            }
            set {
                this.otherConnectorsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log" +
        "")]
    public partial class saveAsFileConnectorLogType : abstractLogType {
        
        private saveAsFileConnectorLogEntryType[] saveAsFileConnectorLogEntryField;
        
        [System.Xml.Serialization.XmlElementAttribute("SaveAsFileConnectorLogEntry", Order=0)]
        public saveAsFileConnectorLogEntryType[] SaveAsFileConnectorLogEntry {
            get {
                return this.saveAsFileConnectorLogEntryField;
            }
            set {
                this.saveAsFileConnectorLogEntryField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log" +
        "")]
    public partial class eFilingConnectorLogType : abstractLogType {
        
        private eFilingConnectorLogEntryType[] eFilingConnectorLogEntryField;
        
        [System.Xml.Serialization.XmlElementAttribute("eFilingConnectorLogEntry", Order=0)]
        public eFilingConnectorLogEntryType[] eFilingConnectorLogEntry {
            get {
                return this.eFilingConnectorLogEntryField;
            }
            set {
                this.eFilingConnectorLogEntryField = value;
            }
        }
    }
}
