// Stand-in for System.ServiceProcess.ServiceController (the Windows service control manager's client), which
// throws NotImplementedException on Mono. It controls the services that the service host stand-in
// (stubs/host, GaiaServiceHost.exe) runs: a service is installed when its exe lies in this program's bin folder,
// running while the host's <name>.pid names a live process, and in the state the host writes to <name>.state.
// Start runs the host through the sc stand-in beside it; stop, pause and continue send it SIGTERM, SIGUSR1 and SIGUSR2.
// It shadows the framework's class inside the WinService ServiceManager, which imports this namespace.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Threading;

namespace Ralmevex.Valronia.Biz.Common.WinService
{
    public class ServiceController : IDisposable
    {
        private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;

        public ServiceController(string name)
        {
            ServiceName = name;
        }

        public string ServiceName { get; private set; }

        public static ServiceController[] GetServices()
        {
            return Directory.GetFiles(Bin, "*.exe")
                .Where(exe => !Path.GetFileName(exe).Equals("GaiaServiceHost.exe"))
                .Select(exe => new ServiceController(Path.GetFileNameWithoutExtension(exe)))
                .ToArray();
        }

        public ServiceControllerStatus Status
        {
            get
            {
                int pid;
                string pidPath = Path.Combine(Bin, ServiceName + ".pid");
                string statePath = Path.Combine(Bin, ServiceName + ".state");
                ServiceControllerStatus status;
                if (!File.Exists(pidPath) || !int.TryParse(File.ReadAllText(pidPath).Trim(), out pid) || !IsAlive(pid)
                    || !File.Exists(statePath) || !System.Enum.TryParse(File.ReadAllText(statePath).Trim(), out status))
                {
                    return ServiceControllerStatus.Stopped;
                }
                return status;
            }
        }

        public void Start()
        {
            // Through sc start, which runs the host in the background with its output to /dev/null: a service holds
            // none of its caller's console.
            using (Process sc = Process.Start(new ProcessStartInfo(Path.Combine(Bin, "sc"), "start " + ServiceName) { UseShellExecute = false }))
            {
                sc.WaitForExit();
            }
        }

        public void Stop()
        {
            Signal("TERM");
        }

        public void Pause()
        {
            Signal("USR1");
        }

        public void Continue()
        {
            Signal("USR2");
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            DateTime end = DateTime.Now + timeout;
            while (Status != desiredStatus)
            {
                if (DateTime.Now > end)
                {
                    throw new System.ServiceProcess.TimeoutException(ServiceName + " did not reach " + desiredStatus);
                }
                Thread.Sleep(250);
            }
        }

        public void Close()
        {
        }

        public void Dispose()
        {
        }

        private void Signal(string signal)
        {
            string pidPath = Path.Combine(Bin, ServiceName + ".pid");
            if (Status == ServiceControllerStatus.Stopped)
            {
                throw new InvalidOperationException(ServiceName + " is not running");
            }
            using (Process kill = Process.Start(new ProcessStartInfo("kill", "-" + signal + " " + File.ReadAllText(pidPath).Trim()) { UseShellExecute = false }))
            {
                kill.WaitForExit();
            }
        }

        private static bool IsAlive(int pid)
        {
            return Directory.Exists("/proc/" + pid);
        }
    }
}
