/*
 * Sets one property on a printer and saves the printer under a section taken from the key. A key
 * such as "Section.Name" saves section "Section", and a key with no dot saves "Basic"; in both
 * cases the printer becomes the result. A key with two or more dots gives a null result without
 * saving. An unknown printer ID returns with nothing set and no result assigned.
 */
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.Setting;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class SetPrinterPropertyAction : Action
    {
        private readonly int printerId;
        private readonly string key;
        private readonly string value;


        public SetPrinterPropertyAction(int printerId, string key, string value)
        {
            this.printerId = printerId;
            this.key = key;
            this.value = value;
        }

        public override void DoExecute(Action act)
        {
            IPrinterComponent component = PrinterFactory.GetInstance().GetComponent();
            IPrinter printer = component.GetPrinter(printerId);
            if (printer == null)
            {
                return;
            }
            // The property is set before the key is checked, so a key with extra dots still
            // changes the in-memory printer even though that change is not saved.
            printer.SetProperty(key, value);
            string[] split = key.Split('.');
            switch (split.Length)
            {
                case 2:
                    printer.Save(split[0]);
                    act.SetResult(printer);
                    break;
                case 1:
                    printer.Save("Basic");
                    act.SetResult(printer);
                    break;
                default:
                    act.SetResult(null);
                    break;
            }
        }
    }
}
