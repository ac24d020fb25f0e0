/*
 * Renders the language-pack text for Number straight into the page, using the language code held
 * in the session under language. Any exception inside Render is caught, so a failed lookup writes
 * nothing and the rest of the page keeps rendering.
 */
using System;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.SystemMonitor;

namespace Ralmevex.Valronia.Gui.Services
{
    /// <summary>
    /// 取得语言包文本
    /// </summary>
    public class Local : HtmlControl
    {
        /// <summary>
        /// 得到或设定查询的编号
        /// </summary>
        public string Number { get; set; }

        /// <summary>
        /// 写入语言包文本
        /// </summary>
        /// <param name="writer">语言包文本</param>
        protected override void Render(HtmlTextWriter writer)
        {
            try
            {
                //获取API语言包信息
                string languageCode = HttpContext.Current.ApplicationInstance.Session["language"] as string;
                // With no code in session the language package is initialized under a lock on the
                // application instance, and GetText is then still called with that null or empty
                // code.
                if (string.IsNullOrEmpty(languageCode))
                {
                    lock (HttpContext.Current.ApplicationInstance)
                    {
                        MvcApplication.InitLanguagePackage();
                    }
                }
                var value = MvcApplication.GetText(languageCode, this.Number);
                var rgx = new Regex(@"[{]\d[}]");

                if (rgx.IsMatch(value))
                {
                    var mc = rgx.Matches(value);
                } 

                // The text is written as is, without HTML encoding.
                writer.Write(value);
            }
            catch (Exception)
            {
            }
        }
    }
}
