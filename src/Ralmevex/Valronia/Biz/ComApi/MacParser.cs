/*
 * Turns a MAC value held in unmanaged memory into lower-case hex pairs separated by spaces. It
 * copies ValueSize bytes out of Value and formats each byte as two hex digits, and a zero pointer
 * or a size of zero or less gives an empty string.
 */
using System.Linq;
using System.Runtime.InteropServices;
using Ralmevex.Valronia.Biz.Common.ComApi;

namespace Ralmevex.Valronia.Biz.ComApi
{
    /// <summary>
    /// MACアドレスのMIB値を "00 80 87 aa bb cc" の形式に変換する（ComApiMibParser.xmlで指定）
    /// </summary>
    public class MacParser : IMibParser
    {
        public string GetValue(SnmpMibInfo snmpMibInfo, RetunStringType retunStringType)
        {
            if (snmpMibInfo.Value == System.IntPtr.Zero || snmpMibInfo.ValueSize <= 0)
            {
                return string.Empty;
            }
            byte[] bytes = new byte[snmpMibInfo.ValueSize];
            Marshal.Copy(snmpMibInfo.Value, bytes, 0, bytes.Length);
            return string.Join(" ", bytes.Select(b => b.ToString("x2")));
        }
    }
}
