/*
 * Keeps a single shared accessor for setting tables that are defined by XML format files, and
 * reads and writes their rows through the data store from the database factory. Initializer must
 * run first. It builds the map from setting name to format file: the names come from
 * NormalSetting.xml, plus SystemSetting. Every data method then replaces the one shared
 * _userTableFormat with a format built from that map before touching records. Rows are matched by
 * the SettingKey column through a quoted condition string. Nearly every failure reaches the caller
 * as a GaiaException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.DatabaseAccess;

namespace Ralmevex.Valronia.Biz.Setting
{
    /// <summary>
    /// 设置数据访问类
    /// </summary>

    public class SettingDataAccesser
    {
        /// <summary>
        /// 数据库设置主干
        /// </summary>
        private const string SETTINGKEYFIELD = "SettingKey";
        /// <summary>
        /// This name is appended after the names read from NormalSetting.xml, so its own format
        /// file must also exist or initialization fails.
        /// </summary>
        private const string SYSTEMSETTING = "SystemSetting";
        /// <summary>
        /// Appended to each setting name to form its file name, for example SystemSetting becomes
        /// SystemSetting.xml.
        /// </summary>
        private const string FILETYPE = ".xml";

        private const string NORMALSETTING = "NormalSetting";

        #region Field

        /// <summary>
        /// 当前SettingDataAccesser对象
        /// </summary>

        private static volatile SettingDataAccesser settingDataAccesser;

        /// <summary>
        /// 获取属性文件的Dictionary对象
        /// </summary>

        private Dictionary<string, string> tableFormatDict;

        /// <summary>
        /// 数据库访问接口
        /// </summary>

        private IDatabaseAccess _dataBaseAccess;

        /// <summary>
        /// 存取数据接口
        /// </summary>

        private IDataStore _dataStore;

        /// <summary>
        /// TableFormat接口
        /// </summary>

        private AbstractUserTableFormat _userTableFormat;
        
        //数据库对象锁
        private readonly object databaseLock = new object();

        #endregion

        #region Method
        //构造函数私有
        private SettingDataAccesser()
        { }

        /// <summary>
        /// 取得SettingDataAccesser对象
        /// </summary>
        /// <returns>返回SettingDataAccesser对象</returns>
        public static SettingDataAccesser GetInstance()
        {
            // The first check skips the lock once the instance exists. The second check, made
            // under mainLock, makes sure two threads that both passed the first check create only
            // one object. Only the constructor runs here, so Initializer still has to be called.
            if (settingDataAccesser == null)
            {
                // mainLock is a static field with an initializer, so it is already set when this
                // runs, even though it is declared at the end of the class.
                lock (mainLock)
                {
                    if (settingDataAccesser == null)
                    {
                        settingDataAccesser = new SettingDataAccesser();
                    }
                }
            }
            return settingDataAccesser;
        }

        /// <summary>
        /// 初始化SettingDataAccesser对象
        /// </summary>
        public void Initializer()
        {
            try
            {
                // A fresh map is made on every call, so calling Initializer again on the same
                // instance rebuilds the name-to-path entries from scratch.
                tableFormatDict = new Dictionary<string, string>();
                //数据库工厂类
                DatabaseAccessFactory _databaseAccessFactory = DatabaseAccessFactory.Instance;
                _dataBaseAccess = _databaseAccessFactory.DatabaseAccess;
                // Every data method works through this store.
                _dataStore = _dataBaseAccess.CreateDataStore();
                //系统设置的路径
                string path = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), "xml\\SettingTablePath");
                //拼接路径
                string path2 = Path.Combine(path, "NormalSetting.xml");
                // For a root element with children whose text is "A" and "B", this gives
                // ["A","B"]. Adding SystemSetting makes three names, and each must have a matching
                // file.
                List<string> result = ReadFile(path2);
                //添加系统设置的类型
                result.Add(SYSTEMSETTING);
                // Each name is turned into a path in the same directory as NormalSetting.xml, as
                // in path\A.xml.
                foreach (string settingName in result)
                {
                    //拼接路径
                    string savepath = Path.Combine(path, settingName + FILETYPE);
                    //获取设置的Dictionary对象
                    if (File.Exists(savepath))
                    {
                        // Add throws if a name appears twice, for example when NormalSetting.xml
                        // also lists SystemSetting. That exception ends initialization through the
                        // catch below.
                        tableFormatDict.Add(settingName, savepath);
                        if (_userTableFormat != null)
                        {
                            // The format from the previous pass is released before the next one is
                            // built. Every data method starts with the same release-then-create
                            // pattern.
                            _dataStore.DeleteUserTableFormat(_userTableFormat);
                        }
                        _userTableFormat = _dataStore.CreateUserTableFormat(settingName, tableFormatDict[settingName]);
                        // For each format, WriteDBDataSet and then AlterTableAddColumn are called,
                        // and the format is released at once. No rows are read during
                        // initialization.
                        _dataStore.WriteDBDataSet(_userTableFormat);
                        _dataStore.AlterTableAddColumn(_userTableFormat);
                        _dataStore.DeleteUserTableFormat(_userTableFormat);
                    }
                    else
                    {
                        // A missing file stops the loop. Entries added for earlier names stay in
                        // tableFormatDict.
                        throw new GaiaException("SettingType of xml no exist", GaiaError.PARAMETER_ERROR, GaiaLevel.CRITICAL);
                    }


                }
            }
            catch
            {
                // The original exception type and message are dropped, including the missing-file
                // error above, so callers see only this error. The map may be left partly filled.
                throw new GaiaException("Init SettingDataAccesser Error", GaiaError.DATA_ERROR, GaiaLevel.CRITICAL);
            }

        }
        /// <summary>
        /// 从表名取出对应的类数据(table key=keyvalues)
        /// </summary>
        /// <param name="tableName">数据库中表名.</param>.
        /// <returns>返回key与该行属性内容的对应</returns>
        public Dictionary<string, Dictionary<string, string>> GetAll(string tableName)
        {
            //字典：key对应 表内容
            Dictionary<string, Dictionary<string, string>> col = new Dictionary<string, Dictionary<string, string>>();
            //异常--检查tablename不能为空，类型必须存在
            if (string.IsNullOrEmpty(tableName))
            {
                // These checks sit outside the try, so their messages reach the caller unchanged.
                // If Initializer never ran, tableFormatDict is null and ContainsKey throws
                // NullReferenceException.
                throw new GaiaException("TableName is null", GaiaError.PARAMETER_ERROR, GaiaLevel.CRITICAL);
            }
            // Only names registered by Initializer are accepted.
            if (!tableFormatDict.ContainsKey(tableName))
            {
                throw new GaiaException(tableName + " not exist!", GaiaError.PARAMETER_ERROR, GaiaLevel.CRITICAL);
            }

            //读取表中所有内容
            try
            {   //清理资源
                if (_userTableFormat != null)
                {
                    _dataStore.DeleteUserTableFormat(_userTableFormat);
                }
                // A new format is built from the registered file, and ReadDBDataSet is called on
                // it before its record list is taken.
                _userTableFormat = _dataStore.CreateUserTableFormat(tableName, tableFormatDict[tableName]);
                _dataStore.ReadDBDataSet(_userTableFormat);
                //得到数据记录表
                IDataRecordList dataRecordList = _dataStore.GetDataRecordList(_userTableFormat);
                //得到数据记录集合
                List<IDataRec> recList = dataRecordList.GetDataRecordCollection();
                //得到列的集合
                List<string> keyList = _userTableFormat.GetColumnList().Select(column => column.ColumnID).ToList();
                // Say the columns are SettingKey, Host and Port, and a row holds net, h and 80.
                // Then col["net"] becomes {Host:"h", Port:"80"}. Column names come from the
                // format, not from the row.
                foreach (IDataRec dataRec in recList)
                {
                    Dictionary<string, string> infoDic = new Dictionary<string, string>();
                    //除去key列，将其余列加至其中
                    foreach (string key in keyList.FindAll(p => p != SETTINGKEYFIELD))
                    {
                        // If GetDataObject returns null for a column, calling ToString on it
                        // throws, and the whole call ends with "Get data Error".
                        infoDic.Add(key, dataRec.GetDataObject(key).ToString());
                    }
                    // Add throws when two rows share a SettingKey, so such a table fails as a
                    // whole rather than keeping one row.
                    col.Add(dataRec.GetDataObject(SETTINGKEYFIELD).ToString(), infoDic);
                }

            }
            catch
            {
                throw new GaiaException("Get data Error", GaiaError.DATA_ERROR, GaiaLevel.CRITICAL); ;
            }
            // When the table has no rows, an empty dictionary is returned.
            return col;
        }
        /// <summary>
        /// 从表名取出对应的表头属性名
        /// </summary>
        /// <param name="tableName">数据库中表名.</param>.
        public List<string> GetColumnList(string tableName)
        {   //异常--检查tablename不能为空，类型必须存在
            // Unlike GetAll, an empty or unregistered name returns null instead of throwing, so
            // callers must check for null.
            if (string.IsNullOrEmpty(tableName))
            {
                return null;
            }
            if (!tableFormatDict.ContainsKey(tableName))
            {
                return null;
            }
            //读取表格属性名
            try
            {   //清理资源
                if (_userTableFormat != null)
                {
                    _dataStore.DeleteUserTableFormat(_userTableFormat);
                }
                // No rows are read here. The list comes only from the format built from the file.
                _userTableFormat = _dataStore.CreateUserTableFormat(tableName, tableFormatDict[tableName]);
                //得到列的集合
                return _userTableFormat.GetColumnList().Select(col => col.ColumnID).ToList();
            }
            catch
            {
                throw new GaiaException("Get data Error", GaiaError.DATA_ERROR, GaiaLevel.CRITICAL);
            }
        }


        /// <summary>
        /// 插入一个表格项
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="key">用于查找</param>
        /// <param name="colums">表格项数据</param>
        public void Insert(string tableName, string key, Dictionary<string, string> colums)
        {
            //异常--检查tablename不能为空，类型必须存在
            if (string.IsNullOrEmpty(tableName))
            {
                throw new GaiaException("tableName is null", GaiaError.PARAMETER_ERROR, GaiaLevel.CRITICAL);
            }
            // An empty key is rejected because it becomes the SettingKey value of the new row.
            if (string.IsNullOrEmpty(key))
            {
                throw new GaiaException("key is null", GaiaError.PARAMETER_ERROR, GaiaLevel.CRITICAL);
            }
            if (colums == null)
            {
                throw new GaiaException("colums is null", GaiaError.PARAMETER_ERROR, GaiaLevel.CRITICAL);
            }
            try
            {   //清理资源
                // This check is inside the try, so its specific message is replaced by "Insert
                // Data Error" from the catch below.
                if (!tableFormatDict.ContainsKey(tableName))
                {
                    throw new GaiaException(tableName + " not exist!", GaiaError.PARAMETER_ERROR, GaiaLevel.CRITICAL);
                }
                if (_userTableFormat != null)
                {
                    _dataStore.DeleteUserTableFormat(_userTableFormat);
                }
                _userTableFormat = _dataStore.CreateUserTableFormat(tableName, tableFormatDict[tableName]);
                // No ReadDBDataSet call comes before taking the record list. The new record is
                // added to this list and written.
                IDataRecordList dataRecordList = _dataStore.GetDataRecordList(_userTableFormat);
                //创建新纪录行
                IDataRec dataRec = dataRecordList.CreateDataRecord();
                //按照设置好的属性填写数据行
                foreach (string field in colums.Keys)
                {
                    // If setting a value fails for the field named UpdateTime, the current local
                    // time is stored instead. Failures on any other field are ignored, and that
                    // field keeps whatever the new record already holds. The same fallback is
                    // repeated in the methods below.
                    try
                    {
                        dataRec.SetDataObject(field, colums[field]);
                    }
                    catch (Exception)
                    {
                        if (field.Equals("UpdateTime"))
                        {
                            dataRec.SetDataObject("UpdateTime", DateTime.Now);
                        }
                    }
                }
                //设置首字段
                dataRec.SetDataObject(SETTINGKEYFIELD, key);
                ////把设置好的数据行集放到数据集中            
                dataRecordList.SetDataRecord(dataRec);
                // Nothing is written if an earlier step threw. The format stays in
                // _userTableFormat until the next call releases it.
                _dataStore.WriteDBDataSet(_userTableFormat);
            }
            catch
            {
                // Data failures are raised with MINOR level, while argument errors use CRITICAL.
                throw new GaiaException("Insert Data Error", GaiaError.DATA_ERROR, GaiaLevel.MINOR);
            }
        }

        /// <summary>
        /// 插入重复表格项
        /// </summary>
        /// <param name="tableId">表ID</param>
        /// <param name="columns">表格项数据组</param>
        public void InsertMulti(string tableId, List<Dictionary<string, object>> columns)
        {
            try
            {
                // Only this method enters databaseLock; the other methods replace _userTableFormat
                // without it. An unknown tableId makes the dictionary lookup throw
                // KeyNotFoundException, which becomes "Insert Data Error".
                lock (databaseLock)
                {
                    //根据表Id从tableFormatDict得到文件
                    string filePath = this.tableFormatDict[tableId];
                    if (_userTableFormat != null)
                    {
                        _dataStore.DeleteUserTableFormat(_userTableFormat);
                    }
                    _userTableFormat = _dataStore.CreateUserTableFormat(tableId, filePath);
                    IDataRecordList dataRecordList = _dataStore.GetDataRecordList(_userTableFormat);
                    // Each dictionary becomes one new record, and null values are stored as empty
                    // strings. SettingKey is set only if a dictionary contains it, because no key
                    // argument exists here.
                    foreach (var column in columns)
                    {
                        //创建新纪录行
                        IDataRec dataRec = dataRecordList.CreateDataRecord();
                        //按照设置好的属性填写数据行
                        foreach (string field in column.Keys)
                        {
                            try
                            {
                                dataRec.SetDataObject(field, column[field] ?? string.Empty);
                            }
                            catch (Exception)
                            {
                                if (field.Equals("UpdateTime"))
                                {
                                    dataRec.SetDataObject("UpdateTime", DateTime.Now);
                                }
                            }
                        }
                        //把设置好的数据行集放到数据集中            
                        dataRecordList.SetDataRecord(dataRec);
                    }
                    // All new records go out in one write, and the format is released immediately
                    // instead of waiting for the next call.
                    _dataStore.WriteDBDataSet(_userTableFormat);   
                    _dataStore.DeleteUserTableFormat(_userTableFormat);
                }
            }
            catch
            {
                throw new GaiaException("Insert Data Error", GaiaError.DATA_ERROR, GaiaLevel.MINOR);
            }
        }

        /// <summary>
        /// 适用于Notify的存储机制，方便查询对应参数（写入前查询）
        /// </summary>
        /// <param name="tableId">表名</param>
        /// <param name="settingKey">设置的key</param>
        /// <param name="columns">插入数据</param>
        public void InsertMultiSafe(string tableId, string settingKey, List<Dictionary<string, object>> columns)
        {
            try
            {
                //根据表Id从tableFormatDict得到文件
                string filePath = tableFormatDict[tableId];
                if (_userTableFormat != null)
                {
                    _dataStore.DeleteUserTableFormat(_userTableFormat);
                }
                _userTableFormat = _dataStore.CreateUserTableFormat(tableId, filePath);
                _dataStore.ReadDBDataSet(_userTableFormat);
                //IUserTableFormat - IDataRecordList
                IDataRecordList dataRecordList = _dataStore.GetDataRecordList(_userTableFormat);
                // EscapeConditionValue doubles single quotes, so settingKey a'b gives the
                // condition SettingKey='a''b'.
                string condition = string.Format("{0}='{1}'", SETTINGKEYFIELD, EscapeConditionValue(settingKey));
                // The table is read first, so this lookup sees the rows already stored.
                List<IDataRec> recList = dataRecordList.GetDataRecordCollection(condition);
                //如果没有保存这组参数时，新建参数行
                if (recList.Count == 0)
                {
                    // When no row has this key, every dictionary becomes a new record. settingKey
                    // itself is not written, so the new rows carry it only if a dictionary has a
                    // SettingKey entry.
                    foreach (var column in columns)
                    {
                        //创建新纪录行
                        IDataRec dataRec = dataRecordList.CreateDataRecord();
                        //按照设置好的属性填写数据行
                        foreach (string field in column.Keys)
                        {
                            try
                            {
                                dataRec.SetDataObject(field, column[field] ?? string.Empty);
                            }
                            catch (Exception)
                            {
                                if (field.Equals("UpdateTime"))
                                {
                                    dataRec.SetDataObject("UpdateTime", DateTime.Now);
                                }
                            }
                        }
                        //把设置好的数据行集放到数据集中            
                        dataRecordList.SetDataRecord(dataRec);
                    }
                }
                //如果已经保存有这组参数，只更改其中已经更新的信息（比如ISP连接的IP）
                else
                {
                    // When rows exist, every dictionary is applied in order to recList[0]. A field
                    // in a later dictionary therefore overwrites the same field from an earlier
                    // one. Null values are passed as they are here, not replaced by an empty
                    // string. Any other rows with the same key are left untouched.
                    foreach (var column in columns)
                    {
                        //按照设置好的属性填写数据行
                        foreach (string field in column.Keys)
                        {
                            try
                            {
                                recList[0].SetDataObject(field, column[field]);
                            }
                            catch (Exception)
                            {
                                if (field.Equals("UpdateTime"))
                                {
                                    recList[0].SetDataObject("UpdateTime", DateTime.Now);
                                }
                            }
                        }
                    }
                }
                // A single write covers both branches, and then the format is released.
                _dataStore.WriteDBDataSet(_userTableFormat);
                _dataStore.DeleteUserTableFormat(_userTableFormat);
            }
            catch
            {
                throw new GaiaException("Insert Data Error", GaiaError.DATA_ERROR, GaiaLevel.MINOR);
            }
        }

        /// <summary>
        /// 修改配置
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="settingInfos">待修改配置</param>
        public void UpdateMulti(string tableName, List<SettingInfo> settingInfos)
        {
            try
            {   //清理资源
                if (_userTableFormat != null)
                {
                    _dataStore.DeleteUserTableFormat(_userTableFormat);
                }
                // There are no argument checks. An unknown tableName throws KeyNotFoundException
                // and a null settingInfos throws at the foreach; both become "Update Data Error".
                _userTableFormat = _dataStore.CreateUserTableFormat(tableName, tableFormatDict[tableName]);
                //读取表中所有内容
                _dataStore.ReadDBDataSet(_userTableFormat);
                IDataRecordList dataRecordList = _dataStore.GetDataRecordList(_userTableFormat);
                foreach (var settingInfo in settingInfos)
                {
                    // Each SettingInfo is looked up by its own Key in the same record list.
                    string condition = string.Format("{0}='{1}'", SETTINGKEYFIELD, EscapeConditionValue(settingInfo.Key));
                    List<IDataRec> recList = dataRecordList.GetDataRecordCollection(condition);
                    //如果没有保存这组参数时，新建一个参数行
                    if (recList.Count == 0)
                    {
                        // The indexer puts the key first. Add then throws if Info also holds a
                        // SettingKey entry, which fails the whole batch before anything is
                        // written.
                        Dictionary<string, object> column = new Dictionary<string, object>();
                        column[SETTINGKEYFIELD] = settingInfo.Key;
                        foreach (var info in settingInfo.Info)
                        {
                            column.Add(info.Key, info.Value);
                        }
                        //创建新纪录行
                        IDataRec dataRec = dataRecordList.CreateDataRecord();
                        //按照设置好的属性填写数据行
                        foreach (string field in column.Keys)
                        {
                            try
                            {
                                dataRec.SetDataObject(field, column[field] ?? string.Empty);
                            }
                            catch (Exception)
                            {
                                if (field.Equals("UpdateTime"))
                                {
                                    dataRec.SetDataObject("UpdateTime", DateTime.Now);
                                }
                            }
                        }
                        //把设置好的数据行集放到数据集中            
                        dataRecordList.SetDataRecord(dataRec);
                    }
                    //如果已经保存有这组参数，只更改其中已经更新的信息（比如ISP连接的IP）
                    else
                    {
                        // Only the fields present in Info change, and other stored values stay as
                        // they are. A null value is stored as an empty string.
                        Dictionary<string, string> infoDic = settingInfo.Info;
                        foreach (string field in infoDic.Keys)
                        {
                            try
                            {
                                recList[0].SetDataObject(field, infoDic[field] ?? string.Empty);
                            }
                            catch (Exception)
                            {
                                if (field.Equals("UpdateTime"))
                                {
                                    recList[0].SetDataObject("UpdateTime", DateTime.Now);
                                }
                            }
                        }
                    }
                }
                // The write happens once, after all entries are processed. If any entry throws,
                // this call writes nothing.
                _dataStore.WriteDBDataSet(_userTableFormat);
            }
            catch
            {
                throw new GaiaException("Update Data Error", GaiaError.DATA_ERROR, GaiaLevel.MINOR);
            }
        }
        /// <summary>
        /// 修改表格项
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="key">用于查找</param>
        /// <param name="colums">表格项数据</param>
        public void Update(string tableName, string key, Dictionary<string, string> colums)
        {
            //异常--检查tablename不能为空，类型必须存在
            if (string.IsNullOrEmpty(tableName))
            {
                throw new GaiaException("tableName is null", GaiaError.PARAMETER_ERROR, GaiaLevel.CRITICAL);
            }
            if (string.IsNullOrEmpty(key))
            {
                throw new GaiaException("key is null", GaiaError.PARAMETER_ERROR, GaiaLevel.CRITICAL);
            }
            if (colums == null)
            {
                throw new GaiaException("colums is null", GaiaError.PARAMETER_ERROR, GaiaLevel.CRITICAL);
            }
            try
            {   //清理资源
                if (_userTableFormat != null)
                {
                    _dataStore.DeleteUserTableFormat(_userTableFormat);
                }
                _userTableFormat = _dataStore.CreateUserTableFormat(tableName, tableFormatDict[tableName]);
                //读取表中所有内容
                _dataStore.ReadDBDataSet(_userTableFormat);
                IDataRecordList dataRecordList = _dataStore.GetDataRecordList(_userTableFormat);
                string condition = string.Format("{0}='{1}'", SETTINGKEYFIELD, EscapeConditionValue(key));
                List<IDataRec> recList = dataRecordList.GetDataRecordCollection(condition);
                // A missing row throws inside the try. The catch below turns it into another
                // "Update Data Error".
                if (recList.Count == 0)
                {
                    throw new GaiaException("Update Data Error", GaiaError.DATA_ERROR, GaiaLevel.MINOR);
                }
                foreach (string field in colums.Keys)
                {
                    try
                    {
                        // Only the first row matching the key is changed.
                        recList[0].SetDataObject(field, colums[field]);
                    }
                    catch (Exception)
                    {
                        if (field.Equals("UpdateTime"))
                        {
                            recList[0].SetDataObject("UpdateTime", DateTime.Now);
                        }
                    }
                }
                _dataStore.WriteDBDataSet(_userTableFormat);
            }
            catch (Exception e)
            {
                // The caught message is appended directly, with no separator, so the inner cause
                // stays visible to the caller.
                throw new GaiaException("Update Data Error" + e.Message, GaiaError.DATA_ERROR, GaiaLevel.MINOR);
            }
        }

        /// <summary>
        /// 清除当前对象
        /// </summary>
        public void ClearInstance()
        {
            // Only the static reference is cleared. The next GetInstance creates a new object
            // whose tableFormatDict stays null until Initializer runs again. Code already holding
            // the old instance keeps using it.
            settingDataAccesser = null;
        }
        #endregion

        /// <summary>
        /// 从xml文件中拿到所有的SettingType
        /// </summary>
        /// <param name="filePath">xml文件路径</param>
        /// <returns>SettingType的列表</returns>

        private List<string> ReadFile(string filePath)
        {
            //文件不能为空
            if (string.IsNullOrEmpty(filePath))
            {
                throw new GaiaException("filePath is null", GaiaError.DATA_ACCESS_ERROR, GaiaLevel.CRITICAL);
            }
            List<string> settingTypeList = new List<string>();
            XmlDocument xml = new XmlDocument();
            // Load throws on a missing file or malformed XML. Initializer turns that into its own
            // init error.
            xml.Load(filePath);

            // The foreach casts every child node to XmlElement, so a comment or text node directly
            // under the root throws InvalidCastException.
            foreach (XmlElement x in xml.DocumentElement.ChildNodes)
            {
                // Trimming removes the indentation around element text, so the names match file
                // names exactly.
                settingTypeList.Add(x.InnerText.Trim());
            }
            return settingTypeList;
        }
        /// <summary>
        /// 在BLCSettingLocal上调用,根据设置表名和key删除设置数据
        /// </summary>
        /// <param name="tableName">设置库的表名</param>
        /// <param name="key">设置表数据的key</param>
        internal void Delete(string tableName, string key)
        {
            if (string.IsNullOrEmpty(tableName))
            {
                throw new GaiaException("tableName is null", GaiaError.PARAMETER_ERROR, GaiaLevel.CRITICAL);
            }
            if (string.IsNullOrEmpty(key))
            {
                throw new GaiaException("key is null", GaiaError.PARAMETER_ERROR, GaiaLevel.CRITICAL);
            }
            try
            {   //清理资源
                if (_userTableFormat != null)
                {
                    _dataStore.DeleteUserTableFormat(_userTableFormat);
                }
                //取得对应用户表格式
                _userTableFormat = _dataStore.CreateUserTableFormat(tableName, tableFormatDict[tableName]);
                // The rows are read first so the key lookup can find stored records.
                _dataStore.ReadDBDataSet(_userTableFormat);
                IDataRecordList dataRecordList = _dataStore.GetDataRecordList(_userTableFormat);
                string condition = string.Format("{0}='{1}'", SETTINGKEYFIELD, EscapeConditionValue(key));
                List<IDataRec> recList = dataRecordList.GetDataRecordCollection(condition);
                // A missing key fails the call. Otherwise every matching row is deleted, not only
                // the first.
                if (recList.Count == 0)
                {
                    throw new GaiaException("delete Data Error", GaiaError.DATA_ERROR, GaiaLevel.MINOR);
                }
                //删除数据
                dataRecordList.Delete(recList);
                // The deletion is saved by writing the format's data set.
                _dataStore.WriteDBDataSet(_userTableFormat);
            }
            catch
            {
                throw new GaiaException("delete Data Error", GaiaError.DATA_ERROR, GaiaLevel.MINOR);
            }

        }

        /// <summary>
        /// Builds a format from the type name alone, without a file path, and adds one column per
        /// name. It then alters the table, releases the format, and returns the result of that
        /// release.
        /// </summary>
        private bool CreatNewColumn(string typeName, List<string> newColumns)
        {
            if (_userTableFormat != null)
            {
                _dataStore.DeleteUserTableFormat(_userTableFormat);
            }
            _userTableFormat = _dataStore.CreateUserTableFormat(typeName);
            string tableId = _userTableFormat.TableFormatID;
            IColumnFormat columnFormat;
            foreach (string columnName in newColumns)
            {
                columnFormat = _userTableFormat.CreateColumnFormat(columnName);
                // Each added column gets a single-space default and a maximum length of 255.
                columnFormat.DefaultValue = " ";
                columnFormat.MaxLength = 255;
                _userTableFormat.SetColumnFormat(columnFormat, tableId);
            }
            _dataStore.AlterTableAddColumn(_userTableFormat);
            return _dataStore.DeleteUserTableFormat(_userTableFormat);
        }

        /// <summary>
        /// 转义查询条件中的单引号
        /// </summary>
        /// <param name="value">条件值</param>
        /// <returns>转义后的值</returns>
        private static string EscapeConditionValue(string value)
        {
            // For example, it's becomes it''s. A null stays null, and string.Format renders it as
            // empty, which gives the condition SettingKey=''.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Used only by GetInstance to serialize the first creation of the instance.
        /// </summary>
        private static volatile object mainLock = new object();

    }
}
