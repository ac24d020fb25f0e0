/*
 * Thirteen status values with implicit numbering from zero, so inserting or reordering members
 * shifts their underlying integers.
 */
namespace Ralmevex.Valronia.Biz.Printer
{
    public enum PinterLogonStatus
    {
        New,
        Update,
        Change,
        MergeTo,
        OnlyDisplay,
        AggAgentPrinterNew,
        AggAgentPrinterOld,
        DeleteAgentPrinter,
        SearchChange,
        IPAggregate,
        TheNewChange,
        Theoldchange,
        MacChange
    }
}
