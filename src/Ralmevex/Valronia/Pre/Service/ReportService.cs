/*
 * Acts as the presentation-side proxy for reports and logs: page counts, supplies usage, printer
 * info, alert, schedule, login, job, status and error logs, plus amount and other reports. It
 * exports itself under six report interfaces, so each consumer imports only the slice it needs,
 * while all calls share one lazily created System.ServiceModel client. Filter conditions and
 * results pass through unchanged. Each call adds the current ASP.NET session ID, so it must run
 * inside a request that has session state.
 */
namespace Ralmevex.Valronia.Pre.Service
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Web;
    using System.ServiceModel;
    using Ralmevex.Valronia.Gui.Services.Interface;
    using Ralmevex.Valronia.Pre.Common.Service;

    /// <summary>
    /// Each Export attribute registers the class with MEF under one interface. An interface
    /// implemented here but not exported cannot be imported through MEF.
    /// </summary>
    [Export(typeof(IGetPrinterPageCountReport))]
    [Export(typeof(IGetSuppliesUsage))]
    [Export(typeof(IGetPrinterReport))]
    [Export(typeof(IPrinterJobLogReport))]
    [Export(typeof(IGetPrinterInfo))]
    [Export(typeof(IGetLogReport))]
    public class ReportService : PreService, IGetPrinterPageCountReport, IGetSuppliesUsage, IGetLogReport, IPrinterJobLogReport, IGetPrinterReport, IGetPrinterInfo, IDisposable
    {
        private ReportServiceActionClient hostPre;
        /// <summary>
        /// Follows the same lazy pattern as in OptionService: a null or faulted client is replaced
        /// through Init before use, and a Closed one is returned unchanged.
        /// </summary>
        private ReportServiceActionClient HostPre
        {
            get
            {
                if (this.hostPre == null || this.hostPre.State == CommunicationState.Faulted)
                {
                    this.Init();
                }

                return this.hostPre;
            }

            set
            {
                this.hostPre = value;
            }
        }

        protected override void Init()
        {
            this.HostPre = new ReportServiceActionClient(this.GetBinding(), this.GetEndpointAddress());
            // Reading HostPre here returns the new client without recursion, because hostPre was
            // set on the line above.
            Ralmevex.Valronia.Biz.Common.Service.KnownTypesOperationBehavior.Apply(this.HostPre.Endpoint, 65536000);
        }

        public override void Dispose()
        {
            // Goes through the getter, so a missing or faulted client is rebuilt only to be
            // closed.
            this.HostPre.Close();
        }

        public Dictionary<string, string> GetPrintPageCountReportChart(
            Dictionary<string, List<string>> condition)
        {
            // Each key of condition maps to a list of values, which allows several values per
            // filter. The dictionary is forwarded as is and the service's string map is returned
            // unchanged.
            return this.HostPre.GetPrintPageCountReportChart(condition, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// Get Supplies Usage List
        /// </summary>
        public Dictionary<string, string> GetSuppliesUsage(Dictionary<string, List<string>> condition)
        {
            return this.HostPre.GetSuppliesUsage(condition, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public Dictionary<string, string> GetPrinterInfo(Dictionary<string, List<string>> condition)
        {
            return this.HostPre.GetPrinterInfo(condition, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public Dictionary<string, string> GetTonerLimit(int printerid)
        {
            // printerid is forwarded with no range check in this class.
            return this.HostPre.GetTonerLimit(printerid, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public string GetAlertLog(Dictionary<string, string> conditon)
        {
            // Unlike the other log queries, this takes a single string value per key and returns
            // one string instead of a dictionary.
            return this.HostPre.GetAlertLog(conditon, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public Dictionary<string, string> GetScheduleLog(Dictionary<string, List<string>> condition)
        {
            return this.HostPre.GetScheduleLog(condition, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public Dictionary<string, string> GetLoginLog(Dictionary<string, List<string>> condition)
        {
            return this.HostPre.GetLoginLog(condition, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public Dictionary<string, string> GetPrinterJobLog(Dictionary<string, List<string>> condition)
        {
            return this.HostPre.GetPrinterJobLog(condition, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public Dictionary<string, string> GetStatusLogReport(Dictionary<string, List<string>> conditions)
        {
            return this.HostPre.GetStatusLogReport(conditions, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public Dictionary<string, string> GetEvaticReport(Dictionary<string, List<string>> conditions)
        {
            return this.HostPre.GetEvaticReport(conditions, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public Dictionary<string, string> GetAmountInfoReport(Dictionary<string, List<string>> conditions)
        {
            return this.HostPre.GetAmountInfoReport(conditions, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public Dictionary<string, string> GetPrinterErrorLog(Dictionary<string, List<string>> conditions)
        {
            return this.HostPre.GetPrinterErrorLog(conditions, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public string GetMngDataReport(string xmlID, List<string> printerList, string viewFormat)
        {
            // xmlID, printerList and viewFormat are forwarded without checks, so an empty
            // printerList reaches the service unchanged.
            return this.HostPre.GetMngDataReport(xmlID, printerList, viewFormat, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public string GetMakerMark(int printerid)
        {
            return this.HostPre.GetMakerMark(printerid, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public Dictionary<string, string> GetPrinterJobLogAggregate(Dictionary<string, List<string>> condition)
        {
            // Takes the same list-valued condition shape as GetPrinterJobLog but calls a separate
            // aggregate operation on the service.
            return this.HostPre.GetPrinterJobLogAggregate(condition, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }
    }
}
