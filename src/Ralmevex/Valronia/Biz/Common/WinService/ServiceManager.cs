/*
 * Manages Windows services by name: it checks whether they exist, installs them from an assembly
 * file, starts, stops, deletes, and pauses then resumes them, and checks netstat output for a
 * port. UninstallService first calls StopService for both names, then runs the sc tool's delete
 * command for each name that is not the text "null". StartService and StopService look up the
 * service through IsServiceExisted first, but StopService does this only for its first name. The
 * methods are static and share no state; each opens its own ServiceController or child process.
 * Progress goes to two log categories through WriteLog and WriteLog1.
 */
using System;
using System.Collections;
using Ralmevex.Valronia.Biz.SystemMonitor;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Threading;

namespace Ralmevex.Valronia.Biz.Common.WinService
{
    using Log = Ralmevex.Valronia.Biz.SystemMonitor.Log;
    public class ServiceManager
    {
        /// <summary>
        ///     Determine whether the service is exist.
        /// </summary>
        public static bool IsServiceExisted(string serviceName)
        {
            WriteLog("ServiceManager-->IsServiceExisted: ===" + serviceName + "===");
            var services = ServiceController.GetServices();
            // Only ServiceName is compared, not the display name, and both sides are lowercased so
            // that "MySvc" matches "mysvc". When at least one service is installed, a null
            // serviceName throws inside the lambda.
            if (services.Any(service => service.ServiceName.ToLowerInvariant().Equals(serviceName.ToLowerInvariant())))
            {
                WriteLog("ServiceManager-->IsServiceExisted: true===" + serviceName + "===");
                return true;
            }
            WriteLog("ServiceManager-->IsServiceExisted: false===" + serviceName + "===");
            return false;
        }


        /// <summary>
        ///     Install the service.
        /// </summary>
        public static void InstallService(string serviceName, string filePath)
        {
            try
            {
                WriteLog("InstallService:Start");
                WriteLog("serviceName:" + serviceName);
                WriteLog("filePath:" + filePath);
                // The method returns silently, without installing and without an error, when the
                // service is already present or the assembly file is missing.
                if (IsServiceExisted(serviceName) || !File.Exists(filePath)) return;
                WriteLog("IsServiceExisted:" + filePath);
                // UseNewContext gives the install its own context. Install and then Commit run the
                // installers found in the assembly at filePath, each with an empty state
                // dictionary.
                var installer = new AssemblyInstaller
                {
                    UseNewContext = true,
                    Path = filePath
                };
                installer.Install(new Hashtable());
                installer.Commit(new Hashtable());
                installer.Dispose();

                WriteLog("filePatha:" + filePath);
            }
            catch (Exception ex)
            {
                WriteLog("InstallService catch:" + ex.Message);
                // The exception is logged and then rethrown unchanged, so the caller still sees
                // the failure.
                throw;
            }
        }

