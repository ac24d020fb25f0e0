/*
 * Loads the translation table for one language key and looks up texts in it. The key, or the
 * DefaultLanguage system setting when the key is empty, names a setting whose value is the
 * language file's path under Gaia.AbsPath. Each text element in that file maps the text of its
 * first attribute to its inner text.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using Ralmevex.Valronia.Biz.Setting;

namespace Ralmevex.Valronia.Biz.Aggregate
{
    public class LanguagePackage
    {
        /// <summary>
        /// Filled once by the constructor; GetLangDic hands out this same instance.
        /// </summary>
        private Dictionary<String, String> textList;
        
        public string Name
        {
            get;
            set;
        }

        public LanguagePackage(string language)
        {
            textList = new Dictionary<String, string>();
            if (string.IsNullOrEmpty(language))
            {
                language = SystemSetting.GetInstance().GetSystemSetting("DefaultLanguage");
            }

            string fileName = Path.Combine(Common.Setting.SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), Common.Setting.SettingFactory.GetInstance().GetComponent().GetSystemSetting(language));
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            XmlNodeList texts = doc.GetElementsByTagName("text");
            foreach (XmlNode node in texts)
            {
                if (node != null && node.Attributes != null)
                {
                    // Dictionary.Add throws ArgumentException when two text elements share a key.
                    textList.Add(node.Attributes[0].InnerText, node.InnerText);
                }
            }
        }

        public Dictionary<String, String> GetLangDic()
        {
            return textList;
        }

        /// <summary>
        /// Unknown codes come back unchanged, so a missing translation shows the code itself.
        /// </summary>
        public string GetValue(string code)
        {
            string value = string.Empty;
            if (textList.TryGetValue(code, out value))
            {
                return value;
            }
            return code;
        }
    }
}
