/*
 * Turns an SNMP MIB value held in unmanaged memory into a string. Each overload reads
 * SnmpMibInfo.Value according to ValueType and ValueSize. A null pointer and any unlisted type
 * both give an empty string. Unsigned and signed integers of size 1, 2, 4 or 8 bytes are read in
 * native byte order, and any other size gives a fixed failure text. The first overload formats
 * with the invariant culture and lets the caller choose UTF-8 or ANSI for strings. The second uses
 * the current culture and always reads strings as ANSI.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.ComApi
{
    public class DefaultParser : IMibParser
    {
        private const string IPDELIMITER = ".";

        /// <summary>
        /// All bits set. It is returned as "18446744073709551615" when an unsigned value has an
        /// unsupported size.
        /// </summary>
        private const ulong TCGFAILED = 0xFFFFFFFFFFFFFFFF;

        /// <summary>
        /// Returned for a signed value of unsupported size, so it cannot be told apart from a real
        /// value of -1.
        /// </summary>
        private const string BLFAILED = "-1";

        /// <summary>
        /// snmpMibInfos の値を文字列値に変換する
        /// </summary>
        /// <param name="snmpMibInfo">[IN]Mib設定情報</param>
        /// <param name="retunStringType">[IN]SnmpMibInfoがString型で取得する場合はUnicode形式かAnsi形式</param>
        /// <returns>value</returns>
        public string GetValue(SnmpMibInfo snmpMibInfo, RetunStringType retunStringType)
        {
            string retnStr = string.Empty;

            // A null pointer gives an empty string before ValueType is looked at.
            if (snmpMibInfo.Value == IntPtr.Zero)
            {
                return retnStr;
            }

            switch (snmpMibInfo.ValueType)
            {
                case ValueType.TYPE_UNSIGNED32:
                case ValueType.TYPE_COUNTER32:
                case ValueType.TYPE_GAUGE32:

                    switch (snmpMibInfo.ValueSize)
                    {
                        case 1:
                            retnStr = Marshal.ReadByte(snmpMibInfo.Value).ToString(CultureInfo.InvariantCulture);
                            break;
                        case 2:
                            // Signed reads are cast to unsigned so the high bit is not shown as a
                            // minus sign. For example, the bytes FF FF FF FF with size 4 give
                            // "4294967295", not "-1".
                            retnStr = ((UInt16)Marshal.ReadInt16(snmpMibInfo.Value)).ToString(CultureInfo.InvariantCulture);
                            break;
                        case 4:
                            retnStr = ((UInt32)Marshal.ReadInt32(snmpMibInfo.Value)).ToString(CultureInfo.InvariantCulture);
                            break;
                        case 8:
                            retnStr = ((UInt64)Marshal.ReadInt64(snmpMibInfo.Value)).ToString(CultureInfo.InvariantCulture);
                            break;
                        default:
                            // For example, a ValueSize of 3 ends up here.
                            retnStr = TCGFAILED.ToString(CultureInfo.InvariantCulture);
                            break;
                    }
                    break;
                case ValueType.TYPE_IPADDRESS:
                    // Always reads exactly four bytes, whatever ValueSize says.
                    Byte[] ipbytes = new Byte[4];

                    for (int i = 0; i < 4; i++)
                    {
                        ipbytes[i] = Marshal.ReadByte((IntPtr)snmpMibInfo.Value + Marshal.SizeOf(typeof(Byte)) * i);
                    }

                    retnStr = ipbytes[0] + IPDELIMITER
                              + ipbytes[1] + IPDELIMITER
                              + ipbytes[2] + IPDELIMITER
                              + ipbytes[3];

                    break;
                case ValueType.TYPE_INTEGER:
                case ValueType.TYPE_INTEGER32:
                    switch (snmpMibInfo.ValueSize)
                    {
                        case 1:
                            // A one-byte signed value is read as an unsigned byte, so 0xFF gives
                            // "255", not "-1".
                            retnStr = Marshal.ReadByte(snmpMibInfo.Value).ToString(CultureInfo.InvariantCulture);
                            break;
                        case 2:
                            retnStr = Marshal.ReadInt16(snmpMibInfo.Value).ToString(CultureInfo.InvariantCulture);
                            break;
                        case 4:
                            retnStr = Marshal.ReadInt32(snmpMibInfo.Value).ToString(CultureInfo.InvariantCulture);
                            break;
                        case 8:
                            retnStr = Marshal.ReadInt64(snmpMibInfo.Value).ToString(CultureInfo.InvariantCulture);
                            break;
                        default:
                            retnStr = BLFAILED;
                            break;
                    }
                    break;
                case ValueType.TYPE_OCTET_PRIM_STRING:
                case ValueType.TYPE_DISPLAY_STRING:
                    // Unicode mode decodes exactly ValueSize bytes as UTF-8, so embedded zero
                    // bytes become characters.
                    if (retunStringType == RetunStringType.Unicode)
                    {
                        Byte[] byteArr = new Byte[snmpMibInfo.ValueSize];
                        Marshal.Copy(snmpMibInfo.Value, byteArr, 0, snmpMibInfo.ValueSize);
                        retnStr = Encoding.UTF8.GetString(byteArr);
                    }

                    // ANSI mode reads up to the first zero byte and ignores ValueSize. A
                    // retunStringType that is neither value leaves the result empty.
                    if (retunStringType == RetunStringType.Ansi)
                        retnStr = Marshal.PtrToStringAnsi(snmpMibInfo.Value);
                    break;
                // Time ticks and 64-bit counters are not converted and give an empty string.
                case ValueType.TYPE_TIMETICKS:
                    break;
                case ValueType.TYPE_COUNTER64:
                    break;
            }

            return retnStr;
        }

        /// <summary>
        /// Same conversion as the overload above, but numbers use the current culture and strings
        /// are always read as null-terminated ANSI.
        /// </summary>
        public string GetValue(SnmpMibInfo snmpMibInfo)
        {
            string retnStr = string.Empty;

            if (snmpMibInfo.Value == IntPtr.Zero)
            {
                return retnStr;
            }
            switch (snmpMibInfo.ValueType)
            {
                case ValueType.TYPE_UNSIGNED32:
                case ValueType.TYPE_COUNTER32:
                case ValueType.TYPE_GAUGE32:

                    if (snmpMibInfo.ValueSize == 1)
                    {
                        retnStr = Marshal.ReadByte(snmpMibInfo.Value).ToString();
                    }
                    else if (snmpMibInfo.ValueSize == 2)
                    {
                        retnStr = ((ushort)Marshal.ReadInt16(snmpMibInfo.Value)).ToString();
                    }
                    else if (snmpMibInfo.ValueSize == 4)
                    {
                        retnStr = ((uint)Marshal.ReadInt32(snmpMibInfo.Value)).ToString();
                    }
                    else if (snmpMibInfo.ValueSize == 8)
                    {
                        retnStr = ((ulong)Marshal.ReadInt64(snmpMibInfo.Value)).ToString();
                    }
                    else
                    {
                        // Unsupported unsigned size; gives the same all-ones text as the other
                        // overload.
                        retnStr = TCGFAILED.ToString();
                    }

                    break;
                case ValueType.TYPE_IPADDRESS:
                    Byte[] ipbytes = new Byte[4];

                    for (int i = 0; i < 4; i++)
                    {
                        ipbytes[i] = Marshal.ReadByte((IntPtr)snmpMibInfo.Value + Marshal.SizeOf(typeof(Byte)) * i);
                    }

                    retnStr = ipbytes[0] + IPDELIMITER
                              + ipbytes[1] + IPDELIMITER
                              + ipbytes[2] + IPDELIMITER
                              + ipbytes[3];

                    break;
                case ValueType.TYPE_INTEGER:
                case ValueType.TYPE_INTEGER32:

                    if (snmpMibInfo.ValueSize == 1)
                    {
                        // As above, a one-byte signed value is read unsigned, so it ranges from 0
                        // to 255.
                        retnStr = Marshal.ReadByte(snmpMibInfo.Value).ToString();
                    }
                    else if (snmpMibInfo.ValueSize == 2)
                    {
                        retnStr = Marshal.ReadInt16(snmpMibInfo.Value).ToString();
                    }
                    else if (snmpMibInfo.ValueSize == 4)
                    {
                        retnStr = Marshal.ReadInt32(snmpMibInfo.Value).ToString();
                    }
                    else if (snmpMibInfo.ValueSize == 8)
                    {
                        retnStr = Marshal.ReadInt64(snmpMibInfo.Value).ToString();
                    }
                    else
                    {
                        retnStr = BLFAILED;
                    }
                    break;
                case ValueType.TYPE_OCTET_PRIM_STRING:
                case ValueType.TYPE_DISPLAY_STRING:

                    // ValueSize is not used here, so the string ends at the first zero byte.
                    retnStr = Marshal.PtrToStringAnsi(snmpMibInfo.Value);
                    break;
            }

            return retnStr;
        }
    }
}
