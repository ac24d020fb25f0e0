using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Microsoft.Office.Interop.Excel;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.User;
using DataTable = System.Data.DataTable;

namespace Ralmevex.Valronia.Biz.Aggregate
{
    public partial class ExcelFileFormaterImpl : FileFormater
    {
        public override string FormatData(DataTable data, List<ColumnView> list, string sessionid, IAggregateCondition condition)
        {
            InitLanguage(sessionid, condition);
            foreach (RegexColumn column in
                          list.FindAll(view => view is RegexColumn).Select(view => view as RegexColumn).ToList())
            {
                var addList = column.GetColumnViews(data.Columns, typeof(FileColumn).Name);
                list.InsertRange(list.IndexOf(column), addList);
            }
            if (data == null)
            {
                throw new GaiaException("The data of file is null",
                                            GaiaError.DC_ParameterNone,
                                                GaiaLevel.NO_IGNORE);
            }
            SystemMonitorFactory systemMonitorFactory = SystemMonitorFactory.GetInstance();
            ISystemMonitorComponent systemMonitorComponent = systemMonitorFactory.GetSystemMonitorComponent();
            ISystemEditor systemParam = systemMonitorComponent.GetSystemEditor();

            string virtualPath = systemParam.GetValue(AGGREGATEEXCELFOLDER).GetSystemConfigValue();
            string filename = FILENAME + Guid.NewGuid().ToString() + FILETYPE;

            string filePath = Path.Combine(
                                            systemParam
                                                .GetValue("Gaia.AbsPath")
                                                    .GetSystemConfigValue(),
                                            virtualPath,
                                            filename);
#if DEBUG
            Trace.TraceInformation("==========Excel formating文件中==========");
#endif
            if (!Directory.Exists(Path.GetDirectoryName(filePath)))
            {
                //创建路径
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            }
            GC.Collect();
            Application excel = new Application();

            Workbook book = excel.Workbooks.Add(System.Reflection.Missing.Value);
            Worksheet sheet = (Worksheet)book.ActiveSheet;
            excel.DisplayAlerts = false;
            excel.AlertBeforeOverwriting = false;

            string[] head = new string[list.FindAll(p => p.Visible && p.GetType() != typeof(RegexColumn)).Count];
            int index = 0;
            foreach (var item in list.FindAll(p => p.Visible && p.GetType() != typeof(RegexColumn)))
            {
                head[index] = ChangeLanguage(item.Name, langDic);
                index++;
            }
            Range headRange = excel.Range[sheet.Cells[1, 1], sheet.Cells[1, head.Length]];
            headRange.Value2 = head;
            int rowCount = data.Rows.Count;
            var newList = list.FindAll(p => p.Visible && p.GetType() != typeof(RegexColumn));
            int page = EXCELROWS;
            int pagenum = 0;
            while (pagenum < rowCount)
            {
                int limitnum = page;
                if (rowCount - pagenum < page)
                {
                    limitnum = rowCount - pagenum;
                }
                object[,] body = new object[limitnum, newList.Count];
                for (int tmp = 0; tmp < newList.Count; tmp++)
                {
                    for (int row = 0; row < limitnum; row++)
                    {
                        body[row, tmp] = newList[tmp].ToHtml(data.Rows[pagenum + row], langDic);
                    }
                }
                Range bodyRange = excel.Range[sheet.Cells[2 + pagenum, 1], sheet.Cells[1 + pagenum + limitnum, newList.Count]];
                bodyRange.Value2 = body;
                pagenum += limitnum;
            }
            book.SaveAs(Filename: filePath,
                         FileFormat: Type.Missing,
                         Password: Type.Missing,
                         WriteResPassword: Type.Missing,
                         ReadOnlyRecommended: Type.Missing,
                         CreateBackup: Type.Missing,
                         AccessMode: XlSaveAsAccessMode.xlNoChange,
                         ConflictResolution: Type.Missing,
                         AddToMru: Type.Missing,
                         TextCodepage: Type.Missing,
                         TextVisualLayout: Type.Missing,
                         Local: Type.Missing);
            book.Close(true, Type.Missing, Type.Missing);
            excel.Quit();
            GC.Collect();
#if DEBUG
            Trace.TraceInformation("==========Excel format文件成功" + filePath + "==========");
#endif
            return filename;
        }

