// Part of the printer stand-in (see PrinterStandIn.cs): the device's SNMP v1/v2c agent on UDP 127.0.0.1.
// It answers GET, GETNEXT and SET with the ComApi SnmpBer codec. The MIB is built from the device state on every
// request: MIB-II system and interface, Host Resources device/printer status, Printer-MIB serial, marker
// counter and supplies, and the maker's objects that discovery and the filters read. OIDs that the printer
// meta XML names and the MIB does not have are kept as settable registers. An unknown OID gets the error
// status noSuchName (also for v2c, which is what ComApi maps to "ERRSNMP_NOTSUPPORT"); any community is accepted.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using Ralmevex.Valronia.Biz.ComApi;
using Ralmevex.Valronia.Biz.Common.ComApi;
using ValueType = Ralmevex.Valronia.Biz.ComApi.ValueType;

namespace StandIns
{
    public class SnmpAgent
    {
        private const int NoError = 0;
        private const int NoSuchName = 2;
        private const int BadValue = 3;
        private const int ReadOnly = 4;

        public const string SysDescr = "1.3.6.1.2.1.1.1.0";
        public const string SysObjectId = "1.3.6.1.2.1.1.2.0";
        public const string SysUpTime = "1.3.6.1.2.1.1.3.0";
        public const string SysContact = "1.3.6.1.2.1.1.4.0";
        public const string SysName = "1.3.6.1.2.1.1.5.0";
        public const string SysLocation = "1.3.6.1.2.1.1.6.0";
        public const string IfPhysAddress = "1.3.6.1.2.1.2.2.1.6.1";
        public const string HrDeviceDescr = "1.3.6.1.2.1.25.3.2.1.3.1";
        public const string HrDeviceStatus = "1.3.6.1.2.1.25.3.2.1.5.1";
        public const string HrPrinterStatus = "1.3.6.1.2.1.25.3.5.1.1.1";
        public const string HrPrinterDetectedErrorState = "1.3.6.1.2.1.25.3.5.1.2.1";
        public const string PrtGeneralSerialNumber = "1.3.6.1.2.1.43.5.1.1.17.1";
        public const string PrtMarkerLifeCount = "1.3.6.1.2.1.43.10.2.1.4.1.1";
        public const string PrtSuppliesDescription = "1.3.6.1.2.1.43.11.1.1.6.1.";
        public const string PrtSuppliesMaxCapacity = "1.3.6.1.2.1.43.11.1.1.8.1.";
        public const string PrtSuppliesLevel = "1.3.6.1.2.1.43.11.1.1.9.1.";
        public const string PrtConsoleDisplayBufferText = "1.3.6.1.2.1.43.16.5.1.2.1.1";
        /// <summary>The maker's printer objects: .10.0 status codes, .30.0 EpCheck, .45.0 serial, .46.0 asset
        /// number, .50.0 colour type, .51.0 maker, .52-.55.0 versions, .60.0 black toner used, .70/.71.0
        /// colour/mono pages, .800.0 Open-API mode (STANDARD/LEGACY, set over PJL).</summary>
        public const string Vendor = "1.3.6.1.4.1.2001.1.1.1.1.11.1.10.";
        public const string VendorSerialNumber = "1.3.6.1.4.1.2001.1.1.1.1.11.1.10.45.0";
        public const string VendorDeepSleep = "1.3.6.1.4.1.2001.1.1.1.1.2.10.0";
        public const string VendorMac = "1.3.6.1.4.1.2001.1.3.2.1.1.10.20.0";
        public const string VendorLegacyMode = "1.3.6.1.4.1.2001.1.1.1.1.11.1.10.800.0";

        private readonly DeviceState state;
        private readonly int port;
        private readonly Dictionary<string, SnmpVarBind> registers = new Dictionary<string, SnmpVarBind>();
        private UdpClient udp;
        private Thread thread;

        public SnmpAgent(DeviceState state, int port, string siteRoot = null)
        {
            this.state = state;
            this.port = port;
            if (siteRoot != null)
            {
                LoadMetaOids(Path.Combine(Path.Combine(siteRoot, "xml"), "PrinterMeta"));
            }
        }

        public void Start()
        {
            udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
            thread = new Thread(Run) { IsBackground = true, Name = "PrinterStandIn.Snmp" };
            thread.Start();
        }

        public void Stop()
        {
            udp.Close();
            thread.Join(2000);
        }

