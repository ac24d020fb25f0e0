/*
 * Fetches and formats report data for one report id. Each query resolves the report's data-source
 * path by looking up the id in a mapping XML file under the Gaia.AbsPath setting. It then runs a
 * DataRequesterImpl against that path and passes the resulting DataTable to the IFormater supplied
 * through SetFormat. SetFormat must be called before any Output method, because dataFormat starts
 * out null and is used without checks. The PrinterID path splits the id list into batches of 200,
 * queries each batch separately, and merges the rows into one table before formatting once.
 */
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Xml;

namespace Ralmevex.Valronia.Biz.Aggregate
{
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.Common.Setting;

    /// <summary>
    /// 报表服务入口
    /// </summary>
    public class OutputerImpl : IOutputer
    {
        #region [Field]

        // Xml节点的字段
        private static string ID = "id";
        /// <summary>
        /// These are attribute names read from each file element of the mapping XML. ID is matched
        /// against the report id, and DATASOURCE names the attribute that holds the data-source
        /// path relative to Gaia.AbsPath.
        /// </summary>
        private static string DATASOURCE = "dataSource";
        private static string FORMATER = "formater";

        // 数据处理类
        private IFormater dataFormat;

        // 数据请求类
        private IDataRequester requester;

        // 报表的ID
        private string id = null;
        #endregion //[Field]

        #region [Constructor]

        /// <summary>
        /// Aggregate报表的构造函数
        /// </summary>
        /// <param name="xmlId">工场报表设置画面中的报表ID</param>
        public OutputerImpl(string xmlId)
        {
            // A null or empty id is rejected at construction, so every later InitFilePath call
            // receives the same non-empty id.
            if (string.IsNullOrEmpty(xmlId))
            {
                throw new GaiaException("XmlField is null", GaiaError.ARGUMENT_NULL_ERROR, GaiaLevel.ERROR);
            }

            this.id = xmlId;
        }
        #endregion //[Construct]

        #region [IOutput体]

        /// <summary>
        /// 数据处理分发
        /// </summary>
        /// <param name="condition">查询数据库相关参数</param>
        /// <returns>查询后数据json格式字符串</returns>
        public string OutputData(IAggregateCondition condition)
        {
            // 请求查询数据
            this.requester = new DataRequesterImpl();
            // The data-source path comes from the mapping file and may be null when no node
            // matches. The condition is passed through unchanged to the requester.
            DataTable dataTableResult = this.requester.RequesterData(this.InitFilePath(this.id, DATASOURCE), condition);

            // The formatter receives the report id and the session id taken from the condition.
            // GetSessionID returns null when the condition has no session key.
            return this.dataFormat.FormatData(dataTableResult, this.id, this.GetSessionID(condition), condition);
        }

        /// <summary>
        /// 大数据查询结果输出
        /// </summary>
        /// <param name="condition">查询条件</param>
        /// <param name="data">数据库结果</param>
        /// <returns>数据库结果</returns>
        public string OutputLargeData(IAggregateCondition condition, List<Dictionary<string, string>> data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            data = condition.GetData();
            this.requester = new DataRequesterImpl();
            DataTable dataTableResult = this.requester.RequesterData(this.InitFilePath(this.id, DATASOURCE), data, condition);

            // This overload formats with FormatDataShow, whereas the single-condition OutputData
            // formats with FormatData.
            return this.dataFormat.FormatDataShow(dataTableResult, this.id, this.GetSessionID(condition), condition);
        }

