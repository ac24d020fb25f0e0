namespace Ralmevex.Valronia.Biz.DatabaseAccess
{
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlServerCe;
    using System.Data.SqlClient;
    using System.Linq;
    using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
    using Ralmevex.Valronia.Biz.Common.SystemMonitor;

    /// <summary>
    /// Class of proxy pattern for DataSet
    /// </summary>
    public class ProxyDataSet : AbstractDataSet
    {
        #region Fields
        /// <summary>
        /// Real object of DataSet
        /// </summary>
        private RealDataSet realDataSet;

        /// <summary>
        /// Flag of dispose
        /// </summary>
        private bool disposed = false;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the ProxyDataSet class
        /// </summary>
        /// <param name="inTableID">table id</param>
        /// <param name="filePath">file path</param>
        /// <param name="alertEventHandlerList">alert event handler list</param>
        public ProxyDataSet(string inTableID, string filePath, Dictionary<string, IDBErrorEventHandler> alertEventHandlerList)
        {
            // The handler list is stored on this proxy before the real set is built, so both
            // objects share the same dictionary instance and see handlers registered later.
            this.AlertEventHandlerList = alertEventHandlerList;
            // Every operation of this class forwards to this one instance; the proxy adds no
            // checks of its own, so argument rules and exceptions are those of the real set.
            this.realDataSet = new RealDataSet(inTableID, filePath, alertEventHandlerList);
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Gets Format id of column to alter the specified column Acquisition class ID
        /// </summary>
        public override string FormatID { get { return this.realDataSet.FormatID; } }
        #endregion Properties

        #region Methods
        /// <summary>
        /// To get xml file about schema of current DataSet
        /// </summary>
        /// <param name="folderPath">recording destination folder path</param>
        /// <returns>xml file of schema</returns>
        internal override string  GetXmlShcemaFile(string folderPath)
        {
            // Forwarded as is; where the schema file is written and what path is returned is
            // decided by the real set.
            return this.realDataSet.GetXmlShcemaFile(folderPath);
        }

        /// <summary>
        /// To get xml file of current DataSet
        /// </summary>
        /// <param name="folderPath">recording destination folder path</param>
        /// <returns>xml file</returns>
        internal override string GetXmlFile(string folderPath)
        {
            // Forwarded as is; the data file is written by the real set next to whatever folder
            // the caller passes.
            return this.realDataSet.GetXmlFile(folderPath);
        }

        /// <summary>
        /// Column data is reflected and obtained in the specified table
        /// </summary>
        /// <param name="tableID">Table Id that has the column to be obtained</param>
        /// <param name="columnID">Column Id that is to be obtained</param>
        /// <returns>Data column of the specified data schema</returns>
        internal override DataColumn GetColumnData(string tableID, string columnID)
        {
            // Both the table ID and the column ID are resolved by the real set; this proxy does no
            // lookup.
            return this.realDataSet.GetColumnData(tableID, columnID);
        }

        /// <summary>
        /// To get data set
        /// </summary>
        /// <returns>data set</returns>
        internal override DataSet GetDataSet()
        {
            // The object returned comes straight from the real set, so changes made to it go
            // through no proxy method.
            return this.realDataSet.GetDataSet();
        }

        /// <summary>
        ///To create an IDataRec object for the data record
        /// </summary>
        /// <returns>Generated object IDataRec</returns>
        internal override List<DataRow> CreateDataRecord()
        {
            // Returns one row per table rather than a single row; the DataRec constructor that
            // takes a data set stores this list as its row list.
            return this.realDataSet.CreateDataRecord();
        }

        /// <summary>
        /// In the row data of the specified table, set the data record object
        /// </summary>
        /// <param name="dataRec">data record object</param>
        internal override void SetDataRecord(IDataRec dataRec)
        {
            // The record is written into the real set's tables; the proxy keeps no copy of it.
            this.realDataSet.SetDataRecord(dataRec);
        }

        /// <summary>
        /// In the row data of the specified table, set the data record object
        /// </summary>
        /// <param name="record">data record object</param>
        /// <param name="num">registered num</param>
        internal override void SetDataRecord(IDataRec record, int num)
        {
            // Same as the single-argument overload, with the registered number passed through
            // unchanged for the real set to interpret.
            this.realDataSet.SetDataRecord(record, num);
        }

        /// <summary>
        /// Setting the data obtained from the data record
        /// </summary>
        /// <param name="dataRec">DataRec object</param>
        /// <param name="key">target data's key</param>
        /// <param name="value">target data</param>
        internal override void SetDataObject(DataRec dataRec, string key, object value)
        {
            // Forwarded to the real set, which decides how the key is matched against the record's
            // columns.
            this.realDataSet.SetDataObject(dataRec, key, value);
        }

        /// <summary>
        /// Data acquired from the data record
        /// </summary>
        /// <param name="dataRec">DataRec object</param>
        /// <param name="key">The target data of the keys</param>
        /// <returns>The acquired data</returns>
        internal override object GetDataObject(DataRec dataRec, string key)
        {
            // Forwarded to the real set; what happens for a key no column carries is decided
            // there.
            return this.realDataSet.GetDataObject(dataRec, key);
        }

        /// <summary>
        /// Get the object's key of DataRec
        /// </summary>
        /// <returns>The list of object's key</returns>
        internal override List<string> GetDataObjectKey()
        {
            // The key list comes from the real set's current columns, so it changes after
            // SetColumnFormat, RemoveColumn or ClearColumn.
            return this.realDataSet.GetDataObjectKey();
        }

        /// <summary>
        /// To get a list of managed column format
        /// </summary>
        /// <returns>column format list</returns>
        internal override Dictionary<string, string> GetColumnFormatList()
        {
            // Forwarded as is; whether the returned dictionary is live or a snapshot is decided by
            // the real set.
            return this.realDataSet.GetColumnFormatList();
        }

        /// <summary>
        /// Set the column format object
        /// </summary>
        /// <param name="columnFormat">Column format object</param>
        /// <param name="tableID">Target table ID</param>
        internal override void SetColumnFormat(IColumnFormat columnFormat, string tableID)
        {
            // Changes the schema of the named table in the real set; records created before this
            // call are not touched here.
            this.realDataSet.SetColumnFormat(columnFormat, tableID);
        }

        /// <summary>
        /// Delete the specified column format object
        /// </summary>
        /// <param name="columnFormat">Column format object that you want to delete</param>
        internal override void RemoveColumn(IColumnFormat columnFormat)
        {
            // Removes the column from the real set; keys that named it stop appearing in
            // GetDataObjectKey.
            this.realDataSet.RemoveColumn(columnFormat);
        }

        /// <summary>
        /// Deletion publication of all column format object
        /// </summary>
        internal override void ClearColumn()
        {
            // Clears every column format in the real set at once.
            this.realDataSet.ClearColumn();
        }

        /// <summary>
        /// Record deletion
        /// </summary>
        /// <param name="record">target record</param>
        internal override void DeleteRecord(IDataRec record)
        {
            // The record is removed from the real set's tables.
            this.realDataSet.DeleteRecord(record);
        }

        /// <summary>
        /// Deletion of all record
        /// </summary>
        internal override void ClearRecord()
        {
            // Removes all rows but leaves the column formats in place; ClearColumn is the separate
            // call for the schema.
            this.realDataSet.ClearRecord();
        }

        /// <summary>
        /// Set primary key
        /// </summary>
        /// <param name="column">column</param>
        /// <param name="tableID">table id</param>
        internal override void SetPrimaryKey(IColumnFormat column, string tableID)
        {
            // The column must already exist in the named table of the real set.
            this.realDataSet.SetPrimaryKey(column, tableID);
        }

        /// <summary>
        /// To get the data row collection of DataSet
        /// </summary>
        /// <returns>Data row collection of DataSet</returns>
        internal override List<List<DataRow>> GetDataRowLists()
        {
            // The outer list holds one entry per record and each inner list holds that record's
            // rows, the same shape CreateDataRecord returns for one record.
            return this.realDataSet.GetDataRowLists();
        }

        /// <summary>
        /// Acquisition of the data record
        /// </summary>
        /// <param name="filterExpression">Condition filter</param>
        /// <returns>Data record generated list</returns>
        internal override List<List<DataRow>> Select(string filterExpression)
        {
            // The filter uses DataTable.Select expression syntax and is applied by the real set.
            return this.realDataSet.Select(filterExpression);
        }

        /// <summary>
        /// Acquisition of the data record
        /// </summary>
        /// <param name="filterExpression">Condition filter</param>
        /// <param name="sort">sort criteria</param>
        /// <returns>Data record generated list</returns>
        internal override List<List<DataRow>> Select(string filterExpression, string sort)
        {
            // The sort string uses DataTable.Select syntax, for example a column name followed by
            // ASC or DESC.
            return this.realDataSet.Select(filterExpression, sort);
        }

        /// <summary>
        /// Acquisition of the data record
        /// </summary>
        /// <param name="tableID">table id</param>
        /// <param name="filterExpression">Condition filter</param>
        /// <param name="sort">sort criteria</param>
        /// <returns>Data record generated list</returns>
        internal override List<List<DataRow>> Select(string tableID, string filterExpression, string sort)
        {
            // This overload limits the search to one table, chosen by its ID.
            return this.realDataSet.Select(tableID, filterExpression, sort);
        }

        /// <summary>
        /// Relation setting
        /// </summary>
        /// <param name="parentColumn">parent column</param>
        /// <param name="parentTableID">table id for parent</param>
        /// <param name="childColumn">child column</param>
        /// <param name="childTableID">table id for child</param>
        /// <param name="relationName">name for relation</param>
        internal override void SetDataRelation(IColumnFormat parentColumn, string parentTableID, IColumnFormat childColumn, string childTableID, string relationName)
        {
            // The simplest relation overload; the other overloads add level, rules or join type,
            // and all are resolved by the real set.
            this.realDataSet.SetDataRelation(parentColumn, parentTableID, childColumn, childTableID, relationName);
        }

        /// <summary>
        /// Relation setting
        /// </summary>
        /// <param name="parentColumn">parent column</param>
        /// <param name="parentTableID">table id for parent</param>
        /// <param name="childColumn">child column</param>
        /// <param name="childTableID">table id for child</param>
        /// <param name="relationName">name for relation</param>
        /// <param name="level">acceptance level</param>
        internal override void SetDataRelation(IColumnFormat parentColumn, string parentTableID, IColumnFormat childColumn, string childTableID, string relationName, DataRelationLevel level)
        {
            // The acceptance level is passed through unchanged to the real set.
            this.realDataSet.SetDataRelation(parentColumn, parentTableID, childColumn, childTableID, relationName, level);
        }

        /// <summary>
        /// Relation setting
        /// </summary>
        /// <param name="parentColumn">parent column</param>
        /// <param name="parentTableID">table id for parent</param>
        /// <param name="childColumn">child column</param>
        /// <param name="childTableID">table id for child</param>
        /// <param name="relationName">name for relation</param>
        /// <param name="level">acceptance level</param>
        /// <param name="deleteRule">delete rule</param>
        /// <param name="updateRule">update rule</param>
        internal override void SetDataRelation(IColumnFormat parentColumn, string parentTableID, IColumnFormat childColumn, string childTableID, string relationName, DataRelationLevel level, Rule deleteRule, Rule updateRule)
        {
            // The delete and update rules are System.Data.Rule values and are passed to the real
            // set unchanged.
            this.realDataSet.SetDataRelation(parentColumn, parentTableID, childColumn, childTableID, relationName, level, deleteRule, updateRule);
        }

        /// <summary>
        /// Relation setting
        /// </summary>
        /// <param name="parentColumn">parent column</param>
        /// <param name="parentTableID">table id for parent</param>
        /// <param name="childColumn">child column</param>
        /// <param name="childTableID">table id for child</param>
        /// <param name="relationName">name for relation</param>
        /// <param name="joinType">join type</param>
        internal override void SetDataRelation(IColumnFormat parentColumn, string parentTableID, IColumnFormat childColumn, string childTableID, string relationName, JoinType joinType)
        {
            // The join type is passed through; it is not combined with a level or with rules in
            // this overload.
            this.realDataSet.SetDataRelation(parentColumn, parentTableID, childColumn, childTableID, relationName, joinType);
        }

        /// <summary>
        /// To set transfer level of Relation
        /// </summary>
        /// <param name="relationName">realtion name</param>
        /// <param name="level">acceptance level</param>
        /// <returns>Number that recorded in the second dimension field</returns>
        internal override int SetRelationLevel(string relationName, DataRelationLevel level)
        {
            // The returned number is the one produced by the real set for the named relation.
            return this.realDataSet.SetRelationLevel(relationName, level);
        }

        /// <summary>
        /// Table generation of searching
        /// </summary>
        /// <param name="dstTableID">Destination table ID</param>
        /// <param name="srcTableID">Source table ID</param>
        /// <param name="fieldList">target column list</param>
        /// <param name="rowFilter">filter condition</param>
        /// <param name="sort">Sort Condition</param>
        internal override void CreateSelectTable(string dstTableID, string srcTableID, List<string> fieldList, string rowFilter, string sort)
        {
            // The destination table is built by the real set from the source table, using the
            // given fields, filter and sort.
            this.realDataSet.CreateSelectTable(dstTableID, srcTableID, fieldList, rowFilter, sort);
        }

        /// <summary>
        /// To generate a table of target that joined
        /// </summary>
        /// <param name="dstTableID">destination table id</param>
        /// <param name="srcTableID">source table id</param>
        /// <param name="fieldList">target column list</param>
        /// <param name="rowFilter">filter condition</param>
        /// <param name="sort">sort condition</param>
        internal override void CreateJoinTable(string dstTableID, string srcTableID, List<string> fieldList, string rowFilter, string sort)
        {
            // Same argument shape as CreateSelectTable, but the real set builds a joined table.
            this.realDataSet.CreateJoinTable(dstTableID, srcTableID, fieldList, rowFilter, sort);
        }

        /// <summary>
        /// To generate a tabulation covering table
        /// </summary>
        /// <param name="dstTableID">destination table id</param>
        /// <param name="srcTableID">source table id</param>
        /// <param name="fieldList">target column list</param>
        /// <param name="rowFilter">filter condition</param>
        /// <param name="groupBy">grouping condition</param>
        internal override void CreateGroupByTable(string dstTableID, string srcTableID, List<string> fieldList, string rowFilter, string groupBy)
        {
            // The last argument is a grouping condition rather than a sort.
            this.realDataSet.CreateGroupByTable(dstTableID, srcTableID, fieldList, rowFilter, groupBy);
        }

        /// <summary>
        /// To remove the specified table
        /// </summary>
        /// <param name="tableID">target table id</param>
        internal override void RemoveTable(string tableID)
        {
            // The table is removed inside the real set.
            this.realDataSet.RemoveTable(tableID);
        }

        /// <summary>
        /// To clone the specified table
        /// </summary>
        /// <param name="dstTableName">destination table name</param>
        /// <param name="srcTableName">source table name</param>
        internal override void CloneTable(string dstTableName, string srcTableName)
        {
            // The argument order is destination first, then source.
            this.realDataSet.CloneTable(dstTableName, srcTableName);
        }

        /// <summary>
        /// Set table name
        /// </summary>
        /// <param name="tableName">challenge table name</param>
        /// <param name="realTableName">real table name</param>
        internal override void SetRealTableName(string tableName, string realTableName)
        {
            // Stores a mapping from the working table name to the real table name inside the real
            // set.
            this.realDataSet.SetRealTableName(tableName, realTableName);
        }

        /// <summary>
        /// Discard the value of resources 
        /// </summary>
        /// <param name="disposing">Flag of discard</param>
        protected override void Dispose(bool disposing)
        {
            // The guard makes repeated Dispose calls harmless, because the real set is disposed at
            // most once.
            if (!this.disposed)
            {
                // The real set is managed, so it is disposed only on the explicit path and not
                // from a finalizer.
                if (disposing)
                {
                    this.realDataSet.Dispose();
                }

                // The flag is set even on the finalizer path, so a later explicit Dispose does
                // nothing more.
                this.disposed = true;
            }

            // The base class is always called, even on repeat calls, so it handles its own
            // repeated-call rules.
            base.Dispose(disposing);
        }
        #endregion Methods
    }
}
