/*
 * Defines a column whose name is a regular expression instead of a fixed column. GetColumnViews
 * expands it against a DataTable's columns and produces one concrete view per matching column, of
 * the kind named by columnType.
 */
namespace Ralmevex.Valronia.Biz.Aggregate
{
    using System.Collections.Generic;
    using System.Xml;
    using System.Text.RegularExpressions;
    using System.Data;
    using Ralmevex.Valronia.Biz.Common.Aggregate;

    /// <summary>
    /// 保存正则表达式列的相关属性
    /// </summary>
    public class RegexColumn : ColumnView
    {
        /// <summary>
        /// 正则表达式字段
        /// </summary>
        public string Pattern;

        /// <summary>
        /// 初始化RegexColumn类的新实例
        /// </summary>
        public RegexColumn()
        {
        }
        /// <summary>
        /// 初始化RegexColumn类的新实例
        /// </summary>
        /// <param name="node">Regex Xml节点</param>
        public RegexColumn(XmlNode node)
            : base(node)
        {
            // The pattern comes from the node's Regex attribute. If that attribute is absent, the
            // indexer returns null and reading .Value throws NullReferenceException.
            this.Pattern = node.Attributes["Regex"].Value;           
        }
        /// <summary>
        /// 判断指定的字符串是否符合Regex
        /// </summary>
        /// <param name="columnName">需要匹配判断的字符串</param>
        /// <returns>True：匹配；Fase：不匹配</returns>
        public bool Match(string columnName)
        {
            // IsMatch succeeds when the pattern occurs anywhere in the name unless the pattern is
            // anchored. For example, "Count" matches both "Count" and "PageCount".
            return System.Text.RegularExpressions.Regex.IsMatch(columnName, this.Pattern);
        }

        /// <summary>
        /// 返回符合Regex的字列列
        /// </summary>
        /// <param name="columns">字段集合</param>
        /// <param name="columnType">ColumnView Type子类名称</param>
        /// <returns>返回符合Regex的字列列</returns>
        public List<ColumnView> GetColumnViews(DataColumnCollection columns, string columnType)
        {
            List<ColumnView> columnViews = new List<ColumnView>();

            foreach (DataColumn column in columns)
            {
                if (this.Match(column.ColumnName))
                {
                    ColumnView columnView = null;

                    // A null or unknown type name falls back to StringColumn, the same result as
                    // "StringColumn".
                    if (columnType == "IconColumn")
                    {
                        columnView = new IconColumnView(this);
                    }
                    else if (columnType == "StringColumn")
                    {
                        columnView = new StringColumn(this);
                    }
                    else if (columnType == "FileColumn")
                    {
                        columnView = new FileColumn(this);
                    }
                    else
                    {
                        columnView = new StringColumn(this);
                    }

                    // The display name is this column's Name when it is set, otherwise the matched
                    // column name. Data always holds the matched column name. For example, pattern
                    // ^Tray over columns Tray1 and Tray2 with no Name yields two views, named and
                    // bound to Tray1 and Tray2.
                    columnView.Name = string.IsNullOrEmpty(this.Name) ? column.ColumnName : this.Name;
                    columnView.Data = column.ColumnName;

                    columnViews.Add(columnView);
                }
            }

            return columnViews;
        }
        /// <summary>
        /// 输出数据到HTML
        /// </summary>
        /// <returns>HTML格式的字符串</returns>
        public override string ToHtml(DataRow dataRow, Dictionary<string, string> langDic, DataTable tableData = null)
        {
            // The pattern column itself always renders an empty string.
            return string.Empty;
        }
    }
}
