using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using Ralmevex.Valronia.Biz.ComApi;
using Ralmevex.Valronia.Biz.Common.Collect;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.DatabaseAccess;
using Ralmevex.Valronia.Biz.Printer;
using Ralmevex.Valronia.Biz.SystemMonitor;
using StandIns;
using Xunit;

namespace Gaia.Tests
{
    /// <summary>
    /// Printer, ComApi and Collect through their components as the start chain creates them, against the
    /// printer stand-in on 127.0.0.1 (SNMP and PJL on free ports that the ComApi settings name).
    /// </summary>
    public class PrinterTests : IDisposable
    {
        /// <summary>A white 200 x 100 PNG: the floor map image.</summary>
        private const string MapPng = "iVBORw0KGgoAAAANSUhEUgAAAMgAAABkCAIAAABM5OhcAAAAxklEQVR42u3SMQ0AAAzDsPIn3aKYtMOGECWFA5EAY2EsjAXGwlgYC4yFsTAWGAtjYSwwFsbCWGAsjIWxwFgYC2OBsTAWxgJjYSyMBcbCWBgLjIWxMBYYC2NhLDAWxsJYYCyMhbHAWBgLY4GxMBbGAmNhLIwFxsJYGAuMhbEwFhgLY2EsMBbGwlhgLIyFscBYGAtjgbEwFsYCY2EsjAXGwlgYC4yFsTAWGAtjYSwwFsbCWBgLjIWxMBYYC2NhLDAWxsJYYCx+GyYcg0iDFNMFAAAAAElFTkSuQmCC";

        /// <summary>
        /// The device the tests talk to, created and started in the constructor and stopped in
        /// Dispose. Tests change its State (jobs, MAC, cover, list limits) to steer what the
        /// printer component reads.
        /// </summary>
        private readonly PrinterStandIn device;