        /// <summary>
        /// 取得列表字段展示相关字段
        /// </summary>
        /// <param name="user"></param>
        /// <param name="fileId"></param>
        private SheetView GetViewColumns(IUser user, string fileId, List<string> rows, int thresholdPercent, int thresholdValue)
        {
            SheetView sheetView = new SheetView();

            if (string.IsNullOrEmpty(fileId))
            {
                throw new GaiaException("The file is null",
                                            GaiaError.DC_ParameterNone,
                                                GaiaLevel.NO_IGNORE);
            }

            XmlDocument xdoc = new XmlDocument();
            xdoc.XmlResolver = null;

            string userSetting = user.GetUserSetting(fileId);

            if (!string.IsNullOrEmpty(userSetting))
            {
                xdoc.LoadXml(userSetting);
            }
            else
            {
                string file = GetFilePath(fileId);

                if (string.IsNullOrEmpty(file))
                {
                    throw new GaiaException("The file is null",
                                            GaiaError.DC_ParameterNone,
                                                GaiaLevel.NO_IGNORE);
                }
                if (!File.Exists(file))
                {
                    throw new GaiaException("The file does not exist",
                                            GaiaError.DC_ParameterNone,
                                                GaiaLevel.NO_IGNORE);
                }
                xdoc.Load(file);
            }

            var columns = xdoc.SelectNodes("/aggregate/columns/column");
            var cols = xdoc.SelectSingleNode("/aggregate/cols");
            var rowview = xdoc.SelectSingleNode("/aggregate/rowview");
            var titles = xdoc.SelectNodes("/aggregate/titles/title");
            var heads = xdoc.SelectNodes("/aggregate/heads/head");
            var feets = xdoc.SelectNodes("/aggregate/foots/foot");
            List<XmlNode> currentRows = new List<XmlNode>();
            var rowsLi = xdoc.SelectNodes("/aggregate/rows/row");

            if (rowsLi != null)
            {
                currentRows.AddRange(rowsLi.Cast<XmlNode>().Where(rowNode => rowNode.Attributes == null || rowNode.Attributes["id"] == null || (rows != null && rows.Contains(rowNode.Attributes["id"].Value))));
            }

            sheetView.SetColumns(CreatSheetViewColumns(columns));
            sheetView.SetCols(CreaColumnCells(cols));
            sheetView.SetRowView(CreaRowCells(rowview));
            sheetView.SetTitles(CreatRangeViews(titles));
            sheetView.SetHeads(CreatRangeViews(heads));
            sheetView.SetRows(CreatRowRangeViews(currentRows, thresholdPercent, thresholdValue));
            sheetView.SetFoots(CreatRangeViews(feets));
            return sheetView;
        }

