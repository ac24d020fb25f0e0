/*
 * Returns one printer when built with a non-negative id, otherwise the result of GetAllFxPrinters,
 * as the result of the given action; the parameterless constructor leaves the id at -1, which
 * selects the list.
 */
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    ///     获取FX打印机事件
    /// </summary>
    public class GetFxPrinterAction : Action
    {
        private readonly int printerID = -1;

        public GetFxPrinterAction(int printerId)
        {
            printerID = printerId;
        }

        public GetFxPrinterAction()
        {
        }

        public override void DoExecute(Action act)
        {
            IPrinterComponent printerComponent = PrinterFactory.GetInstance().GetComponent();
            switch (printerID >= 0 ? 1 : 0)
            {
                case 1:
                    act.SetResult(printerComponent.GetPrinter(printerID));
                    break;
                case 0:
                    act.SetResult(printerComponent.GetAllFxPrinters());
                    break;
            }
        }
    }
}
