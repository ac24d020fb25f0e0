using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Activation;
using Ralmevex.Valronia.Biz.Common.Service;
using Ralmevex.Valronia.Biz.Service.Action;
using Ralmevex.Valronia.Biz.Service.ServiceLog;

namespace Ralmevex.Valronia.Biz.Service
{
    [ServiceContract(ConfigurationName="AgentDataServerAction")]
    [ServiceBehavior(IncludeExceptionDetailInFaults = false)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [GeneratedCode("System.ServiceModel", "3.0.0.0")]
    public class AgentDataServerAction : BizAction
    {
        [OperationContract(Name="SaveAgentPrinterData")]
        [DoLog]
        public bool SaveAgentPrinter1(Dictionary<int, Dictionary<string, string>> configInfo, string sessionId)
        {
            SaveAgentPrinterAction action = new SaveAgentPrinterAction(configInfo);
            action.Run();

            return action.GetResult<bool>();
        }


        [OperationContract(Name = "SaveAgentPrinter")]
        [DoLog]
        public bool SaveAgentPrinter(string xmlAgentData, string sessionId)
        {
            SaveAgentPrinterAction action = new SaveAgentPrinterAction(xmlAgentData);
            action.Run();
            return action.GetResult<bool>();
        }
    }
}
