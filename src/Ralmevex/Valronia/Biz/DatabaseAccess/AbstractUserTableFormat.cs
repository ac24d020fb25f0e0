/*
 * Declares the contract for a table format: subclasses define columns, primary keys, relations
 * between tables, and derived tables built by select, join or group-by from a source table. They
 * also handle cloning and removing tables, mapping tables to real names, and exposing the
 * underlying data set and XML schema and data file paths to the assembly. Columns pass through
 * these methods as IColumnFormat objects that CreateColumnFormat hands out. The base class keeps
 * only a keyed set of error handlers and a disposed flag.
 */
using System.Collections.Generic;
using System.Data;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using System;

namespace Ralmevex.Valronia.Biz.DatabaseAccess
{
    public abstract class AbstractUserTableFormat : IDisposable
    {
        /// <summary>
        /// The table ID argument is accepted but not stored or used here.
        /// </summary>
        public AbstractUserTableFormat(string inTableID)
        {
        }

        public abstract string TableFormatID
        {
            get;
        }

        public abstract IColumnFormat CreateColumnFormat(string columnID);

        public abstract List<IColumnFormat> GetColumnList();

        public abstract void SetColumnFormat(IColumnFormat columnFormat, string tableID);

        public abstract IColumnFormat GetIColumnFormat(string columnID);

        public abstract void SetPrimaryKey(IColumnFormat column, string tableID);

        /// <summary>
        /// The overloads differ only in the extra settings they take: a relation level, a relation
        /// level with delete and update rules, or a join type.
        /// </summary>
        public abstract void SetDataRelation(IColumnFormat parentColumn, string parentTableID, IColumnFormat childColumn, string childTableID, string relationName);

        public abstract void SetDataRelation(IColumnFormat parentColumn, string parentTableID, IColumnFormat childColumn, string childTableID, string relationName, DataRelationLevel level);

        public abstract void SetDataRelation(IColumnFormat parentColumn, string parentTableID, IColumnFormat childColumn, string childTableID, string relationName, DataRelationLevel level, Rule deleteRule, Rule updateRule);

        public abstract void SetDataRelation(IColumnFormat parentColumn, string parentTableID, IColumnFormat childColumn, string childTableID, string relationName, JoinType joinType);

        public abstract void Remove(IColumnFormat columnFormat);

        public abstract void Clear();

        public abstract void CreateSelectTable(string dstTableID, string srcTableID, List<string> fieldList);

        public abstract void CreateJoinTable(string dstTableID, string srcTableID, List<string> fieldList);

        public abstract void CreateGroupByTable(string dstTableID, string srcTableID, List<string> fieldList, string rowFilter, string groupBy);

        public abstract void RemoveTable(string tableID);

        public abstract void CloneTable(string dstTableName, string srcTableName);

        public abstract void SetRealTableName(string tableName, string realTableName);

        public abstract int SetRelationLevel(string relationName, DataRelationLevel level);

        internal abstract AbstractDataSet GetAbstractDataSet();

        internal abstract string GetXmlSchemaFile(string folderPath);

        internal abstract string GetXmlFile(string folderPath);

        /// <summary>
        /// Error handlers keyed by string; nothing in this class assigns it, so it stays null until
        /// a subclass sets it.
        /// </summary>
        protected Dictionary<string, IDBErrorEventHandler> AlertEventHandlerList { get; set; }

        private bool disposed;

        /// <summary>
        /// Runs the disposal logic once through Dispose(true), then tells the runtime not to call a
        /// finalizer for this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The base releases no resources and only records that disposal happened, so later calls
        /// find the flag set and do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                this.disposed = true;
            }
        }
    }
}
