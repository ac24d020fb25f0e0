/*
 * Vertical alignment codes passed to Excel as ints. Center, Distributed and Justify have the same
 * numbers as their XlHAlign counterparts, so members must not be renumbered.
 */
namespace Microsoft.Office.Interop.Excel
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// 补充XlVAlign接口的缺少的成员
    /// </summary>
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlVAlign")]
    public enum XlVAlign : int
    {
        xlVAlignBottom = -4107,
        xlVAlignCenter = -4108,
        xlVAlignDistributed = -4117,
        xlVAlignJustify = -4130,
        xlVAlignTop = -4160,
    }
}