        private void Run()
        {
            while (true)
            {
                IPEndPoint from = null;
                byte[] data;
                try
                {
                    data = udp.Receive(ref from);
                }
                catch (SocketException e)
                {
                    if (e.SocketErrorCode == SocketError.ConnectionReset)
                    {
                        continue;
                    }
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                SnmpPdu request;
                try
                {
                    request = SnmpBer.Decode(data);
                }
                catch (Exception)
                {
                    continue;
                }
                byte[] reply = SnmpBer.Encode(Answer(request));
                try
                {
                    udp.Send(reply, reply.Length, from);
                }
                catch (Exception)
                {
                    // the requester went away
                }
            }
        }

        /// <summary>
        /// The GetResponse for one request: values in request order, or the first failing index.
        /// </summary>
        public SnmpPdu Answer(SnmpPdu request)
        {
            var response = new SnmpPdu { Version = request.Version, Community = request.Community, PduType = 0xA2, RequestId = request.RequestId };
            lock (state)
            {
                SortedDictionary<string, SnmpVarBind> mib = BuildMib();
                for (int i = 0; i < request.VarBinds.Count && response.ErrorStatus == NoError; i++)
                {
                    SnmpVarBind asked = request.VarBinds[i];
                    SnmpVarBind found = null;
                    int error = NoError;
                    if (request.PduType == SnmpType.GETREQ)
                    {
                        mib.TryGetValue(asked.Oid, out found);
                    }
                    else if (request.PduType == SnmpType.GETNEXT)
                    {
                        found = mib.Values.FirstOrDefault(v => OidComparer.Instance.Compare(v.Oid, asked.Oid) > 0);
                    }
                    else if (request.PduType == SnmpType.SETREQ)
                    {
                        // Each SET varbind is applied as soon as it is checked, so when a later
                        // varbind fails, the earlier ones stay applied in this stub, unlike a
                        // standard SNMP agent, which applies all of a SET or none of it.
                        error = Set(mib, asked);
                        found = error == NoError ? asked : null;
                    }
                    if (error == NoError && found == null)
                    {
                        // A GetNext past the last OID, and any other PDU type such as a v2c
                        // GetBulk, also ends here as noSuchName; a standard v2c agent answers
                        // GetBulk and ends a walk with endOfMibView instead.
                        error = NoSuchName;
                    }
                    if (error != NoError)
                    {
                        response.ErrorStatus = error;
                        response.ErrorIndex = i + 1;
                        response.VarBinds = request.VarBinds;
                    }
                    else
                    {
                        response.VarBinds.Add(found);
                    }
                }
            }
            return response;
        }

        private int Set(SortedDictionary<string, SnmpVarBind> mib, SnmpVarBind value)
        {
            SnmpVarBind current;
            if (!mib.TryGetValue(value.Oid, out current))
            {
                return NoSuchName;
            }
            if (current.Tag != value.Tag)
            {
                // A type mismatch gives badValue for v2c requests too in this stub, where a
                // standard v2c agent answers wrongType.
                return BadValue;
            }
            string text = Encoding.UTF8.GetString(value.Data);
            switch (value.Oid)
            {
                case SysName:
                    state.SysName = text;
                    return NoError;
                case SysContact:
                    state.SysContact = text;
                    return NoError;
                case SysLocation:
                    state.SysLocation = text;
                    return NoError;
                case Vendor + "46.0":
                    state.AssetNumber = text;
                    return NoError;
            }
            if (!registers.ContainsKey(value.Oid))
            {
                // An object that is in the MIB but not writable gives readOnly here for both
                // versions, whereas a standard v1 agent answers noSuchName and a v2c agent answers
                // notWritable.
                return ReadOnly;
            }
            registers[value.Oid] = value;
            return NoError;
        }

        private SortedDictionary<string, SnmpVarBind> BuildMib()
        {
            var mib = new SortedDictionary<string, SnmpVarBind>(OidComparer.Instance);
            foreach (SnmpVarBind register in registers.Values)
            {
                mib[register.Oid] = register;
            }
            Action<string, int, object> add = (oid, type, value) => mib[oid] = SnmpBer.Value(oid, type, value);
            string model = state.Manufacturer + " " + state.Model;
            add(SysDescr, ValueType.TYPE_OCTET_PRIM_STRING, model);
            add(SysObjectId, ValueType.TYPE_OBJECT_IDENTIFIER, "1.3.6.1.4.1.2001.1.1.1");
            add(SysUpTime, ValueType.TYPE_TIMETICKS, (ulong)((DateTime.Now - state.BootTime).TotalMilliseconds / 10));
            add(SysContact, ValueType.TYPE_OCTET_PRIM_STRING, state.SysContact);
            add(SysName, ValueType.TYPE_OCTET_PRIM_STRING, state.SysName);
            add(SysLocation, ValueType.TYPE_OCTET_PRIM_STRING, state.SysLocation);
            add(IfPhysAddress, ValueType.TYPE_OCTET_PRIM_STRING, state.Mac);
            add(HrDeviceDescr, ValueType.TYPE_OCTET_PRIM_STRING, model);

            int[] levels = state.TonerLevel.Concat(state.DrumLevel).Concat(new[] { state.FuserLevel, state.BeltLevel }).ToArray();
            bool empty = levels.Any(l => l == 0);
            bool low = state.TonerLevel.Any(l => l < 10);
            add(HrDeviceStatus, ValueType.TYPE_INTEGER, state.CoverOpen || empty ? 5 : low ? 3 : 2);
            add(HrPrinterStatus, ValueType.TYPE_INTEGER, state.CoverOpen ? 1 : state.PrinterStatus);
            byte errorState = (byte)((low ? 0x20 : 0) | (state.TonerLevel.Any(l => l == 0) ? 0x10 : 0) | (state.CoverOpen ? 0x08 : 0));
            add(HrPrinterDetectedErrorState, ValueType.TYPE_OCTET_PRIM_STRING, new[] { errorState });
            add(PrtGeneralSerialNumber, ValueType.TYPE_OCTET_PRIM_STRING, state.SerialNumber);
            add(PrtMarkerLifeCount, ValueType.TYPE_COUNTER32, (ulong)state.TotalPages);
            add(PrtConsoleDisplayBufferText, ValueType.TYPE_OCTET_PRIM_STRING, state.StatusText());
            string[] parts = state.Colors.Select(c => c + " Toner").Concat(state.Colors.Select(c => c + " Drum")).Concat(new[] { "Fuser", "Belt" }).ToArray();
            for (int i = 0; i < levels.Length; i++)
            {
                string index = (i + 1).ToString();
                add(PrtSuppliesDescription + index, ValueType.TYPE_OCTET_PRIM_STRING, parts[i]);
                add(PrtSuppliesMaxCapacity + index, ValueType.TYPE_INTEGER, 100);
                add(PrtSuppliesLevel + index, ValueType.TYPE_INTEGER, levels[i]);
            }
            add(VendorSerialNumber, ValueType.TYPE_OCTET_PRIM_STRING, state.SerialNumber);
            add(VendorDeepSleep, ValueType.TYPE_INTEGER, state.PowerSave ? 1 : 0);
            add(VendorMac, ValueType.TYPE_OCTET_PRIM_STRING, state.Mib2Mac());
            string mode;
            state.Variables.TryGetValue("OPENAPIMODE", out mode);
            add(VendorLegacyMode, ValueType.TYPE_OCTET_PRIM_STRING, mode ?? string.Empty);
            add(Vendor + "10.0", ValueType.TYPE_OCTET_PRIM_STRING, state.StatusCodes());
            add(Vendor + "30.0", ValueType.TYPE_OCTET_PRIM_STRING, "SEPARATION");
            add(Vendor + "46.0", ValueType.TYPE_OCTET_PRIM_STRING, state.AssetNumber);
            add(Vendor + "50.0", ValueType.TYPE_OCTET_PRIM_STRING, state.Color ? "COLOR" : "MONO");
            add(Vendor + "51.0", ValueType.TYPE_OCTET_PRIM_STRING, state.Manufacturer);
            for (int i = 52; i <= 55; i++)
            {
                add(Vendor + i + ".0", ValueType.TYPE_OCTET_PRIM_STRING, state.FirmwareVersion);
            }
            add(Vendor + "60.0", ValueType.TYPE_INTEGER, 100 - state.TonerLevel[0]);
            add(Vendor + "70.0", ValueType.TYPE_COUNTER32, (ulong)state.ColorPages);
            add(Vendor + "71.0", ValueType.TYPE_COUNTER32, (ulong)state.MonoPages);
            return mib;
        }

        /// <summary>
        /// Every OID that a meta file asks for with Get (not GetNext), as a register of its Type with value 0 or "".
        /// </summary>
        private void LoadMetaOids(string folder)
        {
            if (!Directory.Exists(folder))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(folder, "*.xml", SearchOption.AllDirectories))
            {
                var doc = new XmlDocument();
                try
                {
                    doc.Load(file);
                }
                catch (XmlException)
                {
                    continue;
                }
                foreach (XmlElement e in doc.SelectNodes("//*[@Value and @Type]"))
                {
                    if (e.GetAttribute("Method").IndexOf("next", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        continue;
                    }
                    int type = TypeCode(e.GetAttribute("Type"));
                    foreach (string oid in e.GetAttribute("Value").Split(','))
                    {
                        string trimmed = oid.Trim().TrimStart('.');
                        if (type != 0 && Regex.IsMatch(trimmed, @"^1\.3\.6\.1(\.\d+)+$") && !registers.ContainsKey(trimmed))
                        {
                            registers[trimmed] = SnmpBer.Value(trimmed, type, (type & 0xFF) == ValueType.TYPE_OCTET_PRIM_STRING ? (object)string.Empty : 0);
                        }
                    }
                }
            }
        }

        private static int TypeCode(string type)
        {
            int code;
            if (int.TryParse(type, out code))
            {
                return code;
            }
            MibType named;
            return Enum.TryParse(type, true, out named) ? (int)named : 0;
        }
    }

    /// <summary>
    /// Orders dotted OIDs arc by arc, numerically.
    /// </summary>
    public class OidComparer : IComparer<string>
    {
        public static readonly OidComparer Instance = new OidComparer();

        public int Compare(string x, string y)
        {
            uint[] a = x.TrimStart('.').Split('.').Select(uint.Parse).ToArray();
            uint[] b = y.TrimStart('.').Split('.').Select(uint.Parse).ToArray();
            for (int i = 0; i < Math.Min(a.Length, b.Length); i++)
            {
                if (a[i] != b[i])
                {
                    return a[i].CompareTo(b[i]);
                }
            }
            return a.Length.CompareTo(b.Length);
        }
    }
}
