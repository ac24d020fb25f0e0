/*
 * Drives the Biz service action classes in-process against the components that WebTests.StartChain
 * creates. Each test first calls Login, which logs on as admin under a new GUID session id, and
 * then passes that id to the service actions it calls. The tests cover report output in each
 * format, the cut-off-day schedule's add, update, run and delete, database connection testing, and
 * log deletion before a date. Report results are checked in the returned HTML or in files written
 * under the web root's Aggregate folder. The tests put back the schedule and settings they change
 * and delete the files they make.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Configuration;
using System.Reflection;
using System.ServiceModel;
using System.Text.RegularExpressions;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.Authentication;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Common.Log;
using Ralmevex.Valronia.Biz.DatabaseAccess;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Common.Session;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Models;
using Ralmevex.Valronia.Biz.Common.Service;
using Ralmevex.Valronia.Biz.Service;
using Xunit;

namespace Gaia.Tests
{
    using Pre = Ralmevex.Valronia.Pre.Service;
    using SchedulerServiceAction = Ralmevex.Valronia.Biz.Service.SchedulerServiceAction;

    /// <summary>
    /// Biz.Service (the WCF service action classes, called in-process as the WCF host calls them) and Aggregate
    /// (reports), on the components their factories create, as the start chain joins them.
    /// </summary>
    public class ServiceTests
    {
        /// <summary>The components of the start chain, then a session logged on as admin.</summary>
        internal static string Login()
        {
            // The chain has to be running before the logon, because UserServiceAction works on the
            // components it starts. Other test classes reuse this method, which is why it is
            // internal.
            WebTests.StartChain();
            string sessionId = Guid.NewGuid().ToString();
            // Login takes the password in the form that Action.EncryptedPasswordData produces. A
            // null result fails the test before any report or schedule call runs.
            Assert.NotNull(new UserServiceAction().Login("admin", Ralmevex.Valronia.Biz.Service.Action.Action.EncryptedPasswordData("admin"), sessionId));
            return sessionId;
        }

        /// <summary>
        /// The Excel step deletes this folder, so it is rebuilt from the web root each time rather
        /// than cached.
        /// </summary>
        private static string AggregateFolder
        {
            get { return Path.Combine(TestSite.Root, "Aggregate"); }
        }

        [Fact]
        public void LoginLogReportInEachFormat()
        {
            string sessionId = Login();
            // The Action value holds a comma and an ampersand, so one row exercises CSV quoting
            // and HTML and XML encoding.
            LogFactory.GetInstance().GetBasicComponent().AddLog("LoginLog", new Dictionary<string, object> { { "UserID", 9003 }, { "LoginType", "LocalUser" }, { "Action", "Login, Logout & Login" } });
            // The window runs from one hour before now to one hour after, in the round-trip "O"
            // format, so the row just added falls inside it.
            var condition = new Dictionary<string, string>
            {
                { "startTime", DateTime.Now.AddHours(-1).ToString("O") }, { "endTime", DateTime.Now.AddHours(1).ToString("O") }
            };
            var reports = new AggregateServiceAction();
            // Each call gets its own copy of the condition, so nothing one call does to its
            // dictionary reaches the next call.
            string table = reports.ExecuteAggregate("LoginLog", new Dictionary<string, string>(condition), "Table", sessionId);
            Assert.Contains("<pre>Login</pre>", table);
            // A stored value is encoded in the cell and in its realValue attribute.
            Assert.Contains("realValue='Login, Logout &amp; Login'", table);
            Assert.Contains("<pre>Login, Logout &amp; Login</pre>", table);
            string chart = reports.ExecuteAggregate("LoginLog", new Dictionary<string, string>(condition), "Chart", sessionId);
            // The chart answer is HTML whose img src names the image. Only the file name is taken
            // from it and looked up in AggImg under the aggregate folder.
            string png = Path.Combine(AggregateFolder, "AggImg", Path.GetFileName(Regex.Match(chart, "src='([^']+)'").Groups[1].Value));
            // These four bytes open every PNG file signature, so the file must be a real PNG
            // image.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(png).Take(4));
            File.Delete(png);
            // The file formats return a file name relative to the aggregate folder. Excel comes
            // last, so the earlier formats write into a folder that already exists.
            foreach (string format in new[] { "CSV", "Txt", "Xml", "dat", "Excel" })
            {
                // The Excel export makes the aggregate folder under the web root when it is not there yet.
                if (format == "Excel")
                {
                    // The recursive delete also removes AggImg and any earlier output, so the
                    // Excel export has to create the folder again.
                    Directory.Delete(AggregateFolder, true);
                }
                string file = Path.Combine(AggregateFolder, reports.ExecuteAggregate("LoginLog", new Dictionary<string, string>(condition), format, sessionId));
                // The finally block deletes each exported file even when an assertion fails.
                try
                {
                    Assert.Contains("LocalUser", File.ReadAllText(file));
                    // A value with a comma is one quoted CSV cell, and an ampersand leaves the Xml and Excel files well-formed.
                    if (format == "CSV")
                    {
                        // The commas on both sides require the value to be a whole quoted cell
                        // between other columns, with its ampersand left unencoded.
                        Assert.Contains(",\"Login, Logout & Login\",", File.ReadAllText(file));
                    }
                    if (format == "Xml" || format == "Excel")
                    {
                        // XmlDocument.Load throws on XML that is not well-formed, so a bare
                        // ampersand in either file fails the test.
                        new System.Xml.XmlDocument().Load(file);
                    }
                }
                finally
                {
                    File.Delete(file);
                }
            }
        }

        [Fact]
        public void LoginLogXsltReport()
        {
            string sessionId = Login();
            var condition = new Dictionary<string, List<string>>
            {
                { "startTime", new List<string> { DateTime.Now.AddHours(-1).ToString("O") } },
                { "endTime", new List<string> { DateTime.Now.AddHours(1).ToString("O") } }
            };
            // Transform takes a list of values for each key and returns the CSV text itself rather
            // than a file name.
            string csv = new AggregateServiceAction().Transform("LoginLog", condition, "CSV", sessionId);
            // The header is the quoted column names in order, with CreateTime last.
            Assert.StartsWith("\"UserID\",\"LoginType\",\"Action\",\"CreateTime\"", csv);
            Assert.Contains("\"LocalUser\",\"Login\"", csv);
        }

        [Fact]
        public void CutOffDayScheduleIsAddedRunByTheSchedulerAndDeleted()
        {
            string sessionId = Login();
            var schedules = new SchedulerServiceAction();
            ISetting setting = SettingFactory.GetInstance().GetComponent();
            // Kept so the finally block can put the stored cut-off day back.
            string cutOffDay = setting.GetSystemSetting("CutOffDay");
            schedules.UpdateCutOffDayScheduler(new CutOffDayModel { CutOffDay = "20", CutToNextMonth = "true", Protocol = "email", Execute = "add" }, sessionId);
            IScheduler scheduler = SchedulerFactory.GetInstance().GetComponent();
            // Single fails unless exactly one CutOffDayScheduler entry exists. The add must have
            // made one, and its name is used for the run and the delete.
            string name = scheduler.GetActionConfigByType("CutOffDayScheduler").Single().ActionName;
            try
            {
                Assert.Equal("20", schedules.GetCutOffDayScheduler(sessionId)["cutOffDay"]);
                schedules.UpdateCutOffDayScheduler(new CutOffDayModel { CutOffDay = "25", CutToNextMonth = "true", Execute = "update" }, sessionId);
                Assert.Equal("25", schedules.GetCutOffDayScheduler(sessionId)["cutOffDay"]);
                // The same name after the update shows that the update edited the existing
                // schedule and did not add a second one.
                Assert.Equal(name, scheduler.GetActionConfigByType("CutOffDayScheduler").Single().ActionName);
                new OptionServiceAction().RestartScheduler(sessionId);
                // The schedule is run at once through the RunNow event, and the test requires
                // error code 0. The settings it writes (25 and true) are checked next.
                Assert.Equal(0, (int)scheduler.ExecuteAction(name, new RunNow()).GetError());
                Assert.Equal("25", setting.GetSystemSetting("CutOffDay"));
                Assert.Equal("true", setting.GetSystemSetting("CutToNextMonth"));
            }
            finally
            {
                // CutToNextMonth is set to a fixed "false", not to a saved value.
                schedules.DeleteScheduler(name, sessionId);
                setting.SetSystemSetting("CutOffDay", cutOffDay);
                setting.SetSystemSetting("CutToNextMonth", "false");
            }
            // Once the schedule is deleted, the getter returns an empty dictionary.
            Assert.Empty(schedules.GetCutOffDayScheduler(sessionId));
        }

        [Fact]
        public void DatabaseConnectionIsTestedAndLogsBeforeADateAreDeleted()
        {
            string sessionId = Login();
            var options = new OptionServiceAction();
            // The Biz Settings class is reached by name through reflection, and its static Default
            // instance is read for the configured connection string.
            var settings = (SettingsBase)typeof(DataStore).Assembly.GetType("Ralmevex.Valronia.Biz.Settings")
                .GetProperty("Default", BindingFlags.Public | BindingFlags.Static).GetValue(null);
            // This strips the "Data Source=" prefix, so "Data Source=X.sdf" leaves "X.sdf" as the
            // file name to test.
            string database = ((string)settings["DefaultDatabaseConnect"]).Substring("Data Source=".Length);
            var config = new Dictionary<string, string> { { "FileName", database }, { "EncryptType", "UNENCRYPTED" } };
            // An empty string means the connection succeeded. Pointing FileName at the folder
            // instead of the file must give a non-empty message.
            Assert.Equal(string.Empty, options.TestDatabaseConnection("SqlServerCe", config, sessionId));
            config["FileName"] = Path.GetDirectoryName(database);
            Assert.NotEmpty(options.TestDatabaseConnection("SqlServerCe", config, sessionId));

            var log = LogFactory.GetInstance().GetBasicComponent();
            var reports = new AggregateServiceAction();
            // The range reaches 30 days back, so a row dated 10 days ago shows up in the report.
            var range = new Dictionary<string, string> { { "startTime", DateTime.Now.AddDays(-30).ToString("O") }, { "endTime", DateTime.Now.AddHours(1).ToString("O") } };
            // DelLogDate is one day ago. The row at -10 days is older and is deleted, while rows
            // written today stay.
            var before = new DeleteLogModel { DelLogDate = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss"), ConnetFlagKey = sessionId };
            log.AddLog("LoginLog", new Dictionary<string, object> { { "UserID", 9001 }, { "LoginType", "LocalUser" }, { "Action", "Login" }, { "CreateTime", DateTime.Now.AddDays(-10) } });
            Assert.Contains("<pre>9001</pre>", reports.ExecuteAggregate("LoginLog", new Dictionary<string, string>(range), "Table", sessionId));
            options.DeleteLog(before, sessionId);
            string html = reports.ExecuteAggregate("LoginLog", new Dictionary<string, string>(range), "Table", sessionId);
            Assert.DoesNotContain("<pre>9001</pre>", html);
            // A Login row from today remains, so the delete removed only the rows older than
            // DelLogDate.
            Assert.Contains("<pre>Login</pre>", html);

            log.AddLog("LoginLog", new Dictionary<string, object> { { "UserID", 9002 }, { "LoginType", "LocalUser" }, { "Action", "Login" }, { "CreateTime", DateTime.Now.AddDays(-10) } });
            var watch = System.Diagnostics.Stopwatch.StartNew();
            // The async delete is called repeatedly with the same model until it answers "1" or 20
            // seconds pass, with a 100 ms pause between calls.
            while (options.DeleteLogAsync(before, sessionId) != "1" && watch.ElapsedMilliseconds < 20000)
            {
                System.Threading.Thread.Sleep(100);
            }
            Assert.DoesNotContain("<pre>9002</pre>", reports.ExecuteAggregate("LoginLog", new Dictionary<string, string>(range), "Table", sessionId));
        }


        /// <summary>The binding and address a client of one of the Biz services uses: the host's own (BizService).</summary>
        private class Wcf : BizService
        {
            /// <summary>
            /// The binding and address come from the host's own BizService logic, with only the
            /// name, loopback IP and port set here.
            /// </summary>
            public Wcf(string name, string port)
            {
                Name = name;
                IP = "127.0.0.1";
                Port = port;
            }

            public WSHttpBinding Binding
            {
                get { return GetBinding(); }
            }

            public EndpointAddress Address
            {
                get { return new EndpointAddress(GetEndpointAddress()); }
            }

            protected override Type GetActionType()
            {
                return null;
            }
        }

        /// <summary>A caller's run of a stored schedule through the scheduler (the timer passes its own event).</summary>
        private class RunNow : Ralmevex.Valronia.Biz.Common.Scheduler.AbstractActionEvent
        {
        }
    }
}
