/*
 * Abstract base for formatters that turn aggregate query results held in DataTables into output
 * strings, plus static helpers that subclasses share. GetFilePath maps a report id to a formatter
 * configuration path by scanning FileMapping.xml under the "Gaia.AbsPath" system setting. GetUser
 * and GetLang read the session first, then fall back to values carried in the aggregate condition,
 * and GetLang finally to system settings. Subclasses implement the FormatData overloads and may
 * use the lang and langDic fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.Session;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Biz.Aggregate
{
    using System.Data;
    using System.Web;

    public abstract class WebFormater : IFormater
    {
        // 默认英文
        protected string lang = "en";

        // Language
        protected Dictionary<string, string> langDic = new Dictionary<string, string>();

        #region abstract
        public abstract string FormatData(DataTable data, string filepath, string sessionID, IAggregateCondition condition);

        public abstract string FormatDataShow(DataTable data, string filepath, string sessionID, IAggregateCondition condition);

        public abstract string FormatData(DataTable data, List<ColumnView> list, string sessionid, IAggregateCondition condition);

        public abstract string FormatData(DataTable dt, string p, bool isAjax, string sessionId, IAggregateCondition condition);

        public abstract string FormatData(List<DataTable> dataTables, List<ColumnView> viewList,string sessionId , IAggregateCondition condition);

        #endregion

        /// <summary>
        /// get the path of the configuration file through samantic
        /// </summary>
        /// <param name="reportid"></param>
        /// <returns></returns>
        public static string GetFilePath(string reportid)
        {
            // A null or empty id is rejected before any settings lookup or file access.
            if (string.IsNullOrEmpty(reportid))
            {
                throw new GaiaException("The ID of report is null",
                                        GaiaError.GAIA_PARAM,
                                        GaiaLevel.GAIA_LEVEL_ERROR);
            }
            string path = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"),"xml\\Aggregate\\FileMapping.xml");

            if (string.IsNullOrEmpty(path))
            {
                throw new GaiaException("The path of file is null",
                                        GaiaError.GAIA_FILE,
                                        GaiaLevel.GAIA_LEVEL_ERROR);
            }
            // A missing mapping file raises a GAIA_FILE error here instead of letting
            // XmlDocument.Load throw.
            if (!File.Exists(path))
            {
                throw new GaiaException("The path of file is not exist",
                                        GaiaError.GAIA_FILE,
                                        GaiaLevel.GAIA_LEVEL_ERROR);
            }
            XmlDocument document = new XmlDocument();
            document.Load(path);
            // "//file" selects file elements at any depth in the mapping document.
            XmlNodeList list = document.SelectNodes("//file");
            if (list != null)
                foreach (XmlNode node in list)
                {
                    if (node.Attributes != null && node.Attributes["id"] != null)
                    {
                        // Matching ignores case on both sides, so an id of "Sales01" matches a
                        // reportid of "SALES01"; entries are checked in document order and the
                        // first match decides the result.
                        if (node.Attributes != null && node.Attributes["id"].Value.ToUpperInvariant() == reportid.ToUpperInvariant())
                        {
                            // A matching entry with a missing or empty formater attribute throws
                            // rather than being skipped, so later entries with the same id are
                            // never reached.
                            if (node.Attributes["formater"] == null)
                            {
                                throw new GaiaException("The node \'value\' is not exist in the file of xml",
                                        GaiaError.GAIA_FILE,
                                        GaiaLevel.GAIA_LEVEL_ERROR);
                            }
                            if (string.IsNullOrEmpty(node.Attributes["formater"].Value))
                            {
                                throw new GaiaException("The value of node is not exist in the file of xml",
                                        GaiaError.GAIA_FILE,
                                        GaiaLevel.GAIA_LEVEL_ERROR);
                            }
                            // The formater value is treated as relative to the same base path used
                            // for the mapping file.
                            return Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), node.Attributes["formater"].Value);
                        }
                    }
                }
            // Null means no entry matched, and callers must handle it.
            return null;
        }

        /// <summary>
        /// get user infomation
        /// </summary>
        /// <param name="sessionid"></param>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static IUser GetUser(string sessionid, IAggregateCondition condition)
        {
            ISession session = SessionFactory.GetInstance().GetComponent().GetSession(sessionid);
            // A User stored in the session takes precedence over any user id in the condition.
            IUser user = session.GetProperty("User") as IUser;
            if (user != null) return user;
            else
            {
                IUserComponent userComponent = UserFactory.GetInstance().GetComponent();
                // A null condition or an empty "user" list yields null rather than an error.
                if (condition == null) return null;
                List<string> list = condition.Get("user");
                if (list == null || list.Count == 0) return null;
                string userId = list[0];
                // Only the first "user" value is used; int.Parse throws a FormatException if it is
                // not numeric.
                return userComponent.GetUser(int.Parse(userId));
            }
        }

        // 把语言的值设置在页面上面
        public string GetLang(String sessionid,IAggregateCondition condition)
        {
            ISession session = SessionFactory.GetInstance().GetComponent().GetSession(sessionid);
            // Precedence is the session "Language" property, then the first non-empty "language"
            // value in the condition, then the "language" system setting, and finally
            // "GUI.Lang.EN".
            if (session.GetProperty("Language") == null)
            {
                List<string> languages = condition != null ? condition.Get("language") : null;
                if (languages != null && languages.Count > 0 && !string.IsNullOrEmpty(languages[0]))
                {
                    return languages[0];
                }
                else
                {
                    ISetting setting = SettingFactory.GetInstance().GetComponent();
                    // The setting is read twice, once for the null check and once for the value.
                    return setting.GetSystemSetting("language") == null ? "GUI.Lang.EN" : setting.GetSystemSetting("language").ToString();
                }
            }
            else
            {
                return session.GetProperty("Language").ToString();
            }
        }
    }
}
