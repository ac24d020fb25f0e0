/*
 * Runs the collection for a collect condition object. ExcuteCollection takes the condition lists
 * of the settings, or the file's own list when there are no settings. CreateDeviceObject turns
 * each condition into a device object by its DeviceType, and Run executes it with an optional
 * time-out. When TableName and PrimaryKey are both given, the rows are stored, and the data is
 * gathered under the condition's name. The two AD methods skip the condition parsing and run an AD
 * device object directly with the entry and conditions they are given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralmevex.Valronia.Biz.Common.Collect;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Collect
{
    /// <summary>
    /// Runs the collection of one condition file. Each condition (PropertyInfo) names its source in
    /// the property DeviceType (Printer, ADServer, OutsideDB):
    /// Printer: CollectType (DiscoveryRange or DiscoveryIPList) and IPList (comma separated, a
    /// range is "from,to"), or SeachMode.SearchSetting Refresh with PrinterType.OperationMode
    /// (AllPrinter) to refresh the printers in the database;
    /// ADServer: RequestType (ADUser, ADGroup, All), DomainName, LogonName, Password, Port, BaseDN;
    /// every other property is a search condition (e.g. searchname).
    /// Optional for all: TimeOut (seconds), and TableName with PrimaryKey to store the data.
    /// </summary>
    public class Collecter
    {
        /// <summary>
        /// Names of the condition properties read below; matching is by exact, case-sensitive name.
        /// </summary>
        private const string DEVICETYPE = "DeviceType";
        private const string COLLECTTYPE = "CollectType";
        private const string IPLIST = "IPList";
        private const string REQUESTTYPE = "RequestType";
        private const string DOMAINNAME = "DomainName";
        private const string LOGONNAME = "LogonName";
        private const string PASSWORD = "Password";
        private const string PORT = "Port";
        private const string BASEDN = "BaseDN";
        private const string TABLENAME = "TableName";
        private const string PRIMARYKEY = "PrimaryKey";
        private const string TIMEOUT = "TimeOut";
        private const string OPERATIONMODE = "PrinterType.OperationMode";
        private const string SEARCHSETTING = "SeachMode.SearchSetting";

        /// <summary>
        /// Properties with these names are never passed to the AD search as conditions; every other
        /// property of the condition is.
        /// </summary>
        private static readonly string[] reservedNames =
        {
            DEVICETYPE, COLLECTTYPE, IPLIST, REQUESTTYPE, DOMAINNAME, LOGONNAME, PASSWORD, PORT, BASEDN, TABLENAME, PRIMARYKEY, TIMEOUT
        };

        /// <summary>
        /// Collects every condition, once per condition setting (or once from the file when no
        /// setting was made), stores the data where TableName is given, and returns the data by
        /// condition name.
        /// </summary>
        public Dictionary<string, List<ICollectData>> ExcuteCollection(CollectConditionImpl collectCondition)
        {
            // The settings' lists take precedence; the file's own list is used only when no
            // setting exists.
            List<List<PropertyInfo>> conditionSets = collectCondition.CollectConditionSettingList.Count > 0
                ? collectCondition.CollectConditionSettingList.Select(setting => setting.Conditon).ToList()
                : new List<List<PropertyInfo>> { collectCondition.PropertyInfoIntanceList };
            var result = new Dictionary<string, List<ICollectData>>();
            foreach (PropertyInfo propertyInfo in conditionSets.SelectMany(set => set))
            {
                string timeOut = GetValue(propertyInfo, TIMEOUT);
                // A missing or empty TimeOut means no time-out; a non-numeric value makes
                // int.Parse throw.
                List<ICollectData> data = Run(CreateDeviceObject(propertyInfo), string.IsNullOrEmpty(timeOut) ? 0 : int.Parse(timeOut));
                if (data == null)
                {
                    // Null data is neither stored nor given a key in the result.
                    continue;
                }
                string tableName = GetValue(propertyInfo, TABLENAME);
                string primaryKey = GetValue(propertyInfo, PRIMARYKEY);
                if (!string.IsNullOrEmpty(tableName) && !string.IsNullOrEmpty(primaryKey))
                {
                    // Rows without the primary-key property are not saved.
                    List<ICollectData> rows = ToRows(data).Where(row => row.GetProperties().ContainsKey(primaryKey)).ToList();
                    new CollectDatabaseEntity(tableName).SaveData(primaryKey, rows);
                }
                // Conditions with the same name, for example from different settings, append their
                // data under one key.
                if (!result.ContainsKey(propertyInfo.Name))
                {
                    result[propertyInfo.Name] = new List<ICollectData>();
                }
                result[propertyInfo.Name].AddRange(data);
            }
            return result;
        }

        public List<ICollectData> ExcuteADCollection(ADServiceEntry serviceEntry, RequestType requestType, Dictionary<string, string> conditions)
        {
            return new ADServerDeviceObject(serviceEntry, requestType, conditions).GetData();
        }

        public List<ICollectData> ExcuteADCollectionByNames(ADServiceEntry serviceEntry, RequestType requestType, Dictionary<string, List<string>> names)
        {
            return new ADServerDeviceObject(serviceEntry, requestType, names).GetDataByNames();
        }

        private static string GetValue(PropertyInfo propertyInfo, string name)
        {
            // The first property with this exact name, or null when there is none.
            Property property = propertyInfo.PropertyList.FirstOrDefault(p => p.Name == name);
            return property == null ? null : property.Value;
        }

        private static DeviceObject CreateDeviceObject(PropertyInfo propertyInfo)
        {
            string deviceType = GetValue(propertyInfo, DEVICETYPE);
            if (string.IsNullOrEmpty(deviceType))
            {
                throw new GaiaException(propertyInfo.Name + ": DeviceType is null", GaiaError.ERR_INVALIDPARAM, GaiaLevel.LVL_ERROR);
            }
            // Parsed ignoring case; an unknown name throws. Any parsed type other than Printer and
            // ADServer gets an OutsideDB device.
            switch ((DeviceType)Enum.Parse(typeof(DeviceType), deviceType, true))
            {
                case DeviceType.Printer:
                    if (GetValue(propertyInfo, SEARCHSETTING) == "Refresh")
                    {
                        // Refresh mode needs PrinterType.OperationMode; a missing value makes
                        // Enum.Parse throw.
                        return new RefreshDeviceObject((PrinterType)Enum.Parse(typeof(PrinterType), GetValue(propertyInfo, OPERATIONMODE), true));
                    }
                    List<string> ipList = (GetValue(propertyInfo, IPLIST) ?? string.Empty)
                        .Split(',', ';').Select(ip => ip.Trim()).Where(ip => ip.Length > 0).ToList();
                    return new DiscoveryDeviceObject((CollectType)Enum.Parse(typeof(CollectType), GetValue(propertyInfo, COLLECTTYPE), true), ipList);
                case DeviceType.ADServer:
                    var entry = new ADServiceEntry
                    {
                        DomainName = GetValue(propertyInfo, DOMAINNAME),
                        LogonName = GetValue(propertyInfo, LOGONNAME),
                        Password = GetValue(propertyInfo, PASSWORD),
                        ADServiceEntryRange = new ADServiceEntryRange { BaseDn = GetValue(propertyInfo, BASEDN) }
                    };
                    // The port is set only when one is given; otherwise the entry keeps its own
                    // value.
                    if (!string.IsNullOrEmpty(GetValue(propertyInfo, PORT)))
                    {
                        entry.Port = int.Parse(GetValue(propertyInfo, PORT));
                    }
                    string requestType = GetValue(propertyInfo, REQUESTTYPE);
                    // Two properties with the same name make ToDictionary throw.
                    Dictionary<string, string> conditions = propertyInfo.PropertyList
                        .Where(p => !reservedNames.Contains(p.Name)).ToDictionary(p => p.Name, p => p.Value);
                    // An empty RequestType means All.
                    return new ADServerDeviceObject(entry,
                        string.IsNullOrEmpty(requestType) ? RequestType.All : (RequestType)Enum.Parse(typeof(RequestType), requestType, true),
                        conditions);
                default:
                    return new OutsideDBDeviceObject();
            }
        }

        /// <summary>
        /// Runs the device; with a time-out (seconds) the collection is abandoned when the
        /// CollecterTimerManager fires first.
        /// </summary>
        private static List<ICollectData> Run(DeviceObject device, int timeOut)
        {
            if (timeOut <= 0)
            {
                // A zero or negative time-out runs the device on the calling thread with no limit.
                return device.GetData();
            }
            using (var timerManager = new CollecterTimerManager(false))
            {
                Task<List<ICollectData>> task = Task.Factory.StartNew(() => device.GetData());
                timerManager.StartTimer(timeOut);
                // Polls every 100 ms until the task ends or the timer sets its flag. With TimeOut
                // 30 the wait is about 30 seconds before the exception below.
                while (!task.IsCompleted && !timerManager.Flag)
                {
                    Thread.Sleep(100);
                }
                timerManager.StopTimer();
                if (!task.IsCompleted)
                {
                    throw new GaiaException("collection timed out", GaiaError.ERR_INCOMPLETEWORK, GaiaLevel.LVL_ERROR);
                }
                // GetAwaiter().GetResult rethrows the device's own exception rather than an
                // AggregateException.
                return task.GetAwaiter().GetResult();
            }
        }

        /// <summary>
        /// Rows to store: data with properties as they are, and each collected printer as a row of
        /// its basic properties (IP, Mac, ModelClass, SerialNumber ...).
        /// </summary>
        private static List<ICollectData> ToRows(List<ICollectData> data)
        {
            var rows = new List<ICollectData>();
            foreach (ICollectData collectData in data)
            {
                // Data without properties adds only its printers.
                if (collectData.GetProperties().Count > 0)
                {
                    rows.Add(collectData);
                }
                // A null printer list is treated as empty.
                foreach (var printer in collectData.GetPrinterCollectedData() ?? new List<Common.Printer.IPrinter>())
                {
                    var row = new CollectDataImpl();
                    // UpdateTime is the table's own save-time column.
                    foreach (KeyValuePair<string, string> property in printer.GetBasicProperty().Where(p => p.Key != "UpdateTime"))
                    {
                        row.SetProperty(property.Key, property.Value);
                    }
                    rows.Add(row);
                }
            }
            return rows;
        }
    }
}
