/*
 * Loads one language's GUI text from an XML file into a code-to-text dictionary and answers
 * lookups from it. The constructor builds the file path from two system settings: the
 * "Gaia.AbsPath" base folder and the entry whose key is the language argument. It then reads every
 * "text" element once. GetLangDic returns that same dictionary, and GetValue looks codes up in it,
 * falling back to the code itself.
 */
using System.IO;
using System.Collections.Generic;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.Setting;

namespace Ralmevex.Valronia.Biz.Common
{
    //GUI表示をXMLファイルにより実現する為のXMLファイル情報を格納
    public class GuiLanguagePackage
    {
        /// <summary>
        /// タグ情報（コード−表示文字列）のリスト
        /// </summary>
        private Dictionary<string, string> textList;

        /// <summary>
        /// GUI表示をXMLファイルにより実現する
        /// </summary>
        public string Name { get; set; }

        public GuiLanguagePackage(string language)
        {
            textList = new Dictionary<string, string>();

            // 言語毎ファイル名取得
            string filePath = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath")
                , SettingFactory.GetInstance().GetComponent().GetSystemSetting(language));

            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            // The resolver is cleared before Load, so external resources referenced by the file
            // are not fetched.
            document.Load(filePath);

            XmlNodeList nodeList = document.GetElementsByTagName("text");

            // タグリスト作成
            foreach (XmlNode node in nodeList)
            {
                if (node != null && node.Attributes != null)
                {
                    // The key is the text of the element's first attribute, whatever that
                    // attribute is named. Dictionary.Add throws ArgumentException on a repeated
                    // code, which aborts construction.
                    textList.Add(node.Attributes[0].InnerText, node.InnerText);
                }
            }

        }
        //指定した表示言語リソースのDic一括取得
        public Dictionary<string, string> GetLangDic()
        {
            // Returns the field itself rather than a copy, so any change a caller makes also shows
            // in later GetValue results.
            return textList;
        }

        /// <summary>
        /// 指定されたHTMLコードに対する表示文字列を返却する
        /// </summary>
        /// <param name="code">HTML中に記載された「表示したいコード」</param>
        /// <returns>表示したい文字列</returns>
        public string GetValue(string code)
        {
            string value = string.Empty;

            // The null/empty check runs first because TryGetValue throws on a null key. For
            // example, GetValue("lblTitle") with no entry returns "lblTitle", and null or "" comes
            // back unchanged.
            if (!string.IsNullOrEmpty(code) && textList.TryGetValue(code, out value))
            {
                return value;
            }
            else
            {
                return code;
            }
        }
    }
}
