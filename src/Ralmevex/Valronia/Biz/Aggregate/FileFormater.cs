/*
 * Base for formatters that turn a DataTable into a file, holding the lookups they share. The user
 * is taken from the session or, failing that, from the condition's "user" value. The user's
 * language key then comes from the user's settings, the condition or English, and InitLanguage
 * stores that key and its translation dictionary in protected fields for subclasses to read while
 * rendering. GetFilePath resolves a report id to a layout file through the aggregate
 * FileMapping.xml, and the span helpers turn column span settings into counts of extra cells. The
 * overloads that take an Ajax flag or several tables reduce to the abstract FormatData overloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Xml;
using System.IO;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.Session;
using Ralmevex.Valronia.Biz.Common.Setting;



namespace Ralmevex.Valronia.Biz.Aggregate
{
    public abstract class FileFormater : IFormater
    {
        /// <summary>
        /// Starts as "en" and holds the key returned by GetLang once InitLanguage has run.
        /// </summary>
        protected string lang = "en";
        /// <summary>
        /// Empty until InitLanguage runs, so rendering before that call finds no translations.
        /// </summary>
        protected Dictionary<string, string> langDic=new Dictionary<string,string>();
 
        public abstract string FormatDataShow(DataTable data, string xmlId, string sessionid, IAggregateCondition condition);

        public abstract string FormatData(DataTable data, string filepath, string sessionID, IAggregateCondition condition);

        public abstract string FormatData(DataTable data, List<ColumnView> list, string sessionid, IAggregateCondition condition);

        /// <summary>
        /// Replaces both fields on each call, reading the language file anew through
        /// LanguagePackage.
        /// </summary>
        protected virtual void InitLanguage(string sessionID, IAggregateCondition condition)
        {
            //Get language from session
            lang = GetLang(sessionID, condition);

            LanguagePackage package = new LanguagePackage(lang);

            langDic = package.GetLangDic();

        }

        /// <summary>
        /// Scans every file element in xml\Aggregate\FileMapping.xml under Gaia.AbsPath. For the
        /// first element whose id equals reportid, ignoring case, it returns that element's
        /// formater attribute combined with the same root. It returns null when no element matches,
        /// and it throws when the mapping file is absent or the matched element has no non-empty
        /// formater.
        /// </summary>
        public string GetFilePath(string reportid)
        {
            if (string.IsNullOrEmpty(reportid))
            {
                throw new GaiaException("The ID of report is null", GaiaError.NullArguments, GaiaLevel.Error);
            }

            string xmlFolder = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), "xml\\Aggregate\\FileMapping.xml");

            if (string.IsNullOrEmpty(xmlFolder))
            {
                throw new GaiaException("The path of file is null", GaiaError.PathUnavailable, GaiaLevel.Error);
            }

            if (!File.Exists(xmlFolder))
            {
                throw new GaiaException("The path of file is not exist", GaiaError.PathUnavailable, GaiaLevel.Error);
            }

            XmlDocument doc = new XmlDocument();
            doc.Load(xmlFolder);

            XmlNodeList nodes = doc.SelectNodes("//file");

            if (nodes != null)
            {
                foreach (XmlNode node in nodes)
                {
                    if (node.Attributes == null || node.Attributes["id"] != null)
                    {
                        if (node.Attributes != null && node.Attributes["id"].Value.ToUpperInvariant() == reportid.ToUpperInvariant())
                        {
                            if (node.Attributes["formater"] == null)
                            {
                                throw new GaiaException("The node 'value' is not exist in the file of xml", GaiaError.PathUnavailable, GaiaLevel.Error); ;
                            }
                            if (String.IsNullOrEmpty(node.Attributes["formater"].Value))
                            {
                                throw new GaiaException("The value of node is not exist in the file of xml", GaiaError.PathUnavailable, GaiaLevel.Error);
                            }

                            return Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), node.Attributes["formater"].Value);
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The Ajax flag is ignored, and the call goes to the four-argument overload.
        /// </summary>
        public virtual string FormatData(DataTable dt, string p, bool isAjax, string sessionId, IAggregateCondition condition)
        {
            return FormatData(dt, p, sessionId, condition);
        }

        /// <summary>
        /// Files hold one table: the rows of every table are merged and written as one.
        /// </summary>
        public virtual string FormatData(List<DataTable> dataTables, List<ColumnView> viewList, string sessionId, IAggregateCondition condition)
        {
            DataTable merged = new DataTable();
            foreach (DataTable dataTable in dataTables)
            {
                merged.Merge(dataTable);
            }
            return FormatData(merged, viewList, sessionId, condition);
        }

        /// <summary>
        /// A user stored on the session under "User" wins. Otherwise the first "user" value of the
        /// condition is parsed as an integer id, so a non-numeric value makes int.Parse throw
        /// FormatException. Returns null when neither source is present.
        /// </summary>
        public IUser GetUser(string sessionid, IAggregateCondition condition)
        {
            ISession session = SessionFactory.GetInstance().GetComponent().GetSession(sessionid);
            IUser user = session.GetProperty("User") as IUser;

            if (user != null)
            {
                return user;
            }
            else
            {
                IUserComponent userfactory = UserFactory.GetInstance().GetComponent();
                List<string> ids = condition.Get("user");
                if (ids != null && ids.Count > 0)
                {
                    string id = ids[0];
                    return userfactory.GetUser(int.Parse(id));
                }
                return null;
            }
        }

        /// <summary>
        /// Falls through in order: no user gives GUI.Lang.EN, then the user's "language" setting is
        /// tried, then the first "language" value of the condition, and English again when that is
        /// empty. The result is a setting key such as GUI.Lang.JP, not a short code.
        /// </summary>
        public string GetLang(string sessionid, IAggregateCondition condition)
        {
            IUser user = GetUser(sessionid, condition);
            if (user == null)
            {
                return "GUI.Lang.EN";
            }
            string prop = user.GetUserSetting("language");
            if (string.IsNullOrEmpty(prop))
            {
                List<string> langs = condition.Get("language");
                string lang = (langs != null && langs.Count > 0) ? langs[0] : null;
                if (String.IsNullOrEmpty(lang))
                {
                    return "GUI.Lang.EN";
                }
                return lang;
            }
            return prop;
        }

        public int GetColSpan(DataTable data, ColumnView column)
        {
            return GetSpan(column.Colspan, data, column);
        }

        public int GetRowSpan(DataTable data, ColumnView column)
        {

            return GetSpan(column.Rowspan, data, column);
        }

        /// <summary>
        /// A span starting with "@" is first resolved against the first row, so the table then
        /// needs at least one row. The result is the span minus one, floored at zero: "3" gives 2,
        /// while "1" or "0" gives 0. Convert.ToInt32 throws on non-numeric text.
        /// </summary>
        private int GetSpan(string str, DataTable data, ColumnView column)
        {
            if (str.StartsWith("@"))
            {
                str = column.ChangeParam(str, data.Rows[0]);
            }
            if (Convert.ToInt32(str) <= 1)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(str) - 1;
            }
        }

    }
}
