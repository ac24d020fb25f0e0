/*
 * Builds an Excel workbook through Office Interop from a DataTable and a sheet view, saves it
 * under a configured folder with a GUID-based name, and returns that file name. FormatData first
 * finds the widest head row, then passes shared start and end row and column counters by ref
 * through the title, head, row and foot writers in that order, so each writer sees the positions
 * left by the one before it. Afterwards the used columns are auto-fitted, the workbook is saved
 * and closed, and Excel is quit even when writing fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Excel;
using System.IO;
using System.Reflection;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System.Runtime.InteropServices;
using Ralmevex.Valronia.Biz.Setting;
using DataTable = System.Data.DataTable;


namespace Ralmevex.Valronia.Biz.Aggregate
{
    public partial class ExcelFileFormaterImpl : FileFormater
    {
        /// <summary>
        /// Gives the parsed integer, or 0 when the text is null, empty or not a valid Int32; "12a"
        /// and "3000000000" both give 0.
        /// </summary>
        private int StrToInt(string str)
        {
            int result = 0;
            if (Int32.TryParse(str, out result))
                return result;
            return 0;
        }

        //Great the Excel file and return the name on the server 
        private string FormatData(DataTable data, SheetView sheetView, List<string> columns, List<string> rows, string sessionId, IAggregateCondition condition)
        {
            InitLanguage(sessionId, condition);
            if (data == null)
            {
                throw new GaiaException("The data of file is null", GaiaError.Invalid, GaiaLevel.Fatal);
            }
            SystemMonitorFactory factory = SystemMonitorFactory.GetInstance();
            ISystemMonitorComponent monitorComponent = factory.GetSystemMonitorComponent();
            ISystemEditor se = monitorComponent.GetSystemEditor();
            // The target folder is the configured absolute root combined with the aggregate Excel
            // subfolder setting.
            string path = Path.Combine(se.GetValue("Gaia.AbsPath").GetSystemConfigValue(),
                se.GetValue(AGGREGATEEXCELFOLDER).GetSystemConfigValue());
            // The GUID gives each call its own file name, so files written for different sessions
            // do not collide.
            string name = FILENAME + Guid.NewGuid().ToString() + FILETYPE;
            string filePath = Path.Combine(path, name);
            if (!File.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            GC.Collect();
            
            Excel.Application excel = new Excel.Application();
            Excel.Workbook workbook = null;
            // Tells the finally block whether the workbook was already saved and closed, so it is
            // closed without saving only when something failed first.
            bool closed = false;
            try
            {
            workbook = excel.Workbooks.Add(Missing.Value);
            Excel.Worksheet sheet = (Excel.Worksheet)workbook.ActiveSheet;
            // Alerts are turned off so that SaveAs does not stop on a prompt that waits for a
            // user.
            excel.DisplayAlerts = false;
            excel.AlertBeforeOverwriting = false;
            
            int startRowNum = 1;int startColNum = 1; int endRowNum = 1; int endColNum = 1;
            // The width is computed once, before any section is written, so that all four writers
            // get the same maxColNum.
            int maxColNum = GetMaxColNum(sheetView.GetHeads(), columns, data);//the length of heads
            GreatTitles(sheetView.GeTitles(), excel, sheet, ref startRowNum, ref startColNum, ref endRowNum, ref endColNum, maxColNum, data);
            GreatHeads(sheetView.GetHeads(), columns, rows, excel, sheet, ref startRowNum, ref startColNum, ref endRowNum, ref endColNum, maxColNum, data);
            GreatRows(data, sheetView.GeRows(), columns, rows, excel, sheet, ref startRowNum, ref startColNum, ref endRowNum, ref endColNum, maxColNum);
            GreatFoots(sheetView.GeFoots(), excel, sheet, ref startRowNum, ref startColNum, ref endRowNum, ref endColNum, maxColNum, data);

            // After the foots, endColNum holds the last column the writers reported, and columns 1
            // through that number are auto-fitted one at a time.
            for (int i = 1; i <= endColNum; i++)
            {
                dynamic range = sheet.Range[sheet.Columns[i], sheet.Columns[i]];
                range.EntireColumn.AutoFit();
            }

            workbook.SaveAs(filePath, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, XlSaveAsAccessMode.xlNoChange, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
            workbook.Close(true, System.Type.Missing, System.Type.Missing);
            closed = true;
            }
            finally
            {
                try
                {
                    if (!closed && workbook != null)
                    {
                        workbook.Close(false, System.Type.Missing, System.Type.Missing);
                    }
                }
                finally
                {
                    // The nested finally makes Quit run even when closing the workbook throws.
                    excel.Quit();
                }
            }
            GC.Collect();
            return name;
        }

        /// <summary>
        /// For each head range, adds up the spans of the non-regex columns that are either unbound
        /// (no ColumnId and no AppendTo) or listed in columns, counting a span of zero or less as
        /// 1, and returns the largest sum; spans 2, 0 and 3 give 6, which beats another row that
        /// sums to 4.
        /// </summary>
        private int GetMaxColNum(List<RangeView> list, List<string> columns, DataTable data)
        {
            List<int> intList = new List<int>();
            if (list != null)
            {
                foreach (RangeView view in list)
                {
                    int result = 0;
                    // The exact type comparison filters out only RegexColumn itself, so subclasses
                    // of RegexColumn are still counted.
                    foreach (FileColumn col in view.GetColumns().FindAll(p => p.GetType() != typeof(RegexColumn)))
                    {
                        if ((string.IsNullOrEmpty(col.ColumnId) && string.IsNullOrEmpty(col.AppendTo))
                            || (columns != null && columns.Contains(col.ColumnId)))
                        {
                            int span = GetColSpan(data, col);
                            result += (span <= 0 ? 1 : span);
                        }
                    }
                    intList.Add(result);
                }
            }
            // A null or empty head list gives a width of zero.
            return intList.Count == 0 ? 0 : intList.Max(i => i);
        }

        /// <summary>
        /// Hands the data rows to CreateRange with the same shared counters, so the foots start
        /// from the positions it leaves.
        /// </summary>
        private void GreatRows(DataTable data, List<RangeView> list, List<string> columns, List<string> rows, Excel.Application excel, Worksheet sheet, ref int startRowNum, ref int startColNum, ref int endRowNum, ref int endColNum, int maxColNum)
        {
            CreateRange(data, list, columns, rows, excel, sheet, ref startRowNum, ref startColNum, ref endRowNum, ref endColNum, maxColNum);
        }

    }
}
