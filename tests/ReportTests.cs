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
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.Authentication;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Common.Log;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Common.Session;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.DatabaseAccess;
using Ralmevex.Valronia.Biz.Inform;
using Ralmevex.Valronia.Biz.Models;
using Ralmevex.Valronia.Biz.Service;
using Ralmevex.Valronia.Biz.SystemMonitor;
using Xunit;

namespace Gaia.Tests
{
    using SchedulerServiceAction = Ralmevex.Valronia.Biz.Service.SchedulerServiceAction;

    /// <summary>
    /// The Biz service's report schedules, reports and option actions (export/import, communication settings, scheduler restart),
    /// through the service action classes as the WCF host calls them, on the components their factories create.
    /// </summary>
    public class ReportTests
    {
        /// <summary>The data layer, the components the Biz service and Aggregate reach, and an admin session.</summary>
        private static string Login()
        {
            // The returned string is the session id that every service action call in this class
            // takes as its last argument.
            return ServiceTests.Login();
        }

        /// <summary>A report condition as the client's report schedule page sends it (PrinterInfoModel.GetCondition).</summary>
        private static Dictionary<string, List<string>> Condition(string sessionId, string reportType, string reportId, string format)
        {
            // The user id comes from the session's "User" property, so the condition names the
            // logged-in user as its owner. If that property is null, the cast yields null and the
            // GetUserID call throws instead of returning a condition.
            string user = ((IUser)SessionFactory.GetInstance().GetComponent().GetSession(sessionId).GetProperty("User")).GetUserID().ToString();
            // Each value is a one-element list because the condition is multi-valued. The date
            // range is given only by the DataRange keys, here a length of 7 in units of Day, with
            // fromDate and toDate left empty. Callers may overwrite or add keys afterwards, as the
            // report loop does with collectFlag.
            return new Dictionary<string, List<string>>
            {
                { "language", new List<string> { "GUI.Lang.EN" } }, { "user", new List<string> { user } },
                { "searchKey", new List<string> { "SQL_ALL_VALUE" } }, { "collectFlag", new List<string> { "False" } },
                { "reportType", new List<string> { reportType } }, { "reportFormat", new List<string> { format } },
                { "reportID", new List<string> { reportId } }, { "DataRangeSetting", new List<string> { "DataRangeSampleSetting" } },
                { "DataRangeUnit", new List<string> { "Day" } }, { "DataRangeLength", new List<string> { "7" } },
                { "fromDate", new List<string> { string.Empty } }, { "toDate", new List<string> { string.Empty } }
            };
        }

        /// <summary>
        /// Sends a devices report by mail: a user with an address, a mail server pointed at a local
        /// SMTP receiver, one scheduled run, and checks on the subject, the body and the CSV
        /// attachment.
        /// </summary>
        [Fact]
        public void ReportScheduleRunsThroughTheSchedulerAndIsMailed()
        {
            string sessionId = Login();
            IPrinter printer;
            StandIns.PrinterStandIn device = StandInPrinter.Start(out printer);
            var mails = new List<string>();
            // Reuses the user if an earlier run already added it, so the test can run more than
            // once against the same data.
            IUser dora = UserFactory.GetInstance().GetComponent().GetUser("dora-r", UserKind.LocalUser)
                ?? UserFactory.GetInstance().GetComponent().AddUser("dora-r", UserType.GeneralUser);
            dora.SetPropertys("email", "dora-r@127.0.0.1");
            // Save persists the address so the scheduled report can look it up from the user id.
            dora.Save();
            MailServer server = InformFactory.GetInstance().GetComponent().GetMailManager().GetMailServer();
            server.SmtpServer = "127.0.0.1";
            // SmtpReceiver appends each message it receives to mails and returns the port it
            // listens on. The attachment size limit is switched off below so the CSV goes out
            // whole.
            server.SmtpPort = UserInformTests.SmtpReceiver(mails).ToString();
            server.DisplayName = "Gaia";
            server.FromMailAddress = "gaia@127.0.0.1";
            server.FileLimitedEnabled = false;
            server.Save();

            try
            {
                // The mail target is passed as the user's id, not as an address, and the wait ends
                // as soon as the first message arrives.
                RunDevicesReportSchedule(sessionId, "mail", dora.GetUserID().ToString(), () => mails.Count > 0);
                // Single fails the test if the run sent no mail or more than one.
                string mail = mails.Single();
                Assert.Contains("dora-r@127.0.0.1", mail);
                Assert.Contains("Subject: Device information report", mail);
                // Takes the base64 lines that follow the text/plain header and its base64 line.
                // The decoded body must carry the schedule's Comment, "weekly devices".
                string body = Regex.Match(mail, "text/plain[^\n]*\n[^\n]*base64\n([A-Za-z0-9+/=\n]+)").Groups[1].Value;
                Assert.Contains("weekly devices", Encoding.UTF8.GetString(Convert.FromBase64String(body.Replace("\n", string.Empty))));
                // Group 1 is the attachment's file name, the report id and format followed by hex
                // digits and dashes; group 2 is its base64 content. The same file also stays in
                // the Aggregate folder, so it is deleted there.
                Match report = Regex.Match(mail, "filename=(ReportPrinterInfoStandardCSV[-0-9a-f]+\\.csv)\n([A-Za-z0-9+/=\n]+)");
                File.Delete(Path.Combine(TestSite.Root, "Aggregate", report.Groups[1].Value));
                string csv = Encoding.ASCII.GetString(Convert.FromBase64String(report.Groups[2].Value.Replace("\n", string.Empty)));
                Assert.Contains("\"" + StandIns.PrinterStandIn.Address + "\",\"" + printer.GetProperty("ModelClass") + "\"", csv);
            }
            finally
            {
                device.Stop();
            }
        }

