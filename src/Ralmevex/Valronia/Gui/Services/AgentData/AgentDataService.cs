/*
 * Passes agent printer data, either as a nested dictionary or as an XML string, straight to the
 * imported IAgentDataServer and returns its success flag.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Ralmevex.Valronia.Gui.Services.Interface;

namespace Ralmevex.Valronia.Gui.Services.AgentData
{
    /// <summary>
    /// The AgentData Service
    /// </summary>
    public class AgentDataService : CommonService, IAgentDataService
    {
        /// <summary>
        /// Must be set by MEF composition before either save method is called.
        /// </summary>
        [Import]
        public IAgentDataServer AgentDataServer { get; set; }

        public bool SaveAgentPrinterData(Dictionary<int, Dictionary<string, string>> configInfo)
        {
            return AgentDataServer.SaveAgentPrinterData(configInfo);
        }

        public bool SaveAgentPrinter(string xmlAgentData)
        {
            return AgentDataServer.SaveAgentPrinter(xmlAgentData);
        }
    }
}
