/*
 * Tests for the data layer and the services built on it: table definition and row round trips
 * through a data store, settings that outlive a restart of their component, logs, the debug log's
 * rollover, the scheduler, sessions and authentication. DataLayer.Start must run before any
 * factory is used, so the DataTests constructor calls it for every test. Start is guarded so it
 * does its work once per process. DataLayer.Check turns each observer-based initialize or release
 * step into a blocking assertion. The components live in their factories for the whole process,
 * and CountingExecute.Count is one static counter shared by every scheduler test.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.Authentication;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Common.Log;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Common.Session;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.DatabaseAccess;
using Xunit;

namespace Gaia.Tests
{
    /// <summary>
    /// Starts the data layer once per test run as the start chain joins it: factory, component, DataStore, the SQL
    /// Server Compact stand-in and a SQLite file in a temporary folder. Components another test class already created
    /// are reused (each factory creates its component once per process).
    /// </summary>
    public static class DataLayer
    {
        /// <summary>
        /// Receives the outcome of one asynchronous component step and wakes whoever is waiting on
        /// Done.
        /// </summary>
        private class Observer : ISystemObserver
        {
            /// <summary>
            /// A manual-reset event stays signalled once set, so a wait that begins after the
            /// callback has already run still returns at once.
            /// </summary>
            public readonly ManualResetEvent Done = new ManualResetEvent(false);
            public GaiaException Result;

            /// <summary>
            /// Result is stored before the event is set, so a waiter woken by Set reads the
            /// finished value.
            /// </summary>
            public void SetEvent(GaiaException e)
            {
                Result = e;
                Done.Set();
            }
        }

        /// <summary>
        /// startLock and started together let only the first caller of Start do the work, even when
        /// several test classes start at the same time.
        /// </summary>
        private static readonly object startLock = new object();
        private static bool started;

        /// <summary>
        /// Gives a new observer to one step, such as FirstInitialize, then waits up to 60 seconds
        /// for its callback and requires error code 0. A step that never reports fails the wait
        /// assertion instead of hanging the run.
        /// </summary>
        public static void Check(Action<ISystemObserver> step)
        {
            var observer = new Observer();
            step(observer);
            Assert.True(observer.Done.WaitOne(60000));
            Assert.Equal(0, (int)observer.Result.GetError());
        }

        /// <summary>
        /// Holds the settings component, whether an earlier start already created it or Start
        /// created it here.
        /// </summary>
        public static IBasicComponentProcess Setting { get; private set; }

        /// <summary>
        /// Brings up the database, then the settings, then the log component. Each one is first
        /// asked for from its factory, and a GaiaException leads to creating it and running both
        /// initialize stages. The config file's text is kept at the start and written back at the
        /// end.
        /// </summary>
        public static void Start()
        {
            lock (startLock)
            {
                if (started)
                {
                    return;
                }
                // TestSite.Root is the base of every path below, so a missing root fails here
                // rather than as a file error later.
                Assert.NotNull(TestSite.Root);
                ISystemEditor editor = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor();
                string configPath = Path.Combine(TestSite.Root, "xml", "SystemConfig.xml");
                string config = File.ReadAllText(configPath);
                // The debug logger reads these at its first start; keep what the config already holds. The editor keeps
                // them in memory, and the file is put back below.
                foreach (var key in new[] { "DebugLogFileMaxSize=4096", "DebugLogFileMaxNum=3", "DebugLogLevel=Info" })
                {
                    // Each entry splits into name and value; "DebugLogFileMaxNum=3" gives the name
                    // "DebugLogFileMaxNum" and the value "3".
                    string[] pair = key.Split('=');
                    if (editor.GetValue(pair[0]) == null)
                    {
                        editor.SetValue(pair[0], pair[1]);
                    }
                }
                IBasicComponentProcess database = null;
                // A GaiaException from this lookup is taken to mean that no database component
                // exists yet, and the catch block builds one.
                try
                {
                    Assert.NotNull(DatabaseAccessFactory.Instance.DatabaseAccess);
                }
                catch (GaiaException)
                {
                    // Reflection reaches the static Default instance of the Settings type in
                    // DataStore's assembly. The connection string and database type are written to
                    // it before the database component is created and initialized.
                    var settings = (SettingsBase)typeof(DataStore).Assembly.GetType("Ralmevex.Valronia.Biz.Settings")
                        .GetProperty("Default", BindingFlags.Public | BindingFlags.Static).GetValue(null);
                    // Path.GetRandomFileName gives a new folder name in each process, so each run
                    // points at a different .sdf file.
                    settings["DefaultDatabaseConnect"] = "Data Source=" + Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Gaia.sdf");
                    settings["DefaultDatabaseType"] = "SqlServerCe";
                    database = DatabaseAccessFactory.GetInstance().GetBasicComponent("Ralmevex.Valronia.Biz.DatabaseAccess.DatabaseAccessImpl");
                    // The two initialize stages run in order, and Check waits for the first to
                    // finish before the second begins.
                    Check(database.FirstInitialize);
                    Check(database.SecondInitialize);
                }
                try
                {
                    // The cast gives Setting the same type here as the component created in the
                    // catch block.
                    Setting = (IBasicComponentProcess)SettingFactory.GetInstance().GetComponent();
                }
                catch (GaiaException)
                {
                    Setting = SettingFactory.GetInstance().GetBasicComponent("Ralmevex.Valronia.Biz.Setting.SettingComponent");
                    Check(Setting.FirstInitialize);
                    Check(Setting.SecondInitialize);
                }
                try
                {
                    // The result is discarded; the call only tests whether a log component exists.
                    LogFactory.GetInstance().GetBasicComponent();
                }
                catch (GaiaException)
                {
                    IBasicComponentProcess log = LogFactory.GetInstance().GetBasicComponent("Ralmevex.Valronia.Biz.Log.LogComponent");
                    Check(log.FirstInitialize);
                    Check(log.SecondInitialize);
                }
                // Restores the file text read before the editor changes, so the values set in
                // memory are not left in the file on disk.
                File.WriteAllText(configPath, config);
                // started is set only after every step has passed. If an assertion throws earlier,
                // the lock is released and the next test's constructor tries the whole start
                // again.
                started = true;
            }
        }

        /// <summary>The component of a factory, or the one it creates with concreteName when there is none yet.</summary>
        public static T Component<T>(Func<T> get, Func<IComponentProcess> create)
        {
            // When get throws GaiaException, the component is created, initialized in one step and
            // fetched again. If get still throws after that, the exception reaches the test.
            try
            {
                return get();
            }
            catch (GaiaException)
            {
                Check(create().Initialize);
                return get();
            }
        }
    }

    public class DataTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test passes through Start; only the
        /// first does any work.
        /// </summary>
        public DataTests()
        {
            DataLayer.Start();
        }

        /// <summary>
        /// Each call gives a new store. The tests open a fresh one before reading, so the rows come
        /// from the database and not from a list the earlier store still holds in memory.
        /// </summary>
        private static IDataStore Store()
        {
            return DatabaseAccessFactory.Instance.DatabaseAccess.CreateDataStore();
        }

        /// <summary>
        /// Defines DataTestItem: an auto-increment int key with seed and step -1, a 50-character
        /// Name and an int Amount. withNote adds a 20-character Note, which is unique only when
        /// uniqueNote is set. Once the Note column has been added, callers must pass withNote so
        /// the format matches the table.
        /// </summary>
        private static AbstractUserTableFormat ItemTable(IDataStore store, bool withNote, bool uniqueNote = false)
        {
            AbstractUserTableFormat format = store.CreateUserTableFormat("DataTestItem");
            IColumnFormat id = format.CreateColumnFormat("ItemId");
            id.DataType = typeof(int);
            id.AllowDBNull = false;
            id.AutoIncrement = true;
            id.AutoIncrementSeed = -1;
            id.AutoIncrementStep = -1;
            format.SetColumnFormat(id, "DataTestItem");
            format.SetPrimaryKey(id, "DataTestItem");
            IColumnFormat name = format.CreateColumnFormat("Name");
            name.MaxLength = 50;
            format.SetColumnFormat(name, "DataTestItem");
            IColumnFormat amount = format.CreateColumnFormat("Amount");
            amount.DataType = typeof(int);
            format.SetColumnFormat(amount, "DataTestItem");
            if (withNote)
            {
                IColumnFormat note = format.CreateColumnFormat("Note");
                note.MaxLength = 20;
                note.Unique = uniqueNote;
                format.SetColumnFormat(note, "DataTestItem");
            }
            return format;
        }

        [Fact]
        public void TableIsCreatedOnFirstWriteAndRowsAreWrittenReadUpdatedDeleted()
        {
            IDataStore store = Store();
            AbstractUserTableFormat format = ItemTable(store, false);
            IDataRecordList list = store.GetDataRecordList(format);
            foreach (var pair in new[] { "a:1", "b:2", "c:3" })
            {
                IDataRec rec = list.CreateDataRecord();
                rec.SetDataObject("Name", pair.Split(':')[0]);
                rec.SetDataObject("Amount", int.Parse(pair.Split(':')[1]));
                list.SetDataRecord(rec);
            }
            // After the write, the test expects the rows to hold the database's identities 1, 2
            // and 3, not the keys the in-memory format gave them.
            store.WriteDBDataSet(format);
            // The identity the database assigned is read back into the rows.
            Assert.Equal(new[] { 1, 2, 3 }, list.GetDataRecordCollection().Select(r => Convert.ToInt32(r.GetDataObject("ItemId"))));

            // A new store and format make the next read come from the database.
            store = Store();
            format = ItemTable(store, false);
            store.ReadDBDataSet(format);
            list = store.GetDataRecordList(format);
            // The filter "Amount > 1" keeps b(2) and c(3) out of a(1), b(2) and c(3), and "Amount
            // DESC" puts c first, so big is [c, b].
            List<IDataRec> big = list.GetDataRecordCollection("Amount > 1", "Amount DESC");
            Assert.Equal(new[] { "c", "b" }, big.Select(r => (string)r.GetDataObject("Name")));
            // c is renamed and b is deleted, and one write below saves both changes.
            big[0].SetDataObject("Name", "changed");
            list.Delete(new List<IDataRec> { big[1] });
            store.WriteDBDataSet(format);

            // A new UNIQUE column is added to the existing table.
            store = Store();
            // The format passed here declares Note as unique; it goes only to AlterTableAddColumn,
            // which adds the column to the table the earlier writes created.
            store.AlterTableAddColumn(ItemTable(store, true, true));
            store = Store();
            // The format used for reading has Note without Unique, and the read still succeeds on
            // the altered table.
            format = ItemTable(store, true);
            store.ReadDBDataSet(format);
            list = store.GetDataRecordList(format);
            // An empty filter with a sort on ItemId gives a(1) and changed(3); b(2) was deleted.
            Assert.Equal(new[] { "a", "changed" }, list.GetDataRecordCollection(string.Empty, "ItemId").Select(r => (string)r.GetDataObject("Name")));
            // Rows that existed before the column was added read back DBNull in Note.
            Assert.All(list.GetDataRecordCollection(), r => Assert.Equal(DBNull.Value, r.GetDataObject("Note")));
        }

        [Fact]
        public void DeletingARowLeavesTheRowThatDiffersFromItOnlyByANull()
        {
            // The table has no primary key, so the two rows can be told apart only by their
            // values: Name "a" in both, and Amount 1 in one and null in the other.
            Func<IDataStore, AbstractUserTableFormat> table = s =>
            {
                AbstractUserTableFormat f = s.CreateUserTableFormat("DataTestNoKey");
                IColumnFormat name = f.CreateColumnFormat("Name");
                name.MaxLength = 50;
                f.SetColumnFormat(name, "DataTestNoKey");
                IColumnFormat amount = f.CreateColumnFormat("Amount");
                amount.DataType = typeof(int);
                f.SetColumnFormat(amount, "DataTestNoKey");
                return f;
            };
            IDataStore store = Store();
            AbstractUserTableFormat format = table(store);
            IDataRecordList list = store.GetDataRecordList(format);
            // An object array lets the boxed 1 and DBNull.Value go through the same SetDataObject
            // call.
            foreach (object amount in new object[] { 1, DBNull.Value })
            {
                IDataRec rec = list.CreateDataRecord();
                rec.SetDataObject("Name", "a");
                rec.SetDataObject("Amount", amount);
                list.SetDataRecord(rec);
            }
            store.WriteDBDataSet(format);

            store = Store();
            format = table(store);
            store.ReadDBDataSet(format);
            list = store.GetDataRecordList(format);
            // Only the row with Amount 1 is selected and deleted. The final read must find exactly
            // the row whose Amount is null.
            list.Delete(list.GetDataRecordCollection("Amount = 1"));
            store.WriteDBDataSet(format);

            store = Store();
            format = table(store);
            store.ReadDBDataSet(format);
            Assert.Equal(DBNull.Value, Assert.Single(store.GetDataRecordList(format).GetDataRecordCollection()).GetDataObject("Amount"));
        }

        [Fact]
        public void UnknownDatabaseTypeAndMissingTableFormatAreRefused()
        {
            // The store is built directly with the type "Oracle", and its connection check must
            // throw GaiaException. The using block disposes the store.
            using (var store = new DataStore("Data Source=" + Path.Combine(Path.GetTempPath(), "x.sdf"), string.Empty, "Oracle", new Dictionary<string, Ralmevex.Valronia.Biz.IDBErrorEventHandler>(), true))
            {
                Assert.Throws<GaiaException>(() => store.DBConnectCheck());
            }
            IDataStore dataStore = Store();
            // A table format file that does not exist and a table name never defined are both
            // refused with GaiaException.
            Assert.Throws<GaiaException>(() => dataStore.CreateUserTableFormat("NoSuchTable", Path.Combine(TestSite.Root, "xml", "NoSuchTable.xml")));
            Assert.Throws<GaiaException>(() => dataStore.GetUserTableFormat("NoSuchTable"));
        }

        [Fact]
        public void SettingsAreSetReadDeletedAndKeptOverARestart()
        {
            ISetting setting = SettingFactory.GetInstance().GetComponent();
            // A missing system setting reads as null, while an unknown normal setting name throws.
            Assert.Null(setting.GetSystemSetting("No.Such.Key"));
            Assert.Equal(TestSite.Root, setting.GetSystemSetting("Gaia.AbsPath"));
            Assert.Throws<GaiaException>(() => setting.GetNormalSetting("NoSuchSetting"));
            // The second value for the same key must be the one read back after the restart.
            setting.SetSystemSetting("DataTest.Key", "1");
            setting.SetSystemSetting("DataTest.Key", "2");
            // Two writes to key 9001 carry different fields. After the restart both jobaccountmode
            // and costname are present, so a later write adds to the entry and does not replace
            // it.
            setting.SetNormalSetting("PrinterSetting", new SettingInfo { Key = "9001", Info = new Dictionary<string, string> { { "jobaccountmode", "1" } } });
            setting.SetNormalSetting("PrinterSetting", new SettingInfo { Key = "9001", Info = new Dictionary<string, string> { { "costname", "Default" } } });
            setting.SetNormalSetting("UserSetting", new SettingInfo { Key = "9002", Info = new Dictionary<string, string> { { "Pin", "1234" } } });
            setting.DeleteNormalSetting("UserSetting", "9002");

            // The component is released in its two stages and a new one is created and
            // initialized. The values read afterwards must therefore come from storage, not from
            // the old instance.
            DataLayer.Check(((IBasicComponentProcess)setting).FirstRelease);
            DataLayer.Check(((IBasicComponentProcess)setting).SecondRelease);
            IBasicComponentProcess restarted = SettingFactory.GetInstance().GetBasicComponent("Ralmevex.Valronia.Biz.Setting.SettingComponent");
            DataLayer.Check(restarted.FirstInitialize);
            DataLayer.Check(restarted.SecondInitialize);
            setting = SettingFactory.GetInstance().GetComponent();
            Assert.Equal("2", setting.GetSystemSetting("DataTest.Key"));
            SettingInfo printer = setting.GetNormalSetting("PrinterSetting", "9001");
            Assert.Equal("1", printer.Info["jobaccountmode"]);
            Assert.Equal("Default", printer.Info["costname"]);
            Assert.Null(setting.GetNormalSetting("UserSetting", "9002"));
            // The ping status of an address starts as true, and once it is set to false it reads
            // back false.
            Assert.True(setting.CheckPingStatus("127.0.0.1"));
            setting.SetPingStatus("127.0.0.1", false);
            Assert.False(setting.CheckPingStatus("127.0.0.1"));
        }

        [Fact]
        public void EntryWrittenByDiscoveryPathIntoAnEmptyTableHasEveryColumn()
        {
            ISetting setting = SettingFactory.GetInstance().GetComponent();
            // Every existing PrinterGroupSetting entry is deleted first, so the entry written
            // below goes into an empty table.
            foreach (SettingInfo row in setting.GetNormalSetting("PrinterGroupSetting"))
            {
                setting.DeleteNormalSetting("PrinterGroupSetting", row.Key);
            }
            setting.SetMultiNormalSettings("PrinterGroupSetting", new List<SettingInfo> { new SettingInfo { Key = "9003", Info = new Dictionary<string, string> { { "resetrestriction", "0" } } } });
            var table = new DataSet();
            table.ReadXml(Path.Combine(TestSite.Root, "xml", "SettingTablePath", "PrinterGroupSetting.xml"));
            SettingInfo group = setting.GetNormalSetting("PrinterGroupSetting", "9003");
            // Every column in PrinterGroupSetting.xml other than SettingKey must be a key of the
            // stored entry's Info, even though the entry was written with only resetrestriction.
            Assert.Empty(table.Tables[0].Columns.Cast<DataColumn>().Select(c => c.ColumnName).Where(c => c != "SettingKey").Except(group.Info.Keys));
            Assert.Equal("0", group.Info["resetrestriction"]);
            setting.DeleteNormalSetting("PrinterGroupSetting", "9003");
        }

        [Fact]
        public void LogsAreAddedReadByDateAndCleared()
        {
            ILogComponent log = LogFactory.GetInstance().GetBasicComponent();
            DateTime now = DateTime.Now;
            // The first entry is given a CreateTime 30 days back and the second is given none. The
            // second must still fall within a range that starts one minute ago.
            log.AddLog("ScheduleLog", new Dictionary<string, object> { { "ExecuteTime", now }, { "ScheduleType", "DataTest" }, { "Status", "OK" }, { "Message", "old" }, { "CreateTime", now.AddDays(-30) } });
            log.AddLog("ScheduleLog", new Dictionary<string, object> { { "ExecuteTime", now }, { "ScheduleType", "DataTest" }, { "Status", "OK" }, { "Message", "new" } });
            log.AddLog("LoginLog", new Dictionary<string, object> { { "UserID", 7 }, { "LoginType", LoginType.GaiaAccount }, { "Action", "Login" } });
            // A start time one minute back finds "new" but not "old", so the date range is matched
            // on CreateTime. A null bound leaves that side of the range open.
            Assert.Contains(log.GetLog("ScheduleLog", now.AddMinutes(-1), null).Rows.Cast<DataRow>(), r => (string)r["Message"] == "new");
            Assert.DoesNotContain(log.GetLog("ScheduleLog", now.AddMinutes(-1), null).Rows.Cast<DataRow>(), r => (string)r["Message"] == "old");
            // The LoginType enum value is read back as its name, "GaiaAccount".
            Assert.Contains(log.GetLog("LoginLog", null, null).Rows.Cast<DataRow>(), r => (string)r["LoginType"] == "GaiaAccount" && Convert.ToInt32(r["UserID"]) == 7);
            // Clearing with an end of one day ago removes the entry dated 30 days back and keeps
            // the one dated now.
            log.ClearLog("ScheduleLog", null, now.AddDays(-1));
            Assert.DoesNotContain(log.GetLog("ScheduleLog", null, null).Rows.Cast<DataRow>(), r => (string)r["Message"] == "old");
            Assert.Contains(log.GetLog("ScheduleLog", null, null).Rows.Cast<DataRow>(), r => (string)r["Message"] == "new");
        }

        [Fact]
        public void DebugLogIsWrittenAndRollsOverAtItsSize()
        {
            ISystemEditor editor = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor();
            int maxSize = int.Parse(editor.GetValue("DebugLogFileMaxSize").GetSystemConfigValue());
            string folder = Path.Combine(TestSite.Root, "log", "debug");
            IDebugLogger debug = LogFactory.GetInstance().GetBasicComponent().GetDebugLogger();
            // Twelve messages of maxSize/8 characters add up to about 1.5 times maxSize, so the
            // file must roll over at least once. With the default 4096, each message is 512
            // characters and the total is about 6144. The floor of 100 characters keeps that true
            // for very small sizes too.
            string message = new string('x', Math.Max(100, maxSize / 8));
            for (int i = 0; i < 12; i++)
            {
                debug.AddDebugLog("DataTest " + message);
            }
            // After a rollover, the current file is Debug and the rolled one is Debug1.
            Assert.True(File.Exists(Path.Combine(folder, "Debug")));
            Assert.True(File.Exists(Path.Combine(folder, "Debug1")));
            // A system log folder over the total debug cap is left alone; only the debug folder counts.
            string systemLog = Path.Combine(TestSite.Root, editor.GetValue("SystemMonitor.Log.Path").GetSystemConfigValue(), "DataTest.log");
            Directory.CreateDirectory(Path.GetDirectoryName(systemLog));
            using (FileStream big = File.Create(systemLog))
            {
                // SetLength makes the file one byte over the total debug cap without writing any
                // content.
                big.SetLength(long.Parse(editor.GetValue("TotalDebugLogFileMaxSize").GetSystemConfigValue()) + 1);
            }
            debug.AddDebugLog("DataTest over the total cap");
            Assert.True(File.Exists(systemLog));
            // The large file is removed, so it does not stay in the system log folder.
            File.Delete(systemLog);
        }

        /// <summary>
        /// Marked as a data contract so the scheduler can store it; only ActionType, Info and InfoL
        /// are data members. Count is static and is not stored. It is shared by every instance and
        /// every scheduler test, so tests compare before and after values.
        /// </summary>
        [DataContract]
        public class CountingExecute : IExecuteInfo
        {
            public static int Count;

            [DataMember]
            public string ActionType = "DataTest";

            [DataMember]
            public Dictionary<string, string> Info = new Dictionary<string, string>();

            [DataMember]
            public Dictionary<string, List<string>> InfoL = new Dictionary<string, List<string>>();

            public void Initialize() { }
            public void Release() { }
            public object GetData() { return Count; }
            /// <summary>
            /// Execute runs on scheduler threads, so Interlocked keeps concurrent increments from
            /// being lost.
            /// </summary>
            public void Execute(AbstractActionEvent actionEvent, DateTime executeTime) { Interlocked.Increment(ref Count); }
            public string GetActionType() { return ActionType; }
            public void SetActionType(string actionType) { ActionType = actionType; }
            public Dictionary<string, string> GetActionInfo() { return Info; }
            public void SetActionInfo(Dictionary<string, string> actionInfo) { Info = actionInfo; }
            public Dictionary<string, List<string>> GetActionInfoL() { return InfoL; }
            public void SetActionInfoL(Dictionary<string, List<string>> actionInfo) { InfoL = actionInfo; }
        }

        /// <summary>
        /// An empty event type, passed when a test asks for an action to run at once.
        /// </summary>
        private class RunNow : AbstractActionEvent { }

        [Fact]
        public void ScheduledActionRunsIsSuspendedResumedStoredAndDeleted()
        {
            // The scheduler's second start registers Inform's error handlers, which reach AccessControl.
            DataLayer.Component(() => InformFactory.GetInstance().GetComponent(), () => InformFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.Inform.InformComponent"));
            // AccessControl is created by name when the factory has none; no initialize step is
            // run for it here.
            try { AccessControlFactory.GetInstance().GetComponent(); } catch (GaiaException) { AccessControlFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.AccessControl.AccessControlComponent"); }
            IBasicComponentProcess scheduler;
            try
            {
                scheduler = (IBasicComponentProcess)SchedulerFactory.GetInstance().GetComponent();
            }
            catch (GaiaException)
            {
                scheduler = SchedulerFactory.GetInstance().GetBasicComponent("Ralmevex.Valronia.Biz.Scheduler.SchedulerImpl");
                DataLayer.Check(scheduler.FirstInitialize);
                DataLayer.Check(scheduler.SecondInitialize);
            }
            IScheduler s = SchedulerFactory.GetInstance().GetComponent();
            AbstractDateTimeConfig every = s.CreateSchedule();
            // A relative time-span schedule that repeats every second.
            every.TimerBase = BaseTime.Relative;
            every.TimerType = TimeCategory.TimeSpan;
            every.Repeatable = true;
            every.ExecuteTime = TimeSpan.FromSeconds(1);
            s.Register("DataTestTick", new CountingExecute(), true, every, true);
            Thread.Sleep(3500);
            // In 3.5 seconds a one-second schedule fires about three times; the range from 2 to 4
            // allows for timer drift.
            Assert.InRange(CountingExecute.Count, 2, 4);
            Assert.Contains(s.DefaultActionList, a => a.ActionName == "DataTestTick");

            // While the action is suspended, 2.5 seconds pass without any run. After it resumes,
            // the same wait must add at least one.
            s.SuspendAction("DataTestTick");
            int count = CountingExecute.Count;
            Thread.Sleep(2500);
            Assert.Equal(count, CountingExecute.Count);
            s.ResumeAction("DataTestTick");
            Thread.Sleep(2500);
            Assert.True(CountingExecute.Count > count);

            // Stopped and started again, the scheduler reloads the action from ActionInfo.
            DataLayer.Check(scheduler.FirstRelease);
            DataLayer.Check(scheduler.SecondRelease);
            scheduler = SchedulerFactory.GetInstance().GetBasicComponent("Ralmevex.Valronia.Biz.Scheduler.SchedulerImpl");
            DataLayer.Check(scheduler.FirstInitialize);
            DataLayer.Check(scheduler.SecondInitialize);
            s = SchedulerFactory.GetInstance().GetComponent();
            count = CountingExecute.Count;
            // The reloaded action runs at once when asked, must report error code 0 and must raise
            // the count.
            Assert.Equal(0, (int)s.ExecuteAction("DataTestTick", new RunNow()).GetError());
            Assert.True(CountingExecute.Count > count);

            // After Unregister no run happens in 2.5 seconds, and the action is gone from the
            // default list.
            s.Unregister("DataTestTick");
            count = CountingExecute.Count;
            Thread.Sleep(2500);
            Assert.Equal(count, CountingExecute.Count);
            Assert.DoesNotContain(s.DefaultActionList, a => a.ActionName == "DataTestTick");
        }

        [Fact]
        public void SessionHoldsPropertiesAndRunsDestroyHandlers()
        {
            ISessionComponent sessions = DataLayer.Component(() => SessionFactory.GetInstance().GetComponent(),
                () => SessionFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.Session.SessionComponent"));
            ISession session = sessions.CreateSession("data-test");
            session.SetProperty("Lang", "en");
            // AddProperty gathers values into a List<object> and skips a value already present:
            // adding 1, 2 and 1 leaves a count of 2.
            session.AddProperty("Printers", 1);
            session.AddProperty("Printers", 2);
            session.AddProperty("Printers", 1);
            bool destroyed = false;
            session.RegistDestroyHandler(() => destroyed = true);
            Assert.Equal("en", sessions.GetSession("data-test").GetProperty("Lang"));
            Assert.Equal(2, ((List<object>)sessions.GetSession("data-test").GetProperty("Printers")).Count);
            Assert.Contains(sessions.GetSession(), x => x.GetSessionID() == "data-test");
            // Destroying the session runs the registered handler. GetSession afterwards still
            // returns an object, but its properties read as null.
            sessions.DestroySession("data-test");
            Assert.True(destroyed);
            Assert.Null(sessions.GetSession("data-test").GetProperty("Lang"));
        }

        /// <summary>
        /// Records the result and user of an asynchronous authentication and signals Done.
        /// </summary>
        private class AuthenticateObserver : IAuthenticateObserver
        {
            public readonly ManualResetEvent Done = new ManualResetEvent(false);
            public AuthenticateResult Result;
            public IUser User;

            public void Notify(AuthenticateIdentity identity, AuthenticateData data, AuthenticateResult result, IUser user)
            {
                Result = result;
                User = user;
                Done.Set();
            }
        }

        /// <summary>
        /// Runs one password login and waits up to 30 seconds for the callback. The observer is
        /// returned without checking its result, so each caller asserts the outcome it expects.
        /// </summary>
        private static AuthenticateObserver Login(IAuthenticationComponent auth, string name, string password)
        {
            var observer = new AuthenticateObserver();
            auth.UserAuthenticate(new AuthenticateAccount { UserName = name }, new AuthenticatePassword { Password = password }, AuthenticateType.GaiaUserAuthenticate, observer);
            Assert.True(observer.Done.WaitOne(30000));
            return observer;
        }

        [Fact]
        public void GaiaUserIsAuthenticatedByPasswordAndServicePermissionNeedsThePermission()
        {
            IUserComponent users = DataLayer.Component(() => ((UserFactory)UserFactory.GetInstance()).GetComponent(),
                () => UserFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.User.UserManager"));
            IAuthenticationComponent auth = DataLayer.Component(() => AuthenticationFactory.GetInstance().GetComponent(),
                () => AuthenticationFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.Authentication.AuthenticationComponent"));
            // The user gets a login account whose identity is the user name and whose key is the
            // password "secret".
            IUser user = users.AddUser("datatest-alice", UserType.GeneralUser);
            user.AddLoginAccount(new GaiaAccount { AuthIdentity = "datatest-alice", AuthKey = "secret" });

            AuthenticateObserver ok = Login(auth, "datatest-alice", "secret");
            Assert.Equal(AuthenticateResult.Success, ok.Result);
            Assert.Equal("datatest-alice", ok.User.GetUserName());
            // A wrong password gives PasswordNotCorrect, while an unknown user name gives the
            // general AuthenticateFailed.
            Assert.Equal(AuthenticateResult.PasswordNotCorrect, Login(auth, "datatest-alice", "wrong").Result);
            Assert.Equal(AuthenticateResult.AuthenticateFailed, Login(auth, "datatest-nobody", "secret").Result);

            // The edition matches (System.Edition and ServicePermission.xml), but the user holds no permission for it.
            var service = new AuthenticateObserver();
            auth.ServiceAuthenticate(new AuthenticateServicePermission { ServiceName = "UserService" }, new AuthenticateServiceData { User = ok.User }, AuthenticateServiceType.ServiceAuthenticate, service);
            Assert.True(service.Done.WaitOne(30000));
            Assert.Equal(AuthenticateResult.AuthenticateFailed, service.Result);
        }

        /// <summary>
        /// Makes sure Inform, AccessControl and a running scheduler exist, creating each when its
        /// factory has none, and returns the scheduler. It does the same steps as the first
        /// scheduler test, so tests can run in any order.
        /// </summary>
        private static IScheduler StartedScheduler()
        {
            DataLayer.Component(() => InformFactory.GetInstance().GetComponent(), () => InformFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.Inform.InformComponent"));
            try { AccessControlFactory.GetInstance().GetComponent(); } catch (GaiaException) { AccessControlFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.AccessControl.AccessControlComponent"); }
            try
            {
                SchedulerFactory.GetInstance().GetComponent();
            }
            catch (GaiaException)
            {
                IBasicComponentProcess scheduler = SchedulerFactory.GetInstance().GetBasicComponent("Ralmevex.Valronia.Biz.Scheduler.SchedulerImpl");
                DataLayer.Check(scheduler.FirstInitialize);
                DataLayer.Check(scheduler.SecondInitialize);
            }
            return SchedulerFactory.GetInstance().GetComponent();
        }

        [Fact]
        public void ADateScheduleWhoseRunIsMonthsPastRunsAndNextRunsOnItsDayOfMonth()
        {
            IScheduler s = StartedScheduler();
            // A repeating date schedule (the cut-off date kind) whose stored run is three months past, as after a
            // long stop of the service: the missed run fires, and the next one is on the same day of a later month.
            int day = DateTime.Now.Day <= 14 ? 20 : 5;
            DateTime missed = new DateTime(DateTime.Now.Year, DateTime.Now.Month, day, 3, 0, 0).AddMonths(-3);
            AbstractDateTimeConfig cutOff = s.CreateSchedule();
            cutOff.TimerBase = BaseTime.Absolute;
            cutOff.TimerType = TimeCategory.DateTime;
            cutOff.Repeatable = true;
            cutOff.Interval = 1;
            cutOff.ExecuteDate = missed;
            // Setting NextExecuteTime to the past date puts the stored run three months back.
            cutOff.NextExecuteTime = missed;
            int count = CountingExecute.Count;
            s.Register("DataTestMonthly", new CountingExecute(), true, cutOff, true);
            try
            {
                Thread.Sleep(2500);
                Assert.True(CountingExecute.Count > count);
                DateTime next = s.GetAction("DataTestMonthly").Schedule.NextExecuteTime;
                // The next run must be in the future, within a month and a day, and on the chosen
                // day of the month.
                Assert.True(next > DateTime.Now);
                Assert.True(next < DateTime.Now.AddMonths(1).AddDays(1));
                Assert.Equal(day, next.Day);
            }
            finally
            {
                // The action is unregistered even when an assertion fails.
                s.Unregister("DataTestMonthly");
            }
        }

        [Fact]
        public void AFailedRegistrationLeavesNoActionAndTheNameCanBeRegisteredAgain()
        {
            IScheduler s = StartedScheduler();
            // Registered without a schedule, the action is refused and neither it nor its stored definition stays.
            Assert.Throws<GaiaException>(() => s.Register("DataTestRetry", new CountingExecute(), true, null, true));
            Assert.DoesNotContain(s.DefaultActionList, a => a.ActionName == "DataTestRetry");
            AbstractDateTimeConfig every = s.CreateSchedule();
            every.TimerBase = BaseTime.Relative;
            every.TimerType = TimeCategory.TimeSpan;
            every.Repeatable = true;
            // A one-hour interval means the action does not fire during the test. The second
            // registration under the same name must succeed after the failed one.
            every.ExecuteTime = TimeSpan.FromHours(1);
            s.Register("DataTestRetry", new CountingExecute(), true, every, true);
            Assert.Contains(s.DefaultActionList, a => a.ActionName == "DataTestRetry");
            s.Unregister("DataTestRetry");
        }
    }
}