        /// <summary>
        ///     Uninstall the service.
        /// </summary>
        public static void UninstallService(string serviceName, string svcServiceName)
        {
            // Both services are stopped before either is deleted.
            StopService(serviceName, svcServiceName);
            // The literal "null", in any letter case, means "skip this service". For example,
            // UninstallService("A", "null") stops and deletes only A, while StopService still
            // tries "null" and logs the failure it catches.
            if (!serviceName.ToLowerInvariant().Equals("null"))
            {
                using (var process = new Process())
                {
                    try
                    {
                        // Double quotes are removed from the name before it is wrapped in quotes,
                        // so a name with spaces reaches sc as one argument. For example, My "Svc"
                        // becomes delete "My Svc".
                        process.StartInfo = new ProcessStartInfo("sc", "delete \"" + serviceName.Replace("\"", "") + "\"")
                        {
                            CreateNoWindow = true,
                            UseShellExecute = false,
                            WindowStyle = ProcessWindowStyle.Hidden,
                            RedirectStandardOutput = true
                        };
                        process.Start();
                        // Close does not wait for sc to exit, so the log line below records only
                        // that sc was launched, not that the service was deleted.
                        process.Close();
                        WriteLog(string.Format("ServiceManager-->UninstallService ==={0}===。", serviceName));
                    }
                    catch (Exception)
                    {
                        WriteLog(string.Format("ServiceManager-->UninstallService ===Exception : {0}===.", serviceName));
                        process.Close();
                    }
                }
            }

            if (!svcServiceName.ToLowerInvariant().Equals("null"))
            {
                using (var process = new Process())
                {
                    try
                    {
                        process.StartInfo = new ProcessStartInfo("sc", "delete \"" + svcServiceName.Replace("\"", "") + "\"");
                        process.StartInfo.CreateNoWindow = true;
                        process.StartInfo.UseShellExecute = false;
                        process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                        process.StartInfo.RedirectStandardOutput = true;
                        process.Start();
                        process.Close();
                        WriteLog(string.Format("ServiceManager-->UninstallService ==={0}===。", svcServiceName));
                    }
                    catch
                    {
                        WriteLog(string.Format("ServiceManager-->UninstallService ===Exception : {0}===.",
                            svcServiceName));
                        process.Close();
                    }
                }
            }
        }
        /// <summary>
        /// Reads the status once and releases the handle. Reading Status of a service that does not
        /// exist throws InvalidOperationException, which is not caught here.
        /// </summary>
        public static ServiceControllerStatus GetSvcStatus(string serviceName)
        {
            var httpSvc = new ServiceController(serviceName);
            var serviceStatus = httpSvc.Status;
            httpSvc.Close();
            return serviceStatus;
        }
        /// <summary>
        /// Pauses the service and then continues it. It always returns the status captured before
        /// the pause, not the status at the end.
        /// </summary>
        public static ServiceControllerStatus RestartGaiaService(string serviceName)
        {
            WriteLog1("RestartGaiaService-->RestartGaiaService: Start===>" + serviceName);
            var sc = new ServiceController(serviceName);

            ServiceControllerStatus initStatus = sc.Status;
            WriteLog1("sc.Pause();" + serviceName);
            //暂停
            try
            {
                sc.Pause();
                WriteLog1("sc.Pause();excude....");
            }
            catch
            {
                WriteLog1("sc.Pause();error....");
                // If Pause throws, for example because the service does not accept pause, the
                // method stops here and the service is left as it was.
                return initStatus;
            }
            int flag;

            try
            {
                // There are at most three attempts. Each WaitForStatus call waits up to three
                // minutes and throws on timeout, which sends control to the catch below.
                for (flag = 0; flag < 3; flag++)
                {

                    WriteLog1("sc.WaitForStatus() begin-: " + DateTime.Now.Minute + "/" + DateTime.Now.Second + "/" + DateTime.Now.Millisecond);
                    sc.WaitForStatus(ServiceControllerStatus.Paused, new TimeSpan(0, 3, 0));
                    WriteLog1("sc.WaitForStatus() end---: " + DateTime.Now.Minute + "/" + DateTime.Now.Second + "/" + DateTime.Now.Millisecond);

                    // PausePending is accepted as well as Paused, so Continue can be sent while
                    // the pause is still finishing.
                    if (sc.Status == ServiceControllerStatus.Paused || (sc.Status == ServiceControllerStatus.PausePending))
                    {

                        WriteLog1("Status is :" + sc.Status.ToString());
                        //继续
                        sc.Continue();
                        // 180 seconds is the same three-minute limit used for the pause.
                        sc.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 180));
                        WriteLog1("Status is :" + sc.Status.ToString());
                        break;
                    }
                    else
                    {
                        // Waits three seconds before the next attempt. After three failed attempts
                        // the loop ends without ever calling Continue.
                        Thread.Sleep(3000);
                        WriteLog1("Status is " + sc.Status.ToString() + " thread.Sleep(3000)....flag i = " + flag);
                    }
                }

                // This line is logged whether or not a pause was reached.
                WriteLog1("sc.Continue();compled....");
               
            }
            catch
            {
                WriteLog1("sc.Continue();error....");
                return initStatus;
            }

