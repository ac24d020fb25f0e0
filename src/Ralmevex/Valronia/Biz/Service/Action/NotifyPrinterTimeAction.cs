/*
 * Calls PrinterEx.SetRelativeTime on one printer, or on each printer of a group, depending on the
 * id's form, then reports success or failure through the action passed to DoExecute.
 */
using System;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class NotifyPrinterTimeAction : Action
    {
        private readonly string printerId;
        /// <summary>
        /// An id starting with this prefix names a group, and the rest must parse as an int; for
        /// example "g.12" selects group 12.
        /// </summary>
        private static string GROUPMARK = "g.";
        public NotifyPrinterTimeAction(string printerId)
		{
            this.printerId = printerId;
		}

        public override void DoExecute(Action act)
        {
            bool isSucceed = false;
            
            try
            {
                IPrinterComponent printerCom = PrinterFactory.GetInstance().GetComponent();
                if (printerId.StartsWith(GROUPMARK))
                {
                    IPrinterGroup printerGroup = printerCom.GetPrinterGroup(int.Parse(printerId.Substring(GROUPMARK.Length)));
                    foreach (IPrinter p in printerGroup.GetPrinters())
                    {
                        // Each group member is fetched again by its id through the component
                        // before its time is set.
                        var samePrinter = printerCom.GetPrinter(p.GetPrinterID());
                        PrinterEx.SetRelativeTime(samePrinter);
                    }
                }
                else
                {
                    var samePrinter = printerCom.GetPrinter(int.Parse(printerId));
                    PrinterEx.SetRelativeTime(samePrinter);
                }
                isSucceed = true;
            }
            catch
            {
                // Any exception, including an id that fails to parse, gives false instead of
                // propagating.
                isSucceed = false;
            }

            act.SetResult(isSucceed);
        }
    }
}
