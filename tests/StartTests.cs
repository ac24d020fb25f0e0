using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceProcess;
using System.Data.SqlServerCe;
using Ralmevex.Valronia.Biz.Common.WinService;
using Xunit;

namespace Gaia.Tests
{
    /// <summary>
    /// The service as the service manager runs it: the WinService ServiceManager starts valroNiaService.exe through the
    /// service host stand-in, whose OnStart runs the whole component chain, the 14 WCF services and the web GUI.
    /// </summary>
    public class StartTests : IDisposable
    {
        private const string ServiceName = "valroNiaService";

        /// <summary>Both port files as they were before the test: the service rewrites them when it moves its port (see Wsdl).</summary>
        private readonly Dictionary<string, byte[]> portFiles = new[] { "BizServerXML", "PreServerXML" }
            .Select(folder => Path.Combine(TestSite.Root, "xml", folder, "Configuration.xml")).ToDictionary(file => file, File.ReadAllBytes);

        /// <summary>Puts the port files back and removes the database the service made here, so the program's own start finds neither.</summary>
        public void Dispose()
        {
            foreach (var file in portFiles)
            {
                File.WriteAllBytes(file.Key, file.Value);
            }
            File.Delete(Path.Combine(TestSite.Root, "bin", "Gaia.sdf"));
        }

        /// <summary>The service moves to the next free port when its configured one is taken, and writes it back.</summary>
        private static string Wsdl
        {
            get
            {
                var config = new System.Xml.XmlDocument();
                config.Load(Path.Combine(TestSite.Root, "xml", "BizServerXML", "Configuration.xml"));
                string port = config.SelectSingleNode("//*[@key='Port']/@value").Value;
                return "http://127.0.0.1:" + port + "/GaiaService/SessionService?wsdl";
            }
        }
        private const string Gui = "http://127.0.0.1:8080/";