        /// <summary>
        /// Sends the same devices report over HTTP to a local listener configured through the
        /// option settings.
        /// </summary>
        [Fact]
        public void ReportScheduleOverHttpReachesTheReceiver()
        {
            string sessionId = Login();
            IPrinter printer;
            StandIns.PrinterStandIn device = StandInPrinter.Start(out printer);
            var parts = new List<string>();
            int port;
            // HttpReceiver fills parts from its own thread and reports the port it listens on
            // through the out parameter.
            HttpListener receiver = UserInformTests.HttpReceiver(parts, out port);
            // A retry count of "0" means a single attempt; the 20 s wait in the helper covers the
            // 10 s connection timeout.
            new OptionServiceAction().SaveHttpConfig(new HttpSettingModel
            {
                HttpAmountReportDestination = "127.0.0.1", HttpPort = port.ToString(), HttpConnectionTimeout = "10", HttpConnectionRetry = "0"
            }, sessionId);
            string row = "\"" + StandIns.PrinterStandIn.Address + "\",\"" + printer.GetProperty("ModelClass") + "\"";
            Func<string> received = () =>
            {
                // The lock keeps the read consistent while the listener thread may be appending to
                // the same list.
                lock (parts)
                {
                    return string.Concat(parts);
                }
            };
            try
            {
                // No mail target is given for the http protocol; the run counts as arrived once
                // the concatenated parts contain the printer's row.
                RunDevicesReportSchedule(sessionId, "http", null, () => received().Contains(row));
                Assert.Contains(row, received());
            }
            finally
            {
                receiver.Stop();
                device.Stop();
            }
        }

        /// <summary>
        /// A devices report schedule added as the report schedule page adds it, run once through the scheduler until
        /// arrived holds (20 s at most), then deleted.
        /// </summary>
        private static void RunDevicesReportSchedule(string sessionId, string protocol, string mailTo, Func<bool> arrived)
        {
            // Repeat, RepeatTimes, ExecuteHour and ExecuteMinite describe a daily 03:00 schedule.
            // The test does not wait for that time: it runs the schedule directly, below.
            var obj = new SchedulerObject
            {
                Repeat = "Day", RepeatTimes = "1", ExecuteHour = "3", ExecuteMinite = "0", Protocol = protocol, ActionType = "DeviceInfoReport",
                MailAddress = mailTo, Comment = "weekly devices"
            };
            var schedules = new SchedulerServiceAction();
            IScheduler scheduler = SchedulerFactory.GetInstance().GetComponent();
            // Snapshot of the existing DeviceInfoReport actions. The set difference after the add
            // then gives the one name the add created.
            List<string> known = scheduler.GetActionConfigByType("DeviceInfoReport").Select(c => c.ActionName).ToList();
            // Report type "devoiceinfo" with report id ReportPrinterInfoStandard in CSV, spelled
            // as the schedule page sends them.
            schedules.AddSchedulerL(obj, Condition(sessionId, "devoiceinfo", "ReportPrinterInfoStandard", "CSV"), sessionId);
            // Single fails if the add registered no new action or more than one.
            string name = scheduler.GetActionConfigByType("DeviceInfoReport").Select(c => c.ActionName).Except(known).Single();
            try
            {
                // ExecuteAction runs the stored action at once, and an error code of 0 is taken as
                // success. The RunNow event marks the run as a caller's run rather than a timer's.
                Assert.Equal(0, (int)scheduler.ExecuteAction(name, new RunNow()).GetError());
                var watch = System.Diagnostics.Stopwatch.StartNew();
                // Polls every 100 ms for up to 20000 ms. The helper itself asserts nothing on a
                // timeout; the caller's assertions fail instead.
                while (!arrived() && watch.ElapsedMilliseconds < 20000)
                {
                    Thread.Sleep(100);
                }
            }
            finally
            {
                // Deletes the schedule even when the run or the wait throws, so no daily job is
                // left behind.
                schedules.DeleteScheduler(name, sessionId);
            }
        }

        /// <summary>
        /// Checks that the password handed to the client is an encrypted form of the stored one,
        /// and stays so over repeated reads. It also checks that sending that form back unchanged
        /// still lets a test mail go out.
        /// </summary>
        [Fact]
        public void MailServerReadsAsTheClientReadsKeepThePasswordAndTheTestMailArrives()
        {
            string sessionId = Login();
            var options = new OptionServiceAction();
            MailServer server = InformFactory.GetInstance().GetComponent().GetMailManager().GetMailServer();
            // The component stores the plain password. Unlike most tests here, this change is not
            // put back afterwards.
            server.SmtpPassword = "secret";
            server.Save();
            string handed = null;
            // The Pre client reads the mail server, then has it recovered.
            for (int read = 0; read < 2; read++)
            {
                // GetMailServer hands out the password in encrypted form, and
                // DecryptedPasswordData must turn it back into "secret". A second read after
                // RecoverMailServer must give the same result, not a doubly encoded value.
                handed = options.GetMailServer(sessionId).SmtpPassword;
                options.RecoverMailServer(sessionId);
                Assert.Equal("secret", Ralmevex.Valronia.Biz.Service.Action.Action.DecryptedPasswordData(handed));
            }
            // After both reads and recoveries, the running component still holds the plain
            // password.
            Assert.Equal("secret", server.SmtpPassword);
            // The mail settings page sends the password back as it was handed out.
            var mails = new List<string>();
            // The last handed-out value goes back as SmtpServerPassword, just as the page would
            // post it unchanged.
            var page = new MailServerModel
            {
                MailAuth = "No", MailName = "Gaia", MailAddress = "gaia@127.0.0.1", SmtpServerAddress = "127.0.0.1",
                SmtpPort = UserInformTests.SmtpReceiver(mails).ToString(), SmtpServerUserName = "gaia", SmtpServerPassword = handed,
                IsSmtpTLSSSLSupport = "false", SmtpTestAddressee = "tester@127.0.0.1"
            };
            // TestSmtpSendMail returns 1 when the test mail was sent; the receiver must then hold
            // a message for the test addressee.
            Assert.Equal(1, options.TestSmtpSendMail(page, sessionId));
            Assert.Contains(mails, m => m.Contains("tester@127.0.0.1"));
        }

