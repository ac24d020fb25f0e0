/*
 * Holds the key/value system settings in memory, fills them from the SystemSetting table, adds
 * keys from a defaults XML file, and writes changes back to the table. It also keeps per-IP flags
 * for three kinds of device check and a cache of compiled XSLT transforms, and each of these
 * guards itself by locking its own dictionary. Initializer must run first: it fixes the value
 * column name that SetSystemSetting writes to, and it publishes the settings map under systemLock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Xsl;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Setting
{
    /// <summary>
    /// システム設定（DBのSystemSettingテーブル）を管理する。
    /// テーブルはSettingKey列と値の列1つからなる。
    /// </summary>
    public class SystemSetting
    {
        private const string SYSTEMSETTING = "SystemSetting";
        private const string SETTINGKEYFIELD = "SettingKey";
        private const string DEFAULTFILE = "xml\\SettingTablePath\\SystemSettingDefault.xml";

        private static volatile SystemSetting systemSetting;
        private static readonly object mainLock = new object();

        private readonly object systemLock = new object();
        private Dictionary<string, string> settings = new Dictionary<string, string>();
        private string valueField;
        private readonly Dictionary<string, bool> pingStatus = new Dictionary<string, bool>();
        private readonly Dictionary<string, bool> snmpStatus = new Dictionary<string, bool>();
        private readonly Dictionary<string, bool> pjlStatus = new Dictionary<string, bool>();
        private readonly Dictionary<string, XslCompiledTransform> xslTransformers = new Dictionary<string, XslCompiledTransform>();

        private SystemSetting()
        {
        }

        public static SystemSetting GetInstance()
        {
            if (systemSetting == null)
            {
                lock (mainLock)
                {
                    if (systemSetting == null)
                    {
                        systemSetting = new SystemSetting();
                    }
                }
            }
            return systemSetting;
        }

        /// <summary>
        /// SystemSettingテーブルを読み込み、ないキーには既定値を登録する（SettingDataAccesserの初期化後に呼ぶ）
        /// </summary>
        public void Initializer()
        {
            SettingDataAccesser dataAccesser = SettingDataAccesser.GetInstance();
            // The value column is the first listed column not named SettingKey; First throws
            // InvalidOperationException when the table lists no other column.
            valueField = dataAccesser.GetColumnList(SYSTEMSETTING).First(col => col != SETTINGKEYFIELD);
            Dictionary<string, string> loaded = new Dictionary<string, string>();
            foreach (var row in dataAccesser.GetAll(SYSTEMSETTING))
            {
                // Each row's key becomes the map key; if a key repeats, the indexer keeps the last
                // row read.
                loaded[row.Key] = row.Value[valueField];
            }
            // 既定値（xml\SettingTablePath\SystemSettingDefault.xml）のうちDBにないキーを追加する
            XmlDocument defaults = new XmlDocument();
            // The defaults file is found under the folder given by the Gaia.AbsPath setting of the
            // setting component.
            defaults.Load(Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), DEFAULTFILE));
            foreach (XmlElement element in defaults.DocumentElement.ChildNodes)
            {
                string key = element.GetAttribute("key");
                // Only keys missing from the table are inserted, so a key present in both the
                // table and the defaults file keeps its table value.
                if (!loaded.ContainsKey(key))
                {
                    dataAccesser.Insert(SYSTEMSETTING, key, new Dictionary<string, string> { { valueField, element.GetAttribute("value") } });
                    loaded[key] = element.GetAttribute("value");
                }
            }
            // The map is built locally and published with one reference swap, so readers see
            // either the old map or the complete new one.
            lock (systemLock)
            {
                settings = loaded;
            }
        }

        public void ClearInstance()
        {
            // Only the static reference is cleared; holders of the old instance keep it, and the
            // next GetInstance builds an empty one that needs Initializer again.
            systemSetting = null;
        }

        /// <summary>
        /// 設定値を取得する（ないならnull）
        /// </summary>
        public string GetSystemSetting(string key)
        {
            string value;
            lock (systemLock)
            {
                return settings.TryGetValue(key, out value) ? value : null;
            }
        }

        /// <summary>
        /// 設定値をDBに保存する（キーがないなら追加する）
        /// </summary>
        public void SetSystemSetting(string key, string value)
        {
            if (string.IsNullOrEmpty(key))
            {
                throw new GaiaException("key is null", GaiaError.ErrorCode_InputParameterError, GaiaLevel.Level_Low);
            }
            lock (systemLock)
            {
                SettingDataAccesser dataAccesser = SettingDataAccesser.GetInstance();
                Dictionary<string, string> columns = new Dictionary<string, string> { { valueField, value } };
                // UPDATE or INSERT is chosen from the in-memory map that Initializer filled from
                // the table; valueField must already be set, or the dictionary initializer above
                // throws on a null key.
                if (settings.ContainsKey(key))
                {
                    dataAccesser.Update(SYSTEMSETTING, key, columns);
                }
                else
                {
                    dataAccesser.Insert(SYSTEMSETTING, key, columns);
                }
                // The cache changes only after the database call returns, so a write that throws
                // leaves the old value visible.
                settings[key] = value;
            }
        }

        /// <summary>
        /// xml\SystemConfig.xml の DBversion の値を取得する（ないなら空文字列）
        /// </summary>
        public string GetXmlDBVersion()
        {
            string filePath = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), "xml\\SystemConfig.xml");
            if (!File.Exists(filePath))
            {
                throw new GaiaException("SystemConfig of xml no exist", GaiaError.DATA_ACCESS_ERROR, GaiaLevel.Level_Low);
            }

            string version = string.Empty;
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(filePath);
            // Only element children are scanned, and the name match is case-sensitive; when
            // several elements match, the last one wins.
            foreach (XmlElement element in xmlDoc.DocumentElement.ChildNodes.OfType<XmlElement>())
            {
                if (element.GetAttribute("name").Equals("DBversion"))
                {
                    version = element.GetAttribute("value");
                }
            }
            return version;
        }

        public void SetPingStatus(string ip, bool ping)
        {
            SetStatus(pingStatus, ip, ping);
        }

        public void SetSnmpStatus(string ip, bool snmp)
        {
            SetStatus(snmpStatus, ip, snmp);
        }

        public void SetPjlStatus(string ip, bool pjl)
        {
            SetStatus(pjlStatus, ip, pjl);
        }

        /// <summary>
        /// 状態が記録されていないIPはtrue
        /// </summary>
        public bool CheckPingStatus(string ip)
        {
            return CheckStatus(pingStatus, ip);
        }

        public bool CheckSnmpStatus(string ip)
        {
            return CheckStatus(snmpStatus, ip);
        }

        public bool CheckPjlStatus(string ip)
        {
            return CheckStatus(pjlStatus, ip);
        }

        /// <summary>
        /// XSLTファイルをコンパイルし、パスごとにキャッシュする
        /// </summary>
        public XslCompiledTransform GetXslTransformer(string xsltPath)
        {
            // Lookup and compilation both run under the cache lock, so callers asking for any path
            // wait while one file compiles. If Load throws, nothing is cached and the next call
            // tries again. Paths are compared as exact strings, so two spellings of one file
            // compile twice.
            lock (xslTransformers)
            {
                XslCompiledTransform transformer;
                if (!xslTransformers.TryGetValue(xsltPath, out transformer))
                {
                    transformer = new XslCompiledTransform();
                    transformer.Load(xsltPath);
                    xslTransformers.Add(xsltPath, transformer);
                }
                return transformer;
            }
        }

        private static void SetStatus(Dictionary<string, bool> status, string ip, bool value)
        {
            lock (status)
            {
                // A null IP is stored under the empty string, so null and empty share one entry.
                status[ip ?? string.Empty] = value;
            }
        }

        private static bool CheckStatus(Dictionary<string, bool> status, string ip)
        {
            bool value;
            lock (status)
            {
                // An IP never recorded counts as true; otherwise the stored flag is returned, so
                // after SetPingStatus(ip, false), CheckPingStatus(ip) stays false until it is set
                // to true again.
                return !status.TryGetValue(ip ?? string.Empty, out value) || value;
            }
        }
    }
}
