namespace Velrotro.ZenroRix.OutputManagement.Proxy {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class setDepartmentInfoRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.setDepartmentInfo setDepartmentInfo;
        
        public setDepartmentInfoRequest() {
        }
        
        public setDepartmentInfoRequest(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.setDepartmentInfo setDepartmentInfo) {
            this.sessionHeader = sessionHeader;
            this.setDepartmentInfo = setDepartmentInfo;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class setDepartmentInfoResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.setDepartmentInfoResponse setDepartmentInfoResponse;
        
        public setDepartmentInfoResponse1() {
        }
        
        public setDepartmentInfoResponse1(Velrotro.ZenroRix.OutputManagement.Proxy.setDepartmentInfoResponse setDepartmentInfoResponse) {
            this.setDepartmentInfoResponse = setDepartmentInfoResponse;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class createGroup {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.groupType groupField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.groupType Group {
            get {
                return this.groupField;
            }
            set {
                this.groupField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class createGroupResponse {
        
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
    public partial class createGroupRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.createGroup createGroup;
        
        public createGroupRequest() {
        }
        
        public createGroupRequest(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.createGroup createGroup) {
            this.sessionHeader = sessionHeader;
            this.createGroup = createGroup;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class createGroupResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.createGroupResponse createGroupResponse;
        
        public createGroupResponse1() {
        }
        
        public createGroupResponse1(Velrotro.ZenroRix.OutputManagement.Proxy.createGroupResponse createGroupResponse) {
            this.createGroupResponse = createGroupResponse;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class deleteGroup {
        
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class deleteGroupResponse {
        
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
    public partial class deleteGroupRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.deleteGroup deleteGroup;
        
        public deleteGroupRequest() {
        }
        
        public deleteGroupRequest(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.deleteGroup deleteGroup) {
            this.sessionHeader = sessionHeader;
            this.deleteGroup = deleteGroup;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class deleteGroupResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.deleteGroupResponse deleteGroupResponse;
        
        public deleteGroupResponse1() {
        }
        
        public deleteGroupResponse1(Velrotro.ZenroRix.OutputManagement.Proxy.deleteGroupResponse deleteGroupResponse) {
            this.deleteGroupResponse = deleteGroupResponse;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getGroup {
        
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
    public partial class getGroupRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getGroup getGroup;
        
        public getGroupRequest() {
        }
        
        public getGroupRequest(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.getGroup getGroup) {
            this.sessionHeader = sessionHeader;
            this.getGroup = getGroup;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getGroupResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getGroupResponse getGroupResponse;
        
        public getGroupResponse1() {
        }
        
        public getGroupResponse1(Velrotro.ZenroRix.OutputManagement.Proxy.getGroupResponse getGroupResponse) {
            this.getGroupResponse = getGroupResponse;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class setGroup {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.groupType groupField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.groupType Group {
            get {
                return this.groupField;
            }
            set {
                this.groupField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class setGroupResponse {
        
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
    public partial class setGroupRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.setGroup setGroup;
        
        public setGroupRequest() {
        }
        
        public setGroupRequest(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.setGroup setGroup) {
            this.sessionHeader = sessionHeader;
            this.setGroup = setGroup;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class setGroupResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.setGroupResponse setGroupResponse;
        
        public setGroupResponse1() {
        }
        
        public setGroupResponse1(Velrotro.ZenroRix.OutputManagement.Proxy.setGroupResponse setGroupResponse) {
            this.setGroupResponse = setGroupResponse;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService/UserAuthentic" +
        "ation")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class login {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.authenticationType authenticationField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.authenticationType Authentication {
            get {
                return this.authenticationField;
            }
            set {
                this.authenticationField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService/UserAuthentic" +
        "ation")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class loginResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType tokenField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType Token {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class loginRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService/UserAuthentic" +
            "ation", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.login login;
        
        public loginRequest() {
        }
        
        public loginRequest(Velrotro.ZenroRix.OutputManagement.Proxy.login login) {
            this.login = login;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class loginResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService/UserAuthentic" +
            "ation", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.loginResponse loginResponse;
        
        public loginResponse1() {
        }
        
        public loginResponse1(Velrotro.ZenroRix.OutputManagement.Proxy.loginResponse loginResponse) {
            this.loginResponse = loginResponse;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService/UserAuthentic" +
        "ation")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class logoutResponse {
        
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
    public partial class logoutRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService/UserAuthentic" +
            "ation", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.logout logout;
        
        public logoutRequest() {
        }
        
        public logoutRequest(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.logout logout) {
            this.sessionHeader = sessionHeader;
            this.logout = logout;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService/UserAuthentic" +
        "ation")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class keepSessionAlive {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService/UserAuthentic" +
        "ation")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class keepSessionAliveResponse {
        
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
    public partial class keepSessionAliveRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService/UserAuthentic" +
            "ation", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.keepSessionAlive keepSessionAlive;
        
        public keepSessionAliveRequest() {
        }
        
        public keepSessionAliveRequest(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.keepSessionAlive keepSessionAlive) {
            this.sessionHeader = sessionHeader;
            this.keepSessionAlive = keepSessionAlive;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class keepSessionAliveResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/UserService/UserAuthentic" +
            "ation", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.keepSessionAliveResponse keepSessionAliveResponse;
        
        public keepSessionAliveResponse1() {
        }
        
        public keepSessionAliveResponse1(Velrotro.ZenroRix.OutputManagement.Proxy.keepSessionAliveResponse keepSessionAliveResponse) {
            this.keepSessionAliveResponse = keepSessionAliveResponse;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getLog {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.logNameType[] logTypeField;
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.searchKeyType[] retrievalFilterField;
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.pagingFilterType pagingFilterField;
        
        [System.Xml.Serialization.XmlElementAttribute("LogType", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.logNameType[] LogType {
            get {
                return this.logTypeField;
            }
            set {
                this.logTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Filter", IsNullable=false)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.searchKeyType[] RetrievalFilter {
            get {
                return this.retrievalFilterField;
            }
            set {
                this.retrievalFilterField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.pagingFilterType PagingFilter {
            get {
                return this.pagingFilterField;
            }
            set {
                this.pagingFilterField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class getLogResponse {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.logType logField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.logType Log {
            get {
                return this.logField;
            }
            set {
                this.logField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getLogRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.getLog getLog;
        
        public getLogRequest() {
        }
        
        public getLogRequest(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.getLog getLog) {
            this.sessionHeader = sessionHeader;
            this.getLog = getLog;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class clearAllLogResponse {
        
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
    public partial class clearAllLogRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/Common")]
        public Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord", Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.clearAllLog clearAllLog;
        
        public clearAllLogRequest() {
        }
        
        public clearAllLogRequest(Velrotro.ZenroRix.OutputManagement.Proxy.sessionTokenType sessionHeader, Velrotro.ZenroRix.OutputManagement.Proxy.clearAllLog clearAllLog) {
            this.sessionHeader = sessionHeader;
            this.clearAllLog = clearAllLog;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class clearLog {
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.logNameType logTypeField;

        private bool logTypeFieldSpecified;
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.searchKeyType[] removalFilterField;
        
        private Velrotro.ZenroRix.OutputManagement.Proxy.pagingFilterType pagingFilterField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.logNameType LogType {
            get {
                return this.logTypeField;
            }
            set {
                this.logTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LogTypeSpecified {
            get {
                return this.logTypeFieldSpecified;
            }
            set {
                this.logTypeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Filter", IsNullable=false)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.searchKeyType[] RemovalFilter {
            get {
                return this.removalFilterField;
            }
            set {
                this.removalFilterField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public Velrotro.ZenroRix.OutputManagement.Proxy.pagingFilterType PagingFilter {
            get {
                return this.pagingFilterField;
            }
            set {
                this.pagingFilterField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.outputservice.example/type_tt/schemas/v1/DeviceService/DeviceRecord")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class clearLogResponse {
        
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
