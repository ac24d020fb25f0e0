/*
 * Performs record-level insert, update, read-all and delete operations against a table reached
 * through an IDatabaseAccess. Every method creates a fresh data store, builds a user table format
 * from the table id or name and the table file, and then reads and/or writes the whole data set
 * through that format. Any exception raised inside a method is replaced by a GaiaException with
 * CM_DATABASE_RW_ERROR at the recoverable level, and the original exception is not attached to it.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.DatabaseAccess;

namespace Ralmevex.Valronia.Biz.Scheduler
{
    public class SchedulerAccessorEntity
    {
        /// <summary>
        /// Adds one new record built from the column dictionary and writes the data set; the
        /// existing data set is not read first, so only the record list held by this new store is
        /// written.
        /// </summary>
        public void Insert(string tableId, Dictionary<string, object> colums, string tableFile, IDatabaseAccess databaseAccess)
        {
            try
            {
                IDataStore ds = databaseAccess.CreateDataStore();
                AbstractUserTableFormat utb = ds.CreateUserTableFormat(tableId, tableFile);
                IDataRecordList drl = ds.GetDataRecordList(utb);
                IDataRec dr = drl.CreateDataRecord();
                // Each column is set independently, so a column that fails to set is skipped and
                // the remaining columns are still written.
                foreach (string key in colums.Keys)
                {
                    try
                    {
                        dr.SetDataObject(key, colums[key]);
                    }
                    catch (Exception ex)
                    {
                        // UpdateTime is the only column with a fallback: if its supplied value
                        // cannot be set, the current local time is stored instead.
                        if (key.Equals("UpdateTime"))
                        {
                            dr.SetDataObject("UpdateTime", DateTime.Now);
                        }
                    }
                }
                // The record is attached to the list before WriteDBDataSet, so the write includes
                // it.
                drl.SetDataRecord(dr);
                ds.WriteDBDataSet(utb);
            }
            catch (Exception ex)
            {
                // A failure at any step, including creating the store or writing, is reported with
                // the same generic message.
                throw new GaiaException("Insert Data Error", GaiaError.CM_DATABASE_RW_ERROR, GaiaLevel.COMP_LEVEL_COMPLEFT_RECOVERABLE);
            }
        }
        /// <summary>
        /// Reads the data set, selects records matching the condition, changes only the first match
        /// and writes the data set back.
        /// </summary>
        public void Update(string tableId, Dictionary<string, object> colums, string condition, string tableFile, IDatabaseAccess databaseAccess)
        {
            try
            {
                IDataStore ds = databaseAccess.CreateDataStore();
                AbstractUserTableFormat utb = ds.CreateUserTableFormat(tableId, tableFile);

                ds.ReadDBDataSet(utb);
                IDataRecordList drl = ds.GetDataRecordList(utb);
                List<IDataRec> l = drl.GetDataRecordCollection(condition);
                // The not-found GaiaException is raised inside the try, so the outer catch turns
                // it into "Update Data Error".
                if (l.Count == 0)
                {
                    throw new GaiaException("Data record not found", GaiaError.CM_DATABASE_RW_ERROR, GaiaLevel.COMP_LEVEL_COMPLEFT_RECOVERABLE);
                }
                foreach (string key in colums.Keys)
                {
                    try
                    {
                        // Only l[0] is modified, even when the condition matches several records.
                        l[0].SetDataObject(key, colums[key]);
                    }
                    catch (Exception ex)
                    {
                        if (key.Equals("UpdateTime"))
                        {
                            l[0].SetDataObject("UpdateTime", DateTime.Now);
                        }
                    }
                }
                ds.WriteDBDataSet(utb);
            }
            catch (Exception ex)
            {
                throw new GaiaException("Update Data Error", GaiaError.CM_DATABASE_RW_ERROR, GaiaLevel.COMP_LEVEL_COMPLEFT_RECOVERABLE);
            }
        }
        /// <summary>
        /// Writes the data set, adds columns to the table, then reads it, and returns the record
        /// list loaded by that final read.
        /// </summary>
        public IDataRecordList GetAllRecordList(string tableName, string tableFile, IDatabaseAccess databaseAccess)
        {
            try
            {
                IDataStore ds = databaseAccess.CreateDataStore();
                AbstractUserTableFormat utb = ds.CreateUserTableFormat(tableName, tableFile);
                ds.WriteDBDataSet(utb);
                ds.AlterTableAddColumn(utb);
                ds.ReadDBDataSet(utb);
                return ds.GetDataRecordList(utb);
            }
            catch (Exception ex)
            {
                throw new GaiaException("Get Data Error", GaiaError.CM_DATABASE_RW_ERROR, GaiaLevel.COMP_LEVEL_COMPLEFT_RECOVERABLE);
            }
        }
        public void DeleteRecordList(string tableName, string condition, string tableFile, IDatabaseAccess databaseAccess)
        {
            try
            {
                IDataStore ds = databaseAccess.CreateDataStore();
                AbstractUserTableFormat utb = ds.CreateUserTableFormat(tableName, tableFile);
                ds.ReadDBDataSet(utb);
                IDataRecordList drl = ds.GetDataRecordList(utb);
                List<IDataRec> l = drl.GetDataRecordCollection(condition);
                // When nothing matches the condition, nothing is written and no error is raised.
                if (l.Count > 0)
                {
                    drl.Delete(l);
                    ds.WriteDBDataSet(utb);
                }
            }
            catch (Exception ex)
            {
                throw new GaiaException("Delete Data Error", GaiaError.CM_DATABASE_RW_ERROR, GaiaLevel.COMP_LEVEL_COMPLEFT_RECOVERABLE);
            }
        }
    }
}
