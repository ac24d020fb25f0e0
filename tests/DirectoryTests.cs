/*
 * Integration tests that run the user component against a real LDAP server started for each test.
 * Each test creates a Slapd, which runs the start script and reads the server's port and data
 * folder from its output. Start then wires the data layer components and writes the connection
 * settings before handing back the user component. The tests add directory users and groups,
 * change entries with ldapmodify, run synchronization, and check both the component and the stored
 * user list. Disposing Slapd kills the server and deletes its folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Ralmevex.Valronia.Biz.Common.Collect;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.User;
using Xunit;

namespace Gaia.Tests
{
    /// <summary>
    /// User against a directory: User → Collect → ComAdEntity → System.DirectoryServices (Mono: LDAP) → a
    /// throwaway slapd on 127.0.0.1 started by tests/ldap/start-slapd.sh (ann and ben in group staff, dan, cid disabled,
    /// lou locked).
    /// </summary>
    public class DirectoryTests
    {
        /// <summary>
        /// Parent DN used to build the entry DNs in the LDIF changes below.
        /// </summary>
        private const string People = "ou=people,dc=gaia,dc=test";

        /// <summary>
        /// The ComApi and Collect components are registered before settings are written, and the
        /// user component is fetched last. The second test calls this again only to rewrite the
        /// settings and keeps using the component from its first call.
        /// </summary>
        private static IUserComponent Start(Slapd slapd, string searchLockedFlag)
        {
            DataLayer.Start();
            DataLayer.Component(() => ComApiFactory.GetInstance().GetComponent(), () => ComApiFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.ComApi.ComApiComponent"));
            DataLayer.Component(() => CollectFactory.GetInstance().GetComponent(), () => CollectFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.Collect.CollectComponent"));
            ISetting setting = SettingFactory.GetInstance().GetComponent();
            setting.SetSystemSetting("Collect.DomainName", "127.0.0.1");
            setting.SetSystemSetting("Collect.Port", slapd.Port.ToString());
            setting.SetSystemSetting("Collect.LogonName", "cn=admin,dc=gaia,dc=test");
            setting.SetSystemSetting("Collect.Password", "secret");
            // The key is used as it stands. The second test shows that with "false" the locked
            // user lou is refused, and with "true" it can be added.
            setting.SetSystemSetting("Collect.SerachUserFlag", searchLockedFlag);
            return DataLayer.Component(() => UserFactory.GetInstance().GetComponent(), () => UserFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.User.UserManager"));
        }

        [Fact]
        public void DirectoryUsersAndGroupsAreSynchronized()
        {
            using (var slapd = new Slapd())
            {
                IUserComponent component = Start(slapd, "false");
                // The handler's DoUserChange adds each user name it receives to the static Names
                // set, which the asserts below read.
                component.ResistUserChangeEventHandler(UserChangeEventType.ICCard, new DirectoryChangeHandler());
                Assert.IsType<DirectoryChangeHandler>(component.GetUserChangeEventHandler(UserChangeEventType.ICCard));

                IUserGroup staff = component.AddADGroup("staff");
                Assert.Equal(new[] { "ann", "ben" }, staff.GetUser().Select(u => u.GetUserName()).OrderBy(n => n));
                Assert.Equal("dan", component.AddADUser("dan").GetUserName());
                // The set holds the group members ann and ben as well as dan, so the handler also
                // ran for users added through the group.
                Assert.Equal(new[] { "ann", "ben", "dan" }, DirectoryChangeHandler.Names.OrderBy(n => n));

                // Four LDIF records, separated by blank lines: ann's mail is replaced, dan is
                // deleted, eve is added as an enabled account (userAccountControl 512), and staff
                // membership moves from ben to eve.
                slapd.Modify("dn: cn=ann," + People + "\nchangetype: modify\nreplace: mail\nmail: ann.new@127.0.0.1\n\n"
                    + "dn: cn=dan," + People + "\nchangetype: delete\n\n"
                    + "dn: cn=eve," + People + "\nchangetype: add\nobjectClass: user\ncn: eve\nsn: Eve\nsAMAccountName: eve\nobjectCategory: person\nuserAccountControl: 512\n\n"
                    + "dn: cn=staff,dc=gaia,dc=test\nchangetype: modify\ndelete: member\nmember: cn=ben," + People + "\n-\nadd: member\nmember: cn=eve," + People + "\n");
                // What SynchronizeADUserAction runs.
                component.SynchronizeADUserNew(string.Empty);
                // Users are synchronized first, then groups.
                component.SynchronizeADGroupNew(string.Empty);

                Assert.Equal("ann.new@127.0.0.1", component.GetUser("ann", UserKind.ADUser).GetPropertys()["email"]);
                Assert.Null(component.GetUser("dan", UserKind.ADUser));
                // ben still exists in the directory; he disappears here because he left staff, the
                // only way he was added.
                Assert.Null(component.GetUser("ben", UserKind.ADUser));
                Assert.Equal(new[] { "ann", "eve" }, component.GetGroup("staff").GetUser().Select(u => u.GetUserName()).OrderBy(n => n));
                Assert.Contains("eve", DirectoryChangeHandler.Names);
                List<IUser> users;
                List<IUserGroup> groups;
                // Reading back through the database accessor checks that the synchronized state
                // was stored, not only held by the component.
                UserDataBaseAccesser.GetInstance().GetUserAndGroupList(out users, out groups);
                Assert.Equal(new[] { "ann", "eve" }, users.Where(u => u.GetUserKind() == UserKind.ADUser).Select(u => u.GetUserName()).OrderBy(n => n));
                Assert.Equal("ann.new@127.0.0.1", users.First(u => u.GetUserName() == "ann").GetPropertys()["email"]);

                // Removes the handler, the group and every directory user so that no stored state
                // reaches the other tests.
                component.DeleteUserChangeEventHandler(UserChangeEventType.ICCard);
                component.GetGroup("staff").Delete();
                component.GetUser(UserKind.ADUser).ForEach(u => u.Delete());
            }
        }

        [Fact]
        public void DisabledAndLockedUsersAndBadLogonAreRefused()
        {
            using (var slapd = new Slapd())
            {
                IUserComponent component = Start(slapd, "false");
                // cid is disabled and lou is locked. With locked users excluded, both come back as
                // null rather than throwing.
                Assert.Null(component.AddADUser("cid"));
                Assert.Null(component.AddADUser("lou"));
                // Rewrites the flag to "true" while the component from the first call is kept.
                Start(slapd, "true");
                Assert.Equal("lou", component.AddADUser("lou").GetUserName());
                // The scheduler's absolute refresh reads every directory user; with locked users left out, lou goes.
                Start(slapd, "false");
                // A null argument runs the full refresh that the comment above describes.
                component.SynchronizeADUser(null);
                Assert.Null(component.GetUser("lou", UserKind.ADUser));
                // With a wrong bind password, AddADUser throws GaiaException and stores no user.
                SettingFactory.GetInstance().GetComponent().SetSystemSetting("Collect.Password", "wrong");
                Assert.Throws<GaiaException>(() => component.AddADUser("ann"));
                Assert.Null(component.GetUser("ann", UserKind.ADUser));
            }
        }

        [Fact]
        public void CollectionByNamesForUsersAndGroupsGivesTheNamedOnes()
        {
            using (var slapd = new Slapd())
            {
                Start(slapd, "false");
                // One "searchname" list mixes a user name and a group name. The results come back
                // with the user first and the group second, read through the UserName and
                // GroupName properties.
                var found = CollectFactory.GetInstance().GetComponent().CreateCollectUnit().ExecuteADCollectionByNames(RequestType.All,
                    new Dictionary<string, List<string>> { { "searchname", new List<string> { "ann", "staff" } } });
                Assert.Equal(2, found.Count);
                Assert.Equal("ann", found[0].GetProperty("UserName"));
                Assert.Equal("staff", found[1].GetProperty("GroupName"));
            }
        }

        [Fact]
        public void ABatchOfDirectoryUsersWithAnUnknownNameAddsTheKnownOnes()
        {
            using (var slapd = new Slapd())
            {
                IUserComponent component = Start(slapd, "false");
                // What RegisterAdUserAction runs.
                component.AddADUsers(new List<string> { "dan", "nobody" });
                Assert.Equal("dan", component.GetUser("dan", UserKind.ADUser).GetUserName());
                Assert.Null(component.GetUser("nobody", UserKind.ADUser));
                component.GetUser(UserKind.ADUser).ForEach(u => u.Delete());
            }
        }

        /// <summary>The slapd of tests/ldap/start-slapd.sh, stopped and removed on Dispose.</summary>
        private sealed class Slapd : IDisposable
        {
            /// <summary>
            /// The server's port, taken from the first line of the start script's output.
            /// </summary>
            public readonly int Port;
            private readonly string folder;

            public Slapd()
            {
                // The script prints the port on its first line and the server's folder on its
                // second. The path is resolved from TestSite.Root through "..".
                string[] lines = Run("bash", Path.Combine(TestSite.Root, "..", "tests", "ldap", "start-slapd.sh"), null).Split('\n');
                Port = int.Parse(lines[0]);
                folder = lines[1].Trim();
            }

            public void Modify(string ldif)
            {
                // Uses a simple bind (-x) as the admin account and passes the LDIF on standard
                // input. A non-zero exit fails the test.
                Run("ldapmodify", "-x -H ldap://127.0.0.1:" + Port + " -D cn=admin,dc=gaia,dc=test -w secret", ldif);
            }

            public void Dispose()
            {
                // The process id is read from slapd.pid in the folder. The server is killed and
                // waited for before the folder is deleted under it.
                using (Process slapd = Process.GetProcessById(int.Parse(File.ReadAllText(Path.Combine(folder, "slapd.pid")).Trim())))
                {
                    slapd.Kill();
                    slapd.WaitForExit();
                }
                Directory.Delete(folder, true);
            }

            private static string Run(string file, string arguments, string input)
            {
                // Standard input is redirected only when there is input to send.
                var start = new ProcessStartInfo(file, arguments)
                {
                    UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, RedirectStandardInput = input != null
                };
                using (Process process = Process.Start(start))
                {
                    if (input != null)
                    {
                        process.StandardInput.Write(input);
                        // Closing standard input marks the end of the LDIF for the child process.
                        process.StandardInput.Close();
                    }
                    // Standard output is read to the end, then standard error. The test fails with
                    // the error text if the exit code is not zero.
                    string output = process.StandardOutput.ReadToEnd();
                    string error = process.StandardError.ReadToEnd();
                    process.WaitForExit();
                    Assert.True(process.ExitCode == 0, file + " failed: " + error);
                    return output;
                }
            }
        }
    }

    /// <summary>A user change handler that the user component stores serialized and calls for each directory user it adds.</summary>
    [DataContract]
    public class DirectoryChangeHandler : IUserChangeHandler
    {
        /// <summary>
        /// Static, so names collected by any instance of the handler, including one the component
        /// rebuilds from its serialized form, land in one set. The lock guards concurrent adds.
        /// </summary>
        public static readonly HashSet<string> Names = new HashSet<string>();

        public void DoUserChange(IUser user)
        {
            lock (Names)
            {
                Names.Add(user.GetUserName());
            }
        }
    }
}
