/*
 * The consumables and evaluation reports run GetPrinterInfoAction unchanged and only make sure the
 * condition carries a "reportType". The job-log reports take Printers, FromDate, ToDate, ReportId,
 * ReportFormat and Language from DeviceInfoCommonAction and fill a DataTable. They pass it to the
 * shared Output, which renders it through the XSLT transformer named by report ID plus format.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralmevex.Valronia.Biz.Aggregate;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// 消耗品使用量帳票：印刷機情報帳票と同じ流れ（FileMappingのデータソース、列設定、XSLT出力）で、
    /// 帳票IDの消耗品データを出力する。
    /// </summary>
    public class GetSuppliesUsageAction : GetPrinterInfoAction
    {
        public GetSuppliesUsageAction(Dictionary<string, List<string>> condition, string sessionId)
            : base(WithReportType(condition, "consumables"), sessionId)
        {
        }

        /// <summary>
        /// The printer info report reads "reportType" for the refresh; a report called without it
        /// refreshes with this report's own type.
        /// </summary>
        internal static Dictionary<string, List<string>> WithReportType(Dictionary<string, List<string>> condition, string reportType)
        {
            // An existing "reportType" wins, and the caller's dictionary is returned as is.
            // Otherwise a copy receives the default, so the caller's dictionary is never changed.
            // Example: {"reportID": ["R"]} with "consumables" becomes a new dictionary holding
            // reportID and reportType ["consumables"].
            if (!condition.ContainsKey("reportType"))
            {
                condition = new Dictionary<string, List<string>>(condition) { { "reportType", new List<string> { reportType } } };
            }
            return condition;
        }
    }

    /// <summary>
    /// 評価帳票：印刷機情報帳票と同じ流れで、帳票IDのデータソースを出力する。
    /// </summary>
    public class GetEvaticReportAction : GetPrinterInfoAction
    {
        public GetEvaticReportAction(Dictionary<string, List<string>> condition, string sessionId)
            : base(GetSuppliesUsageAction.WithReportType(condition, "evaticReport"), sessionId)
        {
        }
    }

    /// <summary>
    /// ジョブログ帳票：期間内の対象プリンタのジョブログを1行1ジョブで出力する。
    /// </summary>
    public class GetPrinterJobLogAction : ReportAction.DeviceInfoCommonAction
    {
        private readonly string sessionId;

        public GetPrinterJobLogAction(Dictionary<string, List<string>> condition, string sessionId)
            : base(condition)
        {
            this.sessionId = sessionId;
        }

        public override void DoExecute(Action act)
        {
            // Keyed by printer ID for the filter and for the name and IP lookups below.
            // ToDictionary throws if two selected printers share an ID.
            var printerById = Printers.ToDictionary(p => p.GetPrinterID());
            DataTable table = new DataTable();
            table.Columns.Add("PrinterName");
            table.Columns.Add("PrinterIp");
            table.Columns.Add("UpdateTime");
            // Only the period is passed to the query; the other filters are null. The restriction
            // to the selected printers happens in memory on the next line.
            List<PrinterJobLog> logs = PrinterFactory.GetInstance().GetComponent().GetJobLogByInfo(FromDate, ToDate, null, null, null, null);
            foreach (PrinterJobLog log in logs.Where(l => printerById.ContainsKey(l.GetPrinterID())))
            {
                DataRow row = table.NewRow();
                row["PrinterName"] = Convert.ToString(printerById[log.GetPrinterID()].GetProperty("Name"));
                row["PrinterIp"] = printerById[log.GetPrinterID()].GetBasicProperty("IP");
                row["UpdateTime"] = log.GetUpdateTime().ToString("yyyy/MM/dd HH:mm:ss");
                // Columns grow as property keys appear. A key first seen on a later log adds a
                // column that has no value in the rows already added. A key named like a fixed
                // column overwrites that column's value.
                foreach (KeyValuePair<string, object> value in log.GetAllProperties())
                {
                    if (!table.Columns.Contains(value.Key))
                    {
                        table.Columns.Add(value.Key);
                    }
                    row[value.Key] = Convert.ToString(value.Value);
                }
                table.Rows.Add(row);
            }
            act.SetResult(Output(table, null, ReportId, ReportFormat, Language));
        }

        /// <summary>
        /// Writes the table with the XSLT of reportId+format; every column is a list column.
        /// </summary>
        internal static Dictionary<string, string> Output(DataTable table, string aggType, string reportId, string format, string language)
        {
            var options = new Dictionary<string, string>();
            // aggType goes in first so that a column of that name is not marked "listview", and
            // the ContainsKey check keeps Add from throwing on the duplicate. Example: aggType
            // "PrinterName" with columns PrinterName and aggType gives {aggType: PrinterName,
            // PrinterName: listview}.
            if (aggType != null)
            {
                options.Add("aggType", aggType);
            }
            foreach (DataColumn column in table.Columns)
            {
                if (!options.ContainsKey(column.ColumnName))
                {
                    options.Add(column.ColumnName, "listview");
                }
            }
            ITransformer transformer = AggregateFactory.GetInstance().GetComponent().CreateXslTransformer(reportId + format);
            string html = transformer.Transform2String(table, options, new Dictionary<string, string>(), language);
            return new Dictionary<string, string>
            {
                {"Table", html}, {"File", transformer.GetResultFile()}, {"HTMLPATH", transformer.GetResultHtmlPath()}, {"ISCOMPLETED", "1"}
            };
        }
    }

    /// <summary>
    /// ジョブログ集計帳票：期間内の対象プリンタのジョブログを月ごと・集計種別（condition["aggregateType"]、
    /// 既定はPrinter）ごとに合計して出力する。
    /// </summary>
    public class GetPrinterJobLogAggregateAction : ReportAction.DeviceInfoCommonAction
    {
        private readonly string sessionId;
        private readonly AggregateType aggregateType = AggregateType.Printer;

        public GetPrinterJobLogAggregateAction(Dictionary<string, List<string>> condition, string sessionId)
            : base(condition)
        {
            this.sessionId = sessionId;
            if (condition.ContainsKey("aggregateType"))
            {
                // Enum.TryParse ignores case. When the value is missing, empty or not a member
                // name, it writes the enum's zero value into the field, which replaces the Printer
                // default.
                Enum.TryParse(condition["aggregateType"].FirstOrDefault(), true, out aggregateType);
            }
        }

        public override void DoExecute(Action act)
        {
            // The dates are copied into locals because they are passed by ref. Any change the
            // callee makes to them is not used afterwards.
            DateTime from = FromDate;
            DateTime to = ToDate;
            DataTable table = GetPrinterJobLogUtilityAction.GetJobLogAggregateByUserId(Printers, null, ref from, ref to, aggregateType);
            string labelColumn = aggregateType == AggregateType.Printer ? "PrinterName" : "AggregateKey";
            // The column is added after the rows exist, so those rows get the label through the
            // loop below. DefaultValue only covers rows added later.
            table.Columns.Add("aggType").DefaultValue = labelColumn;
            foreach (DataRow row in table.Rows)
            {
                row["aggType"] = labelColumn;
            }
            act.SetResult(GetPrinterJobLogAction.Output(table, labelColumn, ReportId, ReportFormat, Language));
        }
    }
}
