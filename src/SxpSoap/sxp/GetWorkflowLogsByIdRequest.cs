namespace SxpSoap.sxp {
    using System.Xml.Serialization;
    using System.ServiceModel;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getWorkflowLogsByIdRequest", WrapperNamespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class getWorkflowLogsByIdRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        public uint workflowId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=2)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public uint?count;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=3)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public bool?include;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=4)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public bool?older;
        
        public getWorkflowLogsByIdRequest() {
        }
        
        public getWorkflowLogsByIdRequest(string sessionId, uint workflowId, uint?count, bool?include, bool?older) {
            this.sessionId = sessionId;
            this.workflowId = workflowId;
            this.count = count;
            this.include = include;
            this.older = older;
        }
    }
}
