/*
 * Builds an ID string from the last three octets of the first IP-enabled network adapter's MAC
 * address, or returns a random eight-digit number when no adapter qualifies.
 */
using System;
using System.Management;

namespace ServerID
{
    public class ServerID
    {
        public string GetServerID()
        {
            foreach (ManagementObject mo in new ManagementClass("Win32_NetworkAdapterConfiguration").GetInstances())
            {
                if ((bool)mo["IPEnabled"])
                {
                    string MACStr = mo["MacAddress"].ToString();
                    string[] MACStrs = MACStr.Split(new char[]{':'});
                    // The last three octets form a 24-bit number that is offset by 0x1000000, so
                    // ..:0A:1B:2C gives 17439532.
                    int tUserCode = ((((Convert.ToInt32(MACStrs[3], 16) << 8) + Convert.ToInt32(MACStrs[4], 16)) << 8) + Convert.ToInt32(MACStrs[5], 16)) + 0x1000000;
                    return tUserCode.ToString();
                }
            }
            int seed = System.Environment.TickCount;
            // The upper bound is excluded.
            return new Random(seed).Next(10000000, 99999999).ToString();
        }
    }
}
