/*
 * Five keys with no access modifier, so the enum is internal to its assembly.
 */
namespace Ralmevex.Valronia.Biz.Printer
{
    enum PrinterInfoKey
    {
        ModelClass,
        SerialNumber,
        ComputerName,
        Mac,
        Port
    }
}