        public PrinterTests()
        {
            // Runs before any setting write or component fetch below.
            DataLayer.Start();
            // The started program has its system monitor (SystemController makes it once the start chain ran); ComApi's PJL
            // path writes its log through it.
            ISystemMonitorComponent system = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent();
            // Reflection reaches the private field systemMonitor. When the component reports no
            // monitor, a new SystemMonitorImpl is set there so the PJL path has something to log
            // through.
            FieldInfo monitor = system.GetType().GetField("systemMonitor", BindingFlags.Instance | BindingFlags.NonPublic);
            if (system.GetSystemMonitor() == null)
            {
                monitor.SetValue(system, new SystemMonitorImpl());
            }
            // The SNMP port is a free UDP port and the PJL port a free TCP port, both found by
            // FreePort.
            device = new PrinterStandIn(TestSite.Root, FreePort(SocketType.Dgram, ProtocolType.Udp), FreePort(SocketType.Stream, ProtocolType.Tcp), 0, 0);
            device.Start();
            ISetting setting = SettingFactory.GetInstance().GetComponent();
            // Written before the components are fetched. A timeout value of 1 with a retry count
            // of 0 makes a device that does not answer fail after one short try, which the tests
            // that stop the device rely on.
            foreach (KeyValuePair<string, string> s in new Dictionary<string, string>
            {
                { "ComApiSnmpPort", device.SnmpPort.ToString() }, { "ComApiPjlPort", device.PjlPort.ToString() },
                { "ComApiSnmpTimeOut", "1" }, { "ComApiSnmpRetry", "0" }, { "ComApiDisTimeOut", "1" }
            })
            {
                setting.SetSystemSetting(s.Key, s.Value);
            }
            // DataLayer.Component is given two ways to get each component: the factory default and
            // a call naming the concrete class. Only the printer component is kept, in Printers.
            DataLayer.Component(() => ComApiFactory.GetInstance().GetComponent(), () => ComApiFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.ComApi.ComApiComponent"));
            DataLayer.Component(() => CollectFactory.GetInstance().GetComponent(), () => CollectFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.Collect.CollectComponent"));
            Printers = DataLayer.Component(() => PrinterFactory.GetInstance().GetComponent(), () => PrinterFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.Printer.PrinterComponent"));
        }

        /// <summary>
        /// The printer component fetched in the constructor, which every test that goes through the
        /// component uses.
        /// </summary>
        private IPrinterComponent Printers { get; set; }

        /// <summary>
        /// Some tests have already stopped the device, so in those tests Stop runs a second time
        /// here.
        /// </summary>
        public void Dispose()
        {
            device.Stop();
        }

        /// <summary>
        /// Binding to port 0 lets the OS choose a free port, which is read back before the using
        /// block releases the socket. The port is free at that moment but not held, and the device
        /// binds it afterwards.
        /// </summary>
        private static int FreePort(SocketType type, ProtocolType protocol)
        {
            using (var socket = new Socket(AddressFamily.InterNetwork, type, protocol))
            {
                socket.Bind(new IPEndPoint(IPAddress.Loopback, 0));
                return ((IPEndPoint)socket.LocalEndPoint).Port;
            }
        }

        /// <summary>The stand-in's printer, discovered (or found again) as the GUI's discovery list does it.</summary>
        private IPrinter Discover()
        {
            // The discovery result is dropped and the printer is looked up again by IP, so the
            // caller gets the stored object.
            Printers.DiscoveryPlural(new List<string> { PrinterStandIn.Address }, new List<string>(), new List<string> { "public" });
            return Printers.GetPrinterByIp(PrinterStandIn.Address);
        }

        [Fact]
        public void DiscoveryByListRangeAndAddressSavesAndListsThePrinter()
        {
            List<IPrinter> found = Printers.DiscoveryPlural(new List<string> { "127.0.0.1", "127.0.0.2" }, new List<string>(), new List<string> { "public" });
            Assert.Equal(new[] { "127.0.0.1" }, found.Select(p => p.GetBasicProperty("IP")));
            // The stored list is read back. The MAC comes as space-separated hex bytes, and the
            // name and serial number match what the device reports.
            IPrinter printer = Printers.GetAllPrinters().GetPrinters().Single(p => p.GetBasicProperty("IP") == PrinterStandIn.Address);
            Assert.Equal("00 80 87 12 34 56", printer.GetBasicProperty("Mac"));
            Assert.Contains("C610", printer.GetBasicProperty("ModelClass"));
            Assert.Equal("printer-standin", printer.GetProperty("Discovery.Name").ToString());
            Assert.Equal(device.State.SerialNumber, printer.GetProperty("Number.SerialNumber").ToString());
            Assert.Equal(printer.GetPrinterID(), Printers.GetPrinterIdByIp(PrinterStandIn.Address));

            Assert.Contains(Printers.Discovery("127.0.0.1", "127.0.0.2"), p => p.GetBasicProperty("IP") == PrinterStandIn.Address);
            Assert.Empty(Printers.Discovery("127.0.0.3", "127.0.0.3"));
            Assert.Null(Printers.GetPrinterByIp("127.0.0.3"));
        }

        [Fact]
        public void StatusRefreshReadsAndSavesStatusSuppliesAndCounters()
        {
            IPrinter printer = Discover();
            // One second is taken off so a row stamped at the start of the current second still
            // counts as after before.
            DateTime before = DateTime.Now.AddSeconds(-1);
            // Two jobs of 30 and 5 pages give the 35 expected below as both MaxPage and TotalPage.
            device.State.PrintJob("alice", "1234", 30, true);
            device.State.PrintJob("bob", "1234", 5, false);
            device.State.CoverOpen = true;

            // Refresh reads from the device and Save stores the values, so GetListProperties can
            // find the PageCount row written since before.
            printer.Refresh();
            printer.Save();
            Assert.Contains("40021", printer.GetProperty("Status.Status").ToString());
            Assert.Equal("Cover open", printer.GetProperty("Status.StatusText").ToString());
            Assert.Equal("96", printer.GetProperty("Supply.BlackToner").ToString());
            Assert.Equal("35", printer.GetProperty("PageCount.MaxPage").ToString());
            Assert.Equal("COLOR", printer.GetProperty("Config.ColorType").ToString());
            List<List<IPrinterProperty>> saved = printer.GetListProperties("PageCount", before);
            Assert.Contains(saved, row => row.Any(p => p.GetName() == "TotalPage" && p.GetValue().ToString() == "35"));

            device.State.CoverOpen = false;
            // With the cover closed, a refresh of only the Status group through the all-printers
            // list updates the same printer, which is read back by id.
            Printers.GetAllPrinters().Refresh("Status");
            Assert.Equal("Ready", Printers.GetPrinter(printer.GetPrinterID()).GetProperty("Status.StatusText").ToString());
        }

        [Fact]
        public void JobLogIsReadOverPjlInPagesParsedSavedAndReadBackByDate()
        {
            IPrinter printer = Discover();
            DateTime from = DateTime.Now.AddMinutes(-1);
            // Job i goes to user i and has i+1 pages, so user0 has 1 page and user11 has 12, the
            // pair checked below.
            for (int i = 0; i < 12; i++)
            {
                device.State.PrintJob("user" + i, "12" + i, i + 1, i % 2 == 0);
            }

            // GetJobLog(true) reads the log over PJL. The twelve entries returned must match the
            // twelve the device counts as delivered.
            List<PrinterJobLog> read = printer.GetJobLog(true);
            Assert.Equal(12, read.Count);
            Assert.Equal(12, device.State.Delivered);
            // Looks for saved logs of this printer from a minute ago to a minute ahead. A window
            // from two days back to one day back holds none.
            List<PrinterJobLog> saved = Printers.GetJobLogByInfo(printer.GetPrinterID(), from, DateTime.Now.AddMinutes(1), null, null, null, null, 100);
            Assert.Contains(saved, log => log.GetProperty("USERID").ToString() == "user11" && log.GetProperty("PAGES").ToString() == "12");
            Assert.Empty(Printers.GetJobLogByInfo(printer.GetPrinterID(), from.AddDays(-2), from.AddDays(-1), null, null, null, null, 100));
        }

        [Fact]
        public void PrintJobSentToThePjlPortIsCollectedFromTheJobLog()
        {
            IPrinter printer = Discover();
            DateTime from = DateTime.Now.AddMinutes(-1);
            // The PJL Universal Exit Language sequence, which switches the port back to PJL
            // between the parts of the job.
            const string uel = "\x1b%-12345X";
            using (var client = new TcpClient(PrinterStandIn.Address, device.PjlPort))
            {
                // Two pages in grey for frank; the echo after the job answers once the device has taken it.
                byte[] job = Encoding.ASCII.GetBytes(uel + "@PJL JOB NAME=\"report\"\r\n@PJL SET USERNAME=\"frank\"\r\n@PJL SET RENDERMODE=GRAYSCALE\r\n"
                    + "@PJL ENTER LANGUAGE=PCL\r\n\x1bEpage one\fpage two\f\x1bE" + uel + "@PJL EOJ NAME=\"report\"\r\n" + uel + "@PJL ECHO taken\r\n");
                NetworkStream stream = client.GetStream();
                // A ten-second read timeout stops the wait below from hanging if the device never
                // echoes.
                stream.ReadTimeout = 10000;
                stream.Write(job, 0, job.Length);
                // The loop starts at 0 so it reads at least once. It stops at the form feed that
                // ends a PJL ECHO reply, or at -1 when the stream ends.
                for (int b = 0; b >= 0 && b != '\f'; b = stream.ReadByte())
                {
                }
            }

            // Only this job is in the log. The test expects the GRAYSCALE render mode to come back
            // as MONO and the two form-fed pages as 2.
            PrinterJobLog read = printer.GetJobLog(true).Single();
            Assert.Equal(new[] { "frank", "report", "2", "MONO" }, new[] { "USERNAME", "JOBNAME", "PAGES", "COLOR" }.Select(f => read.GetProperty(f).ToString()));
            List<PrinterJobLog> saved = Printers.GetJobLogByInfo(printer.GetPrinterID(), from, DateTime.Now.AddMinutes(1), null, null, null, null, 100);
            Assert.Contains(saved, log => log.GetProperty("USERNAME").ToString() == "frank" && log.GetProperty("PAGES").ToString() == "2");
        }

        [Fact]
        public void RefreshIsRefusedWhenTheAddressAnswersWithAnotherMacOrNotAtAll()
        {
            IPrinter printer = Discover();
            // With the device unchanged, a first refresh leaves the connect status empty.
            printer.Refresh("Status");
            Assert.Equal(string.Empty, printer.GetConnectStatus());
            // After the MAC changes, the address answers as another device. The refresh is refused
            // and the cover-open status it would have read is not stored.
            device.State.Mac = new byte[] { 0x00, 0x80, 0x87, 0x65, 0x43, 0x21 };
            device.State.CoverOpen = true;
            printer.Refresh("Status");
            Assert.Equal("CantConnection", printer.GetConnectStatus());
            Assert.DoesNotContain("40021", printer.GetProperty("Status.Status").ToString());

            // With the device stopped, nothing answers and the refresh gets the same refusal.
            device.Stop();
            printer.Refresh("Status");
            Assert.Equal("CantConnection", printer.GetConnectStatus());
        }

        [Fact]
        public void RefreshAsksTheSecondInterfaceWhenTheFirstAnswersADefaultMac()
        {
            IPrinter printer = Discover();
            // The stand-in has no second interface: give it one that answers the MAC that discovery stored.
            object agent = typeof(PrinterStandIn).GetField("snmp", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(device);
            var registers = (Dictionary<string, SnmpVarBind>)agent.GetType().GetField("registers", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(agent);
            registers["1.3.6.1.2.1.2.2.1.6.2"] = SnmpBer.Value("1.3.6.1.2.1.2.2.1.6.2", Ralmevex.Valronia.Biz.ComApi.ValueType.TYPE_OCTET_PRIM_STRING, device.State.Mac);
            // The first interface now answers a different MAC. The test expects the refresh still
            // to connect, through the stored MAC on the second interface.
            device.State.Mac = new byte[] { 0xab, 0x00, 0x00, 0x02, 0x06, 0x00 };
            printer.Refresh("Status");
            Assert.Equal(string.Empty, printer.GetConnectStatus());
            // A second different first-interface MAC gives the same outcome.
            device.State.Mac = new byte[] { 0x00, 0x99, 0x00, 0x02, 0x06, 0x00 };
            printer.Refresh("Status");
            Assert.Equal(string.Empty, printer.GetConnectStatus());
        }

        [Fact]
        public void JobLogOfOlderFirmwareIsReadAndEachReadTakesOnlyNewJobs()
        {
            IPrinter printer = Discover();
            // The version is set before the job is printed. Each GetJobLog returns only jobs not
            // returned before, so the second read is empty and the third returns only the new job.
            device.State.KakinVersion = "3FFFFFE";
            device.State.PrintJob("dave", "5555", 3, false);
            Assert.Equal(new[] { "dave" }, printer.GetJobLog(true).Select(log => log.GetProperty("USERID").ToString()));
            Assert.Empty(printer.GetJobLog(true));
            device.State.PrintJob("erin", "6666", 1, true);
            Assert.Equal(new[] { "erin" }, printer.GetJobLog(true).Select(log => log.GetProperty("USERID").ToString()));
        }

        [Fact]
        public void MetaNamingOnlyTheFxJobLogControllerKeepsTheDefaultCommonOne()
        {
            // The common printer meta XML is copied to a temporary file, with the JobLogController
            // class name replaced by FxJobLogController.
            string meta = Path.Combine(Path.GetTempPath(), "meta-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(meta, File.ReadAllText(Path.Combine(TestSite.Root, "xml", "PrinterMeta", "valroNiaCommon.xml"))
                .Replace("Ralmevex.Valronia.Biz.Printer.JobLogController", "Ralmevex.Valronia.Biz.Printer.FxJobLogController"));
            try
            {
                // The temporary path is passed both as the main file and as the only entry of the
                // file list.
                PrinterType type = new PrinterMetaUtil(meta, new[] { meta }).PrinterParser(true);
                Assert.IsType<JobLogController>(type.JobLogControlerExecutor);
                Assert.IsType<FxJobLogController>(type.FxJobLogControlerExecutor);
            }
            finally
            {
                // Removed even when an assertion fails.
                File.Delete(meta);
            }
        }

        [Fact]
        public void AccessControlReportsWhatTheDeviceRefuses()
        {
            IPrinter printer = Discover();
            // The PIN list is cleared first, so the limit of 2 set next counts from zero.
            printer.DeleteAllPin();
            device.State.Variables["PINMAXCOUNT"] = "2";
            // AddPin returns the PINs it added. With a limit of 2, 1111 fits. In the next call
            // 1111 is already there, 2222 takes the second place and 3333 is over the limit, so
            // only 2222 comes back.
            Assert.Equal(new[] { "1111" }, printer.AddPin(new List<string> { "1111" }).Select(p => p.GetId()));
            Assert.Equal(new[] { "2222" }, printer.AddPin(new List<string> { "1111", "2222", "3333" }).Select(p => p.GetId()));
            // DeletePin returns what it could not delete. 9999 was never added, so it is the only
            // key returned, and the device keeps 2222.
            Assert.Equal(new[] { "9999" }, printer.DeletePin(new List<string> { "1111", "9999" }).Select(p => p.Key));
            Assert.Equal(new[] { "2222" }, device.State.Lists["PIN"].Keys);

            printer.ResetNamePin();
            device.State.Variables["KAKINNUMMAXNAME"] = "1";
            // With the name-PIN limit at 1, the first pair is stored and the second comes back as
            // refused.
            List<KeyValuePair<string, string>> refused = printer.SetNamePin(new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("alice", "1111"), new KeyValuePair<string, string>("bob", "2222")
            });
            Assert.Equal(new[] { "bob" }, refused.Select(p => p.Key));
            Assert.Equal(new[] { "alice" }, printer.GetNamePinList().Select(p => p.Key));
        }

        [Fact]
        public void CardLoginNamesAreQuotedAndAttributeSavesReportUnknownEntries()
        {
            IPrinter printer = Discover();
            // A name that holds a space is added and read back whole.
            Assert.Equal(new[] { "john smith" }, printer.AddCapmLoginName(new List<string> { "john smith" }).Select(n => n.GetName()));
            CapmLoginName name = printer.GetCapmLoginName(new List<string> { "john smith" }).Single();
            name.SetAttribute("COPY", "OFF");
            // This name is built locally and never added, so the save reports it as unknown. The
            // attribute of the real name still reaches the device.
            var ghost = new CapmLoginName("nobody here", PrinterStandIn.Address);
            ghost.SetAttribute("COPY", "OFF");
            Assert.Equal(new[] { "nobody here" }, printer.SaveCapmLoginName(new List<CapmLoginName> { name, ghost }).Select(p => p.Key));
            Assert.Equal("OFF", printer.GetCapmLoginName().Single().GetAttribute("COPY").Value);
            // DeleteCapmLoginName returns null when nothing was refused, and the device's
            // LOGINNAME list is then empty.
            Assert.Null(printer.DeleteCapmLoginName(new List<string> { "john smith" }));
            Assert.Empty(device.State.Lists["LOGINNAME"]);

            // A PIN never added to the device, which SavePin reports back by its key.
            Pin unknown = new Pin("8888", PrinterStandIn.Address);
            unknown.SetAttribute("COPY", "OFF");
            Assert.Equal(new[] { "8888" }, printer.SavePin(new List<Pin> { unknown }).Select(p => p.Key));
        }

        [Fact]
        public void GroupsAndMapsKeepTheirPrintersAndPositions()
        {
            IPrinter printer = Discover();
            // A random eight-character suffix keeps group names apart between runs.
            IPrinterGroup group = Printers.AddPrinterGroup("floor-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            group.AddPrinter(printer);
            Assert.Contains(Printers.GetPrinterGroup(group.GetGroupId()).GetPrinters(), p => p.GetPrinterID() == printer.GetPrinterID());
            // Asking for an existing name returns the same group object.
            Assert.Same(group, Printers.GetOrAddPrinterGroup(group.GetGroupName()));

            // The image goes into the GroupMaps folder under the site root, and CreateMap is given
            // only its file name.
            string image = Path.Combine(TestSite.Root, "GroupMaps", "map-" + Guid.NewGuid().ToString("N") + ".png");
            File.WriteAllBytes(image, Convert.FromBase64String(MapPng));
            try
            {
                PrinterGroupMap map = PrinterGroupMapUtil.GetInstance().CreateMap(Path.GetFileName(image));
                // The image is 200 x 100, so (50, 60) lies inside it and (300, 60) outside. The
                // test expects no printer points after these two calls, and the printer placed
                // only by the third call, which repeats (50, 60).
                map.AddPriner(printer, 50, 60);
                map.AddPriner(printer, 300, 60);
                Assert.Empty(map.PrinterPoints);
                map.AddPriner(printer, 50, 60);
                map.Save();
                group.SetMap(map.MapId);
                // The map is reloaded by id, and the printer's point must still be (50, 60).
                PrinterPoint point = PrinterGroupMapUtil.GetInstance().GetMap(map.MapId).PrinterPoints.Single(p => p.Key.GetPrinterID() == printer.GetPrinterID()).Value;
                Assert.Equal(new[] { 50, 60 }, new[] { point.X, point.Y });
                // The map is deleted from the list before the finally block removes its image
                // file.
                PrinterGroupMapUtil.GetInstance().DeleteMap(map.MapId);
                Assert.DoesNotContain(PrinterGroupMapUtil.GetInstance().GetMap(), m => m.MapId == map.MapId);
            }
            finally
            {
                File.Delete(image);
            }

            // Removing the printer leaves the group empty, and deleting the group drops it from
            // the group list.
            group.DeletePrinter(printer);
            Assert.Empty(Printers.GetPrinterGroup(group.GetGroupId()).GetPrinters());
            group.Delete();
            Assert.DoesNotContain(Printers.GetPrinterGroup(), g => g.GetGroupId() == group.GetGroupId());
        }

        [Fact]
        public void AccessControlPinsAndNamePinsAreKeptOnTheDevice()
        {
            IPrinter printer = Discover();
            printer.DeleteAllPin();
            Assert.Equal(2, printer.AddPin(new List<string> { "1111", "2222" }).Count);
            // Sorted because the order of the device's list is not relied on.
            Assert.Equal(new[] { "1111", "2222" }, printer.GetPin().Select(p => p.GetId()).OrderBy(id => id));
            Pin pin = printer.GetPin(new List<string> { "1111" }).Single();
            pin.SetAttribute("COPY", "OFF");
            pin.Save();
            // The save is sent without waiting for an answer: give the device its moment.
            for (int i = 0; i < 50 && device.State.Lists["PIN"]["1111"].Attributes["COPY"] != "OFF"; i++)
            {
                // Polls up to 50 times at 20 ms each, about one second in all, until the device
                // shows COPY as OFF.
                System.Threading.Thread.Sleep(20);
            }
            Assert.Equal("OFF", printer.GetPin(new List<string> { "1111" }).Single().GetAttribute("COPY").Value);
            printer.DeletePin(new List<string> { "2222" });
            // Only 1111 is left on the device after 2222 is deleted.
            Assert.Equal(new[] { "1111" }, device.State.Lists["PIN"].Keys);

            printer.SetNamePin(new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("alice", "1111"), new KeyValuePair<string, string>("bob", "2222") });
            // A later SetNamePin for a name already stored replaces its PIN: the second name goes
            // from 2222 to 3333 and the first stays.
            printer.SetNamePin(new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("bob", "3333") });
            Assert.Equal(new[] { "alice=1111", "bob=3333" }, printer.GetNamePinList().Select(p => p.Key + "=" + p.Value));
            printer.DeleteNamePin(new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("alice", "1111") });
            Assert.Equal(new[] { "bob" }, printer.GetNamePinList().Select(p => p.Key));
            printer.ResetNamePin();
            // ResetNamePin empties the device's name-PIN table.
            Assert.Empty(device.State.NamePins);

            Assert.Equal(new string('1', 26), printer.GetKakinVersion());
            Assert.Equal(AuthMode.PIN, printer.GetDefaultAuthMode());
            printer.SetUserAuthMode(UserAuthMode.LOCAL);
            Assert.Equal(UserAuthMode.LOCAL, printer.GetUserAuthMode());
        }

        [Fact]
        public void DeletePrinterWithLogsRebootAndErrorLog()
        {
            IPrinter printer = Discover();
            // One job is read into the saved log so there are rows to delete later. The id is kept
            // because the printer is deleted before the last check.
            device.State.PrintJob("carol", "4444", 2, false);
            printer.GetJobLog(true);
            int id = printer.GetPrinterID();

            // The device counts reboot requests, so one call makes the count 1.
            printer.VelrotroSystemReboot();
            Assert.Equal(1, device.State.RebootCount);

            // SaveErrorLog returns the path of the file it wrote. The file must name the printer
            // by its bracketed id and its IP.
            string file = printer.SaveErrorLog(new Dictionary<string, string> { { "HTTPSERVERTIMEOUT", "1" }, { "HTTPSERVERRETRY", "0" } });
            try
            {
                Assert.Contains("[" + id + "] 127.0.0.1 ErrorLog", File.ReadAllText(file));
            }
            finally
            {
                File.Delete(file);
                // The directory is removed only if it is empty once the file is gone, so other
                // files in it are kept.
                if (!Directory.EnumerateFileSystemEntries(Path.GetDirectoryName(file)).Any())
                {
                    Directory.Delete(Path.GetDirectoryName(file));
                }
            }

            // Job logs are deleted with both arguments null, then the printer itself. After that,
            // neither the printer nor its logs can be found by id.
            printer.DeleteJobLogByInfo(null, null);
            printer.Delete();
            Assert.Null(Printers.GetPrinterByIp(PrinterStandIn.Address));
            Assert.Empty(Printers.GetJobLogByInfo(id, null, null, null, null, null, null, 100));
        }

        [Fact]
        public void ErrorLogPageIsFetchedWithGet()
        {
            int port;
            // HttpReceiver starts a listener and hands back its port through the out argument.
            HttpListener listener = UserInformTests.HttpReceiver(new List<string>(), out port);
            try
            {
                // What ErrorLogUtil asks for each error page of a printer.
                Assert.Equal("OK", ComApiFactory.GetInstance().GetComponent().GetHttpManager().HttpGet("http://127.0.0.1:" + port + "/status/errorlog.txt",
                    new Dictionary<string, string> { { "HTTPSERVERTIMEOUT", "1" }, { "HTTPSERVERRETRY", "0" } }));
            }
            finally
            {
                // Stopped even when the assertion fails.
                listener.Stop();
            }
        }

        [Fact]
        public void CollectionWithAConditionFileStoresThePrinters()
        {
            ICollectComponent collect = CollectFactory.GetInstance().GetComponent();
            ICollectUnit unit = collect.CreateCollectUnit();
            // Runs the condition named PrinterCollect. Exactly one collected data entry is
            // expected, and it must include the device's printer.
            Dictionary<string, List<ICollectData>> result = unit.ExecuteCollection(unit.GetCollectCondition("PrinterCollect"));
            ICollectData data = result.Values.SelectMany(v => v).Single();
            Assert.Contains(data.GetPrinterCollectedData(), p => p.GetBasicProperty("IP") == PrinterStandIn.Address);
            IDataStore store = DatabaseAccessFactory.Instance.DatabaseAccess.CreateDataStore();
            AbstractUserTableFormat table = store.CreateUserTableFormat("CollectPrinterread",
                Path.Combine(TestSite.Root, "xml", "CollectComponent", "Tables", "CollectPrinter", "CollectPrinter_S.xml"));
            store.ReadDBDataSet(table);
            IDataRec row = store.GetDataRecordList(table).GetDataRecordCollection("IP='127.0.0.1'").Single();
            Assert.Equal("00 80 87 12 34 56", row.GetDataObject("Mac"));
        }

        [Fact]
        public void PinAttributesSavedToAPrinterThatDoesNotAnswerRaiseTheConnectionError()
        {
            IPrinter printer = Discover();
            printer.DeleteAllPin();
            printer.AddPin(new List<string> { "4444" });
            Pin pin = printer.GetPin(new List<string> { "4444" }).Single();
            pin.SetAttribute("COPY", "OFF");
            // The PIN and its change are made while the device is up. Stopping it before Save
            // makes the save throw a GaiaException whose message holds JA_WSCONNECTERR.
            device.Stop();
            Assert.Contains("JA_WSCONNECTERR", Assert.Throws<GaiaException>(() => pin.Save()).GetErrorMsg());
        }

        [Fact]
        public void PinsAreAddedAndReadWhileAFailedPossibleAttributesReplyIsStored()
        {
            IPrinter printer = Discover();
            printer.DeleteAllPin();
            ISetting setting = SettingFactory.GetInstance().GetComponent();
            string key = printer.GetPrinterID().ToString();
            SettingInfo stored = setting.GetNormalSetting("PrinterSetting", key);
            // Keeps this printer's current pinAttributes value, or an empty string when there is
            // none, so the finally block can write it back.
            string kept = stored != null && stored.Info.ContainsKey("pinAttributes") ? stored.Info["pinAttributes"] : string.Empty;
            // The device's answer to the possible-attributes query, kept as a former failure left it.
            setting.SetNormalSetting("PrinterSetting", new SettingInfo { Key = key, Info = new Dictionary<string, string> { { "pinAttributes", "@PJL\r\nFAILED\r\n" } } });
            try
            {
                // Even with the failed reply stored, the PIN is added and its COPY attribute reads
                // ON.
                Assert.Equal(new[] { "5555" }, printer.AddPin(new List<string> { "5555" }).Select(p => p.GetId()));
                Assert.Equal("ON", printer.GetPin(new List<string> { "5555" }).Single().GetAttribute("COPY").Value);
            }
            finally
            {
                setting.SetNormalSetting("PrinterSetting", new SettingInfo { Key = key, Info = new Dictionary<string, string> { { "pinAttributes", kept } } });
            }
        }

        [Fact]
        public void JobLogTableValuesKeepTheirNonAsciiCharacters()
        {
            IPrinter printer = Discover();
            DateTime from = DateTime.Now.AddMinutes(-1);
            // The paper name is the first cell of the job's PAGEDETAIL table.
            device.State.PrintJob("greta", "7777", 2, false, "B\u00fcttenpapier");
            printer.GetJobLog(true);
            List<PrinterJobLog> saved = Printers.GetJobLogByInfo(printer.GetPrinterID(), from, DateTime.Now.AddMinutes(1), null, null, null, null, 100);
            Assert.Equal("B\u00fcttenpapier", saved.Single(log => log.GetProperty("USERNAME").ToString() == "greta").GetProperty("PAGEDETAIL.PAPERSIZE"));
        }

        [Fact]
        public void GroupRefreshSavesThePrintersBasicRow()
        {
            IPrinter printer = Discover();
            var accesser = Ralmevex.Valronia.Biz.Printer.PrinterDataBaseAccesser.GetInstance();
            string where = "PrinterId = " + printer.GetPrinterID();
            // UpdateTime is read straight from the PrinterInfo row through the database accesser,
            // before and after a full refresh.
            DateTime before = (DateTime)accesser.GetAllRecordList("PrinterInfo", where, null).Single().GetDataObject("UpdateTime");
            // Waits just over a second so the later UpdateTime can be strictly greater, even if
            // times are kept only to the second.
            System.Threading.Thread.Sleep(1100);
            Printers.GetAllPrinters().Refresh();
            DateTime after = (DateTime)accesser.GetAllRecordList("PrinterInfo", where, null).Single().GetDataObject("UpdateTime");
            Assert.True(after > before, after.ToString("O") + " is not after " + before.ToString("O"));
        }
    }
}
