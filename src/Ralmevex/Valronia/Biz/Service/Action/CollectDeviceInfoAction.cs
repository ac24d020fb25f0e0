/*
 * Refreshes the collected device information for one printer, one printer group or all printers,
 * chosen by the prefixed search key given at construction.
 */
using System;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Collect;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class CollectDeviceInfoAction : Action
    {
        private readonly string searchKey;
        private static string GROUPMARK = "G_";
        private static string PRINTERMARK = "P_";

        public CollectDeviceInfoAction(string searchKey)
        {
            this.searchKey = searchKey;
        }

        /// <summary>
        /// A searchKey of P_12 refreshes printer 12, G_3 refreshes group 3, and any other key
        /// refreshes all printers. A non-numeric suffix such as P_x, or an id with no printer or
        /// group, does nothing. Every exception is swallowed, and no result is set.
        /// </summary>
        public override void DoExecute(Action act)
        {
            try
            {
                IPrinterComponent printerCtrl = PrinterFactory.GetInstance().GetComponent();
                // The same variable also receives the group id parsed below.
                int printerid = -1;
                if (searchKey.StartsWith(PRINTERMARK))
                {
                    if (int.TryParse(searchKey.Substring(PRINTERMARK.Length), out printerid))
                    {
                        IPrinter printer = printerCtrl.GetPrinter(printerid);
                        if (printer != null)
                        {
                            printer.Refresh();
                        }
                    }
                }
                else if (searchKey.StartsWith(GROUPMARK))
                {
                    if (int.TryParse(searchKey.Substring(GROUPMARK.Length), out printerid))
                    {
                        IPrinterGroup group = printerCtrl.GetPrinterGroup(printerid);
                        if (group != null)
                        {
                            group.Refresh();
                        }
                    }
                }
                else
                {
                    var result = printerCtrl.GetAllPrinters();
                    result.Refresh();
                }
            }
            catch
            { }
        }
    }
}
