/*
 * Turns a DataTable of aggregate results into a CSV file under a configured folder and returns
 * only the new file's name. The public FormatData reads the "columns" and "rows" lists from the
 * session, builds a SheetView from the user's saved XML setting or from the template file, and
 * then picks one of three layouts. A sheet whose id is "pagecount" gets the date-looped layout. A
 * template with no /aggregate/columns entries gets the titles, heads, rows and foots layout, which
 * is sized to the widest head. Any other template gets a flat header line plus one line per data
 * row. Every layout builds the whole text in one StringBuilder, appends each cell followed by a
 * comma, and writes the text once at the end to a GUID-named file. Text is translated through
 * langDic, so each layout calls InitLanguage before it builds anything.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.User;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.Session;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.Printer;
using System.Globalization;

namespace Ralmevex.Valronia.Biz.Aggregate
{
    /// <summary>
    /// FileFormater that writes CSV. Each call creates its own StringBuilder and output file. The
    /// only state read across methods is langDic, which InitLanguage sets and LanguageFormat and
    /// ChangeLanguage read.
    /// </summary>
    public class CSVFileFormaterImpl : FileFormater
    {
        /// <summary>
        /// System-config key whose value is a subfolder. It is combined with the "Gaia.AbsPath"
        /// setting to give the folder that output files go into.
        /// </summary>
        private const string AGGREGATEXMLFOLDER = "Aggregate.FolderPath";
        /// <summary>
        /// Extension of every output file. The name is FILENAME, then a fresh GUID, then this, so
        /// it looks like "AggregateCsv" + 36-character GUID + ".csv".
        /// </summary>
        private const string FILETYPE = ".csv";
        /// <summary>
        /// Prefix of every output file name. The GUID after it keeps concurrent exports from
        /// overwriting each other.
        /// </summary>
        private const string FILENAME = "AggregateCsv";

        #region 实现FileFormater接口
        #region 废弃
        /// <summary>
        /// Returns null whatever it is given, so this format produces nothing for this call.
        /// </summary>
        public override string FormatDataShow(DataTable data, string filepath, string sessionID, IAggregateCondition condition)
        {
            return null;
        }
        #endregion

        /// <summary>
        /// The filepath argument is used as the template id that GetViewColumns loads. The checks
        /// run in order: a "pagecount" id wins first, an empty column list comes next, and
        /// otherwise the view's ordered columns drive the flat layout.
        /// </summary>
        public override string FormatData(DataTable data, string filepath, string sessionId, IAggregateCondition condition)
        {
            //获取session
            ISession session = SessionFactory.GetInstance().GetComponent().GetSession(sessionId);
            //获取用户
            UserFactory.GetInstance().GetComponent();
            // GetUser resolves the user from the session id and condition. Its GetUserSetting is
            // what lets a per-user XML template replace the shared file.
            IUser user = GetUser(sessionId, condition);

            //获取行／列数据
            List<string> columns = (List<string>)session.GetProperty("columns");
            // Both lists come from the session as List<string>. rows decides which id-carrying
            // <row> nodes survive in GetViewColumns. columns decides which head, row and foot
            // cells the template layout writes.
            List<string> rows = (List<string>)session.GetProperty("rows");

            //获取视图列
            SheetView sheetView = GetViewColumns(user, filepath, rows);
            // Picks one of three layouts. The "pagecount" id is checked before the column count,
            // so a pagecount template takes that layout even if it also lists columns.
            if (sheetView != null)
            {
                //分页
                if ("pagecount".Equals(sheetView.GetId()))
                {
                    return FormatData(data, sheetView, sessionId, condition);
                }

                // A template with no /aggregate/columns/column nodes is treated as a structured
                // sheet. It uses titles, heads, rows and foots together with the session's column
                // and row permissions.
                if (sheetView.GetColumns().Count() == 0)
                {
                    return FormatData(data, sheetView, columns, rows, sessionId, condition);
                }

                return FormatData(data, sheetView.GetColumns(), sessionId, condition);
            }
            return string.Empty;
        }

        /// <summary>
        /// Flat layout. It writes one header line of visible column names, then one line per
        /// DataRow, with cells in the list's order. Because each cell is followed by a comma, every
        /// line ends with a trailing comma before "\n". The caller's list is changed, because
        /// expanded regex columns are inserted into it. Null data raises GaiaException before
        /// anything else runs.
        /// </summary>
        public override string FormatData(DataTable data, List<ColumnView> list, string sessionId, IAggregateCondition condition)
        {
            #region 前置条件判断
            if (data == null)
            {
                throw new GaiaException("The data of file is null", GaiaError.FORMATE_DATA_ERROE, GaiaLevel.ERROR);
            }
            #endregion

            StringBuilder sb = new StringBuilder();
            // Runs before the header loop, because ChangeLanguage and ToHtml both read langDic.
            InitLanguage(sessionId, condition);
            //初始化语言
            //初始化正则分组列
            foreach (RegexColumn regexColumn in list.FindAll(view => view is RegexColumn).Select(view => view as RegexColumn))
            {
                // A RegexColumn expands into concrete views matched against the DataTable's
                // columns. They are inserted at its index, so they take its place in the output
                // order. The RegexColumn itself stays in the list but is skipped by the type
                // filters below. The loop walks the copy that FindAll returns, so inserting into
                // list does not disturb it.
                List<ColumnView> viewList = regexColumn.GetColumnViews(data.Columns, "FileColumn");
                list.InsertRange(list.IndexOf(regexColumn), viewList);
            }

            //系统配置和文件路径
            SystemMonitorFactory systemMonitorFactory = SystemMonitorFactory.GetInstance();
            ISystemMonitorComponent systemMonitorComponent = systemMonitorFactory.GetSystemMonitorComponent();
            ISystemEditor systemEditor = systemMonitorComponent.GetSystemEditor();
            string xmlFolder = systemEditor.GetValue(AGGREGATEXMLFOLDER).GetSystemConfigValue();
            // Path.Combine returns xmlFolder unchanged when that value is a rooted path. Otherwise
            // the folder sits under the Gaia.AbsPath setting.
            string folderPath = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), xmlFolder);
            // Directory.CreateDirectory leaves an existing folder as it is, so this step only
            // makes sure the folder exists before the write.
            if (!File.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }
            // A new GUID per call gives each export its own file name.
            string filepath = Path.Combine(folderPath, FILENAME + Guid.NewGuid().ToString() + FILETYPE);

            //title单独处理
            foreach (ColumnView item in list.FindAll(p => p.Visible && p.GetType() != typeof(RegexColumn)))
            {
                // Header names are translated with ChangeLanguage but are not passed through
                // ProcessSpeicalChar. Only the data cells below are quoted.
                sb.Append(ChangeLanguage(item.Name, langDic) + ",");
            }
            //append
            sb.Append("\n");
            // Each DataRow gives one CSV line. The filter repeats per row, so the column order
            // matches the header line.
            foreach (DataRow dataRow in data.Rows)
            {
                foreach (ColumnView item in list.FindAll(p => p.Visible && p.GetType() != typeof(RegexColumn)))
                {
                    // Appending "" turns a null from ToHtml into an empty string before
                    // ProcessSpeicalChar runs. That method needs a non-null value.
                    sb.Append(ProcessSpeicalChar(item.ToHtml(dataRow, langDic,null) + "")+",");
                }
                //append
                sb.Append("\n");
            }

            #region 存文件
            UTF8Encoding utf8 = new UTF8Encoding();
            // Encoding.UTF8 makes File.WriteAllText write a UTF-8 byte-order mark first. The
            // GetBytes/GetString round trip through a default UTF8Encoding replaces unpaired
            // surrogates with U+FFFD.
            File.WriteAllText(filepath, utf8.GetString(utf8.GetBytes(sb.ToString())), Encoding.UTF8);
            filepath.Replace(AppDomain.CurrentDomain.BaseDirectory, string.Empty);

            // Only the bare file name is returned. A caller has to combine it with the configured
            // folder to reach the file.
            return Path.GetFileName(filepath);
            #endregion

        }
      

        #endregion
        /// <summary>
        /// Pagecount layout. Its sections go in this order: heads, which may repeat per date
        /// column; then, for each date, one line per row group whose groupby is "column.{date}";
        /// then, for each DataRow, one line per row group with no groupby; then foots. Cells here
        /// go through LanguageFormat or are raw table values, and none are passed through
        /// ProcessSpeicalChar.
        /// </summary>
        private string FormatData(DataTable data, SheetView sheetView, string sessionId, IAggregateCondition condition)
        {
            #region 前置条件判断
            if (data == null)
            {
                throw new GaiaException("The data of file is null", GaiaError.FORMATE_DATA_ERROE, GaiaLevel.ERROR);
            }
            #endregion

            //初始化
            StringBuilder sb = new StringBuilder();
            // Sets langDic for LanguageFormat, which every text cell below uses.
            InitLanguage(sessionId, condition);

            //系统配置和文件路径
            SystemMonitorFactory systemMonitorFactory = SystemMonitorFactory.GetInstance();
            ISystemMonitorComponent systemMonitorComponent = systemMonitorFactory.GetSystemMonitorComponent();
            ISystemEditor systemEditor = systemMonitorComponent.GetSystemEditor();
            string xmlFolder = systemEditor.GetValue(AGGREGATEXMLFOLDER).GetSystemConfigValue();
            string folderPath = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), xmlFolder);
            if (!File.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

            //获取日期数据
            List<string> dateColumns = Tool.GetDateColumn(data);

            //Titile
            foreach (var titles in sheetView.GetHeads())
            {
                foreach (var column in titles.GetColumns())
                {
                    string columnData = column.Name;
                    // A span above 1 adds span-1 extra commas after the cell. For example, a span
                    // of 3 gives "text,,," so the cell covers three positions. Spans of 1 or less
                    // add none.
                    int colNumber = GetColSpan(data, column);
                    // A looping head writes its cells once per date column that Tool.GetDateColumn
                    // finds. With no date columns, it writes nothing.
                    if (column.Loop)
                    {
                        #region 表头循环
                        foreach (var item in dateColumns)
                        {
                            // A name with underscores becomes one cell per part, each translated.
                            // So "x_y" writes the translations of x and y as two cells. The date
                            // is not inserted here, so every date repeats the same cells.
                            if (column.Name.Contains("_"))
                            {
                                string[] strs = column.Name.Split('_');
                                for (int i = 0; i < strs.Length; i++)
                                {
                                    sb.Append(LanguageFormat(strs[i]) + ",");
                                }
                                #region 补齐跨列

                                for (int j = colNumber; j > 1; j--)
                                {
                                    sb.Append(",");
                                }
                                #endregion
                            }
                            else if (column.Name.Contains("column.{date}"))
                            {

                                // Puts the date column's name into the head text. For date column
                                // D1, a name "column.{date}" becomes "D1". This text is not
                                // translated.
                                sb.Append(column.Name.Replace("column.{date}", item) + ",");

                                #region 补齐跨列

                                for (int j = colNumber; j > 1; j--)
                                {
                                    sb.Append(",");
                                }
                                #endregion
                            }
                        }


                        #endregion
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(column.Data))
                        {
                            // "row.X" writes the value of column X from every DataRow side by side
                            // on this head line. If the table has no column X,
                            // GetDataRowColumnValue writes the text X instead.
                            if (column.Data.StartsWith("row."))
                            {
                                #region 从数据表格头取值
                                string col = column.Data.Replace("row.", "");
                                foreach (DataRow dataRow in data.Rows)
                                {
                                    sb.Append(GetDataRowColumnValue(dataRow, col) + ",");

                                    #region 补齐跨列

                                    for (int j = colNumber; j > 1; j--)
                                    {
                                        sb.Append(",");
                                    }
                                    #endregion
                                }
                                #endregion
                            }
                        }
                        else
                        {
                            // A plain head cell with no Data. Names with underscores split into
                            // several translated cells, and any other name is one translated cell.
                            if (column.Name.Contains("_"))
                            {
                                string[] strs = column.Name.Split('_');
                                for (int i = 0; i < strs.Length; i++)
                                {
                                    sb.Append(LanguageFormat(strs[i]) + ",");
                                }
                                #region 补齐跨列

                                for (int j = colNumber; j > 1; j--)
                                {
                                    sb.Append(",");
                                }
                                #endregion
                            }
                            else
                            {
                                sb.Append(LanguageFormat(columnData) + ",");

                                #region 补齐跨列

                                for (int j = colNumber; j > 1; j--)
                                {
                                    sb.Append(",");
                                }
                                #endregion
                            }
                        }
                    }
                }
                //换行
                sb.Append("\n");
            }

            //Data Title头(按天)
            foreach (string date in dateColumns)
            {
                // Only row groups whose groupby is exactly "column.{date}" are written here. Each
                // date emits one line per such group, so 3 dates and 2 groups give 6 lines.
                foreach (var rangeView in sheetView.GeRows().FindAll(p => "column.{date}".Equals(p.GroupBy)))
                {
                    foreach (var column in rangeView.GetColumns())
                    {
                        int colNumber = GetColSpan(data, column);
                        //分解成日期列名
                        string columnData = column.Name;
                        // The placeholder is replaced only when the name starts with it. A name
                        // that has it in the middle stays literal.
                        if (!string.IsNullOrEmpty(column.Name) && column.Name.StartsWith("column.{date}"))
                        {
                            columnData = column.Name.Replace("column.{date}", date);
                        }

                        if (!string.IsNullOrEmpty(column.Data))
                        {
                            if (column.Data.StartsWith("row.column.{date}"))
                            {
                                #region 从数据表格头取值
                                // For date D1, Data "row.column.{date}" becomes "D1". That
                                // column's value from every DataRow is then written as one cell
                                // each on this line.
                                string col = column.Data.Replace("row.column.{date}", date);
                                foreach (DataRow dataRow in data.Rows)
                                {
                                    sb.Append(GetDataRowColumnValue(dataRow, col) + ",");

                                    #region 补齐跨列

                                    for (int j = colNumber; j > 1; j--)
                                    {
                                        sb.Append(",");
                                    }
                                    #endregion
                                }
                                #endregion
                            }
                        }
                        else
                        {
                            // A group cell with no Data writes its date-substituted name through
                            // LanguageFormat.
                            sb.Append(LanguageFormat(columnData) + ",");

                            #region 补齐跨列

                            for (int j = colNumber; j > 1; j--)
                            {
                                sb.Append(",");
                            }
                            #endregion
                        }
                    }
                    //换行
                    sb.Append("\n");
                }
            }

            //Data Title头(日总)
            foreach (DataRow dataRow in data.Rows)
            {
                // Groups with no groupby repeat once per DataRow. Each repeat reads that row's
                // values, so N rows and 2 groups give 2N lines.
                foreach (var rangeView in sheetView.GeRows().FindAll(p => string.IsNullOrEmpty(p.GroupBy)))
                {
                    foreach (var column in rangeView.GetColumns())
                    {
                        int colNumber = GetColSpan(data, column);

                        string columnData = column.Name;
                        // A looping cell writes values once per date. If Data is empty, the cell
                        // writes nothing at all for that column.
                        if (column.Loop)
                        {

                            foreach (var item in dateColumns)
                            {
                                if (!string.IsNullOrEmpty(column.Data))
                                {
                                    string col = column.Data;
                                    if (column.Data.Contains("column.{date}"))
                                    {
                                        col = column.Data.Replace("column.{date}", item);
                                    }
                                    // After the date is put in, Data is split on '_' and each part
                                    // is looked up in the current row. For example,
                                    // "column.{date}_cnt" with date D1 gives cells for "D1" and
                                    // "cnt". A part that is not a column name is written as
                                    // literal text.
                                    string[] strs = col.Split('_');

                                    for (int i = 0; i < strs.Length; i++)
                                    {
                                        #region 从数据表格头取值

                                        sb.Append(GetDataRowColumnValue(dataRow, strs[i]) + ",");
                                        #endregion
                                    }
                                    #region 补齐跨列

                                    for (int j = colNumber; j > 1; j--)
                                    {
                                        sb.Append(",");
                                    }
                                    #endregion
                                }

                            }

                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(column.Data))
                            {
                                // A non-looping Data with underscores becomes one cell per part,
                                // using the same lookup as above. Data without underscores gives a
                                // single looked-up cell.
                                if (column.Data.Contains("_"))
                                {
                                    string col = column.Data;
                                    string[] strs = col.Split('_');

                                    for (int i = 0; i < strs.Length; i++)
                                    {
                                        #region 从数据表格头取值

                                        sb.Append(GetDataRowColumnValue(dataRow, strs[i]) + ",");
                                        #endregion
                                    }
                                    #region 补齐跨列

                                    for (int j = colNumber; j > 1; j--)
                                    {
                                        sb.Append(",");
                                    }
                                    #endregion
                                }
                                else
                                {
                                    #region 从数据表格头取值
                                    sb.Append(GetDataRowColumnValue(dataRow, column.Data) + ",");
                                    #endregion
                                    #region 补齐跨列

                                    for (int j = colNumber; j > 1; j--)
                                    {
                                        sb.Append(",");
                                    }
                                    #endregion
                                }
                            }
                            else
                            {
                                // A cell with no Data writes its translated name on every data
                                // line.
                                sb.Append(LanguageFormat(columnData) + ",");

                                #region 补齐跨列

                                for (int j = colNumber; j > 1; j--)
                                {
                                    sb.Append(",");
                                }
                                #endregion
                            }
                        }
                    }
                    //换行
                    sb.Append("\n");
                }
            }

            //Foot
            foreach (var rangeView in sheetView.GeFoots())
            {
                foreach (var column in rangeView.GetColumns())
                {
                    int colNumber = GetColSpan(data, column);

                    string columnData = column.Name;
                    // A "row." prefix on a foot name is removed before translation, so "row.Total"
                    // is translated as "Total".
                    if (!string.IsNullOrEmpty(column.Name) && column.Name.StartsWith("row."))
                    {
                        columnData = column.Name.Replace("row.", "");
                    }
                    if (!string.IsNullOrEmpty(column.Data))
                    {
                        // Like the head case, "row.X" writes X from every DataRow on the foot
                        // line. Data without the prefix writes nothing for the cell.
                        if (column.Data.StartsWith("row."))
                        {
                            #region 从数据表格头取值

                            string col = column.Data.Replace("row.", "");
                            foreach (DataRow dataRow in data.Rows)
                            {
                                sb.Append(GetDataRowColumnValue(dataRow, col) + ",");

                                #region 补齐跨列

                                for (int j = colNumber; j > 1; j--)
                                {
                                    sb.Append(",");
                                }
                                #endregion
                            }
                            #endregion
                        }
                    }
                    else
                    {
                        #region 名称列
                        sb.Append(LanguageFormat(columnData) + ",");
                        #region 补齐跨列

                        for (int j = colNumber; j > 1; j--)
                        {
                            sb.Append(",");
                        }
                        #endregion
                        #endregion
                    }

                }
                //换行
                sb.Append("\n");
            }

            #region 存文件
            // The file is created only after all sections are built, so an exception while
            // building leaves no file behind.
            string filepath = Path.Combine(folderPath, FILENAME + Guid.NewGuid().ToString() + FILETYPE);

            UTF8Encoding utf8 = new UTF8Encoding();
            File.WriteAllText(filepath, utf8.GetString(utf8.GetBytes(sb.ToString())), Encoding.UTF8);
            filepath.Replace(AppDomain.CurrentDomain.BaseDirectory, string.Empty);

            return Path.GetFileName(filepath);
            #endregion
        }


        /// <summary>
        /// Structured layout. It measures the widest head first, then appends titles, heads, rows
        /// and foots in that order into one StringBuilder that is passed by ref. columns filters
        /// cells by ColumnId or AppendTo, and maxColNum sizes cells whose span is -1.
        /// </summary>
        private string FormatData(DataTable data, SheetView sheetView, List<string> columns, List<string> rows, string sessionId, IAggregateCondition condition)
        {
            #region 前置条件判断
            if (data == null)
            {
                throw new GaiaException("The data of file is null", GaiaError.FORMATE_DATA_ERROE, GaiaLevel.ERROR);
            }
            #endregion

            //初始化
            StringBuilder sb = new StringBuilder();
            InitLanguage(sessionId, condition);

            //系统配置和文件路径
            SystemMonitorFactory systemMonitorFactory = SystemMonitorFactory.GetInstance();
            ISystemMonitorComponent systemMonitorComponent = systemMonitorFactory.GetSystemMonitorComponent();
            ISystemEditor systemEditor = systemMonitorComponent.GetSystemEditor();
            string xmlFolder = systemEditor.GetValue(AGGREGATEXMLFOLDER).GetSystemConfigValue();
            string folderPath = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), xmlFolder);
            if (!File.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

            // Must be computed before any section is written, because all four sections use it for
            // full-width cells.
            int maxColNum = GetMaxColNum(sheetView.GetHeads(), columns, data);
            CreatTitles(sheetView.GeTitles(), columns, ref sb, maxColNum, data);
            CreatHeads(sheetView.GetHeads(), columns, ref sb, maxColNum, data);
            CreatRows(sheetView.GeRows(), data, columns, ref sb, maxColNum);
            CreatFoots(sheetView.GeFoots(), columns, ref sb, maxColNum, data);
            string filepath = Path.Combine(folderPath, FILENAME + Guid.NewGuid().ToString() +FILETYPE);

            UTF8Encoding utf8 = new UTF8Encoding();
            File.WriteAllText(filepath, utf8.GetString(utf8.GetBytes(sb.ToString())), Encoding.UTF8);
            filepath.Replace(AppDomain.CurrentDomain.BaseDirectory, string.Empty);

            return Path.GetFileName(filepath);
        }
        /// <summary>
        /// For each DataRow, each row group writes its visible, permitted cells, then as many
        /// newlines as its tallest row span. A cell with neither ColumnId nor AppendTo always
        /// shows. Otherwise columnList must contain its ColumnId or AppendTo. Every non-regex view
        /// must be a FileColumn, or the foreach cast throws InvalidCastException. Null data or an
        /// empty list writes nothing.
        /// </summary>
        private void CreatRows(List<RangeView> list, DataTable data, List<string> columnList, ref StringBuilder sb, int maxColNum)
        {
            if (data != null)
            {
                for (int totalIndex = 0; totalIndex < data.Rows.Count; totalIndex++)
                {
                    DataRow dr = data.Rows[totalIndex];
                    if (list != null && list.Count > 0)
                    {
                        #region 行合并数量


                        foreach (RangeView item in list)
                        {
                            // Resets for each group, so one group's tall row span does not add
                            // blank lines after the next group.
                            int maxRowNum = 1;
                            List<ColumnView> columnViewList = item.GetColumns().FindAll(p => p.GetType() != typeof(RegexColumn));
                            if (columnViewList != null && columnViewList.Count > 0)
                            {
                                foreach (FileColumn subItem in columnViewList)
                                {
                                    if (subItem.Visible)
                                    {
                                        if (string.IsNullOrEmpty(subItem.ColumnId) && string.IsNullOrEmpty(subItem.AppendTo) || (columnList != null && (columnList.Contains(subItem.ColumnId) || columnList.Contains(subItem.AppendTo))))
                                        {
                                            if (string.IsNullOrEmpty(subItem.ColumnId) && string.IsNullOrEmpty(subItem.AppendTo) || (columnList != null && (columnList.Contains(subItem.ColumnId) || columnList.Contains(subItem.AppendTo))))
                                            {
                                                int colNum = 0;
                                                int rowNumber = GetRowSpan(data, subItem);
                                                int colNumber = GetColSpan(data, subItem);
                                                if (maxRowNum < rowNumber)
                                                {
                                                    maxRowNum = rowNumber;
                                                }

                                                // Sets how many commas follow the cell. Span -1 or
                                                // lower fills the rest of the widest head: with
                                                // maxColNum 5 it gives 4 commas. Span 0 or 1 gives
                                                // one comma, and span 3 gives three.
                                                if (colNumber <= -1)
                                                {
                                                    colNum = maxColNum - 1;
                                                }
                                                else if (colNumber > -1 && colNumber <= 1)
                                                {
                                                    colNum = 1;
                                                }
                                                else
                                                {
                                                    colNum = colNumber;
                                                }
                                                string tmpStr = string.Empty;
                                                DateTime tmpDate = DateTime.MaxValue;
                                                List<string> subItemDatas = new List<string>();
                                                // With no Datas, the cell shows the Name when Data
                                                // is null, and otherwise GetDataValue for this row.
                                                // With Datas, the values list feeds DataFormater and
                                                // tmpStr stays empty.
                                                if (subItem.Datas == null || subItem.Datas.Count == 0)
                                                {
                                                    if (subItem.Data == null)
                                                    {
                                                        tmpStr = subItem.Name;
                                                    }
                                                    else
                                                    {
                                                        tmpStr = subItem.GetDataValue(dr);
                                                    }
                                                    subItemDatas.Add(tmpStr);
                                                }
                                                else
                                                {
                                                    subItemDatas = subItem.GetDataValues(dr);
                                                }

                                                // Reformats the text when it parses as a date in the
                                                // current culture. Text that does not parse is kept
                                                // as it is. With Datas in use, tmpStr is still empty
                                                // here and stays empty.
                                                if (!string.IsNullOrEmpty(subItem.DateFormater))
                                                {
                                                    tmpStr = DateTime.TryParse(tmpStr, out tmpDate) ? tmpDate.ToString(subItem.DateFormater) : tmpStr;
                                                }

                                                if (!string.IsNullOrEmpty(subItem.DataFormater))
                                                {
                                                    // Runs after date formatting and replaces its
                                                    // result. For example, "{0}/{1}" with values
                                                    // ["3","4"] gives "3/4". A placeholder index past
                                                    // the end of the list makes string.Format throw
                                                    // FormatException.
                                                    tmpStr = string.Format(subItem.DataFormater, subItemDatas.ToArray());
                                                }
                                                // Translation comes before escaping, so a translated
                                                // text that contains a comma or quote is still
                                                // quoted correctly.
                                                tmpStr = LanguageFormat(tmpStr);
                                                tmpStr = ProcessSpeicalChar(tmpStr);
                                                sb.Append(tmpStr);

                                                for (int i = 1; i <= colNum; i++)
                                                {
                                                    sb.Append(",");
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // A row span of 3 gives "\n" plus two blank lines, which reserves the
                            // vertical space the tallest cell asked for.
                            for (int i = 0; i < maxRowNum; i++)
                            {
                                sb.Append("\n");
                            }
                        }

                        #endregion
                    }
                }


            }
        }

        /// <summary>
        /// Returns the row's value for key, with DBNull giving an empty string. When the table has
        /// no such column, the key itself is returned, so template text that is not a column name
        /// passes through as a literal.
        /// </summary>
        private string GetDataRowColumnValue(DataRow dr, string key)
        {
            if (dr.Table.Columns.Contains(key))
            {
                return dr[key].ToString();
            }
            return key;
        }

        /// <summary>
        /// Null or empty gives "", a key not in langDic is returned unchanged, and a known key
        /// gives its translation. The result is dynamic, and callers use it as a string.
        /// </summary>
        private dynamic LanguageFormat(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return string.Empty;
            }
            else if (!langDic.ContainsKey(key))
            {
                return key;
            }
            else
            {
                return langDic[key];
            }
        }

        /// <summary>
        /// Foots use the same cell logic as titles and heads. Only the list passed in differs.
        /// </summary>
        private void CreatFoots(List<RangeView> list, List<string> columns, ref StringBuilder sb, int maxColNum, DataTable data)
        {
            CreatContent(list, columns, ref sb, maxColNum, data);
        }

        /// <summary>
        /// Heads go through CreatContent, as titles and foots do. They only show label text and an
        /// optional timestamp, never row values.
        /// </summary>
        private void CreatHeads(List<RangeView> list, List<string> columns, ref StringBuilder sb, int maxColNum, DataTable data)
        {
            CreatContent(list, columns, ref sb, maxColNum, data);
        }

        /// <summary>
        /// For each head, adds up the spans of cells that have neither ColumnId nor AppendTo, or
        /// whose ColumnId is in columns. A span of 0 or below counts as 1. Spans 2, -1 and 1 give
        /// 4, and the widest head wins. This count does not look at Visible or at AppendTo
        /// membership.
        /// </summary>
        private int GetMaxColNum(List<RangeView> list, List<string> columns, DataTable data)
        {
            List<int> colNumSum = new List<int>();
            if (list != null)
            {

                #region 列合并数量
                foreach (RangeView item in list)
                {
                    int colNum = 0;
                    foreach (FileColumn subItem in item.GetColumns().FindAll(p => p.GetType() != typeof(RegexColumn)))
                    {
                        if (string.IsNullOrEmpty(subItem.ColumnId) && string.IsNullOrEmpty(subItem.AppendTo) || (columns != null && columns.Contains(subItem.ColumnId)))
                        {
                            int colNumber = GetColSpan(data, subItem);
                            colNum += colNumber <= 0 ? 1 : colNumber;
                        }
                    }
                    colNumSum.Add(colNum);
                }
                #endregion
            }

            // A template without heads gives a width of 0.
            return colNumSum.Count == 0 ? 0 : colNumSum.Max(i => i);
        }

        /// <summary>
        /// Titles share CreatContent with heads and foots.
        /// </summary>
        private void CreatTitles(List<RangeView> list, List<string> columnList, ref StringBuilder sb, int maxColNum, DataTable data)
        {
            CreatContent(list, columnList, ref sb, maxColNum, data);
        }
        /// <summary>
        /// Writes each group as one line of label cells plus newlines for its tallest row span,
        /// using the same visibility, permission and span rules as CreatRows. A cell's text is its
        /// translated Name plus, when DateFormater is set, the current time. data is used only to
        /// work out spans.
        /// </summary>
        private void CreatContent(List<RangeView> list, List<string> columnList, ref StringBuilder sb, int maxColNum,DataTable data)
        {
            if (list != null && list.Count > 0)
            {
                foreach (RangeView item in list)
                {
                    int maxRowNum = 1;
                    List<ColumnView> columnViewList = item.GetColumns().FindAll(p => p.GetType() != typeof(RegexColumn));
                    if (columnViewList != null && columnViewList.Count > 0)
                    {
                        foreach (FileColumn subItem in columnViewList)
                        {
                            if (subItem.Visible)
                            {
                                if (string.IsNullOrEmpty(subItem.ColumnId) && string.IsNullOrEmpty(subItem.AppendTo) || (columnList != null && (columnList.Contains(subItem.ColumnId) || columnList.Contains(subItem.AppendTo))))
                                {
                                    int colNum = 0;
                                    int rowNumber = GetRowSpan(data, subItem);
                                    int colNumber = GetColSpan(data, subItem);
                                    if (maxRowNum < rowNumber)
                                    {
                                        maxRowNum = rowNumber;
                                    }
                                   
                                    if (colNumber <= -1)
                                    {
                                        colNum = maxColNum - 1;
                                    }
                                    else if (colNumber > -1 && colNumber <= 1)
                                    {
                                        colNum = 1;
                                    }
                                    else
                                    {
                                        colNum = colNumber;
                                    }
                                    string tmpStr = LanguageFormat(subItem.Name);
                                    string dateTime = string.Empty;
                                    if (!string.IsNullOrEmpty(subItem.DateFormater))
                                    {
                                        // The en-US format info keeps month and day names in
                                        // English, whatever the server's culture is.
                                        DateTimeFormatInfo dtFormat = new CultureInfo("en-US", false).DateTimeFormat;
                                        dateTime = DateTime.Now.ToString(subItem.DateFormater, dtFormat);
                                    }
                                    // The time is added after translation, so a Name of "Printed:
                                    // " with format "yyyy" becomes the translated label followed
                                    // by the current year.
                                    tmpStr += dateTime;
                                    tmpStr = ProcessSpeicalChar(tmpStr);
                                    sb.Append(tmpStr);
                                    for (int i = 1; i <= colNum; i++)
                                    {
                                        sb.Append(",");
                                    }
                                }
                            }
                        }
                    }

                    for (int i = 0; i < maxRowNum; i++)
                    {
                        sb.Append("\n");
                    }
                }
            }
        }
        /// <summary>
        /// CSV quoting: a value containing a comma or a double quote is wrapped in quotes, with
        /// inner quotes doubled. So a"b,c becomes "a""b,c". The value must not be null.
        /// </summary>
        private string ProcessSpeicalChar(string value)
        {
            if (value.Contains(",") || value.Contains("\""))
            {
                return string.Format("\"{0}\"", value.Replace("\"", "\"\""));
            }
            return value;
        }

        /// <summary>
        /// Loads the template XML from the user's saved setting when there is one, and otherwise
        /// from the file that GetFilePath gives for fileId. It then maps /aggregate's id, columns,
        /// titles, heads, rows and foots into a new SheetView. Throws GaiaException for an empty
        /// fileId or a missing template file.
        /// </summary>
        private SheetView GetViewColumns(IUser user, string fileId, List<string> rows)
        {
            SheetView view = new SheetView();

            #region 前置条件判断
            if (string.IsNullOrEmpty(fileId))
            {
                throw new GaiaException("The file is null", GaiaError.GET_AGGREGATERULE_FAIL, GaiaLevel.ERROR);
            }
            #endregion

            #region 获取数据
            XmlDocument document = new XmlDocument();
            // With no resolver, the document does not fetch external DTDs or entities while
            // loading.
            document.XmlResolver = null;
            string userSettingXML = user.GetUserSetting(fileId);
            if (!string.IsNullOrEmpty(userSettingXML))
            {
                document.LoadXml(userSettingXML);
            }
            else
            {
                string filePath = GetFilePath(fileId);
                #region 前置条件判断
                if (string.IsNullOrEmpty(filePath))
                {
                    throw new GaiaException("The file is null", GaiaError.GET_AGGREGATERULE_FAIL, GaiaLevel.ERROR);
                }
                if (!File.Exists(filePath))
                {
                    throw new GaiaException("The file does not exist", GaiaError.GET_AGGREGATERULE_FAIL, GaiaLevel.ERROR);
                }
                #endregion
                document.Load(filePath);
            }

            #endregion

            #region 数据转换
            string id = string.Empty;
            // The id is set only when the attribute exists. Without it, the view keeps whatever id
            // a new SheetView has, and the pagecount check in FormatData does not match.
            XmlNode idxml = document.SelectSingleNode("/aggregate");
            if (idxml != null && idxml.Attributes != null && idxml.Attributes["id"] != null)
            {
                id = idxml.Attributes["id"].Value;
                view.SetId(id);
            }

            XmlNodeList columnList = document.SelectNodes("/aggregate/columns/column");
            XmlNodeList titleList = document.SelectNodes("/aggregate/titles/title");
            XmlNodeList headList = document.SelectNodes("/aggregate/heads/head");
            XmlNodeList footList = document.SelectNodes("/aggregate/foots/foot");
            List<XmlNode> rowList = new List<XmlNode>();
            XmlNodeList nodeList = document.SelectNodes("/aggregate/rows/row");

            #region 行权限
            // Row permission. With a rows list, a <row> without an id is always kept, and one with
            // an id is kept only if rows contains it. With a null rows list, only rows without an
            // id survive.
            if (rows != null)
            {
                if (nodeList != null)
                {
                    rowList.AddRange(nodeList.Cast<XmlNode>().Where(rowNode => rowNode.Attributes == null || rowNode.Attributes["id"] == null || rows.Contains(rowNode.Attributes["id"].Value)));
                }
            }
            else
            {
                if (nodeList != null)
                {
                    rowList.AddRange(nodeList.Cast<XmlNode>().Where(rowNode => rowNode.Attributes == null || rowNode.Attributes["id"] == null));
                }
            }
            #endregion

            view.SetColumns(CreatSheetViewColumns(columnList));
            view.SetTitles(CreatRangeViews(titleList));
            view.SetHeads(CreatRangeViews(headList));
            view.SetRows(CreatRowRangeViews(rowList));
            view.SetFoots(CreatRangeViews(footList));
            #endregion

            return view;
        }

        /// <summary>
        /// Each &lt;row&gt; becomes a RangeView built from its &lt;column&gt; children. A groupby
        /// attribute is copied when present, and the pagecount layout uses it to tell per-date
        /// groups from per-record groups.
        /// </summary>
        private List<RangeView> CreatRowRangeViews(List<XmlNode> rowList)
        {
            List<RangeView> list = new List<RangeView>();
            if (rowList != null && rowList.Count > 0)
            {
                foreach (XmlNode item in rowList)
                {
                    RangeView range = new RangeView(item.SelectNodes("column"));
                    if (item.Attributes != null && item.Attributes["groupby"] != null)
                    {
                        range.GroupBy = item.Attributes["groupby"].Value;
                    }
                    list.Add(range);
                }
            }
            return list;
        }

        /// <summary>
        /// Each title, head or foot node becomes one RangeView of its &lt;column&gt; children. An
        /// empty or null node list gives an empty list rather than null.
        /// </summary>
        private List<RangeView> CreatRangeViews(XmlNodeList nodes)
        {
            List<RangeView> list = new List<RangeView>();
            if (nodes != null && nodes.Count > 0)
            {
                foreach (XmlNode item in nodes)
                {
                    list.Add(new RangeView(item.SelectNodes("column")));
                }
            }
            return list;
        }

        /// <summary>
        /// Chooses the column type from the value of the node's first attribute by position, so
        /// "RegexColumn" must be the first attribute. The result is sorted by Order, and because
        /// OrderBy is stable, ties keep the document's order.
        /// </summary>
        private List<ColumnView> CreatSheetViewColumns(XmlNodeList list)
        {
            List<ColumnView> columns = new List<ColumnView>();
            List<ColumnView> tmpList = new List<ColumnView>();
            foreach (XmlNode item in list)
            {
                ColumnView column = null;
                if (item.Attributes == null || item.Attributes.Count == 0)
                {
                    column = new FileColumn(item);
                }
                else if (item.Attributes[0].Value == "RegexColumn")
                {
                    column = new RegexColumn(item);
                }
                else { column = new FileColumn(item); }

                tmpList.Add(column);
            }
            columns = tmpList.OrderBy(p => p.Order).ToList();
            return columns;
        }

        /// <summary>
        /// Uses the same user-setting-or-file loading as the overload above but returns only the
        /// ordered column views, without titles, rows or permission filtering.
        /// </summary>
        private List<ColumnView> GetViewColumns(IUser user, string fileId)
        {
            List<ColumnView> columns = new List<ColumnView>();

            #region 前置条件判断
            if (string.IsNullOrEmpty(fileId))
            {
                throw new GaiaException("The file is null", GaiaError.GET_AGGREGATERULE_FAIL, GaiaLevel.ERROR);
            }
            #endregion

            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            string userSettingXML = user.GetUserSetting(fileId);
            if (!string.IsNullOrEmpty(userSettingXML))
            {
                document.LoadXml(userSettingXML);
            }
            else
            {
                string filePath = GetFilePath(fileId);
                #region 前置条件判断
                if (string.IsNullOrEmpty(filePath))
                {
                    throw new GaiaException("The file is null", GaiaError.GET_AGGREGATERULE_FAIL, GaiaLevel.ERROR);
                }
                if (!File.Exists(filePath))
                {
                    throw new GaiaException("The file does not exist", GaiaError.GET_AGGREGATERULE_FAIL, GaiaLevel.ERROR);
                }
                #endregion
                document.Load(filePath);
            }

            #region 数据转换

            XmlNodeList list = document.SelectNodes("/aggregate/columns/column");
            List<ColumnView> tmpList = new List<ColumnView>();
            foreach (XmlNode node in list)
            {
                ColumnView column = null;
                if (node.Attributes == null || node.Attributes.Count == 0)
                {
                    column = new FileColumn(node);
                }
                else if (node.Attributes[0].Value == "RegexColumn")
                {
                    column = new RegexColumn(node);
                }
                else { column = new FileColumn(node); }

                tmpList.Add(column);
            }

            columns = tmpList.OrderBy(p => p.Order).ToList();

            #endregion

            return columns;
        }

        /// <summary>
        /// Returns the translation when key is in langDic and the key itself otherwise. A null key
        /// makes TryGetValue throw ArgumentNullException.
        /// </summary>
        private string ChangeLanguage(string key, Dictionary<string, string> langDic)
        {
            string tmpStr = string.Empty;
            if(langDic.TryGetValue(key, out tmpStr))
            {
                return tmpStr;
            }
            return key;
        }
    }
}
