/*
 * Horizontal alignment codes passed to Excel as ints. xlHAlignCenter has the same value, -4108, as
 * XlVAlign.xlVAlignCenter, so these numbers are fixed by Excel and must not be renumbered.
 */
namespace Microsoft.Office.Interop.Excel
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// 补充XlHAlign的缺少的成员
    /// </summary>
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlHAlign")]
    public enum XlHAlign : int
    {
        xlHAlignCenter = -4108,
        xlHAlignCenterAcrossSelection = 7,
        xlHAlignDistributed = -4117,
        xlHAlignFill = 5,
        xlHAlignGeneral = 1,
        xlHAlignJustify = -4130,
        xlHAlignLeft = -4131,
        xlHAlignRight = -4152,
    }
}
