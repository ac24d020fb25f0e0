/*
 * Replaces the whole printer membership of one group with a given list of printer IDs. Every
 * current member is removed, each listed printer is added, and the group is saved. The group is
 * then read again by ID and set as the action's result.
 */
using Ralmevex.Valronia.Biz.Common.Printer;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    [Serializable]
    public class AddPrinterToPrinterGroupAction : Ralmevex.Valronia.Biz.Service.Action.Action
    {
        public AddPrinterToPrinterGroupAction(int gGroupId, List<int> pidList)
        {
            this.gGroupId = gGroupId;
            this.pidList = pidList;
        }

        public override void DoExecute(Ralmevex.Valronia.Biz.Service.Action.Action act)
        {
            IPrinterComponent printerComponent = PrinterFactory.GetInstance().GetComponent();
            IPrinterGroup printgroup = printerComponent.GetPrinterGroup(gGroupId);
            List<IPrinter> printerList = printgroup.GetPrinters();

            // IDs are copied into a separate list first, so the removal loop does not walk the
            // sequence from GetPrinters while members are being deleted.
            List<int> printerIdList = printerList.Select(printer => printer.GetPrinterID()).ToList<int>();

            foreach (int pid in printerIdList)
            {
                printgroup.DeletePrinter(printerComponent.GetPrinter(pid));
            }

            // A null pidList throws here, after the old members are already removed but before
            // Save runs.
            foreach (int printid in pidList)
            {
                printgroup.AddPrinter(printerComponent.GetPrinter(printid));
            }
            printgroup.Save();//Import to DB
            act.SetResult(printerComponent.GetPrinterGroup(gGroupId));
        }

        private readonly int gGroupId;

        private readonly List<int> pidList;
    }
}
