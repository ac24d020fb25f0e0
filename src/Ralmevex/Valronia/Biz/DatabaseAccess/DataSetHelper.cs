/*
 * Builds new DataTables inside the wrapped DataSet by copying chosen columns out of a source
 * table, optionally through parent relations, or by grouping rows and aggregating them. Every
 * entry point first calls CreateTable, which parses each field to pick the new column's name and
 * type and adds the empty table to the DataSet. Rows are then filled field by field in the same
 * order, so column i of the result always matches fieldList[i].
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Ralmevex.Valronia.Biz.DatabaseAccess
{
    /// <summary>
    /// SELECT / JOIN / GROUP BY を模したテーブルをDataSetに作成するヘルパーです。
    /// フィールドは "列名 [別名]"、JOINでは "リレーション名.列名 [別名]"、
    /// GROUP BYでは "関数(列名) [別名]"（sum, count, max, min, avg, first, last）で指定します。
    /// </summary>
    internal class DataSetHelper
    {
        private DataSet dataSet;

        internal DataSetHelper(DataSet dataSet)
        {
            this.dataSet = dataSet;
        }

        internal DataTable CreateSelectInto(string tableName, DataTable sourceTable, List<string> fieldList, string rowFilter, string sort)
        {
            return this.Fill(tableName, sourceTable, fieldList, sourceTable.Select(rowFilter, sort));
        }

        internal DataTable CreateJoinInto(string tableName, DataTable sourceTable, List<string> fieldList, string rowFilter, string sort)
        {
            return this.Fill(tableName, sourceTable, fieldList, sourceTable.Select(rowFilter, sort));
        }

        internal DataTable CreateGroupByInto(string tableName, DataTable sourceTable, List<string> fieldList, string rowFilter, string groupBy)
        {
            // The group-by string is split on commas into trimmed column names, e.g. "Dept, Year"
            // gives Dept and Year; a null or empty string gives no fields and puts every row in
            // one group.
            string[] groupFields = (groupBy ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(f => f.Trim()).ToArray();
            DataTable table = this.CreateTable(tableName, sourceTable, fieldList);
            IEnumerable<IGrouping<string, DataRow>> groups = sourceTable.Select(rowFilter, groupBy).GroupBy(
                row => string.Join("\u0001", groupFields.Select(f => Convert.ToString(row[f]))));
            foreach (IGrouping<string, DataRow> group in groups)
            {
                DataRow newRow = table.NewRow();
                for (int i = 0; i < fieldList.Count; i++)
                {
                    string function;
                    string column = ParseField(fieldList[i], out function);
                    // DBNull values are dropped first, so count counts only non-null values, and
                    // sum, avg, max and min of an all-null group give DBNull.
                    List<object> values = group.Select(row => row[column]).Where(v => v != DBNull.Value).ToList();
                    switch (function)
                    {
                        // sum and avg convert each value to decimal, matching the decimal column
                        // type that CreateTable chose for them.
                        case "sum": newRow[i] = values.Count == 0 ? (object)DBNull.Value : values.Sum(v => Convert.ToDecimal(v)); break;
                        case "avg": newRow[i] = values.Count == 0 ? (object)DBNull.Value : values.Average(v => Convert.ToDecimal(v)); break;
                        case "count": newRow[i] = values.Count; break;
                        case "max": newRow[i] = values.Count == 0 ? DBNull.Value : values.Max(); break;
                        case "min": newRow[i] = values.Count == 0 ? DBNull.Value : values.Min(); break;
                        // Groups keep the sorted row order, so "last" takes the group's final row,
                        // DBNull included; "first", unknown function names and plain columns take
                        // the first row.
                        case "last": newRow[i] = group.Last()[column]; break;
                        default: newRow[i] = group.First()[column]; break;
                    }
                }
                table.Rows.Add(newRow);
            }

            return table;
        }

        private DataTable Fill(string tableName, DataTable sourceTable, List<string> fieldList, DataRow[] rows)
        {
            DataTable table = this.CreateTable(tableName, sourceTable, fieldList);
            foreach (DataRow row in rows)
            {
                DataRow newRow = table.NewRow();
                for (int i = 0; i < fieldList.Count; i++)
                {
                    string relation;
                    string column = ParseField(fieldList[i], out relation);
                    // A prefix is treated as a relation name; a row with no parent row under that
                    // relation gets DBNull for the column.
                    DataRow source = relation == null ? row : row.GetParentRow(relation);
                    newRow[i] = source == null ? DBNull.Value : source[column];
                }
                table.Rows.Add(newRow);
            }

            return table;
        }

        /// <summary>
        /// 指定フィールドの列を持つ空テーブルを作成し、DataSetに追加する
        /// </summary>
        private DataTable CreateTable(string tableName, DataTable sourceTable, List<string> fieldList)
        {
            DataTable table = new DataTable(tableName);
            foreach (string field in fieldList)
            {
                string prefix;
                string column = ParseField(field, out prefix);
                string[] parts = field.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // The alias is the last space-separated token, so "Rel.Name CustName" names the
                // column CustName, while a field without an alias keeps the bare column name.
                string alias = parts.Length > 1 ? parts[parts.Length - 1] : column;
                Type type;
                // count gives int and sum or avg gives decimal; relation columns take the parent
                // table's type, and everything else, including max, min, first and last, takes the
                // source column's type.
                if (prefix == "count") { type = typeof(int); }
                else if (prefix == "sum" || prefix == "avg") { type = typeof(decimal); }
                else if (prefix != null && this.dataSet.Relations.Contains(prefix)) { type = this.dataSet.Relations[prefix].ParentTable.Columns[column].DataType; }
                else { type = sourceTable.Columns[column].DataType; }
                table.Columns.Add(alias, type);
            }
            this.dataSet.Tables.Add(table);

            return table;
        }

        /// <summary>
        /// "prefix.列名 別名" または "関数(列名) 別名" を分解し、列名を返す
        /// </summary>
        private static string ParseField(string field, out string prefix)
        {
            string name = field.Trim().Split(' ')[0];
            prefix = null;
            int paren = name.IndexOf('(');
            // For "sum(Amount) Total" the name is "sum(Amount)", the paren is at index 3, the
            // lowercased prefix is "sum", and the column is the 6 characters from index 4,
            // "Amount".
            if (paren > 0 && name.EndsWith(")"))
            {
                prefix = name.Substring(0, paren).ToLowerInvariant();
                return name.Substring(paren + 1, name.Length - paren - 2);
            }

            int dot = name.IndexOf('.');
            if (dot > 0)
            {
                prefix = name.Substring(0, dot);
                return name.Substring(dot + 1);
            }

            return name;
        }
    }
}
