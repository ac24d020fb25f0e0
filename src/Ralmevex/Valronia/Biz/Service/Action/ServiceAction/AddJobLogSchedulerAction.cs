/*
 * Collects printer job logs on a schedule, for one printer or for a whole printer group. The
 * constructor removes a "g." prefix from PrinterID and stores the id, the time and the action type
 * in the action-info dictionary. DoExecute reads that dictionary back. For each printer it may
 * reset the access-control restriction, then it collects job logs and writes one ScheduleLog line
 * per printer. GetSchedulerObj builds a fresh SchedulerObject for the next run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Biz.Models;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.Log;
using System.Net.NetworkInformation;
using Ralmevex.Valronia.Biz.Inform;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Aggregate;
using Ralmevex.Valronia.Biz.SystemMonitor;
using System.Runtime.Serialization;
using Ralmevex.Valronia.Biz.Common.AccessControl;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    /// <summary>
    /// Scheduler action whose target is chosen at run time by the SchedulerType entry, not by the
    /// "g." prefix on the id.
    /// </summary>
    [DataContract]
    public class AddJobLogSchedulerAction : SchedulerAction
    {
        /// <summary>
        /// Clock time used by GetSchedulerObj for non-relative timers. It is split on ':', so it
        /// needs at least one colon: "08:30" gives hour "08" and minute "30".
        /// </summary>
        private string time;
        private readonly string sessionId;
        private readonly SchedulerObject obj;
        /// <summary>
        /// Printer or group id with "g." removed. DoExecute parses it with int.Parse, so it must be
        /// numeric by then.
        /// </summary>
        private string ID;
        /// <summary>
        /// Collected printer log errors. Group runs join them with commas; single-printer runs
        /// overwrite the value.
        /// </summary>
        private string _LogReturnMessage;

        public AddJobLogSchedulerAction(SchedulerObject obj, string time, string sessionId)
            : base(obj, sessionId)
        {
            this.obj = obj;
            this.time = time;

            // Replace removes every "g." in the string, not only a leading one; "g.12" becomes
            // "12".
            if (obj.PrinterID.StartsWith("g."))
                ID = obj.PrinterID.Replace("g.", "");
            else
                ID = obj.PrinterID;
            // These three keys are what DoExecute later reads through GetActionInfo;
            // "SchedulerType" decides group or single mode.
            dic = new Dictionary<string, string>(){ {
			"PrinterID",
			ID
		} ,
			{
			"time",
			time
		} ,
			{
			"SchedulerType",
			obj.ActionType
		}
			};
            SetActionInfo(dic);
            SetActionType(obj.ActionType);
        }

        public override void DoExecute(SchedulerAction act)
        {
            var accessControlFactory = AccessControlFactory.GetInstance();
            var accessControlComponent = accessControlFactory.GetComponent();

            CreateXmlElement(ID);
            // Fallback so an empty ID can still be taken from the stored "PrinterID" entry.
            if (string.IsNullOrEmpty(ID))
            {
                if (dic.ContainsKey("PrinterID"))
                {
                    ID = dic["PrinterID"];
                }
            }


            PrinterFactory fac = PrinterFactory.GetInstance();
            IPrinterComponent com = fac.GetComponent();

            if (GetActionInfo() != null)
            {
                // Any SchedulerType containing "Group" takes the group branch. The indexer throws
                // KeyNotFoundException if the key is absent.
                if (GetActionInfo()["SchedulerType"].Contains("Group"))
                {
                    // int.Parse throws FormatException on a non-numeric ID, and nothing in this
                    // branch catches it.
                    IPrinterGroup printerGroup = com.GetPrinterGroup(int.Parse(ID));
                    List<IPrinter> printerList = printerGroup.GetPrinters();
                    // Maps each printer id to 0 when its reset phase finished and to 1 when that
                    // phase threw. The logging loop below uses it so that a printer already logged
                    // as an error gets no success line. Add throws on a duplicate id.
                    Dictionary<int, int> handlePrinter = new Dictionary<int, int>();

                    //Get NeedSingInResult 
                    var printerGroupNeedReset = PrinterGroupEx.GetPrinterGroupSetting(printerGroup, "resetrestriction");

                    foreach (IPrinter printer in printerList)
                    {
                        try
                        {
                            //Get NeedSingInResult 
                            var printerNeedReset = PrinterEx.GetPrinterSetting(printer, "resetrestriction");

                            //Get SerId
                            var printerKakinSerId = PrinterEx.GetKakinServerId(printer);
                            //SerIdが「0」、または「1」、かつPrinterSettingのReSetRstricationは「1」の場合のみ処理を実施
                            if (printerKakinSerId == "0"
                                || (printerKakinSerId != "0" && printerNeedReset.Equals("1")))
                            {
                                // A failed reset is only written to the system log. It does not
                                // mark the printer as failed in handlePrinter.
                                try
                                {
                                    // The reset is called with this printer's id.
                                    var resetRestriction = accessControlComponent.ResetRestriction(printer.GetPrinterID());

                                    // The setting is cleared only on a success marker in the
                                    // response. Otherwise it stays as it was and the next run
                                    // evaluates it again.
                                    if (resetRestriction.InnerText.Contains("SUCEEDEDSUCEEDED"))
                                    {
                                        PrinterEx.SetPrinterSetting(printer, "resetrestriction", "0");
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Ralmevex.Valronia.Biz.SystemMonitor.Log.WriteLog("GaiaException", "ResetRestriction", ex.Message);
                                }
                            }

                            // Reached whether the reset ran, was skipped or failed inside the
                            // inner try.
                            handlePrinter.Add(printer.GetPrinterID(), 0);
                        }
                        catch (Exception ex)
                        {
                            Ralmevex.Valronia.Biz.SystemMonitor.Log.WriteLog("GaiaException", "AddJobLogSchedulerAction", ex.Message);
                            // Marks the printer so the second loop adds no success line after this
                            // error line.
                            handlePrinter.Add(printer.GetPrinterID(), 1);
                            string printerName = printerGroup.GetGroupName() + "(" + printer.GetBasicProperty("IP") + "(" + printer.GetProperty("ModelClass") + "))" + " ";
                            //異常時にも結果が書き込まれるように修正
                            ScheduleLog.Log(DateTime.Now, "AddJobLogSchedulerAction"
                        , ExecuteResult.Error, printerName + ":");
                        }

                    }

                    // The group-level flag was read once before the loop. It is cleared here after
                    // all printers were visited, whatever their individual results.
                    if (printerGroupNeedReset.Equals("1"))
                    {
                        PrinterGroupEx.SetPrinterGroupSetting(printerGroup, "resetrestriction", "0");
                    }

                    //プリンタグループログ収集
                    PrinterKakinEx.GetAndSaveJobLog(printerGroup);

                    // Runs after the group-wide log collection above, so each printer's
                    // GetPrinterLogError reflects that collection.
                    foreach (IPrinter printer in printerList)
                    {
                        //挙動不審

                        string logInfo = printer.GetPrinterLogError();
                        string printerName = printerGroup.GetGroupName() + "(" + printer.GetBasicProperty("IP") + "(" + printer.GetProperty("ModelClass") + "))" + " ";
                        if (!string.IsNullOrEmpty(logInfo))
                        {
                            // The first error starts the message; each later one is appended after
                            // a comma, e.g. "a" then "a,b".
                            if (string.IsNullOrEmpty(_LogReturnMessage))
                            {
                                _LogReturnMessage = logInfo;
                            }
                            else
                            {
                                _LogReturnMessage = _LogReturnMessage + "," + logInfo;
                            }
                            ScheduleLog.Log(DateTime.Now, "AddJobLogSchedulerAction" + "(error)"
                    , ExecuteResult.Error, printerName + ":");
                        }
                        else
                        {
                            int id = printer.GetPrinterID();
                            // Every printer in printerList was added to handlePrinter in the first
                            // loop. A value of 1 means an error line already exists, so no success
                            // line is added.
                            if (handlePrinter[id] != 1)
                            {
                                ScheduleLog.Log(DateTime.Now, "AddJobLogSchedulerAction"
                    , ExecuteResult.Success, printerName);
                            }
                        }
                    }
                }
                else
                {
                    // Single-printer mode. As in the group branch, a non-numeric ID makes
                    // int.Parse throw outside any try.
                    IPrinter printer = com.GetPrinter(int.Parse(ID));

                    // Gets an "(error)" suffix only when the printer reports a log error.
                    string scheduleLogType = "AddJobLogSchedulerAction";

                    string printerName = printer.GetBasicProperty("IP") + "(" + printer.GetProperty("ModelClass") + ")" + " ";

                    //Get NeedSingInResult 
                    var printerNeedReset = PrinterEx.GetPrinterSetting(printer, "resetrestriction");

                    // Covers the server-id lookup, log collection and result logging, so a failure
                    // still writes an error line to ScheduleLog.
                    try
                    {
                        //Get SerId
                        var printerKakinSerId = PrinterEx.GetKakinServerId(printer);
                        //SerIdが「0」、または「1」、かつPrinterSettingのReSetRstricationは「1」の場合のみ処理を実施
                        if (printerKakinSerId == "0"
                            || (printerKakinSerId != "0" && printerNeedReset.Equals("1")))
                        {
                            try
                            {
                                // Passes the parsed ID rather than printer.GetPrinterID(), which
                                // the group branch uses.
                                var resetRestriction = accessControlComponent.ResetRestriction(Convert.ToInt32(ID));

                                if (resetRestriction.InnerText.Contains("SUCEEDEDSUCEEDED"))
                                {
                                    PrinterEx.SetPrinterSetting(printer, "resetrestriction", "0");
                                }
                            }
                            catch (Exception ex)
                            {
                                Ralmevex.Valronia.Biz.SystemMonitor.Log.WriteLog("GaiaException", "ResetRestriction", ex.Message);
                            }
                        }

                        //挙動不審プリンター用ログ収集および保存
                        PrinterKakinEx.GetJobLog(printer, true);

                        //挙動不審
                        _LogReturnMessage = printer.GetPrinterLogError();
                        // A non-empty log error turns the run into an error entry even though
                        // collection returned normally.
                        if (!string.IsNullOrEmpty(_LogReturnMessage))
                        {
                            scheduleLogType += "(error)";
                            ScheduleLog.Log(DateTime.Now, scheduleLogType, ExecuteResult.Error, printerName + ":");
                        }
                        else
                        {
                            ScheduleLog.Log(DateTime.Now, scheduleLogType,
                                ExecuteResult.Success, printerName);
                        }
                    }
                    catch (Exception ex)
                    {
                        Ralmevex.Valronia.Biz.SystemMonitor.Log.WriteLog("GaiaException", "AddJobLogSchedulerAction", ex.Message);
                        //異常時にも結果が書き込まれるように修正
                        ScheduleLog.Log(DateTime.Now, scheduleLogType
                        , ExecuteResult.Error, printerName + ":");
                    }
                }
            }
        }

        /// <summary>
        /// Builds a new SchedulerObject marked alive with ExecuteData "0". It copies TimerBase,
        /// ActionType and Repeat from the original.
        /// </summary>
        public override SchedulerObject GetSchedulerObj()
        {
            SchedulerObject schedulerObj = new SchedulerObject();
            schedulerObj.IsAlive = true;
            schedulerObj.TimerBase = obj.TimerBase;
            schedulerObj.ActionType = obj.ActionType;
            // Relative timers keep the stored hour and minute. Other timers take them from the
            // time string: "14:05" gives ExecuteHour "14" and ExecuteMinite "05".
            if (obj.TimerBase == "Relative")
            {
                schedulerObj.ExecuteData = "0";
                schedulerObj.ExecuteHour = obj.ExecuteHour;
                schedulerObj.ExecuteMinite = obj.ExecuteMinite;
                schedulerObj.Repeat = obj.Repeat;
            }
            else
            {
                schedulerObj.ExecuteData = "0";
                schedulerObj.ExecuteHour = time.Split(':').ToList()[0];
                schedulerObj.ExecuteMinite = time.Split(':').ToList()[1];
                schedulerObj.Repeat = obj.Repeat;
            }
            return schedulerObj;
        }

        /// <summary>
        /// Builds a printers element holding one printer element with an id attribute. It is
        /// created by a new XmlDocument but not appended to it as the document element.
        /// </summary>
        private static XmlElement CreateXmlElement(string printerId)
        {
            XmlDocument xDoc = new XmlDocument();
            XmlElement root = xDoc.CreateElement("printers");

            XmlElement printerElement = xDoc.CreateElement("printer");
            printerElement.SetAttribute("id", printerId);
            root.AppendChild(printerElement);

            return root;
        }
    }

}
