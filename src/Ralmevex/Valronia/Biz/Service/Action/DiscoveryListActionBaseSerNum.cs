/*
 * Discovers printers, publishes the result as a table, and reconciles stored records for
 * discovered printers that were matched to existing ones. DoExecute picks a discovery mode and
 * pushes access-control settings for saved printers in batches. It then adds printer IDs, plus
 * user and language when given, to a condition dictionary and passes that with rows from
 * GetShowData to an ExecuteAggregateAction. ActionDeletePrinter then walks the same list by logon
 * status, moving schedules, alert handlers, restriction data and kakin log references from a
 * printer's ID to its matched ID, and may delete that printer. WriteDebugLog records each stage
 * and keeps logging failures from escaping.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.Collect;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Common.Log;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Common.Session;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common;
using System.Xml;
using System.Reflection;
using Ralmevex.Valronia.Biz.Printer;
using Ralmevex.Valronia.Biz.SystemMonitor;
using System.Globalization;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// Action that runs one discovery pass, using state fixed at construction; the condition
    /// dictionary is the only field changed while executing.
    /// </summary>
    public class DiscoveryListActionBaseSerNum : Ralmevex.Valronia.Biz.Service.Action.Action
    {
        private readonly List<string> _searchList;
        private readonly List<string> _excludeList;
        /// <summary>
        /// Passed unchanged as the third argument of DiscoveryPluralBaseSerNum.
        /// </summary>
        private readonly List<string> _typeName;
        /// <summary>
        /// Compared case-insensitively: "false" runs serial-number-based discovery, "true" local
        /// discovery only, "all" both, and any other value yields an empty list.
        /// </summary>
        private readonly string _usbType;
        /// <summary>
        /// Optional; when set, its "user" and "language" values are added to the condition under
        /// the keys "user" and "lang".
        /// </summary>
        private readonly Dictionary<string,string> _dic;
        private readonly string _sessionID;
        /// <summary>
        /// Holds the caller's dictionary reference, so keys added in DoExecute appear in the
        /// caller's dictionary as well.
        /// </summary>
        private Dictionary<string,List<string>> _condition=null;

        /// <summary>
        /// Leaves _dic null, so DoExecute adds no user or language entries to the condition.
        /// </summary>
        public DiscoveryListActionBaseSerNum(List<string> searchList, List<string> excludeList, List<string> name, string usbType, Dictionary<string, List<string>> condition, string sessionID)
        {
            _searchList = searchList;
            _excludeList = excludeList;
            _typeName = name;
            _usbType = usbType;
            _sessionID = sessionID;
            _condition = condition;
        }
         /// <summary>
         /// Same as the first constructor, but also keeps the dictionary that supplies the user and
         /// language condition values.
         /// </summary>
         public DiscoveryListActionBaseSerNum(List<string> searchList, List<string> excludeList, List<string> name, string usbType, Dictionary<string, List<string>> condition, string sessionID, Dictionary<string,string> dic)
        {
            _searchList = searchList;
            _excludeList = excludeList;
            _typeName = name;
            _usbType = usbType;
            _sessionID = sessionID;
            _condition = condition;
            _dic = dic;
        }
        public override void DoExecute(Ralmevex.Valronia.Biz.Service.Action.Action act)
        {
            // Starts empty so that a discovery failure below still leaves a usable list;
            // downstream steps then run with no printers.
            List<IPrinter> printerList = new List<IPrinter>();
            // Fetched outside the try, so a failure to obtain the component propagates out of
            // DoExecute rather than being logged.
            IPrinterComponent pimp = PrinterFactory.GetInstance().GetComponent();
            try
            {
                // A null _usbType throws here, inside the try, and the error is logged with
                // printerList still empty.
                switch (_usbType.ToLowerInvariant())
                {
                    case "false":
                                printerList = pimp.DiscoveryPluralBaseSerNum(_searchList, _excludeList, _typeName); break;
                    case "true":    //本地检索
                                printerList = pimp.DiscoveryLocal();break;
                    case "all":
                                printerList = pimp.DiscoveryPluralBaseSerNum(_searchList, _excludeList, _typeName);
                                // In "all" mode, if DiscoveryLocal throws, printerList keeps the
                                // serial-number results already assigned, and the error is logged.
                                printerList.AddRange(pimp.DiscoveryLocal());
                                break;
                    default:
                               printerList = new List<IPrinter>();break;
                }
                WriteDebugLog("discovery", "printerList List Num.............................", printerList.Count.ToString(CultureInfo.InvariantCulture));
            }
            catch (Exception ex)
            {
                WriteDebugLog("discovery", "DiscoveryPlural error.............................", ex.Message);
            }
            if (_dic!=null)
            {
                if (null == _condition)
                {
                    _condition = new Dictionary<string, List<string>>();
                }
                // Add throws if the condition already holds "user" or "lang"; that exception is
                // not caught in this method.
                _condition.Add("user", new List<string>() { GetDictionaryValueByKey(_dic, "user") });
                _condition.Add("lang", new List<string>() { GetDictionaryValueByKey(_dic, "language") });
            }
            {
                
                // The same controller instance is used for the settings sync here and for the
                // restriction merge in ActionDeletePrinter.
                IAccessControlComponent accessController = Ralmevex.Valronia.Biz.Common.AccessControl.AccessControlFactory.GetInstance().GetComponent();
                AccessUpdate(printerList, accessController);
                // Runs even when _dic is null; a null condition is then replaced by an empty one.
                // Add throws if the caller's dictionary already holds "PrinterID", "user" or "lang".
                if (null == _condition)
                {
                    _condition = new Dictionary<string, List<string>>();
                }
                // Lists the ID of every discovered printer, including IPAggregate ones that
                // GetShowData leaves out of the table rows.
                _condition.Add("PrinterID",printerList.Select(id=> id.GetPrinterID().ToString(CultureInfo.InvariantCulture)).ToList() );

                WriteDebugLog("discovery", "ExecuteAggregateAction strat.............................", " ");
                // Table rows are built here, before ActionDeletePrinter runs, so they describe
                // printers as discovered, before any merge or deletion.
                new ExecuteAggregateAction("DiscoveryShow", _condition, "Table", _sessionID, GetShowData(printerList)).DoExecuteShow(act);
                WriteDebugLog("discovery", "ExecuteAggregateAction end...............................", " ");


                try
                {
                    WriteDebugLog("discovery", "ExecuteAggregateAction strat.............................", " ");
                    // Runs after the result is shown; its own errors are swallowed inside, so this
                    // catch only sees failures that escape that method.
                    ActionDeletePrinter(printerList, accessController);
                    WriteDebugLog("discovery", "ExecuteAggregateAction end...............................", " ");
                }
                catch (Exception ex)
                {
                    WriteDebugLog("discovery", "DeletePrinter error...............................", ex.Message);
                }
            }
        }

        /// <summary>
        /// Sends each saved, non-agent printer to the access controller as a printer element with
        /// empty jobaccountmode, panelaccesscontrol, panelauthmethod, transmitcardtable and
        /// cardsecondauthable children. Printers go in batches of at most 100. For example, 250
        /// eligible printers give three Syncronize calls with 100, 100 and 50 entries. An empty
        /// list sends nothing. Any exception stops the remaining batches, is logged and is not
        /// rethrown; the end-of-sync log line is always written.
        /// </summary>
        private void AccessUpdate(ICollection<IPrinter> printerList, IAccessControlComponent accessController)
        {
            try
            {
                XmlDocument dom = new XmlDocument();
                XmlElement domRoot = Tools.ParseToElement("printers", null, dom);
                if (printerList.Count != 0)
                {
                    int printerListCount = 0;
                    WriteDebugLog("discovery", "DiscoveryListAction::Syncronize-->Start", "printerList.Count=" + printerList.Count);

                    foreach (IPrinter printer in printerList)
                    {
                        // Unsaved printers and agent printers are skipped and do not count toward
                        // the batch size.
                        if (printer.GetIsSave() && !PrinterEx.GetAgentFlag(printer))
                        {
                            XmlElement elem = Tools.ParseToElement("printer", null, new Dictionary<string, string>() { { "id", printer.GetPrinterID().ToString(CultureInfo.InvariantCulture) } }, dom);
                            domRoot.AppendChild(elem);
                            printerListCount++;

                            elem.AppendChild(Tools.ParseToElement("jobaccountmode", null, dom));
                            elem.AppendChild(Tools.ParseToElement("panelaccesscontrol", null, dom));
                            elem.AppendChild(Tools.ParseToElement("panelauthmethod", null, dom));
                            elem.AppendChild(Tools.ParseToElement("transmitcardtable", null, dom));
                            elem.AppendChild(Tools.ParseToElement("cardsecondauthable", null, dom));
                            if (printerListCount == 100)
                            {
                                accessController.Syncronize(domRoot, false);
                                printerListCount = 0;
                                // RemoveAll empties the shared root so the next batch starts with
                                // no elements; the counter reset keeps the 100-element limit
                                // aligned with what the root holds.
                                domRoot.RemoveAll();
                            }
                        }
                    }
                    // Sends the remainder that did not fill a full batch of 100.
                    if (printerListCount > 0)
                    {
                        accessController.Syncronize(domRoot, false);
                    }

                }
            }
            catch (Exception ex)
            {
                WriteDebugLog("discovery", ex.Message, ex.StackTrace);
            }
            WriteDebugLog("discovery", "accessController.Syncronize end.............................", " ");

        }

        /// <summary>
        /// Reconciles each discovered printer according to its logon status, with GetSamePrinterId
        /// as the existing printer it was matched to. SearchChange moves schedules, merges
        /// restriction data, rewrites kakin log IDs and MACs to this printer, then deletes it.
        /// IPAggregate moves schedules and, when a match exists, rewrites log IDs and deletes the
        /// printer. The two change statuses and MacChange only rewrite kakin log references. Any
        /// exception ends processing of the remaining printers, with nothing logged.
        /// </summary>
        private void ActionDeletePrinter(IEnumerable<IPrinter> printerList, IAccessControlComponent accessController)
        {
            try
            {
                foreach (IPrinter printer in printerList)
                {
                    IPrinterComponent pimp = PrinterFactory.GetInstance().GetComponent();

                    if (printer.GetLogonStatus() == PinterLogonStatus.SearchChange)
                    {
                        // ChangeScedule returns without changes when either ID is zero.
                        ChangeScedule(printer.GetSamePrinterId(), printer.GetPrinterID());
                        accessController.MergePrinterRestrictionDatabase(printer.GetSamePrinterId(), new List<int> { printer.GetPrinterID() });

                        PrinterKakinEx.ChangeKakinLogPrinterId(pimp, printer.GetSamePrinterId(), printer.GetPrinterID());
                        // Reads the MAC from the stored matched printer and the new MAC from the
                        // discovered one, so the log entries keyed by the old MAC take the
                        // discovered value.
                        PrinterKakinEx.ChangeKakinLogPrinterMac(pimp, pimp.GetPrinter(printer.GetSamePrinterId()).GetBasicProperty("Mac"), printer.GetBasicProperty("Mac"));
                        PrinterDelete(printer);

                    }
                    if (printer.GetLogonStatus() == PinterLogonStatus.IPAggregate)
                    {
                        ChangeScedule(printer.GetSamePrinterId(), printer.GetPrinterID());
                        // Zero means no matched printer, so the printer is kept and its kakin log
                        // is pointed at its own ID and MAC.
                        if (printer.GetSamePrinterId() != 0)
                        {
                            PrinterKakinEx.ChangeKakinLogPrinterId(pimp, printer.GetSamePrinterId(), printer.GetPrinterID(), pimp.GetPrinter(printer.GetSamePrinterId()).GetBasicProperty("Mac"));
                            PrinterDelete(printer);
                        }
                        else
                        {
                            PrinterKakinEx.ChangeKakinLogPrinterId(pimp, printer.GetPrinterID(), printer.GetPrinterID(), pimp.GetPrinter(printer.GetPrinterID()).GetBasicProperty("Mac"));
                        }

                    }
                    if (printer.GetLogonStatus() == PinterLogonStatus.TheNewChange || printer.GetLogonStatus() == PinterLogonStatus.Theoldchange)
                    {
                        PrinterKakinEx.ChangeKakinLogPrinterId(pimp, printer.GetPrinterID(), printer.GetPrinterID(), pimp.GetPrinter(printer.GetPrinterID()).GetBasicProperty("Mac"));

                    }

                    if (printer.GetLogonStatus() == PinterLogonStatus.MacChange)
                    {

                        PrinterKakinEx.ChangeKakinLogPrinterMac(pimp, pimp.GetPrinter(printer.GetSamePrinterId()).GetBasicProperty("Mac"), printer.GetBasicProperty("Mac"));
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Moves all scheduled work from delePrintId to mergeToId: two report types keyed by
        /// prefixed IDs, alert event handlers, and four job-log and restriction action types keyed
        /// by plain printer ID. A zero for either ID means there is no pair to reconcile, so
        /// nothing changes.
        /// </summary>
        private void ChangeScedule(int mergeToId, int delePrintId)
        {
            if (mergeToId == 0 || delePrintId == 0)
            {
                return;
            }
            IScheduler scheduler = SchedulerFactory.GetInstance().GetComponent();

            ChangeReprotScedule(mergeToId, delePrintId, scheduler, "DeviceInfoReport", "SearchKey");
            ChangeReprotScedule(mergeToId, delePrintId, scheduler, "PrintPageReport", "PrinterList");
            ChangePrinterEventsScedule(mergeToId, delePrintId);
            ChangePrinterScedule(mergeToId, delePrintId, scheduler, "GetJobLogRelative");
            ChangePrinterScedule(mergeToId, delePrintId, scheduler, "GetJobLog");
            ChangePrinterScedule(mergeToId, delePrintId, scheduler, "GetRestrictionRelative");
            ChangePrinterScedule(mergeToId, delePrintId, scheduler, "GetRestriction");
        }
        /// <summary>
        /// If a status parser already watches mergeToIdNum, the handlers for delePrintIdNum are
        /// deleted as duplicates. Otherwise each handler for delePrintIdNum is replaced by a new
        /// parser for mergeToIdNum that copies user, categories, language, interval, protocol and
        /// comment. Printer IDs are compared as invariant-culture strings, and handlers that are
        /// not PrinterStatusParser are ignored.
        /// </summary>
        private void ChangePrinterEventsScedule(int mergeToIdNum, int delePrintIdNum)
        {
            IPrinterComponent pim = PrinterFactory.GetInstance().GetComponent();
            Dictionary<string, IAlertEventHandler> aeh = pim.GetAllAlertEventHandler();
            bool flag = false;
            foreach (KeyValuePair<string, IAlertEventHandler> p in aeh)
            {
                ServiceAction.PrinterStatusParser s = p.Value as ServiceAction.PrinterStatusParser;
                if (s != null && s.PrinterId == mergeToIdNum.ToString(CultureInfo.InvariantCulture))
                {
                    flag = true;
                }
            }
            List<string> stringList = new List<string>();

            foreach (KeyValuePair<string, IAlertEventHandler> keyValuePair in aeh)
            {
                ServiceAction.PrinterStatusParser psp = keyValuePair.Value as ServiceAction.PrinterStatusParser;
                if (psp != null && psp.PrinterId == delePrintIdNum.ToString(CultureInfo.InvariantCulture))
                {
                    stringList.Add(keyValuePair.Key);
                }
            }
            if (flag)
            {
                foreach (string s in stringList)
                {
                    pim.DeleteAlertEventHandler(s);
                }

            }
            else
            {
                // A failure while updating handlers stops the loop silently, leaving later
                // handlers on the old ID.
                try
                {


                    foreach (string s in stringList)
                    {

                         ServiceAction.PrinterStatusParser p = pim.GetAlertEventHandler(s) as ServiceAction.PrinterStatusParser;
                         if (p != null)
                         {
                             ServiceAction.PrinterStatusParser parser = new ServiceAction.PrinterStatusParser(mergeToIdNum.ToString(CultureInfo.InvariantCulture), p.UserId, p.StatusCat, p.SupplyCat, p.Language) { Interval = p.Interval, Protocol = p.Protocol, Comment = p.Comment };
                             pim.UpdateAlertEventHandler(s, parser);
                         }
                    }
                }
                catch (Exception)
                {
                    
                }
            }
        }
        /// <summary>
        /// Report actions name printers as "P_" plus the ID, for example 7 becoming "P_7". If any
        /// action of this type already lists the merge target in its searchKey list, actions
        /// listing the removed ID are unregistered. Otherwise their searchKey entries are rewritten
        /// to the target, and the tagged ID in the first model string is replaced. For example,
        /// with tag SearchKey, "&lt;SearchKey&gt;P_7&lt;/SearchKey&gt;" becomes
        /// "&lt;SearchKey&gt;P_12&lt;/SearchKey&gt;". Each changed action is then saved through
        /// UpdateAction.
        /// </summary>
        private void ChangeReprotScedule(int mergeToIdNum,int delePrintIdNum,IScheduler scheduler, string type, string tag)
        {
            string mergeToId = "P_" + mergeToIdNum.ToString(CultureInfo.InvariantCulture);
            string delePrintId = "P_" + delePrintIdNum.ToString(CultureInfo.InvariantCulture);

            
            List<IActionConfig> infos = scheduler.GetActionConfigByType(type);
            // No configured actions of this type means nothing to move.
            if (null == infos||infos.Count<1)
            {
                return;
            }

            bool flag = false;
            foreach (IActionConfig info in infos)
            {
                if (info.ActionInfoL.ContainsKey("searchKey"))
                {
                    List<string> sl = info.ActionInfoL["searchKey"];
                    if (sl.Contains(mergeToId))
                    {
                        flag = true;
                    }
                }
            }
            List<string> stringList = new List<string>();
            foreach (IActionConfig info in infos)
            {
                if (info.ActionInfoL.ContainsKey("searchKey"))
                {
                    List<string> sl = info.ActionInfoL["searchKey"];
                    if (sl.Contains(delePrintId))
                    {
                        stringList.Add(info.ActionName);
                    }
                }
            }
            if (flag)
            {

                foreach (string s in stringList)
                {
                    scheduler.Unregister(s);
                }
            }
            else
            {

                foreach (string s in stringList)
                {
                    IActionConfig info = scheduler.GetActionConfig(s);

                    if (null != info)
                    {
                        if (info.ActionInfoL.ContainsKey("searchKey"))
                        {
                            List<string> sl = info.ActionInfoL["searchKey"];
                            // Only entries exactly equal to the removed ID are swapped; other
                            // printers in the same report keep their entries.
                            info.ActionInfoL["searchKey"] = sl.Select(i => (i == delePrintId ? mergeToId : i)).ToList();
                        }
                        if (info.ActionInfoL.ContainsKey("model"))
                        {
                            List<string> sl = info.ActionInfoL["model"];
                            // Contains is a substring test, so "P_1" also matches a model holding
                            // "P_12", but the Replace below changes only the exact tagged form.
                            if (sl != null && sl.Count > 0 && sl[0].Contains(delePrintId))
                            {
                                sl[0] = sl[0].Replace("<" + tag + ">" + delePrintId + "</" + tag + ">", "<" + tag + ">" + mergeToId + "</" + tag + ">");
                            }


                        }
                        scheduler.UpdateAction(info.ActionName, info.ExecuteClass, true, info.DateTimeConfig, info.IsAlive);
                    }
                }
            }
        }
        /// <summary>
        /// Same keep-or-rewrite rule as the report version, but matching the plain
        /// invariant-culture ID stored under the single ActionInfo "PrinterID" value. If any action
        /// of this type already targets the merge ID, actions for the removed ID are unregistered;
        /// otherwise their PrinterID is rewritten and saved.
        /// </summary>
        private void ChangePrinterScedule(int mergeToIdNum, int delePrintIdNum, IScheduler scheduler, string type)
        {

            List<IActionConfig> infos = scheduler.GetActionConfigByType(type);
            bool flag = false;
            foreach (IActionConfig info in infos)
            {
                if (info.ActionInfo.ContainsKey("PrinterID") && info.ActionInfo["PrinterID"] == mergeToIdNum.ToString(CultureInfo.InvariantCulture))
                {
                    flag = true;
                }
            }
            List<string> stringList = new List<string>();

            foreach (IActionConfig info in infos)
            {
                if (info.ActionInfo.ContainsKey("PrinterID") && info.ActionInfo["PrinterID"] == delePrintIdNum.ToString(CultureInfo.InvariantCulture))
                {
                    stringList.Add(info.ActionName);
                }
            }
            if (flag)
            {
                foreach (string s in stringList)
                {
                    scheduler.Unregister(s);
                }
            }
            else
            {
                foreach (string s in stringList)
                {
                    IActionConfig info = scheduler.GetActionConfig(s);
                    info.ActionInfo["PrinterID"] = mergeToIdNum.ToString(CultureInfo.InvariantCulture);
                    scheduler.UpdateAction(info.ActionName, info.ExecuteClass, true, info.DateTimeConfig, info.IsAlive);
                }
            }
        }
        /// <summary>
        /// Reloads the printer by ID from the printer component, clears its status log and list
        /// properties up to the current time, then its "TheNew" list properties, and deletes the
        /// printer itself last.
        /// </summary>
        private void PrinterDelete(IPrinter printer)
        {
            var pid = printer.GetPrinterID();
            IPrinter pd = PrinterFactory.GetInstance().GetComponent().GetPrinter(pid);
            PrinterStatusUtil.GetInstance().DeleteLog(null, null, new List<int> { pid });
            pd.DeleteListProperties(null, null, DateTime.Now);
            pd.DeleteListPropertiesTheNew(null);
            pd.Delete();
        }

        /// <summary>
        /// Builds one table row per printer that is not IPAggregate. ShowNumber is the 1-based
        /// position in the full list, so numbers skip aggregated printers: for [A, B(IPAggregate),
        /// C] the rows are numbered 1 and 3. A second pass copies each row and adds SameNumber,
        /// ChangeData and an inherited JobAccountMode from the matched row. Any exception is logged
        /// and the rows completed so far are returned.
        /// </summary>
        private List<Dictionary<string, string>> GetShowData(IList<IPrinter> printerList)
        {
            List<Dictionary<string, string>> showData = new List<Dictionary<string, string>>();
            try
            {
                List<Dictionary<string, string>> abDataArrays = new List<Dictionary<string, string>>();
                for (int point = 0; point < printerList.Count; point++)
                {
                    if (printerList[point].GetLogonStatus() != PinterLogonStatus.IPAggregate)
                    {
                        Dictionary<string, string> abData = new Dictionary<string, string>();
                        abData["ShowNumber"] = (point + 1).ToString(CultureInfo.InvariantCulture);
                        abData["PrinterId"] = printerList[point].GetPrinterID().ToString(CultureInfo.InvariantCulture);
                        abData["IP"] = printerList[point].GetBasicProperty("IP");
                        abData["Mac"] = printerList[point].GetBasicProperty("Mac");
                        abData["ModelClass"] = printerList[point].GetBasicProperty("ModelClass");
                        abData["SerialNumber"] = printerList[point].GetBasicProperty("SerialNumber");
                        // A null Discovery.Name property throws here, ending row building through
                        // the catch below.
                        abData["Name"] = (printerList[point].GetProperty("Discovery.Name")).ToString();
                        string JobAccountMode = String.Empty;
                        string jobaccountmodestring = PrinterEx.GetPrinterSetting(printerList[point], "jobaccountmode");
                        if (!String.IsNullOrEmpty(jobaccountmodestring))
                        {
                            XmlDocument xd = new XmlDocument();
                            xd.LoadXml(jobaccountmodestring);
                            JobAccountMode = xd.InnerText;
                        }
                        // The printer's jobaccountmode setting is an XML fragment whose inner text
                        // is the mode; when the setting or its text is empty the row shows "6".
                        abData["JobAccountMode"] = String.IsNullOrEmpty(JobAccountMode) ? "6" : JobAccountMode;
                        abData["PinterLogonStatus"] = (printerList[point].GetLogonStatus()).ToString();
                        abData["SamePrinterId"] = printerList[point].GetSamePrinterId().ToString(CultureInfo.InvariantCulture);
                        abData["AgentFlag"] = PrinterEx.GetAgentFlag(printerList[point]).ToString(CultureInfo.InvariantCulture);
                        abDataArrays.Add(abData);
                    }
                }
                    foreach (Dictionary<string, string> dic in abDataArrays)
                    {
                        Dictionary<string, string> showDataE = new Dictionary<string, string>();
                        foreach (KeyValuePair<string, string> str in dic)
                        {
                            showDataE.Add(str.Key, str.Value);
                            // The derived keys are written only once SamePrinterId is reached. The
                            // lookups of PinterLogonStatus, SerialNumber and IP need those keys
                            // already copied; a missing one throws KeyNotFoundException, caught
                            // below.
                            if (str.Key == "SamePrinterId")
                            {
                                if (showDataE["PinterLogonStatus"].Contains("Agg"))
                                {
                                    showDataE["ChangeData"] = showDataE["SerialNumber"];
                                }
                                string samePrinterId = str.Value;
                                if (!String.IsNullOrEmpty(samePrinterId) && samePrinterId != "0")
                                {
                                    // Finds the matched printer only among rows built above, so a
                                    // match that is IPAggregate or absent from this discovery adds
                                    // no SameNumber.
                                    Dictionary<string, string> samePrinterData = abDataArrays.Find(s => s["PrinterId"] == samePrinterId);
                                    if (samePrinterData != null)
                                    {
                                        showDataE["SameNumber"] = samePrinterData["ShowNumber"];
                                        // Contains is case-sensitive, so a status whose text holds
                                        // "change" in lowercase, such as Theoldchange, takes the
                                        // else branch and gets the matched row's number.
                                        if (showDataE["PinterLogonStatus"].Contains("Change"))
                                        {
                                            // ChangeData shows this row's IP, an arrow, then the
                                            // matched row's IP.
                                            showDataE["ChangeData"] = showDataE["IP"] + "→" + samePrinterData["IP"]; 
                                        } 
                                        else
                                        {
                                            showDataE["ChangeData"] = samePrinterData["ShowNumber"]; 
                                        } 
                                        // The row shows the matched printer's job account mode in
                                        // place of its own.
                                        showDataE["JobAccountMode"] = samePrinterData["JobAccountMode"]; 
                                    }
                                }
                            }
                        }

                        showData.Add(showDataE);
                    }
            }
            catch (Exception e)
            {
                WriteDebugLog("discovery", "printerAggDataArrange error...............................", e.Message);
            }
            return showData;
        }
        /// <summary>
        /// Writes through the system monitor component. If that fails, it writes the failure
        /// message and then the original entry to the static Log, and ignores any further error, so
        /// callers can log inside catch blocks without risking a new exception.
        /// </summary>
        private void WriteDebugLog(string logFileName, string action, string logMessage)
        {
            try
            {
                ISystemMonitorComponent systemMonitorCompoment = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent();
                ISystemMonitor systemMonitor = systemMonitorCompoment.GetSystemMonitor();
                systemMonitor.WriteLog(logFileName, action, logMessage);
            }
            catch (Exception e)
            {
                try
                {
                    Ralmevex.Valronia.Biz.SystemMonitor.Log.WriteLog(logFileName, "", e.Message);
                    Ralmevex.Valronia.Biz.SystemMonitor.Log.WriteLog(logFileName, action, logMessage);
                }
                catch (Exception)
                {

                }
            }
        }

    }
}
