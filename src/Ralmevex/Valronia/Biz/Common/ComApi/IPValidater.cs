/*
 * Format checks that say whether a string is an IPv4 or an IPv6 address. Both return false for
 * null or empty input instead of throwing.
 */
using System.Net;
using System.Net.Sockets;

namespace Ralmevex.Valronia.Biz.Common.ComApi
{
    /// <summary>
    /// IPアドレスの形式チェック
    /// </summary>
    public static class IPValidater
    {
        /// <summary>
        /// IPv4 dotted quad only, e.g. "127.0.0.1"; "127.1" is rejected.
        /// </summary>
        public static bool CheckIPV4(string ip)
        {
            IPAddress address;
            // IPAddress.TryParse also accepts shorthand forms such as a single number, so the
            // four-part split is what rejects them.
            return !string.IsNullOrEmpty(ip) && ip.Split('.').Length == 4
                   && IPAddress.TryParse(ip, out address) && address.AddressFamily == AddressFamily.InterNetwork;
        }

        public static bool CheckIPV6(string ip)
        {
            IPAddress address;
            // Any form TryParse accepts as IPv6 passes, including "::1" and scoped addresses such
            // as "fe80::1%4".
            return !string.IsNullOrEmpty(ip) && IPAddress.TryParse(ip, out address)
                   && address.AddressFamily == AddressFamily.InterNetworkV6;
        }
    }
}
