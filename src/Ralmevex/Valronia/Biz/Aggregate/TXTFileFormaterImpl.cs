/*
 * Writes a DataTable out as a plain-text .txt file laid out by an XML aggregate definition, and
 * returns the name of the file it created. The public FormatData loads the layout for a file id
 * into a SheetView, taking the user's stored setting when present and otherwise the file that
 * GetFilePath resolves. It then picks one of three writers: a layout whose root id is "pagecount",
 * a flat column list, or titles, heads, rows and foots filtered by the session's "columns" and
 * "rows" lists. Each writer reads the output folder from system configuration, translates labels
 * through langDic after InitLanguage, and writes a new GUID-named file.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Setting;
using System.Text;
using Ralmevex.Valronia.Biz.Common.User;
using System.Security;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Session;
using System.Globalization;

namespace Ralmevex.Valronia.Biz.Aggregate
{
    /// <summary>
    /// Text-file implementation of FileFormater that keeps no state of its own beyond constants. It
    /// relies on langDic, InitLanguage, GetUser, GetFilePath, GetColSpan and GetRowSpan, which are
    /// not declared in this class.
    /// </summary>
    class TXTFileFormaterImpl : FileFormater
    {
        /// <summary>
        /// Configuration key whose value is the output folder, joined below to the "Gaia.AbsPath"
        /// system setting.
        /// </summary>
        private const string AGGREGATEXMLFOLDER = "Aggregate.FolderPath";
        private const string FILETYPE = ".txt";
        /// <summary>
        /// Cell separator: each written cell is followed by one, and a cell spanning n columns by n
        /// in total, so columns line up by count of separators, not by width.
        /// </summary>
        private const string SEPARATORSPACE = "    ";
        /// <summary>
        /// Prefix of each output file name; a new GUID and FILETYPE follow it, so each call creates
        /// a separate file.
        /// </summary>
        private const string FILENAME = "AggregateTxt";

        /// <summary>
        /// Returns null for any input, without reading its arguments.
        /// </summary>
        public override string FormatDataShow(DataTable data, string filepath, string sessionID, IAggregateCondition condition)
        {
            return null;
        }
        public override string FormatData(DataTable data, string filepath, string sessionID, IAggregateCondition condition)
        {
            // The session's "columns" and "rows" properties must be List<string> or null, since
            // the casts throw InvalidCastException for any other type. rows filters row elements
            // in GetViewColumns, and columns filters bound cells in the range writer.
            var session = SessionFactory.GetInstance().GetComponent().GetSession(sessionID);
            var user = GetUser(sessionID, condition);
            List<string> columns = (List<string>)session.GetProperty("columns");
            List<string> rows = (List<string>)session.GetProperty("rows");

            // The root id check comes first, so a "pagecount" layout uses the sheet-view writer
            // even if it also declares columns. Otherwise a non-empty column list wins over
            // titles, heads, rows and foots.
            var sheetView = GetViewColumns(user, filepath, rows);
            if (sheetView != null)
            {
                if("pagecount".Equals(sheetView.GetId()))
                {
                    return FormatData(data, sheetView, sessionID, condition);
                }
                if (sheetView.GetColumns().Count != 0)
                {
                    return FormatData(data, sheetView.GetColumns(), sessionID, condition);
                }
                return FormatData(data, sheetView, columns, rows, sessionID, condition);
            }
            else
            {
                return string.Empty;
            }
        }

        // 根据sheetView格式化数据
        private string FormatData(DataTable data, SheetView sheetView, string sessionID, IAggregateCondition condition)
        {
            #region 检查数据是否为空
            // Null data is rejected before any folder is created or file written.
            if (data == null) throw new GaiaException("The data of file is null", GaiaError.ArgumentValidateError, GaiaLevel.Error);
            #endregion

            StringBuilder sbContent = new StringBuilder();
            InitLanguage(sessionID, condition);
            SystemMonitorFactory factory = SystemMonitorFactory.GetInstance();
            ISystemMonitorComponent systemMonitorComponent = factory.GetSystemMonitorComponent();
            ISystemEditor systemEditor = systemMonitorComponent.GetSystemEditor();
            // The configured folder is joined to the "Gaia.AbsPath" setting; Path.Combine returns
            // the configured value unchanged when that value is itself an absolute path.
            ISystemConfigInfo systemConfig = systemEditor.GetValue(AGGREGATEXMLFOLDER);
            string folderpath = systemConfig.GetSystemConfigValue();
            folderpath = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), folderpath);
            #region 检查导出路径是否存在
            // File.Exists is false for a directory, so CreateDirectory runs on every call; it
            // leaves an existing folder as it is and also creates missing parent folders.
            if (!File.Exists(folderpath))
            {
                Directory.CreateDirectory(folderpath);
            }
            #endregion

            // Names from Tool.GetDateColumn drive every date loop below. Looped head and row cells
            // repeat once per name, and each "column.{date}" row range is written once per name;
            // with no names, those parts write nothing.
            List<string> dateColumnNames = Tool.GetDateColumn(data);

            // titles
            foreach (RangeView range in sheetView.GetHeads())
            {
                foreach (ColumnView column in range.GetColumns())
                {
                    var colName = column.Name;
                    // A colSpan of n adds n-1 separators after the cell's own one, and a span of 1
                    // or less adds none. Example: colSpan 3 writes the value followed by three
                    // separators in all.
                    var colSpan = GetColSpan(data, column);

                    if (column.Loop)
                    {
                        foreach (var dateColumn in dateColumnNames)
                        {
                            // A name with an underscore writes its first two parts, translated, as
                            // two cells and ignores the date name. So "a_b" with three date names
                            // writes the same pair three times, and the third part of "a_b_c" is
                            // dropped.
                            if (column.Name.Contains("_"))
                            {
                                string[] colNames = column.Name.Split('_');

                                sbContent.Append(LanguageFormat(colNames[0]) + SEPARATORSPACE + LanguageFormat(colNames[1]) + SEPARATORSPACE);
                                for (int k = colSpan; k > 1; k--)
                                {
                                    sbContent.Append(SEPARATORSPACE);
                                }
                            }
                            else if (column.Name.Contains("column.{date}"))
                            {
                                // The placeholder is replaced by the date column name without
                                // translation. A looped name with neither an underscore nor the
                                // placeholder writes nothing.
                                sbContent.Append((column.Name.Replace("column.{date}", dateColumn) + SEPARATORSPACE));
                                for (int k = colSpan; k > 1; k--)
                                {
                                    sbContent.Append(SEPARATORSPACE);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(column.Data))
                        {
                            // A "row." data key lays the named field of every data row side by
                            // side on this head line, one cell per row; any other data key writes
                            // nothing. Example: data "row.Name" over 4 rows writes 4 cells.
                            if (column.Data.StartsWith("row."))
                            {
                                var rowHeadColumnName = column.Data.Replace("row.", "");

                                foreach (DataRow row in data.Rows)
                                {
                                    sbContent.Append(GetDataRowColumnValue(row, rowHeadColumnName) + SEPARATORSPACE);
                                    for (var k = colSpan; k > 1; k--)
                                    {
                                        sbContent.Append(SEPARATORSPACE);
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (column.Name.Contains("_"))
                            {
                                string[] colNames = column.Name.Split('_');

                                sbContent.Append(LanguageFormat(colNames[0]) + SEPARATORSPACE + LanguageFormat(colNames[1]) + SEPARATORSPACE);
                                for (int k = colSpan; k > 1; k--)
                                {
                                    sbContent.Append(SEPARATORSPACE);
                                }
                            }
                            else
                            {
                                sbContent.Append(LanguageFormat(colName) + SEPARATORSPACE);
                                for (int k = colSpan; k > 1; k--)
                                {
                                    sbContent.Append(SEPARATORSPACE);
                                }
                            }
                        }
                    }
                }
                // Each head range ends its own line, however many cells it held.
                sbContent.Append("\n");
            }

            // column.{date}
            foreach (var dateColumn in dateColumnNames)
            {
                // Only row ranges grouped by "column.{date}" are written here, one line per range
                // for each date name, and they come before any ungrouped row.
                foreach (var range in sheetView.GeRows().FindAll(p => "column.{date}".Equals(p.GroupBy)))
                {
                    foreach (var column in range.GetColumns())
                    {
                        var colSpan = GetColSpan(data, column);

                        var colName = column.Name;
                        // Only a leading placeholder in the name is replaced, and the name is used
                        // only when the column has no data key.
                        if (!string.IsNullOrEmpty(column.Name) && column.Name.StartsWith("column.{date}"))
                        {
                            colName = column.Name.Replace("column.{date}", dateColumn);
                        }

                        if (!string.IsNullOrEmpty(column.Data))
                        {
                            // With date name D, a data key "row.column.{date}" reads field D from
                            // every data row and writes the values side by side; other data keys
                            // write nothing.
                            if (column.Data.StartsWith("row.column.{date}"))
                            {
                                var rowHeadColumnName = column.Data.Replace("row.column.{date}", dateColumn);

                                foreach (DataRow row in data.Rows)
                                {
                                    sbContent.Append(GetDataRowColumnValue(row, rowHeadColumnName) + SEPARATORSPACE);
                                    for (var k = colSpan; k > 1; k--)
                                    {
                                        sbContent.Append(SEPARATORSPACE);
                                    }
                                }
                            }
                        }
                        else
                        {
                            sbContent.Append(LanguageFormat(colName) + SEPARATORSPACE);
                            for (int k = colSpan; k > 1; k--)
                            {
                                sbContent.Append(SEPARATORSPACE);
                            }
                        }
                    }
                    sbContent.Append("\n");
                }
            }

            // rows
            foreach (DataRow row in data.Rows)
            {
                // Ungrouped ranges, those without a groupby attribute, give one line per data row
                // and range, so 10 data rows and 2 ranges write 20 lines.
                foreach (var range in sheetView.GeRows().FindAll(p => string.IsNullOrEmpty(p.GroupBy)))
                {
                    foreach (var column in range.GetColumns())
                    {
                        var colSpan = GetColSpan(data, column);

                        var colName = column.Name;

                        if (column.Loop)
                        {
                            foreach (var dateColumn in dateColumnNames)
                            {
                                // A looped cell with no data key writes nothing, not even its
                                // name.
                                if (!string.IsNullOrEmpty(column.Data))
                                {
                                    string tdDataText = column.Data;

                                    //处理含有“结果时间”或“报表日期”
                                    if (column.Data.Contains("column.{date}"))
                                    {
                                        tdDataText = column.Data.Replace("column.{date}", dateColumn);
                                    }

                                    string[] tdDatas = tdDataText.Split('_');

                                    // The data text may hold an underscore after the date
                                    // substitution; without one only a single value is written.
                                    // Each half is looked up as a column name and written as
                                    // literal text when no such column exists.
                                    sbContent.Append(GetDataRowColumnValue(row, tdDatas[0]) + SEPARATORSPACE + (tdDatas.Length > 1 ? GetDataRowColumnValue(row, tdDatas[1]) + SEPARATORSPACE : string.Empty));
                                    for (var k = colSpan; k > 1; k--)
                                    {
                                        sbContent.Append(SEPARATORSPACE);
                                    }
                                }
                            }

                            // Looped columns skip the non-looped handling below.
                            continue;
                        }

                        if (!string.IsNullOrEmpty(column.Data))
                        {
                            // An underscore splits the key into two lookups, and any parts past
                            // the second are ignored. A part that is not a column of the table is
                            // written as literal text, so "Qty_pcs" with only Qty present writes
                            // the quantity and then "pcs".
                            if (column.Data.Contains("_"))
                            {
                                string tdDataText = column.Data;

                                string[] tdDatas = tdDataText.Split('_');

                                sbContent.Append(GetDataRowColumnValue(row, tdDatas[0]) + SEPARATORSPACE + GetDataRowColumnValue(row, tdDatas[1]) + SEPARATORSPACE);
                                for (var k = colSpan; k > 1; k--)
                                {
                                    sbContent.Append(SEPARATORSPACE);
                                }
                            }
                            else
                            {
                                sbContent.Append(GetDataRowColumnValue(row, column.Data) + SEPARATORSPACE);
                                for (var k = colSpan; k > 1; k--)
                                {
                                    sbContent.Append(SEPARATORSPACE);
                                }
                            }
                        }
                        else
                        {
                            // A column with no data key writes its translated name as a fixed
                            // label on every data row.
                            sbContent.Append(LanguageFormat(colName) + SEPARATORSPACE);
                            for (var k = colSpan; k > 1; k--)
                            {
                                sbContent.Append(SEPARATORSPACE);
                            }
                        }
                    }
                    sbContent.Append("\n");
                }
            }

            // foots
            foreach (var range in sheetView.GeFoots())
            {
                // Footer cells follow the head rules without looping. A "row." prefix is removed
                // from the name before translation, and a "row." data key spreads all data rows
                // across the footer line.
                foreach (var column in range.GetColumns())
                {
                    var colSpan = GetColSpan(data, column);

                    var colName = column.Name;
                    if (!string.IsNullOrEmpty(column.Name) && column.Name.StartsWith("row."))
                    {
                        colName = column.Name.Replace("row.", "");
                    }

                    if (!string.IsNullOrEmpty(column.Data))
                    {
                        if (column.Data.StartsWith("row."))
                        {
                            var rowHeadColumnName = column.Data.Replace("row.", "");

                            foreach (DataRow row in data.Rows)
                            {
                                sbContent.Append(GetDataRowColumnValue(row, rowHeadColumnName) + SEPARATORSPACE);
                                for (var k = colSpan; k > 1; k--)
                                {
                                    sbContent.Append(SEPARATORSPACE);
                                }
                            }
                        }
                    }
                    else
                    {
                        sbContent.Append(LanguageFormat(colName) + SEPARATORSPACE);
                        for (var k = colSpan; k > 1; k--)
                        {
                            sbContent.Append(SEPARATORSPACE);
                        }
                    }
                }
                sbContent.Append("\n");
            }

            // The name embeds a new GUID, so each call writes a new file instead of overwriting an
            // earlier export.
            var filename = Path.Combine(folderpath, FILENAME + Guid.NewGuid().ToString() + FILETYPE);
            // File.WriteAllText writes with its default UTF-8 encoding; the UTF-32 encode and
            // decode of the text do not set the file's encoding.
            var utf = new System.Text.UTF32Encoding();
            File.WriteAllText(filename, utf.GetString(utf.GetBytes(sbContent.ToString())));

            filename.Replace(AppDomain.CurrentDomain.BaseDirectory, string.Empty);
            // Only the bare file name is returned; the folder is not part of the result.
            return Path.GetFileName(filename);
        }

        // 根据sheetView和列格式化数据
        private string FormatData(DataTable data, SheetView sheetView, List<string> columns, List<string> rows, string sessionId, IAggregateCondition condition)
        {
            #region 检查数据是否为空
            if (data == null) throw new GaiaException("The data of file is null", GaiaError.ArgumentValidateError, GaiaLevel.Error);
            #endregion

            StringBuilder sbContent = new StringBuilder();
            InitLanguage(sessionId, condition);
            SystemMonitorFactory factory = SystemMonitorFactory.GetInstance();
            ISystemMonitorComponent systemMonitorComponent = factory.GetSystemMonitorComponent();
            ISystemEditor systemEditor = systemMonitorComponent.GetSystemEditor();
            ISystemConfigInfo systemConfig = systemEditor.GetValue(AGGREGATEXMLFOLDER);
            string folderpath = systemConfig.GetSystemConfigValue();
            folderpath = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), folderpath);
            #region 检查导出路径是否存在
            if (!File.Exists(folderpath))
            {
                Directory.CreateDirectory(folderpath);
            }
            #endregion

            // The widest head range sets maxColNum, and titles, heads, rows and foots all use it
            // for cells with a negative colspan.
            int maxColNum = GetMaxColNum(sheetView.GetHeads(), columns, data); //获取最大列数

            // Sections go into one buffer in this fixed order: titles, heads, rows, foots.
            CreatTitles(sheetView.GeTitles(), columns, ref sbContent, maxColNum, data);

            CreatHeads(sheetView.GetHeads(), columns, ref sbContent, maxColNum, data);

            CreatRows(sheetView.GeRows(), data, columns, ref sbContent, maxColNum);

            CreatFoots(sheetView.GeFoots(), columns, ref sbContent, maxColNum, data);

            var txtFilename = Path.Combine(folderpath, FILENAME + Guid.NewGuid().ToString() + FILETYPE);
            var utf = new System.Text.UTF32Encoding();
            File.WriteAllText(txtFilename, utf.GetString(utf.GetBytes(sbContent.ToString())));

            txtFilename.Replace(AppDomain.CurrentDomain.BaseDirectory, string.Empty);
            return Path.GetFileName(txtFilename);
        }

        /// <summary>
        /// Writes one block per data row and row range. Each visible cell that passes the column
        /// filter gets its text and separators, and the block ends with as many newlines as its
        /// largest rowspan. Unlike the pagecount writer, this one ignores groupby, so every row
        /// range repeats for every data row.
        /// </summary>
        private void CreatRows(List<RangeView> list, DataTable data, List<string> columnList, ref StringBuilder sb, int maxColNum)
        {
            if (data != null)
            {
                for (int i = 0; i < data.Rows.Count; i++)
                {
                    DataRow dr = data.Rows[i];

                    if (list != null && list.Count > 0)
                    {
                        int flagRowSpan;
                        foreach (RangeView rv in list)
                        {
                            flagRowSpan = 1;

                            // Columns of exact type RegexColumn are left out. Each remaining
                            // column must be a FileColumn, because the foreach casts to it and
                            // throws InvalidCastException otherwise.
                            List<ColumnView> listColumns = rv.GetColumns().FindAll(p => p.GetType() != typeof(RegexColumn));
                            
                            if (listColumns != null && listColumns.Count > 0)
                            {
                                foreach (FileColumn col in listColumns)
                                {
                                    if (col.Visible)
                                    {
                                        // A visible cell with neither ColumnId nor AppendTo is
                                        // written in every case. A bound cell is written only when
                                        // the session column list holds its ColumnId or AppendTo,
                                        // so a null list hides every bound cell.
                                        if ((string.IsNullOrEmpty(col.ColumnId) && string.IsNullOrEmpty(col.AppendTo)) ||
                                        (columnList != null && (columnList.Contains(col.ColumnId) || columnList.Contains(col.AppendTo))))
                                        {
                                            if ((string.IsNullOrEmpty(col.ColumnId) && string.IsNullOrEmpty(col.AppendTo)) ||
                                                (columnList != null && (columnList.Contains(col.ColumnId) || columnList.Contains(col.AppendTo))))
                                            {
                                                int j = 0;
                                                // Rowspan is read only from cells that are written,
                                                // so a filtered-out cell adds no blank lines.
                                                int rowspan = this.GetRowSpan(data, col);
                                                int colspan = this.GetColSpan(data, col);
                                                if (flagRowSpan < rowspan) flagRowSpan = rowspan;

                                                // Separators after the cell: a colspan of -1 or less
                                                // fills to the row width (maxColNum 5 gives 4), 0 or
                                                // 1 gives 1, and larger colspans give that many, so
                                                // colspan 3 gives 3.
                                                if (colspan <= -1) //小于等于负1，则该行第一个td跨铺一行。
                                                {
                                                    j = maxColNum - 1;
                                                }
                                                else if (colspan > -1 && colspan <= 1) //大于等于负1，小于等于一，则该行第一个td不跨列
                                                {
                                                    j = 1;
                                                }
                                                else
                                                {
                                                    j = colspan;
                                                }

                                                var text = string.Empty;

                                                DateTime dateValue = DateTime.MaxValue;

                                                List<string> dataValues = new List<string>();

                                                // Without a Datas list, a null Data key writes the
                                                // Name as fixed text, and otherwise GetDataValue
                                                // reads the row. With Datas, all values go to
                                                // dataValues and text stays empty unless
                                                // DataFormater fills it.
                                                if (col.Datas == null || col.Datas.Count == 0)
                                                {
                                                    if (col.Data == null)
                                                    {
                                                        text = col.Name;
                                                    }
                                                    else
                                                    {
                                                        text = col.GetDataValue(dr);
                                                    }

                                                    dataValues.Add(text);
                                                }
                                                else
                                                {
                                                    dataValues = col.GetDataValues(dr);
                                                }

                                                if (!string.IsNullOrEmpty(col.DateFormater))
                                                {
                                                    // DateTime.TryParse uses the current culture; text
                                                    // that does not parse as a date is kept as it is.
                                                    text = DateTime.TryParse(text, out dateValue) ? dateValue.ToString(col.DateFormater) : text;
                                                }

                                                if (!string.IsNullOrEmpty(col.DataFormater))
                                                {
                                                    // DataFormater replaces any text set above, date
                                                    // formatting included, with string.Format over
                                                    // dataValues. "{0}/{1}" with values "3" and "4"
                                                    // gives "3/4", and a placeholder past the number of
                                                    // values throws FormatException.
                                                    text = string.Format(col.DataFormater, dataValues.ToArray());
                                                }

                                                // The finished text, not the key, is translated, so
                                                // a formatted value changes only if it exactly
                                                // matches a dictionary key.
                                                text = LanguageFormat(text);
                                                sb.Append(text);
                                                for (int k = 1; k <= j; k++)
                                                {
                                                    sb.Append(SEPARATORSPACE);
                                                }
                                            }
                                        }

                                    }
                                }
                            }

                            // A range ends with as many newlines as its largest rowspan, at least
                            // one, so a rowspan of 3 leaves two blank lines below it.
                            for (int m = 0; m < flagRowSpan; m++)
                            {
                                sb.Append("\n");
                            }
                        }
                    }
                }
            }
        }

        // 根据数据Rows获取单元格中的值
        private string GetDataRowColumnValue(DataRow dr, string key)
        {
            // A key that is not a column of the row's table is returned as literal text. A DBNull
            // value becomes an empty string through ToString.
            if (dr.Table.Columns.Contains(key))
            {
                return dr[key].ToString();
            }

            return key;
        }

        // 语言转换
        private dynamic LanguageFormat(string key)
        {
            // Null or empty keys give an empty string. Any other key returns its langDic
            // translation when present and the key itself otherwise; only an exact key match
            // translates.
            if (string.IsNullOrEmpty(key)) return string.Empty;

            if (!langDic.ContainsKey(key))
            {
                return key;
            }
            else
            {
                return langDic[key];
            }
        }

        /// <summary>
        /// Footers use the same rendering as titles and heads.
        /// </summary>
        private void CreatFoots(List<RangeView> list, List<string> columns, ref StringBuilder sb, int maxColNum, DataTable data)
        {
            CreatContent(list, columns, ref sb, maxColNum, data);
        }

        private void CreatHeads(List<RangeView> list, List<string> columns, ref StringBuilder sb, int maxColNum, DataTable data)
        {
            // Heads share CreatContent, so they show translated names and dates, never data-row
            // values.
            CreatContent(list, columns, ref sb, maxColNum, data);
        }

        // 获取最大列数
        private int GetMaxColNum(List<RangeView> list, List<string> columns, DataTable data)
        {
            // Sums the spans of the filtered cells in each head range and returns the largest sum;
            // colspans 2, 0 and 3 add up to 6. Visibility is not checked, so hidden cells also
            // widen the result.
            List<int> listInt = new List<int>();

            if (list != null)
            {
                int result = 0;
                int j;
                foreach (RangeView rv in list)
                {
                    result = 0;
                    foreach (FileColumn col in rv.GetColumns().FindAll(p => p.GetType() != typeof(RegexColumn)))
                    {
                        // Unlike the rendering check, AppendTo is not consulted here; a null
                        // column list matches no bound cell.
                        if ((string.IsNullOrEmpty(col.ColumnId) && string.IsNullOrEmpty(col.AppendTo)) ||
                           (columns != null && columns.Contains(col.ColumnId)))
                        {
                            j = this.GetColSpan(data, col);
                            result += j <= 0 ? 1 : j;
                        }
                    }
                    listInt.Add(result);
                }
            }

            // A layout without head ranges, or with heads as null, gives a width of 0; each range
            // counts a colspan of 0 or below as a single column.
            return listInt.Count == 0 ? 0 : listInt.Max(i => i);
        }

        // 创建Titles
        private void CreatTitles(List<RangeView> list, List<string> columnList, ref StringBuilder sb, int maxColNum, DataTable data)
        {
            CreatContent(list, columnList, ref sb, maxColNum, data);
        }

        /// <summary>
        /// Shared writer for titles, heads and foots. Each range becomes one line of translated
        /// cell names without data-row values, followed by as many newlines as its largest rowspan.
        /// </summary>
        private void CreatContent(List<RangeView> list, List<string> columnList, ref StringBuilder sb, int maxColNum, DataTable data)
        {
            if (list != null && list.Count > 0)
            {
                int flagRowSpan;
                List<ColumnView> listColumns;
                int j;
                string text;
                string dateText;
                foreach (RangeView rv in list)
                {
                    flagRowSpan = 1;
                    listColumns = rv.GetColumns().FindAll(p => p.GetType() != typeof(RegexColumn));
                    if (listColumns != null && listColumns.Count > 0)
                    {
                        foreach (FileColumn col in listColumns)
                        {
                            if (col.Visible)
                            {
                                // Same cell filter as CreatRows: unbound cells always pass, and
                                // bound cells pass through ColumnId or AppendTo.
                                if ((string.IsNullOrEmpty(col.ColumnId) && string.IsNullOrEmpty(col.AppendTo)) ||
                            (columnList != null && (columnList.Contains(col.ColumnId) || columnList.Contains(col.AppendTo))))
                                {

                                    j = 0;
                                    int rowspan = this.GetRowSpan(data, col);
                                    int colspan = this.GetColSpan(data, col);
                                    if (flagRowSpan < rowspan) flagRowSpan = rowspan;

                                    if (colspan <= -1) //小于等于负1，则该行第一个td跨铺一行。
                                    {
                                        j = maxColNum - 1;
                                    }
                                    else if (colspan > -1 && colspan <= 1) //大于等于负1，小于等于一，则该行第一个td不跨列
                                    {
                                        j = 1;
                                    }
                                    else
                                    {
                                        j = colspan;
                                    }
                                    // The name is translated first. A DateFormater then appends
                                    // the current time in the en-US culture, so month and day
                                    // names come out in English whatever the server culture,
                                    // joined to the name without a separator.
                                    text = LanguageFormat(col.Name);

                                    dateText = string.Empty;
                                    if (!string.IsNullOrEmpty(col.DateFormater))
                                    {
                                        CultureInfo c = new CultureInfo("en-US", false);
                                        var d = c.DateTimeFormat;
                                        dateText = DateTime.Now.ToString(col.DateFormater, d);
                                    }

                                    text = text + dateText;
                                    sb.Append(text);
                                    for (int k = 1; k <= j; k++)
                                    {
                                        sb.Append(SEPARATORSPACE);
                                    }
                                }
                            }
                        }
                    }

                    for (int i = 0; i < flagRowSpan; i++)
                    {
                        sb.Append("\n");
                    }
                }
            }
        }

        /// <summary>
        /// Builds the SheetView for a layout id. A non-empty user setting string is parsed as the
        /// XML; otherwise the file from GetFilePath must exist. An empty fileId, an empty path or a
        /// missing file throws GaiaException.
        /// </summary>
        private SheetView GetViewColumns(IUser user, string fileId, List<string> rows)
        {
            SheetView sheetView = new SheetView();

            // Open Document 
            if (string.IsNullOrEmpty(fileId)) throw new GaiaException("The file is null", GaiaError.ArgumentValidateError, GaiaLevel.Error);

            var xmlDoc = new XmlDocument();
            // With a null XmlResolver, external resources referenced by the document are not
            // fetched while it loads.
            xmlDoc.XmlResolver = null;

            string setting = user.GetUserSetting(fileId);

            if (!string.IsNullOrEmpty(setting))
            {
                xmlDoc.LoadXml(setting);
            }
            else
            {
                string filePath = GetFilePath(fileId);
                if (string.IsNullOrEmpty(filePath)) throw new GaiaException("The file is null", GaiaError.ArgumentValidateError, GaiaLevel.Error);

                if (!File.Exists(filePath)) throw new GaiaException("The file does not exist", GaiaError.ArgumentValidateError, GaiaLevel.Error);

                xmlDoc.Load(filePath);
            }

            string id = string.Empty;
            var aggregate = xmlDoc.SelectSingleNode("/aggregate");
            // Without an id attribute on the /aggregate root, the SheetView id stays unset and
            // FormatData does not take the pagecount branch.
            if (aggregate != null && aggregate.Attributes != null && aggregate.Attributes["id"] != null)
            {
                id = aggregate.Attributes["id"].Value;
                sheetView.SetId(id);
            }

            // 从xml中读取配置
            var columns = xmlDoc.SelectNodes("/aggregate/columns/column");
            var titles = xmlDoc.SelectNodes("/aggregate/titles/title");
            var heads = xmlDoc.SelectNodes("/aggregate/heads/head");
            var foots = xmlDoc.SelectNodes("/aggregate/foots/foot");

            // 过滤行 ROW
            var rowList = new List<XmlNode>();
            var rowsEle = xmlDoc.SelectNodes("/aggregate/rows/row");
            // With a rows list, a row element is kept when it has no id or its listed id; with a
            // null list, only rows without an id remain. Example: list ["r2"] keeps unnamed rows
            // and r2 but drops r1.
            if (rows != null)
            {
                if (rowsEle != null) rowList.AddRange(from XmlNode rowNode in rowsEle where rowNode.Attributes == null || rowNode.Attributes["id"] == null || rows.Contains(rowNode.Attributes["id"].Value) select rowNode);
            }
            else
            {
                if (rowsEle != null)
                    rowList.AddRange(from XmlNode rowNode in rowsEle
                                     where rowNode.Attributes == null || rowNode.Attributes["id"] == null
                                     select rowNode);
            }
            // Column elements are sorted by Order, while titles, heads and foots keep document
            // order; only row ranges carry groupby.
            sheetView.SetColumns(CreatSheetViewColumns(columns));
            sheetView.SetTitles(CreatRangeViews(titles));
            sheetView.SetHeads(CreatRangeViews(heads));
            sheetView.SetRows(CreatRowRangeViews(rowList));
            sheetView.SetFoots(CreatRangeViews(foots));

            return sheetView;
        }

        /// <summary>
        /// isAjax is not read; the call goes through the same layout lookup and dispatch as the
        /// four-argument overload.
        /// </summary>
        public override string FormatData(DataTable dt, string p, bool isAjax, string sessionId, IAggregateCondition condition)
        {
            return FormatData(dt, p, sessionId, condition);
        }

        private List<RangeView> CreatRowRangeViews(List<XmlNode> rowList)
        {
            var result = new List<RangeView>();
            if (rowList != null && rowList.Count > 0)
            {
                RangeView colLst;
                foreach (XmlNode i in rowList)
                {
                    // Each range is built from the row's child column elements. A groupby
                    // attribute becomes GroupBy, which the pagecount writer uses to separate
                    // date-repeated ranges from per-row ones.
                    colLst = new RangeView(i.SelectNodes("column"));

                    if (i.Attributes != null && i.Attributes["groupby"] != null)
                    {
                        colLst.GroupBy = i.Attributes["groupby"].Value;
                    }

                    result.Add(colLst);
                }
            }

            return result;
        }

        private List<RangeView> CreatRangeViews(XmlNodeList nodes)
        {
            List<RangeView> result = new List<RangeView>();
            if (nodes != null && nodes.Count > 0)
            {
                foreach (XmlNode i in nodes)
                {
                    // Each title, head or foot element becomes one range from its child column
                    // elements, and no groupby is read.
                    result.Add(new RangeView(i.SelectNodes("column")));
                }
            }

            return result;
        }

        /// <summary>
        /// Picks the column type from the value of the first attribute, whatever that attribute is
        /// named: "RegexColumn" gives a RegexColumn, and anything else, or no attributes, gives a
        /// FileColumn. OrderBy is stable, so columns with equal Order keep their document order.
        /// </summary>
        private List<ColumnView> CreatSheetViewColumns(XmlNodeList list)
        {
            var sortColumnViews = new List<ColumnView>();
            var columnViews = new List<ColumnView>();

            foreach (XmlNode node in list)
            {
                ColumnView columnView;

                if (node.Attributes == null || node.Attributes.Count == 0)
                {
                    columnView = new FileColumn(node);
                }
                else
                {
                    if (node.Attributes[0].Value == "RegexColumn")
                    {
                        columnView = new RegexColumn(node);
                    }
                    else
                    {
                        columnView = new FileColumn(node);
                    }
                }
                columnViews.Add(columnView);
            }
            sortColumnViews = columnViews.OrderBy(p => p.Order).ToList();

            return sortColumnViews;
        }

        /// <summary>
        /// Flat-list writer: a header line of translated visible column names, then one line per
        /// data row made of each visible column's ToHtml output. Cells are joined by single spaces
        /// rather than SEPARATORSPACE.
        /// </summary>
        public override string FormatData(DataTable data, List<ColumnView> list, string sessionid, IAggregateCondition condition)
        {
            #region 检查数据是否为空
            if (data == null) throw new GaiaException("The data of file is null", GaiaError.ArgumentValidateError, GaiaLevel.Error);
            #endregion

            StringBuilder sbContent = new StringBuilder();
            InitLanguage(sessionid, condition);

            // FindAll takes a snapshot, so inserting into list during the loop is allowed. IndexOf
            // is looked up for each column because earlier inserts shift later positions. Expanded
            // columns go in before their RegexColumn, and list itself is changed, so any holder of
            // this list sees them.
            foreach (RegexColumn column in list.FindAll(view => view is RegexColumn).Select(view => view as RegexColumn))
            {
                var regexColumns = column.GetColumnViews(data.Columns, "FileColumn");
                list.InsertRange(list.IndexOf(column), regexColumns);
            }

            SystemMonitorFactory factory = SystemMonitorFactory.GetInstance();
            ISystemMonitorComponent systemMonitorComponent = factory.GetSystemMonitorComponent();
            ISystemEditor systemEditor = systemMonitorComponent.GetSystemEditor();
            ISystemConfigInfo systemConfig = systemEditor.GetValue(AGGREGATEXMLFOLDER);
            string folderpath = systemConfig.GetSystemConfigValue();
            folderpath = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), folderpath);
            #region 检查导出路径是否存在
            if (!File.Exists(folderpath))
            {
                Directory.CreateDirectory(folderpath);
            }
            #endregion

            var filename = Path.Combine(folderpath, FILENAME + Guid.NewGuid().ToString() + FILETYPE);
            //表头
            sbContent.AppendLine(string.Join(" ", list.FindAll(p => p.Visible && p.GetType() != typeof(RegexColumn)).Select(view => LanguageFormat(view.Name))));
            
            //内容td
            foreach (DataRow row in data.Rows)
            {
                // AppendLine ends lines with Environment.NewLine, unlike the "\n" used by the
                // other writers.
                sbContent.AppendLine(string.Join(" ", list.FindAll(p => p.Visible && p.GetType() != typeof(RegexColumn)).Select(view => view.ToHtml(row,langDic))));
            }
            // Written with File.WriteAllText's default UTF-8 encoding, without the UTF-32 round
            // trip of the other writers.
            File.WriteAllText(filename, sbContent.ToString());
            filename.Replace(AppDomain.CurrentDomain.BaseDirectory, string.Empty);
            return Path.GetFileName(filename);
        }

        /// <summary>
        /// Loads the layout the same way as the SheetView overload but returns only the
        /// /aggregate/columns entries, sorted by Order. Titles, heads, rows, foots and the root id
        /// are not read.
        /// </summary>
        private List<ColumnView> GetViewColumns(IUser user, string fileId)
        {
            List<ColumnView> viewList = new List<ColumnView>();

            // Open Document 
            if (string.IsNullOrEmpty(fileId)) throw new GaiaException("The file is null", GaiaError.ArgumentValidateError, GaiaLevel.Error);

            var xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;

            string setting = user.GetUserSetting(fileId);

            if (!string.IsNullOrEmpty(setting))
            {
                xmlDoc.LoadXml(setting);
            }
            else
            {
                string filePath = GetFilePath(fileId);
                if (string.IsNullOrEmpty(filePath)) throw new GaiaException("The file is null", GaiaError.ArgumentValidateError, GaiaLevel.Error);

                if (!File.Exists(filePath)) throw new GaiaException("The file does not exist", GaiaError.ArgumentValidateError, GaiaLevel.Error);

                xmlDoc.Load(filePath);
            }

            // 从xml中读取配置
            var columns = xmlDoc.SelectNodes("/aggregate/columns/column");

            List<ColumnView> columnViews = new List<ColumnView>();

            // Column types follow the same first-attribute rule as CreatSheetViewColumns.
            foreach (XmlNode node in columns)
            {
                ColumnView columnView;

                if (node.Attributes == null || node.Attributes.Count == 0)
                {
                    columnView = new FileColumn(node);
                }
                else
                {
                    if (node.Attributes[0].Value == "RegexColumn")
                    {
                        columnView = new RegexColumn(node);
                    }
                    else
                    {
                        columnView = new FileColumn(node);
                    }
                }

                columnViews.Add(columnView);
            }

            viewList = columnViews.OrderBy(p => p.Order).ToList();
            
            return viewList;
        }

        /// <summary>
        /// Returns the translation from the given dictionary, or the key itself when absent. A null
        /// key makes Dictionary throw ArgumentNullException, and unlike LanguageFormat, an empty
        /// key is looked up rather than mapped to an empty string.
        /// </summary>
        private string ChangeLanguage(string key, Dictionary<string, string> langDic)
        {
            string translation = string.Empty;
            if (langDic.TryGetValue(key, out translation))
            {
                return translation;
            }
            else
            {
                return key;
            }
        }
    }
}
