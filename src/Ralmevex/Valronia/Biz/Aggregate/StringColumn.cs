/*
 * Renders one configured report column as HTML table cells of the form <td
 * realValue='…'><pre>…</pre></td>. Each ToHtml overload funnels into the per-row renderer, and the
 * table-level path repeats that renderer across rows, date columns or a loop count. Both row
 * renderers pick the cell text from status bits that CheckStatus sets against the row's columns,
 * then pass it through code-to-value mapping, translation, truncation, linking, date formatting
 * and parameter substitution. Data and IsEncode are shared instance state: several paths overwrite
 * Data for one render and then restore it.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.Data;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web;
using Ralmevex.Valronia.Biz.Common.Aggregate;


namespace Ralmevex.Valronia.Biz.Aggregate
{
    public class StringColumn:ColumnView
    {
        #region override

        public StringColumn()
        {

        }

        /// <summary>
        /// Builds the column from its XML definition through the base constructor.
        /// </summary>
        public StringColumn(XmlNode node)
            :
            base(node)
        {

        }

        /// <summary>
        /// Copies settings from an existing view through the base constructor.
        /// </summary>
        public StringColumn(ColumnView view)
            : base(view)
        {
        }

        /// <summary>
        /// Renders with every occurrence of groupByStr in Data replaced by groupByData, then
        /// restores Data, so later renders see the original template. Because tableData is passed
        /// on, a non-null table still goes through ToDataTableHtml.
        /// </summary>
        public override string ToHtml(DataRow dataRow, Dictionary<string, string> langDic, DataTable tableData, string groupByData, string groupByStr)
        {
            string temp = this.Data;
            this.Data = this.Data.Replace(groupByStr, groupByData);
            string html = this.ToHtml(dataRow, langDic, tableData);
            this.Data = temp;
            return html;
        }

        /// <summary>
        /// Expands one column into many cells using the whole table; each cell is rendered by the
        /// two-argument ToHtml, which takes the null-table branch, so this method never re-enters
        /// itself.
        /// </summary>
        private string ToDataTableHtml(DataRow dataRow, Dictionary<string, string> langDic, DataTable tableData)
        {
            // A non-looping column renders only the current row, ignoring the table's other rows.
            if(!this.Loop)
            {
                return this.ToHtml(dataRow, langDic);
            }

            StringBuilder html = new StringBuilder();
            // A "row" prefixed Data renders one cell per table row after "row." is stripped from
            // Data; the stripped value is not put back.
            if(this.Data.StartsWith("row"))
            {
                this.Data = Regex.Replace(this.Data, "row[.]", string.Empty);
                foreach(DataRow dr in tableData.Rows)
                {
                    html.Append(this.ToHtml(dr, langDic));
                }
                return html.ToString();
            }

            // LoopSize gives the outer repeat count, either as a number or as "column.{date}",
            // which means one pass per date column; any other text leaves count at 0 and yields an
            // empty string.
            if(!string.IsNullOrEmpty(this.LoopSize))
            {
                int count = 0;
                List<string> dateList = null;
                int temp = 0;
                if(int.TryParse(this.LoopSize, out temp))
                {
                    count = temp;
                }
                if(this.LoopSize.Equals("column.{date}"))
                {
                    dateList = Tool.GetDateColumn(tableData);
                    count = dateList.Count;
                }
                // Data is split on "_" into one template per inner cell. Example: Data
                // "a_column.{date}", DataSize 2, LoopSize "column.{date}", date columns "2012-01"
                // and "2012-02" give cells a, 2012-01, a, 2012-02.
                string[] lbs = Regex.Split(this.Data, "_");
                for(int i = 0; i < count; i++)
                {
                    for(int j = 0; j < this.DataSize; j++)
                    {
                        string oldData = this.Data;
                        // Positions past the last "_" part render with empty Data.
                        this.Data = lbs.Length > j ? lbs[j] : string.Empty;
                        // The date is substituted only when LoopSize chose date columns; with a
                        // numeric LoopSize dateList stays null and the placeholder text is left as
                        // is.
                        if(this.Data.Contains("column.{date}") && dateList != null && dateList.Count > i)
                        {
                            this.Data = Data.Replace("column.{date}", dateList[i]);
                        }
                        html.Append(this.ToHtml(dataRow, langDic));
                        this.Data = oldData;
                    }
                }
                return html.ToString();

            }
                // if Data is column
                if(this.Data.StartsWith("column"))
                {
                    // if Data is column.{date}
                    if(this.Data.Equals("column.{date}"))
                    {
                        // One cell per date column: Data temporarily becomes that column's name so
                        // the current row's value in it is rendered.
                        List<string> dateList = Tool.GetDateColumn(tableData);
                        string oldData = this.Data;
                        foreach(string s in dateList)
                        {
                            this.Data = s;
                            html.Append(this.ToHtml(dataRow, langDic));
                        }
                        this.Data = oldData;
                        return html.ToString();
                    }
                }

                // Default table case: one cell per table row, using the unchanged Data.
                foreach(DataRow dr in tableData.Rows)
                {
                    html.Append(this.ToHtml(dr, langDic));
                }
                return html.ToString();
        }

        /// <summary>
        /// show
        /// </summary>
        /// <param name="dataRow"></param>
        /// <param name="langDic"></param>
        /// <returns></returns>
        public override string ToHtmlShow(DataRow dataRow, Dictionary<string, string> langDic, DataTable tableData = null)
        {
            // CheckStatus sets the status bits read below from the row's columns, so it must run
            // before any of them are tested.
            this.CheckStatus(dataRow.Table.Columns);
            string inner = string.Empty;
            string realValue = string.Empty;
            string legend = string.Empty;

            if((this.status & FILL_BLANK) != 0)
            {
                inner = string.Empty;
            } else
            {
                // Bits are applied in order, so a column value (bit 1) overrides the name (bit 2),
                // and a function (bit 4) then transforms whichever came before.
                if((this.status & 2) != 0)
                {
                    inner = this.Name;
                }
                if((this.status & 1) != 0)
                {
                    inner = HttpUtility.HtmlEncode(dataRow[this.Data].ToString());
                }
                if((this.status & 4) != 0)
                {
                    inner = this.DoFunction(inner, dataRow);
                }
                int i = 0;
                // Negative whole numbers display as a blank cell; other text, including negative
                // decimals, passes through.
                if(int.TryParse(inner, out i) && i < 0)
                {
                    inner = string.Empty;
                }
                // IsEncode is cleared right before CodeToValue; ChangeLanguage only splits and
                // translates when IsEncode is true at its call, and it always sets the flag back
                // to true.
                IsEncode = false;
                inner = this.CodeToValue(inner);
                inner = this.ChangeLanguage(inner, langDic);
                // format
                // if DataArrange != "{0}" , means exit "{0}", like '{0}hhhh' , 所以要格式化
                if(!string.IsNullOrEmpty(this.DataArrange))
                {
                    // The current text is used as the format string. Example: inner "{0} items"
                    // with the DataArrange column holding 5 gives "5 items".
                    inner = string.Format(inner, HttpUtility.HtmlEncode(dataRow[this.DataArrange].ToString()));
                }
                // Text that is not markup keeps its full value in realValue before CutLength
                // shortens what is shown, so the attribute carries the untruncated text; markup
                // leaves realValue empty.
                if(!inner.StartsWith("<"))
                {
                    realValue = inner;
                    inner = this.CutLength(inner);
                }
                // add link : not in agent page
                if(!string.IsNullOrEmpty(this.Check))
                {
                    // With Check set, the link is added only when AgentFlag is null, empty or
                    // "false" in any case; without Check it is always added.
                    if(dataRow["AgentFlag"] == null || string.IsNullOrEmpty(dataRow["AgentFlag"].ToString()) || dataRow["AgentFlag"].ToString().ToUpperInvariant() == "FALSE")
                    {
                        inner = this.AddLink(inner);
                    }
                } else
                {
                    inner = this.AddLink(inner);
                }

                // xxx/xxx => xxx/day 
                inner = this.DoDynamic(inner, langDic);

                if((this.status & CHANGEPARAM) != 0)
                {
                    inner = this.ChangeParam(inner, dataRow);
                }
            }

            // The cell is built even for blank values, so the table keeps its column layout.
            StringBuilder column = new StringBuilder();
            column.Append("<td");
            column.Append(" ");
            column.Append("realValue='");
            column.Append(realValue);
            column.Append("'");
            // 如果不可见
            if(!this.Visible)
            {
                // Hidden cells still carry their content and realValue, only with display:none.
                column.Append(" style='display:none;' ><pre>");
                column.Append(inner);
                column.Append("</pre></td>");
                return column.ToString();
            }

            string condition_css = string.Empty;
            string condition_class = string.Empty;

            if(this.ConditionStyle != null)
            {
                // legend is always empty here, so the style object gets no row-specific legend.
                condition_css = this.ConditionStyle.CalculateCss(legend);
                condition_class = this.ConditionStyle.CalculateCssClass(legend);
            }

            if(!string.IsNullOrEmpty(condition_css))
            {
                condition_css = string.Format(" style=\"{0}\"", condition_css);
            }

            // A class of the form "#Function:Column" reads that column of the row; the class
            // becomes "new" if its value contains "new" in any case, otherwise "old".
            if(!string.IsNullOrEmpty(condition_class) && condition_class.StartsWith("#Function"))
            {
                condition_class = condition_class.Split(':')[1];
                object o = dataRow[condition_class];
                condition_class = string.Format(" class=\"{0}\"", o.ToString().ToLowerInvariant().Contains("new") ? "new" : "old");
            }

            column.Append(condition_css);
            column.Append(" ");
            column.Append(condition_class);
            column.Append(" ");

            // colspan and rowspan
            string colspanValue = ChangeParam(this.Colspan, dataRow);
            // Span values go through ChangeParam first and are emitted only when they parse to a
            // positive integer; Convert.ToInt32 needs the resolved text to be numeric.
            string rowspanValue = ChangeParam(this.Rowspan, dataRow);
            if(!string.IsNullOrEmpty(colspanValue) && Convert.ToInt32(colspanValue) > 0)
            {
                column.Append(" colspan='" + colspanValue + "'");
                column.Append(" ");
            }
            if(!string.IsNullOrEmpty(rowspanValue) && Convert.ToInt32(rowspanValue) > 0)
            {
                column.Append("rowspan='" + rowspanValue + "'");
                column.Append(" ");
            }

            column.Append("><pre>");
            column.Append(inner);
            column.Append("</pre></td>");
            return column.ToString();
        }

        /// <summary>
        /// calculation
        /// </summary>
        /// <param name="dataRow"></param>
        /// <param name="langDic"></param>
        /// <returns></returns>
        public override string ToHtml(DataRow dataRow, Dictionary<string, string> langDic, DataTable tableData = null)
        {
            // A supplied table switches to the table-level expansion; calls without one render a
            // single cell for dataRow.
            if(tableData != null)
            {
                return this.ToDataTableHtml(dataRow, langDic, tableData);
            }
            // check status
            this.CheckStatus(dataRow.Table.Columns);
            string inner = string.Empty;
            string realValue = string.Empty;
            string legend = string.Empty;
            if((this.status & FILL_BLANK) != 0)
            {
                inner = string.Empty;
            } else
            {
                // get inner value
                if((this.status & 2) != 0)
                {
                    inner = this.Name;
                }
                if((this.status & 1) != 0)
                {
                    inner = HttpUtility.HtmlEncode(dataRow[this.Data].ToString());
                }
                if((this.status & 4) != 0)
                {
                    inner = this.DoFunction(inner, dataRow);
                }
                int i = 0;
                if(int.TryParse(inner, out i) && i < 0)
                {
                    inner = string.Empty;
                }
                // Unlike ToHtmlShow, IsEncode is not cleared here and DataArrange formatting is
                // not applied, so translation follows whatever IsEncode was left at.
                inner = this.CodeToValue(inner);
                inner = this.ChangeLanguage(inner, langDic);
				 if (!inner.StartsWith("<"))
                {
                    realValue = inner;
                    inner = this.CutLength(inner);
                }

                // add link : not in agent page
                if(!string.IsNullOrEmpty(this.Check))
                {
                    if(dataRow["AgentFlag"] == null || string.IsNullOrEmpty(dataRow["AgentFlag"].ToString()) || dataRow["AgentFlag"].ToString().ToUpperInvariant() == "FALSE")
                    {
                        inner = this.AddLink(inner);
                    }
                } else
                {
                    inner = this.AddLink(inner);
                }

                // Runs after linking, so the date formatting receives the already linked text.
                inner = this.DoDynamic(inner, langDic);

                if((this.status & CHANGEPARAM) != 0)
                {
                    inner = this.ChangeParam(inner, dataRow);
                }

            }

            StringBuilder column = new StringBuilder();
            column.Append("<td");
            column.Append(" ");
            column.Append("realValue='");
            column.Append(realValue);
            column.Append("'");
            // 如果不可见
            if(!this.Visible)
            {
                column.Append(" style='display:none;' ><pre>");
                column.Append(inner);
                column.Append("</pre></td>");
                return column.ToString();
            }

            string condition_css = string.Empty;
            string condition_class = string.Empty;

            if(this.ConditionStyle != null)
            {
                condition_css = this.ConditionStyle.CalculateCss(legend);
                condition_class =  this.ConditionStyle.CalculateCssClass(legend);
            }

            if(!string.IsNullOrEmpty(condition_css))
            {
                condition_css = string.Format(" style=\"{0}\"", condition_css);
            }

            // Any non-empty conditional class is reduced to exactly "new" or "old": a "#function"
            // class (any case) is evaluated first, and only an exact "new" survives.
            if(!string.IsNullOrEmpty(condition_class))
            {
                if(condition_class.ToLowerInvariant().StartsWith("#function"))
                {
                    condition_class = this.DoFunction(condition_class, dataRow);
                }
                condition_class = string.Format(" class=\"{0}\"", (condition_class == "new") ? condition_class : "old");
            }

            column.Append(condition_css);
            column.Append(" ");
            column.Append(condition_class);
            column.Append(" ");

            // colspan and rowspan
            string colspanValue = ChangeParam(this.Colspan, dataRow);
            string rowspanValue = ChangeParam(this.Rowspan, dataRow);
            if(!string.IsNullOrEmpty(colspanValue) && Convert.ToInt32(colspanValue) > 0)
            {
                column.Append(" colspan='" + colspanValue + "'");
                column.Append(" ");
            }
            if(!string.IsNullOrEmpty(rowspanValue) && Convert.ToInt32(rowspanValue) > 0)
            {
                column.Append("rowspan='" + rowspanValue + "'");
                column.Append(" ");
            }

            column.Append("><pre>");
            column.Append(inner);
            column.Append("</pre></td>");
            return column.ToString();
        }
        #endregion

        #region private
        /// <summary>
        /// xxx/xxx => xxx/day
        /// </summary>
        /// <param name="Data"></param>
        /// <returns></returns>
        private string DoDynamic(string Data, Dictionary<string, string> dictionary)
        {
            // Formats date-like values by their shape: without the DYNAMIC status bit the text
            // returns unchanged, but with the bit set and Dynamic false, or an unrecognised shape,
            // the result is an empty string.
            string reData = string.Empty;
            if((this.status & DYNAMIC) == 0)
            {
                return Data;
            }

            if(this.Dynamic)
            {
                DateTime dt = DateTime.MinValue;
                string type = this.GetMatchType(Data);
                switch(type.ToLowerInvariant())
                {
                    case "day":
                        /*  2012-01-02 ==> 2012年1月2日
                         *  如果是day，  Data一定是(%Y-%M-%D-%H)
						 */
                        if(DateTime.TryParse(Data, out dt))
                        {
                            string year = this.GetDicValue(dictionary, "Y");
                            string month = this.GetDicValue(dictionary, "M");
                            string day = this.GetDicValue(dictionary, "D");
                            reData = dt.Year + year + dt.Month + month + dt.Day + day;
                        }
                        break;
                    case "week":
                        /*
                         * 如果是week,  Data一定是(%W-WEEK), W是具体的周数
                         * 
                         */ 
                        string week = this.GetDicValue(dictionary, "W");
                        // Example: "12WEEK" with W mapped to a translation gives "12" followed by
                        // that translation.
                        reData = Data.Replace("WEEK", week);
                        break;
                    case "month":
                        /*
                         * 如果是month,  Data一定是(%Y-%M),   %y年%m月
                         */
                        string[] strs = Data.Split('-');
                        if(strs.Length > 1)
                        {
                            string year = this.GetDicValue(dictionary, "Y");
                            string month = this.GetDicValue(dictionary, "M");
                            reData = strs[0] + year + strs[1] + month;
                        }
                        break;
                    default:
                        break;
                }
            }
            return reData;
        }

        /// <summary>
        /// 获取Data是什么类型中的统计名，然后取出实际语言
        /// </summary>
        /// <returns></returns>
        private string GetMatchType(string Data)
        {
            // 2012-01-01
            if(Regex.IsMatch(Data, @"^[0-9]{4}[-][0-9]{2}[-][0-9]{2}"))
            {
                return "day";
            }
            else if(Regex.IsMatch(Data, @"^[0-9]{1,2}WEEK"))
            {
                return "week";
            } else if(Regex.IsMatch(Data, @"^[0-9]{4}[-][0-9]{2}"))
            {
                return "month";
            } else
            {
                return "none";
            }
        }

        /// <summary>
        /// Translates a single key: an empty key gives an empty string, and a null dictionary or
        /// missing key returns the key itself so output is never blank.
        /// </summary>
        private string GetDicValue(Dictionary<string, string> dictionary, string key)
        {
            if(string.IsNullOrEmpty(key))
            {
                return string.Empty;
            }
            else
            {
                if(dictionary == null)
                {
                    return key;
                }
                if(!dictionary.ContainsKey(key))
                {
                    return key;
                } else
                {
                    return dictionary[key];
                }
            }
        }

        /// <summary>
        /// Empty text and non-localizable columns pass through unchanged.
        /// </summary>
        private string ChangeLanguage(string inner, Dictionary<string, string> langDic)
        {
            if(string.IsNullOrEmpty(inner))
            {
                return inner;
            }
            // check localizable
            if(!this.Localizable)
            {
                return inner;
            }
            string currentLan = string.Empty;

            currentLan = inner;

            string[] codeArray;
            if(this.IsEncode)
            {
                currentLan = string.Empty;
                codeArray = inner.Split('@');
                // Each "@"-separated piece is translated when langDic has it, otherwise kept, and
                // the pieces are joined with no separator; for example "A@B" with A mapped to "x"
                // gives "xB". The accumulated string is read before TryGetValue overwrites
                // current, which is why reusing that name works.
                currentLan = codeArray.Aggregate(currentLan, (current, code) => current + (langDic.TryGetValue(code, out current) ? current : code));
            }
            // Always left true, so the next call translates unless a caller clears the flag again
            // first.
            this.IsEncode = true;
            return currentLan;            
        }

        #endregion
    }
}
