/*
 * Two node kinds: MIB is implicitly zero and PJL is one.
 */
namespace Ralmevex.Valronia.Biz.Printer
{
    public enum PrinterTypeNode
    {
        MIB,
        PJL
    }
}
