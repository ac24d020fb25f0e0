/*
 * Resolves column definitions from XML configuration under the Gaia.AbsPath system setting.
 * GetColumnView finds a class name in ColumnViewMapping.xml and creates it by reflection,
 * returning null whenever it cannot. GetColumnViewList loads a column layout from one of two
 * sources. Without a user id it uses the formatter file that FileMapping.xml assigns to a file id;
 * with one it uses CreateDoc's chain of system setting, user setting and file path. It then turns
 * every column element into a column object chosen by its type attribute.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Setting;
using System.Web;
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Biz.Common.Aggregate
{
    /// <summary>
    /// 列管理
    /// </summary>
    public class ColumnViewManager
    {
        /// <summary>
        /// 获取单元格列
        /// </summary>
        /// <param name="columnType">列类型</param>
        /// <returns>单元格列</returns>
        public static ColumnView GetColumnView(string columnType)
        {
            //路径
            string path = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"),
                "xml\\Aggregate\\ColumnViewMapping.xml");

            // The mapping file is loaded again on each call; this method keeps no cache.
            XmlDocument doc = new XmlDocument();
            if (!File.Exists(path))
            {
                throw new GaiaException("The file of OutputerType is null", GaiaError.ALERT, GaiaLevel.UNFORGIVABLE);
            }

            doc.Load(path);
            XmlElement root = doc.DocumentElement;
            // Entries are checked in document order and names compared in any case. The first
            // match with a non-empty class attribute decides the result, while a match with no
            // class is passed over and the search goes on.
            foreach (XmlElement node in root.ChildNodes)
            {
                if (node.Attributes["name"] != null)
                {
                    string name = node.Attributes["name"].Value;
                    if (name.ToLowerInvariant() == columnType.ToLowerInvariant())
                    {
                        string className = node.Attributes["class"] == null ? string.Empty : node.Attributes["class"].Value;
                        if (!string.IsNullOrEmpty(className))
                        {
                            try
                            {
                                // Type.GetType resolves a plain name only in the calling assembly
                                // or the core library, so other types need an assembly-qualified
                                // name. An unresolved name returns null at once, and a type that
                                // is not a ColumnView also yields null through the as cast.
                                Type type = Type.GetType(className);
                                if (type == null)
                                {
                                    return null;
                                }
                                else
                                {
                                    // If creating the instance throws, for example because the
                                    // type has no public parameterless constructor, the exception
                                    // is swallowed and later entries are still checked.
                                    return Activator.CreateInstance(type) as ColumnView;
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 获取列配置信息
        /// </summary>
        /// <param name="fileId">文件ID</param>
        /// <returns></returns>
        public static List<ColumnView> GetColumnViewList(string fileId)
        {
            // Without a user id the layout always comes from the formatter file on disk.
            return GetColumnViewList(fileId, null);
        }

        public static List<ColumnView> GetColumnViewList(string fileId, string userId)
        {
            List<ColumnView> list = new List<ColumnView>();
            XmlDocument doc = new XmlDocument();
            // A null or empty userId selects the file path. Any other value must be an integer
            // string, because int.Parse throws otherwise.
            if (string.IsNullOrEmpty(userId))
            {
                string path = GetFormaterFilePath(fileId);
                if (!File.Exists(path))
                {
                    throw new GaiaException("The formater file not exists", GaiaError.ALERT, GaiaLevel.UNFORGIVABLE);
                }

                doc.Load(path);
            }
            else
            {
                IUser user = Ralmevex.Valronia.Biz.Common.User.UserFactory.GetInstance().GetComponent().GetUser(int.Parse(userId));
                doc = CreateDoc(user, fileId);
            }

            // '//column' finds column elements at any depth, in document order, and each becomes
            // one entry of the flat list.
            XmlNodeList columns = doc.SelectNodes("//column");
            if (columns != null)
            {
                foreach (XmlNode column in columns)
                {
                    // The type attribute is lowercased before matching, so 'FileColumn' and
                    // 'filecolumn' are the same. A missing or unknown type falls to the default
                    // branch and builds a StringColumn.
                    string type = column.Attributes["type"] == null ? string.Empty : column.Attributes["type"].Value.ToLowerInvariant();
                    switch (type)
                    {
                        case "stringcolumn":
                            Ralmevex.Valronia.Biz.Aggregate.StringColumn stringColumn = new Ralmevex.Valronia.Biz.Aggregate.StringColumn(column);
                            list.Add(stringColumn);
                            break;
                        case "columnview":
                            ColumnView columnView = new ColumnView(column);
                            list.Add(columnView);
                            break;
                        case "filecolumn":
                            Ralmevex.Valronia.Biz.Aggregate.FileColumn fileColumn = new Ralmevex.Valronia.Biz.Aggregate.FileColumn(column);
                            list.Add(fileColumn);
                            break;
                        case "iconcolumn":
                            Ralmevex.Valronia.Biz.Aggregate.IconColumnView iconColumn = new Ralmevex.Valronia.Biz.Aggregate.IconColumnView(column);
                            list.Add(iconColumn);
                            break;
                        case "regexcolumn":
                            Ralmevex.Valronia.Biz.Aggregate.RegexColumn regexColum = new Ralmevex.Valronia.Biz.Aggregate.RegexColumn(column);
                            list.Add(regexColum);
                            break;
                        default:
                            Ralmevex.Valronia.Biz.Aggregate.StringColumn strColumn = new Ralmevex.Valronia.Biz.Aggregate.StringColumn(column);
                            list.Add(strColumn);
                            break;
                    }
                }
            }

            return list;
        }

        private static string GetFormaterFilePath(string fileId)
        {
            string formaterPath = string.Empty;
            // A file id is required. It is then compared with the id attribute of each file
            // element, exactly and case-sensitively, and the first match wins.
            if (string.IsNullOrEmpty(fileId))
            {
                throw new GaiaException("The ID of file is null", GaiaError.FATAL, GaiaLevel.UNFORGIVABLE);
            }

            string filePath = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"),
                "xml\\Aggregate\\FileMapping.xml");

            if (string.IsNullOrEmpty(filePath))
            {
                throw new GaiaException("The path of file is null", GaiaError.ALERT, GaiaLevel.UNFORGIVABLE);
            }

            if (!File.Exists(filePath))
            {
                throw new GaiaException("The path of file is not exist", GaiaError.ALERT, GaiaLevel.UNFORGIVABLE);
            }

            XmlDocument doc = new XmlDocument();
            doc.Load(filePath);
            XmlNode file = null;
            foreach (XmlNode candidate in doc.SelectNodes("//file"))
            {
                if (candidate.Attributes != null && candidate.Attributes["id"] != null && candidate.Attributes["id"].Value == fileId)
                {
                    file = candidate;
                    break;
                }
            }

            // With no matching file, formaterPath stays empty and the .xml check below throws. A
            // match without a formater attribute gives just the base path, which then has to pass
            // the same check.
            if (file != null)
            {
                string p = file.Attributes["formater"] == null ? string.Empty : file.Attributes["formater"].Value;
                formaterPath = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), p);
            }

            // This EndsWith is case- and culture-sensitive, so a name ending in '.XML' is
            // rejected.
            if (!formaterPath.EndsWith(".xml"))
            {
                throw new GaiaException("The type of file is not xml", GaiaError.ALERT, GaiaLevel.UNFORGIVABLE);
            }

            return formaterPath;
        }

        private static XmlDocument CreateDoc(IUser user, string fileId)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            // Sources are tried in a fixed order: a system setting named by the file id, then the
            // user's own setting for that id, then the file WebFormater gives for it. The first
            // non-empty one is loaded and the rest are not read.
            string template = SettingFactory.GetInstance().GetComponent().GetSystemSetting(fileId);
            if (!string.IsNullOrEmpty(template))
            {
                doc.LoadXml(template);
                return doc;
            }

            string userSetting = user.GetUserSetting(fileId);
            if (!string.IsNullOrEmpty(userSetting))
            {
                doc.LoadXml(userSetting);
                return doc;
            }

            string path = Ralmevex.Valronia.Biz.Aggregate.WebFormater.GetFilePath(fileId);
            // The file is reached only when neither setting has content, and there a missing path
            // or file is fatal.
            if (string.IsNullOrEmpty(path))
            {
                throw new GaiaException("The file is null", GaiaError.FATAL, GaiaLevel.UNFORGIVABLE);
            }

            if (!File.Exists(path))
            {
                throw new GaiaException("The file does not exist", GaiaError.FATAL, GaiaLevel.UNFORGIVABLE);
            }

            doc.Load(path);
            return doc;
        }
    }
}
