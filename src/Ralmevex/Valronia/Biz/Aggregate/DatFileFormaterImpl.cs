/*
 * Writes a DataTable to a fixed, space-separated .dat file in a configured folder and returns only
 * that file's name. The caller's file id selects a column layout. That layout comes from XML
 * stored in the user's settings or, failing that, from the file named in the aggregate mapping,
 * and its columns are sorted by their order. InitLanguage loads the translation dictionary before
 * rendering, each regex column is expanded into concrete columns taken from the table, and the
 * visible columns give the header line and one line per row. The text encoding depends on the
 * table name and on the default language read from the system configuration file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Xml;
using System.IO;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

using Ralmevex.Valronia.Biz.Common.Session;
using Ralmevex.Valronia.Biz.Common.User;
using System.Configuration;

namespace Ralmevex.Valronia.Biz.Aggregate
{
   internal class DatFileFormaterImpl : FileFormater
    {
        /// <summary>
        /// Name of the system configuration entry whose value is the output folder, taken relative
        /// to the Gaia.AbsPath setting.
        /// </summary>
        private const string AGGREGATEXMLFOLDER = "Aggregate.FolderPath";
        private const string FILETYPE = ".dat";
        /// <summary>
        /// The name and extension are fixed, so every call writes to opjobac4.dat in the same
        /// folder and replaces what an earlier call wrote.
        /// </summary>
        private const string FILENAME = "opjobac4";

        private const string LANG_EN_PATH = "GUI.Lang.EN";
        private const string LANG_JP_PATH = "GUI.Lang.JP";
        private const string LANG_DE_PATH = "GUI.Lang.DE";
        private const string LANG_FR_PATH = "GUI.Lang.FR";
        private const string LANG_IT_PATH = "GUI.Lang.IT";
        private const string LANG_ES_PATH = "GUI.Lang.ES";
        private const string LANG_PT_BR_PATH = "GUI.Lang.PT_BR";
        private const string LANG_PL_PATH = "GUI.Lang.PL";
        private const string LANG_KO_PATH = "GUI.Lang.KO";
        
        /// <summary>
        /// Accepted values for DefaultLanguage in GetDefaultLanguage; any other value falls back to
        /// English.
        /// </summary>
        private static readonly List<string> languages = new List<string>() { LANG_EN_PATH, LANG_JP_PATH, LANG_DE_PATH, LANG_FR_PATH, LANG_IT_PATH, LANG_ES_PATH, LANG_PT_BR_PATH, LANG_PL_PATH, LANG_KO_PATH };

        public override string FormatDataShow(DataTable data, string filepath, string sessionID, IAggregateCondition condition)
        {
            return null;
        }

        /// <summary>
        /// The filepath argument is a file id, not a path: GetViewColumns turns it into the column
        /// layout before the list overload renders the table.
        /// </summary>
        public override string FormatData(DataTable data, string filepath, string sessionID, IAggregateCondition condition)
        {
            //Get current user from session
            ISession session = SessionFactory.GetInstance().GetComponent().GetSession(sessionID);
            IUser user = GetUser(sessionID, condition);

            //Get all text column view
            List<ColumnView> views = GetViewColumns(user, filepath);

            return FormatData(data, views, sessionID, condition);
        }

        public override string FormatData(DataTable dt, string p, bool isAjax, string sessionId, IAggregateCondition condition)
        {
            return FormatData(dt, p, sessionId, condition);
        }

        /// <summary>
        /// Mutates the given list, because columns expanded from each RegexColumn are inserted into
        /// it.
        /// </summary>
        public override string FormatData(DataTable data, List<ColumnView> list, string sessionid, IAggregateCondition condition)
        {

            if (data == null)
            {
                throw new GaiaException("The data of file is null", GaiaError.NullArguments, GaiaLevel.Error);
            }

            StringBuilder sb = new StringBuilder();
            // Must run before rendering, because ToHtml below reads the langDic field that this
            // fills for the session's language.
            InitLanguage(sessionid, condition);
 
            //Expand regex column
            foreach (var col in list.FindAll(view => view is RegexColumn).Select(view => view as RegexColumn).ToList())
            {
                var fileCol =  col.GetColumnViews(data.Columns,"FileColumn");
                list.InsertRange(list.IndexOf(col),fileCol);
            }
            SystemMonitorFactory factory = SystemMonitorFactory.GetInstance();
            ISystemMonitorComponent monitor = factory.GetSystemMonitorComponent();
            ISystemEditor editor = monitor.GetSystemEditor();
  
                string xmlFolder = editor.GetValue(AGGREGATEXMLFOLDER).GetSystemConfigValue();
                // The output folder is the configured folder placed under the Gaia.AbsPath
                // setting.
                string rootFolder = Path.Combine(Common.Setting.SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), xmlFolder);
                //If the folder's not exist create it
                if (!File.Exists(rootFolder))
                {
                    Directory.CreateDirectory(rootFolder);
                }
                string path = Path.Combine(rootFolder, FILENAME + FILETYPE);
                //Append columns's header
                var cols = list.FindAll(p=>p.Visible  && p.GetType() != typeof(RegexColumn));
                // Fields are joined by single spaces with no quoting: for visible columns named Id
                // and Count the header reads "Id Count" and a row may read "5 12".
                sb.AppendLine(String.Join(" ", cols.Select(view => view.Name)));
            //Append columns's value
            foreach (DataRow row in data.Rows)
            {
                sb.AppendLine(String.Join(" ", cols.Select(view => view.ToHtml(row, langDic, null))));
            }

            // Only a PrinterJobAccount table gets an explicit encoding: code page 932 when the
            // default language is Japanese, otherwise UTF-8, which File.WriteAllText writes with a
            // byte order mark.
            if (data.TableName == "PrinterJobAccount")
            {
                if (GetDefaultLanguage() == LANG_JP_PATH)
                {
                    //在日文环境下，按照Shift_JIS格式创建dat文件 修正csv导出乱码问题
                    File.WriteAllText(path, sb.ToString(), Encoding.GetEncoding(932)); //日本語：Shift_JIS=CodePage932 另外：Windows-1252=1252, EBCDIC=37
                }
                else
                {
                    File.WriteAllText(path, sb.ToString(),Encoding.UTF8);
                }
            }
            else
            {
                // Without an encoding argument, File.WriteAllText writes UTF-8 without a byte
                // order mark.
                File.WriteAllText(path, sb.ToString());
            }
            path.Replace(AppDomain.CurrentDomain.BaseDirectory, string.Empty);
           // Callers get only the file name, not its folder.
           return Path.GetFileName(path);
        }

        /// <summary>
        /// First looks for XML stored in the user's settings under the file id; the mapped file is
        /// loaded only when that setting is empty, and a missing mapping or a missing file throws
        /// GaiaException.
        /// </summary>
        private List<ColumnView> GetViewColumns(Common.User.IUser user, string fileId)
        {
            List<ColumnView> list = new List<ColumnView>();
            if (string.IsNullOrEmpty(fileId))
            {
                throw new Common.SystemMonitor.GaiaException("The file is null", Common.SystemMonitor.GaiaError.NullArguments, Common.SystemMonitor.GaiaLevel.Error);
            }
            XmlDocument doc = new XmlDocument();
            string xml = user.GetUserSetting(fileId);
            if (!string.IsNullOrEmpty(xml))
            {
                doc.LoadXml(xml);
            }
            else
            {
                string xmlFile = GetFilePath(fileId);

                if (string.IsNullOrEmpty(xmlFile))
                {
                    throw new Common.SystemMonitor.GaiaException("The file is null", Common.SystemMonitor.GaiaError.NullArguments, Common.SystemMonitor.GaiaLevel.Error);
                }

                if (!File.Exists(xmlFile))
                {
                    throw new Common.SystemMonitor.GaiaException("The file does not exist", Common.SystemMonitor.GaiaError.NullArguments, Common.SystemMonitor.GaiaLevel.Error);
                }

                doc.Load(xmlFile);
            }

            // Each column element becomes one view, its type picked from the value of its first
            // attribute: "RegexColumn" gives a RegexColumn, and any other value, or no attribute
            // at all, gives a FileColumn.
            XmlNodeList nodes = doc.SelectNodes("/aggregate/columns/column");

            List<ColumnView> views = new List<ColumnView>();
            foreach (XmlNode node in nodes)
            {
                ColumnView view;

                //New the instance of ColumnView
                if (node.Attributes == null || node.Attributes.Count == 0)
                {
                    view = new FileColumn(node);
                }
                else if (node.Attributes[0].Value == "RegexColumn")
                {
                    view = new RegexColumn(node);
                }
                else
                {
                    view = new FileColumn(node);
                }

                views.Add(view);
            }
            //Sort columns
            list = views.OrderBy(p => p.Order).ToList();

            return list;
        }

        /// <summary>
        /// Returns the translation for key, or the key itself when the dictionary has no entry for
        /// it.
        /// </summary>
        private string ChangeLanguage(string key, Dictionary<string, string> langDic)
        {
            string value = string.Empty;

            if (langDic.TryGetValue(key, out value))
            {
                return value;
            }
            return key;
        }

        /// <summary>
        /// Goes one level up from the application base directory: when that ends with a separator,
        /// as C:\app\bin\ does, GetParent returns C:\app\bin, and its parent gives
        /// C:\app\xml\SystemConfig.xml; when there is no parent, the base directory is returned
        /// unchanged.
        /// </summary>
        private string GetConfigFilePath()
        {
            string path = AppDomain.CurrentDomain.BaseDirectory;

            DirectoryInfo config = Directory.GetParent(path);

            if (config.Parent != null)
            {
                string result = config.Parent.FullName;

                path = Path.Combine(result, "xml\\SystemConfig.xml");
            }

            return path;
        }

        /// <summary>
        /// Reloads the system configuration file on every call and reads its DefaultLanguage
        /// property; the trimmed value is returned only if it is one of the nine language keys,
        /// otherwise English.
        /// </summary>
        private string GetDefaultLanguage()
        {
            string path = GetConfigFilePath();
            XmlDocument doc = new XmlDocument();
            doc.Load(path);

            XmlNode nodeLang = doc.SelectSingleNode("/GaiaSystemConfig/Property[@name='DefaultLanguage']");

            if (nodeLang != null && nodeLang.Attributes != null && nodeLang.Attributes["value"] != null &&
                languages.Contains(nodeLang.Attributes["value"].Value.Trim()))
            {
                return nodeLang.Attributes["value"].Value.Trim();
            }
            return LANG_EN_PATH;
        }
    }
}
