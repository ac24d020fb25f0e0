// Stand-in for the Windows service control manager, which Linux does not have: it hosts one service exe the way
// the manager would. It runs the exe in an application domain whose base is the exe's folder with the trailing
// separator that the code relies on and whose configuration file is the exe's own .config, lets the exe's Main
// call ServiceBase.Run, and then starts the services it hands over. SIGTERM and SIGINT stop them, SIGUSR1 pauses,
// SIGUSR2 continues. It keeps <name>.pid and <name>.state beside the exe for the ServiceController stand-in.
// Usage: mono GaiaServiceHost.exe [path/to/service.exe]   (default: valroNiaService.exe beside this host)
using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using Mono.Unix;
using Mono.Unix.Native;

namespace GaiaServiceHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string exe = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "valroNiaService.exe"));
            string bin = Path.GetDirectoryName(exe) + Path.DirectorySeparatorChar;
            string name = Path.GetFileNameWithoutExtension(exe);
            var state = new StateFile(bin, name);
            File.WriteAllText(state.PidPath, Syscall.getpid().ToString());
            state.Write(ServiceControllerStatus.StartPending);

            var setup = new AppDomainSetup { ApplicationBase = bin, ConfigurationFile = exe + ".config" };
            AppDomain domain = AppDomain.CreateDomain(name, null, setup);
            var agent = (Agent)domain.CreateInstanceFromAndUnwrap(typeof(Agent).Assembly.Location, typeof(Agent).FullName);
            try
            {
                agent.Run(exe, new string[0]);
                state.Write(ServiceControllerStatus.Running);
                KeyValueConfigurationElement port = ConfigurationManager.OpenExeConfiguration(exe).AppSettings.Settings["EWSPort"];
                Console.WriteLine(name + " is running" + (port != null ? ", web GUI at http://127.0.0.1:" + port.Value + "/" : string.Empty) + ". Ctrl-C stops it.");
                var signals = new[] { new UnixSignal(Signum.SIGTERM), new UnixSignal(Signum.SIGINT), new UnixSignal(Signum.SIGUSR1), new UnixSignal(Signum.SIGUSR2) };
                while (true)
                {
                    int index = UnixSignal.WaitAny(signals);
                    signals[index].Reset();
                    if (index < 2)
                    {
                        state.Write(ServiceControllerStatus.StopPending);
                        agent.Stop();
                        break;
                    }
                    state.Write(index == 2 ? ServiceControllerStatus.PausePending : ServiceControllerStatus.ContinuePending);
                    if (index == 2)
                    {
                        agent.Pause();
                    }
                    else
                    {
                        agent.Continue();
                    }
                    state.Write(index == 2 ? ServiceControllerStatus.Paused : ServiceControllerStatus.Running);
                }
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                Environment.ExitCode = 1;
                return 1;
            }
            finally
            {
                state.Delete();
                // The service's own threads (timers, WCF, listeners) would keep the process alive.
                Environment.Exit(Environment.ExitCode);
            }
        }
    }

    /// <summary>The files through which the ServiceController stand-in sees the host.</summary>
    public class StateFile
    {
        public StateFile(string bin, string name)
        {
            PidPath = Path.Combine(bin, name + ".pid");
            StatePath = Path.Combine(bin, name + ".state");
        }

        public string PidPath { get; private set; }

        public string StatePath { get; private set; }

        public void Write(ServiceControllerStatus status)
        {
            // Renamed into place, so a reader never sees the file half written.
            File.WriteAllText(StatePath + ".new", status.ToString());
            Syscall.rename(StatePath + ".new", StatePath);
        }

        public void Delete()
        {
            File.Delete(PidPath);
            File.Delete(StatePath);
        }
    }

    /// <summary>Runs in the service's domain: receives the services from ServiceBase.Run and calls their handlers.</summary>
    public class Agent : MarshalByRefObject
    {
        private const BindingFlags Handler = BindingFlags.Instance | BindingFlags.NonPublic;
        private ServiceBase[] _services = new ServiceBase[0];

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Run(string exe, string[] args)
        {
            // Mono's ServiceBase.Run hands the services to this callback when it is set.
            FieldInfo field = typeof(ServiceBase).GetField("RunService", BindingFlags.Static | BindingFlags.NonPublic);
            field.SetValue(null, Delegate.CreateDelegate(field.FieldType, this, typeof(Agent).GetMethod("Receive")));
            AppDomain.CurrentDomain.ExecuteAssembly(exe, args);
            foreach (ServiceBase service in _services)
            {
                Call(service, "OnStart", new object[] { args });
            }
        }

        public void Receive(ServiceBase[] services)
        {
            _services = services;
        }

        public void Stop()
        {
            foreach (ServiceBase service in _services)
            {
                Call(service, "OnStop");
            }
        }

        public void Pause()
        {
            foreach (ServiceBase service in _services)
            {
                Call(service, "OnPause");
            }
        }

        public void Continue()
        {
            foreach (ServiceBase service in _services)
            {
                Call(service, "OnContinue");
            }
        }

        private static void Call(ServiceBase service, string handler, object[] args = null)
        {
            try
            {
                typeof(ServiceBase).GetMethod(handler, Handler).Invoke(service, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(service.ServiceName + " " + handler + ": " + e.InnerException);
            }
        }
    }
}
