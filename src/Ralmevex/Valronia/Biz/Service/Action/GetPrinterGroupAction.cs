/*
 * Sets printer groups from the printer component as the result on the passed action: one group
 * when built with an id, or the result of the parameterless GetPrinterGroup when built without
 * one.
 */
using System;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class GetPrinterGroupAction : Action
    {
        private readonly int printerGroupID = -1;

        public GetPrinterGroupAction(int id)
        {
            this.printerGroupID = id;
        }

        public GetPrinterGroupAction()
        {
        }

        public override void DoExecute(Action act)
        {
            IPrinterComponent comp = PrinterFactory.GetInstance().GetComponent();

            // The field defaults to -1, so the parameterless constructor selects case 0, and so
            // does a negative id such as -5; an id of 0 or more selects case 1, and the default
            // branch cannot be reached.
            switch (this.printerGroupID >= 0 ? 1 : 0)
            {
                case 1:
                    {
                        act.SetResult(comp.GetPrinterGroup(this.printerGroupID));
                        return;
                    }
                case 0:
                    {
                        act.SetResult(comp.GetPrinterGroup());
                        return;
                    }
                default:
                    {
                        return;
                    }
            }
        }
    }
}
