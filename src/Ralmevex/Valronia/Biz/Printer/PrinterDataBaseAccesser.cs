/*
 * Persists printer data in tables whose schema files sit in one subfolder per table under
 * printerTablePath, and rebuilds printers, groups, maps and their links from those tables at load
 * time. Writes cover printer info, per-type property history with a matching TheNew table for the
 * latest row, alert events, groups, maps, link tables and the PrinterKakinLog job log. Some
 * methods open their own data store for each call. Others share _dataStore and swap the single
 * _userTableFormat while holding mainLock, taking newPrinterLocker first when they take both.
 * Job-log reads keep their table format and record list cached until ClearJobLogDBconnect drops
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.DatabaseAccess;
using System.IO;
using System.Text.RegularExpressions;
using Ralmevex.Valronia.Biz.Common.Log;
using System.Reflection;
using System.Runtime.Serialization;

namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    /// Singleton reached through GetInstance. The constructor is private, so every caller shares
    /// one instance, one _dataStore and one _userTableFormat slot.
    /// </summary>
    public class PrinterDataBaseAccesser
    {
        /// <summary>
        /// Full name of the one assembly that DeSerializer leaves out when it scans the loaded
        /// assemblies for alert handler types, so GetTypes is never called on that assembly.
        /// </summary>
        private const string ASSEMBLYFULLNAME = "Microsoft.VisualStudio.Enterprise.AspNetHelper, Version=10.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"; 
        /// <summary>
        /// Guards creation of the singleton, and every method that replaces or uses
        /// _userTableFormat, _userTableFormatPrinterJoblog or _recordList on the shared _dataStore.
        /// </summary>
        private static volatile object mainLock = new object();

        /// <summary>
        /// Second lock, used by the printer add and property delete paths. Wherever both locks are
        /// taken, this one comes first and mainLock second, and no method takes them in the reverse
        /// order, so the pair cannot deadlock against itself.
        /// </summary>
        private static readonly object newPrinterLocker = new object();

        private const string DATE_FORMAT = "yyyy/MM/dd HH:mm:ss.fff";
        /// <summary>
        /// Volatile, so the unlocked null check in GetInstance sees a fully published instance.
        /// </summary>
        private static volatile PrinterDataBaseAccesser printerAccesserInstance;

        /// <summary>
        /// Root folder for schema files. Each table has a subfolder named after it, TheNew tables
        /// share their base table's subfolder, and GetLastFile picks the schema file inside it.
        /// </summary>
        internal readonly string printerTablePath;

        /// <summary>
        /// Source of data stores. Methods that call CreateDataStore on it work on a private store
        /// and leave the shared format fields alone.
        /// </summary>
        internal IDatabaseAccess databaseAccessImpl;

        /// <summary>
        /// The single store shared by the locked methods. Its table formats are created and deleted
        /// through _userTableFormat and _userTableFormatPrinterJoblog.
        /// </summary>
        private IDataStore _dataStore;

        /// <summary>
        /// The one table format currently registered on _dataStore for work other than the job log.
        /// Each locked method deletes the previous format before creating its own, so the format
        /// belongs to whichever method last set it while holding mainLock.
        /// </summary>
        private AbstractUserTableFormat _userTableFormat;

        /// <summary>
        /// Cached PrinterKakinLog format on _dataStore. It is kept between GetPrinterJobLog calls
        /// and dropped by ClearJobLogDBconnect or by the three-argument ChangeKakinLogPrinterId.
        /// </summary>
        private AbstractUserTableFormat _userTableFormatPrinterJoblog;

        /// <summary>
        /// Records of the cached job-log format. GetJoblog reads its column list, so this field has
        /// to be loaded before GetJoblog runs.
        /// </summary>
        private IDataRecordList _recordList;

        private readonly object fileLock = new object();

        /// <summary>
        /// Builds the shared store once and resolves the table root from the absolute path in the
        /// system settings: an absolute path &lt;abs&gt; gives &lt;abs&gt;\xml\Printer\Tables.
        /// </summary>
        private PrinterDataBaseAccesser()
        {
            DatabaseAccessFactory dataBaseAccesserFactory = DatabaseAccessFactory
                .GetInstance();
            this.databaseAccessImpl = dataBaseAccesserFactory.DatabaseAccess;
            this._dataStore = this.databaseAccessImpl.CreateDataStore();
            var syssetting = SettingFactory.GetInstance();
            var absPath = syssetting.GetComponent().GetSystemSetting("Gaia.AbsPath");

            printerTablePath = Path.Combine(absPath, @"xml\Printer\Tables");
        }

        /// <summary>
        /// Double-checked creation. The outer check skips the lock once the instance exists, and
        /// the inner check under mainLock stops two racing first callers from each building an
        /// instance.
        /// </summary>
        public static PrinterDataBaseAccesser GetInstance()
        {
            if (printerAccesserInstance == null)
            {
                lock (mainLock)
                {
                    if (printerAccesserInstance == null)
                    {
                        printerAccesserInstance = new PrinterDataBaseAccesser();
                    }
                }
            }

            return printerAccesserInstance;
        }

        public void Commit()
        {
        }

        public void EndTransaction()
        {
        }

        public void StartTransaction()
        {
        }

        public void RollBack()
        {
        }

        /// <summary>
        /// Builds the full in-memory model in this order: printers, then the map utility, then
        /// groups, then printer-to-group links, then group-to-subgroup links. The link steps look
        /// printers and groups up by id in the lists built before them, so this order has to stay.
        /// </summary>
        public void GetPrinterAndGroupList(out List<IPrinter> printers,
            out List<IPrinterGroup> printerGroups)
        {
            try
            {
                printers = new List<IPrinter>();
                printerGroups = new List<IPrinterGroup>();

                // Initilize Printers
                var factory = PrinterFactory.GetInstance();
                var observer = factory.printerInstance;
                // Printers are loaded with the factory's printerInstance as their observer, and
                // the groups below get the same observer.
                InitPrinters(printers, observer);

                // Init Printer Maps
                InitPrinterMaps(printers);

                // Initialize Printer Group
                InitPrinterGroups(printerGroups, observer);
                // If a link row names a group or printer id that is missing from the lists, Find
                // returns null and the following call throws. The catch below turns that into the
                // generic database error.
                InitPrinterGroupRelationRecords(printers, printerGroups);
                InitSubGroupRelationRecords(printerGroups);
            }
            catch
            {
                // Any failure, from reading a table to a bad id, is replaced by a single
                // GaiaException with DatabaseError, and the original exception is not passed on.
                throw new GaiaException("Initialize Printers and Groups error",
                    GaiaError.DatabaseError, GaiaLevel.Error);
            }
        }

        /// <summary>
        /// Runs the same loading sequence as GetPrinterAndGroupList but does not read subgroup
        /// links, so the groups come back with no sub-groups attached.
        /// </summary>
        public void GetPrinterList(out List<IPrinter> printers,
            out List<IPrinterGroup> printerGroups)
        {
            try
            {
                printers = new List<IPrinter>();
                printerGroups = new List<IPrinterGroup>();

                // Initilize Printers
                var factory = PrinterFactory.GetInstance();
                var observer = factory.printerInstance;

                InitPrinters(printers, observer);

                // Init Printer Maps
                this.InitPrinterMaps(printers);

                // Initialize Printer Group
                InitPrinterGroups(printerGroups, observer);
                InitPrinterGroupRelationRecords(printers, printerGroups);

            }
            catch
            {
                throw new GaiaException("Initialize Printers and Groups error",
                    GaiaError.DatabaseError, GaiaLevel.Error);
            }
        }

        /// <summary>
        /// Hands the newly loaded printers to PrinterGroupMapUtil.GetInstance. It runs after
        /// InitPrinters and before the groups are built.
        /// </summary>
        private void InitPrinterMaps(List<IPrinter> printers)
        {
            Common.Printer.PrinterGroupMapUtil.GetInstance(printers);
        }

        /// <summary>
        /// For each SubGroupRelationInfo row, attaches the child group to its parent and registers
        /// the parent as an observer of the child. Ids are parsed from the text of each cell, so an
        /// empty cell makes int.Parse throw.
        /// </summary>
        private void InitSubGroupRelationRecords(List<IPrinterGroup> printerGroups)
        {
            var subGroups = this.GetAllRecordList(PrinterMetaFixedTable.SubGroupRelationInfo.ToString());

            foreach (var dataRec in subGroups.GetDataRecordCollection())
            {
                int gId = int.Parse(dataRec.GetDataObject(PrinterMetaFixedColumn.GroupId.ToString()).ToString());
                int subGroupId = int.Parse(dataRec.GetDataObject(PrinterMetaFixedColumn.SubGroupId.ToString()).ToString());
                var printerGroup = (PrinterGroup)printerGroups.Find(p => p.GetGroupId() == gId);
                var subGroup = (PrinterGroup)printerGroups.Find(p => p.GetGroupId() == subGroupId);
                printerGroup.SetSubGroup(subGroup);
                subGroup.AttachObserver(printerGroup);
            }

        }

        /// <summary>
        /// For each PrinterGroupRelationInfo row, adds the printer to its group and registers the
        /// group as an observer of the printer. Both lists must already be filled, and the casts
        /// need the concrete Printer and PrinterGroup types.
        /// </summary>
        private void InitPrinterGroupRelationRecords(List<IPrinter> printers, List<IPrinterGroup> printerGroups)
        {
            var groupPrinters = this.GetAllRecordList(PrinterMetaFixedTable.PrinterGroupRelationInfo.ToString());

            foreach (var dataRec in groupPrinters.GetDataRecordCollection())
            {
                int gId = int.Parse(dataRec.GetDataObject(PrinterMetaFixedColumn.GroupId.ToString()).ToString());
                int pId = int.Parse(dataRec.GetDataObject(PrinterMetaFixedColumn.PrinterId.ToString()).ToString());
                var printerGroup = (PrinterGroup)printerGroups.Find(p => p.GetGroupId() == gId);
                var printer = (Printer)printers.Find(p => p.GetPrinterID() == pId);
                printerGroup.SetPrinter(printer);
                printer.AttachObserver(printerGroup);
            }
        }

        /// <summary>
        /// Loads every PrinterInfo row into a Printer. It first builds one lookup per property type
        /// from that type's TheNew table. It then creates the printers on worker threads through
        /// the delegate's BeginInvoke, with at most 200 in flight at a time.
        /// </summary>
        private void InitPrinters(ICollection<IPrinter> printers, IObserver observer)
        {
            // PrinterInfo is read once, and its column names become the keys of each printer's
            // basic data.
            var PrintersMetaInfo = this.GetAllRecordList(PrinterMetaFixedTable.PrinterInfo.ToString());
            InitPrinterThreadHandler handler = InitPrinterThread;

            var asyncResults = new List<IAsyncResult>();
            int i = 0;

            var dataRecordList = PrintersMetaInfo.GetDataRecordCollection();
            var keyList = PrintersMetaInfo.GetDataObjectKey();

            // The property type names. Each type has a base table and a TheNew table, as created
            // by CreateRelationShipTable.
            var propertyName = PrinterMetaParser.GetInstance().GetAllTypePropertyNames();

            // Shape: type name, then printer id, then column name, then value, as in
            // datas[type][7][column]. Every printer receives this whole structure, not only its
            // own part.
            var datas = new Dictionary<string, Dictionary<int, Dictionary<string, object>>>();
            foreach (var s in propertyName)
            {
                var printersTheNew = GetAllRecordList(s + "TheNew");
                var keyList2 = printersTheNew.GetDataObjectKey();
                var dectionary = new Dictionary<int, Dictionary<string, object>>();
                // Rows come newest first because they are sorted by UpdateTime descending. The
                // ContainsKey check below keeps only the first row seen for each printer, so each
                // printer ends up with its latest values. Of two rows for printer 7, the one with
                // the later UpdateTime is kept.
                foreach (var dataRecord in printersTheNew.GetDataRecordCollection(string.Empty, "UpdateTime Desc"))
                {
                    int printerId2 = Convert.ToInt32(dataRecord.GetDataObject(PrinterMetaFixedColumn.PrinterId.ToString()));
                    var dectionary2 = new Dictionary<string, object>();

                    foreach (var key in keyList2)
                    {
                        // PrinterId is the lookup key, so it is left out of the column map.
                        if (key != PrinterMetaFixedColumn.PrinterId.ToString())
                        {
                            var temp = dataRecord.GetDataObject(key);
                            // DBNull cells are stored as empty strings, so readers of the lookup
                            // get text rather than DBNull.
                            if (temp is DBNull)
                            {
                                dectionary2.Add(key, string.Empty);
                            }
                            else
                            {
                                dectionary2.Add(key, temp);
                            }

                        }
                    }

                    if (!dectionary.ContainsKey(printerId2))
                    {
                        dectionary.Add(printerId2, dectionary2);
                    }
                }
                datas.Add(s, dectionary);
            }

            // accelerate ...
            foreach (var dataRec in dataRecordList)
            {
                // Copies the row into a plain dictionary keyed by column name. The worker receives
                // this dictionary, not the record.
                var values = keyList.ToDictionary(column => column, column => dataRec.GetDataObject(column));
                // Starts InitPrinterThread on a thread-pool thread. All workers share the printers
                // collection, which InitPrinterThread locks while adding.
                asyncResults.Add(handler.BeginInvoke(values, datas, printers, observer, null, null));

                i++;
                // After 200 starts, waits for the whole batch before starting more. For 450 rows,
                // this runs batches of 200 and 200, and the final 50 are waited for after the
                // loop. EndInvoke rethrows any exception raised in a worker, which ends the load.
                if (i >= 200)
                {
                    foreach (var result in asyncResults)
                    {
                        handler.EndInvoke(result);
                    }

                    asyncResults = new List<IAsyncResult>();

                    i = 0;
                }
            }

            // Waits for the last, partial batch. With an empty PrinterInfo table there is nothing
            // to wait for.
            foreach (var result in asyncResults)
            {
                handler.EndInvoke(result);
            }
        }

        /// <summary>
        /// Worker body for InitPrinters. It builds one Printer from its basic columns and the
        /// shared type lookups, copies every basic column into it as text, attaches the observer
        /// and adds it to the shared collection. Because workers run concurrently, printers land in
        /// the collection in no fixed order.
        /// </summary>
        public void InitPrinterThread(Dictionary<string, object> basicDatas
            , Dictionary<string, Dictionary<int, Dictionary<string, object>>> datas
            , ICollection<IPrinter> printers
            , IObserver observer
            )
        {
            // PrinterId, ModelClass and UpdateTime must be present in basicDatas. A missing key
            // throws KeyNotFoundException, which EndInvoke in InitPrinters rethrows.
            var printer = new Printer(Convert.ToInt32(basicDatas[PrinterMetaFixedColumn.PrinterId.ToString()]), basicDatas[PrinterMetaFixedColumn.ModelClass.ToString()].ToString(), datas)
            {
                // Convert.ToDateTime throws for a DBNull UpdateTime cell, so every PrinterInfo row
                // needs a time.
                UpdateTime = Convert.ToDateTime(basicDatas[PrinterMetaFixedColumn.UpdateTime.ToString()])
            };
            foreach (var basicProperty in basicDatas)
            {
                // Every column, including PrinterId and UpdateTime, is also stored as a string
                // property. DBNull values become empty strings through ToString.
                printer.SetBasicProperty(basicProperty.Key, basicProperty.Value.ToString());
            }

            printer.AttachObserver(observer);

            // The lock is taken on the collection object itself, which is the shared list passed
            // in by the load methods.
            lock (printers)
            {
                printers.Add(printer);
            }
        }

        /// <summary>
        /// Creates one PrinterGroup per PrinterGroupInfo row and fills the group's declared extra
        /// properties from columns of the same name. It sets up the group's map when the Map cell
        /// holds an int, and attaches the observer.
        /// </summary>
        private void InitPrinterGroups(ICollection<IPrinterGroup> printerGroups, IObserver observer)
        {
            var printerGroupsMetaInfo = this.GetAllRecordList(PrinterMetaFixedTable.PrinterGroupInfo.ToString());

            foreach (var dataRec in printerGroupsMetaInfo.GetDataRecordCollection())
            {
                var groupId = int.Parse(dataRec.GetDataObject(PrinterMetaFixedColumn.GroupId.ToString()).ToString());
                var groupName = dataRec.GetDataObject(PrinterMetaFixedColumn.GroupName.ToString()).ToString();

                var group = new PrinterGroup(groupId, groupName);
                var extendProperty = group.GetProperty();
                // The keys are copied to a list first, so the loop can assign values into the
                // dictionary it walks over.
                var allKeys = extendProperty.Keys.ToList();

                foreach (var key in allKeys)
                {
                    // A DBNull cell becomes an empty string through ToString.
                    extendProperty[key] = dataRec.GetDataObject(key).ToString();
                }

                int? mapId = null;
                try
                {
                    // The unboxing cast throws for DBNull or for any value that is not an int. The
                    // catch logs and leaves mapId null, so that group is built without a map.
                    // mapId is still null when logged, so the log text carries no id.
                    mapId = (int)(dataRec.GetDataObject("Map"));
                }
                catch (Exception)
                {
                    LogFactory.GetInstance().GetBasicComponent().GetDebugLogger().AddDebugLog("Map Init Error" + mapId);
                }

                if (mapId.HasValue)
                {
                    group.InitGroupMap(mapId.Value);
                }

                // Groups are added in table order on the calling thread, unlike printers.
                printerGroups.Add(group);
                group.AttachObserver(observer);
            }
        }

        /// <summary>
        /// Inserts each printer whose Mac is not yet in PrinterInfo and writes the table once at
        /// the end. Returns false if anything inside the try throws, so the write is skipped when
        /// an earlier step fails. Returns true otherwise, even when every printer was skipped.
        /// </summary>
        public bool AddNewPrinters(List<IPrinter> printers)
        {
            lock (newPrinterLocker)
            lock (mainLock)
            {
                // The schema lookup, the format swap and the read run before the try. A failure
                // there reaches the caller as an exception instead of a false return.
                var lastFile = GetLastFile(printerTablePath, PrinterMetaFixedTable.PrinterInfo.ToString());
                
                var tableName = PrinterMetaFixedTable.PrinterInfo.ToString();
                // Replaces the shared format: the previous one is deleted from _dataStore before a
                // new PrinterInfo format is created from the current schema file. Both locks are
                // held, so the other locked methods cannot be using the old format at this point.
                if (this._userTableFormat != null)
                {
                    _dataStore.DeleteUserTableFormat(this._userTableFormat);
                }

                this._userTableFormat = _dataStore.CreateUserTableFormat(tableName, lastFile);

                _dataStore.ReadDBDataSet(_userTableFormat);
                var printerRecords = _dataStore.GetDataRecordList(_userTableFormat);

                try
                {
                    foreach (var printer in printers)
                    {
                        // Duplicate check by Mac with the filter Mac = '<value>'. Any match skips
                        // the printer.
                        var printers2 = printerRecords.GetDataRecordCollection(
                              string.Format("{0} = '{1}'",
                              PrinterMetaFixedColumn.Mac,
                              (printer.GetBasicProperty(PrinterMetaFixedColumn.Mac.ToString()))));
                        if (printers2.Count > 0) continue;

                        var record = printerRecords.CreateDataRecord();
                        // Copies each basic property into the new row. A property without a
                        // matching column, or with a bad value, throws from SetDataObject and is
                        // skipped. Only a failing UpdateTime is replaced by the current time.
                        foreach (var item in printer.GetBasicProperty())
                        {
                            try
                            {
                                record.SetDataObject(item.Key, item.Value);
                            }
                            catch (Exception)
                            {
                                if (item.Key.Equals("UpdateTime"))
                                {
                                    record.SetDataObject("UpdateTime", DateTime.Now);
                                }
                            }
                        }
                        // UpdateTime is set last, and always to the current time, whatever the
                        // printer held.
                        record.SetDataObject(PrinterMetaFixedColumn.UpdateTime.ToString(), DateTime.Now);

                        printerRecords.SetDataRecord(record);
                    }


                    _dataStore.WriteDBDataSet(_userTableFormat);
                }
                catch
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Writes the given printers back to PrinterInfo under both locks. Printers whose GetIsSave
        /// is false are skipped, an existing row found by PrinterId is updated in place, and a
        /// printer without a row is inserted. One write covers all of them, and any exception makes
        /// the method return false.
        /// </summary>
        public bool UpdateNewPrinters(List<IPrinter> printers)
        {
            lock (newPrinterLocker)
            lock (mainLock)
            {
                var dataStore = this._dataStore;
                var tableName = PrinterMetaFixedTable.PrinterInfo.ToString();
                var lastFile = GetLastFile(printerTablePath, tableName);

                if (this._userTableFormat != null)
                {
                    dataStore.DeleteUserTableFormat(this._userTableFormat);
                }

                this._userTableFormat = dataStore.CreateUserTableFormat(tableName, lastFile);
                dataStore.ReadDBDataSet(_userTableFormat);
                var printerRecords = dataStore.GetDataRecordList(_userTableFormat);
                try
                {
                    foreach (var printer in printers)
                    {
                        if (!printer.GetIsSave()) continue;
                        // Looks the row up by numeric id, as in PrinterId = 12, with no quotes,
                        // unlike the Mac filter.
                        var dataRec = printerRecords.GetDataRecordCollection(
                                string.Format("{0} = {1}", PrinterMetaFixedColumn.PrinterId,
                                printer.GetPrinterID()));
                        if (dataRec.Count > 0)
                        {
                            foreach (var item in printer.GetBasicProperty())
                            {
                                try
                                {
                                    // Null values are written as empty strings. Unlike the insert
                                    // path, a failing column other than UpdateTime is rethrown.
                                    // The outer catch turns that into false and skips the write.
                                    dataRec[0].SetDataObject(item.Key, item.Value ?? string.Empty);
                                }
                                catch (Exception oex)
                                {
                                    if (item.Key.Equals("UpdateTime"))
                                    {
                                        dataRec[0].SetDataObject("UpdateTime", DateTime.Now);
                                    }
                                    else throw oex;
                                }
                            }

                            // PrinterId is rewritten with the printer's own id after the loop, so
                            // a PrinterId basic property with a different value is overridden.
                            dataRec[0].SetDataObject(PrinterMetaFixedColumn.PrinterId.ToString(), printer.GetPrinterID());
                            dataRec[0].SetDataObject(PrinterMetaFixedColumn.UpdateTime.ToString(), DateTime.Now);
                        }
                        else
                        {
                            // Insert path. The new row's PrinterId comes only from the printer's
                            // basic properties, and failing columns are skipped without notice.
                            var dr = printerRecords.CreateDataRecord();
                            foreach (var item in printer.GetBasicProperty())
                            {
                                try
                                {
                                    dr.SetDataObject(item.Key, item.Value);
                                }
                                catch (Exception)
                                {
                                    if (item.Key.Equals("UpdateTime"))
                                    {
                                        dr.SetDataObject("UpdateTime", DateTime.Now);
                                    }
                                }
                            }

                            dr.SetDataObject(PrinterMetaFixedColumn.UpdateTime.ToString(), DateTime.Now);

                            printerRecords.SetDataRecord(dr);
                        }
                    }

                    dataStore.WriteDBDataSet(_userTableFormat);
                }
                catch
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Inserts one printer unless its Mac already exists. Returns -1 for a duplicate Mac;
        /// otherwise returns PrinterId, read back from the record after the write. In PrinterInfo,
        /// PrinterId is the auto-increment key that CreatePrinterInfoTable defines.
        /// </summary>
        public int AddNewPrinter(Printer printer)
        {
            var dataStore = this._dataStore;
            // The schema file is located before the locks are taken, and the format itself is only
            // swapped inside them.
            var lastFile = GetLastFile(printerTablePath, PrinterMetaFixedTable.PrinterInfo.ToString());
            var tableName = PrinterMetaFixedTable.PrinterInfo.ToString();
            lock (newPrinterLocker)
            lock (mainLock)
            {
                if (this._userTableFormat != null)
                {
                    dataStore.DeleteUserTableFormat(this._userTableFormat);
                }
         
                this._userTableFormat = dataStore.CreateUserTableFormat(tableName, lastFile);

            // The format is captured and used while the locks are still held, so no other thread
            // adding or saving printers can replace _userTableFormat while this method reads and
            // writes it.
            AbstractUserTableFormat writePrinterInfoTableFormat = this._userTableFormat;
            _dataStore.ReadDBDataSet(writePrinterInfoTableFormat);
            IDataRecordList printerRecords = dataStore.GetDataRecordList(writePrinterInfoTableFormat);

            // Duplicate check by Mac, as in AddNewPrinters. Exceptions here are not caught and
            // reach the caller.
            List<IDataRec> dataRec = printerRecords.GetDataRecordCollection(
                string.Format("{0} = '{1}'", PrinterMetaFixedColumn.Mac, printer.GetBasicProperty(PrinterMetaFixedColumn.Mac.ToString())));
            if (dataRec.Count != 0)
                return -1;

            var record = printerRecords.CreateDataRecord();
            foreach (var item in printer.GetBasicProperty())
            {
                try
                {
                    record.SetDataObject(item.Key, item.Value);
                }
                catch (Exception)
                {
                    if (item.Key.Equals("UpdateTime"))
                    {
                        record.SetDataObject("UpdateTime", DateTime.Now);
                    }
                }
            }

            record.SetDataObject(PrinterMetaFixedColumn.UpdateTime.ToString(), DateTime.Now);

            printerRecords.SetDataRecord(record);

            dataStore.WriteDBDataSet(writePrinterInfoTableFormat);

            // Reads PrinterId back from the record after the write and parses its text.
            return int.Parse(record.GetDataObject(PrinterMetaFixedColumn.PrinterId.ToString()).ToString());
            }
        }

        /// <summary>
        /// Inserts one printer into PrinterInfo under both locks, with no duplicate check, and
        /// returns the PrinterId read back from the new record.
        /// </summary>
        public int AddNewAgentPrinter(Printer printer)
        {
            var dataStore = this._dataStore;
            var lastFile = GetLastFile(printerTablePath, PrinterMetaFixedTable.PrinterInfo.ToString());
            var tableName = PrinterMetaFixedTable.PrinterInfo.ToString();

            lock (newPrinterLocker)
            lock (mainLock)
            {
                if (this._userTableFormat != null)
                {
                    dataStore.DeleteUserTableFormat(this._userTableFormat);
                }
               
                this._userTableFormat = dataStore.CreateUserTableFormat(tableName, lastFile);

            AbstractUserTableFormat writePrinterInfoTableFormat = this._userTableFormat;

            _dataStore.ReadDBDataSet(writePrinterInfoTableFormat);
            IDataRecordList printerRecords = dataStore.GetDataRecordList(writePrinterInfoTableFormat);

            printerRecords.GetDataRecordCollection(
                string.Format("{0} = '{1}'", PrinterMetaFixedColumn.SerialNumber, printer.GetBasicProperty(PrinterMetaFixedColumn.SerialNumber.ToString())));

            // Copies the columns as AddNewPrinter does: failing columns are skipped, and
            // UpdateTime ends as the current time.
            var record = printerRecords.CreateDataRecord();
            foreach (var item in printer.GetBasicProperty())
            {
                try
                {
                    record.SetDataObject(item.Key, item.Value);
                }
                catch (Exception)
                {
                    if (item.Key.Equals("UpdateTime"))
                    {
                        record.SetDataObject("UpdateTime", DateTime.Now);
                    }
                }
            }

            record.SetDataObject(PrinterMetaFixedColumn.UpdateTime.ToString(), DateTime.Now);

            printerRecords.SetDataRecord(record);

            dataStore.WriteDBDataSet(writePrinterInfoTableFormat);

            return int.Parse(record.GetDataObject(PrinterMetaFixedColumn.PrinterId.ToString()).ToString());
            }
        }

        /// <summary>
        /// Adds one PrinterGroupMap row with the given name and returns its GroupMapId, the
        /// auto-increment key that CreatePrinterGroupTable defines. It uses a private data store,
        /// so it takes no lock and leaves _userTableFormat alone.
        /// </summary>
        public int AddNewMap(string mapName)
        {
            // GroupMap
            var dataStore = databaseAccessImpl.CreateDataStore();
            var lastFile = GetLastFile(printerTablePath, PrinterMetaFixedTable.PrinterGroupMap.ToString());
            var writeMapTable =
                dataStore.CreateUserTableFormat(PrinterMetaFixedTable.PrinterGroupMap.ToString(), lastFile);
            var mapRecords = dataStore.GetDataRecordList(writeMapTable);
            var dr = mapRecords.CreateDataRecord();
            dr.SetDataObject(PrinterMetaFixedColumn.MapName.ToString(), mapName);
            dr.SetDataObject(PrinterMetaFixedColumn.UpdateTime.ToString(), DateTime.Now);

            mapRecords.SetDataRecord(dr);

            dataStore.WriteDBDataSet(writeMapTable);

            // The id is parsed from the record after WriteDBDataSet.
            return int.Parse(dr.GetDataObject(PrinterMetaFixedColumn.GroupMapId.ToString()).ToString());
        }

        /// <summary>
        /// Appends one PrinterEventAlert row holding the action name and its serialized handler
        /// text. No existing row is looked for, so repeated calls store repeated names, and
        /// Dictionary.Add in GetAlertEventHandlerList throws on a repeated name.
        /// </summary>
        public void AddEvent(string actionname, string inputString)
        {
            var dataStore = databaseAccessImpl.CreateDataStore();
            var lastFile = GetLastFile(printerTablePath, PrinterMetaFixedTable.PrinterEventAlert.ToString());

            var writeEventTable =
                dataStore.CreateUserTableFormat(PrinterMetaFixedTable.PrinterEventAlert.ToString(), lastFile);
            var eventRecords = dataStore.GetDataRecordList(writeEventTable);
            var dr = eventRecords.CreateDataRecord();
            dr.SetDataObject(PrinterMetaFixedColumn.ActionName.ToString(), actionname);
            dr.SetDataObject(PrinterMetaFixedColumn.EventHandler.ToString(), inputString);
            dr.SetDataObject(PrinterMetaFixedColumn.UpdateTime.ToString(), DateTime.Now);
            eventRecords.SetDataRecord(dr);

            dataStore.WriteDBDataSet(writeEventTable);
        }

        /// <summary>
        /// Stores status or supply text on the first PrinterEventAlert row with the given action
        /// name. columnName selects the column: "status" writes Status and "supply" writes Supply.
        /// Any other value, or no matching row, changes nothing, though the table is still written.
        /// </summary>
        public void AddStatus(string actionname, string status, string columnName)
        {
            var dataStore = databaseAccessImpl.CreateDataStore();
            var lastFile = GetLastFile(printerTablePath, PrinterMetaFixedTable.PrinterEventAlert.ToString());

            var writeEventTable =
                dataStore.CreateUserTableFormat(PrinterMetaFixedTable.PrinterEventAlert.ToString(), lastFile);

            dataStore.ReadDBDataSet(writeEventTable);
            var eventRecords = dataStore.GetDataRecordList(writeEventTable);
            var recs = eventRecords.GetDataRecordCollection(
                string.Format("{0} = '{1}'", PrinterMetaFixedColumn.ActionName, actionname));

            if (recs.Count != 0)
            {
                if (columnName == "status")
                    recs[0].SetDataObject(PrinterMetaFixedColumn.Status.ToString(), status);
                else if (columnName == "supply")
                    recs[0].SetDataObject(PrinterMetaFixedColumn.Supply.ToString(), status);
            }

            dataStore.WriteDBDataSet(writeEventTable);

        }

        /// <summary>
        /// Returns through status the text of the named column on the first row for the action, or
        /// null when no row matches. A DBNull cell comes back as an empty string.
        /// </summary>
        public void GetStatus(string actionName, out string status, string columnName)
        {
            var dataStore = databaseAccessImpl.CreateDataStore();
            var lastFile = GetLastFile(printerTablePath, PrinterMetaFixedTable.PrinterEventAlert.ToString());

            var writeEventTable =
                dataStore.CreateUserTableFormat(PrinterMetaFixedTable.PrinterEventAlert.ToString(), lastFile);

            dataStore.ReadDBDataSet(writeEventTable);
            var eventRecords = dataStore.GetDataRecordList(writeEventTable);
            var recs = eventRecords.GetDataRecordCollection(
                string.Format("{0} = '{1}'", PrinterMetaFixedColumn.ActionName, actionName));

            status = null;

            if (recs.Count != 0)
            {
                // columnName is used directly as the column name here, unlike AddStatus, which
                // maps the lower-case words to columns.
                status = recs[0].GetDataObject(columnName).ToString();
            }

            dataStore.WriteDBDataSet(writeEventTable);
        }

        /// <summary>
        /// Rewrites the handler text and UpdateTime on the first row for the action. With no such
        /// row nothing changes, and if several rows share the name only the first is updated.
        /// </summary>
        public void UpdateEvent(string actionname, string inputString)
        {
            var dataStore = databaseAccessImpl.CreateDataStore();
            var lastFile = GetLastFile(printerTablePath, PrinterMetaFixedTable.PrinterEventAlert.ToString());

            var writeEventTable =
                dataStore.CreateUserTableFormat(PrinterMetaFixedTable.PrinterEventAlert.ToString(), lastFile);

            dataStore.ReadDBDataSet(writeEventTable);
            var eventRecords = dataStore.GetDataRecordList(writeEventTable);
            var recs = eventRecords.GetDataRecordCollection(
                string.Format("{0} = '{1}'", PrinterMetaFixedColumn.ActionName, actionname));

            if (recs.Count != 0)
            {
                recs[0].SetDataObject(PrinterMetaFixedColumn.ActionName.ToString(), actionname);
                recs[0].SetDataObject(PrinterMetaFixedColumn.EventHandler.ToString(), inputString);
                recs[0].SetDataObject(PrinterMetaFixedColumn.UpdateTime.ToString(),
                    DateTime.Now);
            }

            dataStore.WriteDBDataSet(writeEventTable);
        }

        /// <summary>
        /// Deletes every row whose ActionName equals the given name, not only the first.
        /// </summary>
        public void DeleteEvent(string actionname)
        {
            var dataStore = databaseAccessImpl.CreateDataStore();
            var lastFile = GetLastFile(printerTablePath, PrinterMetaFixedTable.PrinterEventAlert.ToString());

            var writeEventTable =
                dataStore.CreateUserTableFormat(PrinterMetaFixedTable.PrinterEventAlert.ToString(), lastFile);

            dataStore.ReadDBDataSet(writeEventTable);
            var eventRecords = dataStore.GetDataRecordList(writeEventTable);
            var recs = eventRecords.GetDataRecordCollection(
                string.Format("{0} = '{1}'", PrinterMetaFixedColumn.ActionName, actionname));

            if (recs.Count != 0)
            {
                eventRecords.Delete(recs);
            }

            dataStore.WriteDBDataSet(writeEventTable);
        }

        /// <summary>
        /// Upserts the printer's basic properties into PrinterInfo under mainLock: it updates the
        /// row with the printer's id, or inserts one if none exists, then writes the table. On
        /// update, a failing column other than UpdateTime is rethrown to the caller before anything
        /// is written. On insert, failing columns are skipped.
        /// </summary>
        public void SavePrinterBasicProperty(Printer printer)
        {

            lock (mainLock)
            {
                var dataStore = this._dataStore;
                var tableName = PrinterMetaFixedTable.PrinterInfo.ToString();
                var lastFile = GetLastFile(printerTablePath, tableName);

                // Swaps the shared format as the add methods do, but holds only mainLock, like the
                // other save methods.
                if (this._userTableFormat != null)
                {
                    dataStore.DeleteUserTableFormat(this._userTableFormat);
                }
                this._userTableFormat = dataStore.CreateUserTableFormat(tableName, lastFile);

                dataStore.ReadDBDataSet(this._userTableFormat);
                var printerRecords = dataStore.GetDataRecordList(this._userTableFormat);
                var dataRec = printerRecords.GetDataRecordCollection(
                     string.Format("{0} = {1}", PrinterMetaFixedColumn.PrinterId.ToString(), printer.GetPrinterID()));
                if (dataRec.Count > 0)
                {
                    foreach (var item in printer.GetBasicProperty())
                    {
                        try
                        {
                            dataRec[0].SetDataObject(item.Key, item.Value);
                        }
                        catch (Exception exc)
                        {
                            if (item.Key.Equals("UpdateTime"))
                            {
                                dataRec[0].SetDataObject("UpdateTime", DateTime.Now);
                            }
                            else throw exc;
                        }
                    }

                    dataRec[0].SetDataObject(PrinterMetaFixedColumn.PrinterId.ToString(), printer.GetPrinterID());
                    dataRec[0].SetDataObject(PrinterMetaFixedColumn.UpdateTime.ToString(), DateTime.Now);
                    
                    try
                    {
                        // The in-memory UpdateTime is refreshed to match the row. Any exception
                        // from the setter is ignored, so the table write still happens.
                        printer.UpdateTime = DateTime.Now;
                    }
                    catch 
                    {
                    }                   
                }
                else
                {
                    var record = printerRecords.CreateDataRecord();
                    foreach (var item in printer.GetBasicProperty())
                    {
                        try
                        {
                            record.SetDataObject(item.Key, item.Value);
                        }
                        catch (Exception)
                        {
                            if (item.Key.Equals("UpdateTime"))
                            {
                                record.SetDataObject("UpdateTime", DateTime.Now);
                            }
                        }
                    }
                    // The insert path sets PrinterId explicitly to the printer's id after copying
                    // the properties.
                    record.SetDataObject(PrinterMetaFixedColumn.PrinterId.ToString(), printer.GetPrinterID());
                    record.SetDataObject(PrinterMetaFixedColumn.UpdateTime.ToString(), DateTime.Now);

                    printerRecords.SetDataRecord(record);
                    var now = DateTime.Now;
                    try
                    {
                        printer.UpdateTime = now;
                    }
                    catch
                    {
                    }
                }

                // One write at the end covers both the update branch and the insert branch.
                dataStore.WriteDBDataSet(this._userTableFormat);
            }
        }

        /// <summary>
        /// Holds mainLock, swaps the shared format to PrinterInfo and reads the table before
        /// looking up the printer's row by PrinterId. A failing setter on the in-memory printer is
        /// written to the Refresh_task_trace log instead of being ignored.
        /// </summary>
        public void SavePrinterBasicPropertys(Printer printer)
        {

            lock (mainLock)
            {
                var dataStore = this._dataStore;
                var tableName = PrinterMetaFixedTable.PrinterInfo.ToString();
                var lastFile = GetLastFile(printerTablePath, tableName);

                if (this._userTableFormat != null)
                {
                    dataStore.DeleteUserTableFormat(this._userTableFormat);
                }

                this._userTableFormat = dataStore.CreateUserTableFormat(tableName, lastFile);

                dataStore.ReadDBDataSet(this._userTableFormat);
                var printerRecords = dataStore.GetDataRecordList(this._userTableFormat);
                var dataRec = printerRecords.GetDataRecordCollection(
                     string.Format("{0} = {1}", PrinterMetaFixedColumn.PrinterId.ToString(), printer.GetPrinterID()));
                // Unlike SavePrinterBasicProperty, this variant only updates an existing row, and
                // a missing printer is only logged. The updated row is written back at once.
                if (dataRec.Count > 0)
                {
                    foreach (var item in printer.GetBasicProperty())
                    {
                        try
                        {
                            dataRec[0].SetDataObject(item.Key, item.Value);
                        }
                        catch (Exception exc)
                        {
                            // A failing column other than UpdateTime is rethrown here, leaving the
                            // lock with nothing written.
                            if (item.Key.Equals("UpdateTime"))
                            {
                                dataRec[0].SetDataObject("UpdateTime", DateTime.Now);
                            }
                            else throw exc;
                        }
                    }

                    dataRec[0].SetDataObject(PrinterMetaFixedColumn.PrinterId.ToString(), printer.GetPrinterID());
                    dataRec[0].SetDataObject(PrinterMetaFixedColumn.UpdateTime.ToString(), DateTime.Now);

                    try
                    {
                        printer.UpdateTime = DateTime.Now;
                    }
                    catch (Exception ex)
                    {
                        // some printers cause an exception when writing their printer properties; log it and let the refresh continue with the remaining printers
                        Ralmevex.Valronia.Biz.SystemMonitor.Log.WriteLogByTime("Refresh_task_trace", "SavePrinterBasicPropertys", ex.Message);
                    }
                    dataStore.WriteDBDataSet(this._userTableFormat);
                } else {
                        Ralmevex.Valronia.Biz.SystemMonitor.Log.WriteLog("Refresh_task_trace", "SavePrinterBasicPropertys", @"Can not find printer..........");
                    }
                
            }
        }

        /// <summary>
        /// Writes one column of one printer. On an existing row it sets that column, PrinterId and
        /// UpdateTime. With no row, it inserts one that holds only that column, PrinterId and
        /// UpdateTime.
        /// </summary>
        public void SavePrinterBasicProperty(IPrinter printer, KeyValuePair<string, string> property)
        {
            var dataStore = this._dataStore;
            var tableName = PrinterMetaFixedTable.PrinterInfo.ToString();
            var lastFile = GetLastFile(printerTablePath, tableName);

            // The format swap, the read, the change and the write below all run under the lock,
            // so no other thread can replace the format in between.
            lock (mainLock)
            {
                if (this._userTableFormat != null)
                {
                    dataStore.DeleteUserTableFormat(this._userTableFormat);
                }

                this._userTableFormat = dataStore.CreateUserTableFormat(tableName, lastFile);
            AbstractUserTableFormat writePrinterInfoTableFormat = this._userTableFormat;

            dataStore.ReadDBDataSet(writePrinterInfoTableFormat);
            var printerRecords = dataStore.GetDataRecordList(writePrinterInfoTableFormat);
            var dataRec = printerRecords.GetDataRecordCollection(
                 string.Format("{0} = {1}", PrinterMetaFixedColumn.PrinterId.ToString(), printer.GetPrinterID()));
            if (dataRec.Count > 0)
            {
                try
                {
                    try
                    {
                        // A failing set of any column other than UpdateTime is swallowed here. An
                        // unknown key therefore leaves the row with only PrinterId and UpdateTime
                        // changed, and the outer catch only sees a failure of the UpdateTime
                        // fallback itself.
                        dataRec[0].SetDataObject(property.Key, property.Value);
                    }
                    catch (Exception)
                    {
                        if (property.Key.Equals("UpdateTime"))
                        {
                            dataRec[0].SetDataObject("UpdateTime", DateTime.Now);
                        }
                    }
                }
                catch (Exception exc)
                {
                    throw exc;
                }

                dataRec[0].SetDataObject(PrinterMetaFixedColumn.PrinterId.ToString(), printer.GetPrinterID());
                dataRec[0].SetDataObject(PrinterMetaFixedColumn.UpdateTime.ToString(), DateTime.Now);

                // The cast needs a concrete Printer. Any other IPrinter throws
                // InvalidCastException, which is swallowed like setter errors.
                try
                {
                    ((Printer)printer).UpdateTime = DateTime.Now;
                }
                catch
                {
                }

            }
            else
            {
                var record = printerRecords.CreateDataRecord();
                try
                {
                    record.SetDataObject(property.Key, property.Value);
                }
                catch (Exception)
                {
                    if (property.Key.Equals("UpdateTime"))
                    {
                        record.SetDataObject("UpdateTime", DateTime.Now);
                    }
                }
                record.SetDataObject(PrinterMetaFixedColumn.PrinterId.ToString(), printer.GetPrinterID());
                record.SetDataObject(PrinterMetaFixedColumn.UpdateTime.ToString(), DateTime.Now);

                printerRecords.SetDataRecord(record);
            }

            dataStore.WriteDBDataSet(writePrinterInfoTableFormat);
            }
        }

        /// <summary>
        /// Records property values for one printer. Each list in allProperties becomes a new row in
        /// the propertyInfoName history table, and newProperties is upserted into that type's
        /// TheNew table as the latest values. A null or empty allProperties returns before anything
        /// is touched, including the TheNew table.
        /// </summary>
        public void SavePrinter(string propertyInfoName, int printerId,
            List<List<IPrinterProperty>> allProperties, List<IPrinterProperty> newProperties)
        {
            try
            {
                if (allProperties == null || allProperties.Count == 0) return;

                try
                {
                    // Refreshes the cached printer's UpdateTime first. A printer that is missing
                    // or is not a Printer makes this throw, and the empty catch lets the save go
                    // on.
                    var factory = PrinterFactory.GetInstance();
                    var component = factory.GetComponent();
                    var printer2 = component.GetPrinter(printerId) as Printer;
                    printer2.UpdateTime = DateTime.Now;

                }
                catch
                {
                }

                // History rows and the TheNew row are stamped with two separate DateTime.Now
                // readings, so their UpdateTime values can differ slightly.
                DoSavePrinterPropety(propertyInfoName, printerId, allProperties, DateTime.Now);

                DoSavePrinterPropetyNew(propertyInfoName, printerId, newProperties, DateTime.Now);

            }
            catch
            {
                // Any failure in either save becomes a GaiaException naming the property type: a
                // propertyInfoName of Foo gives "Save Foo Error".
                throw new GaiaException(string.Format("Save {0} Error", propertyInfoName),
                       GaiaError.DatabaseError, GaiaLevel.Error);
            }
        }

        public void SavePrinters(List<IPrinter> printers)
        {

        }

        /// <summary>
        /// Upserts the latest values for one printer into the TheNew table of the property type,
        /// under mainLock. With no row for the printer it adds one; otherwise the first existing
        /// row is overwritten. The schema file comes from GetLastFile with the TheNew suffix, which
        /// looks in the base type's folder.
        /// </summary>
        private void DoSavePrinterPropetyNew(string propertyInfoName, int printerId,
            IEnumerable<IPrinterProperty> propertys, DateTime now)
        {
            lock (mainLock)
            {
                var dataStore = this._dataStore;
                var lastFile = GetLastFile(printerTablePath, propertyInfoName + "TheNew");
                var theInfoTableName = propertyInfoName;
                if (this._userTableFormat != null)
                {
                    dataStore.DeleteUserTableFormat(this._userTableFormat);
                }

                this._userTableFormat = dataStore.CreateUserTableFormat(theInfoTableName, lastFile);


                AbstractUserTableFormat writeUserModelInfoTableFormat = this._userTableFormat;
                dataStore.ReadDBDataSet(writeUserModelInfoTableFormat);
                var userModelInfoRecords = dataStore.GetDataRecordList(writeUserModelInfoTableFormat);
                var dataRec = userModelInfoRecords.GetDataRecordCollection(string.Format("{0} = {1}", PrinterMetaFixedColumn.PrinterId, printerId));

                if (dataRec.Count == 0)
                {
                    // The overload below wraps the single property list in a one-element list, so
                    // exactly one row is created.
                    DoSavePrinterDataToDataBase(userModelInfoRecords, printerId, propertys, dataStore,
                        writeUserModelInfoTableFormat, now);

                    dataStore.WriteDBDataSet(writeUserModelInfoTableFormat);
                }
                else
                {
                    // Only dataRec[0] is updated. Any further rows for the same printer are left
                    // as they are.
                    DoUpdatePrinterDataToDataBase(dataRec[0], printerId, propertys, dataStore, writeUserModelInfoTableFormat, now);

                    dataStore.WriteDBDataSet(writeUserModelInfoTableFormat);
                }
            }
        }

        /// <summary>
        /// Wraps one property list so the general overload inserts exactly one row.
        /// </summary>
        private void DoSavePrinterDataToDataBase(IDataRecordList recordList, int printerId, IEnumerable<IPrinterProperty> propertys,
            IDataStore dataStore, AbstractUserTableFormat writeTable, DateTime now)
        {
            DoSavePrinterDataToDataBase(recordList, printerId, new List<IEnumerable<IPrinterProperty>> { propertys }, dataStore, writeTable, now);
        }

        /// <summary>
        /// Appends one history row per inner list to the propertyInfoName table under mainLock. The
        /// record list is taken from the new format without ReadDBDataSet, filled, and then
        /// written.
        /// </summary>
        private void DoSavePrinterPropety(string propertyInfoName, int printerId,
            IEnumerable<IEnumerable<IPrinterProperty>> propertys, DateTime now)
        {
            lock (mainLock)
            {
                var dataStore = this._dataStore;
                var lastFile = GetLastFile(printerTablePath, propertyInfoName);
                var theInfoTableName = propertyInfoName;
                if (this._userTableFormat != null)
                {
                    dataStore.DeleteUserTableFormat(this._userTableFormat);
                }

                this._userTableFormat = dataStore.CreateUserTableFormat(theInfoTableName, lastFile);


                AbstractUserTableFormat writeUserModelInfoTableFormat = this._userTableFormat;
                var userModelInfoRecords = dataStore.GetDataRecordList(writeUserModelInfoTableFormat);
                DoSavePrinterDataToDataBase(userModelInfoRecords, printerId, propertys, dataStore,
                        writeUserModelInfoTableFormat, now);
                dataStore.WriteDBDataSet(writeUserModelInfoTableFormat);
            }
        }

        private void DoSavePrintersPropety(List<IPrinter> printers, string propertyInfoName, int printerId,
            IEnumerable<IEnumerable<IPrinterProperty>> propertys, DateTime now)
        {
            var dataStore = this._dataStore;
            var lastFile = GetLastFile(printerTablePath, propertyInfoName);
            var theInfoTableName = propertyInfoName;
            if (this._userTableFormat != null)
            {
                dataStore.DeleteUserTableFormat(this._userTableFormat);
            }

            this._userTableFormat = dataStore.CreateUserTableFormat(theInfoTableName, lastFile);

            foreach (var printer in printers)
            {
                var userModelInfoRecords = dataStore.GetDataRecordList(this._userTableFormat);

                DoSavePrinterDataToDataBase(userModelInfoRecords, printer.GetPrinterID(), propertys, dataStore,
                    this._userTableFormat, now);
            }

            dataStore.WriteDBDataSet(this._userTableFormat);
        }

        /// <summary>
        /// Overwrites one existing row from a property list. Each property name is used as the
        /// column name. Failing columns are skipped, except that a failing UpdateTime gets the
        /// current time. Finally PrinterId and UpdateTime are forced to printerId and now.
        /// </summary>
        internal void DoUpdatePrinterDataToDataBase(IDataRec data, int printerId, IEnumerable<IPrinterProperty> propertys,
           IDataStore dataStore, AbstractUserTableFormat writeTable, DateTime now)
        {
            foreach (var item in propertys)
            {
                try
                {
                    data.SetDataObject(item.GetName(), item.GetValue());
                }
                catch (Exception)
                {
                    if (item.GetName().Equals("UpdateTime"))
                    {
                        data.SetDataObject("UpdateTime", DateTime.Now);
                    }
                }
            }

            data.SetDataObject(PrinterMetaFixedColumn.PrinterId.ToString(), printerId);
            data.SetDataObject(PrinterMetaFixedColumn.UpdateTime.ToString(), now);
        }

        /// <summary>
        /// Creates one row per inner list, copies each property by name, then forces PrinterId and
        /// UpdateTime. Two inner lists for printer 7 add two rows, both with PrinterId 7 and the
        /// same now.
        /// </summary>
        internal void DoSavePrinterDataToDataBase(IDataRecordList recordList, int printerId,
           IEnumerable<IEnumerable<IPrinterProperty>> properties, IDataStore dataStore, AbstractUserTableFormat writeTable, DateTime now)
        {
            foreach (var property in properties)
            {
                var record = recordList.CreateDataRecord();
                foreach (var item in property)
                {
                    try
                    {
                        record.SetDataObject(item.GetName(), item.GetValue());
                    }
                    catch (Exception)
                    {
                        if (item.GetName().Equals("UpdateTime"))
                        {
                            record.SetDataObject("UpdateTime", DateTime.Now);
                        }
                    }
                }

                record.SetDataObject(PrinterMetaFixedColumn.PrinterId.ToString(), printerId);
                record.SetDataObject(PrinterMetaFixedColumn.UpdateTime.ToString(), now);
                recordList.SetDataRecord(record);
            }
        }

        /// <summary>
        /// Inserts a PrinterGroupInfo row from the group's property dictionary and returns the
        /// GroupId read back after the write. GroupId is the auto-increment key from
        /// CreatePrinterGroupTable. Properties with null values are not set.
        /// </summary>
        public int AddNewPrinterGroup(PrinterGroup group)
        {
            // Printer Group
            var dataStore = databaseAccessImpl.CreateDataStore();
            var lastFile = GetLastFile(printerTablePath, PrinterMetaFixedTable.PrinterGroupInfo.ToString());
            var writeGroupTable =
                dataStore.CreateUserTableFormat(PrinterMetaFixedTable.PrinterGroupInfo.ToString(), lastFile);
            var groupRecords = dataStore.GetDataRecordList(writeGroupTable);
            var dr = groupRecords.CreateDataRecord();
            var properties = group.GetProperty();

            foreach (var property in properties.Where(property => property.Value != null))
            {
                try
                {
                    dr.SetDataObject(property.Key, property.Value);
                }
                catch (Exception)
                {
                    if (property.Key.Equals("UpdateTime"))
                    {
                        dr.SetDataObject("UpdateTime", DateTime.Now);
                    }
                }
            }

            dr.SetDataObject(PrinterMetaFixedColumn.UpdateTime.ToString(), DateTime.Now);
            groupRecords.SetDataRecord(dr);
            dataStore.WriteDBDataSet(writeGroupTable);

            return int.Parse(dr.GetDataObject(PrinterMetaFixedColumn.GroupId.ToString()).ToString());
        }

        /// <summary>
        /// Updates the first PrinterGroupInfo row with the given GroupId, or inserts a new row when
        /// none exists, then writes the table. Null values are skipped on update but not on insert.
        /// </summary>
        public void SaveGroup(int groupId, Dictionary<string, string> properties)
        {
            var dataStore = databaseAccessImpl.CreateDataStore();
            var lastFile = GetLastFile(printerTablePath, PrinterMetaFixedTable.PrinterGroupInfo.ToString());
            var writeGroupTable =
                dataStore.CreateUserTableFormat(PrinterMetaFixedTable.PrinterGroupInfo.ToString(), lastFile);
            // Unlike AddNewPrinterGroup, this reads the table first so the existing row can be
            // found.
            dataStore.ReadDBDataSet(writeGroupTable);
            var groupRecords = dataStore.GetDataRecordList(writeGroupTable);

            var groups = groupRecords.GetDataRecordCollection(
                string.Format("{0} = {1}", PrinterMetaFixedColumn.GroupId, groupId));

            if (groups.Count > 0)
            {
                foreach (var property in properties.Where(property => property.Value != null))
                {
                    // The Map column is handled separately. An empty string clears it to DBNull,
                    // which InitPrinterGroups later reads as no map; any other text is stored as
                    // given.
                    if (property.Key == PrinterMetaFixedColumn.Map.ToString())
                    {
                        if (string.IsNullOrEmpty(property.Value))
                        {
                            groups[0].SetDataObject(property.Key, DBNull.Value);
                        }
                        else
                        {
                            groups[0].SetDataObject(property.Key, property.Value);
                        }
                    }
                    else
                    {
                        try
                        {
                            groups[0].SetDataObject(property.Key, property.Value);
                        }
                        catch (Exception)
                        {
                            if (property.Key.Equals("UpdateTime"))
                            {
                                groups[0].SetDataObject("UpdateTime", DateTime.Now);
                            }
                        }
                    }
                }
            }
            else
            {
                // Insert path. Every property is copied and failing columns are skipped.
                // UpdateTime is set only if the dictionary itself carries it.
                var dr = groupRecords.CreateDataRecord();

                foreach (var property in properties)
                {
                    try
                    {
                        dr.SetDataObject(property.Key, property.Value);
                    }
                    catch (Exception)
                    {
                        if (property.Key.Equals("UpdateTime"))
                        {
                            dr.SetDataObject("UpdateTime", DateTime.Now);
                        }
                    }
                }
                groupRecords.SetDataRecord(dr);
            }

            dataStore.WriteDBDataSet(writeGroupTable);

        }

        /// <summary>
        /// Saves the map's name first, then rebuilds its printer positions. The two steps use
        /// separate data stores and separate writes.
        /// </summary>
        public void SavePrinterGroupMap(Common.Printer.PrinterGroupMap map)
        {
            // PrinterGroupMap
            SaveMapToMapTable(map);
            SaveMapToMapRelationTable(map);
        }

        /// <summary>
        /// Replaces all position rows of the map. Every existing row with its GroupMapId is deleted
        /// and written out through DeleteRecordList, then one row per printer point is added with
        /// the printer id, X and Y. A map with 3 points gets 3 new rows for its id.
        /// </summary>
        private void SaveMapToMapRelationTable(Common.Printer.PrinterGroupMap map)
        {
            DeleteRecordList(PrinterMetaFixedTable.PrinterGroupMapRelationInfo.ToString()
                , string.Format("{0} = {1}", PrinterMetaFixedColumn.GroupMapId, map.MapId));
            var dataStore = databaseAccessImpl.CreateDataStore();
            var lastFile = GetLastFile(printerTablePath, PrinterMetaFixedTable.PrinterGroupMapRelationInfo.ToString());
            var tableFormat =
                dataStore.CreateUserTableFormat(PrinterMetaFixedTable.PrinterGroupMapRelationInfo.ToString(), lastFile);
            var recordList = dataStore.GetDataRecordList(tableFormat);

            foreach (var point in map.PrinterPoints)
            {
                var record = recordList.CreateDataRecord();
                record.SetDataObject(PrinterMetaFixedColumn.GroupMapId.ToString(), map.MapId);
                record.SetDataObject(PrinterMetaFixedColumn.PrinterId.ToString(), point.Key.GetPrinterID());
                record.SetDataObject(PrinterMetaFixedColumn.X.ToString(), point.Value.X);
                record.SetDataObject(PrinterMetaFixedColumn.Y.ToString(), point.Value.Y);
                record.SetDataObject(PrinterMetaFixedColumn.UpdateTime.ToString(), DateTime.Now);
                recordList.SetDataRecord(record);
            }
            dataStore.WriteDBDataSet(tableFormat);
        }

        /// <summary>
        /// Renames an existing map and stamps its UpdateTime. A map id without a row changes
        /// nothing, and the table is still written.
        /// </summary>
        private void SaveMapToMapTable(Common.Printer.PrinterGroupMap map)
        {
            var dataStore = databaseAccessImpl.CreateDataStore();
            var lastFile = GetLastFile(printerTablePath, PrinterMetaFixedTable.PrinterGroupMap.ToString());
            var tableFormat = dataStore.CreateUserTableFormat(PrinterMetaFixedTable.PrinterGroupMap.ToString(), lastFile);
            dataStore.ReadDBDataSet(tableFormat);
            var recordList = dataStore.GetDataRecordList(tableFormat);
            var mapRecords = recordList.GetDataRecordCollection(
                string.Format("{0} = {1}",
                    PrinterMetaFixedColumn.GroupMapId, map.MapId));
            if (mapRecords.Count > 0)
            {
                mapRecords[0].SetDataObject(PrinterMetaFixedColumn.MapName.ToString(), map.Name);
                mapRecords[0].SetDataObject(PrinterMetaFixedColumn.UpdateTime.ToString(), DateTime.Now);
            }
            dataStore.WriteDBDataSet(tableFormat);
        }

        /// <summary>
        /// Appends one group-to-printer link row. No existing pair is looked for, so a repeated
        /// call stores the pair twice.
        /// </summary>
        public void AddPrinterToPrinterGroup(int groupId, Common.Printer.IPrinter printer)
        {
            var dataStore = databaseAccessImpl.CreateDataStore();
            var lastFile = GetLastFile(printerTablePath, PrinterMetaFixedTable.PrinterGroupRelationInfo.ToString());
            var tableFormat =
                dataStore.CreateUserTableFormat(PrinterMetaFixedTable.PrinterGroupRelationInfo.ToString(), lastFile);
            var recordList = dataStore.GetDataRecordList(tableFormat);
            var record = recordList.CreateDataRecord();
            record.SetDataObject(PrinterMetaFixedColumn.GroupId.ToString(), groupId);
            record.SetDataObject(PrinterMetaFixedColumn.PrinterId.ToString(), printer.GetPrinterID());
            record.SetDataObject(PrinterMetaFixedColumn.UpdateTime.ToString(), DateTime.Now);
            recordList.SetDataRecord(record);
            dataStore.WriteDBDataSet(tableFormat);
        }

        /// <summary>
        /// Appends one parent-to-subgroup link row. Like AddPrinterToPrinterGroup, it does not look
        /// for an existing pair.
        /// </summary>
        public void AddSubGroup(int groupId, Common.Printer.IPrinterGroup subGroup)
        {
            var dataStore = databaseAccessImpl.CreateDataStore();
            var lastFile = GetLastFile(printerTablePath, PrinterMetaFixedTable.SubGroupRelationInfo.ToString());
            var tableFormat =
                dataStore.CreateUserTableFormat(PrinterMetaFixedTable.SubGroupRelationInfo.ToString(), lastFile);
            var recordList = dataStore.GetDataRecordList(tableFormat);
            var record = recordList.CreateDataRecord();
            record.SetDataObject(PrinterMetaFixedColumn.GroupId.ToString(), groupId);
            record.SetDataObject(PrinterMetaFixedColumn.SubGroupId.ToString(), subGroup.GetGroupId());
            record.SetDataObject(PrinterMetaFixedColumn.UpdateTime.ToString(), DateTime.Now);
            recordList.SetDataRecord(record);
            dataStore.WriteDBDataSet(tableFormat);
        }

        /// <summary>
        /// Reads a whole table into a new data store and returns its record list. Each call creates
        /// its own store, so it does not touch _dataStore or its formats.
        /// </summary>
        public IDataRecordList GetAllRecordList(string tableName)
        {
            var dataStore = databaseAccessImpl.CreateDataStore();
            var lastFile = GetLastFile(printerTablePath, tableName);
            var tableFormat = dataStore.CreateUserTableFormat(tableName, lastFile);
            dataStore.ReadDBDataSet(tableFormat);
            return dataStore.GetDataRecordList(tableFormat);
        }

        /// <summary>
        /// Reads the table as the one-argument form does, then filters and sorts with the given
        /// filter and sort strings.
        /// </summary>
        public List<IDataRec> GetAllRecordList(string tableName, string condition, string sort)
        {
            var dataStore = databaseAccessImpl.CreateDataStore();
            var lastFile = GetLastFile(printerTablePath, tableName);
            var tableFormat = dataStore.CreateUserTableFormat(tableName, lastFile);
            dataStore.ReadDBDataSet(tableFormat);
            var recordList = dataStore.GetDataRecordList(tableFormat);
            return recordList.GetDataRecordCollection(condition, sort);
        }

        /// <summary>
        /// Deletes the rows that match the filter from a table and writes the table. When nothing
        /// matches, nothing is written.
        /// </summary>
        public void DeleteRecordList(string tableName, string condition)
        {
            var dataStore = databaseAccessImpl.CreateDataStore();
            var lastFile = GetLastFile(printerTablePath, tableName);
            var tableFormat = dataStore.CreateUserTableFormat(tableName, lastFile);
            dataStore.ReadDBDataSet(tableFormat);
            var recordList = dataStore.GetDataRecordList(tableFormat);
            var recordCollection = recordList.GetDataRecordCollection(condition);
            if (recordCollection.Count > 0)
            {
                recordList.Delete(recordCollection);
                dataStore.WriteDBDataSet(tableFormat);
            }
        }

        // for create ms table 
        public void InitializeTables()
        {
            // Rebuilds every schema; each CreateTable call clears the table's folder before
            // writing a new schema file. Per-type tables come first, then groups and maps, printer
            // info, alert events, the two link tables and the job-log tables.
            CreateRelationShipTable();
            CreatePrinterGroupTable();
            CreatePrinterInfoTable();
            CreateEvengAlertTable();
            CreatePrinterGroupRelationInfoTable();
            CreateSubGroupRelationInfoTable();

            CreatePrinterJobTable();
            CreatePrinterFxJobTable();
        }

        //Create job log table
        private static void CreatePrinterJobTable()
        {
            // Creating the job-log table is left to the parser, which holds that table's column
            // list.
            var printerFxJobLogParser = PrinterJobLogParser.GetInstance();

            printerFxJobLogParser.CreatePJLTable();
        }

        //Create FX Job Log Table
        private static void CreatePrinterFxJobTable()
        {
            // The FX job-log parser builds its own table the same way.
            var printerFxJobLogParser = PrinterFxJobLogParser.GetInstance();

            printerFxJobLogParser.CreatePJLTable();
        }

        /// <summary>
        /// Link table with no id column. idName is null, so GroupId and PrinterId are both plain
        /// nullable int columns next to UpdateTime.
        /// </summary>
        private void CreatePrinterGroupRelationInfoTable()
        {
            var dic = new Dictionary<string, PrinterMetaType>
                          {
                              { PrinterMetaFixedColumn.GroupId.ToString(), PrinterMetaType.Int },
                            { PrinterMetaFixedColumn.PrinterId.ToString(), PrinterMetaType.Int }
                          };
            CreateTable(PrinterMetaFixedTable.PrinterGroupRelationInfo.ToString(), dic, null);
        }

        /// <summary>
        /// Same layout as the group-printer link table, with SubGroupId in place of PrinterId.
        /// </summary>
        private void CreateSubGroupRelationInfoTable()
        {
            var dic = new Dictionary<string, PrinterMetaType>
                          {
                              { PrinterMetaFixedColumn.GroupId.ToString(), PrinterMetaType.Int },
                            { PrinterMetaFixedColumn.SubGroupId.ToString(), PrinterMetaType.Int }
                          };
            CreateTable(PrinterMetaFixedTable.SubGroupRelationInfo.ToString(), dic, null);
        }

        /// <summary>
        /// ActionName is a 255-character text column. The handler text, Status and Supply use the
        /// MaxVarChar setting of -1 in CreateLogTable. There is no id column.
        /// </summary>
        private void CreateEvengAlertTable()
        {
            var dic = new Dictionary<string, PrinterMetaType>
                          {
                              { PrinterMetaFixedColumn.ActionName.ToString(), PrinterMetaType.VarChar },
                              { PrinterMetaFixedColumn.EventHandler.ToString(), PrinterMetaType.MaxVarChar },
                              { PrinterMetaFixedColumn.Status.ToString(), PrinterMetaType.MaxVarChar },
                              { PrinterMetaFixedColumn.Supply.ToString(), PrinterMetaType.MaxVarChar }
                          };
            CreateTable(PrinterMetaFixedTable.PrinterEventAlert.ToString(), dic, null);
        }

        /// <summary>
        /// PrinterInfo takes its columns from the info meta parser. It gets PrinterId as an
        /// auto-increment primary key starting at 1, which AddNewPrinter and AddNewAgentPrinter
        /// return.
        /// </summary>
        private void CreatePrinterInfoTable()
        {
            var dic = PrinterInfoMetaParser.GetInstance().GetColumns();
            CreateTable(PrinterMetaFixedTable.PrinterInfo.ToString(), dic,
                PrinterMetaFixedColumn.PrinterId.ToString(), true);
        }

        /// <summary>
        /// Returns the rows of one printer in a property table, optionally limited to a time range
        /// on the given column. Each row becomes a list with one PrinterProperty per column,
        /// holding the cell's text and the row's UpdateTime. The whole table is read before
        /// filtering.
        /// </summary>
        public List<List<IPrinterProperty>> GetPrinterPropertys(string propertyInfoName, DateTime? fromDate,
            DateTime? endDate, int printerId, string column)
        {
            var recordList = GetAllRecordList(propertyInfoName);
            var timeCondition = CreateDBTimeStr(fromDate, endDate, column);

            // CreateDBTimeStr returns an empty string when neither bound is set, so the printer
            // term then needs no leading "and". With only fromDate set on UpdateTime for printer
            // 4, the filter is UpdateTime>='<from>' and PrinterId=4.
            if (timeCondition == string.Empty)
            {
                timeCondition += string.Format(" PrinterId={0} ", printerId);
            }
            else
            {
                timeCondition += string.Format(" and PrinterId={0} ", printerId);
            }

            var recordCollection = recordList.GetDataRecordCollection(timeCondition);

            var list = new List<List<IPrinterProperty>>();

            // The key list includes PrinterId and UpdateTime, so each row's list also carries
            // those two as properties.
            var keys = recordList.GetDataObjectKey();

            // 所有的数据，根据 printer id，策划时间和结束
            foreach (var dataRec in recordCollection)
            {
                var temp = new List<IPrinterProperty>();
                // 每行数据里的数据
                foreach (var key in keys)
                {
                    var property = new PrinterProperty(key);
                    property.SetValue(dataRec.GetDataObject(key).ToString());
                    // Every property of the row gets the row's UpdateTime. The cast throws if that
                    // cell is not a DateTime.
                    property.SetUpdateTime((DateTime)dataRec.GetDataObject(PrinterMetaFixedColumn.UpdateTime.ToString()));
                    temp.Add(property);
                }

                list.Add(temp);
            }

            return list;
        }

        /// <summary>
        /// Deletes records.
        /// </summary>
        /// <param name="propertyInfoName">Type of info to be deleted.</param>
        /// <param name="printerId">PrinterId of the printer for which the data is to be deleted.</param>
        public void DeletePrinterPropertysTheNew(string propertyInfoName, int printerId)
        {
            // Works on a private data store and takes no lock.
            var dataStore = this.databaseAccessImpl.CreateDataStore();

            // Adds the suffix when it is missing, so both Foo and FooTheNew target FooTheNew.
            if (!(propertyInfoName.Contains("TheNew")))
            {
                propertyInfoName += "TheNew";
            }

            // GetLastFileTheNew strips the suffix to find the folder but matches the file name
            // with it, so it finds FooTheNew's schema file in Foo's folder.
            var lastFile = GetLastFileTheNew(this.printerTablePath, propertyInfoName);
            var tableFormat = dataStore.CreateUserTableFormat(propertyInfoName, lastFile);
            dataStore.ReadDBDataSet(tableFormat);
            var recordList = dataStore.GetDataRecordList(tableFormat);

            // only consider the printer id needed
            var timeCondition = string.Format(" PrinterId={0} ", printerId);

            var recordCollection = recordList.GetDataRecordCollection(timeCondition);
            if (recordCollection.Count > 0)
            {
                recordList.Delete(recordCollection);
                dataStore.WriteDBDataSet(tableFormat);
            }
        }

        /// <summary>
        /// Deletes records.
        /// </summary>
        /// <param name="propertyInfoName">Type of info to be deleted.</param>
        /// <param name="printerId">PrinterId of the printer for which the data is to be deleted.</param>
        public void DeletePrinterPropertys(string propertyInfoName, DateTime? fromDate, DateTime? endDate, int printerId, string column)
        {
            // Deletes one printer's rows from a property table within an optional time range on
            // the given column. With no bounds, every row of the printer is deleted. It uses a
            // private data store and no lock.
            var dataStore = this.databaseAccessImpl.CreateDataStore();
            var lastFile = GetLastFile(printerTablePath, propertyInfoName);
            var tableFormat = dataStore.CreateUserTableFormat(propertyInfoName, lastFile);
            dataStore.ReadDBDataSet(tableFormat);
            var recordList = dataStore.GetDataRecordList(tableFormat);
            var timeCondition = CreateDBTimeStr(fromDate, endDate, column);

            if (timeCondition == string.Empty)
            {
                timeCondition += string.Format(" PrinterId={0} ", printerId);
            }
            else
            {
                timeCondition += string.Format(" and PrinterId={0} ", printerId);
            }

            var recordCollection = recordList.GetDataRecordCollection(timeCondition);
            if (recordCollection.Count > 0)
            {
                recordList.Delete(recordCollection);
                dataStore.WriteDBDataSet(tableFormat);
            }
        }

        /// <summary>
        /// Trims one printer's rows in the range down to one: the first row the filter returns is
        /// kept and the rest are deleted. No sort is given, so the first row is whichever the store
        /// returns first. With 4 matching rows, rows 1 to 3 are deleted and row 0 is kept.
        /// </summary>
        public void DeletePrinterDiscoverTypeData(string propertyInfoName, DateTime? fromDate, DateTime? endDate, int printerId, string column)
        {
            // These methods share the single _dataStore and the _userTableFormat field, so they
            // must hold a lock while replacing and using that field. Both newPrinterLocker and
            // mainLock are taken here, since the property-save methods lock mainLock.
            lock (newPrinterLocker)
            lock (mainLock)
            {
                // need this to avoid the exception of multiple access for memory table
                var dataStore = this._dataStore;
                var lastFile = GetLastFile(printerTablePath, propertyInfoName);

                if (this._userTableFormat != null)
                {
                    dataStore.DeleteUserTableFormat(this._userTableFormat);
                }
                this._userTableFormat = dataStore.CreateUserTableFormat(propertyInfoName, lastFile);

                dataStore.ReadDBDataSet(this._userTableFormat);
                var recordList = dataStore.GetDataRecordList(this._userTableFormat);
                var timeCondition = CreateDBTimeStr(fromDate, endDate, column);

                if (timeCondition == string.Empty)
                {
                    timeCondition += string.Format(" PrinterId={0} ", printerId);
                }
                else
                {
                    timeCondition += string.Format(" and PrinterId={0} ", printerId);
                }

                var recordCollection = recordList.GetDataRecordCollection(timeCondition);

                // keep the first record and delete all the others
                if (recordCollection.Count > 1)
                {
                    var tableNeedDeleted = new List<IDataRec>();
                    for (int k = 1; k < recordCollection.Count; k++)
                    {
                        tableNeedDeleted.Add(recordCollection[k]);
                    }

                    if (tableNeedDeleted.Count > 0)
                    {
                        recordList.Delete(tableNeedDeleted);
                        dataStore.WriteDBDataSet(this._userTableFormat);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes every row of one printer in the range from a property table, using the shared
        /// store and format under both locks. Nothing is written when nothing matches.
        /// </summary>
        public void DeletePrinterPropertysData(string propertyInfoName, DateTime? fromDate, DateTime? endDate, int printerId, string column)
        {
            lock (newPrinterLocker)
            lock (mainLock)
            {
                // need this to avoid the exception of multiple access for memory table

                var dataStore = this._dataStore;
                var lastFile = GetLastFile(printerTablePath, propertyInfoName);

                if (this._userTableFormat != null)
                {
                    dataStore.DeleteUserTableFormat(this._userTableFormat);
                }
                this._userTableFormat = dataStore.CreateUserTableFormat(propertyInfoName, lastFile);

                dataStore.ReadDBDataSet(this._userTableFormat);
                var recordList = dataStore.GetDataRecordList(this._userTableFormat);
                var timeCondition = CreateDBTimeStr(fromDate, endDate, column);

                if (timeCondition == string.Empty)
                {
                    timeCondition += string.Format(" PrinterId={0} ", printerId);
                }
                else
                {
                    timeCondition += string.Format(" and PrinterId={0} ", printerId);
                }

                var recordCollection = recordList.GetDataRecordCollection(timeCondition);

                if (recordCollection.Count > 0)
                {
                    recordList.Delete(recordCollection);
                    dataStore.WriteDBDataSet(this._userTableFormat);
                }
            }
        }

        /// <summary>
        /// Keeps only the oldest and newest rows of one printer in the range. Rows are sorted by
        /// updateTime ascending, and every row strictly between the first and the last is deleted.
        /// With 5 rows, indexes 1, 2 and 3 are deleted; 2 or fewer rows are left untouched.
        /// </summary>
        public void ClearPrinterPropertys(string propertyInfoName, DateTime? fromDate, DateTime? endDate, int printerId, string column)
        {
            lock (newPrinterLocker)
            lock (mainLock)
            {
                // need this to avoid the exception of multiple access for memory table
                var dataStore = this._dataStore;
                var lastFile = GetLastFile(printerTablePath, propertyInfoName);

                if (this._userTableFormat != null)
                {
                    dataStore.DeleteUserTableFormat(this._userTableFormat);
                }
                this._userTableFormat = dataStore.CreateUserTableFormat(propertyInfoName, lastFile);

                dataStore.ReadDBDataSet(this._userTableFormat);
                var recordList = dataStore.GetDataRecordList(this._userTableFormat);

                var timeCondition = CreateDBTimeStr(fromDate, endDate, column);

                if (timeCondition == string.Empty)
                {
                    timeCondition += string.Format(" PrinterId={0} ", printerId);
                }
                else
                {
                    timeCondition += string.Format(" and PrinterId={0} ", printerId);
                }

                var recordCollection = recordList.GetDataRecordCollection(timeCondition, "updateTime ASC");

                // keep the oldest and the newest record
                if (recordCollection.Count > 2)
                {
                    var tableNeedDeleted = new List<IDataRec>();

                    for (int k = 0; k < recordCollection.Count; k++)
                    {
                        if (k > 0 && k < recordCollection.Count - 1)
                        {
                            tableNeedDeleted.Add(recordCollection[k]);
                        }
                    }

                    // the recordCollection count > 2, means tableNeedDeleted.Count > 0
                    if (tableNeedDeleted.Count > 0)
                    {
                        recordList.Delete(tableNeedDeleted);

                        dataStore.WriteDBDataSet(this._userTableFormat);
                    }
                }
            } // lock
        }

        // status, event
        private void CreatePrinterGroupTable()
        {
            // PrinterGroupInfo gets GroupId as an auto-increment primary key. The map table and
            // the map-position table are created only when the group columns include Map.
            var dic = PrinterGroupMetaParser.GetInstance().GetColumns();

            CreateTable(PrinterMetaFixedTable.PrinterGroupInfo.ToString(), dic, PrinterMetaFixedColumn.GroupId.ToString(),
                true);

            if (dic.Keys.Contains(PrinterMetaFixedColumn.Map.ToString()))
            {
                // Map table: GroupMapId is its auto-increment primary key and MapName is a
                // 255-character text column. AddNewMap returns the key.
                CreateTable(PrinterMetaFixedTable.PrinterGroupMap.ToString(),
                    new Dictionary<string, PrinterMetaType>
                        {
                            { PrinterMetaFixedColumn.MapName.ToString(), PrinterMetaType.VarChar }
                        }, PrinterMetaFixedColumn.GroupMapId.ToString(), true);

                // Position table: GroupMapId is a non-null, non-unique int id column, since pk is
                // left false, with the printer id, X and Y as int columns. Many rows share one
                // GroupMapId.
                CreateTable(PrinterMetaFixedTable.PrinterGroupMapRelationInfo.ToString(), new Dictionary<string, PrinterMetaType>
                                    { 
                                        { "PrinterID", PrinterMetaType.Int },
                                        { PrinterMetaFixedColumn.X.ToString(), PrinterMetaType.Int },
                                        { PrinterMetaFixedColumn.Y.ToString(), PrinterMetaType.Int }
                                    }, PrinterMetaFixedColumn.GroupMapId.ToString());
            }
        }

        /// <summary>
        /// Creates tables for all the different types of printer infromation.
        /// </summary>
        private void CreateRelationShipTable()
        {
            var parser = PrinterMetaParser.GetInstance();
            var tablesName = parser.GetTablesName();

            foreach (var tableName in tablesName)
            {
                // Both tables of a type get the same columns. The base table is created first
                // because CreateTable clears the folder for it. For the TheNew name, DeleteTaleXml
                // deletes nothing and points to the same folder, so the base schema stays next to
                // the TheNew one.
                var columnsName = parser.CreatePrinterColumns(tableName);

                this.CreateTable(tableName, columnsName, PrinterMetaFixedColumn.PrinterId.ToString());
                this.CreateTable(tableName + "TheNew", columnsName, PrinterMetaFixedColumn.PrinterId.ToString());
            }
        }

        private bool CreatNewColumn(string typeName, List<string> newColumns)
        {
            if (this._userTableFormat != null)
            {
                _dataStore.DeleteUserTableFormat(this._userTableFormat);
            }

            this._userTableFormat = this._dataStore.CreateUserTableFormat(typeName);
            var tableId = this._userTableFormat.TableFormatID;
            // add new coulm

            foreach (var item in newColumns)
            {
                var columnId = this._userTableFormat.CreateColumnFormat(item);
                columnId.DefaultValue = " ";
                columnId.MaxLength = 255;
                this._userTableFormat.SetColumnFormat(columnId, tableId);
            }

            this._dataStore.AlterTableAddColumn(this._userTableFormat);

            return this._dataStore.DeleteUserTableFormat(this._userTableFormat);
        }


        /// <summary>
        /// Drops the factory's data access and the singleton reference, so the next GetInstance
        /// builds a new instance with its own store and path.
        /// </summary>
        internal void Release()
        {
            databaseAccessImpl = null;
            printerAccesserInstance = null;
        }

        /// <summary>
        /// Prepares a table's schema folder. For a path ending in TheNew, it returns the base
        /// table's folder and deletes nothing. Otherwise it creates the folder if needed and
        /// deletes every file in it, clearing the read-only flag first because File.Delete fails on
        /// read-only files.
        /// </summary>
        private string DeleteTaleXml(string path)
        {
            if (path.EndsWith("TheNew"))
            {
                // Regex.Replace removes every occurrence of TheNew in the path, not only the
                // suffix.
                return Regex.Replace(path, "TheNew", "");
            }

            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            string[] files = Directory.GetFiles(path);
            foreach (var item in files)
            {
                var file = new FileInfo(item);
                file.Attributes &= (~FileAttributes.ReadOnly);
                File.Delete(item);
            }

            return path;
        }

        /// <summary>
        /// Finds a table's schema file. The folder is the table name with TheNew removed. The file
        /// is the first one whose name, without a trailing underscore, one letter or comma, and
        /// .xml, equals the table name. FooTheNew looks in Tables\Foo and accepts FooTheNew_B.xml
        /// but not Foo_A.xml. Returns null when no file matches.
        /// </summary>
        internal static string GetLastFile(string filePath, string fileName)
        {
            var dir = new DirectoryInfo(filePath + "\\" + Regex.Replace(fileName, "TheNew", ""));
            if (!dir.Exists) return null;
            var files = dir.GetFiles();
            // A folder that exists but holds no files throws a GaiaException with
            // VariableMissingError, whereas a missing folder returns null.
            if (files == null || files.Length == 0)
            {
                throw new GaiaException("TableInfo not exists",
                    GaiaError.VariableMissingError, GaiaLevel.Abort);
            }

            return files.Where(
                fileInfo => fileName == Regex.Replace(fileInfo.Name, "_[a-z,A-Z][.]xml$", ""))
                .Select(fileInfo => fileInfo.FullName).FirstOrDefault();
        }

        /// <summary>
        /// Same lookup as GetLastFile. DeletePrinterPropertysTheNew calls it with TheNew table
        /// names.
        /// </summary>
        internal static string GetLastFileTheNew(string filePath, string fileName)
        {
            var dir = new DirectoryInfo(filePath + "\\" + Regex.Replace(fileName, "TheNew", ""));
            if (!dir.Exists) return null;
            var files = dir.GetFiles();
            if (files == null || files.Length == 0)
            {
                throw new GaiaException("TableInfo not exists",
                    GaiaError.VariableMissingError, GaiaLevel.Abort);
            }

            return files.Where(
                fileInfo => fileName == Regex.Replace(fileInfo.Name, "_[a-z,A-Z][.]xml$", ""))
                .Select(fileInfo => fileInfo.FullName).FirstOrDefault();
        }

        /// <summary>
        /// Builds an inclusive range filter on the given column, joined by and. Both bounds on
        /// UpdateTime give UpdateTime&gt;='&lt;from&gt;' and UpdateTime&lt;='&lt;to&gt;'. One bound
        /// gives one term, and no bound gives an empty string, which callers test for.
        /// </summary>
        private string CreateDBTimeStr(DateTime? startTime, DateTime? endTime, string column)
        {
            var conditionItems = new List<string>();

            if (startTime.HasValue)
            {
                conditionItems.Add(column + ">=" + GetDBFormatDate(startTime.Value));
            }
            if (endTime.HasValue)
            {
                conditionItems.Add(column + "<=" + GetDBFormatDate(endTime.Value));
            }
            return string.Join(" and ", conditionItems);
        }

        private string CreateDBTimeStrInterval(DateTime? startTime, DateTime? endTime, string column)
        {
            var conditionItems = new List<string>();

            if (startTime.HasValue)
            {
                conditionItems.Add(column + ">" + GetDBFormatDate(startTime.Value));
            }
            if (endTime.HasValue)
            {
                conditionItems.Add(column + "<" + GetDBFormatDate(endTime.Value));
            }
            return string.Join(" and ", conditionItems);
        }

        /// <summary>
        /// Quotes a time in round-trip "O" form, which keeps fractional seconds and the kind, for
        /// use inside a filter string.
        /// </summary>
        private string GetDBFormatDate(DateTime time)
        {
            return '\'' + time.ToString("O") + '\'';
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted filter literal: a'b becomes
        /// a''b. Null stays null, which concatenates as an empty literal.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Creates a table schema. The folder is cleared or resolved through DeleteTaleXml, then
        /// CreateLogTable builds the schema. A null column list returns after the folder step, so
        /// for a base table name the folder has already been emptied.
        /// </summary>
        public void CreateTable(string tableName, Dictionary<string, PrinterMetaType> columnList, string idName, bool pk = false)
        {
            var path = Path.Combine(printerTablePath, tableName);
            // DeleteTaleXml can return a different folder: for a TheNew name it is the base
            // table's folder.
            path = DeleteTaleXml(path);
            if (columnList == null) return;
            CreateLogTable(tableName, columnList, path, idName, pk);
        }

        /// <summary>
        /// Convenience form that makes every property a 255-character VarChar column. A repeated
        /// name makes ToDictionary throw ArgumentException.
        /// </summary>
        public void CreateTable(string tableName, IEnumerable<string> properties, string idName, bool pk = false)
        {
            var dic = properties.ToDictionary(property => property, property => PrinterMetaType.VarChar);
            this.CreateTable(tableName, dic, idName, pk);
        }

        /// <summary>
        /// Defines the columns of a table and writes its schema file into path. An optional int id
        /// column comes first; with pk set, it is an auto-increment (seed 1, step 1) unique primary
        /// key. Then comes a non-null UpdateTime, then each remaining column by its meta type. The
        /// id and UpdateTime names are filtered out of the property list so they are not defined
        /// twice.
        /// </summary>
        public void CreateLogTable(string tableName, Dictionary<string, PrinterMetaType> propertys, string path, string idName, bool pk = false)
        {
            var dataStore = databaseAccessImpl.CreateDataStore();
            var PrinterTableFormat = dataStore.CreateUserTableFormat(tableName);
            var TableFormatId = PrinterTableFormat.TableFormatID;

            // With a null or empty idName, no id column is made, as for the link and event tables.
            if (!string.IsNullOrEmpty(idName))
            {
                var idColumn = PrinterTableFormat.CreateColumnFormat(idName);
                idColumn.DataType = typeof(int);
                idColumn.AllowDBNull = false;
                if (pk)
                {
                    idColumn.AutoIncrement = true;
                    idColumn.AutoIncrementSeed = 1;
                    idColumn.AutoIncrementStep = 1;
                    idColumn.Unique = true;
                }
                PrinterTableFormat.SetColumnFormat(idColumn, TableFormatId);

                if (pk)
                {
                    PrinterTableFormat.SetPrimaryKey(idColumn, TableFormatId);
                }

            }

            // Every table gets an UpdateTime column that does not allow null, and every insert
            // path in this class sets it.
            var updateTimeColumn = PrinterTableFormat.CreateColumnFormat(PrinterMetaFixedColumn.UpdateTime.ToString());
            updateTimeColumn.DataType = typeof(DateTime);
            updateTimeColumn.AllowDBNull = false;
            PrinterTableFormat.SetColumnFormat(updateTimeColumn, TableFormatId);

            foreach (var item in
                    propertys.Where(property => property.Key != idName && property.Key != PrinterMetaFixedColumn.UpdateTime.ToString()))
            {
                var column = PrinterTableFormat.CreateColumnFormat(item.Key);

                // All property columns allow DBNull. VarChar is capped at 255 characters and
                // MaxVarChar uses -1. A meta type not listed here gets a column that is created
                // but not passed to SetColumnFormat.
                switch (item.Value)
                {
                    case PrinterMetaType.VarChar:
                        column.DataType = typeof(string);
                        column.MaxLength = 255;
                        column.AllowDBNull = true;
                        PrinterTableFormat.SetColumnFormat(column, TableFormatId);
                        break;
                    case PrinterMetaType.MaxVarChar:
                        column.DataType = typeof(string);
                        column.MaxLength = -1;
                        column.AllowDBNull = true;
                        PrinterTableFormat.SetColumnFormat(column, TableFormatId);
                        break;
                    case PrinterMetaType.DateTime:
                        column.DataType = typeof(DateTime);
                        PrinterTableFormat.SetColumnFormat(column, TableFormatId);
                        column.AllowDBNull = true;
                        break;
                    case PrinterMetaType.Int:
                        column.DataType = typeof(int);
                        column.AllowDBNull = true;

                        PrinterTableFormat.SetColumnFormat(column, TableFormatId);
                        break;
                }
            }

            // Clears the read-only flag on files already in the folder before GetXmlSchemaFile
            // writes the schema there. For a TheNew table, those files include the base table's
            // schema.
            foreach (var item in Directory.GetFiles(path))
            {
                var file = new FileInfo(item);
                file.Attributes &= (~FileAttributes.ReadOnly);

            }
            // The schema file path is used to open a second format named with a Writer suffix.
            // WriteDBDataSet and AlterTableAddColumn then run on that format.
            var schemaFilePath = dataStore.GetXmlSchemaFile(PrinterTableFormat, path);

            var writeTableInfoFormat = dataStore.CreateUserTableFormat(tableName + "Writer", schemaFilePath);
            dataStore.WriteDBDataSet(writeTableInfoFormat);
            dataStore.AlterTableAddColumn(writeTableInfoFormat);

        }

        /// <summary>
        /// Rebuilds the map from action name to handler out of PrinterEventAlert, deserializing
        /// each row's EventHandler text. Dictionary.Add throws on a repeated ActionName, so the
        /// table is expected to hold each name once.
        /// </summary>
        public void GetAlertEventHandlerList(out Dictionary<string, IAlertEventHandler> alertEventHandlerList)
        {
            alertEventHandlerList = new Dictionary<string, IAlertEventHandler>();

            var recordList = GetAllRecordList(PrinterMetaFixedTable.PrinterEventAlert.ToString());
            var recordCollection = recordList.GetDataRecordCollection();

            foreach (var dataRec in recordCollection)
            {
                var actionName = dataRec.GetDataObject(PrinterMetaFixedColumn.ActionName.ToString()).ToString();
                var evenHandler = DeSerializer(dataRec.GetDataObject(PrinterMetaFixedColumn.EventHandler.ToString()).ToString());

                alertEventHandlerList.Add(actionName, evenHandler);
            }
        }

        /// <summary>
        /// Deserializes handler XML with DataContractSerializer. The known types are every type in
        /// the loaded assemblies, except the one named by ASSEMBLYFULLNAME, that implements an
        /// interface with IAlertEventHandler's name. The text is encoded as UTF-8 bytes and read
        /// from a memory stream, and the type scan runs again on every call.
        /// </summary>
        private IAlertEventHandler DeSerializer(string inputString)
        {
            var typeList = AppDomain.CurrentDomain.GetAssemblies()
                   .Where(assemble => assemble.FullName != ASSEMBLYFULLNAME)
                   .SelectMany(assemble => assemble.GetTypes(),
                   (assemble, type) => new
                   {
                       typeinassemble = type,
                       assembleinvalue = assemble
                   })
                   .Where((h) => h.typeinassemble.GetInterface(typeof(IAlertEventHandler).Name)
                       != null).Select(h => h.typeinassemble).ToList();

            var types = typeList.ToArray();

            var serializer = new DataContractSerializer(typeof(IAlertEventHandler), types);

            UTF8Encoding encoder = new UTF8Encoding();
            var buffer = encoder.GetBytes(inputString);
            // The stream is disposed when ReadObject returns or throws.
            using (var ms = new MemoryStream(buffer))
            {
                return (IAlertEventHandler)serializer.ReadObject(ms);
            }
        }

        /// <summary>
        /// Insert printer jog log
        /// </summary>
        /// <param name="printer">The printer</param>
        /// <param name="result">The collection of printerJobLog</param>
        public void SavePrinterJobLog(IPrinter printer, ref List<PrinterJobLog> result)
        {
            // Each job log becomes one PrinterKakinLog row in a private data store. The row holds
            // the log's values converted by PrinterJobLogPropertyEx, the printer's id, its Mac
            // when it has one, and the current time. The same id and time are also stored back on
            // the job log object, and one write covers the whole list.
            var printerID = printer.GetPrinterID();
            var dataStore = databaseAccessImpl.CreateDataStore();
            var lastFile = GetLastFile(printerTablePath, "PrinterKakinLog");

            var tableFormat = dataStore.CreateUserTableFormat("PrinterKakinLog", lastFile);
            var recordList = dataStore.GetDataRecordList(tableFormat);
            
            foreach (var printerJobLog in result)
            {
                var record = recordList.CreateDataRecord();
                foreach (var datas in printerJobLog.GetObjects())
                {
                    try
                    {
                        // A value that cannot be set is skipped. Only a failing UpdateTime gets
                        // the current time, and UpdateTime is overwritten below in any case.
                        record.SetDataObject(datas.Key, PrinterJobLogPropertyEx.GetValue(datas.Value, datas.Key));
                    }
                    catch (Exception)
                    {
                        if (datas.Key.Equals("UpdateTime"))
                        {
                            record.SetDataObject("UpdateTime", DateTime.Now);
                        }
                    }
                }
                record.SetDataObject(PrinterMetaFixedColumn.PrinterId.ToString(), printerID);

            
            var mac = printer.GetProperty("Mac");

            // Without a Mac property the Mac cell is not set, and the Mac IS NULL term of
            // MakeTheCondition matches such rows.
            if (mac!=null)
                record.SetDataObject(PrinterMetaFixedColumn.Mac.ToString(), mac.ToString());
            
            // update time is the current time rather than the printer's latest time
            var time = DateTime.Now;
            System.Threading.Thread.Sleep(5); // contribute more base load as in 5 ms

            // Each row is stamped before a 5 ms pause, so within one call the times never decrease
            // along the list.
            record.SetDataObject(PrinterMetaFixedColumn.UpdateTime.ToString(), time);
                printerJobLog.SetPrinterID(printerID);
                printerJobLog.SetUpdateTime(time);
                recordList.SetDataRecord(record);
            }
            dataStore.WriteDBDataSet(tableFormat);
            // After the write, the printer component is asked to clear its job-log connection.
            // This class's ClearJobLogDBconnect drops the cached job-log format and record list,
            // after which GetPrinterJobLog reloads the table.
            PrinterFactory.GetInstance().GetComponent().ClearJobLogDBconnect();
        }


        /// <summary>
        /// Builds a PrinterKakinLog filter from the given parts; each is added with AND, and the
        /// leading AND is removed. A printerID of 0, or a null or empty mac, adds no term, so such
        /// a call matches every printer or every Mac. Id 5 and mac m give PrinterId = '5' AND Mac =
        /// 'm' with a leading space.
        /// </summary>
        public string MakeTheConditionId(int printerID, string mac, DateTime? fromDateTime, DateTime? toDateTime, string pin, string userId, string loginName, string userName)
        {
            var conditionBuilder = new StringBuilder();
            if (fromDateTime.HasValue)
            {
                if (fromDateTime.GetType().Name != "DateTime")
                {
                    conditionBuilder.Append(" AND UpdateTime >= '" + fromDateTime.Value + "'");
                }
                else
                {
                    conditionBuilder.Append(" AND UpdateTime >= '" + fromDateTime.Value.ToString("O") + "'");
                }
            }
            if (toDateTime.HasValue)
            {
                if (toDateTime.GetType().Name != "DateTime")
                {
                    conditionBuilder.Append(" AND UpdateTime <= '" + toDateTime.Value + "'");
                }
                else
                {
                    conditionBuilder.Append(" AND UpdateTime <= '" + toDateTime.Value.ToString("O") + "'");
                }
            }
            if (pin != null)
            {
                conditionBuilder.Append(" AND PINID" + " = '" + EscapeFilterValue(pin) + "'");
            }
            if (userId != null)
            {
                conditionBuilder.Append(" AND USERID" + " = '" + EscapeFilterValue(userId) + "'");
            }
            if (loginName != null)
            {
                conditionBuilder.Append(" AND LOGINNAME" + " = '" + EscapeFilterValue(loginName) + "'");
            }
            if (userName != null)
            {
                conditionBuilder.Append(" AND USERNAME" + " = '" + EscapeFilterValue(userName) + "'");
            }
            // default(int) is 0, so id 0 means any printer. The id is compared as a quoted string.
            if (printerID != default(int))
            {
                conditionBuilder.Append(" AND PrinterId" + " = '" + printerID.ToString() + "'");
            }
            if (!string.IsNullOrEmpty(mac))
            {
                conditionBuilder.Append(" AND Mac" + " = '" + EscapeFilterValue(mac) + "'");
            }

            var condition = conditionBuilder.ToString();

            // Removes only the four characters " AND", so the result keeps one leading space. With
            // no terms, the result is an empty string.
            if (condition.StartsWith(" AND"))
            {
                condition = condition.Remove(0, 4);
            }
            return condition;
        }

        /// <summary>
        /// Builds the same filter as MakeTheConditionId except for the Mac term, which is never
        /// left out here: an empty mac requires Mac IS NULL. Id 5 with an empty mac gives PrinterId
        /// = '5' AND Mac IS NULL.
        /// </summary>
        public string MakeTheCondition(int printerID, string mac, DateTime? fromDateTime, DateTime? toDateTime,
            string pin, string userId,
            string loginName, string userName)
        {
            var conditionBuilder = new StringBuilder();
            if (fromDateTime.HasValue)
            {
                if (fromDateTime.GetType().Name != "DateTime")
                {
                    conditionBuilder.Append(" AND UpdateTime >= '" + fromDateTime.Value + "'");
                }
                else
                {
                    conditionBuilder.Append(" AND UpdateTime >= '" + fromDateTime.Value.ToString("O") + "'");
                }
            }
            if (toDateTime.HasValue)
            {
                if (toDateTime.GetType().Name != "DateTime")
                {
                    conditionBuilder.Append(" AND UpdateTime <= '" + toDateTime.Value + "'");
                }
                else
                {
                    conditionBuilder.Append(" AND UpdateTime <= '" + toDateTime.Value.ToString("O") + "'");
                }
            }
            if (pin != null)
            {
                conditionBuilder.Append(" AND PINID" + " = '" + EscapeFilterValue(pin) + "'");
            }
            if (userId != null)
            {
                conditionBuilder.Append(" AND USERID" + " = '" + EscapeFilterValue(userId) + "'");
            }
            if (loginName != null)
            {
                conditionBuilder.Append(" AND LOGINNAME" + " = '" + EscapeFilterValue(loginName) + "'");
            }
            if (userName != null)
            {
                conditionBuilder.Append(" AND USERNAME" + " = '" + EscapeFilterValue(userName) + "'");
            }
            if (printerID != default(int))
            {
                conditionBuilder.Append(" AND PrinterId" + " = '" + printerID.ToString() + "'");
            }
            // an empty mac matches the job logs recorded before the printer was added to the working list
            if (string.IsNullOrEmpty(mac))
            {
                conditionBuilder.Append(" AND Mac IS NULL");
            }
            else
            {
                conditionBuilder.Append(" AND Mac = '" + EscapeFilterValue(mac) + "'");
            }

            var condition = conditionBuilder.ToString();

            if (condition.StartsWith(" AND"))
            {
                condition = condition.Remove(0, 4);
            }
            return condition;
        }

        /// <summary>
        /// Filter with no printer id term. The Mac term is added whenever mac is not null, so an
        /// empty string requires Mac = '' and null leaves Mac unfiltered.
        /// </summary>
        public string MakeTheCondition(string mac, DateTime? fromDateTime, DateTime? toDateTime,
            string pin, string userId,
            string loginName, string userName)
        {
            var conditionBuilder = new StringBuilder();
            if (fromDateTime.HasValue)
            {
                if (fromDateTime.GetType().Name != "DateTime")
                {
                    conditionBuilder.Append(" AND UpdateTime >= '" + fromDateTime.Value + "'");
                }
                else
                {
                    conditionBuilder.Append(" AND UpdateTime >= '" + fromDateTime.Value.ToString("O") + "'");
                }
            }
            if (toDateTime.HasValue)
            {
                if (toDateTime.GetType().Name != "DateTime")
                {
                    conditionBuilder.Append(" AND UpdateTime <= '" + toDateTime.Value + "'");
                }
                else
                {
                    conditionBuilder.Append(" AND UpdateTime <= '" + toDateTime.Value.ToString("O") + "'");
                }
            }
            if (pin != null)
            {
                conditionBuilder.Append(" AND PINID" + " = '" + EscapeFilterValue(pin) + "'");
            }
            if (userId != null)
            {
                conditionBuilder.Append(" AND USERID" + " = '" + EscapeFilterValue(userId) + "'");
            }
            if (loginName != null)
            {
                conditionBuilder.Append(" AND LOGINNAME" + " = '" + EscapeFilterValue(loginName) + "'");
            }
            if (userName != null)
            {
                conditionBuilder.Append(" AND USERNAME" + " = '" + EscapeFilterValue(userName) + "'");
            }
            if (mac != null)
            {
                conditionBuilder.Append(" AND Mac" + " = '" + EscapeFilterValue(mac) + "'");
            }

            var condition = conditionBuilder.ToString();

            if (condition.StartsWith(" AND"))
            {
                condition = condition.Remove(0, 4);
            }
            return condition;
        }

        /// <summary>
        /// Turns job-log rows into PrinterJobLog objects using the column list of the cached
        /// _recordList, so that list must be loaded first. UpdateTime is copied, columns with a
        /// format parser become properties, and other columns are dropped. Every result gets
        /// printerID, including rows merged from other ids.
        /// </summary>
        public List<PrinterJobLog> GetJoblog(int printerID, List<IDataRec> recList, int count)
        {
            var printerJobLogCollection = new List<PrinterJobLog>();
            SystemMonitor.Log.WriteLog("DBAccesser GetJoblog", "GetDataObjectKey", "Begin");
            List<string> keyList = _recordList.GetDataObjectKey();
            SystemMonitor.Log.WriteLog("DBAccesser GetJoblog", "GetDataObjectKey", "End");
            // The counter starts at 1 and is checked after each add, so at most count objects are
            // returned, and at least one when recList is not empty. With count 3, the loop stops
            // after the third row; with count 0, it still returns one.
            var jogCnt = 1;

            foreach (var dataRec in recList)
            {
                var printerJobLog = new PrinterJobLog();
                // Column names come from the whole table, so every row is read with the same keys.
                foreach (var key in keyList)
                {
                    if (key == PrinterMetaFixedColumn.UpdateTime.ToString())
                    {
                        printerJobLog.SetUpdateTime((DateTime)dataRec.GetDataObject(key));
                        continue;
                    }
                    // Columns without a format parser are left out of the job log.
                    var formatParser = PrinterJobLogParser.GetInstance().GetFormatParser(key);
                    if (formatParser != null)
                    {
                        var printerJoblogProperty = formatParser.GetPrinterJobLogProperty(dataRec.GetDataObject(key));
                        printerJobLog.AddProperty(new Dictionary<string, List<PrinterJobLogProperty>> { { key, printerJoblogProperty } });
                    }
                }
                printerJobLog.SetPrinterID(printerID);
                printerJobLogCollection.Add(printerJobLog);
                jogCnt++;

                if (jogCnt > count) break;
            }

            return printerJobLogCollection;
        }

        // use one the key as printerId
        public void ChangeKakinLogPrinterId(int mergeToId, int delePrintId, string mac)
        {
            // Moves every job-log row of delePrintId, over the full time range, to mergeToId and
            // sets its Mac. A delePrintId of 0 adds no id term, so every row would be moved.
            var fromDateTime = DateTime.MinValue;
            var toDateTime = DateTime.MaxValue;
            string condition = MakeTheConditionId(delePrintId, null, fromDateTime, toDateTime, null, null, null, null);
            lock (mainLock)
            {
                var dataStore = this._dataStore;
                // The cached job-log format is always rebuilt here from the current schema file. A
                // missing schema file returns with nothing changed.
                if (this._userTableFormatPrinterJoblog != null)
                {
                    dataStore.DeleteUserTableFormat(this._userTableFormatPrinterJoblog);
                    var lastFile = GetLastFile(printerTablePath, "PrinterKakinLog");
                    if (lastFile == null) return;
                    this._userTableFormatPrinterJoblog = dataStore.CreateUserTableFormat("PrinterKakinLog", lastFile);
                }
                else
                {
                    var lastFile = GetLastFile(printerTablePath, "PrinterKakinLog");
                    if (lastFile == null) return;
                    this._userTableFormatPrinterJoblog = dataStore.CreateUserTableFormat("PrinterKakinLog", lastFile);
                }

                // Any failure while reading, changing or writing is swallowed, so a caller cannot
                // tell whether the move took place.
                try
                {
                    dataStore.ReadDBDataSet(this._userTableFormatPrinterJoblog);

                    var recordList = dataStore.GetDataRecordList(this._userTableFormatPrinterJoblog);

                    var recList = recordList.GetDataRecordCollection(condition, "updateTime ASC");

                    foreach (var rec in recList)
                    {
                        rec.SetDataObject("PrinterId", mergeToId);
                        rec.SetDataObject("Mac", mac);
                    }

                    try
                    {
                        // After a successful write, the cached format is removed and cleared, so
                        // the next job-log read builds it again. If the write throws, the format
                        // stays cached.
                        dataStore.WriteDBDataSet(this._userTableFormatPrinterJoblog);
                        dataStore.DeleteUserTableFormat(this._userTableFormatPrinterJoblog);
                        this._userTableFormatPrinterJoblog = null;
                    }
                    catch (Exception)
                    {
                    }
                }
                catch (Exception)
                {
                }
            }
        }


        // use one the key as printerId
        public void ChangeKakinLogPrinterId(int mergeToId, int delePrintId)
        {
            // Moves the rows in the same way but leaves Mac unchanged. Unlike the three-argument
            // form, it reuses a cached format, keeps the format after the write, and stores the
            // reread records in _recordList, so later GetPrinterJobLog calls see the changed rows.
            var fromDateTime = DateTime.MinValue;
            var toDateTime = DateTime.MaxValue;

            string condition = MakeTheConditionId(delePrintId, null, fromDateTime, toDateTime, null, null, null, null);
            lock (mainLock)
            {
                var dataStore = this._dataStore;

                if (this._userTableFormatPrinterJoblog != null)
                {
                    // A cached format is reused only when its TableFormatID equals the table name;
                    // otherwise it is deleted and rebuilt.
                    if (_userTableFormatPrinterJoblog.TableFormatID != "PrinterKakinLog")
                    {
                        dataStore.DeleteUserTableFormat(this._userTableFormatPrinterJoblog);
                        string lastFile = GetLastFile(printerTablePath, "PrinterKakinLog");
                        if (lastFile == null) return;
                        this._userTableFormatPrinterJoblog = dataStore.CreateUserTableFormat("PrinterKakinLog", lastFile);
                    }
                }
                else
                {
                    string lastFile = GetLastFile(printerTablePath, "PrinterKakinLog");
                    if (lastFile == null) return;
                    this._userTableFormatPrinterJoblog = dataStore.CreateUserTableFormat("PrinterKakinLog", lastFile);
                }

                try
                {

                    dataStore.ReadDBDataSet(this._userTableFormatPrinterJoblog);

                    this._recordList = dataStore.GetDataRecordList(this._userTableFormatPrinterJoblog);

                    var recList = this._recordList.GetDataRecordCollection(condition, "updateTime ASC");

                    foreach (var rec in recList)
                    {
                        rec.SetDataObject("PrinterId", mergeToId);

                    }
                   
                    try
                    {
                        dataStore.WriteDBDataSet(this._userTableFormatPrinterJoblog);
                    }
                    catch (Exception)
                    {
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Sets Mac to mergeMac on every job-log row whose Mac equals delePrintMac. A null
        /// delePrintMac leaves Mac unfiltered, so every row would get mergeMac. The format is
        /// always rebuilt, kept afterwards, and its records are stored in _recordList.
        /// </summary>
        public void ChangeKakinLogPrinterMac(string mergeMac, string delePrintMac)
        {
            var fromDateTime = DateTime.MinValue;
            var toDateTime = DateTime.MaxValue;

            string condition = MakeTheCondition(delePrintMac, fromDateTime, toDateTime, null, null, null, null);

            lock (mainLock)
            {
                var dataStore = this._dataStore;

                if (this._userTableFormatPrinterJoblog != null)
                {
                    dataStore.DeleteUserTableFormat(this._userTableFormatPrinterJoblog);
                    var lastFile = GetLastFile(printerTablePath, "PrinterKakinLog");
                    if (lastFile == null) return;
                    this._userTableFormatPrinterJoblog = dataStore.CreateUserTableFormat("PrinterKakinLog", lastFile);
                }
                else
                {
                    var lastFile = GetLastFile(printerTablePath, "PrinterKakinLog");
                    if (lastFile == null) return;
                    this._userTableFormatPrinterJoblog = dataStore.CreateUserTableFormat("PrinterKakinLog", lastFile);
                }

                try
                {

                    dataStore.ReadDBDataSet(this._userTableFormatPrinterJoblog);

                    this._recordList = dataStore.GetDataRecordList(this._userTableFormatPrinterJoblog);

                    var recList = this._recordList.GetDataRecordCollection(condition, "updateTime ASC");

                    foreach (var rec in recList)
                    {
                        rec.SetDataObject("Mac", mergeMac);

                    }

                    try
                    {
                        dataStore.WriteDBDataSet(this._userTableFormatPrinterJoblog);
                    }
                    catch (Exception)
                    {
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Collects up to count job logs for a printer, including rows stored under its Mac and
        /// under ids it was known by before. The cached job-log format and _recordList are reused
        /// when present. An empty list comes back when no schema file exists or the table cannot be
        /// read.
        /// </summary>
        public List<PrinterJobLog> GetPrinterJobLog(int printerID, DateTime? fromDateTime, DateTime? toDateTime, string pin, string userId,
            string loginName, string userName, int count)
        {
            var printer = PrinterFactory.GetInstance().GetComponent().GetPrinter(printerID);
            
            try
            {

                var dataStore = this._dataStore;
                SystemMonitor.Log.WriteLog("DBAccesser GetPrinterJobLog", "Mark1 try Begin", "----------------------");

                if (this._userTableFormatPrinterJoblog != null)
                {
                    SystemMonitor.Log.WriteLog("DBAccesser GetPrinterJobLog", "Mark1.1 _userTableFormatPrinterJoblog != null Begin", "-----------");
                    SystemMonitor.Log.WriteLog("DBAccesser GetPrinterJobLog", "Mark1.1 _userTableFormatPrinterJoblog:", this._userTableFormatPrinterJoblog.TableFormatID);
                    // A cached format for a different table is replaced under mainLock. A matching
                    // format is reused and read again only when _recordList was cleared.
                    if (this._userTableFormatPrinterJoblog.TableFormatID != "PrinterKakinLog") 
                    {
                        lock (mainLock) 
                        {
                            SystemMonitor.Log.WriteLog("DBAccesser GetPrinterJobLog", "Mark1.1.1 _userTableFormatPrinterJoblog.TableFormatID != PrinterJobLogParser.TableNamel Begin", "-----");
                            dataStore.DeleteUserTableFormat(this._userTableFormatPrinterJoblog);
                            SystemMonitor.Log.WriteLog("DBAccesser GetPrinterJobLog", "Mark1.1.1 DeleteUserTableFormat", "End");
                            var lastFile = GetLastFile(printerTablePath, "PrinterKakinLog");
                            if (lastFile == null) return new List<PrinterJobLog>();
                            this._userTableFormatPrinterJoblog = dataStore.CreateUserTableFormat("PrinterKakinLog", lastFile);
                            SystemMonitor.Log.WriteLog("DBAccesser GetPrinterJobLog", "Mark1.1.1 CreateUserTableFormat", "End");
                            try
                            {
                                dataStore.ReadDBDataSet(this._userTableFormatPrinterJoblog);
                                SystemMonitor.Log.WriteLog("DBAccesser GetPrinterJobLog", "Mark1.1.1 ReadDBDataSet", "End");
                            }
                            catch (Exception ex)
                            {
                                SystemMonitor.Log.WriteLog("DBAccesser GetPrinterJobLog", "Mark1.1.1 ReadDBDataSet Exception:", ex.Message);
                                return new List<PrinterJobLog>();
                            }
                            this._recordList = dataStore.GetDataRecordList(this._userTableFormatPrinterJoblog);
                            SystemMonitor.Log.WriteLog("DBAccesser GetPrinterJobLog", "Mark1.1.1 GetDataRecordList", "End");
                        }
                    }
                    else 
                    {
                        SystemMonitor.Log.WriteLog("DBAccesser GetPrinterJobLog", "Mark1.1.2 else Begin", "-----");
                        if (this._recordList == null)
                        {
                            try
                            {
                                dataStore.ReadDBDataSet(this._userTableFormatPrinterJoblog);
                                SystemMonitor.Log.WriteLog("DBAccesser GetPrinterJobLog", "Mark1.1.2 ReadDBDataSet", "End");                                   
                            }
                            catch (Exception ex)
                            {
                                SystemMonitor.Log.WriteLog("DBAccesser GetPrinterJobLog", "Mark1.1.2 ReadDBDataSet Exception:", ex.Message);
                                return new List<PrinterJobLog>();
                            }
                            this._recordList = dataStore.GetDataRecordList(this._userTableFormatPrinterJoblog);
                            SystemMonitor.Log.WriteLog("DBAccesser GetPrinterJobLog", "Mark1.1.2 GetDataRecordList", "End");
                        }
                    }

                }
                else
                {
                    // With no cached format, the format is created and read without taking
                    // mainLock.
                    SystemMonitor.Log.WriteLog("DBAccesser GetPrinterJobLog", "Mark1.2 _userTableFormatPrinterJoblog = null Begin", "-----------");
                    string lastFile = GetLastFile(printerTablePath, "PrinterKakinLog");
                    if (lastFile == null) return new List<PrinterJobLog>();
                    this._userTableFormatPrinterJoblog = dataStore.CreateUserTableFormat("PrinterKakinLog", lastFile);
                    SystemMonitor.Log.WriteLog("DBAccesser GetPrinterJobLog", "Mark1.2 CreateUserTableFormat", "End");
                    try
                    {
                        dataStore.ReadDBDataSet(this._userTableFormatPrinterJoblog);
                        SystemMonitor.Log.WriteLog("DBAccesser GetPrinterJobLog", "Mark1.2 ReadDBDataSet", "End");
                    }
                    catch (Exception ex)
                    {
                        SystemMonitor.Log.WriteLog("DBAccesser GetPrinterJobLog", "Mark1.2 ReadDBDataSet Exception:", ex.Message);
                        return new List<PrinterJobLog>();
                    }
                    var recordList = dataStore.GetDataRecordList(this._userTableFormatPrinterJoblog);
                    SystemMonitor.Log.WriteLog("DBAccesser GetPrinterJobLog", "Mark1.2 GetDataRecordList", "End");
                    this._recordList = recordList;
                }

                // Pass one: all rows with the printer's Mac, over any time range but with the pin
                // and user filters, give the distinct PrinterId values that the Mac has been
                // stored under. A printer without a Mac property uses an empty string, which
                // MakeTheCondition turns into Mac = ''.
                var macstring = string.Empty;

                if (printer.GetProperty("Mac") != null)
                {
                    macstring = printer.GetProperty("Mac").ToString();
                }

                // find out the list for null print id

                var condition0 = MakeTheCondition(macstring, null, null, pin, userId, loginName, userName);

                var recList0 = _recordList.GetDataRecordCollection(condition0, "updateTime ASC");

                var pidList = new List<IDataRec>();

                var pidIntList = new List<object>();

                if (recList0.Count > 0)
                {
                    foreach (var item0 in recList0)
                    {
                        var pInt = item0.GetDataObject("PrinterId");
                        // The ids stay boxed, and List.Contains compares them with Equals, so
                        // equal int values count once. The current printerID is added if the Mac
                        // rows did not include it.
                        if (!pidIntList.Contains(pInt))
                        {
                            pidIntList.Add(pInt);
                        }
                    }
                }

                if (!pidIntList.Contains(printerID))
                {
                    pidIntList.Add(printerID);
                }

                // Pass two: for each collected id, rows with that id and no Mac in the requested
                // time range. Ids 3 and 8 run the filters PrinterId = '3' AND Mac IS NULL and
                // PrinterId = '8' AND Mac IS NULL, plus the date terms. The (int) unboxing throws
                // for a DBNull id, which sends control to the catch below.
                if (pidIntList.Count > 0)
                {
                    macstring = string.Empty;
                    foreach (var pid in pidIntList)
                    {
                        var condition = MakeTheCondition((int)pid, macstring, fromDateTime,
                        toDateTime, pin, userId, loginName, userName);

                        var recList = _recordList.GetDataRecordCollection(condition, "updateTime ASC");

                        if (recList.Count > 0)
                        {
                            pidList.AddRange(recList);
                        }
                    }
                }

                // Pass three: rows with the printer's Mac in the requested range. Pass two takes
                // only rows without a Mac and this pass only rows with this one, so no row is
                // counted twice. The result is pass two's rows grouped by id, each group in time
                // order, followed by pass three's rows; GetJoblog keeps the first count of them.
                if (printer.GetProperty("Mac") != null)
                {
                    macstring = printer.GetProperty("Mac").ToString();
                }

                var condition2 = MakeTheCondition(macstring, fromDateTime,
                toDateTime, pin, userId, loginName, userName);

                var recList2 = _recordList.GetDataRecordCollection(condition2, "updateTime ASC");

                pidList.AddRange(recList2);
                SystemMonitor.Log.WriteLog("DBAccesser GetPrinterJobLog", "Mark1.2 GetDataRecordCollection", "End");
                // The combined list goes to GetJoblog, which reads the column names from the
                // _recordList set above.
                return GetJoblog(printerID, pidList, count);

            }
            catch (Exception ex)
            {
                // Recovery path: the cached format is rebuilt under mainLock and the same three
                // passes run again. Here a printer without a Mac property makes
                // GetProperty("Mac").ToString() throw, and the inner catch returns an empty list.
                // That catch also covers a second failure of the query.
                SystemMonitor.Log.WriteLog("DBAccesser GetPrinterJobLog", "Mark2 catch Exception:", ex.Message);
                try
                {
                    SystemMonitor.Log.WriteLog("DBAccesser GetPrinterJobLog", "Mark2 catch Begin", "----------------------");
                    var dataStore = this._dataStore;
                    lock (mainLock)
                    {
                        dataStore.DeleteUserTableFormat(this._userTableFormatPrinterJoblog);
                        SystemMonitor.Log.WriteLog("DBAccesser GetPrinterJobLog", "Mark2.1 DeleteUserTableFormat", "End");
                        var lastFile = GetLastFile(printerTablePath, "PrinterKakinLog");
                        if (lastFile == null) return new List<PrinterJobLog>();
                        this._userTableFormatPrinterJoblog = dataStore.CreateUserTableFormat("PrinterKakinLog", lastFile);
                        SystemMonitor.Log.WriteLog("DBAccesser GetPrinterJobLog", "Mark2.1 CreateUserTableFormat", "End");
                        try
                        {
                            dataStore.ReadDBDataSet(this._userTableFormatPrinterJoblog);
                            SystemMonitor.Log.WriteLog("DBAccesser GetPrinterJobLog", "Mark2.1 ReadDBDataSet", "End");
                        }
                        catch (Exception ex2)
                        {
                            SystemMonitor.Log.WriteLog("DBAccesser GetPrinterJobLog", "Mark2.1 ReadDBDataSet Exception:", ex2.Message); 
                            return new List<PrinterJobLog>();
                        }
                        this._recordList = dataStore.GetDataRecordList(this._userTableFormatPrinterJoblog);
                        SystemMonitor.Log.WriteLog("DBAccesser GetPrinterJobLog", "Mark2.1 GetDataRecordList", "End");

                        // find out the list for null print id
                        var macstring = printer.GetProperty("Mac").ToString();

                        var condition0 = MakeTheCondition(macstring, null, null, pin, userId, loginName, userName);

                        var recList0 = _recordList.GetDataRecordCollection(condition0, "updateTime ASC");

                        var pidList = new List<IDataRec>();

                        var pidIntList = new List<object>();

                        if (recList0.Count > 0)
                        {
                            foreach (var item0 in recList0)
                            {
                                var pInt = item0.GetDataObject("PrinterId");
                                if (!pidIntList.Contains(pInt))
                                {
                                    pidIntList.Add(pInt);
                                }
                            }
                        }

                        if (!pidIntList.Contains(printerID))
                        {
                            pidIntList.Add(printerID);
                        }

                        if (pidIntList.Count > 0)
                        {
                            macstring = string.Empty;
                            foreach (var pid in pidIntList)
                            {
                                var condition = MakeTheCondition((int)pid, macstring, fromDateTime,
                                toDateTime, pin, userId, loginName, userName);

                                var recList = _recordList.GetDataRecordCollection(condition, "updateTime ASC");

                                if (recList.Count > 0)
                                {
                                    pidList.AddRange(recList);
                                }
                            }
                        }

                        macstring = printer.GetProperty("Mac").ToString();

                        var condition2 = MakeTheCondition(macstring, fromDateTime,
                        toDateTime, pin, userId, loginName, userName);

                        var recList2 = _recordList.GetDataRecordCollection(condition2, "updateTime ASC");

                        pidList.AddRange(recList2);

                        return GetJoblog(printerID, pidList, count);

                    }
                }
                catch (Exception exc)
                {
                    SystemMonitor.Log.WriteLog("DBAccesser GetPrinterJobLog", "Mark2 catch Exception:", exc.Message);
                    return new List<PrinterJobLog>();
                }
            }
        }

        /// <summary>
        /// Drops the cached job-log format from _dataStore and clears the cached records, so the
        /// next GetPrinterJobLog call rebuilds and rereads PrinterKakinLog. It takes no lock.
        /// </summary>
        public void ClearJobLogDBconnect()
        {

            if (this._userTableFormatPrinterJoblog != null)
            {
                _dataStore.DeleteUserTableFormat(this._userTableFormatPrinterJoblog);
                this._userTableFormatPrinterJoblog = null;
                this._recordList = null;
            }
            else
            {
                this._recordList = null;
            }
        }

        /// <summary>
        /// Returns every job log in the optional time range that matches the given pin and user
        /// values, for all printers, read through a private data store. No count limit or sort is
        /// applied. PrinterId and UpdateTime come from their columns; other columns are kept only
        /// when a format parser exists for them.
        /// </summary>
        public List<PrinterJobLog> GetPrinterJobLog(DateTime? fromDateTime, DateTime? toDateTime, string pin, string userId,
            string loginName, string userName)
        {
            var dataStore = databaseAccessImpl.CreateDataStore();
            var lastFile = GetLastFile(printerTablePath, "PrinterKakinLog");
            if (lastFile == null) return new List<PrinterJobLog>();
            var tableFormat = dataStore.CreateUserTableFormat("PrinterKakinLog", lastFile);
            try
            {
                dataStore.ReadDBDataSet(tableFormat);
            }
            catch
            {
                return new List<PrinterJobLog>();
            }

            var recordList = dataStore.GetDataRecordList(tableFormat);

            var conditionBuilder = new StringBuilder();
            if (fromDateTime.HasValue)
            {
                if (fromDateTime.GetType().Name != "DateTime")
                {
                    conditionBuilder.Append(" AND UpdateTime >= '" + fromDateTime.Value + "'");
                }
                else
                {
                    conditionBuilder.Append(" AND UpdateTime >= '" + fromDateTime.Value.ToString("O") + "'");
                }
            }
            if (toDateTime.HasValue)
            {
                if (toDateTime.GetType().Name != "DateTime")
                {
                    conditionBuilder.Append(" AND UpdateTime <= '" + toDateTime.Value + "'");
                }
                else
                {
                    conditionBuilder.Append(" AND UpdateTime <= '" + toDateTime.Value.ToString("O") + "'");
                }
            }
            if (pin != null)
            {
                conditionBuilder.Append(" AND PINID" + " = '" + EscapeFilterValue(pin) + "'");
            }
            if (userId != null)
            {
                conditionBuilder.Append(" AND USERID" + " = '" + EscapeFilterValue(userId) + "'");
            }
            if (loginName != null)
            {
                conditionBuilder.Append(" AND LOGINNAME" + " = '" + EscapeFilterValue(loginName) + "'");
            }
            if (userName != null)
            {
                conditionBuilder.Append(" AND USERNAME" + " = '" + EscapeFilterValue(userName) + "'");
            }
            var condition = conditionBuilder.ToString();
            if (condition.StartsWith(" AND"))
            {
                condition = condition.Remove(0, 4);
            }
            // When no parameter is set, an empty filter string is passed as is.
            var recList = recordList.GetDataRecordCollection(condition);

            var printerJobLogCollection = new List<PrinterJobLog>();
            List<string> keyList = recordList.GetDataObjectKey();
            foreach (var dataRec in recList)
            {
                var printerJobLog = new PrinterJobLog();
                foreach (var key in keyList)
                {
                    if (key == PrinterMetaFixedColumn.PrinterId.ToString())
                    {
                        // The unboxing cast needs an int cell, so a DBNull PrinterId throws out of
                        // the method.
                        printerJobLog.SetPrinterID((int)dataRec.GetDataObject(key));
                    }
                    else if (key == PrinterMetaFixedColumn.UpdateTime.ToString())
                    {
                        printerJobLog.SetUpdateTime((DateTime)dataRec.GetDataObject(key));
                    }
                    else
                    {
                        var formatParser = PrinterJobLogParser.GetInstance().GetFormatParser(key);
                        if (formatParser != null)
                        {
                            var test = formatParser.GetPrinterJobLogProperty(dataRec.GetDataObject(key));
                            printerJobLog.AddProperty(new Dictionary<string, List<PrinterJobLogProperty>> { { key, test } });
                        }
                    }
                }
                printerJobLogCollection.Add(printerJobLog);
            }

            return printerJobLogCollection;
        }

        /// <summary>
        /// Deletes job logs in the optional time range for one printer, or for all printers when
        /// printer is null, then writes the table and clears the cached job-log connection. Nothing
        /// is written when no row matches.
        /// </summary>
        public void DeletePrinterJobLog(Common.Printer.IPrinter printer, DateTime? fromDateTime, DateTime? toDateTime)
        {
            var dataStore = databaseAccessImpl.CreateDataStore();
            var lastFile = GetLastFile(printerTablePath, "PrinterKakinLog");
            if (lastFile == null) return;
            var tableFormat = dataStore.CreateUserTableFormat("PrinterKakinLog", lastFile);
            dataStore.ReadDBDataSet(tableFormat);
            var recordList = dataStore.GetDataRecordList(tableFormat);

            var recList = new List<IDataRec>();

            string condition0 = null;

            if (printer != null)
            {
                // find out the list for null print id
                var macstring = printer.GetProperty("Mac") != null ? printer.GetProperty("Mac").ToString() : string.Empty;

                // This uses the same three-pass selection as GetPrinterJobLog, so a delete removes
                // the history reachable by the printer's Mac, by its former ids and by its current
                // id. A missing Mac property is treated as an empty string.
                var condition00 = MakeTheCondition(macstring, null, null, null, null, null, null);

                // Unlike GetPrinterJobLog, this first pass has no pin or user filter, so every id
                // that the Mac was stored under is covered.
                var recList0 = recordList.GetDataRecordCollection(condition00);

                var pidList = new List<object>();

                if (recList0.Count > 0)
                {
                    foreach (var item0 in recList0)
                    {
                        var pInt = item0.GetDataObject("PrinterId");
                        if (!pidList.Contains(pInt))
                        {
                            pidList.Add(pInt);
                        }
                    }
                }

                var printid = printer.GetPrinterID();
                if (!pidList.Contains(printid))
                {
                    pidList.Add(printid);
                }

                if (pidList.Count > 0)
                {
                    // next
                    macstring = string.Empty;
                    foreach (var pid in pidList)
                    {
                        condition0 = MakeTheCondition((int)pid, macstring, fromDateTime, toDateTime, null, null, null, null);

                        var recList00 = recordList.GetDataRecordCollection(condition0);
                        if (recList00.Count > 0)
                        {
                            recList.AddRange(recList00);
                        }
                    }
                }

                // next
                macstring = printer.GetProperty("Mac") != null ? printer.GetProperty("Mac").ToString() : string.Empty;

                condition0 = MakeTheCondition(macstring, fromDateTime, toDateTime, null, null, null, null);

                var recList000 = recordList.GetDataRecordCollection(condition0);

                recList.AddRange(recList000);

            }
            else
            {

                // Without a printer, Mac is left unfiltered and only the time bounds apply. With
                // neither bound, the filter is empty.
                condition0 = MakeTheCondition(null, fromDateTime, toDateTime, null, null, null, null);

                recList = recordList.GetDataRecordCollection(condition0);
            }

            if (recList.Count > 0)
            {
                recordList.Delete(recList);

                dataStore.WriteDBDataSet(tableFormat);
            }

            PrinterFactory.GetInstance().GetComponent().ClearJobLogDBconnect();
        }

        /// <summary>
        ///     Deletes the records of the given tables except those of the given printers.
        /// </summary>
        /// <param name="tableList">The tables to clear.</param>
        /// <param name="pidList">The ids of the printers whose records are kept.</param>
        public void ClearLog(List<string> tableList, List<int> pidList)
        {
            // Builds one filter that excludes every kept id and runs it as a delete on each table:
            // ids 2 and 7 give PrinterId<> 2 AND PrinterId<> 7. A null or empty id list leaves the
            // filter empty.
            var conditionBuilder = new StringBuilder();
            if (pidList != null)
                foreach (var pid in pidList)
                {
                    conditionBuilder.Append(" AND " + PrinterMetaFixedColumn.PrinterId + "<> " + pid);
                }

            var condition = conditionBuilder.ToString();

            if (condition.StartsWith(" AND "))
            {
                condition = condition.Remove(0, 5);
            }
            // Each table is read, filtered and written separately through DeleteRecordList, each
            // with its own data store.
            foreach (var item in tableList)
            {
                DeleteRecordList(item, condition);
            }
        }

        /// <summary>
        /// Returns, for each printer, the rows of a property table in the range, with one
        /// PrinterProperty list per row. Rows are sorted by PrinterId so each printer's rows arrive
        /// together, and current tracks the printer of the running group. Rows for ids 3, 3 and 5
        /// give printer 3 two lists and printer 5 one. Rows whose id matches no printer are
        /// dropped.
        /// </summary>
        public Dictionary<IPrinter, List<List<IPrinterProperty>>> GetPrinterPropertys(List<IPrinter> printers, string propertyInfoName, DateTime fromDate, DateTime endDate)
        {
            var recordList = GetAllRecordList(propertyInfoName);
            var timeCondition = CreateDBTimeStr(printers, fromDate, endDate);
            var recordCollection = recordList.GetDataRecordCollection(timeCondition, PrinterMetaFixedColumn.PrinterId.ToString());

            var list = new Dictionary<IPrinter, List<List<IPrinterProperty>>>();
            var keys = recordList.GetDataObjectKey();
            IPrinter current = null;
            foreach (var dataRec in recordCollection)
            {
                var pid = Convert.ToInt32(dataRec.GetDataObject(PrinterMetaFixedColumn.PrinterId.ToString()));
                var temp = new List<IPrinterProperty>();
                // 每行数据里的数据
                foreach (var key in keys)
                {
                    var property = new PrinterProperty(key);
                    property.SetValue(dataRec.GetDataObject(key).ToString());
                    property.SetUpdateTime((DateTime)dataRec.GetDataObject(PrinterMetaFixedColumn.UpdateTime.ToString()));
                    temp.Add(property);
                }

                if (current == null)
                {
                    foreach (var printer in printers.Where(p => p.GetPrinterID() == pid))
                    {
                        current = printer;
                        list.Add(printer, new List<List<IPrinterProperty>> { temp });

                    }
                    continue;
                }

                if (pid != current.GetPrinterID())
                {
                    foreach (var printer in printers.Where(p => p.GetPrinterID() == pid))
                    {
                        current = printer;
                        list.Add(printer, new List<List<IPrinterProperty>> { temp });

                    }
                    continue;
                }

                // A row for the running printer is appended to that printer's list.
                list[current].Add(temp);
            }

            return list;
        }

        /// <summary>
        /// Combines the range on UpdateTime with an OR of the printers' ids. Both dates are
        /// non-nullable, so the range always has two terms and both bracketed groups are added.
        /// Printers 3 and 5 give ( &lt;range&gt; ) and ( PrinterId = 3 OR PrinterId = 5 ).
        /// </summary>
        private string CreateDBTimeStr(IEnumerable<IPrinter> printers, DateTime fromDate, DateTime endDate)
        {
            var conditionItem = CreateDBTimeStr(fromDate, endDate, PrinterMetaFixedColumn.UpdateTime.ToString());
            var conditionItems = new List<string>();
            if (!string.IsNullOrEmpty(conditionItem))
            {
                conditionItems.Add(" ( " + conditionItem + " ) ");
            }

            var tempItem = string.Join(" OR ",
                         printers.Select(printer => PrinterMetaFixedColumn.PrinterId + " = " + printer.GetPrinterID())
                                 .ToList());

            if (!string.IsNullOrEmpty(conditionItem))
            {
                conditionItems.Add(" ( " + tempItem + " ) ");
            }
            return string.Join(" and ", conditionItems);
        }
    }
}
