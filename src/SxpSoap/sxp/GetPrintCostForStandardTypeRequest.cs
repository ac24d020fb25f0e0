namespace SxpSoap.sxp {
    using System.Xml.Serialization;
    using System.ServiceModel;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getPrintCostForStandardTypeRequest", WrapperNamespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class getPrintCostForStandardTypeRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string mediaSize;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public TonerSaveType?tonerSave;
        
        public getPrintCostForStandardTypeRequest() {
        }
        
        public getPrintCostForStandardTypeRequest(string sessionId, string mediaSize, TonerSaveType?tonerSave) {
            this.sessionId = sessionId;
            this.mediaSize = mediaSize;
            this.tonerSave = tonerSave;
        }
    }
}
