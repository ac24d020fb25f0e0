/*
 * Seven table names, implicitly numbered zero through six in declaration order.
 */
namespace Ralmevex.Valronia.Biz.Printer
{
    public enum PrinterMetaFixedTable
    {
        PrinterInfo,
        PrinterGroupInfo,
        PrinterGroupRelationInfo,
        SubGroupRelationInfo,
        PrinterGroupMap,
        PrinterGroupMapRelationInfo,
        PrinterEventAlert
    }
}
