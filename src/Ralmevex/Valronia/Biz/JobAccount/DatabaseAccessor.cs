/*
 * Reads and writes XML fragments and plain strings held in named normal settings through the
 * shared setting component, and reads a pending log count from system settings. Each entry is
 * addressed by a setting name, a key and a value entry. GetXmlData parses a stored string into an
 * element and can narrow it to a descendant by tag name and ID attribute, while GetStringData
 * returns the raw string. SetXmlData and SetStringData each write one entry back. Reads turn a
 * missing entry or failed lookup into null, and writes drop failures silently.
 */
using System.Collections.Generic;
using System.Xml;
using System.IO;

using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.JobAccount.Properties;


namespace Ralmevex.Valronia.Biz.JobAccount
{
    /// <summary>
    /// 内部伝送ジョブアカウントデータベースのアクセッサ定義。
    /// </summary>
    public class DatabaseAccessor
    {
        /// <summary>
        /// Single instance created on first GetInstance call and shared by every caller, so the
        /// cached log count below lives as long as it does.
        /// </summary>
        private static DatabaseAccessor databaseAccessor = null;
        /// <summary>
        /// Cached pending log count; 0 means not loaded yet, and after the first GetGetLogCount
        /// call it is never 0 again.
        /// </summary>
        private int getLogCount = 0;

        /// <summary>
        /// アクセッサクラスを返します。
        /// </summary>
        /// <returns>DatabaseAccessorクラス</returns>
        public static DatabaseAccessor GetInstance()
        {
            if (databaseAccessor == null)
            {
                databaseAccessor = new DatabaseAccessor();
            }
            return databaseAccessor;
        }


        #region パブリック メソッド

        /// <summary>
        /// XMLタグを作成。
        /// </summary>
        /// <param name="setting">設定名前。</param>
        /// <param name="key">キー。</param>
        /// <param name="value">値。</param>
        /// <param name="name">タグ名。</param>
        /// <param name="id">設定ID。</param>
        /// <returns>XmlElement</returns>
        public XmlElement GetXmlData(string setting, string key, string value, string name, string id)
        {
            //最初チェック。
            if (setting == null || setting == string.Empty ||
                key == null || key == string.Empty ||
                value == null || value == string.Empty)
            {
                return null;
            }

            //取得通常設定情報。
            SettingInfo settingInfo;
            // Any exception from the setting component becomes a null result instead of reaching
            // the caller.
            try
            {
                settingInfo = SettingFactory.GetInstance().GetComponent().GetNormalSetting(setting, key);
            }
            catch
            {
                return null;
            }

            //設定がない場合はnullを返す。
            if (settingInfo == null)
            {
                return null;
            }

            // The value argument names one entry in the setting's Info map, and that entry's text
            // holds the XML.
            if (!settingInfo.Info.ContainsKey(value))
            {
                return null;
            }

            //XMLタグ情像をチェック
            string strTemp = settingInfo.Info[value];
            if (strTemp == null ||
                strTemp == string.Empty)
            {
                return null;
            }

            //XmlDocumentクラスの新インスタンスを初期化します。
            XmlDocument xdTasks = new XmlDocument();
            // With no resolver, the parser fetches no external DTDs or entities referenced by the
            // stored text.
            xdTasks.XmlResolver = null;
            //値を取る
            xdTasks.PreserveWhitespace = true;
            // Load is outside any try, so stored text that is not well-formed XML throws
            // XmlException to the caller instead of returning null.
            xdTasks.Load(new StringReader(strTemp));

            //name 与IDがなかったらXMLタグをそのまま返す。
            if (name == null || name == string.Empty ||
                id == null || id == string.Empty ||
                xdTasks.DocumentElement == null)
            {
                // Without both name and id, the whole root element is returned.
                return xdTasks.DocumentElement;
            }

            //Tagが同じのものを検索。
            XmlNodeList xnItems = xdTasks.DocumentElement.GetElementsByTagName(name);

            int index;
            XmlElement item;
            // GetElementsByTagName returns the root's descendants in document order, excluding the
            // root, and the first whose attribute named by Resources.STR_XML_ID equals id wins; an
            // element lacking that attribute yields an empty string and never matches.
            for (index = 0; index < xnItems.Count; index++)
            {
                item = (XmlElement)(xnItems.Item(index));
                //ID与同じ場合XmlElement設定。
                if (item.GetAttribute(Resources.STR_XML_ID) == id)
                {
                    return item;
                }

            }

            //一致するタグがない場合はnullを返す。
            return null;

        }

