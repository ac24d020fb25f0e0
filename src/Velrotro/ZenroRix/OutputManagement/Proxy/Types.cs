namespace Velrotro.ZenroRix.OutputManagement.Proxy {
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class exposureType {
        
        private exposureModeNameType exposureModeField;
        
        private int exposureLevelField;
        
        private bool exposureLevelFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public exposureModeNameType ExposureMode {
            get {
                return this.exposureModeField;
            }
            set {
                this.exposureModeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int ExposureLevel {
            get {
                return this.exposureLevelField;
            }
            set {
                this.exposureLevelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExposureLevelSpecified {
            get {
                return this.exposureLevelFieldSpecified;
            }
            set {
                this.exposureLevelFieldSpecified = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lanrelia.com/type_tt/schemas/v1/JobService")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class imageShiftType {
        
        private shiftDirectionNameType shiftDirectionField;
        
        private int frontShiftMarginField;
        
        private bool frontShiftMarginFieldSpecified;
        
        private int backShiftMarginField;
        
        private bool backShiftMarginFieldSpecified;
        
        private int bookShiftMarginField;
        
        private bool bookShiftMarginFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public shiftDirectionNameType ShiftDirection {
            get {
                return this.shiftDirectionField;
            }
            set {
                this.shiftDirectionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int FrontShiftMargin {
            get {
                return this.frontShiftMarginField;
            }
            set {
                this.frontShiftMarginField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FrontShiftMarginSpecified {
            get {
                return this.frontShiftMarginFieldSpecified;
            }
            set {
                this.frontShiftMarginFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int BackShiftMargin {
            get {
                return this.backShiftMarginField;
            }
            set {
                this.backShiftMarginField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BackShiftMarginSpecified {
            get {
                return this.backShiftMarginFieldSpecified;
            }
            set {
                this.backShiftMarginFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int BookShiftMargin {
            get {
                return this.bookShiftMarginField;
            }
            set {
                this.bookShiftMarginField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BookShiftMarginSpecified {
            get {
                return this.bookShiftMarginFieldSpecified;
            }
            set {
                this.bookShiftMarginFieldSpecified = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lanrelia.com/type_tt/schemas/v1/JobService")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class paperInformationType {
        
        private string paperSizeField;
        
        private customSizeType customSizeField;
        
        private string paperTypeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string PaperSize {
            get {
                return this.paperSizeField;
            }
            set {
                this.paperSizeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public customSizeType CustomSize {
            get {
                return this.customSizeField;
            }
            set {
                this.customSizeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string PaperType {
            get {
                return this.paperTypeField;
            }
            set {
                this.paperTypeField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lanrelia.com/type_tt/schemas/v1/JobService")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class customSizeType {
        
        private int lengthField;
        
        private int widthField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int Length {
            get {
                return this.lengthField;
            }
            set {
                this.lengthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int Width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lanrelia.com/type_tt/schemas/v1/JobService")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class zoomType {
        
        private string zoomModeField;
        
        private int mainMagnificationField;
        
        private bool mainMagnificationFieldSpecified;
        
        private int subMagnificationField;
        
        private bool subMagnificationFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ZoomMode {
            get {
                return this.zoomModeField;
            }
            set {
                this.zoomModeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int MainMagnification {
            get {
                return this.mainMagnificationField;
            }
            set {
                this.mainMagnificationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MainMagnificationSpecified {
            get {
                return this.mainMagnificationFieldSpecified;
            }
            set {
                this.mainMagnificationFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int SubMagnification {
            get {
                return this.subMagnificationField;
            }
            set {
                this.subMagnificationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SubMagnificationSpecified {
            get {
                return this.subMagnificationFieldSpecified;
            }
            set {
                this.subMagnificationFieldSpecified = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lanrelia.com/type_tt/schemas/v1/JobService")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class rGBAdjustmentType {
        
        private int redField;
        
        private bool redFieldSpecified;
        
        private int greenField;
        
        private bool greenFieldSpecified;
        
        private int blueField;
        
        private bool blueFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int Red {
            get {
                return this.redField;
            }
            set {
                this.redField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RedSpecified {
            get {
                return this.redFieldSpecified;
            }
            set {
                this.redFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int Green {
            get {
                return this.greenField;
            }
            set {
                this.greenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GreenSpecified {
            get {
                return this.greenFieldSpecified;
            }
            set {
                this.greenFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int Blue {
            get {
                return this.blueField;
            }
            set {
                this.blueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BlueSpecified {
            get {
                return this.blueFieldSpecified;
            }
            set {
                this.blueFieldSpecified = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lanrelia.com/type_tt/schemas/v1/JobService")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class outSideEraseType {
        
        private bool enableField;
        
        private int rangeAdjustmentField;
        
        private bool rangeAdjustmentFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool Enable {
            get {
                return this.enableField;
            }
            set {
                this.enableField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int RangeAdjustment {
            get {
                return this.rangeAdjustmentField;
            }
            set {
                this.rangeAdjustmentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RangeAdjustmentSpecified {
            get {
                return this.rangeAdjustmentFieldSpecified;
            }
            set {
                this.rangeAdjustmentFieldSpecified = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lanrelia.com/type_tt/schemas/v1/JobService")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class originalSizeType {
        
        private object itemField;
        
        private customSizeType customOriginalSizeField;
        
        [System.Xml.Serialization.XmlElementAttribute("Mode", typeof(originalSizeModeNameType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("OriginalSize", typeof(string), Order=0)]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public customSizeType CustomOriginalSize {
            get {
                return this.customOriginalSizeField;
            }
            set {
                this.customOriginalSizeField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class previewType {
        
        private bool enableField;
        
        private string initialPreviewTypeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool Enable {
            get {
                return this.enableField;
            }
            set {
                this.enableField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string InitialPreviewType {
            get {
                return this.initialPreviewTypeField;
            }
            set {
                this.initialPreviewTypeField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class omitBlankPageType {
        
        private bool enableField;
        
        private int detectBlankLevelField;
        
        private bool detectBlankLevelFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool Enable {
            get {
                return this.enableField;
            }
            set {
                this.enableField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int DetectBlankLevel {
            get {
                return this.detectBlankLevelField;
            }
            set {
                this.detectBlankLevelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DetectBlankLevelSpecified {
            get {
                return this.detectBlankLevelFieldSpecified;
            }
            set {
                this.detectBlankLevelFieldSpecified = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class commonScanType {
        
        private string colorModeField;
        
        private string compressField;
        
        private string duplexModeField;
        
        private int rotationField;
        
        private bool rotationFieldSpecified;
        
        private omitBlankPageType omitBlankPageField;
        
        private previewType previewField;
        
        private entityType[] extensionField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ColorMode {
            get {
                return this.colorModeField;
            }
            set {
                this.colorModeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Compress {
            get {
                return this.compressField;
            }
            set {
                this.compressField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string DuplexMode {
            get {
                return this.duplexModeField;
            }
            set {
                this.duplexModeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int Rotation {
            get {
                return this.rotationField;
            }
            set {
                this.rotationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RotationSpecified {
            get {
                return this.rotationFieldSpecified;
            }
            set {
                this.rotationFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public omitBlankPageType OmitBlankPage {
            get {
                return this.omitBlankPageField;
            }
            set {
                this.omitBlankPageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public previewType Preview {
            get {
                return this.previewField;
            }
            set {
                this.previewField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=6)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Entity", IsNullable=false)]
        public entityType[] Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(scanParameterType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(printParameterType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(faxParameterType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(copyParameterType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(eraseParameterType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lanrelia.com/type_tt/schemas/v1/JobService")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public abstract partial class abstractJobParameterType {
        
        private entityType[] extensionField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Entity", Namespace="http://www.lanrelia.com/type_tt/schemas/v1/Common", IsNullable=false)]
        public entityType[] Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lanrelia.com/type_tt/schemas/v1/JobService")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class eraseParameterType : abstractJobParameterType {
        
        private string duplexModeField;
        
        private string cassetteField;
        
        private string exitTrayField;
        
        private int setsField;
        
        private bool setsFieldSpecified;
        
        private paperInformationType outputField;
        
        private int pagesField;
        
        private bool pagesFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string DuplexMode {
            get {
                return this.duplexModeField;
            }
            set {
                this.duplexModeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Cassette {
            get {
                return this.cassetteField;
            }
            set {
                this.cassetteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string ExitTray {
            get {
                return this.exitTrayField;
            }
            set {
                this.exitTrayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int Sets {
            get {
                return this.setsField;
            }
            set {
                this.setsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SetsSpecified {
            get {
                return this.setsFieldSpecified;
            }
            set {
                this.setsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public paperInformationType Output {
            get {
                return this.outputField;
            }
            set {
                this.outputField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public int Pages {
            get {
                return this.pagesField;
            }
            set {
                this.pagesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PagesSpecified {
            get {
                return this.pagesFieldSpecified;
            }
            set {
                this.pagesFieldSpecified = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lanrelia.com/type_tt/schemas/v1/JobService")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class faxParameterType : abstractJobParameterType {
        
        private commonFaxType commonFaxField;
        
        private faxDestinationType faxDestinationField;
        
        private originalSizeType originalSizeField;
        
        private string lineField;
        
        private bool qualityTransmitField;
        
        private bool qualityTransmitFieldSpecified;
        
        private mailBoxTransmissionType mailBoxTransmissionField;
        
        private pollingType pollingField;
        
        private string delayedTransmitField;
        
        private bool priorityTransmitField;
        
        private bool priorityTransmitFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public commonFaxType CommonFax {
            get {
                return this.commonFaxField;
            }
            set {
                this.commonFaxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public faxDestinationType FaxDestination {
            get {
                return this.faxDestinationField;
            }
            set {
                this.faxDestinationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public originalSizeType OriginalSize {
            get {
                return this.originalSizeField;
            }
            set {
                this.originalSizeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Line {
            get {
                return this.lineField;
            }
            set {
                this.lineField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool QualityTransmit {
            get {
                return this.qualityTransmitField;
            }
            set {
                this.qualityTransmitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QualityTransmitSpecified {
            get {
                return this.qualityTransmitFieldSpecified;
            }
            set {
                this.qualityTransmitFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public mailBoxTransmissionType MailBoxTransmission {
            get {
                return this.mailBoxTransmissionField;
            }
            set {
                this.mailBoxTransmissionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public pollingType Polling {
            get {
                return this.pollingField;
            }
            set {
                this.pollingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration", Order=7)]
        public string DelayedTransmit {
            get {
                return this.delayedTransmitField;
            }
            set {
                this.delayedTransmitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public bool PriorityTransmit {
            get {
                return this.priorityTransmitField;
            }
            set {
                this.priorityTransmitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PriorityTransmitSpecified {
            get {
                return this.priorityTransmitFieldSpecified;
            }
            set {
                this.priorityTransmitFieldSpecified = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.lanrelia.com/type_tt/schemas/v1/JobService")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class printParameterType : abstractJobParameterType {
        
        private string duplexModeField;
        
        private finishingOptionType finishingOptionField;
        
        private string cassetteField;
        
        private imageShiftType[] imageShiftField;
        
        private string exitTrayField;
        
        private string timeStampPositionField;
        
        private string pageNumberPositionField;
        
        private int setsField;
        
        private bool setsFieldSpecified;
        
        private paperInformationType outputField;
        
        private int pagesField;
        
        private bool pagesFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string DuplexMode {
            get {
                return this.duplexModeField;
            }
            set {
                this.duplexModeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public finishingOptionType FinishingOption {
            get {
                return this.finishingOptionField;
            }
            set {
                this.finishingOptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Cassette {
            get {
                return this.cassetteField;
            }
            set {
                this.cassetteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ImageShift", Order=3)]
        public imageShiftType[] ImageShift {
            get {
                return this.imageShiftField;
            }
            set {
                this.imageShiftField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string ExitTray {
            get {
                return this.exitTrayField;
            }
            set {
                this.exitTrayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string TimeStampPosition {
            get {
                return this.timeStampPositionField;
            }
            set {
                this.timeStampPositionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string PageNumberPosition {
            get {
                return this.pageNumberPositionField;
            }
            set {
                this.pageNumberPositionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public int Sets {
            get {
                return this.setsField;
            }
            set {
                this.setsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SetsSpecified {
            get {
                return this.setsFieldSpecified;
            }
            set {
                this.setsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public paperInformationType Output {
            get {
                return this.outputField;
            }
            set {
                this.outputField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public int Pages {
            get {
                return this.pagesField;
            }
            set {
                this.pagesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PagesSpecified {
            get {
                return this.pagesFieldSpecified;
            }
            set {
                this.pagesFieldSpecified = value;
            }
        }
    }
}
