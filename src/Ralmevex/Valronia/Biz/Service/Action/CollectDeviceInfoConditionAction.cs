/*
 * Refreshes device information for one printer, one printer group or all printers, and picks which
 * property set to refresh from a condition string. DoExecute maps the condition to a property name
 * and passes it to Resfresh. Resfresh chooses the target from the search key prefix and calls
 * either the full Refresh or the property-specific one. No result is set on the action, and
 * failures inside the refresh are only logged.
 */
using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    using Log = Ralmevex.Valronia.Biz.SystemMonitor.Log;
    public class CollectDeviceInfoConditionAction : Action
    {
        /// <summary>
        /// A key such as "G_3" targets group 3 and "P_12" targets printer 12; any other key targets
        /// all printers.
        /// </summary>
        private const string GROUPMARK = "G_";
        private const string PRINTERMARK = "P_";
        private readonly string _searchKey;
        private readonly string _condition;
        private string _propertyInfo;

        public CollectDeviceInfoConditionAction(string searchKey, string condition)
        {
            _searchKey = searchKey;
            _condition = condition;
        }

        public override void DoExecute(Action act)
        {
            // The three report conditions map to an empty name, which means a full refresh. An
            // unmatched condition leaves _propertyInfo unchanged; it is null before the first run,
            // so that also gives a full refresh.
            switch (_condition)
            {
                case "amountInfoReport":
                case "evaticReport":
                case "devoiceinfo": _propertyInfo = "";
                    break;
                case "pagecount": _propertyInfo = "PageCount";
                    break;
                case "consumables": _propertyInfo = "Supply";
                    break;
                case "statuslog": _propertyInfo = "Status";
                    break;
            }
            Resfresh(_propertyInfo);
        }

        private void Resfresh(string propertyInfo)
        {
            IPrinterComponent printComp = PrinterFactory.GetInstance().GetComponent();
            try
            {
                // The printer prefix is tested before the group prefix. A suffix that isn't an
                // integer, or an ID with no printer or group behind it, ends the call without
                // logging.
                if (_searchKey.StartsWith(PRINTERMARK))
                {
                    int printerId;
                    if (!int.TryParse(_searchKey.Substring(PRINTERMARK.Length), out printerId))
                        return;
                    IPrinter dirPrinter = printComp.GetPrinter(printerId);
                    if (dirPrinter == null)
                        return;

                    if (string.IsNullOrEmpty(propertyInfo))
                        dirPrinter.Refresh();
                    else
                        dirPrinter.Refresh(propertyInfo);
                }
                else if (_searchKey.StartsWith(GROUPMARK))
                {
                    int printerId;
                    if (!int.TryParse(_searchKey.Substring(GROUPMARK.Length), out printerId))
                        return;
                    IPrinterGroup dirGroup = printComp.GetPrinterGroup(printerId);
                    if (dirGroup == null)
                        return;
                    if (string.IsNullOrEmpty(propertyInfo))
                        dirGroup.Refresh();
                    else dirGroup.Refresh(propertyInfo);
                }
                else
                {
                    if (string.IsNullOrEmpty(propertyInfo))
                        printComp.GetAllPrinters().Refresh();
                    else
                        printComp.GetAllPrinters().Refresh(propertyInfo);
                }
            }
            catch (System.Exception ex)
            {
                // Only the exception message is logged and the exception is not rethrown. Errors
                // while getting the component happen before the try and still propagate.
                Log.GetLogger().Write(ex.Message);
            }
        }
    }
}