        /// <summary>
        /// Saves mail settings with an empty POP interval, and with an empty SMTP port, and checks
        /// that the save takes effect.
        /// </summary>
        [Fact]
        public void MailServerSettingsAreSavedWhenThePopIntervalIsLeftEmpty()
        {
            string sessionId = Login();
            ISetting setting = SettingFactory.GetInstance().GetComponent();
            // The same page saves the directory settings too; they are put back after.
            Dictionary<string, string> directory = new[] { "DomainName", "LogonName", "Password", "Port", "BaseDN", "SerachUserFlag", "CurrentUser" }
                .ToDictionary(k => "Collect." + k, setting.GetSystemSetting);
            try
            {
                // An emptied SMTP port is saved empty, so the load of the next start falls back to port 25.
                new OptionServiceAction().SavaMailServerConfig(new MailServerModel
                {
                    MailAuth = "No", MailName = "Gaia", MailAddress = "saved@127.0.0.1", SmtpServerAddress = "127.0.0.1", SmtpPort = string.Empty, PopReceiveInterval = string.Empty
                }, sessionId);
                // The non-public constructor builds a fresh MailServer from the stored settings,
                // as a restart would, and the empty stored port must load as "25".
                Assert.Equal("25", ((MailServer)Activator.CreateInstance(typeof(MailServer), true)).SmtpPort);
                // A second save with a real port and still an empty PopReceiveInterval must update
                // the running server's sender address.
                new OptionServiceAction().SavaMailServerConfig(new MailServerModel
                {
                    MailAuth = "No", MailName = "Gaia", MailAddress = "saved@127.0.0.1", SmtpServerAddress = "127.0.0.1", SmtpPort = "25", PopReceiveInterval = string.Empty
                }, sessionId);
                Assert.Equal("saved@127.0.0.1", InformFactory.GetInstance().GetComponent().GetMailManager().GetMailServer().FromMailAddress);
            }
            finally
            {
                foreach (KeyValuePair<string, string> kept in directory.Where(k => k.Value != null))
                {
                    setting.SetSystemSetting(kept.Key, kept.Value);
                }
            }
        }

