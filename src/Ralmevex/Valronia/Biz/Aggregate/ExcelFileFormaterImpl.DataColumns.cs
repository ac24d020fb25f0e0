/*
 * Writes a column-oriented block into an Excel worksheet through Interop. Each view whose Position
 * is "absolute" becomes one sheet column of header labels, and every other view becomes one sheet
 * column per DataTable row, filled with values read from that row. Each FileColumn fills a
 * vertical run of cells whose height comes from its RowSize, and loop columns repeat once for
 * every date column returned by Tool.GetDateColumn. The ref arguments act as a layout cursor:
 * every sheet column starts at startRowNum and startColNum moves right by one per written column.
 * Afterwards startRowNum sits below the tallest column, endColNum holds the next free column and
 * startColNum is back at 1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Office.Interop.Excel;

using Ralmevex.Valronia.Biz.Common.Aggregate;

namespace Ralmevex.Valronia.Biz.Aggregate
{
    public partial class ExcelFileFormaterImpl : FileFormater
    {
        /// <summary>
        /// The ref arguments let the caller continue its layout from where this method stops. With
        /// a null or empty list nothing is written; only endColNum takes startColNum and
        /// startColNum is reset to 1.
        /// </summary>
        private void CreatDataColumns(System.Data.DataTable data, List<RangeView> list, Application excel, Worksheet sheet, ref int startRowNum, ref int startColNum, ref int endRowNum, ref int endColNum)
        {
            if (list != null && list.Count > 0)
            {
                // The date list drives every loop column below, so if it is empty, loop columns
                // write no cells at all.
                List<string> dates = Tool.GetDateColumn(data);
                // rowNum tracks the furthest row reached by any sheet column; it becomes the new
                // startRowNum at the end.
                int rowNum = startRowNum;

                // The match ignores case under the current culture. A null or any other Position
                // fails it and puts the view in relativeList, so each view lands in exactly one
                // list.
                List<RangeView> absoluteList = list.FindAll(r => "absolute".Equals(r.Position, StringComparison.CurrentCultureIgnoreCase));
                List<RangeView> relativeList = list.FindAll(r => !"absolute".Equals(r.Position, StringComparison.CurrentCultureIgnoreCase));

                foreach (RangeView view in absoluteList)
                {
                    // Despite its name, colNum holds a row index. It restarts at startRowNum for
                    // each view, so the views' columns sit side by side with aligned tops.
                    int colNum = startRowNum;
                    // The exact-type comparison keeps only instances whose runtime type is
                    // FileColumn itself; subclasses and other ColumnView types are skipped.
                    List<ColumnView> columnList = view.GetColumns().FindAll(c => c.GetType() == typeof(FileColumn));
                    if (columnList.Count > 0)
                    {
                        foreach (FileColumn col in columnList)
                        {
                            if (col.Loop)
                            {
                                foreach (string date in dates)
                                {
                                    if (!String.IsNullOrEmpty(col.Name))
                                    {
                                        string value = col.Name;
                                        // For headers, a name that starts with the date marker is
                                        // replaced whole by the date text, not just its prefix.
                                        if (col.Name.StartsWith("column.{date}"))
                                        {
                                            value = date;
                                        }

                                        // RowSize gives the cell height: RowSize 3 gives rowSize
                                        // 2, so the range covers colNum to colNum+2 and colNum
                                        // then advances by 3. RowSize 0 or 1 gives a single cell
                                        // and an advance of 1.
                                        int rowSize = col.RowSize > 1 ? col.RowSize - 1 : 0;
                                        var range = excel.Range[sheet.Cells[colNum, startColNum], sheet.Cells[colNum + rowSize, startColNum]];
                                        value = LanguageFormat(value);

                                        range.Value2 = value;
                                        range.Merge();
                                        colNum += rowSize + 1;
                                    }
                                    else
                                    {
                                        // A loop column without a Name writes each of its child
                                        // Cells once per date. Every child takes its height from
                                        // the parent col's RowSize.
                                        foreach (FileColumn fileColumn in col.Cells)
                                        {
                                            int rowSize = col.RowSize > 1 ? col.RowSize - 1 : 0;
                                            var range = excel.Range[sheet.Cells[colNum, startColNum], sheet.Cells[colNum + rowSize, startColNum]];

                                            range.Value2 = LanguageFormat(fileColumn.Name);
                                            // This merges only when the cell spans more than one
                                            // row (RowSize 2 or more). The non-loop header path merges
                                            // unconditionally.
                                            if (rowSize > 0)
                                            {
                                                range.Merge();
                                            }

                                            colNum += rowSize + 1;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                int rowSize = col.RowSize > 1 ? col.RowSize - 1 : 0;
                                var range = excel.Range[sheet.Cells[colNum, startColNum], sheet.Cells[colNum + rowSize, startColNum]];
                                range.Value2 = LanguageFormat(col.Name);

                                range.Merge();
                                colNum += rowSize + 1;
                            }
                        }

                        // startColNum moves only when the view had FileColumns, so a view without
                        // any leaves no empty sheet column.
                        startColNum = startColNum + 1;
                    }

                    // Keeping the maximum lets views of different heights share one block; the
                    // cursor ends below the tallest.
                    rowNum = colNum > rowNum ? colNum : rowNum;
                }

                foreach (RangeView view in relativeList)
                {
                    // With null or empty data, relative views write nothing, and the cursor moves
                    // only for the absolute views.
                    if (data != null && data.Rows.Count > 0)
                    {
                        // The loop order is per view, then per data row, so view A fills one
                        // column for each row before view B starts.
                        foreach (DataRow dr in data.Rows)
                        {
                            int colNum = startRowNum;
                            List<ColumnView> columnList = view.GetColumns().FindAll(c => c.GetType() == typeof(FileColumn));
                            if (columnList.Count > 0)
                            {
                                foreach (FileColumn col in columnList)
                                {
                                    if (col.Loop)
                                    {
                                        foreach (string date in dates)
                                        {
                                            if (!String.IsNullOrEmpty(col.Data))
                                            {
                                                string value = col.Data;
                                                if (col.Data.StartsWith("column.{date}"))
                                                {
                                                    // Here only the marker prefix is replaced, keeping
                                                    // any suffix, and the result is then passed to
                                                    // GetDataRowColumnValue together with the current
                                                    // row.
                                                    value = col.Data.Replace("column.{date}", date);
                                                }

                                                // Data values are written as returned, without the
                                                // LanguageFormat step that header text gets.
                                                value = GetDataRowColumnValue(dr, value);
                                                int rowSize = col.RowSize > 1 ? col.RowSize - 1 : 0;
                                                var range = excel.Range[sheet.Cells[colNum, startColNum], sheet.Cells[colNum + rowSize, startColNum]];

                                                range.Value2 = value;
                                                if (rowSize > 0)
                                                {
                                                    range.Merge();
                                                }

                                                colNum += rowSize + 1;
                                            }
                                            else
                                            {
                                                foreach (FileColumn fileColumn in col.Cells)
                                                {
                                                    string value = fileColumn.Data;
                                                    if (fileColumn.Data.StartsWith("column.{date}"))
                                                    {
                                                        value = fileColumn.Data.Replace("column.{date}", date);
                                                    }
                                                    value = GetDataRowColumnValue(dr, value);
                                                    int rowSize = col.RowSize > 1 ? col.RowSize - 1 : 0;

                                                    var range = excel.Range[sheet.Cells[colNum, startColNum], sheet.Cells[colNum + rowSize, startColNum]];
                                                    range.Value2 = value;

                                                    if (rowSize > 0)
                                                    {
                                                        range.Merge();
                                                    }

                                                    colNum += rowSize + 1;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A non-loop column reads one value from the current row
                                        // using its Data key.
                                        string value = GetDataRowColumnValue(dr, col.Data);
                                        int rowSize = col.RowSize > 1 ? col.RowSize - 1 : 0;

                                        var range = excel.Range[sheet.Cells[colNum, startColNum], sheet.Cells[colNum + rowSize, startColNum]];
                                        range.Value2 = value;

                                        if (rowSize > 0)
                                        {
                                            range.Merge();
                                        }

                                        colNum += rowSize + 1;
                                    }
                                }

                                startColNum = startColNum + 1;
                            }

                            rowNum = colNum > rowNum ? colNum : rowNum;
                        }
                    }
                }

                // Because colNum always moves one past the last written cell, this is the first
                // free row. For example, starting at row 1 with three single-cell columns leaves
                // startRowNum at 4.
                startRowNum = rowNum;
            }

            // endColNum is one past the last written column. For example, starting at column 1,
            // two absolute views with FileColumns leave it at 3.
            endColNum = startColNum;
            startColNum = 1;
        }
    }
}
