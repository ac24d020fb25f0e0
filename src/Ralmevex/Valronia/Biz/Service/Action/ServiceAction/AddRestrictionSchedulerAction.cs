/*
 * Schedules access-control restriction syncs for one printer or a printer group. The constructor
 * strips a "g." prefix from the printer ID and stores the ID, time and action type in the
 * action-info dictionary. DoExecute reads SchedulerType from that dictionary to choose the group
 * path or the single-printer path. Each path builds a printers/printer XML request listing setting
 * categories chosen by the printer's OpenAPI mode. When the resetrestriction setting is "1" it
 * calls ResetRestriction first, then calls Syncronize and writes ScheduleLog entries.
 * GetSchedulerObj turns the stored SchedulerObject and time string into the schedule entry.
 */
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using Ralmevex.Valronia.Biz.Models;
using Ralmevex.Valronia.Biz.Common;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    [DataContract]
    public class AddRestrictionSchedulerAction : SchedulerAction
    {
        /// <summary>
        /// Time of day as "hour:minute"; GetSchedulerObj reads it only when TimerBase is not
        /// "Relative".
        /// </summary>
        private string time;

        /// <summary>
        /// セッションID
        /// </summary>
        private readonly string sessionId;

        /// <summary>
        /// Numeric printer or group ID with the "g." prefix removed; DoExecute parses it with
        /// int.Parse.
        /// </summary>
        private string ID;

        private string _LogReturnMessage;

        /// <summary>
        /// 構造関数
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="time"></param>
        /// <param name="sessionId"></param>
        public AddRestrictionSchedulerAction(SchedulerObject obj, string time, string sessionId)
            : base(obj, sessionId)
        {
            this.obj = obj;
            this.time = time;
            // A leading "g." marks a group ID, e.g. "g.12" becomes "12"; only a leading prefix
            // triggers the strip, but Replace then removes every "g." in the string.
            if (obj.PrinterID.StartsWith("g."))
            {
                ID = obj.PrinterID.Replace("g.", "");
            }
            else
            {
                ID = obj.PrinterID;
            }
            // PrinterID holds the stripped ID, not the original; SchedulerType carries ActionType
            // so DoExecute can later branch on whether it contains "Group".
            dic = new Dictionary<String, String>
                                {
                                    {"PrinterID", ID},
                                    {"time", time},
                                    {"SchedulerType", obj.ActionType}
                                };
            SetActionInfo(dic);
            SetActionType(obj.ActionType);
        }

        /// <summary>
        /// Picks the group or single-printer path from the SchedulerType text alone, not from the
        /// "g." prefix the constructor saw.
        /// </summary>
        public override void DoExecute(SchedulerAction act)
        {
            var accesscontrol = (AccessControlFactory.GetInstance()).GetComponent();
            CreateXmlElement(ID);
            // If ID is null or empty, the PrinterID entry from the action-info dictionary is used
            // instead; both branches below parse ID as an int, so a non-numeric value throws
            // before either try block.
            if (String.IsNullOrEmpty(ID))
            {
                if (dic.ContainsKey("PrinterID"))
                {
                    ID = dic["PrinterID"];
                }
            }
            var printer = (PrinterFactory.GetInstance()).GetComponent();
            // When no action info is set, nothing is synchronized or logged.
            if (GetActionInfo() != null)
            {
                // Case-sensitive substring test: any SchedulerType containing "Group" takes the
                // group path.
                if (GetActionInfo()["SchedulerType"].Contains("Group"))
                {
                    // The ID parse and these group lookups sit outside the try, so their
                    // exceptions reach the caller instead of the error log below.
                    IPrinterGroup group = printer.GetPrinterGroup(int.Parse(ID));
                    List<IPrinter> lstPrinter = group.GetPrinters();
                    string jobaccountmode = PrinterGroupEx.GetPrinterGroupSetting(group, "jobaccountmode");
                    string resetrestriction = PrinterGroupEx.GetPrinterGroupSetting(group, "resetrestriction");
                    XmlDocument Doc = new XmlDocument();
                    // jobaccountmode is stored as XML text and only its InnerText is compared
                    // below; LoadXml throws XmlException if the stored setting is not well-formed.
                    Doc.LoadXml(jobaccountmode);
                    // Target starts as the group name and is replaced for each printer, so an
                    // error log names the printer being processed, or the group if no printer was
                    // reached.
                    string Target = group.GetGroupName();
                    try
                    {
                        // Printers are synchronized only when the job account mode is neither "2"
                        // nor "1"; for those two modes the loop is skipped, but the reset flag
                        // below is still cleared.
                        if (!Doc.InnerText.Equals("2"))
                        {
                            if (!Doc.InnerText.Equals("1"))
                            {
                                foreach (IPrinter printerobj in lstPrinter)
                                {
                                    // A fresh document for each printer, so each Syncronize call
                                    // receives a printers element holding exactly one printer
                                    // child.
                                    var syncategory = new XmlDocument();
                                    var syncategoryElement = Tools.ParseToElement("printers", null, syncategory);
                                    var assetCategoryElement = Tools.ParseToElement("printer", null, new Dictionary<string, string> { { "id", printerobj.GetPrinterID().ToString((IFormatProvider)CultureInfo.InvariantCulture) } }, syncategory);
                                    syncategoryElement.AppendChild(assetCategoryElement);
                                    // STANDARD mode requests 21 empty category elements, including
                                    // localusers, localgroups, guestenable, roles, ldapauthsetup
                                    // and supportedpermissions; any other mode requests 18, with
                                    // pins, logins and namepasswords in place of those six.
                                    if (PrinterEx.GetOpenAPIMode(printerobj) == "STANDARD")
                                    {
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("users", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("usergroups", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("applications", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("documents", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("hosts", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("namepins", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("printcontrol", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("printpolicy", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("panelaccesscontrol", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("panelauthmethod", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("accesscontrolmode", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("jobaccountmode", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("logfullmode", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("transmitcardtable", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("cardsecondauthable", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("localusers", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("localgroups", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("guestenable", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("roles", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("ldapauthsetup", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("supportedpermissions", null, syncategory));

                                    }
                                    else
                                    {
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("users", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("usergroups", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("pins", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("logins", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("applications", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("documents", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("hosts", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("namepins", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("printcontrol", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("printpolicy", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("panelaccesscontrol", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("panelauthmethod", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("accesscontrolmode", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("jobaccountmode", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("logfullmode", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("transmitcardtable", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("cardsecondauthable", null, syncategory));
                                        assetCategoryElement.AppendChild(Tools.ParseToElement("namepasswords", null, syncategory));
                                    }
                                    // Target takes the form GroupName(IP(ModelClass)) followed by
                                    // a space, built from this printer's basic and extended
                                    // properties.
                                    Target = group.GetGroupName() + "(" + printerobj.GetBasicProperty("IP") + "(" + printerobj.GetProperty("ModelClass") + ")) ";
                                    // With a reset requested, Syncronize runs only if the
                                    // ResetRestriction result text contains "SUCEEDEDSUCEEDED",
                                    // and only that case logs success.
                                    if (resetrestriction.Equals("1"))
                                    {
                                        var obj = accesscontrol.ResetRestriction(printerobj.GetPrinterID());
                                        if (obj.InnerText.Contains("SUCEEDEDSUCEEDED"))
                                        {
                                            accesscontrol.Syncronize(syncategoryElement, true);
                                            ScheduleLog.Log(DateTime.Now, "AddRestrictionSchedulerAction", ExecuteResult.Success, Target);
                                        }
                                    }
                                    else
                                    {
                                        // No reset requested: sync directly, with no success log
                                        // entry.
                                        accesscontrol.Syncronize(syncategoryElement, true);
                                    }
                                }
                            }
                        }
                        // Clears the group's reset flag once after the loop, whether or not each
                        // printer's reset matched the success text; an exception inside the loop
                        // skips this, so the flag stays "1" for the next run.
                        PrinterGroupEx.SetPrinterGroupSetting(group, "resetrestriction", "0");
                    }
                    catch (Exception)
                    {
                        // The exception is swallowed after logging Target plus a colon, so the
                        // scheduler keeps running.
                        ScheduleLog.Log(DateTime.Now, "AddRestrictionSchedulerAction", ExecuteResult.Error, Target + ":");
                    }
                }
                else
                {
                    // Single-printer path: builds the same one-printer request as the group loop,
                    // but reads resetrestriction from the printer's own settings.
                    IPrinter printerobj = printer.GetPrinter(int.Parse(ID));
                    string Functionname = "AddRestrictionSchedulerAction";
                    // Target takes the form IP(ModelClass) followed by a space.
                    string Target = printerobj.GetBasicProperty("IP") + "(" + printerobj.GetProperty("ModelClass") + ") ";
                    string resetrestriction = PrinterEx.GetPrinterSetting(printerobj, "resetrestriction");
                    var syncategory = new XmlDocument();
                    var syncategoryElement = Tools.ParseToElement("printers", null, syncategory);

                    // ID is already a string here, so ToString with a format provider returns the
                    // same text.
                    var assetCategoryElement = Tools.ParseToElement("printer", null,
                        new Dictionary<string, string> { { "id", ID.ToString((IFormatProvider)CultureInfo.InvariantCulture) } },
                        syncategory);
                    syncategoryElement.AppendChild(assetCategoryElement);

                    // Same category sets as the group path: 21 elements for STANDARD, 18
                    // otherwise.
                    if (PrinterEx.GetOpenAPIMode(printerobj) == "STANDARD")
                    {
                        assetCategoryElement.AppendChild(Tools.ParseToElement("users", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("usergroups", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("applications", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("documents", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("hosts", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("namepins", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("printcontrol", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("printpolicy", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("panelaccesscontrol", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("panelauthmethod", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("accesscontrolmode", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("jobaccountmode", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("logfullmode", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("transmitcardtable", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("cardsecondauthable", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("localusers", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("localgroups", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("guestenable", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("roles", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("ldapauthsetup", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("supportedpermissions", null, syncategory));
                    }
                    else
                    {
                        assetCategoryElement.AppendChild(Tools.ParseToElement("users", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("usergroups", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("pins", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("logins", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("applications", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("documents", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("hosts", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("namepins", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("printcontrol", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("printpolicy", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("panelaccesscontrol", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("panelauthmethod", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("accesscontrolmode", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("jobaccountmode", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("logfullmode", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("transmitcardtable", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("cardsecondauthable", null, syncategory));
                        assetCategoryElement.AppendChild(Tools.ParseToElement("namepasswords", null, syncategory));
                    }
                    try
                    {
                        // The printer's reset flag is cleared only when the reset result contains
                        // the success text, before syncing; on any other result neither the flag
                        // changes nor the sync runs, so the reset is tried again on the next run.
                        if (resetrestriction.Equals("1"))
                        {
                            XmlElement result = accesscontrol.ResetRestriction(int.Parse(ID));
                            if (result.InnerText.Contains("SUCEEDEDSUCEEDED"))
                            {
                                PrinterEx.SetPrinterSetting(printerobj, "resetrestriction", "0");
                                accesscontrol.Syncronize(syncategoryElement, true);
                                ScheduleLog.Log(DateTime.Now, Functionname, ExecuteResult.Success, Target);
                            }
                        }
                        else
                        {
                            accesscontrol.Syncronize(syncategoryElement, true);
                        }
                    }
                    catch (Exception)
                    {
                        // Any exception from the reset, the setting write or the sync is logged as
                        // an error with Target plus a colon and then swallowed.
                        ScheduleLog.Log(DateTime.Now, Functionname, ExecuteResult.Error, 
                            Target + ":"
                            );
                    }
                }
            }
        }

        /// <summary>
        /// The entry is always alive and has ExecuteData "0". Relative timers copy hour and minute
        /// from the stored object; all others take them from time, e.g. "07:30" gives hour "07" and
        /// minute "30". A time without ':' throws ArgumentOutOfRangeException on index 1.
        /// </summary>
        public override SchedulerObject GetSchedulerObj()
        {
            SchedulerObject schdeuObj = new SchedulerObject();
            schdeuObj.IsAlive = true;
            schdeuObj.TimerBase = obj.TimerBase;
            schdeuObj.ActionType = obj.ActionType;
            if (obj.TimerBase == "Relative")
            {
                schdeuObj.ExecuteData = "0";
                schdeuObj.ExecuteHour = obj.ExecuteHour;
                schdeuObj.ExecuteMinite = obj.ExecuteMinite;
                schdeuObj.Repeat = obj.Repeat;
            }
            else
            {
                schdeuObj.ExecuteData = "0";
                schdeuObj.ExecuteHour = time.Split(':').ToList()[0];
                schdeuObj.ExecuteMinite = time.Split(':').ToList()[1];
                schdeuObj.Repeat = obj.Repeat;
            }
            return schdeuObj;
        }

        /// <summary>
        /// Builds a printers element holding one printer element whose id attribute is printerId;
        /// both elements belong to their own new XmlDocument.
        /// </summary>
        private static XmlElement CreateXmlElement(string printerId)
        {
            XmlDocument document = new XmlDocument();

            XmlElement printersElement = document.CreateElement("printers");
            XmlElement printerElement = document.CreateElement("printer");
            printerElement.SetAttribute("id", printerId);

            printersElement.AppendChild(printerElement);
            return printersElement;
        }

    }
}
