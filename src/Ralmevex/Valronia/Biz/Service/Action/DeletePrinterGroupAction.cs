/*
 * Deletes one printer group: it looks up the group by the id given at construction through the
 * printer component, calls Delete on it, and sets no result.
 */
using System;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Common;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class DeletePrinterGroupAction : Action
    {
        private readonly int gGroupID;

        public DeletePrinterGroupAction(int gGroupID)
        {
            this.gGroupID = gGroupID;
        }
        public override void DoExecute(Action act)
        {
            IPrinterComponent c = PrinterFactory.GetInstance().GetComponent();
            IPrinterGroup gp = c.GetPrinterGroup(this.gGroupID);
            gp.Delete();
        }
    }
}
