/*
 * Scans a table's column names for date-like prefixes and returns each distinct prefix once, in
 * the order the columns first match.
 */
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;

namespace Ralmevex.Valronia.Biz.Aggregate
{
    public class Tool
    {
        public static List<string> GetDateColumn(DataTable tableData)
        {
            List<string> lstDateColumn = new List<string>();
            foreach (var columnName in tableData.Columns)
            {
                #region second
                // The day pattern is tried before the month pattern because the month pattern also
                // matches a day prefix. A column named "1234-56-78X" gives "1234-56-78" here; with
                // the order reversed it would give "1234-56".
                const string SECONDPARTTEN = @"^[0-9]{4}[-][0-9]{2}[-][0-9]{2}";
                if (AddMatchedPrefix(columnName.ToString(), SECONDPARTTEN, ref lstDateColumn))
                {
                    continue;
                }
                #endregion

                #region week
                // Matches one or two digits followed directly by WEEK, so "12WEEK_A" gives
                // "12WEEK".
                const string WEEKPARTTEN = @"^[0-9]{1,2}WEEK";
                if (AddMatchedPrefix(columnName.ToString(), WEEKPARTTEN, ref lstDateColumn))
                {
                    continue;
                }
                #endregion

                #region month
                const string MONTHPARTTEN = @"^[0-9]{4}[-][0-9]{2}";
                if (AddMatchedPrefix(columnName.ToString(), MONTHPARTTEN, ref lstDateColumn))
                {
                    continue;
                }
                #endregion
            }

            return lstDateColumn;
        }

        private static bool AddMatchedPrefix(string column, string pattern, ref List<string> columnResult)
        {
            Match match = Regex.Match(column, pattern);
            if (!match.Success) return false;
            // Only the matched prefix is kept, not the full column name. Columns with the same
            // prefix add it once but still return true, so the later patterns are skipped for
            // them.
            var temp = match.ToString();
            if (!columnResult.Contains(temp))
            {
                columnResult.Add(temp);
            }
            return true;
        }      
    }
}
