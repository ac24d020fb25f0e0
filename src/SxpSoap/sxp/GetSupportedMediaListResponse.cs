namespace SxpSoap.sxp {
    using System.Xml.Serialization;
    using System.ServiceModel;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getSupportedMediaListResponse", WrapperNamespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class getSupportedMediaListResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        public bool result;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ErrorReasonType?errorReason;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("elements")]
        public string[] list;
        
        public getSupportedMediaListResponse() {
        }
        
        public getSupportedMediaListResponse(bool result, ErrorReasonType?errorReason, string[] list) {
            this.result = result;
            this.errorReason = errorReason;
            this.list = list;
        }
    }
}
