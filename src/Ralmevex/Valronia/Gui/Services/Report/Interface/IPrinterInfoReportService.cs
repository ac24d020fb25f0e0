/*
 * Declares the disposable contract through which GUI code requests printer reports, lists printers
 * and printer groups, and starts device actions. Report queries take a filter map from a string
 * key to a list of string values and return a string-to-string map. By-id lookups and actions take
 * either an int printer id or a string id.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Gui.Services.Report.Interface
{
    public interface IPrinterInfoReportService: IDisposable
    {
        /// <summary>
        /// The filter map allows several values per key, but the result is flat, with one string
        /// value per key.
        /// </summary>
        Dictionary<String, String> GetPrinterInfoReport(Dictionary<String, List<String>> condition);
        List<IPrinter> GetAllPrinter();
        List<IPrinterGroup> GetAllPrinterGroup();
        Dictionary<String, String> GetPrintPageCountReportChart(Dictionary<String, List<String>> condition);
        Dictionary<String, String> GetSuppliesUsageReport(Dictionary<String, List<String>> condition);
        void CollectDeviceInfo(String searchKey);
        Dictionary<String, String> GetStatusLogReport(Dictionary<String, List<String>> conditions);
        Dictionary<String, String> GetEvaticReport(Dictionary<String, List<String>> conditions);
        Dictionary<String, String> GetAmountInfoReport(Dictionary<String, List<String>> conditions);
        Dictionary<String, String> GetPrinterErrorLog(Dictionary<String, List<String>> conditions);
        String GetMngDataReport(String xmlID, List<String> printerList, String viewFormat);
        void RebootPrinter(String id);
        Dictionary<String, String> GetTonerLimit(int printerid);
        String GetMakerMark(int printerid);
    }

}
