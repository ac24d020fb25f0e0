namespace Velrotro.ZenroRix.OutputManagement.Proxy {
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/Common")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class sessionTokenType : object {
        
        private string valueField;
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/Common/Exception")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class eBridgeServiceExceptionType : object {
        
        private string faultTypeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string FaultType {
            get {
                return this.faultTypeField;
            }
            set {
                this.faultTypeField = value;
            }
        }
        
        private string descriptionField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/Common")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    public enum operationResultType {
        
        NORMAL,
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceConfiguration")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class authenticationSettingType : object {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.userAuthenticationModeNameType userAuthenticationModeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.userAuthenticationModeNameType UserAuthenticationMode {
            get {
                return this.userAuthenticationModeField;
            }
            set {
                this.userAuthenticationModeField = value;
            }
        }
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.pINAuthenticationModeNameType pINAuthenticationModeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.pINAuthenticationModeNameType PINAuthenticationMode {
            get {
                return this.pINAuthenticationModeField;
            }
            set {
                this.pINAuthenticationModeField = value;
            }
        }
        
        private bool pINAuthenticationModeFieldSpecified;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PINAuthenticationModeSpecified {
            get {
                return this.pINAuthenticationModeFieldSpecified;
            }
            set {
                this.pINAuthenticationModeFieldSpecified = value;
            }
        }
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.pINAuthenticationSettingType pINAuthenticationField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.pINAuthenticationSettingType PINAuthentication {
            get {
                return this.pINAuthenticationField;
            }
            set {
                this.pINAuthenticationField = value;
            }
        }
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.userAuthenticationSettingType userAuthenticationField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.userAuthenticationSettingType UserAuthentication {
            get {
                return this.userAuthenticationField;
            }
            set {
                this.userAuthenticationField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceConfiguration")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class userAuthenticationSettingType : object {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.roleAuthenticationSettingType roleBasedAccessField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.roleAuthenticationSettingType RoleBasedAccess {
            get {
                return this.roleBasedAccessField;
            }
            set {
                this.roleBasedAccessField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceConfiguration")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class pINAuthenticationSettingType : object {
        
        private int minimumPINLengthField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int MinimumPINLength {
            get {
                return this.minimumPINLengthField;
            }
            set {
                this.minimumPINLengthField = value;
            }
        }
        
        private bool minimumPINLengthFieldSpecified;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MinimumPINLengthSpecified {
            get {
                return this.minimumPINLengthFieldSpecified;
            }
            set {
                this.minimumPINLengthFieldSpecified = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceConfiguration")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    public enum userAuthenticationModeNameType {
        
        None,
        
        MFPLocalAuthentication,
        
        WindowsDomainAuthentication,
        
        LDAPAuthentication,
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceConfiguration")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    public enum pINAuthenticationModeNameType {
        
        NONE,
        
        PIN,
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/UserService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    public enum roleTypeEnumType {
        
        System,
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/UserService")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class roleSettingType : object {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.roleTypeEnumType typeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.roleTypeEnumType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        private bool typeFieldSpecified;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified {
            get {
                return this.typeFieldSpecified;
            }
            set {
                this.typeFieldSpecified = value;
            }
        }
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.privilegeType[] privilegeField;
        
        [System.Xml.Serialization.XmlElementAttribute("Privilege", Order=1)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.privilegeType[] Privilege {
            get {
                return this.privilegeField;
            }
            set {
                this.privilegeField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/UserService")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class privilegeType : object {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.nameEnableType[] permissionField;
        
        [System.Xml.Serialization.XmlElementAttribute("Permission", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.nameEnableType[] Permission {
            get {
                return this.permissionField;
            }
            set {
                this.permissionField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/Common")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class nameEnableType : object {
        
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
        
        private bool enableField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool Enable {
            get {
                return this.enableField;
            }
            set {
                this.enableField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/UserService")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class basicUserInfoType : object {
        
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
        
        private string nameField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/UserService")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class userInfoType : object {
        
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
        
        private string nameField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        private string pINField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string PIN {
            get {
                return this.pINField;
            }
            set {
                this.pINField = value;
            }
        }
        
        private string passwordField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        private string firstNameField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string FirstName {
            get {
                return this.firstNameField;
            }
            set {
                this.firstNameField = value;
            }
        }
        
        private string lastNameField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string LastName {
            get {
                return this.lastNameField;
            }
            set {
                this.lastNameField = value;
            }
        }
        
        private string departmentField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string Department {
            get {
                return this.departmentField;
            }
            set {
                this.departmentField = value;
            }
        }
        
        private string domainField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string Domain {
            get {
                return this.domainField;
            }
            set {
                this.domainField = value;
            }
        }
        
        private string eMailIdField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string EMailId {
            get {
                return this.eMailIdField;
            }
            set {
                this.eMailIdField = value;
            }
        }
        
        private string extensionField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        
        private string contactInfoField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string ContactInfo {
            get {
                return this.contactInfoField;
            }
            set {
                this.contactInfoField = value;
            }
        }
        
        private string preferenceField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string Preference {
            get {
                return this.preferenceField;
            }
            set {
                this.preferenceField = value;
            }
        }
        
        private string securityField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string Security {
            get {
                return this.securityField;
            }
            set {
                this.securityField = value;
            }
        }
        
        private string statusField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        private string serverTypeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string ServerType {
            get {
                return this.serverTypeField;
            }
            set {
                this.serverTypeField = value;
            }
        }
        
        private bool serverTypeFieldSpecified;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ServerTypeSpecified {
            get {
                return this.serverTypeFieldSpecified;
            }
            set {
                this.serverTypeFieldSpecified = value;
            }
        }
        
        private bool externalUserField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public bool ExternalUser {
            get {
                return this.externalUserField;
            }
            set {
                this.externalUserField = value;
            }
        }
        
        private bool externalUserFieldSpecified;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExternalUserSpecified {
            get {
                return this.externalUserFieldSpecified;
            }
            set {
                this.externalUserFieldSpecified = value;
            }
        }
        
        private string[] roleListField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=16)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Role", IsNullable=false)]
        public string[] RoleList {
            get {
                return this.roleListField;
            }
            set {
                this.roleListField = value;
            }
        }
        
        private string[] groupListField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=17)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Group", IsNullable=false)]
        public string[] GroupList {
            get {
                return this.groupListField;
            }
            set {
                this.groupListField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceConfiguration")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class deviceBasicInfoType : object {
        
        private string mFPSerialNumberField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string MFPSerialNumber {
            get {
                return this.mFPSerialNumberField;
            }
            set {
                this.mFPSerialNumberField = value;
            }
        }
        
        private string copierModelField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string CopierModel {
            get {
                return this.copierModelField;
            }
            set {
                this.copierModelField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceConfiguration")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class abstractComponentType : object {
        
        private string statusField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceConfiguration")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class abstractApplicationType : object {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/JobService")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class abstractConnectorParameterType : object {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/JobService")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class destinationType : object {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceConfiguration")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class abstractNetworkSettingType : object {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/Common")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class deviceEventListSubscriptionInfoType : object {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/Common")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class userEventListSubscriptionInfoType : object {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/Common")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class workflowEventListSubscriptionInfoType : object {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/Common")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class entityType : object {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/Common")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class nameValueType : object {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class printInfoType : object {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class eraseCountType : object {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class searchKeyType : object {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/JobService")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class commonFaxType : object {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/JobService")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class faxDestinationType : object {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/JobService")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mailBoxTransmissionType : object {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/JobService")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class pollingType : object {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/JobService")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class scanParameterType : abstractJobParameterType {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/JobService")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class copyParameterType : abstractJobParameterType {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceConfiguration")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class localAuthenticationSettingType : abstractAuthenticationMethodSettingType {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    public enum accessTypeNameType {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/JobService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    public enum exposureModeNameType {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceConfiguration")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    public enum homeDirectoryServerTypeNameType {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceConfiguration")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    public enum lDAPServerTypeNameType {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    public enum logNameType {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/JobService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    public enum originalSizeModeNameType {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.okizenrorix.com/type_tt/schemas/v1/JobService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    public enum shiftDirectionNameType {
    }
}
