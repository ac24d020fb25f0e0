/*
 * Keeps one in-memory ADO.NET DataSet per format ID and lets callers shape it, fill it and query
 * it. The constructor either starts empty or loads an XML file whose column types must all be in a
 * fixed set. Columns, keys and relations are added afterwards; records are built as one row per
 * table and attached, changed, read or deleted through the DataRec row list. Queries return rows
 * grouped by row index across tables, and two writers save the schema or the data to a fixed file
 * name only when the content has changed. Nearly every member takes one static lock, so all
 * instances share a single lock.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Data;
using System.Security.Cryptography;

using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;


namespace Ralmevex.Valronia.Biz.DatabaseAccess
{
    /// <summary>
    /// DBDataSetの実データクラス
    /// </summary>
    public class RealDataSet : AbstractDataSet
    {
        /// <summary>
        /// Static lock object taken by nearly every member, so work on any RealDataSet waits for
        /// work on every other instance, not only on the same DataSet.
        /// </summary>
        private static volatile object dataSetLock = new Object();

        /// <summary>
        /// The DataSet that holds all tables, columns, relations and rows. The constructor creates
        /// it, every member below reads or changes it, and Dispose releases it.
        /// </summary>
        private DataSet userDataSet;
        /// <summary>
        /// Set by Dispose so the DataSet is disposed at most once, even when Dispose runs more than
        /// once.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Format ID given to the constructor. It becomes the DataSet name and the prefix of every
        /// file name built by GetXmlShcemaFile and GetXmlFile.
        /// </summary>
        private string userFormatID;

        #region DataSetコンストラクタ

        /// <summary>
        /// DataSetコンストラクタ
        /// </summary>
        /// <param name="inFormatID"></param>
        /// <param name="filePath"></param>
        /// <param name="alertEventHandlerList"></param>
        public RealDataSet(string inFormatID, string filePath, Dictionary<string, IDBErrorEventHandler> alertEventHandlerList)
        {
            // The handler list is stored before any file work, because each failure branch below
            // sends the error message to every handler in it before throwing.
            this.userFormatID = inFormatID;
            this.AlertEventHandlerList = alertEventHandlerList;

            // The whole build and load runs under the shared lock, so no other instance touches
            // its own DataSet while this one reads the file.
            lock (RealDataSet.dataSetLock)
            {
                this.userDataSet = new DataSet();
                if (this.userDataSet != null)
                {
                    this.userDataSet.DataSetName = this.userFormatID;
                }

                // An empty path leaves an empty, named DataSet that callers then fill with
                // SetColumnFormat. Only a non-empty path triggers the load and the type check.
                if (filePath.Length > 0)
                {
                    try
                    {
                        // The XML may carry an inline schema or leave ADO.NET to infer one. Any
                        // read error is sent to every handler tagged "read", then wrapped as
                        // INVALID_PARAM.
                        this.userDataSet.ReadXml(filePath);
                    }
                    catch (Exception e)
                    {
                        foreach (IDBErrorEventHandler eventHandler in AlertEventHandlerList.Values)
                        {
                            eventHandler.Send(e.Message, "read");
                        }
                        throw new GaiaException("Exception - ReadXml", e, GaiaError.INVALID_PARAM, GaiaLevel.ERROR);
                    }

                    // After a successful load, every column of every table is checked against the
                    // nine allowed type names. The first column with any other type stops the
                    // whole load.
                    try
                    {
                        foreach (DataTable dataTable in this.userDataSet.Tables)
                        {
                            foreach (DataColumn dataColumn in dataTable.Columns)
                            {
                                string typeName;
                                typeName = dataColumn.DataType.Name;

                                // The match is on the short type name, so "Int32" passes whatever
                                // namespace the type lives in. Decimal, Byte or byte-array
                                // columns, for example, fall to default and throw.
                                switch (typeName)
                                {
                                    case "Boolean":
                                    case "DateTime":
                                    case "Double":
                                    case "Guid":
                                    case "Int16":
                                    case "Int32":
                                    case "Int64":
                                    case "Single":
                                    case "String":
                                        break;
                                    default:
                                        // This IO_ERROR exception is thrown inside the try, so the
                                        // catch below gets it. Handlers receive its message, and
                                        // the caller gets an INVALID_PARAM GaiaException whose
                                        // inner exception is this one.
                                        throw new GaiaException(
                                            string.Format("{0} type column is contains.", typeName),
                                            GaiaError.IO_ERROR,
                                            GaiaLevel.ERROR
                                        );
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        foreach (IDBErrorEventHandler eventHandler in AlertEventHandlerList.Values)
                        {
                            eventHandler.Send(e.Message, "read");
                        }
                        throw new GaiaException("Exception - ReadXml", e, GaiaError.INVALID_PARAM, GaiaLevel.ERROR);
                    }
                }
            }
        }

        #endregion

        #region formatIDプロパティ

        /// <summary>
        /// フォーマットIDプロパティ
        /// </summary>
        public override string FormatID
        {
            // Read-only. The ID is fixed for the instance's lifetime because file names and the
            // DataSet name are built from it.
            get { return this.userFormatID; }
        }
        #endregion

        #region SetColumnFormatメソッド

        /// <summary>
        /// カラムフォーマットの情報を設定するメソッド
        /// </summary>
        /// <param name="columnFormat"></param>
        /// <param name="tableID"></param>
        internal override void SetColumnFormat(IColumnFormat columnFormat, string tableID)
        {
            // Tells whether the target table was found. Once a table with the name is seen, it
            // ends up true whether the column already existed or was just added, so a new table is
            // created only when no table has that name.
            bool exists;
            lock (RealDataSet.dataSetLock)
            {
                exists = false;

                foreach (DataTable dataTable in this.userDataSet.Tables)
                {
                    // Table names are compared with ==, so the match is exact and case-sensitive.
                    if (dataTable.TableName == tableID)
                    {
                        foreach (DataColumn dc in dataTable.Columns)
                        {
                            if (dc.ColumnName == columnFormat.ColumnID)
                            {
                                exists = true;
                                break;
                            }
                        }

                        // An existing column with the same ID is left as it is. Its properties are
                        // not updated from columnFormat, so calling again with new settings
                        // changes nothing.
                        if (!exists)
                        {
                            using (DataColumn dataColumn = new DataColumn())
                            {
                                dataColumn.ColumnName = columnFormat.ColumnID;
                                dataColumn.AllowDBNull = columnFormat.AllowDBNull;
                                dataColumn.MaxLength = columnFormat.MaxLength;
                                dataColumn.Unique = columnFormat.Unique;
                                dataColumn.AutoIncrement = columnFormat.AutoIncrement;
                                // Auto-increment columns get the seed and step negated. A format
                                // with seed 1 and step 1 gives keys -1, -2, -3, and so on. Without
                                // auto-increment the two values are copied as they are.
                                if (dataColumn.AutoIncrement)
                                {
                                    dataColumn.AutoIncrementSeed = -columnFormat.AutoIncrementSeed;
                                    dataColumn.AutoIncrementStep = -columnFormat.AutoIncrementStep;
                                }
                                else
                                {
                                    dataColumn.AutoIncrementSeed = columnFormat.AutoIncrementSeed;
                                    dataColumn.AutoIncrementStep = columnFormat.AutoIncrementStep;
                                }
                                dataColumn.ReadOnly = columnFormat.ReadOnly;
                                dataColumn.DataType = columnFormat.DataType;
                                dataColumn.Expression = columnFormat.Expression;
                                dataColumn.DefaultValue = columnFormat.DefaultValue;
                                // The real-name extended property is added only for a non-blank
                                // name. The select flag is always stored, so every column added
                                // here carries it.
                                if (!string.IsNullOrWhiteSpace(columnFormat.RealName))
                                {
                                    dataColumn.ExtendedProperties.Add(Resources.EXTPROP_REALNAME, columnFormat.RealName);
                                }
                                dataColumn.ExtendedProperties.Add(Resources.EXTPROP_SELECT, columnFormat.IsSelectColumn);
                                // The column is added after all properties are set, while it is
                                // still detached, and it stays attached to the table.
                                dataTable.Columns.Add(dataColumn);
                                exists = true;
                            }
                        }
                    }
                }

                // No table with tableID exists. A new table is created, added to the DataSet, and
                // given this one column with the same property mapping as above.
                if (!exists)
                {
                    DataTable dataTable = new DataTable();
                    using (dataTable)
                    {
                        dataTable.TableName = tableID;
                        // The table is added to the DataSet before its first column exists, so the
                        // table is visible by name for later calls even with a single column.
                        this.userDataSet.Tables.Add(dataTable);

                        using (DataColumn dataColumn = new DataColumn())
                        {
                            dataColumn.ColumnName = columnFormat.ColumnID;
                            dataColumn.AllowDBNull = columnFormat.AllowDBNull;
                            dataColumn.MaxLength = columnFormat.MaxLength;
                            dataColumn.Unique = columnFormat.Unique;
                            dataColumn.AutoIncrement = columnFormat.AutoIncrement;
                            if (dataColumn.AutoIncrement)
                            {
                                dataColumn.AutoIncrementSeed = -columnFormat.AutoIncrementSeed;
                                dataColumn.AutoIncrementStep = -columnFormat.AutoIncrementStep;
                            }
                            else
                            {
                                dataColumn.AutoIncrementSeed = columnFormat.AutoIncrementSeed;
                                dataColumn.AutoIncrementStep = columnFormat.AutoIncrementStep;
                            }
                            dataColumn.ReadOnly = columnFormat.ReadOnly;
                            dataColumn.DataType = columnFormat.DataType;
                            dataColumn.Expression = columnFormat.Expression;
                            dataColumn.DefaultValue = columnFormat.DefaultValue;
                            if (!string.IsNullOrWhiteSpace(columnFormat.RealName))
                            {
                                dataColumn.ExtendedProperties.Add(Resources.EXTPROP_REALNAME, columnFormat.RealName);
                            }
                            dataColumn.ExtendedProperties.Add(Resources.EXTPROP_SELECT, columnFormat.IsSelectColumn);
                            dataTable.Columns.Add(dataColumn);
                        }
                    }
                }
            }
        }
        #endregion

        #region GetXmlShcemaFileメソッド

        /// <summary>
        /// WriteXmlSchemaメソッド
        /// </summary>
        /// <param name="folderPath">フォルダーパス</param>
        /// <returns></returns>
        internal override string GetXmlShcemaFile(string folderPath)
        {
            // filePath1 is the random temp file, filePath2 the fixed target "<formatID>_S.xml"
            // that is returned. fileName is built step by step inside the loop.
            string filePath1, filePath2, fileName;
            RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
            byte[] randomFileNameBytes = null;
            try
            {
                try
                {
                    // CreateDirectory also succeeds when the folder already exists. A bad or
                    // inaccessible path is reported to every handler as "write" and thrown as
                    // FATAL.
                    Directory.CreateDirectory(folderPath);
                }
                catch (Exception e)
                {
                    foreach (IDBErrorEventHandler eventHandler in AlertEventHandlerList.Values)
                    {
                        eventHandler.Send(e.Message, "write");
                    }
                    throw new GaiaException("Exception - folderPath is not correct", e, GaiaError.INVALID_PARAM, GaiaLevel.FATAL);
                }

                // ファイルパスの作成
                do
                {
                    randomFileNameBytes = new byte[2];
                    rng.GetBytes(randomFileNameBytes);
                    fileName = BitConverter.ToString(randomFileNameBytes);
                    fileName = this.userFormatID + "_S" + fileName + ".tmp";
                    filePath1 = Path.Combine(folderPath, fileName);
                } while (File.Exists(filePath1));

                lock (RealDataSet.dataSetLock)
                {
                    try
                    {
                        // Only the schema is written here: tables, columns, keys and relations,
                        // with no rows.
                        this.userDataSet.WriteXmlSchema(filePath1);
                    }
                    catch (Exception e)
                    {
                        foreach (IDBErrorEventHandler eventHandler in AlertEventHandlerList.Values)
                        {
                            eventHandler.Send(e.Message, "write");
                        }
                        throw new GaiaException("Exception - WriteXmlSchema (Temporary File)", e, GaiaError.IO_ERROR, GaiaLevel.ERROR);
                    }

                    filePath2 = Path.Combine(folderPath, this.userFormatID + "_S.xml");

                    // isDuplicate becomes true only when a target already exists and matches the
                    // temp file byte for byte. In that case the existing file is kept, so its
                    // write time does not change when the schema has not changed.
                    bool isDuplicate = false;
                    if (File.Exists(filePath2))
                    {
                        // CompareFile gets the target first and the temp file second. Because the
                        // two paths always differ, the result comes from the byte comparison, not
                        // from the path shortcut.
                        isDuplicate = this.CompareFile(filePath2, filePath1);
                        if (isDuplicate)
                        {
                            try
                            {
                                File.Delete(filePath1);
                            }
                            catch (Exception e)
                            {
                                foreach (IDBErrorEventHandler eventHandler in AlertEventHandlerList.Values)
                                {
                                    eventHandler.Send(e.Message, "write");
                                }
                                throw new GaiaException("Exception - GetXmlShcemaFile", e, GaiaError.IO_ERROR, GaiaLevel.ERROR);
                            }
                        }
                        else
                        {
                            // 重複でない場合は、重複ファイルを削除して新規ファイルをリネーム
                            try
                            {
                                // The target differs from the new schema, so it is deleted first.
                                // File.Move below does not overwrite an existing file.
                                File.Delete(filePath2);
                            }
                            catch (Exception e)
                            {
                                foreach (IDBErrorEventHandler eventHandler in AlertEventHandlerList.Values)
                                {
                                    eventHandler.Send(e.Message, "write");
                                }
                                // If the old target cannot be deleted, the temp file is removed
                                // before throwing, so no temp file is left behind for this case.
                                File.Delete(filePath1);
                                throw new GaiaException("Exception - GetXmlShcemaFile", e, GaiaError.IO_ERROR, GaiaLevel.ERROR);
                            }
                        }
                    }

                    // Reached when there was no target or the old one was deleted. The temp file
                    // is renamed to the target name.
                    if (!isDuplicate)
                    {
                        try
                        {
                            File.Move(filePath1, filePath2);
                        }
                        catch (Exception e)
                        {
                            foreach (IDBErrorEventHandler eventHandler in AlertEventHandlerList.Values)
                            {
                                eventHandler.Send(e.Message, "write");
                            }
                            throw new GaiaException("Exception - GetXmlShcemaFile", e, GaiaError.IO_ERROR, GaiaLevel.ERROR);
                        }
                    }
                }
            }
            finally
            {
                // The random generator is disposed on every path, including the throws above.
                if (rng != null)
                {
                    rng.Dispose();
                }
            }

            // The same fixed path comes back whether the file was just written or the existing
            // identical one was kept.
            return filePath2;
        }
        #endregion

        #region GetXmlFileメソッド

        /// <summary>
        /// GetXmlFileメソッド
        /// </summary>
        /// <param name="folderPath">フォルダパス</param>
        /// <returns>フルパス</returns>
        internal override string GetXmlFile(string folderPath)
        {
            // Same flow as GetXmlShcemaFile, but with the "_X" prefix and the target
            // "<formatID>_X.xml".
            string filePath1, filePath2, fileName;
            RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
            byte[] randomFileNameBytes = null;
            try
            {
                try
                {
                    Directory.CreateDirectory(folderPath);
                }
                catch (Exception e)
                {
                    foreach (IDBErrorEventHandler eventHandler in AlertEventHandlerList.Values)
                    {
                        eventHandler.Send(e.Message, "write");
                    }
                    throw new GaiaException("Exception - folderPath is not correct", e, GaiaError.INVALID_PARAM, GaiaLevel.FATAL);
                }

                // ファイルパスの作成
                do
                {
                    randomFileNameBytes = new byte[2];
                    rng.GetBytes(randomFileNameBytes);
                    fileName = BitConverter.ToString(randomFileNameBytes);
                    fileName = this.userFormatID + "_X" + fileName + ".tmp";
                    filePath1 = Path.Combine(folderPath, fileName);
                } while (File.Exists(filePath1));

                lock (RealDataSet.dataSetLock)
                {
                    try
                    {
                        // WriteSchema puts the schema inline before the rows. The file can then be
                        // read back by the constructor with column types kept, so the type check
                        // there sees the declared types.
                        this.userDataSet.WriteXml(filePath1, XmlWriteMode.WriteSchema);
                    }
                    catch (Exception e)
                    {
                        foreach (IDBErrorEventHandler eventHandler in AlertEventHandlerList.Values)
                        {
                            eventHandler.Send(e.Message, "write");
                        }
                        throw new GaiaException("Exception - WriteXml (Temporary File)", e, GaiaError.IO_ERROR, GaiaLevel.ERROR);
                    }

                    filePath2 = Path.Combine(folderPath, this.userFormatID + "_X.xml");

                    bool isDuplicate = false;
                    // As with the schema, an identical existing file is kept and the temp file
                    // deleted. A differing one is replaced by renaming the temp file.
                    if (File.Exists(filePath2))
                    {
                        isDuplicate = this.CompareFile(filePath2, filePath1);
                        if (isDuplicate)
                        {
                            try
                            {
                                File.Delete(filePath1);
                            }
                            catch (Exception e)
                            {
                                foreach (IDBErrorEventHandler eventHandler in AlertEventHandlerList.Values)
                                {
                                    eventHandler.Send(e.Message, "write");
                                }
                                throw new GaiaException("Exception - GetXmlFile", e, GaiaError.IO_ERROR, GaiaLevel.ERROR);
                            }
                        }
                        else
                        {
                            // 重複でない場合は、重複ファイルを削除して新規ファイルをリネーム
                            try
                            {
                                File.Delete(filePath2);
                            }
                            catch (Exception e)
                            {
                                foreach (IDBErrorEventHandler eventHandler in AlertEventHandlerList.Values)
                                {
                                    eventHandler.Send(e.Message, "write");
                                }
                                // Removes the temp file after a failed delete of the old target,
                                // then throws.
                                File.Delete(filePath1);
                                throw new GaiaException("Exception - GetXmlFile", e, GaiaError.IO_ERROR, GaiaLevel.ERROR);
                            }
                        }
                    }

                    if (!isDuplicate)
                    {
                        try
                        {
                            File.Move(filePath1, filePath2);
                        }
                        catch (Exception e)
                        {
                            foreach (IDBErrorEventHandler eventHandler in AlertEventHandlerList.Values)
                            {
                                eventHandler.Send(e.Message, "write");
                            }
                            throw new GaiaException("Exception - GetXmlFile", e, GaiaError.IO_ERROR, GaiaLevel.ERROR);
                        }
                    }
                }
            }
            finally
            {
                if (rng != null)
                {
                    rng.Dispose();
                }
            }

            return filePath2;
        }
        #endregion

        #region GetColumeDataメソッド

        /// <summary>
        /// GetColumnDataメソッド
        /// </summary>
        /// <param name="tableID">テーブルID</param>
        /// <param name="columnID">カラムID</param>
        /// <returns>DataColumnクラス</returns>
        internal override DataColumn GetColumnData(string tableID, string columnID)
        {
            lock (RealDataSet.dataSetLock)
            {
                // Looks up by name. A missing column gives null from Columns[columnID]. A missing
                // table gives null from Tables[tableID], so the following Columns access throws.
                return this.userDataSet.Tables[tableID].Columns[columnID];
            }
        }
        #endregion

        #region GetColumnFormatListメソッド

        /// <summary>
        /// Dictionary配列をDictionary型で取得するメソッド
        /// </summary>
        /// <returns></returns>
        internal override Dictionary<string, string> GetColumnFormatList()
        {
            // Maps each column name to the table that holds it. Tables are scanned in collection
            // order, and the first table with a name wins.
            lock (RealDataSet.dataSetLock)
            {
                Dictionary<string, string> columnFormatList = new Dictionary<string, string>();

                foreach (DataTable dataTable in this.userDataSet.Tables)
                {
                    foreach (DataColumn dataColumn in dataTable.Columns)
                    {
                        try
                        {
                            // Duplicate column names are skipped. With table A(ID, Name) and table
                            // B(ID, Price), the result is ID→A, Name→A, Price→B.
                            if (!columnFormatList.ContainsKey(dataColumn.ColumnName))
                            {
                                columnFormatList.Add(dataColumn.ColumnName, dataTable.TableName);
                            }
                        }
                        catch (Exception e)
                        {
                            throw new GaiaException(string.Empty, e, GaiaError.INVALID_KEY, GaiaLevel.ERROR);
                        }
                    }
                }

                return columnFormatList;
            }
        }
        #endregion

        #region GetDataRowListsメソッド

        /// <summary>
        /// List配列のList<DataRow>型で全Recordを取得する
        /// </summary>
        /// <returns></returns>
        internal override List<List<DataRow>> GetDataRowLists()
        {
            // Builds "records" by row index. Entry i holds row i of every table that has more than
            // i rows, in table order.
            lock (RealDataSet.dataSetLock)
            {
                int maxRows = 0;

                List<List<DataRow>> dataRowLists = new List<List<DataRow>>();

                // The number of records is the largest row count. With A at 3 rows and B at 1 row,
                // the result is [A0,B0], [A1], [A2]. An empty DataSet or all-empty tables give an
                // empty list.
                foreach (DataTable dataTable in this.userDataSet.Tables)
                {
                    if (maxRows < dataTable.Rows.Count)
                    {
                        maxRows = dataTable.Rows.Count;
                    }
                }

                for (int i = 0; i < maxRows; i++)
                {
                    List<DataRow> dataRowBuffer = new List<DataRow>();
                    foreach (DataTable dataTable in this.userDataSet.Tables)
                    {
                        if (dataTable.Rows.Count > i)
                        {
                            try
                            {
                                dataRowBuffer.Add(dataTable.Rows[i]);
                            }
                            catch (Exception e)
                            {
                                throw new GaiaException("Exception - dataRowBuffer.Add", e, GaiaError.IO_ERROR, GaiaLevel.ERROR);
                            }
                        }
                    }
                    dataRowLists.Add(dataRowBuffer);
                }

                return dataRowLists;
            }
        }
        #endregion

        #region Selectメソッド

        /// <summary>
        /// 指定した検索条件でListを返すメソッド
        /// </summary>
        /// <param name="filterExpression"></param>
        /// <returns></returns>
        internal override List<List<DataRow>> Select(string filterExpression)
        {
            // Applies the same filter to every table, then groups the matches by position the way
            // GetDataRowLists does. A filter naming a column that a table lacks makes Select throw
            // for that table.
            lock (RealDataSet.dataSetLock)
            {
                List<List<DataRow>> dataRowLists = new List<List<DataRow>>();

                int maxRows = 0;
                List<DataRow[]> dataRowsBuffer = new List<DataRow[]>();

                foreach (DataTable userDataTable in this.userDataSet.Tables)
                {
                    // The loop bound comes from each table's full row count, not the number of
                    // matches. It only sets how many positions are tried, and positions past every
                    // match array add nothing.
                    if (maxRows < userDataTable.Rows.Count)
                    {
                        maxRows = userDataTable.Rows.Count;
                    }
                    try
                    {
                        DataRow[] dataRows = userDataTable.Select(filterExpression);
                        dataRowsBuffer.Add(dataRows);
                    }
                    catch (Exception e)
                    {
                        throw new GaiaException("Exception - userDataTable.Select", e, GaiaError.IO_ERROR, GaiaLevel.ERROR);
                    }
                }

                for (int i = 0; i < maxRows; i++)
                {
                    List<DataRow> dataRowBuffer = new List<DataRow>();
                    // Position i takes the i-th match from each table. With A matching 2 rows and
                    // B matching 1, the result is [A-match0, B-match0], [A-match1]. Rows that
                    // share a record this way need not share a row index in their tables.
                    foreach (DataRow[] dataRows in dataRowsBuffer)
                    {
                        if (dataRows.Length > i)
                        {
                            try
                            {
                                dataRowBuffer.Add(dataRows[i]);
                            }
                            catch (Exception e)
                            {
                                throw new GaiaException("Exception - dataRowBuffer.Add", e, GaiaError.IO_ERROR, GaiaLevel.ERROR);
                            }
                        }
                    }
                    // Positions where no table has a match are dropped, so the list has as many
                    // entries as the largest match count.
                    if (dataRowBuffer.Count != 0)
                    {
                        try
                        {
                            dataRowLists.Add(dataRowBuffer);
                        }
                        catch (Exception e)
                        {
                            throw new GaiaException("Exception - dataRowLists.Add", e, GaiaError.IO_ERROR, GaiaLevel.ERROR);
                        }
                    }
                }

                return dataRowLists;
            }
        }
        #endregion

        #region Selectメソッド

        /// <summary>
        /// 指定した検索条件でListを返すメソッド
        /// </summary>
        /// <param name="filterExpression"></param>
        /// <param name="sort"></param>
        /// <returns></returns>
        internal override List<List<DataRow>> Select(string filterExpression, string sort)
        {
            // Same as the filter-only Select, but each table's matches are ordered by sort before
            // grouping. Entry i therefore holds the i-th match in sort order from each table.
            lock (RealDataSet.dataSetLock)
            {
                List<List<DataRow>> dataRowLists = new List<List<DataRow>>();
                int maxRows = 0;
                List<DataRow[]> dataRowsBuffer = new List<DataRow[]>();

                foreach (DataTable userDataTable in this.userDataSet.Tables)
                {
                    if (maxRows < userDataTable.Rows.Count)
                    {
                        maxRows = userDataTable.Rows.Count;
                    }
                    try
                    {
                        // The sort string is in DataTable.Select syntax, such as "Name DESC". An
                        // empty filter selects all rows.
                        DataRow[] dataRows = userDataTable.Select(filterExpression, sort);
                        dataRowsBuffer.Add(dataRows);
                    }
                    catch (Exception e)
                    {
                        throw new GaiaException("Exception - userDataTable.Select", e, GaiaError.IO_ERROR, GaiaLevel.ERROR);
                    }
                }

                for (int i = 0; i < maxRows; i++)
                {
                    List<DataRow> dataRowBuffer = new List<DataRow>();
                    foreach (DataRow[] dataRows in dataRowsBuffer)
                    {
                        if (dataRows.Length > i)
                        {
                            try
                            {
                                dataRowBuffer.Add(dataRows[i]);
                            }
                            catch (Exception e)
                            {
                                throw new GaiaException("Exception - dataRowBuffer.Add", e, GaiaError.IO_ERROR, GaiaLevel.ERROR);
                            }
                        }
                    }
                    if (dataRowBuffer.Count != 0)
                    {
                        try
                        {

                            dataRowLists.Add(dataRowBuffer);
                        }
                        catch (Exception e)
                        {
                            throw new GaiaException("Exception - dataRowLists.Add", e, GaiaError.IO_ERROR, GaiaLevel.ERROR);
                        }
                    }
                }

                return dataRowLists;
            }
        }
        #endregion

        #region SelectTableメソッド

        /// <summary>
        /// テーブル毎の検索条件でListを返すメソッド。
        /// 上記メソッドの検索条件はすべて同一
        /// </summary>
        /// <param name="tableID"></param>
        /// <param name="filterExpression"></param>
        /// <param name="sort"></param>
        /// <returns></returns>
        internal override List<List<DataRow>> Select(string tableID, string filterExpression, string sort)
        {
            // Works on one table only. Each entry of the result is a single-row list, in filter
            // and sort order.
            lock (RealDataSet.dataSetLock)
            {
                List<List<DataRow>> dataRowLists = new List<List<DataRow>>();
                // A missing tableID gives null here, and the Select call below then throws a
                // NullReferenceException, which is wrapped as IO_ERROR.
                DataTable userDataTable = this.userDataSet.Tables[tableID];

                DataRow[] dataRows;
                try
                {
                    dataRows = userDataTable.Select(filterExpression, sort);
                }
                catch (Exception e)
                {
                    throw new GaiaException("Exception - userDataTable.Select", e, GaiaError.IO_ERROR, GaiaLevel.ERROR);
                }

                // Loops over the table's full row count but adds only positions that have a match.
                // With 5 rows and 2 matches, the result is [m0], [m1].
                for (int i = 0; i < userDataTable.Rows.Count; i++)
                {
                    List<DataRow> dataRowBuffer = new List<DataRow>();
                    if (dataRows.Length > i)
                    {
                        try
                        {
                            dataRowBuffer.Add(dataRows[i]);
                        }
                        catch (Exception e)
                        {
                            throw new GaiaException("Exception - dataRowBuffer.Add", e, GaiaError.IO_ERROR, GaiaLevel.ERROR);
                        }
                    }

                    if (dataRowBuffer.Count != 0)
                    {
                        try
                        {
                            dataRowLists.Add(dataRowBuffer);
                        }
                        catch (Exception e)
                        {
                            throw new GaiaException("Exception - dataRowLists.Add", e, GaiaError.IO_ERROR, GaiaLevel.ERROR);
                        }
                    }
                }

                return dataRowLists;
            }
        }
        #endregion

        #region プライマリキーメソッド

        /// <summary>
        /// プライマリキーを設定するメソッド
        /// </summary>
        /// <param name="column"></param>
        /// <param name="tableID"></param>
        internal override void SetPrimaryKey(IColumnFormat column, string tableID)
        {
            // Sets a one-column primary key on the named table and replaces any earlier key. If
            // the column's values are not unique, ADO.NET throws from the PrimaryKey setter, and
            // that exception is not wrapped here.
            lock (RealDataSet.dataSetLock)
            {
                bool tableExit = false;

                foreach (DataTable userTable in this.userDataSet.Tables)
                {
                    // The whole collection is scanned. tableExit records that a table matched, so
                    // an unknown tableID ends in an IO_ERROR GaiaException.
                    if (userTable.TableName == tableID)
                    {
                        DataColumn[] dataColumns = new DataColumn[1];
                        dataColumns[0] = userTable.Columns[column.ColumnID];
                        userTable.PrimaryKey = dataColumns;
                        tableExit = true;
                    }
                }

                if (!tableExit)
                {
                    throw new GaiaException("Error - Not found tableID", GaiaError.IO_ERROR, GaiaLevel.ERROR);
                }
            }
        }
        #endregion

        #region データ同士のリレーションの設定メソッド

        /// <summary>
        /// データ同士のリレーションを設定するメソッド(デフォルト)
        /// </summary>
        /// <param name="parentColumn"></param>
        /// <param name="parentTableID"></param>
        /// <param name="childColumn"></param>
        /// <param name="childTableID"></param>
        /// <param name="relationName"></param>
        internal override void SetDataRelation(IColumnFormat parentColumn, string parentTableID, IColumnFormat childColumn, string childTableID, string relationName)
        {
            // Looks up the parent and child columns by table name and column ID, then adds a named
            // relation. The parent and child may come from the same table.
            lock (RealDataSet.dataSetLock)
            {
                DataColumn parentDC = null;
                DataColumn childDC = null;

                foreach (DataTable dt in this.userDataSet.Tables)
                {
                    //親
                    if (dt.TableName == parentTableID)
                    {
                        parentDC = dt.Columns[parentColumn.ColumnID];
                    }

                    if (dt.TableName == childTableID)
                    {
                        childDC = dt.Columns[childColumn.ColumnID];
                    }
                }
                // A missing table or a missing column both leave the reference null. Each case is
                // reported separately as a FATAL INVALID_PARAM.
                if (parentDC == null)
                {
                    throw new GaiaException("Error - Not found parentDC", GaiaError.INVALID_PARAM, GaiaLevel.FATAL);
                }
                if (childDC == null)
                {
                    throw new GaiaException("Error - Not found childDC", GaiaError.INVALID_PARAM, GaiaLevel.FATAL);
                }

                DataRelation dataRelation;
                try
                {
                    // This DataRelation constructor creates constraints by default: a unique
                    // constraint on the parent column and a foreign key on the child.
                    // Relations.Add therefore fails when existing rows break them.
                    dataRelation = new DataRelation(relationName, parentDC, childDC);
                    // The query level is stored as 0 through the indexer, which sets the value
                    // whether or not the key is present.
                    dataRelation.ExtendedProperties[Resources.EXTPROP_QUERYLEVEL] = 0;
                }
                catch (Exception e)
                {
                    throw new GaiaException("Exception - new DataRelation", e, GaiaError.IO_ERROR, GaiaLevel.ERROR);
                }

                try
                {
                    this.userDataSet.Relations.Add(dataRelation);
                }
                catch (Exception e)
                {
                    // Relations.Add also rejects a name already in use, and that failure is
                    // wrapped here as IO_ERROR.
                    throw new GaiaException("Exception - Relations.Add", e, GaiaError.IO_ERROR, GaiaLevel.ERROR);
                }
            }
        }
        #endregion

        #region データ同士のリレーションの設定メソッド

        /// <summary>
        /// データ同士のリレーションを設定するメソッド(上方のみ、下方のみ等)
        /// </summary>
        /// <param name="parentColumn"></param>
        /// <param name="parentTableID"></param>
        /// <param name="childColumn"></param>
        /// <param name="childTableID"></param>
        /// <param name="relationName"></param>
        /// <param name="level"></param>
        internal override void SetDataRelation(IColumnFormat parentColumn, string parentTableID, IColumnFormat childColumn, string childTableID, string relationName, DataRelationLevel level)
        {
            // Same lookup and checks as the default overload, but the relation carries the given
            // DataRelationLevel as an int.
            lock (RealDataSet.dataSetLock)
            {
                DataColumn parentDC = null;
                DataColumn childDC = null;

                foreach (DataTable dt in this.userDataSet.Tables)
                {
                    // 親
                    if (dt.TableName == parentTableID)
                    {
                        parentDC = dt.Columns[parentColumn.ColumnID];
                    }

                    if (dt.TableName == childTableID)
                    {
                        childDC = dt.Columns[childColumn.ColumnID];
                    }
                }
                if (parentDC == null)
                {
                    throw new GaiaException("Error - Not found parentDC", GaiaError.INVALID_PARAM, GaiaLevel.FATAL);
                }
                if (childDC == null)
                {
                    throw new GaiaException("Error - Not found childDC", GaiaError.INVALID_PARAM, GaiaLevel.FATAL);
                }

                DataRelation dataRelation;
                try
                {
                    dataRelation = new DataRelation(relationName, parentDC, childDC);
                    // ExtendedProperties.Add throws if the key is already present. On a new
                    // relation it is always absent, so this only records the level.
                    dataRelation.ExtendedProperties.Add(Resources.EXTPROP_QUERYLEVEL, (int)level);
                }
                catch (Exception e)
                {
                    throw new GaiaException("Exception - new DataRelation", e, GaiaError.IO_ERROR, GaiaLevel.ERROR);
                }
                try
                {
                    this.userDataSet.Relations.Add(dataRelation);
                }
                catch (Exception e)
                {
                    throw new GaiaException("Exception - Relations.Add", e, GaiaError.IO_ERROR, GaiaLevel.ERROR);
                }
            }
        }
        #endregion

        #region データ同士のリレーションの設定メソッド

        /// <summary>
        /// データ同士のリレーションを設定するメソッド(ON_DELETE_RULE、ON_UPDATE_RULE)
        /// </summary>
        /// <param name="parentColumn"></param>
        /// <param name="parentTableID"></param>
        /// <param name="childColumn"></param>
        /// <param name="childTableID"></param>
        /// <param name="relationName"></param>
        /// <param name="level"></param>
        /// <param name="deleteRule"></param>
        /// <param name="updateRule"></param>
        internal override void SetDataRelation(IColumnFormat parentColumn, string parentTableID, IColumnFormat childColumn, string childTableID, string relationName, DataRelationLevel level, Rule deleteRule, Rule updateRule)
        {
            // Like the level overload, but it also sets what happens to child rows when a parent
            // row is deleted or its key changes.
            lock (RealDataSet.dataSetLock)
            {
                DataColumn parentDC = null;
                DataColumn childDC = null;

                foreach (DataTable dt in this.userDataSet.Tables)
                {
                    // 親
                    if (dt.TableName == parentTableID)
                    {
                        parentDC = dt.Columns[parentColumn.ColumnID];
                    }

                    if (dt.TableName == childTableID)
                    {
                        childDC = dt.Columns[childColumn.ColumnID];
                    }
                }
                if (parentDC == null)
                {
                    throw new GaiaException("Error - Not found parentDC", GaiaError.INVALID_PARAM, GaiaLevel.FATAL);
                }
                if (childDC == null)
                {
                    throw new GaiaException("Error - Not found childDC", GaiaError.INVALID_PARAM, GaiaLevel.FATAL);
                }

                DataRelation dataRelation;
                try
                {
                    // Constraints are asked for explicitly so ChildKeyConstraint exists once the
                    // relation is in the DataSet. The rules are set on that foreign key.
                    dataRelation = new DataRelation(relationName, parentDC, childDC, true);
                    dataRelation.ExtendedProperties.Add(Resources.EXTPROP_QUERYLEVEL, (int)level);
                }
                catch (Exception e)
                {
                    throw new GaiaException("Exception - new DataRelation", e, GaiaError.IO_ERROR, GaiaLevel.ERROR);
                }

                try
                {
                    this.userDataSet.Relations.Add(dataRelation);
                    // The foreign key is set only after Relations.Add, because the constraint is
                    // attached to the child table as the relation is added.
                    if(dataRelation.ChildKeyConstraint != null)
                    {
                        dataRelation.ChildKeyConstraint.DeleteRule = deleteRule;
                        dataRelation.ChildKeyConstraint.UpdateRule = updateRule;
                    }
                    else
                    {
                        // This GaiaException is thrown inside the try, so the catch below wraps it
                        // again with the "Relations.Add" message.
                        throw new GaiaException("Exception - ForeignKeyConstraint is null", GaiaError.IO_ERROR, GaiaLevel.ERROR);
                    }
                }
                catch (Exception e)
                {
                    throw new GaiaException("Exception - Relations.Add", e, GaiaError.IO_ERROR, GaiaLevel.ERROR);
                }
            }
        }
        #endregion

        #region データ同士のリレーションの設定メソッド

        /// <summary>
        /// データ同士のリレーションを設定するメソッド
        /// </summary>
        /// <param name="parentColumn"></param>
        /// <param name="parentTableID"></param>
        /// <param name="childColumn"></param>
        /// <param name="childTableID"></param>
        /// <param name="relationName"></param>
        /// <param name="joinType"></param>
        internal override void SetDataRelation(IColumnFormat parentColumn, string parentTableID, IColumnFormat childColumn, string childTableID, string relationName, JoinType joinType)
        {
            // Stores the JoinType in the join-type property instead of a query level, with
            // constraints created as in the other overloads.
            lock (RealDataSet.dataSetLock)
            {
                DataColumn parentDC = null;
                DataColumn childDC = null;

                foreach (DataTable dt in this.userDataSet.Tables)
                {
                    // 親
                    if (dt.TableName == parentTableID)
                    {
                        parentDC = dt.Columns[parentColumn.ColumnID];
                    }

                    if (dt.TableName == childTableID)
                    {
                        childDC = dt.Columns[childColumn.ColumnID];
                    }
                }
                if (parentDC == null)
                {
                    throw new GaiaException("Error - Not found parentDC", GaiaError.INVALID_PARAM, GaiaLevel.FATAL);
                }
                if (childDC == null)
                {
                    throw new GaiaException("Error - Not found childDC", GaiaError.INVALID_PARAM, GaiaLevel.FATAL);
                }

                DataRelation dataRelation;
                try
                {
                    dataRelation = new DataRelation(relationName, parentDC, childDC, true);
                    dataRelation.ExtendedProperties.Add(Resources.EXTPROP_JOINTYPE, (int)joinType);
                }
                catch (Exception e)
                {
                    throw new GaiaException("Exception - new DataRelation", e, GaiaError.IO_ERROR, GaiaLevel.ERROR);
                }

                try
                {
                    this.userDataSet.Relations.Add(dataRelation);
                }
                catch (Exception e)
                {
                    throw new GaiaException("Exception - Relations.Add", e, GaiaError.IO_ERROR, GaiaLevel.ERROR);
                }
            }
        }
        #endregion

        #region SetRelationLevelメソッド

        /// <param name="relationName"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        internal override int SetRelationLevel(string relationName, DataRelationLevel level)
        {
            // Replaces the query-level property of a relation that already exists, found by name.
            // The method takes no lock, unlike the members around it.
            if (this.userDataSet.Relations.Contains(relationName))
            {
                try
                {
                    DataRelation dataRelation = this.userDataSet.Relations[relationName];
                    if (dataRelation.ExtendedProperties.Contains(Resources.EXTPROP_QUERYLEVEL))
                    {
                        // The old value is removed first because Add throws on a key that is
                        // already present. The relation's other extended properties stay as they
                        // are.
                        dataRelation.ExtendedProperties.Remove(Resources.EXTPROP_QUERYLEVEL);
                    }
                    dataRelation.ExtendedProperties.Add(Resources.EXTPROP_QUERYLEVEL, (int)level);
                }
                catch (Exception e)
                {
                    throw new GaiaException("Error - Could not set the parameter", e, GaiaError.IO_ERROR, GaiaLevel.FATAL);
                }
                // Returns the stored level as an int, so the caller can check the value that was
                // written.
                return (int)level;
            }
            // An unknown relation name is reported as FATAL INVALID_PARAM.
            throw new GaiaException("Erroe - not contains the relation", GaiaError.INVALID_PARAM, GaiaLevel.FATAL);
        }
        #endregion

        #region userDataSetプロパティ

        /// <summary>
        /// ユーザのDataSetを取得する
        /// </summary>
        /// <returns></returns>
        internal override DataSet GetDataSet()
        {
            // Returns the live DataSet itself, outside the lock. Anything the caller changes on it
            // bypasses the locking used by every other member.
            return this.userDataSet;
        }
        #endregion

        #region CreateDataRecordメソッド

        /// <summary>
        /// レコードを作成
        /// </summary>
        /// <returns></returns>
        internal override List<DataRow> CreateDataRecord()
        {
            // Makes one new row per table, in table order, with defaults and auto-increment values
            // filled in. NewRow leaves the rows detached, so they appear in no table until
            // SetDataRecord adds them.
            lock (RealDataSet.dataSetLock)
            {
                List<DataRow> dataRowList = new List<DataRow>();

                foreach (DataTable dataTable in this.userDataSet.Tables)
                {
                    DataRow dataRow = dataTable.NewRow();

                    try
                    {
                        dataRowList.Add(dataRow);
                    }
                    catch (Exception e)
                    {
                        throw new GaiaException("Exception - dataRowList.Add", e, GaiaError.IO_ERROR, GaiaLevel.ERROR);
                    }
                }

                return dataRowList;
            }
        }
        #endregion

        #region SetDataRecordメソッド

        /// <summary>
        /// レコードを追加する(最後尾に)
        /// </summary>
        /// <param name="dataRec"></param>
        internal override void SetDataRecord(IDataRec dataRec)
        {
            lock (RealDataSet.dataSetLock)
            {
                // The interface is cast through object to the concrete DataRec. Any other IDataRec
                // implementation makes the cast throw InvalidCastException before any row is
                // touched.
                DataRec userRecord = (DataRec)(object)dataRec;
                List<DataRow> dataRowList = userRecord.GetDataRowList();

                foreach (DataTable dataTable in this.userDataSet.Tables)
                {
                    foreach (DataRow dataRow in dataRowList)
                    {
                        // Rows go to the table object that created them. DataTable uses reference
                        // equality, so a row made from a same-named table in another DataSet is
                        // never added here.
                        if (dataTable.Equals(dataRow.Table))
                        {
                            try
                            {
                                // Appends the row at the end. Adding a row that already belongs to
                                // a table throws, and the exception is wrapped as IO_ERROR. Rows
                                // added before the failure stay in place.
                                dataTable.Rows.Add(dataRow);
                            }
                            catch (Exception e)
                            {
                                throw new GaiaException("Exception - Rows.Add", e, GaiaError.IO_ERROR, GaiaLevel.ERROR);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region SetDataRecordメソッド

        /// <summary>
        /// レコードを追加する(途中挿入)
        /// </summary>
        /// <param name="dataRec"></param>
        /// <param name="num"></param>
        internal override void SetDataRecord(IDataRec dataRec, int num)
        {
            lock (RealDataSet.dataSetLock)
            {
                // Same as the append overload but inserts at position num, and it matches tables
                // by name instead of by reference.
                DataRec userRecord = (DataRec)(object)dataRec;
                List<DataRow> dataRowList = userRecord.GetDataRowList();

                foreach (DataTable dataTable in this.userDataSet.Tables)
                {
                    foreach (DataRow dataRow in dataRowList)
                    {
                        if (dataRow.Table.TableName == dataTable.TableName)
                        {
                            try
                            {
                                // InsertAt with num past the end appends the row. A negative num
                                // throws, and that is wrapped as IO_ERROR.
                                dataTable.Rows.InsertAt(dataRow, num);
                            }
                            catch (Exception e)
                            {
                                throw new GaiaException("Exception - Rows.InsertAt", e, GaiaError.IO_ERROR, GaiaLevel.ERROR);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region SetDataObjectメソッド

        /// <summary>
        /// DataObjectを追加
        /// </summary>
        /// <param name="record"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        internal override void SetDataObject(DataRec record, string key, object value)
        {
            // Writes value into column key of whichever row of the record belongs to a table with
            // that column. Only rows already attached to a table of this DataSet can match.
            lock (RealDataSet.dataSetLock)
            {

                List<DataRow> dataRowList = record.GetDataRowList();

                foreach (DataRow dataRow in dataRowList)
                {
                    if (dataRow.Table.Columns.Contains(key))
                    {
                        foreach (DataTable dataTable in this.userDataSet.Tables)
                        {
                            if (dataTable.TableName == dataRow.Table.TableName)
                            {
                                // Finds the record's row among the table's rows by reference. A
                                // detached row from CreateDataRecord is never found, so the value
                                // is not written. If several record rows have the column, each one
                                // is written.
                                foreach (DataRow dr in dataTable.Rows)
                                {
                                    if (dr.Equals(dataRow))
                                    {
                                        // Assigning to a DataRow column checks the value against
                                        // the column type and constraints, and any exception from
                                        // that is not wrapped here.
                                        dr[key] = value;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region GetDataObjectメソッド

        /// <summary>
        /// DataObject取得(object)
        /// </summary>
        /// <param name="record"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        internal override object GetDataObject(DataRec record, string key)
        {
            // Reads column key from the first attached record row whose table has that column. The
            // lookup follows the same path as SetDataObject.
            lock (RealDataSet.dataSetLock)
            {

                List<DataRow> dataRowList = record.GetDataRowList();

                foreach (DataRow dataRow in dataRowList)
                {
                    if (dataRow.Table.Columns.Contains(key))
                    {
                        foreach (DataTable dataTable in this.userDataSet.Tables)
                        {
                            if (dataTable.TableName == dataRow.Table.TableName)
                            {
                                foreach (DataRow dr in dataTable.Rows)
                                {
                                    if (dr.Equals(dataRow))
                                    {
                                        // Returns the raw field value, so an empty field comes
                                        // back as DBNull.Value, not null.
                                        return dr[key];
                                    }
                                }
                            }
                        }
                    }
                }

            }
            // null means no attached row of the record has the column. This is distinct from a
            // DBNull field value.
            return null;
        }
        #endregion

        #region GetDataObjectKeyメソッド

        /// <summary>
        /// DataObjectKey取得
        /// </summary>
        /// <returns></returns>
        internal override List<string> GetDataObjectKey()
        {
            // Lists each column name once, in order of first appearance across tables. For A(ID,
            // Name) and B(ID, Price) the result is ID, Name, Price.
            lock (RealDataSet.dataSetLock)
            {

                List<string> keyList = new List<string>();

                foreach (DataTable dataTable in this.userDataSet.Tables)
                {
                    foreach (DataColumn dataColumn in dataTable.Columns)
                    {
                        if (!keyList.Contains(dataColumn.ColumnName))
                        {
                            try
                            {
                                keyList.Add(dataColumn.ColumnName);
                            }
                            catch (Exception e)
                            {
                                throw new GaiaException("Exception - keyList.Add", e, GaiaError.IO_ERROR, GaiaLevel.ERROR);
                            }
                        }
                    }
                }
                return keyList;
            }
        }
        #endregion

        #region RemoveColumnメソッド

        /// <summary>
        /// 指定したカラムを削除する
        /// </summary>
        /// <param name="columnFormat"></param>
        internal override void RemoveColumn(IColumnFormat columnFormat)
        {
            // Removes the column with this ID from every table that has it. A column that
            // CanRemove refuses, for example one used by a relation, key or expression, stays
            // without any error.
            lock (RealDataSet.dataSetLock)
            {

                foreach (DataTable dataTable in this.userDataSet.Tables)
                {
                    if (dataTable.Columns.Contains(columnFormat.ColumnID))
                    {
                        DataColumn userDataColumn = dataTable.Columns[columnFormat.ColumnID];

                        try
                        {
                            if (dataTable.Columns.CanRemove(userDataColumn))
                            {
                                dataTable.Columns.Remove(userDataColumn);
                            }
                        }
                        catch (Exception e)
                        {
                            throw new GaiaException("Exception - Columns.Remove", e, GaiaError.IO_ERROR, GaiaLevel.ERROR);
                        }
                    }
                }
            }
        }
        #endregion

        #region ClearColumn

        /// <summary>
        /// DataSet内の全てのカラムを削除する
        /// </summary>
        internal override void ClearColumn()
        {
            lock (RealDataSet.dataSetLock)
            {

                foreach (DataTable dataTable in this.userDataSet.Tables)
                {
                    foreach (DataColumn dataColumn in dataTable.Columns)
                    {
                    }
                }
            }
        }
        #endregion

        #region DeleteRecordメソッド

        /// <summary>
        /// Recordを削除
        /// </summary>
        /// <param name="record">レコード</param>
        internal override void DeleteRecord(IDataRec record)
        {
            lock (RealDataSet.dataSetLock)
            {

                // Same cast as SetDataRecord, so only a concrete DataRec is accepted.
                DataRec userRecord = (DataRec)(object)record;
                List<DataRow> dataRowList = userRecord.GetDataRowList();

                foreach (DataTable dataTable in this.userDataSet.Tables)
                {
                    foreach (DataRow dataRow in dataRowList)
                    {
                        // Each record row is deleted once, in the table with its table name.
                        // Delete marks an unchanged row as Deleted until AcceptChanges, and
                        // removes a newly added row at once.
                        if (dataRow.Table.TableName == dataTable.TableName)
                        {
                            try
                            {
                                dataRow.Delete();
                            }
                            catch (Exception e)
                            {
                                throw new GaiaException("Exception - Rows.Delete", e, GaiaError.IO_ERROR, GaiaLevel.ERROR);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region ClearREcord

        /// <summary>
        ///  DataSetの全てのレコードを削除する
        /// </summary>
        internal override void ClearRecord()
        {
            lock (RealDataSet.dataSetLock)
            {

                foreach (DataTable dataTable in this.userDataSet.Tables)
                {

                }
            }
        }
        #endregion

        #region CreateSelectTable

        /// <summary>
        /// SELECT文を模したテーブルを作成する(指定レコードのみ)
        /// </summary>
        /// <param name="dstTableID"></param>
        /// <param name="srcTableID"></param>
        /// <param name="fieldList"></param>
        /// <param name="rowFilter"></param>
        /// <param name="sort"></param>
        internal override void CreateSelectTable(string dstTableID, string srcTableID, List<string> fieldList, string rowFilter, string sort)
        {
            // The helper is built on this same DataSet outside the lock. Only the table creation
            // runs under it. The source table is looked up by name, so a missing one reaches the
            // helper as null.
            DataSetHelper dataSetHelper = new DataSetHelper(this.userDataSet);
            lock (RealDataSet.dataSetLock)
            {
                dataSetHelper.CreateSelectInto(dstTableID, userDataSet.Tables[srcTableID], fieldList, rowFilter, sort);
            }
        }
        #endregion

        #region CreateJoinTable

        /// <summary>
        /// JOIN文を模したテーブルを作成する(指定レコードのみ)
        /// </summary>
        /// <param name="dstTableID"></param>
        /// <param name="srcTableID"></param>
        /// <param name="fieldList"></param>
        /// <param name="rowFilter"></param>
        /// <param name="sort"></param>
        internal override void CreateJoinTable(string dstTableID, string srcTableID, List<string> fieldList, string rowFilter, string sort)
        {
            // Same pattern as CreateSelectTable, passing the destination name, source table, field
            // list, filter and sort to the helper's join builder.
            DataSetHelper dataSetHelper = new DataSetHelper(this.userDataSet);
            lock (RealDataSet.dataSetLock)
            {
                dataSetHelper.CreateJoinInto(dstTableID, userDataSet.Tables[srcTableID], fieldList, rowFilter, sort);
            }

        }
        #endregion

        /// <summary>
        /// GROUP BY文を模したテーブルを作成する
        /// </summary>
        /// <param name="dstTableID"></param>
        /// <param name="srcTableID"></param>
        /// <param name="fieldList"></param>
        /// <param name="rowFilter"></param>
        /// <param name="groupBy"></param>
        internal override void CreateGroupByTable(string dstTableID, string srcTableID, List<string> fieldList, string rowFilter, string groupBy)
        {
            // Same pattern again, with groupBy passed to the helper in place of a sort order.
            DataSetHelper dataSetHelper = new DataSetHelper(this.userDataSet);
            lock (RealDataSet.dataSetLock)
            {
                dataSetHelper.CreateGroupByInto(dstTableID, userDataSet.Tables[srcTableID], fieldList, rowFilter, groupBy);
            }
        }

        /// <summary>
        /// テーブルを削除する
        /// </summary>
        /// <param name="tableID"></param>
        internal override void RemoveTable(string tableID)
        {
            DataTable dataTable;
            lock (RealDataSet.dataSetLock)
            {
                // The name lookup returns null for an unknown table, which is reported as
                // INVALID_PARAM before any removal is tried.
                dataTable = this.userDataSet.Tables[tableID];
                if (dataTable == null)
                {
                    throw new GaiaException("Error - not find tableID", GaiaError.INVALID_PARAM, GaiaLevel.ERROR);
                }
                try
                {
                    // Removal can still fail inside ADO.NET, and any such exception is wrapped as
                    // IO_ERROR.
                    this.userDataSet.Tables.Remove(dataTable);
                }
                catch (Exception e)
                {
                    throw new GaiaException("Error - Table.Remve", e, GaiaError.IO_ERROR, GaiaLevel.ERROR);
                }
            }
        }
        #region CloneTableメソッド

        /// <summary>
        /// テーブルを複製する
        /// </summary>
        /// <param name="dstTableName"></param>
        /// <param name="srcTableName"></param>
        internal override void CloneTable(string dstTableName, string srcTableName)
        {
            // Clone copies the table's structure (columns, types and constraints) but no rows. The
            // copy is renamed before being added so it does not collide with the source name.
            DataTable dataTable = this.userDataSet.Tables[srcTableName].Clone();
            dataTable.TableName = dstTableName;
            this.userDataSet.Tables.Add(dataTable);
        }
        #endregion

        #region テーブル名SetRealTableNameメソッド

        /// <summary>
        /// テーブル名のExtendedPropertiesにrealTableNameの設定
        /// </summary>
        /// <param name="tableName"></param>
        internal override void SetRealTableName(string tableName, string realTableName)
        {
            // Resolves the table by name and hands it to the DataTable overload. An unknown name
            // passes null along, and the overload then throws.
            SetRealTableName(this.userDataSet.Tables[tableName], realTableName);
        }

        /// <summary>
        /// Replaces the table's real-name extended property. The existing key is removed first
        /// because Add throws on a duplicate key, so repeated calls keep only the latest name.
        /// </summary>
        internal void SetRealTableName(DataTable dataTable, string realTableName)
        {
            if (dataTable.ExtendedProperties.Contains(Resources.EXTPROP_REALNAME))
            {
                dataTable.ExtendedProperties.Remove(Resources.EXTPROP_REALNAME);
            }
            dataTable.ExtendedProperties.Add(Resources.EXTPROP_REALNAME, realTableName);
        }
        #endregion

        #region DisposeMethod


        /// <summary>
        /// Disposeメソッド
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The DataSet is released only on an explicit Dispose (disposing true) and only once.
            // The base Dispose runs on every call either way.
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.userDataSet.Dispose();
                }

                this.disposed = true;
            }
            base.Dispose(disposing);
        }
        #endregion

        #region ファイル比較メソッド

        /// <summary>
        /// ファイルを比較するメソッド
        /// </summary>
        /// <param name="file1"></param>
        /// <param name="file2"></param>
        /// <returns></returns>
        private bool CompareFile(string file1, string file2)
        {
            // Identical paths count as equal without opening anything. Both call sites pass two
            // different paths, so they always read the bytes.
            if (file1 == file2)
            {
                return true;
            }

            try
            {
                int file1byte, file2byte;

                using (FileStream fs1 = new FileStream(file1, FileMode.Open, FileAccess.Read))
                {
                    using (FileStream fs2 = new FileStream(file2, FileMode.Open, FileAccess.Read))
                    {
                        // Files of different length cannot match, so the byte loop runs only for
                        // files of equal length.
                        if (fs1.Length != fs2.Length)
                        {
                            return false;
                        }
                        // Reads both files one byte at a time until a mismatch or end of file
                        // (-1). For equal content both reach -1 together and the difference is 0.
                        // A mismatch leaves two different values and returns false.
                        do
                        {
                            file1byte = fs1.ReadByte();
                            file2byte = fs2.ReadByte();
                        } while ((file1byte == file2byte) && (file1byte != -1));
                    }
                }

                return (file1byte - file2byte) == 0;
            }
            catch (Exception e)
            {
                // An open or read failure, such as a file locked by another process, is wrapped as
                // IO_ERROR. Unlike the callers' own failures, it is not sent to the handlers here.
                throw new GaiaException("Exception - CompareFile", e, GaiaError.IO_ERROR, GaiaLevel.ERROR);
            }
        }
        #endregion
    }
}
