/*
 * Builds a printer report. The constructor finds the report's data source XML through
 * FileMapping.xml and throws early if either file is missing. DoExecute can first run a fresh
 * collection, then loads data for the inherited Printers list in batches, adds computed columns
 * and renders the table through an XSL transformer. A computed column comes from a visible column
 * view whose Data has the form #Function:Name(@col, ...): CheckDataColumn derives its column name,
 * and DoFunction calls the matching public static method on Algorithm with the @ tokens replaced
 * by row values through ChangeParam.
 */
using Ralmevex.Valronia.Biz.Common.User;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.Printer;
using System.Data;
using System.Reflection;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using Ralmevex.Valronia.Biz.Aggregate;
using Ralmevex.Valronia.Biz.Common.Setting;
using System.Globalization;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// Class GetPrinterInfoAction
    /// </summary>
    public class GetPrinterInfoAction : Ralmevex.Valronia.Biz.Service.Action.ReportAction.DeviceInfoCommonAction
    {
        /// <summary>
        /// Full path of the report's data XML, resolved and checked in the constructor.
        /// </summary>
        private readonly string _dataSource;
        private readonly string _sessionId;
        private bool isRefresh = false; // 是否在获取报表数据之前进行最新信息收集
        private readonly string _condition; //Condition to filter printer

        /// <summary>
        /// The base constructor runs first, and condition must contain collectFlag and reportType
        /// entries, or the indexer throws KeyNotFoundException. Refresh is enabled only when the
        /// first collectFlag value is exactly "True"; an empty list gives null and leaves it off.
        /// </summary>
        public GetPrinterInfoAction(Dictionary<string, List<string>> condition, string sessionId)
            :base(condition)
        {
            this._sessionId = sessionId;

            //check for refresh flag
            if ("True".Equals(condition["collectFlag"].FirstOrDefault<string>()))
            {
                this.isRefresh = true;
            }
            // The first reportType value is the filter later passed to the collection action, or
            // null when the list is empty.
            this._condition = condition["reportType"].FirstOrDefault<string>();

            // 判断报表数据文件是否存在
            string mappingPath = Path.Combine(this.GetSystemConfigValue(ABSPATH), "Xml\\Aggregate", "FileMapping.xml");
            if (!File.Exists(mappingPath))
            {
                throw new GaiaException("FileMapping.xml is missing.", GaiaError.GaiaFileNotFount, GaiaLevel.Error);
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(mappingPath);
            // Selects the dataSource attribute of the file element whose id equals ReportId; its
            // value is a path relative to the configured absolute path.
            XmlNode sourceXmlPathNode = doc.SelectSingleNode("/filemapping/file[@id='" + ReportId + "']/@dataSource");
            if (sourceXmlPathNode == null)
            {
                throw new GaiaException("Data source setting is missing.", GaiaError.GaiaFileNotFount, GaiaLevel.Error);
            }
            this._dataSource = Path.Combine(this.GetSystemConfigValue(ABSPATH), sourceXmlPathNode.Value);

            // Checking here makes a missing data source fail at construction rather than in
            // DoExecute.
            if (!File.Exists(this._dataSource))
            {
                throw new GaiaException("Data source xml is missing.", GaiaError.GaiaFileNotFount, GaiaLevel.Error);
            }
        }

        public override void DoExecute(Action act)
        {
            //进行最新信息检测

            if (this.isRefresh)
            {
                // Runs before any data is read, so the batches below query after the collection
                // step.
                var action = new CollectDeviceInfoConditionAction(this.SearchKey, this._condition);
                action.Run();
            }

            //执行聚合操作
            List<string> printerIdList = Printers.Select(p => p.GetPrinterID().ToString(CultureInfo.InvariantCulture)).ToList();

            IAggregateComponent aggregateComponent = AggregateFactory.GetInstance().GetComponent();

            // Every batch result is merged into this table, which is disposed when the block ends.
            using (DataTable dataTable = new DataTable())
            {
                //分割数据，每次数据不超过200个
                List<string> printerIds = new List<string>();
                foreach (string printerId in printerIdList)
                {
                    printerIds.Add(printerId);
                    // Ids are sent in batches of at most 200; for 450 printers the loop sends two
                    // batches of 200 and the block after the loop sends the last 50. A null result
                    // from a request is skipped.
                    if (printerIds.Count >= 200)
                    {
                        AggregateCondition condition = new AggregateCondition();
                        condition.SetCondition(new Dictionary<string, List<string>> { { "printerId", printerIds } });

                        DataRequesterImpl requester = new DataRequesterImpl();
                        using (DataTable dt = requester.RequesterData(_dataSource, condition))
                        {
                            if (dt != null)
                            {
                                dataTable.Merge(dt);
                            }
                        }
                        printerIds.Clear();
                    }
                }
                // Sends the final partial batch; with no printers nothing is requested and the
                // table stays empty.
                if (printerIds.Count > 0)
                {
                    AggregateCondition condition = new AggregateCondition();
                    condition.SetCondition(new Dictionary<string, List<string>> { { "printerId", printerIds } });

                    DataRequesterImpl requester = new DataRequesterImpl();
                    using (DataTable dt = requester.RequesterData(_dataSource, condition))
                    {
                        if (dt != null)
                        {
                            dataTable.Merge(dt);
                        }
                    }
                }

                // 获取控制台上所设定的列
                List<ColumnView> sourceList = new List<ColumnView>();

                // Without a user id the report's default column views are used. With one, the
                // user's views are used, and ReportPrinterInfoCustom reads the views stored under
                // AllPrinterList_Custom.
                if (string.IsNullOrEmpty(this.UserId))
                {
                    sourceList.AddRange(ColumnViewManager.GetColumnViewList(this.ReportId));
                }
                else
                {
                    if ("ReportPrinterInfoCustom".Equals(this.ReportId))
                    {
                        sourceList.AddRange(ColumnViewManager.GetColumnViewList("AllPrinterList_Custom", this.UserId));
                    }
                    else
                    {
                        sourceList.AddRange(ColumnViewManager.GetColumnViewList(this.ReportId, this.UserId));
                    }
                }

                // 抽出显示的列
                List<ColumnView> columns = sourceList.Where(col => col.Visible & Regex.Match(col.Data, "^[#\\w:\\(@,\\) ]+$").Success).ToList();
                // For each #Function entry not already in the table, a column is added and filled
                // row by row by DoFunction. The view's Data is then replaced by the generated name
                // so the options below refer to the new column. Other entries keep their Data.
                foreach (var column in columns)
                {
                    string columnName = CheckDataColumn(column.Data);
                    if (!string.IsNullOrEmpty(columnName) && !dataTable.Columns.Contains(columnName))
                    {
                        dataTable.Columns.Add(columnName);
                        foreach (DataRow row in dataTable.Rows)
                        {
                            string result = this.DoFunction(column.Data, row);
                            row.SetField(columnName, result);
                        }
                        column.Data = columnName;
                    }
                }

                // 输出文件
                columns.Sort((ColumnView x, ColumnView y) => { return x.Order < y.Order ? -1 : (x.Order > y.Order ? 1 : 0); });
                // Columns are already sorted by Order, so when two views share a Data name, the
                // one with the lower Order supplies the "listview" option.
                Dictionary<string, string> options = new Dictionary<string, string>();
                foreach (ColumnView column in columns.Where(col => !options.ContainsKey(col.Data)))
                {
                    options.Add(column.Data, "listview");
                }
                Dictionary<string, string> xslParameters = new Dictionary<string, string>();
                IAggregateComponent component = AggregateFactory.GetInstance().GetComponent();
                // The transformer is chosen by joining ReportId and ReportFormat.
                ITransformer transformer = component.CreateXslTransformer(string.Format("{0}{1}", ReportId, ReportFormat));
                string result2 = transformer.Transform2String(dataTable, options, xslParameters, Language);

                // The caller gets the rendered table text with the output file and HTML paths, and
                // ISCOMPLETED is set to 1.
                var d = new Dictionary<string, string>() { {"Table", result2}, {"File", transformer.GetResultFile()}, {"HTMLPATH",transformer.GetResultHtmlPath()},
                {"ISCOMPLETED","1"}};
                act.SetResult(d);
            }
        }

        /// <summary>
        /// 查询系统设定值
        /// </summary>
        /// <param name="key">Switch identification</param>
        /// <returns>System settings</returns>
        private string GetSystemConfigValue(string key)
        {
            // The constructor calls this with ABSPATH to get the base folder for both
            // FileMapping.xml and the data source.
            string value = string.Empty;
            SystemMonitorFactory systemMonitorFactory = SystemMonitorFactory.GetInstance();
            ISystemMonitorComponent component = systemMonitorFactory.GetSystemMonitorComponent();
            ISystemEditor editor = component.GetSystemEditor();
            value = (editor.GetValue(key)).GetSystemConfigValue();
            return value;
        }

        /// <summary>
        /// 检查对应的Property数据格式是否正确
        /// </summary>
        /// <param name="data">对应值</param>
        /// <returns>数据合法值为该列数据名,不合法值返回为空</returns>
        private string CheckDataColumn(string data)
        {
            // Example: "#Function:Sum(@a, @b)" yields _Func_Sum_a_b_. Data without the
            // #Function:Name(...) shape yields an empty string, which the caller treats as not a
            // computed column.
            var result = Regex.Match(data, "^[ ]*#Function[ ]*:[ ]*(\\w+)\\(([\\w@, ]*)\\)[ ]*$");
            if (!result.Success)
            {
                return string.Empty;
            }

            string propertyResult = "_Func_" + result.Groups[1] + "_";
            string param = result.Groups[2].Value;
            foreach (Match paramResult in Regex.Matches(param, "@(\\w+)"))
            {
                propertyResult += paramResult.Groups[1] + "_";
            }
            return propertyResult;
        }

        /// <summary>
        /// 执行函数运算返回对应DataRow的新列
        /// </summary>
        /// <param name="data">对应值</param>
        /// <param name="dataRow">对应DataRow</param>
        /// <returns>DataRow经过运算后获得的新列</returns>
        private string DoFunction(string data, DataRow dataRow)
        {
            string result;
            // Same pattern as CheckDataColumn, so only entries that produced a column name are
            // evaluated here.
            var funcResult = Regex.Match(data, "^[ ]*#Function[ ]*:[ ]*(\\w+)\\(([\\w@, ]*)\\)[ ]*$");
            if (!funcResult.Success)
            {
                return string.Empty;
            }

            string function = funcResult.Groups[1].Value; //方法名
            string paramResult = funcResult.Groups[2].Value; //参数
            try
            {

                // Each comma-separated parameter is resolved against the row and trimmed, and all
                // arguments are passed as strings. Empty parentheses such as Name() still pass one
                // empty-string argument.
                string[] paramResults = paramResult.Split(',');
                string[] param = new string[paramResults.Length];

                int i = 0;
                foreach (string paramName in paramResults)
                {
                    param[i] = ChangeParam(paramName, dataRow).Trim();
                    i++;
                }
                // An unknown method name, a wrong argument count or type, an exception inside the
                // method or a null return all reach the catch and yield an empty cell.
                MethodInfo info = typeof(Ralmevex.Valronia.Biz.Aggregate.Algorithm).GetMethod(function, BindingFlags.Public | BindingFlags.Static);
                object[] parm = new object[param.Length];
                for (int j = 0; j < param.Length; j++)
                {
                    parm[j] = param[j];
                }

                result = info.Invoke(null, parm).ToString();
            }
            catch (Exception)
            {
                result = string.Empty;
            }
            return result;
        }

        /// <summary>
        /// 将参数中我所有存在“@”的字段替换成相应实际的数据
        /// </summary>
        /// <param name="paramName">对应结果如："@printer:name"</param>
        /// <param name="dataRow">对应DataRow</param>
        /// <returns>替换数据后的参数</returns>
        private string ChangeParam(string paramName, DataRow dataRow)
        {
            // Each @name token is replaced with the text of that row column. A token naming a
            // column the row lacks makes the whole parameter empty. Example: "@a" with a = 5
            // becomes "5".
            string result = paramName;
            try
            {
                // A parameter with no @ token returns the literal text.
                MatchCollection matchs = Regex.Matches(paramName, @"[@]\w+");
                foreach (Match match in matchs)
                {
                    string column = match.ToString();
                    string columnName = column.Substring(1, column.Length - 1);
                    try
                    {
                        result = result.Replace(column, dataRow[columnName].ToString());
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
            return result;
        }

    }
}
