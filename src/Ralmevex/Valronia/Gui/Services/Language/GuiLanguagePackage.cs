/*
 * Loads one language's UI texts from an XML file into a key/value dictionary and answers lookups
 * by key. The file path comes from the system setting named after the language, resolved against
 * the site root. Construction therefore needs a current HTTP context and the imported
 * SystemSetting. Lookups of unknown keys return the key itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Gui.Services.Interface;

namespace Ralmevex.Valronia.Gui.Services.Language
{
    /// <summary>
    /// Language package used by Web GUI
    /// </summary>
    public class GuiLanguagePackage : CommonService
    {
        private readonly Dictionary<string, string> textList;
        public string Name { get; set; }
        [Import]
        public IGetSystemSetting SystemSetting { get; set; }
        /// <summary>
        /// Initialize context object
        /// </summary>
        /// <param name="language"> current language </param>
        public GuiLanguagePackage(string language)
        {
            this.textList = new Dictionary<string, string>();

            if (string.IsNullOrEmpty(language))
            {
                language = MvcApplication.GetDefaultLanguage();
            }
            // The setting value is a path relative to the web root; an empty language name is
            // first replaced by the application default.
            string filePath = Path.Combine(HttpContext.Current.Server.MapPath(@"/"), this.SystemSetting.GetSystemSetting(language).ToString());
            var xDoc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched.
            xDoc.XmlResolver = null;
            xDoc.Load(filePath);
            var nodes = xDoc.GetElementsByTagName("text");
            string currentText = string.Empty;
            try
            {
                foreach (var node in nodes.Cast<XmlNode>().Where(node => node != null && node.Attributes != null).Where(node => node.Attributes != null))
                {
                    if (node.Attributes != null)
                    {
                        // The first attribute of each text element is the key, and a repeated key
                        // makes Add throw; the catch then wraps the error with currentText, which
                        // holds the key of the last text added before the failure.
                        this.textList.Add(node.Attributes[0].InnerText, node.InnerText);
                    }

                    currentText = node.Attributes[0].InnerText;
                }
            }
            catch (Exception exception)
            {
                throw new GaiaException(currentText, exception);
            }
        }
        /// <summary>
        /// The ouput of CGI
        /// </summary>
        /// <param name="code"> text's key to be output</param>
        /// <returns> text's value </returns>
        public string GetValue(string code)
        {
            var retValue = code;
            if (this.textList.ContainsKey(code))
            {
                retValue = this.textList[code];
            }
            return retValue;
        }

        /// <summary>
        /// new hides the base Dispose, so the imported SystemSetting is disposed only when Dispose
        /// is called through a GuiLanguagePackage reference.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
            if (this.SystemSetting != null)
            {
                this.SystemSetting.Dispose();
            }
        }
    }
}
