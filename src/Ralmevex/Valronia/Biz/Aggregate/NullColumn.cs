/*
 * Renders a report column as an empty HTML table cell. Only the width and the conditional style or
 * CSS class affect the markup; no row data is ever written into the cell.
 */
using Ralmevex.Valronia.Biz.Common.Aggregate;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Xml;

namespace Ralmevex.Valronia.Biz.Aggregate
{

    public class NullColumn : ColumnView
    {
        public NullColumn()
        {
        }
        public NullColumn(XmlNode node):base(node)
        {
        }

        public NullColumn(ColumnView view):base(view)
        {
        }

        public override String ToHtml(DataRow dataRow, Dictionary<String, String> langDic, DataTable tableData = null)
        {
            StringBuilder result = new StringBuilder();
            result.Append("<td");
            // When Width is 0, no width attribute is written at all.
            if (Width!=0)
            {
                result.Append(" width='" + Width + "'");
            }
                result.Append(" ");

            string styleString=string.Empty;
            string classString = string.Empty;
            if (ConditionStyle!=null)
            {
                classString = ConditionStyle.CssClass;
                styleString = ConditionStyle.Style;
            }
            
            // A non-empty style becomes a style attribute. A class attribute is built only when
            // there is no style; for example, an empty Style with CssClass "warn" gives
            // class="warn".
            if (!string.IsNullOrEmpty(styleString))
                styleString = string.Format("style=\"{0}\"", styleString);
            else if (!string.IsNullOrEmpty(classString))
                classString = string.Format("class=\"{0}\"", classString);

            result.Append(styleString);
            result.Append(" ");
            result.Append(classString);
            result.Append(" ");
           

            // Nothing from dataRow, langDic or tableData is used, so the cell always has no
            // content.
            result.Append(">");
            result.Append("</td>");
            return result.ToString();
        }
    }
}
