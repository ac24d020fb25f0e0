// Stand-in for Microsoft Office Excel's object model (Microsoft.Office.Interop.Excel: Application,
// Workbooks, Workbook, Worksheet, Range, Font, Interior, Borders), which needs Excel over COM.
// Only the members that ExcelFileFormaterImpl calls, early- or late-bound (InvokeMember). The library's own
// interfaces Range, Workbooks and _Workbook are implemented by RangeClass, WorkbooksClass and
// WorkbookClass (Workbook : _Workbook as in Excel). The cells live in memory; Workbook.SaveAs
// writes the sheet as XML Spreadsheet 2003 (SpreadsheetML) text, with merges, alignment, colours,
// borders and column widths. The enums XlHAlign, XlVAlign, XlLineStyle, XlBorderWeight and
// XlSaveAsAccessMode come from src/Microsoft/Office/Interop/Excel.
namespace Microsoft.Office.Interop.Excel
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Xml;

    /// <summary>
    /// Range as Excel's indexed property for late-bound calls:
    /// InvokeMember("Range", BindingFlags.GetProperty, null, excel, new object[] { cell1, cell2 }).
    /// </summary>
    public class ApplicationClass
    {
        [IndexerName("Range")]
        public RangeClass this[object Cell1, object Cell2]
        {
            get { return RangeIndexer.Span(Cell1, Cell2); }
        }
    }

    public class Application : ApplicationClass
    {
        private readonly WorkbooksClass workbooks = new WorkbooksClass();

        public Workbooks Workbooks { get { return workbooks; } }

        /// <summary>
        /// DisplayAlerts and AlertBeforeOverwriting are only stored here and nothing reads them.
        /// SaveAs overwrites an existing file without a prompt either way, whereas Excel asks
        /// before overwriting when alerts are on.
        /// </summary>
        public bool DisplayAlerts { get; set; }

        public bool AlertBeforeOverwriting { get; set; }

        /// <summary>Range[cell1, cell2]: the rectangle spanned by two ranges of one sheet.</summary>
        public RangeIndexer Range { get { return new RangeIndexer(); } }

        public void Quit()
        {
            // Quit only empties the workbook list and saves or closes nothing, whereas Excel's
            // Quit ends the Excel application itself.
            workbooks.Clear();
        }
    }

    public class RangeIndexer
    {
        public RangeClass this[object Cell1, object Cell2]
        {
            get { return Span(Cell1, Cell2); }
        }

        internal static RangeClass Span(object cell1, object cell2)
        {
            // Only two RangeClass objects are accepted. An A1-style address string, which Excel
            // accepts as a Range argument, fails this cast with an InvalidCastException.
            RangeClass a = (RangeClass)cell1;
            RangeClass b = (RangeClass)cell2;
            return new RangeClass(a.Sheet, Math.Min(a.Row1, b.Row1), Math.Min(a.Col1, b.Col1),
                Math.Max(a.Row2, b.Row2), Math.Max(a.Col2, b.Col2));
        }
    }

    public class WorkbooksClass : Workbooks
    {
        private readonly List<Workbook> books = new List<Workbook>();

        public Workbook Add(object Template)
        {
            // The Template argument is ignored and every new workbook holds exactly one worksheet,
            // whereas Excel uses Template to decide what the new workbook contains.
            Workbook book = new WorkbookClass();
            books.Add(book);
            return book;
        }

        public IEnumerator GetEnumerator()
        {
            return books.GetEnumerator();
        }

        internal void Clear()
        {
            books.Clear();
        }
    }

    public interface Workbook : _Workbook
    {
    }

    public class WorkbookClass : Workbook
    {
        private readonly Worksheet sheet = new Worksheet();

        public object ActiveSheet { get { return sheet; } }

        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution,
            object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            // Only Filename is used here. Whatever FileFormat, passwords or access mode are
            // passed, the file is written as SpreadsheetML XML, whereas Excel saves in the
            // requested format.
            File.WriteAllBytes((string)Filename, sheet.ToSpreadsheetML());
        }

        /// <summary>
        /// Close does nothing, and the workbook stays in the Workbooks list. Excel closes the
        /// workbook and, when SaveChanges is true, saves it first.
        /// </summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
        }
    }

    public class Worksheet
    {
        internal readonly Dictionary<long, Cell> Cells_ = new Dictionary<long, Cell>();
        internal readonly List<RangeClass> Merges = new List<RangeClass>();
        internal readonly Dictionary<int, double> Widths = new Dictionary<int, double>();

        /// <summary>Cells[row, column], both 1-based: the range of every cell.</summary>
        public RangeClass Cells { get { return new RangeClass(this, 1, 1, RangeClass.MaxRow, RangeClass.MaxCol); } }

        /// <summary>Columns[i] (or Columns[i, missing]): the whole column i.</summary>
        public RangeClass Columns { get { return new RangeClass(this, 1, 1, RangeClass.MaxRow, RangeClass.MaxCol, true); } }

        public RangeIndexer Range { get { return new RangeIndexer(); } }

        internal Cell GetCell(int row, int col, bool create)
        {
            long key = ((long)row << 20) | (uint)col;
            Cell cell;
            if (!Cells_.TryGetValue(key, out cell) && create)
            {
                cell = new Cell { Row = row, Col = col };
                Cells_.Add(key, cell);
            }
            return cell;
        }

        internal byte[] ToSpreadsheetML()
        {
            var styles = new List<string>();
            var rows = new SortedDictionary<int, SortedDictionary<int, Cell>>();
            foreach (Cell cell in Cells_.Values)
            {
                SortedDictionary<int, Cell> row;
                if (!rows.TryGetValue(cell.Row, out row))
                {
                    rows[cell.Row] = row = new SortedDictionary<int, Cell>();
                }
                row[cell.Col] = cell;
                string style = cell.StyleXml();
                if (style.Length > 0 && !styles.Contains(style))
                {
                    styles.Add(style);
                }
            }

            var stream = new MemoryStream();
            var settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
            using (XmlWriter w = XmlWriter.Create(stream, settings))
            {
                const string ss = "urn:schemas-microsoft-com:office:spreadsheet";
                w.WriteStartDocument();
                w.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                w.WriteStartElement("", "Workbook", ss);
                w.WriteAttributeString("xmlns", "ss", null, ss);
                w.WriteStartElement("", "Styles", ss);
                for (int i = 0; i < styles.Count; i++)
                {
                    w.WriteStartElement("", "Style", ss);
                    w.WriteAttributeString("ss", "ID", ss, "s" + i);
                    w.WriteRaw(styles[i]);
                    w.WriteEndElement();
                }
                w.WriteEndElement();
                w.WriteStartElement("", "Worksheet", ss);
                w.WriteAttributeString("ss", "Name", ss, "Sheet1");
                w.WriteStartElement("", "Table", ss);
                foreach (KeyValuePair<int, double> width in new SortedDictionary<int, double>(Widths))
                {
                    w.WriteStartElement("", "Column", ss);
                    w.WriteAttributeString("ss", "Index", ss, width.Key.ToString(CultureInfo.InvariantCulture));
                    w.WriteAttributeString("ss", "Width", ss, width.Value.ToString(CultureInfo.InvariantCulture));
                    w.WriteEndElement();
                }
                foreach (KeyValuePair<int, SortedDictionary<int, Cell>> row in rows)
                {
                    w.WriteStartElement("", "Row", ss);
                    w.WriteAttributeString("ss", "Index", ss, row.Key.ToString(CultureInfo.InvariantCulture));
                    foreach (Cell cell in row.Value.Values)
                    {
                        RangeClass merge = Merges.Find(m => m.Contains(cell.Row, cell.Col));
                        if (merge != null && (merge.Row1 != cell.Row || merge.Col1 != cell.Col))
                        {
                            continue;
                        }
                        w.WriteStartElement("", "Cell", ss);
                        w.WriteAttributeString("ss", "Index", ss, cell.Col.ToString(CultureInfo.InvariantCulture));
                        if (merge != null && merge.Col2 > merge.Col1)
                        {
                            w.WriteAttributeString("ss", "MergeAcross", ss, (merge.Col2 - merge.Col1).ToString(CultureInfo.InvariantCulture));
                        }
                        if (merge != null && merge.Row2 > merge.Row1)
                        {
                            w.WriteAttributeString("ss", "MergeDown", ss, (merge.Row2 - merge.Row1).ToString(CultureInfo.InvariantCulture));
                        }
                        string style = cell.StyleXml();
                        if (style.Length > 0)
                        {
                            w.WriteAttributeString("ss", "StyleID", ss, "s" + styles.IndexOf(style));
                        }
                        if (cell.Value != null)
                        {
                            bool number = cell.Value is int || cell.Value is long || cell.Value is short
                                || cell.Value is double || cell.Value is float || cell.Value is decimal;
                            w.WriteStartElement("", "Data", ss);
                            w.WriteAttributeString("ss", "Type", ss, number ? "Number" : "String");
                            w.WriteString(Convert.ToString(cell.Value, CultureInfo.InvariantCulture));
                            w.WriteEndElement();
                        }
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndDocument();
            }
            return stream.ToArray();
        }
    }

    internal class Cell
    {
        public int Row;
        public int Col;
        public object Value;
        public object HAlign;
        public object VAlign;
        public object Interior;
        public object FontColor;
        public object BorderColor;
        public object BorderLineStyle;
        public object BorderWeight;

        public string StyleXml()
        {
            var sb = new StringBuilder();
            if (HAlign != null || VAlign != null)
            {
                sb.Append("<Alignment");
                if (HAlign != null) sb.Append(" ss:Horizontal=\"" + AlignName(HAlign, "xlHAlign") + "\"");
                if (VAlign != null) sb.Append(" ss:Vertical=\"" + AlignName(VAlign, "xlVAlign") + "\"");
                sb.Append("/>");
            }
            if (BorderColor != null || BorderLineStyle != null || BorderWeight != null)
            {
                string line = BorderLineStyle == null ? "Continuous" : BorderLineStyle.ToString().Replace("xlLineStyleNone", "None").Replace("xl", "");
                int weight = 1;
                if (BorderWeight != null)
                {
                    switch ((XlBorderWeight)Convert.ToInt32(BorderWeight))
                    {
                        case XlBorderWeight.xlHairline: weight = 0; break;
                        case XlBorderWeight.xlMedium: weight = 2; break;
                        case XlBorderWeight.xlThick: weight = 3; break;
                    }
                }
                sb.Append("<Borders>");
                foreach (string position in new[] { "Bottom", "Left", "Right", "Top" })
                {
                    sb.Append("<Border ss:Position=\"" + position + "\" ss:LineStyle=\"" + line + "\" ss:Weight=\"" + weight + "\"");
                    if (BorderColor != null) sb.Append(" ss:Color=\"" + Html(BorderColor) + "\"");
                    sb.Append("/>");
                }
                sb.Append("</Borders>");
            }
            if (FontColor != null)
            {
                sb.Append("<Font ss:Color=\"" + Html(FontColor) + "\"/>");
            }
            if (Interior != null)
            {
                sb.Append("<Interior ss:Color=\"" + Html(Interior) + "\" ss:Pattern=\"Solid\"/>");
            }
            return sb.ToString();
        }

        private static string AlignName(object align, string prefix)
        {
            string name = align.ToString().Replace(prefix, "");
            return name == "General" ? "Automatic" : name;
        }

        /// <summary>A System.Drawing.Color or an OLE colour number (0xBBGGRR) as #RRGGBB.</summary>
        private static string Html(object color)
        {
            Color c = color is Color ? (Color)color : ColorTranslator.FromOle(Convert.ToInt32(color));
            return string.Format(CultureInfo.InvariantCulture, "#{0:X2}{1:X2}{2:X2}", c.R, c.G, c.B);
        }
    }

    /// <summary>A rectangle of cells; implements the library's Range interface.</summary>
    public class RangeClass : Range
    {
        internal const int MaxRow = 1048576;
        internal const int MaxCol = 16384;

        internal readonly Worksheet Sheet;
        internal readonly int Row1;
        internal readonly int Col1;
        internal readonly int Row2;
        internal readonly int Col2;
        private readonly bool columns;

        internal RangeClass(Worksheet sheet, int row1, int col1, int row2, int col2, bool columns = false)
        {
            Sheet = sheet;
            Row1 = row1;
            Col1 = col1;
            Row2 = row2;
            Col2 = col2;
            this.columns = columns;
        }

        /// <summary>
        /// [row, column], 1-based from the top-left cell; on Columns, [i] (column missing) is the
        /// whole i-th column.
        /// </summary>
        public object this[object RowIndex, object ColumnIndex = null]
        {
            get
            {
                int r = Convert.ToInt32(RowIndex);
                if (ColumnIndex == null || ColumnIndex is Missing)
                {
                    return columns ? new RangeClass(Sheet, Row1, Col1 + r - 1, Row2, Col1 + r - 1)
                        : new RangeClass(Sheet, Row1 + (r - 1) / (Col2 - Col1 + 1), Col1 + (r - 1) % (Col2 - Col1 + 1),
                            Row1 + (r - 1) / (Col2 - Col1 + 1), Col1 + (r - 1) % (Col2 - Col1 + 1));
                }
                int c = Convert.ToInt32(ColumnIndex);
                return new RangeClass(Sheet, Row1 + r - 1, Col1 + c - 1, Row1 + r - 1, Col1 + c - 1);
            }
            set
            {
                ((RangeClass)this[RowIndex, ColumnIndex]).Value2 = value;
            }
        }

        public IEnumerator GetEnumerator()
        {
            for (int r = Row1; r <= Row2; r++)
            {
                for (int c = Col1; c <= Col2; c++)
                {
                    yield return new RangeClass(Sheet, r, c, r, c);
                }
            }
        }

        internal bool Contains(int row, int col)
        {
            return row >= Row1 && row <= Row2 && col >= Col1 && col <= Col2;
        }

        private void Each(System.Action<Cell> set)
        {
            for (int r = Row1; r <= Row2; r++)
            {
                for (int c = Col1; c <= Col2; c++)
                {
                    set(Sheet.GetCell(r, c, true));
                }
            }
        }

        /// <summary>
        /// The value of the top-left cell. Setting a one- or two-dimensional array fills the cells
        /// row by row from the top-left; any other value goes into every cell of the range.
        /// </summary>
        public object Value2
        {
            get
            {
                // Only the top-left cell is read, even for a multi-cell range. For such a range
                // Excel returns a two-dimensional array of all the values.
                Cell cell = Sheet.GetCell(Row1, Col1, false);
                return cell == null ? null : cell.Value;
            }
            set
            {
                Array array = value as Array;
                if (array == null)
                {
                    Each(cell => cell.Value = value);
                }
                else if (array.Rank == 1)
                {
                    // A one-dimensional array fills only the first row of the range, and cells
                    // past the end of the array keep their old values. Excel writes the array into
                    // every row of the range and fills cells past the array with #N/A.
                    for (int i = 0; i < array.Length && Col1 + i <= Col2; i++)
                    {
                        Sheet.GetCell(Row1, Col1 + i, true).Value = array.GetValue(i);
                    }
                }
                else
                {
                    for (int r = 0; r < array.GetLength(0) && Row1 + r <= Row2; r++)
                    {
                        for (int c = 0; c < array.GetLength(1) && Col1 + c <= Col2; c++)
                        {
                            Sheet.GetCell(Row1 + r, Col1 + c, true).Value = array.GetValue(r, c);
                        }
                    }
                }
            }
        }

        public object HorizontalAlignment
        {
            get { Cell cell = Sheet.GetCell(Row1, Col1, false); return cell == null ? null : cell.HAlign; }
            set { Each(cell => cell.HAlign = value); }
        }

        public object VerticalAlignment
        {
            get { Cell cell = Sheet.GetCell(Row1, Col1, false); return cell == null ? null : cell.VAlign; }
            set { Each(cell => cell.VAlign = value); }
        }

        public Interior Interior { get { return new Interior(this); } }

        public Borders Borders { get { return new Borders(this); } }

        public Font Font { get { return new Font(this); } }

        /// <summary>The whole columns the range covers.</summary>
        public RangeClass EntireColumn { get { return new RangeClass(Sheet, 1, Col1, MaxRow, Col2); } }

        public void Merge()
        {
            Sheet.Merges.RemoveAll(m => m.Row1 <= Row2 && m.Row2 >= Row1 && m.Col1 <= Col2 && m.Col2 >= Col1);
            Sheet.Merges.Add(this);
        }

        /// <summary>
        /// Sets each column's width from its longest unmerged text (about 7 points per
        /// character, CJK characters count twice).
        /// </summary>
        public void AutoFit()
        {
            // The width comes from a character count, not from the rendered font. For example, if
            // a column's longest text is "ABC", its width becomes 3 * 7 + 6 = 27, whereas Excel
            // measures each value in its own font.
            for (int c = Col1; c <= Col2; c++)
            {
                int longest = 0;
                foreach (Cell cell in Sheet.Cells_.Values)
                {
                    RangeClass merge = Sheet.Merges.Find(m => m.Contains(cell.Row, cell.Col));
                    if (cell.Col != c || cell.Row < Row1 || cell.Row > Row2 || cell.Value == null
                        || (merge != null && merge.Col2 > merge.Col1))
                    {
                        continue;
                    }
                    int length = 0;
                    foreach (char ch in Convert.ToString(cell.Value, CultureInfo.InvariantCulture))
                    {
                        length += ch > 0xFF ? 2 : 1;
                    }
                    longest = Math.Max(longest, length);
                }
                if (longest > 0)
                {
                    Sheet.Widths[c] = Math.Min(255, longest) * 7 + 6;
                }
            }
        }

        internal void Set(System.Action<Cell> set)
        {
            Each(set);
        }
    }

    public class Interior
    {
        private readonly RangeClass range;

        internal Interior(RangeClass range)
        {
            this.range = range;
        }

        public object Color
        {
            // Color can only be set here. Excel's Interior, Font and Borders also let Color be
            // read.
            set { range.Set(cell => cell.Interior = value); }
        }
    }

    public class Font
    {
        private readonly RangeClass range;

        internal Font(RangeClass range)
        {
            this.range = range;
        }

        public object Color
        {
            set { range.Set(cell => cell.FontColor = value); }
        }
    }

    public class Borders
    {
        private readonly RangeClass range;

        internal Borders(RangeClass range)
        {
            this.range = range;
        }

        public object Color
        {
            set { range.Set(cell => cell.BorderColor = value); }
        }

        public object LineStyle
        {
            set { range.Set(cell => cell.BorderLineStyle = value); }
        }

        public object Weight
        {
            set { range.Set(cell => cell.BorderWeight = value); }
        }
    }
}
