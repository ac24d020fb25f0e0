// Stand-in for a network printer of the maker's family on 127.0.0.1 (a device), which no test machine has.
// It answers what the project sends to a printer: SNMP v1/v2c GET/GETNEXT/SET (SnmpAgent.cs), PJL over raw
// TCP with the commands of xml/Printer/AccessCommand/CommandString.xml and the job-log command of the printer
// meta XML (PjlServer.cs), the sXP2 Open-API SOAP service that AccessControl reaches through SxpSoap at
// http://IP:port/OutputManagement/ (SxpService.cs) and the JA SOAP service that ClientAgent reaches at
// http://IP:port/OutputManagementService/ (JaService.cs). Every answer comes from the state below, which the
// requests change; PrintJob adds a job the way a user printing at the panel would, as does a print job sent to the PJL port.
// Usage: mono PrinterStandIn.exe [--fx] [snmpPort] [pjlPort] [openApiPort] [jaPort] [siteRoot]
//        (defaults 161 9100 80 8081, siteRoot = the folder above bin; --fx: a printer of the second family, model RX1
//        in the LEGACY Open-API mode, whose PINs the Printer component keeps over JA); tests: new PrinterStandIn(...).Start()/Stop().
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace StandIns
{
    public class PrinterStandIn
    {
        public const string Address = "127.0.0.1";

        public readonly int SnmpPort;
        public readonly int PjlPort;
        public readonly int OpenApiPort;
        public readonly int JaPort;
        public readonly string SiteRoot;
        public readonly DeviceState State = new DeviceState();

        private SnmpAgent snmp;
        private PjlServer pjl;
        private SxpHost sxp;
        private JaHost ja;

        /// <summary>
        /// siteRoot is the web root (Gaia.AbsPath) whose xml/Printer/AccessCommand/CommandString.xml and
        /// xml/PrinterMeta/*.xml name the PJL commands to answer. A port of 0 leaves that service off.
        /// </summary>
        public PrinterStandIn(string siteRoot, int snmpPort = 161, int pjlPort = 9100, int openApiPort = 80, int jaPort = 8081)
        {
            SiteRoot = siteRoot;
            SnmpPort = snmpPort;
            PjlPort = pjlPort;
            OpenApiPort = openApiPort;
            JaPort = jaPort;
        }

        public void Start()
        {
            if (SnmpPort > 0)
            {
                snmp = new SnmpAgent(State, SnmpPort, SiteRoot);
                snmp.Start();
            }
            if (PjlPort > 0)
            {
                pjl = new PjlServer(State, PjlPort, SiteRoot);
                pjl.Start();
            }
            if (OpenApiPort > 0)
            {
                sxp = new SxpHost(State, OpenApiPort);
                sxp.Start();
            }
            if (JaPort > 0)
            {
                ja = new JaHost(State, JaPort);
                ja.Start();
            }
        }

        public void Stop()
        {
            if (ja != null) ja.Stop();
            if (sxp != null) sxp.Stop();
            if (pjl != null) pjl.Stop();
            if (snmp != null) snmp.Stop();
            ja = null;
            sxp = null;
            pjl = null;
            snmp = null;
        }

        public static void Main(string[] args)
        {
            bool fx = args.Contains("--fx");
            args = args.Where(a => a != "--fx").ToArray();
            Func<int, int, int> port = (i, d) => args.Length > i ? int.Parse(args[i]) : d;
            string root = args.Length > 4 ? args[4] : Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ".."));
            var device = new PrinterStandIn(root, port(0, 161), port(1, 9100), port(2, 80), port(3, 8081));
            if (fx)
            {
                device.State.Model = "RX1";
                device.State.Variables["OPENAPIMODE"] = "LEGACY";
            }
            device.Start();
            Console.WriteLine("Printer stand-in " + device.State.Model + " on " + Address + ": SNMP " + device.SnmpPort + ", PJL " + device.PjlPort
                + ", Open-API " + device.OpenApiPort + ", JA " + device.JaPort + ". Ctrl+C stops it.");
            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            device.Stop();
        }
    }

    /// <summary>
    /// One entry of a device list (PIN, card login name, application, document, host name): its attributes
    /// in the order the device defines them.
    /// </summary>
    public class DeviceEntry
    {
        public readonly Dictionary<string, string> Attributes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// What the device holds. All members are guarded by locking this object.
    /// </summary>
    public class DeviceState
    {
        // Identity (what discovery and the status refresh read)
        public string Model = "C610";
        public string Manufacturer = "VELROTRO";
        public string SysName = "printer-standin";
        public string SysContact = "admin@127.0.0.1";
        public string SysLocation = "loopback";
        public string SerialNumber = "SN0000000001";
        public byte[] Mac = { 0x00, 0x80, 0x87, 0x12, 0x34, 0x56 };
        /// <summary>MAC of the wireless LAN interface (the maker's MAC object); discovery on the wired MAC tells the two apart.</summary>
        public byte[] WirelessMac = { 0x00, 0x80, 0x87, 0x12, 0x34, 0x57 };
        public DateTime BootTime = DateTime.Now;
        public int RebootCount;

        /// <summary>Feature bits of the job-accounting firmware, as the hex text the device reports.</summary>
        public string KakinVersion = "3FFFFFF";

        /// <summary>Password of the device administrator (sXP login "admin", JA login, PJL password check).</summary>
        public string AdminName = "admin";
        public string AdminPassword = "admin";

        // Engine: supplies in percent, page counters
        public readonly string[] Colors = { "Black", "Cyan", "Magenta", "Yellow" };
        public readonly int[] TonerLevel = { 100, 100, 100, 100 };
        public readonly int[] DrumLevel = { 100, 100, 100, 100 };
        public int FuserLevel = 100;
        public int BeltLevel = 100;
        public bool Color = true;
        public bool CoverOpen;
        public bool PowerSave;
        public string AssetNumber = string.Empty;
        public string FirmwareVersion = "A1.00";
        public int TotalPages;
        public int ColorPages;
        public int MonoPages;
        /// <summary>Host-resources printer status: 3 idle, 4 printing, 5 warmup; 1 other when a cover is open.</summary>
        public int PrinterStatus = 3;

        /// <summary>PJL environment variables (DEFAULT/SET, DINQUIRE/INQUIRE) and the settings CommandString sets.</summary>
        public readonly Dictionary<string, string> Variables = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "PRINTPOLICY", "OFF" }, { "DEFAULTAUTHMODE", "PIN" }, { "USERAUTHMODE", "LOCAL" },
            { "KAKINLOGFULLMODE", "JOBCANCEL" }, { "ACQUIRELOGSMODE", "OFF" }, { "ACQUIRELOGSONLYMODE", "OFF" },
            { "KAKINSERVERID", "0" }, { "EDITLOCKCOUNTER", "0" }, { "ICCARDMODE", "OFF" }, { "OPENAPIMODE", "STANDARD" },
            { "DEFAULTACCESSCONTROL", "OFF" }, { "LOGINTERVAL", "60" }, { "JAVAVMVERSION", "0" }, { "VELROTROLOGGINGABLE", "ON" },
            { "VELROTROUSER", "0" }, { "PINMAXCOUNT", "1000" }, { "KAKINNUMMAXNAME", "1000" },
            { "CAPMLOGINNAMEMAXCOUNT", "100" }, { "CAPMAPPLICATIONMAXCOUNT", "100" }, { "CAPMDOCUMENTMAXCOUNT", "100" },
            { "CAPMHOSTNAMEMAXCOUNT", "100" }, { "ENGINEBLACKDRUMLIMIT", "30000" }, { "ENGINECYANDRUMLIMIT", "30000" },
            { "ENGINEMAGENTADRUMLIMIT", "30000" }, { "ENGINEYELLOWDRUMLIMIT", "30000" }, { "CLEARDRUMLIMIT", "30000" },
            { "WHITEDRUMLIMIT", "30000" }, { "CLEARTONERDOTCOUNTLIMIT", "0" }, { "WHITETONERDOTCOUNTLIMIT", "0" },
            { "VENDERID", "4" }, { "PERSONALITY", "PCL" }, { "COPIES", "1" }, { "DUPLEX", "OFF" }, { "PAPER", "A4" }
        };

        /// <summary>Optional products the device reports as KEY=VALUE (Security/Document products).</summary>
        public readonly Dictionary<string, string> Systems = new Dictionary<string, string> { { "HDDSIZE", "160000" } };

        /// <summary>Attribute names and allowed values of the access-control lists (first value = default).</summary>
        public readonly Dictionary<string, string[]> PossibleAttributes = new Dictionary<string, string[]>
        {
            { "PRINT", new[] { "ON", "OFF" } }, { "PCPRN", new[] { "ON", "OFF" } }, { "PCPRNCOL", new[] { "ON", "OFF" } },
            { "USBMEMORYTOPRN", new[] { "ON", "OFF" } }, { "SCANTOPRN", new[] { "ON", "OFF" } }, { "COPY", new[] { "ON", "OFF" } }
        };

        /// <summary>Access-control lists by kind: PIN, LOGINNAME, APPLICATION, DOCUMENT, HOSTNAME.</summary>
        public readonly Dictionary<string, Dictionary<string, DeviceEntry>> Lists = new Dictionary<string, Dictionary<string, DeviceEntry>>
        {
            { "PIN", new Dictionary<string, DeviceEntry>() }, { "LOGINNAME", new Dictionary<string, DeviceEntry>() },
            { "APPLICATION", new Dictionary<string, DeviceEntry>() }, { "DOCUMENT", new Dictionary<string, DeviceEntry>() },
            { "HOSTNAME", new Dictionary<string, DeviceEntry>() }
        };

        /// <summary>Name-PIN and name-password lists, in registration order.</summary>
        public readonly List<KeyValuePair<string, string>> NamePins = new List<KeyValuePair<string, string>>();
        public readonly List<KeyValuePair<string, string>> NamePasswords = new List<KeyValuePair<string, string>>();

        /// <summary>Device file system (FSDOWNLOAD/FSUPLOAD/FSDIRLIST/FSDELETE), by path ("1:\\common\\x").</summary>
        public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        public readonly HashSet<string> Directories = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "1:", "1:\\common", "1:\\common\\ICCardAD" };

        /// <summary>Job log: each job is its fields; LOGID counts from 1. Jobs before Delivered were read out.</summary>
        public readonly List<Dictionary<string, string>> Jobs = new List<Dictionary<string, string>>();
        public int NextJobId = 1;
        public int Delivered;

        // sXP2 Open-API store (SxpService.cs)
        public readonly SxpStore Sxp = new SxpStore();
        // JA store (JaService.cs)
        public readonly JaStore Ja = new JaStore();

        /// <summary>
        /// A job printed at the device: counters and supplies go down, the job log gets a record with the
        /// field names of the printer meta XML (PrinterJobLog/ReturnValue/Value@Name).
        /// </summary>
        public void PrintJob(string userName, string pin, int pages, bool color, string paperSize = "A4", bool duplex = false, string jobName = "Document", string hostName = "127.0.0.1")
        {
            lock (this)
            {
                TotalPages += pages;
                if (color)
                {
                    ColorPages += pages;
                }
                else
                {
                    MonoPages += pages;
                }
                for (int i = 0; i < 4; i++)
                {
                    if (color || i == 0)
                    {
                        TonerLevel[i] = Math.Max(0, TonerLevel[i] - (pages + 9) / 10);
                        DrumLevel[i] = Math.Max(0, DrumLevel[i] - (pages + 49) / 50);
                    }
                }
                var job = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                job["LOGID"] = (NextJobId++).ToString();
                job["PINID"] = pin ?? string.Empty;
                job["USERID"] = userName;
                job["LOGINNAME"] = userName;
                job["USERNAME"] = userName;
                job["JOBNAME"] = jobName;
                job["FUNCTION"] = "Print";
                job["SERVICE"] = "print";
                job["COLOR"] = color ? "COLOR" : "MONO";
                job["PAPERSIZE"] = paperSize;
                job["DUPLEX"] = duplex ? "ON" : "OFF";
                job["PAGES"] = pages.ToString();
                job["COPIES"] = "1";
                job["HOSTNAME"] = hostName;
                job["PRINTTIME"] = ((long)(DateTime.Now - new DateTime(2000, 1, 1)).TotalSeconds).ToString();
                job["NUMPAGE"] = pages.ToString();
                job["NUMPAPER"] = (duplex ? (pages + 1) / 2 : pages).ToString();
                job["PAGEDETAIL"] = "KEY\tNUMPAPER\tCOLORNUMPAGE\tMONONUMPAGE\n" + paperSize + "\tPLAIN\tNORMAL\t" + job["DUPLEX"] + "\t" + job["NUMPAPER"] + "\t" + (color ? pages : 0) + "\t" + (color ? 0 : pages);
                string[] colours = color ? new[] { "BLACK", "CYAN", "MAGENTA", "YELLOW" } : new[] { "BLACK" };
                job["TONERUSAGE"] = "KEY\tUSAGE\n" + string.Join("\n", colours.Select(c => c + "\t" + ((pages + 9) / 10)));
                job["DRUMUSAGE"] = "KEY\tUSAGE\n" + string.Join("\n", colours.Select(c => c + "\t" + pages));
                Jobs.Add(job);
            }
        }

        /// <summary>
        /// Status codes of the device (PrinterStatus_xx.xml CatLog/PJL@Code), comma-separated.
        /// </summary>
        public string StatusCodes()
        {
            var codes = new List<string>();
            if (CoverOpen)
            {
                codes.Add("40021");
            }
            else
            {
                codes.Add(PowerSave ? "10003" : "10001");
            }
            if (TonerLevel.Any(l => l < 10))
            {
                codes.Add("10006");
            }
            return string.Join(",", codes);
        }

        public string StatusText()
        {
            return CoverOpen ? "Cover open" : TonerLevel.Any(l => l < 10) ? "Toner low" : PowerSave ? "Power save" : "Ready";
        }

        public string Mib2Mac()
        {
            return string.Join(":", WirelessMac.Select(b => b.ToString("X2")));
        }
    }
}
