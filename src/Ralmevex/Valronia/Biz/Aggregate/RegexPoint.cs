/*
 * A chart point defined by a regular expression instead of a fixed column. GetChartPoint expands
 * it into one ordinary ChartPoint for each table column whose name matches the pattern.
 */
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Web.UI.DataVisualization.Charting;
using System.Linq;
using System.Xml;

namespace Ralmevex.Valronia.Biz.Aggregate
{
    public class RegexPoint : ChartPoint
    {
        private string pattern;

        public RegexPoint(XmlNode node) : base(node)
        {
            // If the node has no Pattern attribute, the indexer returns null and reading Value
            // throws NullReferenceException.
            this.pattern = node.Attributes["Pattern"].Value;
        }

        public List<ChartPoint> GetChartPoint(DataColumnCollection columns)
        {
            var points = new List<ChartPoint>();

            foreach (DataColumn datacolumn in columns)
            {
                if (Regex.IsMatch(datacolumn.ColumnName, this.pattern))
                {
                    // The column name serves as both the axis label and the YValues reference, and
                    // every generated point copies this point's AxisLabelScale.
                    var chartPoint = new ChartPoint { AxisLabel = datacolumn.ColumnName, YValues = datacolumn.ColumnName, AxisLabelScale = AxisLabelScale };
                    points.Add(chartPoint);
                }
            }

            return points;
        }

        public override List<DataPoint> GetDataPoint(IGrouping<string, DataRow> groupData)
        {          
            // Returns null for any group, so code that calls this override gets no data points
            // from it.
            return null;
        }
    }
}
