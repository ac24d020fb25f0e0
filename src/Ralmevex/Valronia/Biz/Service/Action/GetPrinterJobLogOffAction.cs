/*
 * Resets access-control restrictions and fetches job logs either for every printer in a group or
 * for one printer, and writes each printer's outcome to ScheduleLog. In the group path, a first
 * pass resets each member and records in a map whether that step threw. The group's job logs are
 * then fetched in one call, and a second pass reads each member's log error and joins the error
 * texts. The single-printer path does the reset, the log fetch and the logging inside one try
 * block. A stored reset flag is cleared only when the access-control reply carries the success
 * marker.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// 获取Printer内Log全体
    /// </summary>
    public class GetPrinterJobLogOffAction : Action
    {
        private int pid;
        private string actionType;
        /// <summary>
        /// Holds the error text from the log fetch. The group path appends to it, and nothing in
        /// DoExecute clears it first.
        /// </summary>
        private string _LogReturnMessage;
        public GetPrinterJobLogOffAction(string actionType, int pid)
        {
            this.pid = pid;
            this.actionType = actionType;
        }

        /// <summary>
        /// pid is a group id or a printer id, depending on whether actionType contains "Group".
        /// </summary>
        public override void DoExecute(Action act)
        {
            var accessControl = AccessControlFactory.GetInstance().GetComponent();

            CreateXmlElement(this.pid.ToString());
            IPrinterComponent componet = PrinterFactory.GetInstance().GetComponent();
            // Case-sensitive substring test, so any action type containing "Group" takes the group
            // path.
            if (actionType.Contains("Group"))
            {
                var grp = componet.GetPrinterGroup(this.pid);
                var grps = grp.GetPrinters();
                var printLogsResults = new Dictionary<int, int>();
                // This group-level flag is read before the loop. Each member has its own flag of
                // the same name, read inside the loop.
                var restrictionSet = PrinterGroupEx.GetPrinterGroupSetting(grp, "resetrestriction");
                foreach (IPrinter pt in grps)
                {

                    try
                    {
                        var resetRestriction = PrinterEx.GetPrinterSetting(pt, "resetrestriction");
                        var kakinServerId = PrinterEx.GetKakinServerId(pt);
                        // The reset runs when no kakin server is set ("0"), or when one is set and
                        // the reset flag is "1".
                        if (kakinServerId == "0" || (kakinServerId != "0" && resetRestriction.Equals("1")))
                        {
                            // The restriction reset is sent with each member printer's own id.
                            var result1 = accessControl.ResetRestriction(pt.GetPrinterID());
                            // Success is found by a substring match on the reply's text.
                            if (result1.InnerText.Contains("SUCEEDEDSUCEEDED"))
                            {
                                PrinterEx.SetPrinterSetting(pt, "resetrestriction", "0");
                            }
                        }
                        // 0 marks a member whose reset step did not throw; 1 marks one that did.
                        // The later success log reads this flag.
                        printLogsResults.Add(pt.GetPrinterID(), 0); 
                    }
                    catch (Exception) 
                    {
                        printLogsResults.Add(pt.GetPrinterID(), 1);
                        // The label has the form GroupName(IP(ModelClass)) and matches the one
                        // built in the second pass.
                        var PrintLogErrors = "" + grp.GetGroupName() + "(" + pt.GetBasicProperty("IP") + "(" + pt.GetProperty("ModelClass") + ")) ";
                        ScheduleLog.Log(DateTime.Now, "AddJobLogSchedulerAction", ExecuteResult.Error, PrintLogErrors + ":");
                    }

                }

                // The group-level flag is cleared after all members, whatever each member's
                // outcome.
                if (restrictionSet.Equals("1"))
                {
                    PrinterGroupEx.SetPrinterGroupSetting(grp, "resetrestriction", "0");
                }

                // The job logs are fetched once for the whole group, after all resets. The outcome
                // for each member is then read back through GetPrinterLogError.
                PrinterKakinEx.GetAndSaveJobLog(grp);
                foreach (IPrinter pt in grps)
                {
                    var returnMessage = pt.GetPrinterLogError();
                    var showMessage = "" + grp.GetGroupName() + "(" + pt.GetBasicProperty("IP") + "(" + pt.GetProperty("ModelClass") + ")) ";
                    if (!string.IsNullOrEmpty(returnMessage))
                    {
                        if (string.IsNullOrEmpty(_LogReturnMessage))
                        {
                            _LogReturnMessage = returnMessage;
                        }
                        else
                        {
                            // Error texts from members are joined with commas in group order.
                            _LogReturnMessage = _LogReturnMessage + "," + returnMessage;
                        }
                        ScheduleLog.Log(DateTime.Now, "AddJobLogSchedulerAction(error)", ExecuteResult.Error, showMessage + ":");
                    }
                    else
                    {
                        var result = pt.GetPrinterID();
                        // A member whose reset step threw already has an error entry from the
                        // first loop. It gets no success entry here, even when its log fetch
                        // reported no error.
                        if (printLogsResults[result] != 1)
                        {
                            ScheduleLog.Log(DateTime.Now, "AddJobLogSchedulerAction", ExecuteResult.Success, showMessage);
                        }

                    }
                }
            }
            else
            {
                var pt = componet.GetPrinter(this.pid);
                // The label gains "(error)" when the log fetch reports an error, matching the
                // label used in the group path.
                var resulttype = "AddJobLogSchedulerAction";
                var showMessage = "" + pt.GetBasicProperty("IP") + "(" + pt.GetProperty("ModelClass") + ") ";
                var resetRestriction = PrinterEx.GetPrinterSetting(pt, "resetrestriction");


                try
                {
                    var kakinServerId = PrinterEx.GetKakinServerId(pt);
                    // Same condition as in the group path: reset when no kakin server is set, or
                    // when one is set and the flag is "1".
                    if (kakinServerId == "0" || (kakinServerId != "0" && resetRestriction.Equals("1")))
                    {
                        // Here the action's own pid is the printer id sent with the reset.
                        var result = accessControl.ResetRestriction(this.pid);
                        if (result.InnerText.Contains("SUCEEDEDSUCEEDED"))
                        {
                            PrinterEx.SetPrinterSetting(pt, "resetrestriction", "0");
                        }

                    }


                    PrinterKakinEx.GetJobLog(pt, true);
                    // In this path the field is overwritten with this single printer's error text,
                    // not appended to.
                    _LogReturnMessage = pt.GetPrinterLogError();

                    if (!string.IsNullOrEmpty(_LogReturnMessage))
                    {
                        resulttype = resulttype + "(error)";
                        ScheduleLog.Log(DateTime.Now, resulttype, ExecuteResult.Error, showMessage + ":");
                    }
                    else
                    {
                        ScheduleLog.Log(DateTime.Now, resulttype, ExecuteResult.Success, showMessage);
                    }
                }
                catch (Exception)
                {
                    // Any throw in the try, from the reset or from the log fetch, lands here. It
                    // is logged under the plain label, and _LogReturnMessage keeps whatever it
                    // held before.
                    ScheduleLog.Log(DateTime.Now, resulttype, ExecuteResult.Error, showMessage + ":");
                }
            }

            // The action always reports success; per-printer failures show only in ScheduleLog.
            act.SetResult(true);




        }
        /// <summary>
        /// Builds a "printers" element holding one "printer" child whose id attribute is the given
        /// text. The element is created by a new XmlDocument but is never appended to that
        /// document.
        /// </summary>
        private static XmlElement CreateXmlElement(string printerId)
        {
            var xmlDoc = new XmlDocument();
            var rootElement = xmlDoc.CreateElement("printers");
            var printerElement = xmlDoc.CreateElement("printer");
            printerElement.SetAttribute("id", printerId);
            rootElement.AppendChild(printerElement);
            return rootElement;
        }
    }
}
