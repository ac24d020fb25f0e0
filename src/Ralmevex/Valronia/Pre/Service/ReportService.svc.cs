using System.Collections.Generic;
using System.ServiceModel;

namespace Ralmevex.Valronia.Pre.Service
{
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough]
    public class ReportServiceActionClient : ClientBase<ReportServiceAction>, ReportServiceAction
    {
        public ReportServiceActionClient()
        {
        }

        public ReportServiceActionClient(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
        }

        public ReportServiceActionClient(string endpointConfigurationName, string remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public ReportServiceActionClient(string endpointConfigurationName, EndpointAddress remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public ReportServiceActionClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        #region ReportServiceAction メンバー

        public Dictionary<string, string> GetPrintPageCountReportChart(Dictionary<string, List<string>> condition, string sessionID)
        {
            return Channel.GetPrintPageCountReportChart(condition, sessionID);
        }

        public Dictionary<string, string> GetSuppliesUsage(Dictionary<string, List<string>> conditon, string sessionID)
        {
            return Channel.GetSuppliesUsage(conditon, sessionID);
        }

        public string GetAlertLog(Dictionary<string, string> conditon, string sessionID)
        {
            return Channel.GetAlertLog(conditon, sessionID);
        }

        public Dictionary<string, string> GetScheduleLog(Dictionary<string, List<string>> condition, string sessionID)
        {
            return Channel.GetScheduleLog(condition, sessionID);
        }

        public Dictionary<string, string> GetLoginLog(Dictionary<string, List<string>> condition, string sessionID)
        {
            return Channel.GetLoginLog(condition, sessionID);
        }

        public Dictionary<string, string> GetPrinterJobLog(Dictionary<string, List<string>> condition, string sessionId)
        {
            return Channel.GetPrinterJobLog(condition, sessionId);
        }

        public Dictionary<string, string> GetStatusLogReport(Dictionary<string, List<string>> conditions, string sessionID)
        {
            return Channel.GetStatusLogReport(conditions, sessionID);
        }

        public Dictionary<string, string> GetEvaticReport(Dictionary<string, List<string>> conditions, string sessionID)
        {
            return Channel.GetEvaticReport(conditions, sessionID);
        }

        public Dictionary<string, string> GetAmountInfoReport(Dictionary<string, List<string>> conditions, string sessionID)
        {
            return Channel.GetAmountInfoReport(conditions, sessionID);
        }

        public Dictionary<string, string> GetPrinterErrorLog(Dictionary<string, List<string>> conditions, string sessionID)
        {
            return Channel.GetPrinterErrorLog(conditions, sessionID);
        }

        public string GetMngDataReport(string xmlID, List<string> printerList, string viewFormat, string sessionID)
        {
            return Channel.GetMngDataReport(xmlID, printerList, viewFormat, sessionID);
        }

        public Dictionary<string, string> GetPrinterJobLogAggregate(Dictionary<string, List<string>> condition, string sessionId)
        {
            return Channel.GetPrinterJobLogAggregate(condition, sessionId);
        }

        public Dictionary<string, string> GetTonerLimit(int printerid, string sessionId)
        {
            return Channel.GetTonerLimit(printerid, sessionId);
        }

        public string GetMakerMark(int printerid, string sessionId)
        {
            return Channel.GetMakerMark(printerid, sessionId);
        }

        public Dictionary<string, string> GetPrinterInfo(Dictionary<string, List<string>> condition, string sessionId)
        {
            return Channel.GetPrinterInfo(condition, sessionId);
        }

        #endregion
    }
}
