/*
 * Writes the rows of a DataTable into an Excel worksheet through Interop. Each RangeView's columns
 * are laid out left to right as single cells or merged ranges, and each one gets a value,
 * alignment, colours and borders. The row and column cursors are passed by ref, so on return they
 * point past what was written and the next section can start there. The GreatTitles, GreatHeads
 * and GreatFoots wrappers forward their section's views to a CreateRange overload that takes the
 * view list first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Ralmevex.Valronia.Biz.Aggregate;
using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.Aggregate;

namespace Ralmevex.Valronia.Biz.Aggregate
{
    public partial class ExcelFileFormaterImpl : FileFormater
    {
        /// <summary>
        /// For every data row, each RangeView writes one horizontal band. The ref cursors are
        /// updated in place, and maxColNum is read only when a column asks to stretch to the right
        /// edge.
        /// </summary>
        private void CreateRange(DataTable data, List<RangeView> list, List<string> columnList, List<string> rows, Application excel, Worksheet sheet, ref int startRowNum, ref int startColNum, ref int endRowNum, ref int endColNum, int maxColNum)
        {
            // A null table writes nothing and leaves all cursors unchanged.
            if (data == null)
            {
                return;
            }
            for (int i = 0; i < data.Rows.Count; i++)
            {
                var dr = data.Rows[i];
                // With no views there is nothing to place for any row, so every row is skipped.
                if (list == null || list.Count <= 0)
                {
                    continue;
                }
                foreach (var rangeView in list)
                {
                    int finalRowSpan = 1;
                    // The exact type comparison removes only plain RegexColumn instances, so
                    // subclasses of RegexColumn are kept.
                    var columns = rangeView.GetColumns().FindAll(p => p.GetType() != typeof (RegexColumn));
                    // Because of the continue, a view with no usable columns resets the column
                    // cursor but does not advance the row cursor.
                    if (columns == null || columns.Count <= 0)
                    {
                        startColNum = 1;
                        continue;
                    }
                    foreach (FileColumn c in columns)
                    {
                        // A column is written only if it is visible and either has neither
                        // ColumnId nor AppendTo, or is named in columnList. With a null columnList
                        // only the first kind passes. Skipped columns do not move startColNum.
                        if (!c.Visible || !((string.IsNullOrEmpty(c.ColumnId) && string.IsNullOrEmpty(c.AppendTo)) ||
                            (columnList != null && (columnList.Contains(c.ColumnId) || columnList.Contains(c.AppendTo)))))
                        {
                            continue;
                        }


                        var rowSpan = GetRowSpan(data, c);
                        var colSpan = GetColSpan(data, c);

                        // The tallest span in the band decides how far the row cursor moves after
                        // this view.
                        if (finalRowSpan < rowSpan)
                        {
                            finalRowSpan = rowSpan;
                        }

                        // For example, startRowNum 5 with rowSpan 3 gives endRowNum 7, while a
                        // rowSpan of 0 or 1 keeps it at 5.
                        endRowNum = (rowSpan <= 1) ? startRowNum : (startRowNum + rowSpan - 1);
                        // A colSpan of -1 or less stretches the range to maxColNum, and 0 or 1
                        // means a single column. Otherwise, startColNum 2 with colSpan 4 gives
                        // endColNum 5.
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

                        #region 包含样式的设置

                        // Cells are merged, and get vertical alignment, only when the range covers
                        // more than one cell.
                        if (endRowNum - startRowNum > 0 || endColNum - startColNum > 0)
                        {
                            range.Merge();
                            range.VerticalAlignment = c.VerticalAlignment;
                        }
                        string v = string.Empty;
                        DateTime date = DateTime.MaxValue;
                        List<string> dataValues = new List<string>();
                        // Without Datas, v comes from Name when Data is null, otherwise from the
                        // row, and it is also the single format argument. With Datas, v stays
                        // empty and only dataValues is filled.
                        if (c.Datas == null || c.Datas.Count == 0)
                        {
                            if (c.Data == null)
                            {
                                v = c.Name;
                            }
                            else
                            {
                                v = c.GetDataValue(dr);
                            }
                            dataValues.Add(v);
                        }
                        else
                        {
                            dataValues = c.GetDataValues(dr);
                        }

                        // Date formatting changes only v. If parsing fails, the text is kept as it
                        // is.
                        if (!string.IsNullOrEmpty(c.DateFormater))
                        {
                            v = DateTime.TryParse(v, out date) ? date.ToString(c.DateFormater) : v;
                        }


                        Int32 num = Int32.MinValue;
                        var threshold = rangeView.Threshold;
                        // With Threshold 10, a v of "7" turns the font red. A v of "12", or any
                        // non-integer text such as "7.5", does not.
                        if (threshold > 0 && Int32.TryParse(v, out num))
                        {
                            if (num < threshold)
                            {
                                range.Font.Color = Color.Red;
                            }
                        }
                        // DataFormater is a composite format string filled from dataValues as {0},
                        // {1} and so on. It replaces v entirely, including any date formatting.
                        if (!string.IsNullOrEmpty(c.DataFormater))
                        {
                            v = String.Format(c.DataFormater, dataValues.ToArray());
                        }
                        // LanguageFormat is applied last, just before the text is written to the
                        // cell.
                        v = LanguageFormat(v);
                        range.Value2 = v;
                        range.HorizontalAlignment = c.HorizontalAlignment;
                        if (!c.InteriorColor.IsEmpty)
                        {
                            range.Interior.Color = c.InteriorColor;
                        }
                        range.Borders.Color = Color.Gainsboro;
                        range.Borders.LineStyle = XlLineStyle.xlContinuous;
                        range.Borders.Weight = XlBorderWeight.xlThin;
                        #endregion

                        // The next column starts just right of the last column this range used.
                        startColNum = endColNum + 1;
                    }

                    // finalRowSpan starts at 1, so a band always advances at least one row, even
                    // when every column was filtered out.
                    startRowNum = startRowNum + finalRowSpan;
                    startColNum = 1;
                }
            }
        }


        /// <summary>
        /// Returns the cell's text when the row's table has a column with that name. Otherwise the
        /// key itself is returned as a literal.
        /// </summary>
        private string GetDataRowColumnValue(DataRow dr, string key)
        {
            if (dr.Table.Columns.Contains(key))
            {
                var val = dr[key];
                return val.ToString();
            }
            return key;
        }

        /// <summary>
        /// The footer section is forwarded with null column and row filters.
        /// </summary>
        private void GreatFoots(List<RangeView> list,
                                Application excel,
                                Worksheet sheet,
                                ref int startRowNum,
                                ref int startColNum,
                                ref int endRowNum,
                                ref int endColNum,
                                int maxColNum,
                                DataTable data)
        {
            CreateRange(list,
                        null,
                        null,
                        excel,
                        sheet,
                        ref startRowNum,
                        ref startColNum,
                        ref endRowNum,
                        ref endColNum,
                        maxColNum,
                        data);
        }

        /// <summary>
        /// The header section passes its caller's column and row lists through, so these can
        /// restrict which named columns appear.
        /// </summary>
        private void GreatHeads(List<RangeView> list,
                                List<string> columns,
                                List<string> rows,
                                Application excel,
                                Worksheet sheet,
                                ref int startRowNum,
                                ref int startColNum,
                                ref int endRowNum,
                                ref int endColNum,
                                int maxColNum,
                                DataTable data)
        {
            CreateRange(list,
                        columns,
                        rows,
                        excel,
                        sheet,
                        ref startRowNum,
                        ref startColNum,
                        ref endRowNum,
                        ref endColNum,
                        maxColNum,
                        data);
        }

        /// <summary>
        /// Like the footer, the title section passes null column and row filters.
        /// </summary>
        private void GreatTitles(List<RangeView> list,
                                 Application excel,
                                 Worksheet sheet,
                                 ref int startRowNum,
                                 ref int startColNum,
                                 ref int endRowNum,
                                 ref int endColNum,
                                 int maxColNum,
                                 DataTable data)
        {
            CreateRange(list,
                        null,
                        null,
                        excel,
                        sheet,
                        ref startRowNum,
                        ref startColNum,
                        ref endRowNum,
                        ref endColNum,
                        maxColNum,
                        data);
        }
    }
}
