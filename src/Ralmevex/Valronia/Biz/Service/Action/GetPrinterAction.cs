/*
 * Returns either one printer by ID or the full printer list, chosen by whether an ID was given.
 */
using System;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class GetPrinterAction : Action
    {
        /// <summary>
        /// -1 means no ID; the parameterless constructor leaves it, any negative ID also selects
        /// the full list, and 0 selects a single printer.
        /// </summary>
        private readonly Int32 printerID = -1;

        public GetPrinterAction(Int32 printerId)
        {
            printerID = printerId;
        }

        public GetPrinterAction()
        {
        }

        public override void DoExecute(Ralmevex.Valronia.Biz.Service.Action.Action act)
        {
            IPrinterComponent comp = PrinterFactory.GetInstance().GetComponent();
            if (printerID >= 0)
                act.SetResult(comp.GetPrinter(printerID));
            else
                act.SetResult(comp.GetAllPrinters());
        }
    }
}
