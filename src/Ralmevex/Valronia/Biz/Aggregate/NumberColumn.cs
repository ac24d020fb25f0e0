/*
 * Renders a numeric cell as a td whose text is wrapped in pre. The value is built from the status
 * flags in a fixed order: blank, then Name when COLUMN is set, then the encoded row field, then
 * the function over that value. The value then goes through code mapping, optional translation and
 * link wrapping, plus parameter substitution with the row when flagged. Styling comes from
 * ConditionStyle on the value before link wrapping, with right alignment as the fallback.
 */
using Ralmevex.Valronia.Biz.Common.Aggregate;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Xml;

namespace Ralmevex.Valronia.Biz.Aggregate
{
    /// <summary>
    /// 数字列的视图信息
    /// </summary>
    public class NumberColumn : ColumnView
    {
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public NumberColumn()
            : base()
        {
        }

        /// <summary>
        /// 使用XmlNode初始化基本属性
        /// </summary>
        /// <param name="node">Xml节点</param>
        public NumberColumn(XmlNode node) :
            base(node)
        {

        }

        public NumberColumn(ColumnView view) :
            base(view)
        {

        }


        /// <summary>
        /// Produces the same markup as ToHtml for the same row, language dictionary and table.
        /// </summary>
        public override string ToHtmlShow(DataRow dr, Dictionary<string, string> dictionary, DataTable tableData = null)
        {
            ToHtml(dr, dictionary, tableData);
            return ToHtml(dr, dictionary, tableData);
        }

        public override string ToHtml(DataRow dataRow, Dictionary<string, string> langDic, DataTable tableData = null)
        {
            CheckStatus(dataRow.Table.Columns);
            string inner = string.Empty;

            string content = string.Empty;
            string innerHtml = string.Empty;

            #region 初始化列数据内容
            //列空
            if ((status & FILL_BLANK) != 0)
            {
                content = string.Empty;
            }
            else
            {
                //列常量
                if ((status & COLUMN) != 0)
                {
                    content = this.Name;
                }
                //列字段
                if ((status & DATA) != 0)
                {
                    content = HttpUtility.HtmlEncode(dataRow[this.Data].ToString());
                }
                //计算
                if ((status & FUNCTION) != 0)
                {
                    content = DoFunction(content, dataRow);
                }
                //状态值转换
                content = CodeToValue(content);
                //翻译化
                content = ChangeLanguage(content, langDic);
                innerHtml = content;
                //超连接化
                content = AddLink(content);
                //超连接替换状态判断
                if ((status & CHANGEPARAM) != 0)
                {
                    content = ChangeParam(content, dataRow);
                }
            }


            #endregion

            #region 将属性封装成html
            if (!Visible)
            {
                return "<td style='display:none;'><pre>" + content + "</pre></td>";
            }

            string attrContent = string.Empty;

            string classContent = string.Empty;

            if (ConditionStyle != null)
            {
                // innerHtml holds the cell value before link wrapping, so the style conditions
                // are evaluated against that value.
                attrContent = ConditionStyle.CalculateCss(innerHtml);

                classContent = ConditionStyle.CalculateCssClass(innerHtml);
            }

            // The css string takes precedence: the class wrapper is applied only when no css was
            // computed, and the right-aligned style is used only when neither exists. For example,
            // empty css with class "neg" gives a td with class="neg", while both empty give
            // style="text-align:right".
            if (!string.IsNullOrEmpty(attrContent))
            {
                attrContent = string.Format("style=\"{0}\"", attrContent);
            }
            else if (!string.IsNullOrEmpty(classContent))
            {
                classContent = string.Format("class=\"{0}\"", classContent);
            }
            else
            {
                attrContent = "style=\"text-align:right\"";
            }

            inner = string.Format("<td {0} {1}>", attrContent, classContent) + "<pre>" + content + "</pre></td>";
            #endregion


            return inner;
        }

        private string ChangeLanguage(string inner, Dictionary<string, string> langDic)
        {
            // Translation happens only for Localizable columns; a value missing from langDic comes
            // back unchanged.
            if (Localizable)
            {
                string tmp = string.Empty;
                if (langDic.TryGetValue(inner, out tmp))
                {
                    return tmp;
                }
                else
                {
                    return inner;
                }
            }

            return inner;
        }
    }
}
