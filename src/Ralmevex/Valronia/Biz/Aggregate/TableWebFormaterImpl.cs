/*
 * Turns a DataTable into an HTML table string according to an aggregate setting XML. That XML is
 * loaded from a system setting, a user setting or a file, in that order of preference. It becomes
 * a TableView holding flat columns plus row, head and foot layouts. Depending on the entry point
 * and on which parts the view defines, either Format emits a header row and one tr per data row,
 * or the layout path renders heads, conditional body rows and foots. The render methods call
 * InitLanguage, which fills the shared lang and langDic fields that header translation and each
 * column's ToHtml read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using System.Xml;
using System.Text;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System.Data.SqlClient;
using Ralmevex.Valronia.Biz.Common.Setting;
using System.IO;

namespace Ralmevex.Valronia.Biz.Aggregate
{
    /// <summary>
    /// 表格web格式化实现类
    /// </summary>
    public class TableWebFormaterImpl : WebFormater
    {
        #region public interface

        /// <summary>
        /// 根据数据表集合和聚合设置文件，重新格式化web输出表格
        /// </summary>
        /// <param name="data">数据表</param>
        /// <param name="fileId">聚合设置文件Id</param>
        /// <returns>格式化后的表格</returns>
        public override string FormatData(DataTable data, string fileId, string sessionId, IAggregateCondition condition)
        {
            IUser user = GetUser(sessionId, condition);
            TableView tableView = GetViewColumns(user, fileId);

            // The layout renderer falls back to the flat column format itself when the view has no
            // rows and no heads.
            return FormatData(data, tableView, sessionId, condition);
        }


        public override string FormatDataShow(DataTable data, string filepath, string sessionID, IAggregateCondition condition)
        {
            // A null user is passed, so CreateDoc skips the user-level setting and reads only a
            // system setting or the setting file.
            TableView tableView = GetViewColumns(null, filepath);

            return FormatDataShow(data, tableView, sessionID, condition);

        }


        /// <summary>
        /// 根据数据表集合和聚合设置文件，重新格式化web输出表格
        /// </summary>
        /// <param name="data">数据表</param>
        /// <param name="tv">表格视图</param>
        /// <returns>格式化后的表格</returns>
        private string FormatData(DataTable data, TableView tv, string sessionId, IAggregateCondition condition)
        {
            // With neither rows nor heads, the view is rendered as flat columns with a header row;
            // any foots are not rendered in that case.
            if (tv.GeRows().Count == 0 && tv.GetHeads().Count == 0)
            {
                return FormatData(data, tv.GetColumns(), sessionId, condition);
            }

            StringBuilder sb = new StringBuilder();

            //获得语言
            InitLanguage(sessionId, condition);

            // The layout table has a fixed width of 1000 pixels, unlike the flat format, whose
            // width is summed from its columns.
            sb.Append(string.Format("<table style='width:{0}px;border:1px' class='DataTable'>", 1000));

            foreach (RowView rw in tv.GetHeads())
            {
                sb.Append("<tr>");

                List<ColumnView> columnViews = rw.GetColumns();

                foreach (ColumnView cv in columnViews)
                {
                    // Head cells are rendered with a null data row and the whole data table as
                    // context.
                    sb.Append(cv.ToHtml(null, langDic, data));
                }

                sb.Append("</tr>");
            }

            foreach (DataRow dr in data.Rows)
            {
                // Without GroupBy, every data row is tested against every row view. Each passing
                // row view adds one tr, and within it only the columns whose own condition passes
                // add cells, so rows can have differing cell counts.
                if (string.IsNullOrEmpty(tv.GroupBy))
                {
                    foreach (RowView rw in tv.GeRows())
                    {
                        if (rw.RunCondition(dr))
                        {
                            sb.Append("<tr>");

                            foreach (ColumnView cv in rw.GetColumns())
                            {
                                if (cv.RunCondition(dr))
                                {
                                    sb.Append(cv.ToHtml(dr, langDic, data));
                                }
                            }

                            sb.Append("</tr>");
                        }
                    }
                }
                else
                {
                    string groupBy = tv.GroupBy;

                    List<string> groupItems = null;

                    // Only the value "column.{date}" yields group items; any other GroupBy leaves
                    // groupItems null, and the break below ends the data loop with no body rows.
                    if (groupBy.StartsWith("column"))
                    {
                        if (groupBy.Equals("column.{date}"))
                        {
                            groupItems = Tool.GetDateColumn(data);
                        }
                    }

                    if (groupItems == null)
                    {
                        break;
                    }

                    // Group items drive the output here instead of data rows: each item renders
                    // every row view once, using the first data row for column conditions and
                    // values, and the break after this loop ends the data loop. For example, 3
                    // group items and 2 row views give 6 tr elements; row view conditions are not
                    // checked on this path.
                    foreach (string item in groupItems)
                    {
                        foreach (RowView rw in tv.GeRows())
                        {
                            sb.Append("<tr>");

                            foreach (ColumnView cv in rw.GetColumns())
                            {
                                if (cv.RunCondition(dr))
                                {
                                    sb.Append(cv.ToHtml(dr, langDic, data, item, groupBy));
                                }
                            }

                            sb.Append("</tr>");
                        }
                    }
                    break;
                }
            }

            // Foots, like heads, are rendered with a null row, after all body rows.
            foreach (RowView rw in tv.GeFoots())
            {
                sb.Append("<tr>");

                List<ColumnView> columnViews = rw.GetColumns();

                foreach (ColumnView cv in columnViews)
                {
                    sb.Append(cv.ToHtml(null, langDic, data));
                }

                sb.Append("</tr>");
            }

            sb.Append("</table>");

            return sb.ToString();
        }

        /// <summary>
        /// 根据数据表集合和聚合设置文件，重新格式化web输出表格
        /// </summary>
        /// <param name="data">数据表</param>
        /// <param name="list">视图类列</param>
        /// <returns>格式化后的表格</returns>
        public override string FormatData(DataTable data, List<ColumnView> list, string sessionId, IAggregateCondition condition)
        {
            // Passing false for isAjax makes Format emit the header row and the surrounding table
            // tag.
            return Format(data, list, false, sessionId, condition);
        }

        /// <summary>
        /// 根据数据表集合和聚合设置文件，重新格式化web输出表格
        /// </summary>
        /// <param name="data">数据表</param>
        /// <param name="fileId">聚合设置文件Id</param>
        /// <returns>格式化后的表格</returns>
        public override string FormatData(DataTable data, string fileId, bool isAjax, string sessionid, IAggregateCondition condition)
        {
            IUser user = GetUser(sessionid, condition);
            TableView tableView = GetViewColumns(user, fileId);

            // When the setting declares flat columns, they decide the format and isAjax is
            // honoured; otherwise the layout path is used and isAjax has no effect.
            if (tableView.GetColumns().Count > 0)
            {
                List<ColumnView> list = GetViewColumns(user, fileId).GetColumns();

                return Format(data, list, isAjax, sessionid, condition);
            }
            else
            {
                return FormatData(data, tableView, sessionid, condition);
            }
        }

        /// <summary>
        /// 根据数据表集合和聚合设置文件，重新格式化web输出表格
        /// </summary>
        /// <param name="dataTables">数据表集合</param>
        /// <param name="viewList">聚合设置列表</param>
        /// <returns>格式化后的表格</returns>
        public override string FormatData(List<DataTable> dataTables, List<ColumnView> viewList, string sessionId, IAggregateCondition condition)
        {
            // Each table is formatted with isAjax true, so the concatenated string holds only tr
            // rows without a header or table tag. These calls also run InitLanguage, which fills
            // langDic before the header loop below reads it.
            string inner = dataTables.Aggregate<DataTable, string>(string.Empty, (current, dataTable) => current + Format(dataTable, viewList, true, sessionId, condition));

            StringBuilder sb = new StringBuilder();

            int totalWidth = 0;

            sb.Append("<tr>");
            // Header cells follow viewList as given, while Format sorts and expands its own copy
            // for the body rows.
            foreach (ColumnView cv in viewList)
            {
                if (cv.Visible && cv.GetType() != typeof(RegexColumn))
                {
                    // Names without a translation are shown as written; NameVisible false blanks
                    // the text but keeps the th.
                    string name = ChangeLanguage(cv.Name, langDic);

                    if (!cv.NameVisible)
                    {
                        name = string.Empty;
                    }

                    // A zero Width counts as 100 pixels both in the th and in the total. For
                    // example, widths 0 and 150 give a table width of 250 pixels.
                    if (cv.Width == 0)
                    {
                        if (!string.IsNullOrEmpty(cv.Control))
                        {
                            sb.Append("<th width='100px'>" + name + cv.Control + " </th>");
                        }
                        else
                        {
                            sb.Append("<th width='100px'>" + name + "</th>");
                        }
                        totalWidth += 100;
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(cv.Control))
                        {
                            sb.Append(string.Format("<th width='{0}px'>{1}{2}</th>", cv.Width, name, cv.Control));
                        }
                        else
                        {
                            sb.Append(string.Format("<th width='{0}px'>{1}</th>", cv.Width, name));
                        }
                        totalWidth += cv.Width;
                    }
                }
            }
            sb.Append("</tr>");

            sb.Append(inner);
            // The table tag is inserted at the front only now, because the width is known only
            // after all header cells are summed.
            sb.Insert(0, string.Format("<table style='width:{0}px' class='DataTable'>", totalWidth));
            sb.Append("</table>");

            return sb.ToString();
        }

        #endregion

        #region private Method

        /// <summary>
        /// 格式化目标查询结果
        /// </summary>
        private string FormatDataShow(DataTable data, TableView tv, string sessionId, IAggregateCondition condition)
        {
            StringBuilder sb = new StringBuilder();

            int totalWidth = 0;

            //获得语言
            InitLanguage(sessionId, condition);

            // Sorting by Order produces a new list, so the regex expansion below does not alter
            // the TableView's own column list.
            List<ColumnView> columns = tv.GetColumns().OrderBy(view => view.Order).ToList();

            List<ColumnView> newColumnViews;

            //对正则表达式列的处理，将正则表达式列转为String列
            foreach (var item in columns.FindAll(view => view is RegexColumn).Select(view => view as RegexColumn))
            {
                newColumnViews = item.GetColumnViews(data.Columns, "StringColumn");
                columns.InsertRange(columns.IndexOf(item), newColumnViews);
            }

            sb.Append("<tr>");
            foreach (ColumnView cv in columns)
            {
                // RegexColumn entries are left out of the header by exact type, while the body
                // loop below still passes them to ToHtmlShow.
                if (cv.Visible && cv.GetType() != typeof(RegexColumn))
                {
                    // GetAttrbute and GetClass place the column's ConditionStyle text into the
                    // header cell directly after the width attribute.
                    string attrbute = GetAttrbute(cv.ConditionStyle);

                    string clazz = GetClass(cv.ConditionStyle);

                    string name = ChangeLanguage(cv.Name, langDic);

                    if (!cv.NameVisible)
                    {
                        name = string.Empty;
                    }

                    if (cv.Width == 0)
                    {
                        if (!string.IsNullOrEmpty(cv.Control))
                        {
                            sb.Append("<th width='100px' " + attrbute + clazz + ">" + name + cv.Control + " </th>");
                        }
                        else
                        {
                            sb.Append("<th width='100px' " + attrbute + clazz + ">" + name + "</th>");
                        }
                        totalWidth += 100;
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(cv.Control))
                        {
                            sb.Append(string.Format("<th width='{0}px' " + attrbute + clazz + ">{1}{2}</th>", cv.Width, name, cv.Control));
                        }
                        else
                        {
                            sb.Append(string.Format("<th width='{0}px' " + attrbute + clazz + ">{1}</th>", cv.Width, name));
                        }
                        totalWidth += cv.Width;
                    }
                }
            }
            sb.Append("</tr>");

            foreach (DataRow dr in data.Rows)
            {
                sb.Append("<tr>");

                foreach (ColumnView cv in columns)
                {
                    // Body cells use ToHtmlShow without the data table, and no row or column
                    // condition is checked, so every column is asked for a cell on every row.
                    sb.Append(cv.ToHtmlShow(dr, langDic));
                }

                sb.Append("</tr>");
            }
            sb.Insert(0, string.Format("<table style='width:{0}px' class='DataTable'>", totalWidth));
            sb.Append("</table>");

            return sb.ToString();
        }

        /// <summary>
        /// 格式化数据
        /// </summary>
        /// <param name="data">数据集</param>
        /// <param name="list">视图集</param>
        /// <param name="isAjax">是否需要头</param>
        /// <param name="sessionid">会话Id</param>
        /// <param name="condition">aggregateCondition条件</param>
        /// <returns>格式化好的数据</returns>
        private string Format(DataTable data, IEnumerable<ColumnView> list, bool isAjax, string sessionid, IAggregateCondition condition)
        {
            if (data == null)
            {
                // A null table is rejected before any output is built; an empty table still
                // produces the header and the table tag.
                throw new GaiaException("The data of file is null", GaiaError.PARAM_ERROR, GaiaLevel.COMPONENT);
            }

            StringBuilder sb = new StringBuilder();

            int totalWidth = 0;
            //获得语言
            InitLanguage(sessionid, condition);

            List<ColumnView> columns = list.OrderBy(view => view.Order).ToList();

            List<ColumnView> newColumnViews;

            //对正则表达式列的处理，将正则表达式列转为String列
            foreach (var item in columns.FindAll(view => view is RegexColumn).Select(view => view as RegexColumn))
            {
                newColumnViews = item.GetColumnViews(data.Columns, "StringColumn");
                columns.InsertRange(columns.IndexOf(item), newColumnViews);
            }
            // With isAjax true, both the header row and the table wrapper are omitted, leaving
            // only body tr elements for a caller to combine.
            if (!isAjax)
            {
                sb.Append("<tr>");

                foreach (ColumnView cv in columns)
                {
                    if (cv.Visible && cv.GetType() != typeof(RegexColumn))
                    {
                        string attrbute = GetAttrbute(cv.ConditionStyle);

                        string clazz = GetClass(cv.ConditionStyle);

                        string name = ChangeLanguage(cv.Name, langDic);

                        if (!cv.NameVisible)
                        {
                            name = string.Empty;
                        }

                        if (cv.Width == 0)
                        {
                            if (!string.IsNullOrEmpty(cv.Control))
                            {
                                sb.Append("<th width='100px' " + attrbute + clazz + ">" + name + cv.Control + " </th>");
                            }
                            else
                            {
                                sb.Append("<th width='100px' " + attrbute + clazz + ">" + name + "</th>");
                            }
                            totalWidth += 100;
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(cv.Control))
                            {
                                sb.Append(string.Format("<th width='{0}px' " + attrbute + clazz + ">{1}{2}</th>", cv.Width, name, cv.Control));
                            }
                            else
                            {
                                sb.Append(string.Format("<th width='{0}px' " + attrbute + clazz + ">{1}</th>", cv.Width, name));
                            }
                            totalWidth += cv.Width;
                        }
                    }
                }
                sb.Append("</tr>");
            }


            foreach (DataRow dr in data.Rows)
            {
                sb.Append("<tr>");

                foreach (ColumnView cv in columns)
                {
                    // Body cells get no data table argument, and no row or column condition is
                    // evaluated.
                    sb.Append(cv.ToHtml(dr, langDic));
                }

                sb.Append("</tr>");
            }



            if (!isAjax)
            {
                sb.Insert(0, string.Format("<table style='width:{0}px' class='DataTable'>", totalWidth));
                sb.Append("</table>");
            }

            return sb.ToString();
        }

        private string GetClass(ConditionStyle conditionStyle)
        {
            if (conditionStyle != null && !string.IsNullOrEmpty(conditionStyle.CssClass))
            {
                string clazz = conditionStyle.CssClass;
                //如果应用的是js函数的方法
                if (clazz.ToLowerInvariant().StartsWith("#function"))
                {
                    clazz = conditionStyle.CssClass + " ";
                }

                // The returned text has spaces on both sides so it can sit between other
                // attributes.
                return " class=\"" + clazz + "\" ";
            }
            return string.Empty;
        }

        private string GetAttrbute(ConditionStyle conditionStyle)
        {
            if (conditionStyle != null)
            {
                if (!string.IsNullOrEmpty(conditionStyle.Property))
                {
                    // Property is inserted verbatim into the th tag, so it is used as ready
                    // attribute text.
                    return conditionStyle.Property;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Overwrites the shared lang and langDic fields on each call, so the dictionary reflects
        /// the last session and condition passed to a render method.
        /// </summary>
        private void InitLanguage(string sessionid, IAggregateCondition condition)
        {
            //获得语言
            lang = GetLang(sessionid, condition);
            LanguagePackage languagePackage = new LanguagePackage(lang);
            langDic = languagePackage.GetLangDic();
        }

        /// <summary>
        /// 获得聚合设置视图信息
        /// </summary>
        /// <param name="fileId">聚合设置文件Id</param>
        /// <returns>聚合设置视图集</returns>
        private static TableView GetViewColumns(IUser user, string fileId)
        {
            var doc = CreateDoc(user, fileId);

            TableView tableView = new TableView();

            #region 查找column

            // Missing sections give empty lists, since SelectNodes returns an empty node list when
            // nothing matches.
            List<ColumnView> viewColumns = GetViewColumns(doc.SelectNodes("/aggregate/columns/column"));

            #endregion

            #region 查找Rows

            List<RowView> rowViews = GetViewRows(doc.SelectNodes("/aggregate/rows/row"));

            #endregion

            #region 查找heads

            List<RowView> headViews = GetViewRows(doc.SelectNodes("/aggregate/heads/head"));

            #endregion

            #region 查找foots

            List<RowView> footViews = GetViewRows(doc.SelectNodes("/aggregate/foots/foot"));
            #endregion

            // Only the first /aggregate/rows element is read for the groupBy attribute; without
            // that attribute, GroupBy keeps its default.
            XmlNodeList rowsNoeds = doc.SelectNodes("/aggregate/rows");

            if (rowsNoeds != null && rowsNoeds.Count > 0)
            {
                if (rowsNoeds[0].Attributes != null)
                {
                    if (rowsNoeds[0].Attributes["groupBy"] != null)
                    {
                        tableView.GroupBy = rowsNoeds[0].Attributes["groupBy"].Value;
                    }
                }
            }

            tableView.SetColumns(viewColumns);
            tableView.SetRows(rowViews);
            tableView.SetHeads(headViews);
            tableView.SetFoots(footViews);

            return tableView;
        }

        private static XmlDocument CreateDoc(IUser user, string fileId)
        {
            XmlDocument doc = new XmlDocument();
            // Clearing XmlResolver stops the loaded XML from resolving external entities or DTDs.
            doc.XmlResolver = null;

            // Lookup order: a system setting for fileId wins. Otherwise a non-empty user setting
            // is used when a user is given. Otherwise the file at GetFilePath(fileId) is loaded,
            // and an empty path or a missing file throws GaiaException.
            string inner = SettingFactory.GetInstance().GetComponent().GetSystemSetting(fileId);

            //如果属于系统级的设置
            if (!string.IsNullOrEmpty(inner))
            {
                doc.LoadXml(inner);
            }
            else
            {
                //如果属于客户端级的设置
                if (user != null)
                {
                    string xml = user.GetUserSetting(fileId);
                    if (!string.IsNullOrEmpty(xml))
                    {
                        doc.LoadXml(xml);
                        return doc;
                    }
                }

                string filePath = GetFilePath(fileId);

                //检查参数合法性
                if (string.IsNullOrEmpty(filePath))
                {
                    throw new GaiaException("The file is null", GaiaError.PARAM_ERROR, GaiaLevel.COMPONENT);
                }
                else
                {
                    if (!File.Exists(filePath))
                    {
                        throw new GaiaException("The file does not exist", GaiaError.PARAM_ERROR, GaiaLevel.COMPONENT);
                    }
                }

                doc.Load(filePath);
            }

            return doc;
        }

        private static List<RowView> GetViewRows(XmlNodeList rowList)
        {
            List<RowView> viewRows = new List<RowView>();

            if (rowList == null)
            {
                return viewRows;
            }

            foreach (XmlNode node in rowList)
            {
                // Each layout node becomes a RowView whose columns come from its direct column
                // child elements.
                RowView rowView = new RowView(node);

                XmlNodeList columnList = node.SelectNodes("column");

                rowView.SetColumns(CreateColumnViews(columnList));

                viewRows.Add(rowView);
            }

            return viewRows;
        }

        private static List<ColumnView> CreateColumnViews(IEnumerable columnList)
        {
            List<ColumnView> viewColumns = new List<ColumnView>();
            foreach (XmlNode node in columnList)
            {
                ColumnView column;

                if (node.Attributes == null || node.Attributes.Count == 0)
                {
                    column = new StringColumn(node);
                }
                else
                {
                    // The column type is chosen by the value of the first attribute, whatever its
                    // name; no attributes or an unknown value give a StringColumn. For example, a
                    // node whose first attribute is type="NumberColumn" becomes a NumberColumn,
                    // but the same attribute placed second yields a StringColumn unless the first
                    // attribute names a type.
                    if (node.Attributes[0].Value == "IconColumn")
                    {
                        column = new IconColumnView(node);
                    }
                    else if (node.Attributes[0].Value == "StringColumn")
                    {
                        column = new StringColumn(node);
                    }
                    else if (node.Attributes[0].Value == "RegexColumn")
                    {
                        column = new RegexColumn(node);
                    }
                    else if (node.Attributes[0].Value == "NumberColumn")
                    {
                        column = new NumberColumn(node);
                    }
                    else if (node.Attributes[0].Value == "NullColumn")
                    {
                        column = new NullColumn(node);
                    }
                    else
                    {
                        column = new StringColumn(node);
                    }
                }

                viewColumns.Add(column);
            }

            // OrderBy is stable, so columns with equal Order keep their document order.
            return viewColumns.OrderBy(p => p.Order).ToList();
        }

        /// <summary>
        /// 获得聚合设置视图信息
        /// </summary>
        /// <param name="columnList">列节点集</param>
        /// <returns>聚合设置视图集</returns>
        private static List<ColumnView> GetViewColumns(IEnumerable columnList)
        {
            if (columnList == null)
            {
                return new List<ColumnView>();
            }

            return CreateColumnViews(columnList);
        }

        private static string ChangeLanguage(string key, IDictionary<string, string> ld)
        {
            string value;

            // Keys without a translation come back unchanged.
            if (!ld.TryGetValue(key, out value))
            {
                return key;
            }
            return value;
        }

        #endregion
    }
}
