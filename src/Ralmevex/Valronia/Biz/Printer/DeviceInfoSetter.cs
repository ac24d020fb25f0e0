/*
 * Writes a MIB value to a device over SNMP. It opens a sender for the IP, marks the MibInfo as a
 * "Set" with the community name and posts it. Success means the MIB carries a return value
 * afterward.
 */
namespace Ralmevex.Valronia.Biz.Printer
{
    using Ralmevex.Valronia.Biz.Common.ComApi;

    public class DeviceInfoSetter
    {

        /// <summary>
        /// Set printer's information by snmp
        /// </summary>
        /// <param name="ip">ip</param>
        /// <param name="communityName">community</param>
        /// <param name="mib">mib</param>
        /// <returns>result</returns>
        public static bool SetPrinterInfo(string ip, string communityName, MibInfo mib)
        {
            try
            {
                // A null or empty community falls back to "public".
                if (string.IsNullOrEmpty(communityName))
                {
                    communityName = "public";
                }

                var comApi = ComApiFactory.GetInstance().GetComponent();
                using (var snmpProcess = comApi.GetSnmpManager().GetSnmpSender(ip))
                {
                    snmpProcess.Open();

                    // Mutates the caller's MibInfo, so its Community and Method stay changed after
                    // the call.
                    mib.Community = communityName;
                    mib.Method = "Set";

                    snmpProcess.SnmpPostMessage(mib);
                    var filter = mib.ReturnValue;
                    if (filter == null)
                    {
                        return false;
                    }

                    return true;
                }
            }
            catch
            {
                // Any exception, from opening or sending, is reported as false, so the cause is
                // not visible to the caller.
                return false;
            }
        }
    }
}
