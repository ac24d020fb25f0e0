/*
 * Looks up one printer by its ID and asks it to reboot through PrinterEx; no result is set.
 */
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class RebootPrinterAction : Action
    {
        private readonly string printerId;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="printerId"></param>
        public RebootPrinterAction(string printerId)
        {
            this.printerId = printerId;
        }

        /// <summary>
        /// execute Action
        /// </summary>
        /// <param name="act"></param>
        public override void DoExecute(Action act)
        {
            IPrinterComponent comp = PrinterFactory.GetInstance().GetComponent();
            // Convert.ToInt32 returns 0 for a null string and throws FormatException for
            // non-numeric text.
            IPrinter printer = comp.GetPrinter(System.Convert.ToInt32(this.printerId));
            PrinterEx.VelrotroSystemReboot(printer);
        }
    }
}