        /// <summary>
        /// XMLタグを設定情報から取得。
        /// </summary>
        /// <param name="setting">設定名前。</param>
        /// <param name="key">キー。</param>
        /// <param name="value">値。</param>
        /// <returns>XMLタグ</returns>
        public string GetStringData(string setting, string key, string value)
        {
            // Unlike the other methods, no arguments are checked here, so null or empty names go
            // straight to the setting component and any throw becomes null.
            SettingInfo settingInfo;

            //取得通常設定情報。
            try
            {
                settingInfo = SettingFactory.GetInstance().GetComponent().GetNormalSetting(setting, key);
            }
            catch
            {
                return null;
            }

            //値がない場合は最初値を返す。
            if (settingInfo == null)
            {
                return null;
            }

            if (!settingInfo.Info.ContainsKey(value))
            {
                return null;
            }

            return settingInfo.Info[value];

        }

        /// <summary>
        /// XMLタグを設定情報へ保存。
        /// </summary>
        /// <param name="setting">設定名前。</param>
        /// <param name="key">キー。</param>
        /// <param name="value">値。</param>
        /// <param name="xeData">保存するタグ。</param>
        public void SetXmlData(string setting, string key, string value, XmlElement xeData)
        {
            //最初チェック。
            if (setting == null || setting == string.Empty ||
                key == null || key == string.Empty ||
                value == null || value == string.Empty ||
                xeData == null)
            {
                return;
            }

            try
            {
                // Sends a new SettingInfo holding just this one pair, with the element stored as
                // its OuterXml string, the form GetXmlData parses back.
                SettingFactory.GetInstance().GetComponent().SetNormalSetting(setting,
                    new SettingInfo { Key = key, Info = new Dictionary<string, string> { { value, xeData.OuterXml } } });
            }
            catch
            {
                // Write failures are swallowed, and the method reports no status.
                return;
            }

        }


        /// <summary>
        /// XMLタグを設定情報へ保存。
        /// </summary>
        /// <param name="setting">設定名前。</param>
        /// <param name="key">キー。</param>
        /// <param name="value">値。</param>
        /// <param name="sData">保存する文字列。</param>
        public void SetStringData(string setting, string key, string value, string sData)
        {
            //最初チェック。
            if (setting == null || setting == string.Empty ||
                key == null || key == string.Empty ||
                value == null || value == string.Empty ||
                sData == null || sData == string.Empty)
            {
                return;
            }

            try
            {
                SettingFactory.GetInstance().GetComponent().SetNormalSetting(setting,
                    new SettingInfo { Key = key, Info = new Dictionary<string, string> { { value, sData } } });
            }
            catch
            {
                return;
            }

        }


        /// <summary>
        /// 保留ログ件数取得。
        /// </summary>
        public int GetGetLogCount()
        {
            if (getLogCount == 0)
            {
                try
                {
                    // A missing, non-numeric or out-of-range setting throws and is ignored,
                    // leaving the count at 0.
                    getLogCount = int.Parse(SettingFactory.GetInstance().GetComponent().GetSystemSetting(Resources.STR_XML_GETJOBLOGCOUNT));
                }
                catch
                {
                }
            }

            if (getLogCount == 0)
            {
                // A setting of "250" yields 250, while "0" or an unparsable value yields 100;
                // either way the result is cached, and a negative value is kept as parsed.
                getLogCount = 100;
            }
            return getLogCount;
        }

        #endregion

    }
}
