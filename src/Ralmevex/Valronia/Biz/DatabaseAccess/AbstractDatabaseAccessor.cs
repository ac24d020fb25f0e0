/*
 * Base class for database accessors. Subclasses implement reading, writing and altering tables
 * from an ADO.NET DataSet, opening and closing the connection, and mapping columns to SQL types.
 * This class supplies shared helpers that turn DataSet metadata into SQL fragments by appending to
 * lists the caller owns. Each helper returns the list's new total count, not the number of items
 * it added. GetSortedDataTableList orders tables parents-first, GetDataRelationsList filters
 * relations by query level, and CheckSubWhere rejects WHERE text that names unlimited-length
 * string columns.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.DatabaseAccess
{
    /// <summary>
    /// Disposal only records a flag; subclasses release any resources of their own by overriding
    /// Dispose(bool).
    /// </summary>
    internal abstract class AbstractDatabaseAccessor : IDisposable
    {
        #region Dispose

        private bool disposed = false;

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) {
            if (!this.disposed) {
                this.disposed = true;
            }
        }
        #endregion Dispose

        public enum ConstraintType { Primary, Unique, Default }

        public AbstractDatabaseAccessor()
        {
        }

        /// <summary>
        /// The constructor assigns neither the connection string nor the database type, so both
        /// start null until a subclass sets them.
        /// </summary>
        protected string DatabaseConnectStr { get; set; }
        protected string DatabaseType { get; set; }

        protected Dictionary<string, IDBErrorEventHandler> AlertEventHandlerList { get; set; }

        internal abstract void WriteDBDataSet(DataSet dataSet, bool insertIdentity);
        internal abstract void ReadDBDataSet(DataSet dataSet);
        internal abstract void ReadDBRelationDataSet(DataSet dataSet, string dstTableName);
        internal abstract void ReadDBRelationDataSet(DataSet dataSet, string dstTableName, string subWhere);
        internal abstract DataSet GetDBDataSet();
        internal abstract void AlterTableAddColumn(DataSet dataSet);
        internal abstract void AlterTableDropColumn(DataSet dataSet);
        internal abstract void DropTable(DataSet dataSet);
        internal abstract void ExecuteDBSqlFile(string filePath);
        internal abstract void ClearAllPools();
        internal abstract void ClearPool();
        internal abstract ConnectionState Open();
        internal abstract ConnectionState Close();

        protected abstract string GetDbType(System.Data.DataColumn dataColumn);
        protected abstract SqlDbType GetSqlDBType(System.Data.DataColumn dataColumn);
        protected abstract int AddWhereRelationKeyList(List<string> relationKeys, DataRelation dataRelation);
        protected abstract int AddJoinRelationKeyList(List<string> relationKeys, DataRelation dataRelation);

        /// <summary>
        /// Decodes the Base64 input, then XORs each consecutive byte pair into one output byte. For
        /// decoded bytes 0x10 0x41 the single result byte is 0x51. With an odd byte count the last
        /// byte is dropped. The bytes become text through Encoding.Default, which depends on the
        /// platform code page. Any failure, such as invalid Base64, is rethrown as a GaiaException
        /// that wraps the original.
        /// </summary>
        internal static string DecryptedPasswordData(string srcString)
        {
            try
            {
                Byte[] srcB = Convert.FromBase64String(srcString);
                Byte[] dstB = new Byte[(srcB.Length / 2)];

                for (int i = 0, j = 0; i < srcB.Length; i++)
                {
                    if ((i % 2) != 0)
                    {
                        dstB[j++] = (byte)(srcB[i - 1] ^ srcB[i]);
                    }
                }

                return System.Text.Encoding.Default.GetString(dstB);
            }
            catch (Exception ex)
            {
                throw new GaiaException("Error - DecryptedPasswordData", ex, GaiaError.System, GaiaLevel.TypePrivate1);
            }
        }

        /// <summary>
        /// Returns every table after all of its parent tables: tables with no parent relations come
        /// first in DataSet order, and the rest follow in passes as their parents get placed.
        /// </summary>
        protected List<DataTable> GetSortedDataTableList(DataSet ds)
        {
            List<DataTable> sortDataTableList = new List<DataTable>();
            List<DataTable> dataTableList = new List<DataTable>();
            foreach (DataTable table in ds.Tables)
            {
                if (table.ParentRelations.Count > 0)
                {
                    dataTableList.Add(table);
                }
                else
                {
                    sortDataTableList.Add(table);
                }
            }

            int errCounter = 0;
            // Example: A is a root, B has parent A and C has parent B, so the pending list is [B,
            // C]; pass one finds C blocked and moves B, and pass two moves C. Because errCounter
            // resets whenever a table moves, three straight passes without progress throw; this
            // happens on a relation cycle or a table that is its own parent.
            while (dataTableList.Count > 0)
            {
                errCounter++;
                // Scanning backwards means Remove shifts only entries already visited, so no
                // pending table is skipped in the pass.
                for (int i = dataTableList.Count - 1; i >= 0; i--)
                {
                    bool canDelete = true;
                    DataTable dataTable = dataTableList[i];
                    foreach (DataRelation relation in dataTable.ParentRelations)
                    {
                        if (!sortDataTableList.Contains(relation.ParentTable))
                        {
                            canDelete = false;
                            break;
                        }
                    }

                    if (canDelete)
                    {
                        dataTableList.Remove(dataTable);
                        sortDataTableList.Add(dataTable);
                        errCounter = 0;
                    }
                }

                if (2 < errCounter)
                {
                    string exceptionTableName = string.Empty;
                    foreach (DataTable table in dataTableList)
                    {
                        exceptionTableName = exceptionTableName + "\n\t\"[" + table.TableName + "]\"";
                    }
                    throw new GaiaException("Could not sort next tables." + exceptionTableName, GaiaError.UserDefine, GaiaLevel.TypePrivate2);
                }
            }

            return sortDataTableList;
        }

        /// <summary>
        /// A relation with no query-level property counts as level 0; a value that Convert.ToInt32
        /// cannot parse throws.
        /// </summary>
        protected List<DataRelation> GetDataRelationsList(DataSet dataSet, DataRelationLevel selectLevel)
        {
            List<DataRelation> relationsList = new List<DataRelation>();

            foreach (DataRelation dataRelation in dataSet.Relations)
            {
                int intLevel = 0;

                if (dataRelation.ExtendedProperties.Contains(Resources.EXTPROP_QUERYLEVEL))
                {
                    intLevel = Convert.ToInt32(dataRelation.ExtendedProperties[Resources.EXTPROP_QUERYLEVEL]);
                }

                if (intLevel == (int)selectLevel)
                {
                    relationsList.Add(dataRelation);
                }
            }

            return relationsList;
        }

        /// <summary>リストの中身を指定の文字列で繋げて１本の文字列にする</summary>
        /// <param name="srcList">string objects</param>
        protected string ConvertListToString(List<string> srcList, string conectString)
        {
            string joined = string.Empty;

            foreach (string str in srcList)
            {
                // The separator is added only once joined holds non-whitespace text: ["a","b"]
                // with "AND" gives "a AND b", and ["","a"] gives "a".
                if (!string.IsNullOrWhiteSpace(joined))
                {
                    joined = joined + " " + conectString + " ";
                }
                joined = joined + str;
            }

            return joined;
        }

        /// <summary>JOIN句で使うChildのリストを作る</summary>
        protected int GetChildColumnsList(List<string> children, DataRelation dataRelation)
        {
            // Pairs parent and child columns by position and keeps the child column only when both
            // names match exactly and case-sensitively, skipping duplicates.
            for (int i = 0; i < dataRelation.ParentColumns.Length; i++)
            {
                string childColumn = ("[" + dataRelation.ChildTable.TableName + "].[" + dataRelation.ChildColumns[i].ColumnName + "]");
                if (string.Equals(dataRelation.ParentColumns[i].ColumnName, dataRelation.ChildColumns[i].ColumnName))
                {
                    if (!children.Contains(childColumn))
                    {
                        children.Add(childColumn);
                    }
                }
            }
            return children.Count;
        }

        /// <summary>
        /// With withTableName set, columns whose select property is false are left out and names
        /// are qualified; without it, every column is listed. A table T with column C whose real
        /// name is R gives [T].[R] AS [C].
        /// </summary>
        protected int AddSelectColumnList(List<string> columnNames, DataTable dataTable, bool withTableName)
        {
            foreach (DataColumn dataColumn in dataTable.Columns)
            {
                if (withTableName)
                {
                    if (dataColumn.ExtendedProperties.ContainsKey(Resources.EXTPROP_SELECT) &&
                        !Convert.ToBoolean(dataColumn.ExtendedProperties[Resources.EXTPROP_SELECT]))
                    {
                        continue;
                    }

                    if (dataColumn.ExtendedProperties.ContainsKey(Resources.EXTPROP_REALNAME))
                    {
                        columnNames.Add("[" + dataTable.TableName + "].[" + dataColumn.ExtendedProperties[Resources.EXTPROP_REALNAME] + "] AS [" + dataColumn.ColumnName + "]");
                    }
                    else
                    {
                        columnNames.Add("[" + dataTable.TableName + "].[" + dataColumn.ColumnName + "]");
                    }
                }
                else
                {
                    if (dataColumn.ExtendedProperties.ContainsKey(Resources.EXTPROP_REALNAME))
                    {
                        columnNames.Add("[" + dataColumn.ExtendedProperties[Resources.EXTPROP_REALNAME] + "] AS [" + dataColumn.ColumnName + "]");
                    }
                    else
                    {
                        columnNames.Add("[" + dataColumn.ColumnName + "]");
                    }
                }
            }
            return columnNames.Count;
        }

        /// <summary>
        /// Appends [Real] AS [Name] or [Name] only when that exact string is not already in the
        /// list.
        /// </summary>
        protected int AddFromTableList(List<string> tablesNames, DataTable dataTable)
        {
            string tableName = string.Empty;

            if (dataTable.ExtendedProperties.ContainsKey(Resources.EXTPROP_REALNAME))
            {
                tableName = tableName + "[" + dataTable.ExtendedProperties[Resources.EXTPROP_REALNAME] + "] AS [" + dataTable.TableName + "]";
            }
            else
            {
                tableName = tableName + "[" + dataTable.TableName + "]";
            }

            if (!tablesNames.Contains(tableName))
            {
                tablesNames.Add(tableName);
            }

            return tablesNames.Count;
        }

        protected int AddDictionarySqlParameter(Dictionary<DataColumn, string> columnDictionary, DataTable dt)
        {
            foreach (DataColumn column in dt.Columns)
            {
                if (!columnDictionary.ContainsValue("@" + column.ColumnName.Replace(" ", "_").Replace("-", "_")))
                {
                    // 初めてのカラム名ならば
                    columnDictionary.Add(column, "@" + column.ColumnName.Replace(" ", "_").Replace("-", "_"));
                }
                else
                {
                    // 重複カラム名ならば

                    int Index = 0;  // 重複回数
                    // The suffix starts at the number of existing names that contain the base
                    // name, then climbs until unused: with only @Order_Id present, the new name is
                    // @Order_Id1.
                    foreach (string columnName in columnDictionary.Values)
                    {
                        if (columnName.Contains(column.ColumnName.Replace(" ", "_").Replace("-", "_")))
                        {
                            // 含まれている場合、重複回数をカウント + 1
                            Index++;
                        }
                    }

                    while (columnDictionary.ContainsValue("@" + column.ColumnName.Replace(" ", "_").Replace("-", "_") + Convert.ToString(Index)))
                    {
                        Index++;
                    }

                    columnDictionary.Add(column, "@" + column.ColumnName.Replace(" ", "_").Replace("-", "_") + Convert.ToString(Index));
                }
            }

            return columnDictionary.Count;
        }

        /// <summary>
        /// Uppercases the text and splits it on operator symbols and on AND and OR. It throws if
        /// any trimmed fragment equals, ignoring case, a string column with MaxLength below zero,
        /// either as Column or as Table.Column. For "Memo = 'x'", the fragment "MEMO" rejects an
        /// unlimited column Memo.
        /// </summary>
        protected void CheckSubWhere(DataSet dataSet, string subWhere)
        {
            string[] separaters = { "=", "<", ">", "+", "-", "%", "*", "/", "AND", "OR" };
            string[] subWheres = subWhere.ToUpperInvariant().Split(separaters, StringSplitOptions.RemoveEmptyEntries);
            foreach (DataTable table in dataSet.Tables)
            {
                foreach (DataColumn dc in table.Columns)
                {
                    if (dc.DataType.Equals(typeof(string)) && (dc.MaxLength < 0))
                    {
                        foreach (string oneWhere in subWheres)
                        {
                            if (oneWhere.Trim().Equals(table.TableName + "." + dc.ColumnName, StringComparison.CurrentCultureIgnoreCase)
                                || oneWhere.Trim().Equals(dc.ColumnName, StringComparison.CurrentCultureIgnoreCase))
                            {
                                throw new GaiaException("'" + subWhere + "' has invalid parameter", GaiaError.UserDefine, GaiaLevel.TypePrivate4);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>Identityのあるテーブルかチェック</summary>
        /// <param name="dt">DataTable object</param>
        protected bool HasIdentityColumn(DataTable dt)
        {
            // A table with no columns returns false.
            foreach (DataColumn column in dt.Columns)
            {
                if (column.AutoIncrement)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
