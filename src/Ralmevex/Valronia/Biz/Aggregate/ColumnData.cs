/*
 * Holds one cell value and its type string, read from the data and type children of an XML node
 * when built from one, and compares cells by their value.
 */
using System;
using System.Xml;

namespace Ralmevex.Valronia.Biz.Aggregate
{
    /// <summary>
    /// 单元格数据
    /// </summary>
    public class ColumnData
    {
        /// <summary>
        /// 单元格数据
        /// </summary>
        public string Data
        {
            get;
            set;
        }

        /// <summary>
        /// data类型
        /// </summary>
        public string DataType;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ColumnData()
        {
        }

        /// <summary>
        /// 构造函数，可初始化节点
        /// </summary>
        /// <param name="node">节点</param>
        public ColumnData(XmlNode node)
        {
            // Child names match in any case; a repeated element overwrites the earlier one, and a
            // missing one leaves its field null.
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.Name.ToLowerInvariant() == "data")
                {
                    this.Data = child.InnerText;
                }

                if (child.Name.ToLowerInvariant() == "type")
                {
                    this.DataType = child.InnerText;
                }
            }
        }

        /// <summary>
        /// 判断两个单元格是否相同
        /// </summary>
        /// <param name="column">单元格</param>
        /// <returns>判断结果</returns>
        public bool Equals(ColumnData column)
        {
            // Only Data is compared, ordinally, and DataType is ignored. This is an overload, not
            // an override of object.Equals, so collections that use the default comparer do not
            // call it.
            return this.Data.Equals(column.Data);
        }
    }
}
