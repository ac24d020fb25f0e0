/*
 * Turns an aggregation XML file into a DataTable. ParseFile loads the column list, either a single
 * table name or join relations, an optional condition and a sort from the XML into instance
 * fields. RequesterData then folds the caller's conditions into that state: keys starting with
 * "s_" extend the sort and the rest become the filter. It then dispatches to a single-table or
 * join query through the data store. Each query registers a user table format, reads the records,
 * removes the format and copies the filtered, sorted records into an untyped DataTable. A second
 * overload skips the database and shapes caller-supplied dictionaries into the same columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Text.RegularExpressions;

using System.Data;
using System.IO;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.DatabaseAccess;


namespace Ralmevex.Valronia.Biz.Aggregate
{
    public class DataRequesterImpl : IDataRequester
    {
        /// <summary>
        /// Parsed ColumnData from the XML. GetColumns and GetColumnsType both append relation and
        /// condition columns to this same list, so it grows with each call.
        /// </summary>
        private List<ColumnData> dataColumns;
        /// <summary>
        /// Last loaded XML. IsSingleTable queries it, so ParseFile must run before any of the Get
        /// methods.
        /// </summary>
        private XmlDocument doc;
        /// <summary>
        /// Set only when the XML has no tablename element.
        /// </summary>
        private Relation relation;
        /// <summary>
        /// Reset to null by each ParseFile; stays null when the XML has no conditions element.
        /// </summary>
        private Condition condition;
        /// <summary>
        /// The caller's non-sort conditions, replaced on each RequesterData call after ParseFile
        /// has run.
        /// </summary>
        private IAggregateCondition aggCondition;
        private IDataStore _dataStore;
        /// <summary>
        /// The format from the previous query, kept across calls; its TableFormatID decides whether
        /// the next query recreates it or looks it up.
        /// </summary>
        private AbstractUserTableFormat _userTableFormat;
        private string singleTableName = string.Empty;
        /// <summary>
        /// Combined sort: the XML sort text plus any "s_" terms from the caller, comma-separated.
        /// </summary>
        private string sort = string.Empty;

        /// <summary>
        /// Resolves the shared factory and asks the concrete DatabaseAccessImpl for a data store,
        /// which this instance reuses for every query.
        /// </summary>
        public DataRequesterImpl()
        {
            DatabaseAccessFactory accessFactory = DatabaseAccessFactory.GetInstance();
            DatabaseAccessImpl databaseAccessImpl = (DatabaseAccessImpl)accessFactory.DatabaseAccess;
            _dataStore = databaseAccessImpl.CreateDataStore();
        }

        #region IDataRequester Members

        /// <summary>
        /// Gets the resulting data table from the aggregation xml file.
        /// </summary>
        /// <param name="filepath">Path to the aggregation xml file</param>
        /// <param name="condition">Aggregation conditions</param>
        /// <returns>The resulting data table</returns>
        public DataTable RequesterData(string filepath, IAggregateCondition condition)
        {
            // ParseFile resets sort to the XML value, so "s_" terms from an earlier call do not
            // pile up.
            this.ParseFile(filepath);

            if (!String.IsNullOrEmpty(sort))
            {
                // Adds the separator ahead of the caller's sort terms; if none follow, the
                // trailing comma is removed below.
                sort += ",";
            }

            Dictionary<string, List<string>> tempcondition = new Dictionary<string, List<string>>();

            // Splits the caller's conditions: keys with the "s_" prefix become sort terms and
            // every other key is kept as a filter.
            foreach (var cond in condition.GetCondition())
            {
                if (!cond.Key.StartsWith("s_"))
                {
                    tempcondition.Add(cond.Key, cond.Value);
                }
                else
                {
                    // For example, key "s_Date" with value "desc" appends "Date desc,", and an
                    // empty first value appends "Date asc,". Only the first entry of the value
                    // list is read.
                    sort += cond.Key.Replace("s_", "").Trim() + " " + (string.IsNullOrEmpty(cond.Value[0])? "asc" :cond.Value[0]) + ",";
                }
            }

            // ParseFile built the Condition with the previous aggCondition; GetCondition later
            // calls InitCondition with this new one, so the order of these steps matters.
            aggCondition = new AggregateCondition();
            aggCondition.SetCondition(tempcondition);

            if (!String.IsNullOrEmpty(sort))
            {
                // Drops the final comma, e.g. "Model desc,Date asc," becomes "Model desc,Date
                // asc".
                sort = sort.Remove(sort.Length - 1);
            }

            if (this.IsSingleTable())
            {
                return RequestData(this.GetColumns(), this.GetSingleTableName(),this.GetCondition(), _dataStore);
            }
            else
            {
                return RequestData(this.GetColumns(), this.GetRelations(), this.GetCondition(), _dataStore);
            }
        }

        /// <summary>
        /// Parses the file only for its column list and builds the table from the supplied rows;
        /// the conditions argument is not read here.
        /// </summary>
        public DataTable RequesterData(string filepath, List<Dictionary<string, string>> data, IAggregateCondition conditions)
        {
            ParseFile(filepath);

            return RequestData(this.GetColumns(), data);
        }

        #endregion

        #region private methods

        /// <summary>
        /// Single-table query; colList entries are "Table.Column" strings and condition is the
        /// filter text from GetCondition.
        /// </summary>
        private DataTable RequestData(List<string> colList, string tableName, string condition, IDataStore dataStore)
        {
            try
            {
                try
                {
                    // A format left from an earlier query with the same ID is deleted and
                    // recreated, so stale column settings are not reused. A format with a
                    // different ID is looked up instead.
                    if (_userTableFormat != null)
                    {
                        if (_userTableFormat.TableFormatID.Equals(tableName))
                        {
                            dataStore.DeleteUserTableFormat(_userTableFormat);
                            _userTableFormat = dataStore.CreateUserTableFormat(tableName);
                        }
                        else
                        {
                            _userTableFormat = dataStore.GetUserTableFormat(tableName);
                        }
                    }
                    else
                    {
                        _userTableFormat = dataStore.CreateUserTableFormat(tableName);
                    }
                }
                catch (GaiaException)
                {
                    // If creating or deleting raises GaiaException, the format registered under
                    // tableName is fetched and used.
                    _userTableFormat = dataStore.GetUserTableFormat(tableName);
                }

                var userTableFormat = _userTableFormat;
                // Also appends relation and condition columns to dataColumns again, because cols
                // aliases that field.
                var columnsType = GetColumnsType();


                foreach (var col in colList)
                {
                    // Splits on '.', so "Printer.Model" gives column "Model" on table "Printer".
                    var temps = col.Split(".".ToCharArray()[0]);
                    IColumnFormat columnFormat = userTableFormat.CreateColumnFormat(temps[1]);
                    // Only columns whose full "Table.Column" key maps to the text "DateTime" get a
                    // DateTime type; others keep the format's default.
                    if (columnsType.Count > 0 && columnsType.ContainsKey(col) && columnsType[col] == "DateTime")
                    {
                        columnFormat.DataType = typeof(DateTime);
                    }
                    userTableFormat.SetColumnFormat(columnFormat, temps[0]);
                }

                dataStore.ReadDBDataSet(userTableFormat);
                IDataRecordList dataRecordList = dataStore.GetDataRecordList(userTableFormat);

                // The format is removed right after the records are fetched; the filtering and
                // copying below work only on dataRecordList.
                dataStore.DeleteUserTableFormat(userTableFormat);

                List<string> dataObjectKeys = dataRecordList.GetDataObjectKey();

                // Applies the filter text and the combined sort to the records read from the
                // database.
                List<IDataRec> dataRecordCollection = dataRecordList.GetDataRecordCollection(condition, sort);

                DataTable tempTable = new DataTable();

                // Columns are added untyped and named from the record keys, not from colList.
                foreach (string key in dataObjectKeys)
                {
                    DataColumn column = new DataColumn();
                    column.ColumnName = key;
                    tempTable.Columns.Add(column);
                }

                foreach (IDataRec dataRecord in dataRecordCollection)
                {
                    DataRow dataRow = tempTable.NewRow();

                    foreach (string key in dataObjectKeys)
                    {
                        dataRow[key] = dataRecord.GetDataObject(key);
                    }

                    tempTable.Rows.Add(dataRow);
                }


                return tempTable;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns an empty table with no columns when there are no rows. Otherwise each column
        /// header is the part after the dot, with a trailing " Left" stripped.
        /// </summary>
        private DataTable RequestData(IEnumerable<string> colList, ICollection<Dictionary<string, string>> data)
        {
            if (data.Count < 1)
            {
                return new DataTable();
            }

            List<string> headers = new List<string>();

            foreach (string columnName in colList)
            {
                // Removes a trailing " Left" join marker, so "Log.Time Left" becomes "Log.Time"
                // and then header "Time".
                string replace = Regex.Replace(columnName, @"[ ][L][e][f][t]$", string.Empty);
                var temps = replace.Split(".".ToCharArray()[0]);
                headers.Add(temps[1]);
            }

            DataTable dataTable = new DataTable();

            if (headers.Count < 0)
            {
                return dataTable;
            }

            // Two entries that share a column name, such as "A.Name" and "B.Name", make
            // Columns.Add throw because DataTable column names must be unique.
            foreach (var column in headers.Select(title => new DataColumn { ColumnName = title }))
            {
                dataTable.Columns.Add(column);
            }

            foreach (var dic in data)
            {
                DataRow dataRow = dataTable.NewRow();

                foreach (var header in headers)
                {
                    // Keys missing from a row dictionary leave that cell as DBNull; extra keys are
                    // ignored.
                    if (dic.ContainsKey(header))
                    {
                        dataRow[header] = dic[header];
                    }
                }

                dataTable.Rows.Add(dataRow);
            }
            return dataTable;
        }

        /// <summary>
        /// Queries data from DSN database using required columns and relations
        /// </summary>
        /// <param name="colList">column list</param>
        /// <param name="relationList">relation list</param>
        /// <param name="cond">cond string</param>
        /// <returns>Data from db</returns>
        private DataTable RequestData(IEnumerable<string> colList, IEnumerable<string> relationList, string cond, IDataStore dataStore)
        {
            try
            {
                if (_userTableFormat != null)
                {
                    if (_userTableFormat.TableFormatID.Equals("JoinTable"))
                    {
                        dataStore.DeleteUserTableFormat(_userTableFormat);
                        _userTableFormat = dataStore.CreateUserTableFormat("JoinTable");
                    }
                    else
                    {
                        _userTableFormat = dataStore.GetUserTableFormat("JoinTable");
                    }
                }
                else
                {
                    _userTableFormat = dataStore.CreateUserTableFormat("JoinTable");
                }
            }
            catch (GaiaException)
            {
                _userTableFormat = dataStore.GetUserTableFormat("JoinTable");
            }

            var userTableFormat = _userTableFormat;

            foreach (var col in colList)
            {
                // Column strings may carry the " Left" marker; it is stripped before splitting
                // into table and column.
                var replace = Regex.Replace(col, @"[ ][L][e][f][t]$", string.Empty);
                var temps = replace.Split(".".ToCharArray()[0]);
                IColumnFormat columnFormat = userTableFormat.CreateColumnFormat(temps[1]);
                userTableFormat.SetColumnFormat(columnFormat, temps[0]);
            }

            // Each relation has the form "T1.C1=T2.C2", optionally ending in " Left". For example,
            // "Device.Id=Log.DeviceId Left" joins Device.Id to Log.DeviceId as a left join;
            // without the marker the join is inner.
            foreach (var relationTable in relationList)
            {
                // The join type is set if " Left" appears anywhere in the string, while the regex
                // below strips it only at the end.
                var join = relationTable.Contains(" Left");
                var replace = Regex.Replace(relationTable, @"[ ][L][e][f][t]$", string.Empty);

                var parts = replace.Split("=".ToCharArray()[0]);

                var columnTable1 = parts[0].Split(".".ToCharArray()[0]);
                IColumnFormat columnFormat1 = userTableFormat.CreateColumnFormat(columnTable1[1]);

                var temps = replace.Split("=".ToCharArray()[0]);

                var columnTable2 = temps[1].Split(".".ToCharArray()[0]);
                IColumnFormat columnFormat2 = userTableFormat.CreateColumnFormat(columnTable2[1]);

                userTableFormat.SetDataRelation(columnFormat1, columnTable1[0],
                                                columnFormat2, columnTable2[0], string.Empty,
                                                join ? JoinType.Left : JoinType.Inner);
            }

            // The "RelationTable" name given here must match the one used in
            // GetDataRecordCollection below.
            dataStore.ReadDBRelationDataSet(userTableFormat, "RelationTable");
            IDataRecordList dataRecordList = dataStore.GetDataRecordList(userTableFormat);

            dataStore.DeleteUserTableFormat(userTableFormat);

            List<string> dataObjectKeys = dataRecordList.GetDataObjectKey();

            List<IDataRec> dataRecordCollection = dataRecordList.GetDataRecordCollection("RelationTable", cond.Trim(),sort);

            DataTable dataTable = new DataTable();

            foreach (var column in dataObjectKeys.Select(title => new DataColumn { ColumnName = title }))
            {
                dataTable.Columns.Add(column);
            }

            foreach (IDataRec dataRecord in dataRecordCollection)
            {
                DataRow dataRow = dataTable.NewRow();

                foreach (string key in dataObjectKeys)
                {
                    dataRow[key] = dataRecord.GetDataObject(key);
                    try
                    {
                        // For any key containing "Toner", a negative numeric value is blanked:
                        // "-1" becomes an empty string and "45" stays. An empty value parses as 0
                        // and is kept.
                        if (key.Contains("Toner"))
                        {
                            double calToner =
                            double.Parse(string.IsNullOrEmpty(dataRow[key].ToString()) ? "0" : dataRow[key].ToString());

                            // Values that fail double.Parse throw inside the try and are left as
                            // read, because the exception is swallowed.
                            if (calToner < 0)
                            {
                                dataRow[key] = string.Empty;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                dataTable.Rows.Add(dataRow);
            }

            // Deletes the format a second time; it was already deleted after the records were
            // fetched.
            dataStore.DeleteUserTableFormat(userTableFormat);

            return dataTable;
        }

        /// <summary>
        /// Parse the information from the xml file
        /// </summary>
        /// <param name="filePath">File path</param>
        private void ParseFile(string filePath)
        {
            // Cleared before validation, so a failed parse leaves no columns from an earlier file.
            this.dataColumns = new List<ColumnData>();

            if (string.IsNullOrEmpty(filePath))
            {
                throw new GaiaException("The file is null", ErrorCode.System.IncorrectConfig, GaiaLevel.Warning);
            }

            if (!File.Exists(filePath))
            {
                throw new GaiaException("The file does not exist",
                                        ErrorCode.System.IncorrectConfig, GaiaLevel.Warning);
            }

            doc = new XmlDocument();
            doc.Load(filePath);

            // Each column element becomes a ColumnData; its Data string ("Table.Column") is what
            // the queries split.
            XmlNodeList columnsList = doc.SelectNodes("/aggregate/columns/column");

            List<ColumnData> tempcoldata = new List<ColumnData>();
            foreach (XmlNode xn in columnsList)
            {
                ColumnData coldata = new ColumnData(xn);
                tempcoldata.Add(coldata);
            }

            dataColumns = tempcoldata;


            XmlNodeList relaNodeList = doc.SelectNodes("/aggregate/relations/relation");

            XmlNodeList tableNameList = doc.SelectNodes("/aggregate/tablename");

            // A tablename element selects single-table mode, and only the first one is used;
            // relations are then not read.
            if (IsSingleTable())
            {
                singleTableName = tableNameList[0].InnerText;
            }
            else
            {
                List<string> relaStrList = new List<string>();

                // Empty relation elements are skipped.
                if (relaNodeList != null)
                    relaStrList.AddRange(from XmlNode xmlnode in relaNodeList.Cast<XmlNode>()
                                         where !String.IsNullOrEmpty(xmlnode.InnerText)
                                         select xmlnode.InnerText);

                this.relation = new Relation(relaStrList);
            }

            // GetElementsByTagName searches the whole document, so the first conditions element at
            // any depth is used, with its text trimmed.
            XmlNodeList conditionsNodeList = doc.GetElementsByTagName("conditions");

            this.condition = null;

            if (conditionsNodeList.Count != 0)
            {
                this.condition = new Condition(conditionsNodeList[0].InnerText.Trim(), aggCondition);
            }


            // Likewise takes the first sort element anywhere; with none, sort stays empty.
            XmlNodeList sortNodeList = doc.GetElementsByTagName("sort");

            sort = string.Empty;
            if (sortNodeList.Count != 0)
            {
                sort = sortNodeList[0].InnerText;
            }

        }

        /// <summary>
        /// Re-queries the loaded document on each call; true when at least one /aggregate/tablename
        /// element exists.
        /// </summary>
        private bool IsSingleTable()
        {
            XmlNodeList tableNameList = doc.SelectNodes("/aggregate/tablename");

            return tableNameList != null && tableNameList.Count > 0;
        }

        /// <summary>
        /// Gets column string list
        /// </summary>
        /// <returns>List string array</returns>
        private List<string> GetColumns()
        {
            // cols is the same list object as dataColumns, so AddRange changes the field directly.
            // Relation columns (join keys) and condition columns are added so they are also
            // fetched.
            List<ColumnData> cols = this.dataColumns;

            if (!IsSingleTable())
            {
                cols.AddRange(this.relation.GetColumns(cols));
            }

            if (this.condition != null)
            {
                cols.AddRange(this.condition.GetColumns(cols));
            }
            
            this.dataColumns = cols;

            // Projects to the "Table.Column" strings; ToList makes a separate list, so later
            // appends to dataColumns do not change it.
            return (from col in cols
                    select col.Data).ToList();
        }

        /// <summary>
        /// Maps each "Table.Column" string to its declared type text, for columns that declare one.
        /// The single-table query uses this to mark DateTime columns.
        /// </summary>
        private Dictionary<string, string> GetColumnsType()
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();

            List<ColumnData> cols = this.dataColumns;

            if (!IsSingleTable())
            {
                cols.AddRange(this.relation.GetColumns(cols));
            }

            if (this.condition != null)
            {
                cols.AddRange(this.condition.GetColumns(cols));
            }

            foreach (var data in cols)
            {
                if (data.DataType != null)
                {
                    // Keyed by the full "Table.Column" string. A second entry with the same key
                    // makes Dictionary.Add throw, and the query fails with that error.
                    dict.Add(data.Data, data.DataType.ToString());
                }
            }

            return dict;
        }

        /// <summary>
        /// Gets condition string
        /// </summary>
        /// <returns>Condition string</returns>
        private string GetCondition()
        {
            // Empty when the XML has no conditions element, so callers can Trim the result without
            // a null check.
            string condValue = string.Empty;
            if (this.condition != null)
            {
                // Passes in the caller's non-sort conditions set by RequesterData before the
                // filter text is produced.
                this.condition.InitCondition(this.aggCondition);
                condValue = this.condition.GetCondition();
            }

            return condValue;
        }

        /// <summary>
        /// Gets relation string list
        /// </summary>
        /// <returns>Relation string list</returns>
        private List<string> GetRelations()
        {
            // Only meaningful in join mode; in single-table mode ParseFile does not assign
            // relation.
            return this.relation.GetRelation();
        }

        private string GetSingleTableName()
        {
            // Set by ParseFile from the first tablename element; empty until a single-table file
            // is parsed.
            return singleTableName;
        }
        #endregion
    }
}
