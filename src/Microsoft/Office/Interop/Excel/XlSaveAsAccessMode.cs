/*
 * Access modes for SaveAs. _Workbook.SaveAs uses xlNoChange, value 1, when its AccessMode argument
 * is omitted.
 */
namespace Microsoft.Office.Interop.Excel
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// 补充XlSaveAsAccessMode接口的缺少的成员
    /// </summary>
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlSaveAsAccessMode")]
    public enum XlSaveAsAccessMode : int
    {
        xlExclusive = 3,
        xlNoChange = 1,
        xlShared = 2,
    }
}
