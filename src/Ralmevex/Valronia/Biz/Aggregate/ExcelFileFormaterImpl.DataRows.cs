/*
 * Writes report header rows and data rows into an Excel worksheet through late-bound interop
 * calls, laid out by RangeView entries whose FileColumn items describe the cells. Non-loop ranges
 * are written first, once each, as header rows. Loop ranges follow and are written once per
 * DataRow of the table, so every data block lands below all header rows. Positions come from a
 * running rowNum and colNum: each cell takes colSpan + 1 sheet columns, and after each range or
 * data row rowNum moves down by the largest row span found. Columns whose name or Data uses the
 * "column.{date}" placeholder, or whose Loop flag is set, repeat once per entry from
 * Tool.GetDateColumn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using System.Data;
using Ralmevex.Valronia.Biz.Common.Aggregate;

namespace Ralmevex.Valronia.Biz.Aggregate
{
    public partial class ExcelFileFormaterImpl : FileFormater
    {
        /// <summary>
        /// Starts writing at (startRowNum, startColNum), and every range or data row restarts at
        /// startColNum, so all blocks are left-aligned. On return startRowNum holds the next free
        /// row and endColNum the column position reached by the last range or data row processed.
        /// startColNum and endRowNum keep the values passed in.
        /// </summary>
        private void CreatDataRows(System.Data.DataTable data, List<RangeView> list, Microsoft.Office.Interop.Excel.Application excel, Microsoft.Office.Interop.Excel.Worksheet sheet, ref int startRowNum, ref int startColNum, ref int endRowNum, ref int endColNum)
        {
            // Fetched once and shared by every date-expanding column in both passes. When the list
            // is empty those columns write nothing and take up no columns.
            List<string> dateColumn = Tool.GetDateColumn(data);
            // With a null or empty list nothing is written and startRowNum comes back unchanged.
            if (list != null && list.Count > 0)
            {
                // The same cursor carries on from the header pass into the loop pass, which is why
                // data rows start right below the last header range.
                int rowNum = startRowNum;//行号
                // FindAll keeps list order, so header ranges are written top to bottom in that
                // order, all before any loop range.
                foreach (RangeView range in list.FindAll(i => i.Loop == false))
                {
                    int rowMaxSpan = 1;
                    int colNum = startColNum;
                    // The type check is an exact match, so subclasses of FileColumn and other
                    // ColumnView types are skipped and take no space. A range with none of these
                    // writes nothing and leaves rowNum where it was, but endColNum is still reset
                    // to startColNum below.
                    List<ColumnView> columns = range.GetColumns().FindAll(c => c.GetType() == typeof(FileColumn));
                    if (columns.Count > 0)
                    {
                        foreach (FileColumn column in columns)
                        {
                            //取得单位格最大跨度
                            int rowSpan = GetRowSpan(data, column);
                            if (rowSpan > rowMaxSpan)
                            {
                                // rowMaxSpan starts at 1, so the range always moves down at least
                                // one row. For example, spans 1, 3 and 2 give an advance of 3
                                // rows.
                                rowMaxSpan = rowSpan;
                            }
                            //取得对应列宽度
                            int colSpan = GetColSpan(data, column);
                            // extraRows is the number of extra rows below the first one. For example,
                            // rowSpan 3 gives extraRows 2, so the range runs from rowNum to rowNum + 2.
                            // rowSpan 0 or 1 gives extraRows 0.
                            int extraRows = rowSpan > 1 ? rowSpan - 1 : 0;
                            // A named column is written as one label. A column with a null Name is
                            // a group, and its text comes from its Cells instead.
                            if (column.Name != null)
                            {
                                // This is a prefix match. The cell repeats once per date, and the
                                // date string itself is the value, written without LanguageFormat.
                                if (column.Name.StartsWith("column.{date}"))
                                {
                                    foreach (string date in dateColumn)
                                    {
                                        // Both corners are inclusive. With row r, colNum 3,
                                        // colSpan 2 and extraRows 1, the range covers rows r to
                                        // r+1 and columns 3 to 5.
                                        var cellRange = (Range)excel.GetType().InvokeMember("Range", System.Reflection.BindingFlags.GetProperty, null, excel, new object[] { sheet.Cells[rowNum, colNum], sheet.Cells[rowNum + extraRows, colNum + colSpan] });
                                        // Only the width is checked here, so a cell that is one
                                        // column wide but spans several rows is left unmerged,
                                        // even though extraRows rows are still included in the range.
                                        if (colSpan >= 1)
                                        {
                                            cellRange.GetType().InvokeMember("Merge", System.Reflection.BindingFlags.InvokeMethod, null, cellRange, null);
                                        }
                                        cellRange.GetType().InvokeMember("Value2", System.Reflection.BindingFlags.SetProperty, null, cellRange, new object[] { date });
                                        // Moving by colSpan + 1 places the next cell just right of
                                        // this block. With colNum 3 and colSpan 2, two dates take
                                        // columns 3–5 and 6–8, and colNum ends at 9.
                                        colNum = colNum + colSpan + 1;
                                    }
                                }
                                else
                                {
                                    var cellRange = (Range)excel.GetType().InvokeMember("Range", System.Reflection.BindingFlags.GetProperty, null, excel, new object[] { sheet.Cells[rowNum, colNum], sheet.Cells[rowNum + extraRows, colNum + colSpan] });
                                    // Height counts here as well, so a one-column label with
                                    // rowSpan 2 is still merged vertically. Merge is skipped only
                                    // when the range is a single cell.
                                    if (colSpan >= 1 || extraRows >= 1)
                                    {
                                        cellRange.GetType().InvokeMember("Merge", System.Reflection.BindingFlags.InvokeMethod, null, cellRange, null);
                                    }
                                    cellRange.GetType().InvokeMember("Value2", System.Reflection.BindingFlags.SetProperty, null, cellRange, new object[] { this.LanguageFormat(column.Name) });
                                    colNum = colNum + colSpan + 1;
                                }
                            }
                            else
                            {
                                // The group's Cells labels are written in sequence, and the whole
                                // sequence repeats once per date. The date text itself is not
                                // written here. For example, two dates and three Cells give six
                                // labels side by side.
                                if (column.Loop)
                                {
                                    foreach (string date in dateColumn)
                                    {
                                        if (column.Cells != null && column.Cells.Count > 0)
                                        {
                                            foreach (FileColumn row in column.Cells)
                                            {
                                                // The width comes from the parent column rather than
                                                // from the sub-cell, so all sub-cells in a group
                                                // have the same width. These cells are one row high,
                                                // because extraRows is not applied.
                                                int colSpan1 = GetColSpan(data, column);
                                                var cellRange = (Range)excel.GetType().InvokeMember("Range", System.Reflection.BindingFlags.GetProperty, null, excel, new object[] { sheet.Cells[rowNum, colNum], sheet.Cells[rowNum, colNum + colSpan1] });
                                                if (colSpan1 >= 1)
                                                {
                                                    cellRange.GetType().InvokeMember("Merge", System.Reflection.BindingFlags.InvokeMethod, null, cellRange, null);
                                                }
                                                cellRange.GetType().InvokeMember("Value2", System.Reflection.BindingFlags.SetProperty, null, cellRange, new object[] { this.LanguageFormat(row.Name) });
                                                colNum = colNum + colSpan1 + 1;
                                            }
                                        }
                                    }
                                    // Skips the Cells handling below, so the group is written only
                                    // once.
                                    continue;
                                }
                                if (column.Cells != null && column.Cells.Count > 0)
                                {
                                    foreach (FileColumn col in column.Cells)
                                    {
                                        // A sub-cell that has Rows becomes a vertical stack. Each
                                        // entry goes one row below the previous one, all in the
                                        // same column, starting at rowNum.
                                        if (col.Rows != null && col.Rows.Count > 0)
                                        {
                                            // A separate counter, so rowNum stays at the top of
                                            // the block for the columns that follow.
                                            int rownum = rowNum;
                                            foreach (FileColumn row in col.Rows)
                                            {
                                                // In the header, Data takes priority over Name as
                                                // the label, and whichever is chosen still passes
                                                // through LanguageFormat.
                                                string colname = row.Name;
                                                if (!string.IsNullOrEmpty(row.Data))
                                                {
                                                    colname = row.Data;
                                                }
                                                int colSpan1 = GetColSpan(data, column);
                                                var cellRange = (Range)excel.GetType().InvokeMember("Range", System.Reflection.BindingFlags.GetProperty, null, excel, new object[] { sheet.Cells[rownum, colNum], sheet.Cells[rownum, colNum + colSpan1] });
                                                if (colSpan1 >= 1)
                                                {
                                                    cellRange.GetType().InvokeMember("Merge", System.Reflection.BindingFlags.InvokeMethod, null, cellRange, null);
                                                }
                                                cellRange.GetType().InvokeMember("Value2", System.Reflection.BindingFlags.SetProperty, null, cellRange, new object[] { this.LanguageFormat(colname) });
                                                rownum++;
                                            }
                                            // After a stack the column moves by exactly one,
                                            // whatever colSpan1 is. The stack's height is not fed
                                            // into rowMaxSpan, so the row advance still comes only
                                            // from GetRowSpan.
                                            colNum++;
                                        }
                                        else
                                        {
                                            // A sub-cell without Rows is a single label on the
                                            // block's top row and advances like a normal cell.
                                            int colSpan1 = GetColSpan(data, column);
                                            var cellRange = (Range)excel.GetType().InvokeMember("Range", System.Reflection.BindingFlags.GetProperty, null, excel, new object[] { sheet.Cells[rowNum, colNum], sheet.Cells[rowNum, colNum + colSpan1] });
                                            if (colSpan1 >= 1)
                                            {
                                                cellRange.GetType().InvokeMember("Merge", System.Reflection.BindingFlags.InvokeMethod, null, cellRange, null);
                                            }
                                            cellRange.GetType().InvokeMember("Value2", System.Reflection.BindingFlags.SetProperty, null, cellRange, new object[] { this.LanguageFormat(col.Name) });
                                            colNum = colNum + colSpan1 + 1;
                                        }
                                    }
                                }
                            }
                        }
                        // All cells of a range share the top row rowNum, and the next range starts
                        // below the tallest span.
                        rowNum = rowNum + rowMaxSpan;
                    }
                    // This is overwritten for every range, so only the last header range's value
                    // survives unless the loop pass overwrites it again.
                    endColNum = colNum;
                }
                //循环列
                foreach (RangeView range in list.FindAll(i => i.Loop == true))
                {
                    // Each loop range produces one block per DataRow, stacked downward in table
                    // order. An empty table writes nothing for loop ranges.
                    foreach (DataRow dr in data.Rows)
                    {
                        int rowMaxSpan = 1;
                        // The column resets for every data row, while rowNum keeps growing across
                        // rows and ranges.
                        int colNum = startColNum;
                        List<ColumnView> columns = range.GetColumns().FindAll(c => c.GetType() == typeof(FileColumn));
                        if (columns.Count > 0)
                        {
                            foreach (FileColumn column in columns)
                            {
                                //取得单位格最大跨度
                                int rowSpan = GetRowSpan(data, column);
                                if (rowSpan > rowMaxSpan)
                                {
                                    rowMaxSpan = rowSpan;
                                }
                                //取得对应列宽度
                                int colSpan = GetColSpan(data, column);
                                int extraRows = rowSpan > 1 ? rowSpan - 1 : 0;

                                // In the data pass a loop group repeats its Cells once per date.
                                // Stacked entries put the current date into Data before the value
                                // is looked up in the current row.
                                if (column.Loop)
                                {
                                    foreach (string date in dateColumn)
                                    {
                                        if (column.Cells != null && column.Cells.Count > 0)
                                        {
                                            foreach (FileColumn row in column.Cells)
                                            {
                                                // Stacked entries read their values from dr. An
                                                // entry without Rows is written as a translated
                                                // label through LanguageFormat, the same as in the
                                                // header.
                                                if (row.Rows != null && row.Rows.Count > 0)
                                                {
                                                    int rownum = rowNum;
                                                    foreach (FileColumn c in row.Rows)
                                                    {
                                                        string colname = c.Name;
                                                        if (!string.IsNullOrEmpty(c.Data))
                                                        {
                                                            string tmpColumnData = c.Data;
                                                            // A Data that contains "column.{date}" gets the
                                                            // placeholder replaced by the current date; any
                                                            // other Data is looked up as it is.
                                                            if (c.Data.Contains("column.{date}"))
                                                            {
                                                                tmpColumnData = c.Data.Replace("column.{date}", date);
                                                            }
                                                            // The lookup key is the Data text after
                                                            // substitution. For example, Data "column.{date}"
                                                            // with date "D1" is looked up as "D1".
                                                            colname = this.GetDataRowColumnValue(dr, tmpColumnData);
                                                        }
                                                        int colSpan1 = GetColSpan(data, column);
                                                        var cellRange = (Range)excel.GetType().InvokeMember("Range", System.Reflection.BindingFlags.GetProperty, null, excel, new object[] { sheet.Cells[rownum, colNum], sheet.Cells[rownum, colNum + colSpan1] });
                                                        if (colSpan1 >= 1)
                                                        {
                                                            cellRange.GetType().InvokeMember("Merge", System.Reflection.BindingFlags.InvokeMethod, null, cellRange, null);
                                                        }
                                                        // Both looked-up values and the Name fallback are
                                                        // written as they are, without LanguageFormat,
                                                        // unlike header stacks.
                                                        cellRange.GetType().InvokeMember("Value2", System.Reflection.BindingFlags.SetProperty, null, cellRange, new object[] { colname });
                                                        rownum++;
                                                    }
                                                    // The stack takes one column whatever colSpan1 is,
                                                    // the same as in the header pass.
                                                    colNum++;
                                                }
                                                else
                                                {
                                                    int colSpan1 = GetColSpan(data, column);
                                                    var cellRange = (Range)excel.GetType().InvokeMember("Range", System.Reflection.BindingFlags.GetProperty, null, excel, new object[] { sheet.Cells[rowNum, colNum], sheet.Cells[rowNum, colNum + colSpan1] });
                                                    if (colSpan1 >= 1)
                                                    {
                                                        cellRange.GetType().InvokeMember("Merge", System.Reflection.BindingFlags.InvokeMethod, null, cellRange, null);
                                                    }
                                                    cellRange.GetType().InvokeMember("Value2", System.Reflection.BindingFlags.SetProperty, null, cellRange, new object[] { this.LanguageFormat(row.Name) });
                                                    colNum = colNum + colSpan1 + 1;
                                                }
                                            }
                                        }
                                    }
                                    continue;
                                }

                                // This mirrors the header group handling, but Data is used as a
                                // key into the current DataRow instead of being written literally.
                                if (column.Cells != null && column.Cells.Count > 0)
                                {
                                    foreach (FileColumn col in column.Cells)
                                    {
                                        if (col.Rows != null && col.Rows.Count > 0)
                                        {
                                            int rownum = rowNum;
                                            foreach (FileColumn row in col.Rows)
                                            {
                                                string colname = row.Name;
                                                if (!string.IsNullOrEmpty(row.Data))
                                                {
                                                    // The returned value is written directly, with no
                                                    // LanguageFormat applied.
                                                    colname = this.GetDataRowColumnValue(dr, row.Data);
                                                }
                                                int colSpan1 = GetColSpan(data, column);
                                                var cellRange = (Range)excel.GetType().InvokeMember("Range", System.Reflection.BindingFlags.GetProperty, null, excel, new object[] { sheet.Cells[rownum, colNum], sheet.Cells[rownum, colNum + colSpan1] });
                                                if (colSpan1 >= 1)
                                                {
                                                    cellRange.GetType().InvokeMember("Merge", System.Reflection.BindingFlags.InvokeMethod, null, cellRange, null);
                                                }
                                                cellRange.GetType().InvokeMember("Value2", System.Reflection.BindingFlags.SetProperty, null, cellRange, new object[] { colname });
                                                rownum++;
                                            }
                                            colNum++;
                                        }
                                        else
                                        {
                                            int colSpan1 = GetColSpan(data, column);
                                            var cellRange = (Range)excel.GetType().InvokeMember("Range", System.Reflection.BindingFlags.GetProperty, null, excel, new object[] { sheet.Cells[rowNum, colNum], sheet.Cells[rowNum, colNum + colSpan1] });
                                            if (colSpan1 >= 1)
                                            {
                                                cellRange.GetType().InvokeMember("Merge", System.Reflection.BindingFlags.InvokeMethod, null, cellRange, null);
                                            }
                                            // col.Name is written as it is, without
                                            // LanguageFormat, unlike the matching header branch.
                                            cellRange.GetType().InvokeMember("Value2", System.Reflection.BindingFlags.SetProperty, null, cellRange, new object[] { col.Name });
                                            colNum = colNum + colSpan1 + 1;
                                        }
                                    }
                                }
                                else if (column.Rows != null && column.Rows.Count > 0)
                                {
                                    // A column without Cells but with Rows stacks its entries
                                    // directly, one row each from rowNum down, in a single column,
                                    // and then advances one column.
                                    int rownum = rowNum;
                                    foreach (FileColumn row in column.Rows)
                                    {
                                        string colname = row.Name;
                                        if (!string.IsNullOrEmpty(row.Data))
                                        {
                                            colname = this.GetDataRowColumnValue(dr, row.Data);
                                        }
                                        int colSpan1 = GetColSpan(data, column);
                                        var cellRange = (Range)excel.GetType().InvokeMember("Range", System.Reflection.BindingFlags.GetProperty, null, excel, new object[] { sheet.Cells[rownum, colNum], sheet.Cells[rownum, colNum + colSpan1] });
                                        if (colSpan1 >= 1)
                                        {
                                            cellRange.GetType().InvokeMember("Merge", System.Reflection.BindingFlags.InvokeMethod, null, cellRange, null);
                                        }
                                        cellRange.GetType().InvokeMember("Value2", System.Reflection.BindingFlags.SetProperty, null, cellRange, new object[] { colname });
                                        rownum++;
                                    }
                                    colNum++;
                                }
                                else
                                {
                                    #region 列DataSource值类型
                                    // Name is the fallback text when Data is empty. Otherwise the
                                    // current row's value is looked up by Data and written
                                    // untranslated.
                                    string columeValue = column.Name;
                                    if (!string.IsNullOrEmpty(column.Data))
                                    {
                                        columeValue = this.GetDataRowColumnValue(dr, column.Data);
                                    }
                                    // This is the only data-block cell that uses extraRows, so a plain
                                    // value can be merged across several rows as well as across
                                    // columns.
                                    var cellRange = (Range)excel.GetType().InvokeMember("Range", System.Reflection.BindingFlags.GetProperty, null, excel, new object[] { sheet.Cells[rowNum, colNum], sheet.Cells[rowNum + extraRows, colNum + colSpan] });
                                    if (colSpan >= 1 || extraRows >= 1)
                                    {
                                        cellRange.GetType().InvokeMember("Merge", System.Reflection.BindingFlags.InvokeMethod, null, cellRange, null);
                                    }
                                    cellRange.GetType().InvokeMember("Value2", System.Reflection.BindingFlags.SetProperty, null, cellRange, new object[] { columeValue });
                                    colNum = colNum + colSpan + 1;
                                    #endregion
                                }

                            }
                            // Each data row advances by the largest GetRowSpan among its columns,
                            // with a minimum of 1. For example, three data rows with a largest
                            // span of 2 starting at row 5 begin at rows 5, 7 and 9, and the next
                            // free row is 11.
                            rowNum = rowNum + rowMaxSpan;
                        }
                        // This is updated after every data row, so the final value comes from the
                        // last row of the last loop range. An empty table leaves the header pass
                        // value in place.
                        endColNum = colNum;
                    }
                }
                // Hands the next free row back to the caller so further content can be appended
                // below. endRowNum is never assigned.
                startRowNum = rowNum;
            }
        }
    }
}
