/*
 * Tests the user and inform components through the objects their factories create. Start brings up
 * the data layer, then ComApi, Inform and User, in that order. The user tests check lookups by id,
 * name, login and group, and check that users, groups, accounts and a stored change handler
 * survive a Release and Initialize cycle in which the user limit is enforced. The inform tests
 * point the mail or HTTP server settings at receivers that this class runs on loopback ports in
 * background threads. Those threads fill shared lists under a lock, and the tests then inspect the
 * lists. One test rewrites the user attribute file and restores it afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Inform;
using Ralmevex.Valronia.Biz.User;
using Xunit;

namespace Gaia.Tests
{
    /// <summary>
    /// User and Inform through their components, started by their factories as the start chain does, on the
    /// data layer of DataTests; mail and HTTP go to receivers on 127.0.0.1.
    /// </summary>
    public class UserInformTests
    {
        /// <summary>
        /// This is the implementation class the user factory is asked to create, both in Start and
        /// again in Restart after a release.
        /// </summary>
        private const string UserManagerClass = "Ralmevex.Valronia.Biz.User.UserManager";

        /// <summary>
        /// The data layer (DataLayer), then ComApi, Inform and User as their factories create them.
        /// </summary>
        private static IUserComponent Start()
        {
            DataLayer.Start();
            // For each component, the first lambda reads the factory's current component and the
            // second creates the named implementation class. Only the user component is returned
            // to the caller.
            DataLayer.Component(() => ComApiFactory.GetInstance().GetComponent(), () => ComApiFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.ComApi.ComApiComponent"));
            DataLayer.Component(() => InformFactory.GetInstance().GetComponent(), () => InformFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.Inform.InformComponent"));
            return DataLayer.Component(() => UserFactory.GetInstance().GetComponent(), () => UserFactory.GetInstance().GetComponent(UserManagerClass));
        }

        [Fact]
        public void UsersGroupsAndAccountsPersistAcrossRestart()
        {
            IUserComponent component = Start();
            IUser alice = component.AddUser("alice", UserType.GeneralUser);
            alice.SetPropertys(new Dictionary<string, string> { { "email", "alice@127.0.0.1" }, { "description", "first" } });
            alice.Save();
            // The login account lets the reloaded user be found by LoginType.GaiaAccount under
            // "alice", and its key is read back after the restart.
            alice.AddLoginAccount(new GaiaAccount { AuthIdentity = "alice", AuthKey = "secret" });
            IUser bob = component.AddUser("bob", UserType.GeneralUser);
            IUserGroup team = component.AddGroup("team");
            IUserGroup sub = component.AddGroup("sub");
            team.AddUser(alice);
            team.AddUser(bob);
            team.AddSubGroup(sub);
            // Bob is deleted before the restart, so after it both the name lookup and the group's
            // member list must leave him out.
            bob.Delete();
            component.ResistUserChangeEventHandler(UserChangeEventType.UserAdd, new CountingUserChangeHandler());
            ISetting setting = SettingFactory.GetInstance().GetComponent();
            // The limit is the current count plus one. For example, with 5 users the limit is 6,
            // so dave can be added but erin cannot.
            setting.SetSystemSetting("User.Limited.Number", (component.GetUser().Count + 1).ToString());

            // Releasing and initializing again makes every following assertion read what was
            // stored, not what was held in memory.
            component = Restart(component);

            IUser reloaded = component.GetUser(LoginType.GaiaAccount, "alice");
            Assert.Equal(alice.GetUserID(), reloaded.GetUserID());
            Assert.Equal("alice@127.0.0.1", reloaded.GetPropertys()["email"]);
            Assert.Equal("secret", reloaded.GetAuthKey("alice"));
            Assert.Null(component.GetUser("bob", UserKind.LocalUser));
            IUserGroup group = component.GetGroup("team");
            // Only alice remains in team, because bob was deleted before the restart.
            Assert.Equal(new[] { "alice" }, group.GetUser().Select(user => user.GetUserName()));
            Assert.Equal(new[] { "sub" }, group.GetSubGroup().Select(g => g.GetGroupName()));
            Assert.Equal(new[] { "team" }, reloaded.GetUserGroup().Select(g => g.GetGroupName()));

            // The handler came back from the database and is called on save; the user limit holds.
            int calls = CountingUserChangeHandler.Calls;
            reloaded.Save();
            Assert.Equal(calls + 1, CountingUserChangeHandler.Calls);
            IUser dave = component.AddUser("dave", UserType.GeneralUser);
            // The limit fills once dave is added, so the next AddUser must throw GaiaException.
            Assert.Throws<GaiaException>(() => component.AddUser("erin", UserType.GeneralUser));
            dave.Delete();
            component.DeleteUserChangeEventHandler(UserChangeEventType.UserAdd);
            // An empty string clears the limit setting.
            setting.SetSystemSetting("User.Limited.Number", string.Empty);
            // The component reads the limit when it starts: start it again so the other tests see none.
            Restart(component);
        }

        private static IUserComponent Restart(IUserComponent component)
        {
            // Release goes through DataLayer.Check, and the same wrapper is used for Initialize
            // below.
            DataLayer.Check(((IComponentProcess)component).Release);
            // The release reports before it clears the factory, so creating again may have to wait for it.
            IComponentProcess users = null;
            // The loop tries up to 100 times, 50 ms apart, which is about five seconds, for the
            // factory to accept a new creation.
            for (int i = 0; users == null && i < 100; i++)
            {
                try
                {
                    users = UserFactory.GetInstance().GetComponent(UserManagerClass);
                }
                catch (GaiaException)
                {
                    Thread.Sleep(50);
                }
            }
            DataLayer.Check(users.Initialize);
            // The caller gets the component through the factory's getter, the same way the tests
            // reach it elsewhere.
            return UserFactory.GetInstance().GetComponent();
        }

        [Fact]
        public void UsersAreFoundByIdNameLoginAndGroup()
        {
            IUserComponent component = Start();
            IUser admin = component.GetDefaultUser();
            Assert.Equal("admin", admin.GetUserName());
            // Assert.Same requires the login lookup to return the very object GetDefaultUser
            // returned, not an equal copy.
            Assert.Same(admin, component.GetUser(LoginType.GaiaUserLogin, "admin"));
            Assert.Equal(UserKind.Guest, component.GetUser("Guest", UserKind.Guest).GetUserKind());
            IUser frank = component.AddUser("frank", UserType.GeneralUser);
            frank.AddLoginAccount(new GaiaAccount { AuthIdentity = "frank.login", AuthKey = "key" });
            IUserGroup finders = component.AddGroup("finders");
            finders.AddUser(frank);

            Assert.Same(frank, component.GetUser(frank.GetUserID()));
            Assert.Same(frank, component.GetUser("frank", UserKind.LocalUser));
            Assert.Same(frank, component.GetUser(LoginType.GaiaAccount, "frank.login"));
            Assert.Same(frank, component.GetGroup("finders").GetUser().Single());
            // Frank is a local user, so asking for him as an ADUser must give null.
            Assert.Null(component.GetUser("frank", UserKind.ADUser));
            // The group is deleted before its member, so the test leaves neither behind.
            finders.Delete();
            frank.Delete();
        }

        [Fact]
        public void TemplateMailAndTestMailReachTheSmtpReceiver()
        {
            // The SMTP receiver thread appends each received message here.
            var mails = new List<string>();
            IUser carol;
            InformComponent inform = MailServerOnLoopback(mails, out carol);
            IUser dora = UserFactory.GetInstance().GetComponent().AddUser("dora", UserType.GeneralUser);
            dora.SetPropertys("email", "dora@127.0.0.1");
            dora.Save();
            IUserGroup readers = UserFactory.GetInstance().GetComponent().AddGroup("readers");
            readers.AddUser(dora);
            string small = Path.GetTempFileName();
            string big = Path.GetTempFileName();
            File.WriteAllText(small, "small");
            // At 2048 bytes, the big file is over the 1 KB attachment limit set in
            // MailServerOnLoopback, while the small one is under it.
            File.WriteAllText(big, new string('x', 2048));

            IMailTemplate template = inform.GetMailManager().GetMailTemplate("GaiaStatus");
            template.Properties["Message"] = "hello";
            IMail mail = template.CreateMail();
            mail.SetTo(carol);
            mail.SetTo(readers);
            mail.SetMailFile(new List<string> { small, big });
            // Send returns 1 here for a mail that was sent.
            Assert.Equal(1, mail.Send());
            // Carol is a direct recipient and dora is reached through the readers group. One
            // message must carry both addresses, attach the small file and drop the big one.
            Assert.Contains(mails, m => m.Contains("carol@127.0.0.1") && m.Contains("dora@127.0.0.1") && m.Contains(Path.GetFileName(small)) && !m.Contains(Path.GetFileName(big)));

            IMail test = inform.GetMailManager().CreateTestMail();
            test.SetMailTitle("test");
            test.SetMailCC(dora);
            test.SetMailBCC(carol);
            Assert.Equal(1, test.Send());
            // A BCC address appears only in the envelope, so carol is matched on the RCPT TO line
            // the receiver keeps. The test mail itself goes to SmtpTestMailAddress.
            Assert.Contains(mails, m => m.Contains("tester@127.0.0.1") && m.Contains("Cc: dora@127.0.0.1") && m.Contains("RCPT TO:<carol@127.0.0.1>"));
            readers.Delete();
            dora.Delete();
            File.Delete(small);
            File.Delete(big);
        }

        [Fact]
        public void ErrorHandlersSendTheirMail()
        {
            var mails = new List<string>();
            IUser carol;
            InformComponent inform = MailServerOnLoopback(mails, out carol);
            // The entity sends mail to carol for the database, email and iccard events, which the
            // three handlers below each raise.
            var entity = new InformEntity
            {
                EntrtyId = Guid.NewGuid().ToString(), EntrtyType = "GaiaStatus", MailTemplate = "GaiaStatus", Protocol = "email",
                Users = new List<int> { carol.GetUserID() }, Events = new List<string> { "database", "email", "iccard" }
            };
            inform.AddInformEntity(entity);
            new SendMailDbErrorEventHandler().Send("DB-0001", "write");
            inform.GetHandler().Send("INFORM-0001", "send");
            new SendMailAccessControlErrorEventHandler().Send("ACCESS-0001");
            // Each handler must produce exactly one mail to carol, three in all.
            Assert.Equal(3, mails.Count(m => m.Contains("carol@127.0.0.1")));
            inform.DeleteInformEntity(entity.EntrtyId);
        }

        [Fact]
        public void HttpUploadIsSplitAndRefusalIsMapped()
        {
            Start();
            IHttpManager manager = InformFactory.GetInstance().GetComponent().GetHttpManager();
            var parts = new List<string>();
            int port;
            // Upload posts go to the receiver on a free loopback port, and the field of each post
            // is collected into parts.
            HttpListener listener = HttpReceiver(parts, out port);

            HttpServer server = manager.GetHttpServer();
            server.HttpAmountReportDestination = "127.0.0.1";
            // The error log goes to a path under /refused, where the receiver answers 404.
            server.HttpErrorLogDestination = "127.0.0.1:" + port + "/refused";
            server.HttpPort = port;
            server.HttpId = "gaia";
            server.Save();
            // With a size of 1, each split file must fit in 1024 bytes, as checked below.
            manager.SetMaxHttpRequestSize(1);
            string csv = Path.GetTempFileName();
            // The file is 14 bytes of the first two lines, 1390 bytes of user rows and 149
            // newlines, 1553 bytes in all. That is more than 1024 and at most 2048, so it splits
            // into exactly two parts.
            File.WriteAllText(csv, "R&D,10\nA+B,20\n" + string.Join("\n", Enumerable.Range(0, 150).Select(i => "user" + i + ",10")));

            HttpRequest request = manager.CreateCSVFileHttpRequest(csv);
            Dictionary<int, string> split = request.SplitFile();
            Assert.Equal(2, split.Count);
            Assert.True(split.Values.All(file => new FileInfo(file).Length <= 1024));
            // The receiver answers NEXT to the first part and OK to the last, so RESULT must end
            // as OK.
            Assert.Equal("OK", request.Send()["RESULT"]);
            Assert.Equal(2, parts.Count(part => part != null));
            // The ampersand and plus in the first lines must come back unchanged after form
            // decoding, so they were encoded correctly in the post.
            Assert.StartsWith("R&D,10\nA+B,20\n", parts[0]);

            Dictionary<string, string> refused = manager.CreateErrorLogHttpRequest(csv).Send();
            // The 404 answer must be mapped to DominoExcetion.NotFond in RESULTEXCEPTION.
            Assert.Equal(DominoExcetion.NotFond.ToString(), refused["RESULTEXCEPTION"]);
            // Stopping the listener makes the receiver thread's GetContext throw, which ends the
            // thread.
            listener.Stop();
        }

        [Fact]
        public void AnAddedUserAttributeKeepsTheValidatorsOfTheOthers()
        {
            IUserComponent component = Start();
            string path = Path.Combine(TestSite.Root, "xml", "User", "MetaData", "UserPropertyConfig.xml");
            // The file's bytes are saved so the finally block can restore them exactly.
            byte[] saved = File.ReadAllBytes(path);
            try
            {
                // What AddIcCardUserAttribute runs: the attribute file is written again.
                Assert.True(component.ChangUserAttribute(new List<string> { "DataTestCard" }, null));
                // Clearing the instance makes the next GetInstance read the rewritten file instead
                // of the cached one.
                UserPropertyConfig.ClearInstance();
                IProperty email = UserPropertyConfig.GetInstance().GetPropertys().Single(p => p.PropertyName == "email");
                Assert.Equal(2, email.GetValidators().Count);
                // At least one of email's two validators must still reject a value that is not a
                // mail address.
                Assert.False(email.GetValidators().All(v => v.Check("no mail address")));
            }
            finally
            {
                File.WriteAllBytes(path, saved);
                UserPropertyConfig.ClearInstance();
            }
        }

        /// <summary>
        /// The components, user carol with a mail address, and the mail server pointed at an SMTP receiver on 127.0.0.1
        /// (attachments limited to 1 KB and one file; test mails to tester@127.0.0.1).
        /// </summary>
        private static InformComponent MailServerOnLoopback(List<string> mails, out IUser carol)
        {
            IUserComponent component = Start();
            // The test reuses carol if an earlier test already added her, instead of adding a
            // second user with that name.
            carol = component.GetUser("carol", UserKind.LocalUser) ?? component.AddUser("carol", UserType.GeneralUser);
            carol.SetPropertys("email", "carol@127.0.0.1");
            carol.Save();
            InformComponent inform = InformFactory.GetInstance().GetComponent();
            MailServer server = inform.GetMailManager().GetMailServer();
            server.SmtpServer = "127.0.0.1";
            // SmtpReceiver starts the receiver and returns its port, which the mail server setting
            // stores as a string.
            server.SmtpPort = SmtpReceiver(mails).ToString();
            server.DisplayName = "Gaia";
            server.FromMailAddress = "gaia@127.0.0.1";
            server.SmtpTestMailAddress = "tester@127.0.0.1";
            server.FileLimitedEnabled = true;
            server.MaxFileSize = 1;
            server.MaxFileNumber = 1;
            server.Save();
            return inform;
        }

        private static int FreePort()
        {
            // Port 0 lets the system choose a free port, which is read and released for the HTTP
            // listener to take.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// An HTTP receiver on 127.0.0.1 that keeps the data field of each upload post; it answers OK to a file's last
        /// part and 404 under /refused. Stop ends it.
        /// </summary>
        internal static HttpListener HttpReceiver(List<string> parts, out int port)
        {
            port = FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            // The thread is a background thread, so it does not keep the test process alive after
            // the tests end.
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = listener.GetContext();
                    }
                    catch (HttpListenerException)
                    {
                        // Stop at the end of the test ends the wait.
                        return;
                    }
                    // The post body is parsed as a URL-encoded form, which decodes characters such
                    // as & and +.
                    var form = System.Web.HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
                    // The test thread reads this list, so additions are locked.
                    lock (parts)
                    {
                        parts.Add(form["kakin"]);
                    }
                    context.Response.StatusCode = context.Request.Url.AbsolutePath.StartsWith("/refused") ? 404 : 200;
                    // The last part of an upload is the one whose Number equals MaxNumber. For
                    // example, Number 2 of MaxNumber 2 gets OK, and every earlier part gets NEXT.
                    byte[] answer = Encoding.UTF8.GetBytes(form["Number"] == form["MaxNumber"] ? "OK" : "NEXT");
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        /// <summary>
        /// A minimal SMTP receiver on 127.0.0.1 that keeps each message's recipients and DATA.
        /// </summary>
        internal static int SmtpReceiver(List<string> mails)
        {
            // Port 0 gives a free port, and the listener stays open for the life of the process.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    // Clients are served one at a time, and each connection is closed after QUIT
                    // or when its stream ends.
                    using (TcpClient client = listener.AcceptTcpClient())
                    using (var reader = new StreamReader(client.GetStream()))
                    using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
                    {
                        writer.WriteLine("220 127.0.0.1");
                        string line;
                        var data = new StringBuilder();
                        while ((line = reader.ReadLine()) != null)
                        {
                            // The command is upper-cased only for matching. The line is stored as
                            // the client sent it.
                            string command = line.ToUpperInvariant();
                            if (command.StartsWith("RCPT"))
                            {
                                // RCPT lines are kept with the message so that BCC recipients,
                                // which never appear in the DATA, can be checked.
                                data.AppendLine(line);
                            }
                            if (command.StartsWith("DATA"))
                            {
                                writer.WriteLine("354 go");
                                // DATA ends at a line holding only a dot.
                                while ((line = reader.ReadLine()) != null && line != ".")
                                {
                                    data.AppendLine(line);
                                }
                                lock (mails)
                                {
                                    // The message is recorded before the 250 reply, so it is
                                    // already in the list when the client's send returns.
                                    mails.Add(data.ToString());
                                }
                                // Clearing the buffer lets a second message on the same connection
                                // start empty.
                                data.Clear();
                                writer.WriteLine("250 ok");
                            }
                            else
                            {
                                // Every other command is accepted with 250, except QUIT, which
                                // gets 221 and ends the session.
                                writer.WriteLine(command.StartsWith("QUIT") ? "221 bye" : "250 ok");
                                if (command.StartsWith("QUIT"))
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }) { IsBackground = true }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }
    }

    /// <summary>A user change handler that the user component stores serialized and calls on changes.</summary>
    [DataContract]
    public class CountingUserChangeHandler : IUserChangeHandler
    {
        /// <summary>
        /// Increments go through Interlocked, so the count stays correct if handlers run on more
        /// than one thread.
        /// </summary>
        public static int Calls;

        public void DoUserChange(IUser user)
        {
            Interlocked.Increment(ref Calls);
        }
    }
}
