/*
 * Holds the column objects of one layout range, together with placement and looping settings read
 * from the range's XML node. The node constructor reads the position, loop and LoopBy attributes
 * and builds one column per cell child. The list constructor builds columns straight from the
 * given nodes. Both pick RegexColumn or FileColumn per cell by the same first-attribute test, and
 * SetColumns can later replace the whole list.
 */
using System.Collections.Generic;
using System.Xml;

namespace Ralmevex.Valronia.Biz.Common.Aggregate
{
    /// <summary>
    /// 范围视图
    /// </summary>
    public class RangeView
    {
        /// <summary>
        /// Both constructors create this list, so it is non-null after construction; SetColumns may
        /// store any list here, null included.
        /// </summary>
        private List<ColumnView> columns;

        /// <summary>
        /// 阀值，表示单元格的长度大于等于这个值则换行
        /// </summary>
        public int Threshold { get; set; }

        /// <summary>
        /// 位置，包括left,right,center
        /// </summary>
        public string Position { get; set; }

        /// <summary>
        /// 分组
        /// </summary>
        public string GroupBy { get; set; }

        /// <summary>
        /// 循环
        /// </summary>
        public bool Loop { get; set; }

        /// <summary>
        /// 循环依据
        /// </summary>
        public string LoopBy { get; set; }

        /// <summary>
        /// 构造函数，初始化字段
        /// </summary>
        /// <param name="node"></param>
        public RangeView(XmlNode node)
        {
            // A null node gives a range with no columns and default settings.
            this.columns = new List<ColumnView>();
            if (node != null)
            {
                if (node.Attributes != null)
                {
                    if (node.Attributes["position"] != null)
                    {
                        this.Position = node.Attributes["position"].Value;
                    }

                    if (node.Attributes["loop"] != null)
                    {
                        bool loop = false;
                        // Loop changes only when the attribute parses as a boolean, such as 'true'
                        // or 'False'; other text leaves it false.
                        if (bool.TryParse(node.Attributes["loop"].Value, out loop))
                        {
                            this.Loop = loop;
                        }
                    }

                    // XML attribute names are case-sensitive, so this reads 'LoopBy' exactly,
                    // while the other attributes are lowercase; 'loopby' would be ignored.
                    if (node.Attributes["LoopBy"] != null)
                    {
                        this.LoopBy = node.Attributes["LoopBy"].Value;
                    }
                }

                Common.Aggregate.ColumnView columnView;
                // Only direct cell children of the node are read, in document order.
                XmlNodeList cols = node.SelectNodes("cell");
                if (cols != null)
                {
                    foreach (XmlNode col in cols)
                    {
                        // The column type is chosen from each cell: only a first attribute whose
                        // value is exactly "RegexColumn" gives regex columns, and anything else
                        // gives file columns.
                        if (col.Attributes == null || col.Attributes.Count == 0)
                        {
                            columnView = new Ralmevex.Valronia.Biz.Aggregate.FileColumn(col);
                        }
                        else
                        {
                            if (col.Attributes[0].Value == "RegexColumn")
                            {
                                columnView = new Ralmevex.Valronia.Biz.Aggregate.RegexColumn(col);
                            }
                            else
                            {
                                columnView = new Ralmevex.Valronia.Biz.Aggregate.FileColumn(col);
                            }
                        }

                        this.columns.Add(columnView);
                    }
                }
            }
        }

        /// <summary>
        /// Builds one column per node in the list; as in the node constructor, the type test here
        /// reads each node's own first attribute.
        /// </summary>
        public RangeView(XmlNodeList list)
        {
            this.columns = new List<ColumnView>();
            // A null or empty list gives a range with no columns and default settings.
            if (list != null && list.Count > 0)
            {
                Common.Aggregate.ColumnView columnView;
                foreach (XmlNode col in list)
                {
                    if (col.Attributes == null || col.Attributes.Count == 0)
                    {
                        columnView = new Ralmevex.Valronia.Biz.Aggregate.FileColumn(col);
                    }
                    else
                    {
                        if (col.Attributes[0].Value == "RegexColumn")
                        {
                            columnView = new Ralmevex.Valronia.Biz.Aggregate.RegexColumn(col);
                        }
                        else
                        {
                            columnView = new Ralmevex.Valronia.Biz.Aggregate.FileColumn(col);
                        }
                    }

                    this.columns.Add(columnView);
                }
            }
        }

        /// <summary>
        /// 设置列信息
        /// </summary>
        /// <param name="cs"></param>
        public void SetColumns(List<ColumnView> cs)
        {
            // The given list is stored by reference, not copied, so later changes by the caller
            // show through GetColumns.
            this.columns = cs;
        }

        /// <summary>
        /// 获取列集信息
        /// </summary>
        /// <returns></returns>
        public List<ColumnView> GetColumns()
        {
            // Returns the internal list itself, so callers can add or remove this range's columns
            // through it.
            return this.columns;
        }
    }
}