        /// <summary>
        /// A send-mail save that names a template not yet on disk must write a template file under
        /// that name.
        /// </summary>
        [Fact]
        public void MailSettingsWithANewTemplateNameSaveTheTemplateUnderThatName()
        {
            string sessionId = Login();
            MailServer server = InformFactory.GetInstance().GetComponent().GetMailManager().GetMailServer();
            // Eight hex characters of a new GUID give a name that no shipped template uses, so the
            // file the save creates can simply be deleted.
            string name = "Template" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string file = Path.Combine(TestSite.Root, "xml", "Inform", "MailTemplate", name + ".xml");
            try
            {
                // The current attachment limits are passed back unchanged, so only the template
                // name and title differ from the running settings.
                new OptionServiceAction().SaveSendMailConfig(new SendMailModel
                {
                    TemplateName = name, Title = "Saved title", IsAttachmentLimit = server.FileLimitedEnabled,
                    MaxAttachmentSize = server.MaxFileSize.ToString(), MaxAttachmentCount = server.MaxFileNumber.ToString()
                }, sessionId);
                Assert.Contains("name=\"" + name + "\"", File.ReadAllText(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Checks the export's container and contents, that an unwritable table fails the export,
        /// and that bytes which are not an export are refused.
        /// </summary>
        [Fact]
        public void SettingsAreExportedAndABrokenImportFileIsRefused()
        {
            string sessionId = Login();
            var options = new OptionServiceAction();
            byte[] export = options.ExportConfigSettings(sessionId);
            // 0x1f 0x8b is the gzip magic number, so the export is a gzip stream.
            Assert.Equal(new byte[] { 0x1f, 0x8b }, export.Take(2));
            var files = new MemoryStream();
            new System.IO.Compression.GZipStream(new MemoryStream(export), System.IO.Compression.CompressionMode.Decompress).CopyTo(files);
            // The file names are found as ASCII text in the decompressed payload, without parsing
            // its structure.
            Assert.Contains("SystemSetting_X.xml", Encoding.ASCII.GetString(files.ToArray()));
            // The printer table, not the printer meta file of the same name.
            Assert.Contains("PrinterInfo_X.xml", Encoding.ASCII.GetString(files.ToArray()));
            // A table that cannot be written fails the export instead of being left out of it.
            ISetting setting = SettingFactory.GetInstance().GetComponent();
            // Builds the path of the temporary file the export writes for the ScheduleLog table. A
            // directory of the same name makes that write fail.
            string blocked = Path.Combine(setting.GetSystemSetting("Gaia.AbsPath"), setting.GetSystemSetting("Biz.TempFiles.Path"), "ScheduleLog_X.xml");
            File.Delete(blocked);
            Directory.CreateDirectory(blocked);
            try
            {
                // The failure reaches the caller as a FaultException rather than as a smaller
                // export.
                Assert.Throws<System.ServiceModel.FaultException>(() => options.ExportConfigSettings(sessionId));
            }
            finally
            {
                // Removes the blocking directory so later exports can write the file again.
                Directory.Delete(blocked);
            }
            // Three bytes that are no gzip stream make the import return false rather than throw.
            Assert.False(options.ImportConfigSettings(new byte[] { 1, 2, 3 }, sessionId));
        }

        /// <summary>The setting component started anew, as at the service restart that follows an import: it takes up the imported tables.</summary>
        private static void RestartSettings()
        {
            // The running setting component is released in both phases before the new instance
            // initializes, in the order the service start and stop use. Each phase goes through
            // DataLayer.Check.
            var running = (IBasicComponentProcess)SettingFactory.GetInstance().GetComponent();
            DataLayer.Check(running.FirstRelease);
            DataLayer.Check(running.SecondRelease);
            // A fresh instance is asked for by its type name, so it reads the tables anew instead
            // of keeping what the released one held in memory.
            IBasicComponentProcess restarted = SettingFactory.GetInstance().GetBasicComponent("Ralmevex.Valronia.Biz.Setting.SettingComponent");
            DataLayer.Check(restarted.FirstInitialize);
            DataLayer.Check(restarted.SecondInitialize);
        }

        /// <summary>
        /// Exports, changes a setting, deletes a printer's newest rows, imports the export, and
        /// checks that schedules, settings and rows match the export. It then imports an export
        /// with its Config table removed.
        /// </summary>
        [Fact]
        public void AnImportOfTheOwnExportKeepsItsSchedulesAndSettings()
        {
            string sessionId = Login();
            var options = new OptionServiceAction();
            ISetting setting = SettingFactory.GetInstance().GetComponent();
            IScheduler scheduler = SchedulerFactory.GetInstance().GetComponent();
            string templates = Path.Combine(TestSite.Root, "xml", "Inform", "MailTemplate");
            // Snapshot of every shipped mail template and of the merge file, by path, so the
            // finally block can write back the exact bytes.
            Dictionary<string, byte[]> shipped = Directory.GetFiles(templates).ToDictionary(f => f, File.ReadAllBytes);
            // The import's merge step rewrites the shipped printer event alert file.
            string alert = Path.Combine(TestSite.Root, "Temp", "Merge", "PrinterEventAlert_X.xml");
            shipped[alert] = File.ReadAllBytes(alert);
            // Original SendTimeout, restored at the end.
            string timeout = setting.GetSystemSetting("SendTimeout");
            // A printer, whose rows the import pairs with the current ones by its MAC address.
            IPrinter printer;
            StandIns.PrinterStandIn device = StandInPrinter.Start(out printer);
            // The service start stores the database version; an export without it counts as older, and its passwords are encrypted again.
            setting.SetSystemSetting("DBversion", setting.GetSystemSettingObj().GetXmlDBVersion());
            // One column of a table's rows (matching a filter), as the database holds them.
            Func<string, string, string, List<string>> rows = (table, filter, column) =>
            {
                IDataStore store = DatabaseAccessFactory.Instance.DatabaseAccess.CreateDataStore();
                string file = table == "ActionInfo" ? Path.Combine("Scheduler", "ActionInfo", table + ".xml")
                    : table.EndsWith("TheNew") ? Path.Combine("Printer", "Tables", table.Replace("TheNew", string.Empty), table + "_S.xml") : Path.Combine("SettingTablePath", table + ".xml");
                AbstractUserTableFormat format = store.CreateUserTableFormat(table, Path.Combine(TestSite.Root, "xml", file));
                store.ReadDBDataSet(format);
                List<string> values = store.GetDataRecordList(format).GetDataRecordCollection(filter).Select(r => r.GetDataObject(column).ToString()).OrderBy(v => v).ToList();
                // The table format is deleted after each read so the next call can create one
                // again for the same table.
                store.DeleteUserTableFormat(format);
                return values;
            };
            // A schedule of a kind that the import pairs with the current one, registered as the service start does.
            bool added = !scheduler.GetActionConfigByType("PrinterSynchScheduler").Any();
            if (added)
            {
                Ralmevex.Valronia.Biz.Common.Action.SchedulerRegister.Regist(new Ralmevex.Valronia.Biz.Service.Action.ServiceAction.AddPrinterSynchSchedulerAction(
                    new CollectionIntervalModel { TimePrinterSynchHour = "24", AbsoultTimePrinterSynch = string.Empty, IsAlivePrinterSynch = "True" }));
            }
            string synch = scheduler.GetActionConfigByType("PrinterSynchScheduler").First().ActionName;
            try
            {
                // SendTimeout is "11" at export time and "12" afterwards, so reading "11" after
                // the import shows the imported table was written.
                setting.SetSystemSetting("SendTimeout", "11");
                List<string> schedules = rows("ActionInfo", string.Empty, "ActionName");
                string ofPrinter = "PrinterId=" + printer.GetPrinterID();
                string[] newest = { "DiscoveryTheNew", "NumberTheNew", "VariablesTheNew" };
                // Precondition: the printer has rows in each newest table before the export;
                // otherwise the check after the import would prove nothing.
                Assert.All(newest, table => Assert.NotEmpty(rows(table, ofPrinter, "PrinterId")));
                byte[] export = options.ExportConfigSettings(sessionId);
                setting.SetSystemSetting("SendTimeout", "12");
                // The printer's newest rows, gone since the export, come back with the import, though the printer is off and the
                // refresh after the import cannot read them anew.
                printer.DeleteListPropertiesTheNew(null);
                device.Stop();
                Assert.True(options.ImportConfigSettings(export, sessionId));
                Assert.All(newest, table => Assert.NotEmpty(rows(table, ofPrinter, "PrinterId")));
                // The import writes the tables; the running components take them up at the service restart that follows.
                Assert.Equal(schedules, rows("ActionInfo", string.Empty, "ActionName"));
                // The table on disk holds "11"; the running component keeps its own value until
                // RestartSettings.
                Assert.Equal("11", rows("SystemSetting", "SettingKey='SendTimeout'", "SettingValue").Single());
                // An export without the printers' Config table: the import passes over the table.
                var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                // The decompressed export is a binary-serialized list of entries, each exposing a
                // FileName property. The entry for Config_X.xml is removed and the rest is
                // serialized again.
                var files = (System.Collections.IList)formatter.Deserialize(new System.IO.Compression.GZipStream(new MemoryStream(export), System.IO.Compression.CompressionMode.Decompress));
                files.Remove(files.Cast<object>().Single(f => Path.GetFileName((string)f.GetType().GetProperty("FileName").GetValue(f, null)) == "Config_X.xml"));
                var withoutConfig = new MemoryStream();
                // Disposing the gzip stream flushes its final block. ToArray on the closed
                // MemoryStream still returns the written bytes.
                using (var gzip = new System.IO.Compression.GZipStream(withoutConfig, System.IO.Compression.CompressionMode.Compress))
                {
                    formatter.Serialize(gzip, files);
                }
                Assert.True(options.ImportConfigSettings(withoutConfig.ToArray(), sessionId));
            }
            finally
            {
                device.Stop();
                setting.SetSystemSetting("SendTimeout", timeout);
                // Writes back every shipped template and the merge file that the imports may have
                // rewritten.
                foreach (KeyValuePair<string, byte[]> file in shipped)
                {
                    File.WriteAllBytes(file.Key, file.Value);
                }
                if (added)
                {
                    scheduler.Unregister(synch);
                }
                // The running setting component reloads the tables after the restores above.
                RestartSettings();
            }
        }

        /// <summary>
        /// An export that stores an older three-part database version than the server's must bring
        /// back the collect password exactly as it was stored.
        /// </summary>
        [Fact]
        public void AnExportOfAnOlderThreePartDBVersionIsImportedWithItsCollectPassword()
        {
            string sessionId = Login();
            var options = new OptionServiceAction();
            ISetting setting = SettingFactory.GetInstance().GetComponent();
            // The server's version is the one SystemConfig.xml gives; the export carries the stored DBversion.
            ISystemEditor editor = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor();
            string configPath = Path.Combine(TestSite.Root, "xml", "SystemConfig.xml");
            string config = File.ReadAllText(configPath);
            // The server's version as SystemConfig.xml gives it. The file's full text is kept as
            // well and written back at the end.
            string serverVersion = editor.GetValue("DBversion").GetSystemConfigValue();
            string templates = Path.Combine(TestSite.Root, "xml", "Inform", "MailTemplate");
            Dictionary<string, byte[]> shipped = Directory.GetFiles(templates).ToDictionary(f => f, File.ReadAllBytes);
            // The import's merge step rewrites the shipped printer event alert file.
            string alert = Path.Combine(TestSite.Root, "Temp", "Merge", "PrinterEventAlert_X.xml");
            shipped[alert] = File.ReadAllBytes(alert);
            // The stored DBversion is the one the export carries.
            string version = setting.GetSystemSettingObj().GetSystemSetting("DBversion");
            string password = setting.GetSystemSetting("Collect.Password");
            // Reads the password as the SystemSetting table stores it, not as the setting
            // component returns it, so stored forms are compared.
            Func<string> stored = () =>
            {
                IDataStore store = DatabaseAccessFactory.Instance.DatabaseAccess.CreateDataStore();
                AbstractUserTableFormat format = store.CreateUserTableFormat("SystemSetting", Path.Combine(TestSite.Root, "xml", "SettingTablePath", "SystemSetting.xml"));
                store.ReadDBDataSet(format);
                string value = store.GetDataRecordList(format).GetDataRecordCollection("SettingKey='Collect.Password'").Single().GetDataObject("SettingValue").ToString();
                store.DeleteUserTableFormat(format);
                return value;
            };
            try
            {
                // 1.1.5 is newer than 1.0.15 (its passwords are not encrypted again) and older than the server's 1.2.0.
                setting.SetSystemSetting("DBversion", "1.1.5");
                setting.SetSystemSetting("Collect.Password", "collect-pw");
                // The stored form at export time is the value the import must leave behind.
                string exported = stored();
                byte[] export = options.ExportConfigSettings(sessionId);
                // Raising the server's version after the export makes the export count as older
                // than the server.
                editor.SetValue("DBversion", "1.2.0");
                Assert.True(options.ImportConfigSettings(export, sessionId));
                // An equal stored value shows the import wrote the password back unchanged.
                Assert.Equal(exported, stored());
            }
            finally
            {
                editor.SetValue("DBversion", serverVersion);
                // The file text is written back too, in case setting the value changed more of the
                // file than that one entry.
                File.WriteAllText(configPath, config);
                setting.SetSystemSetting("DBversion", version);
                setting.SetSystemSetting("Collect.Password", password);
                foreach (KeyValuePair<string, byte[]> file in shipped)
                {
                    File.WriteAllBytes(file.Key, file.Value);
                }
                RestartSettings();
            }
        }

        /// <summary>
        /// Saving the communication settings must add or update the device information schedule
        /// with the given interval. After a scheduler restart, the same action must come back alive
        /// with the new interval.
        /// </summary>
        [Fact]
        public void CommunicationSettingsRescheduleTheCollectionAndTheSchedulerRestarts()
        {
            string sessionId = Login();
            var options = new OptionServiceAction();
            IScheduler scheduler = SchedulerFactory.GetInstance().GetComponent();
            ISetting setting = SettingFactory.GetInstance().GetComponent();
            // Original execute mode, restored at the end.
            string execute = setting.GetSystemSetting("DeviceInfoExecute");
            // The existing schedule, if any. It decides between "add" and "update" and how the
            // finally block puts things back.
            IActionConfig before = scheduler.GetActionConfigByType("DeviceInfoScheduler").FirstOrDefault();
            // The settings page posts back what it read (empty fields bind as null); the other collections stay as they are.
            Func<string, string, CommunicateSettingModel> model = (mode, minutes) =>
            {
                CommunicateSettingModel page = options.GetCommunicationSetting(sessionId);
                foreach (var field in typeof(CommunicateSettingModel).GetProperties().Where(p => p.CanWrite && p.PropertyType == typeof(string)))
                {
                    if ((string)field.GetValue(page) == string.Empty)
                    {
                        field.SetValue(page, null);
                    }
                }
                page.PrinterStatusExecute = page.PrinterSynchExecute = page.ADRefreshExecute = page.PrintJobExecute = string.Empty;
                page.DeviceInfoExecute = mode;
                page.TimeDeviceInfo = minutes;
                page.IsAliveDeviceInfo = "true";
                page.TimerBaseDeviceInfo = "0";
                return page;
            };
            options.SaveCommunicationSetting(model(before == null ? "add" : "update", "17"), sessionId);
            // With no earlier schedule, the first one found is the new one; otherwise it is the
            // one that keeps the earlier name.
            IActionConfig added = scheduler.GetActionConfigByType("DeviceInfoScheduler").First(c => before == null || c.ActionName == before.ActionName);
            try
            {
                // An interval of "17" becomes an ExecuteTime of 17 minutes.
                Assert.Equal(TimeSpan.FromMinutes(17), added.DateTimeConfig.ExecuteTime);
                options.SaveCommunicationSetting(model("update", "29"), sessionId);
                Assert.Equal("update", setting.GetSystemSetting("DeviceInfoExecute"));
                // Runs after the second save, so the action found next has been reloaded and shows
                // whether the new interval and the alive flag survive the restart.
                options.RestartScheduler(sessionId);
                IActionConfig updated = scheduler.GetActionConfigByType("DeviceInfoScheduler").First();
                Assert.Equal(added.ActionName, updated.ActionName);
                Assert.Equal(TimeSpan.FromMinutes(29), updated.DateTimeConfig.ExecuteTime);
                Assert.True(updated.IsAlive);
            }
            finally
            {
                if (before == null)
                {
                    scheduler.Unregister(added.ActionName);
                }
                else
                {
                    // An earlier schedule gets its old interval back, in whole minutes; for
                    // example, an ExecuteTime of 90 minutes is posted as "90".
                    options.SaveCommunicationSetting(model("update", ((int)before.DateTimeConfig.ExecuteTime.TotalMinutes).ToString()), sessionId);
                }
                setting.SetSystemSetting("DeviceInfoExecute", execute);
            }
        }

        /// <summary>
        /// Adds an absolute printer status time, then switches printer status off absolute times,
        /// and checks that the job stops while device information stays on absolute times.
        /// </summary>
        [Fact]
        public void PrinterStatusTimesStopWhenItsTimerBaseLeavesAbsoluteWhileDeviceInfoStaysAbsolute()
        {
            string sessionId = Login();
            var options = new OptionServiceAction();
            IScheduler scheduler = SchedulerFactory.GetInstance().GetComponent();
            ISetting setting = SettingFactory.GetInstance().GetComponent();
            string[] keys = { "AbsoluteTimePrinterStatus", "TimerBasePrinterStatus", "IsAlivePrinterStatus", "TimerBaseDeviceInfo", "IsAliveDeviceInfo" };
            // Snapshot of the five keys. A missing value comes back as null and is written back as
            // an empty string.
            Dictionary<string, string> saved = keys.ToDictionary(k => k, k => setting.GetSystemSetting(k));
            // The settings page posts back what it read, with only the printer status times in play; device info runs on absolute times.
            Func<string, string, CommunicateSettingModel> model = (timerBase, times) =>
            {
                CommunicateSettingModel page = options.GetCommunicationSetting(sessionId);
                page.DeviceInfoExecute = page.PrinterStatusExecute = page.PrinterSynchExecute = page.ADRefreshExecute = page.PrintJobExecute = string.Empty;
                page.UpdateAbsoluteTimeDeviceInfo = page.UpdateAbsoluteTimePrinterSynch = page.UpdateAbsoluteTimeADRefresh = null;
                page.IsAliveDeviceInfo = page.IsAlivePrinterStatus = "true";
                page.TimerBaseDeviceInfo = "1";
                page.TimerBasePrinterStatus = timerBase;
                page.UpdateAbsoluteTimePrinterStatus = times;
                return page;
            };
            string before = saved["AbsoluteTimePrinterStatus"];
            // Absolute times are joined with "$": an existing "01:00" becomes "01:00$03:17", and
            // with none the list is just "03:17".
            options.SaveCommunicationSetting(model("1", string.IsNullOrEmpty(before) ? "03:17" : before + "$03:17"), sessionId);
            // Single fails unless exactly one absolute job holds the time "03:17".
            IActionConfig job = scheduler.GetActionConfigByType("AbsolutePrinterStatusScheduler").Single(c => c.ActionInfo["time"] == "03:17");
            try
            {
                Assert.True(job.IsAlive);
                // TimerBase "0" with no times leaves the job registered but no longer alive.
                options.SaveCommunicationSetting(model("0", null), sessionId);
                Assert.False(scheduler.GetActionConfigByType("AbsolutePrinterStatusScheduler").Single(c => c.ActionName == job.ActionName).IsAlive);
            }
            finally
            {
                // Unregisters the job even if an assertion failed, then writes back the saved
                // keys.
                scheduler.Unregister(job.ActionName);
                foreach (KeyValuePair<string, string> value in saved)
                {
                    setting.SetSystemSetting(value.Key, value.Value ?? string.Empty);
                }
            }
        }

        /// <summary>
        /// A job-log run for a printer group must reset the restrictions of a printer marked for
        /// reset, and must then clear the mark.
        /// </summary>
        [Fact]
        public void AGroupJobLogRunResetsTheRestrictionOfEachPrinterOfTheGroup()
        {
            string sessionId = Login();
            IPrinter printer;
            StandIns.PrinterStandIn device = StandInPrinter.Start(out printer);
            IAccessControlComponent access = DataLayer.Component(() => AccessControlFactory.GetInstance().GetComponent(), () => AccessControlFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.AccessControl.AccessControlComponent"));
            Func<IPrinterGroup> newGroup = () => PrinterFactory.GetInstance().GetComponent().AddPrinterGroup("jl-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            // A group whose id is not the printer's.
            IPrinterGroup spare = newGroup();
            // If the first new group happens to share the printer's id, a second one is made and
            // used instead. The unused spare is deleted at the end as well.
            IPrinterGroup group = spare.GetGroupId() != printer.GetPrinterID() ? spare : newGroup();
            group.AddPrinter(printer);
            try
            {
                var doc = new XmlDocument();
                // The group's restriction document, with printcontrol ON. SetRestriction stores it
                // as the state a reset goes back to.
                doc.LoadXml("<printers><printergroup id=\"" + group.GetGroupId() + "\"><devicepassword>admin</devicepassword><jobaccountmode>0</jobaccountmode><accesscontrolmode>0</accesscontrolmode>"
                    + "<logfullmode>0</logfullmode><restrictions><guestenable>ON</guestenable></restrictions><printcontrol>ON</printcontrol><printpolicy>0</printpolicy>"
                    + "<panelaccesscontrol>0</panelaccesscontrol><transmitcardtable></transmitcardtable><cardsecondauthable></cardsecondauthable></printergroup></printers>");
                access.SetRestriction(doc.DocumentElement);
                // The panel turns a setting off; the printer is marked for a reset at the next job-log run of its group.
                device.State.Variables["PRINTPOLICY"] = "OFF";
                printer.SetPrinterSetting("resetrestriction", "1");
                var run = new Ralmevex.Valronia.Biz.Service.Action.ServiceAction.AddJobLogSchedulerAction(
                    new SchedulerObject { PrinterID = "g." + group.GetGroupId(), ActionType = "GetGroupJobLog", TimerBase = "Absolute" }, "01:00", sessionId);
                // Runs the action at once, without the scheduler, so the checks follow directly.
                run.DoExecute(run);
                // The reset puts PRINTPOLICY back to ON on the device and sets the flag to "0".
                Assert.Equal("ON", device.State.Variables["PRINTPOLICY"]);
                Assert.Equal("0", printer.GetPrinterSetting("resetrestriction"));
            }
            finally
            {
                group.Delete();
                if (spare != group)
                {
                    spare.Delete();
                }
                device.Stop();
            }
        }

        [Fact]
        public void EachReportTheSchedulePageOffersIsWritten()
        {
            string sessionId = Login();
            IPrinter printer;
            StandIns.PrinterStandIn device = StandInPrinter.Start(out printer);
            var reports = new ReportServiceAction();
            // Toner low: a status code of the client's supplies-warning category.
            device.State.TonerLevel[0] = 5;
            string model = "\"" + printer.GetProperty("ModelClass") + "\"";
            // A row that starts with the printer's quoted id and a comma.
            string id = "\"" + printer.GetPrinterID() + "\",";
            // Report type and id as the schedule page names them, the service operation, and what the collected stand-in
            // shows in it (the log reports have no rows for it: their header).
            var runs = new List<(string Report, Func<Dictionary<string, List<string>>, Dictionary<string, string>> Call, string Shows)>
            {
                ("devoiceinfo ReportPrinterInfoAll", c => reports.GetPrinterInfo(c, sessionId), model),
                ("devoiceinfo ReportPrinterInfoConsumables", c => reports.GetPrinterInfo(c, sessionId), id),
                ("consumables ReportSupplyUsage", c => reports.GetSuppliesUsage(c, sessionId), id),
                ("evaticReport EvaticReport", c => reports.GetEvaticReport(c, sessionId), id),
                ("amountInfoReport AmountInfoReportAll", c => reports.GetAmountInfoReport(c, sessionId), "\"JOBNAME\""),
                ("amountInfoReport AmountInfoReportStandard", c => reports.GetAmountInfoReport(c, sessionId), "\"JOBNAME\""),
                ("statuslog PrinterStatusLog", c => reports.GetStatusLogReport(c, sessionId), "\"Status\""),
                ("statuslog PrinterStatusLog SuppliesWarning", c => reports.GetStatusLogReport(c, sessionId), "\"Toner low\""),
                ("pagecount ReportMaxPage", c => reports.GetPrintPageCountReportChart(c, sessionId), id),
                ("errorlog errorlog", c => reports.GetPrinterErrorLog(c, sessionId), "ErrorLog"),
                ("reportlog ScheduleLog", c => reports.GetScheduleLog(c, sessionId), "ReportTests"),
                ("reportlog LoginLog", c => reports.GetLoginLog(c, sessionId), "LocalUser")
            };
            // A schedule log entry whose Message the ScheduleLog report must show. Its
            // ScheduleType is one of the scheduleType values put into each condition.
            LogFactory.GetInstance().GetBasicComponent().AddLog("ScheduleLog", new Dictionary<string, object>
            {
                { "ExecuteTime", DateTime.Now }, { "ScheduleType", "AddSchedulerAction(devoiceinfo)" }, { "Status", "Success" }, { "Message", "ReportTests" }
            });
            try
            {
                // Every alert filter is empty, and the result is HTML whose header includes an
                // Event column.
                var alerts = new Dictionary<string, string>
                {
                    { "startTime", string.Empty }, { "endTime", string.Empty }, { "printer", string.Empty }, { "eventType", string.Empty }, { "comment", string.Empty }
                };
                Assert.Contains(">Event</th>", reports.GetAlertLog(alerts, sessionId));
                foreach (var run in runs)
                {
                    // The first word is the report type, the second the report id, and an optional
                    // third the log category.
                    string[] type = run.Report.Split(' ');
                    // Log reports ask for the Table format, all others for CSV.
                    Dictionary<string, List<string>> condition = Condition(sessionId, type[0], type[1], type[0] == "reportlog" ? "Table" : "CSV");
                    // A new ConnetFlag for each run, with collectFlag "True", so each request
                    // starts its own collection.
                    condition["ConnetFlag"] = new List<string> { Guid.NewGuid().ToString() };
                    condition["collectFlag"] = new List<string> { "True" };
                    // The category is the third word if there is one, else "Warning". For example,
                    // "statuslog PrinterStatusLog SuppliesWarning" gives SuppliesWarning.
                    condition["catLogs"] = type.Skip(2).DefaultIfEmpty("Warning").ToList();
                    condition["pageCountTypes"] = new List<string> { "ColorPage", "MonoPage", "Extra1", "Extra2" };
                    condition["aggUnit"] = new List<string> { "Month" };
                    condition["pageCountCulumns"] = new List<string> { "LC" };
                    condition["scheduleType"] = new List<string> { "AddSchedulerAction(devoiceinfo)", "AddSchedulerAction(pagecount)" };
                    Dictionary<string, string> result;
                    var watch = System.Diagnostics.Stopwatch.StartNew();
                    // The same request is repeated every 50 ms until ISCOMPLETED is "1", or for up
                    // to 20000 ms; the last result names the written file.
                    while ((result = run.Call(condition))["ISCOMPLETED"] != "1" && watch.ElapsedMilliseconds < 20000)
                    {
                        Thread.Sleep(50);
                    }
                    string file = Path.Combine(TestSite.Root, "Aggregate", result["File"]);
                    string text = File.ReadAllText(file);
                    // The file is deleted before the assertion, so it does not stay behind when
                    // the assertion fails.
                    File.Delete(file);
                    // On failure, the message names the report and shows the text it wrote.
                    Assert.True(text.Contains(run.Shows), run.Report + ": " + text);
                }
                // A single-table query that fails reaches the caller instead of reading as an empty table.
                string broken = Path.Combine(TestSite.Root, "Aggregate", "ReportTests.xml");
                // An aggregate definition that selects a column the LoginLog table does not have.
                File.WriteAllText(broken, "<aggregate><tablename>LoginLog</tablename><columns><column><data>LoginLog.NoSuchColumn</data></column></columns></aggregate>");
                Assert.ThrowsAny<Exception>(() => new Ralmevex.Valronia.Biz.Aggregate.DataRequesterImpl().RequesterData(broken, new Ralmevex.Valronia.Biz.Aggregate.AggregateCondition()));
                File.Delete(broken);
            }
            finally
            {
                device.Stop();
            }
        }

        /// <summary>A caller's run of a stored schedule through the scheduler (the timer passes its own event).</summary>
        private class RunNow : AbstractActionEvent
        {
        }
    }
}
