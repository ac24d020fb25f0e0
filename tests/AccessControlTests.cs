/*
 * Integration tests that drive the access-control and job-accounting components against a
 * simulated printer listening on loopback ports. StandInPrinter.Start starts the data layer and
 * makes sure a system monitor exists. It then picks free ports, starts a PrinterStandIn, stores
 * the port and timeout settings, creates the component chain and discovers the device, returning
 * the IPrinter through an out parameter. xUnit builds a new AccessControlTests instance for each
 * test, so every test calls Start in the constructor and stops its device in Dispose, while stored
 * printers, users, settings and files persist between tests. Tests build XML requests from the
 * Settings and Panel fragments, call the components, then read device.State to see what reached
 * the device.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.Collect;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Common.JobAccount;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.SystemMonitor;
using StandIns;
using Xunit;

namespace Gaia.Tests
{
    /// <summary>
    /// A printer stand-in on free 127.0.0.1 ports named by the ComApi, Open-API and JA settings, with the components up to
    /// the Printer component started as the start chain does and the stand-in discovered; its device password is the one
    /// SetPrinterPassWordAction stores.
    /// </summary>
    public static class StandInPrinter
    {
        /// <summary>
        /// Runs in a fixed order: data layer, system monitor, ports, device, settings, components,
        /// then discovery. The settings are stored before any component below is obtained, so
        /// components built here can find the device's ports through them.
        /// </summary>
        public static PrinterStandIn Start(out IPrinter printer)
        {
            DataLayer.Start();
            ISystemMonitorComponent system = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent();
            if (system.GetSystemMonitor() == null)
            {
                // Fills the private systemMonitor field by reflection when no monitor is set. If
                // that field were renamed, GetField would return null and SetValue would throw a
                // NullReferenceException, failing every test at construction.
                system.GetType().GetField("systemMonitor", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(system, new SystemMonitorImpl());
            }
            // The three TCP ports are chosen in one call so they are distinct. The UDP port is
            // picked on its own, since UDP and TCP ports are numbered independently.
            int[] tcp = FreeTcpPorts(3);
            var device = new PrinterStandIn(TestSite.Root, FreePort(SocketType.Dgram, ProtocolType.Udp), tcp[0], tcp[1], tcp[2]);
            // Bit 6 (common service) off and bit 0 (access control) on: the access-control support that AccessControl checks needs no vendor query.
            device.State.KakinVersion = "3FFFFBF";
            // Started only after KakinVersion is set, so the first query the components send
            // already sees that value.
            device.Start();
            ISetting setting = SettingFactory.GetInstance().GetComponent();
            // A collection initializer adds each pair with Add, so a repeated key throws
            // ArgumentException before any setting is written. The small timeout and retry values
            // keep queries to an unreachable address short.
            foreach (KeyValuePair<string, string> s in new Dictionary<string, string>
            {
                { "ComApiSnmpPort", device.SnmpPort.ToString() }, { "ComApiPjlPort", device.PjlPort.ToString() },
                { "OpenAPIPort", device.OpenApiPort.ToString() }, { "JAPort", device.JaPort.ToString() },
                { "ComApiSnmpTimeOut", "1" }, { "ComApiSnmpRetry", "0" }, { "ComApiSnmpVersion", "1" }, { "ComApiDisTimeOut", "1" },
                { "ComApiDisLevel", "0" }, { "Max.ThreadNum", "8" }, { "ComApiPollingTimeOut", "1" }, { "IsSleepWatch", "false" },
                // The server's own ID, which setup stores and job accounting claims the printer with.
                { "ServerID", "17970262" },
            })
            {
                setting.SetSystemSetting(s.Key, s.Value);
            }
            // Components are obtained in start-chain order (ComApi, Inform, Collect, User, then
            // Printer), and only the Printer component's instance is kept for discovery.
            DataLayer.Component(() => ComApiFactory.GetInstance().GetComponent(), () => ComApiFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.ComApi.ComApiComponent"));
            DataLayer.Component(() => InformFactory.GetInstance().GetComponent(), () => InformFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.Inform.InformComponent"));
            DataLayer.Component(() => CollectFactory.GetInstance().GetComponent(), () => CollectFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.Collect.CollectComponent"));
            DataLayer.Component(() => UserFactory.GetInstance().GetComponent(), () => UserFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.User.UserManager"));
            IPrinterComponent printers = DataLayer.Component(() => PrinterFactory.GetInstance().GetComponent(), () => PrinterFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.Printer.PrinterComponent"));
            // A printer another test left at this address goes first: this stand-in is discovered anew.
            IPrinter left = printers.GetPrinterByIp(PrinterStandIn.Address);
            // Without this delete, discovery would meet the record an earlier test left for the
            // same address, and the ports stored for it could differ from this device's.
            if (left != null)
            {
                left.Delete();
            }
            // Discovers the single loopback address with the usual SNMP community name "public".
            // The empty list passes nothing for that argument.
            printers.DiscoveryPlural(new List<string> { PrinterStandIn.Address }, new List<string>(), new List<string> { "public" });
            // If discovery did not register the device, this lookup yields null and the next line
            // throws, failing the constructor.
            printer = printers.GetPrinterByIp(PrinterStandIn.Address);
            // Copies the device's admin password into the printer record so later calls that write
            // to the device can authenticate.
            printer.SetBasicProperty("WebPassword", device.State.AdminPassword);
            return device;
        }

        /// <summary>Distinct free TCP ports: the sockets stay bound until all are chosen.</summary>
        public static int[] FreeTcpPorts(int count)
        {
            // With count 0 the lists stay empty and an empty array is returned.
            var sockets = Enumerable.Range(0, count).Select(i => new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp)).ToList();
            // Binding to port 0 lets the system choose a port. Because no socket is closed until
            // all are bound, the system cannot hand out one port twice. For example, a count of 3
            // yields three different numbers.
            sockets.ForEach(s => s.Bind(new IPEndPoint(IPAddress.Loopback, 0)));
            int[] ports = sockets.Select(s => ((IPEndPoint)s.LocalEndPoint).Port).ToArray();
            // The ports are freed here, so the device has to bind them itself afterwards.
            sockets.ForEach(s => s.Close());
            return ports;
        }

        /// <summary>
        /// Binds one socket of the given type to a system-chosen loopback port, reads that port,
        /// and lets using close the socket before the number is returned.
        /// </summary>
        public static int FreePort(SocketType type, ProtocolType protocol)
        {
            using (var socket = new Socket(AddressFamily.InterNetwork, type, protocol))
            {
                socket.Bind(new IPEndPoint(IPAddress.Loopback, 0));
                return ((IPEndPoint)socket.LocalEndPoint).Port;
            }
        }
    }

    /// <summary>
    /// AccessControl and JobAccount through their components as the start chain creates them, on the printer
    /// stand-in (SNMP, PJL and both SOAP services on free 127.0.0.1 ports that the settings name), discovered by the Printer component.
    /// </summary>
    public class AccessControlTests : IDisposable
    {
        private readonly PrinterStandIn device;
        private readonly IPrinter printer;

        /// <summary>
        /// Start runs before the JobAccount and AccessControl components are obtained, so the
        /// printer is already discovered and its settings stored when those components are created.
        /// </summary>
        public AccessControlTests()
        {
            device = StandInPrinter.Start(out printer);
            // The User component was already obtained in Start, so this only looks it up.
            Users = UserFactory.GetInstance().GetComponent();
            JobAccount = DataLayer.Component(() => JobAccountFactory.GetInstance().GetComponent(), () => JobAccountFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.JobAccount.JobAccountComponent"));
            Access = DataLayer.Component(() => AccessControlFactory.GetInstance().GetComponent(), () => AccessControlFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.AccessControl.AccessControlComponent"));
        }

        private IUserComponent Users { get; set; }
        private IJobAccountComponent JobAccount { get; set; }
        private IAccessControlComponent Access { get; set; }

        /// <summary>
        /// Stops only the device. The printer record stays in the data layer, which is why Start
        /// removes a leftover record for the address.
        /// </summary>
        public void Dispose()
        {
            device.Stop();
        }

        /// <summary>
        /// Wraps a fragment in printers/printer for this test's printer and returns the printers
        /// root. The body is concatenated unescaped, so it must be well-formed XML, or LoadXml
        /// throws XmlException.
        /// </summary>
        private XmlElement Request(string body)
        {
            var doc = new XmlDocument();
            doc.LoadXml("<printers><printer id=\"" + printer.GetPrinterID() + "\">" + body + "</printer></printers>");
            return doc.DocumentElement;
        }

        /// <summary>
        /// All three modes are 0. Tests that need another mode write their own elements in place of
        /// this constant.
        /// </summary>
        private const string Settings = "<jobaccountmode>0</jobaccountmode><accesscontrolmode>0</accesscontrolmode><logfullmode>0</logfullmode>";
        /// <summary>
        /// The panel fragment leaves both card fields empty. With printpolicy 0, tests expect the
        /// device's PRINTPOLICY to read ON after a set or reset.
        /// </summary>
        private const string Panel = "<printcontrol>ON</printcontrol><printpolicy>0</printpolicy><panelaccesscontrol>0</panelaccesscontrol><transmitcardtable></transmitcardtable><cardsecondauthable></cardsecondauthable>";

        /// <summary>
        /// Searches every descendant result element, not just the top level, and fails only on the
        /// exact text FAILED. A reply with no result elements passes, and the whole reply XML
        /// becomes the failure message.
        /// </summary>
        private static void NoFailure(XmlElement result)
        {
            Assert.NotNull(result);
            Assert.False(result.GetElementsByTagName("result").Cast<XmlElement>().Any(r => r.InnerText == "FAILED"), result.OuterXml);
        }

        [Fact]
        public void AGroupRestrictionReachesItsPrinterAndIsReadComparedAndReset()
        {
            // A printer in the LEGACY Open-API mode keeps PINs and name-PINs in its PJL lists.
            device.State.Variables["OPENAPIMODE"] = "LEGACY";
            printer.RefreshOpenAPIMode();
            // Eight GUID characters give the group a name unlikely to clash with groups earlier
            // runs left behind.
            IPrinterGroup group = PrinterFactory.GetInstance().GetComponent().AddPrinterGroup("ac-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            group.AddPrinter(printer);
            try
            {
                // Builds the group request with the COPY item's value as a parameter, so one spec
                // can be set and then compared with a differing one.
                Func<string, XmlElement> spec = copy =>
                {
                    var doc = new XmlDocument();
                    doc.LoadXml("<printers><printergroup id=\"" + group.GetGroupId() + "\"><devicepassword>admin</devicepassword>" + Settings
                        + "<restrictions><guestenable>ON</guestenable><pin id=\"1234\"><acl item=\"PRINT\">ON</acl><acl item=\"COPY\">" + copy
                        + "</acl></pin><namepin id=\"taro\">1111</namepin></restrictions>" + Panel + "</printergroup></printers>");
                    return doc.DocumentElement;
                };
                // The request names only the group, yet the values reach the device, because the
                // group holds this printer.
                NoFailure(Access.SetRestriction(spec("OFF")));
                // The COPY item is the device's SCANTOPRN attribute.
                Assert.Equal("OFF", device.State.Lists["PIN"]["1234"].Attributes["SCANTOPRN"]);
                Assert.Contains(new KeyValuePair<string, string>("taro", "1111"), device.State.NamePins);
                // The read request names the printer itself, not the group, and asks only for the
                // pin and name-pin sections.
                Assert.Contains("1234", Access.GetRestriction(Request("<pins/><namepins/>")).OuterXml);
                // True when a printer of the group holds other settings than the group's.
                Assert.False(Access.CompareRestriction(spec("OFF")));
                // The device still holds COPY OFF from the set above, so a spec with ON differs
                // and the comparison reports true.
                Assert.True(Access.CompareRestriction(spec("ON")));

                // Reset writes the settings Gaia keeps for the printer back onto it, here after the panel turned one off.
                device.State.Variables["PRINTPOLICY"] = "OFF";
                // The reset takes a printer ID, not a request element, and brings PRINTPOLICY back
                // from OFF to the stored ON.
                NoFailure(Access.ResetRestriction(printer.GetPrinterID()));
                Assert.Equal("ON", device.State.Variables["PRINTPOLICY"]);
            }
            finally
            {
                // The group is deleted and the mode restored even when an assertion fails, because
                // later tests expect STANDARD mode and no extra group on this printer.
                group.Delete();
                device.State.Variables["OPENAPIMODE"] = "STANDARD";
                printer.RefreshOpenAPIMode();
            }
        }

        [Fact]
        public void PinsThePrinterLostAreAddedAgainAndOneWithoutRoomFails()
        {
            // A Gaia user in the restriction keeps the LEGACY printer from being read back before the change.
            device.State.Variables["OPENAPIMODE"] = "LEGACY";
            printer.RefreshOpenAPIMode();
            // The user gets a PIN and a login account, matching what the other user-based tests
            // give their users before a restriction names them.
            IUser user = Users.AddUser("pins-" + Guid.NewGuid().ToString("N").Substring(0, 6), UserType.GeneralUser);
            user.Save("Pin", "2468");
            user.AddLoginAccount(new GaiaAccount { AuthIdentity = user.GetUserName(), AuthKey = "secret" });
            try
            {
                Func<string, XmlElement> spec = copy => Request("<devicepassword>admin</devicepassword>" + Settings + "<restrictions><user id=\"" + user.GetUserID()
                    + "\"><acl item=\"PRINT\">ON</acl></user><pin id=\"1234\"><acl item=\"COPY\">" + copy + "</acl></pin><pin id=\"5678\"><acl item=\"COPY\">" + copy
                    + "</acl></pin></restrictions>" + Panel);
                // The first set creates both PINs with COPY OFF.
                NoFailure(Access.SetRestriction(spec("OFF")));
                // The panel deleted both PINs, and the printer has room for one of them again.
                device.State.Lists["PIN"].Remove("1234");
                device.State.Lists["PIN"].Remove("5678");
                // Allows exactly one more PIN than the list now holds. With both PINs removed and
                // nothing else left, the list holds 0 and PINMAXCOUNT becomes "1".
                device.State.Variables["PINMAXCOUNT"] = (device.State.Lists["PIN"].Count + 1).ToString();
                // PIN 1234 comes first in the request, so it takes the single free slot and 5678
                // is refused. The set also changes COPY to ON.
                XmlElement result = Access.SetRestriction(spec("ON"));
                Assert.Equal("ON", device.State.Lists["PIN"]["1234"].Attributes["SCANTOPRN"]);
                // The reply carries a result element per PIN. If the 5678 entry lacked one, the
                // cast result would be null and the InnerText access would throw.
                Assert.Equal("FAILED", ((XmlElement)result.SelectSingleNode("//pin[@id='5678']/result")).InnerText);
            }
            finally
            {
                user.Delete();
                device.State.Variables["OPENAPIMODE"] = "STANDARD";
                printer.RefreshOpenAPIMode();
            }
        }

        [Fact]
        public void SyncronizeReadsTheDeviceAndSyncronizeUserPushesGaiaUsersToAStandardModePrinter()
        {
            // A user goes to the device with the PIN and the login account that the Biz service saves for it.
            Func<string, IUser> add = prefix =>
            {
                IUser u = Users.AddUser(prefix + Guid.NewGuid().ToString("N").Substring(0, 6), UserType.GeneralUser);
                u.Save("Pin", "2468");
                u.AddLoginAccount(new GaiaAccount { AuthIdentity = u.GetUserName(), AuthKey = "secret" });
                return u;
            };
            Func<IUser, string> restriction = u => "<user id=\"" + u.GetUserID() + "\"><acl item=\"PRINT\">ON</acl></user>";
            IUser user = add("sync-");
            IUserGroup group = Users.AddGroup("desk-" + Guid.NewGuid().ToString("N").Substring(0, 6));
            group.AddUser(user);
            // One set writes a guest setting, the user and a user group naming that user, so the
            // checks below can see both the user entry and the group membership on the device.
            NoFailure(Access.SetRestriction(Request("<devicepassword>admin</devicepassword>" + Settings + "<restrictions><guestenable>ON</guestenable>" + restriction(user)
                + "<usergroup id=\"" + group.GetGroupID() + "\"><acl item=\"PRINT\">ON</acl></usergroup></restrictions>" + Panel)));
            Assert.Contains(".DefaultRole", device.State.Sxp.Users[user.GetUserName()].Roles);
            Assert.Contains(user.GetUserName(), device.State.Sxp.Groups[group.GetGroupName()].Users);

            // A local user made on the panel is read back by Syncronize.
            device.State.Sxp.Users["panel"] = new SxpUser { Password = "pw" };
            // Reads the device's local users back into Gaia, so the panel-made user appears in the
            // next GetRestriction.
            Access.Syncronize(Request("<localusers/>"), false);
            Assert.Contains("<localuser id=\"panel\">", Access.GetRestriction(Request("<localusers/>")).OuterXml);

            // Users and groups removed from Gaia leave the device.
            group.Delete();
            user.Delete();
            // Run after both deletions, so the device loses the user and the group in one pass.
            // The names are still read from the deleted objects for the checks.
            Access.SyncronizeUser();
            Assert.False(device.State.Sxp.Users.ContainsKey(user.GetUserName()));
            Assert.False(device.State.Sxp.Groups.ContainsKey(group.GetGroupName()));

            // A device that refuses gives its reason in the result.
            IUser late = add("late-");
            // MaxUsers is not restored, because Dispose stops this device and the next test starts
            // a new one.
            device.State.Sxp.MaxUsers = 0;
            // This request has no devicepassword element and relies on the password stored for the
            // printer.
            XmlElement full = Access.SetRestriction(Request(Settings + "<restrictions>" + restriction(late) + "</restrictions>" + Panel));
            // The refusal is reported on the add as an exception_name_add attribute next to the
            // FAILED text.
            Assert.Contains("exception_name_add=\"MaximumNumberExceeded\">FAILED", full.OuterXml);
            late.Delete();
        }

        [Fact]
        public void APrinterIdThatNoLongerExistsIsSkippedWhenRestrictionsAreSetAndRead()
        {
            // int.MaxValue serves as a printer ID that no stored printer has.
            string gone = "<printer id=\"" + int.MaxValue + "\"><jobaccountmode>0</jobaccountmode></printer>";
            var doc = new XmlDocument();
            // The unknown printer comes first, so skipping it must not stop the real printer after
            // it from being set.
            doc.LoadXml("<printers>" + gone + "<printer id=\"" + printer.GetPrinterID() + "\"><devicepassword>admin</devicepassword>" + Settings + Panel + "</printer></printers>");
            NoFailure(Access.SetRestriction(doc.DocumentElement));
            doc.LoadXml("<printers>" + gone + "<printer id=\"" + printer.GetPrinterID() + "\"><jobaccountmode/></printer></printers>");
            // The comparison is on the whole reply string, so any extra element or attribute, or
            // an entry for the unknown printer, fails it. An empty jobaccountmode element asks for
            // that value, and the reply fills in 0.
            Assert.Equal("<printers><printer id=\"" + printer.GetPrinterID() + "\"><jobaccountmode>0</jobaccountmode></printer></printers>", Access.GetRestriction(doc.DocumentElement).OuterXml);
        }

        [Fact]
        public void AGroupRestrictionNamingAUserGroupThatNoLongerExistsStillReachesItsPrinter()
        {
            IPrinterGroup group = PrinterFactory.GetInstance().GetComponent().AddPrinterGroup("gone-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            group.AddPrinter(printer);
            try
            {
                var doc = new XmlDocument();
                doc.LoadXml("<printers><printergroup id=\"" + group.GetGroupId() + "\"><devicepassword>admin</devicepassword>" + Settings
                    + "<restrictions><usergroup id=\"" + int.MaxValue + "\"><acl item=\"PRINT\">ON</acl></usergroup></restrictions>" + Panel + "</printergroup></printers>");
                // Starting from OFF shows the group's panel settings were still written: the set
                // turns PRINTPOLICY back to ON.
                device.State.Variables["PRINTPOLICY"] = "OFF";
                NoFailure(Access.SetRestriction(doc.DocumentElement));
                Assert.Equal("ON", device.State.Variables["PRINTPOLICY"]);
            }
            finally
            {
                group.Delete();
            }
        }

        [Fact]
        public void TheNoLogFullModeIsWrittenToAPrinterThatSupportsIt()
        {
            // Job accounting (bit 2) and its no-log full mode (bit 3) on, the newer job-log bits 6 to 9 off.
            device.State.KakinVersion = "3FFFC3F";
            // Same as Settings except logfullmode 1, which is expected to reach the device as
            // KAKINLOGFULLMODE NOLOG.
            NoFailure(Access.SetRestriction(Request("<devicepassword>admin</devicepassword><jobaccountmode>0</jobaccountmode><accesscontrolmode>0</accesscontrolmode><logfullmode>1</logfullmode>" + Panel)));
            Assert.Equal("NOLOG", device.State.Variables["KAKINLOGFULLMODE"]);
        }

        [Fact]
        public void CardTableIsWrittenFromUserAttributesAndTransmittedToThePrinter()
        {
            // CreateCardTable writes its output to this path, and the finally block deletes it.
            string table = Path.Combine(TestSite.Root, "CardTable.csv");
            // The card-reader program that setup installs next to the server and AccessControl sends with the table.
            string program = Path.Combine(TestSite.Root, "xml", "AccessControl", "PJAEIC.bin");
            // The test only needs the program file to exist where the component looks for it.
            File.WriteAllBytes(program, new byte[] { 0x50, 0x4A, 0x41, 0x45 });
            IUser first = Users.AddUser("card-" + Guid.NewGuid().ToString("N").Substring(0, 6), UserType.GeneralUser);
            IUser second = Users.AddUser("card-" + Guid.NewGuid().ToString("N").Substring(0, 6), UserType.GeneralUser);
            try
            {
                // Card data are user settings, saved as the Biz service saves them with the login account AccessControl sends; a printer without Open-API takes the card table.
                first.Save("Pin", "42");
                // The property name given to CreateCardTable below selects which user property
                // supplies the card data.
                first.SetPropertys("description", "0123456789ABCDEF");
                second.Save("Pin", "43");
                second.SetPropertys("description", "FEDCBA9876543210");
                first.AddLoginAccount(new GaiaAccount { AuthIdentity = first.GetUserName(), AuthKey = "secret" });
                second.AddLoginAccount(new GaiaAccount { AuthIdentity = second.GetUserName(), AuthKey = "secret" });
                // The printer is switched to a mode without Open-API and refreshed, so
                // transmission goes through the card table.
                device.State.Variables["OPENAPIMODE"] = "ERRSNMP_NOTSUPPORT";
                printer.RefreshOpenAPIMode();
                // Enabled before CreateCardTable and reset in finally, since the setting outlives
                // the test.
                SettingFactory.GetInstance().GetComponent().SetSystemSetting("ICCardCreateStatus", "TRUE");
                Access.CreateCardTable("description");
                Assert.Contains("0123456789ABCDEF", File.ReadAllText(table));
                NoFailure(Access.SetRestriction(Request("<devicepassword>admin</devicepassword>" + Settings
                    + "<restrictions><guestenable>ON</guestenable><user id=\"" + first.GetUserID() + "\"><acl item=\"PRINT\">ON</acl></user><user id=\"" + second.GetUserID() + "\"><acl item=\"PRINT\">ON</acl></user></restrictions><printcontrol>ON</printcontrol><printpolicy>0</printpolicy><panelaccesscontrol>0</panelaccesscontrol><transmitcardtable>ON</transmitcardtable><cardsecondauthable></cardsecondauthable>")));
                // Returns one status per printer ID. The success text is spelled "SUCEEDED" as the
                // component returns it.
                Dictionary<int, string> sent = Access.TransmitCardTable(new List<int> { printer.GetPrinterID() });
                Assert.Equal("SUCEEDED", sent[printer.GetPrinterID()]);
                // The transmitted table lands among the files the device received, under a .dat
                // name, and holds the second user's card value.
                Assert.Contains(device.State.Files, f => f.Key.EndsWith(".dat", StringComparison.OrdinalIgnoreCase) && System.Text.Encoding.UTF8.GetString(f.Value).Contains("FEDCBA9876543210"));
                // Two users holding one card are refused.
                second.SetPropertys("description", "0123456789ABCDEF");
                Access.CreateCardTable("description");
                Assert.Equal("OVERLAP_CARDID", Access.TransmitCardTable(new List<int> { printer.GetPrinterID() })[printer.GetPrinterID()]);
            }
            finally
            {
                SettingFactory.GetInstance().GetComponent().SetSystemSetting("ICCardCreateStatus", "FALSE");
                File.Delete(table);
                File.Delete(program);
                first.Delete();
                second.Delete();
                // Pushes the deletions to the device after the users are removed, then restores
                // the Open-API mode for later tests.
                Access.SyncronizeUser();
                device.State.Variables["OPENAPIMODE"] = "STANDARD";
                printer.RefreshOpenAPIMode();
            }
        }

        [Fact]
        public void UserAndGroupPropertiesAndPrioritiesAreKeptAndTheUserExportFileIsWritten()
        {
            IUser user = Users.AddUser("prop-" + Guid.NewGuid().ToString("N").Substring(0, 6), UserType.GeneralUser);
            IUserGroup low = Users.AddGroup("low-" + Guid.NewGuid().ToString("N").Substring(0, 6));
            IUserGroup high = Users.AddGroup("high-" + Guid.NewGuid().ToString("N").Substring(0, 6));
            // A fresh random folder under the temp path, so the export's file is the only file
            // there.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                // The PIN is a user setting, saved as the Biz service saves it; the quota properties go through AccessControl.
                user.Save("Pin", "4321");
                // Each quota is set with its enable flag, and GetUserProperty reads the stored
                // value back by key.
                Access.SetUserProperty(user.GetUserID(), new Dictionary<string, string> { { "PaperEnable", "1" }, { "Paper", "100" } });
                Assert.Equal("100", Access.GetUserProperty(user.GetUserID())["Paper"]);
                Access.SetUserGroupProperty(low.GetGroupID(), new Dictionary<string, string> { { "CostEnable", "1" }, { "Cost", "500" } });
                Assert.Equal("500", Access.GetUserGroupProperty(low.GetGroupID())["Cost"]);
                // The list order is the priority: high is set ahead of low, and the check only
                // compares their positions, since other groups may also appear in the list.
                Access.SetUserGroupLimitPriority(new List<int> { high.GetGroupID(), low.GetGroupID() });
                List<int> priority = Access.GetUserGroupLimitPriority();
                Assert.True(priority.IndexOf(high.GetGroupID()) < priority.IndexOf(low.GetGroupID()));

                ((Ralmevex.Valronia.Biz.AccessControl.AccessControlComponent)Access).CreateUserExportFileForClient(folder);
                // Single throws unless the export wrote exactly one file into the folder.
                string ini = File.ReadAllText(Directory.GetFiles(folder).Single());
                Assert.Contains("[JobAccount]", ini);
                // The export line pairs the user name with its PIN 4321, followed by the name
                // again.
                Assert.Contains(user.GetUserName() + "=4321," + user.GetUserName(), ini);
            }
            finally
            {
                Directory.Delete(folder, true);
                user.Delete();
                low.Delete();
                high.Delete();
            }
        }

        [Fact]
        public void CostFormulasAreAddedUpdatedAssignedAndDeleted()
        {
            string custom = Path.Combine(TestSite.Root, "xml", "JobAccount", "CustomCostProfile.xml");
            // Keeps the custom profile's bytes, or null when there is none, so finally can put the
            // file back exactly as it was.
            byte[] kept = File.Exists(custom) ? File.ReadAllBytes(custom) : null;
            try
            {
                var doc = new XmlDocument();
                // Adds Night and a Default entry whose PAGEENABLE is 0. The assertions below show
                // the 0 is ignored and Default keeps PAGEENABLE 1.
                doc.LoadXml("<formula><cost id=\"Night\"><PAGEENABLE>1</PAGEENABLE><COLORPAGE>20</COLORPAGE><MONOPAGE>5</MONOPAGE></cost><cost id=\"Default\"><PAGEENABLE>0</PAGEENABLE></cost></formula>");
                JobAccount.AddFormula(doc.DocumentElement);
                Assert.Equal("20", JobAccount.GetFormula("Night")["COLORPAGE"].InnerText);
                // A name the default profile holds is not added again, and stays the default one.
                Assert.True(JobAccount.IsDefaultCostName("Default"));
                Assert.False(JobAccount.IsDefaultCostName("Night"));
                Assert.Equal("1", JobAccount.GetFormula("Default")["PAGEENABLE"].InnerText);

                // Deleting a default-profile name throws GaiaException.
                Assert.Throws<GaiaException>(() => JobAccount.DeleteFormula("Default"));
                // Default is removed and Night's COLORPAGE changed from 20 to 25 before the
                // update, so only Night is sent again.
                doc.DocumentElement.RemoveChild(doc.SelectSingleNode("//cost[@id='Default']"));
                doc.SelectSingleNode("//cost[@id='Night']/COLORPAGE").InnerText = "25";
                JobAccount.UpdateFormula(doc.DocumentElement);
                Assert.Equal("25", JobAccount.GetFormula("Night")["COLORPAGE"].InnerText);
                // Assigns Night to this printer. The printer is not set back to another formula
                // before Night is deleted below.
                JobAccount.SetPrinterFormula(printer.GetPrinterID(), "Night");
                Assert.Contains("Night", JobAccount.GetPrinterFormula(printer.GetPrinterID()).OuterXml);

                JobAccount.DeleteFormula("Night");
                Assert.Null(JobAccount.GetFormula("Night"));
            }
            finally
            {
                if (kept == null)
                {
                    File.Delete(custom);
                }
                else
                {
                    File.WriteAllBytes(custom, kept);
                }
            }
        }

        [Fact]
        public void JobLogsAreQueriedInPagesAndGiveUsageCostAndQuotasPerUserAndGroup()
        {
            // The paged query follows the device by its MAC, which every stand-in shares: the jobs of other tests stay before this.
            DateTime from = DateTime.Now.AddSeconds(-1);
            device.State.PrintJob("alice", "1234", 4, true);
            device.State.PrintJob("bob", "5678", 2, false);
            device.State.PrintJob("alice", "1234", 1, false);
            // Collecting from the device fetches the three new jobs.
            Assert.Equal(3, printer.GetJobLog(true).Count);

            XmlElement all = JobAccount.GetJobLog(printer.GetPrinterID(), from, DateTime.Now.AddMinutes(1), null, null, null, null);
            Assert.Equal(3, all.GetElementsByTagName("record").Count);
            // The first record is alice's 4 colour pages, priced with the default formula at 10 a
            // colour page: 4 × 10 = 40.
            Assert.Equal("40", ((XmlElement)all.GetElementsByTagName("record")[0])["FEE"].InnerText);
            // Filtering by PIN 1234 keeps alice's two jobs and drops bob's.
            Assert.Equal(2, JobAccount.GetJobLog(printer.GetPrinterID(), from, DateTime.Now.AddMinutes(1), "1234", null, null, null).GetElementsByTagName("record").Count);
            // Page size 2 from offset 0 returns two of the three records, and the reply gives the
            // position to resume from.
            JobAccountLog page = JobAccount.GetJobLog(printer.GetPrinterID(), from, DateTime.Now.AddMinutes(1), null, null, null, null, 0, 2);
            Assert.Equal(2, page.Logs.GetElementsByTagName("record").Count);
            // Resuming from NextFromDateTime and NextLogId returns the one remaining record.
            JobAccountLog rest = JobAccount.GetJobLog(printer.GetPrinterID(), page.NextFromDateTime, DateTime.Now.AddMinutes(1), null, null, null, null, page.NextLogId, 2);
            Assert.Equal(1, rest.Logs.GetElementsByTagName("record").Count);

            // Usage, cost and quotas of a Gaia user and its group: the jobs its name or PIN carries on the printers its restriction names.
            IUser user = Users.AddUser("ja-" + Guid.NewGuid().ToString("N").Substring(0, 6), UserType.GeneralUser);
            IUserGroup group = Users.AddGroup("jag-" + Guid.NewGuid().ToString("N").Substring(0, 6));
            group.AddUser(user);
            user.Save("Pin", "8642");
            user.AddLoginAccount(new GaiaAccount { AuthIdentity = user.GetUserName(), AuthKey = "secret" });
            NoFailure(Access.SetRestriction(Request(Settings + "<restrictions><user id=\"" + user.GetUserID() + "\"><acl item=\"PRINT\">ON</acl></user><usergroup id=\""
                + group.GetGroupID() + "\"><acl item=\"PRINT\">ON</acl></usergroup></restrictions>" + Panel)));
            // The first quota setting starts the usage period.
            Access.SetUserProperty(user.GetUserID(), new Dictionary<string, string> { { "PaperEnable", "1" }, { "Paper", "100" }, { "CarryOver", "1" } });
            Access.SetUserGroupProperty(group.GetGroupID(), new Dictionary<string, string> { { "PaperEnable", "1" }, { "Paper", "50" }, { "CarryOver", "1" } });
            // The user's name and PIN tie these two jobs to it: 6 + 4 = 10 pages.
            device.State.PrintJob(user.GetUserName(), "8642", 6, true);
            device.State.PrintJob(user.GetUserName(), "8642", 4, false);
            // Collects the two jobs before any usage is read.
            printer.GetJobLog(true);
            var target = new XmlDocument();
            target.LoadXml("<users><user id=\"" + user.GetUserID() + "\"><printer id=\"" + printer.GetPrinterID() + "\"/></user></users>");
            Assert.Equal("10", JobAccount.GetUsage(target.DocumentElement, null, null).SelectSingleNode("user/summation/PAPER").InnerText);
            // 6 colour pages at 10 and 4 mono pages at 3 (the default formula).
            Assert.Equal("72", JobAccount.GetJobAccountResult(target.DocumentElement, null, null).SelectSingleNode("summation").InnerText);
            Assert.Equal("72", JobAccount.GetUserCurrentUsage(user.GetUserID())["cost"].InnerText);
            Assert.Equal("10", JobAccount.GetUserGroupCurrentUsage(group.GetGroupID())["paper"].InnerText);

            // The rest is limit + carry-over - usage; while its group has a quota, the user is reset with the group.
            Func<string> rests = () => JobAccount.GetUserRestUsage(user.GetUserID())["paper"].InnerText + "/" + JobAccount.GetUserGroupRestUsage(group.GetGroupID())["paper"].InnerText;
            // User 100 − 10 = 90, group 50 − 10 = 40.
            Assert.Equal("90/40", rests());
            // Returns false and resets nothing, because the user's group has a quota.
            Assert.False(JobAccount.ResetUserCurrentUsage(user.GetUserID()));
            // Usage counts from the reset second on.
            System.Threading.Thread.Sleep(1100);
            Assert.Equal(2, JobAccount.ResetUserGroupCurrentUsageExpire(group.GetGroupID()).Count);
            // Both rests gained their unused amount: user 100 + 90 − 0 = 190, group 50 + 40 − 0 =
            // 90.
            Assert.Equal("190/90", rests());
            JobAccount.ResetUserGroupCurrentUsage(group.GetGroupID());
            // A plain reset goes back to the bare limits, 100 and 50.
            Assert.Equal("100/50", rests());
            group.Delete();
            user.Delete();
            // Pushes the deletions to the device, since no finally block does it for this test.
            Access.SyncronizeUser();
        }

        [Fact]
        public void AJobOnTwoPaperSizesKeepsOneLogIdAndIsPricedToTheCent()
        {
            string custom = Path.Combine(TestSite.Root, "xml", "JobAccount", "CustomCostProfile.xml");
            byte[] kept = File.Exists(custom) ? File.ReadAllBytes(custom) : null;
            try
            {
                var doc = new XmlDocument();
                doc.LoadXml("<formula><cost id=\"Cents\"><PAGEENABLE>1</PAGEENABLE><COLORPAGE>0.29</COLORPAGE><MONOPAGE>0.29</MONOPAGE></cost></formula>");
                JobAccount.AddFormula(doc.DocumentElement);
                // The printer uses Cents until finally sets it back to Default, before the custom
                // profile file is restored.
                JobAccount.SetPrinterFormula(printer.GetPrinterID(), "Cents");
                DateTime from = DateTime.Now.AddSeconds(-1);
                // Three colour pages on A4 and one on A3: two page-detail lines of one job.
                device.State.PrintJob("carol", "4321", 4, true);
                // The lock keeps this edit of the last job from interleaving with other code that
                // locks the same state object.
                lock (device.State)
                {
                    // Replaces the job's page detail with an A4 line of 3 colour pages and an A3
                    // line of 1, so collecting it yields two records.
                    device.State.Jobs.Last()["PAGEDETAIL"] = "KEY\tNUMPAPER\tCOLORNUMPAGE\tMONONUMPAGE\nA4\tPLAIN\tNORMAL\tOFF\t3\t3\t0\nA3\tPLAIN\tNORMAL\tOFF\t1\t1\t0";
                }
                device.State.PrintJob("dave", "8765", 1, false);
                printer.GetJobLog(true);

                XmlElement all = JobAccount.GetJobLog(printer.GetPrinterID(), from, DateTime.Now.AddMinutes(1), null, null, null, null);
                List<XmlElement> records = all.GetElementsByTagName("record").Cast<XmlElement>().ToList();
                List<string> carol = records.Where(r => r["PINID"].InnerText == "4321").Select(r => r["LOGID"].InnerText).ToList();
                XmlElement dave = records.Single(r => r["PINID"].InnerText == "8765");
                Assert.Equal(2, carol.Count);
                // Both records from carol's job share one LOGID, and dave's job has a different
                // one.
                Assert.Equal(carol[0], carol[1]);
                Assert.NotEqual(carol[0], dave["LOGID"].InnerText);
                // One mono page at 0.29.
                Assert.Equal("0.29", dave["FEE"].InnerText);
            }
            finally
            {
                JobAccount.SetPrinterFormula(printer.GetPrinterID(), "Default");
                if (kept == null)
                {
                    File.Delete(custom);
                }
                else
                {
                    File.WriteAllBytes(custom, kept);
                }
            }
        }
    }
}
