using System;
using System.Xml;

namespace Ralmevex.Valronia.Biz.Aggregate
{
    /// <summary>
    /// 包含图形类
    /// </summary>
    public class  ChartSeries
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// 颜色
        /// </summary>
        public string Color
        {
            get;
            set;
        }

        /// <summary>
        /// 类型
        /// </summary>
        public string Type
        {
            get;
            set;
        }

        /// <summary>
        /// 序列点点
        /// </summary>
        public ChartPoint Point
        {
            get;
            set;
        }

         /// <summary>
        /// 轴向量值
        /// </summary>
        public string AxisLabelScale
        {
            get;
            set;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ChartSeries()
        {
        }

        /// <summary>
        /// 构造函数，可初始化节点
        /// </summary>
        /// <param name="node">节点</param>
        public ChartSeries(XmlNode node)
        {
            // Only the last name, color or charttype child is kept when one of them repeats.
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.Name.ToLowerInvariant() == "name")
                {
                    this.Name = child.InnerText;
                }
                else if (child.Name.ToLowerInvariant() == "color")
                {
                    this.Color = child.InnerText;
                }
                else if (child.Name.ToLowerInvariant() == "charttype")
                {
                    this.Type = child.InnerText;
                }
            }

            // A point is created only when a point node exists; otherwise Point stays null.
            XmlNode pointNode = node.SelectSingleNode("point");
            if (pointNode != null)
            {
                this.Point = this.CreatPoint(pointNode);
            }
        }

        /// <summary>
        /// 	创建点
        /// </summary>
        /// <param name="xmlNode">XML节点</param>
        /// <returns>图像序列点点</returns>
        private ChartPoint CreatPoint(XmlNode xmlNode)
        {
            return new ChartPoint(xmlNode);
        }
    }
}
