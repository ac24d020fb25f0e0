/*
 * Declares a delegate type for methods that take no arguments and return nothing.
 */
namespace Ralmevex.Valronia.Biz.Printer
{
    using Ralmevex.Valronia.Biz.Setting;

    public delegate void DoInitPrinterHandler();
}
