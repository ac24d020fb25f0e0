/*
 * Both actions resolve the printer by ID through the printer factory and then use PrinterEx with
 * the given key. The set action writes the value and then reads the same key back, so its result
 * is what PrinterEx reports as stored rather than the value passed in.
 */
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// Stores one printer setting and returns the value now stored.
    /// </summary>
    public class SetPrinterSettingAction : Action
    {
        private readonly int printerId;
        private readonly string key;
        private readonly string value;
        private readonly string sessionId;

        public SetPrinterSettingAction(int printerId, string key, string value, string sessionId)
        {
            this.printerId = printerId;
            this.key = key;
            this.value = value;
            this.sessionId = sessionId;
        }

        public override void DoExecute(Action act)
        {
            // The printer is looked up on every run, not cached, so the ID is resolved against
            // what the printer component holds at that moment.
            IPrinter printer = PrinterFactory.GetInstance().GetComponent().GetPrinter(printerId);
            PrinterEx.SetPrinterSetting(printer, key, value);
            act.SetResult(PrinterEx.GetPrinterSetting(printer, key));
        }
    }

    /// <summary>
    /// Returns one printer setting.
    /// </summary>
    public class GetPrinterSettingAction : Action
    {
        private readonly int printerId;
        private readonly string key;
        private readonly string sessionId;

        public GetPrinterSettingAction(int printerId, string key, string sessionId)
        {
            this.printerId = printerId;
            this.key = key;
            this.sessionId = sessionId;
        }

        public override void DoExecute(Action act)
        {
            IPrinter printer = PrinterFactory.GetInstance().GetComponent().GetPrinter(printerId);
            // The result is the setting value for the key exactly as PrinterEx returns it.
            act.SetResult(PrinterEx.GetPrinterSetting(printer, key));
        }
    }
}
