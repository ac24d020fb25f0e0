/*
 * Renders language-pack text for Code, filling {0}-style placeholders from the comma-separated
 * Param, and turns any failure into a GaiaException naming the code and parameters. Param never
 * returns null, so the Split in Render always has a string to work on.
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
    public class Text : HtmlControl
    {
        /// <summary>
        /// 参数
        /// </summary>
        private string param;

        /// <summary>
        /// 得到或设定编码
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 得到或设定参数
        /// </summary>
        public string Param
        {
            get
            {
                // An unset or empty value reads as an empty string.
                if (string.IsNullOrEmpty(param))
                {
                    return string.Empty;
                }

                return param;
            }

            set
            {
                param = value;
            }
        }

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
                if (string.IsNullOrEmpty(languageCode))
                {
                    lock (HttpContext.Current.ApplicationInstance)
                    {
                        MvcApplication.InitLanguagePackage();
                    }
                }
                var value = MvcApplication.GetText(languageCode, this.Code);

                var rgx = new Regex(@"[{]\d[}]");

                if (rgx.IsMatch(value))
                {
                    var mc = rgx.Matches(value);
                    // Param values fill the placeholders in order: text "{0} of {1}" with Param
                    // "3,5" becomes "3 of 5"; too few values make string.Format throw, which the
                    // catch below turns into a GaiaException.
                    value = string.Format(value, Param.Split(','));
                }

                writer.Write(value);
            }
            catch (Exception)
            {
                // The caught exception is not attached; only Code and Param go into the message.
                throw new GaiaException("言語コード設置エラー。コードは：" + this.Code + ";Param は：" + this.Param);
            }
        }
    }
}
