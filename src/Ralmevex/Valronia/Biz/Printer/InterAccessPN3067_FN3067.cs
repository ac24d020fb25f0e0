/*
 * Two executors with identical logic: each returns the negation of PrinterEx.GetKakinByte applied
 * to the value's string form at position 24.
 */
namespace Ralmevex.Valronia.Biz.Printer
{
    using Ralmevex.Valronia.Biz.Common.Printer;

    internal class IsPanelAccessPN3067 : IPrinterExecutor
    {
        public object DoExecute(IPrinter printer, object obj)
        {
            return !PrinterEx.GetKakinByte(obj.ToString(), 24);
        }
    }

    internal class IsPanelAccessFN3067 : IPrinterExecutor
    {
        public object DoExecute(IPrinter printer, object obj)
        {
            return !PrinterEx.GetKakinByte(obj.ToString(), 24);
        }
    }
}
