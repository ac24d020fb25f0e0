/*
 * Renders a column chart as an image file and returns an HTML img tag that points at it. Transform
 * builds a Chart with fixed styling, adds a title and legend, then one column series per name in
 * graphCol.Value, and finally the "Result" chart area. CreateSeries reads each point's value from
 * the row column named after the series and its label through the row's aggType field. WriteFile
 * saves the rendered bytes under a folder taken from configuration and builds the tag.
 * ParseGraphCol turns a delimited string into the key-to-column-list map whose entries have the
 * shape Transform takes as graphCol.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.DataVisualization.Charting;
using System.IO;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System.Data;
using System.Drawing;
using Ralmevex.Valronia.Biz.Common.Setting;

namespace Ralmevex.Valronia.Biz.Aggregate
{
    /// <summary>
    /// Holds no per-call state; each Transform call builds a new Chart, so repeated calls do not
    /// affect one another.
    /// </summary>
    public class ChartTransformer
    {
        /// <summary>
        /// Eleven rows are defined, but Transform only picks indexes 0 to 9 through count % 10.
        /// </summary>
        private int[,] COLORSET = {
                                      {255, 128, 128},
                                      {255, 255, 128},
                                      {128, 255, 128},
                                      {0, 255, 128},
                                      {128, 255, 255},
                                      {0, 128, 255},
                                      {255, 128, 192},
                                      {255, 128, 255},
                                      {255, 0, 0},
                                      {0, 255, 0},
                                      {0, 0, 255}
                                  };
        /// <summary>
        /// Configuration key for the site-relative folder; its value is used both for the file path
        /// on disk and for the image URL.
        /// </summary>
        private const  string AGGREGATEGRAPH = "Aggregate.FolderPath";

        /// <summary>
        /// 	转换
        /// </summary>
        /// <param name="data">数据集</param>
        /// <param name="graphCol">GRAPH列对值</param>
        /// <param name="dic">字典</param>
        /// <param name="sessionId">会话ID</param>
        /// <returns>转换值</returns>
       public string Transform(System.Data.DataTable data, KeyValuePair<string, List<string>> graphCol, Dictionary<string, string> dic, string sessionId)
       {
           // Every chart gets the same 700 by 300 size and styling; only the series differ between
           // calls.
           System.Web.UI.DataVisualization.Charting.Chart chart =
               new System.Web.UI.DataVisualization.Charting.Chart()
               {
                   Width = 700,
                   Height = 300,
                   BackColor = System.Drawing.Color.FromArgb(211, 223, 240),
                   BorderlineDashStyle = System.Web.UI.DataVisualization.Charting.ChartDashStyle.Solid,
                   BackSecondaryColor = System.Drawing.Color.White,
                   BackGradientStyle = System.Web.UI.DataVisualization.Charting.GradientStyle.TopBottom,
                   BorderlineWidth = 1,
                   Palette = System.Web.UI.DataVisualization.Charting.ChartColorPalette.BrightPastel,
                   BorderlineColor = System.Drawing.Color.FromArgb(26, 59, 105),
                   RenderType = System.Web.UI.DataVisualization.Charting.RenderType.BinaryStreaming,
                   BorderSkin =
                   {
                       SkinStyle = System.Web.UI.DataVisualization.Charting.BorderSkinStyle.Emboss
                   },
                   AntiAliasing = System.Web.UI.DataVisualization.Charting.AntiAliasingStyles.All,
                   TextAntiAliasingQuality = System.Web.UI.DataVisualization.Charting.TextAntiAliasingQuality.Normal
               };

           // The title text is empty, so the title keeps its style but shows no words.
           chart.Titles.Add(this.CreateTitle());
           chart.Legends.Add(this.CreateLegend());
           // count picks the color row: the first series uses row 0, the third row 2, and the
           // eleventh wraps back to row 0 because 10 % 10 = 0.
           int count = 0;
           // An empty graphCol.Value gives a chart with no series, which is still rendered and
           // written as an image.
           foreach (string str in graphCol.Value)
           {
               // Series colors repeat after ten series because of count % 10.
               chart.Series.Add(this.CreateSeries(data, dic, System.Web.UI.DataVisualization.Charting.SeriesChartType.Column, str, graphCol.Key, count % 10));
               count++;
           }

           // The area is named "Result", the name every series sets as its ChartArea.
           chart.ChartAreas.Add(this.CreateChartArea());
           // The caller gets the img tag markup, not the file path.
           return this.WriteFile(chart);
       }


        #region ... Create ...
       /// <summary>
       /// 创建标题
       /// </summary>
       /// <returns>标题信息</returns>
       public Title CreateTitle()
       {
           System.Web.UI.DataVisualization.Charting.Title title = new System.Web.UI.DataVisualization.Charting.Title()
           {
               Text = string.Empty,
               ShadowColor = System.Drawing.Color.FromArgb(32, 0, 0, 0),
               Font = new System.Drawing.Font("Trebuchet MS", 14, System.Drawing.FontStyle.Bold),
               ShadowOffset = 3,
               ForeColor = System.Drawing.Color.FromArgb(26, 59, 105),
           };
           return title;
       }
        
       /// <summary>
       /// 创建说明
       /// </summary>
       /// <returns>说明信息</returns>
       public Legend CreateLegend()
       {
           // Docked at the bottom with a row layout, so legend entries run side by side under the
           // plot.
           Legend legend = new Legend()
           {
               Name = "Result Chart",
               Docking = System.Web.UI.DataVisualization.Charting.Docking.Bottom,
               Alignment = System.Drawing.StringAlignment.Center,
               BackColor = System.Drawing.Color.Transparent,
               Font = new System.Drawing.Font(new System.Drawing.FontFamily("Trebuchet MS"), 9),
               LegendStyle = System.Web.UI.DataVisualization.Charting.LegendStyle.Row
           };
           return legend;
       }
        
       /// <summary>
       /// 创建序列
       /// </summary>
       /// <param name="data">数据集</param>
       /// <param name="dic">字典</param>
       /// <param name="chartType">图标类型</param>
       /// <param name="seriesName">序列名称</param>
       /// <param name="colname">列名</param>
       /// <param name="rgb">色板</param>
       /// <returns>序列信息</returns>
       public System.Web.UI.DataVisualization.Charting.Series CreateSeries(System.Data.DataTable data, Dictionary<string, string> dic, SeriesChartType chartType, string seriesName, string colname, int rgb)
       {
           Series series = new Series();
           string temp = string.Empty;
           // The series name is translated when the dictionary has an entry; two series with the
           // same translated name make the chart collection throw.
           if (dic.TryGetValue(seriesName, out temp))
           {
               series.Name = temp;
           }
           else
           {
               series.Name = seriesName;
           }

           // Each column shows its numeric value as a label.
           series.IsValueShownAsLabel = true;

           // rgb must be 0 to 10 or the array index throws; for rgb 2 the color is (128, 255,
           // 128), a light green.
           series.Color = System.Drawing.Color.FromArgb(COLORSET[rgb, 0], COLORSET[rgb, 1], COLORSET[rgb, 2]);

           series.ChartType = chartType;

           series.BorderWidth = 2;
           // These custom attributes are set by string key; PieDrawingStyle is read only by
           // pie-type charts, so with the Column type only DrawingStyle takes effect.
           series["DrawingStyle"] = "Cylinder";
           series["PieDrawingStyle"] = "SoftEdge";

           DataPoint point;
           double yValue;
           string col;
           // One point per row, in table order, so X-axis categories follow the row order; an
           // empty table gives a series with no points.
           foreach (System.Data.DataRow row in data.Rows)
           {
               // Reset for every row so a value from the previous row is never carried over.
               yValue = 0;

               try
               {
                   // Values that do not parse, including DBNull, are plotted as 0.
                   yValue = double.Parse(row[seriesName].ToString());
               }
               catch (Exception)
               {
                   yValue = 0;
               }

               // Each row's aggType field names the column that gives that point's axis label.
               col = row["aggType"].ToString();

               // The table needs an aggType column and every column it names, or the DataRow
               // indexer throws.
               point = new DataPoint()
               {
                   AxisLabel = row[col].ToString(),
                   YValues = new double[] { yValue }
               };

               series.Points.Add(point);
           }

           // Must equal the area name set in CreateChartArea, or the chart cannot place the
           // series.
           series.ChartArea = "Result";
           return series;
       }

       /// <summary>
       /// 创建图表区域
       /// </summary>
       /// <returns>图表区域</returns>
       public ChartArea CreateChartArea()
       {
           ChartArea area = new ChartArea();
           area.Name = "Result";
           area.BackColor = System.Drawing.Color.Transparent;
           // Auto-fit is off, so axis labels keep the 8-point font below instead of being resized.
           area.AxisX.IsLabelAutoFit = false;
           area.AxisY.IsLabelAutoFit = false;
           area.AxisX.LabelStyle.Font = new System.Drawing.Font("Verdana,Arial,Helvetica,sans-serif", 8F, System.Drawing.FontStyle.Regular);
           area.AxisY.LabelStyle.Font = new System.Drawing.Font("Verdana,Arial,Helvetica,sans-serif", 8F, System.Drawing.FontStyle.Regular);
           // Alpha 64 draws axis and grid lines as a faint translucent gray.
           area.AxisY.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
           area.AxisX.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
           area.AxisY.MajorGrid.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
           area.AxisX.MajorGrid.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
           // An interval of 1 labels every category on the X axis.
           area.AxisX.Interval = 1;
           return area;
       }
       #endregion

       /// <summary>
       /// 写文件
       /// </summary>
       /// <param name="chart"></param>
       /// <returns></returns>
       private string WriteFile(Chart chart)
       {
           
            //获取图片存储住路径
            string relativePath = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue(ChartTransformer.AGGREGATEGRAPH).GetSystemConfigValue();
            // Example: a configured folder "charts" gives "charts/AggImg" on disk and
            // "../charts/AggImg/" in the URL.
            string virtualPath = relativePath + "/AggImg";
            // Path.Combine returns virtualPath alone when it starts with a slash, so the
            // configured folder must be relative for the file to land under Gaia.AbsPath.
            string absolutePath = Path.Combine(Ralmevex.Valronia.Biz.Common.Setting.SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), virtualPath);
            // CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(absolutePath))
            {
                Directory.CreateDirectory(absolutePath);
            }
            // The img src is relative, one level up from the page, while the file is written under
            // Gaia.AbsPath.
            string imageUrlPath = "../" + relativePath + "/AggImg/";
            // A new GUID per image keeps concurrent requests from overwriting each other's files.
            string imageId = System.Guid.NewGuid().ToString() + ".png";
            string absoluteFileName = Path.Combine(absolutePath, imageId);

            string imageStr = string.Empty;
            MemoryStream mStream;
            byte[] bytes;
            // A null chart returns an empty string and writes nothing; Transform itself always
            // passes a chart.
            if (chart != null)
            {
                try
                {
                    // Rendering goes to memory first and the file is written in one call, so a
                    // file appears only after rendering succeeded.
                    mStream = new MemoryStream();
                    chart.SaveImage(mStream);
                    bytes = mStream.ToArray();
                    System.IO.File.WriteAllBytes(absoluteFileName, bytes);
                    // The tag is closed with the literal text "/img>".
                    imageStr = "<img src='" + imageUrlPath + imageId + "' /img>";
                }
                catch (Exception)
                {
                    // The exception is rethrown unchanged, so rendering or write failures reach
                    // the caller of Transform.
                    throw;
                }
            }
            else
            {
                return string.Empty;
            }

            return imageStr;
       }
       #region ... (未测试) ...

       /// <summary>
       /// 分析graph列
       /// </summary>
       /// <param name="graphCol">GRAPH列</param>
       /// <returns>字典对（用于查找字符串）</returns>
       private Dictionary<string, List<string>> ParseGraphCol(string graphCol)
       {
           // Example: "sales|qty,,amt;x" gives one entry, "sales" mapped to ["qty", "amt"]; "x" is
           // skipped because it has no '|'.
           Dictionary<string, List<string>> dic = new Dictionary<string, List<string>>();
           // Expected format is "key|col1,col2;key2|col3"; entries without exactly one '|' or with
           // no columns are skipped, and a repeated key throws in Dictionary.Add.
           string[] subs = graphCol.Split(';');

           string[] split;
           List<string> parts;
           string[] cols;
           foreach (string sub in subs)
           {
               // Empty pieces come from a trailing ';' or from ";;".
               if (!string.IsNullOrEmpty(sub))
               {
                   split = sub.Split('|');
                   parts = new List<string>();

                   // Only the column part is checked for emptiness, so "|a" is accepted with an
                   // empty-string key.
                   if (split.Length == 2 && !string.IsNullOrEmpty(split[1]))
                   {
                       cols = split[1].Split(',');
                       parts.AddRange(cols.Where(m => !string.IsNullOrEmpty(m)));
                       // A column part made only of commas, such as ",,", leaves parts empty and
                       // the entry is dropped.
                       if (parts.Count != 0)
                       {
                           dic.Add(split[0], parts);
                       }
                   }
               }
           }

           return dic;
       }
       #endregion
    }
}
