using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.Authentication;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Common.Session;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Inform;
using Ralmevex.Valronia.Biz.Models;
using Ralmevex.Valronia.Biz.Service;
using Xunit;

namespace Gaia.Tests
{
    using SchedulerServiceAction = Ralmevex.Valronia.Biz.Service.SchedulerServiceAction;

    /// <summary>
    /// 006 report schedules, reports and option actions (export/import, communication settings, scheduler restart),
    /// through the service action classes as the WCF host calls them, on the components their factories create.
    /// </summary>
    public class ReportTests
    {
        /// <summary>The data layer, the components 006 and 004 reach, and an admin session.</summary>
        private static string Login()
        {
            DataLayer.Start();
            DataLayer.Component(() => ComApiFactory.GetInstance().GetComponent(), () => ComApiFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.ComApi.ComApiComponent"));
            DataLayer.Component(() => InformFactory.GetInstance().GetComponent(), () => InformFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.Inform.InformComponent"));
            DataLayer.Component(() => UserFactory.GetInstance().GetComponent(), () => UserFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.User.UserManager"));
            DataLayer.Component(() => PrinterFactory.GetInstance().GetComponent(), () => PrinterFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.Printer.PrinterComponent"));
            DataLayer.Component(() => SessionFactory.GetInstance().GetComponent(), () => SessionFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.Session.SessionComponent"));
            DataLayer.Component(() => AuthenticationFactory.GetInstance().GetComponent(), () => AuthenticationFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.Authentication.AuthenticationComponent"));
            DataLayer.Component(() => AccessControlFactory.GetInstance().GetComponent(), () => AccessControlFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.AccessControl.AccessControlComponent"));
            DataLayer.Component(() => AggregateFactory.GetInstance().GetComponent(), () => AggregateFactory.GetInstance().GetComponent("Ralmevex.Valronia.Biz.Aggregate.AggregateComponent"));
            try
            {
                SchedulerFactory.GetInstance().GetComponent();
            }
            catch (GaiaException)
            {
                IBasicComponentProcess scheduler = SchedulerFactory.GetInstance().GetBasicComponent("Ralmevex.Valronia.Biz.Scheduler.SchedulerImpl");
                DataLayer.Check(scheduler.FirstInitialize);
                DataLayer.Check(scheduler.SecondInitialize);
            }
            string sessionId = Guid.NewGuid().ToString();
            Assert.NotNull(new UserServiceAction().Login("admin", Ralmevex.Valronia.Biz.Service.Action.Action.EncryptedPasswordData("admin"), sessionId));
            return sessionId;
        }

        /// <summary>A report condition as the client's report schedule page sends it (PrinterInfoModel.GetCondition).</summary>
        private static Dictionary<string, List<string>> Condition(string sessionId, string reportType, string reportId, string format)
        {
            string user = ((IUser)SessionFactory.GetInstance().GetComponent().GetSession(sessionId).GetProperty("User")).GetUserID().ToString();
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

        [Fact]
        public void ReportScheduleRunsThroughTheSchedulerAndIsMailed()
        {
            string sessionId = Login();
            var mails = new List<string>();
            IUser dora = UserFactory.GetInstance().GetComponent().GetUser("dora-r", UserKind.LocalUser)
                ?? UserFactory.GetInstance().GetComponent().AddUser("dora-r", UserType.GeneralUser);
            dora.SetPropertys("email", "dora-r@127.0.0.1");
            dora.Save();
            MailServer server = InformFactory.GetInstance().GetComponent().GetMailManager().GetMailServer();
            server.SmtpServer = "127.0.0.1";
            server.SmtpPort = SmtpReceiver(mails).ToString();
            server.DisplayName = "Gaia";
            server.FromMailAddress = "gaia@127.0.0.1";
            server.FileLimitedEnabled = false;
            server.Save();

            var obj = new SchedulerObject
            {
                Repeat = "Day", RepeatTimes = "1", ExecuteHour = "3", ExecuteMinite = "0", Protocol = "mail", ActionType = "DeviceInfoReport",
                MailAddress = dora.GetUserID().ToString(), Comment = "weekly devices"
            };
            var schedules = new SchedulerServiceAction();
            schedules.AddSchedulerL(obj, Condition(sessionId, "devoiceinfo", "ReportPrinterInfoStandard", "CSV"), sessionId);
            IScheduler scheduler = SchedulerFactory.GetInstance().GetComponent();
            string name = scheduler.GetActionConfigByType("DeviceInfoReport").Single().ActionName;
            try
            {
                Assert.Equal(0, (int)scheduler.ExecuteAction(name, new RunNow()).GetError());
                var watch = System.Diagnostics.Stopwatch.StartNew();
                while (mails.Count == 0 && watch.ElapsedMilliseconds < 20000)
                {
                    Thread.Sleep(100);
                }
                string mail = mails.Single();
                Assert.Contains("dora-r@127.0.0.1", mail);
                Assert.Contains("Subject: Device information report", mail);
                string body = Regex.Match(mail, "text/plain[^\n]*\n[^\n]*base64\n([A-Za-z0-9+/=\n]+)").Groups[1].Value;
                Assert.Contains("weekly devices", Encoding.UTF8.GetString(Convert.FromBase64String(body.Replace("\n", string.Empty))));
                string report = Regex.Match(mail, "filename=(ReportPrinterInfoStandardCSV[-0-9a-f]+\\.csv)").Groups[1].Value;
                File.Delete(Path.Combine(TestSite.Root, "Aggregate", report));
                Assert.NotEmpty(report);
            }
            finally
            {
                schedules.DeleteScheduler(name, sessionId);
            }
        }

        /// <summary>A caller's run of a stored schedule through the scheduler (the timer passes its own event).</summary>
        private class RunNow : AbstractActionEvent
        {
        }

        /// <summary>A minimal SMTP receiver on 127.0.0.1 that keeps each message's recipients and DATA.</summary>
        private static int SmtpReceiver(List<string> mails)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    using (var reader = new StreamReader(client.GetStream()))
                    using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
                    {
                        writer.WriteLine("220 127.0.0.1");
                        string line;
                        var data = new StringBuilder();
                        while ((line = reader.ReadLine()) != null)
                        {
                            string command = line.ToUpperInvariant();
                            if (command.StartsWith("RCPT"))
                            {
                                data.AppendLine(line);
                            }
                            if (command.StartsWith("DATA"))
                            {
                                writer.WriteLine("354 go");
                                while ((line = reader.ReadLine()) != null && line != ".")
                                {
                                    data.AppendLine(line);
                                }
                                lock (mails)
                                {
                                    mails.Add(data.ToString());
                                }
                                data.Clear();
                                writer.WriteLine("250 ok");
                            }
                            else
                            {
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
}
