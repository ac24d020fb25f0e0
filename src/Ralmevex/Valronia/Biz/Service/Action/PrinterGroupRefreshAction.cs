/*
 * Refreshes a printer group. It reloads the group from the printer component by the passed group's
 * ID and calls Refresh on that instance. It then fetches the group again by ID and returns that
 * copy.
 */
using System;

using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Setting;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class PrinterGroupRefreshAction : Action
    {
        private readonly IPrinterGroup gGroup;

        public PrinterGroupRefreshAction(IPrinterGroup gGroup)
        {
            this.gGroup = gGroup;
        }

        public override void DoExecute(Action act)
        {
            IPrinterComponent printerComponent = PrinterFactory.GetInstance().GetComponent();
            IPrinterGroup gGroup = printerComponent.GetPrinterGroup(this.gGroup.GetGroupId());
            gGroup.Refresh();
            act.SetResult(printerComponent.GetPrinterGroup(this.gGroup.GetGroupId()));
        }

    }
}
