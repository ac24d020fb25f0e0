/*
 * Border line style codes passed to Excel as ints. The values are fixed by Excel, and no member
 * equals zero, so default(XlLineStyle) is not a valid style.
 */
namespace Microsoft.Office.Interop.Excel
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// 补充XlLineStyle的缺少的成员
    /// </summary>
    [TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlLineStyle")]
    public enum XlLineStyle : int
    {
        xlContinuous = 1,
        xlDash = -4115,
        xlDashDot = 4,
        xlDashDotDot = 5,
        xlDot = -4118,
        xlDouble = -4119,
        xlSlantDashDot = 13,
        xlLineStyleNone = -4142,
    }
}
