/*
 * Builds a chart image from a DataTable using an XML chart definition and returns an HTML img tag
 * for the PNG it writes to disk. FormatData loads the definition into the shared document field
 * through ParseXMLToChart, and every later XPath query reads that field, so the load must come
 * first. When a data node with id pagecountgraph exists, CreatPageCountSeries builds points per
 * row and date column, and custom axis labels come from costomlabels. Otherwise series come from
 * group/series nodes, filtered by the session's groups and series lists, with points produced by
 * ChartPoint objects. Both paths add the "Result Chart" area and end in WriteFile.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web.UI.DataVisualization.Charting;
using System.Xml;

using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.Session;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;



namespace Ralmevex.Valronia.Biz.Aggregate
{
    public class ChartFileFormaterImpl : FileFormater
    {
        
        /// <summary>
        /// Holds the most recently loaded chart definition; GetXmlValue, CreateTitle, CreateLegend
        /// and FormatData all query it, so its content is shared by every call on the same
        /// instance.
        /// </summary>
        private XmlDocument document = new XmlDocument();

        /// <summary>
        /// Key read from the system editor in WriteFile to get the configured folder that images go
        /// under.
        /// </summary>
        private const string AGGREGATEGRAPH = "Aggregate.FolderPath"; 
        public override string FormatDataShow(DataTable data, string filepath, string sessionID, IAggregateCondition condition)
        {
            return null;
        }

        public override string FormatData(DataTable data, string fileId, string sessionID, IAggregateCondition condition)
        {
            // Both chart paths read the table's rows and columns, so null data is rejected before
            // any file is loaded.
            if (data == null)
            {
                throw new GaiaException("The data of file is null", GaiaError.NullParameter, GaiaLevel.Error);
            }

            // Runs before the title, legend and series names are built, all of which pass through
            // ParseTextLanguage and its langDic lookup.
            this.InitLanguage(sessionID, condition);
            string filepath = this.GetFilePath(fileId);

            // Loads the XML into the document field; the title, legend and all XPath queries below
            // depend on this load happening first.
            Chart chart = this.ParseXMLToChart(filepath);

            chart.Titles.Add(this.CreateTitle());
            chart.Legends.Add(this.CreateLegend());


            //创建pagecount 下的图形 
            XmlNode pagecountNode = document.SelectSingleNode("/aggregate/chartfile/data[@id='pagecountgraph']");
            // This path returns through its own WriteFile, so the group/series path below runs
            // only when no pagecountgraph data node exists.
            if (pagecountNode != null)
            {
                List<Series> series = this.CreatPageCountSeries(data, pagecountNode);

                if (series != null && series.Count > 0)
                {
                    foreach (Series s in series)
                    {
                        chart.Series.Add(s);
                    } 
                }
                // The custom labels below address ChartAreas[0], so this area must already be
                // added before they are created.
                chart.ChartAreas.Add(this.CreateChartArea());

                XmlNode costomlabels = document.SelectSingleNode("/aggregate/chartfile/chartarea/axisx/costomlabels");
                if (costomlabels != null)
                {
                    List<String> dateColumns = Tool.GetDateColumn(data);
                    // Starting at 1 lines the first label range up with the XValue of 1 that
                    // CreatPageCountSeries gives its first point.
                    int start = 1;
                    
                    //自定义的时间轴条数
                    string offset =GetNodeValue(costomlabels, "offset"); 
                    // i is the width of each label range in X units: the row count when offset is
                    // "row", otherwise the date column count. With 3 rows and offset "row", labels
                    // span 1 to 4, 4 to 7, and so on.
                    int i = data.Rows.Count;
                    if (!"row".Equals(offset))
                    {
                        i = dateColumns.Count;
                    }

                    //自定义的标签与时间轴的循环绑定
                    string loopby = this.GetNodeValue(costomlabels, "loopby");
                    string labelWithloopby = this.GetNodeValue(costomlabels, "name");
                    // The name may join column names with '+'; each part is looked up per row
                    // below.
                    List<string> lableColumns = labelWithloopby.Split('+').ToList<string>();
                    // Date mode adds one label per date column; any other loopby value adds one
                    // label per row.
                    if ("column.{date}".Equals(loopby))
                    {
                        chart.ChartAreas[0].AxisX.LabelStyle.Angle = -45;

                        foreach (string date in dateColumns)
                        {
                            chart.ChartAreas[0].AxisX.CustomLabels.Add(start, start + i, date, 1, LabelMarkStyle.None);
                            start += i;
                        }
                    }
                    else
                    {
                        foreach (DataRow row in data.Rows)
                        {
                            string lable = string.Empty;
                            // With two or more parts, the first two are read from the row and
                            // shown as "first(second)"; a part that is not a column stays as
                            // literal text, so "code+units" with code "A1" and no units column
                            // gives "A1(units)". Parts after the second are ignored.
                            if (lableColumns.Count >1)
                            {
                                lable= string.Format("{0}({1})", this.GetDataRowValue(row, lableColumns[0]), this.GetDataRowValue(row, lableColumns[1]));
                            }
                            else 
                            {
                                // A single part is appended to the empty string as it stands, so
                                // the label is the literal name text, not a row value.
                                lable = lableColumns.Aggregate<string, string>(lable, (current, s) => current + s);
                            }
                            chart.ChartAreas[0].AxisX.CustomLabels.Add(start, start + i, lable, 1, LabelMarkStyle.None);
                            start += i;
                        }
                    }
                }
                return this.WriteFile(chart);
            }


            XmlNodeList nodelist = document.SelectNodes("/aggregate/chartfile/data/group");
            // The session supplies GroupBy for each ChartPoint, plus the groups and series names
            // to draw; the casts throw if a stored property has another type.
            ISession session = SessionFactory.GetInstance().GetComponent().GetSession(sessionID);
            string str = (string)session.GetProperty("GroupBy");
            List<string> groups = (List<string>)session.GetProperty("groups");
            List<string> seriesList = (List<string>)session.GetProperty("series");

            if (nodelist != null)
            {
                foreach (XmlNode group in nodelist)
                {
                    // A group is drawn only if its name attribute is in the session's groups list;
                    // a null list hides every group.
                    if (this.ShowSeriesGroup(group, groups))
                    {
                        XmlNodeList seriesGroup = group.SelectNodes("series");
                        if (seriesGroup != null)
                        {
                            string chartType = string.Empty;
                            // The chart type is read only from the first series node and applied
                            // to every series in the group.
                            foreach (XmlNode node in seriesGroup[0].ChildNodes)
                            {
                                if (node.Name.ToLowerInvariant() == "charttype")
                                {
                                    chartType = node.InnerText;
                                }
                            }

                            for (int i = 0; i < seriesGroup.Count; i++)
                            {
                                XmlNode name = seriesGroup[i].SelectSingleNode("name");
                                if (name != null && !string.IsNullOrEmpty(name.InnerText))
                                {
                                    // A group holding a single series draws it even when its name
                                    // is missing from the session's series list.
                                    if (this.ShowSeries(seriesList, name.InnerText) || seriesGroup.Count == 1)
                                    {
                                         List<ChartPoint> chartPoints = this.GetChartPoints(seriesGroup[i], str);
                                        // FindAll returns a separate list, so inserting into
                                        // chartPoints while looping is allowed; each RegexPoint's
                                        // expanded points, built from the table's columns, go just
                                        // before it, and the RegexPoint itself remains in the
                                        // list.
                                        foreach (RegexPoint re in from p in chartPoints.FindAll(new Predicate<ChartPoint>(p=>p is RegexPoint)) select p as RegexPoint)
                                        {
                                            chartPoints.InsertRange(chartPoints.IndexOf(re), re.GetChartPoint(data.Columns));
                                        }

                                        chart.Series.Add(this.CreateSeries(chartType, name.InnerText, data, chartPoints));
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Adds the area named "Result Chart" that CreateSeries binds every series to by name.
            chart.ChartAreas.Add(this.CreateChartArea());
            return this.WriteFile(chart);
        }

        /// <summary>
        /// Returns the named child's inner text, or an empty string when the node or child is
        /// missing, so callers can compare the result without null checks.
        /// </summary>
        private string GetNodeValue(XmlNode costomlabels, string name)
        {
            if (costomlabels != null && costomlabels.SelectSingleNode(name)!=null)
            {
                return costomlabels.SelectSingleNode(name).InnerText;
            }
            return string.Empty;
        }

        /// <summary>
        /// 根据pagecount节点创建series
        /// </summary>
        /// <param name="data"></param>
        /// <param name="pagecount"></param>
        /// <returns></returns>
        private List<Series> CreatPageCountSeries(DataTable data, XmlNode pagecount)
        {
            List<Series> listSeries = new List<Series>();

            // Default when the pagecount node has no loopby attribute; any value other than "row"
            // takes the date-first branch below.
            string loopby = "column.{date}";
            if (pagecount.Attributes != null && pagecount.Attributes["loopby"] != null)
            {
                loopby = pagecount.Attributes["loopby"].Value;
            }
            
            List<String> dateColumns = Tool.GetDateColumn(data);

            //查找出全部 serice 节点
            XmlNodeList seriesNodes = pagecount.SelectNodes("group/series");
            if (seriesNodes != null && seriesNodes.Count > 0)
            {
                // Each group/series node under the pagecount node becomes one chart series.
                List<ChartSeries> charts = seriesNodes.Cast<XmlNode>().Select(node => new ChartSeries(node)).ToList();
                


                foreach (ChartSeries chartSeries in charts)
                {
                    // start restarts at 1 for every series, so points of different series share X
                    // positions and stack on each other in a StackedColumn chart.
                    int start = 1;

                    //创建图形
                    Series series = new Series() { Name = ParseTextLanguage(chartSeries.Name) };
                    SeriesChartType type = SeriesChartType.StackedColumn;
                    // A missing or unrecognised type falls back to StackedColumn.
                    if (!Enum.TryParse<SeriesChartType>(chartSeries.Type, true, out type))
                    {
                        type = SeriesChartType.StackedColumn;
                    }
                    series.ChartType = type;

                    //颜色
                    ColorConverter colorConvert = new ColorConverter();
                    // Parses the colour text as a colour name or value; a null result leaves the
                    // series on the palette colour.
                    object colorObj=colorConvert.ConvertFromString(chartSeries.Color);
                    if (colorObj != null )
                    {
                        series.Color = (System.Drawing.Color)colorObj;
                    }
                    
                    // A series without a point node has no data points to add.
                    if (chartSeries.Point == null)
                    {
                        listSeries.Add(series);
                        continue;
                    }

                    // Row-first order: for each row, one point per date column. With 2 rows and 3
                    // date columns, row 1 takes X 1 to 3 and row 2 takes X 4 to 6.
                    if ("row".Equals(loopby)) {

                        foreach (DataRow data_row in data.Rows)
                        {
                            if (dateColumns != null && dateColumns.Count > 0)
                            {
                                foreach (string date in dateColumns)
                                {
                                    string axisLable = chartSeries.Point.AxisLabel;
                                    // The "column.{date}" placeholder is replaced with the current
                                    // date column name, so each point's label and Y column follow
                                    // that date.
                                    if (axisLable.Contains("column.{date}"))
                                    {
                                        axisLable = axisLable.Replace("column.{date}", date);
                                    }

                                    string yValues = chartSeries.Point.YValues;
                                    if (yValues.Contains("column.{date}"))
                                    {
                                        yValues = chartSeries.Point.YValues.Replace("column.{date}", date);
                                    }

                                    // The axis label is the substituted text itself, not a row
                                    // value; only the Y value is read from the row.
                                    DataPoint point = new DataPoint() { AxisLabel = axisLable, LabelAngle = -90, YValues = this.GetDataRowDoubleValues(data_row, yValues), XValue = start };
                                    series.Points.Add(point);
                                    start++;
                                }
                            }
                            
                        }
                    }
                    else
                    {
                        // Date-first order: for each date column, one point per row. With 2 rows
                        // and 3 date columns, the first date takes X 1 to 2, the second 3 to 4,
                        // the third 5 to 6.
                        if (dateColumns != null && dateColumns.Count > 0)
                        {
                            foreach (string date in dateColumns)
                            {
                                //处理label的多列
                                List<string> lableColumns = chartSeries.Point.AxisLabel.Split('+').ToList<string>();

                                string yValues = chartSeries.Point.YValues;
                                if (yValues.Contains("column.{date}"))
                                {
                                    yValues = chartSeries.Point.YValues.Replace("column.{date}", date);
                                }

                                foreach(DataRow data_row in data.Rows){
                                    
                                    DataPoint point = new DataPoint();
                                    if (lableColumns.Count > 1)
                                    {
                                        point.AxisLabel = string.Format("{0}({1})", this.GetDataRowValue(data_row, lableColumns[0]), this.GetDataRowValue(data_row, lableColumns[1]));
                                    }
                                    else
                                    {
                                        // A single label part is appended to the new point's label
                                        // as it stands, so the label is the literal text, not a
                                        // row value.
                                        point.AxisLabel = lableColumns.Aggregate<string, string>(point.AxisLabel, (current, a) => current + a);
                                    }

                                    point.LabelAngle = 90;
                                    point.YValues = this.GetDataRowDoubleValues(data_row, yValues);
                                    point.XValue = start;
                                    series.Points.Add(point);
                                    start++;
                                }
                            }
                        }
                    }
                    listSeries.Add(series);
                }
            }
            return listSeries;
        }

        /// <summary>
        /// Returns the row's value for the column named key, or key itself when there is no such
        /// column, so plain text passes through as a literal label.
        /// </summary>
        private string GetDataRowValue(DataRow dataRow, string key)
        {
            if (dataRow != null && dataRow.Table.Columns.Contains(key))
            {
                return dataRow[key].ToString();
            }
            return key;
        }

        /// <summary>
        /// 处理XmlPoint的内容转化为dataPoint
        /// </summary>
        /// <param name="dataRow"></param>
        /// <param name="yValueColumn"></param>
        /// <returns></returns>
        private double[] GetDataRowDoubleValues(DataRow dataRow, string yValueColumn)
        {
            // A missing column, a DBNull (empty string) or unparsable text all give 0, so every
            // point gets exactly one Y value; parsing uses the current culture.
            double doubleValue = 0;
                if (dataRow != null && dataRow.Table.Columns.Contains(yValueColumn))
                {
                    Double.TryParse(dataRow[yValueColumn].ToString(), out doubleValue);
                }
                return new double[] { doubleValue };
        }

        private bool ShowSeries(List<string> seriesList, string name)
        {
            // A null list hides every series.
            return seriesList != null && seriesList.Contains(name);
        }

        private bool ShowSeriesGroup(XmlNode seriesGroup, List<string> groupsList)
        {
            bool show = false;
            // Group nodes without a name attribute are never shown.
            if (groupsList != null && seriesGroup.Attributes != null && seriesGroup.Attributes["name"] != null && groupsList.Contains(seriesGroup.Attributes["name"].Value))
            {
                show = true;
            }
            return show;
        }

        /// <summary>
        /// Counts a node as visible unless its visible child reads "false" or "0", ignoring case; a
        /// null node or a missing child counts as visible.
        /// </summary>
        private bool IsVisible(XmlNode xmlNode)
        {
            bool visible = true;
            if (xmlNode != null)
            {
                XmlNode visibleNode = xmlNode.SelectSingleNode("visible");
                if(visibleNode != null)
                {
                    if ("false".Equals(visibleNode.InnerText,StringComparison.CurrentCultureIgnoreCase) || "0".Equals(visibleNode.InnerText, StringComparison.CurrentCultureIgnoreCase))
                    {
                        visible = false;
                    } 
                }
            }
            return visible;
        }

        /// <summary>
        /// A type attribute of "RegexPoint" gives a RegexPoint; a missing, empty or any other type
        /// gives a ChartPoint bound to groupBy. A null node returns null instead of a list.
        /// </summary>
        private List<ChartPoint> GetChartPoints(XmlNode xmlNode, string groupBy)
        {
            if (xmlNode == null)
            {
                return null;
            }

            XmlNodeList pointsNode = xmlNode.SelectNodes("point");
            List<ChartPoint> list = new List<ChartPoint>();
            foreach (XmlNode pointNode in pointsNode)
            {
                ChartPoint point = null;
                if (pointNode.Attributes["type"] == null || string.IsNullOrEmpty(pointNode.Attributes["type"].Value))
                {
                    point = new ChartPoint(pointNode, groupBy);
                }
                else if (pointNode.Attributes["type"].Value == "RegexPoint")
                {
                    point = new RegexPoint(pointNode);
                }
                else if (pointNode.Attributes["type"].Value == "ChartPoint")
                {
                    point = new ChartPoint(pointNode, groupBy);
                }
                else
                {
                    point = new ChartPoint(pointNode, groupBy);
                }
                list.Add(point);
            }
            return list;
        }

        private Series CreateSeries(string chartType, string seriesName, DataTable data, List<ChartPoint> chartPoints)
        {
            Series series = new Series();
            // The chart type name must match a SeriesChartType name ignoring case, or
            // CreateChartType throws.
            series.ChartType = this.CreateChartType(chartType);
            string str = string.Empty;


            series.Name = this.ParseTextLanguage(seriesName);

            Random rand = new Random();
            Thread.Sleep(15);
            series.IsValueShownAsLabel = false;
            series.BorderWidth = 2;

            // These custom attributes affect only chart types that support them, such as column
            // and pie charts.
            series["DrawingStyle"] = "Cylinder";
            series["PieDrawingStyle"] = "SoftEdge";

            // Each ChartPoint turns the whole table into zero or more data points; a null result
            // adds nothing.
            foreach (ChartPoint point in chartPoints)
            {
                List<DataPoint> dataPoints = point.GetDataPoint(data);
                if (dataPoints != null)
                {
                    foreach (DataPoint dataPoint in dataPoints)
                    {
                        series.Points.Add(dataPoint);
                    }
                }
            }

            // Must match the name set in CreateChartArea, or the series has no area to draw in.
            series.ChartArea = "Result Chart";
            return series;
        }

        public override string FormatData(DataTable data, List<ColumnView> list, string sessionid, IAggregateCondition condition)
        {
            return string.Empty;
        }

        /// <summary>
        /// Loads its own local document instead of the shared field, reads points from
        /// data/series/point and builds them without a groupBy value.
        /// </summary>
        private List<ChartPoint> GetChartPoints(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                throw new GaiaException("The file is null", GaiaError.NullParameter, GaiaLevel.Error);
            }
            if (!File.Exists(filePath))
            {
                throw new GaiaException("The file does not exist", GaiaError.NullParameter, GaiaLevel.Error);
            }
            XmlDocument document = new XmlDocument();
            document.Load(filePath);
            XmlNodeList pointsNode = document.SelectNodes("/aggregate/chartfile/data/series/point");
            List<ChartPoint> list = new List<ChartPoint>();
            foreach (XmlNode pointNode in pointsNode)
            {
                ChartPoint point = null;
                if (pointNode.Attributes["type"] == null || string.IsNullOrEmpty(pointNode.Attributes["type"].Value))
                {
                    point = new ChartPoint(pointNode);
                }
                else if (pointNode.Attributes["type"].Value == "RegexPoint")
                {
                    point = new RegexPoint(pointNode);
                }
                else if (pointNode.Attributes["type"].Value == "ChartPoint")
                {
                    point = new ChartPoint(pointNode);
                }
                else
                {
                    point = new ChartPoint(pointNode);
                }
                list.Add(point);
            }
            return list;
        }

        /// <summary>
        /// Width and height default to 700 and 300 when their nodes are missing or empty;
        /// non-numeric text makes int.Parse throw. Loading replaces whatever the document field
        /// held.
        /// </summary>
        private Chart ParseXMLToChart(string filepath)
        {
            if (string.IsNullOrEmpty(filepath))
            {
                throw new GaiaException("The file is null", GaiaError.NullParameter, GaiaLevel.Error);
            }
            if (!File.Exists(filepath))
            {
                throw new GaiaException("The file does not exist", GaiaError.NullParameter, GaiaLevel.Error);
            }
            this.document.Load(filepath);
            return new Chart
            {
                Width = (this.GetXmlValue("/aggregate/chartfile/chart/width") == null) ? 700 : int.Parse(this.GetXmlValue("/aggregate/chartfile/chart/width")),
                Height = (this.GetXmlValue("/aggregate/chartfile/chart/height") == null) ? 300 : int.Parse(this.GetXmlValue("/aggregate/chartfile/chart/height")),
                BackColor = Color.FromArgb(211, 223, 240),
                BorderlineDashStyle = ChartDashStyle.Solid,
                BackSecondaryColor = Color.White,
                BackGradientStyle = GradientStyle.TopBottom,
                BorderlineWidth = 1,
                Palette = ChartColorPalette.BrightPastel,
                BorderlineColor = Color.FromArgb(26, 59, 105),
                RenderType = RenderType.BinaryStreaming,
                BorderSkin = { SkinStyle = BorderSkinStyle.Emboss },
                AntiAliasing = AntiAliasingStyles.All,
                TextAntiAliasingQuality = TextAntiAliasingQuality.Normal
            };
        }

        /// <summary>
        /// With a configured folder "charts", the file goes under AbsPath/charts/AggImg and the
        /// returned tag points at "../charts/AggImg/" plus the file name.
        /// </summary>
        private string WriteFile(Chart chart)
        {
            //动态获取文件夹目录 {Default.config value
            string aggregateGraphPath = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue(AGGREGATEGRAPH).GetSystemConfigValue();

            //动态拼接服务器是绝对目录 ｛监控配置的目录+/AggImg}
            string serverPath = aggregateGraphPath + "/AggImg";
          
            //动态通过之对对路径加上之对目录
            string strAbslolute = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"),serverPath);
             
            //如果动态获取到的绝对路径没有，要手动创建
            if (!Directory.Exists(strAbslolute))
            {
                Directory.CreateDirectory(strAbslolute);
            }

            //href= "../" +之对文件夹  + ／AggImg/ fileName
            string href = "../"+ aggregateGraphPath + "/AggImg/";

            // A new GUID name per call keeps each chart image in its own file.
            string fileName = Guid.NewGuid().ToString() + ".png";         
            string pathString = Path.Combine(strAbslolute, fileName);

            if (chart != null)
            {
                try
                {
                    MemoryStream stream = new MemoryStream();
                    chart.SaveImage(stream);
                    byte[] buffer = stream.GetBuffer();
                    File.WriteAllBytes(pathString, buffer);
                    return "<img src='" + href + fileName + "' /img>";
                }
                catch (Exception)
                {
                    throw;
                }
            }
            // A null chart writes no file and yields an empty string, although the folder may
            // already have been created.
            return string.Empty;
        }

        /// <summary>
        /// The title text is translated through ParseTextLanguage; a missing or empty title node
        /// gives a null text.
        /// </summary>
        private Title CreateTitle()
        {
            Title title = new Title();
            string xmlValue = this.GetXmlValue("/aggregate/chartfile/title/text");
            title.Text = this.ParseTextLanguage(xmlValue);
            title.ShadowColor = Color.FromArgb(0x20, 0, 0, 0);
            title.Font = new Font("Trebuchet MS", 14f, FontStyle.Bold);
            title.ShadowOffset = 3;
            title.ForeColor = Color.FromArgb(0x1a, 0x3b, 0x69);
            return title;
        }

        private Legend CreateLegend()
        {
            Legend legend = new Legend();
            // GetXmlValue returns null when the node is missing or empty, and ParseTextLanguage
            // passes null through unchanged.
            string xmlValue = this.GetXmlValue("/chartfile/legend/name");
            legend.Name = this.ParseTextLanguage(xmlValue);
            legend.Docking = Docking.Top;
            legend.Alignment = StringAlignment.Center;
            legend.BackColor = Color.Transparent;
            legend.Font = new Font(new FontFamily("Trebuchet MS"), 9f);
            legend.LegendStyle = LegendStyle.Row;
            return legend;
        }

        /// <summary>
        /// Names the series after the group key, gives it a random colour from a new Random created
        /// on each call, and adds points built from that group's rows only.
        /// </summary>
        private Series CreateSeries(string chartType, IGrouping<string, DataRow> groupData, List<ChartPoint> chartPoints)
        {
            Series series = new Series();
            series.ChartType = this.CreateChartType(chartType);
            string str = string.Empty;
            series.Name = groupData.Key;
            Random rand = new Random();
            series.Color = Color.FromArgb(rand.Next(0xff), rand.Next(0xff), rand.Next(0xff));
            Thread.Sleep(15);
            series.IsValueShownAsLabel = false;
            series.BorderWidth = 2;
            series["DrawingStyle"] = "Cylinder";
            series["PieDrawingStyle"] = "SoftEdge";
            foreach (ChartPoint point in chartPoints)
            {
                List<DataPoint> dataPoints = point.GetDataPoint(groupData);
                if (dataPoints != null)
                {
                    foreach (DataPoint dataPoint in dataPoints)
                    {
                        series.Points.Add(dataPoint);
                    }
                }
            }
            series.ChartArea = "Result Chart";
            return series;
        }

        /// <summary>
        /// The name "Result Chart" is what CreateSeries assigns, so the two must stay equal.
        /// </summary>
        private ChartArea CreateChartArea()
        {
            ChartArea chartArea = new ChartArea {
                Name = "Result Chart",
                BackColor = Color.Transparent,
                AxisX = {
                    IsLabelAutoFit = false
                },
                AxisY = {
                    IsLabelAutoFit = false
                }
            };
            chartArea.AxisX.LabelStyle.Font = new Font("Verdana,Arial,Helvetica,sans-serif", 8f, FontStyle.Regular);
            chartArea.AxisY.LabelStyle.Font = new Font("Verdana,Arial,Helvetica,sans-serif", 8f, FontStyle.Regular);
            chartArea.AxisY.LineColor = Color.FromArgb(0x40, 0x40, 0x40, 0x40);
            chartArea.AxisX.LineColor = Color.FromArgb(0x40, 0x40, 0x40, 0x40);
            chartArea.AxisY.MajorGrid.LineColor = Color.FromArgb(0x40, 0x40, 0x40, 0x40);
            chartArea.AxisX.MajorGrid.LineColor = Color.FromArgb(0x40, 0x40, 0x40, 0x40);

            //Interval设置为1,不用第二次循环也能画出横向坐标轴
            chartArea.AxisX.Interval = 1;   
            return chartArea;

        }

        /// <summary>
        /// Only the first match is used; a missing node or empty text returns null, which callers
        /// treat as "use default".
        /// </summary>
        private string GetXmlValue(string path)
        {
            XmlNodeList xmlNodeList = this.document.SelectNodes(path);
            if (xmlNodeList.Count == 0 || string.IsNullOrEmpty(xmlNodeList[0].InnerText))
            {
                return null;
            }
            return xmlNodeList[0].InnerText;
        }

        /// <summary>
        /// Looks the text up in langDic; empty, null or unknown text is returned unchanged.
        /// </summary>
        private string ParseTextLanguage(string text)
        {
            string str;
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            if (this.langDic.TryGetValue(text, out str))
            {
                return str;
            }
            return text;
        }

        /// <summary>
        /// Matches the value against every SeriesChartType name ignoring case, so "line" gives
        /// Line; no match throws a fatal GaiaException, and a null value fails on ToUpperInvariant.
        /// </summary>
        private SeriesChartType CreateChartType(string value)
        {
            foreach (SeriesChartType type in from chartType in Enum.GetValues(typeof(SeriesChartType)).Cast<SeriesChartType>()
                where value.ToUpperInvariant() == Enum.GetName(typeof(SeriesChartType), chartType).ToUpperInvariant()
                select chartType)
            {
                return type;
            }
            throw new GaiaException(value + "is Not Supported Type", GaiaError.IlleChartType, GaiaLevel.Fatal);
        }

        
    }
}
