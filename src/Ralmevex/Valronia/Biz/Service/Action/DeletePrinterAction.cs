/*
 * Looks up one printer by ID through the printer component and deletes it.
 */
using System;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class DeletePrinterAction : Action
    {
        private readonly Int32 printerID;

        public DeletePrinterAction(Int32 printerID)
        {
            this.printerID = printerID;
        }

        /// <summary>
        /// Sets no result on act; callers learn only whether it completed or an exception came out
        /// of GetPrinter or Delete.
        /// </summary>
        public override void DoExecute(Ralmevex.Valronia.Biz.Service.Action.Action act)
        {
            IPrinterComponent comp = PrinterFactory.GetInstance().GetComponent();
            IPrinter printer = comp.GetPrinter(printerID);
            printer.Delete();
        }
    }
}
