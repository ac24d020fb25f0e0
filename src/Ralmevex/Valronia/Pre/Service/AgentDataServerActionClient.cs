using System.Collections.Generic;
using System.ServiceModel;

namespace Ralmevex.Valronia.Pre.Service
{
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class AgentDataServerActionClient : ClientBase<AgentDataServerAction>, AgentDataServerAction
    {
        public AgentDataServerActionClient()
        {
        }

        public AgentDataServerActionClient(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
        }

        public AgentDataServerActionClient(string endpointConfigurationName, string remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public AgentDataServerActionClient(string endpointConfigurationName, EndpointAddress remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public AgentDataServerActionClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        #region AgentDataServerAction メンバー

        public bool SaveAgentPrinterData(Dictionary<int, Dictionary<string, string>> configInfo, string sessionId)
        {
            return Channel.SaveAgentPrinterData(configInfo, sessionId);
        }

        public bool SaveAgentPrinter(string xmlAgentData, string sessionId)
        {
            return Channel.SaveAgentPrinter(xmlAgentData, sessionId);
        }

        #endregion
    }
}
