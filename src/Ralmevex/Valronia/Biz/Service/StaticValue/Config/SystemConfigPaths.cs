/*
 * Resolves file-system locations from system monitor settings and from Config\DBConfig.xml under
 * Gaia.AbsPath. The simple properties join Gaia.AbsPath with fixed subpaths. ToBizRootPath and
 * ToSQLCeFilePath reload DBConfig.xml on every read and take the text node just before a
 * DatabaseConfig element as the path. ToSQLCeFilePath first uses GetAccessType to require the
 * SqlCe database type, then places its path under ToBizRootPath.
 */
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System;
using System.IO;
using System.Xml;

namespace Ralmevex.Valronia.Biz.Service.StaticValue.Config
{
    public class SystemConfigPaths
    {
        /// <summary>
        /// Relative to Gaia.AbsPath, and joined to it with Path.Combine wherever it is read.
        /// </summary>
        private const string CONFIG_FILE_NAME = @"Config\DBConfig.xml";
        private const string XML_TAG_DATABASE_CONFIG = "DatabaseConfig";
        private const string XML_ATTR_NAME_DB_TYPE = "databaseType";
        private const string ACCT_TYPE_SQLCE = "SqlCe";

        /// <summary>
        /// Gets the BasePath(Gaia:Abspath and SystemMonitor:Log)
        /// </summary>
        public static string ToPath
        {
            get
            {
                string path;
                // The two settings are concatenated without a separator, so Gaia.AbsPath must end
                // with one.
                path = Ralmevex.Valronia.Biz.Common.SystemMonitor.SystemMonitorFactory.GetInstance()
                               .GetSystemMonitorComponent().GetSystemEditor().GetValue("Gaia.AbsPath").
                               GetSystemConfigValue() +
                       Ralmevex.Valronia.Biz.Common.SystemMonitor.SystemMonitorFactory.GetInstance()
                           .GetSystemMonitorComponent().GetSystemEditor().GetValue(
                               "SystemMonitor.Log.Path").GetSystemConfigValue();
                return path;
            }
        }

        /// <summary>
        /// Gets the Gaia.Abspath Only
        /// </summary>
        public static string ToRootPath
        {
            get
            {
                return SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().
                    GetValue("Gaia.AbsPath").GetSystemConfigValue();
            }
        }

        public static string ToDemoDataPath
        {
            get
            {
                // Plain concatenation. A root of "C:\Gaia\" gives
                // "C:\Gaia\bin\AutoCreateDemoData\DemoData", and a root without a trailing
                // separator would run straight into "bin".
                return ToRootPath + @"bin\AutoCreateDemoData\DemoData";
            }
        }

        public static string ToAddDemoDataBinPath
        {
            get
            {
                // Path.Combine adds a separator when the root lacks one, unlike ToDemoDataPath.
                return Path.Combine(ToRootPath, @"bin\AutoCreateDemoData");
            }
        }

        public static string ToBizRootPath
        {
            get
            {
                string retVal = null;
                XmlDocument doc;
                XmlNodeList nodeList;

                doc = new XmlDocument();                
                doc.XmlResolver = null;
                
                // The file is loaded fresh on every read, so edits to DBConfig.xml show up on the
                // next access.
                doc.Load(Path.Combine(SystemConfigPaths.ToRootPath, CONFIG_FILE_NAME));
                nodeList = doc.DocumentElement.SelectNodes(XML_TAG_DATABASE_CONFIG);
                if (nodeList != null)
                {
                    foreach (XmlNode node in nodeList)
                    {
                        // PreviousSibling is the node just before each DatabaseConfig element. For
                        // example, <Root>C:\Data<DatabaseConfig/></Root> gives "C:\Data". Each
                        // non-empty value overwrites retVal, so the last one wins, and null is
                        // returned when none qualify. A DatabaseConfig element that is its
                        // parent's first child has a null PreviousSibling, and reading its Value
                        // throws.
                        if (node.PreviousSibling.Value != null && node.PreviousSibling.Value.Trim() != string.Empty)
                        {
                            retVal = node.PreviousSibling.Value.Trim();
                        }
                    }
                }
                else
                {
                    throw new GaiaException("BIZ root path is not setting in DBConfig.xml", GaiaError.FILEORDIRNOTFOUND, GaiaLevel.SERIOUS);
                }
                return retVal;
            }
        }

        public static string ToSQLCeFilePath
        {
            get
            {
                string retVal;
                string filePath;
                XmlDocument doc;
                XmlNodeList nodeList;
                string accessType;

                doc = new XmlDocument();
                doc.XmlResolver = null;
                filePath = Path.Combine(SystemConfigPaths.ToRootPath, CONFIG_FILE_NAME);
                doc.Load(filePath);
                nodeList = doc.DocumentElement.SelectNodes(XML_TAG_DATABASE_CONFIG);

                accessType = SystemConfigPaths.GetAccessType(nodeList);
                // The type comparison ignores case and surrounding spaces, so " SQLCE " matches.
                // GetAccessType returns SqlCe when no element names a type.
                if (nodeList != null && accessType != null && accessType.Trim().ToLower() == ACCT_TYPE_SQLCE.ToLower())
                {
                    foreach (XmlNode node in nodeList)
                    {
                        if (node.PreviousSibling.Value != null && node.PreviousSibling.Value.Trim() != string.Empty)
                        {
                            retVal = node.PreviousSibling.Value.Trim();
                            // Returns the first non-empty sibling text, joined under
                            // ToBizRootPath unless it is that same text.
                            string bizRootPath = SystemConfigPaths.ToBizRootPath;
                            return retVal == bizRootPath ? retVal : Path.Combine(bizRootPath, retVal);
                        }
                    }
                }

                // Reached when the configured type is not SqlCe, or when no DatabaseConfig element
                // has non-empty text just before it.
                throw new GaiaException("SQL CE root path is not setting in DBConfig.xml", GaiaError.FILEORDIRNOTFOUND, GaiaLevel.SERIOUS);
            }
        }

        /// <summary>
        /// Only the first attribute of each element is checked, so databaseType must be written
        /// first, and the first non-empty value wins. For example, &lt;DatabaseConfig
        /// databaseType="Sql"/&gt; yields "Sql", while &lt;DatabaseConfig id="1"
        /// databaseType="Sql"/&gt; is ignored and yields SqlCe.
        /// </summary>
        private static string GetAccessType(XmlNodeList accessNodeList)
        {
            string retVal = ACCT_TYPE_SQLCE;
            foreach (XmlNode node in accessNodeList)
            {
                if (node.Attributes != null && node.Attributes.Item(0) != null && 
                    string.Compare(node.Attributes.Item(0).Name, XML_ATTR_NAME_DB_TYPE, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    string value = node.Attributes.Item(0).Value;
                    if (!string.IsNullOrEmpty(value))
                    {
                        retVal = value;
                        break;
                    }
                }
            }

            return retVal;
        }
    }
}
