/*
 * Keeps a named group of printers and sub-groups with a string property map. Each membership
 * change or deletion is written through the shared PrinterDataBaseAccesser in a start, commit or
 * roll back transaction, and a failure is raised as a GaiaException. The Refresh overloads run
 * per-printer work on PrinterThread instances. The synchronous ones wait for every thread, then
 * save info tables and notify alert handlers. The handler-taking ones check their input on the
 * caller's thread and then run a private Request method through a delegate's BeginInvoke. The
 * group observes the printers and sub-groups it adds and drops them when they report deletion, and
 * four lock objects separate database work, the printer list, the property map and the sub-group
 * list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.DatabaseAccess;
using Ralmevex.Valronia.Biz.SystemMonitor;


namespace Ralmevex.Valronia.Biz.Printer
{
    using Log = Ralmevex.Valronia.Biz.SystemMonitor.Log;
    /// <summary>
    /// 描述打印机分组
    /// </summary>
    [DataContract]
    public class PrinterGroup : Observable, IPrinterGroup, IObserver
    {
        /// <summary> 
        /// 线程同步锁对象
        /// </summary>
        [DataMember]
        private readonly object selfLock = new object();
        /// <summary> 
        /// 线程同步锁对象
        /// </summary>
        [DataMember]
        private readonly object printerListLock = new object();
        /// <summary> 
        /// 线程同步锁对象
        /// </summary>
        [DataMember]
        private readonly object propertysLock = new object();
        /// <summary> 
        /// 线程同步锁对象
        /// </summary>
        [DataMember]
        private readonly object subGroupListLock = new object();

        /// <summary> 
        /// 分组编号
        /// </summary>
        [DataMember]
        private int groupId = 0;
        /// <summary> 
        /// 分组名称
        /// </summary>
        [DataMember]
        private string groupName;
        /// <summary> 
        /// 打印机分组中的打印机列表
        /// </summary>
        [DataMember]
        private List<IPrinter> printerList;
        /// <summary> 
        /// 打印机分组中的属性
        /// </summary>
        [DataMember]
        private Dictionary<string, string> properties;
        /// <summary> 
        /// 打印机分组中的子打印机列表
        /// </summary>
        [DataMember]
        private List<IPrinterGroup> subGroupList;
        /// <summary>
        /// 打印机分组关联的卡图信息
        /// </summary>
        [DataMember]
        private PrinterGroupMap map = null;

        /// <summary>
        /// 初始化打印机分组类实例。
        /// </summary>
        public PrinterGroup()
        {
            // Only this constructor creates both lists; the other constructors leave them null,
            // which is why GetPrinters, GetSubGroup and the Add and Set methods create lists on
            // demand and the Refresh overloads return early on a null printer list.
            printerList = new List<IPrinter>();
            subGroupList = new List<IPrinterGroup>();
        }

        /// <summary> 
        /// 初始化打印机分组类实例
        /// </summary>
        public PrinterGroup(int id)
        {
            // Neither the lists nor properties are created here, so GetProperty(name) and
            // SetProperty(name, value) throw the "is null" GaiaException on a group built this way
            // until properties is assigned.
            groupId = id;
        }

        /// <summary> 
        /// 初始化打印机分组类实例
        /// </summary>
        /// <param name="printerGroupName">打印机分组名称</param>
        /// <exception cref="GaiaException">添加打印机分组的数据库操作失败</exception>
        public PrinterGroup(string printerGroupName)
        {
            // groupName and properties must be filled before AddNewPrinterGroup runs below,
            // because that call receives this partly built object.
            groupName = printerGroupName;
            properties = PrinterGroupMetaParser.GetInstance().GetPropertys();
            // The indexer overwrites the template's GroupName entry, or adds it if the template
            // lacks one, so the stored row carries the new name.
            properties[PrinterMetaFixedColumn.GroupName.ToString()] = printerGroupName;

            // The insert runs in its own transaction, and the id returned by AddNewPrinterGroup
            // becomes groupId, replacing the default 0.
            PrinterDataBaseAccesser accesser = PrinterDataBaseAccesser.GetInstance();
            accesser.StartTransaction();

            try
            {
                groupId = accesser.AddNewPrinterGroup(this);
                accesser.Commit();
            }
            catch (Exception ex)
            {
                // The transaction is rolled back first; a GaiaException is rethrown with its
                // original stack, and any other exception is wrapped as a DataBaseOperatorError
                // that keeps it as the inner exception.
                accesser.RollBack();
                if (ex is GaiaException)
                {
                    throw;
                }
                throw new GaiaException("DBAction of Adding PrinterGroup error", 
                    ex, 
                    GaiaError.DataBaseOperatorError, 
                    GaiaLevel.LevelC);
            }
            // Observers are attached and told of the Add only after the insert has committed, so a
            // failed insert leaves the printer component unnotified.
            PrinterFactory pf = PrinterFactory.GetInstance();
            IObserver breceiver = (IObserver)pf.GetComponent();
            AttachObserver(breceiver);
            NotifyObservers(ObservableAction.Add);
        }

        /// <summary> 
        /// 初始化打印机分组类实例
        /// </summary>
        /// <param name="groupId">分组编号</param>
        /// <param name="groupName">分组名称</param>
        public PrinterGroup(int groupId, string groupName)
        {
            // This constructor is used for groups that already exist: it neither inserts a row nor
            // notifies observers, and both lists stay null until first use.
            this.groupId = groupId;
            this.groupName = groupName;

            properties = PrinterGroupMetaParser.GetInstance().GetPropertys();
        }

        /// <summary>
        /// 获取分组编号
        /// </summary>
        /// <returns>分组编号</returns>
        public int GetGroupId()
        {
            return groupId;
        }

        /// <summary>
        /// 获取分组名称
        /// </summary>
        /// <returns>分组名称</returns>
        public string GetGroupName()
        {
            return groupName;
        }
       
        /// <summary>
        /// 删除分组
        /// </summary>
        public void Delete()
        {
            // selfLock is held for the whole deletion and the notification, so Delete does not
            // interleave with Save or with the save phases of the parameterless Refresh, which
            // take the same lock.
            lock (selfLock)
            {
                PrinterDataBaseAccesser accesser = PrinterDataBaseAccesser.GetInstance();
                accesser.StartTransaction();

                try
                {
                    // The filter is built by plain formatting; for group 7 it reads "GroupId = 7"
                    // and removes the group row and every printer-relation row of the group.
                    string filterStr = string.Format("{0} = {1}", PrinterMetaFixedColumn.GroupId.ToString(), groupId);
                    accesser.DeleteRecordList(PrinterMetaFixedTable.PrinterGroupInfo.ToString(), filterStr);
                    accesser.DeleteRecordList(PrinterMetaFixedTable.PrinterGroupRelationInfo.ToString(), filterStr);

                    // Sub-group links are removed where this group is either parent or child; for
                    // group 7 the filter reads "GroupId = 7 Or SubGroupId = 7".
                    filterStr = string.Format("{0} = {1} Or {2} = {3}", PrinterMetaFixedColumn.GroupId.ToString(), groupId, PrinterMetaFixedColumn.SubGroupId.ToString(), groupId);
                    accesser.DeleteRecordList(PrinterMetaFixedTable.SubGroupRelationInfo.ToString(), filterStr);

                    accesser.Commit();
                }
                catch
                {
                    // Any failure in the three deletions rolls back all of them and is reported as
                    // one DataBaseOperatorError.
                    accesser.RollBack();
                    throw new GaiaException("Printer save action error",
                        GaiaError.DataBaseOperatorError,
                        GaiaLevel.LevelC);
                }
                // Observers such as a parent group that attached itself in AddPrinterGroup receive
                // this Delete in Notified and drop this group from their sub-group lists.
                NotifyObservers(ObservableAction.Delete);
            }
        }

        /// <summary> 
        /// 获取字典中一个DictionaryEntry表
        /// </summary>
        /// <returns>一个DictionaryEntry</returns>
        public Dictionary<string, string> GetProperty()
        {
            // The returned dictionary is the live field, so a caller's edits take effect at once
            // without propertysLock and without the duplicate-name check in SetProperty.
            return properties;
        }
        
        
        /// <summary>
        /// 得到一个可用间接分组中的属性
        /// </summary>
        /// <param name="propertyName">要获得的属性名称</param>
        /// <returns>属性值</returns>
        /// <exception cref="GaiaException">Propertys为空，属性名为空，没有此属性</exception>
        public string GetProperty(string propertyName)
        {
            // The name is checked before the lock; an empty string is rejected just like null.
            if (string.IsNullOrEmpty(propertyName))
            {
                throw new GaiaException("PropertyName is null",
                    GaiaError.InputCheckError,
                    GaiaLevel.LevelA);
            }
            string result;
            lock (propertysLock)
            {
                if (properties == null)
                {
                    throw new GaiaException("This Propertys is null",
                        GaiaError.InputCheckError,
                        GaiaLevel.LevelA);
                }
                // A missing key raises instead of returning null, so callers may only ask for keys
                // that the meta template or a later SetProperty(Dictionary) put into the map.
                if (!properties.ContainsKey(propertyName))
                {
                    throw new GaiaException("Get not existed property error",
                       GaiaError.InputCheckError,
                       GaiaLevel.LevelA);
                    
                }
                result = properties[propertyName];
            }
            return result;
        }

        /// <summary>
        /// 得到一个分组中可以用的打印机
        /// </summary>
        /// <returns>分组中的打印机列表</returns>
        public List<IPrinter> GetPrinters()
        {
            // The lazily created list is stored in the field, so later calls and AddPrinter work
            // on the same instance; callers get the live list, not a copy.
            return printerList ?? (printerList = new List<IPrinter>());
        }

        /// <summary>
        /// 得到一个分组中可以用的子分组
        /// </summary>
        /// <returns>子分组列表</returns>
        public List<IPrinterGroup> GetSubGroup()
        {
            // Like GetPrinters, this stores the new list so later AddPrinterGroup and SetSubGroup
            // calls share it.
            if (subGroupList == null)
            {
                subGroupList = new List<IPrinterGroup>();
            }
            return subGroupList;
        }

        /// <summary> 
        /// 从设备刷新打印机分组(定时刷新，所有的status和supply未定刷新)
        /// </summary>
        /// <remarks>将此单帐务中的打印机从对应的设备中刷新</remarks>
        /// 
        public void Refresh()
        {
            // With no printer list nothing is refreshed or saved, and the alert handlers at the
            // end are not notified either.
            if (printerList == null)
            {
                return;
            }
            Log.WriteLogByTime("Refresh_task_trace", "scedule  Refresh printer Num: ",printerList.Count.ToString(CultureInfo.InvariantCulture) );

            PrinterDataBaseAccesser accesser = PrinterDataBaseAccesser.GetInstance();

            // One thread per printer runs Printer.GroupRefresh with false; the cast to the
            // concrete Printer type means every member must be a Printer, not just an IPrinter.
            List<PrinterThread<IPrinter>> threadList = printerList.Select(printer => new PrinterThread<IPrinter>(((Printer)printer).GroupRefresh, false)).ToList();
            List<PrinterThread<IPrinter>> curThreadList = new List<PrinterThread<IPrinter>>();
            // Threads are started in batches: once 200 are running, all of them are awaited before
            // the next one starts, so 450 printers run as batches of 200, 200 and 50.
            foreach (PrinterThread<IPrinter> t in threadList)
            {
                t.Start();
                curThreadList.Add(t);
                if (curThreadList.Count >= 200)
                {
                    foreach (PrinterThread<IPrinter> t2 in curThreadList)
                    {
                        t2.Wait();
                    }
                    curThreadList = new List<PrinterThread<IPrinter>>();
                }
            }
            // This waits for the last partial batch, the 50 in a 450-printer run; when the count
            // is an exact multiple of 200 this list is empty.
            foreach (PrinterThread<IPrinter> t3 in curThreadList)
            {
                t3.Wait();
            }

            // infoDict groups printers by the info names they report: A and B reporting Status and
            // Supply plus C reporting only Status give Status mapped to A, B, C and Supply mapped
            // to A, B.
            Dictionary<string, List<Printer>> infoDict;
            infoDict = new Dictionary<string, List<Printer>>();
            Log.WriteLogByTime("Refresh_task_trace", "Scedule SavePrinterBasicProperty save: ", "Bgein...................");
            foreach (Printer printer in printerList)
            {
                // The lock is taken per printer, not around the loop, so Save or Delete can run
                // between two printers.
                lock (selfLock)
                {
                    // Printers for which PrinterEx.GetAgentFlag is true are left out of both the
                    // info grouping and the basic-property save.
                    if (PrinterEx.GetAgentFlag(printer)) continue;
                    foreach (string info in printer.GetInfos().Keys)
                    {
                        if (!infoDict.ContainsKey(info))
                        {
                            infoDict.Add(info, new List<Printer> { printer });
                        }
                        else
                        {
                            infoDict[info].Add(printer);
                        }
                    }
                    // Basic properties are written printer by printer, before any info table is
                    // written below.
                    accesser.SavePrinterBasicPropertys(printer);
                    Log.WriteLogByTime("Refresh_task_trace", "Scedule SavePrinterBasicProperty save: ", "end...................");
                }
            }
            Log.WriteLogByTime("Refresh_task_trace", "Scedule DoSavePrinterProperty save: ", "Bgein...................");
            // Each info name is written twice, once through DoSavePrinterProperty and once through
            // DoSavePrinterPropertyTheNew; an exception stops the remaining names, is only logged,
            // and Refresh goes on to the alert handlers.
            lock (selfLock)
            {
                try
                {
                    foreach (var item in infoDict)
                    {
                        DoSavePrinterProperty(item.Key, item.Value);
                        DoSavePrinterPropertyTheNew(item.Key, item.Value);
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteLogByTime("Refresh_task_trace", "Scedule DoSavePrinterProperty Exception: ", ex.Message);
                }
            }
            Log.WriteLogByTime("Refresh_task_trace", "scedule DoSavePrinterProperty save: ", "end...................");
            //向警告事件处理器发送通知
            Dictionary<string, IAlertEventHandler> alertEventHandlerList = ((PrinterComponent)PrinterFactory.GetInstance().GetComponent()).GetAlertEventHandlerList();
            foreach (KeyValuePair<string, IAlertEventHandler> item in alertEventHandlerList)
            {
                string key = item.Key;
                IAlertEventHandler alertEventHandler = item.Value;
                // Each handler has its own try, so one failing handler does not keep the others
                // from being notified.
                try
                {
                    alertEventHandler.Send(key, GetPrinters(), string.Empty);
                }
                catch { }//忽略不可弥补的异常（一般为数据不完备引起），该次警告事件处理失败
            }
        }

        /// <summary>
        /// Writes an upsert into the table named after the info plus "TheNew": existing rows are
        /// loaded, a printer with a row is updated in place, a printer without one is inserted
        /// through DoSave, and the table is written once at the end.
        /// </summary>
        private void DoSavePrinterPropertyTheNew(string info, List<Printer> printerListCotainsInfo)
        {
            PrinterDataBaseAccesser dataBaseAccesser = PrinterDataBaseAccesser.GetInstance();

            IDataStore dataStore = dataBaseAccesser.databaseAccessImpl.CreateDataStore();
            // For info "Status" the table and file name are built from "StatusTheNew", with
            // GetLastFile choosing the file under printerTablePath.
            string writeFilePath = PrinterDataBaseAccesser.GetLastFile(dataBaseAccesser.printerTablePath, info + "TheNew");

            AbstractUserTableFormat writeTable = dataStore.CreateUserTableFormat(info + "TheNew", writeFilePath);
            // Unlike DoSavePrinterProperty, this loads the stored records first, so the PrinterId
            // lookup below can find existing rows.
            dataStore.ReadDBDataSet(writeTable);

            IDataRecordList recordList = dataStore.GetDataRecordList(writeTable);
            var recList = recordList.GetDataRecordCollection();

            foreach (Printer printer in printerListCotainsInfo)
            {
                // Each printer scans the whole record collection, and the cast to int requires the
                // PrinterId column to hold boxed int values.
                var recWhere = from dataRec in recList
                               let pid = (int)dataRec.GetDataObject(PrinterMetaFixedColumn.PrinterId.ToString())
                               where pid == printer.GetPrinterID()
                               select dataRec;

                // Only the first matching record is used; if several rows share one printer id,
                // only that first one is updated.
                IDataRec printerRec = recWhere.FirstOrDefault();
                if (printerRec == null)
                {
                    DoSave(printer, info, dataBaseAccesser, recordList, dataStore, writeTable);
                }
                else
                {
                    // The update path writes GetAllPropertys, while the insert path through DoSave
                    // writes only GetAllSaveAbleProperties.
                    dataBaseAccesser.DoUpdatePrinterDataToDataBase(printerRec, printer.GetPrinterID(),
                                                          printer.GetInfos()[info].GetAllPropertys(), dataStore,
                                                          writeTable, DateTime.Now);
                }
            }
            dataStore.WriteDBDataSet(writeTable);
        }

        /// <summary>
        /// Writes to the table named after the info itself; it does not call ReadDBDataSet first,
        /// and every printer goes through the insert path of DoSave.
        /// </summary>
        private void DoSavePrinterProperty(string info, List<Printer> printerListCotainsInfo)
        {
            PrinterDataBaseAccesser dataBaseAccesser = PrinterDataBaseAccesser.GetInstance();

            IDataStore dataStore = dataBaseAccesser.databaseAccessImpl.CreateDataStore();
            string writeFilePath = PrinterDataBaseAccesser.GetLastFile(dataBaseAccesser.printerTablePath, info);

            AbstractUserTableFormat writeTable = dataStore.CreateUserTableFormat(info, writeFilePath);
            IDataRecordList recordList = dataStore.GetDataRecordList(writeTable);

            foreach (Printer printer in printerListCotainsInfo)
            {
                DoSave(printer, info, dataBaseAccesser, recordList, dataStore, writeTable);
            }
            // All printers of this info are written to the data set first and then stored in one
            // write.
            dataStore.WriteDBDataSet(writeTable);
        }

        /// <summary>
        /// UpdateTime is stamped before saving, and an exception from that setter is ignored so the
        /// save still happens; the save uses its own separate DateTime.Now.
        /// </summary>
        private static void DoSave(Printer printer, string info, PrinterDataBaseAccesser dataBaseAccesser, 
            IDataRecordList recordList, IDataStore dataStore, AbstractUserTableFormat writeTable)
        {
            try
            {
                printer.UpdateTime = DateTime.Now;
            }
            catch { }

            // GetInfos()[info] requires the printer to report this info; Refresh keeps that true
            // by grouping printers only under keys from their own GetInfos.
            dataBaseAccesser.DoSavePrinterDataToDataBase(recordList, printer.GetPrinterID(),
                                                     printer.GetInfos()[info].GetAllSaveAbleProperties(),
                                                     dataStore, writeTable, DateTime.Now);
        }

        /// <summary>
        /// Makes the same insert-or-update choice as the loop in DoSavePrinterPropertyTheNew, but
        /// finds the row with a filter string, for printer 12 "PrinterId = 12", since string.Format
        /// turns the enum into its member name.
        /// </summary>
        private static void DoSaveTheNew(Printer printer, string info, PrinterDataBaseAccesser dataBaseAccesser,
            IDataRecordList recordList, IDataStore dataStore, AbstractUserTableFormat writeTable)
        {
            var dataCollection = recordList.GetDataRecordCollection(string.Format("{0} = {1}", PrinterMetaFixedColumn.PrinterId, printer.GetPrinterID()));
            if (dataCollection.Count == 0)
            {
                DoSave(printer, info, dataBaseAccesser, recordList, dataStore, writeTable);
            }
            else
            {
                // When several rows match, only the first in the filtered collection is updated.
                dataBaseAccesser.DoUpdatePrinterDataToDataBase(dataCollection[0], printer.GetPrinterID(),
                                                              printer.GetInfos()[info].GetAllPropertys(), dataStore,
                                                              writeTable, DateTime.Now);
            }
        }

        /// <summary>
        /// 从设备刷新打印机分组，完成后通知parentGroup(定时刷新，all，supply，status未定刷新)
        /// </summary>
        /// <param name="groupHandler">组刷新委托，分组中打印机刷新完成后要调用的方法</param>
        /// <remarks>将此分组中的打印机从对应设备中刷新，刷新完成后调用parentGroup的相应方法</remarks>
        /// <exception cref="GaiaException">groupHandler为空</exception>
        public void Refresh(GroupHandler groupHandler)
        {
            // All checks run on the caller's thread, since the work below runs elsewhere and the
            // caller gets no result from it.
            if (groupHandler == null)
            {
                throw new GaiaException("groupHandler is null",
                   GaiaError.InputCheckError,
                   GaiaLevel.LevelA);
            }
            // A group with no printer list returns silently, and groupHandler is not called.
            if (printerList == null)
            {
                return;
            }
            //因为异步方法无法返回异常给主线程，所以在起始主调用进行对合法性的检验抛出异常
            RequestGroupHandler handler = RequestGroup;
            // The delegate type binds the RequestGroup overload that takes only a GroupHandler;
            // BeginInvoke runs it on a thread-pool thread and the returned IAsyncResult is
            // discarded, so this method returns at once.
            handler.BeginInvoke(groupHandler, null, null);
        }

        /// <summary>
        /// 启动所有打印机尝试唤醒设备并刷新
        /// </summary>
        /// <param name="printerHandler">单打印机刷新完成委托</param>
        /// <exception cref="GaiaException">输入检查错误或为空</exception>
        public void RefreshWakeUpAll(GroupSinglePrinterHandler printerHandler)
        {
            // Same contract as Refresh(GroupSinglePrinterHandler), but the worker runs each
            // printer's DoPrinterRefreshWakeUp instead of DoPrinterRefresh.
            if (printerHandler == null)
            {
                throw new GaiaException("printerHandler is null",
                   GaiaError.InputCheckError,
                   GaiaLevel.LevelA);
            }
            if (printerList == null)
            {
                return;
            }
            //因为异步方法无法返回异常给主线程，所以在起始主调用进行对合法性的检验抛出异常
            RequestGroupSinglePrinterHandler handler = RequestGroupSinglePrinterWakeUp;
            // RequestGroupSinglePrinterWakeUp then runs in the background, limited by the
            // semaphore that init_taskPool builds.
            handler.BeginInvoke(printerHandler, null, null);
        }
        /// <summary>
        /// 从设备刷新打印机分组，每台打印机刷新完成后激发单打印机刷新完成事件(定时刷新，all，supply，status)
        /// </summary>
        /// <param name="printerHandler">单打印机刷新完成委托</param>
        /// <remarks>将此分组中的打印机从对应设备中刷新，刷新完成后激发单打印机刷新完成事件</remarks>
        /// <exception cref="GaiaException">printerHandler为空</exception>
        public void Refresh(GroupSinglePrinterHandler printerHandler)
        {
            // A null handler is rejected here because the worker calls it for every printer and
            // once more at the end.
            if (printerHandler == null)
            {
                throw new GaiaException("printerHandler is null",
                   GaiaError.InputCheckError,
                   GaiaLevel.LevelA);
            }
            if (printerList == null)
            {
                return;
            }

            //因为异步方法无法返回异常给主线程，所以在起始主调用进行对合法性的检验抛出异常

            RequestGroupSinglePrinterHandler handler = RequestGroupSinglePrinter;
            // The one-argument delegate type picks the semaphore-limited RequestGroupSinglePrinter
            // overload rather than the sequential one that takes propertyInfo.
            handler.BeginInvoke(printerHandler, null, null);
        }

        /// <summary>
        /// 从设备刷新打印机分组（特定属性状态刷新），完成后通知警告事件处理器
        /// </summary>
        /// <param name="propertyInfo">请求新的参数</param>
        /// <remarks>将此分组中的打印机从对应设备中刷新</remarks>
        /// <exception cref="GaiaException">propertyInfo为空</exception>
        public void Refresh(string propertyInfo)
        {
            // This overload runs synchronously on the caller's thread and returns only after every
            // printer has refreshed.
            if (string.IsNullOrEmpty(propertyInfo))
            {
                throw new GaiaException("propertyInfo is null",
                    GaiaError.InputCheckError,
                    GaiaLevel.LevelA);
            }
            if (printerList == null)
            {
                return;
            }

            var threadList = new List<PrinterThread<IPrinter>>();

            
            // Unlike the parameterless Refresh there is no batching: one thread is started per
            // printer, and all are awaited afterwards.
            foreach (var t in printerList.Select(printer => new PrinterThread<IPrinter>(((Printer)printer).GroupRefresh, propertyInfo)))
            {
                t.Start();
                threadList.Add(t);
            }

            foreach (var t in threadList)
            {
                t.Wait();
            }

            // The comparison is exact and case-sensitive: only "Status" and "Supply" notify the
            // alert handlers, and any other name refreshes without notifying them.
            if (propertyInfo.Equals("Status") || propertyInfo.Equals("Supply"))
            {
                Dictionary<string, IAlertEventHandler> alertEventHandlerList = ((PrinterComponent)PrinterFactory.GetInstance().GetComponent()).GetAlertEventHandlerList();
                foreach (KeyValuePair<string, IAlertEventHandler> item in alertEventHandlerList)
                {
                    string key = item.Key;
                    IAlertEventHandler alertEventHandler = item.Value;
                    // Unlike the parameterless Refresh, a handler's exception is not caught here,
                    // so it stops the remaining handlers and reaches the caller.
                    alertEventHandler.Send(key, GetPrinters(), propertyInfo);
                }
            }
        }

        /// <summary>
        /// 从设备刷新打印机分组，完成后通知parentGroup（特定属性status和supply刷新）
        /// </summary>
        /// <param name="propertyInfo">系统正在采集的属性名称集合</param>
        /// <param name="groupHandler">组刷新委托，分组中打印机刷新完成后要调用的方法</param>
        /// <remarks>将此分组中的打印机从对应设备中刷新，刷新完成后调用parentGroup的相应方法</remarks>
        /// <exception cref="GaiaException">groupHandler为空，propertyInfo为空</exception>
        public void Refresh(string propertyInfo, GroupHandler groupHandler)
        {
            // groupHandler is checked before propertyInfo, so when both are bad the reported error
            // is the null handler.
            if (groupHandler == null)
            {
                throw new GaiaException("groupHandler is null",
                   GaiaError.InputCheckError,
                   GaiaLevel.LevelA);
            }
            if (string.IsNullOrEmpty(propertyInfo))
            {
                throw new GaiaException("propertyInfo is null",
                    GaiaError.InputCheckError,
                    GaiaLevel.LevelA);
            }
            if (printerList == null)
            {
                return;
            }
            //因为异步方法无法返回异常给主线程，所以在起始主调用进行对合法性的检验抛出异常
            RequestGroupPropertyHandler handler = RequestGroup;
            // The two-argument delegate type binds the RequestGroup overload that passes
            // propertyInfo to every Printer.Refresh.
            handler.BeginInvoke(propertyInfo, groupHandler, null, null);
        }

        /// <summary>
        /// 从设备刷新打印机分组，每台打印机刷新完成后激发单打印机刷新完成事件(特定信息status和supply刷新)
        /// </summary>
        /// <param name="propertyInfo">系统正在采集的属性名称集合</param>
        /// <param name="printerHandler">单打印机刷新完成委托</param>
        /// <remarks>将此分组中的打印机从对应设备中刷新，刷新完成后激发单打印机刷新完成事件</remarks>
        /// <exception cref="GaiaException">printerHandler为空，propertyInfo为空</exception>
        public void Refresh(string propertyInfo, GroupSinglePrinterHandler printerHandler)
        {
            // Same checks as Refresh(string, GroupHandler), but the handler is called once per
            // printer rather than once for the group.
            if (printerHandler == null)
            {
                throw new GaiaException("printerHandler is null",
                   GaiaError.InputCheckError,
                   GaiaLevel.LevelA);
            }
            if (string.IsNullOrEmpty(propertyInfo))
            {
                throw new GaiaException("propertyInfo is null",
                    GaiaError.InputCheckError,
                    GaiaLevel.LevelA);
            }
            if (printerList == null)
            {
                return;
            }
            //因为异步方法无法返回异常给主线程，所以在起始主调用进行对合法性的检验抛出异常
            RequestGroupSinglePrinterPropertyHandler handler = RequestGroupSinglePrinter;
            // The delegate binds RequestGroupSinglePrinter(string, ...), which refreshes the
            // printers one at a time.
            handler.BeginInvoke(propertyInfo, printerHandler, null, null);
        }

        /// <summary>
        /// 将一个打印机分组保存到数据库
        /// </summary>
        public void Save()
        {
            // Save takes selfLock, so it cannot run alongside Delete or the save phases of the
            // parameterless Refresh.
            lock (selfLock)
            {
                PrinterDataBaseAccesser accesser = PrinterDataBaseAccesser.GetInstance();
                accesser.StartTransaction();

                try
                {
                    // A copy is saved, so adding the Map key does not change the in-memory
                    // properties; a map with MapId 3 writes "3" under Map, and with no map any Map
                    // value already present is saved unchanged.
                    Dictionary<string, string> propertyMap = properties.ToDictionary(p => p.Key, p => p.Value);
                    if (map != null)
                    {
                        if (!propertyMap.ContainsKey(PrinterMetaFixedColumn.Map.ToString()))
                        {
                            propertyMap.Add(PrinterMetaFixedColumn.Map.ToString(),
                                            map.MapId.ToString(CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            propertyMap[PrinterMetaFixedColumn.Map.ToString()] =
                                map.MapId.ToString(CultureInfo.InvariantCulture);
                        }
                    }

                    // The saved row is chosen by groupId, so a group still carrying the default id
                    // 0 writes under 0.
                    accesser.SaveGroup(groupId, propertyMap);
                    accesser.Commit();

                    // The community copy runs after Commit but inside the try, so a failure there
                    // also reaches the catch and is reported as a save error.
                    DoSaveSNMPCommunity();
                }
                catch
                {
                    accesser.RollBack();
                    throw new GaiaException("Printer save action error",
                        GaiaError.DataBaseOperatorError,
                        GaiaLevel.LevelC);
                }
            }
        }

        /// <summary>
        /// Copies the group's read and write SNMP community strings onto every member printer's
        /// basic properties, then saves each printer's "Basic" info; a missing key makes the
        /// Dictionary indexer throw, which Save turns into its GaiaException.
        /// </summary>
        private void DoSaveSNMPCommunity()
        {
            string readSNMPCommunity = properties["ReadSNMPCommunity"];
            string writeSNMPCommunity = properties["WriteSNMPCommunity"];

            // A null community value is skipped, but the printers are still saved further down.
            if (readSNMPCommunity != null && printerList != null)
            {
                foreach (IPrinter printer in printerList)
                {
                    printer.SetBasicProperty("ReadSNMPCommunity", readSNMPCommunity);
                }
            }
            if (writeSNMPCommunity != null && printerList != null)
            {
                foreach (IPrinter printer in printerList)
                {
                    printer.SetBasicProperty("WriteSNMPCommunity", writeSNMPCommunity);
                }
            }
            if (printerList != null)
            {
                foreach (IPrinter printer in printerList)
                {
                    printer.Save("Basic");
                }
            }
        }

        /// <summary>
        /// 设置一个可用分组中的属性
        /// </summary>
        /// <param name="propertyName">要获得的属性名称</param>
        /// <param name="propertyValue">属性值</param>
        /// <exception cref="GaiaException">属性值为空，Propertys为空，没有此属性</exception>
        public void SetProperty(string propertyName, string propertyValue)
        {
            // Only keys already in the map can be set; the value itself may be null or empty.
            if (string.IsNullOrEmpty(propertyName))
            {
                throw new GaiaException("ps is null",
                    GaiaError.InputCheckError,
                    GaiaLevel.LevelA);
            }

            lock (propertysLock)
            {
                if (properties == null)
                {
                    throw new GaiaException("properties is null",
                        GaiaError.NullReferenceError,
                        GaiaLevel.LevelA);
                }
                if (!properties.ContainsKey(propertyName))
                {
                    throw new GaiaException("ps not exists",
                        GaiaError.NullReferenceError,
                        GaiaLevel.LevelA);
                }
                // The name is checked and applied through ChangeGroupName before the map is
                // written, so a rejected duplicate name leaves both groupName and the property
                // unchanged.
                if (propertyName == PrinterMetaFixedColumn.GroupName.ToString())
                {
                    ChangeGroupName(propertyValue);
                }
                if (properties.ContainsKey(propertyName))
                {
                    properties[propertyName] = propertyValue;
                    
                }
                else
                {
                    properties.Add(propertyName, propertyValue);
                }
            }
        }

        /// <summary>
        /// 增加一台打印机
        /// </summary>
        /// <param name="printer">打印机对象</param>
        /// <exception cref="GaiaException">打印机已经存在于打印机分组打印机集合中</exception>
        public void AddPrinter(IPrinter printer)
        {
            // printerListLock is held across the database write, so two concurrent adds of the
            // same printer cannot both pass the Contains check.
            lock (printerListLock)
            {
                if (printerList == null)
                {
                    printerList = new List<IPrinter>();
                }
                // List.Contains compares with Equals, which for an IPrinter that does not override
                // it means the same instance.
                if (printerList.Contains(printer))
                {
                    throw new GaiaException("Printer allready exists in this group",
                        GaiaError.NullReferenceError,
                        GaiaLevel.LevelA);
                }
                PrinterDataBaseAccesser accesser = PrinterDataBaseAccesser.GetInstance();

                accesser.StartTransaction();
                try
                {
                    // The relation row is written first; if it fails the transaction is rolled
                    // back and the printer is not added to the list.
                    accesser.AddPrinterToPrinterGroup(groupId, printer);
                    accesser.Commit();
                }
                catch
                {
                    accesser.RollBack();
                    throw new GaiaException("Add printer error",
                        GaiaError.DataBaseOperatorError,
                        GaiaLevel.LevelC);
                }
                // Only after commit is the printer listed and this group subscribed, so the
                // printer's own Delete later removes it through Notified; the cast requires the
                // printer to derive from Observable.
                printerList.Add(printer);
                ((Observable)printer).AttachObserver(this);
            }
        }

        /// <summary>
        /// 删除一台打印机
        /// </summary>
        /// <param name="printer">打印机对象</param>
        /// <exception cref="GaiaException">打印机没有存在于打印机分组打印机集合中</exception>
        public void DeletePrinter(IPrinter printer)
        {
            lock (printerListLock)
            {
                // Unlike AddPrinter, a null list is an error here rather than being created.
                if (printerList == null)
                {
                    throw new GaiaException("This printerList is null",
                       GaiaError.NullReferenceError,
                       GaiaLevel.LevelA);
                }
                if (!printerList.Contains(printer))
                {
                    throw new GaiaException("Printer not exists in this group",
                        GaiaError.NullReferenceError,
                        GaiaLevel.LevelA);
                }

                PrinterDataBaseAccesser accesser = PrinterDataBaseAccesser.GetInstance();

                accesser.StartTransaction();
                try
                {
                    // For group 7 and printer 12 the filter reads "GroupId = 7 And PrinterId =
                    // 12", so only this group's link is removed.
                    string filterStr = string.Format("{0} = {1} And {2} = {3}", PrinterMetaFixedColumn.GroupId.ToString(), groupId, PrinterMetaFixedColumn.PrinterId.ToString(), printer.GetPrinterID());
                    accesser.DeleteRecordList(PrinterMetaFixedTable.PrinterGroupRelationInfo.ToString(), filterStr);

                    // When the group's map has a point for this printer, the point is removed and
                    // the map saved before Commit, so a map failure rolls back the relation
                    // deletion too.
                    if (map != null)
                    {
                        if (map.PrinterPoints.Keys.Any(p => p.GetPrinterID() == printer.GetPrinterID()))
                        {
                            map.DeletePrinter(printer.GetPrinterID());
                            map.Save();
                        }
                    }
                    accesser.Commit();
                }
                catch
                {
                    accesser.RollBack();
                    throw new GaiaException("Delete printer from group error",
                        GaiaError.DataBaseOperatorError,
                        GaiaLevel.LevelC);
                }
                // The printer is removed from the list and unsubscribed only after a successful
                // commit.
                printerList.Remove(printer);
                ((Observable)printer).DetachObserver(this);
            }
        }

        /// <summary>
        /// 设置一台打印机 用于fx读取
        /// </summary>
        /// <param name="printer">打印机对象</param>
        public void SetPrinter(IPrinter printer)
        {
            // Used when groups are loaded: no relation row is written and this group is not
            // attached as an observer of the printer.
            lock (printerListLock)
            {
                if (printerList == null)
                {
                    printerList = new List<IPrinter>();
                }
                if (printerList.Contains(printer))
                {
                    throw new GaiaException("Printer allready exists in this group",
                        GaiaError.NullReferenceError,
                        GaiaLevel.LevelA);
                }

                printerList.Add(printer);
            }
        }

        /// <summary>
        /// 加载fx打印机 用于fx读取
        /// </summary>
        /// <param name="printer">打印机对象</param>
        public void SetFxPrinter(IPrinter printer)
        {
            // Like SetPrinter, but a printer that PrinterEx.IsFxPrinter rejects is skipped without
            // error; the duplicate check runs before that test.
            lock (printerListLock)
            {
                if (printerList == null)
                {
                    printerList = new List<IPrinter>();
                }
                if (printerList.Contains(printer))
                {
                    throw new GaiaException("Printer allready exists in this group",
                                            GaiaError.NullReferenceError,
                                            GaiaLevel.LevelA);
                }

                if (PrinterEx.IsFxPrinter(printer))
                {
                    printerList.Add(printer);
                }
            }
        }

        /// <summary>
        /// 增加一个分组
        /// </summary>
        /// <param name="group">分组对象</param>
        /// <exception cref="GaiaException">分组已经存在于打印机分组子分组集合中</exception>
        public void AddPrinterGroup(IPrinterGroup group)
        {
            // Mirrors AddPrinter for sub-groups: duplicate check, relation row in a transaction,
            // then list insert and subscription.
            lock (subGroupListLock)
            {
                if (subGroupList == null)
                {
                    subGroupList = new List<IPrinterGroup>();
                }
                if (subGroupList.Contains(group))
                {
                    throw new GaiaException("SubGroup allready exists in this group",
                        GaiaError.NullReferenceError,
                        GaiaLevel.LevelA);
                }

                PrinterDataBaseAccesser accesser = PrinterDataBaseAccesser.GetInstance();

                accesser.StartTransaction();
                try
                {
                    accesser.AddSubGroup(groupId, group);
                    accesser.Commit();
                }
                catch
                {
                    accesser.RollBack();
                    throw new GaiaException("Add subGroup error",
                        GaiaError.DataBaseOperatorError,
                        GaiaLevel.LevelC);
                }
                // Subscribing lets the sub-group's Delete notification remove it from this list in
                // Notified.
                subGroupList.Add(group);
                ((Observable)group).AttachObserver(this);
            }
        }

        /// <summary>
        /// 删除一个子分组
        /// </summary>
        /// <param name="subGroup">子分组对象</param>
        /// <exception cref="GaiaException">分组没有存在于打印机分组子分组集合中</exception>
        public void DeletePrinterGroup(IPrinterGroup subGroup)
        {
            lock (subGroupListLock)
            {
                if (subGroupList == null)
                {
                    throw new GaiaException("This subGroupList is null",
                        GaiaError.NullReferenceError,
                        GaiaLevel.LevelA);
                }
                // Existence is checked by group id rather than by instance, so a different object
                // with the same id passes; the loop keeps the last match.
                IPrinterGroup existingGroup = null;
                foreach (IPrinterGroup group in from printerGroup in subGroupList
                                                where printerGroup.GetGroupId() == subGroup.GetGroupId()
                                                select printerGroup)
                {
                    existingGroup = group;
                }
                if (existingGroup == null)
                {
                    throw new GaiaException("subGroup not exists in this group",
                        GaiaError.NullReferenceError,
                        GaiaLevel.LevelA);
                }

                PrinterDataBaseAccesser accesser = PrinterDataBaseAccesser.GetInstance();

                accesser.StartTransaction();
                try
                {
                    // For parent 7 and child 9 the filter reads "GroupId = 7 And SubGroupId = 9",
                    // leaving the child's other links in place.
                    string filterStr = string.Format("{0} = {1} And {2} = {3}", PrinterMetaFixedColumn.GroupId.ToString(), groupId, PrinterMetaFixedColumn.SubGroupId.ToString(), subGroup.GetGroupId());
                    accesser.DeleteRecordList(PrinterMetaFixedTable.SubGroupRelationInfo.ToString(), filterStr);
                    accesser.Commit();
                }
                catch
                {
                    accesser.RollBack();
                    throw new GaiaException("Delete subGroup from group error",
                        GaiaError.DataBaseOperatorError,
                        GaiaLevel.LevelC);
                }
                // Removal and unsubscription happen only after the link row has been deleted and
                // committed.
                subGroupList.Remove(subGroup);
                ((Observable)subGroup).DetachObserver(this);
            }
        }

        /// <summary>
        /// 设置一个可用分组中的属性
        /// </summary>
        /// <param name="ps">属性列表</param>
        /// <exception cref="GaiaException">属性值为空</exception>
        public void SetProperty(Dictionary<string, string> ps)
        {
            lock (properties)
            {
                // Unlike SetProperty(name, value), keys missing from the map are added here
                // instead of being rejected.
                if (ps == null)
                {
                    throw new GaiaException("properties is null",
                        GaiaError.InputCheckError,
                        GaiaLevel.LevelA);
                }
                foreach (KeyValuePair<string, string> p in ps)
                {
                    // A GroupName entry goes through the duplicate check; if it throws partway
                    // through, the entries already handled stay applied.
                    if (p.Key == PrinterMetaFixedColumn.GroupName.ToString())
                    {
                        ChangeGroupName(p.Value);
                    }
                    if (properties.ContainsKey(p.Key))
                    {
                        properties[p.Key] = p.Value;
                    }
                    else
                    {
                        properties.Add(p.Key, p.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Checks the new name against every group the printer component holds, except the one with
        /// this group's id; the == test is ordinal and case-sensitive, so "Floor2" and "floor2" can
        /// coexist.
        /// </summary>
        private void ChangeGroupName(string value)
        {
            List<IPrinterGroup> groups = PrinterFactory.GetInstance().GetComponent().GetPrinterGroup();
            if (groups.Any(printerGroup => printerGroup.GetGroupName() == value && !(printerGroup.GetGroupId() == groupId)))
            {
                throw new GaiaException("Same Name is Exists",
                    GaiaError.NullReferenceError,
                    GaiaLevel.LevelA);
            }
            // Only the field changes here; the callers write the GroupName property themselves
            // afterwards.
            groupName = value;
        }
        /// <summary>
        /// 增加一个子分组 仅用于打印机分组加载
        /// </summary>
        /// <param name="subGroup">分组对象</param>
        /// <exception cref="GaiaException">分组已经存在于打印机分组子分组集合中</exception>
        public void SetSubGroup(IPrinterGroup subGroup)
        {
            // Used when groups are loaded: no relation row is written and no observer is attached,
            // unlike AddPrinterGroup.
            lock (subGroupListLock)
            {
                if (subGroupList == null)
                {
                    subGroupList = new List<IPrinterGroup>();
                }
                if (subGroupList.Contains(subGroup))
                {
                    throw new GaiaException("SubGroup allready exists in this group",
                        GaiaError.NullReferenceError,
                        GaiaLevel.LevelA);
                }
                subGroupList.Add(subGroup);
            }
        }

        /// <summary>
        /// 当观察对象的的状态发生变更时接收通知的方法
        /// </summary>
        /// <param name="observable">观察对象</param>
        /// <param name="action">行为</param>
        public void Notified(object observable, ObservableAction action)
        {
            // Only Delete notifications are handled; Add and other actions are ignored.
            switch (action)
            {
                case ObservableAction.Delete:
                    // The as-casts let one handler serve both kinds of observable, removing a
                    // deleted object from whichever list holds it.
                    IPrinter printer = observable as IPrinter;
                    if (printer != null)
                    {
                        lock (printerListLock)
                        {
                            if (printerList.Contains(printer))
                            {
                                printerList.Remove(printer);
                            }
                        }
                    }

                    IPrinterGroup printerGroup = observable as IPrinterGroup;
                    if (printerGroup != null)
                    {
                        lock (subGroupListLock)
                        {
                            if (subGroupList.Contains(printerGroup))
                            {
                                subGroupList.Remove(printerGroup);
                            }
                        }
                    }
                    break;
            }
        }

        private delegate void RequestGroupHandler(GroupHandler groupHandler);

        /// <summary>
        /// printerListLock is held while every refresh starts and finishes, so AddPrinter,
        /// DeletePrinter and Notified wait until the whole group has refreshed.
        /// </summary>
        private void RequestGroup(GroupHandler groupHandler)
        {
            List<PrinterThread<IPrinter>> threadList;

            lock (printerListLock)
            {
                threadList = new List<PrinterThread<IPrinter>>();
                // Every printer's Refresh runs at the same time, with no batching and no
                // semaphore.
                foreach (PrinterThread<IPrinter> t in printerList.Select(printer => new PrinterThread<IPrinter>(printer.Refresh)))
                {
                    t.Start();
                    threadList.Add(t);
                }

                foreach (PrinterThread<IPrinter> t in threadList)
                {
                    t.Wait();
                }

                // groupHandler is started asynchronously with this group as argument after every
                // thread has finished; the lock is released without waiting for it.
                groupHandler.BeginInvoke(this, null, null);
            }
        }

        private delegate void RequestGroupPropertyHandler(string propertyInfo, GroupHandler groupHandler);

        /// <summary>
        /// Same as the one-argument RequestGroup, but every Printer.Refresh receives propertyInfo.
        /// </summary>
        private void RequestGroup(string propertyInfo,
            GroupHandler groupHandler)
        {
            List<PrinterThread<IPrinter>> threadList;

            lock (printerListLock)
            {
                threadList = new List<PrinterThread<IPrinter>>();

                foreach (PrinterThread<IPrinter> t in printerList.Select(
                    printer => new PrinterThread<IPrinter>(printer.Refresh, 
                        propertyInfo)))
                {
                    t.Start();
                    threadList.Add(t);
                }

                foreach (PrinterThread<IPrinter> t in threadList)
                {
                    t.Wait();
                }

                groupHandler.BeginInvoke(this, null, null);
            }
        }

        /// <summary>
        /// A fresh semaphore is built by init_taskPool at the start of each single-printer run,
        /// handed to every PrinterGroupRefresher and set back to null at the end.
        /// </summary>
        public Semaphore pool;

        /// <summary>
        /// A static mutex shared by every group, so task_log lines from different groups and
        /// threads are written one at a time.
        /// </summary>
        private static System.Threading.Mutex mut = new Mutex();

        private void init_taskPool()
        {
            // The initial slot count comes from the "RefreshNum" setting and defaults to 30 when
            // it is empty; "50" gives 50 concurrent refreshes.
            int num = 30;
            string str = SettingFactory.GetInstance().GetComponent().GetSystemSetting("RefreshNum");
            if (!string.IsNullOrEmpty(str))
            {
                try
                {
                    // A value that int.Parse cannot read raises an InputCheckError; since this
                    // runs in the background worker, the exception stays on that thread.
                    num = int.Parse(str);
                }
                catch
                {
                    throw new GaiaException("refreshNum is not int",
                                         GaiaError.InputCheckError,
                                         GaiaLevel.LevelA);
                }
            }
            // The maximum is 2000, and the Semaphore constructor throws for an initial count above
            // it or below zero; the start loop takes one slot per printer and releases none
            // itself, so with 30 slots the 31st start waits until a slot is released elsewhere.
            pool = new Semaphore(num, 2000);
        }

        private void RequestGroupSinglePrinter(
            GroupSinglePrinterHandler printerHandler)
        {
            List<PrinterThread<IPrinter>> threadList;
            int i = 0;
            lock (printerListLock)
            {
                // The semaphore must exist before the Select below runs, because each
                // PrinterGroupRefresher reads pool when it is created.
                init_taskPool();

                task_log("---------------------------------Task DoPrinterRefresh begin---------------------------------.");
                
                // Printer._mutex guards the static Printer.prn_list shared by all groups; the list
                // is created or emptied before each run.
                Printer._mutex.WaitOne();
                if (Printer.prn_list == null)
                {
                    Printer.prn_list = new List<IPrinter>();
                }
                else
                {
                    Printer.prn_list.Clear();
                }
                Printer._mutex.ReleaseMutex();
                
                threadList = new List<PrinterThread<IPrinter>>();
                i = 0;
                // Select is deferred, so each refresher and its thread are created only as the
                // foreach below reaches that printer.
                var thread_list = printerList.Select(printer => new PrinterThread<IPrinter>(
                    new PrinterGroupRefresher(this, printer,
                        printerHandler, pool).DoPrinterRefresh));
                foreach (var t in thread_list)
                {
                    // A slot is taken before each start, and task_num numbers the tasks 1, 2, 3 in
                    // start order.
                    pool.WaitOne();
                    t.task_num = ++i;
                    threadList.Add(t);
                    t.Start();
                }
                foreach (PrinterThread<IPrinter> t in threadList)
                {
                    t.Wait();
                }
                // After every thread has finished, the handler is called once synchronously with
                // null, null, unlike the per-printer calls in RequestGroupSinglePrinter(string,
                // ...), which pass this group and a printer.
                printerHandler.Invoke(null, null);

                task_log("---------------------------------Task DoPrinterRefresh end-----------------------------------");

                // The field is cleared while printerListLock is still held; the next run builds a
                // new semaphore through init_taskPool.
                pool = null;
            }
        }

        /// <summary>
        /// Identical to RequestGroupSinglePrinter(GroupSinglePrinterHandler) except that each
        /// refresher runs DoPrinterRefreshWakeUp.
        /// </summary>
        private void RequestGroupSinglePrinterWakeUp(
            GroupSinglePrinterHandler printerHandler)
        {
            List<PrinterThread<IPrinter>> threadList;
            int i = 0;
            lock (printerListLock)
            {
                init_taskPool();

                task_log("---------------------------------Task DoPrinterRefresh begin---------------------------------");
                
                Printer._mutex.WaitOne();
                if (Printer.prn_list == null)
                {
                    Printer.prn_list = new List<IPrinter>();
                }
                else
                {
                    Printer.prn_list.Clear();
                }
                Printer._mutex.ReleaseMutex();
                
                threadList = new List<PrinterThread<IPrinter>>();
                i = 0;
                var thread_list = printerList.Select(printer => new PrinterThread<IPrinter>(
                    new PrinterGroupRefresher(this, printer,
                        printerHandler, pool).DoPrinterRefreshWakeUp));
                foreach (var t in thread_list)
                {
                    pool.WaitOne();
                    t.task_num = ++i;
                    threadList.Add(t);
                    t.Start();
                }
                foreach (PrinterThread<IPrinter> t in threadList)
                {
                    t.Wait();
                }
                printerHandler.Invoke(null, null);

                task_log("---------------------------------Task DoPrinterRefresh end---------------------------------.");

                pool = null;
            }
        }

        private delegate void RequestGroupSinglePrinterHandler(GroupSinglePrinterHandler printerHandler);

        private delegate void RequestGroupSinglePrinterPropertyHandler(
            string propertyInfo, 
            GroupSinglePrinterHandler printerHandler);

        /// <summary>
        /// Printers are refreshed one at a time: each thread is started and awaited before the
        /// next, and the handler is started asynchronously with this group and the printer after
        /// each one, with no final null call.
        /// </summary>
        private void RequestGroupSinglePrinter(string propertyInfo,
            GroupSinglePrinterHandler printerHandler)
        {
            lock (printerListLock)
            {
                foreach (IPrinter printer in printerList)
                {
                    PrinterThread<IPrinter> t = new PrinterThread<IPrinter>(
                        printer.Refresh, propertyInfo);
                    t.Start();
                    t.Wait();

                    printerHandler.BeginInvoke(this, printer, null, null);
                }
            }
        }

        /// <summary>
        /// 初始化打印机分组的图卡信息
        /// </summary>
        /// <param name="mapId">图卡编号</param>
        public void InitGroupMap(int mapId)
        {
            if (mapId == 0)
            {
                map = null;
            }
            // The map becomes whatever PrinterGroupMapUtil returns for mapId, and Save later
            // writes its MapId into the Map property.
            map = PrinterGroupMapUtil.GetInstance().GetMap(mapId);
        }

        /// <summary>
        /// 获取打印机分组关联的卡图
        /// </summary>
        /// <returns>打印机分组关联的卡图</returns>
        public PrinterGroupMap GetMap()
        {
            return map;
        }

        /// <summary>
        /// 设置打印机分组关联的卡图
        /// </summary>
        /// <param name="mapId">图卡编号</param>
        public void SetMap(int mapId)
        {
            // Save writes the new map's id, and DeletePrinter removes printer points from this
            // map.
            map = PrinterGroupMapUtil.GetInstance().GetMap(mapId);
        }

        /// <summary>
        /// 获取分组中打印机在指定期间内的属性列表
        /// </summary>
        /// <param name="propertyInfoName">属性信息名称</param>
        /// <param name="fromDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>各打印机的属性列表</returns>
        /// <exception cref="GaiaException">propertyInfoName为空</exception>
        public Dictionary<IPrinter, List<List<IPrinterProperty>>> GetListProperties(
            string propertyInfoName, 
            DateTime fromDate, DateTime endDate)
        {
            if (string.IsNullOrEmpty(propertyInfoName))
            {
                throw new GaiaException("propertyInfoName is null",
                    GaiaError.InputCheckError,
                    GaiaLevel.LevelA);
            }
            
            PrinterDataBaseAccesser accesser = PrinterDataBaseAccesser.GetInstance();
            // The date range is passed on unchecked, and the query covers the live printer list at
            // the time of the call.
            return accesser.GetPrinterPropertys(GetPrinters(), propertyInfoName, fromDate, endDate);
        }

        /// <summary>
        /// Writes go one at a time under the static mutex; _task_log handles failures of the system
        /// monitor itself.
        /// </summary>
        public static void task_log(string log)
        {
            mut.WaitOne();
            _task_log(log);
            mut.ReleaseMutex();
        }

        /// <summary>
        /// Logs through the system monitor first; if that throws, the exception message and then
        /// the original text are written through the static Log instead.
        /// </summary>
        private static void _task_log(string log)
        {
            try
            {
                SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemMonitor().WriteLogByTime("Refresh_task_trace", "_task_log",
                    log);
            }
            catch (Exception ex)
            {
                Log.WriteLogByTime("Refresh_task_trace", "SystemMonitorFactory", ex.Message);
                Log.WriteLogByTime("Refresh_task_trace", "_task_log", log);
            }
        }
    }
}
