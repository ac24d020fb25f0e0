/*
 * Defines the abstract contract for a dataset wrapper. Subclasses build and own an ADO.NET DataSet
 * and expose internal operations over it for column formats, records, primary keys, filtered row
 * queries, relations and derived tables. The base class keeps no data beyond a disposed flag and a
 * protected string-keyed map of IDBErrorEventHandler instances. Every data operation is abstract,
 * so behaviour, validation and error handling live entirely in subclasses. Callers reach the
 * underlying DataSet through GetDataSet, which matches the DataSet parameter taken by the database
 * accessor's read and write methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.DatabaseAccess
{
    /// <summary>
    /// Uses the standard Dispose/Dispose(bool) split, so a subclass releases its own resources by
    /// overriding Dispose(bool).
    /// </summary>
    public abstract class AbstractDataSet :IDisposable
    {
        #region - Dispose -

        /// <summary>
        /// Set by the first Dispose(bool) call, so repeated disposal does nothing further; nothing
        /// else in this class reads it.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Calls Dispose(true) and then suppresses finalization; no finalizer is declared here, so
        /// the suppression only matters if a subclass adds one.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only flips the disposed flag; an override should release its own resources and then call
        /// this base method so the flag still gets set.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                this.disposed = true;
            }
        }

        #endregion - Dispose -

        #region - Constructors -

        public AbstractDataSet()
        {
        }

        #endregion - Constructors -

        #region - Property -

        #region - Abstract -

        /// <summary>
        /// Identifier that each concrete subclass must supply; the base class never reads it.
        /// </summary>
        public abstract string FormatID { get; }

        #endregion - Abstract -

        /// <summary>
        /// Neither the constructor nor any member here assigns this map, so it stays null until a
        /// subclass sets it.
        /// </summary>
        protected Dictionary<string, IDBErrorEventHandler> AlertEventHandlerList { get; set; }

        #endregion - Property -

        ///****************************************************/
        /// <summary>
        /// get XmlSchemaPath.
        /// </summary>
        /// <returns>path of XmlSchema file.</returns>
        ///****************************************************/
        internal abstract string GetXmlShcemaFile(string folderPath);

        ///****************************************************/
        /// <summary>
        /// get XmlPath.
        /// </summary>
        /// <returns>path of Xml file.</returns>
        ///****************************************************/
        internal abstract string GetXmlFile(string folderPath);

        ///****************************************************/
        /// <summary>
        /// get DataColumn data using TableID and ColumnID.
        /// </summary>
        /// <param name="tableID">tableID</param>
        /// <param name="columnID">columnID</param>
        /// <returns>DataColumn data.</returns>
        ///****************************************************/
        internal abstract DataColumn GetColumnData(string tableID, string columnID);

        ///****************************************************/
        /// <summary>
        /// get DataSet data.
        /// </summary>
        /// <returns>DataSet data.</returns>
        ///****************************************************/
        internal abstract DataSet GetDataSet();

        /// <summary>create new DataRecord.</summary>
        internal abstract List<DataRow> CreateDataRecord();

        /// <summary>set object to DataRec.</summary>
        internal abstract void SetDataObject(DataRec dataRec, string key, object value);

        /// <summary>get object from DataRec.</summary>
        internal abstract object GetDataObject(DataRec dataRec, string key);

        /// <summary>get KeyList of DataRec.</summary>
        internal abstract List<string> GetDataObjectKey();

        /// <summary>
        /// The keys and values of this string-to-string map are defined entirely by the subclass.
        /// </summary>
        internal abstract Dictionary<string, string> GetColumnFormatList();

        /// <summary>set Format to column.</summary>
        internal abstract void SetColumnFormat(IColumnFormat clumnFormat, string tableID);

        /// <summary>remove Format from column.</summary>
        internal abstract void RemoveColumn(IColumnFormat columnFormat);

        /// <summary>
        /// Counterpart of RemoveColumn that takes no column argument; its scope is decided by the
        /// subclass.
        /// </summary>
        internal abstract void ClearColumn();

        /// <summary>set DataRecord to the table.</summary>
        internal abstract void SetDataRecord(IDataRec dataRec);

        /// <summary>Inserts the DataRecord at the specified location in the table.</summary>
        internal abstract void SetDataRecord(IDataRec record, int num);

        /// <summary>delete DataRecord from table.</summary>
        internal abstract void DeleteRecord(IDataRec record);

        /// <summary>clear DataRecord.</summary>
        internal abstract void ClearRecord();

        /// <summary>set PrimaryKey to the table.</summary>
        internal abstract void SetPrimaryKey(IColumnFormat column, string tableID);

        /// <summary>
        /// Returns rows nested two lists deep; how rows are grouped into the inner lists is up to
        /// the subclass, and the Select overloads return the same shape.
        /// </summary>
        internal abstract List<List<DataRow>> GetDataRowLists();

        #region - Filter -

        /// <summary>
        /// The overloads add a sort string and then an explicit table ID; the first two name no
        /// table, so the subclass chooses which tables the filter runs against.
        /// </summary>
        internal abstract List<List<DataRow>> Select(string filterExpression);

        internal abstract List<List<DataRow>> Select(string filterExpression, string sort);

        internal abstract List<List<DataRow>> Select(string tableID, string filterExpression, string sort);

        #endregion - Filter -

        #region - DataRelation -

        /// <summary>
        /// Every relation overload takes a parent column and table, a child column and table, and a
        /// relation name; later overloads add a DataRelationLevel, System.Data.Rule values for
        /// delete and update, or a JoinType in place of a level.
        /// </summary>
        internal abstract void SetDataRelation(IColumnFormat parentColumn, string parentTableID,
                                                                            IColumnFormat childColumn, string childTableID,
                                                                            string relationName);
        internal abstract void SetDataRelation(IColumnFormat parentColumn, string parentTableID,
                                                                            IColumnFormat childColumn, string childTableID,
                                                                            string relationName, DataRelationLevel level);

        internal abstract void SetDataRelation(IColumnFormat parentColumn, string parentTableID,
                                                                            IColumnFormat childColumn, string childTableID,
                                                                            string relationName, DataRelationLevel level,
                                                                            Rule deleteRule, Rule updateRule);

        internal abstract void SetDataRelation(IColumnFormat parentColumn, string parentTableID,
                                                                            IColumnFormat childColumn, string childTableID,
                                                                            string relationName, JoinType joinType);

        /// <summary>
        /// Returns an int computed by the subclass for the named relation; the accessor's
        /// GetDataRelationsList selects relations by comparing an integer query-level extended
        /// property with a DataRelationLevel.
        /// </summary>
        internal abstract int SetRelationLevel(string relationName, DataRelationLevel level);

        #endregion - DataRelation -

        #region - TablesOperation -

        /// <summary>
        /// Builds the table dstTableID from srcTableID using a field list, a row filter and a sort
        /// string; CreateJoinTable takes the same arguments.
        /// </summary>
        internal abstract void CreateSelectTable(string dstTableID, string srcTableID,
                                                                         List<string> fieldList, string rowFilter, string sort);

        internal abstract void CreateJoinTable(string dstTableID, string srcTableID,
                                                                  List<string> fieldList, string rowFilter, string sort);

        /// <summary>
        /// Same argument layout as CreateSelectTable, except that the last argument is a group-by
        /// string instead of a sort string.
        /// </summary>
        internal abstract void CreateGroupByTable(string dstTableID, string srcTableID,
                                                                  List<string> fieldList, string rowFilter, string groupBy);

        internal abstract void RemoveTable(string tableID);

        /// <summary>
        /// The destination name comes first and the source second, matching the argument order of
        /// the create methods.
        /// </summary>
        internal abstract void CloneTable(string dstTableName, string srcTableName);

        /// <summary>
        /// The accessor's SQL builders emit [real] AS [name] for tables and columns whose extended
        /// properties hold a real name.
        /// </summary>
        internal abstract void SetRealTableName(string tableName, string realTableName);

        #endregion - TablesOperation -
    }
}
