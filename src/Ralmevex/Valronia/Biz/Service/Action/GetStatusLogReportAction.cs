/*
 * Builds a printer status-log report. When asked, it first runs a device-info collection. Then,
 * for each selected printer, it reads the "Status" history between FromDate and ToDate and keeps
 * only the status codes that belong to the requested categories. Each kept code becomes one row of
 * a seven-column DataTable. The table is rendered through an XSL transformer chosen by
 * ReportFormat and Language, and the markup, file and HTML path go back through the caller's
 * SetResult. The category filter is built once from the constructor's "catLogs" entry and shared
 * by every row conversion, while GetPrinters separately turns printer codes into a list without
 * duplicates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Printer;
using System.IO;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class GetStatusLogReportAction : ReportAction.DeviceInfoCommonAction
    {
        /// <summary>
        /// Holds a copy of the "catLogs" condition entry, or stays empty; an empty map yields no
        /// filter codes and so a report with no rows.
        /// </summary>
        private Dictionary<string, List<string>> _catLogs = new Dictionary<string, List<string>>();
        private readonly string _sessionId;
        private bool isRefresh;
        private readonly string _condition;

        /// <summary>
        /// The condition must contain "collectFlag" and "reportType", because the indexer throws
        /// KeyNotFoundException for a missing key; "catLogs" is optional.
        /// </summary>
        public GetStatusLogReportAction(Dictionary<string, List<string>> condition, string sessionID)
            : base(condition)
        {
            _sessionId = sessionID;

            // Only the exact, case-sensitive first value "True" turns refresh on; "true" or an
            // empty list leaves it off.
            if ("True".Equals(condition["collectFlag"].FirstOrDefault()))
            {
                isRefresh = true;
            }

            _condition = condition["reportType"].FirstOrDefault();

            if (condition.ContainsKey("catLogs"))
            {
                _catLogs.Add("catLogs", condition["catLogs"]);
            }
            
        }

         
        public override void DoExecute(Ralmevex.Valronia.Biz.Service.Action.Action act)
        {
            if (isRefresh)
            {
                // Runs before any status history is read below, so whatever it collects is in
                // place when the rows are built.
                CollectDeviceInfoConditionAction action = new CollectDeviceInfoConditionAction(this.SearchKey,this._condition);
                action.Run();
            }
            var table = new DataTable();
            var colDate = new DataColumn("Date");
            var colTime = new DataColumn("Time");
            var colIp = new DataColumn("IP");
            var colName = new DataColumn("Name");
            var colModel = new DataColumn("Model");
            var colStatus = new DataColumn("Status");
            var colLocation = new DataColumn("Location");
            table.Columns.Add(colDate);
            table.Columns.Add(colTime);
            table.Columns.Add(colIp);
            table.Columns.Add(colName);
            table.Columns.Add(colModel);
            table.Columns.Add(colStatus);
            table.Columns.Add(colLocation);
            var filterCodes = getFilterCodes(_catLogs);
            // Descriptive properties are read once per printer, and each status record in the date
            // range expands into zero or more rows. The query is deferred, so printer reads
            // actually happen in the loop below.
            var tbs = from printer in Printers
                      let ip = printer.GetProperty("IP").ToString()
                      let name = printer.GetProperty("Discovery.Name").ToString()
                      let model = printer.GetProperty("ModelClass").ToString()
                      let location = printer.GetProperty("Location").ToString()
                      let properties = printer.GetListProperties("Status", FromDate, ToDate)
                      from record in properties
                      select ConvertToDataRows(filterCodes, table, record, ip, name, model, location) into dataRows
                      from row in dataRows
                      select row;
                  
            // NewRow only creates detached rows that share the table's schema; adding them here
            // attaches them so the transformer sees them.
            foreach (DataRow row in tbs)
            {
                table.Rows.Add(row);
            }

            var factory = AggregateFactory.GetInstance();
            var transform = factory.GetComponent();
            var pars = new Dictionary<string, string>();
            var sizeDic = new Dictionary<string, string>();
            var contentTemp = new Dictionary<string, string>();
            // The template name is "PrinterStatusLog" followed by the ReportFormat value.
            var xsl = transform.CreateXslTransformer(string.Format("PrinterStatusLog{0}", ReportFormat));
            var xslStr = xsl.Transform2String(table, sizeDic, contentTemp, Language);
            pars.Add("Table", xslStr);
            pars.Add("File", xsl.GetResultFile());
            pars.Add("ISCOMPLETED", "1");
            pars.Add("HTMLPATH", xsl.GetResultHtmlPath());
            act.SetResult(pars);
        }

        /// <summary>
        /// Merges the PJL code lists of every named category into one map from code to label.
        /// Because the ContainsKey check runs lazily, interleaved with the Add calls below, a code
        /// that repeats within or across categories is skipped instead of making Add throw, and its
        /// first label wins.
        /// </summary>
        private Dictionary<string, string> getFilterCodes(IDictionary<string, List<string>> dictionary)
        {
            var allFilterCodes = new Dictionary<string, string>();
            if (dictionary == null || !dictionary.ContainsKey("catLogs"))
                return allFilterCodes;
            var catLogNames = dictionary["catLogs"];
            if (catLogNames == null)
                return allFilterCodes;
            var catLogs = from catLog in catLogNames
                          select PrinterStatusUtil.GetInstance().GetCatLogByName(catLog) into statusCatLog
                          select statusCatLog.GetPJLCodeList() into codes
                          where codes != null
                          from code in codes
                          where !allFilterCodes.ContainsKey(code.Key)
                          select code;

            foreach (var codeList in catLogs)
            {
                allFilterCodes.Add(codeList.Key, codeList.Value);
            }

            return allFilterCodes;
        }

        /// <summary>
        /// The status value is a comma-separated list of codes, and each code found in filterCodes
        /// gives one row labelled with that code's value. For example, "10001,40010" with only
        /// 40010 in the filter yields one row. All rows from one record share the property's update
        /// time.
        /// </summary>
        private static List<DataRow> ConvertToDataRows(IDictionary<string, string> filterCodes, DataTable table, IEnumerable<IPrinterProperty> record, string ip, string name, string model, string location)
        {
            List<DataRow> dataRows = new List<DataRow>();
            // Without filter codes nothing is kept, so a request that names no categories produces
            // an empty table.
            if (filterCodes == null || filterCodes.Count == 0)
            {
                return dataRows;
            }


            var statusProperty = record.FirstOrDefault(p => p.GetName() == "Status");
            if (statusProperty == null)
            {
                return dataRows;
            }


            var values = statusProperty.GetValue().ToString().Split(',');
            foreach (var value in values)
            {
                if (filterCodes.ContainsKey(value))
                {
                    var row = table.NewRow();
                    
                    var updateTime = statusProperty.GetUpdateTime();
                    // "d" and "T" are the short date and long time patterns of the current
                    // culture.
                    row["Date"] = updateTime.ToString("d");
                    row["Time"] = updateTime.ToString("T");
                    row["IP"] = ip;
                    row["Name"] = name;
                    row["Model"] = model;
                    row["Location"] = location;
                    row["Status"] = filterCodes[value];
                    dataRows.Add(row);
                }
            }

            return dataRows;
        }
     

        /// <summary>
        /// ALLVALUE anywhere in the list returns every printer and ignores the other codes. "G_n"
        /// adds the members of group n, and "P_n" or a bare "n" adds printer n. A non-numeric
        /// remainder makes int.Parse throw FormatException.
        /// </summary>
        public static List<IPrinter> GetPrinters(List<string> printerList)
        {
            List<IPrinter> printers;
            IPrinterComponent component = Ralmevex.Valronia.Biz.Common.Printer.PrinterFactory.GetInstance().GetComponent();
            
            if (printerList.Contains(SystemCode.ALLVALUE))
            {
                printers = component.GetAllPrinters().GetPrinters();
                return printers;
            }

            printers = new List<IPrinter>();
            foreach (var printerCode in printerList)
            {
                if (printerCode.ToUpperInvariant().StartsWith("G_"))
                {
                    int num = int.Parse(printerCode.Replace("G_", ""));
                    IPrinterGroup group = component.GetPrinterGroup(num);
                    List<IPrinter> printers2 = group.GetPrinters();
                    foreach (var printer in printers2)
                    {
                        // Contains relies on IPrinter equality to drop printers already added
                        // through an earlier group or code, so the list keeps its first-seen
                        // order.
                        if (!printers.Contains(printer))
                        {
                            printers.Add(printer);
                        }
                    }
                }

                else if (printerCode.ToUpperInvariant().StartsWith("P_"))
                {
                    IPrinter printer = component.GetPrinter(int.Parse(printerCode.Replace("P_", "")));
                    if (!printers.Contains(printer))
                    {
                        printers.Add(printer);
                    }

                }
                else
                {
                    IPrinter printer = component.GetPrinter(int.Parse(printerCode));
                    if (!printers.Contains(printer))
                    {
                        printers.Add(printer);
                    }
                }
            }

            return printers;
        }


    }
}
