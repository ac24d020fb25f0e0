/*
 * Discovers printers over the network, local USB or both, as chosen by the usb type, and registers
 * them with access control in batches. For each printer it builds a printer element with its id
 * and five empty child elements, and passes batches of up to 100 to Syncronize. It then puts every
 * discovered printer ID into the condition dictionary (plus user and lang when a dic was given).
 * It hands that dictionary to ExecuteAggregateAction, which sets the result on act. Build or sync
 * failures are only logged, so the aggregate step always runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Data;

using Ralmevex.Valronia.Biz.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System.Globalization;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    using Log = Ralmevex.Valronia.Biz.SystemMonitor.Log;
	public class DiscoveryListAction : Action
	{
		private readonly List<string> _searchList;
		private readonly List<string> _excludeList;
		private readonly List<string> _typeName;
		/// <summary>
		/// Selects the discovery route, compared case-insensitively: "false" is network only,
		/// "true" is local USB only, "all" is both, and any other value yields an empty printer
		/// list.
		/// </summary>
		private readonly string _usbType;

        /// <summary>
        /// Source of the "user" and "language" values; only the second constructor sets it.
        /// </summary>
        private readonly Dictionary<string, string> dic;
        readonly string sessionID;
		/// <summary>
		/// Not readonly because DoExecute creates it when null and adds entries to it; the caller's
		/// dictionary object is stored, so those additions are visible to the caller too.
		/// </summary>
		private Dictionary<string, List<string>> _condition;

		/// <summary>
		/// Leaves dic null, so DoExecute adds no user or lang conditions.
		/// </summary>
		public DiscoveryListAction(List<string> searchList, List<string> excludeList, List<string> name, string usbType, Dictionary<string, List<string>> condition , string sessionID)
		{
			_searchList = searchList;	_excludeList = excludeList;	_typeName = name;	_usbType = usbType;  this.sessionID = sessionID;  _condition = condition;    
		}

        public DiscoveryListAction(List<string> searchList, List<string> excludeList, List<string> name, string usbType, Dictionary<string, List<string>> condition, string sessionID, Dictionary<string, string> dic)
        {
            _searchList = searchList; _excludeList = excludeList; _typeName = name; _usbType = usbType; this.sessionID = sessionID; _condition = condition; this.dic = dic;
        }

		public override void DoExecute(Action act)
		{
            IPrinterComponent printerComp = PrinterFactory.GetInstance().GetComponent();
			List<IPrinter> printerList;

                switch (_usbType.ToLowerInvariant())
                {
                    case "false":
                        //ネットワーク経由のディスカバリ
                        printerList = printerComp.DiscoveryPlural(_searchList, _excludeList, _typeName);
                        break;
                    case "true":
                        //ローカルポートUSB経由のディスカバリ
                        printerList = printerComp.DiscoveryLocal();
                        break;
                    case "all":
                        //ネットワーク経由のとローカルポートUSB経由のディスカバリ
                        printerList = printerComp.DiscoveryPlural(_searchList, _excludeList, _typeName);
						//ローカルポートUSB経由は条件からプリンタを探さない
						printerList.AddRange(printerComp.DiscoveryLocal());
                        break;
                    default:
                        //プリンタデータを空にしておく
                    printerList = new List<IPrinter>();
                    break;
                }

                // The dic key "language" is stored under the condition key "lang"; both values
                // come from GetDictionaryValueByKey.
                if (dic != null)
                {
                    if (_condition == null)
                    {
                        _condition = new Dictionary<string, List<string>>();
                    }
                    // Add requires that the condition holds no user or lang key yet; an existing
                    // one makes it throw before the try block is reached.
                    _condition.Add("user", new List<string>() { GetDictionaryValueByKey(dic, "user") });
                    _condition.Add("lang", new List<string>() { GetDictionaryValueByKey(dic, "language") });
                }
            

            //Printersエレメントドキュメント作成
            try
            {
                XmlDocument docPrinters = new XmlDocument();
                XmlElement printers = Tools.ParseToElement("printers", null, docPrinters);
                //プリンタデータが0件でなければ
                if (printerList.Count != 0)
                {
                    // i counts the printers added since the last Syncronize call, not the overall
                    // position in printerList.
                    int i = 0;
                    IAccessControlComponent accessController = AccessControlFactory.GetInstance().GetComponent();
                    WriteDebugLog("discovery", "DiscoveryListAction::Syncronize-->Start", "printerList.Count=" + printerList.Count);
                    foreach (IPrinter printer in printerList)
                    {
                        //ディスカバリ情報
                        string elementName = "printer";
                        Dictionary<string, string> attrItems = new Dictionary<string, string>();
                        attrItems.Add("id", printer.GetPrinterID().ToString(CultureInfo.InvariantCulture));
                        // Each printer element carries its id as an invariant-culture string and
                        // gets five empty child elements named after access-control settings.
                        XmlElement outputPrinter = Tools.ParseToElement(elementName, null, attrItems, docPrinters);
                        printers.AppendChild(outputPrinter);
                        i++;
                        outputPrinter.AppendChild(Tools.ParseToElement("jobaccountmode", null, docPrinters));
                        outputPrinter.AppendChild(Tools.ParseToElement("panelaccesscontrol", null, docPrinters));
                        outputPrinter.AppendChild(Tools.ParseToElement("panelauthmethod", null, docPrinters));
                        outputPrinter.AppendChild(Tools.ParseToElement("transmitcardtable", null, docPrinters));
                        outputPrinter.AppendChild(Tools.ParseToElement("cardsecondauthable", null, docPrinters));
                        //プリンタが100件になったら同期
                        if (i == 100)
                        {
                            // Batches of 100: for 250 printers, Syncronize runs with 100, then
                            // 100, then the remaining 50 in the call after the loop.
                            accessController.Syncronize(printers, false);
                            i = 0;
                            // RemoveAll empties the reused printers element so the next batch
                            // starts without the previous 100.
                            printers.RemoveAll();
                        }
                    }
                    //0件検索したプリンタがまだ残っています場合同期
                    if (i > 0)
                    {
                        accessController.Syncronize(printers, false);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure here is only logged. The aggregate step still receives all discovered
                // printer IDs, including ones from a batch that was never synchronized.
                WriteDebugLog("discovery", ex.Message, ex.StackTrace);
            }
            WriteDebugLog("discovery", "accessController.Syncronize end.............................", " ");
            // _condition is null here when the first constructor got null and no dic was given,
            // so an empty one is created; a second run replaces the PrinterID entry.
            if (_condition == null)
            {
                _condition = new Dictionary<string, List<string>>();
            }
            // PrinterID lists every discovered printer in discovery order; for "all", network
            // printers come before USB ones.
            _condition["PrinterID"] = printerList.Select(id => id.GetPrinterID().ToString(CultureInfo.InvariantCulture)).ToList();
            // This action sets no result itself; the aggregate action, given "Discovery", the
            // conditions and "Table", fills act's result.
            ExecuteAggregateAction actStatus = new ExecuteAggregateAction("Discovery", _condition, "Table", sessionID);
            actStatus.DoExecute(act);
            WriteDebugLog("discovery", "ExecuteAggregateAction end.............................", " ");
		}
        /// <summary>
        /// Writes through the system monitor. If that throws, it falls back to Log.WriteLog: first
        /// the exception message with an empty action, then the original entry. Errors from the
        /// fallback are swallowed, so logging never throws to the caller.
        /// </summary>
        private void WriteDebugLog(string logFileName, string action, string logMessage)
        {
            try
            {
                SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemMonitor().WriteLog(logFileName, action, logMessage);
            }
            catch (Exception ex)
            {
                try
                {
                    Log.WriteLog(logFileName, "", ex.Message);
                    Log.WriteLog(logFileName, action, logMessage);
                }
                catch (Exception ex1)
                {

                }
            }
        }
	}
}
