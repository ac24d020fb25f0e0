/*
 * Describes one row of a report template: the columns it contains and an optional "show" rule.
 * RowCondition reads that rule as a three-word expression and tests each DataRow against it, so
 * RowView.RunCondition can decide whether the row is used.
 */
using System.Collections.Generic;
using System.Data;
using System;
using System.Xml;

namespace Ralmevex.Valronia.Biz.Common.Aggregate
{
    //View :: 每一個Row的資訊
    public class RowView
    {
        private List<ColumnView> columns;
        private readonly RowCondition cond;

        public RowView(XmlNode node)
        {
            columns = new List<ColumnView>();
            // The condition comes only from the "show" attribute; without it cond stays null and
            // every row passes.
            if (node.Attributes !=null)
            {
                XmlAttribute atb = node.Attributes["show"];
                if (atb != null)
                    cond = new RowCondition(atb.Value);
            }
        }

        public void SetColumns(List<ColumnView> cs)
        {
            this.columns = cs;
        }

        public List<ColumnView> GetColumns()
        {
            return columns;
        }

        //判段是否要使用此筆資料
        public Boolean RunCondition(DataRow dataRow)
        {
            if (cond == null)
            {
                return true;
            }
            return cond.Run(dataRow);
        }
    }

    //條件
    public class RowCondition
    {
        private readonly String paraValue;
        private readonly String op;
        private readonly String constValue;

        //<what> eq '<value>'
        //'<value>' eq <what>
        public RowCondition(String value)
        {
            try
            {
                // Splits on single spaces. "@Status eq A" gives paraValue "Status", op "eq" and
                // constValue "A"; "A eq @Status" gives the same result because, without @ in the
                // first word, the column is taken from the third word.
                String[] valueArray = value.Split(' ');
                if (valueArray[0].Contains("@"))
                {
                    this.paraValue = System.Text.RegularExpressions.Regex.Replace(valueArray[0], "[@]",String.Empty);
                    this.constValue = valueArray[2];
                    
                }
                else
                {
                    this.paraValue = System.Text.RegularExpressions.Regex.Replace(valueArray[2], "[@]", String.Empty);
                    this.constValue = valueArray[0];
                }
                this.op = valueArray[1];
            }
            catch (Exception)
            {
                // Input with fewer than three words throws IndexOutOfRange, and all three parts
                // become empty; Run then fails on the empty column name and returns false.
                this.paraValue = String.Empty;
                this.op = String.Empty;
                this.constValue = String.Empty;
            }
        }

        public Boolean Run(DataRow dataRow)
        {
            try
            {
                // A missing column or a DBNull value turns into an exception or an empty string.
                // Only exceptions make the row fail.
                String result = dataRow[this.paraValue].ToString();
                switch (this.op)
                {
                    case "eq":
                        return result.Equals(constValue);
                    case "not":
                        // "not null", in any case, passes rows whose value is non-empty; any other
                        // constant passes rows whose value differs from it.
                        if (this.constValue.ToLowerInvariant().Equals("null"))
                        {
                            return !String.IsNullOrEmpty(result.ToString());
                        }
                        else
                        {
                            return !result.Equals(this.constValue);
                        }
                }
            }
            catch (Exception)
            {
                return false;
            }
            // An operator other than eq or not passes every row whose column could be read.
            return true;
        }
    }
}
