/*
 * Writes header label blocks into an Excel worksheet. Each RangeView becomes one band of rows, and
 * each of its visible, selected non-regex columns becomes a cell or merged block, placed left to
 * right. CreateRange moves the caller's row and column cursors by reference, so later writing can
 * continue below the last band. LanguageFormat turns a column's Name into the label text through
 * langDic, and CreateRange appends the current date in en-US format when the column has a date
 * format.
 */
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using DataTable = System.Data.DataTable;
using Font = Microsoft.Office.Interop.Excel.Font;

namespace Ralmevex.Valronia.Biz.Aggregate
{
    public partial class ExcelFileFormaterImpl : FileFormater
    {
        #region private method

        /// <summary>
        /// startRowNum and startColNum mark the top-left cell of the next block, and endRowNum and
        /// endColNum are overwritten for each column. On return startColNum is 1 and startRowNum
        /// sits below the last band. A null or empty list leaves every cursor unchanged.
        /// </summary>
        private void CreateRange(List<RangeView> list, List<string> columnList, List<string> rowList, Microsoft.Office.Interop.Excel.Application excel, Worksheet sheet,
            ref int startRowNum, ref int startColNum, ref int endRowNum, ref int endColNum, int maxColNum, DataTable data)
        {
            if (list != null && list.Count > 0)
            {
                foreach (RangeView view in list)
                {
                    // max holds the tallest rowSpan in the band and starts at 1, so a band of
                    // one-row labels still moves the cursor down one row.
                    int max = 1;
                    List<ColumnView> columns = view.GetColumns().FindAll(p => p.GetType() != typeof(RegexColumn));
                    #region 遍历全部Column
                    if (columns != null
                           && columns.Count > 0)
                    {
                        foreach (FileColumn column in columns)
                        {
                            if (column.Visible)
                            {
                                // A column is written when it has neither ColumnId nor AppendTo,
                                // or when columnList contains either one. With a null columnList,
                                // only columns with both empty pass.
                                if ((string.IsNullOrEmpty(column.ColumnId)
                                        && string.IsNullOrEmpty(column.AppendTo))
                                        || (columnList != null
                                           && (columnList.Contains(column.ColumnId)
                                                || columnList.Contains(column.AppendTo)))
                                   )
                                {
                                    #region 设置合并单元格位置
                                    int rowSpan = GetRowSpan(data, column);
                                    int colSpan = GetColSpan(data, column);
                                    if (max < rowSpan)
                                    {
                                        max = rowSpan;
                                    }
                                    // For example, a rowSpan of 3 starting at row 5 ends at row 7.
                                    // A span of 1 or less stays on the start row.
                                    endRowNum = (rowSpan <= 1 ? startRowNum : startRowNum + rowSpan - 1);
                                    // A colSpan of -1 or less stretches to maxColNum, 0 or 1 takes
                                    // one column, and larger values widen the block. For example,
                                    // colSpan 4 at column 2 ends at column 5.
                                    if (colSpan <= -1)
                                    {
                                        endColNum = maxColNum;
                                    }
                                    else if (colSpan > -1 && colSpan <= 1)
                                    {
                                        endColNum = startColNum;
                                    }
                                    else
                                    {
                                        endColNum = startColNum + colSpan - 1;
                                    }

                                    var range = excel.Range[sheet.Cells[startRowNum, startColNum], sheet.Cells[endRowNum, endColNum]];
                                    // Only blocks wider or taller than one cell are merged and
                                    // given the column's vertical alignment.
                                    if (endRowNum - startRowNum > 0 || endColNum - startColNum > 0)
                                    {
                                        range.Merge();
                                        range.VerticalAlignment = column.VerticalAlignment;
                                    }
                                    #endregion

                                    string coloumnName = LanguageFormat(column.Name);
                                    string dateStr = string.Empty;
                                    if (!string.IsNullOrEmpty(column.DateFormater))
                                    {
                                        var dtfi = new System.Globalization.CultureInfo("en-US", false).DateTimeFormat;
                                        dateStr = DateTime.Now.ToString(column.DateFormater, dtfi);
                                    }
                                    // The label is the translated name followed directly by the
                                    // date string, with no separator.
                                    range.Value2 = String.Format("{0}{1}", coloumnName, dateStr);
                                    range.HorizontalAlignment = column.HorizontalAlignment;
                                    if (!column.InteriorColor.IsEmpty)
                                    {
                                        range.Interior.Color = column.InteriorColor;
                                    }
                                    range.Borders.Color = Color.Gainsboro;
                                    range.Borders.LineStyle = XlLineStyle.xlContinuous;
                                    range.Borders.Weight = XlBorderWeight.xlThin;
                                    // The next label starts in the column right after this block,
                                    // so labels in a band never overlap.
                                    startColNum = endColNum + 1;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A band whose filtered column list is empty adds no rows. A band whose
                        // columns are all hidden or unselected keeps max at 1 and still takes one
                        // row.
                        max = 0;
                    }
                    #endregion
                    startRowNum += max;
                    // Every band starts again at the first column.
                    startColNum = 1;
                }
            }
        }

        private string LanguageFormat(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return string.Empty;
            }
            // A key with no langDic entry is shown as the key itself.
            if (!langDic.ContainsKey(key))
            {
                return key;
            }
            return langDic[key];
        }
        #endregion
    }
}
