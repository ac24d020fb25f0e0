/*
 * Builds and mails printer alert reports for one scheduled action. Send works out which printer
 * ids to check from printerId, runs the status check, the supply check or both on each matching
 * printer in the supplied list, and gathers the resulting AlertLog entries into one message body.
 * Status codes come from the comma-separated "Status.Status" property and get their text from the
 * configured status categories; supply levels are compared with per-supply thresholds held in
 * supplyCat. When interval is "first", DoStatus and DoSupply call GetStatusForSend, which compares
 * current values with an XML snapshot stored per action and reports only new values, and then
 * SetXmlData stores the updated snapshot. The mail goes to a user or user group only when at least
 * one alert was found.
 */
namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    using Ralmevex.Valronia.Biz.Common.Inform;
    using Ralmevex.Valronia.Biz.Common.Printer;
    using Ralmevex.Valronia.Biz.Common.Scheduler;
    using Ralmevex.Valronia.Biz.Common.SystemMonitor;
    using Ralmevex.Valronia.Biz.Common.User;
    using Ralmevex.Valronia.Biz.Printer;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Xml;

    /// <summary>
    /// Settings for one scheduled printer-status action. Every field is a data member, so the whole
    /// configuration, printerIdList included, is carried by data contract serialization.
    /// </summary>
    [DataContract]
    public class PrinterStatusParser : IAlertEventHandler
    {
        /// <summary>
        /// Status category names. DoStatus resolves each one through GetCatLogByName and drops
        /// names that return null; for a given code, the first category in this order that knows
        /// the code supplies the alert text.
        /// </summary>
        [DataMember]
        private List<string> statusCat;

        /// <summary>
        /// Supply settings read by DoSupply. A key ending in "Choose" turns a check on when its
        /// value is "1", and the matching key without that suffix holds the threshold as an integer
        /// string.
        /// </summary>
        [DataMember]
        private Dictionary<string, string> supplyCat;

        /// <summary>
        /// Printer ids chosen by the most recent Send.
        /// </summary>
        [DataMember]
        private List<int> printerIdList;

        /// <summary>
        /// Selects the printers to check. Empty or null means all printers, "g." followed by a
        /// number means that printer group, and any other value must parse as a single printer id.
        /// </summary>
        [DataMember]
        private string printerId;

        /// <summary>
        /// Mail recipient. "g." followed by a number names a user group; any other value must parse
        /// as a user id.
        /// </summary>
        [DataMember]
        private string userId;

        /// <summary>
        /// When this equals "first", ignoring case, only alerts that are new since the stored
        /// snapshot are reported; any other value reports every current alert. It is lowercased
        /// without a null check, so it must be set before Send runs a check.
        /// </summary>
        [DataMember]
        private string interval;

        [DataMember]
        private string protocol;

        /// <summary>
        /// Written as the first line of every mail body.
        /// </summary>
        [DataMember]
        private string comment;

        /// <summary>
        /// Passed to PrinterStatusUtil.SetLanguage at the start of Send, before any alert or supply
        /// text is looked up.
        /// </summary>
        [DataMember]
        private string language;

        /// <summary>
        /// interval, protocol and comment are not set here and stay null until they are assigned
        /// through their properties.
        /// </summary>
        public PrinterStatusParser(string printerId, string userId, List<string> statusCat, Dictionary<string,string> supplyCat, string language)
        {
            this.printerId = printerId;
            this.userId = userId;
            this.statusCat = statusCat;
            this.supplyCat = supplyCat;
            this.language = language;

            this.printerIdList = new List<int>();
        }

        public string PrinterId
        {
            get { return this.printerId; }
        }

        /// <summary>
        /// Returns the stored list itself, so any change a caller makes to it is seen by later
        /// checks.
        /// </summary>
        public List<string> StatusCat
        {
            get { return this.statusCat; }
        }

        public Dictionary<string, string> SupplyCat
        {
            get { return this.supplyCat; }
        }

        public string UserId
        {
            get { return this.userId; }
        }

        public string Interval
        {
            get { return this.interval; }
            set { this.interval = value; }
        }

        public string Protocol
        {
            get { return this.protocol; }
            set { this.protocol = value; }
        }

        public string Comment
        {
            get { return this.comment; }
            set { this.comment = value; }
        }

        public string Language
        {
            get { return this.language; }
            set { this.language = value; }
        }

        /// <summary>
        /// name is the scheduler action name. It is used to read the action's IActionConfig and as
        /// the key of the stored snapshots. infoName "Supply" or "Status" runs only that check; any
        /// other value runs both.
        /// </summary>
        public void Send(string name, IEnumerable<IPrinter> printerList, string infoName)
        {
            IPrinterComponent printerComponent = PrinterFactory.GetInstance().GetComponent();
            printerIdList.Clear();
            // For example, "g.12" loads printer group 12 and "7" selects printer 7. Any other form
            // makes int.Parse throw a FormatException here, outside the try block, so that
            // exception is not wrapped.
            if (string.IsNullOrEmpty(printerId))
            {
                IPrinterGroup group = printerComponent.GetAllPrinters();
                // printerIdList is a field, so it is cleared above and holds only the ids
                // selected for this run.
                printerIdList.AddRange(group.GetPrinters().Select(p => p.GetPrinterID()));
            }
            else if (printerId.StartsWith("g."))
            {
                // Replace removes every "g." in the string, not only the prefix, before the rest
                // is parsed.
                int groupId = int.Parse(printerId.Replace("g.", ""));
                IPrinterGroup group = printerComponent.GetPrinterGroup(groupId);
                printerIdList.AddRange(group.GetPrinters().Select(p => p.GetPrinterID()));
            }
            else
            {
                printerIdList.Add(int.Parse(printerId));
            }
            try
            {
                // The language must be set first, because the supply title below and every alert
                // text are read in that language.
                PrinterStatusUtil.GetInstance().SetLanguage(this.Language);
                IScheduler scheduler = SchedulerFactory.GetInstance().GetComponent();
                StringBuilder builder = new StringBuilder();
                builder.AppendLine(this.comment);
                // The supply title heads the body only on a supply-only run.
                if (infoName == "Supply")
                {
                    builder.AppendLine(PrinterStatusUtil.GetInstance().GetSupply("Title").Text);
                }
                bool sended = false;
                // Only printers that are both in printerList and selected in printerIdList are
                // checked. A selected id that is not in printerList is skipped.
                foreach (var printer in printerList.Where(printer => printerIdList.Contains(printer.GetPrinterID())))
                {
                    List<AlertLog> alertLogList = new List<AlertLog>();
                    switch (infoName)
                    {
                        case "Supply":
                            alertLogList.AddRange(DoSupply(printer, name));
                            break;
                        case "Status":
                            alertLogList.AddRange(DoStatus(printer, name));
                            break;
                        default:
                            alertLogList.AddRange(DoSupply(printer, name));
                            alertLogList.AddRange(DoStatus(printer, name));
                            break;
                    }
                    // A printer with alerts adds a blank line, a "[model class](IP)" header and
                    // one line per alert. A printer without alerts adds nothing to the body.
                    if (alertLogList.Count > 0)
                    {
                        builder.AppendLine("");
                        sended = true;
                        builder.AppendLine("[" + printer.GetProperty("ModelClass").ToString() + "](" + printer.GetBasicProperty("IP") + ")");
                    }
                    foreach (AlertLog alertLog in alertLogList)
                    {
                        builder.AppendLine(alertLog.ToString());
                    }
                    // SaveLog is called for every checked printer, even when its list is empty.
                    PrinterStatusUtil.GetInstance().SaveLog(alertLogList);
                }
                string message = builder.ToString();
                Ralmevex.Valronia.Biz.Inform.InformComponent informComponent = InformFactory.GetInstance().GetComponent();
                Ralmevex.Valronia.Biz.Inform.MailManager mailManager = (Ralmevex.Valronia.Biz.Inform.MailManager)informComponent.GetMailManager();
                // The finished body is passed to the "PrinterStatus" template under the "Message"
                // property.
                IMailTemplate mailTemplate = mailManager.GetMailTemplate("PrinterStatus");
                mailTemplate.Properties = new Dictionary<string, string>
                {
                    { "Message", message }
                };
                IMail mail = mailTemplate.CreateMail();
                string to = string.Empty;
                IUserComponent userComponent = UserFactory.GetInstance().GetComponent();
                // If the group or user is not found, no recipient is set and the "To:" text in the
                // schedule log stays empty.
                if (this.userId.StartsWith("g."))
                {
                    int groupId = int.Parse(this.userId.Replace("g.", ""));
                    IUserGroup group = userComponent.GetGroup(groupId);
                    if (group != null)
                    {
                        mail.SetTo(group);
                        to = group.GetGroupName();
                    }
                }
                else
                {
                    IUser user = userComponent.GetUser(int.Parse(this.userId));
                    if (user != null)
                    {
                        mail.SetTo(user);
                        to = user.GetUserName();
                    }
                }
                // Mail is sent only when some printer produced an alert. A return value of 1 from
                // Send is logged as success; any other value is logged as an error.
                if (sended)
                {
                    if (mail.Send() == 1)
                    {
                        ScheduleLog.Log(DateTime.Now, "AddPrinterStatusSchedulerAction(status)", ExecuteResult.Success, "To: " + to);
                    }
                    else
                    {
                        ScheduleLog.Log(DateTime.Now, "AddPrinterStatusSchedulerAction(status)", ExecuteResult.Error, "To: " + to + ":" );
                    }
                }
                // The last run time is updated whether or not a mail was sent.
                scheduler.UpdateLastTime(name);
            }
            catch
            {
                // Any exception thrown inside the try is replaced by a GaiaException with a fixed
                // message and the original exception is not attached. This includes a failed
                // int.Parse of userId or of a supply threshold.
                throw new GaiaException("IAlertEventHandler.Send invoke error");
            }
        }

        /// <summary>
        /// Returns one alert for each numeric status code that some configured category recognizes.
        /// </summary>
        private IEnumerable<AlertLog> DoStatus(IPrinter printer, string actionName)
        {
            var tempStatusCatLog = this.statusCat
                .Select(statusCatLog => PrinterStatusUtil.GetInstance().GetCatLogByName(statusCatLog))
                .Where(catlog => catlog != null)
                .ToList();

            IScheduler scheduler = SchedulerFactory.GetInstance().GetComponent();
            IActionConfig actionConfig = scheduler.GetActionConfig(actionName);
            int printerId = printer.GetPrinterID();
            Dictionary<string, List<string>> statusDictionary;
            List<AlertLog> alertLogList = new List<AlertLog>();
            // For example, "1001,2002" gives the codes 1001 and 2002. An empty status string
            // yields one empty element, which int.TryParse skips further down.
            string[] statusNow = Regex.Split(printer.GetProperty("Status.Status").ToString(), ",");
            // Outside "first" mode, every current code goes into the dictionary under this
            // printer's id.
            if (this.interval.ToLowerInvariant() != "first")
            {
                statusDictionary = new Dictionary<string, List<string>>();
                List<string> statusList = new List<string>();
                foreach (string s in statusNow)
                {
                    statusList.Add(s);
                }
                statusDictionary.Add(printer.GetPrinterID().ToString(), statusList);
            }
            else
            {
                Dictionary<string, List<string>> statusForSave;
                // In "first" mode the dictionary holds only this printer's codes that were absent
                // from the stored snapshot. The new snapshot is written at once, before any alert
                // is built.
                this.GetStatusForSend(printer, actionName, statusNow, "status", out statusDictionary, out statusForSave);
                this.SetXmlData(statusForSave, actionName, "status");
                if (actionConfig.LastExecuteDate > DateTime.MinValue.Date && statusDictionary.Count == 0)
                {
                    return alertLogList;
                }
            }
            foreach (var item in statusDictionary)
            {
                List<string> statusList = new List<string>();
                // Entries keyed by another printer id contribute an empty list.
                if (item.Key == printerId.ToString())
                {
                    statusList = item.Value;
                }
                foreach (string code in statusList)
                {
                    int parsedCode;
                    if (!int.TryParse(code, out parsedCode))
                    {
                        continue;
                    }
                    // The break stops at the first category that has a PJL for this code. A code
                    // known to several categories therefore gives one alert, with the text from
                    // the earliest category in statusCat.
                    foreach (StatusPJL pjl in tempStatusCatLog.Select(catLog => catLog.GetPJL(parsedCode)).Where(pjl => pjl != null))
                    {
                        var alertLog = new AlertLog
                        {
                            PrinterId = printer.GetPrinterID(),
                            Text = pjl.Text,
                            Code = pjl.Code,
                            Count = printer.GetProperty("PageCount.MaxPage").ToString()
                        };
                        alertLogList.Add(alertLog);
                        break;
                    }

                }
            }
            return alertLogList;
        }

        /// <summary>
        /// Writes a snapshot shaped like &lt;statusTotal&gt;&lt;statusList id="7"&gt;&lt;status
        /// value="1001"/&gt;&lt;/statusList&gt;&lt;/statusTotal&gt;, with columnName in place of
        /// "status". AddStatus stores it under the action name and column, and GetXmlData reads the
        /// same shape back.
        /// </summary>
        private void SetXmlData(Dictionary<string, List<string>> statusDictionary, string name, string columnName)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement totalElement = xmlDoc.CreateElement(columnName + "Total");
            foreach (var item in statusDictionary)
            {
                XmlElement statusElement = xmlDoc.CreateElement(columnName + "List");
                statusElement.SetAttribute("id", item.Key);
                foreach (string status in item.Value)
                {
                    XmlElement itemElement = xmlDoc.CreateElement(columnName);
                    itemElement.SetAttribute("value", status);
                    statusElement.AppendChild(itemElement);
                }
                totalElement.AppendChild(statusElement);
            }
            PrinterDataBaseAccesser dbAccesser = PrinterDataBaseAccesser.GetInstance();
            string xmlData = totalElement.OuterXml;
            dbAccesser.AddStatus(name, xmlData, columnName);
        }

        /// <summary>
        /// Returns an empty dictionary when nothing is stored for this action and column.
        /// </summary>
        private Dictionary<string, List<string>> GetXmlData(string actionName, string columnName)
        {
            Dictionary<string, List<string>> dic = new Dictionary<string, List<string>>();

            string xmlData;
            PrinterDataBaseAccesser dbAccesser = PrinterDataBaseAccesser.GetInstance();
            dbAccesser.GetStatus(actionName, out xmlData, columnName);
            if (string.IsNullOrEmpty(xmlData))
            {
                return dic;
            }

            XmlDocument xmlDoc = new XmlDocument();
            // With a null resolver, loading does not resolve any external resource that the stored
            // XML refers to.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(new System.IO.StringReader(xmlData));
            // This XPath matches the layout written by SetXmlData.
            XmlNodeList statusNodeList = xmlDoc.SelectNodes(columnName + "Total" + @"/" + columnName + "List");
            foreach (XmlNode node in statusNodeList)
            {
                List<string> statusList = new List<string>();

                foreach (XmlElement childNode in node.ChildNodes)
                {
                    statusList.Add(childNode.Attributes["value"].InnerText);
                }
                // Dictionary.Add throws if the stored XML contains the same id twice.
                if (node.Attributes != null) dic.Add(node.Attributes["id"].InnerText, statusList);
            }
            return dic;
        }

        /// <summary>
        /// statusForSave receives the stored entries of other printers plus this printer's current
        /// values, so a printer's part of the shared snapshot changes only when that printer is
        /// checked. statusForSend receives, for this printer only, the current values that are
        /// missing from its stored entry.
        /// </summary>
        private void GetStatusForSend(IPrinter printer, string actionName, string[] statusNow, string columnName,out Dictionary<string, List<string>> statusForSend, out Dictionary<string, List<string>>statusForSave )
        {
            statusForSend = new Dictionary<string, List<string>>();
            statusForSave = new Dictionary<string, List<string>>();
            Dictionary<string, List<string>> thisStatusList = new Dictionary<string, List<string>>();
            Dictionary<string, List<string>> otherStatusList = new Dictionary<string, List<string>>();
            string printerId = printer.GetPrinterID().ToString();
            Dictionary<string, List<string>> statusDic = this.GetXmlData(actionName, columnName);
            foreach (var item in statusDic)
            {
                if (item.Key == printerId)
                {
                    thisStatusList.Add(item.Key, item.Value);
                }
            }
            foreach (var item in statusDic)
            {
                if (item.Key != printerId)
                {
                    otherStatusList.Add(item.Key, item.Value);
                }
            }
            
            // The dictionary of other printers becomes the save result, which drops this printer's
            // old entry before the current one is added.
            statusForSave = otherStatusList;
            List<string> statusSaveList = new List<string>();
            foreach (string s in statusNow)
            {
                statusSaveList.Add(s);
            }
            // When there are no current values, this printer is left out of the snapshot, so any
            // value seen on a later run counts as new.
            if (statusSaveList.Count != 0)
            {
                statusForSave.Add(printerId, statusSaveList);
            }
            // Nothing is stored yet for this printer under this action, so every current value is
            // sent. For example, nothing stored and a current "10,20" sends both values.
            if (!thisStatusList.Any() && statusSaveList.Count != 0)
            {
                statusForSend.Add(printerId, statusSaveList);
                return;
            }
            // Example: stored "10,20" and current "20,30" send only "30". The cleared value 10 is
            // not reported, and the saved entry becomes "20,30". When nothing is new,
            // statusForSend stays empty.
            foreach (var item in thisStatusList)
            {
                if (item.Key == printerId)
                {
                    List<string> temp = new List<string>();
                    for (var j = 0; j < statusNow.Count(); j++)
                    {
                        if (!item.Value.Contains(statusNow[j]))
                        {
                            temp.Add(statusNow[j]);
                        }
                    }
                    if (temp.Count == 0)
                    {
                        break;
                    }
                    statusForSend.Add(printerId, temp);
                    break;
                }
            }
        }

        /// <summary>
        /// Checks each enabled supply against its threshold and returns one alert per supply
        /// property that is at or below it, filtered in "first" mode to alerts that are new since
        /// the "supply" snapshot.
        /// </summary>
        private IEnumerable<AlertLog> DoSupply(IPrinter printer, string actionName)
        {
            string toner = "0";
            string imageDrum = "0";
            string beltUnit = "0";
            string staple = "0";
            string discardTonerBox = "0";
            List<AlertLog> alertLogList = new List<AlertLog>();
            IScheduler scheduler = SchedulerFactory.GetInstance().GetComponent();
            IActionConfig actionConfig = scheduler.GetActionConfig(actionName);

            // The "Choose" flags are read in a separate first pass because dictionary order is not
            // defined, and each flag must be known before its threshold entry is handled. A check
            // stays off ("0") when its flag key is missing.
            foreach (var item in this.supplyCat)
            {
                switch (item.Key)
                {
                    case "TonerRemainsChoose":
                        toner = item.Value;
                        break;
                    case "ImageDrumLifeChoose":
                        imageDrum = item.Value;
                        break;
                    case "BeltUnitLifeChoose":
                        beltUnit = item.Value;
                        break;
                    case "StapleLifeChoose":
                        staple = item.Value;
                        break;
                    case "DiscardTonerBoxChoose":
                        discardTonerBox = item.Value;
                        break;
                    default:
                        break;
                }
            }
            foreach (var item in this.supplyCat)
            {
                switch (item.Key)
                {
                    // All seven toner properties share one threshold. A non-numeric threshold
                    // makes int.Parse throw, and Send rewraps that exception.
                    case "TonerRemains":
                        if (toner != "1")
                        {
                            continue;
                        }
                        alertLogList.AddRange(DoToner(printer, "Supply.CyanToner", int.Parse(item.Value)));
                        alertLogList.AddRange(DoToner(printer, "Supply.MagentaToner", int.Parse(item.Value)));
                        alertLogList.AddRange(DoToner(printer, "Supply.YellowToner", int.Parse(item.Value)));
                        alertLogList.AddRange(DoToner(printer, "Supply.BlackToner", int.Parse(item.Value)));
                        alertLogList.AddRange(DoToner(printer, "Supply.WToner", int.Parse(item.Value)));
                        alertLogList.AddRange(DoToner(printer, "Supply.CLToner", int.Parse(item.Value)));
                        alertLogList.AddRange(DoToner(printer, "Supply.Eptoner", int.Parse(item.Value)));
                        break;
                    case "ImageDrumLife":
                        if (imageDrum != "1")
                        {
                            continue;
                        }
                        alertLogList.AddRange(DoUnitLife(printer, "Supply.CyanDrum", "Supply.CyanDrumMax", int.Parse(item.Value)));
                        alertLogList.AddRange(DoUnitLife(printer, "Supply.MagentaDrum", "Supply.MagentaDrumMax", int.Parse(item.Value)));
                        alertLogList.AddRange(DoUnitLife(printer, "Supply.YellowDrum", "Supply.YellowDrumMax", int.Parse(item.Value)));
                        alertLogList.AddRange(DoUnitLife(printer, "Supply.BlackDrum", "Supply.BlackDrumMax", int.Parse(item.Value)));
                        alertLogList.AddRange(DoUnitLife(printer, "Supply.WDrum", "Supply.WDrumMax", int.Parse(item.Value)));
                        alertLogList.AddRange(DoUnitLife(printer, "Supply.CLDrum", "Supply.CLDrumMax", int.Parse(item.Value)));
                        break;
                    case "BeltUnitLife":
                        if (beltUnit != "1")
                        {
                            continue;
                        }
                        alertLogList.AddRange(DoUnitLife(printer, "Supply.Belt", "Supply.BeltMax", int.Parse(item.Value)));

                        break;
                    // This key checks the "Supply.Fuser" and "Supply.FuserMax" properties.
                    case "StapleLife":
                        if (staple != "1")
                        {
                            continue;
                        }
                        alertLogList.AddRange(DoUnitLife(printer, "Supply.Fuser", "Supply.FuserMax", int.Parse(item.Value)));
                        break;
                    case "DiscardTonerBox":
                        if (discardTonerBox != "1")
                        {
                            continue;
                        }
                        alertLogList.AddRange(DoUnitLife(printer, "Supply.WasteTonerBox", "Supply.WasteTonerBoxMax", int.Parse(item.Value)));
                        break;
                    default:
                        break;
                }
            }

            // Outside "first" mode, every alert found is returned.
            if (interval.ToLowerInvariant() != "first")
            {
                return alertLogList;
            }
            List<AlertLog> alertSend = new List<AlertLog>();
            int printerId = printer.GetPrinterID();
            // Each alert's log name is the key that is compared with the "supply" snapshot.
            string[] logName = new string[alertLogList.Count];
            {
                int i = 0;
                foreach (AlertLog log in alertLogList)
                {
                    logName[i] = log.GetLogName();
                    i++;
                }
                Dictionary<string, List<string>> statusForSend;
                Dictionary<string, List<string>> statusForSave;
                // Example: the last snapshot held "Supply.CyanToner", and now both cyan and black
                // toner are low, so only the black toner alert is returned. A supply that recovers
                // drops out of the snapshot and alerts again when it next falls below its
                // threshold.
                this.GetStatusForSend(printer, actionName, logName, "supply", out statusForSend, out statusForSave);
                this.SetXmlData( statusForSave, actionName, "supply");
                foreach (var item in statusForSend)
                {
                    List<string> logNameList = new List<string>();
                    if (item.Key == printerId.ToString())
                    {
                        logNameList = item.Value;
                    }
                    // Each new name selects every alert that has that log name.
                    foreach (string str in logNameList)
                    {
                        foreach (var log in alertLogList)
                        {
                            if (log.GetLogName() == str)
                            {
                                alertSend.Add(log);
                            }
                        }

                    }
                }
                if (actionConfig.LastExecuteDate > DateTime.MinValue.Date && statusForSend.Count == 0)
                {
                    return new List<AlertLog>();
                }
            }

            return alertSend;
        }

        /// <summary>
        /// Returns at most one alert. A missing property, a non-numeric value or a maximum of zero
        /// or less gives no alert; the maximum check also keeps the division below from dividing by
        /// zero.
        /// </summary>
        private static IEnumerable<AlertLog> DoUnitLife(IPrinter printer, string unit, string unitMax, int value)
        {
            object life = printer.GetProperty(unit);
            object max = printer.GetProperty(unitMax);
            if (life == null || max == null)
            {
                return new List<AlertLog>();
            }
            int unitLife;
            int unitMaxLife;
            Supply supply = PrinterStatusUtil.GetInstance().GetSupply(unit);
            if (int.TryParse(life.ToString(), out unitLife) && int.TryParse(max.ToString(), out unitMaxLife))
            {
                if (unitMaxLife <= 0)
                {
                    return new List<AlertLog>();
                }
                // Stored values are the used counter and maximum life (as in DrumUnit), and the
                // check compares percent remaining against the limit. Example: max 20000 and used
                // 15000 give (20000-15000)*100/20000 = 25, so a limit of 30 raises "… 25%".
                // Integer division truncates, and a counter above max clamps to 0.
                int percent = ((unitMaxLife - unitLife) * 100) / unitMaxLife;
                percent = percent < 0 ? 0 : percent;
                // The comparison is inclusive, so a threshold of 25 with exactly 25 percent
                // remaining still raises an alert.
                if (value >= percent)
                {
                    var alertLog = new AlertLog
                    {
                        PrinterId = printer.GetPrinterID(),
                        Text = supply.Text + " " + percent + "%",
                        Count = printer.GetProperty("PageCount.MaxPage").ToString(),
                        LogName = unit
                    };
                    return new List<AlertLog> { alertLog };
                }
            }
            return new List<AlertLog>();
        }

        /// <summary>
        /// The toner property is compared with the threshold as it stands and shown as the
        /// percentage. For example, threshold 20 and level 15 give "&lt;text&gt; 15%", while level
        /// 21 gives nothing. A missing, non-numeric or negative level gives no alert.
        /// </summary>
        private static IEnumerable<AlertLog> DoToner(IPrinter printer, string toner, int value)
        {
            object life = printer.GetProperty(toner);
            Supply supply = PrinterStatusUtil.GetInstance().GetSupply(toner);
            if (life == null)
            {
                return new List<AlertLog>();
            }
            int tonerLife;
            if (int.TryParse(life.ToString(), out tonerLife))
            {
                if (tonerLife < 0)
                {
                    return new List<AlertLog>();
                }
                if (value >= tonerLife)
                {
                    var alertLog = new AlertLog
                    {
                        PrinterId = printer.GetPrinterID(),
                        Text = supply.Text + " " + tonerLife + "%",
                        Count = printer.GetProperty("PageCount.MaxPage").ToString(),
                        LogName = toner
                    };
                    return new List<AlertLog> { alertLog };
                }
            }
            return new List<AlertLog>();
        }
    }
}
