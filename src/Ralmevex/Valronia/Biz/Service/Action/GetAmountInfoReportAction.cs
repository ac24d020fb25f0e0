/*
 * Builds the amount report for a set of printers. The constructor reads the report options and
 * resolves the report's data source XML through FileMapping.xml under the configured absolute
 * path. It throws at once if either file or the mapping entry is missing. DoExecute can first
 * refresh device data, then requests data for the printers in batches of 200 and merges it into
 * one table. It adds computed columns for "#Function:" column definitions by calling Algorithm
 * methods through reflection, then renders the table with an XSLT transformer. The result is a
 * dictionary holding the HTML table, the result file, the HTML path and a completion flag.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System.Xml;
using System.IO;
using Ralmevex.Valronia.Biz.Aggregate;
using System.Linq;
using System.Data;
using System.Text.RegularExpressions;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// 作成金额报表
    /// </summary>
    public class GetAmountInfoReportAction : ReportAction.DeviceInfoCommonAction
    {
        /// <summary>
        /// 数据源文件
        /// </summary>
        private readonly string _dataSource;

        /// <summary>
        /// Set from collectFlag. When true, DoExecute runs a device data collection before any data
        /// is requested.
        /// </summary>
        private bool isRefresh = false;
        /// <summary>
        /// collect数据采集条件
        /// </summary>
        private readonly string _condition;

        /// <summary>
        /// 作成金额报表构造函数
        /// </summary>
        /// <param name="condition">条件</param>
        /// <param name="sessionId">会话ID</param>
        public GetAmountInfoReportAction(Dictionary<string, List<string>> condition, string sessionId)
            : base(condition)
        {
            // The condition must contain both "collectFlag" and "reportType", because the
            // dictionary indexer throws for a missing key. Only the exact text "True" turns on a
            // refresh: "true" or an empty list leaves it off.
            if ("True".Equals(condition["collectFlag"].FirstOrDefault()))
            {
                isRefresh = true;
            }
            this._condition = condition["reportType"].FirstOrDefault();
            // The mapping file sits at Xml\Aggregate\FileMapping.xml under the configured absolute
            // path.
            var mappingFile = Path.Combine(GetSystemConfigValue(ABSPATH), "Xml\\Aggregate", "FileMapping.xml");
            if (!File.Exists(mappingFile))
            {
                throw new GaiaException("FileMapping.xml is missing.", GaiaError.System, GaiaLevel.Error);
            }

            var doc = new XmlDocument();
            doc.Load(mappingFile);
            // Selects the dataSource attribute of the file element whose id equals this report's
            // ID. The attribute holds a path that is combined with the same absolute path.
            var dataSource = doc.SelectSingleNode("/filemapping/file[@id='" + ReportId + "']/@dataSource");
            if (dataSource == null)
            {
                throw new GaiaException("Data source setting is missing.", GaiaError.System, GaiaLevel.Error);
            }

            _dataSource = Path.Combine(GetSystemConfigValue(ABSPATH), dataSource.Value);
            if (!File.Exists(_dataSource))
            {
                throw new GaiaException("Data source xml is missing.", GaiaError.System, GaiaLevel.Error);
            }
        }

        /// <summary>
        /// Execute
        /// </summary>
        /// <param name="act">act</param>
        public override void DoExecute(Action act)
        {
            if (isRefresh)
            {
                //collect数据采集一下。
                var collect = new CollectDeviceInfoConditionAction(SearchKey, _condition);
                collect.Run();
            }

            // Printer IDs are formatted with the invariant culture, so the request condition does
            // not depend on the server's locale.
            var indexList = Printers.Select(p => p.GetPrinterID().ToString(System.Globalization.CultureInfo.InvariantCulture)).ToList();
            using (var dataSourceResult = new DataTable())
            {
                var exactData = new List<string>();
                // With 450 printers, for example, requests are sent after the 200th and the 400th
                // ID, and the remaining 50 go in the request after the loop.
                foreach (var it in indexList)
                {
                    exactData.Add(it);

                    // 200件ずつ取得
                    if (exactData.Count >= 200)
                    {
                        var aggregateCondition = new AggregateCondition();
                        aggregateCondition.SetCondition(
                            new Dictionary<string, List<string>> { { "printerId", exactData } });
                        var dataRequester = new DataRequesterImpl();
                        using (var dataSource = dataRequester.RequesterData(_dataSource,
                            aggregateCondition))
                        {
                            if (dataSource != null)
                            {
                                // Merge adds each batch's rows into the single result table; a
                                // null batch is skipped.
                                dataSourceResult.Merge(dataSource);
                            }
                        }

                        // The condition built above holds this same list, so it is cleared only
                        // after the request has used it, and then reused for the next batch.
                        exactData.Clear();
                    }
                }

                // Sends the last, partial batch. With no printers at all, no request is made and
                // the table stays empty.
                if (exactData.Count > 0)
                {
                    var aggregateCondition = new AggregateCondition();
                    aggregateCondition.SetCondition(
                        new Dictionary<string, List<string>> { { "printerId", exactData } });
                    var dataRequester = new DataRequesterImpl();
                    using (var dataSource = dataRequester.RequesterData(_dataSource,
                        aggregateCondition))
                    {
                        if (dataSource != null)
                        {
                            dataSourceResult.Merge(dataSource);
                        }
                    }
                }

                List<ColumnView> columnViewList = new List<ColumnView>();
                // With no user, the report's default layout is used. The amount report reads the
                // user's layout stored as "AmountReportColumn", and other reports use their own ID
                // with the user.
                if (string.IsNullOrEmpty(UserId))
                {
                    columnViewList
                        .AddRange(ColumnViewManager.GetColumnViewList(ReportId));
                }
                else if ("AmountInfoReport".Equals(ReportId))
                {
                    columnViewList
                        .AddRange(ColumnViewManager.GetColumnViewList("AmountReportColumn", UserId));
                }
                else
                {
                    columnViewList
                        .AddRange(ColumnViewManager.GetColumnViewList(ReportId, UserId));
                }

                // 内容が正規表現で該当するもの
                List<ColumnView> filteredColumns = columnViewList
                    .Where(col => col.Visible & Regex.Match(col.Data, @"^[#\w:\(@,\) ]+$").Success).ToList();
                // Only visible columns whose Data consists of word characters, spaces and the
                // signs # : ( ) @ , are kept; all others are dropped from the report. A function
                // column gets a computed name, which becomes a new table column filled row by row.
                // col.Data is then switched to that name, so the transformer options point at the
                // computed column.
                foreach (ColumnView col in filteredColumns)
                {
                    string checkColumn = CheckDataColumn(col.Data);
                    // A plain column yields an empty name and is left as it is; a computed column
                    // that is already in the table is not filled again.
                    if (!string.IsNullOrEmpty(checkColumn) && !dataSourceResult.Columns.Contains(checkColumn))
                    {
                        // 必要なカラムがまだ追加されていない場合
                        dataSourceResult.Columns.Add(checkColumn);
                        foreach (DataRow dataRow in dataSourceResult.Rows)
                        {
                            string functionData = DoFunction(col.Data, dataRow);
                            dataRow.SetField<string>(checkColumn, functionData);
                        }

                        col.Data = checkColumn;
                    }
                }

                // Sorts ascending by Order, after the computed names have been set.
                filteredColumns.Sort(delegate(ColumnView x, ColumnView y)
                {
                    return (x.Order < y.Order) ? -1 : ((x.Order > y.Order) ? 1 : 0);
                });
                Dictionary<string, string> options = new Dictionary<string, string>();
                Dictionary<string, string> custom = new Dictionary<string, string>();
                // Each distinct Data value is added once with "listview", because Add throws on a
                // duplicate key. The custom map stays empty.
                foreach (ColumnView visibleColumn in filteredColumns.Where(
                        ls => !options.ContainsKey(ls.Data)))
                {
                    options.Add(visibleColumn.Data, "listview");
                }

                IAggregateComponent aggregateComponent =
                    AggregateFactory.GetInstance().GetComponent();

                ITransformer transformer =
                    aggregateComponent.CreateXslTransformer(
                        string.Format("{0}{1}", ReportId, ReportFormat));

                // Rendered in the action's Language. File and HTMLPATH are read from the
                // transformer only after this call.
                string htmlTable =
                    transformer.Transform2String(
                        dataSourceResult,
                        options,
                        custom,
                        Language);

                // ISCOMPLETED is always "1" on this path, because the result is only built after
                // rendering.
                Dictionary<string, string> result = new Dictionary<string, string>()
                {
                    { "Table", htmlTable },
                    { "File", transformer.GetResultFile() },
                    { "HTMLPATH", transformer.GetResultHtmlPath() },
                    { "ISCOMPLETED", "1" }
                };
                act.SetResult(result);
            }
        }

        /// <summary>
        /// 系统管理获取配置参数值方法
        /// </summary>
        /// <param name="key">key</param>
        /// <returns>value</returns>
        static string GetSystemConfigValue(string key)
        {
            // Reads one system setting through the system monitor's editor. It supplies the
            // absolute path that both XML files are resolved against.
            SystemMonitorFactory systemMonitorFactory =
                SystemMonitorFactory.GetInstance();
            ISystemMonitorComponent systemMonitorComponent =
                systemMonitorFactory.GetSystemMonitorComponent();
            ISystemEditor systemEditor =
                systemMonitorComponent.GetSystemEditor();
            var obj = systemEditor.GetValue(key);
            return obj.GetSystemConfigValue();
        }

        private static string CheckDataColumn(string data)
        {
            Match temp = Regex.Match(data, @"^[ ]*#Function[ ]*:[ ]*(\w+)\(([\w@, ]*)\)[ ]*$");
            if (!temp.Success)
            {
                return string.Empty;
            }

            // Example: "#Function:Sum(@x,@y)" gives "_Func_Sum_x_y_", one part for each "@word"
            // argument in order.
            string function = $"_Func_{temp.Groups[1]}_";
            var paramList = temp.Groups[2].Value;

            // 引数取得
            MatchCollection paramResults = Regex.Matches(paramList, @"@(\w+)");
            foreach (Match paramResult in paramResults)
            {
                function += $"{paramResult.Groups[1]}_";
            }

            return function;
        }

        /// <summary>
        /// Computes one cell. It parses the same definition, substitutes row values into each
        /// argument, and calls the public static Algorithm method of that name with every argument
        /// as a string. Any failure gives an empty string, for example no such method, a wrong
        /// argument count or a method that throws.
        /// </summary>
        private string DoFunction(string data, DataRow dataRow)
        {
            Match temp = Regex.Match(data, @"^[ ]*#Function[ ]*:[ ]*(\w+)\(([\w@, ]*)\)[ ]*$");
            if (!temp.Success)
            {
                return string.Empty;
            }

            string function = temp.Groups[1].Value;
            string paramList = temp.Groups[2].Value;
            try
            {
                // Splitting on commas keeps empty parts: "Sum()" passes one empty string, and
                // "Sum(@a,,@b)" passes three arguments.
                var paramArray = paramList.Split(',');
                string[] convertedParam = new string[paramArray.Length];
                int count = 0;
                foreach (string param in paramArray)
                {
                    // Trim runs after substitution, so leading and trailing spaces of the
                    // substituted argument are removed.
                    convertedParam[count] = ChangeParam(param, dataRow).Trim();
                    count++;
                }

                var method = typeof(Algorithm).GetMethod(function, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);

                object[] parameters = new object[convertedParam.Length];
                for (int i = 0; i < convertedParam.Length; i++)
                {
                    parameters[i] = convertedParam[i];
                }

                // A method that returns null makes ToString throw, and the catch turns that into
                // an empty string too.
                return method.Invoke(null, parameters).ToString();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        private static string ChangeParam(string paramName, DataRow dataRow)
        {
            var returnStr = paramName;
            try
            {
                // Every "@field" in an argument is substituted; an argument with no "@field" passes
                // as it is.
                MatchCollection matchs = Regex.Matches(paramName, @"[@]\w+");
                foreach (var name in matchs)
                {
                    //字段名
                    string filedname = name.ToString();
                    //去掉@变量
                    string removeSymStr = filedname.Substring(1, filedname.Length - 1);
                    try
                    {
                        returnStr = returnStr.Replace(filedname, dataRow[removeSymStr].ToString());
                    }
                    catch (Exception)
                    {
                        return string.Empty;
                    }
                }
            }
            catch
            {
                return string.Empty;
            }

            return returnStr;
        }
    }
}
