namespace Velrotro.ZenroRix.OutputManagement.Proxy {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mailConnectorLogType : abstractLogType {
        private mailConnectorLogEntryType[] mailConnectorLogEntryField;
        
        [System.Xml.Serialization.XmlElementAttribute("mailConnectorLogEntry", Order=0)]
        public mailConnectorLogEntryType[] mailConnectorLogEntry {
            get {
                return this.mailConnectorLogEntryField;
            }
            set {
                this.mailConnectorLogEntryField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class otherConnectorsLogType : abstractLogType {
        private generalConnectorLogEntryType[] generalConnectorLogEntryField;
        
        [System.Xml.Serialization.XmlElementAttribute("GeneralConnectorLogEntry", Order=0)]
        public generalConnectorLogEntryType[] GeneralConnectorLogEntry {
            get {
                return this.generalConnectorLogEntryField;
            }
            set {
                this.generalConnectorLogEntryField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class applicationLogType : abstractLogType {
        private applicationLogEntryType[] applicationLogEntryField;
        
        [System.Xml.Serialization.XmlElementAttribute("ApplicationLogEntry", Order=0)]
        public applicationLogEntryType[] ApplicationLogEntry {
            get {
                return this.applicationLogEntryField;
            }
            set {
                this.applicationLogEntryField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class maintenanceLogType : abstractLogType {
        private maintenanceLogEntryType[] maintenanceLogEntryField;
        
        [System.Xml.Serialization.XmlElementAttribute("MaintenanceLogEntry", Order=0)]
        public maintenanceLogEntryType[] MaintenanceLogEntry {
            get {
                return this.maintenanceLogEntryField;
            }
            set {
                this.maintenanceLogEntryField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class deviceLogType : abstractLogType {
        private deviceLogEntryType[] deviceLogEntryField;
        
        [System.Xml.Serialization.XmlElementAttribute("DeviceLogEntry", Order=0)]
        public deviceLogEntryType[] DeviceLogEntry {
            get {
                return this.deviceLogEntryField;
            }
            set {
                this.deviceLogEntryField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord/Log")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class logType : object {
        
        private deviceLogType deviceLogField;
        
        private operationLogType operationLogField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public deviceLogType DeviceLog {
            get {
                return this.deviceLogField;
            }
            set {
                this.deviceLogField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public operationLogType OperationLog {
            get {
                return this.operationLogField;
            }
            set {
                this.operationLogField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class pagingFilterType : object {
        
        private int maxCountField;
        
        private int startEntryField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int MaxCount {
            get {
                return this.maxCountField;
            }
            set {
                this.maxCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int StartEntry {
            get {
                return this.startEntryField;
            }
            set {
                this.startEntryField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/UserService/UserAuthentication")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(departmentAuthenticationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(cardAuthenticationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(userAuthenticationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(userPasswordResetAuthenticationType))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public abstract class authenticationType : object {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/UserService/UserAuthentication")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class userAuthenticationType : authenticationType {
        private string loginNameField;
        
        private string domainField;
        
        private string passwordField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string LoginName {
            get {
                return this.loginNameField;
            }
            set {
                this.loginNameField = value;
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
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/UserService/UserAuthentication")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class userPasswordResetAuthenticationType : authenticationType {
        private string loginNameField;
        
        private string passwordField;
        
        private string newPasswordField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string LoginName {
            get {
                return this.loginNameField;
            }
            set {
                this.loginNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string NewPassword {
            get {
                return this.newPasswordField;
            }
            set {
                this.newPasswordField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/UserService/UserAuthentication")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class cardAuthenticationType : authenticationType {
        private string typeField;
        
        private string pINField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string PIN {
            get {
                return this.pINField;
            }
            set {
                this.pINField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/UserService/UserAuthentication")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class departmentAuthenticationType : authenticationType {
        private string departmentCodeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string DepartmentCode {
            get {
                return this.departmentCodeField;
            }
            set {
                this.departmentCodeField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/Common")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class departmentInfoType : object {
        private string departmentIDField;
        private string codeField;
        private string nameField;
        private string passwordField;
        private string candidateInfoField;
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string DepartmentID {
            get {
                return this.departmentIDField;
            }
            set {
                this.departmentIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string CandidateInfo {
            get {
                return this.candidateInfoField;
            }
            set {
                this.candidateInfoField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/Common")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class groupType : object {
        private string groupIDField;
        private string nameField;
        private string[] roleListField;
        private groupType[] subGroupListField;
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string GroupID {
            get {
                return this.groupIDField;
            }
            set {
                this.groupIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Item", IsNullable=false)]
        public string[] RoleList {
            get {
                return this.roleListField;
            }
            set {
                this.roleListField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Group", IsNullable=false)]
        public groupType[] SubGroupList {
            get {
                return this.subGroupListField;
            }
            set {
                this.subGroupListField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceConfiguration")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class authenticationInfoType : object {
        
        private userAuthenticationModeNameType userAuthenticationModeField;
        
        private bool enableDepartmentAuthenticationField;
        
        private string[] domainNameField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public userAuthenticationModeNameType UserAuthenticationMode {
            get {
                return this.userAuthenticationModeField;
            }
            set {
                this.userAuthenticationModeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool EnableDepartmentAuthentication {
            get {
                return this.enableDepartmentAuthenticationField;
            }
            set {
                this.enableDepartmentAuthenticationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("DomainName", Order=2)]
        public string[] DomainName {
            get {
                return this.domainNameField;
            }
            set {
                this.domainNameField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceConfiguration")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class homeDirectoryServerSettingType : object {
        
        private int directoryServerIDField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int DirectoryServerID {
            get {
                return this.directoryServerIDField;
            }
            set {
                this.directoryServerIDField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceConfiguration")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class homeDirectorySettingType : object {
        
        private homeDirectoryServerSettingType[] homeDirectoryServerField;
        
        private homeDirectoryServerTypeNameType serverTypeForUserAuthField;
        
        private homeDirectoryServerTypeNameType serverTypeForCardAuthField;
        
        private int primaryHomeDirectoryServerIDField;

        private bool primaryHomeDirectoryServerIDFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute("HomeDirectoryServer", Order=0)]
        public homeDirectoryServerSettingType[] HomeDirectoryServer {
            get {
                return this.homeDirectoryServerField;
            }
            set {
                this.homeDirectoryServerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public homeDirectoryServerTypeNameType ServerTypeForUserAuth {
            get {
                return this.serverTypeForUserAuthField;
            }
            set {
                this.serverTypeForUserAuthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public homeDirectoryServerTypeNameType ServerTypeForCardAuth {
            get {
                return this.serverTypeForCardAuthField;
            }
            set {
                this.serverTypeForCardAuthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int PrimaryHomeDirectoryServerID {
            get {
                return this.primaryHomeDirectoryServerIDField;
            }
            set {
                this.primaryHomeDirectoryServerIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrimaryHomeDirectoryServerIDSpecified {
            get {
                return this.primaryHomeDirectoryServerIDFieldSpecified;
            }
            set {
                this.primaryHomeDirectoryServerIDFieldSpecified = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceConfiguration")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class lDAPServerType : object {
        
        private int lDAPServerIDField;
        
        private lDAPServerTypeNameType serverTypeField;

        private bool serverTypeFieldSpecified;
        
        private string attributeTypeField;
        
        private string cardIDAttributeTypeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int LDAPServerID {
            get {
                return this.lDAPServerIDField;
            }
            set {
                this.lDAPServerIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public lDAPServerTypeNameType ServerType {
            get {
                return this.serverTypeField;
            }
            set {
                this.serverTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ServerTypeSpecified {
            get {
                return this.serverTypeFieldSpecified;
            }
            set {
                this.serverTypeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string AttributeType {
            get {
                return this.attributeTypeField;
            }
            set {
                this.attributeTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string CardIDAttributeType {
            get {
                return this.cardIDAttributeTypeField;
            }
            set {
                this.cardIDAttributeTypeField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceConfiguration")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class oneTimeUserSettingType : object {
        
        private bool enableField;
        
        private string periodField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool Enable {
            get {
                return this.enableField;
            }
            set {
                this.enableField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=1)]
        public string Period {
            get {
                return this.periodField;
            }
            set {
                this.periodField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceConfiguration")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class cacheSettingType : object {
        
        private bool enableField;
        
        private string periodField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool Enable {
            get {
                return this.enableField;
            }
            set {
                this.enableField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=1)]
        public string Period {
            get {
                return this.periodField;
            }
            set {
                this.periodField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceConfiguration")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(pINSettingType))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class lDAPSettingType : object {
        private int idField;
        
        private lDAPServerTypeNameType serverTypeField;
        
        private string attributeTypeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public lDAPServerTypeNameType ServerType {
            get {
                return this.serverTypeField;
            }
            set {
                this.serverTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string AttributeType {
            get {
                return this.attributeTypeField;
            }
            set {
                this.attributeTypeField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceConfiguration")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class pINSettingType : lDAPSettingType {
        
        private string pINAttributeTypeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string PINAttributeType {
            get {
                return this.pINAttributeTypeField;
            }
            set {
                this.pINAttributeTypeField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceConfiguration")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class domainAuthenticationSettingType : object {
        
        private int idField;
        
        private string domainNameField;
        
        private string pDCField;
        
        private string bDCField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string DomainName {
            get {
                return this.domainNameField;
            }
            set {
                this.domainNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string PDC {
            get {
                return this.pDCField;
            }
            set {
                this.pDCField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string BDC {
            get {
                return this.bDCField;
            }
            set {
                this.bDCField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceConfiguration")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(lDAPAuthenticationSettingType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(windowsDomainAuthenticationSettingType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(localAuthenticationSettingType))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public abstract class abstractAuthenticationMethodSettingType : object {
        
        private entityType[] extensionField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Entity", Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/Common", IsNullable=false)]
        public entityType[] Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceConfiguration")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class lDAPAuthenticationSettingType : abstractAuthenticationMethodSettingType {
        
        private lDAPSettingType[] lDAPField;
        
        private int primaryLDAPServerIDField;

        private bool primaryLDAPServerIDFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute("LDAP", Order=0)]
        public lDAPSettingType[] LDAP {
            get {
                return this.lDAPField;
            }
            set {
                this.lDAPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int PrimaryLDAPServerID {
            get {
                return this.primaryLDAPServerIDField;
            }
            set {
                this.primaryLDAPServerIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrimaryLDAPServerIDSpecified {
            get {
                return this.primaryLDAPServerIDFieldSpecified;
            }
            set {
                this.primaryLDAPServerIDFieldSpecified = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceConfiguration")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class windowsDomainAuthenticationSettingType : abstractAuthenticationMethodSettingType {
        
        private bool enableNTDomainServerUsageField;
        
        private domainAuthenticationSettingType[] domainField;
        
        private int connectionTimeoutField;
        
        private int primaryDomainIDField;

        private bool primaryDomainIDFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool EnableNTDomainServerUsage {
            get {
                return this.enableNTDomainServerUsageField;
            }
            set {
                this.enableNTDomainServerUsageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Domain", Order=1)]
        public domainAuthenticationSettingType[] Domain {
            get {
                return this.domainField;
            }
            set {
                this.domainField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int ConnectionTimeout {
            get {
                return this.connectionTimeoutField;
            }
            set {
                this.connectionTimeoutField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int PrimaryDomainID {
            get {
                return this.primaryDomainIDField;
            }
            set {
                this.primaryDomainIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrimaryDomainIDSpecified {
            get {
                return this.primaryDomainIDFieldSpecified;
            }
            set {
                this.primaryDomainIDFieldSpecified = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceConfiguration")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class roleAuthenticationSettingType : object {
        
        private bool enableField;
        
        private int lDAPServerField;

        private bool lDAPServerFieldSpecified;
        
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
        public int LDAPServer {
            get {
                return this.lDAPServerField;
            }
            set {
                this.lDAPServerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LDAPServerSpecified {
            get {
                return this.lDAPServerFieldSpecified;
            }
            set {
                this.lDAPServerFieldSpecified = value;
            }
        }
    }
}