        /// <summary>
        /// 取得Excel RowView区域数据
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private List<RangeView> CreaRowCells(XmlNode node)
        {
            List<RangeView> result = new List<RangeView>();
            if (node != null)
            {
                var nodes = node.SelectNodes("row");
                if (nodes != null)
                {
                    foreach (XmlNode newnode in nodes)
                    {
                        result.Add(new RangeView(newnode));
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// 创建行区域数据
        /// </summary>
        /// <param name="rowList"></param>
        /// <returns></returns>
        private List<RangeView> CreatRowRangeViews(List<XmlNode> rowList, int thresholdPercent, int thresholdValue)
        {
            List<RangeView> result = new List<RangeView>();
            if (rowList != null && rowList.Count > 0)
            {
                foreach (var node in rowList)
                {
                    RangeView rangeView = new RangeView(node.SelectNodes("column"));
                    if (node.Attributes != null && node.Attributes["id"] != null)
                    {
                        if ("remain".Equals(node.Attributes["id"].Value.ToLowerInvariant()))
                        {
                            rangeView.Threshold = thresholdPercent < 0 ? 10 : thresholdPercent;
                        }

                        if ("predictionremainday".Equals(node.Attributes["id"].Value.ToLowerInvariant()))
                        {
                            rangeView.Threshold = thresholdValue < 0 ? 10 : thresholdValue;
                        }
                    }
                    result.Add(rangeView);
                }
            }
            return result;
        }

        private List<RangeView> CreaColumnCells(XmlNode node)
        {
            List<RangeView> result = new List<RangeView>();
            if (node != null)
            {
                var nodes = node.SelectNodes("column");
                if (nodes != null)
                {
                    foreach (XmlNode newnode in nodes)
                    {
                        result.Add(new RangeView(newnode));
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// 创建区域数据
        /// </summary>
        /// <param name="nodes"></param>
        /// <returns></returns>
        private List<RangeView> CreatRangeViews(XmlNodeList nodes)
        {
            List<RangeView> result = new List<RangeView>();
            if (nodes != null && nodes.Count > 0)
            {
                foreach (XmlNode node in nodes)
                {
                    result.Add(new RangeView(node.SelectNodes("column")));
                }
            }
            return result;
        }
        /// <summary>
        /// 展示层列表相关列表
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private List<ColumnView> CreatSheetViewColumns(XmlNodeList list)
        {
            List<ColumnView> result = new List<ColumnView>();
            List<ColumnView> temp = new List<ColumnView>();
            foreach (XmlNode node in list)
            {
                ColumnView column;
                if (node.Attributes == null || node.Attributes.Count == 0)
                {
                    column = new FileColumn(node);
                }
                else if (node.Attributes[0].Value == typeof(RegexColumn).Name)
                {
                    column = new RegexColumn(node);
                }
                else
                {
                    column = new FileColumn(node);
                }
                temp.Add(column);
            }
            result = temp.OrderBy(p => p.Order).ToList();
            return result;
        }

        /// <summary>
        /// 中英文切换
        /// </summary>
        /// <param name="key"></param>
        /// <param name="langDic"></param>
        /// <returns></returns>
        private string ChangeLanguage(string key, Dictionary<string, string> langDic)
        {
            string lang = string.Empty;
            if (langDic.TryGetValue(key, out lang))
            {
                return lang;
            }
            return key;
        }

        /// <summary>
        /// 格式化数据为xmls
        /// </summary>
        /// <param name="data"></param>
        /// <param name="list"></param>
        /// <param name="sessionid"></param>
        /// <param name="condition"></param>
        /// <returns></returns>
        private string FormatDataXmlss(DataTable data, List<ColumnView> list, string sessionid, IAggregateCondition condition)
        {
            InitLanguage(sessionid, condition);

            foreach (RegexColumn column in
                           list.FindAll(view => view is RegexColumn).Select(view => view as RegexColumn).ToList())
            {
                var addList = column.GetColumnViews(data.Columns, typeof(FileColumn).Name);
                list.InsertRange(list.IndexOf(column), addList);
            }
            if (data == null)
            {
                throw new GaiaException("The data of file is null",
                                            GaiaError.DC_ParameterNone,
                                                GaiaLevel.NO_IGNORE);
            }
            SystemMonitorFactory systemMonitorFactory = SystemMonitorFactory.GetInstance();
            ISystemMonitorComponent systemMonitorComponent = systemMonitorFactory.GetSystemMonitorComponent();
            ISystemEditor systemParam = systemMonitorComponent.GetSystemEditor();

            string virtualPath = systemParam.GetValue(AGGREGATEEXCELFOLDER).GetSystemConfigValue();
            string filename = FILENAME + Guid.NewGuid().ToString() + FILETYPE;

            string filePath = Path.Combine(
                                            systemParam
                                                .GetValue("Gaia.AbsPath")
                                                    .GetSystemConfigValue(),
                                            virtualPath,
                                            filename);

#if DEBUG
            Trace.TraceInformation("==========Excel formating文件中==========");
#endif

            if (!Directory.Exists(Path.GetDirectoryName(filePath)))
            {
                //创建路径
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            }

            GC.Collect();

            string headerRowXml = "";
            string dataRowsXml = "";
            var cols = list.FindAll(p => p.Visible && p.GetType() != typeof(RegexColumn));
            headerRowXml += "<Row>\r\n";
            foreach (var item in cols)
            {
                headerRowXml += "<Cell  ss:StyleID=\"ColTitle\"><Data ss:Type=\"String\">" + ChangeLanguage(item.Name, langDic) + "</Data></Cell>\r\n";
            }
            headerRowXml += "</Row>\r\n";
            foreach (DataRow dataRow in data.Rows)
            {
                dataRowsXml += "<Row>\r\n";
                foreach (FileColumn item in cols)
                {
                    dataRowsXml += "<Cell ss:StyleID=\"Default\"><Data ss:Type=\"String\">" + System.Security.SecurityElement.Escape(item.ToHtml(dataRow, langDic)) + "</Data></Cell>\r\n";
                }
                dataRowsXml += "</Row>\r\n";
            }


            FileStream fs = null;
            StreamWriter sw = null;
            try
            {
                fs = new FileStream(filePath, FileMode.Append, FileAccess.Write, FileShare.Write);
                fs.Close();
                sw = new StreamWriter(filePath, true, System.Text.Encoding.UTF8);
                sw.Write(XMLSSHEAD);
                sw.Write(XMLSSSHEETB);
                sw.Write(headerRowXml);
                sw.Write(dataRowsXml);
                sw.Write(XMLSSSHEETE);
                sw.Write(XMLSSEND);
            }
            catch (Exception)
            {
                throw new GaiaException("File Export Failed",
                                            GaiaError.DC_ParameterNone,
                                                GaiaLevel.NO_IGNORE);
            }
            finally
            {
                if (sw != null) sw.Close();
            }
            GC.Collect();
            return filePath;

        }
    }

}
