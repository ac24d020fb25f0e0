/*
 * Keeps an in-memory cache of scheduled actions, keyed by action name, backed by records in the
 * newest XML file of the ActionInfo folder under the scheduler metadata path. Reading
 * DefaultActionList rebuilds the cache from that file; the other public methods look up the cache,
 * write the change to the file through SchedulerAccessorEntity, and only then update the cache,
 * all while holding databaseLock. The execution object of an action is stored as a
 * DataContractSerializer XML string and restored by scanning loaded assemblies for implementing
 * types. The cache is null until DefaultActionList has been read once, so that read must come
 * before any other call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.Serialization;
using System.Reflection;
using System.Collections.ObjectModel;

using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.Scheduler;

namespace Ralmevex.Valronia.Biz.Scheduler {
    public class SchedulerAccessor : IDisposable {
        /// <summary>
        /// Deserialize skips the loaded assembly whose full name equals this value when it scans
        /// for known types.
        /// </summary>
        private const string ASSEMBLYFULLNAME = "Microsoft.VisualStudio.Enterprise.AspNetHelper, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";

        private volatile bool disposed = false;
        private volatile object databaseLock = new object();
        private IDatabaseAccess dataBaseAccess;
        /// <summary>
        /// Maps action name to the cached ActionConfig; it is replaced on every DefaultActionList
        /// read and changed only under databaseLock.
        /// </summary>
        private volatile Dictionary<string, ActionConfig> defaultActions = null;
        private string metaDataPath;
        /// <summary>
        /// metaDataPath is the system setting Gaia.AbsPath joined with xml\Scheduler; each method
        /// then appends the ActionInfo folder and picks its newest .xml file through GetLastFile.
        /// </summary>
        public SchedulerAccessor() {
            dataBaseAccess = DatabaseAccessFactory.Instance.DatabaseAccess;
            metaDataPath = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), "xml\\Scheduler");
        }
        /// <summary>
        /// The finalizer passes false, and Dispose(bool) does work only when disposing is true, so
        /// finalization leaves the cache alone.
        /// </summary>
        ~SchedulerAccessor() {
            Dispose(false);
        }
        /// <summary>
        /// Each read discards the current cache and reloads every record through InitAction, so
        /// in-memory state not written to the file is lost. A failure in any record, including a
        /// duplicate action name rejected by Dictionary.Add, is rethrown as one Init DefaultActions
        /// error, and the cache is left holding the records read so far. The returned collection is
        /// a read-only snapshot, but its items are the same ActionConfig instances the cache holds.
        /// </summary>
        public ReadOnlyCollection<ActionConfig> DefaultActionList {
            get {
                lock (databaseLock) {
                    try {
                        defaultActions = new Dictionary<string, ActionConfig>();
                        SchedulerAccessorEntity entity = new SchedulerAccessorEntity();
                        String defaultActionInfoPath = Path.Combine(metaDataPath, SchedulerTableDefined.TABLEACTIONINFO);
                        defaultActionInfoPath = GetLastFile(defaultActionInfoPath);
                        IDataRecordList list = entity.GetAllRecordList(SchedulerTableDefined.TABLEACTIONINFO, defaultActionInfoPath, dataBaseAccess);
                        if (list != null) {
                            List<IDataRec> reclist = list.GetDataRecordCollection() as List<IDataRec>;
                            foreach (IDataRec rec in reclist) {
                                ActionConfig defaultaction = InitAction(rec);
                                defaultActions.Add(defaultaction.ActionName, defaultaction);
                            }
                        }
                    }
                    catch {
                        throw new GaiaException("Init DefaultActions error", GaiaError.InvalidData, GaiaLevel.High);
                    }
                    List<ActionConfig> actionlist = new List<ActionConfig>();
                    foreach (ActionConfig action in defaultActions.Values) {
                        actionlist.Add(action);
                    }
                    return new ReadOnlyCollection<ActionConfig>(actionlist);
                }
            }
        }
        /// <summary>
        /// Removes the record from the file first and the cache entry second, so a failed delete
        /// leaves the cache unchanged. Every exception inside, including the not-found one, is
        /// replaced by delete default action failed.
        /// </summary>
        public void Unregister(string actionName) {
            if (disposed) {
                throw new GaiaException("accessor is disposed", GaiaError.InternalError, GaiaLevel.Critical);
            }
            if (actionName == null || actionName.Length == 0) {
                throw new GaiaException("invalid [actionName]", GaiaError.Argument, GaiaLevel.Critical);
            }
            try {
                lock (databaseLock) {
                    ActionConfig config;
                    bool found = defaultActions.TryGetValue(actionName, out config);
                    if (found == false) {
                        throw new GaiaException("default action is not exist", GaiaError.InternalError, GaiaLevel.Critical);
                    }
                    SchedulerAccessorEntity entity = new SchedulerAccessorEntity();
                    string dbFilePath = Path.Combine(metaDataPath, SchedulerTableDefined.TABLEACTIONINFO);
                    dbFilePath = GetLastFile(dbFilePath);
                    // Single quotes in the name are doubled before it goes into the filter; for
                    // example a'b becomes ActionName='a''b'.
                    string whereStr = string.Format("{0}='{1}'", SchedulerTableDefined.COLUMNACTIONNAME, actionName.Replace("'", "''"));
                    entity.DeleteRecordList(SchedulerTableDefined.TABLEACTIONINFO, whereStr, dbFilePath, dataBaseAccess);
                    defaultActions.Remove(actionName);
                }
            }
            catch {
                throw new GaiaException("delete default action failed", GaiaError.InvalidData, GaiaLevel.High);
            }
        }
        /// <summary>
        /// schedule must be a DateTimeConfig: the as cast gives null otherwise, and the first
        /// property read then fails and is reported as set default schedule failed, like any other
        /// exception inside the try.
        /// </summary>
        public void SetSchedule(string actionName, AbstractDateTimeConfig schedule) {
            if (disposed) {
                throw new GaiaException("accessor is disposed", GaiaError.InternalError, GaiaLevel.Critical);
            }
            if (actionName == null || actionName.Length == 0) {
                throw new GaiaException("invalid [actionName]", GaiaError.Argument, GaiaLevel.Critical);
            }
            if (schedule == null) {
                throw new GaiaException("invalid [schedule]", GaiaError.Argument, GaiaLevel.Critical);
            }
            try {
                DateTimeConfig dateTimeConfig = schedule as DateTimeConfig;
                lock (databaseLock) {
                    ActionConfig config;
                    bool found = defaultActions.TryGetValue(actionName, out config);
                    if (found == false || config == null) {
                        throw new GaiaException("action name not found", GaiaError.InternalError, GaiaLevel.Critical);
                    }
                    SchedulerAccessorEntity entity = new SchedulerAccessorEntity();
                    string dbFilePath = Path.Combine(metaDataPath, SchedulerTableDefined.TABLEACTIONINFO);
                    dbFilePath = GetLastFile(dbFilePath);
                    string whereStr = string.Format("{0}='{1}'", SchedulerTableDefined.COLUMNACTIONNAME, actionName.Replace("'", "''"));
                    Dictionary<String, object> updateValue = new Dictionary<string, object>();
                    updateValue[SchedulerTableDefined.COLUMNREPEATABLE] = dateTimeConfig.Repeatable;
                    updateValue[SchedulerTableDefined.COLUMNPARALLELISM] = dateTimeConfig.Parallelism;
                    updateValue[SchedulerTableDefined.COLUMNTIMERTYPE] = dateTimeConfig.TimerType.ToString();
                    updateValue[SchedulerTableDefined.COLUMNTIMERBASE] = dateTimeConfig.TimerBase.ToString();
                    // ExecuteDate is converted to UTC before round-trip ("o") formatting, while
                    // NextExecuteTime is formatted with its own kind unchanged.
                    updateValue[SchedulerTableDefined.COLUMNEXECUTEDATE] = dateTimeConfig.ExecuteDate.ToUniversalTime().ToString("o");
                    // ExecuteTime is stored as a tick count, which InitAction turns back into a
                    // TimeSpan; for example 09:30 is stored as 342000000000.
                    updateValue[SchedulerTableDefined.COLUMNEXECUTETIME] = dateTimeConfig.ExecuteTime.Ticks;
                    updateValue[SchedulerTableDefined.COLUMNINTERVAL] = dateTimeConfig.Interval;
                    updateValue[SchedulerTableDefined.COLUMNINTERVALTYPE] = dateTimeConfig.IntervalType;
                    updateValue[SchedulerTableDefined.COLUMNNEXTCUTEDATE] = dateTimeConfig.NextExecuteTime.ToString("o");

                    entity.Update(SchedulerTableDefined.TABLEACTIONINFO, updateValue, whereStr, dbFilePath, dataBaseAccess);

                    // The cache is updated only after the file update succeeds; the setter stores
                    // a clone, so the caller's object stays separate.
                    config.Schedule = dateTimeConfig;
                }
            }
            catch {
                throw new GaiaException("set default schedule failed", GaiaError.InvalidData, GaiaLevel.High);
            }
        }
        /// <summary>
        /// Marks the action not alive in the file and clears the cached schedule; the schedule
        /// columns in the file are left as they are, so the next DefaultActionList read restores
        /// the schedule with IsAlive false. Only ArgumentNullException is wrapped here; a missing
        /// name and other failures reach the caller as thrown.
        /// </summary>
        public void DropSchedule(string actionName) {
            if (disposed) {
                throw new GaiaException("accessor is disposed", GaiaError.InternalError, GaiaLevel.Critical);
            }
            if (actionName == null || actionName.Length == 0) {
                throw new GaiaException("invalid [actionName]", GaiaError.Argument, GaiaLevel.Critical);
            }
            try {
                lock (databaseLock) {
                    ActionConfig config;
                    bool found = defaultActions.TryGetValue(actionName, out config);
                    if (found == false || config == null) {
                        throw new GaiaException("not found action name", GaiaError.InvalidData, GaiaLevel.Critical);
                    }
                    SchedulerAccessorEntity entity = new SchedulerAccessorEntity();
                    string dbFilePath = Path.Combine(metaDataPath, SchedulerTableDefined.TABLEACTIONINFO);
                    dbFilePath = GetLastFile(dbFilePath);
                    string whereStr = string.Format("{0}='{1}'", SchedulerTableDefined.COLUMNACTIONNAME, actionName.Replace("'", "''"));
                    Dictionary<String, object> updateValue = new Dictionary<string, object>();
                    updateValue[SchedulerTableDefined.COLUMNISALIVE] = false;
                    entity.Update(SchedulerTableDefined.TABLEACTIONINFO, updateValue, whereStr, dbFilePath, dataBaseAccess);
                    config.IsAlive = false;
                    config.Schedule = null;
                }
            }
            catch (ArgumentNullException ae) {
                throw new GaiaException("set default schedule failed", ae, GaiaError.InvalidData, GaiaLevel.Critical);
            }
        }
        /// <summary>
        /// Inserts only the alive, name, execution class and deletable columns, then adds the cache
        /// entry. The returned ActionConfig has no schedule and its IsAlive is left false, since
        /// isalive is written to the file only. A null executeClass is stored as an empty string. A
        /// duplicate name and all other errors surface as add default action failed.
        /// </summary>
        public ActionConfig AddDefaultAction(string actionName, IExecuteInfo executeClass, bool deletable, bool isalive) {
            if (disposed) {
                throw new GaiaException("accessor is disposed", GaiaError.InternalError, GaiaLevel.Critical);
            }
            if (actionName == null || actionName.Length == 0) {
                throw new GaiaException("actionName is null", GaiaError.Argument, GaiaLevel.Critical);
            }
            ActionConfig config = new ActionConfig(actionName, executeClass, deletable);
            try {
                lock (databaseLock) {
                    if (defaultActions.ContainsKey(actionName)) {
                        throw new GaiaException("default action is already exist", GaiaError.InternalError, GaiaLevel.Critical);
                    }
                    string classStr = Serialize(executeClass);
                    SchedulerAccessorEntity entity = new SchedulerAccessorEntity();
                    string dbFilePath = Path.Combine(metaDataPath, SchedulerTableDefined.TABLEACTIONINFO);
                    dbFilePath = GetLastFile(dbFilePath);
                    Dictionary<string, object> insertValue = new Dictionary<string, object>();
                    insertValue[SchedulerTableDefined.COLUMNISALIVE] = isalive;
                    insertValue[SchedulerTableDefined.COLUMNACTIONNAME] = actionName;
                    insertValue[SchedulerTableDefined.COLUMNEXECUTECLASS] = classStr;
                    insertValue[SchedulerTableDefined.COLUMNDELETABLE] = deletable;
                    entity.Insert(SchedulerTableDefined.TABLEACTIONINFO, insertValue, dbFilePath, dataBaseAccess);
                    defaultActions.Add(actionName, config);
                }
            }
            catch {
                throw new GaiaException("add default action failed", GaiaError.InvalidData, GaiaLevel.High);
            }
            return config;
        }
        /// <summary>
        /// Writes the current UTC time to the LastExecuteTime column of the file; the cached
        /// LastExecuteDate is not changed, so the new value is seen only after DefaultActionList
        /// reloads. This method takes a data access object from the factory instead of the
        /// dataBaseAccess field.
        /// </summary>
        public void UpdateLastTime(string actionName) {
            if (disposed) {
                throw new GaiaException("accessor is disposed", GaiaError.InternalError, GaiaLevel.Critical);
            }
            if (actionName == null || actionName.Length == 0) {
                throw new GaiaException("actionName is null", GaiaError.Argument, GaiaLevel.Critical);
            }
            try {
                lock (databaseLock) {
                    if (!defaultActions.ContainsKey(actionName)) {
                        throw new GaiaException("default action is already exist", GaiaError.InternalError, GaiaLevel.Critical);
                    }
                    SchedulerAccessorEntity entity = new SchedulerAccessorEntity();
                    string dbFilePath = Path.Combine(metaDataPath, SchedulerTableDefined.TABLEACTIONINFO);
                    dbFilePath = GetLastFile(dbFilePath);
                    string whereStr = string.Format("{0}='{1}'", SchedulerTableDefined.COLUMNACTIONNAME, actionName.Replace("'", "''"));
                    Dictionary<string, object> updateValue = new Dictionary<string, object>();
                    updateValue[SchedulerTableDefined.COLUMNLASTEXECUTEDATE] = DateTime.UtcNow.ToString("o");
                    entity.Update(SchedulerTableDefined.TABLEACTIONINFO, updateValue, whereStr, dbFilePath, DatabaseAccessFactory.Instance.DatabaseAccess);
                }
            }
            catch {
                throw new GaiaException("UpdateLastTime action failed", GaiaError.InvalidData, GaiaLevel.High);
            }
        }
        /// <summary>
        /// Unlike AddDefaultAction, executeClass must not be null. The file row gets the new
        /// execution class, deletable and alive values; the cache entry is then replaced by a new
        /// ActionConfig that carries over the old schedule and the new alive flag but not
        /// LastExecuteDate. The returned object is the one now cached.
        /// </summary>
        public ActionConfig UpdateAction(string actionName, IExecuteInfo executeClass, bool deletable, bool isAlive) {
            if (disposed) {
                throw new GaiaException("accessor is disposed", GaiaError.InternalError, GaiaLevel.Critical);
            }
            if (actionName == null || actionName.Length == 0) {
                throw new GaiaException("actionName is null", GaiaError.Argument, GaiaLevel.Critical);
            }
            if (executeClass == null) {
                throw new GaiaException("executeClass is null", GaiaError.Argument, GaiaLevel.Critical);
            }
            ActionConfig newConfig = new ActionConfig(actionName, executeClass, deletable);
            try {
                lock (databaseLock) {
                    if (!defaultActions.ContainsKey(actionName)) {
                        throw new GaiaException("default action is not exist", GaiaError.InternalError, GaiaLevel.Critical);
                    }
                    SchedulerAccessorEntity entity = new SchedulerAccessorEntity();
                    string dbFilePath = Path.Combine(metaDataPath, SchedulerTableDefined.TABLEACTIONINFO);
                    dbFilePath = GetLastFile(dbFilePath);
                    string whereStr = string.Format("{0}='{1}'", SchedulerTableDefined.COLUMNACTIONNAME, actionName.Replace("'", "''"));
                    Dictionary<string, object> updateValue = new Dictionary<string, object>();
                    string str = Serialize(executeClass);
                    updateValue[SchedulerTableDefined.COLUMNEXECUTECLASS] = str;
                    updateValue[SchedulerTableDefined.COLUMNDELETABLE] = deletable;
                    updateValue[SchedulerTableDefined.COLUMNISALIVE] = isAlive;
                    entity.Update(SchedulerTableDefined.TABLEACTIONINFO, updateValue, whereStr, dbFilePath, dataBaseAccess);

                    ActionConfig oldConfig = defaultActions[actionName];
                    newConfig.Schedule = oldConfig.Schedule;
                    newConfig.IsAlive = isAlive;
                    defaultActions[actionName] = newConfig;
                }
            }
            catch {
                throw new GaiaException("update default action failed", GaiaError.InvalidData, GaiaLevel.High);
            }
            return newConfig;
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Only an explicit Dispose clears the cache and sets disposed, under the lock so it waits
        /// for any method holding it. After that, the methods that check disposed throw accessor is
        /// disposed; DefaultActionList does not check it.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (!this.disposed) {
                if (disposing) {
                    lock (databaseLock) {
                        defaultActions.Clear();
                        disposed = true;
                    }
                }
            }
        }
        /// <summary>
        /// Builds one ActionConfig and its DateTimeConfig from a record. Deletable, IsAlive,
        /// Repeatable, TimerType, TimerBase, ExecuteTime and a non-empty Interval must parse, or
        /// the whole record fails with Init Action Error; the other fields fall back to defaults
        /// instead.
        /// </summary>
        private ActionConfig InitAction(IDataRec actionDataRec) {
            try {
                string actionName = actionDataRec.GetDataObject(SchedulerTableDefined.COLUMNACTIONNAME).ToString();
                IExecuteInfo execute = Deserialize(actionDataRec.GetDataObject(SchedulerTableDefined.COLUMNEXECUTECLASS).ToString());
                bool deletable = Boolean.Parse(actionDataRec.GetDataObject(SchedulerTableDefined.COLUMNDELETABLE).ToString());
                ActionConfig action = new ActionConfig(actionName, execute, deletable);

                string isAliveStr = actionDataRec.GetDataObject(SchedulerTableDefined.COLUMNISALIVE).ToString();//IsAlive
                bool isAlive = Boolean.Parse(isAliveStr);

                bool repeatable = Boolean.Parse(actionDataRec.GetDataObject(SchedulerTableDefined.COLUMNREPEATABLE).ToString());
                // A missing or unparsable Parallelism value becomes false.
                bool parallelism = false;
                try {
                    parallelism = Boolean.Parse(actionDataRec.GetDataObject(SchedulerTableDefined.COLUMNPARALLELISM).ToString());
                }
                catch {
                    parallelism = false;
                }
                // Enum.Parse accepts the names that SetSchedule writes with ToString.
                TimeCategory timeCategory = (TimeCategory)Enum.Parse(typeof(TimeCategory), actionDataRec.GetDataObject(SchedulerTableDefined.COLUMNTIMERTYPE).ToString());
                BaseTime baseTime = (BaseTime)Enum.Parse(typeof(BaseTime), actionDataRec.GetDataObject(SchedulerTableDefined.COLUMNTIMERBASE).ToString());
                string executeDate = actionDataRec.GetDataObject(SchedulerTableDefined.COLUMNEXECUTEDATE).ToString();
                string nextExecuteDate = actionDataRec.GetDataObject(SchedulerTableDefined.COLUMNNEXTCUTEDATE).ToString();
                // An unparsable ExecuteDate falls back to the current local time.
                DateTime executeTime = DateTime.Now;
                try {
                    executeTime = Convert.ToDateTime(executeDate);
                }
                catch (Exception) {
                    executeTime = DateTime.Now;
                }
                TimeSpan ctime = new TimeSpan(Int64.Parse(actionDataRec.GetDataObject(SchedulerTableDefined.COLUMNEXECUTETIME).ToString()));
                string interval = actionDataRec.GetDataObject(SchedulerTableDefined.COLUMNINTERVAL).ToString();
                string intervaltype = actionDataRec.GetDataObject(SchedulerTableDefined.COLUMNINTERVALTYPE).ToString();

                action.IsAlive = isAlive;
                string lastexecutedata = actionDataRec.GetDataObject(SchedulerTableDefined.COLUMNLASTEXECUTEDATE).ToString();
                // An empty LastExecuteTime gives DateTime.MinValue; a value that does not parse
                // gives the current local time.
                if (string.IsNullOrEmpty(lastexecutedata) == false) {
                    try {
                        action.LastExecuteDate = Convert.ToDateTime(lastexecutedata);
                    }
                    catch (Exception) {
                        action.LastExecuteDate = DateTime.Now;
                    }
                }
                else {
                    action.LastExecuteDate = DateTime.MinValue;
                }

                DateTimeConfig config = new DateTimeConfig();
                config.Repeatable = repeatable;
                config.Parallelism = parallelism;
                config.TimerType = timeCategory;
                config.TimerBase = baseTime;
                config.ExecuteDate = executeTime;
                config.ExecuteTime = ctime;
                DateTime nextExecute;
                // A stored NextExecuteTime is used as is. If it does not parse, the interval is
                // set on config first so TimerImpl.CreateFirstExecuteTime can see it, and if that
                // also fails the current time is used.
                try {
                    nextExecute = Convert.ToDateTime(nextExecuteDate);
                }
                catch (Exception) {
                    try {
                        if (String.IsNullOrEmpty(interval) == false) {
                            config.Interval = Int32.Parse(interval);
                            config.IntervalType = intervaltype;
                        }
                        nextExecute = TimerImpl.CreateFirstExecuteTime(config);
                    }
                    catch (Exception) {
                        nextExecute = DateTime.Now;
                    }
                }
                config.NextExecuteTime = nextExecute;
                // Interval is set again here because the parsed path above skipped it; an empty
                // Interval leaves Interval at 0 and IntervalType unset.
                if (String.IsNullOrEmpty(interval) == false) {
                    config.Interval = Int32.Parse(interval);
                    config.IntervalType = intervaltype;
                }
                action.Schedule = config;
                return action;
            }
            catch {
                throw new GaiaException("Init Action Error", GaiaError.InvalidData, GaiaLevel.High);
            }
        }
        /// <summary>
        /// Writes the object with a DataContractSerializer declared for IExecuteInfo, adding the
        /// runtime type as a known type, and returns the XML bytes decoded as UTF-8. Null gives an
        /// empty string, which Deserialize turns back into null.
        /// </summary>
        private string Serialize(IExecuteInfo execute) {
            if (execute == null) {
                return String.Empty;
            }
            try {
                Type type = execute.GetType();
                DataContractSerializer serializer = new DataContractSerializer(typeof(IExecuteInfo), new Type[] { type });
                using (Stream stream = new MemoryStream()) {
                    serializer.WriteObject(stream, execute);
                    stream.Position = 0;
                    byte[] objbytes = new byte[stream.Length];
                    stream.Read(objbytes, 0, objbytes.Length);
                    stream.Seek(0, SeekOrigin.Begin);
                    System.Text.UTF8Encoding utf = new System.Text.UTF8Encoding();
                    return utf.GetString(objbytes);
                }
            }
            catch {
                throw new GaiaException("Serialize error", GaiaError.InvalidData, GaiaLevel.High);
            }
        }
        /// <summary>
        /// Uses as known types every type, in every loaded assembly except the one named by
        /// ASSEMBLYFULLNAME, that implements an interface named IExecuteInfo; the concrete type of
        /// a stored object must therefore be in an assembly already loaded. A failure while
        /// scanning or reading, such as an assembly whose types cannot be loaded, becomes
        /// Deserialize error.
        /// </summary>
        private IExecuteInfo Deserialize(string inputString) {
            if (string.IsNullOrEmpty(inputString)) {
                return null;
            }
            try {
                List<Type> typelist = new List<Type>();
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
                    if (a.FullName == ASSEMBLYFULLNAME)
                        continue;
                    Type[] types = a.GetTypes();
                    foreach (Type tt in types) {
                        if (tt.GetInterface("IExecuteInfo") != null) {
                            typelist.Add(tt);
                        }
                    }
                }
                Type[] typeArray = new Type[typelist.Count];
                typeArray = typelist.ToArray();
                DataContractSerializer deserializer = new DataContractSerializer(typeof(IExecuteInfo), typeArray);
                System.Text.UTF8Encoding utf = new System.Text.UTF8Encoding();
                byte[] buffer = utf.GetBytes(inputString);
                using (MemoryStream stream = new MemoryStream(buffer)) {
                    return (IExecuteInfo)deserializer.ReadObject(stream);
                }
            }
            catch {
                throw new GaiaException("Deserialize error", GaiaError.InvalidData, GaiaLevel.High);
            }
        }
        /// <summary>
        /// Returns the .xml file in the folder with the latest creation time; ties go to the file
        /// listed later, so among a at 10:00 and b and c both at 11:00, c is chosen. An empty
        /// folder throws TableInfo not exists.
        /// </summary>
        private string GetLastFile(string filePath) {
            string[] filelists = Directory.GetFiles(filePath, "*.xml");
            if (filelists == null || filelists.Length == 0) {
                throw new GaiaException("TableInfo not exists", GaiaError.InternalError, GaiaLevel.Critical);
            }
            FileInfo fileinfo = new FileInfo(filelists[0]);
            for (int i = 1; i < filelists.Length; i++) {
                if (DateTime.Compare(fileinfo.CreationTime, new FileInfo(filelists[i]).CreationTime) <= 0) {
                    fileinfo = new FileInfo(filelists[i]);
                }
            }
            return fileinfo.FullName;
        }
    }
}
