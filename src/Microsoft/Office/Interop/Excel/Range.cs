/*
 * Declares a partial, type-equivalent view of Excel's Range COM interface, bound through
 * IDispatch, with only the two-index default accessor and Value2. Each member is reached by its
 * DispId rather than by its name, so those numbers must stay exactly as written.
 */
namespace Microsoft.Office.Interop.Excel
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// 补充Range接口的缺少的成员
    /// </summary>
    [ComImport()]
    [Guid("00020846-0000-0000-C000-000000000046")]
    [TypeIdentifier()]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Range : System.Collections.IEnumerable
    {
        #region [Default Index Get]

        /// <summary>
        /// 获取默认的索引器
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("_Default")]        
        [DispId(0)]
        object this[  [In, Optional, MarshalAs(UnmanagedType.Struct)] object RowIndex, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ColumnIndex]
        {
            // The getter and the setter both use DispId 0, the dispatch default member, so
            // range[row, col] reads and writes through the same slot.
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            get;

            [DispId(0)]
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [param: In]
            [param: Optional]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }
        #endregion // [Default Index Get]

        #region [Properties]
        /// <summary>
        /// 补充缺失的属性
        /// </summary>
        [DispId(1388)]
        object Value2 { [DispId(1388), MethodImpl(MethodImplOptions.PreserveSig)][return: MarshalAs(UnmanagedType.Struct)] get; [DispId(1388), MethodImpl(MethodImplOptions.PreserveSig)][param: In, MarshalAs(UnmanagedType.Struct)] set; }
        #endregion // [Properties]       
    }
}