        /// <summary>
        /// 大数据查询处理
        /// </summary>
        /// <param name="condition">筛选条件</param>
        /// <returns>json字符串</returns>
        public string OutputLargeData(IAggregateCondition condition)
        {            
            // 获取查询条件
            Dictionary<string, List<string>> dicCondition = condition.GetCondition();
            // Without a PrinterID key there is nothing to batch, so the whole condition goes
            // through OutputData as a single query.
            if (!dicCondition.ContainsKey("PrinterID"))
            {
                return this.OutputData(condition);
            }


            // lstTemp collects the current batch of printer ids. dataTableResult stays null until
            // the first batch returns, which is how an empty PrinterID list is detected further
            // down.
            List<string> lstTemp = new List<string>();
            DataTable dataTableResult = null;

            int count = 0;
            foreach (string printerID in dicCondition["PrinterID"])
            {
                count++;
                lstTemp.Add(printerID);

                // A batch is flushed at every 200th id. For example, 450 ids produce queries of
                // 200 and 200 inside the loop, and the remaining 50 are handled by the tail block
                // after the loop.
                if (count == 200)
                {
                    AggregateCondition conditionNew = new AggregateCondition();

                    // Rebuilds the condition with every other key copied unchanged and PrinterID
                    // replaced by the current batch alone.
                    foreach (string conKey in dicCondition.Keys)
                    {
                        if (conKey != "PrinterID")
                        {
                            conditionNew.Add(conKey, dicCondition[conKey]);
                        }
                        else
                        {
                            conditionNew.Add(conKey, lstTemp);
                        }
                    }

                    // Each batch gets a fresh requester held in a local variable. The requester
                    // field is not set on this path.
                    DataRequesterImpl request = new DataRequesterImpl();
                    DataTable dataTableTemp = request.RequesterData(this.InitFilePath(this.id, DATASOURCE), conditionNew);

                    if (dataTableResult == null)
                    {
                        // The first batch's table is copied, so the result carries that batch's
                        // schema. Later batches are appended row by row with ImportRow, which
                        // copies each row's values and row state into the result table.
                        dataTableResult = dataTableTemp.Copy();
                    }
                    else
                    {
                        foreach (DataRow row in dataTableTemp.Rows)
                        {
                            dataTableResult.ImportRow(row);
                        }
                    }

                    count = 0;
                    // The list is cleared only after the batch query has run, because the batch
                    // condition was given this same list object.
                    lstTemp.Clear();
                }
            }
            
            // The tail batch holds the ids left over when the count is not a multiple of 200. It
            // is built and merged exactly like a full batch.
            if (lstTemp.Count > 0)
            {
                AggregateCondition conditionTemp = new AggregateCondition();

                foreach (string conKey in dicCondition.Keys)
                {
                    if (conKey != "PrinterID")
                    {
                        conditionTemp.Add(conKey, dicCondition[conKey]);
                    }
                    else
                    {
                        conditionTemp.Add(conKey, lstTemp);
                    }
                }

                DataRequesterImpl requester = new DataRequesterImpl();
                DataTable dataTableTemp = requester.RequesterData(this.InitFilePath(this.id, DATASOURCE), conditionTemp);

                if (dataTableResult == null)
                {
                    dataTableResult = dataTableTemp.Copy();
                }
                else
                {
                    foreach (DataRow row in dataTableTemp.Rows)
                    {
                        dataTableResult.ImportRow(row);
                    }
                }
            }

            // This is reached when PrinterID held no ids, so no query ran. An empty string is
            // returned without calling the formatter.
            if (dataTableResult == null)
            {
                return string.Empty;
            }

            string resultJson = this.dataFormat.FormatData(dataTableResult, this.id, this.GetSessionID(condition), condition);
            // The merged table is disposed after formatting, since only the resulting string is
            // returned.
            dataTableResult.Dispose();
            return resultJson;
        }

        /// <summary>
        /// 数据转换
        /// </summary>
        /// <param name="dt">数据集</param>
        /// <param name="sessionId">sessionId</param>
        /// <param name="condition">查询条件</param>
        /// <returns>json串</returns>
        public string OutputData(DataTable dt, string sessionId, IAggregateCondition condition)
        {
            // Formats a table the caller has already fetched, using this report's id. No query or
            // path lookup is run.
            return this.dataFormat.FormatData(dt, this.id, sessionId, condition);
        }

        /// <summary>
        /// 数据转换
        /// </summary>
        /// <param name="dt">数据集</param>
        /// <param name="isAjax">是否ajax</param>
        /// <param name="sessionId">sessionId</param>
        /// <param name="condition">查询条件</param>
        /// <returns>json串</returns>
        public string OutputData(DataTable dt, bool isAjax, string sessionId, IAggregateCondition condition)
        {
            return this.dataFormat.FormatData(dt, this.id, isAjax, sessionId, condition);
        }

        /// <summary>
        /// 数据转换
        /// </summary>
        /// <param name="dt">数据集</param>
        /// <param name="viewList">列详细</param>
		/// <param name="sessiongID">用ID</param>
        /// <param name="condition">查询条件</param>
        /// <returns>json串</returns>
        public string OutputData(DataTable dt, List<ColumnView> viewList, string sessiongID, IAggregateCondition condition)
        {
            // Unlike the other overloads, this one does not pass the report id. The caller's
            // column list and session id drive the formatting instead.
            return this.dataFormat.FormatData(dt, viewList, sessiongID, condition);
        }

        /// <summary>
        /// 将多结果集报表数据转换成DataTable，结果为转换后的json串
        /// </summary>
        /// <param name="dataTables">多结果集报表查询</param>
        /// <param name="viewList">要显示的列</param>
        /// <param name="sessionId">sessionId</param>
        /// <param name="condition">查询条件</param>
        /// <returns>json串</returns>
        public string OutputData(List<DataTable> dataTables, List<ColumnView> viewList, string sessionId, IAggregateCondition condition)
        {
            return this.dataFormat.FormatData(dataTables, viewList, sessionId, condition);
        }

