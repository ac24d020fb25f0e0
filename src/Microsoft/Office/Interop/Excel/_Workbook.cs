/*
 * Declares the _Workbook COM interface with only SaveAs, Close and ActiveSheet, each bound by its
 * DispId. SaveAs takes twelve optional arguments. All of them are marshalled as variants except
 * AccessMode, which is a typed enum that defaults to xlNoChange. LCIDConversion inserts the locale
 * id after the twelfth argument for SaveAs and after the third for Close, so adding or reordering
 * parameters would shift where that id lands.
 */
namespace Microsoft.Office.Interop.Excel
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    /// <summary>
    /// 补充_Workbook接口的缺少的成员
    /// </summary>
    [ComImport()]
    [Guid("000208DA-0000-0000-C000-000000000046")]
    [TypeIdentifier()]
    public interface _Workbook
    {
        /// <summary>
        /// 删除缺失参数的SaveAS函数
        /// </summary>
        [LCIDConversion(12)]
        [DispId(1925)]
        void SaveAs([In, Optional, MarshalAs(UnmanagedType.Struct)] object Filename, [In, Optional, MarshalAs(UnmanagedType.Struct)] object FileFormat, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Password, [In, Optional, MarshalAs(UnmanagedType.Struct)] object WriteResPassword, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ReadOnlyRecommended, [In, Optional, MarshalAs(UnmanagedType.Struct)] object CreateBackup, [In, Optional, DefaultParameterValue(XlSaveAsAccessMode.xlNoChange)] XlSaveAsAccessMode AccessMode, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ConflictResolution, [In, Optional, MarshalAs(UnmanagedType.Struct)] object AddToMru, [In, Optional, MarshalAs(UnmanagedType.Struct)] object TextCodepage, [In, Optional, MarshalAs(UnmanagedType.Struct)] object TextVisualLayout, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Local);

        /// <summary>
        /// 删除缺失参数的Close函数
        /// </summary>
        [LCIDConversion(3)]
        [DispId(277)]
        void Close([In, Optional, MarshalAs(UnmanagedType.Struct)] object SaveChanges, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Filename, [In, Optional, MarshalAs(UnmanagedType.Struct)] object RouteWorkbook);


        /// <summary>
        /// 补充缺失的属性
        /// </summary>
        [DispId(307)]
        object ActiveSheet
        {
            // ActiveSheet is read-only and comes back as a raw IDispatch object typed as object,
            // so callers must cast it to the sheet interface they need.
            [DispId(307)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

    }
}
