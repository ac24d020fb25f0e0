/*
 * Writes aggregated DataTable rows to a new XML file under a configured folder and returns only
 * the file name. FormatData loads the rule XML for the file id, taking the user's stored setting
 * first and the file on disk otherwise. When that XML defines /aggregate/columns, it writes a flat
 * report of record and column elements. Otherwise FormatDataToXml renders the /aggregate/report
 * template, filtering rows and attributes by the session's "rows" and "columns" lists. Both paths
 * call InitLanguage before any ChangeLanguage lookup in langDic, and values pass through
 * ProcessSpeicalChar before going into double-quoted attributes.
 */
namespace Ralmevex.Valronia.Biz.Aggregate
{
    using System;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Collections.Generic;
    using System.Xml;
    using System.Linq;
    using Ralmevex.Valronia.Biz.Common.Aggregate;
    using Ralmevex.Valronia.Biz.Common.SystemMonitor;
    using Ralmevex.Valronia.Biz.Common.Session;
    using Ralmevex.Valronia.Biz.Common.User;
    using Ralmevex.Valronia.Biz.Common.Setting;

    /// <summary>
    /// XML Formater. 
    /// Inherited from FileFormater
    /// </summary>
    public class XMLFileFormaterImpl : FileFormater
    {


        /// <summary>
        /// System config key whose value is the output folder; it is combined with the
        /// absolute-path system setting.
        /// </summary>
        private const string AGGREGATEXMLFOLDER = "Aggregate.FolderPath";
        private const string FILETYPE = ".xml";
        private const string FILENAME = "AggregateXml";
        /// <summary>
        /// One indent step; the recursive row builder repeats it once per nesting level.
        /// </summary>
        private const string PRESTRING = "  ";        
        /// <summary>
        /// overriden function to do the format
        /// </summary>
        public override string FormatData(DataTable data, string filepath, string sessionID, IAggregateCondition condition)
        {
            // The session's "columns" list filters template attributes by Id, and "rows" filters
            // template nodes by NodeId. Both are read even when the column-view path ignores them.
            ISession session = SessionFactory.GetInstance().GetComponent().GetSession(sessionID);
            IUser user = this.GetUser(sessionID,condition);
            List<string> columns = (List<string>)session.GetProperty("columns");
            List<string> rows = (List<string>)session.GetProperty("rows");

            // A null or empty column set sends the data through the report template instead of the
            // flat column layout.
            List<ColumnView> list = this.GetViewColumns(user, filepath);
            if (list == null || list.Count == 0)
            {
                return this.FormatDataToXml(user,data, columns, rows, filepath, sessionID, condition);
            }
            return this.FormatData(data, list, sessionID, condition);
        }

        /// <summary>
        ///  overriden function to do the FormatDataShow
        /// </summary>
        public override string FormatDataShow(DataTable data, string filepath, string sessionID, IAggregateCondition condition)
        {
            return null;
        }

