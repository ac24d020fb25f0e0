/*
 * Selects printer scope: one printer, a group, or both.
 */
namespace Ralmevex.Valronia.Biz.Collect
{
    public enum PrinterType
    {
        OnePrinter,//单台打印机
        PrinterGroup,//打印机组中
        AllPrinter//包括单台打印机和打印机组中
    }
}
