/*
 * Singleton that adds, deletes and reads log records through a data store from
 * DatabaseAccessFactory. Each operation runs under one static lock. It removes the table format
 * left by the previous call, registers a new one from the LogMeta's name and file path, and then
 * works on that table's records. AddLog writes one record and removes its format again, while
 * ClearLog and GetLog leave theirs registered until the next call. Date ranges become a condition
 * on CreateTime with exclusive bounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.DatabaseAccess;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.LogComponent;
using Ralmevex.Valronia.Biz.Common.Log;

namespace Ralmevex.Valronia.Biz.Log
{
    public class LogDataBaseAccesser
    {
        /// <summary>
        /// Keeps milliseconds to three digits, so records within the same second can still be told
        /// apart by the bounds.
        /// </summary>
        private const string DateFormat = "yyyy/MM/dd HH:mm:ss.fff";
        private static volatile LogDataBaseAccesser logDataBaseAccesser;
        /// <summary>
        /// Guards creation of the singleton and also serializes every operation on the shared data
        /// store and table.
        /// </summary>
        private static volatile object mainLock = new Object();
        /// <summary>
        /// データベースインスタンス
        /// </summary>
        private IDatabaseAccess dataBaseAccess;
        /// <summary>
        /// One data store is created in the constructor and reused by every call.
        /// </summary>
        IDataStore _dataStore;

        /// <summary>
        /// The table format most recently registered in the data store. Each operation replaces it.
        /// </summary>
        AbstractUserTableFormat table;

        private LogDataBaseAccesser()
        {
            // Runs inside GetInstance's lock on the first call, so the data store is created only
            // then.
            DatabaseAccessFactory instance = DatabaseAccessFactory.Instance;
            dataBaseAccess = instance.DatabaseAccess;
            _dataStore = dataBaseAccess.CreateDataStore();
        }

        public static LogDataBaseAccesser GetInstance()
        {

            // Double-checked so that concurrent first calls create only one accesser and one data
            // store.
            if (logDataBaseAccesser == null)
            {
                lock (mainLock)
                {
                    if (logDataBaseAccesser == null)
                    {
                        logDataBaseAccesser = new LogDataBaseAccesser();
                    }
                }
            }

            return logDataBaseAccesser;
        }

        /// <summary>
        /// 存在log信息
        /// </summary>
        public LoggerResult AddLog(LogMeta metaData, Dictionary<string, object> dataList)
        {
            if (metaData == null)
            {
                throw new GaiaException("MetaData is null or empty", GaiaError.IllegalParam, GaiaLevel.Exception);
            }

            if (dataList == null)
            {
                throw new GaiaException("DataList is null or empty", GaiaError.IllegalParam, GaiaLevel.Exception);
            }

            // A lock without braces covers the next statement, so the whole try/catch runs under
            // mainLock.
            lock (mainLock)
            try
            {
                IDataStore dataStore = _dataStore;
                // AddLog takes mainLock, so it does not replace this shared table while
                // ClearLog or GetLog is using it.
                if (table != null)
                {
                    // Removes the format that ClearLog or GetLog left registered before a new one
                    // is created.
                    dataStore.DeleteUserTableFormat(table);
                }
                table = dataStore.CreateUserTableFormat(metaData.Name, metaData.FileName);

                IDataRecordList dataRecordList = dataStore.GetDataRecordList(table);
                IDataRec dataRec = dataRecordList.CreateDataRecord();
                foreach (var data in dataList )
                {
                    try
                    {
                        // A value the record rejects is skipped. For the key "UpdateTime" the
                        // current local time is stored instead, so the record still gets a
                        // timestamp; any other key stays unset.
                        dataRec.SetDataObject(data.Key, data.Value);
                    }
                    catch (Exception)
                    {
                        if (data.Key.Equals("UpdateTime"))
                        {
                            dataRec.SetDataObject("UpdateTime", DateTime.Now);
                        }
    
                    }

                }
                
                dataRecordList.SetDataRecord(dataRec);
                dataStore.WriteDBDataSet(table);
                dataStore.DeleteUserTableFormat(table);
                return LoggerResult.Success;
            }
            catch (Exception)
            {
                // The failure is reported as Failed and not thrown. This logging call itself
                // throws if the log component is missing or not in FirstStart or SecondStart.
                LogFactory.GetInstance().GetBasicComponent().GetDebugLogger().AddDebugLog("Add Log Failed");
                return LoggerResult.Failed;
            }
        }

        /// <summary>
        /// 存在logを削除する
        /// </summary>
        public int ClearLog(LogMeta metaData, DateTime? startTime, DateTime? endTime)
        {
            if (metaData == null)
            {
                throw new GaiaException("metaData is null", GaiaError.IllegalParam, GaiaLevel.Exception);
            }

            lock (mainLock)
            {
                try
                {
                    IDataStore dataStore = _dataStore;
                    if (table != null)
                    {
                        dataStore.DeleteUserTableFormat(table);
                    }
                    table = dataStore.CreateUserTableFormat(metaData.Name, metaData.FileName);
                    dataStore.WriteDBDataSet(table);
                    dataStore.ReadDBDataSet(table);
                    IDataRecordList dataRecordList = dataStore.GetDataRecordList(table);
                    // Both dates null give an empty condition string; with only endTime the
                    // condition is CreateTime<'end'.
                    List<IDataRec> dataSet = dataRecordList.GetDataRecordCollection(CreateDBTimeStr(startTime, endTime), string.Empty);
                    dataRecordList.Delete(dataSet);
                    dataStore.WriteDBDataSet(table);
                    // The LoggerResult value is converted to Int16 and then widened to the int
                    // return type. Any exception in the block gives Failed instead of propagating.
                    return Convert.ToInt16(LoggerResult.Success);
                }
                catch
                {
                    return Convert.ToInt16(LoggerResult.Failed);
                }
            }
        }

        /// <summary>
        /// Log情報を取得
        /// </summary>
        public DataTable GetLog(LogMeta metaData, DateTime? startTime, DateTime? endTime)
        {
            if (metaData == null)
            {
                throw new GaiaException("metaData is null", GaiaError.IllegalParam, GaiaLevel.Exception);
            }

            // GetLog has no catch, so data store exceptions reach the caller, unlike in ClearLog.
            lock (mainLock)
            {

                IDataStore dataStore = _dataStore;
                if (table != null)
                {
                    dataStore.DeleteUserTableFormat(table);
                }
                table = dataStore.CreateUserTableFormat(metaData.Name, metaData.FileName);
                dataStore.WriteDBDataSet(table);
                dataStore.ReadDBDataSet(table);
                IDataRecordList dataRecordList = dataStore.GetDataRecordList(table);
                List<IDataRec> dataSet = dataRecordList.GetDataRecordCollection(CreateDBTimeStr(startTime, endTime), string.Empty);
                
                // The key list fixes the column order, and every row below is filled in that same
                // order.
                List<string> dataKeys = dataRecordList.GetDataObjectKey();
                
                var dataTable = new DataTable();
                try
                {
                   
                    foreach (string dataKey in dataKeys)
                    {
                        dataTable.Columns.Add(dataKey);
                    }
                   
                    foreach (IDataRec dataLine in dataSet)
                    {
                       
                        DataRow drNewRow = dataTable.NewRow();
                        for (int i = 0; i < dataKeys.Count; i++)
                        {
                            // Index i matches column i because the columns were added in dataKeys
                            // order.
                            drNewRow[i] = dataLine.GetDataObject(dataKeys[i]);
                        }

                      
                        dataTable.Rows.Add(drNewRow);
                    }
                }
                finally
                {
                    // Disposing a DataTable does not remove its columns or rows, so the caller
                    // still receives the filled table.
                    dataTable.Dispose();
                }
               
                return dataTable;
            }
        }

        /// <summary>
        /// 日付条件文字列を生成する
        /// </summary>
        private static string CreateDBTimeStr(DateTime? startTime, DateTime? endTime)
        {
            // With both dates set, the result is "CreateTime>'start' and CreateTime<'end'". Both
            // bounds are exclusive, so a record at exactly either time is not selected.
            List<string> dbTimeFormat = new List<string>();
            if (startTime.HasValue)
            {
                dbTimeFormat.Add("CreateTime>" + GetDBFormatDate(startTime.Value));
            }

            if (endTime.HasValue)
            {
                dbTimeFormat.Add("CreateTime<" + GetDBFormatDate(endTime.Value));
            }

            switch (dbTimeFormat.Count)
            {
                case 0:
                    return string.Empty;

                case 1:
                    return dbTimeFormat[0];

                case 2:
                    return dbTimeFormat[0] + " and " + dbTimeFormat[1];

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// 日付形式を変更する
        /// </summary>
        private static string GetDBFormatDate(DateTime time)
        {
            // In a custom DateTime format, '/' and ':' are replaced by the current culture's
            // separators, so the literal's text depends on the thread culture.
            return @"'" + time.ToString(DateFormat) + @"'";
        }

        /// <summary>
        /// Release函数
        /// </summary>
        internal void Release()
        {
            // Clears the static singleton as well, so the next GetInstance builds a new accesser
            // with a new data store. It does not take mainLock.
            dataBaseAccess = null;
            logDataBaseAccesser = null;
        }
    }
}
