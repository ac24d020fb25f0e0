namespace Ralmevex.Valronia.Biz.Printer
{

    using Ralmevex.Valronia.Biz.Common.ComApi;
    using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
    using Ralmevex.Valronia.Biz.Common.Printer;
    using Ralmevex.Valronia.Biz.Common.Setting;
    using Ralmevex.Valronia.Biz.Common.SystemMonitor;
    using Ralmevex.Valronia.Biz.SystemMonitor;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using System.Net;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;
    using System.Threading;

    /// <summary>
    /// Printer
    /// </summary>
    [DataContract]
    [KnownType(typeof(PrinterPropertyInfo))]
    [KnownType(typeof(PrinterPJLPropertyInfo))]
    public class Printer : Observable, IPrinter
    {

        /// <summary>
        /// Holds the connection status as text. It is written only by SetConnectStatus and read
        /// only by GetConnectStatus, which returns an empty string while the field is still null,
        /// so callers never receive null.
        /// </summary>
        [DataMember]
        private string isConnect;
        //ドライバレベルで WF連携状態の情報
        [DataMember]
        private string printerStatusCode;
        // 用于记录
        [DataMember]
        private string LogError;
        /// <summary>
        /// Guards reads and merges of infos in GetListProperties(string) and in the single-node
        /// GroupRefresh. The three bulk refreshes lock propertysLock instead, so holding one of
        /// these two objects does not keep out code that holds the other.
        /// </summary>
        [DataMember]
        private readonly object infosLock = new object();

        /// <summary>
        /// Taken by GroupRefresh(bool), GroupRefreshDBASynC and GroupRefreshDBASynCWakeUp while
        /// they merge the device results into infos and Variables. The interceptors and the
        /// queueing step run after this lock is released.
        /// </summary>
        [DataMember]
        private readonly object propertysLock = new object();

        /// <summary>
        /// Guards basicProperty in GetBasicProperty(string) and SetBasicProperty. A one-part name
        /// in SetProperty locks the dictionary object itself instead, and GetBasicProperty() hands
        /// out the dictionary with no lock at all.
        /// </summary>
        [DataMember]
        private readonly object basicPropertysLock = new object();

        /// <summary>
        /// Serializes this printer's database writes. Delete, each Save overload,
        /// SaveBasicProperty, SaveProperty and the OpenApiMode store in RefreshOpenAPIMode all take
        /// it around their accesser calls, so two threads cannot interleave transactions for the
        /// same object.
        /// </summary>
        [DataMember]
        private readonly object selfLock = new object();

        //tolegacy add!
        /// <summary>
        /// _IsLegacy
        /// </summary>
        [DataMember]
        private string isLegacyStatus;

        /// <summary>
        /// printerId
        /// </summary>
        [DataMember]
        private int printerId;

        /// <summary>
        /// infos
        /// </summary>
        [DataMember]
        private Dictionary<string, PrinterPropertyInfo> infos;

        /// <summary>
        /// type
        /// </summary>
        [DataMember]
        internal PrinterType type;

        /// <summary>
        /// updateTime
        /// </summary>
        [DataMember]
        private DateTime updateTime;

        /// <summary>
        /// basicProperty
        /// </summary>
        [DataMember]
        private Dictionary<string, string> basicProperty;

        /// <summary>
        /// angetFlag
        /// </summary>
        [DataMember]
        private bool angetFlag;

        /// <summary>
        /// save db
        /// </summary>
        [DataMember]
        private bool _isSaveDb;
        /// <summary>
        /// samePrinterId:需要注意 不要与通过mac找到的printerid冲突
        /// </summary>
        [DataMember]
        private int _samePrinterId;
        /// <summary>
        /// _logonStatus
        /// </summary>
        [DataMember]
        private PinterLogonStatus _logonStatus;
        /// <summary>
        /// 延时查询数据库与延时搜索打印机 
        /// </summary>
        /// <returns></returns>
        public static void db_task_act()
        {
            // Copies the queue into an array and empties it while holding the mutex, so printers
            // queued during the saves below start a new batch. The slow database work then runs
            // outside the mutex, and refresh threads are not blocked while it runs.
            IPrinter[] ary = null;
            _mutex.WaitOne();
            if (prn_list != null && prn_list.Count > 0)
            {
                ary = new IPrinter[prn_list.Count];
                prn_list.CopyTo(ary);
                prn_list.Clear();
            }
            _mutex.ReleaseMutex();
            // Nothing was queued, either because the list was never created or because it was
            // empty. In that case the method returns without writing a log line and without
            // opening a database connection.
            if (ary == null)
            {
                return;
            }
            // Logs the batch size first (for example, three queued printers log 3), then logs each
            // printer's id before and after its Save. These log lines are the only trace of a
            // batch that would otherwise run silently.
            PrinterGroup.task_log(string.Format("DB begen Save PrinterID==>{0}<==.", ary.Count()));
            foreach (var element in ary)
            {
                PrinterGroup.task_log(string.Format("DB begen Save PrinterID==>{0}<==.", element.GetPrinterID()));
                // Save writes every node plus the basic properties in its own transaction. An
                // exception from one printer leaves the loop, and the rest of this snapshot is not
                // saved, because it has already been taken out of prn_list.
                element.Save();
                PrinterGroup.task_log(string.Format("DB end   Save PrinterID==>{0}<==.", element.GetPrinterID()));
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Printer"/> class.
        /// </summary>
        /// <param name="printerId">PrinterID</param>
        /// <param name="modelClass">modelClass</param>
        /// <param name="datas">datas</param>
        public Printer(int printerId, string modelClass, Dictionary<string, Dictionary<int, Dictionary<string, object>>> datas)
        {
            // Builds a printer from rows already loaded from the database. No row is inserted and
            // no observer is attached. basicProperty stays null here until SetBasicProperty
            // creates it; GetBasicProperty(string) returns null while it is null.
            this.printerId = printerId;
            // The printer type is resolved from the model class string, and the type decides which
            // nodes and properties exist. Every later lookup in infos depends on this type's
            // metadata.
            this.type = PrinterMetaParser.GetInstance().GetPrinterType(modelClass);

            // filter the data, remove the other printer data.
            Dictionary<string, Dictionary<string, object>> pdatas = new Dictionary<string, Dictionary<string, object>>();
            // Keeps only this printer's row under each outer key. Example: datas {A: {5: r1, 7:
            // r2}, B: {7: r3}} with printerId 7 gives pdatas {A: r2, B: r3}. An outer key with no
            // row for the id is skipped, and break stops after the first match.
            foreach (KeyValuePair<string, Dictionary<int, Dictionary<string, object>>> data in datas)
            {
                Dictionary<int, Dictionary<string, object>> datapair = data.Value;
                foreach (KeyValuePair<int, Dictionary<string, object>> tempPdata in datapair.Where(tempPdata => tempPdata.Key == printerId))
                {
                    pdatas.Add(data.Key, tempPdata.Value);
                    break;
                }
            }
            //
            IEnumerable<PrinterPropertyInfo> propertyInfos = this.type.GetAllPrinterPropertyInfo(pdatas);
            // The type's list can repeat a node name. The first PrinterPropertyInfo with a given
            // name is stored, and later ones are merged into it with Merge(…, true, false). Each
            // Do* creation method repeats this loop, so infos ends up with exactly one entry per
            // name.
            this.infos = new Dictionary<string, PrinterPropertyInfo>();
            foreach (var propertyInfo in propertyInfos)
            {
                if (!this.infos.ContainsKey(propertyInfo.Name))
                {
                    this.infos[propertyInfo.Name] = propertyInfo;
                }
                else
                {
                    this.infos[propertyInfo.Name].Merge(propertyInfo, true, false);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Printer"/> class.
        /// </summary>
        /// <param name="discovertyPrinterInfo">discovertyPrinterInfo</param>
        public Printer(PrinterInfo discovertyPrinterInfo)
        {
            IPAddress ipAddress;
            // A Port that parses as an IPv4 or IPv6 address takes the network path; any other
            // text, such as a local port name, takes the local path. Both paths insert a database
            // row and attach observers before the constructor returns.
            if (IPAddress.TryParse(discovertyPrinterInfo.Port, out ipAddress))
            {
                DoSaveNetWorkPrinter(discovertyPrinterInfo);
            }
            else
            {
                DoSaveLocalrinter(discovertyPrinterInfo);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Printer" /> class.
        /// </summary>
        /// <param name="discovertyPrinterInfo">The discoverty printer information.</param>
        /// <param name="agent">The agent.</param>
        public Printer(PrinterInfo discovertyPrinterInfo, string agent)
        {
            // The agent string only selects this overload, and through it the agent creation path.
            // Its content is never passed on to DoSaveAgentPrinter or stored anywhere on the
            // printer.
            this.DoSaveAgentPrinter(discovertyPrinterInfo);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Printer" /> class.
        /// </summary>
        /// <param name="discovertyPrinterInfo">The discoverty printer information.</param>
        /// <param name="isAddToDb">if set to <c>true</c> [is add to database].</param>
        public Printer(PrinterInfo discovertyPrinterInfo, bool isAddToDb)
        {
            // With isAddToDb false, the network printer is built and refreshed from the device,
            // but nothing is inserted, because printerId stays 0 and GroupRefresh skips saving.
            // With isAddToDb true, it is inserted just as in the IP branch of the single-argument
            // constructor.
            if (!isAddToDb)
            {
                this.DoSaveNetWorkPrinterE(discovertyPrinterInfo);
            }
            else
            {
                this.DoSaveNetWorkPrinter(discovertyPrinterInfo);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Printer" /> class.
        /// </summary>
        /// <param name="isSaveDb">if set to <c>true</c> [is save database].</param>
        /// <param name="discovertyPrinterInfo">The discoverty printer information.</param>
        public Printer(bool isSaveDb, PrinterInfo discovertyPrinterInfo)
        {
            // _isSaveDb has to be set before DoCreatNetWorkPrinter runs, because that method reads
            // it at its end to decide whether to query the device for the Discovery and Number
            // nodes.
            this._isSaveDb = isSaveDb;
            this.DoCreatNetWorkPrinter(discovertyPrinterInfo);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Printer" /> class.
        /// </summary>
        /// <param name="discovertyPrinterInfo">The discoverty printer information.</param>
        /// <param name="isAddToDb">if set to <c>true</c> [is add to database].</param>
        /// <param name="littleInfo">if set to <c>true</c> [little information].</param>
        public Printer(PrinterInfo discovertyPrinterInfo, bool isAddToDb, bool littleInfo)
        {
            // Only isAddToDb true together with littleInfo true does any work. Every other
            // combination returns with type, infos and basicProperty all unset, and printerId left
            // at 0.
            if (isAddToDb)
            {
                if (littleInfo)
                {
                    this.DoSaveDBPrinter(discovertyPrinterInfo);
                }
            }
        }
        /// <summary>
        /// Builds a network printer in memory only. No database insert and no observer registration
        /// happen here, so printerId stays 0 until SetPrinterID or a later insert assigns one.
        /// </summary>
        private void DoCreatNetWorkPrinter(PrinterInfo discovertyPrinterInfo)
        {
            PrinterMetaParser parser = PrinterMetaParser.GetInstance();
            this.type = parser.GetPrinterType(discovertyPrinterInfo.ModelName);
            List<PrinterPropertyInfo> propertyInfos = this.type.GetAllPrinterPropertyInfo(this);
            this.infos = new Dictionary<string, PrinterPropertyInfo>();
            foreach (var propertyInfo in propertyInfos)
            {
                if (!this.infos.ContainsKey(propertyInfo.Name))
                {
                    this.infos[propertyInfo.Name] = propertyInfo;
                }
                else
                {
                    this.infos[propertyInfo.Name].Merge(propertyInfo, true, false);
                }
            }

            // The basic values come straight from the discovery record. SnmpVersion is always the
            // literal Snmpv1 on the network paths. SerialNumber is set here but not on the network
            // save paths.
            this.SetBasicProperty(PrinterMetaFixedColumn.IP.ToString(), discovertyPrinterInfo.Port);
            this.SetBasicProperty(PrinterMetaFixedColumn.ModelClass.ToString(), discovertyPrinterInfo.ModelName);
            this.SetBasicProperty(PrinterMetaFixedColumn.Mac.ToString(), discovertyPrinterInfo.MacAddress);
            this.SetBasicProperty(PrinterMetaFixedColumn.SnmpVersion.ToString(), "Snmpv1");
            this.SetBasicProperty(PrinterMetaFixedColumn.SerialNumber.ToString(), discovertyPrinterInfo.SerialNumber);
            this.SetBasicProperty(PrinterMetaFixedColumn.ReadSNMPCommunity.ToString(), discovertyPrinterInfo.ReadSNMPCommunity);
            // With no SysName from discovery, GetPrinterName asks the device for the name over
            // SNMP. It swallows every error, so an unreachable device leaves Name at whatever the
            // metadata set.
            if (string.IsNullOrEmpty(discovertyPrinterInfo.SysName))
            {
                this.GetPrinterName(discovertyPrinterInfo);
            }
            else
            {
                // Requires the printer type to define a Discovery node. Without one, the
                // dictionary indexer throws KeyNotFoundException, which aborts the constructor.
                this.infos[PrinterMetaFixedNode.Discovery.ToString()].SetProperty("Name", discovertyPrinterInfo.SysName);
            }

            try
            {
                // Duplex mode 1 is applied on a best-effort basis. Any exception from PrinterEx is
                // discarded, so a printer that rejects the call is still created.
                var mode = 1;
                PrinterEx.SetDuplexMode(this, mode);
            }
            catch
            {
            }

            // When _isSaveDb is false, the printer keeps only the metadata defaults and the
            // discovery values, and the device is not polled for the Discovery and Number nodes.
            if (!this._isSaveDb)
            {
                return;
            }

            // Refresh(object) runs GroupRefresh for one node. It saves only when printerId is
            // above 0, which is not yet the case here, so both refreshes update infos in memory
            // only. Alerts are sent only for Status or Supply, so none go out from these calls.
            this.Refresh(PrinterMetaFixedNode.Discovery.ToString());
            this.Refresh("Number");
        }

        /// <summary>
        /// Does the save network printer e.
        /// </summary>
        /// <param name="discovertyPrinterInfo">The discoverty printer information.</param>
        private void DoSaveNetWorkPrinterE(PrinterInfo discovertyPrinterInfo)
        {
            // Follows the same steps as DoCreatNetWorkPrinter with three differences: SerialNumber
            // is not stored, the name is always fetched over SNMP, and the Discovery and Number
            // refreshes always run whatever _isSaveDb holds.
            PrinterMetaParser parser = PrinterMetaParser.GetInstance();
            this.type = parser.GetPrinterType(discovertyPrinterInfo.ModelName);
            List<PrinterPropertyInfo> propertyInfos = type.GetAllPrinterPropertyInfo(this);
            this.infos = new Dictionary<string, PrinterPropertyInfo>();
            foreach (var propertyInfo in propertyInfos)
            {
                if (!this.infos.ContainsKey(propertyInfo.Name))
                {
                    this.infos[propertyInfo.Name] = propertyInfo;
                }
                else
                {
                    this.infos[propertyInfo.Name].Merge(propertyInfo, true, false);
                }
            }

            this.SetBasicProperty(PrinterMetaFixedColumn.IP.ToString(), discovertyPrinterInfo.Port);
            this.SetBasicProperty(PrinterMetaFixedColumn.ModelClass.ToString(), discovertyPrinterInfo.ModelName);
            this.SetBasicProperty(PrinterMetaFixedColumn.Mac.ToString(), discovertyPrinterInfo.MacAddress);
            this.SetBasicProperty(PrinterMetaFixedColumn.SnmpVersion.ToString(), "Snmpv1");
            this.SetBasicProperty(PrinterMetaFixedColumn.ReadSNMPCommunity.ToString(), discovertyPrinterInfo.ReadSNMPCommunity);
            // A SysName from discovery is ignored on this path. The name comes only from the
            // device, and when the device is unreachable the error is swallowed and the metadata
            // default stays.
            this.GetPrinterName(discovertyPrinterInfo);

            try
            {
                var mode = 1;

                PrinterEx.SetDuplexMode(this, mode);
            }
            catch
            {
            }

            // printerId is still 0, so GroupRefresh fills these nodes from the device but skips
            // Save. The database learns of them only if the printer is saved after it gets an id.
            this.Refresh(PrinterMetaFixedNode.Discovery.ToString());
            this.Refresh("Number");
        }

        /// <summary>
        /// Does the save local printer.
        /// </summary>
        /// <param name="discovertyPrinterInfo">The discoverty printer information.</param>
        private void DoSaveLocalrinter(PrinterInfo discovertyPrinterInfo)
        {
            // Local path, taken when the port is not an IP address. It stores IP, SerialNumber and
            // ModelClass, inserts the printer row and registers observers, with no SNMP name
            // lookup and no refresh.
            PrinterMetaParser parser = PrinterMetaParser.GetInstance();
            this.type = parser.GetPrinterType(discovertyPrinterInfo.ModelName);
            List<PrinterPropertyInfo> propertyInfos = this.type.GetAllPrinterPropertyInfo(this);
            this.infos = new Dictionary<string, PrinterPropertyInfo>();
            foreach (var propertyInfo in propertyInfos)
            {
                if (!this.infos.ContainsKey(propertyInfo.Name))
                {
                    this.infos[propertyInfo.Name] = propertyInfo;
                }
                else
                {
                    this.infos[propertyInfo.Name].Merge(propertyInfo, true, false);
                }
            }

            // For a local printer, the IP basic property holds the Port text as given, even though
            // it did not parse as an address.
            this.SetBasicProperty(PrinterMetaFixedColumn.IP.ToString(), discovertyPrinterInfo.Port);
            this.SetBasicProperty(PrinterMetaFixedColumn.SerialNumber.ToString(), discovertyPrinterInfo.SerialNumber);
            this.SetBasicProperty(PrinterMetaFixedColumn.ModelClass.ToString(), discovertyPrinterInfo.ModelName);
            PrinterDataBaseAccesser dbAccesser = PrinterDataBaseAccesser.GetInstance();
            // AddNewPrinter returns the new id. PrinterId goes into basicProperty only when that
            // key is absent, so an entry that already exists keeps its earlier value rather than
            // the new id.
            dbAccesser.StartTransaction();
            try
            {
                this.printerId = dbAccesser.AddNewPrinter(this);
                if (!this.basicProperty.ContainsKey("PrinterId"))
                {
                    this.basicProperty.Add("PrinterId", this.printerId.ToString(CultureInfo.InvariantCulture));
                }

                dbAccesser.Commit();
            }
            catch (Exception exception)
            {
                dbAccesser.RollBack();
                // RollBack runs first in every case. A GaiaException from the accesser is then
                // rethrown unchanged; any other exception is wrapped as a DB_ERROR that keeps the
                // original as its inner exception.
                if (exception is GaiaException)
                {
                    throw;
                }

                throw new GaiaException(
                    "DBAction of Adding PrinterGroup error", exception, GaiaError.DB_ERROR, GaiaLevel.Error);
            }

            // Observers are attached only after a successful commit. A failed insert throws before
            // this point, so observers never receive an Add for a printer that has no row.
            this.AttachObserver();
        }

        /// <summary>
        /// Does the save agent printer.
        /// </summary>
        /// <param name="discovertyPrinterInfo">The discoverty printer information.</param>
        private void DoSaveAgentPrinter(PrinterInfo discovertyPrinterInfo)
        {
            // Agent path: the model name is cleaned, the agent marker and OpenApiMode AGENT are
            // stored, and the row is inserted with the agent-specific accesser call. Observers are
            // then attached the same way as on the other insert paths.
            PrinterMetaParser parser = PrinterMetaParser.GetInstance();
            this.type = parser.GetPrinterType(discovertyPrinterInfo.ModelName);
            List<PrinterPropertyInfo> propertyInfos = this.type.GetAllPrinterPropertyInfo(this);
            this.infos = new Dictionary<string, PrinterPropertyInfo>();
            foreach (var propertyInfo in propertyInfos)
            {
                if (!this.infos.ContainsKey(propertyInfo.Name))
                {
                    this.infos[propertyInfo.Name] = propertyInfo;
                }
                else
                {
                    this.infos[propertyInfo.Name].Merge(propertyInfo, true, false);
                }
            }

            // AgentFlag goes through SetBasicProperty, which also sets angetFlag. From this point,
            // GetPrinterName, every GroupRefresh variant and RefreshOpenAPIMode return early for
            // this printer, and no SNMP traffic is sent.
            this.SetBasicProperty(PrinterMetaFixedColumn.AgentFlag.ToString(), true.ToString(CultureInfo.InvariantCulture));
            this.SetBasicProperty(PrinterMetaFixedColumn.IP.ToString(), discovertyPrinterInfo.Port);
            this.SetBasicProperty(PrinterMetaFixedColumn.Mac.ToString(), discovertyPrinterInfo.MacAddress);
            // The literal "VELROTRO " prefix is removed from agent-reported model names before they are
            // stored as ModelClass.
            this.SetBasicProperty(PrinterMetaFixedColumn.ModelClass.ToString(), discovertyPrinterInfo.ModelName.Replace("VELROTRO ", ""));
            this.SetBasicProperty(PrinterMetaFixedColumn.SerialNumber.ToString(), discovertyPrinterInfo.SerialNumber);
            this.SetBasicProperty(PrinterMetaFixedColumn.OpenApiMode.ToString(), "AGENT");
            // Nothing in the constructor has set updateTime yet, so this stores the DateTime
            // default, formatted with the current culture rather than the invariant one.
            this.SetBasicProperty(PrinterMetaFixedColumn.UpdateTime.ToString(), this.updateTime.ToString());

            PrinterDataBaseAccesser dbAccesser = PrinterDataBaseAccesser.GetInstance();
            dbAccesser.StartTransaction();
            try
            {
                // AddNewAgentPrinter is the insert used for agents. Its error handling matches the
                // local path, except that the wrapped message names AgentPrinter.
                this.printerId = dbAccesser.AddNewAgentPrinter(this);
                if (!this.basicProperty.ContainsKey("PrinterId"))
                {
                    this.basicProperty.Add("PrinterId", this.printerId.ToString(CultureInfo.InvariantCulture));
                }

                dbAccesser.Commit();
            }
            catch (Exception exception)
            {
                dbAccesser.RollBack();
                if (exception is GaiaException)
                {
                    throw;
                }

                throw new GaiaException(
                    "DBAction of Adding AgentPrinter error", exception, GaiaError.DB_ERROR, GaiaLevel.Error);
            }

            this.AttachObserver();
        }

        /// <summary>
        /// Does the save db printer.
        /// </summary>
        /// <param name="discovertyPrinterInfo">The discoverty printer information.</param>
        private void DoSaveDBPrinter(PrinterInfo discovertyPrinterInfo)
        {
            // Minimal insert path: only IP, ModelClass and Mac are stored before AddNewPrinter. It
            // sends no SNMP request, runs no refresh and does not set SnmpVersion or the
            // community.
            PrinterMetaParser parser = PrinterMetaParser.GetInstance();
            this.type = parser.GetPrinterType(discovertyPrinterInfo.ModelName);
            List<PrinterPropertyInfo> propertyInfos = this.type.GetAllPrinterPropertyInfo(this);
            this.infos = new Dictionary<string, PrinterPropertyInfo>();
            foreach (var propertyInfo in propertyInfos)
            {
                if (!this.infos.ContainsKey(propertyInfo.Name))
                {
                    this.infos[propertyInfo.Name] = propertyInfo;
                }
                else
                {
                    this.infos[propertyInfo.Name].Merge(propertyInfo, true, false);
                }
            }

            this.SetBasicProperty(PrinterMetaFixedColumn.IP.ToString(), discovertyPrinterInfo.Port);
            this.SetBasicProperty(PrinterMetaFixedColumn.ModelClass.ToString(), discovertyPrinterInfo.ModelName);
            this.SetBasicProperty(PrinterMetaFixedColumn.Mac.ToString(), discovertyPrinterInfo.MacAddress);
            PrinterDataBaseAccesser dbAccesser = PrinterDataBaseAccesser.GetInstance();
            dbAccesser.StartTransaction();
            try
            {
                this.printerId = dbAccesser.AddNewPrinter(this);
                if (!this.basicProperty.ContainsKey("PrinterId"))
                {
                    this.basicProperty.Add("PrinterId", this.printerId.ToString(CultureInfo.InvariantCulture));
                }

                dbAccesser.Commit();
            }
            catch (Exception exception)
            {
                dbAccesser.RollBack();
                if (exception is GaiaException)
                {
                    throw;
                }

                throw new GaiaException(
                    "DBAction of Adding PrinterGroup error", exception, GaiaError.DB_ERROR, GaiaLevel.Error);
            }

            this.AttachObserver();
        }

        /// <summary>
        /// Does the save network printer.
        /// </summary>
        /// <param name="discovertyPrinterInfo">The discoverty printer information.</param>
        private void DoSaveNetWorkPrinter(PrinterInfo discovertyPrinterInfo)
        {
            // Full network insert: fills the nodes, reads Discovery from the device, inserts the
            // row, saves Discovery and Variables under the new id, and then registers observers.
            PrinterMetaParser parser = PrinterMetaParser.GetInstance();
            this.type = parser.GetPrinterType(discovertyPrinterInfo.ModelName);
            List<PrinterPropertyInfo> propertyInfos = this.type.GetAllPrinterPropertyInfo(this);
            this.infos = new Dictionary<string, PrinterPropertyInfo>();
            foreach (var propertyInfo in propertyInfos)
            {
                if (!this.infos.ContainsKey(propertyInfo.Name))
                {
                    this.infos[propertyInfo.Name] = propertyInfo;
                }
                else
                {
                    this.infos[propertyInfo.Name].Merge(propertyInfo, true, false);
                }
            }

            this.SetBasicProperty(PrinterMetaFixedColumn.IP.ToString(), discovertyPrinterInfo.Port);
            this.SetBasicProperty(PrinterMetaFixedColumn.ModelClass.ToString(), discovertyPrinterInfo.ModelName);
            this.SetBasicProperty(PrinterMetaFixedColumn.Mac.ToString(), discovertyPrinterInfo.MacAddress);
            this.SetBasicProperty(PrinterMetaFixedColumn.SnmpVersion.ToString(), "Snmpv1");
            this.SetBasicProperty(PrinterMetaFixedColumn.ReadSNMPCommunity.ToString(), discovertyPrinterInfo.ReadSNMPCommunity);
            // updateTime is still the DateTime default here, because no constructor has set it, so
            // UpdateTime is stored as that default text.
            this.SetBasicProperty(PrinterMetaFixedColumn.UpdateTime.ToString(), this.updateTime.ToString());
            // SysName is stored exactly as given, even when it is null or empty. Unlike
            // DoCreatNetWorkPrinter, this path never falls back to an SNMP name lookup.
            this.infos[PrinterMetaFixedNode.Discovery.ToString()].SetProperty("Name", discovertyPrinterInfo.SysName);
            // This refresh runs before the insert, while printerId is 0. It fills Discovery from
            // the device without saving, and the Save calls inside the transaction below then
            // write it under the new id.
            this.Refresh(PrinterMetaFixedNode.Discovery.ToString());
            PrinterDataBaseAccesser dbAccesser = PrinterDataBaseAccesser.GetInstance();
            dbAccesser.StartTransaction();
            try
            {
                this.printerId = dbAccesser.AddNewPrinter(this);
                // AddNewPrinter can return -1. In that case the transaction is rolled back and the
                // constructor returns normally with printerId at -1, no observers and no
                // exception. SetPrinterID can still assign an id later, because -1 is not above 0.
                if (this.printerId == -1)
                {
                    dbAccesser.RollBack();
                    return;
                }

                if (!this.basicProperty.ContainsKey("PrinterId"))
                {
                    this.basicProperty.Add("PrinterId", this.printerId.ToString(CultureInfo.InvariantCulture));
                }

                // Only the Discovery and Variables nodes are written with the new id here. Other
                // nodes reach the database on a later Save or refresh.
                this.Save(PrinterMetaFixedNode.Discovery.ToString());
                this.Save(PrinterMetaFixedNode.Variables.ToString());
                dbAccesser.Commit();
            }
            catch (Exception exception)
            {
                dbAccesser.RollBack();
                if (exception is GaiaException)
                {
                    throw;
                }

                throw new GaiaException(
                    "DBAction of Adding PrinterGroup error", exception, GaiaError.DB_ERROR, GaiaLevel.Error);
            }

            this.AttachObserver();
        }

        /// <summary>
        /// Attaches the observer.
        /// </summary>
        private void AttachObserver()
        {
            // attach component observer.
            PrinterFactory factory = PrinterFactory.GetInstance();
            // The component from PrinterFactory is cast to IObserver. If it does not implement
            // that interface, the cast throws InvalidCastException here, after the row has already
            // been committed.
            IObserver observer = (IObserver)factory.GetComponent();
            this.AttachObserver(observer);

            // attach all group's observer.
            if(PrinterGroupMapUtil.GetInstance() != null)
            {
                // The group map utility is attached as a second observer only when its singleton
                // exists. This lets group membership receive the Add notification raised below.
                AttachObserver(PrinterGroupMapUtil.GetInstance());
            }

            // The Add notification is raised last, after both observers are attached, so each of
            // them receives it.
            this.NotifyObservers(ObservableAction.Add);
        }

        /// <summary>
        /// PrinterID
        /// </summary>
        public int PrinterId
        {
            get
            {
                return this.printerId;
            }
        }

        /// <summary>
        /// Gets or sets the update time.
        /// </summary>
        /// <value>The update time.</value>
        public DateTime UpdateTime
        {
            get
            {
                return this.updateTime;
            }

            set
            {
                this.updateTime = value;
            }
        }

        /// <summary>
        /// Deletes this instance.
        /// </summary>
        /// <exception cref="GaiaException">Printer save action error</exception>
        public void Delete()
        {
            // Removes the PrinterSetting entry keyed by this id, the PrinterInfo rows and the
            // group-relation rows in one transaction. Observers get Delete only after the commit,
            // still inside selfLock.
            lock (this.selfLock)
            {
                PrinterDataBaseAccesser dbAccesser = PrinterDataBaseAccesser.GetInstance();
                dbAccesser.StartTransaction();
                try
                {
                    SettingFactory.GetInstance().GetComponent().DeleteNormalSetting(
                        "PrinterSetting", this.printerId.ToString(CultureInfo.InvariantCulture));
                    // Builds the where clause with plain formatting. Example: printerId 12 gives
                    // "PrinterId = 12".
                    string where = string.Format("{0} = {1}", PrinterMetaFixedColumn.PrinterId, this.printerId);
                    dbAccesser.DeleteRecordList(
                        PrinterMetaFixedTable.PrinterInfo.ToString(), where);
                    dbAccesser.DeleteRecordList(
                        PrinterMetaFixedTable.PrinterGroupRelationInfo.ToString(), where);
                    dbAccesser.Commit();
                }
                catch
                {
                    // Any failure is rolled back and rethrown as a new GaiaException without the
                    // original as inner exception. In that case observers are not notified.
                    dbAccesser.RollBack();
                    throw new GaiaException("Printer save action error", GaiaError.DB_ERROR, GaiaLevel.Error);
                }

                this.NotifyObservers(ObservableAction.Delete);
            }
        }

        /// <summary>
        /// Gets the list properties.
        /// </summary>
        /// <param name="propertyInfoName">Name of the property information.</param>
        /// <returns>the list of PrinterProperty</returns>
        /// <exception cref="GaiaException">propertyInfoName is null</exception>
        public List<IPrinterProperty> GetListProperties(string propertyInfoName)
        {
            // A null or empty name is rejected before the lock. A name that is not in infos makes
            // the dictionary indexer throw KeyNotFoundException rather than a GaiaException.
            if (string.IsNullOrEmpty(propertyInfoName))
            {
                throw new GaiaException("propertyInfoName is null", GaiaError.NULL_POINTER, GaiaLevel.Info);
            }

            PrinterPropertyInfo printerPropertyInfo;
            lock (this.infosLock)
            {
                if (this.infos == null)
                {
                    throw new GaiaException("pinterInfos is null", GaiaError.CONTROLLER_ERROR, GaiaLevel.Info);
                }

                printerPropertyInfo = this.infos[propertyInfoName];
                return printerPropertyInfo.GetAllPropertys();
            }
        }

        /// <summary>
        /// acquisition PrinterId
        /// </summary>
        /// <returns>
        /// PrinterId
        /// </returns>
        public int GetPrinterID()
        {
            return this.printerId;
        }

        /// <summary>
        /// Sets the printer identifier.
        /// </summary>
        /// <param name="printerID">The printer identifier.</param>
        /// <returns>set success or fail</returns>
        public bool SetPrinterID(object printerID)
        {
            // The id can be assigned only while it is 0 or negative, for example 0 for an
            // in-memory printer or -1 after a rejected insert. Once it is positive, later calls
            // return false and change nothing. The argument must unbox to int, or the cast throws.
            if (this.printerId > 0)
            {
                return false;
            }

            this.printerId = (int)printerID;
            return true;
        }

        /// <summary>
        /// Get Parents
        /// </summary>
        /// <returns>List printerGroup</returns>
        public List<IPrinterGroup> GetParents()
        {
            // Scans every group known to the component and keeps those whose printer list holds a
            // printer with this id. Groups with a null list are filtered out first, so Exists is
            // never called on null.
            var printerComponent = PrinterFactory.GetInstance().GetComponent();
            List<IPrinterGroup> printerGroup = printerComponent.GetPrinterGroup();
            return printerGroup.Where(group => group.GetPrinters() != null).Where(
                group => group.GetPrinters().Exists(p => p.GetPrinterID() == this.printerId)).ToList();
        }

        /// <summary>
        /// GetUpdatetime
        /// </summary>
        /// <returns>Updatetime</returns>
        public System.DateTime GetUpdatetime()
        {
            return this.updateTime;
        }

        /// <summary>
        /// 聚合刷新
        /// </summary>
        /// <param name="propertyInfoName">propertyInfoName</param>
        /// <exception cref="GaiaException">propertyInfoName is null</exception>
        internal void GroupRefresh(object propertyInfoName)
        {
            // Agent printers are never polled. The method returns before any argument check, so
            // even a null argument is accepted silently.
            if (angetFlag)
            {
                return;               
            }

            if (propertyInfoName == null || string.IsNullOrEmpty(propertyInfoName.ToString()))
            {
                throw new GaiaException("propertyInfoName is null", GaiaError.NULL_POINTER, GaiaLevel.Info);
            }

            // The object argument also acts as a dispatcher. A boxed bool goes to the bulk
            // GroupRefresh(bool); a DiscoverySingleHandler starts a background refresh; anything
            // else is used as a node name through ToString.
            if (propertyInfoName is bool)
            {
                this.GroupRefresh((bool)propertyInfoName);
                return;
            }

            DiscoverySingleHandler handler = propertyInfoName as DiscoverySingleHandler;
            if (handler != null)
            {
                this.RefreshHandler(handler);
                return;
            }

            try
            {
                // Queries only this node from the device. A null result means there is nothing to
                // merge, and the method returns with no time update and no save.
                PrinterPropertyInfo save = this.type.CallPrinterPropertyInfo(propertyInfoName.ToString(), this);
                if (save == null)
                {
                    return;
                }

                object copyColor;
                PrinterPropertyInfo info;
                lock (this.infosLock)
                {
                    // A node name that this printer does not have is ignored, even though the
                    // device has already been queried for it.
                    if (!this.infos.ContainsKey(propertyInfoName.ToString()))
                    {
                        return;
                    }

                    // 'Supply' Colour machine set "" if setting MONO==>use converColor, not use the funciton color machine item value. items = " CLT, MGT, YLT".
                    copyColor = this.GetProperty("Config.ColorType");
                    // If ColorType has no value, copyColor is null, and ToString throws
                    // NullReferenceException. That ends up in the outer catch as "Refresh …
                    // failed".
                    if (save.Name.Equals("Supply") && copyColor.ToString() == "MONO")
                    {
                        save.SetProperty("MagentaToner", string.Empty);
                        save.SetProperty("YellowToner", string.Empty);
                        save.SetProperty("CyanToner", string.Empty);
                    }

                    info = this.infos[propertyInfoName.ToString()];

                    // The fresh node values are merged into the stored node with Merge(save,
                    // false, false). The Variables merges below pass true as the third flag,
                    // unlike the bulk refreshes, which pass false.
                    info.Merge(save, false, false);
                    PrinterPropertyInfo variables = this.infos[PrinterMetaFixedNode.Variables.ToString()];
                    // Variables is merged only when it already holds at least one property. A
                    // printer type whose Variables node is empty never collects copies here.
                    if (variables.GetAllPropertys().Count > 0)
                    {
                        if (save.Name == "Discovery")
                        {
                            try
                            {
                                // For Discovery, an empty EpCheck_V is set to SEPARATION before
                                // the merge into Variables. A missing property or a null value
                                // throws; the error is logged and only the Variables merge is
                                // skipped.
                                if (string.IsNullOrEmpty(save.GetProperty("EpCheck_V").GetValue().ToString()))
                                {
                                    save.SetProperty("EpCheck_V", "SEPARATION");
                                }
                                variables.Merge(save, false, true);
                            }
                            catch (Exception ex)
                            {
                                Ralmevex.Valronia.Biz.SystemMonitor.Log.WriteLog("GaiaException", "GroupRefresh", "EpCheck can not get" + ex.Message);
                            }
                        }
                        else
                        {
                            variables.Merge(save, false, true);
                        }
                    }
                }

                // Uses local time. The node is saved only for a printer that has a database id, so
                // refreshes made during creation (id 0) stay in memory.
                this.updateTime = System.DateTime.Now;
                if (this.printerId > 0)
                {
                    this.Save(propertyInfoName.ToString());
                }
            }
            catch
            {
                // Every exception, including a GaiaException from Save, is replaced by a DB_ERROR
                // whose message names the node. The original exception is not kept as inner
                // exception.
                throw new GaiaException(string.Format("Refresh {0} failed", propertyInfoName), GaiaError.DB_ERROR, GaiaLevel.Error);
            }
        }

        /// <summary>
        /// 聚合刷新
        /// </summary>
        /// <param name="save">在刷新过程中将保存device写入DB</param>
        //DB連携対応
        internal void GroupRefreshDBASynC(bool save = true)
        {
            // Agent printers are skipped here too. Their values arrive through RefreshAgentPrinter
            // instead of being polled.
            if (angetFlag)
            {
                return;
            }

            try
            {
                // The name lookup runs first and has no try of its own. An SNMP failure here
                // aborts the whole refresh through the catch below, before any node is queried.
                this.GetPrinterName();
                // One call returns every node read from the device. A null or empty list returns
                // without touching updateTime or the save queue.
                List<PrinterPropertyInfo> results = this.type.CallPrinterPropertyInfo(this);

                if (results == null || !results.Any())
                {
                    return;                
                }

                // updateTime is set before the merge here. GroupRefresh(bool) sets it only after
                // the interceptors have run.
                this.updateTime = System.DateTime.Now;

                lock (this.propertysLock)
                {
                    PrinterPropertyInfo variables = this.infos[PrinterMetaFixedNode.Variables.ToString()];
                    foreach (PrinterPropertyInfo result in results)
                    {
                        // A Status result with empty StatusText takes its Status value as the
                        // text. If StatusText holds null, ToString throws and the refresh ends as
                        // a GaiaException.
                        if (result.Name.Equals("Status"))
                        {
                            object now = result.GetProperty("StatusText").GetValue();
                            if (string.IsNullOrEmpty(now.ToString()))
                            {
                                object set = result.GetProperty("Status").GetValue();
                                result.SetProperty("StatusText", set);
                            }
                        }

                        // The color type is read again for each result. A Config result merged
                        // earlier in the same loop therefore changes whether later Supply results
                        // get their color toners cleared.
                        object copyColor = GetProperty("Config.ColorType");
                        if (result.Name.Equals("Supply") && copyColor.ToString() == "MONO")
                        {
                            result.SetProperty("CyanToner", string.Empty);
                            result.SetProperty("MagentaToner", string.Empty);
                            result.SetProperty("YellowToner", string.Empty);
                        }

                        // Every result name must already be a key of infos. Otherwise
                        // KeyNotFoundException aborts the refresh, and the results merged before
                        // it stay merged.
                        PrinterPropertyInfo info = this.infos[result.Name];
                        info.Merge(result, false, false);

                        variables.Merge(result, false, false);
                    }
                }

                // Interceptors run after the merge and outside propertysLock, in the order the
                // type returns them. They see the merged values.
                foreach (IPrinterInterceptor interceptor in type.GetInterceptors())
                {
                    interceptor.DoExecute(this);
                }

                // Instead of saving, the printer is added to the static prn_list while the mutex
                // is held, and db_task_act later drains the list and calls Save. A printer
                // refreshed twice before a drain is queued and saved twice.
                _mutex.WaitOne();
                if (prn_list == null)
                {
                    prn_list = new List<IPrinter>();
                }
                prn_list.Add(this);
                _mutex.ReleaseMutex();
            }
            catch (Exception ex)
            {
                throw new GaiaException("Refresh failed---->" + ex.Message, GaiaError.DB_ERROR, GaiaLevel.Error);
            }
        }

        /// <summary>
        /// 聚合刷新
        /// </summary>
        /// <param name="save">在刷新过程中将保存device写入DB</param>
        //DB連携対応
        internal void GroupRefreshDBASynCWakeUp(bool save = true)
        {
            if (angetFlag)
            {
                return;
            }

            try
            {
                // Wakes the device through DeepSleepFilter and uses the wake-up variant of the
                // query. In every other respect this follows GroupRefreshDBASynC and queues the
                // printer for db_task_act rather than saving.
                DeepSleepFilter.DoWakeUp(this);

                List<PrinterPropertyInfo> results = this.type.CallPrinterPropertyInfoWakeUp(this);
                // Here the name lookup runs after the device query. An SNMP failure still aborts
                // the refresh through the catch, and the query results are then lost.
                this.GetPrinterName();
                if (results == null || !results.Any())
                {
                    return;    
                }

                this.updateTime = System.DateTime.Now;

                lock (this.propertysLock)
                {
                    PrinterPropertyInfo variables = this.infos[PrinterMetaFixedNode.Variables.ToString()];
                    foreach (PrinterPropertyInfo result in results)
                    {
                        if (result.Name.Equals("Status"))
                        {
                            object now = result.GetProperty("StatusText").GetValue();
                            if (string.IsNullOrEmpty(now.ToString()))
                            {
                                object set = result.GetProperty("Status").GetValue();
                                result.SetProperty("StatusText", set);
                            }
                        }
                        
                        object copyColor = GetProperty("Config.ColorType");
                        if (result.Name.Equals("Supply") && copyColor.ToString() == "MONO")
                        {
                            result.SetProperty("CyanToner", string.Empty);
                            result.SetProperty("MagentaToner", string.Empty);
                            result.SetProperty("YellowToner", string.Empty);
                        }
                        
                        PrinterPropertyInfo info = this.infos[result.Name];
                        info.Merge(result, false, false);

                        variables.Merge(result, false, false);
                    }
                }

                foreach (IPrinterInterceptor interceptor in type.GetInterceptors())
                {
                    interceptor.DoExecute(this);
                }

                _mutex.WaitOne();
                if (prn_list == null)
                {
                    prn_list = new List<IPrinter>();
                }
                prn_list.Add(this);
                _mutex.ReleaseMutex();
            }
            catch (Exception ex)
            {
                throw new GaiaException("Refresh failed---->" + ex.Message, GaiaError.DB_ERROR, GaiaLevel.Error);
            }
        }

        /// <summary>
        /// Public方法给HTTP调用
        /// </summary>
        /// <param name="save">刷新后保存 </param>
        //DB連携対応
        internal void GroupRefresh(bool save = true)
        {
            if (angetFlag)
            {
                return; 
            }
            try
            {
                // The device query runs before the name lookup. Whether Save runs at the end
                // depends only on the save flag.
                List<PrinterPropertyInfo> results = this.type.CallPrinterPropertyInfo(this);
                
                this.GetPrinterName();

                if (results == null || !results.Any())
                {
                    return;
                }

                lock (this.propertysLock)
                {
                    PrinterPropertyInfo variables = this.infos[PrinterMetaFixedNode.Variables.ToString()];
                    foreach (PrinterPropertyInfo result in results)
                    {
                        // Status results are merged exactly as read; this variant does not copy
                        // Status into an empty StatusText.
                        object copyColor = this.GetProperty("Config.ColorType");
                        // 'Supply' Colour machine set "" if setting MONO==>use converColor, not use the funciton color machine item value. items = " CLT, MGT, YLT".
                        if (result.Name.Equals("Supply") && copyColor.ToString() == "MONO")
                        {
                            result.SetProperty("CyanToner", string.Empty);
                            result.SetProperty("MagentaToner", string.Empty);
                            result.SetProperty("YellowToner", string.Empty);
                        }

                        PrinterPropertyInfo info = this.infos[result.Name];
                        info.Merge(result, false, false);
                        variables.Merge(result, false, false);
                    }
                }

                foreach (IPrinterInterceptor interceptor in type.GetInterceptors())
                {
                    interceptor.DoExecute(this);
                }

                // updateTime is set after the interceptors. Save then sets UpdateTime to its own
                // Now before writing.
                this.updateTime = System.DateTime.Now;
                // With save true, every node and the basic properties are written in one
                // transaction. Unlike GroupRefresh(object), no printerId check is made first.
                if (save)
                {
                    this.Save();
                }
            }
            catch (Exception ex)
            {
                // Errors from Save are wrapped a second time, so the final message reads "Refresh
                // failed---->Printer save infos error".
                throw new GaiaException("Refresh failed---->" + ex.Message, GaiaError.DB_ERROR, GaiaLevel.Error);
            }
        }
        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        //DB連携対応
        public void Refresh()
        {
            // Bulk refresh with save, after which every registered alert handler receives this
            // printer with an empty node name. A handler exception propagates and stops the
            // remaining handlers.
            this.GroupRefresh(true);
            Dictionary<string, IAlertEventHandler> handlers =
                ((PrinterComponent)PrinterFactory.GetInstance().GetComponent()).GetAlertEventHandlerList();
            foreach (KeyValuePair<string, IAlertEventHandler> pair in handlers)
            {
                string hKey = pair.Key;
                IAlertEventHandler handler = pair.Value;
                handler.Send(hKey, new List<IPrinter> { this }, string.Empty);
            }
        }

        /// <summary>
        /// Refreshes the DBA synchronous wake up.
        /// </summary>
        //DB連携対応
        public void RefreshDBASynCWakeUp()
        {
            // Alerts are sent right after the printer was queued, so handlers see the merged
            // in-memory values before db_task_act has written them.
            this.GroupRefreshDBASynCWakeUp(true);
            Dictionary<string, IAlertEventHandler> handlers =
                ((PrinterComponent)PrinterFactory.GetInstance().GetComponent()).GetAlertEventHandlerList();
            foreach (KeyValuePair<string, IAlertEventHandler> pair in handlers)
            {
                string hKey = pair.Key;
                IAlertEventHandler handler = pair.Value;
                // Each handler failure is discarded, so the remaining handlers still run.
                try
                {
                    handler.Send(hKey, new List<IPrinter> { this }, string.Empty);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Refreshes the DBA synchronous.
        /// </summary>
        //DB連携対応
        public void RefreshDBASynC()
        {
            // Same as RefreshDBASynCWakeUp without the wake-up step. If the refresh throws, the
            // exception propagates and no alert is sent.
            this.GroupRefreshDBASynC(true);
            Dictionary<string, IAlertEventHandler> handlers =
                ((PrinterComponent)PrinterFactory.GetInstance().GetComponent()).GetAlertEventHandlerList();
            foreach (KeyValuePair<string, IAlertEventHandler> pair in handlers)
            {
                string hKey = pair.Key;
                IAlertEventHandler handler = pair.Value;
                try
                {
                    handler.Send(hKey, new List<IPrinter> { this }, string.Empty);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Refreshes the agent printer.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <exception cref="GaiaException">Refresh failed---->  + ex.Message</exception>
        public void RefreshAgentPrinter(Dictionary<int, Dictionary<string, string>> data)
        {
            try
            {
                // Agent data arrives as rows of name-to-value strings. For each row, every
                // property in every node whose name is a key takes that value, so with several
                // rows the last row that carries a name wins.
                foreach (Dictionary<string, string> dictionary in data.Values)
                {
                    foreach (IPrinterProperty child in this.infos.SelectMany(info => info.Value.GetAllPropertys()))
                    {
                        if (dictionary.ContainsKey(child.GetName()))
                        {
                            child.SetValue(dictionary[child.GetName()]);
                        }
                        // Status properties go to StatusParser for every row, whether or not that
                        // row carried a Status value.
                        if (child.GetName() == "Status")
                        {
                        //EtherCoE or LPA <start>
                        StatusParser.SetPrinterStatus(child, this);
                        //EtherCoE or LPA <end>
                        }
                    }
                }

                foreach (IPrinterInterceptor interceptor in type.GetInterceptors())
                {
                    interceptor.DoExecute(this);
                }

                // Save always runs, with no printerId check. A failure is wrapped again as
                // "Refresh failed---->Printer save infos error".
                this.Save();
            }
            catch (Exception ex)
            {
                throw new GaiaException("Refresh failed---->" + ex.Message, GaiaError.DB_ERROR, GaiaLevel.Error);
            }
        }

        /// <summary>
        /// Refreshes the handler.
        /// </summary>
        /// <param name="handler">The handler.</param>
        /// Added for Exclusion Control
        private void RefreshHandler(DiscoverySingleHandler handler)
        {
            // Runs the refresh on a PrinterThread, so GroupRefresh(object) returns at once.
            // InitPrinter does a full Refresh and then invokes the handler with this printer.
            PrinterThread<Printer> thread = new PrinterThread<Printer>(this.InitPrinter, handler);
            thread.Start();
        }

        /// <summary>
        /// Inits the printer.
        /// </summary>
        /// <param name="handler">The handler.</param>
        /// Added for Exclusion Control
        private void InitPrinter(object handler)
        {
            // The handler is invoked only if Refresh completes; an exception from Refresh skips
            // the callback.
            this.Refresh();
            ((DiscoverySingleHandler)handler).Invoke(this);
        }

        /// <summary>
        /// Refreshes the specified property information.
        /// </summary>
        /// <param name="propertyInfoName">Name of the property information.</param>
        public void Refresh(object propertyInfoName)
        {
            // Refreshes one node. Alerts go out only when the argument equals the string Status or
            // Supply, and they carry that node name; a bool or handler argument never triggers
            // them.
            this.GroupRefresh(propertyInfoName);
            if (propertyInfoName.Equals("Status") || propertyInfoName.Equals("Supply"))
            {
                Dictionary<string, IAlertEventHandler> handlers =
                    ((PrinterComponent)PrinterFactory.GetInstance().GetComponent()).GetAlertEventHandlerList();
                foreach (KeyValuePair<string, IAlertEventHandler> pair in handlers)
                {
                    string hKey = pair.Key;
                    IAlertEventHandler handler = pair.Value;
                    handler.Send(hKey, new List<IPrinter> { this }, propertyInfoName.ToString());
                }
            }
        }

        /// <summary>
        /// Saves the basic property.
        /// </summary>
        /// <exception cref="GaiaException">
        /// Printer save basic property error
        /// or
        /// Printer save basic property error
        /// </exception>
        public void SaveBasicProperty()
        {
            // Writes only the basic dictionary, in its own transaction. UpdateTime is changed
            // before the write, so the stored row carries the save time.
            lock (this.selfLock)
            {
                PrinterDataBaseAccesser dbAccesser = PrinterDataBaseAccesser.GetInstance();
                dbAccesser.StartTransaction();
                try
                {
                    this.UpdateTime = System.DateTime.Now;
                    dbAccesser.SavePrinterBasicProperty(this);
                    dbAccesser.Commit();
                }
                catch
                {
                    dbAccesser.RollBack();
                    throw new GaiaException("Printer save basic property error", GaiaError.DB_ERROR, GaiaLevel.Error);
                }
            }
        }

        /// <summary>
        /// Saves the specified propertys.
        /// </summary>
        /// <param name="printers">The printers.</param>
        /// <exception cref="GaiaException">Printer save infos error</exception>
        public void Save(List<IPrinter> printers)
        {
            // Writes every node and then calls UpdateNewPrinters for the given list, all in one
            // transaction. Unlike Save(), this printer's basic properties are not written.
            lock (this.selfLock)
            {
                PrinterDataBaseAccesser dbAccesser = PrinterDataBaseAccesser.GetInstance();
                dbAccesser.StartTransaction();
                try
                {
                    this.UpdateTime = System.DateTime.Now;
                    foreach (var propertyInfo in this.infos.Keys)
                    {
                        dbAccesser.SavePrinter(
                            propertyInfo, this.printerId,
                            this.infos[propertyInfo].GetAllSaveAbleProperties(),
                            this.infos[propertyInfo].GetAllPropertys());
                    }

                    dbAccesser.UpdateNewPrinters(printers);
                    dbAccesser.Commit();
                }
                catch
                {
                    dbAccesser.RollBack();
                    throw new GaiaException("Printer save infos error", GaiaError.DB_ERROR, GaiaLevel.Error);
                }
            }
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        /// <exception cref="GaiaException">Printer save infos error</exception>
        public void Save()
        {
            // Each node passes both its saveable subset and its full property list to SavePrinter.
            // The basic properties follow, and everything commits or rolls back together.
            lock (this.selfLock)
            {
                PrinterDataBaseAccesser dbAccesser = PrinterDataBaseAccesser.GetInstance();
                dbAccesser.StartTransaction();
                try
                {
                    this.UpdateTime = System.DateTime.Now;
                    foreach (var propertyInfo in this.infos.Keys)
                    {
                        dbAccesser.SavePrinter(
                            propertyInfo, this.printerId,
                            this.infos[propertyInfo].GetAllSaveAbleProperties(),
                            this.infos[propertyInfo].GetAllPropertys());
                    }

                    dbAccesser.SavePrinterBasicProperty(this);
                    dbAccesser.Commit();
                }
                catch
                {
                    dbAccesser.RollBack();
                    throw new GaiaException("Printer save infos error", GaiaError.DB_ERROR, GaiaLevel.Error);
                }
            }
        }

        /// <summary>
        /// 为了异常查询的优化 
        /// </summary>
        /// <returns></returns>
        public List<List<IPrinterProperty>> GetAllSaveAblePropertiesS()
        {
            // Returns the saveable properties of the Config node only, or null when this printer
            // has no Config node.
            foreach (var propertyInfo in this.infos.Keys)
            {
                if (propertyInfo == "Config")
                {
                    return this.infos[propertyInfo].GetAllSaveAbleProperties();
                }
            }
            return null;

        }
        /// <summary>
        /// Saves the specified property information.
        /// </summary>
        /// <param name="propertyInfoName">Name of the property information.</param>
        /// <exception cref="GaiaException">
        /// propertyInfoName is null
        /// or
        /// Printer save info error
        /// </exception>
        public void Save(string propertyInfoName)
        {
            if (string.IsNullOrEmpty(propertyInfoName))
            {
                throw new GaiaException("propertyInfoName is null", GaiaError.NULL_POINTER, GaiaLevel.Info);
            }

            lock (this.selfLock)
            {
                PrinterDataBaseAccesser dbAccesser = PrinterDataBaseAccesser.GetInstance();
                dbAccesser.StartTransaction();
                try
                {
                    this.UpdateTime = System.DateTime.Now;
                    // "Basic" is a reserved name. It saves only the basic dictionary and commits,
                    // even if a node with that name existed.
                    if (propertyInfoName == "Basic")
                    {
                        dbAccesser.SavePrinterBasicProperty(this);
                        dbAccesser.Commit();
                        return;
                    }

                    // An unknown node name returns with no save, and the transaction that was
                    // started is rolled back here.
                    if (!this.infos.ContainsKey(propertyInfoName))
                    {
                        dbAccesser.RollBack();
                        return;
                    }

                    // A known node is written together with the basic properties in one
                    // transaction, so both commit or both roll back.
                    dbAccesser.SavePrinter(
                        propertyInfoName, this.printerId, this.infos[propertyInfoName].GetAllSaveAbleProperties(), 
                        this.infos[propertyInfoName].GetAllPropertys());
                    dbAccesser.SavePrinterBasicProperty(this);
                    dbAccesser.Commit();
                }
                catch
                {
                    dbAccesser.RollBack();
                    throw new GaiaException("Printer save info error", GaiaError.DB_ERROR, GaiaLevel.Error);
                }
            }
        }

        /// <summary>
        /// Saves the property.
        /// </summary>
        /// <param name="propertyInfoName">Name of the property information.</param>
        /// <exception cref="GaiaException">
        /// propertyInfoName is null
        /// or
        /// Printer save info error
        /// </exception>
        public void SaveProperty(string propertyInfoName)
        {
            if (string.IsNullOrEmpty(propertyInfoName))
            {
                throw new GaiaException("propertyInfoName is null", GaiaError.NULL_POINTER, GaiaLevel.Info);
            }

            lock (this.selfLock)
            {
                PrinterDataBaseAccesser dbAccesser = PrinterDataBaseAccesser.GetInstance();
                try
                {
                    // Writes only the node's table and never the basic properties. "Basic" and
                    // unknown names return without opening a transaction.
                    if (propertyInfoName == "Basic")
                    {
                        return;
                    }

                    if (!this.infos.ContainsKey(propertyInfoName))
                    {
                        return;
                    }

                    // UpdateTime changes in memory here, but this method does not write the basic
                    // row that stores it.
                    this.UpdateTime = System.DateTime.Now;
                    dbAccesser.StartTransaction();
                    dbAccesser.SavePrinter(
                        propertyInfoName, this.printerId, this.infos[propertyInfoName].GetAllSaveAbleProperties(), 
                        this.infos[propertyInfoName].GetAllPropertys());
                    dbAccesser.Commit();
                }
                catch
                {
                    dbAccesser.RollBack();
                    throw new GaiaException("Printer save info error", GaiaError.DB_ERROR, GaiaLevel.Error);
                }
            }
        }

        /// <summary>
        /// Gets the basic property.
        /// </summary>
        /// <returns>
        /// basic properties dictionary
        /// </returns>
        public Dictionary<string, string> GetBasicProperty()
        {
            // Returns the live dictionary itself, not a copy. Callers that change it do so without
            // basicPropertysLock.
            return this.basicProperty;
        }

        /// <summary>
        /// Gets the basic property.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>the targetly basic properties value</returns>
        /// <exception cref="GaiaException">propertyName is null</exception>
        public string GetBasicProperty(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                throw new GaiaException("propertyName is null", GaiaError.NULL_POINTER, GaiaLevel.Info);
            }

            lock (this.basicPropertysLock)
            {
                // A missing dictionary or a missing key gives null rather than an exception.
                if (this.basicProperty == null || !this.basicProperty.ContainsKey(propertyName))
                {
                    return null;
                }

                return this.basicProperty[propertyName];
            }
        }

        /// <summary>
        /// Gets the property.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>the target property value</returns>
        public object GetProperty(string propertyName)
        {
            // The …Max names for the six toner colors are redirected to the matching …Size
            // property. Example: "Supply.CyanTonerMax" reads "Supply.CyanTonerSize".
            if (propertyName == "Supply.CyanTonerMax")
            {
                propertyName = "Supply.CyanTonerSize";
            }
            if (propertyName == "Supply.MagentaTonerMax")
            {
                propertyName = "Supply.MagentaTonerSize";
            }
            if (propertyName == "Supply.YellowTonerMax")
            {
                propertyName = "Supply.YellowTonerSize";
            }
            if (propertyName == "Supply.BlackTonerMax")
            {
                propertyName = "Supply.BlackTonerSize";
            }
            if (propertyName == "Supply.WTonerMax")
            {
                propertyName = "Supply.WTonerSize";
            }
            if (propertyName == "Supply.CLTonerMax")
            {
                propertyName = "Supply.CLTonerSize";
            }
            // "Node.Prop" reads from that node, and GetListProperties throws for an unknown node.
            // A one-part name tries the basic properties first, then every node. Three or more
            // parts give null.
            string[] param = propertyName.Split(new char[] { '.' });
            switch (param.Length)
            {
                case 2:
                    List<IPrinterProperty> printerProperties = this.GetListProperties(param[0]);
                    // Gives the first matching property's value, or null when the node has no
                    // property with that name.
                    return
                        printerProperties.Where(property => param[1] == property.GetName()).Select(
                            property => property.GetValue()).FirstOrDefault();

                case 1:
                    object obj = this.GetBasicProperty(propertyName);
                    if (obj == null)
                    {
                        // Searches the properties of every node and uses the first name match in
                        // infos' enumeration order.
                        obj = this.infos.SelectMany(info => from property in info.Value.GetAllPropertys() where property.GetName() == propertyName select property).Select(
                                property => property.GetValue()).FirstOrDefault();
                    }

                    return obj;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Sets the index page specified property.
        /// </summary>
        /// <param name="name">Name of the.</param>
        /// <param name="value">The value.</param>
        /// <param name="directly">if set to <c>true</c> [directly].</param>
        /// <returns>set is success or false</returns>
        public bool SetProperty(string name, object value, bool directly)
        {
            // With directly true, the value is written straight into infos, without asking the
            // printer type, and only for an existing "Node.Prop" name. Otherwise SetProperty(name,
            // value) decides, and it also handles basic names.
            if (directly)
            {
                if (this.CheckPropertyExists(name))
                {
                    string[] indexNames = name.Split(new char[] { '.' });
                    switch (indexNames.Length)
                    {
                        case 2:
                            this.infos[indexNames[0]].GetProperty(indexNames[1]).SetValue(value);
                            return true;
                        case 1:
                            return false;
                        default:
                            return false;
                    }
                }

                return false;
            }
            else
            {
                return this.SetProperty(name, value);
            }
        }

        /// <summary>
        /// Check property is exists.
        /// </summary>
        /// <param name="name">name</param>
        /// <returns>a result check </returns>
        private bool CheckPropertyExists(string name)
        {
            // A name counts as existing only in "Node.Prop" form, when the node is in infos and
            // its GetProperty does not throw. A null return from GetProperty still counts as
            // existing.
            string[] indexNames = name.Split(new char[] { '.' });
            bool result;
            switch (indexNames.Length)
            {
                case 2:
                    if (this.infos.ContainsKey(indexNames[0]))
                    {
                        try
                        {
                            this.infos[indexNames[0]].GetProperty(indexNames[1]);
                            result = true;
                        }
                        catch
                        {
                            result = false;
                        }
                    }
                    else
                    {
                        return false;
                    }

                    break;
                case 1:
                    return false;
                default:
                    return false;
            }

            return result;
        }

        /// <summary>
        /// Sets the specified property.
        /// </summary>
        /// <param name="name">Name of the.</param>
        /// <param name="value">The value.</param>
        /// <returns>set is success or false</returns>
        public bool SetProperty(string name, object value)
        {
            string[] indexNames = name.Split(new char[] { '.' });
            switch (indexNames.Length)
            {
                case 2:
                    // A two-part name goes to the printer type's SetPrinterProperty first. The
                    // cached value is updated only when that call returns true.
                    if (this.type.SetPrinterProperty(indexNames[0], indexNames[1], value, this))
                    {
                        this.infos[indexNames[0]].GetProperty(indexNames[1]).SetValue(value);
                        return true;
                    }

                    return false;
                case 1:
                    // A one-part name is a basic property. A new key is added first, then the
                    // matching entry is removed and added again with the new text. value must not
                    // be null, because ToString is called on it.
                    if (!this.basicProperty.ContainsKey(name))
                    {
                        this.basicProperty.Add(name, value.ToString());
                    }

                    // Returns from inside the foreach after the first change, so the query is
                    // never advanced after the dictionary has been modified.
                    foreach (var property in this.basicProperty.Where(property => property.Key == name))
                    {
                        lock (this.basicProperty)
                        {
                            this.basicProperty.Remove(property.Key);
                            this.basicProperty.Add(name, value.ToString());
                            // Only a change to IP writes IPChangedFlag "true" into the
                            // PrinterSetting entry keyed by this printer's id.
                            if (name != "IP")
                            {
                                return true;
                            }

                            ISetting setting = SettingFactory.GetInstance().GetComponent();
                            SettingInfo settingInfo = new SettingInfo
                                                          {
                                                              Key = this.printerId.ToString(CultureInfo.InvariantCulture), 
                                                              Info = new Dictionary<string, string>()
                                                          };
                            settingInfo.Info["IPChangedFlag"] = "true";
                            setting.SetNormalSetting("PrinterSetting", settingInfo);

                            return true;
                        }
                    }

                    return false;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Sets the basic property.
        /// </summary>
        /// <param name="propertyName">Name of the propert.</param>
        /// <param name="propertyValue">Value of the propert.</param>
        /// <exception cref="GaiaException">propertyName is null</exception>
        public void SetBasicProperty(string propertyName, string propertyValue)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                throw new GaiaException("propertyName is null", GaiaError.NULL_POINTER, GaiaLevel.Info);
            }

            lock (this.basicPropertysLock)
            {
                if (this.basicProperty == null)
                {
                    this.basicProperty = new Dictionary<string, string>();
                }

                // Writing AgentFlag also sets angetFlag. Text that parses as true,
                // case-insensitively, sets it; "False" or unparsable text clears it.
                if (PrinterMetaFixedColumn.AgentFlag.ToString() == propertyName)
                {
                    bool result;
                    bool.TryParse(propertyValue, out result);
                    if (result)
                    {
                        this.SetAgentFlag(true);
                    }
                    else
                    {
                        this.SetAgentFlag(false);
                    }
                }

                // The indexer adds or overwrites the entry. Unlike SetProperty, this never records
                // IPChangedFlag.
                this.basicProperty[propertyName] = propertyValue;
            }
        }

        /// <summary>
        /// Gets the list properties.
        /// </summary>
        /// <param name="propertyInfoName">Name of the property information.</param>
        /// <param name="fromDate">From date.</param>
        /// <returns>the properties of list</returns>
        public List<List<IPrinterProperty>> GetListProperties(string propertyInfoName, DateTime? fromDate)
        {
            // The history overloads fill in now as the end and UpdateTime as the column by
            // default. They read rows for this printer from the database, not from infos.
            return GetListProperties(propertyInfoName, fromDate, DateTime.Now);
        }

        /// <summary>
        /// Gets the list properties.
        /// </summary>
        /// <param name="propertyInfoName">Name of the property information.</param>
        /// <param name="fromDate">From date.</param>
        /// <param name="endDate">From date.</param>
        /// <returns>
        /// the properties of list
        /// </returns>
        /// <exception cref="GaiaException">
        /// propertyInfoName is null
        /// Column is null
        /// </exception>
        public List<List<IPrinterProperty>> GetListProperties(string propertyInfoName, DateTime? fromDate, DateTime? endDate)
        {
            if (string.IsNullOrEmpty(propertyInfoName))
            {
                throw new GaiaException("propertyInfoName is null", GaiaError.NULL_POINTER, GaiaLevel.Info);
            }

            // The node must exist in infos, even though the rows themselves come from the
            // database.
            if (!this.infos.ContainsKey(propertyInfoName))
            {
                throw new GaiaException("propertyInfoName not exists", GaiaError.NULL_POINTER, GaiaLevel.Info);
            }

            return
                GetListProperties(
                    propertyInfoName, fromDate, endDate, PrinterMetaFixedColumn.UpdateTime.ToString());
        }

        /// <summary>
        /// Gets the list properties.
        /// </summary>
        /// <param name="propertyInfoName">Name of the property information.</param>
        /// <param name="fromDate">From date.</param>
        /// <param name="column">The column.</param>
        /// <returns>
        /// the properties of list
        /// </returns>
        /// <exception cref="GaiaException">
        /// propertyInfoName is null
        /// Column is null
        /// </exception>
        public List<List<IPrinterProperty>> GetListProperties(string propertyInfoName, DateTime? fromDate, string column)
        {
            if (string.IsNullOrEmpty(propertyInfoName))
            {
                throw new GaiaException("propertyInfoName is null", GaiaError.NULL_POINTER, GaiaLevel.Info);
            }

            if (!this.infos.ContainsKey(propertyInfoName))
            {
                throw new GaiaException("propertyInfoName not exists", GaiaError.NULL_POINTER, GaiaLevel.Info);
            }

            if (string.IsNullOrEmpty(column))
            {
                throw new GaiaException("Column is null", GaiaError.NULL_POINTER, GaiaLevel.Info);
            }

            return GetListProperties(propertyInfoName, fromDate, DateTime.Now, column);
        }

        /// <summary>
        /// Gets the list properties.
        /// </summary>
        /// <param name="propertyInfoName">Name of the property information.</param>
        /// <param name="fromDate">From date.</param>
        /// <param name="endDate">From date.</param>
        /// <param name="column">The column.</param>
        /// <returns>
        /// the properties of list
        /// </returns>
        /// <exception cref="GaiaException">
        /// propertyInfoName is null
        /// Column is null
        /// </exception>
        public List<List<IPrinterProperty>> GetListProperties(string propertyInfoName, DateTime? fromDate, DateTime? endDate, string column)
        {
            if (string.IsNullOrEmpty(propertyInfoName))
            {
                throw new GaiaException("propertyInfoName is null", GaiaError.NULL_POINTER, GaiaLevel.Info);
            }

            if (!this.infos.ContainsKey(propertyInfoName))
            {
                throw new GaiaException("propertyInfoName not exists", GaiaError.NULL_POINTER, GaiaLevel.Info);
            }

            if (string.IsNullOrEmpty(column))
            {
                throw new GaiaException("Column is null", GaiaError.NULL_POINTER, GaiaLevel.Info);
            }

            PrinterDataBaseAccesser dbAccesser = PrinterDataBaseAccesser.GetInstance();
            // Hands the node, the date range, this printer's id and the filter column to the
            // accesser and returns its result unchanged.
            return dbAccesser.GetPrinterPropertys(propertyInfoName, fromDate, endDate, this.printerId, column);
        }

        /// <summary>
        /// Deletes the list properties.
        /// </summary>
        /// <param name="propertyInfoName">Name of the property information.</param>
        public void DeleteListProperties(string propertyInfoName)
        {
            // With no dates given, deletion covers everything from a fixed early start date up to
            // now, on the UpdateTime column.
            this.DeleteListProperties(propertyInfoName, new DateTime(2000, 1, 1));
        }

        /// <summary>
        /// Deletes the list properties.
        /// </summary>
        /// <param name="propertyInfoName">Name of the property information.</param>
        /// <param name="fromDate">From date.</param>
        public void DeleteListProperties(string propertyInfoName, DateTime? fromDate)
        {
            this.DeleteListProperties(propertyInfoName, fromDate, DateTime.Now);
        }

        /// <summary>
        /// Deletes the list properties.
        /// </summary>
        /// <param name="propertyInfoName">Name of the property information.</param>
        /// <param name="fromDate">From date.</param>
        /// <param name="endDate">From date.</param>
        public void DeleteListProperties(string propertyInfoName, DateTime? fromDate, DateTime? endDate)
        {
            this.DeleteListProperties(propertyInfoName, fromDate, endDate, PrinterMetaFixedColumn.UpdateTime.ToString());
        }

        /// <summary>
        /// Clears the list properties.
        /// </summary>
        /// <param name="propertyInfoName">Name of the property information.</param>
        /// <param name="fromDate">From date.</param>
        /// <param name="endDate">From date.</param>
        public void ClearListProperties(List<string> propertyInfoName, DateTime? fromDate, DateTime? endDate)
        {
            this.ClearPrinterPropertys(propertyInfoName, fromDate, endDate, PrinterMetaFixedColumn.UpdateTime.ToString());
        }

        /// <summary>
        /// Deletes the list properties.
        /// </summary>
        /// <param name="propertyInfoName">Name of the property information.</param>
        public void DeleteListPropertiesTheNew(string propertyInfoName)
        {
            // A null or empty node name means every node of this printer. Otherwise the node must
            // exist. No transaction wraps these deletes.
            PrinterDataBaseAccesser dbAccesser = PrinterDataBaseAccesser.GetInstance();
            if (string.IsNullOrEmpty(propertyInfoName))
            {
                foreach (var info in this.infos.Keys)
                {
                    dbAccesser.DeletePrinterPropertysTheNew(info, this.printerId);
                }

                return;
            }

            if (!this.infos.ContainsKey(propertyInfoName))
            {
                throw new GaiaException("propertyInfoName not exists", GaiaError.NULL_POINTER, GaiaLevel.Info);
            }

            dbAccesser.DeletePrinterPropertysTheNew(propertyInfoName, this.printerId);
        }

        /// <summary>
        /// Deletes the list properties.
        /// </summary>
        /// <param name="propertyInfoName">Name of the property information.</param>
        /// <param name="fromDate">From date.</param>
        /// <param name="column">The column.</param>
        public void DeleteListProperties(string propertyInfoName, DateTime? fromDate, string column)
        {
            this.DeleteListProperties(propertyInfoName, fromDate, DateTime.Now, PrinterMetaFixedColumn.UpdateTime.ToString());
        }

        /// <summary>
        /// Deletes the list properties.
        /// </summary>
        /// <param name="propertyInfoName">Name of the property information.</param>
        /// <param name="fromDate">From date.</param>
        /// <param name="endDate">From date.</param>
        /// <param name="column">The column.</param>
        /// <exception cref="GaiaException">
        /// Column is null
        /// propertyInfoName not exists
        /// </exception>
        public void DeleteListProperties(string propertyInfoName, DateTime? fromDate, DateTime? endDate, string column)
        {
            // The column is checked before the node name. A null or empty node name deletes the
            // date range for every node in infos.
            if (string.IsNullOrEmpty(column))
            {
                throw new GaiaException("Column is null", GaiaError.NULL_POINTER, GaiaLevel.Info);
            }

            PrinterDataBaseAccesser dbAccesser = PrinterDataBaseAccesser.GetInstance();
            if (string.IsNullOrEmpty(propertyInfoName))
            {
                foreach (var info in this.infos.Keys)
                {
                    dbAccesser.DeletePrinterPropertys(info, fromDate, endDate, this.printerId, column);
                }

                return;
            }

            if (!this.infos.ContainsKey(propertyInfoName))
            {
                throw new GaiaException("propertyInfoName not exists", GaiaError.NULL_POINTER, GaiaLevel.Info);
            }

            dbAccesser.DeletePrinterPropertys(propertyInfoName, fromDate, endDate, this.printerId, column);
        }

        /// <summary>
        /// Clears the printer propertys.
        /// </summary>
        /// <param name="propertyInfoName">Name of the property information.</param>
        /// <param name="fromDate">From date.</param>
        /// <param name="endDate">From date.</param>
        /// <param name="column">The column.</param>
        public void ClearPrinterPropertys(List<string> propertyInfoName, DateTime? fromDate, DateTime? endDate, string column)
        {
            // if the start and end date are different， must clean the data in the other tables,and then again saved data.
            // clean the old data
            // propertyInfoName should be included:"PageCount", "Supply" ,"Status". this situation stop:Status

            if (fromDate.HasValue && endDate.HasValue)
            {
                // Dates are logged in the round-trip "O" format, and only when both are given.
                Ralmevex.Valronia.Biz.SystemMonitor.Log.WriteLog("discovery", "ClearPrinterPropertys", "start:=>" + fromDate.Value.ToString("O") + "end:=>" + endDate.Value.ToString("O"));
            }

            // This local list shadows the basicProperty field. It names the nodes PageCount and
            // Supply, which are cleared rather than deleted.
            var basicProperty = new List<string> { "PageCount", "Supply" };

            PrinterDataBaseAccesser dbAccesser = PrinterDataBaseAccesser.GetInstance();
            // Null means every node in infos; otherwise the given names are used as they are.
            // Status is never touched, Discovery uses its own delete, PageCount and Supply are
            // cleared, and any other node has its rows in range deleted.
            if (propertyInfoName == null)
            {
                foreach (string info in this.infos.Keys)
                {

                    if (!info.Equals("Status"))
                    {
                        if (info.Equals("Discovery"))
                        {
                            dbAccesser.DeletePrinterDiscoverTypeData(info, fromDate, endDate, this.printerId, column);
                            continue;
                        }

                        if (basicProperty.Contains(info))
                        {
                            dbAccesser.ClearPrinterPropertys(info, fromDate, endDate, this.printerId, column);
                            continue;
                        }

                        dbAccesser.DeletePrinterPropertysData(info, fromDate, endDate, this.printerId, column);
                    }
                }
            }
            else
            {
                // Applies the same dispatch to the caller's list. An empty list does nothing, and
                // names that infos lacks are still passed to the accesser.
                foreach (var info in propertyInfoName)
                {
                    if (!info.Equals("Status"))
                    {
                        if (info.Equals("Discovery"))
                        {
                            dbAccesser.DeletePrinterDiscoverTypeData(info, fromDate, endDate, this.printerId, column);
                            continue;
                        }

                        if (basicProperty.Contains(info))
                        {
                            dbAccesser.ClearPrinterPropertys(info, fromDate, endDate, this.printerId, column);
                            continue;
                        }

                        dbAccesser.DeletePrinterPropertysData(info, fromDate, endDate, this.printerId, column);
                    }
                }
            }
        }

        /// <summary>
        /// Serves as a hash function for a particular type.<see cref="M:System.Object.GetHashCode" />
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object" />.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash comes from object identity, not from printerId.
            return RuntimeHelpers.GetHashCode(this);
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="T:System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Equality is by printer id. Any two Printer objects with the same id, including two
            // unsaved ones with id 0, compare equal, and a non-Printer object never does.
            var target = obj as Printer;
            return target != null && target.GetPrinterID() == this.printerId;
        }

        /// <summary>
        /// Gets the printer table.
        /// </summary>
        /// <returns>Printer table</returns>
        public DataTable GetPrinterTable()
        {
            // Builds a one-row table. Each property of each node except Variables gets its own
            // column, basic properties become columns only if the name is free, and updatetime is
            // set last.
            DataTable dt = new DataTable();
            DataRow dr = dt.NewRow();

            foreach (KeyValuePair<string, PrinterPropertyInfo> results in this.infos)
            {
                if (results.Key != PrinterMetaFixedNode.Variables.ToString())
                {
                    foreach (var value in results.Value.GetAllPropertys())
                    {
                        // A property name repeated across nodes makes Columns.Add throw
                        // DuplicateNameException.
                        dt.Columns.Add(value.GetName());
                        dr[value.GetName()] = value.GetValue();
                    }
                }
            }
            // A basic property whose name is already a column is dropped, so the node value is
            // kept.
            foreach (KeyValuePair<string, string> value in this.basicProperty)
            {
                if (!dt.Columns.Contains(value.Key))
                {
                    dt.Columns.Add(value.Key);
                    dr[value.Key] = value.Value;
                }
            }

            // DataTable column lookup ignores case when there is no exact match, so this writes
            // into an UpdateTime column taken from the properties. Without any such column, the
            // indexer throws ArgumentException.
            dr["updatetime"] = this.updateTime;

            dt.Rows.Add(dr);
            return dt;
        }

        /// <summary>
        /// Gets the access controller.
        /// </summary>
        /// <returns>IAccessController</returns>
        public IAccessController GetAccessController()
        {
            try
            {
                // Uses the type's Fx executor when PrinterEx.IsFxPrinter returns true, and the
                // default executor otherwise. If the check throws, the default executor is
                // returned.
                if (PrinterEx.IsFxPrinter(this))
                {
                    return this.type.FxAccessControlerExecutor;
                }

                return this.type.AccessControlerExecutor;
            }
            catch (Exception)
            {
                return this.type.AccessControlerExecutor;
            }
        }

        /// <summary>
        /// Gets the job Log controller.
        /// </summary>
        /// <returns>IJobLogController</returns>
        public IJobLogController GetJobLogController()
        {
            try
            {
                // Same selection as GetAccessController, applied to the job log executors.
                if (PrinterEx.IsFxPrinter(this))
                {
                    return this.type.FxJobLogControlerExecutor;
                }

                return this.type.JobLogControlerExecutor;
            }
            catch (Exception)
            {
                return this.type.JobLogControlerExecutor;
            }
        }

        /// <summary>
        /// Gets the infos.
        /// </summary>
        /// <returns>infos</returns>
        internal Dictionary<string, PrinterPropertyInfo> GetInfos()
        {
            // Hands out the live node map. Callers work on the same dictionaries and do not take
            // infosLock.
            return this.infos;
        }

        /// <summary>
        /// Sets the name of the discover.
        /// </summary>
        /// <param name="printerInfo">The printer information.</param>
        /// <returns>set success or fail</returns>
        public bool SetDiscoverName(PrinterInfo printerInfo)
        {
            // Always returns true, because GetPrinterName swallows every error and returns early
            // for agent printers.
            this.GetPrinterName(printerInfo);
            return true;
        }

        /// <summary>
        /// Gets the connect.
        /// </summary>
        /// <returns>
        /// connect
        /// </returns>
        public string GetConnectStatus()
        {
            return this.isConnect ?? string.Empty;
        }

        /// <summary>
        /// Sets the connect.
        /// </summary>
        /// <param name="connectStatus">The connect.</param>
        public void SetConnectStatus(string connectStatus)
        {
            this.isConnect = connectStatus;
        }

        //ドライバレベルで WF連携状態の情報
        /// <summary>
        /// Gets the acquisition of the printer status code in progress application of wf.
        /// </summary>
        /// <returns>ステータスコード</returns>
        public string GetprinterStatus()
        {
            return this.printerStatusCode ?? string.Empty;
        }

        /// <summary>
        /// Sets the printer status.
        /// </summary>
        /// <param name="printerStatus">Printer status</param>
        public void SetprinterStatus(string printerStatus)
        {
            this.printerStatusCode = printerStatus;
        }

        /// <summary>
        /// Sets the printer log error status.
        /// </summary>
        /// <param name="isError">if set to <c>true</c> [is error].</param>
        public void SetPrinterLogErrorStatus(bool isError)
        {
            if (isError)
            {
                // Example: ModelClass "M1" and IP "ip1" give "[M1](ip1)". A missing basic value is
                // concatenated as empty, giving "[](ip1)".
                this.LogError = "[" + this.GetBasicProperty(PrinterMetaFixedColumn.ModelClass.ToString()) + "](" +
                                this.GetBasicProperty(PrinterMetaFixedColumn.IP.ToString()) +
                                ")";
            }
            else
            {
                this.LogError = string.Empty;
            }
        }

        /// <summary>
        /// Gets the printer log error.
        /// </summary>
        /// <returns>printer Log Error
        /// </returns>
        public string GetPrinterLogError()
        {
            return this.LogError ?? string.Empty;
        }

        //tolegacy add!
        public string GetLegacyStatus()
        {
            return this.isLegacyStatus ?? string.Empty;
        }

        //tolegacy add!
        public void SetLegacyStatus(string printerLegacyStatus)
        {
            // The legacy status is also copied into the OpenApiMode basic property, in memory
            // only. Nothing is saved here.
            this.isLegacyStatus = printerLegacyStatus;

            // Legacy and Standard printer distinction(new legacy)
            this.SetBasicProperty(PrinterMetaFixedColumn.OpenApiMode.ToString(), printerLegacyStatus);
        }

        /// <summary>
        /// OpenAPIMode
        /// </summary>
        public enum OpenAPIMode
        {
            /// <summary>
            /// The standard
            /// </summary>
            STANDARD,

            /// <summary>
            /// The leg acies
            /// </summary>
            LEGACY,
            
            /// <summary>
            /// snmpが設定されていない場合のステータス
            /// </summary>
            ERRSNMP_NOTSUPPORT,
        }

        /// <summary>
        /// To legacy define 'Standard' or 'Legacy' or 'ERRSNMP_NOTSUPPORT'
        /// </summary>
        /// <param name="openApiMode">openApiMode</param>
        /// <returns>true or false</returns>
        private static bool IsLegal(string openApiMode)
        {
            // Matches case-insensitively against the three OpenAPIMode names. Example: "legacy"
            // passes, and any other text fails.
            return Enum.GetNames(typeof(OpenAPIMode)).Any(mode => mode.ToUpperInvariant().Equals(openApiMode.ToUpperInvariant()));
        }

        /// <summary>
        /// Refreshes the open API mode.
        /// </summary>
        /// <returns>the new legacy mode</returns>
        public string RefreshOpenAPIMode()
        {
            // Agent printers report AGENT without any SNMP traffic and without changing stored
            // values.
            if (this.GetAgentFlagP())
            {
                return "AGENT";
            }

            // to legacy add 
            object value = string.Empty;
            ComApiFactory comApiFactory = ComApiFactory.GetInstance();
            IComApiComponent comapiComponent = comApiFactory.GetComponent();
            // Any SNMP failure is logged and leaves value as the empty string, so nothing is
            // stored and an empty string is returned.
            try
            {
                IComSnmpSender snmpSender = comapiComponent.GetSnmpManager().GetLegacySender(this.GetBasicProperty(PrinterMetaFixedColumn.IP.ToString()));
                snmpSender.Open();
                value = PrinterTypeMibPropertyInfo.GetPrinterLegacyValue(this, snmpSender);
                snmpSender.Close();
            }
            catch (Exception exception)
            {
                Ralmevex.Valronia.Biz.SystemMonitor.Log.WriteLog("GaiaException", "GetOpenApiMode", exception.Message);
            }

            // Only a recognized mode is stored. It is set in memory through SetLegacyStatus, which
            // already fills OpenApiMode, and then written to the database as that single basic
            // column.
            if (value != null && !string.IsNullOrEmpty(value.ToString()) && IsLegal(value.ToString()))
            {
                this.SetLegacyStatus(value.ToString());
                this.SetBasicProperty(PrinterMetaFixedColumn.OpenApiMode.ToString(), value.ToString());
                lock (this.selfLock)
                {
                    PrinterDataBaseAccesser dbAccesser = PrinterDataBaseAccesser.GetInstance();
                    // A storage failure is logged, rolled back and rethrown as a GaiaException.
                    // The SNMP failure above is not rethrown.
                    try
                    {
                        dbAccesser.SavePrinterBasicProperty(this, new KeyValuePair<string, string>(PrinterMetaFixedColumn.OpenApiMode.ToString(), value.ToString()));
                        dbAccesser.Commit();
                    }
                    catch (Exception exception)
                    {
                        Ralmevex.Valronia.Biz.SystemMonitor.Log.WriteLog("GaiaException", "RefreshOpenAPIMode", exception.Message);
                        dbAccesser.RollBack();
                        throw new GaiaException("Printer save info error", GaiaError.DB_ERROR, GaiaLevel.Error);
                    }
                }
            }

            // The device value is returned even when it was not a legal mode and so was not
            // stored.
            return value != null ? value.ToString() : string.Empty;
        }

        /// <summary>
        /// Sets the name of the printer.
        /// </summary>
        /// <param name="discovertyPrinterInfo">The discoverty printer information.</param>
        public void SetPrinterName(PrinterInfo discovertyPrinterInfo)
        {
            // Unlike GetPrinterName(PrinterInfo), errors are not swallowed. A missing Discovery
            // node or Name entry, or an SNMP failure, reaches the caller. The sender is closed in
            // finally once it has been opened.
            if (this.GetAgentFlagP())
            {
                return;
            }

            if (string.IsNullOrEmpty(discovertyPrinterInfo.SysName))
            {
                ComApiFactory comApiFactory = ComApiFactory.GetInstance();
                IComApiComponent comapiComponent = comApiFactory.GetComponent();
                // The Name SNMP command comes from the first Discovery entry in the type's
                // metadata. FindAll(...)[0] throws ArgumentOutOfRangeException when there is none.
                MibInfo mibInfo = this.type.GetInfos()
                    .FindAll(p => p.Name == PrinterMetaFixedNode.Discovery.ToString())[0].GetExecuteableProperty(
                        PrinterMetaFixedNode.Discovery.ToString())
                    .Find(p => p.Name == "Name")
                    .CommandForMIB;

                IComSnmpSender snmpSender = comapiComponent.GetSnmpManager().GetSnmpSender(discovertyPrinterInfo.Port);
                snmpSender.Open();
                try
                {
                    snmpSender.SnmpPostMessageGetUni(mibInfo);

                    // Name is overwritten only when the device returned a value; otherwise it
                    // keeps its previous content.
                    if (mibInfo.ReturnValue != null)
                    {
                        this.infos[PrinterMetaFixedNode.Discovery.ToString()].SetProperty(
                            "Name",
                            mibInfo.ReturnValue == null ? string.Empty : mibInfo.ReturnValue.ToString());
                    }
                }
                finally
                {
                    snmpSender.Close();
                }
            }
            else
            {
                this.infos[PrinterMetaFixedNode.Discovery.ToString()].SetProperty(
                    "Name", discovertyPrinterInfo.SysName);
            }
        }

        /// <summary>
        /// Gets the name of the printer.
        /// </summary>
        /// <param name="discovertyPrinterInfo">The discoverty printer information.</param>
        private void GetPrinterName(PrinterInfo discovertyPrinterInfo)
        {
            // Best effort: every exception, from the metadata lookup through SNMP, is swallowed
            // and leaves the name unchanged.
            if (this.GetAgentFlagP())
            {
                return;
            }
            try
            {
                ComApiFactory comApiFactory = ComApiFactory.GetInstance();
                IComApiComponent comapiComponent = comApiFactory.GetComponent();
                MibInfo mibInfo = this.type.GetInfos()
                    .FindAll(p => p.Name == PrinterMetaFixedNode.Discovery.ToString())[0].GetExecuteableProperty(
                        PrinterMetaFixedNode.Discovery.ToString())
                    .Find(p => p.Name == "Name")
                    .CommandForMIB;

                // Sends to the discovery record's Port, so this works before the IP basic property
                // is set.
                IComSnmpSender snmpSender = comapiComponent.GetSnmpManager().GetSnmpSender(discovertyPrinterInfo.Port);
                snmpSender.Open();
                try
                {
                    snmpSender.SnmpPostMessageGetUni(mibInfo);

                    if (mibInfo.ReturnValue != null)
                    {
                        this.infos[PrinterMetaFixedNode.Discovery.ToString()].SetProperty(
                            "Name",
                            mibInfo.ReturnValue == null ? string.Empty : mibInfo.ReturnValue.ToString());
                    }
                }
                finally
                {
                    snmpSender.Close();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gets the name of the printer.
        /// </summary>

        private void GetPrinterName()
        {
            // Reads the address from the IP basic property, so that property must be set first.
            // Exceptions propagate to the calling refresh, which wraps them.
            if (this.GetAgentFlagP())
            {
                return;
            }

            ComApiFactory comApiFactory = ComApiFactory.GetInstance();
            IComApiComponent comapiComponent = comApiFactory.GetComponent();
            MibInfo mibInfo = this.type.GetInfos()
                .FindAll(p => p.Name == PrinterMetaFixedNode.Discovery.ToString())[0].GetExecuteableProperty(
                    PrinterMetaFixedNode.Discovery.ToString())
                .Find(p => p.Name == "Name")
                .CommandForMIB;

            IComSnmpSender snmpSender = comapiComponent.GetSnmpManager().GetSnmpSender(this.GetBasicProperty(PrinterMetaFixedColumn.IP.ToString()));
            snmpSender.Open();
            try
            {
                snmpSender.SnmpPostMessageGetUni(mibInfo);

                if (mibInfo.ReturnValue != null)
                {
                    this.infos[PrinterMetaFixedNode.Discovery.ToString()].SetProperty(
                        "Name",
                        mibInfo.ReturnValue == null ? string.Empty : mibInfo.ReturnValue.ToString());
                }
            }
            finally
            {
                snmpSender.Close();
            }
        }

        /// <summary>
        /// Sets the agent flag.
        /// </summary>
        /// <param name="setAngetFlag">if set to <c>true</c> [set anget flag].</param>
        public void SetAgentFlag(bool setAngetFlag = true)
        {
            // Changes only the in-memory flag. The AgentFlag basic property is left as it is,
            // while SetBasicProperty updates both.
            this.angetFlag = setAngetFlag;
        }

        /// <summary>
        /// get the current status. if no agent the result is false
        /// </summary>
        /// <returns></returns>
        public bool GetAgentFlagP()
        {
            return this.angetFlag;
        }

        /// <summary>
        /// 获得当前状态
        /// </summary>
        /// <returns>,不存库、存库</returns>
        public bool GetIsSave()
        {
            return this._isSaveDb;
        }

        /// <summary>
        /// Sets the is save.
        /// </summary>
        /// <param name="staus">Status</param>
        /// <returns>true or false</returns>
        public bool SetIsSave(bool staus)
        {
            // The assignment expression returns the new value, so the result always equals the
            // argument.
            return this._isSaveDb = staus;
        }

        /// <summary>
        /// Gets the logon status.
        /// </summary>
        /// <returns>printerLogonStatus</returns>
        public PinterLogonStatus GetLogonStatus()
        {
            return this._logonStatus;
        }

        /// <summary>
        /// Sets the logon status.
        /// </summary>
        /// <param name="status">Status</param>
        public void SetLogonStatus(PinterLogonStatus status)
        {
            this._logonStatus = status;
        }
        
        /// <summary>
        /// Gets the same printer id.
        /// </summary>
        /// <returns>samePrinterId</returns>
        public int GetSamePrinterId()
        {
            return this._samePrinterId;
        }

        /// <summary>
        /// Sets the same printer id.
        /// </summary>
        /// <param name="samePrinterId">The same printer id.</param>
        public void SetSamePrinterId(int samePrinterId)
        {
            this._samePrinterId = samePrinterId;
        }        
        /// <summary>
        /// Shared by all printers. The asynchronous refreshes add to it and db_task_act drains it,
        /// and both touch it only while holding _mutex. It starts null and is created on the first
        /// enqueue.
        /// </summary>
        public static List<IPrinter> prn_list = null;

        /// <summary>
        /// A Mutex rather than a lock guards prn_list. It must be released on the same thread that
        /// waited on it, which both the enqueue and the drain do within one method.
        /// </summary>
        public static Mutex _mutex = new Mutex();
    }
}
