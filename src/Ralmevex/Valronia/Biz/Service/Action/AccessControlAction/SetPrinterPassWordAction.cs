/*
 * Sets one printer's "WebPassword" basic property and reports true or false on the passed-in
 * action, not on this one. A null or empty printer ID reports false without looking up any
 * printer.
 */
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Service.Action.AccessControlAction
{
    public class SetPrinterPassWordAction : Action
    {
        private readonly string printerID;
        private readonly string passWord;

        public SetPrinterPassWordAction(string printerID, string passWord)
        {
            this.printerID = printerID;
            this.passWord = passWord;
        }

        #region Action implementation
        public override void DoExecute(Action act)
        {
            var printerFac = PrinterFactory.GetInstance();
            var printerCom = printerFac.GetComponent();

            if (string.IsNullOrEmpty(printerID))
            {
                act.SetResult(false);
                return;
            }
            // printerID must parse as an int, otherwise FormatException is thrown. true is set
            // only after SetBasicProperty returns.
            var printer = printerCom.GetPrinter(int.Parse(printerID));
            printer.SetBasicProperty("WebPassword", passWord);
            act.SetResult(true);
        }
        #endregion
    }
}
