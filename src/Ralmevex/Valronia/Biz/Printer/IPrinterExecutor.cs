/*
 * Contract for one operation that maps an IPrinter and an untyped argument to an untyped result.
 */
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Printer
{
    public interface IPrinterExecutor
    {
        object DoExecute(IPrinter printer, object obj);
    }
}