        /// <summary>
        /// FormatData to XML.
        /// </summary>
        /// <param name="data">records</param>
        /// <param name="columns">flitter</param>
        /// <param name="fileId">file Id</param>
        /// <returns>XML</returns>
        private string FormatDataToXml(IUser user, DataTable data, List<string> columns, List<string> rows, string fileId, string sessionid, IAggregateCondition condition)
        {
            // Null data throws before the language is loaded or any file is created.
            if (data == null)
            {
                throw new GaiaException("The data of file is null", GaiaError.Error, GaiaLevel.Critical);
            }

            InitLanguage(sessionid,condition); //init the language
            StringBuilder sb = new StringBuilder();

           SystemMonitorFactory factory= SystemMonitorFactory.GetInstance();
           ISystemMonitorComponent component = factory.GetSystemMonitorComponent();
           ISystemEditor editor = component.GetSystemEditor();
            string xmlFolderPath = editor.GetValue(AGGREGATEXMLFOLDER).GetSystemConfigValue(); 
            
            // path = Gaia.AbsPath + Aggregate.FolderPath
            string path = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), xmlFolderPath);
            // Directory.CreateDirectory does nothing for an existing folder, so this step just
            // makes sure the output folder exists.
            if (!File.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            // Each call uses a fresh GUID in the name (AggregateXml<guid>.xml), so concurrent
            // exports do not overwrite each other.
            string fileName = Path.Combine(path, FILENAME + Guid.NewGuid().ToString() + FILETYPE);
            if (string.IsNullOrEmpty(fileId))
            {
                throw new GaiaException("The file is null", GaiaError.Error, GaiaLevel.Critical);
            }

            XmlDocument fileXml = new XmlDocument();
            // A template stored in the user's settings under fileId takes priority. Only when it
            // is empty is the file from GetFilePath loaded, and a missing path or file throws.
            string xmlString = user.GetUserSetting(fileId);
            if (!string.IsNullOrEmpty(xmlString))
            {
                fileXml.LoadXml(xmlString);
            }
            else
            {
                string filePath = GetFilePath(fileId);
                if (string.IsNullOrEmpty(filePath))
                {
                    throw new GaiaException("The file is null", GaiaError.Error, GaiaLevel.Critical);
                }

                if (!File.Exists(filePath))
                {
                    throw new GaiaException("The file does not exist", GaiaError.Error, GaiaLevel.Critical);
                }

                fileXml.Load(filePath);
            }

            // reportNode supplies the root element's name and attributes; reportRows are the row
            // templates, repeated once per data row.
            XmlNode reportNode = fileXml.SelectSingleNode("/aggregate/report");
            XmlNodeList reportRows = fileXml.SelectNodes("/aggregate/report/rows/row");
            XmlNodeColumn report = new XmlNodeColumn(reportNode);

            StringBuilder rowsBuilder = new StringBuilder();
            foreach (DataRow dr in data.Rows)
            {
                // A report whose NodeId is "pagecountxml" uses the fixed three-level builder with
                // no session filtering; every other report uses the recursive builder filtered by
                // the session lists.
                if ("pagecountxml".Equals(report.NodeId))
                {
                    rowsBuilder.Append(this.GetRowData(reportRows, dr));
                }
                else
                {
                    rowsBuilder.Append(this.GetRowData(reportRows, dr,columns,rows));
                }
            }

            if (report != null)
            {
                sb.AppendLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
                if (!string.IsNullOrEmpty(report.NodeName))
                {
                    // When the report node has no name, the file holds only the XML declaration,
                    // and the rendered rows are not written.
                    sb.Append("<" + report.NodeName);
                    foreach (XmlNodeAttribute atts in report.Attributes)
                    {
                        if (!string.IsNullOrEmpty(atts.Name))
                        {
                            // Root attribute values are translated, escaped, then wrapped by
                            // DataFormater as a string.Format pattern: "Total {0}" with "5" gives
                            // "Total 5". Escaping runs before formatting, so the pattern's own
                            // text is written as it is.
                            string attributevalue = ChangeLanguage(atts.Value, langDic);
                            attributevalue = this.ProcessSpeicalChar(attributevalue);
                            if (!string.IsNullOrEmpty(atts.DataFormater))
                            {
                                attributevalue = string.Format(atts.DataFormater, attributevalue);
                            }

                            if (!string.IsNullOrEmpty(atts.DateFormater))
                            {
                                // Dates are parsed in the current culture but written with en-US
                                // names; a value that does not parse is replaced by the current
                                // local time, so a date-formatted attribute always ends up as a
                                // formatted date.
                                DateTimeFormatInfo info = new System.Globalization.CultureInfo("en-US", false).DateTimeFormat;
                                DateTime strDateConvertToDateTime;
                                if (DateTime.TryParse(attributevalue, out strDateConvertToDateTime))
                                {
                                    attributevalue = strDateConvertToDateTime.ToString(atts.DateFormater,info);
                                }

                                else
                                {
                                    DateTime now = DateTime.Now;
                                    attributevalue = now.ToString(atts.DateFormater, info);
                                }
                            }

                            sb.Append(" " + atts.Name + "=\"" + attributevalue + "\" ");
                        }
                    }

                    // The rows rendered above go between the root's start and end tags.
                    sb.Append(">\n");
                    sb.Append(rowsBuilder.ToString());
                    sb.Append("</" + report.NodeName + ">");
                }
            }

            // WriteAllText overwrites the target and writes UTF-8, matching the declaration.
            File.WriteAllText(fileName, sb.ToString());
            fileName.Replace(AppDomain.CurrentDomain.BaseDirectory, string.Empty);
            // Only the file name is returned; callers must combine it with the configured folder
            // to find the file.
            return Path.GetFileName(fileName);
        }

