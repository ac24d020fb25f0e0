namespace SxpSoap.sxp {
    using System.Xml.Serialization;
    using System.ServiceModel;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="getWorkflowLogByIdRequest", WrapperNamespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", IsWrapped=true)]
    public class getWorkflowLogByIdRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.lanrelia.com/sXP2/schemas/v1/OutputManagement", Order=1)]
        public uint workflowId;
        
        public getWorkflowLogByIdRequest() {
        }
        
        public getWorkflowLogByIdRequest(string sessionId, uint workflowId) {
            this.sessionId = sessionId;
            this.workflowId = workflowId;
        }
    }
}
