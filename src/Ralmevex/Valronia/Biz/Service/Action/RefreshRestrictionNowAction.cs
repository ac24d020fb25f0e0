/*
 * Resynchronises one printer's access restrictions through the access-control component and
 * reports success or failure on the action passed in. DoExecute builds a printers/printer XML
 * request, and which child elements it asks for depends on the printer's open API mode. It then
 * reads the printer's resetrestriction setting. When that setting is "1", it first resets
 * restrictions and only synchronises if the reset reply reports success, clearing the flag before
 * it does so. Otherwise it synchronises straight away. An exception anywhere in the reset or sync
 * sets the result to false.
 */
using System;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.Printer;
using System.Globalization;
using System.Xml;
using System.Collections.Generic;
namespace Ralmevex.Valronia.Biz.Service.Action {
    public class RefreshRestrictionNowAction : Action {
        /// <summary>
        /// Printer id from the constructor, used for the id attribute and for both the printer
        /// lookup and the reset call.
        /// </summary>
        private int pid;

        public RefreshRestrictionNowAction(int pid) {
            this.pid = pid;
        }

        /// <summary>
        /// The outcome goes to act, not to this instance, and it is true unless the reset or sync
        /// path throws. A reset reply without the success text therefore also gives true, with no
        /// sync run.
        /// </summary>
        public override  void DoExecute(Action act) {
            bool resultFlag=true;
            IAccessControlComponent accessControlComponent = AccessControlFactory.GetInstance().GetComponent();
            CreateXmlElement (pid.ToString());
            XmlDocument doc=new XmlDocument();

            // The root of the sync request, and the printer element below is its only child. The
            // id is formatted with the invariant culture so the attribute text does not depend on
            // the current culture.
            XmlElement printers=Common.Tools.ParseToElement("printers",null,doc) ;
            string str="printer";
            XmlElement printer = Common.Tools.ParseToElement(str, null, new Dictionary<string, string> {
                    { "id", pid.ToString(CultureInfo.InvariantCulture) }}, doc);
            printers.AppendChild(printer);

            IPrinterComponent printerComponent = PrinterFactory.GetInstance().GetComponent();
            IPrinter printerObj = printerComponent.GetPrinter(pid);
            // STANDARD mode also asks for localusers, localgroups, guestenable, roles,
            // ldapauthsetup and supportedpermissions. Any other mode value asks for pins, logins
            // and namepasswords instead. Both branches share users, usergroups, applications,
            // documents, hosts, namepins and the print, panel, mode and card elements.
            if (PrinterEx.GetOpenAPIMode(printerObj) == "STANDARD") {
                printer.AppendChild(Common.Tools.ParseToElement("users", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("usergroups", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("applications", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("documents", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("hosts", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("namepins", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("printcontrol", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("printpolicy", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("panelaccesscontrol", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("panelauthmethod", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("accesscontrolmode", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("jobaccountmode", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("logfullmode", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("transmitcardtable", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("cardsecondauthable", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("localusers", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("localgroups", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("guestenable", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("roles", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("ldapauthsetup", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("supportedpermissions", null, doc));
            } else {
                printer.AppendChild(Common.Tools.ParseToElement("users", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("usergroups", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("pins", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("logins", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("applications", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("documents", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("hosts", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("namepins", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("printcontrol", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("printpolicy", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("panelaccesscontrol", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("panelauthmethod", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("accesscontrolmode", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("jobaccountmode", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("logfullmode", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("transmitcardtable", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("cardsecondauthable", null, doc));
                printer.AppendChild(Common.Tools.ParseToElement("namepasswords", null, doc));
            }

            //Get the printer's resetrestriction status to know if the preference is sent to printer
            string resetRestrictionFlagTemp;
            // The value is compared inside the try below, so if this call returns null the Equals
            // call throws there and the result becomes false.
            resetRestrictionFlagTemp = PrinterEx.GetPrinterSetting(printerObj, "resetrestriction");
            try {
                if (resetRestrictionFlagTemp.Equals("1")) { 
                    //Get result from printer
                    XmlElement userAccessControlResponse = accessControlComponent.ResetRestriction(pid);
                    // Sync runs only when the reply's inner text contains this exact literal. The
                    // flag is set to 0 before syncing, so a sync that then fails still leaves it
                    // at 0.
                    if (userAccessControlResponse.InnerText.Contains("SUCEEDEDSUCEEDED")) {
                            //Update restriction flag to 0 for next sync
                            PrinterEx.SetPrinterSetting(printerObj, "resetrestriction", "0");
                            // Both paths pass the same printers root with true as the second
                            // argument.
                            accessControlComponent.Syncronize (printers, true);

                        } 
                }else {
                        accessControlComponent.Syncronize (printers, true);
                 }
            } catch (Exception) {
                resultFlag = false;
            }

            act.SetResult(resultFlag);
        }


        /// <summary>
        /// Builds a printers element with one printer child whose id attribute is the given text,
        /// inside its own new document.
        /// </summary>
        private static XmlElement CreateXmlElement(string printerId) {
            XmlDocument doc = new XmlDocument();

            XmlElement printers = doc.CreateElement("printers");
            XmlElement printer = doc.CreateElement("printer");

            printer.SetAttribute("id", printerId);
            printers.AppendChild(printer);

            return printers;
        }
    }
}
