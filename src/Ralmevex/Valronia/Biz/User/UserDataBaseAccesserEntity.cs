/*
 * Reads and writes records of a table through an IDataStore for single or bulk inserts,
 * first-match updates, filtered reads and deletes, table schema creation, and DB version lookups.
 * Every method that touches the store shares the _userTableFormat field. Each one removes the
 * format left by the previous call and creates a fresh one from a table id and file, so calls on
 * one instance are not independent. The usual sequence is to create the format, read the data set
 * if needed, get the record list, change records, and write the data set. Most store failures are
 * replaced by a GaiaException with GaiaError.DBError.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;

using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Log;
using Ralmevex.Valronia.Biz.DatabaseAccess;
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Biz.User
{
	public class UserDataBaseAccesserEntity
	{
        /// <summary>
        /// Column names used when the user list is flattened into rows by the List&lt;IUser&gt;
        /// overload of Insert.
        /// </summary>
        private const string USERNAMECOLUMN = "UserName";
        private const string USERIDCOLUMN = "UserId";
        private const string USERTYPECOLUMN = "UserType";
        private const string USERKINDCOLUMN = "UserKind";
        private const string USERDISABLECOLUMN = "Disable";
        private const string USERGAIAAUTHORITYCOLUMN = "gaiaAuthority";

        /// <summary>
        /// The table format this instance last registered with the data store. Each method replaces
        /// it, so the next call removes whatever the previous one left.
        /// </summary>
        private AbstractUserTableFormat _userTableFormat;

        /// <summary>
        /// Adds one record and writes it. Unlike Update, it does not call ReadDBDataSet before
        /// creating the record.
        /// </summary>
        public void Insert(string tableId, Dictionary<string, object> colums, string tableFile, IDataStore dataStore)
        {
            try
            {
                // Removing the old format first keeps at most one format per instance registered
                // in the store.
                if (_userTableFormat != null)
                {
                    dataStore.DeleteUserTableFormat(_userTableFormat);
                }

                _userTableFormat = dataStore.CreateUserTableFormat(tableId, tableFile);
                IDataRecordList dataRecordList = dataStore.GetDataRecordList(_userTableFormat);
                IDataRec dataRec = dataRecordList.CreateDataRecord();
                foreach (string key in colums.Keys)
                {
                    try
                    {
                        // This overload passes null values through unchanged, whereas the other
                        // insert paths substitute string.Empty.
                        dataRec.SetDataObject(key, colums[key]);
                    }
                    catch (System.Exception)
                    {
                        if (key.Equals("UpdateTime"))
                            dataRec.SetDataObject("UpdateTime", DateTime.Now);
                    }
                }
                dataRecordList.SetDataRecord(dataRec);
                dataStore.WriteDBDataSet(_userTableFormat);
            }
            catch
            {
                throw new GaiaException("Insert Data Error", GaiaError.DBError, GaiaLevel.Error);
            }
        }

        /// <summary>
        /// Same flow as the first Insert, but it returns an integer read back from returnColumId
        /// after the write.
        /// </summary>
        public int Insert(string tableId, Dictionary<string, object> colums, string returnColumId, string tableFile, IDataStore dataStore)
        {
            try
            {
                if (_userTableFormat != null)
                {
                    dataStore.DeleteUserTableFormat(_userTableFormat);
                }

                _userTableFormat = dataStore.CreateUserTableFormat(tableId, tableFile);
                IDataRecordList dataRecordList = dataStore.GetDataRecordList(_userTableFormat);
                IDataRec dataRec = dataRecordList.CreateDataRecord();
                foreach (string key in colums.Keys)
                {
                    try
                    {
                        dataRec.SetDataObject(key, colums[key] ?? string.Empty);
                    }
                    catch (System.Exception)
                    {
                        if (key.Equals("UpdateTime"))
                            dataRec.SetDataObject("UpdateTime", DateTime.Now);
                    }
                }
                dataRecordList.SetDataRecord(dataRec);

                dataStore.WriteDBDataSet(_userTableFormat);

                // A stored value of "42" gives 42. A null or non-numeric value throws, which the
                // catch reports as "Insert Data Error" even though the write already happened.
                return int.Parse(dataRec.GetDataObject(returnColumId).ToString());
            }
            catch
            {
                throw new GaiaException("Insert Data Error", GaiaError.DBError, GaiaLevel.Error);
            }
        }

        /// <summary>
        /// Creates one record per dictionary and writes once at the end. An empty list still
        /// recreates the format and calls WriteDBDataSet.
        /// </summary>
        public void InsertMulti(string tableId, List<Dictionary<string, object>> columns, string returnColumId, string tableFile, IDataStore dataStore)
        {
            try
            {
                if (_userTableFormat != null)
                {
                    dataStore.DeleteUserTableFormat(_userTableFormat);
                }

                _userTableFormat = dataStore.CreateUserTableFormat(tableId, tableFile);
                IDataRecordList dataRecordList = dataStore.GetDataRecordList(_userTableFormat);
                foreach (Dictionary<string, object> columItem in columns)
                {
                    IDataRec dataRec = dataRecordList.CreateDataRecord();
                    foreach (string key in columItem.Keys)
                    {
                        try
                        {
                            dataRec.SetDataObject(key, columItem[key] ?? string.Empty);
                        }
                        catch (System.Exception)
                        {
                            if (key.Equals("UpdateTime"))
                                dataRec.SetDataObject("UpdateTime", DateTime.Now);
                        }
                    }
                    dataRecordList.SetDataRecord(dataRec);
                }
                dataStore.WriteDBDataSet(_userTableFormat);
            }
            catch
            {
                throw new GaiaException("Insert Data Error", GaiaError.DBError, GaiaLevel.Error);
            }

        }

        /// <summary>
        /// Turns each IUser into a row made of five fixed columns plus all of the user's
        /// properties, then writes every row in one WriteDBDataSet call.
        /// </summary>
        public void Insert(string tableId, List<IUser> users, string returnColumId, string tableFile, IDataStore dataStore)
        {
            try
            {
                if (_userTableFormat != null)
                {
                    dataStore.DeleteUserTableFormat(_userTableFormat);
                }
                _userTableFormat = dataStore.CreateUserTableFormat(tableId, tableFile);

                IDataRecordList dataRecordList = dataStore.GetDataRecordList(_userTableFormat);
                // UserId values come from this local counter and not from the user, so the first
                // user gets 100, the second 101, and so on for each call.
                int tempId = 100;
                foreach (IUser user in users)
                {

                    IDataRec dataRec = dataRecordList.CreateDataRecord();
                    Dictionary<string, string> propertys = user.GetPropertys();
                    Dictionary<string, object> colums = new Dictionary<string, object>()
                    {
                        {USERNAMECOLUMN,user.GetUserName()},
						{USERTYPECOLUMN,UserDataBaseAccesser.EnumName(user.GetUserType())},
						{USERKINDCOLUMN,UserDataBaseAccesser.EnumName(user.GetUserKind())},
						{USERDISABLECOLUMN,user.IsDisable()},
                        {USERIDCOLUMN,tempId++}
                    };
                    // Dictionary.Add throws if a property key repeats a fixed column such as
                    // "UserName". That throw happens outside the per-column try, so the whole
                    // insert fails as "Insert Data Error".
                    foreach (KeyValuePair<string, string> property in propertys)
                    {
                        colums.Add(property.Key, property.Value);
                    }

                    foreach (string key in colums.Keys)
                    {
                        try
                        {
                            dataRec.SetDataObject(key, colums[key] ?? string.Empty);
                        }
                        catch (System.Exception)
                        {
                            if (key.Equals("UpdateTime"))
                                dataRec.SetDataObject("UpdateTime", DateTime.Now);
                        }
                    }
                    dataRecordList.SetDataRecord(dataRec);
                }
                dataStore.WriteDBDataSet(_userTableFormat);
            }
            catch
            {
                throw new GaiaException("Insert Data Error", GaiaError.DBError, GaiaLevel.Error);
            }
        }

        /// <summary>
        /// Loads the stored data set, selects records by condition, and changes only the first
        /// match before writing back.
        /// </summary>
        public void Update(string tableId, Dictionary<string, object> colums, string condition, string tableFile, IDataStore dataStore)
        {
            try
            {
                if (_userTableFormat != null)
                {
                    dataStore.DeleteUserTableFormat(_userTableFormat); 
                }

                _userTableFormat = dataStore.CreateUserTableFormat(tableId, tableFile);
                dataStore.ReadDBDataSet(_userTableFormat);
                IDataRecordList dataRecordList = dataStore.GetDataRecordList(_userTableFormat);
                List<IDataRec> result = dataRecordList.GetDataRecordCollection(condition);
                // With no match the method returns without writing, and no error is raised.
                if (result.Count == 0) return;
                // Null values are skipped, so passing null for a column leaves its stored value as
                // it is.
                foreach (string key in colums.Keys.Where(key => colums[key] != null))
                {
                    try
                    {
                        object val = colums[key];
                        result[0].SetDataObject(key, val);
                    }
                    catch (System.Exception)
                    {
                        // Apart from the UpdateTime fallback, a column that fails is only written
                        // to the debug log and the other columns still get updated.
                        if (key.Equals("UpdateTime"))
                            result[0].SetDataObject("UpdateTime", DateTime.Now);
                        else
                            LogFactory.GetInstance().GetBasicComponent().GetDebugLogger().AddDebugLog("UserDataBaseAccesserEntity Update : Error");
                    }
                }                
                dataStore.WriteDBDataSet(_userTableFormat);
            }
            catch
            {
                throw new GaiaException("Update Data Error", GaiaError.DBError, GaiaLevel.Error);
            }
        }

        /// <summary>
        /// Builds a table format from the given columns and optional primary key, prepares
        /// metaFolder, then asks the store for an XML schema file. It re-registers the format from
        /// that schema under tableName + "Writer" and writes the data set.
        /// </summary>
        public void CreateTable(string tableName, List<IColumnFormat> columns, IColumnFormat primaryKey, string metaFolder, IDataStore dataStore)
        {
            try
            {
                if (_userTableFormat != null)
                {
                    dataStore.DeleteUserTableFormat(_userTableFormat);
                }

                _userTableFormat = dataStore.CreateUserTableFormat(tableName);
                string tableFormatId = _userTableFormat.TableFormatID;

                foreach (IColumnFormat column in columns)
                {
                    _userTableFormat.SetColumnFormat(column, tableFormatId);
                }
                if (primaryKey != null)
                {
                    _userTableFormat.SetPrimaryKey(primaryKey, tableFormatId);
                }

                // CreateDirectory runs only when the folder is missing, so an existing folder and
                // its files are reused.
                if (!Directory.Exists(metaFolder))
                {
                    Directory.CreateDirectory(metaFolder);
                }

                //缺省ファイルに読み取り専用属性が付いたままだと毎回シリアライズに失敗するので解除しておく
                foreach (string path in Directory.GetFiles(metaFolder))
                {
                    FileInfo fileInfo = new FileInfo(path);
                    // The AND with the complement clears only the ReadOnly bit, so
                    // ReadOnly|Archive becomes Archive and the other attributes are kept.
                    fileInfo.Attributes = fileInfo.Attributes & (~FileAttributes.ReadOnly);
                }

                {
                    // The schema file is taken while the column-defined format is still
                    // registered. Only after that is the format swapped for one built from the
                    // file, e.g. "Users" becomes "UsersWriter".
                    string xmlSchemaFile = dataStore.GetXmlSchemaFile(_userTableFormat, metaFolder);
                    dataStore.DeleteUserTableFormat(_userTableFormat);
                    _userTableFormat = dataStore.CreateUserTableFormat(tableName + "Writer", xmlSchemaFile);
                    dataStore.WriteDBDataSet(_userTableFormat);
                }
            }
            catch
            {
                throw new GaiaException("Create Table Error", GaiaError.DBError, GaiaLevel.Error);
            }
        }

        /// <summary>
        /// Reloads the whole table from tableFile and returns its record list. That list belongs to
        /// the format that the next call on this instance removes from the store.
        /// </summary>
        public IDataRecordList GetAllRecordList(string tableName, string tableFile, IDataStore dataStore)
        {
            try
            {
                dataStore.DeleteUserTableFormat(_userTableFormat);
                _userTableFormat = dataStore.CreateUserTableFormat(tableName, tableFile);
                dataStore.ReadDBDataSet(_userTableFormat); 
                IDataRecordList dataRecordList = dataStore.GetDataRecordList(_userTableFormat);

                return dataRecordList;
            }
            catch
            {
                throw new GaiaException("Get Data Error", GaiaError.DBError, GaiaLevel.Error);
            }
        }

        /// <summary>
        /// Same as the overload above, but returns only the records that match condition.
        /// </summary>
        public List<IDataRec> GetAllRecordList(string tableName, string condition, string tableFile, IDataStore dataStore)
        {
            try
            {
                dataStore.DeleteUserTableFormat(_userTableFormat);
                _userTableFormat = dataStore.CreateUserTableFormat(tableName, tableFile);
                dataStore.ReadDBDataSet(_userTableFormat); 
                IDataRecordList dataRecordList = dataStore.GetDataRecordList(_userTableFormat);
                List<IDataRec> result = dataRecordList.GetDataRecordCollection(condition);

                return result;
            }
            catch
            {
                throw new GaiaException("Get Data Error", GaiaError.DBError, GaiaLevel.Error);
            }
        }

        /// <summary>
        /// Deletes every record matching condition and writes only when at least one record
        /// matched.
        /// </summary>
        public void DeleteRecordList(string tableName, string condition, string tableFile, IDataStore dataStore)
        {
            try
            {
                dataStore.DeleteUserTableFormat(_userTableFormat);
                // Any format already registered under tableName is also removed. Errors from that
                // lookup are ignored, so a missing format does not stop the delete.
                try
                {
                    _userTableFormat = dataStore.GetUserTableFormat(tableName);
                    if (_userTableFormat != null)
                    {
                        dataStore.DeleteUserTableFormat(_userTableFormat);
                    }
                }
                catch
                {
                }
                _userTableFormat = dataStore.CreateUserTableFormat(tableName, tableFile);
                dataStore.ReadDBDataSet(_userTableFormat); 
                IDataRecordList dataRecordList = dataStore.GetDataRecordList(_userTableFormat);
                List<IDataRec> result = dataRecordList.GetDataRecordCollection(condition);
                if (result.Count > 0)
                {
                    dataRecordList.Delete(result);
                    dataStore.WriteDBDataSet(_userTableFormat);
                }
            }
            catch
            {
                throw new GaiaException("Delete Data Error", GaiaError.DBError, GaiaLevel.Error);
            }
        }

        /// <summary>
        /// Scans every record for SettingKey "DBversion" and returns its SettingValue. If several
        /// records match, the last one wins, and with none the result is an empty string.
        /// </summary>
        public string GetDBVersion(string tableName, string tableFile, IDataStore dataStore)
        {
            try
            {
                string squareBoxVersion = string.Empty;

                dataStore.DeleteUserTableFormat(_userTableFormat);
                _userTableFormat = dataStore.CreateUserTableFormat(tableName, tableFile);
                dataStore.ReadDBDataSet(_userTableFormat);
                IDataRecordList dataRecordList = dataStore.GetDataRecordList(_userTableFormat);
                List<IDataRec> result = dataRecordList.GetDataRecordCollection();

                List<string> names = _userTableFormat.GetColumnList().Select(col => col.ColumnID).ToList();

                foreach (IDataRec dataRec in result)
                {
                    // A record whose SettingKey or SettingValue is null throws here, and the catch
                    // turns that into "Get Data Error".
                    string key = dataRec.GetDataObject("SettingKey").ToString();
                    if (key.Equals("DBversion"))
                    {
                        squareBoxVersion = dataRec.GetDataObject("SettingValue").ToString();
                    }
                }

                return squareBoxVersion;
            }
            catch
            {
                throw new GaiaException("Get Data Error", GaiaError.DBError, GaiaLevel.Error);
            }
        }

        /// <summary>
        /// Reads the version from an XML file instead of the store. It looks at the root's child
        /// elements and returns the value attribute of the last one whose name attribute is
        /// "DBversion".
        /// </summary>
        public string GetXmlDBVersion(string filePath)
        {
            string version = string.Empty;

            // A missing file raises FileMissing at Information level. This method has no try
            // block, so XML load errors reach the caller unchanged.
            if (File.Exists(filePath))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(filePath);

                foreach (XmlElement element in xmlDoc.DocumentElement.ChildNodes.OfType<XmlElement>())
                {
                    // A child element with no name attribute makes the indexer return null, and
                    // the Value access then throws.
                    if (element.Attributes["name"].Value.Equals("DBversion"))
                    {
                        version = element.Attributes["value"].Value;
                    }
                }
            }
            else
            {
                throw new GaiaException("SystemConfig of xml no exist", GaiaError.FileMissing, GaiaLevel.Information);
            }

            return version;
        }

        /// <summary>
        /// Sets columns on the settings record whose SettingKey equals key, after checking that
        /// tableName, key and colums are present. Only the first matching record is changed.
        /// </summary>
        public void UpdateDBVersion(string tableName, string key, Dictionary<string, string> colums, string tableFile, IDataStore _dataStore)
        {
            if (string.IsNullOrEmpty(tableName))
            {
                throw new GaiaException("tableName is null", GaiaError.FileMissing, GaiaLevel.Information);
            }
            if (string.IsNullOrEmpty(key))
            {
                throw new GaiaException("key is null", GaiaError.FileMissing, GaiaLevel.Information);
            }
            if (colums == null)
            {
                throw new GaiaException("colums is null", GaiaError.FileMissing, GaiaLevel.Information);
            }

            try
            {
                if (_userTableFormat != null)
                {
                    _dataStore.DeleteUserTableFormat(_userTableFormat); 
                }

                _userTableFormat = _dataStore.CreateUserTableFormat(tableName, tableFile);
                _dataStore.ReadDBDataSet(_userTableFormat); 
                IDataRecordList dataRecordList = _dataStore.GetDataRecordList(_userTableFormat);
                // Single quotes are doubled before the key goes into the filter, so the key a'b
                // becomes SettingKey='a''b'.
                string whereStr = string.Format("{0}='{1}'", "SettingKey", key.Replace("'", "''"));
                List<IDataRec> result = dataRecordList.GetDataRecordCollection(whereStr);
                if (result.Count == 0)
                {
                    // The catch below also catches this exception and wraps it again, appending
                    // its message to "Update Data Error".
                    throw new GaiaException("Update Data Error", GaiaError.DBError, GaiaLevel.Error);
                }

                foreach (string setKey in colums.Keys)
                {
                    result[0].SetDataObject(setKey, colums[setKey]);
                }

                _dataStore.WriteDBDataSet(_userTableFormat);
            }
            catch (System.Exception ex)
            {
                throw new GaiaException("Update Data Error" + ex.Message, GaiaError.DBError, GaiaLevel.Error);
            }
        }
	}
}
