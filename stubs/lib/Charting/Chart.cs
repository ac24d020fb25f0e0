// Stand-in for System.Web.UI.DataVisualization.Charting (System.Web.DataVisualization.dll), which Mono
// does not ship. Only the members that ChartFileFormaterImpl, ChartTransformer, ChartPoint and
// RegexPoint use. Chart.SaveImage draws the chart as PNG with System.Drawing: background, titles,
// axes with labels, columns (side by side or stacked), bars, lines or a pie, value labels and legend.
namespace System.Web.UI.DataVisualization.Charting
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Globalization;
    using System.IO;
    using System.Linq;

    public enum ChartDashStyle { NotSet, Dash, DashDot, DashDotDot, Dot, Solid }

    public enum GradientStyle { None, LeftRight, TopBottom, Center, DiagonalLeft, DiagonalRight, HorizontalCenter, VerticalCenter }

    public enum ChartColorPalette { None, Bright, Grayscale, Excel, Light, Pastel, EarthTones, SemiTransparent, Berry, Chocolate, Fire, SeaGreen, BrightPastel }

    public enum RenderType { ImageTag, BinaryStreaming, ImageMap }

    public enum BorderSkinStyle { None, Emboss, Raised, Sunken, FrameThin1, FrameThin2, FrameThin3, FrameThin4, FrameThin5, FrameThin6, FrameTitle1, FrameTitle2, FrameTitle3, FrameTitle4, FrameTitle5, FrameTitle6, FrameTitle7, FrameTitle8 }

    [Flags]
    public enum AntiAliasingStyles { None = 0, Text = 1, Graphics = 2, All = 3 }

    public enum TextAntiAliasingQuality { Normal, High, SystemDefault }

    public enum Docking { Top, Right, Bottom, Left }

    public enum LegendStyle { Column, Row, Table }

    public enum LabelMarkStyle { None, SideMark, LineSideMark, Box }

    public enum SeriesChartType
    {
        Point, FastPoint, Bubble, Line, Spline, StepLine, FastLine, Bar, StackedBar, StackedBar100, Column,
        StackedColumn, StackedColumn100, Area, SplineArea, StackedArea, StackedArea100, Pie, Doughnut, Stock,
        Candlestick, Range, SplineRange, RangeBar, RangeColumn, Radar, Polar, ErrorBar, BoxPlot, Renko,
        ThreeLineBreak, Kagi, PointAndFigure, Funnel, Pyramid
    }

    public class BorderSkin
    {
        public BorderSkinStyle SkinStyle { get; set; }
    }

    public class Title
    {
        public string Text { get; set; }
        public Color ShadowColor { get; set; }
        public Font Font { get; set; }
        public int ShadowOffset { get; set; }
        public Color ForeColor { get; set; }
    }

    public class Legend
    {
        public string Name { get; set; }
        public Docking Docking { get; set; }
        public StringAlignment Alignment { get; set; }
        public Color BackColor { get; set; }
        public Font Font { get; set; }
        public LegendStyle LegendStyle { get; set; }
    }

    public class DataPoint
    {
        public string AxisLabel { get; set; }
        public double[] YValues { get; set; }
        public double XValue { get; set; }
        public int LabelAngle { get; set; }
    }

    public class Series
    {
        private readonly Dictionary<string, string> customProperties = new Dictionary<string, string>();
        private readonly List<DataPoint> points = new List<DataPoint>();

        public string Name { get; set; }
        public bool IsValueShownAsLabel { get; set; }
        public Color Color { get; set; }
        public SeriesChartType ChartType { get; set; }
        public int BorderWidth { get; set; }
        public string ChartArea { get; set; }
        public List<DataPoint> Points { get { return points; } }

        /// <summary>Custom drawing properties such as "DrawingStyle".</summary>
        public string this[string name]
        {
            get { string v; return customProperties.TryGetValue(name, out v) ? v : null; }
            set { customProperties[name] = value; }
        }
    }

    public class LabelStyle
    {
        public Font Font { get; set; }
        public int Angle { get; set; }
    }

    public class Grid
    {
        public Color LineColor { get; set; }
    }

    public class CustomLabel
    {
        public double FromPosition;
        public double ToPosition;
        public string Text;
    }

    public class CustomLabelsCollection : List<CustomLabel>
    {
        /// <summary>
        /// The rowIndex and markStyle arguments are ignored here, while the library's overload
        /// stores them on the new label as its row index and label mark.
        /// </summary>
        public CustomLabel Add(double fromPosition, double toPosition, string text, int rowIndex, LabelMarkStyle markStyle)
        {
            var label = new CustomLabel { FromPosition = fromPosition, ToPosition = toPosition, Text = text };
            Add(label);
            return label;
        }
    }

    public class Axis
    {
        private readonly LabelStyle labelStyle = new LabelStyle();
        private readonly Grid majorGrid = new Grid();
        private readonly CustomLabelsCollection customLabels = new CustomLabelsCollection();

        public bool IsLabelAutoFit { get; set; }
        public LabelStyle LabelStyle { get { return labelStyle; } }
        public Color LineColor { get; set; }
        public Grid MajorGrid { get { return majorGrid; } }
        public double Interval { get; set; }
        public CustomLabelsCollection CustomLabels { get { return customLabels; } }
    }

    public class ChartArea
    {
        private readonly Axis axisX = new Axis();
        private readonly Axis axisY = new Axis();

        public string Name { get; set; }
        public Color BackColor { get; set; }
        public Axis AxisX { get { return axisX; } }
        public Axis AxisY { get { return axisY; } }
    }

    public class Chart
    {
        private static readonly int[] BrightPastel =
        {
            0x418CF0, 0xFCB441, 0xE0400A, 0x056492, 0xBFBFBF, 0x1A3B69, 0xFFE382, 0x129CDD,
            0xCA6B4B, 0x005CDB, 0xF3D288, 0x506381, 0xF1B9A8, 0xE0830A, 0x7893BE
        };

        private readonly BorderSkin borderSkin = new BorderSkin();
        private readonly List<Title> titles = new List<Title>();
        private readonly List<Legend> legends = new List<Legend>();
        private readonly List<Series> series = new List<Series>();
        private readonly List<ChartArea> chartAreas = new List<ChartArea>();

        public Chart()
        {
            Width = 300;
            Height = 300;
            BackColor = Color.White;
        }

        public int Width { get; set; }
        public int Height { get; set; }
        public Color BackColor { get; set; }
        public Color BackSecondaryColor { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public ChartDashStyle BorderlineDashStyle { get; set; }
        public int BorderlineWidth { get; set; }
        public Color BorderlineColor { get; set; }
        public ChartColorPalette Palette { get; set; }
        public RenderType RenderType { get; set; }
        public BorderSkin BorderSkin { get { return borderSkin; } }
        public AntiAliasingStyles AntiAliasing { get; set; }
        public TextAntiAliasingQuality TextAntiAliasingQuality { get; set; }
        public List<Title> Titles { get { return titles; } }
        public List<Legend> Legends { get { return legends; } }
        public List<Series> Series { get { return series; } }
        public List<ChartArea> ChartAreas { get { return chartAreas; } }

        /// <summary>Draws the chart and writes it to the stream as PNG.</summary>
        public void SaveImage(Stream imageStream)
        {
            using (var bitmap = new Bitmap(Math.Max(Width, 1), Math.Max(Height, 1)))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    Draw(g);
                }
                bitmap.Save(imageStream, ImageFormat.Png);
            }
        }

        private Color SeriesColor(int index)
        {
            Series s = series[index];
            // Unset series colors always come from this one fixed table, whatever Palette is set
            // to, whereas the library takes them from the palette the chart names.
            return s.Color.IsEmpty ? Color.FromArgb(255, Color.FromArgb(BrightPastel[index % BrightPastel.Length])) : s.Color;
        }

        private static double X(DataPoint point, int index, bool indexed)
        {
            return indexed ? index + 1 : point.XValue;
        }

        private static double Y(DataPoint point)
        {
            return point.YValues != null && point.YValues.Length > 0 ? point.YValues[0] : 0;
        }

        /// <summary>
        /// Drawing here ignores BorderSkin, BorderlineDashStyle, TextAntiAliasingQuality, title
        /// shadows, Axis.IsLabelAutoFit, DataPoint.LabelAngle and every chart area and legend after
        /// the first, all of which the library applies when it renders.
        /// </summary>
        private void Draw(Graphics g)
        {
            var rect = new Rectangle(0, 0, Width, Height);
            if ((AntiAliasing & AntiAliasingStyles.Graphics) != 0)
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
            }
            if (BackGradientStyle != GradientStyle.None && !BackSecondaryColor.IsEmpty)
            {
                // Only LeftRight gives a horizontal gradient; every other style, such as Center or
                // DiagonalLeft, is drawn as a plain top-to-bottom gradient, unlike the library,
                // which draws each style its own way.
                var mode = BackGradientStyle == GradientStyle.LeftRight ? LinearGradientMode.Horizontal : LinearGradientMode.Vertical;
                using (var brush = new LinearGradientBrush(rect, BackColor, BackSecondaryColor, mode))
                {
                    g.FillRectangle(brush, rect);
                }
            }
            else
            {
                g.Clear(BackColor);
            }
            if (BorderlineWidth > 0 && !BorderlineColor.IsEmpty)
            {
                using (var pen = new Pen(BorderlineColor, BorderlineWidth))
                {
                    g.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
                }
            }

            float top = 4;
            foreach (Title title in titles.Where(t => !string.IsNullOrEmpty(t.Text)))
            {
                Font font = title.Font ?? SystemFonts.DefaultFont;
                SizeF size = g.MeasureString(title.Text, font);
                using (var brush = new SolidBrush(title.ForeColor.IsEmpty ? Color.Black : title.ForeColor))
                {
                    g.DrawString(title.Text, font, brush, (Width - size.Width) / 2, top);
                }
                top += size.Height + 2;
            }

            float bottom = Height - 4;
            if (legends.Count > 0 && series.Count > 0)
            {
                bottom = DrawLegend(g, legends[0], top, bottom);
                if (legends[0].Docking == Docking.Top)
                {
                    top = bottom;
                    bottom = Height - 4;
                }
            }

            ChartArea area = chartAreas.Count > 0 ? chartAreas[0] : new ChartArea();
            var plot = new RectangleF(50, top + 10, Width - 70, bottom - top - 50);
            if (plot.Width <= 0 || plot.Height <= 0 || series.Count == 0)
            {
                return;
            }
            if (series.Any(s => s.ChartType == SeriesChartType.Pie || s.ChartType == SeriesChartType.Doughnut))
            {
                // Only the first pie or doughnut series is drawn, and a doughnut gets no hole,
                // unlike the library, which draws a doughnut as a ring.
                DrawPie(g, series.First(s => s.ChartType == SeriesChartType.Pie || s.ChartType == SeriesChartType.Doughnut), plot);
                return;
            }
            DrawXY(g, area, plot);
        }

        private float DrawLegend(Graphics g, Legend legend, float top, float bottom)
        {
            Font font = legend.Font ?? SystemFonts.DefaultFont;
            float lineHeight = g.MeasureString("Ag", font).Height;
            var entries = new List<KeyValuePair<string, Color>>();
            for (int i = 0; i < series.Count; i++)
            {
                entries.Add(new KeyValuePair<string, Color>(series[i].Name ?? string.Empty, SeriesColor(i)));
            }
            float total = entries.Sum(e => g.MeasureString(e.Key, font).Width + 24);
            float x = legend.Alignment == StringAlignment.Near ? 8 : legend.Alignment == StringAlignment.Far ? Width - total - 8 : (Width - total) / 2;
            // Any docking other than Top puts the legend in a row at the bottom, while the library
            // places a Left or Right legend beside the plot area.
            float y = legend.Docking == Docking.Top ? top + 2 : bottom - lineHeight;
            foreach (KeyValuePair<string, Color> entry in entries)
            {
                using (var brush = new SolidBrush(entry.Value))
                {
                    g.FillRectangle(brush, x, y + 2, 14, lineHeight - 4);
                }
                g.DrawString(entry.Key, font, Brushes.Black, x + 18, y);
                x += g.MeasureString(entry.Key, font).Width + 24;
            }
            return legend.Docking == Docking.Top ? y + lineHeight + 2 : y - 2;
        }

        private void DrawPie(Graphics g, Series s, RectangleF plot)
        {
            float d = Math.Min(plot.Width, plot.Height);
            var circle = new RectangleF(plot.X + (plot.Width - d) / 2, plot.Y + (plot.Height - d) / 2, d, d);
            double sum = s.Points.Sum(p => Math.Abs(Y(p)));
            float angle = -90;
            for (int i = 0; i < s.Points.Count && sum > 0; i++)
            {
                float sweep = (float)(Math.Abs(Y(s.Points[i])) / sum * 360);
                using (var brush = new SolidBrush(Color.FromArgb(255, Color.FromArgb(BrightPastel[i % BrightPastel.Length]))))
                {
                    g.FillPie(brush, circle.X, circle.Y, circle.Width, circle.Height, angle, sweep);
                }
                angle += sweep;
            }
        }

        private void DrawXY(Graphics g, ChartArea area, RectangleF plot)
        {
            bool bars = series.All(s => s.ChartType == SeriesChartType.Bar || s.ChartType == SeriesChartType.StackedBar || s.ChartType == SeriesChartType.StackedBar100);
            bool indexed = series.All(s => s.Points.All(p => p.XValue == 0));
            var columnSeries = series.Where(IsColumn).ToList();
            // StackedColumn100 and StackedBar100 are stacked from their raw values here, not
            // scaled so each stack fills 100 percent as the library does.
            bool stacked = columnSeries.Count > 0 && columnSeries.All(s => s.ChartType.ToString().StartsWith("Stacked", StringComparison.Ordinal));

            var xs = new List<double>();
            var ys = new List<double> { 0 };
            foreach (Series s in series)
            {
                for (int i = 0; i < s.Points.Count; i++)
                {
                    xs.Add(X(s.Points[i], i, indexed));
                    ys.Add(Y(s.Points[i]));
                }
            }
            if (stacked)
            {
                foreach (double x in xs.Distinct())
                {
                    ys.Add(columnSeries.Sum(s => s.Points.Where((p, i) => X(p, i, indexed) == x).Sum(p => Y(p))));
                }
            }
            foreach (CustomLabel label in area.AxisX.CustomLabels)
            {
                xs.Add(label.FromPosition);
                xs.Add(label.ToPosition);
            }
            if (xs.Count == 0)
            {
                return;
            }
            double xMin = xs.Min() - 0.5, xMax = xs.Max() + 0.5;
            double yMin = Math.Min(0, ys.Min()), yMax = ys.Max();
            if (yMax <= yMin)
            {
                yMax = yMin + 1;
            }
            // Axis.Interval is ignored; the grid step is always derived from the data range,
            // whereas the library uses a set interval for grid lines and labels.
            double step = NiceStep((yMax - yMin) / 5);
            yMax = Math.Ceiling(yMax / step) * step;

            Font labelFont = area.AxisX.LabelStyle.Font ?? SystemFonts.DefaultFont;
            using (var axisPen = new Pen(area.AxisX.LineColor.IsEmpty ? Color.Gray : area.AxisX.LineColor))
            using (var gridPen = new Pen(area.AxisY.MajorGrid.LineColor.IsEmpty ? Color.LightGray : area.AxisY.MajorGrid.LineColor))
            {
                if (!area.BackColor.IsEmpty && area.BackColor != Color.Transparent)
                {
                    using (var brush = new SolidBrush(area.BackColor))
                    {
                        g.FillRectangle(brush, plot);
                    }
                }
                // value axis with grid lines
                for (double v = yMin; v <= yMax + step / 2; v += step)
                {
                    float pos = bars ? plot.Left + (float)((v - yMin) / (yMax - yMin) * plot.Width) : plot.Bottom - (float)((v - yMin) / (yMax - yMin) * plot.Height);
                    string text = v.ToString("0.##", CultureInfo.InvariantCulture);
                    SizeF size = g.MeasureString(text, labelFont);
                    if (bars)
                    {
                        g.DrawLine(gridPen, pos, plot.Top, pos, plot.Bottom);
                        g.DrawString(text, labelFont, Brushes.Black, pos - size.Width / 2, plot.Bottom + 2);
                    }
                    else
                    {
                        g.DrawLine(gridPen, plot.Left, pos, plot.Right, pos);
                        g.DrawString(text, labelFont, Brushes.Black, plot.Left - size.Width - 2, pos - size.Height / 2);
                    }
                }
                g.DrawLine(axisPen, plot.Left, plot.Top, plot.Left, plot.Bottom);
                g.DrawLine(axisPen, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
            }

            Func<double, float> cx = x => bars ? plot.Bottom - (float)((x - xMin) / (xMax - xMin) * plot.Height) : plot.Left + (float)((x - xMin) / (xMax - xMin) * plot.Width);
            Func<double, float> cy = y => bars ? plot.Left + (float)((y - yMin) / (yMax - yMin) * plot.Width) : plot.Bottom - (float)((y - yMin) / (yMax - yMin) * plot.Height);

            // category labels: custom labels when given, else the points' axis labels
            var categories = new List<KeyValuePair<double, string>>();
            if (area.AxisX.CustomLabels.Count > 0)
            {
                categories.AddRange(area.AxisX.CustomLabels.Select(l => new KeyValuePair<double, string>((l.FromPosition + l.ToPosition) / 2, l.Text)));
            }
            else
            {
                foreach (Series s in series)
                {
                    for (int i = 0; i < s.Points.Count; i++)
                    {
                        double x = X(s.Points[i], i, indexed);
                        if (!categories.Any(c => c.Key == x))
                        {
                            categories.Add(new KeyValuePair<double, string>(x, s.Points[i].AxisLabel ?? string.Empty));
                        }
                    }
                }
            }
            var format = new StringFormat { Alignment = StringAlignment.Center };
            foreach (KeyValuePair<double, string> category in categories)
            {
                if (bars)
                {
                    g.DrawString(category.Value, labelFont, Brushes.Black, new RectangleF(0, cx(category.Key) - 6, plot.Left - 2, 12), new StringFormat { Alignment = StringAlignment.Far });
                }
                else if (area.AxisX.LabelStyle.Angle != 0)
                {
                    var state = g.Save();
                    g.TranslateTransform(cx(category.Key), plot.Bottom + 4);
                    g.RotateTransform(area.AxisX.LabelStyle.Angle);
                    SizeF size = g.MeasureString(category.Value, labelFont);
                    g.DrawString(category.Value, labelFont, Brushes.Black, area.AxisX.LabelStyle.Angle < 0 ? -size.Width : 0, 0);
                    g.Restore(state);
                }
                else
                {
                    g.DrawString(category.Value, labelFont, Brushes.Black, cx(category.Key), plot.Bottom + 4, format);
                }
            }

            // columns and bars
            float slot = (float)((bars ? plot.Height : plot.Width) / (xMax - xMin) * 0.8);
            var stackBase = new Dictionary<double, double>();
            for (int n = 0; n < columnSeries.Count; n++)
            {
                Series s = columnSeries[n];
                Color color = SeriesColor(series.IndexOf(s));
                float width = stacked ? slot : slot / columnSeries.Count;
                for (int i = 0; i < s.Points.Count; i++)
                {
                    double x = X(s.Points[i], i, indexed);
                    double from = 0;
                    if (stacked)
                    {
                        stackBase.TryGetValue(x, out from);
                        stackBase[x] = from + Y(s.Points[i]);
                    }
                    double to = from + Y(s.Points[i]);
                    float offset = stacked ? -slot / 2 : -slot / 2 + n * width;
                    float a = cy(Math.Min(from, to)), b = cy(Math.Max(from, to));
                    // Range columns and bars are drawn from zero up to the first Y value only; the
                    // library spans them between a point's two Y values.
                    RectangleF r = bars ? new RectangleF(a, cx(x) + offset, b - a, width) : new RectangleF(cx(x) + offset, b, width, a - b);
                    using (var brush = new SolidBrush(color))
                    {
                        g.FillRectangle(brush, r);
                    }
                    if (s.IsValueShownAsLabel)
                    {
                        g.DrawString(Y(s.Points[i]).ToString("0.##", CultureInfo.InvariantCulture), labelFont, Brushes.Black,
                            bars ? r.Right + 2 : r.X + r.Width / 2, bars ? r.Y : r.Y - 14, bars ? new StringFormat() : format);
                    }
                }
            }

            // lines and points for every other type
            foreach (Series s in series.Where(s => !IsColumn(s)))
            {
                var pts = s.Points.Select((p, i) => new PointF(cx(X(p, i, indexed)), cy(Y(p)))).ToArray();
                using (var pen = new Pen(SeriesColor(series.IndexOf(s)), Math.Max(1, s.BorderWidth)))
                {
                    // Every non-column type, including Spline, Area, Stock and Radar, is drawn as
                    // straight line segments with point circles, while the library curves splines,
                    // fills areas and draws each type in its own shape.
                    if (pts.Length > 1 && s.ChartType != SeriesChartType.Point && s.ChartType != SeriesChartType.FastPoint)
                    {
                        g.DrawLines(pen, pts);
                    }
                    foreach (PointF p in pts)
                    {
                        g.DrawEllipse(pen, p.X - 2, p.Y - 2, 4, 4);
                    }
                }
                if (s.IsValueShownAsLabel)
                {
                    for (int i = 0; i < pts.Length; i++)
                    {
                        g.DrawString(Y(s.Points[i]).ToString("0.##", CultureInfo.InvariantCulture), labelFont, Brushes.Black, pts[i].X, pts[i].Y - 14, format);
                    }
                }
            }
        }

        private static bool IsColumn(Series s)
        {
            switch (s.ChartType)
            {
                case SeriesChartType.Column:
                case SeriesChartType.StackedColumn:
                case SeriesChartType.StackedColumn100:
                case SeriesChartType.RangeColumn:
                case SeriesChartType.Bar:
                case SeriesChartType.StackedBar:
                case SeriesChartType.StackedBar100:
                case SeriesChartType.RangeBar:
                    return true;
                default:
                    return false;
            }
        }

        private static double NiceStep(double raw)
        {
            if (raw <= 0)
            {
                return 1;
            }
            double magnitude = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double normal = raw / magnitude;
            return (normal <= 1 ? 1 : normal <= 2 ? 2 : normal <= 5 ? 5 : 10) * magnitude;
        }
    }
}
