namespace SxpSoap.sxp {
    using System.Xml.Serialization;
    using System.ServiceModel;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getSupportedMediaListRequest", WrapperNamespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class getSupportedMediaListRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string subject;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string category;
        
        public getSupportedMediaListRequest() {
        }
        
        public getSupportedMediaListRequest(string sessionId, string subject, string category) {
            this.sessionId = sessionId;
            this.subject = subject;
            this.category = category;
        }
    }
}
