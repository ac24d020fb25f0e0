/*
 * Runs a printer discovery over either an IP list or an IP range, registers newly found printers
 * with access control, then builds the discovery table for the session. Collection is delegated to
 * DiscoveryCollectAction, which leaves its collected data on the passed act. The new printers are
 * read from there before an aggregate action runs on the same act.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.Collect;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class DiscoveryAction : Action
    {
        private List<string> ipList;

        private String fromIP;

        private String toIP;

        private CollectType collectType;

        private string sessionID;

        /// <summary>
        /// Each constructor sets only one address form; the other stays null when it is passed on
        /// to DiscoveryCollectAction.
        /// </summary>
        public DiscoveryAction(CollectType collectType, List<string> ipList, string sessionID)
        {
            this.collectType = collectType;
            this.ipList = ipList;
            this.sessionID = sessionID;
        }

        public DiscoveryAction(CollectType collectType, string fromIP, string toIP, string sessionID)
        {
            this.collectType = collectType;
            this.fromIP = fromIP;
            this.toIP = toIP;
            this.sessionID = sessionID;
        }
        public override void DoExecute(Action act)
        {
            DiscoveryCollectAction dca = new DiscoveryCollectAction(collectType, ipList, fromIP, toIP);

            dca.DoExecute(act);

            List<IPrinter> newAddedPrinterList = act.GetResult<ICollectData>().GetPrinterCollectedData();

            if (newAddedPrinterList.Count != 0)
            {               
                // Builds one printers element with a printer child per new printer. Each child
                // carries its ID as an id attribute and an empty jobaccountmode element, and the
                // whole element is passed to Syncronize with false.
                XmlDocument document = new XmlDocument();
                XmlElement printersElement = Tools.ParseToElement("printers", null, document);
                foreach (IPrinter printer in newAddedPrinterList)
                {
                    String printerTagName = "printer";

                    Dictionary<String, String> attrs = new Dictionary<string, string>();

                    attrs.Add("id", printer.GetPrinterID().ToString(CultureInfo.InvariantCulture));

                    XmlElement printerElement = Tools.ParseToElement(printerTagName, null, attrs, document);

                    printersElement.AppendChild(printerElement);

                    printerElement.AppendChild(Tools.ParseToElement("jobaccountmode", null, document));
                }

                IAccessControlComponent acComponent = AccessControlFactory.GetInstance().GetComponent();
                acComponent.Syncronize(printersElement, false);
            }

            // Runs even when nothing new was found, in which case the PrinterID list is empty. IDs
            // use the invariant culture, matching the id attributes above.
            ExecuteAggregateAction eAction = new ExecuteAggregateAction("Discovery",
            (new Dictionary<string, List<string>> { { "PrinterID", newAddedPrinterList.Select(id => id.GetPrinterID().ToString(CultureInfo.InvariantCulture)).ToList() } }),
                "Table",
            sessionID);

            eAction.DoExecute(act);
        }
    }
}