            return initStatus;
        }
        /// <summary>
        ///     Start the service.
        /// </summary>
        public static void StartService(string serviceName)
        {
            WriteLog("ServiceManager-->StartService: Start===>" + serviceName);
            // A service that is not installed is a no-op.
            if (!IsServiceExisted(serviceName)) return;

            var sc = new ServiceController(serviceName);
            try
            {
                // Only a stopped or stopping service is started. Running or paused services are
                // left as they are.
                if (sc.Status == ServiceControllerStatus.Stopped ||
                    sc.Status == ServiceControllerStatus.StopPending)
                {
                    sc.Start();
                    // A timeout after 180 seconds throws TimeoutException, which is logged below.
                    sc.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 180));
                }
                WriteLog("ServiceManager-->StartService: ===Status : " + sc.Status + "===。");
                sc.Close();
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so callers cannot tell whether the start
                // succeeded.
                WriteLog("ServiceManager-->StartService: " + serviceName + "==>Start exception:" + ex.Message);
                sc.Close();
            }
            WriteLog("ServiceManager-->StartService: ===End===。");
        }

        /// <summary>
        ///     Stop the service.
        /// </summary>
        public static void StopService(string serviceName, string svcServiceName)
        {
            WriteLog("ServiceManager::StopService==>" + serviceName + " begin.");
            // If the first service does not exist, it is skipped and the second service is still
            // stopped.
            if (IsServiceExisted(serviceName))
            {
                var sc = new ServiceController(serviceName);
                try
                {
                    // Only Running or StartPending services are stopped. A paused service is left
                    // paused.
                    if (sc.Status == ServiceControllerStatus.StartPending ||
                        sc.Status == ServiceControllerStatus.Running)
                    {
                        sc.Stop();
                        // The stop wait is 60 seconds, shorter than the 180 seconds StartService
                        // allows. A timeout is caught and logged.
                        sc.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 60));
                    }
                    sc.Close();
                    WriteLog("ServiceManager-->StopService: ===Status : " + sc.Status + "===。");
                }
                catch (Exception ex)
                {
                    WriteLog("ServiceManager-->StopService: " + serviceName + "==>Start exception:" + ex.Message);
                    sc.Close();
                }
            }
            WriteLog("ServiceManager::StopService==>" + serviceName + " end.");

            WriteLog("ServiceManager::StopService==>" + svcServiceName + " begin.");

            // Unlike the first name, this one is not checked for existence. For a missing service,
            // reading Status throws InvalidOperationException, and the catch below logs it.
            var svcSC = new ServiceController(svcServiceName);
            try
            {
                if (svcSC.Status == ServiceControllerStatus.StartPending ||
                    svcSC.Status == ServiceControllerStatus.Running)
                {
                    svcSC.Stop();
                    svcSC.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 60));
                }
                svcSC.Close();
                WriteLog(string.Format("ServiceManager-->StopService: ===Status : {0}===。",
                    (svcSC.Status).ToString()));
            }
            catch (Exception ex)
            {
                WriteLog("ServiceManager-->StopService: " + svcServiceName + "==>Start exception:" + ex.Message);
                svcSC.Close();
            }

            WriteLog("ServiceManager::StopService==>" + svcServiceName + " end.");
        }

        /// <summary>
        ///     Check the port is occupy or not.
        /// </summary>
        /// <returns>true, exist while false, not exist.</returns>
        public static bool CheckPort(string portNum)
        {
            var myProcess = new Process
            {
                StartInfo = new ProcessStartInfo("netstat", "-a")
                {
                    CreateNoWindow = true,
                    UseShellExecute = false,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    RedirectStandardOutput = true
                }
            };
            myProcess.Start();
            // ReadToEnd blocks until netstat closes its output, so the whole listing is read
            // before the search.
            var strResult = myProcess.StandardOutput.ReadToEnd();
            // The needle is the lowercased machine name, a colon and the trimmed port. For
            // example, machine HOST01 and port " 8080 " give "host01:8080". The ordinal search
            // only matches lines where netstat prints the local name in lowercase.
            return (strResult.IndexOf(Environment.MachineName.ToLowerInvariant() + ":" + portNum.Trim(),
                StringComparison.Ordinal) < 0);
        }

        /// <summary>
        /// Used by every method except RestartGaiaService and writes to the "Service_Log" category.
        /// </summary>
        public static void WriteLog(string log)
        {
            Log.WriteLog2Level("Service_Log", "", log);
        }
        /// <summary>
        /// Used only by RestartGaiaService, so restart traces go to the separate
        /// "RestartService_Log" category.
        /// </summary>
        public static void WriteLog1(string log)
        {
            Log.WriteLog("RestartService_Log", "", log);
        }
    }
}
