/*
 * Drives the web GUI end to end, the way a browser would. Site() does the startup once per process
 * while holding a lock: it starts the component chain, then the Biz services, then the embedded
 * web server. During startup it points the Biz and Pre port files at one port, and restores their
 * original bytes once the GUI's first session has read them. Each test makes its own Browser,
 * whose cookie jar carries the session, and usually logs on as admin through Admin(). Answers(),
 * Save(), Form() and Text() batch requests, poll saves, build posts and read values out of the
 * returned HTML. Groups, agent printers and layouts that tests add are removed or restored in
 * finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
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
using Ralmevex.Valronia.Biz.Service;
using StandIns;
using Xunit;

namespace Gaia.Tests
{
    /// <summary>
    /// The web GUI (Ralmevex.Valronia.Gui) as a browser reaches it: HTTP with cookies to the embedded web server (GaiaWebServer.Server
    /// on site/), whose controllers call the Pre WCF clients, which reach the 14 Biz services started in this
    /// process by the service component, on the components of the start chain.
    /// </summary>
    public class WebTests
    {
        /// <summary>
        /// Guards site and the one-time startup, so tests that run in parallel start the chain,
        /// services and web server only once.
        /// </summary>
        private static readonly object startLock = new object();
        /// <summary>
        /// Null until the web server has been started; after that it is the base address, ending in
        /// a slash, that Browser.Send puts in front of each path.
        /// </summary>
        private static string site;
        /// <summary>
        /// Original bytes of each rewritten port file, keyed by path, so they can be written back
        /// unchanged after the GUI has read the new port.
        /// </summary>
        private static readonly Dictionary<string, byte[]> portFiles = new Dictionary<string, byte[]>();

        /// <summary>The base address of the GUI, started once: components in start order, Biz services, web server.</summary>
        private static string Site()
        {
            // Monitor locks are reentrant, and this matters: the Browser request made below calls
            // Site() again on the same thread while this lock is still held.
            lock (startLock)
            {
                // Later calls return here at once, without touching the chain, the services or the
                // files again.
                if (site != null)
                {
                    return site;
                }
                StartChain();
                // The service component's factory hands out a new one on every first call: start it unless the services
                // already run in this process, on a free port written into both port files (put back below).
                // When another test class started them, the client file is pointed at their port.
                object manager = typeof(BizSerivceManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                // The private static "instance" field is read by reflection: when it is set, the
                // services already listen, and the port of the first entry in their private
                // "services" list is reused instead of a new free port.
                string bizPort = manager == null ? FreePort().ToString()
                    : ((List<BizService>)typeof(BizSerivceManager).GetField("services", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager))[0].Port;
                // The Biz and Pre configuration files both get the same port, so the Pre WCF
                // clients reach the services this process hosts.
                foreach (string file in new[] { Path.Combine(TestSite.Root, "xml", "BizServerXML", "Configuration.xml"), Path.Combine(TestSite.Root, "xml", "PreServerXML", "Configuration.xml") })
                {
                    // Adding the original bytes before the rewrite means the finally block below
                    // can restore each file even if a later step fails.
                    portFiles.Add(file, File.ReadAllBytes(file));
                    File.WriteAllText(file, Regex.Replace(Regex.Replace(File.ReadAllText(file), "(key=\"Port\" value=\")\\d+", "${1}" + bizPort), "(127\\.0\\.0\\.1:)\\d+", "${1}" + bizPort));
                }
                // The service component is initialized only when no manager existed, because the
                // files have to name the new port before the services read them.
                if (manager == null)
                {
                    DataLayer.Check(((IComponentProcess)ServiceFactory.GetInstance().GetComponent()).Initialize);
                }
                // The web server gets its own free port, separate from the Biz port.
                int port = FreePort();
                // The server type is loaded out of the service executable under the site root and
                // created by reflection with the port, the virtual path "/" and the root.
                Type server = Assembly.LoadFrom(Path.Combine(TestSite.Root, "bin", "valroNiaService.exe")).GetType("GaiaWebServer.Server");
                server.GetMethod("Start").Invoke(Activator.CreateInstance(server, port, "/", TestSite.Root), null);
                // site is assigned before the first request below, because Browser.Send calls
                // Site() to build its address and would otherwise start everything a second time.
                site = "http://127.0.0.1:" + port + "/";
                // The GUI reads the port file at its first session.
                try
                {
                    // This request's result is ignored: it is made only so the GUI reads the
                    // rewritten port file while the file is still rewritten.
                    new Browser().Get("Account/Top");
                }
                finally
                {
                    // The files are restored whether or not the first request succeeded.
                    foreach (var file in portFiles)
                    {
                        File.WriteAllBytes(file.Key, file.Value);
                    }
                }
                return site;
            }
        }

        /// <summary>The components of the start chain in start order (the scheduler's second step after the others).</summary>
        internal static void StartChain()
        {
            // DataLayer.Start runs before any component factory is asked for a component.
            DataLayer.Start();
            // The scheduler's second step runs after the components, as in the start metadata.
            IBasicComponentProcess scheduler = null;
            // A GaiaException from the scheduler factory's default getter is what leads to
            // creating the scheduler here; when the getter succeeds, scheduler stays null and
            // neither initialize step runs.
            try
            {
                SchedulerFactory.GetInstance().GetComponent();
            }
            catch (GaiaException)
            {
                // The scheduler is fetched as a basic component by implementation class name, so
                // that its first and second initialize steps can be run apart.
                scheduler = SchedulerFactory.GetInstance().GetBasicComponent("Ralmevex.Valronia.Biz.Scheduler.SchedulerImpl");
                DataLayer.Check(scheduler.FirstInitialize);
            }
            // Each line hands DataLayer.Component the factory's default getter and a getter by
            // implementation class name. The lines run in start order: ComApi, Inform, Collect,
            // User, Printer, JobAccount, Session, Authentication, AccessControl, Aggregate.
            DataLayer.Component(() => ComApiFactory.GetInstance().GetComponent(), () => ComApiFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.ComApi.ComApiComponent"));
            DataLayer.Component(() => InformFactory.GetInstance().GetComponent(), () => InformFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.Inform.InformComponent"));
            DataLayer.Component(() => CollectFactory.GetInstance().GetComponent(), () => CollectFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.Collect.CollectComponent"));
            DataLayer.Component(() => UserFactory.GetInstance().GetComponent(), () => UserFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.User.UserManager"));
            DataLayer.Component(() => PrinterFactory.GetInstance().GetComponent(), () => PrinterFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.Printer.PrinterComponent"));
            DataLayer.Component(() => JobAccountFactory.GetInstance().GetComponent(), () => JobAccountFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.JobAccount.JobAccountComponent"));
            DataLayer.Component(() => SessionFactory.GetInstance().GetComponent(), () => SessionFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.Session.SessionComponent"));
            DataLayer.Component(() => AuthenticationFactory.GetInstance().GetComponent(), () => AuthenticationFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.Authentication.AuthenticationComponent"));
            DataLayer.Component(() => AccessControlFactory.GetInstance().GetComponent(), () => AccessControlFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.AccessControl.AccessControlComponent"));
            DataLayer.Component(() => AggregateFactory.GetInstance().GetComponent(), () => AggregateFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.Aggregate.AggregateComponent"));
            // The scheduler's second step runs only when its first step ran above, and only after
            // all ten components.
            if (scheduler != null)
            {
                DataLayer.Check(scheduler.SecondInitialize);
            }
        }

        /// <summary>
        /// Asks the OS for an ephemeral loopback port by binding to port 0, reads the port it
        /// chose, then releases it so a server can bind it.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // Stopping frees the port. The caller binds it afterwards, so nothing here holds it in
            // between.
            listener.Stop();
            return port;
        }

        /// <summary>A browser: one cookie jar, redirects followed.</summary>
        private class Browser
        {
            /// <summary>
            /// One container per Browser: session and logon cookies last across all of this
            /// browser's requests and are not shared with other Browser instances.
            /// </summary>
            private readonly CookieContainer cookies = new CookieContainer();

            /// <summary>
            /// Status and Address describe the last response, after HttpWebRequest's default
            /// redirect following. Address is therefore the final URI, which the language test
            /// checks.
            /// </summary>
            public HttpStatusCode Status;
            public Uri Address;

            public string Get(string path)
            {
                return Send("GET", path, null);
            }

            /// <summary>
            /// Encodes the form as application/x-www-form-urlencoded. For example,
            /// Form("a","1","b","x y") gives "a=1&amp;b=x%20y".
            /// </summary>
            public string Post(string path, NameValueCollection form)
            {
                var body = new StringBuilder();
                // Enumerating a NameValueCollection yields each distinct key once, and form[key]
                // joins repeated values with commas.
                foreach (string key in form)
                {
                    body.Append(body.Length == 0 ? "" : "&").Append(Uri.EscapeDataString(key)).Append('=').Append(Uri.EscapeDataString(form[key]));
                }
                return Send("POST", path, body.ToString());
            }

            /// <summary>
            /// A null body sends no content; any other body is written as-is under the form content
            /// type. The agent upload tests use this to post raw Base64.
            /// </summary>
            public string Send(string method, string path, string body)
            {
                // Leading slashes are trimmed, because Site() already ends with one.
                var request = (HttpWebRequest)WebRequest.Create(Site() + path.TrimStart('/'));
                request.Method = method;
                request.CookieContainer = cookies;
                request.Timeout = 60000;
                // A body is written only when there is one, so GET requests carry no content type.
                if (body != null)
                {
                    request.ContentType = "application/x-www-form-urlencoded";
                    byte[] data = Encoding.UTF8.GetBytes(body);
                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(data, 0, data.Length);
                    }
                }
                HttpWebResponse response;
                // Error statuses such as 404 or 500 come back as a WebException that carries the
                // response. That response is read like any other so callers can assert on Status
                // and the error page.
                try
                {
                    response = (HttpWebResponse)request.GetResponse();
                }
                catch (WebException e)
                {
                    // Only failures without a response, such as timeouts or refused connections,
                    // are rethrown.
                    response = (HttpWebResponse)e.Response;
                    if (response == null)
                    {
                        throw;
                    }
                }
                // Disposing the response closes the connection even when reading the body throws.
                using (response)
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    Status = response.StatusCode;
                    Address = response.ResponseUri;
                    return reader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Takes names and values in alternating order: Form("UserName","admin","Password","x")
        /// adds two fields. An odd count throws IndexOutOfRangeException when the last name is
        /// read.
        /// </summary>
        private static NameValueCollection Form(params string[] pairs)
        {
            var form = new NameValueCollection();
            for (int i = 0; i < pairs.Length; i += 2)
            {
                form.Add(pairs[i], pairs[i + 1]);
            }
            return form;
        }

        /// <summary>
        /// Returns the text between id="&lt;id&gt;"&gt; and the next &lt;, or "" when no such
        /// element is found. The id is used in the regex as given, without escaping.
        /// </summary>
        private static string Text(string page, string id)
        {
            return Regex.Match(page, "id=\"" + id + "\">([^<]*)<").Groups[1].Value;
        }

        [Fact]
        public void LogOnWithRightAndWrongPasswordAndLogOff()
        {
            var browser = new Browser();
            // As a browser: the top page's "Log on" link, then the form's own action.
            string top = browser.Get("");
            // A new Browser has no session cookie, so the top page shows the logged-off state.
            Assert.Contains("Not logged on", top);
            // The logon path is taken from the link on the page, not hard-coded, so a change in
            // routing shows up here.
            string logOn = browser.Get(Regex.Match(top, "href=\"([^\"]*)\">Log on<").Groups[1].Value);
            Assert.Equal(HttpStatusCode.OK, browser.Status);
            // Both posts below go to the form's own action, as a browser would send them.
            string action = Regex.Match(logOn, "<form action=\"([^\"]*)\"").Groups[1].Value;

            // The result page exposes the outcome in elements with ids logOnFlag and user, which
            // Text reads.
            string page = browser.Post(action, Form("UserName", "admin", "Password", "admin"));
            Assert.Equal("True", Text(page, "logOnFlag"));
            Assert.Equal("admin", Text(page, "user"));
            page = browser.Get("Account/Top");
            Assert.Contains("Logged on: admin", page);
            Assert.Contains("/Main/PrintersMain", page);

            page = browser.Get("Account/LogOff");
            Assert.Contains("Not logged on", page);

            // The same browser is reused after logging off, so a wrong password is checked against
            // a session that has already logged on and off once.
            page = browser.Post(action, Form("UserName", "admin", "Password", "wrong"));
            Assert.Equal("False", Text(page, "logOnFlag"));
            // A failed logon leaves the session as the guest user. The comparison ignores case, so
            // "Guest" and "guest" both pass.
            Assert.Equal("Guest", Text(page, "user"), StringComparer.OrdinalIgnoreCase);
        }

        [Fact]
        public void MainHelpReferenceToolAndErrorPagesRender()
        {
            var browser = new Browser();
            // The logon result is not checked here; the page assertions below fail if the session
            // is not admin.
            browser.Post("Account/Index", Form("UserName", "admin", "Password", "admin"));
            foreach (string path in new[] { "Main/LinkList", "Main/PrintersMain", "Main/ServicesMain", "Main/ReportsMain", "Main/OptionsMain", "Main/HelpMain",
                "Main/WelCome", "Main/ReportsShow", "Main/NoticeSettings", "Main/EnvironmentSetting", "Main/HeaderBar?title=x", "Main/Error", "Help/Version",
                "Reference/PrinterListFunction", "Tool/Index", "Error/LightBox", "Error/LoginError", "Error/PrinterSearchError" })
            {
                string page;
                try { page = browser.Get(path); } catch (WebException e) { throw new Exception(path, e); }
                // Each page must answer 200 and be a complete HTML document. The failing path and
                // body go into the message.
                Assert.True(browser.Status == HttpStatusCode.OK && page.Contains("</html>"), path + ": " + page);
            }
        }

        /// <summary>GETs and POSTs that must each answer 200 with no error page.</summary>
        private static void Answers(Browser browser, params string[] requests)
        {
            // Each request string is either a GET path, or "POST <path>" followed by
            // space-separated name=value fields.
            foreach (string request in requests)
            {
                // Because fields are split on spaces, a value can hold no space. A value can hold
                // no '=' either: SelectMany would then produce an odd list and shift the
                // name/value pairing.
                string[] parts = request.Split(' ');
                string page;
                try
                {
                    // "POST Printer/SaveCustomize SelKeys=SerialNumber,ModelClass,
                    // DefaultFlag=false" becomes the fields SelKeys="SerialNumber,ModelClass,"
                    // (the trailing comma is kept) and DefaultFlag="false".
                    page = parts[0] == "POST" ? browser.Post(parts[1], Form(parts.Skip(2).SelectMany(p => p.Split('=')).ToArray())) : browser.Get(parts[0]);
                }
                catch (WebException e)
                {
                    throw new Exception(request, e);
                }
                // The GUI's error page can come back with 200, so its title is checked as well as
                // the status.
                Assert.True(browser.Status == HttpStatusCode.OK && !page.Contains("<title>Error</title>"), request + ": " + page);
            }
        }

        /// <summary>
        /// Logs on with the admin account through the Account/Index form. The result is not
        /// checked, so later requests show whether the session holds.
        /// </summary>
        private static Browser Admin()
        {
            var browser = new Browser();
            browser.Post("Account/Index", Form("UserName", "admin", "Password", "admin"));
            return browser;
        }

        /// <summary>The stand-in printer, discovered, shows in the list; a refresh reads it again; its pages answer; it is deleted.</summary>
        [Fact]
        public void PrinterListRefreshesAndPrinterPagesLoad()
        {
            Browser browser = Admin();
            IPrinter printer;
            StandIns.PrinterStandIn device = StandInPrinter.Start(out printer);
            try
            {
                // The printer id in the PrinterStandIn's IPrinter is the key that the pages below
                // take in their query strings and form fields.
                string id = printer.GetPrinterID().ToString();
                string page = browser.Get("Printer/PrinterList");
                Assert.Contains("<pre>127.0.0.1</pre>", page);
                // The view-type and status choices come from the code mapping.
                Assert.Contains("<option value=\"PrinterList_Custom\">", page);
                Assert.Contains("<option value=\"Warning\">", page);
                // Changing the device's location before the refresh lets the refreshed list and
                // info page show values read again from the device, not cached ones.
                device.State.SysLocation = "refreshed-" + id;
                // GroupId 0 is posted to refresh the list shown for group 0.
                string list = browser.Post("Printer/PrinterListRefresh", Form("GroupId", "0"));
                // One row per printer, whose cells hold what its info page shows.
                Assert.Single(Regex.Matches(list, "<pre>127.0.0.1</pre>").Cast<Match>());
                string info = browser.Post("Printer/PrinterInfoSelcet", Form("SelectPrinterID", id));
                Assert.Contains("\"SerialNumber\":\"" + device.State.SerialNumber + "\"", info);
                Assert.Contains("\"Location\":\"refreshed-" + id + "\"", info);
                Assert.Contains("<pre>" + device.State.SerialNumber + "</pre>", list);
                Assert.Contains("<pre>refreshed-" + id + "</pre>", list);
                // The list of a view without filters, as the page reloads it when the view type changes.
                Assert.Contains("<pre>127.0.0.1</pre>", browser.Get("Printer/AjaxGetPrinterList?viewCode=AllPrinterList"));
                // The delete-flag request takes a comma-terminated id list, here holding the one
                // printer.
                Answers(browser, "Printer/PrinterInfo?printerID=" + id, "Printer/PrinterManagerSet?printerID=" + id, "Printer/SetPrinterIP", "Printer/DeviceSettingMain",
                    "Printer/TimeOfGetJobLog?printerId=" + id + "&type=0", "Printer/TimeOfGetRestriction?printerId=" + id + "&type=0",
                    "Printer/GetPrinterDeleteFlag?printerIdList=" + id + ",&joblogflag=false");
                // The page returned after deleting is the list again, and the printer's row must
                // be gone from it.
                Assert.DoesNotContain("<pre>127.0.0.1</pre>", browser.Get("Printer/DeletePrinter?printerId=" + id + "&groupId=0"));
            }
            finally
            {
                // The device is stopped whether or not an assertion failed. The printer record
                // itself is removed only by the delete request above.
                device.Stop();
            }
        }

        [Fact]
        public void PrinterGroupPagesLoad()
        {
            Answers(Admin(), "Require/PrinterGroupEdit", "Require/PrinterGroup", "Printer/PrinterGroupMapAdd");
        }

        [Fact]
        public void BillingAmountPagesAndFormulasAnswer()
        {
            Browser browser = Admin();
            Answers(browser, "Printer/BillingAmount", "Printer/BillingAmountCore", "Printer/GetTonerLimit?printerid=1", "POST Printer/TonerAutoCalculate",
                "Printer/SizeChange", "Printer/TrayChange", "Printer/MediaTypeChange");

            // A cost formula is added, shown, updated and deleted; its values are kept with four decimals.
            string name = "web-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Reads the MonoPage input's value from the formula's page, so each check sees the
            // stored value as the page formats it.
            Func<string> monoPage = () => Regex.Match(browser.Get("Printer/BillingAmountCore?costname=" + name), "name=\"MonoPage\" type=\"text\" value=\"([^\"]*)\"").Groups[1].Value;
            // A name made of 8 hex characters from a new Guid keeps this formula apart from
            // existing ones and from other runs.
            browser.Post("Printer/AddAmount", Form("CostName", name, "MonoPage", "2", "PageenAble", "true"));
            // "2" is stored and shown with four decimals, as "2.0000". The update to "3.5" must
            // then show as "3.5000".
            Assert.Equal("2.0000", monoPage());
            browser.Post("Printer/UpdateAmount", Form("CostName", name, "MonoPage", "3.5", "PageenAble", "true"));
            Assert.Equal("3.5000", monoPage());
            browser.Post("Printer/DeleteAmount", Form("CostName", name));
            // After deletion, the name must not appear anywhere on the formula page.
            Assert.DoesNotContain(name, browser.Get("Printer/BillingAmountCore"));
        }

        /// <summary>The admin's printer-list layout saved on the customize page is the column set of the list (layouts put back).</summary>
        [Fact]
        public void CustomizePageLoads()
        {
            Browser browser = Admin();
            IUser admin = UserFactory.GetInstance().GetComponent().GetUser("admin", UserKind.DefaultUser);
            // Both layout settings are read before the save, so the finally block can write each
            // back, whatever the save changed.
            var layouts = new[] { "PrinterList_Custom", "AllPrinterList_Custom" }.ToDictionary(key => key, key => admin.GetUserSetting(key));
            try
            {
                Assert.Contains("Location", browser.Get("Printer/Customize?aggCode=AllPrinterList_Custom"));
                Answers(browser, "POST Printer/SaveCustomize SelKeys=SerialNumber,ModelClass, DefaultFlag=false");
                // The first header row of the table inside the result div holds the column set of
                // the list.
                string list = Regex.Match(browser.Get("Printer/PrinterList"), "<div id=\"result\"><table[^>]*><tr>(.*?)</tr>").Groups[1].Value;
                // IP leads the columns even though only SerialNumber and ModelClass were selected.
                Assert.Equal("<th width='100px' >IP</th><th width='100px' >SerialNumber</th><th width='100px' >ModelClass</th>", list);
            }
            finally
            {
                // Each saved layout value is written back, even when an assertion above failed.
                foreach (var layout in layouts)
                {
                    admin.SetUserSetting(layout.Key, layout.Value);
                }
            }
        }

        /// <summary>Posts a save until its result is there: the service runs it on a thread of its own.</summary>
        private static string Save(Browser browser, string path, NameValueCollection settings)
        {
            // A "ResultIsNull":"1" answer means the save's result is not there yet. Posting again
            // asks for it.
            string saved = browser.Post(path, settings);
            // At most 60 more posts, 500 ms apart, so about 30 seconds of waiting in all.
            for (int i = 0; i < 60 && saved.Contains("\"ResultIsNull\":\"1\""); i++)
            {
                System.Threading.Thread.Sleep(500);
                saved = browser.Post(path, settings);
            }
            // If the result still has not come after the retries, the last answer is returned
            // anyway, and the caller's assertions fail on it.
            return saved;
        }

        [Fact]
        public void AccessControlPagesLoadSaveAndCompare()
        {
            Browser browser = Admin();
            IPrinter printer;
            PrinterStandIn device = StandInPrinter.Start(out printer);
            IPrinterGroup group = null;
            try
            {
                // The pages below take the printer id under different names, such as PrinterID,
                // printerID, printerId and SelectPrinterID.
                string id = printer.GetPrinterID().ToString();
                Answers(browser, "Printer/AddUserAccessControll?PrinterID=" + id, "Printer/AddRoleAccessControll?PrinterID=" + id, "Printer/AddAppAccessControll?PrinterID=" + id,
                    "Printer/AddDocAccessControll?PrinterID=" + id, "Printer/AddHostAccessControll?PrinterID=" + id, "Printer/EditAppAccessControll?PrinterID=" + id + "&AppName=a",
                    "Printer/EditDocAccessControll?PrinterID=" + id + "&DocName=a", "Printer/EditHostAccessControll?PrinterID=" + id + "&HostName=a",
                    "Printer/UserAuthentication?printerID=" + id, "Printer/LDAPauthset", "Printer/GuestPermisionSet?printerId=" + id + "&type=0",
                    "POST Printer/PrinterInfoSelcet SelectPrinterID=" + id, "Printer/AccessControlResult");

                // The open-API serializer takes a model without a user list, as a client of the Biz service may send it.
                Assert.NotNull(Ralmevex.Valronia.Biz.Models.ModelEx.ToXmlElementOpenAPIStandard(new Ralmevex.Valronia.Biz.Models.PrinterAccessControlModel { ObjectType = "Printer", ObjectID = id }));

                // A printer in the LEGACY Open-API mode keeps PINs in its PJL lists; the page posts every function of an entry.
                device.State.Variables["OPENAPIMODE"] = "LEGACY";
                printer.RefreshOpenAPIMode();
                // One PIN entry: user "p.1234" with Print ON and Copy OFF. The eleven functions in
                // the array are each set to DISABLE.
                string pin = "[{\"UserID\":\"p.1234\",\"Print\":\"ON\",\"Copy\":\"OFF\"" + string.Concat(new[] { "ColorPrint", "PrintInMono", "ColorCopy", "USBMemoryToPrint",
                    "USBMemoryToColorPrint", "ScanToEmail", "ScanToNetworkPC", "ScanToUSBMemory", "FaxSend", "ScanToInternetFax", "ScanToFaxServer" }.Select(f => ",\"" + f + "\":\"DISABLE\"")) + "}]";
                // The device's own admin password goes in as DevicePassword, along with the PIN
                // entry and an app entry for "calc".
                string saved = Save(browser, "Printer/SavePrinterAccessControl", Form("SelectPrinterID", id, "OpenAPIMode", "LEGACY", "JobaccountMode", "0", "AccessControlMode", "0",
                    "DevicePassword", device.State.AdminPassword, "UserAccessControlSettings", pin,
                    "AppAccessControlSettings", "[{\"AppName\":\"calc\",\"Print\":\"OFF\",\"ColorPrint\":\"ON\",\"PrintInMono\":\"OFF\"}]"));
                Assert.Contains("\"Connection\":\"SUCEEDED\"", saved);
                Assert.Contains("{\"ItemType\":\"pin\",\"ID\":\"1234\",\"Process\":\"add\",\"Result\":\"SUCEEDED\"}", saved);
                // The saved entry is found in the device's PIN list under "1234", the digits after
                // "p.", and its SCANTOPRN attribute is OFF.
                Assert.Equal("OFF", device.State.Lists["PIN"]["1234"].Attributes["SCANTOPRN"]);
                // Only groups are compared: a printer never counts as changed.
                Assert.Equal("false", browser.Post("Printer/ComparePrinterAccessControl", Form("SelectPrinterID", id, "UserAccessControlSettings", pin.Replace("\"Copy\":\"OFF", "\"Copy\":\"ON"))));

                // A uniquely named group holding just this printer is created for the group save
                // and compare.
                group = PrinterFactory.GetInstance().GetComponent().AddPrinterGroup("web-" + Guid.NewGuid().ToString("N").Substring(0, 8));
                group.AddPrinter(printer);
                NameValueCollection settings = Form("GroupId", group.GetGroupId().ToString(), "JobaccountMode", "0", "AccessControlMode", "0", "WebPassword", device.State.AdminPassword,
                    "UserAccessControlSettings", pin);
                // The group save uses a new admin session, not the one above; the compare calls
                // below go through the first browser.
                Assert.Contains("\"Connection\":\"SUCEEDED\"", Save(Admin(), "Printer/SavePrinterGroupAccessControl", settings));
                // True when a printer of the group holds other settings than the group's.
                Assert.Equal("false", browser.Post("Printer/ComparePrinterGroupAccessControl", settings));
                // Turning Copy ON makes the posted settings differ from what the group saved, so
                // the compare answers "true".
                settings["UserAccessControlSettings"] = pin.Replace("\"Copy\":\"OFF", "\"Copy\":\"ON");
                Assert.Equal("true", browser.Post("Printer/ComparePrinterGroupAccessControl", settings));
            }
            finally
            {
                // group stays null if a step before its creation failed, so only a group that was
                // made is deleted.
                if (group != null)
                {
                    group.Delete();
                }
                // OPENAPIMODE is set back to STANDARD and refreshed on the printer before the
                // device stops.
                device.State.Variables["OPENAPIMODE"] = "STANDARD";
                printer.RefreshOpenAPIMode();
                device.Stop();
            }
        }

        [Fact]
        public void RequirePagesAndCompareEndpointsAnswer()
        {
            Answers(Admin(), "Require/ADSearch", "Require/ServerConfig", "Require/LinkView?viewId=1", "Require/SendMail", "Require/PrintView", "Require/Discovery",
                "Require/SetupView", "Require/MailTemplate?templateName=a", "Require/ReportColumn", "Require/OtherSetting", "Require/AddInformation", "Require/ReturnPage",
                "POST Compare/SendMailCoreCompare", "POST Compare/OtherSettingCoreCompare", "POST Compare/LogDeleteCompare");
        }

        [Fact]
        public void AgentDataTestUploadAndDebugPagesAnswer()
        {
            var browser = new Browser();
            Assert.Equal("OK", browser.Get("AgentData/?mode=test"));
            Answers(Admin(), "Debug/Index", "Debug/AccessControlDebug");
        }

        /// <summary>An agent's upload (Base64 of the XML's length and gzip) saves its printer with the attributes the agent data config maps.</summary>
        [Fact]
        public void AgentDataUploadSavesThePrinter()
        {
            // A unique serial lets the saved printer be found among all printers with Single.
            string serial = "SN-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            byte[] xml = Encoding.UTF8.GetBytes("<data ComputerName=\"pc-1\"><PjlPrinter IP=\"127.0.0.1\" SerialNumber=\"" + serial + "\" ModelName=\"Agent Model\">"
                + "<PjlJobLogs JobLogs=\"LOGCOUNT=1&#13;&#10;LOGSTART&#13;&#10;LOGID=1&#13;&#10;JOBNAME=agent&#13;&#10;PAGES=3&#13;&#10;LOGEND&#13;&#10;\"/></PjlPrinter></data>");
            var body = new MemoryStream();
            // The body starts with the XML's length as a 4-byte integer, in the machine's byte
            // order from BitConverter, followed by the gzip of the XML.
            body.Write(BitConverter.GetBytes(xml.Length), 0, 4);
            // leaveOpen is true so body stays usable, and disposing the GZipStream writes the gzip
            // trailer before body.ToArray() reads the bytes.
            using (var zip = new GZipStream(body, CompressionMode.Compress, true))
            {
                zip.Write(xml, 0, xml.Length);
            }
            // Send is used directly, not Post, so the Base64 text goes out as the body unchanged,
            // without a field name.
            string answer = new Browser().Send("POST", "AgentData/", Convert.ToBase64String(body.ToArray()));
            // Saved: no answer the first time (job logs are switched on), then the commands with EnableDeviceLogs.
            Assert.True(answer == "" || answer.Contains("EnableDeviceLogs="), answer);
            // Single fails if the upload saved no printer with this serial, or more than one.
            IPrinter printer = PrinterFactory.GetInstance().GetComponent().GetAllPrinters().GetPrinters().Single(p => p.GetBasicProperty("SerialNumber") == serial);
            try
            {
                Assert.Equal("pc-1(127.0.0.1)", printer.GetBasicProperty("IP"));
                Assert.Equal("Agent Model", printer.GetBasicProperty("ModelClass"));
            }
            finally
            {
                printer.Delete();
            }
        }

        [Fact]
        public void ExceptionInAnActionShowsTheErrorPage()
        {
            var browser = new Browser();
            // A new session has no user: the environment page reads its name.
            string page = browser.Get("Main/EnvironmentSetting");
            Assert.Contains("<title>Error</title>", page);
        }

        /// <summary>A language change goes back to the page it came from, and only to a page of this site.</summary>
        [Fact]
        public void LanguageChangeReturnsToThePageOnThisSite()
        {
            Browser browser = Admin();
            // The url parameter is escaped, so its slashes travel as one query value.
            browser.Get("Main/SetLanguage?lang=en&url=" + Uri.EscapeDataString("/Main/PrintersMain"));
            Assert.Equal("/Main/PrintersMain", browser.Address.AbsolutePath);
            // An absolute address on another host is passed to check that the redirect does not
            // leave the site.
            browser.Get("Main/SetLanguage?lang=en&url=" + Uri.EscapeDataString("http://elsewhere.invalid/Main/PrintersMain"));
            // Only the authority (host and port) is compared. The path the redirect chose is not
            // checked here.
            Assert.Equal(new Uri(Site()).Authority, browser.Address.Authority);
        }

        /// <summary>
        /// The add-to-group page starts from the mode the page asks for a selection (GetPrinterGroupMode): an agent printer
        /// beside a printer without a known mode makes no AGENT group, in either order.
        /// </summary>
        [Fact]
        public void AddPrinterToGroupPageShowsTheGroupsModeInAnyOrder()
        {
            Browser browser = Admin();
            IPrinter printer;
            PrinterStandIn device = StandInPrinter.Start(out printer);
            IPrinter agent = null;
            var groups = new List<IPrinterGroup>();
            try
            {
                // This mode makes the printer's Open-API mode unknown to the group logic, the
                // "printer without a known mode" named in the summary.
                device.State.Variables["OPENAPIMODE"] = "ERRSNMP_NOTSUPPORT";
                printer.RefreshOpenAPIMode();
                // An agent's printer, as its upload saves it.
                string serial = "SN-" + Guid.NewGuid().ToString("N").Substring(0, 8);
                // This upload carries no job logs; only the printer element is needed for the
                // agent printer to be saved.
                byte[] xml = Encoding.UTF8.GetBytes("<data ComputerName=\"pc-2\"><PjlPrinter IP=\"127.0.0.1\" SerialNumber=\"" + serial + "\" ModelName=\"Agent Model\"/></data>");
                var body = new MemoryStream();
                body.Write(BitConverter.GetBytes(xml.Length), 0, 4);
                using (var zip = new GZipStream(body, CompressionMode.Compress, true))
                {
                    zip.Write(xml, 0, xml.Length);
                }
                // The answer is ignored; the Single lookup below finds the saved printer.
                new Browser().Send("POST", "AgentData/", Convert.ToBase64String(body.ToArray()));
                agent = PrinterFactory.GetInstance().GetComponent().GetAllPrinters().GetPrinters().Single(p => p.GetBasicProperty("SerialNumber") == serial);
                // Each order gets its own new group, so the mode check is not affected by the
                // previous group's contents.
                foreach (IPrinter[] order in new[] { new[] { printer, agent }, new[] { agent, printer } })
                {
                    IPrinterGroup group = PrinterFactory.GetInstance().GetComponent().AddPrinterGroup("web-" + Guid.NewGuid().ToString("N").Substring(0, 8));
                    groups.Add(group);
                    foreach (IPrinter member in order)
                    {
                        group.AddPrinter(member);
                    }
                    // The ids are posted joined by "$", for example "5$9". Both orders must give
                    // NOTSUPPORT.
                    Assert.Equal("NOTSUPPORT", browser.Post("Printer/GetPrinterGroupMode", Form("PrinterIDs", string.Join("$", order.Select(p => p.GetPrinterID())))));
                    string page = browser.Get("Printer/AddPrinterToGroup?groupId=" + group.GetGroupId());
                    // An empty GroupApiMode value on the page means the group was given no AGENT
                    // mode.
                    Assert.Equal("", Regex.Match(page, "name=\"GroupApiMode\" type=\"text\" value=\"([^\"]*)\"").Groups[1].Value);
                }
            }
            finally
            {
                // Groups are deleted before the agent printer, and the device's Open-API mode is
                // set back to STANDARD before it stops.
                groups.ForEach(group => group.Delete());
                if (agent != null)
                {
                    agent.Delete();
                }
                device.State.Variables["OPENAPIMODE"] = "STANDARD";
                printer.RefreshOpenAPIMode();
                device.Stop();
            }
        }
    }
}
