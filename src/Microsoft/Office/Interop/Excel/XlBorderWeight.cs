/*
 * Border weight codes passed to Excel as ints. The numbers are Excel's own, so members must not be
 * renumbered.
 */
namespace Microsoft.Office.Interop.Excel
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// 补充XlBorderWeight的缺少的成员
    /// </summary>
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlBorderWeight")]
    public enum XlBorderWeight : int
    {
        xlHairline = 1,
        xlMedium = -4138,
        xlThick = 4,
        xlThin = 2,
    }
}
