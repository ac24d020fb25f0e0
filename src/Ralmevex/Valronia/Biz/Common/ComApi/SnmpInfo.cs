/*
 * Interop layouts for SNMP requests exchanged with the native NetworkAPI. SnmpInfo describes one
 * request and its reply: it points at MibCount SnmpMibInfo entries and carries the SnmpProc
 * callback. SNMP_ERROR_STATUS names the ErrorStatus values. Sequential layout keeps the fields in
 * declared order, and CharSet.Ansi marshals every string field as a pointer to ANSI characters.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralmevex.Valronia.Biz.Common.ComApi
{
    /// <summary>
    /// SNMP結果通知関数（msgはSnmpInfo、nullは終了）
    /// </summary>
    public delegate void SnmpProc(IntPtr param, IntPtr msg);

    /// <summary>
    /// NetworkAPIのSNMP要求・応答ブロック
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct SnmpInfo
    {
        public string Address;
        public string Community;
        public int ContextType;
        public int RequestID;
        public int ErrorStatus;
        public int MibCount;
        /// <summary>SnmpMibInfoの配列</summary>
        public IntPtr PointerMib;
        /// <summary>
        /// Marshalled inline as four uints rather than as a pointer to an array.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public uint[] SnmpTimer;
        /// <summary>
        /// Marshalled as a function pointer. The delegate object must stay referenced while native
        /// code can still call it, or the garbage collector may reclaim it.
        /// </summary>
        public SnmpProc SnmpResult;
        public int Version;
        public ushort DstPort;
        public IntPtr Param;
    }

    /// <summary>
    /// 一つのMIB値（Valueはアンマネージメモリ、ValueSizeバイト）
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct SnmpMibInfo
    {
        public string Oid;
        public int ValueType;
        public int ValueSize;
        public IntPtr Value;
    }

    /// <summary>
    /// SNMP error-status
    /// </summary>
    public enum SNMP_ERROR_STATUS
    {
        SNMP_ERRORSTATUS_NOERROR = 0,
        SNMP_ERRORSTATUS_TOOBIG = 1,
        SNMP_ERRORSTATUS_NOSUCHNAME = 2,
        SNMP_ERRORSTATUS_BADVALUE = 3,
        SNMP_ERRORSTATUS_READONLY = 4,
        SNMP_ERRORSTATUS_GENERR = 5
    }
}