        /// <summary>
        /// 数据格式化类的方法
        /// </summary>
        /// <param name="idataformat">数据格式化类</param>
        public void SetFormat(IFormater idataformat)
        {
            // Rejecting null here means the Output methods, which call dataFormat without checks,
            // never receive a null formatter through this setter.
            if (idataformat == null)
            {
                throw new GaiaException("IDataFormat is null", GaiaError.ARGUMENT_NULL_ERROR, GaiaLevel.ERROR);
            }

            this.dataFormat = idataformat;
        }
        #endregion // [IOutput体]

        #region [内部方法]

        /// <summary>
        /// 根据id文件路径
        /// </summary>
        /// <param name="reportid">报表setting的id</param>
        /// <param name="type">文件类型(数据库连接、xsl和格式化类型)</param>
        /// <returns>相关文件绝对路径</returns>
        private string InitFilePath(string reportid, string type)
        {
            // The id is checked again because this method reads only its argument, not the id
            // field.
            if (string.IsNullOrEmpty(reportid))
            {
                throw new GaiaException("The ID of report is null", GaiaError.ARGUMENT_NULL_ERROR, GaiaLevel.ERROR);
            }

            // The mapping file lives at xml\Aggregate\FileMapping.xml under the Gaia.AbsPath
            // setting. For example, a base of D:\base gives D:\base\xml\Aggregate\FileMapping.xml.
            string mappingFilePath = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), "xml\\Aggregate\\FileMapping.xml");
            if (string.IsNullOrEmpty(mappingFilePath))
            {
                throw new GaiaException("The path of file is null", GaiaError.NULL_ERROR, GaiaLevel.ERROR);
            }

            // A missing mapping file raises an error instead of returning a null path.
            if (!File.Exists(mappingFilePath))
            {
                throw new GaiaException("The path of file is not exist", GaiaError.NULL_ERROR, GaiaLevel.ERROR);
            }

            XmlDocument doc = new XmlDocument();
            // Clearing XmlResolver stops the loader from fetching external resources, such as a
            // DTD, that the document refers to.
            doc.XmlResolver = null;
            doc.Load(mappingFilePath);

            // Scans every file element anywhere in the document. The first one whose id equals
            // reportid, ignoring case through ToUpperInvariant, decides the result.
            XmlNodeList nodes = doc.SelectNodes("//file");
            if (nodes != null)
            {
                foreach (XmlNode node in nodes)
                {
                    // File elements that have no id attribute are skipped.
                    if (node.Attributes == null || node.Attributes[ID] != null)
                    {
                        if (node.Attributes != null && node.Attributes[ID].Value.ToUpperInvariant() == reportid.ToUpperInvariant()) // XML文件中寻找
                        {
                            // A matching node that lacks the requested attribute, or has it empty,
                            // throws instead of falling through. Any later node with the same id
                            // is therefore never consulted.
                            if (node.Attributes[type] == null)
                            {
                                throw new GaiaException("The node 'value' is not exist in the file of xml", GaiaError.NULL_ERROR, GaiaLevel.ERROR);
                            }
                            else
                            {
                                if (string.IsNullOrEmpty(node.Attributes[type].Value))
                                {
                                    throw new GaiaException("The value of node is not exist in the file of xml", GaiaError.NULL_ERROR, GaiaLevel.ERROR);
                                }
                                else
                                {
                                    // 得到绝对路径
                                    string prefixPath = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), node.Attributes[type].Value);
                                    // The attribute value is combined with Gaia.AbsPath. If the
                                    // value is rooted, Path.Combine returns it and ignores the
                                    // base.
                                    return prefixPath;
                                }
                            }
                        }
                    }
                }
            }

            // When no node matches, null is returned, and callers pass that null on to the
            // requester as the file path.
            return null;
        }

        /// <summary>
        /// 获取sessionId
        /// </summary>
        /// <param name="condition">查询条件</param>
        /// <returns>sessionId</returns>
        private string GetSessionID(IAggregateCondition condition)
        {
            Dictionary<string, List<string>> dic = condition.GetCondition();
            // Returns the first value of the first condition key equal to "sessionid" in any
            // letter case, or null if there is no such key. If that key holds an empty list,
            // Value[0] throws ArgumentOutOfRangeException.
            return dic.Where(code => code.Key.ToLowerInvariant() == "sessionid").Select(code => code.Value[0]).FirstOrDefault();
        }
        #endregion
    }
}