        private static int Status(string url)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Timeout = 60000;
            try
            {
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    return (int)response.StatusCode;
                }
            }
            catch (WebException e)
            {
                return e.Response == null ? 0 : (int)((HttpWebResponse)e.Response).StatusCode;
            }
        }

        /// <summary>The service's database (SQLite through the SQL Server Compact stand-in); one value of a query.</summary>
        private static object Scalar(string sql, string key = null)
        {
            using (var connection = new SqlCeConnection("Data Source=" + Path.Combine(TestSite.Root, "bin", "Gaia.sdf")))
            {
                connection.Open();
                DbCommand command = connection.CreateCommand();
                command.CommandText = sql;
                if (key != null)
                {
                    DbParameter parameter = command.CreateParameter();
                    parameter.ParameterName = "@key";
                    parameter.Value = key;
                    command.Parameters.Add(parameter);
                }
                return command.ExecuteScalar();
            }
        }

        [Fact]
        public void ServiceStartsServesPausesContinuesAndStops()
        {
            Assert.NotNull(TestSite.Root);
            Assert.True(ServiceManager.IsServiceExisted(ServiceName));
            // A first start: the service creates its database anew.
            File.Delete(Path.Combine(TestSite.Root, "bin", "Gaia.sdf"));
            string serviceLog = Path.Combine(TestSite.Root, "Log", "Service_Log", "Service_Log.txt");
            long logStart = File.Exists(serviceLog) ? new FileInfo(serviceLog).Length : 0;
            const string countSchedules = "select count(*) from ActionInfo";
            ServiceManager.StartService(ServiceName);
            try
            {
                Assert.Equal(ServiceControllerStatus.Running, ServiceManager.GetSvcStatus(ServiceName));
                Assert.Equal(200, Status(Wsdl));
                Assert.NotEqual(0, Status(Gui));
                string startLog = File.ReadAllText(Path.Combine(TestSite.Root, "Log", "StartLog", "StartLog.txt"));
                Assert.EndsWith("初期化処理成功", startLog.TrimEnd());

                // DBversion of SystemConfig.xml is stored in the settings, the five default schedules are registered,
                // and the printer-list columns are synchronized without error.
                var config = new System.Xml.XmlDocument();
                config.Load(Path.Combine(TestSite.Root, "xml", "SystemConfig.xml"));
                Assert.Equal(config.SelectSingleNode("//Property[@name='DBversion']/@value").Value,
                    Scalar("select SettingValue from SystemSetting where SettingKey = @key", "DBversion"));
                Assert.Equal(5L, Convert.ToInt64(Scalar(countSchedules)));
                using (var log = new FileStream(serviceLog, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    log.Seek(logStart, SeekOrigin.Begin);
                    string started = new StreamReader(log).ReadToEnd();
                    Assert.Contains("Biz Service initialize end.", started);
                    Assert.DoesNotContain("defult schedule Creat Error", started);
                }
                object allPrinters = Scalar("select AllPrinterList_Custom from UserSetting where SettingKey = @key", "1");
                Assert.Contains("<name>IP</name>", Convert.ToString(allPrinters));
                Assert.Equal(allPrinters, Scalar("select PrinterList_Custom from UserSetting where SettingKey = @key", "1"));

                // Pause releases every component (the WCF services close), continue initializes them again. The GUI's
                // request above left its WCF connection on the port: the services come back on it and the GUI, whose
                // clients keep that port, still reaches them.
                Assert.Equal(ServiceControllerStatus.Running, ServiceManager.RestartGaiaService(ServiceName));
                Assert.Equal(ServiceControllerStatus.Running, ServiceManager.GetSvcStatus(ServiceName));
                Assert.Equal(200, Status(Wsdl));
                Assert.Equal(200, Status(Gui));
            }
            finally
            {
                ServiceManager.StopService(ServiceName, "null");
            }
            Assert.Equal(ServiceControllerStatus.Stopped, ServiceManager.GetSvcStatus(ServiceName));
            // The host reports Stopped just before its process ends.
            int gui = Status(Gui);
            for (int i = 0; i < 30 && gui != 0; i++)
            {
                System.Threading.Thread.Sleep(1000);
                gui = Status(Gui);
            }
            Assert.Equal(0, gui);

            // A second start adds no schedules.
            ServiceManager.StartService(ServiceName);
            try
            {
                Assert.Equal(ServiceControllerStatus.Running, ServiceManager.GetSvcStatus(ServiceName));
                Assert.Equal(5L, Convert.ToInt64(Scalar(countSchedules)));
                // The first name "null" skips that service (as UninstallService takes it); the second is still stopped.
                ServiceManager.StopService("null", ServiceName);
                Assert.Equal(ServiceControllerStatus.Stopped, ServiceManager.GetSvcStatus(ServiceName));
            }
            finally
            {
                ServiceManager.StopService(ServiceName, "null");
            }
        }

        private static int Controller(params string[] args)
        {
            var info = new ProcessStartInfo("mono", "ServiceController.exe " + string.Join(" ", args))
            {
                UseShellExecute = false,
                WorkingDirectory = Path.Combine(TestSite.Root, "bin")
            };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process process = Process.Start(info))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        [Fact]
        public void ControllerCommandsWorkThroughTheServiceManager()
        {
            string config = Path.Combine(TestSite.Root, "bin", "valroNiaService.exe.config");
            string original = File.ReadAllText(config);
            string url = Path.Combine(TestSite.Root, "valroNia.url");
            try
            {
                Assert.Equal(0, Controller("updateconfig"));
                Assert.Contains("SSCE:Max Database Size=3584", File.ReadAllText(config));

                // change: stop, convert the database, start the service again through sc, write the GUI shortcut.
                File.Delete(url);
                Assert.Equal(0, Controller("change"));
                Assert.Equal("[InternetShortcut]\r\nURL=http://localhost:8080", File.ReadAllText(url));
                for (int i = 0; i < 180 && ServiceManager.GetSvcStatus(ServiceName) != ServiceControllerStatus.Running; i++)
                {
                    System.Threading.Thread.Sleep(1000);
                }
                Assert.Equal(200, Status(Wsdl));
                Assert.Equal(0, Controller("stop"));
                Assert.Equal(ServiceControllerStatus.Stopped, ServiceManager.GetSvcStatus(ServiceName));
                // uninstallall deletes the database the service ran on, and no other file of that name was made.
                Assert.Equal(0, Controller("uninstallall"));
                Assert.Empty(Directory.GetFiles(Path.Combine(TestSite.Root, "bin"), "*Gaia.sdf*"));

                Assert.Equal(0, Controller("nosuchcommand"));
                Assert.NotEqual(0, Controller());

                // updateconfig keeps an encrypted password encrypted in both entries it writes.
                string password = GaiaServiceController.ServiceController.EncryptedPasswordData("secret");
                File.WriteAllText(config, original.Replace("\"Data Source=Gaia.sdf;\"", "\"Data Source=Gaia.sdf;password=" + password + ";\""));
                Assert.Equal(0, Controller("updateconfig"));
                var written = new System.Xml.XmlDocument();
                written.Load(config);
                foreach (string entry in new[] { "//appSettings/add[@key='connectionString']/@value", "//connectionStrings/add/@connectionString" })
                {
                    Assert.Contains("password=secret;", GaiaServiceController.ServiceController.DecrypedConnectionString(written.SelectSingleNode(entry).Value));
                }
            }
            finally
            {
                ServiceManager.StopService(ServiceName, "null");
                File.WriteAllText(config, original);
            }
        }
    }
}
