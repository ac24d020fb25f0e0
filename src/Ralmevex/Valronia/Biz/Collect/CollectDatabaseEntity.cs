/*
 * Saves batches of collected records into a database table whose columns grow with the property
 * names seen. SaveData creates a data store, asks GetTableFormat for the format, reads the current
 * rows, then for each record updates the first row with the same primary key value or adds a new
 * row, and writes the set back. GetTableFormat remembers every property name this instance has
 * seen; when a batch brings a new name it rebuilds the schema XML under metaPath and widens the
 * table, otherwise it reuses the saved schema file. The lock runs the read, merge and write of one
 * batch one at a time per instance.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.Collect;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.DatabaseAccess;
using Ralmevex.Valronia.Biz.Setting;

namespace Ralmevex.Valronia.Biz.Collect
{
    public class CollectDatabaseEntity
    {
        private object tableLock = new object();
        private IDatabaseAccess databaseAccessImpl;
        private string metaPath;
        private string tableName;
        /// <summary>
        /// Column names seen so far by this instance; it only grows, so a name missing from later
        /// batches keeps its column.
        /// </summary>
        private List<string> columList ;

        public CollectDatabaseEntity(string tableName)
        {
             columList = new List<string>();
            DatabaseAccessFactory databaseAccess = 
                DatabaseAccessFactory.GetInstance();
            databaseAccessImpl = databaseAccess.DatabaseAccess;
            this.tableName = tableName;
            // One directory per table, for example Tables\Devices for table Devices; it is deleted
            // and rewritten whenever the schema is rebuilt.
            metaPath = Path.Combine(
                      SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"),
                      "xml\\CollectComponent\\Tables", tableName);
        }

        public void SaveData(string primaryKey, List<ICollectData> collectDataList)
        {
            // The store is created per call outside the lock; only the work on the table is
            // serialized.
            IDataStore dataStore = databaseAccessImpl.CreateDataStore();
            lock (tableLock)
            {
                AbstractUserTableFormat tableFormat = 
                    GetTableFormat(dataStore, tableName, primaryKey, collectDataList);
                dataStore.ReadDBDataSet(tableFormat);

                IDataRecordList existRecordList = dataStore.GetDataRecordList(tableFormat);
                foreach (ICollectData collectData in collectDataList)
                {
                    // Single quotes in the key are doubled, so with primaryKey Id a key O'Neil
                    // yields Id='O''Neil'; a missing key value matches on the empty string.
                    string whereString = String.Format("{0}='{1}'", primaryKey,
                        (collectData.GetProperty(primaryKey) ?? string.Empty).Replace("'", "''"));
                    List<IDataRec> dataRecordList = existRecordList.GetDataRecordCollection(whereString);
                    if (dataRecordList.Count > 0)
                    {
                        foreach (string properName in collectData.GetProperties().Keys)
                        {
                            // A property the row rejects is skipped, so one bad value does not
                            // stop the rest of the record from being saved.
                            try
                            {
                                dataRecordList[0].SetDataObject(properName, collectData.GetProperty(properName));
                            }
                            catch (Exception)
                            {
                                 if (properName.Equals("UpdateTime"))  { dataRecordList[0].SetDataObject("UpdateTime", DateTime.Now); }
                            }
                           
                        }

                        // UpdateTime is set to the save time last, overriding any UpdateTime value
                        // the record carried.
                        dataRecordList[0].SetDataObject("UpdateTime", DateTime.Now);
                    }
                    else
                    {
                        IDataRec newRecord = existRecordList.CreateDataRecord();
                        foreach (string properName in collectData.GetProperties().Keys)
                        {
                            try
                            {
                                newRecord.SetDataObject(properName, collectData.GetProperty(properName));
                            }
                            catch (Exception)
                            {
                                if (properName.Equals("UpdateTime")) { newRecord.SetDataObject("UpdateTime", DateTime.Now); }
                                
                            }
                           
                        }

                        newRecord.SetDataObject("UpdateTime", DateTime.Now);
                        existRecordList.SetDataRecord(newRecord);
                    }

                }

                // One write for the whole batch, after every record has been merged.
                dataStore.WriteDBDataSet(tableFormat);
            }

        }

        /// <summary>
        /// Example with primaryKey Id: a first batch with {Id, Name} adds both names and rebuilds
        /// the schema with Id, UpdateTime and Name; a later batch with {Id, Name, Ip} rebuilds
        /// again to add Ip; a batch with only {Id, Name} then reuses the saved schema. A first call
        /// whose batch has no properties also reuses the saved file.
        /// </summary>
        private AbstractUserTableFormat GetTableFormat(IDataStore dataStore, string tableName, string primaryKey, List<ICollectData> collectDataList)
        {
            #region change table format

            // add colunm in the table format by dynamic  
            bool isChange = false;
            foreach (ICollectData collectData in collectDataList)
            {

                Dictionary<string, string> collectPropertyInfoList = collectData.GetProperties();

                foreach (string name in collectPropertyInfoList.Keys)
                {
                    if (!columList.Contains(name))
                    {
                        columList.Add(name);
                        isChange = true;
                    }

                }
            }

            //no new column, the meta xml file written before is used
            if (!isChange)
            {

                // Reuses the schema file expected at metaPath\{tableName}_S.xml.
                string xmlPath = Path.Combine(metaPath, String.Format("{0}_S.xml", tableName));
                return dataStore.CreateUserTableFormat(tableName + "write", xmlPath);
            }

            #endregion

            #region dynamic to create the meta xml file
            AbstractUserTableFormat originalTable = dataStore.CreateUserTableFormat(tableName);


            //create the primaryKey colunm
            IColumnFormat keyColumColumn = originalTable.CreateColumnFormat(primaryKey);
            // The key column is always added as a non-null string of at most 255 characters, even
            // if no record carries it as a property.
            keyColumColumn.DataType = typeof(string);
            keyColumColumn.AllowDBNull = false;
            keyColumColumn.MaxLength = 255;
            originalTable.SetColumnFormat(keyColumColumn, tableName);
            originalTable.SetPrimaryKey(keyColumColumn, tableName);

            //create the time colunm
            IColumnFormat timeColumn = originalTable.CreateColumnFormat("UpdateTime");
            timeColumn.DataType = typeof(DateTime);
            timeColumn.AllowDBNull = false;
            originalTable.SetColumnFormat(timeColumn, tableName);

            //create the others colunm
            foreach (string name in columList.FindAll(p => p != primaryKey && p != "UpdateTime"))
            {
                IColumnFormat subColumn = originalTable.CreateColumnFormat(name);
                // Every other property is stored as a string column.
                subColumn.DataType = typeof(string);
                originalTable.SetColumnFormat(subColumn, tableName);

                //set the index 
                if (name == primaryKey)
                {
                    originalTable.SetPrimaryKey(subColumn, tableName);
                }

            }

            if (Directory.Exists(metaPath))
            {
                // Old schema files are removed before the new one is written into the same
                // directory.
                Directory.Delete(metaPath, true);
            }

            #endregion

            #region create the table of write
            string xmlFileName = dataStore.GetXmlSchemaFile(originalTable, metaPath);

            AbstractUserTableFormat writeTable = dataStore.CreateUserTableFormat(tableName + "write", xmlFileName);
            // Writing the empty format right away creates a missing table, and the new columns are
            // added to an existing one, before any rows are read or saved.
            dataStore.WriteDBDataSet(writeTable);
            dataStore.AlterTableAddColumn(writeTable);

            #endregion

            return writeTable;
        }


    }
}
