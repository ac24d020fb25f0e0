/*
 * Exposes printer reports, printer and group lists, device collection and printer reboot to the
 * GUI as one service. Every member forwards its arguments to one of the business services that MEF
 * composition imports into the properties, and adds no logic of its own. Dispose releases the base
 * service and then the imported services it lists, skipping any that were not set.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.SystemMonitor;
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Gui.Services.Language;
using Ralmevex.Valronia.Gui.Services.Report.Interface;

namespace Ralmevex.Valronia.Gui.Services.Report
{
    /// <summary>
    /// Printer InfoListのReportを取得するサービス
    /// </summary>
    public class PrinterInfoReportService : CommonService, IPrinterInfoReportService
    {
        /// <summary>
        /// All of these are filled in by MEF composition; calling a member whose service is null
        /// fails with a NullReferenceException.
        /// </summary>
        [Import]
        public IExecuteCollection Collecter { get; set; }
        [Import]
        public IExecuteAggregate Aggregateer { get; set; }
        [Import]
        public IGetPrinter GetPrinterService { get; set; }
        [Import]
        public IGetPrinterPageCountReport GetPrinterPageCountReporter { get; set; }
        [Import]
        public IGetSuppliesUsage GetSuppliesUsage { get; set; }
        [Import]
        public IGetPrinterInfo GetPrinterInfo { get; set; }
        [Import]
        public IGetPrinterGroup GetPrinterGroupService { get; set; }
        [Import]
        public IGetPrinterReport GetPrinterReport { get; set; }
        #region IPrinterInfoReportServer メンバ

        /// <summary>
        /// Note the argument order: the aggregate call takes the condition before the view format.
        /// </summary>
        public string GetPrinterInfoReport(string xmlId, string viewFormat, Dictionary<string, List<string>> condition)
        {
            string report = Aggregateer.ExecuteAggregate(xmlId, condition, viewFormat);

            return report;
        }

        /// <summary>
        /// Unwraps the printer collection returned by the printer service into a plain list.
        /// </summary>
        public List<IPrinter> GetAllPrinter()
        {
            return GetPrinterService.GetAllPrinter().GetPrinters();
        } 

        public List<IPrinterGroup> GetAllPrinterGroup()
        {
            return GetPrinterGroupService.GetPrinterGroup();
        }


        public Dictionary<string, string> GetPrintPageCountReportChart(Dictionary<string, List<string>> condition)
        {
            return GetPrinterPageCountReporter.GetPrintPageCountReportChart(condition); ;
        }

        public Dictionary<string, string> GetSuppliesUsageReport(Dictionary<string, List<string>> condition)
        {
            return GetSuppliesUsage.GetSuppliesUsage(condition);
        }

        /// <summary>
        /// Overload of the string version above: this one returns a dictionary from the printer
        /// info service instead of running an aggregate.
        /// </summary>
        public Dictionary<string, string> GetPrinterInfoReport(Dictionary<string, List<string>> condition)
        {
            return GetPrinterInfo.GetPrinterInfo(condition);
        }

        /// <summary>
        /// Each listed service is disposed only when it was set, after the base service is
        /// disposed.
        /// </summary>
        public void Dispose()
        {
            base.Dispose();
            if (Aggregateer != null)
            {
                Aggregateer.Dispose();
            }
            if (GetPrinterService != null)
            {
                GetPrinterService.Dispose();
            }
            if (GetPrinterPageCountReporter != null)
            {
                GetPrinterPageCountReporter.Dispose();
            }
            if (GetPrinterGroupService != null)
            {
                GetPrinterGroupService.Dispose();
            }
            if (GetSuppliesUsage != null)
            {
                GetSuppliesUsage.Dispose();
            }
            if (Collecter != null)
            {
                Collecter.Dispose();
            }
        }

        /// <summary>
        /// プリンタ機器情報を取得
        /// Collect printer infomation
        /// </summary>
        /// <param name="searchKey">
        /// Key for converting to a set of IP.
        /// </param>
        public void CollectDeviceInfo(string searchKey)
        {
            Collecter.CollectDeviceInfo(searchKey);
        }

        public Dictionary<string, string> GetStatusLogReport(Dictionary<string, List<string>> conditions)
        {
            return GetPrinterReport.GetStatusLogReport(conditions);
        }

        public Dictionary<string, string> GetEvaticReport(Dictionary<string, List<string>> conditions)
        {
            return GetPrinterReport.GetEvaticReport(conditions);
        }

        public Dictionary<string, string> GetAmountInfoReport(Dictionary<string, List<string>> conditions)
        {
            return GetPrinterReport.GetAmountInfoReport(conditions);
        }

        public Dictionary<string, string> GetPrinterErrorLog(Dictionary<string, List<string>> conditions)
        {
            return GetPrinterReport.GetPrinterErrorLog(conditions);
        }

        /// <summary>
        /// Passes the XML ID, printer list and view format straight to the printer report service
        /// and returns its string result.
        /// </summary>
        public string GetMngDataReport(string xmlID,List<string> printerList,string viewFormat)
        {
            return GetPrinterReport.GetMngDataReport(xmlID, printerList, viewFormat);
        }

        /// <summary>
        /// The reboot goes through the printer service, not through the report service.
        /// </summary>
        public void RebootPrinter(string id)
        {
            GetPrinterService.RebootPrinter(id);
        }

        /// <summary>
        /// Toner limits come from the supplies usage service, keyed by the numeric printer ID.
        /// </summary>
        public Dictionary<string, string> GetTonerLimit(int printerid)
        {
            return GetSuppliesUsage.GetTonerLimit(printerid);
        }

        public string GetMakerMark(int printerid)
        {
            return GetPrinterReport.GetMakerMark(printerid);
        }

        #endregion
    }
}
