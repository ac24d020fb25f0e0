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
            return ServiceTests.Login();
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
            IPrinter printer;
            StandIns.PrinterStandIn device = StandInPrinter.Start(out printer);
            var mails = new List<string>();
            IUser dora = UserFactory.GetInstance().GetComponent().GetUser("dora-r", UserKind.LocalUser)
                ?? UserFactory.GetInstance().GetComponent().AddUser("dora-r", UserType.GeneralUser);
            dora.SetPropertys("email", "dora-r@127.0.0.1");
            dora.Save();
            MailServer server = InformFactory.GetInstance().GetComponent().GetMailManager().GetMailServer();
            server.SmtpServer = "127.0.0.1";
            server.SmtpPort = UserInformTests.SmtpReceiver(mails).ToString();
            server.DisplayName = "Gaia";
            server.FromMailAddress = "gaia@127.0.0.1";
            server.FileLimitedEnabled = false;
            server.Save();

            try
            {
                RunDevicesReportSchedule(sessionId, "mail", dora.GetUserID().ToString(), () => mails.Count > 0);
                string mail = mails.Single();
                Assert.Contains("dora-r@127.0.0.1", mail);
                Assert.Contains("Subject: Device information report", mail);
                string body = Regex.Match(mail, "text/plain[^\n]*\n[^\n]*base64\n([A-Za-z0-9+/=\n]+)").Groups[1].Value;
                Assert.Contains("weekly devices", Encoding.UTF8.GetString(Convert.FromBase64String(body.Replace("\n", string.Empty))));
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

        [Fact]
        public void ReportScheduleOverHttpReachesTheReceiver()
        {
            string sessionId = Login();
            IPrinter printer;
            StandIns.PrinterStandIn device = StandInPrinter.Start(out printer);
            var parts = new List<string>();
            int port;
            HttpListener receiver = UserInformTests.HttpReceiver(parts, out port);
            new OptionServiceAction().SaveHttpConfig(new HttpSettingModel
            {
                HttpAmountReportDestination = "127.0.0.1", HttpPort = port.ToString(), HttpConnectionTimeout = "10", HttpConnectionRetry = "0"
            }, sessionId);
            string row = "\"" + StandIns.PrinterStandIn.Address + "\",\"" + printer.GetProperty("ModelClass") + "\"";
            Func<string> received = () =>
            {
                lock (parts)
                {
                    return string.Concat(parts);
                }
            };
            try
            {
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
            var obj = new SchedulerObject
            {
                Repeat = "Day", RepeatTimes = "1", ExecuteHour = "3", ExecuteMinite = "0", Protocol = protocol, ActionType = "DeviceInfoReport",
                MailAddress = mailTo, Comment = "weekly devices"
            };
            var schedules = new SchedulerServiceAction();
            IScheduler scheduler = SchedulerFactory.GetInstance().GetComponent();
            List<string> known = scheduler.GetActionConfigByType("DeviceInfoReport").Select(c => c.ActionName).ToList();
            schedules.AddSchedulerL(obj, Condition(sessionId, "devoiceinfo", "ReportPrinterInfoStandard", "CSV"), sessionId);
            string name = scheduler.GetActionConfigByType("DeviceInfoReport").Select(c => c.ActionName).Except(known).Single();
            try
            {
                Assert.Equal(0, (int)scheduler.ExecuteAction(name, new RunNow()).GetError());
                var watch = System.Diagnostics.Stopwatch.StartNew();
                while (!arrived() && watch.ElapsedMilliseconds < 20000)
                {
                    Thread.Sleep(100);
                }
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
    }
}
