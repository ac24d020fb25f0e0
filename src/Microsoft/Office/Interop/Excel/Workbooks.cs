/*
 * Declares the Workbooks COM interface with Add as its only member, bound by DispId 181.
 * LCIDConversion(1) makes the runtime pass a locale id after the optional Template argument.
 */
namespace Microsoft.Office.Interop.Excel
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// 补充Workbooks接口的缺少的成员
    /// </summary>
    [TypeIdentifier]
    [Guid("000208DB-0000-0000-C000-000000000046")]
    [DefaultMember("_Default")]
    [ComImport()]
    public interface Workbooks : System.Collections.IEnumerable
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(181)]
        [LCIDConversion(1)]
        Workbook Add([In, Optional, MarshalAs(UnmanagedType.Struct)] object Template);
    }

}
