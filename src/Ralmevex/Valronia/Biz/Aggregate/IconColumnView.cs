/*
 * Renders one data row's cell as an HTML td holding an img tag. The img src comes from the
 * column's Data text when the COLUMN status flag is set; otherwise it comes from the row field
 * named by Data, after CodeToValue and HTML encoding. The img markup then passes through AddLink
 * and through ChangeParam with the row. Finally it is wrapped either in a hidden td or in a td
 * carrying the ConditionStyle results.
 */
using Ralmevex.Valronia.Biz.Common.Aggregate;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Xml;

namespace Ralmevex.Valronia.Biz.Aggregate
{
    /// <summary>
    /// 图片列的视图信息
    /// </summary>
    public class IconColumnView : ColumnView
    {


        /// <summary>
        /// 默认构造函数
        /// </summary>
        public IconColumnView()
            : base()
        {
        }

        /// <summary>
        /// 使用XmlNode初始化基本属性
        /// </summary>
        /// <param name="node">Xml节点</param>
        public IconColumnView(XmlNode node) :
            base(node)
        {

        }

        public IconColumnView(ColumnView view) :
            base(view)
        {

        }


        public override string ToHtml(DataRow dataRow, Dictionary<string, string> langDic, DataTable tableData = null)
        {
            string inner = string.Empty;

            string tmpContent = string.Empty;

            string innerHtml = string.Empty;

            // The status flags read below are only tested after CheckStatus has received this
            // row's table columns, which means dataRow itself cannot be null here.
            CheckStatus(dataRow.Table.Columns);

            //列数据为常量
            if ((status & COLUMN) != 0)
            {
                tmpContent = this.Data;
            }
            else
            {
                innerHtml = dataRow[this.Data].ToString();
                if (string.IsNullOrEmpty(innerHtml))
                {
                    // An empty field returns a plain empty td straight away, before the link,
                    // parameter and Visible handling below.
                    return "<td></td>";
                }

                //对数据内容进行图片中间语言的转换
                tmpContent = HttpUtility.HtmlEncode(this.CodeToValue(innerHtml));
            }

            //转换数据内容为超连接
            tmpContent = AddLink("<img src='" + tmpContent + "'/>");

            #region 超连接参数转换

            tmpContent = ChangeParam(tmpContent, dataRow);
            #endregion
            #region 将属性封装成html
            if (!Visible)
            {
                return "<td style='display:none;'>" + tmpContent + "</td>";
            }

            string attrContent = string.Empty;

            string classContent = string.Empty;

            if (ConditionStyle != null)
            {
                // innerHtml holds the raw field text and stays empty for a COLUMN-flagged cell, so
                // in that case the style conditions receive an empty string.
                attrContent = ConditionStyle.CalculateCss(innerHtml);

                classContent = ConditionStyle.CalculateCssClass(innerHtml);
            }

            if (!string.IsNullOrEmpty(attrContent))
            {
                attrContent = string.Format("style='{0}'", attrContent);
            }
            if (!string.IsNullOrEmpty(classContent))
            {
                classContent = string.Format("class='{0}'", classContent);
            }

            inner = string.Format("<td {0} {1}>", attrContent, classContent) + tmpContent + "</td>";
            #endregion


            return inner;
        }



    }
}
