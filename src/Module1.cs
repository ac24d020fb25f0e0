using System;
using System.Runtime.InteropServices;

/// <summary>
/// Module-level helpers of the C++/CLI marshalling library.
/// </summary>
static unsafe class Module1
{
    /// <summary>
    /// C++ delete[] of a native narrow string; the native strings of these helpers live in the
    /// process heap (HGlobal), as context_node_wchar's do. A null pointer is ignored.
    /// </summary>
    internal static void DeleteArray(sbyte* ptr)
    {
        if (ptr != null)
        {
            Marshal.FreeHGlobal((IntPtr)ptr);
        }
    }
}
