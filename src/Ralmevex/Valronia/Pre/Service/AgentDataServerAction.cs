namespace Ralmevex.Valronia.Pre.Service {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="AgentDataServerAction")]
    public interface AgentDataServerAction {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AgentDataServerAction/SaveAgentPrinterData", ReplyAction="http://tempuri.org/AgentDataServerAction/SaveAgentPrinterDataResponse")]
        bool SaveAgentPrinterData(System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<string, string>> configInfo, string sessionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AgentDataServerAction/SaveAgentPrinter", ReplyAction="http://tempuri.org/AgentDataServerAction/SaveAgentPrinterResponse")]
        bool SaveAgentPrinter(string xmlAgentData, string sessionId);
    }
}
