/*
 * Builds a printer page-count report from stored page-counter readings. When the request asks for
 * it, fresh device data is collected first. The readings of each printer in the date range are
 * grouped by day, and each counter's per-day usage is worked out from the rise in its highest
 * reading so far; when days had no reading, the rise is spread over them. The per-day rows are
 * then summed per printer, either as a total or split into day, week or month columns, and passed
 * to a Transformer whose output, file, HTML path and optional chart become the action's result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.Log;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Service.Action.ReportAction;
using Ralmevex.Valronia.Biz.Aggregate;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// Report action that turns raw PageCount readings into per-printer usage totals; the base
    /// class supplies Printers, FromDate, ToDate, SearchKey, ReportId, ReportFormat and Language
    /// used below.
    /// </summary>
    public class GetReportPageCountAction : DeviceInfoCommonAction
    {
        /// <summary>
        /// Set from the collectFlag condition; when true, DoExecute runs a device-info collection
        /// before reading the stored counters.
        /// </summary>
        private bool isRefresh = false;
        /// <summary>
        /// First reportType value, passed to the collection action when a refresh is requested.
        /// </summary>
        readonly string _condition;
        readonly string _sessionId;
        /// <summary>
        /// Aggregation unit name; DoExecute matches it case-insensitively against week, month and
        /// day, and anything else gives a plain total.
        /// </summary>
        readonly string _aggUnitType;
        /// <summary>
        /// Appended to ReportId and ReportFormat to form the key handed to the Transformer.
        /// </summary>
        readonly string _pageCountColumn;
        /// <summary>
        /// Counter names the caller wants in the output; only the keys drive which Total/AVG
        /// columns the aggregation methods create, and every value is "1".
        /// </summary>
        readonly Dictionary<string, string> _pageCountTypes = new Dictionary<string, string>();

        /// <summary>
        /// Requires the keys collectFlag, reportType, pageCountTypes, aggUnit and pageCountCulumns;
        /// a missing key throws KeyNotFoundException, an empty aggUnit or pageCountCulumns list
        /// throws ArgumentOutOfRangeException, and a repeated page count type throws
        /// ArgumentException from Dictionary.Add.
        /// </summary>
        public GetReportPageCountAction(Dictionary<string, List<string>> condition, string sessionId)
            : base(condition)
        {
            // Only the exact string "True" turns refresh on; "true", another value or an empty
            // list (FirstOrDefault gives null) leaves it off.
            if ("True".Equals(condition["collectFlag"].FirstOrDefault()))
            {
                isRefresh = true;
            }
            // Null when the reportType list is empty.
            this._condition = condition["reportType"].FirstOrDefault();
            var types = condition["pageCountTypes"];
            foreach (var type in types)
            {
                _pageCountTypes.Add(type, "1");
            }
            // Only the first element of aggUnit and of pageCountCulumns is used.
            this._aggUnitType = condition["aggUnit"][0];
            this._pageCountColumn = condition["pageCountCulumns"][0];
        }

        /// <summary>
        /// Runs the whole report: optional collection, per-printer daily usage rows, aggregation by
        /// the requested unit, transformation, and finally act.SetResult with the output
        /// dictionary.
        /// </summary>
        public override void DoExecute(Action act)
        {
            if (isRefresh)
            {
                // Runs synchronously before the stored counters are read, so the report can
                // include the readings it collects.
                var collectInfoDoAction = new CollectDeviceInfoConditionAction(this.SearchKey, _condition);
                collectInfoDoAction.Run();
            }

            // One row per printer per reading day; the twelve counter columns are added on first
            // use inside the loop, always as int.
            using (var dtPageCounts = new DataTable("PageCount"))
            {
                dtPageCounts.Columns.Add(new DataColumn() { ColumnName = "UpdateDate", DataType = typeof(DateTime) });
                dtPageCounts.Columns.Add(new DataColumn() { ColumnName = "UpdateWeek", DataType = typeof(int) });
                dtPageCounts.Columns.Add(new DataColumn() { ColumnName = "UpdateMonth", DataType = typeof(DateTime) });
                dtPageCounts.Columns.Add(new DataColumn() { ColumnName = "PrinterID", DataType = typeof(string) });
                dtPageCounts.Columns.Add(new DataColumn() { ColumnName = "IP", DataType = typeof(string) });
                dtPageCounts.Columns.Add(new DataColumn() { ColumnName = "Name", DataType = typeof(string) });
                dtPageCounts.Columns.Add(new DataColumn() { ColumnName = "Mac", DataType = typeof(string) });
                dtPageCounts.Columns.Add(new DataColumn() { ColumnName = "Model", DataType = typeof(string) });

                foreach (var printer in this.Printers)
                {
                    // Each inner list is one reading, a set of named properties stamped with an
                    // update time; printers with no readings in the range are skipped.
                    var pgList = printer.GetListProperties("PageCount",this.FromDate,this.ToDate);
                    if (null == pgList || !pgList.Any())
                        continue;

                    DataTable providerTable=null;
                    GetPropertyTable(pgList, out providerTable);
                    
                    if (null == providerTable)
                        continue;

                    // Groups the readings of one day (GetPropertyTable keeps only the date part)
                    // and takes, for each of the twelve counters, the highest and lowest parsable
                    // value of that day.
                    var rows = providerTable.AsEnumerable()
                        .GroupBy(row => 
                            new {
                                printerId = row.Field<string>("PrinterId") 
                                ,UpdateDate = row.Field<DateTime>("UpdateDate")
                            })
                        .Select(g =>
                        {
                            var printerId = g.Key.printerId;
                            var updateDate = g.Key.UpdateDate;
                            // Week number within the year with weeks starting on Sunday; integer
                            // division truncates toward zero, so with 1 January on a Wednesday,
                            // 1–4 January give (1-3)/7+1 = 1 and share week 1 with 5–11 January,
                            // while Sunday 12 January gives 12/7+1 = 2. The number carries no
                            // year.
                            var week = (g.Key.UpdateDate.DayOfYear - (int)g.Key.UpdateDate.DayOfWeek) / 7 + 1;
                            // Month bucket comes from CalcCutOffDate; AggregateByMonth groups on
                            // this value.
                            var month = CalcCutOffDate(g.Key.UpdateDate);
                            // An unparsable value, including an empty DBNull cell, counts as -1,
                            // so a Max of -1 means the day had no usable reading for that counter.
                            var max = new Dictionary<string, int>()
                            {
                                {"ColorPage", g.Max(cnt => { int page; return int.TryParse(cnt["ColorPage"].ToString(), out page)?page:-1; })}
                                ,{"MonoPage", g.Max(cnt => {int page; return int.TryParse(cnt["MonoPage"].ToString(), out page)?page:-1;})}
                                ,{"Extra1", g.Max(cnt => {int page; return int.TryParse(cnt["Extra1"].ToString(), out page)?page:-1;})}
                                ,{"Extra2", g.Max(cnt => {int page; return int.TryParse(cnt["Extra2"].ToString(), out page) ? page : -1;})}
                                ,{"A4LetterColor", g.Max(cnt=>{int page; return int.TryParse(cnt["A4LetterColor"].ToString(), out page) ? page : -1;})}
                                , { "A4LetterMono" , g.Max(cnt=>{int page; return int.TryParse(cnt["A4LetterMono"].ToString(), out page) ? page : -1;})}
                                , { "A4LetterExtra1" , g.Max(cnt=>{int page; return int.TryParse(cnt["A4LetterExtra1"].ToString(), out page) ? page : -1;})}
                                , { "A4LetterExtra2" , g.Max(cnt=>{int page; return int.TryParse(cnt["A4LetterExtra2"].ToString(), out page) ? page : -1;})}
                                , { "MFPScanPages" , g.Max(cnt=>{int page; return int.TryParse(cnt["MFPScanPages"].ToString(),out page)?page:-1; })}
                                , { "MFPScanAdfPage" , g.Max(cnt=>{int page; return int.TryParse(cnt["MFPScanAdfPage"].ToString(),out page)?page:-1; })}
                                , { "MFPFaxSendCount" , g.Max(cnt=>{int page; return int.TryParse(cnt["MFPFaxSendCount"].ToString(),out page)?page:-1; })}
                                , { "MFPFaxReceiveCount" , g.Max(cnt=>{int page; return int.TryParse(cnt["MFPFaxReceiveCount"].ToString(), out page) ? page : -1;})}
                            };
                            // Unparsable values count as 2000000000 here, so that value in Min
                            // likewise marks a day without a usable reading.
                            var min = new Dictionary<string, int>()
                            {
                                {"ColorPage", g.Min(cnt => { int page; return int.TryParse(cnt["ColorPage"].ToString(), out page) ? page : 2000000000; })}
                                ,{"MonoPage", g.Min(cnt => {int page; return int.TryParse(cnt["MonoPage"].ToString(), out page) ? page : 2000000000;})}
                                ,{"Extra1", g.Min(cnt => {int page; return int.TryParse(cnt["Extra1"].ToString(), out page) ? page : 2000000000;})}
                                ,{"Extra2", g.Min(cnt => {int page; return int.TryParse(cnt["Extra2"].ToString(), out page) ? page : 2000000000;})}
                                ,{"A4LetterColor", g.Min(cnt=>{int page; return int.TryParse(cnt["A4LetterColor"].ToString(), out page) ? page : 2000000000;})}
                                , { "A4LetterMono" , g.Min(cnt=>{int page; return int.TryParse(cnt["A4LetterMono"].ToString(), out page) ? page : 2000000000;})}
                                , { "A4LetterExtra1" , g.Min(cnt=>{int page; return int.TryParse(cnt["A4LetterExtra1"].ToString(), out page) ? page : 2000000000;})}
                                , { "A4LetterExtra2" , g.Min(cnt=>{int page; return int.TryParse(cnt["A4LetterExtra2"].ToString(), out page) ? page : 2000000000;})}
                                , { "MFPScanPages" , g.Min(cnt=>{int page; return int.TryParse(cnt["MFPScanPages"].ToString(),out page)?page:2000000000; })}
                                , { "MFPScanAdfPage" , g.Min(cnt=>{int page; return int.TryParse(cnt["MFPScanAdfPage"].ToString(),out page)?page:2000000000; })}
                                , { "MFPFaxSendCount" , g.Min(cnt=>{int page; return int.TryParse(cnt["MFPFaxSendCount"].ToString(),out page)?page:2000000000; })}
                                , { "MFPFaxReceiveCount" , g.Min(cnt=>{int page; return int.TryParse(cnt["MFPFaxReceiveCount"].ToString(),out page)?page:2000000000; })}
                            };
                            return new 
                            {
                                PrinterId = printerId
                                , UpdateDate = updateDate
                                ,UpdateWeek = week
                                ,UpdateMonth = month
                                ,Max = max
                                ,Min = min
                            };
                        })
                        ;
                    
                    // Days must be processed in date order because each day's usage is measured
                    // against the running highest and lowest readings of the days before it.
                    var sortRows = rows.ToList().OrderBy(r => r.UpdateDate).ToList();

                    // The earliest day; the continue only fires when the provider table yielded no
                    // groups.
                    var minRow = sortRows.FirstOrDefault();
                    if (null == minRow)
                        continue;
                    // These are the earliest day's own dictionaries, not copies, so the updates
                    // below also change minRow.Max and minRow.Min; from here on they act as the
                    // running highest and lowest readings seen so far for this printer.
                    var maxPages = minRow.Max;
                    var minPages = minRow.Min;
                    var sortCount = sortRows.Count;
                    // difs[i, t] keeps the usage written for day i and counter position t, or -1
                    // when that day had no usable reading; the lookback below uses it to find such
                    // days.
                    int[,] difs = new int[sortCount, 12];
                    // typeIndex is the counter position 0–11; it advances once per counter and
                    // wraps after twelve, so it stays in step with the twelve keys of every day's
                    // Max.
                    int typeIndex = 0;

                    for (int i = 0; i < sortCount; i++)
                    {
                        var dif = 0;
                        var row = dtPageCounts.NewRow();
                        // Printer identity is copied onto every day row; AggregateTotal later
                        // groups on these five values.
                        row["PrinterID"] = printer.GetProperty("PrinterId");
                        row["IP"] = printer.GetProperty("IP");
                        row["Name"] = printer.GetProperty("Name");
                        row["Mac"] = printer.GetProperty("Mac");
                        row["Model"] = printer.GetProperty("ModelClass");
                        var dataItem = sortRows[i];
                        row["UpdateDate"] = dataItem.UpdateDate;
                        row["UpdateWeek"] = dataItem.UpdateWeek;
                        row["UpdateMonth"] = dataItem.UpdateMonth;
                        // Works out dif, this day's usage for one counter, then writes it to the
                        // row.
                        foreach (var col in dataItem.Max.Keys)
                        {
                            dif = 0;
                            // For the earliest day usage is the spread within that day, e.g.
                            // readings 100 and 130 give 30; if either end is a sentinel the day
                            // counts 0.
                            if (minRow.Equals(dataItem))
                            {
                                dif = maxPages[col] == -1 || minPages[col] == 2000000000 || minPages[col] == -1 ? 0 : maxPages[col] - minPages[col];
                            }
                            else
                            {
                                // A new lowest reading adds its drop below the previous lowest,
                                // e.g. a running low of 100 and a day low of 90 add 10, and
                                // becomes the new running low.
                                if (dataItem.Min[col] < minPages[col])
                                {
                                    if (minPages[col] != 2000000000 && minPages[col] != -1)
                                        dif += minPages[col] - dataItem.Min[col];
                                    minPages[col] = dataItem.Min[col];
                                }
                                // Usage is the rise of the day's highest reading over the highest
                                // seen so far, e.g. a running high of 130 and a day high of 180
                                // give 50; a day with no rise adds nothing. If no earlier day had
                                // a reading, the first one only sets the baseline and counts 0.
                                if (dataItem.Max[col] > maxPages[col])
                                {
                                    if (maxPages[col] == -1)
                                        dif = 0;
                                    else
                                        dif += dataItem.Max[col] - maxPages[col];
                                    maxPages[col] = dataItem.Max[col];
                                }
                            }
                            // Counter columns are created lazily as int, so every printer row gets
                            // all twelve.
                            if (!dtPageCounts.Columns.Contains(col))
                            {
                                dtPageCounts.Columns.Add(new DataColumn() { ColumnName = col, DataType = typeof(int) });
                            }
                            // A day without a usable reading is marked -1 in difs; dif is still 0
                            // here, so the row shows 0 until a later day spreads usage back onto
                            // it.
                            if (dataItem.Max[col] == -1)
                            {
                                difs[i, typeIndex] = -1; 
                            }
                            else
                            {
                                difs[i, typeIndex] = dif;
                                // When usage appears after days without readings, n counts back
                                // over the -1 markers until a day with a reading, so n - 1 is the
                                // number of empty days, or i if all earlier days were empty.
                                if (i > 0 && dif > 0)
                                {
                                    int? prevDif = null;
                                    int n = 1;
                                    for (; i - n >= 0; n++)
                                    {
                                        prevDif = difs[i - n, typeIndex];
                                        if (prevDif == -1)
                                            continue;
                                        else
                                            break;
                                    }
                                    // Splits the rise evenly over the empty days and this one with
                                    // integer division, e.g. a rise of 90 after two empty days
                                    // gives 30 each; any remainder, such as 1 from 100 over 3, is
                                    // dropped.
                                    if (n > 1)
                                    {
                                        int pageData = dif / n;
                                        while (--n > 0)
                                        {
                                            // The last n - 1 rows in dtPageCounts are this
                                            // printer's preceding empty days, because the current
                                            // row has not been added yet and each printer's rows
                                            // are added one after another.
                                            dtPageCounts.Rows[dtPageCounts.Rows.Count - n][col] = pageData;
                                        }
                                        dif = pageData;
                                    }
                                } 
                            }
                            
                            // Written into a column matching the counter name used by the
                            // aggregation methods.
                            row[col] = dif;
                            if (++typeIndex == 12)
                            {
                                typeIndex = 0;
                            }
                        }
                        dtPageCounts.Rows.Add(row);
                    }
                }

                {
                    DataTable result = null;
                    DataTable result1 = null;
                    Dictionary<string, string> resources = new Dictionary<string, string>();
                    using (result)
                    {
                        // Each aggregation method builds result1 from the per-day rows; week, day
                        // and month also fill resources with header labels keyed by their column
                        // prefixes, while the total keeps an empty dictionary.
                        switch (_aggUnitType.ToLowerInvariant())
                        {
                            case "week":
                                AggregateByWeek(dtPageCounts, out result1, out resources);
                                break;
                            case "month":
                                AggregateByMonth(dtPageCounts, out result1, out resources);
                                break;
                            case "day":
                                AggregateByDay(dtPageCounts, out result1, out resources);
                                break;
                            default:
                                AggregateTotal(dtPageCounts, out result1);
                                break;
                        }
                    }

                    // The Transformer is keyed by ReportId, ReportFormat and the page count
                    // column, and renders result1 limited to the requested counter types.
                    Transformer trans = new Transformer(string.Format("{0}{1}{2}", this.ReportId, this.ReportFormat, this._pageCountColumn));
                    string resultString = trans.Transform2String(result1, this._pageCountTypes, resources, this.Language);

                    // ISCOMPLETED is always "1" on this path; Chart is added only when the
                    // Transformer produced attached results, and then only the last one.
                    Dictionary<string, string> finalResult = new Dictionary<string, string>() {
                        { "Table",resultString}
                        ,{ "File",trans.GetResultFile()}
                        ,{"HTMLPATH", trans.GetResultHtmlPath() },
                    { "ISCOMPLETED", "1" }
                };
                    if (trans.GetAttachedResult().Count > 0)
                        finalResult.Add("Chart", trans.GetAttachedResult().LastOrDefault());
                    act.SetResult(finalResult);
                }
            }
        }

        /// <summary>
        /// Sums each printer's per-day rows into one row holding identity columns, a Total and a
        /// per-day AVG for each requested counter, a grand Total and TotalDay. A requested type
        /// that is not one of the twelve counter names throws KeyNotFoundException at
        /// item.Total[tp].
        /// </summary>
        private void AggregateTotal(DataTable table, out DataTable result)
        {
            // Groups on all five identity values, so a printer whose name, IP, MAC or model varied
            // between rows would appear in more than one group.
            var rows = (from row in table.AsEnumerable()
                        group row by new
                        {
                            PrinterID = row["PrinterID"]
                            ,
                            IP = row["IP"]
                            ,
                            Name = row["Name"]
                            ,
                            Mac = row["Mac"]
                            ,
                            Model = row["Model"]
                        } into g
                        select new
                        {
                            PrinterID = g.Key.PrinterID
                            ,
                            IP = g.Key.IP
                            ,
                            Name = g.Key.Name
                            ,
                            Model = g.Key.Model
                            ,
                            Mac = g.Key.Mac
                            ,
                            Count = g.Count()
                            ,
                            UpdateDateMax = g.Max(cnt => (DateTime)cnt["UpdateDate"])
                            ,
                            UpdateDateMin = g.Min(cnt => (DateTime)cnt["UpdateDate"])
                            ,
                            Total = new Dictionary<string, int>() 
                            {
                                {"ColorPage", g.Sum(cnt => (int)cnt["ColorPage"])},
                                {"MonoPage", g.Sum(cnt => (int)cnt["MonoPage"])},
                                {"Extra1", g.Sum(cnt => (int)cnt["Extra1"])},
                                {"Extra2", g.Sum(cnt => (int)cnt["Extra2"])},
                                {"A4LetterColor", g.Sum(cnt => (int)cnt["A4LetterColor"])},
                                {"A4LetterMono",  g.Sum(cnt => (int)cnt["A4LetterMono"])},
                                {"A4LetterExtra1",  g.Sum(cnt => (int)cnt["A4LetterExtra1"])},
                                {"A4LetterExtra2",  g.Sum(cnt => (int)cnt["A4LetterExtra2"])},
                                {"MFPScanPages",  g.Sum(cnt => (int)cnt["MFPScanPages"])},
                                { "MFPScanAdfPage" , g.Sum(cnt=>(int)cnt["MFPScanAdfPage"])},
                                { "MFPFaxSendCount" , g.Sum(cnt=>(int)cnt["MFPFaxSendCount"])},
                                { "MFPFaxReceiveCount" , g.Sum(cnt=>(int)cnt["MFPFaxReceiveCount"])}
                            }
                        }).ToList();

            result = new DataTable();
            result.Columns.Add(new DataColumn() { ColumnName = "PrinterID", DataType = typeof(string) });
            result.Columns.Add(new DataColumn() { ColumnName = "IP", DataType = typeof(string) });
            result.Columns.Add(new DataColumn() { ColumnName = "Name", DataType = typeof(string) });
            result.Columns.Add(new DataColumn() { ColumnName = "Mac", DataType = typeof(string) });
            result.Columns.Add(new DataColumn() { ColumnName = "Model", DataType = typeof(string) });

            // Columns follow the order of the requested types; the grand totals come last.
            foreach (string column in this._pageCountTypes.Keys)
            {
                result.Columns.Add(new DataColumn() { ColumnName = string.Format("Total{0}", column), DataType = typeof(int), DefaultValue = 0 });
                result.Columns.Add(new DataColumn() { ColumnName = string.Format("AVG{0}", column), DataType = typeof(double), DefaultValue = 0 });
            }

            result.Columns.Add(new DataColumn() { ColumnName = "Total", DataType = typeof(int), DefaultValue = 0 });
            result.Columns.Add(new DataColumn() { ColumnName = "TotalDay", DataType = typeof(double), DefaultValue = 0 });

            DataRow dataRow;
            int tempTotal;
            string columnName;
            DateTime fromDate;
            DateTime toDate;
            int diffDays;
            foreach (var item in rows)
            {
                // The object array fills the five identity columns in order; the remaining columns
                // start at their default of 0.
                dataRow = result.Rows.Add(new object[] { item.PrinterID, item.IP, item.Name, item.Mac, item.Model });

                tempTotal = 0;

                // A FromDate of DateTime.MinValue counts as no lower bound, so the printer's
                // earliest reading day is used instead.
                fromDate = (this.FromDate == DateTime.MinValue) ? item.UpdateDateMin : this.FromDate;
                // A ToDate within one day of DateTime.MaxValue counts as no upper bound, so the
                // latest reading day is used.
                toDate = (this.ToDate > DateTime.MaxValue.AddDays(-1)) ? item.UpdateDateMax : this.ToDate;
                // Inclusive day count, e.g. 1 to 10 January gives 9 + 1 = 10 days; TimeSpan.Days
                // drops any partial day.
                diffDays = (toDate - fromDate).Days + 1;

                foreach (var tp in _pageCountTypes.Keys)
                {
                    columnName = string.Format("Total{0}", tp);
                    if (!result.Columns.Contains(columnName))
                    {
                        result.Columns.Add(new DataColumn() { ColumnName = columnName, DataType = typeof(int), DefaultValue = 0 });
                    }
                    dataRow[columnName] = item.Total[tp];
                    // MFPScanAdfPage is excluded from the grand Total here and in every per-period
                    // total below.
                    if (!tp.Equals("MFPScanAdfPage"))
                    {
                        tempTotal += item.Total[tp];
                    }
                    columnName = string.Format("AVG{0}", tp);
                    if (!result.Columns.Contains(columnName))
                    {
                        result.Columns.Add(new DataColumn() { ColumnName = columnName, DataType = typeof(double), DefaultValue = 0 });
                    }
                    // Average per day over the span, e.g. 300 pages over 10 days gives 30.0.
                    dataRow[columnName] = (double)item.Total[tp] / (double)diffDays;
                }

                dataRow["Total"] = tempTotal;
                dataRow["TotalDay"] = (double)tempTotal / (double)diffDays;
            }
        }

        /// <summary>
        /// Starts from the AggregateTotal table and adds, for each reading day, a column per
        /// requested counter named date plus type, an AVG column equal to the same value, and day
        /// Total and AVG columns. Days a printer lacks keep the default 0.
        /// </summary>
        private void AggregateByDay(DataTable table, out DataTable result, out Dictionary<string,string> resources)
        {
            resources = new Dictionary<string, string>();
            AggregateTotal(table, out result);

            foreach (DataRow row in result.Rows)
            {
                object printerId = row["PrinterID"];
                // Picks out the per-day rows whose PrinterID matches this result row's value.
                var rows = (table.AsEnumerable().Where(rw => printerId == rw["PrinterID"]).Select(rw =>
                    new
                    {
                        PrinterID = rw["PrinterID"]
                        , UpdateDate = (DateTime)rw["UpdateDate"]
                        , Data = new Dictionary<string, int>() 
                        {
                            {"ColorPage", (int)rw["ColorPage"]},
                            {"MonoPage", (int)rw["MonoPage"]},
                            {"Extra1", (int)rw["Extra1"]},
                            {"Extra2", (int)rw["Extra2"]},
                            {"A4LetterColor", (int)rw["A4LetterColor"]},
                            {"A4LetterMono",  (int)rw["A4LetterMono"]},
                            {"A4LetterExtra1",  (int)rw["A4LetterExtra1"]},
                            {"A4LetterExtra2",  (int)rw["A4LetterExtra2"]},
                            {"MFPScanPages",  (int)rw["MFPScanPages"]},
                            { "MFPScanAdfPage",(int)rw["MFPScanAdfPage"]},
                            { "MFPFaxSendCount",(int)rw["MFPFaxSendCount"]},
                            { "MFPFaxReceiveCount", (int)rw["MFPFaxReceiveCount"]}
                        }
                    }
                    )).ToList();
                foreach (var r in rows)
                {
                    var updateDate = r.UpdateDate;
                    // The yyyy-MM-dd string is the column-name prefix, so one column set exists
                    // per calendar day.
                    var s = updateDate.ToString("yyyy-MM-dd");
                    // The label stored in resources is the short date in the current culture; the
                    // first one recorded for a prefix is kept.
                    var sr = r.UpdateDate.ToString("d");
                    if (!resources.ContainsKey(s))
                    {
                        resources.Add(s, sr);
                    }
                    int tempCount = 0;

                    foreach(var tp in _pageCountTypes.Keys)
                    {
                        // For example the 2-digit-padded day key followed by ColorPage, and the
                        // same plus AVG for its average.
                        string sc = string.Format("{0}{1}", s, tp);
                        if (!result.Columns.Contains(sc))
                        {
                            result.Columns.Add(new DataColumn() { ColumnName = sc, DataType = typeof(int), DefaultValue = 0 });
                        }
                        row[sc] = r.Data[tp];
                        if (!tp.Equals("MFPScanAdfPage"))
                        {
                            tempCount += r.Data[tp];
                        } 
                        sc = string.Format("{0}{1}AVG", s, tp);
                        if (!result.Columns.Contains(sc))
                        {
                            result.Columns.Add(new DataColumn() { ColumnName = sc, DataType = typeof(double), DefaultValue = 0 });
                        }
                        // A day's average equals its count because the period is one day.
                        row[sc] = (double)r.Data[tp];
                    }
                    // Day total sums the requested counters except MFPScanAdfPage.
                    string colName = string.Format("{0}Total", s);
                    if (!result.Columns.Contains(colName))
                    {
                        result.Columns.Add(new DataColumn() { ColumnName = colName, DataType = typeof(int), DefaultValue = 0 });
                    }
                    row[colName] = tempCount;
                    colName = string.Format("{0}AVG", s);
                    if (!result.Columns.Contains(colName))
                    {
                        result.Columns.Add(new DataColumn() { ColumnName = colName, DataType = typeof(double), DefaultValue = 0 });
                    }
                    row[colName] = (double)tempCount;
                }
            }
        }

        /// <summary>
        /// Same layout as the day version, but the per-day rows are summed per week number and
        /// every average divides by 7.
        /// </summary>
        private void AggregateByWeek(DataTable table, out DataTable result, out Dictionary<string, string> resources)
        {
            resources = new Dictionary<string, string>();
            AggregateTotal(table, out result);

            foreach (DataRow row in result.Rows)
            {
                object printerId = row["PrinterID"];
                // Groups this printer's day rows on UpdateWeek and sums each counter within the
                // week.
                var rows = (table.AsEnumerable().Where(rw => printerId == rw["PrinterID"])
                    .GroupBy(rw =>
                        new
                        {
                            PrinterID = rw["PrinterID"]
                            ,UpdateWeek = ((int)rw["UpdateWeek"])
                        }
                    ).Select(g =>
                        new
                        {
                            PrinterID = g.Key.PrinterID
                            ,UpdateWeek = g.Key.UpdateWeek
                            ,Data = new Dictionary<string, int>(){
                                {"ColorPage", g.Sum(cnt => (int)cnt["ColorPage"])},
                                {"MonoPage", g.Sum(cnt => (int)cnt["MonoPage"])},
                                {"Extra1", g.Sum(cnt => (int)cnt["Extra1"])},
                                {"Extra2", g.Sum(cnt => (int)cnt["Extra2"])},
                                {"A4LetterColor", g.Sum(cnt => (int)cnt["A4LetterColor"])},
                                {"A4LetterMono",  g.Sum(cnt => (int)cnt["A4LetterMono"])},
                                {"A4LetterExtra1",  g.Sum(cnt => (int)cnt["A4LetterExtra1"])},
                                {"A4LetterExtra2",  g.Sum(cnt => (int)cnt["A4LetterExtra2"])},
                                {"MFPScanPages",  g.Sum(cnt => (int)cnt["MFPScanPages"])},
                                { "MFPScanAdfPage" , g.Sum(cnt=>(int)cnt["MFPScanAdfPage"])},
                                { "MFPFaxSendCount" , g.Sum(cnt=>(int)cnt["MFPFaxSendCount"])},
                                { "MFPFaxReceiveCount" , g.Sum(cnt=>(int)cnt["MFPFaxReceiveCount"])}
                            }
                        }
                        )).ToList();

                foreach (var r in rows)
                {
                    // Column prefix and label are both the week number followed by WEEK, e.g.
                    // 3WEEK.
                    var s = string.Format("{0}WEEK", r.UpdateWeek);
                    if (!resources.ContainsKey(s))
                    {
                        resources.Add(s, s);
                    }
                    int tempCount = 0;
                    foreach(var tp in _pageCountTypes.Keys)
                    {
                        string sc = string.Format("{0}{1}", s, tp);
                        if (!result.Columns.Contains(sc))
                        {
                            result.Columns.Add(new DataColumn() { ColumnName = sc, DataType = typeof(int), DefaultValue = 0 });
                        }
                        row[sc] = r.Data[tp];
                        if (!tp.Equals("MFPScanAdfPage"))
                        {
                            tempCount += r.Data[tp];
                        }
                        sc = string.Format("{0}{1}AVG", s, tp);
                        if (!result.Columns.Contains(sc))
                        {
                            result.Columns.Add(new DataColumn() { ColumnName = sc, DataType = typeof(double), DefaultValue = 0 });
                        }
                        // Divides by a fixed 7 whatever number of days of the week had readings,
                        // e.g. 70 pages give 10.0.
                        row[sc] = (double)r.Data[tp]/7.0;
                    }
                    string colName = string.Format("{0}Total", s);
                    if (!result.Columns.Contains(colName))
                    {
                        result.Columns.Add(new DataColumn() { ColumnName = colName, DataType = typeof(int), DefaultValue = 0 });
                    }
                    row[colName] = tempCount;
                    colName = string.Format("{0}AVG", s);
                    if (!result.Columns.Contains(colName))
                    {
                        result.Columns.Add(new DataColumn() { ColumnName = colName, DataType = typeof(double), DefaultValue = 0 });
                    }
                    row[colName] = (double)tempCount/7.0;
                }
            }
        }

        /// <summary>
        /// Same layout as the day version, but day rows are summed per UpdateMonth bucket and
        /// averages divide by the day count derived from ReportCommonAction.CalcCutOffDateAfter.
        /// </summary>
        private void AggregateByMonth(DataTable table, out DataTable result, out  Dictionary<string, string> resources)
        {
            resources = new Dictionary<string, string>();
            AggregateTotal(table, out result);

            foreach (DataRow row in result.Rows)
            {
                object printerId = row["PrinterID"];
                // Groups this printer's day rows on the month bucket computed in DoExecute and
                // sums each counter within it.
                var rows = (table.AsEnumerable().Where(rw => printerId == rw["PrinterID"])
                    .GroupBy(rw =>
                        new
                        {
                            PrinterID = rw["PrinterID"]
                            ,UpdateMonth = ((DateTime)rw["UpdateMonth"])
                        }
                    ).Select(g =>
                        new
                        {
                            PrinterID = g.Key.PrinterID
                            ,UpdateMonth = g.Key.UpdateMonth
                            ,Data = new Dictionary<string, int>(){
                                {"ColorPage", g.Sum(cnt => (int)cnt["ColorPage"])},
                                {"MonoPage", g.Sum(cnt => (int)cnt["MonoPage"])},
                                {"Extra1", g.Sum(cnt => (int)cnt["Extra1"])},
                                {"Extra2", g.Sum(cnt => (int)cnt["Extra2"])},
                                {"A4LetterColor", g.Sum(cnt => (int)cnt["A4LetterColor"])},
                                {"A4LetterMono",  g.Sum(cnt => (int)cnt["A4LetterMono"])},
                                {"A4LetterExtra1",  g.Sum(cnt => (int)cnt["A4LetterExtra1"])},
                                {"A4LetterExtra2",  g.Sum(cnt => (int)cnt["A4LetterExtra2"])},
                                {"MFPScanPages",  g.Sum(cnt => (int)cnt["MFPScanPages"])},
                                { "MFPScanAdfPage" , g.Sum(cnt=>(int)cnt["MFPScanAdfPage"])},
                                { "MFPFaxSendCount" , g.Sum(cnt=>(int)cnt["MFPFaxSendCount"])},
                                { "MFPFaxReceiveCount" , g.Sum(cnt=>(int)cnt["MFPFaxReceiveCount"])}
                            }
                        }
                        )).ToList();

                foreach (var r in rows)
                {
                    string resource = string.Empty;
                    // Turns the bucket into a yyyy-MM column prefix and a culture year-month
                    // label.
                    var s = CalculateMonth(r.UpdateMonth, out resource);
                    if (!resources.ContainsKey(s))
                    {
                        resources.Add(s, resource);
                    }
                    // The divisor for every average in this month comes from this difference in
                    // whole days.
                    int days = (r.UpdateMonth - ReportCommonAction.CalcCutOffDateAfter(r.UpdateMonth)).Days;
                    int tempCount = 0;
                    foreach (var tp in _pageCountTypes.Keys)
                    {
                        string sc = string.Format("{0}{1}", s, tp);
                        if (!result.Columns.Contains(sc))
                        {
                            result.Columns.Add(new DataColumn() { ColumnName = sc, DataType = typeof(int), DefaultValue = 0 });
                        }
                        row[sc] = r.Data[tp];
                        if (!tp.Equals("MFPScanAdfPage"))
                        {
                            tempCount += r.Data[tp];
                        }
                        sc = string.Format("{0}{1}AVG", s, tp);
                        if (!result.Columns.Contains(sc))
                        {
                            result.Columns.Add(new DataColumn() { ColumnName = sc, DataType = typeof(double), DefaultValue = 0 });
                        }
                        row[sc] = (double)r.Data[tp] / (double)days;
                    }
                    string colName = string.Format("{0}Total", s);
                    if (!result.Columns.Contains(colName))
                    {
                        result.Columns.Add(new DataColumn() { ColumnName = colName, DataType = typeof(int), DefaultValue = 0 });
                    }
                    row[colName] = tempCount;
                    colName = string.Format("{0}AVG", s);
                    if (!result.Columns.Contains(colName))
                    {
                        result.Columns.Add(new DataColumn() { ColumnName = colName, DataType = typeof(double), DefaultValue = 0 });
                    }
                    row[colName] = (double)tempCount / (double)days;
                }
            }
        }

        /// <summary>
        /// Maps a date to a yyyy-MM key and a year-month label through CalcCutOffDate, shifting to
        /// the previous cut-off when the CutToNextMonth setting is on.
        /// </summary>
        private static string CalculateMonth(DateTime getTime,out string resource)
        {
            var date = getTime;
            bool cutToNext;
            // Only a setting that parses as true turns the shift on; a missing or unparsable value
            // leaves it off.
            bool CheckCutToNext = bool.TryParse(SettingFactory.GetInstance().GetComponent().GetSystemSetting("CutToNextMonth"),out cutToNext) && cutToNext;
            // With the setting on, the cut-off date of the date is moved back one month and run
            // through CalcCutOffDate again.
            var dd = CheckCutToNext ? CalcCutOffDate(CalcCutOffDate(date).AddMonths(-1)) : CalcCutOffDate(date);
            // y is the culture's year-month pattern, used as the display label for the column
            // prefix.
            resource = dd.ToString("y");
            return dd.ToString("yyyy-MM");
        }

        /// <summary>
        /// Flattens readings into a table: one row per non-empty reading, with an UpdateDate column
        /// plus one column per property. Returns a null table when the input is null, empty, or
        /// begins with a null or empty reading.
        /// </summary>
        private void GetPropertyTable(List<List<IPrinterProperty>> props, out DataTable table)
        {
            // Callers test for null to skip a printer, so every early return leaves table null.
            table = null;
            if (null == props)
                return ;
            if(!props.Any()) 
                return;
            var first = props.FirstOrDefault();
            if (null == first) 
                return;
            if (!first.Any())
                return;
            // The schema comes only from the first reading: later readings that have a property
            // name it lacks, or a value of another type, make the row assignment throw.
            table = new DataTable("PrinterProperty");
            table.Columns.Add(new DataColumn() { ColumnName = "UpdateDate", DataType = typeof(DateTime)});
            foreach (var pp in first)
            {
                // Each column's type is the runtime type of that property's value in the first
                // reading.
                table.Columns.Add(new DataColumn() { ColumnName = pp.GetName(), DataType = pp.GetValue().GetType() });
            }
            foreach (var prop in props)
            {
                if(null !=prop && prop.Any())
                {
                    DataRow row = table.NewRow();
                    foreach (var pp in prop)
                    {
                        // Only the date part is kept, so readings taken on the same day share an
                        // UpdateDate and DoExecute groups them together; within one reading the
                        // last property's time wins.
                        row["UpdateDate"] = pp.GetUpdateTime().Date;
                        row[pp.GetName()] = pp.GetValue();
                    }
                    table.Rows.Add(row);
                }
            }
        }
    }
}
