/*
 * Turns chart point definitions from XML into lists of chart DataPoint objects built from data
 * rows. A constructor reads an axislabel child (its text plus an optional scale attribute) and a
 * yvalues child, matching each element name case-insensitively. GetDataPoint then makes one point
 * per row. It picks the label by AxisLabelScale and reads the Y value from the column named by
 * YValues.
 */
namespace Ralmevex.Valronia.Biz.Aggregate
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Web.UI.DataVisualization.Charting;
    using System.Xml;

    /// <summary>
    /// The properties hold either column names or literal label text taken from the definition; the
    /// parameterless constructor leaves all four null.
    /// </summary>
    public class ChartPoint
    {
        public string AxisLabel { get; set; }

        public string YValues { get; set; }

        public string GroupBy { get; set; }

        /// <summary>
        /// Defaults to "Column" when the scale attribute is absent or empty, but stays null when
        /// the node has no axislabel child; the DataTable overload of GetDataPoint needs it
        /// non-null.
        /// </summary>
        public string AxisLabelScale { get; set; }

        public ChartPoint()
        {
        }

        public ChartPoint(XmlNode node)
        {
            foreach (XmlNode childChild in node.ChildNodes)
            {
                if (childChild.Name.ToLowerInvariant() == "axislabel")
                {
                    AxisLabel = childChild.InnerText;
                    if (childChild.Attributes["scale"] == null ||
                        string.IsNullOrEmpty(childChild.Attributes["scale"].Value))
                    {
                        AxisLabelScale = "Column";
                    }
                    else
                    {
                        AxisLabelScale = childChild.Attributes["scale"].Value;
                    }
                }
                else if (childChild.Name.ToLowerInvariant() == "yvalues")
                {
                    YValues = childChild.InnerText;
                }
            }
        }
        /// <summary>
        /// Parses the same way as the single-argument constructor, and also stores GroupBy, the
        /// column read for labels when the scale is "groupby".
        /// </summary>
        public ChartPoint(XmlNode node,string groupBy)
        {
            foreach (XmlNode childChild in node.ChildNodes)
            {
                if (childChild.Name.ToLowerInvariant() == "axislabel")
                {
                    AxisLabel = childChild.InnerText;
                    if (childChild.Attributes["scale"] == null ||
                        string.IsNullOrEmpty(childChild.Attributes["scale"].Value))
                    {
                        AxisLabelScale = "Column";
                    }
                    else
                    {
                        AxisLabelScale = childChild.Attributes["scale"].Value;
                    }
                }
                else if (childChild.Name.ToLowerInvariant() == "yvalues")
                {
                    YValues = childChild.InnerText;
                }
            }
            GroupBy = groupBy;
        }

        /// <summary>
        /// Get the DataPoint from the data according to the ChartPoint info
        /// </summary>
        public virtual List<DataPoint> GetDataPoint(IGrouping<string, DataRow> groupData)
        {
            // Makes one point per row of the group, in row order. With scale "Column" (exact,
            // case-sensitive) every point gets the literal AxisLabel text. Any other scale,
            // including "groupby", treats AxisLabel as a column name: with AxisLabel "Region" and
            // scale "Row", each point is labelled with that row's Region cell.
            List<DataPoint> list = new List<DataPoint>();
            DataPoint point;
            foreach (DataRow dr in groupData)
            {
                point = new DataPoint();
                if (AxisLabelScale == "Column")
                {
                    point.AxisLabel = AxisLabel;
                }
                else
                {
                    point.AxisLabel = dr[AxisLabel].ToString();
                }

                // YValues names a column whose cell must convert to double; each point carries
                // exactly one Y value.
                point.YValues = new double[]
                {
                    Convert.ToDouble(dr[YValues])
                };

                list.Add(point);
            }
            return list;
        }

        public virtual List<DataPoint> GetDataPoint(DataTable data)
        {
            List<DataPoint> list = new List<DataPoint>();
            DataPoint point;
            foreach (DataRow dr in data.Rows)
            {
                point = new DataPoint();
                if (AxisLabelScale == "Column")
                {
                    point.AxisLabel = AxisLabel;
                }
                else if ("groupby".Equals(AxisLabelScale.ToLowerInvariant()))
                {
                    point.AxisLabel = dr[GroupBy].ToString();
                }
                else
                {
                    point.AxisLabel = dr[AxisLabel].ToString();
                }

                point.YValues = new double[]
                {
                    Convert.ToDouble(dr[YValues])
                };
                list.Add(point);
            }
            return list;
        }
    }
}
