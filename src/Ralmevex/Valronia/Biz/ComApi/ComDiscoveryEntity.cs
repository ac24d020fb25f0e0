/*
 * Searches for printers with SNMP over UDP. Both Discovery overloads turn their input into a list
 * of address strings and call Start, which reads the port and version settings, works out one
 * overall wait and runs Run on a background thread, so the caller returns before any packet is
 * sent. Run sends one GET for each address and OID pair, collects answers until all have arrived
 * or the wait ends, and then reports every address that answered at least one OID. Once Run
 * starts, the handler finally receives null, even after an early return or an exception, and that
 * call marks the end of the search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Setting;

namespace Ralmevex.Valronia.Biz.ComApi
{
    /// <summary>
    /// SNMPによるプリンター検索。Discovery returns at once; a background thread sends an SNMP GET of
    /// sysName, sysContact, sysLocation, the model (hrDeviceDescr) and the MAC to every address,
    /// calls the handler once for each address that answered, then once with null.
    /// </summary>
    public class ComDiscoveryEntity
    {
        private const string SNMPPORT = "ComApiSnmpPort";
        private const string SNMPVERSION = "ComApiSnmpVersion";

        private const string SYSNAME = "1.3.6.1.2.1.1.5.0";
        private const string SYSCONTACT = "1.3.6.1.2.1.1.4.0";
        private const string SYSLOCATION = "1.3.6.1.2.1.1.6.0";
        private const string MODELNAME = "1.3.6.1.2.1.25.3.2.1.3.1";
        private const string MACADDRESS = "1.3.6.1.2.1.2.2.1.6.1";

        /// <summary>
        /// One address. level (the native response level) has no use here. timeout bounds the
        /// whole search, snmpTimeout each answer, both in seconds. macOid, when set, is read as
        /// well and used when ifPhysAddress.1 gives no MAC.
        /// </summary>
        public void Discovery(uint level, string ip, string community, ComDiscoveryHandler disHandler, int timeout, int snmpTimeout, string macOid)
        {
            Start(new List<string> { ip }, community, disHandler, timeout, snmpTimeout, macOid);
        }

        /// <summary>
        /// A batch of addresses, given as NUL-separated ASCII.
        /// </summary>
        public void Discovery(uint level, byte[] addresses, string community, ComDiscoveryHandler disHandler, int timeout, int snmpTimeout)
        {
            List<string> ipList = Encoding.ASCII.GetString(addresses ?? new byte[0])
                .Split(new[] { '\0' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            Start(ipList, community, disHandler, timeout, snmpTimeout, null);
        }

        private void Start(List<string> ipList, string community, ComDiscoveryHandler disHandler, int timeout, int snmpTimeout, string macOid)
        {
            var setting = SettingFactory.GetInstance().GetComponent();
            int port = int.Parse(setting.GetSystemSetting(SNMPPORT));
            int version = SnmpBer.WireVersion(int.Parse(setting.GetSystemSetting(SNMPVERSION)));
            // When timeout is positive the wait is the smaller of the two timeouts, otherwise
            // snmpTimeout alone, and never less than one second: timeout 30 with snmpTimeout 5
            // gives 5000 ms, and 0 with 0 gives 1000 ms.
            int waitMs = Math.Max(1, timeout > 0 ? Math.Min(timeout, snmpTimeout) : snmpTimeout) * 1000;
            var thread = new Thread(() => Run(ipList, community, disHandler, waitMs, macOid, port, version));
            thread.IsBackground = true;
            thread.Start();
        }

        private void Run(List<string> ipList, string community, ComDiscoveryHandler disHandler, int waitMs, string macOid, int port, int version)
        {
            try
            {
                // The backup MAC OID is appended as a sixth OID only when it is given, which is
                // why slot 5 is read further down only in that case.
                string[] oids = string.IsNullOrEmpty(macOid)
                    ? new[] { SYSNAME, SYSCONTACT, SYSLOCATION, MODELNAME, MACADDRESS }
                    : new[] { SYSNAME, SYSCONTACT, SYSLOCATION, MODELNAME, MACADDRESS, macOid };
                // Entries that do not parse stay as null placeholders, so address index i keeps
                // matching ipList[i] and its OID slots.
                List<IPAddress> addresses = ipList.Select(ip => { IPAddress a; return IPAddress.TryParse(ip, out a) ? a : null; }).ToList();
                // The first valid address fixes the socket's address family; if there is no valid
                // address, nothing is sent and only the final null is reported.
                IPAddress first = addresses.FirstOrDefault(a => a != null);
                if (first == null)
                {
                    return;
                }
                // Slot i belongs to address i / oids.Length and OID i % oids.Length; with 5 OIDs,
                // slot 12 is the third OID (sysLocation) of the third address.
                int count = addresses.Count * oids.Length;
                var answers = new SnmpVarBind[count];
                var answered = new bool[count];
                // The IDs baseId to baseId+count-1 are reserved in one step, so subtracting baseId
                // from a response's RequestId gives its slot directly.
                int baseId = SnmpBer.NewRequestIds(count);
                using (var client = new UdpClient(first.AddressFamily))
                {
                    int remaining = 0;
                    for (int i = 0; i < count; i++)
                    {
                        IPAddress address = addresses[i / oids.Length];
                        if (address == null || address.AddressFamily != first.AddressFamily)
                        {
                            continue;
                        }
                        var request = new SnmpPdu { Version = version, Community = community, PduType = SnmpType.GETREQ, RequestId = baseId + i };
                        request.VarBinds.Add(new SnmpVarBind { Oid = oids[i % oids.Length], Tag = ValueType.ASN_NULL, Data = new byte[0] });
                        byte[] data = SnmpBer.Encode(request);
                        try
                        {
                            client.Send(data, data.Length, new IPEndPoint(address, port));
                            // remaining counts only the datagrams actually sent, so the receive
                            // loop never waits for slots that were skipped or failed to send.
                            remaining++;
                        }
                        catch (SocketException)
                        {
                            // unreachable address: no answer
                        }
                    }
                    DateTime deadline = DateTime.Now.AddMilliseconds(waitMs);
                    while (remaining > 0)
                    {
                        int left = (int)(deadline - DateTime.Now).TotalMilliseconds;
                        if (left <= 0)
                        {
                            break;
                        }
                        client.Client.ReceiveTimeout = left;
                        IPEndPoint from = null;
                        SnmpPdu response;
                        try
                        {
                            response = SnmpBer.Decode(client.Receive(ref from));
                        }
                        catch (SocketException e)
                        {
                            // ConnectionReset is skipped so that one unreachable host does not end
                            // the search; any other socket error, the receive timeout among them,
                            // ends the wait.
                            if (e.SocketErrorCode == SocketError.ConnectionReset)
                            {
                                continue;
                            }
                            break;
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                        int index = response.RequestId - baseId;
                        // A reply counts only if its ID falls within this batch, its slot is still
                        // empty, and it came from the address that slot was sent to; duplicates
                        // and stray datagrams are ignored.
                        if (index < 0 || index >= count || answered[index] || !from.Address.Equals(addresses[index / oids.Length]))
                        {
                            continue;
                        }
                        answered[index] = true;
                        remaining--;
                        // An error status or an empty varbind list still marks the slot answered
                        // but leaves its value null.
                        if (response.ErrorStatus == (int)SNMP_ERROR_STATUS.SNMP_ERRORSTATUS_NOERROR && response.VarBinds.Count > 0)
                        {
                            answers[index] = response.VarBinds[0];
                        }
                    }
                }

                for (int i = 0; i < addresses.Count; i++)
                {
                    // Takes this address's own oids.Length slots; if all of them are null, the
                    // address answered nothing usable and gets no handler call.
                    SnmpVarBind[] values = answers.Skip(i * oids.Length).Take(oids.Length).ToArray();
                    if (values.All(v => v == null))
                    {
                        continue;
                    }
                    // Slot 4 holds ifPhysAddress.1; the backup OID in slot 5 is used only when
                    // slot 4 gives no MAC.
                    string mac = MacText(values[4]);
                    if (string.IsNullOrEmpty(mac) && values.Length > 5)
                    {
                        mac = MacText(values[5]);
                    }
                    // Port carries the address string exactly as given, and empty strings stand
                    // for fields that did not answer.
                    disHandler(new PrinterInfo
                    {
                        Port = ipList[i],
                        SysName = Text(values[0]),
                        SysContact = Text(values[1]),
                        SysLocation = Text(values[2]),
                        ModelName = Text(values[3]),
                        MacAddress = mac,
                        BackUpMacMIBOid = macOid,
                        ReadSNMPCommunity = community
                    });
                }
            }
            finally
            {
                disHandler(null);
            }
        }

        private static string Text(SnmpVarBind value)
        {
            // Only OCTET STRING values become text, decoded as UTF-8 with trailing NUL padding
            // removed; other types and missing answers give an empty string.
            return value == null || value.Tag != ValueType.TYPE_OCTET_PRIM_STRING
                ? string.Empty
                : Encoding.UTF8.GetString(value.Data).TrimEnd('\0');
        }

        /// <summary>
        /// A 6-byte MAC gives "00 80 87 aa bb cc"; a text MAC ("00:80:87:AA:BB:CC") is converted.
        /// </summary>
        private static string MacText(SnmpVarBind value)
        {
            if (value == null || value.Tag != ValueType.TYPE_OCTET_PRIM_STRING || value.Data.Length == 0)
            {
                return string.Empty;
            }
            if (value.Data.Length == 6)
            {
                return string.Join(" ", value.Data.Select(b => b.ToString("x2")));
            }
            // Separators in a text MAC become spaces, so "00-80-87-AA-BB-CC" also becomes "00 80
            // 87 aa bb cc"; any length other than six is decoded as ASCII in the same way.
            return Encoding.ASCII.GetString(value.Data).Trim().Replace(':', ' ').Replace('-', ' ').ToLowerInvariant();
        }
    }
}
