/*
 * Integration tests that start the Biz services in this process, log on once, and call each
 * service through its generated WCF client. The first call to Server(), which Client and SessionId
 * both go through, starts the services on a free port and logs on under a random session id; the
 * static server and sessionId fields then serve every later test. Component calls made directly in
 * process go through Local on a fresh thread, and Dispose clears the ambient transaction
 * afterwards. Tests that need a device use Device to start a PrinterStandIn and point the ComApi
 * settings at its ports, then stop it in a finally block. Tests that change files on disk keep
 * their original bytes and write them back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using System.Text.RegularExpressions;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.Authentication;
using Ralmevex.Valronia.Biz.Common.Collect;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Common.JobAccount;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Common.Service;
using Ralmevex.Valronia.Biz.Common.Session;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Models;
using Ralmevex.Valronia.Biz.Service;
using StandIns;
using Xunit;

namespace Gaia.Tests
{
    using Pre = Ralmevex.Valronia.Pre.Service;

    /// <summary>
    /// The 14 Biz services as BizService hosts them on 127.0.0.1 (the service component on the start chain's components),
    /// each called through the Pre WCF client once per purpose.
    /// </summary>
    public class BizServiceTests : IDisposable
    {
        /// <summary>
        /// Serialises Server(), so the services start and the session logs on only once, even when
        /// several threads call it together.
        /// </summary>
        private static readonly object startLock = new object();
        /// <summary>
        /// Null until Server() has built the base address; once set, Server() returns it straight
        /// away.
        /// </summary>
        private static string server;
        /// <summary>
        /// A random GUID that every service call in these tests passes as its session id.
        /// </summary>
        private static string sessionId;

        /// <summary>The services' base address, started once (unless they already run in this process), and a logged-on session.</summary>
        private static string Server()
        {
            lock (startLock)
            {
                // Monitor locks are reentrant, so the Client call at the end of startup re-enters
                // here on the same thread and returns the address already stored.
                if (server != null)
                {
                    return server;
                }
                // Runs before the component lookup below, which relies on what the start chain
                // sets up.
                WebTests.StartChain();
                // Reads the manager's private static "instance" by reflection: when it is already
                // set, the services run in this process and only their port is read.
                FieldInfo instance = typeof(BizSerivceManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static);
                if (instance.GetValue(null) == null)
                {
                    // On a free port written into the service file, put back once the services listen.
                    var listener = new TcpListener(IPAddress.Loopback, 0);
                    listener.Start();
                    int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                    listener.Stop();
                    string file = Path.Combine(TestSite.Root, "xml", "BizServerXML", "Configuration.xml");
                    // The exact original bytes are kept so the file can be restored unchanged.
                    byte[] saved = File.ReadAllBytes(file);
                    try
                    {
                        // "${1}" rather than "$1" keeps the captured prefix apart from the port
                        // digits that follow: "$1" followed by 49152 would read as group 149152.
                        // For example value="8000" becomes value="49152".
                        File.WriteAllText(file, Regex.Replace(File.ReadAllText(file), "(key=\"Port\" value=\")\\d+", "${1}" + port));
                        // Initializes the service component while the file still holds the
                        // rewritten port.
                        DataLayer.Check(((IComponentProcess)ServiceFactory.GetInstance().GetComponent()).Initialize);
                    }
                    finally
                    {
                        // Restored whether or not Initialize throws, so the configuration file
                        // never keeps the test port.
                        File.WriteAllBytes(file, saved);
                    }
                }
                // The manager's private services list is read by reflection, and its first entry's
                // port forms the base address that Client appends service names to, such as
                // "UserService".
                var services = (List<BizService>)typeof(BizSerivceManager).GetField("services", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(instance.GetValue(null));
                // Set before the login below because Client calls Server() again; that nested call
                // returns this value instead of starting the services a second time.
                server = "http://127.0.0.1:" + services[0].Port + "/GaiaService/";
                sessionId = Guid.NewGuid().ToString();
                // Logs on with the shared session id; a null result fails startup.
                Assert.NotNull(Client<Pre.UserServiceActionClient>("UserService").Login("admin", Ralmevex.Valronia.Biz.Service.Action.Action.EncryptedPasswordData("admin"), sessionId));
                return server;
            }
        }

        /// <summary>The Pre client of a service, on the binding and serializer behaviour PreService gives it.</summary>
        private static T Client<T>(string service)
        {
            // Security is off and the size limits are raised to their maximum, because
            // WSHttpBinding's default 65536-byte message limit is too small for larger results
            // such as the exported settings.
            var binding = new WSHttpBinding(SecurityMode.None) { MaxReceivedMessageSize = int.MaxValue, ReaderQuotas = XmlDictionaryReaderQuotas.Max };
            // Activator picks the generated client's constructor that takes a Binding and an
            // EndpointAddress, so T must have one.
            object client = Activator.CreateInstance(typeof(T), binding, new EndpointAddress(Server() + service));
            // The generated client's Endpoint is reached by reflection because T carries no type
            // constraint here.
            KnownTypesOperationBehavior.Apply((System.ServiceModel.Description.ServiceEndpoint)typeof(T).GetProperty("Endpoint").GetValue(client), 65536000);
            return (T)client;
        }

        private static string SessionId
        {
            // Calls Server() first, so callers never see a null id before startup.
            get { Server(); return sessionId; }
        }

        /// <summary>Leaves no ambient transaction (see Local) on the thread for the tests that run after these.</summary>
        public void Dispose()
        {
            // Resolves System.Transactions by its assembly-qualified name and sets the static
            // Transaction.Current to null for the thread that runs Dispose.
            Type.GetType("System.Transactions.Transaction, System.Transactions, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089")
                .GetProperty("Current").SetValue(null, null);
        }

        /// <summary>
        /// In-process work, run off the test thread: Mono's WCF client leaves a CommittableTransaction as the calling thread's
        /// Transaction.Current, and a database connection opened under it joins that transaction, which never ends (the
        /// database then stays locked for every other connection).
        /// </summary>
        private static T Local<T>(Func<T> work)
        {
            T result = default(T);
            Exception error = null;
            // A new thread starts with no ambient transaction, so connections opened inside work
            // don't join the one left on the test thread.
            var thread = new System.Threading.Thread(() =>
            {
                // Exceptions are caught on the worker thread, because an unhandled one there would
                // end the process instead of failing the test.
                try { result = work(); } catch (Exception e) { error = e; }
            });
            thread.Start();
            // Join makes Local synchronous: result and error are read only after the thread has
            // finished.
            thread.Join();
            if (error != null)
            {
                // Rethrown on the calling thread with the same message, and the original is kept
                // as the inner exception along with its stack trace.
                throw new Exception(error.Message, error);
            }
            return result;
        }

        private static string Unique(string prefix)
        {
            // Adds the first eight hex digits of a new GUID, e.g. Unique("wcf") gives
            // "wcf3f2a9c1d", so names left over from earlier runs don't clash.
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>The printer stand-in on free ports that the ComApi settings name, its printer discovered through the service.</summary>
        private static PrinterStandIn Device(out IPrinter printer)
        {
            // Makes sure the services are running before their settings are written and discovery
            // is called.
            Server();
            // Takes a free UDP port and a free TCP port, read back later as SnmpPort and PjlPort,
            // and starts the device on them.
            var device = new PrinterStandIn(TestSite.Root, FreePort(SocketType.Dgram, ProtocolType.Udp), FreePort(SocketType.Stream, ProtocolType.Tcp), 0, 0);
            device.Start();
            // The settings are written through the in-process component, so this runs in Local,
            // off the test thread.
            Local(() =>
            {
                ISetting setting = SettingFactory.GetInstance().GetComponent();
                setting.SetSystemSetting("ComApiSnmpPort", device.SnmpPort.ToString());
                setting.SetSystemSetting("ComApiPjlPort", device.PjlPort.ToString());
                // A one-unit timeout with no retries keeps discovery short when a request goes
                // unanswered.
                setting.SetSystemSetting("ComApiSnmpTimeOut", "1");
                setting.SetSystemSetting("ComApiSnmpRetry", "0");
                setting.SetSystemSetting("ComApiDisTimeOut", "1");
                return setting;
            });
            // Single throws when discovery returns no printer at the device's address, or more
            // than one.
            printer = Client<PrinterServiceActionClient>("PrinterService").Discovery1(PrinterStandIn.Address, SessionId)
                .Single(p => p.GetBasicProperty("IP") == PrinterStandIn.Address);
            return device;
        }

        private static int FreePort(SocketType type, ProtocolType protocol)
        {
            // Binds to port 0 to learn a free port; disposing the socket frees it again for the
            // device to bind.
            using (var socket = new Socket(AddressFamily.InterNetwork, type, protocol))
            {
                socket.Bind(new IPEndPoint(IPAddress.Loopback, 0));
                return ((IPEndPoint)socket.LocalEndPoint).Port;
            }
        }

        [Fact]
        public void SessionSystemSettingAndUserServicesAnswerEachPurpose()
        {
            var session = Client<Pre.SessionServiceActionClient>("SessionService");
            // A value set under the session must read back under the same session id.
            session.SetPropertyValue("BizServiceTest", "v", SessionId);
            Assert.Equal("v", session.GetPropertyValue("BizServiceTest", SessionId));

            var users = Client<Pre.UserServiceActionClient>("UserService");
            string name = Unique("wcf");
            // A fresh unique name means this user can't clash with one left over from another run.
            IUser user = users.AddUser(name, UserType.GeneralUser, new Dictionary<string, string>(), name, Ralmevex.Valronia.Biz.Service.Action.Action.EncryptedPasswordData("pw"), "LanguageCode", "en", name, "en", null, SessionId);
            int userId = user.GetUserID();
            Assert.Equal(name, users.GetUser(userId, SessionId).GetUserName());
            Assert.Contains(users.GetAllUser(SessionId), u => u.GetUserID() == userId);
            // GetUserList answers with a file name; Output reads that file from the aggregate
            // folder and deletes it, and ">name<" finds the name as element text.
            Assert.Contains(">" + name + "<", Output(users.GetUserList("Table", userId, SessionId)));
            IUserGroup group = users.AddUserGroup(Unique("wcfg"), new Dictionary<string, string>(), null, SessionId);
            Assert.Contains(users.AddUserToUserGroup(group.GetGroupID(), new List<int> { userId }, SessionId).GetUser(), u => u.GetUserID() == userId);
            Assert.Contains(users.GetAllUserGroup(SessionId), g => g.GetGroupID() == group.GetGroupID());
            Assert.Contains(userId, users.GetUserGroupNameByUser(new List<int> { userId }, SessionId).Keys);
            // A second session id, so the Logout and DestroySession below don't end the shared
            // session the other tests use.
            string other = Guid.NewGuid().ToString();
            Assert.NotNull(users.Login(name, Ralmevex.Valronia.Biz.Service.Action.Action.EncryptedPasswordData("pw"), other));
            users.Logout(userId, other);
            users.DestroySession(other);
            string properties = Path.Combine(TestSite.Root, "xml", "User", "MetaData", "UserPropertyConfig.xml");
            // The attribute call below can change UserPropertyConfig.xml, so its bytes are kept
            // and written back afterwards.
            byte[] saved = File.ReadAllBytes(properties);
            try
            {
                Assert.True(users.AddIcCardUserAttribute(new List<string> { "Card" }, new List<string>(), SessionId));
            }
            finally
            {
                File.WriteAllBytes(properties, saved);
            }

            var settings = Client<Pre.SystemSettingServiceActionClient>("SystemSettingService");
            settings.SetUserSetting(userId, "LanguageCode", "ja", SessionId);
            Assert.Equal("ja", settings.GetUserSetting(userId, "LanguageCode", SessionId));
            // The value through WCF must equal the value read directly from the setting component,
            // which runs in Local.
            Assert.Equal(settings.GetSystemSetting("CutOffDay"), Local(() => SettingFactory.GetInstance().GetComponent().GetSystemSetting("CutOffDay")));
            settings.SetUserGroupSetting(group.GetGroupID(), "LimitValuePriority", "1", SessionId);
            // The result is cast to string so that Assert.Equal compares strings.
            Assert.Equal("1", (string)settings.GetUserGroupSetting(group.GetGroupID(), "LimitValuePriority", SessionId));
            // A unique pin id that can't already exist, so the answer must be false.
            Assert.False(settings.ExistsPinId(Unique("pin")));
            // The Biz service's IsCommunicateBiz answers false whatever is set.
            Assert.False(settings.IsCommunicateBiz());

            // The group is deleted before the user, and the last check shows the user is gone from
            // the full list.
            users.DeleteUserGroup(group.GetGroupID(), SessionId);
            users.DeleteUser(userId, SessionId);
            Assert.DoesNotContain(users.GetAllUser(SessionId), u => u.GetUserID() == userId);
        }

        [Fact]
        public void AUserGroupWithoutAParentGroupIsEdited()
        {
            var users = Client<Pre.UserServiceActionClient>("UserService");
            // Passing null as the last argument creates the group without a parent group, which is
            // the case the edit below covers.
            IUserGroup group = users.AddUserGroup(Unique("wcfg"), new Dictionary<string, string>(), null, SessionId);
            string name = Unique("wcfe");
            try
            {
                Assert.Equal(name, users.EditUserGroup(group.GetGroupID(), name, new Dictionary<string, string>(), null, SessionId).GetGroupName());
            }
            finally
            {
                // Deleted in finally so a failed edit leaves no group behind.
                users.DeleteUserGroup(group.GetGroupID(), SessionId);
            }
        }

        [Fact]
        public void PrinterRefreshCollectAndAgentServicesAnswerEachPurpose()
        {
            IPrinter printer;
            PrinterStandIn device = Device(out printer);
            try
            {
                // All the calls below work on the printer that Device discovered.
                int id = printer.GetPrinterID();
                var printers = Client<PrinterServiceActionClient>("PrinterService");
                Assert.Equal(id, printers.GetPrinterByID(id, SessionId).GetPrinterID());
                Assert.Contains(printers.GetAllPrinter(SessionId).GetPrinters(), p => p.GetPrinterID() == id);
                IPrinterGroup group = printers.AddPrinterGroup(Unique("wcfp"), new Dictionary<string, string>(), SessionId);
                Assert.Contains(printers.AddPrinterToPrinterGroup(group.GetGroupId(), new List<int> { id }, SessionId).GetPrinters(), p => p.GetPrinterID() == id);
                Assert.Contains(printers.GetPrinterGroupByPrinter(id, SessionId), g => g.GetGroupId() == group.GetGroupId());
                // A map is created, found in the list by its MapId, and deleted again.
                PrinterGroupMap map = printers.CreatePrinterGroupMap(Unique("map"), SessionId);
                Assert.Contains(printers.GetPrinterGroupMap1(SessionId), m => m.MapId == map.MapId);
                printers.DeletePrinterGroupMap(map.MapId, SessionId);
                Assert.NotNull(printers.PrinterRefresh(id, SessionId));
                // A printer setting written through the service must read back unchanged.
                printers.SetPrinterSetting(id, "KakinVersion", "1", SessionId);
                Assert.Equal("1", printers.GetPrinterSetting(id, "KakinVersion", SessionId));
                Assert.NotEmpty(printers.GetPrinterProperties(id.ToString(), SessionId));
                Assert.NotNull(printers.GetPrinterInfoFromPJL(id.ToString(), new List<string> { "ID" }, SessionId));
                printers.DeletePrinterGroup(group.GetGroupId(), SessionId);

                var refresh = Client<RefreshServiceActionClient>("RefreshService");
                // Starts an asynchronous refresh whose results are collected by the polling loop
                // below.
                refresh.PrinterRefreshStart(0, SessionId);
                // Each printer is handed over once, as its refresh ends.
                var refreshed = new List<IPrinter>();
                // Polls up to 300 times with a 100 ms pause, about 30 seconds in all, and stops as
                // soon as this printer's result arrives.
                for (int i = 0; i < 300 && !refreshed.Any(p => p.GetPrinterID() == id); i++)
                {
                    System.Threading.Thread.Sleep(100);
                    // Results are added up across polls, because a printer that arrives in one
                    // poll doesn't arrive again.
                    refreshed.AddRange(refresh.GetPrinterRefreshResult(SessionId));
                }
                Assert.Contains(refreshed, p => p.GetPrinterID() == id);

                var collect = Client<Pre.CollectServiceActionClient>("CollectService");
                // Collects once for this printer, with an empty settings dictionary.
                Assert.NotNull(collect.ExecuteCollection("PrinterCollect", new Dictionary<int, Dictionary<string, string>> { { id, new Dictionary<string, string>() } }, SessionId));
                // Only checks that the call completes without a fault.
                collect.CollectDeviceInfo(PrinterStandIn.Address, SessionId);
                collect.ExecuteAjaxCollection(new Dictionary<string, string>(), SessionId);

                var agent = Client<Pre.AgentDataServerActionClient>("AgentDataServer");
                // Not an agent's data: refused.
                Assert.False(agent.SaveAgentPrinterData(new Dictionary<int, Dictionary<string, string>> { { id, new Dictionary<string, string> { { "AgentFlag", "1" } } } }, SessionId));
            }
            finally
            {
                // Stopped in finally, so the device's ports are freed even when an assertion
                // fails.
                device.Stop();
            }
        }

        [Fact]
        public void DiscoveryServiceAnswersEachPurpose()
        {
            IPrinter printer;
            PrinterStandIn device = Device(out printer);
            try
            {
                var discovery = Client<Pre.DiscoveryServiceActionClient>("DiscoveryService");
                // The answer is markup, with the device's address as element text.
                Assert.Contains(">" + PrinterStandIn.Address + "<", discovery.DiscoveryIPList(new List<string> { PrinterStandIn.Address }, SessionId));
                Assert.Contains(">" + PrinterStandIn.Address + "<", discovery.DiscoveryIPRange(PrinterStandIn.Address, PrinterStandIn.Address, SessionId));
                // Only the device's address is searched, and it must appear in the result.
                Assert.Contains(PrinterStandIn.Address, discovery.DiscoveryList(new List<string> { PrinterStandIn.Address }, new List<string>(), new List<string> { "public" }, "false", new Dictionary<string, List<string>>(), SessionId));
            }
            finally
            {
                // Stopped in finally, whatever the outcome of the discovery calls.
                device.Stop();
            }
        }

        [Fact]
        public void AccessControlAndJobAccountServicesAnswerEachPurpose()
        {
            IPrinter printer;
            PrinterStandIn device = Device(out printer);
            try
            {
                int id = printer.GetPrinterID();
                var access = Client<Pre.AccessControlServiceActionClient>("AccessControlService");
                // The printer and printer-group access control (Get/Set/ComparePrinterAccess, GetDefaultPrinterGroupAccess) and the
                // user-group priority render aggregate views ("UserAccessControl" …) that xml/Aggregate/FileMapping.xml does not hold yet.
                string name = Unique("acl");
                // A fresh user for the access-control and usage calls, deleted at the end of the
                // test.
                IUser user = Client<Pre.UserServiceActionClient>("UserService").AddUser(name, UserType.GeneralUser, new Dictionary<string, string>(),
                    name, Ralmevex.Valronia.Biz.Service.Action.Action.EncryptedPasswordData("pw"), "LanguageCode", "en", name, "en", null, SessionId);
                // Sets a single access value for the user; reading it back must give a non-null
                // answer.
                access.SetUserAccessControl(user.GetUserID(), new Dictionary<string, string> { { "Print", "1" } }, SessionId);
                Assert.NotNull(access.GetUserAccessControl(user.GetUserID(), SessionId));
                Assert.NotNull(access.GetUserCost(user.GetUserID().ToString(), SessionId));
                Assert.NotNull(access.GetKaKinProperty("LOGINNAME", SessionId));
                // The result is ignored: the call only has to complete for a host name that
                // doesn't resolve.
                access.GetComputerUserName("nohost", SessionId);
                Assert.NotNull(access.GetLogReasonableInterval(id, SessionId));
                Assert.NotNull(access.GetRestrictionReasonableInterval("GetRestriction", id, SessionId));
                // This call and the next only have to complete without a fault.
                access.RefreshRestrictionNow(id, SessionId);
                access.NotifyPrinterTime(id.ToString(), SessionId);

                var jobs = Client<Pre.JobAccountServiceActionClient>("JobAccountService");
                string cost = Unique("cost");
                var spec = new XmlDocument();
                // The formula spec gives colour toner values, from which CreateFormula derives
                // properties such as COLORTONERLEVEL0.
                spec.LoadXml("<spec><colortonervalue>120</colortonervalue><colortonerlimit>6000</colortonerlimit></spec>");
                Ralmevex.Valronia.Biz.Models.FormulaModel created = jobs.CreateFormula(cost, 0, spec.DocumentElement, SessionId);
                Assert.Equal(cost, created.CostName);
                Assert.True(created.Properties.ContainsKey("COLORTONERLEVEL0"));
                // The printer's current formula is renamed to the unique cost name and saved as a
                // new formula, so the shared one is left as it was.
                Ralmevex.Valronia.Biz.Models.FormulaModel formula = jobs.GetPrinterFormula(id, SessionId);
                Assert.NotNull(formula);
                formula.CostName = cost;
                jobs.AddFormula(formula, SessionId);
                Assert.Equal(cost, jobs.GetFormula(cost, SessionId).CostName);
                jobs.UpdateFormula(formula, SessionId);
                jobs.SetPrinterFormula(id, cost, SessionId);
                // A cost name created here is not the default one.
                Assert.False(jobs.IsDefaultCostName(cost, SessionId));
                Assert.NotNull(jobs.GetUserUsage(user.GetUserID(), SessionId));
                Assert.NotNull(jobs.ResetUserCurrentUsage(user.GetUserID().ToString(), false, "en", SessionId));
                jobs.SetPrinterFormula(id, formula.CostName, SessionId);
                // The formula and then the user are removed once the printer no longer needs them.
                jobs.DeleteFormula(cost, SessionId);
                Client<Pre.UserServiceActionClient>("UserService").DeleteUser(user.GetUserID(), SessionId);
            }
            finally
            {
                device.Stop();
            }
        }

        [Fact]
        public void ComparingTheServerIdOfAnEmptyPrinterListAnswersFalse()
        {
            // An empty printer list can't match any server id, so the answer is false.
            Assert.False(Client<Pre.AccessControlServiceActionClient>("AccessControlService").ComparePrinterServerID("", "17970262", SessionId));
        }

        [Fact]
        public void ACostFactorWrittenWithAPointKeepsItsValueUnderACommaCulture()
        {
            string cost = Unique("cost");
            // Read on the test thread, so Server() is never called from the worker thread below.
            string session = SessionId;
            var formula = new FormulaModel { CostName = cost, PaperSize = new Dictionary<string, string> { { "a4", "1.5" } } };
            string a4 = Local(() =>
            {
                // de-DE uses a comma as its decimal separator; the change affects only the Local
                // worker thread and ends with it.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                // The action is run directly in process instead of through WCF, so it runs under
                // the culture set above.
                new Ralmevex.Valronia.Biz.Service.Action.JobAccountAction.AddFormulaAction(formula, session).Run();
                IJobAccountComponent jobs = JobAccountFactory.GetInstance().GetComponent();
                // The "a4" key is stored as the "A4" element; "1.5" must keep its value as 1.5000
                // instead of being read under the comma culture.
                string value = jobs.GetFormula(cost)["A4"].InnerText;
                // Deleted before returning, so the formula doesn't outlive the test.
                jobs.DeleteFormula(cost);
                return value;
            });
            Assert.Equal("1.5000", a4);
        }

        [Fact]
        public void AggregateServiceAnswersEachPurpose()
        {
            // A window from one hour before now to one hour after, written in the round-trip "O"
            // format.
            var condition = new Dictionary<string, string>
            {
                { "startTime", DateTime.Now.AddHours(-1).ToString("O") }, { "endTime", DateTime.Now.AddHours(1).ToString("O") }
            };
            var aggregate = Client<Pre.AggregateServiceActionClient>("AggregateService");
            // The table output for LoginLog must contain "Login".
            Assert.Contains("Login", aggregate.ExecuteAggregate("LoginLog", condition, "Table", SessionId));
            // Transform expects arrays as values, so each condition value is wrapped in a
            // one-element array.
            Assert.Contains("LocalUser", aggregate.Transform("LoginLog", condition.ToDictionary(c => c.Key, c => new[] { c.Value }), SessionId)
);
        }

        [Fact]
        public void AListConditionWithOutputOptionsIsTransformed()
        {
            var condition = new Dictionary<string, List<string>>
            {
                { "startTime", new List<string> { DateTime.Now.AddHours(-1).ToString("O") } }, { "endTime", new List<string> { DateTime.Now.AddHours(1).ToString("O") } }
            };
            // Output options: an empty user and English as the language.
            var options = new Dictionary<string, string> { { "user", string.Empty }, { "language", "en" } };
            string session = SessionId;
            // A function column with a literal argument beside a column reference gets the literal.
            string view = Path.Combine(TestSite.Root, "xml", "Aggregate", "View", "LoginLog.xml");
            // The view file is edited below, so its bytes are kept to be written back.
            byte[] saved = File.ReadAllBytes(view);
            // Adds a "Full" column that calls FullName with the LoginType column and the literal
            // 2.
            File.WriteAllText(view, File.ReadAllText(view).Replace("</columns>",
                "<column><name>Full</name><data>#Function:FullName(@LoginType, 2)</data><visible>true</visible><order>5</order></column></columns>"));
            string xml = Local(() =>
            {
                var action = new Ralmevex.Valronia.Biz.Service.Action.TransformAction("LoginLog", condition, null, session, options);
                // The view is restored right after Run, whether it succeeds or throws, before the
                // result is read.
                try { action.Run(); } finally { File.WriteAllBytes(view, saved); }
                return action.GetResult<string>();
            });
            Assert.Contains("LocalUser", xml);
            // With LoginType "LocalUser", the column gives "LocalUser 2": the literal is added
            // after the column's value.
            Assert.Contains("LocalUser 2", xml);
        }

        /// <summary>The text of a report file the aggregate folder holds, which is then removed.</summary>
        private static string Output(string file)
        {
            // Report files live in the Aggregate folder under TestSite.Root; ReadAllText throws if
            // the file is missing.
            string path = Path.Combine(TestSite.Root, "Aggregate", file);
            string text = File.ReadAllText(path);
            // Deleted once read, so report files don't pile up across runs.
            File.Delete(path);
            return text;
        }

        [Fact]
        public void ReportServiceAnswersEachPurpose()
        {
            IPrinter printer;
            PrinterStandIn device = Device(out printer);
            try
            {
                int id = printer.GetPrinterID();
                var reports = Client<Pre.ReportServiceActionClient>("ReportService");
                // A report condition as the report pages send it; the asynchronous reports are polled until complete.
                Func<string, string, Dictionary<string, List<string>>> condition = (type, report) => new Dictionary<string, List<string>>
                {
                    { "ConnetFlag", new List<string> { Guid.NewGuid().ToString() } }, { "language", new List<string> { "GUI.Lang.EN" } }, { "user", new List<string> { "1" } },
                    { "searchKey", new List<string> { "SQL_ALL_VALUE" } }, { "collectFlag", new List<string> { "True" } }, { "reportType", new List<string> { type } },
                    { "reportFormat", new List<string> { type == "reportlog" ? "Table" : "CSV" } }, { "reportID", new List<string> { report } },
                    { "DataRangeSetting", new List<string> { "DataRangeSampleSetting" } }, { "DataRangeUnit", new List<string> { "Day" } },
                    { "DataRangeLength", new List<string> { "7" } }, { "fromDate", new List<string> { string.Empty } }, { "toDate", new List<string> { string.Empty } },
                    { "catLogs", new List<string> { "Warning" } }, { "pageCountTypes", new List<string> { "ColorPage", "MonoPage" } }, { "aggUnit", new List<string> { "Month" } },
                    { "pageCountCulumns", new List<string> { "LC" } }, { "scheduleType", new List<string> { "AddSchedulerAction(devoiceinfo)" } }, { "aggregateType", new List<string> { "User" } }
                };
                // Each key is "reportType reportID", split on the space below; the value runs that
                // report through its own service operation.
                var runs = new Dictionary<string, Func<Dictionary<string, List<string>>, Dictionary<string, string>>>
                {
                    { "pagecount ReportMaxPage", c => reports.GetPrintPageCountReportChart(c, SessionId) },
                    { "consumables ReportSupplyUsage", c => reports.GetSuppliesUsage(c, SessionId) },
                    { "reportlog ScheduleLog", c => reports.GetScheduleLog(c, SessionId) },
                    { "reportlog LoginLog", c => reports.GetLoginLog(c, SessionId) },
                    { "joblog PrintJobLogAll", c => reports.GetPrinterJobLog(c, SessionId) },
                    { "joblog PrintJobLogAggAll", c => reports.GetPrinterJobLogAggregate(c, SessionId) },
                    { "statuslog PrinterStatusLog", c => reports.GetStatusLogReport(c, SessionId) },
                    { "evaticReport EvaticReport", c => reports.GetEvaticReport(c, SessionId) },
                    { "amountInfoReport AmountInfoReportAll", c => reports.GetAmountInfoReport(c, SessionId) },
                    { "errorlog errorlog", c => reports.GetPrinterErrorLog(c, SessionId) },
                    { "devoiceinfo ReportPrinterInfoAll", c => reports.GetPrinterInfo(c, SessionId) }
                };
                foreach (var run in runs)
                {
                    // For example, "joblog PrintJobLogAll" gives type "joblog" and report
                    // "PrintJobLogAll"; only "reportlog" asks for Table format, the rest for CSV.
                    string[] type = run.Key.Split(' ');
                    // Built once per report, so every poll sends the same dictionary and the same
                    // ConnetFlag value.
                    Dictionary<string, List<string>> asked = condition(type[0], type[1]);
                    Dictionary<string, string> result;
                    var watch = System.Diagnostics.Stopwatch.StartNew();
                    // Asks again every 50 ms until ISCOMPLETED is "1" or 20 seconds have passed.
                    while ((result = run.Value(asked))["ISCOMPLETED"] != "1" && watch.ElapsedMilliseconds < 20000)
                    {
                        System.Threading.Thread.Sleep(50);
                    }
                    // The key is the assertion message, so a failure names its report; Output also
                    // deletes the report file.
                    Assert.True(result["ISCOMPLETED"] == "1" && Output(result["File"]).Length > 0, run.Key);
                }
                // Empty filters; the answer must contain an Event header cell.
                Assert.Contains(">Event</th>", reports.GetAlertLog(new Dictionary<string, string>
                {
                    { "startTime", string.Empty }, { "endTime", string.Empty }, { "printer", string.Empty }, { "eventType", string.Empty }, { "comment", string.Empty }
                }, SessionId));
                // The printer list for this printer must contain the device's address.
                Assert.Contains(PrinterStandIn.Address, reports.GetMngDataReport("PrinterList", new List<string> { id.ToString() }, "Table", SessionId));
                Assert.NotNull(reports.GetTonerLimit(id, SessionId));
                Assert.NotNull(reports.GetMakerMark(id, SessionId));
            }
            finally
            {
                device.Stop();
            }
        }

        [Fact]
        public void OptionServiceAnswersEachPurpose()
        {
            var options = Client<Pre.OptionServiceActionClient>("OptionService");
            // Deletes logs older than a date 20 years back, written as yyyy/MM/dd.
            options.DeleteLog(new Ralmevex.Valronia.Biz.Models.DeleteLogModel { DelLogDate = DateTime.Now.AddYears(-20).ToString("yyyy/MM/dd") }, SessionId);
            Assert.NotNull(options.IsExistIISWebserverPort("8080", "Default Web Site", SessionId));
            Assert.NotNull(options.GetMailServer(SessionId));
            Assert.NotNull(options.GetMailTemplate(new Ralmevex.Valronia.Biz.Models.SendMailModel(), SessionId));
            // The exported settings must contain at least one byte.
            byte[] exported = options.ExportConfigSettings(SessionId);
            Assert.NotEmpty(exported);
            Assert.NotNull(options.GetHttpConfig(SessionId));
            Assert.NotNull(options.NetShareList(TestSite.Root, SessionId));
            Ralmevex.Valronia.Biz.Models.CommunicateSettingModel communication = options.GetCommunicationSetting(SessionId);
            Assert.NotNull(communication);
            // The result is ignored; the call only has to complete.
            options.GetHiddenSettingFlag();
            Assert.NotNull(options.CheckServiceStatus(SessionId));
            // A file that exists under the site root must be reported as existing.
            Assert.True(options.CheckFileExist(Path.Combine(TestSite.Root, "xml", "SystemConfig.xml"), SessionId));
            // GetSystemConfig reads the settings file that the running exe's config names ("exe"): the service's config, not the test host's.
            var setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(AppDomain.CurrentDomain);
            string configuration = setup.ConfigurationFile;
            setup.ConfigurationFile = Path.Combine(TestSite.Root, "bin", "valroNiaService.exe.config");
            try
            {
                Assert.Equal("SqlServerCe", options.GetSystemConfig("Database", SessionId)["DatabaseType"]);
            }
            finally
            {
                // The test host's configuration file is set back in finally, so later tests read
                // their own configuration again.
                setup.ConfigurationFile = configuration;
            }
            // Only has to complete without a fault.
            options.RestartScheduler(SessionId);
        }

        private static SchedulerObject Schedule(string actionType, string hour)
        {
            // A daily email schedule for tomorrow at the given hour and minute "30"; only
            // ActionType and ExecuteHour differ between calls.
            return new SchedulerObject
            {
                ActionType = actionType, Protocol = "email", TimeDefineType = "dayConfig", ExecuteData = DateTime.Today.AddDays(1).ToString("yyyy/MM/dd"),
                ExecuteHour = hour, ExecuteMinite = "30", Repeat = "Day", MailAddress = "admin@127.0.0.1", Comment = "wcf", UserID = "1", PrinterID = "1"
            };
        }

        [Fact]
        public void SchedulerServiceAddsListsUpdatesAndDeletesEachKind()
        {
            var schedules = Client<SchedulerServiceActionClient>("SchedulerService");
            // Reads the stored configurations of one action type directly from the scheduler
            // component, in Local.
            Func<string, List<IActionConfig>> configs = type => Local(() => SchedulerFactory.GetInstance().GetComponent().GetActionConfigByType(type));
            var report = new Dictionary<string, List<string>> { { "reportType", new List<string> { "LoginLog" } }, { "format", new List<string> { "CSV" } } };
            var mail = new Dictionary<string, string> { { "languageType", "en" }, { "UserID", "1" } };
            // Each kind: its action type, its add and its update through the client.
            var kinds = new List<Tuple<string, Action<SchedulerObject>, Action<SchedulerObject>>>
            {
                Tuple.Create<string, Action<SchedulerObject>, Action<SchedulerObject>>("UserReport", o => schedules.AddSchedulerL(o, report, SessionId), o => schedules.UpdateSchedulerL(o, report, SessionId)),
                Tuple.Create<string, Action<SchedulerObject>, Action<SchedulerObject>>("PageCountMail", o => schedules.AddPageCountMailScheduler(o, SessionId), o => schedules.UpdatePageCountMailScheduler(o, SessionId)),
                Tuple.Create<string, Action<SchedulerObject>, Action<SchedulerObject>>("ReportLog", o => schedules.AddReportLogScheduler(o, report, SessionId), o => schedules.UpdateReportLogScheduler(o, report, SessionId)),
                Tuple.Create<string, Action<SchedulerObject>, Action<SchedulerObject>>("PrinterLogon", o => schedules.AddPrinterLogonScheduler(o, "IP", new Dictionary<string, string>(), SessionId),
                    o => schedules.UpdatePrinterLogonScheduler(o, "IP", new Dictionary<string, string>(), SessionId)),
                Tuple.Create<string, Action<SchedulerObject>, Action<SchedulerObject>>("JobLogAgg", o => schedules.AddJobLogAggScheduler(o, report, SessionId), o => schedules.UpdateJobLogAggScheduler(o, report, SessionId)),
                Tuple.Create<string, Action<SchedulerObject>, Action<SchedulerObject>>("PrinterJobLogReport", o => schedules.AddReportPrinterJobLogScheduler(o, report, SessionId),
                    o => schedules.UpdateReportPrinterJobLogScheduler(o, report, SessionId)),
                Tuple.Create<string, Action<SchedulerObject>, Action<SchedulerObject>>("UserSendMailScheduler", o => schedules.AddUserSendMailScheduler(o, mail, SessionId), null),
                Tuple.Create<string, Action<SchedulerObject>, Action<SchedulerObject>>("ResetUsageExpire", o => schedules.AddResetUserUsageExpireScheduler(o, mail, SessionId), null),
                Tuple.Create<string, Action<SchedulerObject>, Action<SchedulerObject>>("MailAlert", o => schedules.AddMailAlertUserScheduler(o, mail, SessionId), null),
            };
            foreach (var kind in kinds)
            {
                // Each kind is added with hour "3", so the update with hour "4" can be told apart.
                kind.Item2(Schedule(kind.Item1, "3"));
                // Single requires exactly one configuration of this type, so one left over from an
                // earlier run fails here.
                string name = configs(kind.Item1).Single().ActionName;
                try
                {
                    Assert.Equal("3", schedules.GetScheduler(name, SessionId).ExecuteHour);
                    Assert.Contains(">" + name + "<", schedules.GetScheduerList(kind.Item1, SessionId));
                    if (kind.Item3 != null)
                    {
                        SchedulerObject changed = Schedule(kind.Item1, "4");
                        // The update names the stored schedule through ActionName.
                        changed.ActionName = name;
                        kind.Item3(changed);
                        Assert.Equal("4", schedules.GetScheduler(name, SessionId).ExecuteHour);
                    }
                }
                catch (Exception e)
                {
                    // Wrapped with the kind's action type, so the failure names the kind.
                    throw new Exception(kind.Item1, e);
                }
                finally
                {
                    // Deleted in finally; the check that follows shows no configuration of that
                    // type is left.
                    schedules.DeleteScheduler(name, SessionId);
                }
                Assert.Empty(configs(kind.Item1));
            }

            // Per-printer job-log and restriction times, one schedule a time.
            SchedulerObject times = Schedule("GetJobLog", "0");
            // Two run times for printer "1", given by the PrinterID set in Schedule.
            schedules.AddJobLogScheduler(times, new List<string> { "01:00", "02:00" }, SessionId);
            // The answer is a flag followed by the stored times.
            Assert.Equal(new[] { "True", "01:00", "02:00" }, schedules.GetJobLogScheduler("GetJobLog", "1", SessionId));
            schedules.DeleteJobLogScheduler(new List<string> { "01:00", "02:00" }, "1", SessionId);
            Assert.DoesNotContain("01:00", schedules.GetJobLogScheduler("GetJobLog", "1", SessionId));
            // The same object is reused for the restriction schedule under a new action type.
            times.ActionType = "GetRestriction";
            schedules.AddRestrictionScheduler(times, new List<string> { "03:00" }, SessionId);
            Assert.Contains("03:00", schedules.GetRestrictionScheduler("GetRestriction", "1", SessionId));
            schedules.DeleteRestrictionScheduler(new List<string> { "03:00" }, "1", SessionId);

            // Log deletion and the cut-off day, which stores CutOffDay.
            schedules.UpdateDelLogScheduler(new Ralmevex.Valronia.Biz.Models.DeleteLogModel { Execute = "add", DelLogDate = "30" }, SessionId);
            Assert.NotEmpty(schedules.GetDelLogScheduler(SessionId));
            schedules.DeleteScheduler(configs("DeleteLogScheduler").Single().ActionName, SessionId);
            // Read before the update below changes CutOffDay, and written back in finally.
            string cutOffDay = Local(() => SettingFactory.GetInstance().GetComponent().GetSystemSetting("CutOffDay"));
            schedules.UpdateCutOffDayScheduler(new Ralmevex.Valronia.Biz.Models.CutOffDayModel { CutOffDay = "21", CutToNextMonth = "false", Execute = "add" }, SessionId);
            string cut = configs("CutOffDayScheduler").Single().ActionName;
            try
            {
                // The cut-off day read back must be the "21" just stored.
                Assert.Equal("21", schedules.GetCutOffDayScheduler(SessionId)["cutOffDay"]);
            }
            finally
            {
                schedules.DeleteScheduler(cut, SessionId);
                Local(() =>
                {
                    ISetting setting = SettingFactory.GetInstance().GetComponent();
                    setting.SetSystemSetting("CutOffDay", cutOffDay);
                    return setting;
                });
            }

            // A printer-information (alert) schedule, registered under its status type, its handler updated, both deleted.
            var alert = new Ralmevex.Valronia.Biz.Models.InfomationAddModel { Protocol = "email", Receiver = "1", Interval = "10", StatusType = "printer", PrinterId = "1", CoverOpenError = true };
            // The returned action name is kept on the model, which the update and delete calls
            // then use.
            alert.ActionName = schedules.AddPrinterInfomationScheduler(alert, SessionId);
            Assert.Contains(alert.ActionName, schedules.GetPrinterEventList("printer", SessionId));
            alert.Interval = "20";
            schedules.UpdatePrinterInfomationScheduler(alert, SessionId);
            // The handler is read in process and cast to PrinterStatusParser: Interval "20" shows
            // that the update reached the running handler.
            Assert.Equal("20", ((Ralmevex.Valronia.Biz.Service.Action.ServiceAction.PrinterStatusParser)PrinterFactory.GetInstance().GetComponent().GetAlertEventHandler(alert.ActionName)).Interval);
            Assert.True(schedules.GetPrinterInfomationScheduler(alert.ActionName, SessionId).CoverOpenError);
            schedules.DeletePrinterInfomationScheduler(alert.ActionName, SessionId);
            // Once deleted, the action name has no schedule left.
            Assert.Null(schedules.GetScheduler(alert.ActionName, SessionId));
        }
    }
}
