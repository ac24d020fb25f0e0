/*
 * Pushes a printer group's access-control settings to its devices and turns the per-printer
 * replies into a PrinterAccessControlResult set as the calling action's result. The constructor
 * decrypts the device password held in the model. DoExecute serializes the model in the form that
 * matches the group's mode, sends it through SetRestriction, and walks the returned printer
 * elements, keeping or dropping each child entry by its exception code. Printers whose
 * device-password step hit a connection error can be forced out of job accounting. When the
 * request asked for a card table transfer, GetTransmitCardTable adds the failed transfers, keyed
 * by printer.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Ralmevex.Valronia.Biz.Models;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Service.Action.AccessControlAction
{
    public class PrinterGroupAccessControlAction : Action
    {
        private string sessionId;
        private readonly PrinterAccessControlModel printerGroupAccessModel;

        public PrinterGroupAccessControlAction(PrinterAccessControlModel model, string sessionId)
        {
            this.sessionId = sessionId;
            printerGroupAccessModel = model;
            // The model passed in is changed in place: after construction its DevicePassword holds
            // the output of DecryptedPasswordData instead of the value it arrived with.
            printerGroupAccessModel.DevicePassword = DecryptedPasswordData(model.DevicePassword);
        }
        public override void DoExecute(Action act)
        {
            int id = 0;
            // A missing or non-numeric ObjectID leaves id at 0, and the group lookup is then made
            // with 0.
            int.TryParse(printerGroupAccessModel.ObjectID, out id);
             IPrinterComponent printerComp = PrinterFactory.GetInstance().GetComponent();
							IPrinterGroup printerGroup = printerComp.GetPrinterGroup(id);
			// Only the exact string "STANDARD" selects the OpenAPI standard serialization; any
			// other mode, including null, falls through to ToXmlElement.
			string printerGroupModelProjectNo = GetPrinterGroupAccessControlAction.GetPrintGroupMode(printerGroup);
				XmlElement printergroup;
                if(printerGroupModelProjectNo == "STANDARD")
				{
					printergroup = printerGroupAccessModel.ToXmlElementOpenAPIStandard();
				}
				else
				{
					printergroup = printerGroupAccessModel.ToXmlElement();
				}

            IAccessControlComponent accessControlComp =AccessControlFactory.GetInstance().GetComponent();
            // The useGroupPasswordFlag node is taken out of the request before it reaches
            // SetRestriction; the XPath is relative to the printergroup element.
            XmlNode nodePasswordFlag =printergroup.SelectSingleNode("printergroup/useGroupPasswordFlag");
            nodePasswordFlag.ParentNode.RemoveChild(nodePasswordFlag);

            // The reply is read as one element per printer with an id attribute, optionally
            // followed by a printergroup element, where reading stops.
            XmlElement result = accessControlComp.SetRestriction(printergroup);                       

            PrinterAccessControlResult model = new PrinterAccessControlResult();
            model.PrinterGroupID = printerGroupAccessModel.ObjectID;
            model.UserAccessControlResults = new List<UserAccessControlResult>();
            model.AccessControlResults = new List<AccessControlResult>();
            model.PrinterAccessResultList = new List<PrinterAccessControlResult>();
            // Each printer gets its own PrinterAccessControlResult in PrinterAccessResultList; the
            // group-level lists on model are created empty and are not filled here.
            foreach (XmlNode xnode in result.ChildNodes)
            {
                //Printers
                if (xnode.Attributes == null)
                    continue;
                // Nodes without attributes, such as text nodes, are skipped above; the first
                // printergroup element ends the loop, so no printer elements after it are read.
                if (xnode.Name.ToLowerInvariant() == "printergroup")
                {
                    break;
                }
                PrinterAccessControlResult printerResult = new PrinterAccessControlResult();
                printerResult.PrinterID = xnode.Attributes["id"].Value;
                printerResult.UserAccessControlResults = new List<UserAccessControlResult>();
                printerResult.AccessControlResults = new List<AccessControlResult>();
                // The foreach casts every child to XmlElement, so each child node of a printer
                // element is treated as an element.
                foreach (XmlElement element in xnode.ChildNodes)
                {
                    // The default JA_NOTREGIST stays in place for an element with no child account
                    // elements. With several children, only the last child's exception_pin_add
                    // counts, and a child without that attribute yields an empty string.
                    var userException = "JA_NOTREGIST";
                    var userId = element.Attributes["id"] == null ? string.Empty : element.Attributes["id"].Value;
                    if (element.Name.ToLowerInvariant() == "user")
                    {
                        foreach (XmlElement accountElement in element.ChildNodes)
                        {
                            userException = accountElement.Attributes["exception_pin_add"] == null ? string.Empty : accountElement.Attributes["exception_pin_add"].Value;
                        }
                        // A user entry is dropped only when both conditions hold: its last account
                        // child reported JA_INTERNALERR and its id is "0". Every other user entry
                        // is parsed and kept.
                        if (userException == "JA_INTERNALERR" && userId == "0")
                        {

                        }
                        else
                        {
                            AccessControlResult accitem = element.ParseToAccessControlResult();
                            printerResult.AccessControlResults.Add(accitem);
                        }
                    }
                    else if (element.Name.ToLowerInvariant() == "result")
                    {
                        // A result element is kept when it comes from AgentPrinter or when it
                        // reports a connection error; one that passes both tests is added twice.
                        if (element.GetAttribute("process") == "AgentPrinter")
                        {
                            AccessControlResult acc = element.ParseToAccessControlResult();
                            printerResult.AccessControlResults.Add(acc);
                        }
                        //芋づる(WSConnectErr,ConnectErr) 
                        if (element.Attributes["exception"] != null)
                        {
                            if (element.Attributes["exception"].Value == "JA_WSCONNECTERR" || element.Attributes["exception"].Value == "JA_CONNECTERR")
                            {
                                AccessControlResult ac = element.ParseToAccessControlResult();
                                printerResult.AccessControlResults.Add(ac);
                            }
                        }
                    }
                    else
                    {
                        foreach (XmlElement accountElement in element.ChildNodes)
                        {
                            userException = accountElement.Attributes["exception_pin_add"] == null ? string.Empty : accountElement.Attributes["exception_pin_add"].Value;
                        }
                        // Entries with id 1879048192 or 1879048194 are dropped when the exception
                        // is JA_NOTREGIST. This includes entries with no account children, since
                        // the default stays in place. For example, id 1879048194 with an empty
                        // exception_pin_add is kept.
                        if ((userException == "JA_NOTREGIST" && userId == "1879048192")
                            ||(userException == "JA_NOTREGIST" && userId == "1879048194"))
                        {

                        }
                        else
                        {
                            AccessControlResult accountModel = element.ParseToAccessControlResult();
                            printerResult.AccessControlResults.Add(accountModel);
                        }
                    }


                }

                string devicepasswordException = "";

                // Only the first devicepassword entry counts; if there is none, the exception
                // stays empty and no forcing happens.
                foreach (AccessControlResult accessResult in printerResult.AccessControlResults)
                {
                    if (accessResult.ItemType == "devicepassword")
                    {
                        devicepasswordException = accessResult.Result;
                        break;
                    }
                }
                // A connection error on the device-password step, with JobAccountOffFlag set on
                // the request, forces job accounting off for that printer; int.Parse throws if the
                // printer id is not numeric.
                if (devicepasswordException == "JA_WSCONNECTERR" || devicepasswordException == "JA_CONNECTERR")
                {
                    if (printerGroupAccessModel.JobAccountOffFlag)
                    {
                        accessControlComp.SetJobAccountOffByForce(int.Parse(printerResult.PrinterID));
                    }
                }

                model.PrinterAccessResultList.Add(printerResult);
            }

            // The flat printer list is also reshaped by ParseToDataTable, with the "printergroup"
            // argument, into a nested string dictionary.
            Dictionary<string, Dictionary<string, string>> resultTable = model.PrinterAccessResultList.ParseToDataTable("printergroup");
            model.AccessControlResultTable = resultTable;

            //For TransmitCardTable
            XmlNode transmitCardTableNode = printergroup.SelectSingleNode(@"/printergroup/transmitcardtable");
            // The switch is read from the request XML sent to SetRestriction, not from the reply.
            // Only the exact text "ON" triggers collecting card table failures. Because the path
            // is absolute, it is evaluated from the document root.
            if (transmitCardTableNode != null && transmitCardTableNode.InnerText == "ON")
            {
                model.TransmitCardTable = GetTransmitCardTable(result);
            }
            // The result is set even when some printers reported errors; those errors travel
            // inside the result lists rather than as exceptions.
            act.SetResult(model);
            
        }
        /// <summary>
        /// Collects card table transfers that failed, keyed by the printer's IP and discovery name,
        /// with the failure code as the value; results whose text is not in the failure list are
        /// left out.
        /// </summary>
        public Dictionary<string, string> GetTransmitCardTable(XmlElement result)
        {
            Dictionary<string, string> transmitCardTableResults = new Dictionary<string, string>();
            // The absolute path is evaluated from the root of result's owner document, so it
            // matches only when that root element is printer.
            XmlNodeList userResultList = result.SelectNodes(@"/printer/transmitcardtable/result");
            // Only InnerText values in this list count as failures; the comparison is exact and
            // case-sensitive.
            var FailedResults = new string[] { "DISABLE_CREATE_CARDTABLE",
                                              "NOT_FOUND_CARDTABLE",  
                                              "OVERLAP_CARDID",   
                                              "EXCEED_MAX_NUM",  
                                              "FAILED",
												"DISABLE_JVM",
												"DISABLE_HDD"            
                                            }; 
            var failedResultsList = new List<string>(FailedResults);
            if (userResultList != null && userResultList.Count > 0)
            {
                foreach (XmlNode node in userResultList)
                {
                    var userResult = node.InnerText;
                    bool flag = false;
                    foreach (string item in failedResultsList)
                    {
                        if (item == userResult)
                        {
                            flag = true;
                            break;
                        }
                    }
                    if (flag)
                    {
                        //Printerエレメント
                        XmlNode printer = null;
                        // The owning printer sits two levels up (result, then transmitcardtable,
                        // then printer); if there is no parent, or no id attribute, the failure is
                        // skipped.
                        if (node.ParentNode != null)
                        {
                            //transmitcardtable
                            //printer
                            printer = node.ParentNode.ParentNode;
                        }
                        if (printer != null && printer.Attributes != null && printer.Attributes["id"] !=  null)
                        {
                            IPrinter printObj = PrinterFactory.GetInstance().GetComponent().GetPrinter(Convert.ToInt32(printer.Attributes["id"].Value));
                            // For a printer whose IP property is A and whose Discovery.Name is B,
                            // the key is "A_B".
                            string key = printObj.GetBasicProperty("IP") + "_" + printObj.GetProperty("Discovery.Name");
                            // Dictionary.Add throws ArgumentException when the same key comes up
                            // again, such as a second failed result under one printer, and that
                            // exception leaves this method.
                            transmitCardTableResults.Add(key,userResult);
                        }
                    }
                }            
            }
            return transmitCardTableResults;
        }
    }
}
