/*
 * Names three device kinds: Printer, ADServer and OutsideDB.
 */
namespace Ralmevex.Valronia.Biz.Collect
{
    public enum DeviceType
    {
        Printer,
        ADServer,
        OutsideDB
    }
}