        /// <summary>
        /// Renders every row template against one data row; a null template list gives an empty
        /// string.
        /// </summary>
        private string GetRowData(XmlNodeList reportRows, DataRow dr)
        {
            StringBuilder builder = new StringBuilder();
            if (reportRows != null)
            {
                foreach (XmlNode row in reportRows)
                {
                    XmlNodeColumn r = new XmlNodeColumn(row);
                    builder.Append(this.CreatRowContent(r, dr));
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Emits exactly three levels with fixed indentation: the row element, its children, and
        /// their children as self-closing tags. Deeper template nodes are not rendered, and every
        /// attribute is written because no filter is passed.
        /// </summary>
        private string CreatRowContent (XmlNodeColumn row, DataRow dr)
        {
            StringBuilder builder = new StringBuilder();
            if (row != null)
            {
                List<string> dataColumn =Tool.GetDateColumn(dr.Table);//get the {date} column list
                builder.AppendLine("  <" + row.NodeName + CreateAttributes(row, dr,null,null) + ">");
                foreach (XmlNodeColumn childRow in row.ChildNodes)
                {
                    // A child grouped by "column.{date}" is repeated once per column from
                    // Tool.GetDateColumn, with that column name put in place of the placeholder in
                    // its own attributes and its children's. For example, date columns D1 and D2
                    // give two child elements whose "column.{date}" attributes read the D1 and D2
                    // cells.
                    if ("column.{date}".Equals(childRow.GroupBy))
                    {
                        foreach (string s in dataColumn)
                        {
                            builder.AppendLine("    <" + childRow.NodeName + CreateAttributes(childRow, dr, null, s) + ">");

                            foreach (XmlNodeColumn grandchildRow in childRow.ChildNodes)
                            {
                                builder.AppendLine("      <" + grandchildRow.NodeName + CreateAttributes(grandchildRow, dr, null,s) + "/>");
                            }

                            builder.AppendLine("    </" + childRow.NodeName + ">");
                        }
                    }
                    else
                    {
                        builder.AppendLine("    <" + childRow.NodeName + CreateAttributes(childRow, dr,null,null) + ">");

                        foreach (XmlNodeColumn grandchildRow in childRow.ChildNodes)
                        {
                            builder.AppendLine("      <" + grandchildRow.NodeName + CreateAttributes(grandchildRow, dr,null,null) + "/>");
                        }

                        builder.AppendLine("    </" + childRow.NodeName + ">");
                    }
                }
                builder.AppendLine("  </" + row.NodeName + ">");
            }

            return builder.ToString();
        }

        //handle the &,<,>,",'
        private string ProcessSpeicalChar(string value)
        {
            // & is replaced first so that the & in entities added later is not escaped again: "<"
            // becomes "&lt;", not "&amp;lt;".
            if (value.Contains("&"))
            {
                value = value.Replace("&", "&amp;");
            }
            if (value.Contains("<"))
            {
                value = value.Replace("<", "&lt;");
            }

            if (value.Contains(">"))
            {
                value = value.Replace(">", "&gt;");
            }

            if (value.Contains("'"))
            {
                value = value.Replace("'", "&apos;");
            }

            if (value.Contains("\""))
            {
                value = value.Replace("\"", "&quot;");
            }

            return value;
        }

        private string GetRowData(XmlNodeList reportRows, DataRow dr, List<string> attributes, List<string> rows)
        {
            StringBuilder builder = new StringBuilder();
            if (reportRows != null)
            {
                foreach (XmlNode row in reportRows)
                {
                    XmlNodeColumn r = new XmlNodeColumn(row);
                    // Each top-level template starts at level 0, which the recursive builder turns
                    // into one indent step.
                    builder.Append(this.CreatRowContent(0, r, dr, attributes,rows));
                }
            }
            return builder.ToString();
        }

        private string CreatRowContent(int level, XmlNodeColumn row, DataRow dr, List<string> attributes, List<string> rows)
        {
            StringBuilder builder = new StringBuilder();
            string num = string.Empty;
            // The indent grows by two spaces per level: top rows get two spaces, their children
            // four.
            level = level + 1;
            for (int i = 1; i <= level; ++i )
            {
                num += PRESTRING;
            }


            // A node is kept when it has no NodeId or its NodeId is in the session rows list; an
            // excluded node drops its whole subtree. rows must be non-null once any node has a
            // NodeId.
            if (string.IsNullOrEmpty(row.NodeId) || rows.Contains(row.NodeId))
            {
                if (row.ChildNodes != null && row.ChildNodes.Count > 0)
                {
                    // A parent without a NodeName renders nothing, its children included.
                    if (!string.IsNullOrEmpty(row.NodeName))
                    {
                        builder.AppendLine(num + "<" + row.NodeName + CreateAttributes(row, dr, attributes, null) + ">");
                        foreach (XmlNodeColumn childRow in row.ChildNodes)
                        {
                            builder.Append(this.CreatRowContent(level, childRow, dr, attributes,rows));
                        }

                        builder.AppendLine(num + "</" + row.NodeName + ">");
                    }

                    return builder.ToString();
                }

                if (!string.IsNullOrEmpty(row.NodeName))
                {
                    builder.Append(num + "<" + row.NodeName + CreateAttributes(row, dr, attributes, null));
                    // Leaves marked "single" (any case) close themselves; other leaves get a start
                    // and end tag on one line.
                    if (!string.IsNullOrEmpty(row.NodeTagType) && "single".Equals(row.NodeTagType.ToLowerInvariant()))
                    {
                        builder.Append("/>\n");
                    }
                    else
                    {
                        builder.Append(">");
                        builder.AppendLine(num + "</" + row.NodeName + ">");
                    }
                }

                return builder.ToString();
            }

            return string.Empty;
        }



        /// <summary>
        /// Builds the attribute string for one template node. An attribute is written when there is
        /// no filter, when it has no Id, or when its Id is in the filter, and only if it has a
        /// Name. Its value goes through placeholder replacement, GetColumnValue, DataFormater,
        /// DateFormater, translation and a "#function" call, in that order.
        /// </summary>
        private string CreateAttributes(XmlNodeColumn row, DataRow dr, List<string> attributes, string replace)
        {
            StringBuilder builder = new StringBuilder();
            foreach (XmlNodeAttribute atts in row.Attributes)
            {
                if (attributes == null || string.IsNullOrEmpty(atts.Id) || attributes.Contains(atts.Id))
                {
                    if (!string.IsNullOrEmpty(atts.Name))
                    {
                        string value = atts.Value;
                        if (!string.IsNullOrEmpty(replace))
                        {
                            value = atts.Value.Replace("column.{date}", replace);
                        }

                        value = GetColumnValue(dr, value, atts.DefaultValue);
                        if (!string.IsNullOrEmpty(atts.DataFormater))
                        {
                            value = string.Format(atts.DataFormater, value);

                        }

                        if (!string.IsNullOrEmpty(atts.DateFormater))
                        {
                            DateTime strDateConvertToDateTime;
                            // Unlike the root attributes, this parse and format use the current
                            // culture; values that do not parse become the current local time.
                            if (DateTime.TryParse(value, out strDateConvertToDateTime))
                            {
                                value = strDateConvertToDateTime.ToString(atts.DateFormater);

                            }
                            else
                            {
                                DateTime now = DateTime.Now;
                                value = now.ToString(atts.DateFormater);
                            }
                        }

                        value = ChangeLanguage(value, langDic);
                        // A value that starts with "#function" (any case) after translation is
                        // handed to the node's DoFunction along with the data row. Its result is
                        // written without another ProcessSpeicalChar call.
                        if (value.ToLowerInvariant().StartsWith("#function"))
                        {
                            value = row.DoFunction(value, dr);
                        }
                        // Each attribute has a leading and a trailing space, so adjacent
                        // attributes never run together.
                        builder.Append(" " + atts.Name + "=\"" + value + "\" ");
                    }
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Escapes &amp;, &lt;, &gt;, ' and " in the result so it can go inside a double-quoted attribute.
        /// </summary>
        private string GetColumnValue(DataRow dr, string key, string defaultValue)
        {
            // Precedence, lowest to highest: the key text itself, then a non-null default, then
            // the row's cell when the key names a column. With key "Amount" and default "0", this
            // gives the Amount cell if the table has that column, otherwise "0"; with no default
            // it gives the literal "Amount".
            string value = key;
            if (defaultValue != null)
            {
                value = defaultValue;
            }

            if (dr.Table.Columns.Contains(key))
            {
                value = dr[key].ToString();
            }

            value = ChangeLanguage(value, langDic);
            value = this.ProcessSpeicalChar(value);
            return value;
        }

        /// <summary>
        /// FormatData to XML.
        /// </summary>
        /// <param name="data">records</param>
        /// <param name="list">flitter</param>
        /// <returns>XML</returns>
        public override string FormatData(DataTable data, List<ColumnView> list, string sessionid, IAggregateCondition condition)
        {
            // Throws before touching the language or the file system when data is null.
            if (data == null)
            {
                throw new GaiaException("The data of file is null", GaiaError.Error, GaiaLevel.Critical);
            }

            StringBuilder sb = new StringBuilder();

            InitLanguage(sessionid,condition);//init the language
            // Each RegexColumn gets the columns it generates from the data's columns inserted just
            // before it. IndexOf is taken at each insert, so earlier inserts shift positions
            // correctly. This changes the caller's list, and the RegexColumn stays in it but is
            // skipped when writing.
            list.FindAll(view => view is RegexColumn).Select(view => view as RegexColumn).ToList().ForEach(
                c =>
                {
                    List<ColumnView> cv = c.GetColumnViews(data.Columns, "FileColumn");
                    list.InsertRange(list.IndexOf(c), cv);
                });
            List<ColumnView> columns = list.FindAll(p => { return p.Visible; });

            SystemMonitorFactory factory = SystemMonitorFactory.GetInstance();
            ISystemMonitorComponent component = factory.GetSystemMonitorComponent();
            ISystemEditor editor = component.GetSystemEditor();
            string xmlFolderPath = editor.GetValue(AGGREGATEXMLFOLDER).GetSystemConfigValue(); 
            
            // path = Gaia.AbsPath + Aggregate.FolderPath
            string path = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), xmlFolderPath);
            if (!File.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            string fileName = Path.Combine(path, FILENAME + Guid.NewGuid().ToString() + FILETYPE);

            sb.AppendLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            // The root records the local creation time in yyyy/MM/dd HH:mm:ss form.
            sb.AppendLine("<report created=\"" + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "\">");
            foreach (DataRow dr in data.Rows)
            {
                sb.AppendLine("<record>");
                foreach (ColumnView c in columns)
                {
                    if (c.Visible && c.GetType() != typeof(RegexColumn))
                    {
                        // Column names are translated but not escaped. Values come from ToHtml,
                        // the concatenation turns null into an empty string, and the result is
                        // escaped.
                        sb.AppendLine("<column name=\"" + ChangeLanguage(c.Name, langDic) + "\" value=\"" + this.ProcessSpeicalChar(c.ToHtml(dr, langDic, null) + "") + "\"/>");
                    }
                }

                sb.AppendLine("</record>");
            }

            sb.AppendLine("</report>");
            File.WriteAllText(fileName, sb.ToString());

            fileName.Replace(AppDomain.CurrentDomain.BaseDirectory, string.Empty);
            return Path.GetFileName(fileName);
        }

        /// <summary>
        /// Get the columns of file from the rule file.
        /// </summary>
        /// <param name="fileId">id of the rule file</param>
        /// <returns>columns of file</returns>
        private List<ColumnView> GetViewColumns(IUser user, string fileId)
        {
            // Throws on an empty fileId, then loads the rule XML with the same precedence as the
            // template path: the user setting first, otherwise the file from GetFilePath.
            List<ColumnView> list = new List<ColumnView>();
            if (string.IsNullOrEmpty(fileId))
            {
                throw new GaiaException("The file is null", GaiaError.Error, GaiaLevel.Critical);
            }
            XmlDocument result = new XmlDocument();
            string xmlString = user.GetUserSetting(fileId);
            if (!string.IsNullOrEmpty(xmlString))
            {
                result.LoadXml(xmlString);
            }
            else
            {
                string filePath = GetFilePath(fileId);
                if (string.IsNullOrEmpty(filePath))
                {
                    throw new GaiaException("The file is null", GaiaError.Error, GaiaLevel.Critical);
                }

                if (!File.Exists(filePath))
                {
                    throw new GaiaException("The file does not exist", GaiaError.Error, GaiaLevel.Critical);
                }

                result.Load(filePath);
            }
            XmlNodeList columnsNodelist = result.SelectNodes("/aggregate/columns/column");
            List<ColumnView> allColumns = new List<ColumnView>();
            foreach (XmlNode node in columnsNodelist)
            {
                ColumnView column;
                // The type is chosen by the value of the first attribute, whatever its name:
                // "RegexColumn" gives a RegexColumn, and any other value or no attributes gives a
                // FileColumn.
                if (node.Attributes == null || node.Attributes.Count == 0)
                {
                    column = new FileColumn(node);
                }
                else if (node.Attributes[0].Value == "RegexColumn")
                {
                    column = new RegexColumn(node);
                }
                else
                {
                    column = new FileColumn(node);
                }

                allColumns.Add(column);
            }

            // OrderBy is stable, so columns with equal Order keep their document order; no column
            // nodes gives an empty list, which sends FormatData to the template path.
            list = allColumns.OrderBy(p => p.Order).ToList();
            return list;
        }
        /// <summary>
        /// Returns the translation from the dictionary passed in, or the key unchanged when there
        /// is none.
        /// </summary>
        private string ChangeLanguage(string key, Dictionary<String, String> langDic)
        {
            string value = string.Empty;
            if (langDic.TryGetValue(key, out value))
            {
                return value;
            }

            return key;
        }
    }
}
