using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;
using System.Collections.Generic;

namespace Ralmevex.Valronia.Biz.Common.Printer
{
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class RefreshServiceActionClient : System.ServiceModel.ClientBase<RefreshServiceAction>, RefreshServiceAction
    {

        public RefreshServiceActionClient()
        {
        }

        public RefreshServiceActionClient(string endpointConfigurationName) :
                base(endpointConfigurationName)
        {
        }

        public RefreshServiceActionClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public RefreshServiceActionClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public RefreshServiceActionClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        public void PrinterRefreshStart(int groupId, string sessionId)
        {
            base.Channel.PrinterRefreshStart(groupId, sessionId);
        }

        public System.Collections.Generic.List<IPrinter> GetPrinterRefreshResult(string sessionId)
        {
            return base.Channel.GetPrinterRefreshResult(sessionId);
        }
    }
}
