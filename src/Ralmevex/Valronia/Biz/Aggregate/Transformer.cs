/*
 * Turns a data table into a report file through XSLT. The constructor picks the output format and
 * extension from the report id. Every public transform goes through Transform2String, which builds
 * a report XML from the table, options, resources and language, runs the report's XSL on it, and
 * writes the result under a new GUID file name in the aggregate folder. When options["graphcol"]
 * is set, it also draws charts into the attached list. Each call overwrites the stored result
 * file, result text, data, options and language, which the getters and TransformToChart then read,
 * so those calls belong after a transform on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Xsl;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.Session;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Aggregate
{
    /// <summary>
    /// XSLT帳票変換。帳票ID（帳票名＋形式）のXSL（xml\Aggregate\Xsl\&lt;帳票ID&gt;.xsl、無ければ形式の
    /// 既定XSL &lt;形式&gt;.xsl）で、データ表・列オプション・リソース・言語を変換し、結果を集計フォルダへ
    /// 書き出す。グラフ（options["graphcol"] = "名前|列1,列2;…"）はPNGで添付結果になる。
    /// </summary>
    public class Transformer : ITransformer
    {
        /// <summary>
        /// Key of the system setting that holds the aggregate folder, relative to Gaia.AbsPath.
        /// </summary>
        private const string AGGREGATEFOLDER = "Aggregate.FolderPath";

        /// <summary>
        /// 形式と出力ファイルの拡張子。長い名前を先に調べる（CSVH は CSV より先）。
        /// </summary>
        private static readonly string[,] Formats =
        {
            {"CSVH", ".csv"}, {"CSV", ".csv"}, {"Excel", ".xls"}, {"Table", ".html"}, {"Xml", ".xml"}, {"Txt", ".txt"}
        };

        private readonly string reportId;
        /// <summary>
        /// A report id that contains no format name keeps Table and .html.
        /// </summary>
        private readonly string format = "Table";
        private readonly string extension = ".html";
        /// <summary>
        /// Grows with every transform on this instance; nothing in this class clears it.
        /// </summary>
        private readonly List<string> attached = new List<string>();
        private string resultFile = string.Empty;
        private string resultString = string.Empty;
        /// <summary>
        /// The input of the latest transform, kept so that TransformToChart can draw from it later.
        /// </summary>
        private DataTable lastData;
        private Dictionary<string, string> lastOptions;
        private string lastLanguage;

        public Transformer(string reportId)
        {
            this.reportId = reportId;
            int found = -1;
            for (int i = 0; i < Formats.GetLength(0); i++)
            {
                // The name found furthest to the right wins, and a tie keeps the earlier entry. In
                // "JobLogCSVH", CSVH and CSV both start at index 6, so CSVH stays. A null reportId
                // throws here.
                int index = reportId.LastIndexOf(Formats[i, 0], StringComparison.Ordinal);
                if (index > found)
                {
                    found = index;
                    format = Formats[i, 0];
                    extension = Formats[i, 1];
                }
            }
        }

        public string Transform(DataTable data, Dictionary<string, string> options, Dictionary<string, string> resources, string sessionId)
        {
            // The language comes from the session and is null when the session or its Language
            // property is missing.
            return Transform2String(data, options, resources, GetLanguage(sessionId));
        }

        public string TransformToString(DataTable data, Dictionary<string, string> options, string sessionId)
        {
            Transform2String(data, options, new Dictionary<string, string>(), GetLanguage(sessionId));
            // Returns the result file name, not the transformed text.
            return resultFile;
        }

        public string Transform2String(DataTable data, Dictionary<string, string> options, Dictionary<string, string> resources, string language)
        {
            lastData = data;
            // Null options and resources become empty, so the XML build and the graph check still
            // run.
            lastOptions = options ?? new Dictionary<string, string>();
            lastLanguage = language;

            XmlDocument source = ToXml(data, lastOptions, resources ?? new Dictionary<string, string>(), language);
            XslCompiledTransform xsl = SettingFactory.GetInstance().GetComponent().GetXslTransformer(GetXslPath());
            var arguments = new XsltArgumentList();
            // Both parameters are in the empty namespace, so the XSL reads them as $language and
            // $reportId. A null language is passed as empty.
            arguments.AddParam("language", string.Empty, language ?? string.Empty);
            arguments.AddParam("reportId", string.Empty, reportId);

            var output = new StringBuilder();
            using (var writer = new StringWriter(output))
            {
                xsl.Transform(source, arguments, writer);
            }
            resultString = output.ToString();

            string folder = GetOutputTableFullPath();
            Directory.CreateDirectory(folder);
            // For report "JobLogTable" the file is "JobLogTable", a hyphenated GUID, then ".html".
            // The GUID keeps repeated or concurrent runs from overwriting each other.
            resultFile = reportId + Guid.NewGuid().ToString() + extension;
            // Shift-JIS keeps CSV and text readable in the Japanese spreadsheet programs.
            Encoding encoding = extension == ".csv" || extension == ".txt" ? Encoding.GetEncoding(932) : new UTF8Encoding(false);
            // UTF8Encoding(false) writes the HTML, Excel and XML outputs without a byte-order
            // mark.
            File.WriteAllText(Path.Combine(folder, resultFile), resultString, encoding);

            string graphCol;
            if (lastOptions.TryGetValue("graphcol", out graphCol) && !string.IsNullOrEmpty(graphCol))
            {
                // The charts are drawn from the fields set above; no session is passed.
                foreach (string chart in TransformToChart(null).Values)
                {
                    attached.Add(chart);
                }
            }
            return resultString;
        }

        /// <summary>
        /// One page of a paged report: the file goes to Joblog\Table in the aggregate folder (which
        /// the callers clear, then copy or zip the pages from); the result is its full path.
        /// </summary>
        public string TransformStringNum(DataTable data, Dictionary<string, string> options, string language)
        {
            Transform2String(data, options, new Dictionary<string, string>(), language);
            string page = Path.Combine(GetOutputTableFullPath(), "Joblog", "Table", resultFile);
            Directory.CreateDirectory(Path.GetDirectoryName(page));
            // File.Move fails if the target name exists, which the GUID in resultFile avoids.
            File.Move(Path.Combine(GetOutputTableFullPath(), resultFile), page);
            return page;
        }

        public string TransformJobLogString(DataTable data, Dictionary<string, string> options, string language)
        {
            Transform2String(data, options, new Dictionary<string, string>(), language);
            // Empty unless the format is Table.
            return GetResultHtmlPath();
        }

        public string GetOutputTableFullPath()
        {
            // The configured folder is joined to Gaia.AbsPath; if the setting is an absolute path,
            // Path.Combine returns it unchanged.
            string folder = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue(AGGREGATEFOLDER).GetSystemConfigValue();
            return Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), folder);
        }

        /// <summary>
        /// Draws one PNG per graph of options["graphcol"] from the last transformed data; the
        /// result maps the graph name to the file name in the aggregate folder.
        /// </summary>
        public Dictionary<string, string> TransformToChart(string sessionId)
        {
            var charts = new Dictionary<string, string>();
            string graphCol;
            // Nothing is drawn before the first transform or when graphcol is absent.
            if (lastData == null || lastOptions == null || !lastOptions.TryGetValue("graphcol", out graphCol))
            {
                return charts;
            }
            var dictionary = new LanguagePackage(lastLanguage).GetLangDic();
            // "Total|Count,Pages;Bad" gives a graph "Total" over whichever of Count and Pages the
            // data has. "Bad" has no "|" and is skipped.
            foreach (string graph in graphCol.Split(';'))
            {
                string[] split = graph.Split('|');
                if (split.Length != 2 || string.IsNullOrEmpty(split[1]))
                {
                    continue;
                }
                var columns = split[1].Split(',').Where(c => !string.IsNullOrEmpty(c) && lastData.Columns.Contains(c)).ToList();
                // A graph needs at least one of its columns and an aggType column in the data.
                if (columns.Count == 0 || !lastData.Columns.Contains("aggType"))
                {
                    continue;
                }
                string image = new ChartTransformer().Transform(lastData, new KeyValuePair<string, List<string>>(split[0], columns), dictionary, sessionId);
                // The chart writer returns an img tag whose file lies in <aggregate folder>/AggImg.
                int start = image.IndexOf("AggImg/", StringComparison.Ordinal);
                if (start >= 0)
                {
                    // For "<img src='AggImg/abc.png'/>", the text after "AggImg/" (7 characters)
                    // up to the next single quote is "abc.png", stored as AggImg\abc.png. A
                    // repeated graph name replaces the earlier entry.
                    charts[split[0]] = Path.Combine("AggImg", image.Substring(start + 7, image.IndexOf('\'', start) - start - 7));
                }
            }
            return charts;
        }

        public string GetResultFile()
        {
            return resultFile;
        }

        public string GetResultString()
        {
            return resultString;
        }

        /// <summary>
        /// The HTML output file (the result file itself for the Table format).
        /// </summary>
        public string GetResultHtmlPath()
        {
            return format == "Table" ? resultFile : string.Empty;
        }

        public List<string> GetAttachedResult()
        {
            return attached;
        }

        private string GetXslPath()
        {
            string folder = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), "xml\\Aggregate\\Xsl");
            string path = Path.Combine(folder, reportId + ".xsl");
            // For "SalesCSV", SalesCSV.xsl is used when it exists, otherwise CSV.xsl.
            return File.Exists(path) ? path : Path.Combine(folder, format + ".xsl");
        }

        private static string GetLanguage(string sessionId)
        {
            ISession session = SessionFactory.GetInstance().GetComponent().GetSession(sessionId);
            // Null when the session is not found or its Language is not a string.
            return session == null ? null : session.GetProperty("Language") as string;
        }

        /// <summary>
        /// &lt;report language=".."&gt;&lt;columns&gt;&lt;column name=".." option=".." title=".."/&gt;…&lt;/columns&gt;
        /// &lt;resources&gt;&lt;resource name=".."&gt;value&lt;/resource&gt;…&lt;/resources&gt;
        /// &lt;rows&gt;&lt;row&gt;&lt;cell name=".."&gt;value&lt;/cell&gt;…&lt;/row&gt;…&lt;/rows&gt;&lt;/report&gt;.
        /// The columns are the option keys present in the data, in option order; the title is the
        /// column name in the language, when the language package has it.
        /// </summary>
        private static XmlDocument ToXml(DataTable data, Dictionary<string, string> options, Dictionary<string, string> resources, string language)
        {
            // Without a language no package is loaded, so every title falls back to its column
            // name.
            Dictionary<string, string> dictionary = string.IsNullOrEmpty(language) ? new Dictionary<string, string>() : new LanguagePackage(language).GetLangDic();
            var doc = new XmlDocument();
            XmlElement root = doc.CreateElement("report");
            root.SetAttribute("language", language ?? string.Empty);
            doc.AppendChild(root);

            XmlElement columns = doc.CreateElement("columns");
            root.AppendChild(columns);
            // Option keys that are data columns, in option order. When none match, every data
            // column is used in table order. Null data leaves the list empty and adds no rows.
            List<string> names = options.Keys.Where(k => data != null && data.Columns.Contains(k)).ToList();
            if (names.Count == 0 && data != null)
            {
                names = data.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToList();
            }
            foreach (string name in names)
            {
                XmlElement column = doc.CreateElement("column");
                column.SetAttribute("name", name);
                string option;
                column.SetAttribute("option", options.TryGetValue(name, out option) ? option : string.Empty);
                string title;
                column.SetAttribute("title", dictionary.TryGetValue(name, out title) ? title : name);
                columns.AppendChild(column);
            }

            XmlElement resourceList = doc.CreateElement("resources");
            root.AppendChild(resourceList);
            foreach (KeyValuePair<string, string> resource in resources)
            {
                XmlElement element = doc.CreateElement("resource");
                element.SetAttribute("name", resource.Key);
                element.InnerText = resource.Value ?? string.Empty;
                resourceList.AppendChild(element);
            }

            XmlElement rows = doc.CreateElement("rows");
            root.AppendChild(rows);
            if (data != null)
            {
                foreach (DataRow dataRow in data.Rows)
                {
                    XmlElement row = doc.CreateElement("row");
                    foreach (string name in names)
                    {
                        XmlElement cell = doc.CreateElement("cell");
                        cell.SetAttribute("name", name);
                        // A DBNull cell converts to an empty string.
                        cell.InnerText = Convert.ToString(dataRow[name]);
                        row.AppendChild(cell);
                    }
                    rows.AppendChild(row);
                }
            }
            return doc;
        }
    }
}
