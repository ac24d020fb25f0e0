// Stand-in for the native plug-in DLL of the second printer family ("FX"), which ComFXManagerImpl
// called through P/Invoke (0 = failure with the JA_* code as the thread's last Win32 error, else
// success). Its PIN calls are JAAccessControl (the managed half of that plug-in), which talks
// SOAP to the device's OutputManagementService at http://IP:port/ (port: system setting "JAPort", 8081
// as SystemSettingDefault.xml ships it and when unset) as the device administrator, with the password
// the caller passes. Access control is supported where the device's JA service takes a
// connection. The job-log and duplex calls have no managed half: they fail as the DLL did without a
// connection.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Ralmevex.Valronia.Biz.Common.Setting;

namespace Ralmevex.Valronia.Biz.ComApi
{
    public class PluginAPI
    {
        private const uint FAILED = 0;
        private const uint SUCCEEDED = 1;
        private const string JAPORT = "JAPort";
        private const string LOGINNAME = "admin";

        // JA_* codes of ComFXManagerImpl, one per exception of JAAccessControl.
        private static readonly Dictionary<Type, uint> errorCodes = new Dictionary<Type, uint>
        {
            { typeof(JAAlreadyRegistException), 0x20000200 }, { typeof(JABadParameterException), 0x20000202 },
            { typeof(JAConnectErrorException), 0x20000205 }, { typeof(JANotRegistException), 0x2000020C },
            { typeof(JAServerAuthException), 0x20000212 }, { typeof(JACustomRoleException), 0x20000213 },
            { typeof(JANoSupportACLException), 0x20000215 }, { typeof(JAIncorrectPWDException), 0x20000216 },
            { typeof(JALoginFailedException), 0x00040102 }, { typeof(JALimitReachedException), 0x00040103 },
            { typeof(JADeviceBusyException), 0x00040104 }, { typeof(JAInternalErrorException), 0x0004010A }
        };
        private const uint JA_CONNECTERR = 0x20000205;
        private const uint JA_INTERNALERR = 0x0004010A;

        private static readonly object instanceLock = new object();
        private static PluginAPI instance;
        private static readonly Dictionary<string, JAAccessControl> devices = new Dictionary<string, JAAccessControl>();

        [DllImport("kernel32.dll", EntryPoint = "SetLastError")]
        private static extern void Win32SetLastError(uint code);

        [DllImport("libc", EntryPoint = "__errno_location")]
        private static extern IntPtr ErrnoLocation();

        [DllImport("libc", EntryPoint = "getpid", SetLastError = true)]
        private static extern int GetPid();

        public static PluginAPI GetInstance()
        {
            lock (instanceLock)
            {
                return instance ?? (instance = new PluginAPI());
            }
        }

        public void Init()
        {
        }

        public static void Release()
        {
            lock (instanceLock)
            {
                instance = null;
                foreach (JAAccessControl ja in devices.Values)
                {
                    Close(ja);
                }
                devices.Clear();
            }
        }

        /// <summary>Ends the device session; a device that no longer answers has none to end.</summary>
        private static void Close(JAAccessControl ja)
        {
            try
            {
                ja.Dispose();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sets the thread's last Win32 error as the DLL did. Off Windows the runtime takes it from errno after a call
        /// marked SetLastError, so errno is written and a call that leaves errno alone is made.
        /// </summary>
        private static void SetLastError(uint code)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                Win32SetLastError(code);
                return;
            }
            Marshal.WriteInt32(ErrnoLocation(), unchecked((int)code));
            GetPid();
        }

        /// <summary>
        /// Runs one call on the JAAccessControl of the device at address and turns its exceptions into the DLL's
        /// result. As in the DLL, one JAAccessControl (its device session and role cache) serves every call to a device
        /// with the same password, until the connection fails or Release.
        /// </summary>
        private static uint Call(string address, string password, Action<JAAccessControl> call)
        {
            uint code;
            string port = Port();
            string key = address + "\n" + port + "\n" + password;
            JAAccessControl ja;
            lock (instanceLock)
            {
                if (!devices.TryGetValue(key, out ja))
                {
                    ja = devices[key] = new JAAccessControl(address, port, LOGINNAME, password);
                }
            }
            try
            {
                lock (ja)
                {
                    call(ja);
                }
                return SUCCEEDED;
            }
            catch (Exception e)
            {
                if (!errorCodes.TryGetValue(e.GetType(), out code))
                {
                    code = e is System.ServiceModel.CommunicationException && !(e is System.ServiceModel.FaultException) ? JA_CONNECTERR : JA_INTERNALERR;
                }
                if (code == JA_CONNECTERR || code == 0x00040102)
                {
                    lock (instanceLock)
                    {
                        devices.Remove(key);
                    }
                    Close(ja);
                }
            }
            SetLastError(code);
            return FAILED;
        }

        private static string Port()
        {
            string port = SettingFactory.GetInstance().GetComponent().GetSystemSetting(JAPORT);
            return string.IsNullOrEmpty(port) ? "8081" : port;
        }

        public static uint GetJobLog(string address, string logFile) { return FAILED; }

        /// <summary>The administrator password is checked by logging in to the device with it.</summary>
        public static uint RegistPassword(string address, string password)
        {
            return Call(address, password, ja => ja.GetModelName());
        }

        public static uint AddPin(string address, uint pinId, uint attribute, uint attribute2, string password)
        {
            return Call(address, password, ja => ja.RegistUserID((int)pinId, (int)attribute));
        }

        public static uint SetPin(string address, uint pinId, uint attribute, uint attribute2, string password)
        {
            return Call(address, password, ja => ja.SetUserIDAttribute((int)pinId, (int)attribute));
        }

        public static uint DeletePin(string address, uint pinId, string password)
        {
            return Call(address, password, ja => ja.DeleteUserID((int)pinId));
        }

        public static uint DeleteAllPin(string address, string password)
        {
            return Call(address, password, ja => ja.DeleteAllUserID());
        }

        public static uint GetPinAttribute(string address, uint pinId, out uint attribute, out uint attribute2, string password)
        {
            int value = 0;
            uint result = Call(address, password, ja => ja.GetUserIDAttribute((int)pinId, ref value));
            attribute = (uint)value;
            attribute2 = 0;
            return result;
        }

        public static uint GetMaxUserID(string address, out uint maxUser, string password)
        {
            int value = 0;
            uint result = Call(address, password, ja => ja.InfoMaxUserID(ref value, false));
            maxUser = (uint)value;
            return result;
        }

        public static uint GetAllPin(string address, out uint[] pinId, string password)
        {
            int[] pins = null;
            int size = 0;
            uint result = Call(address, password, ja =>
            {
                ja.InfoUserID(ref pins, ref size);
                pins = new int[size];
                ja.InfoUserID(ref pins, ref size);
            });
            pinId = Array.ConvertAll(pins ?? new int[0], p => (uint)p);
            return result;
        }

        public static uint InfoUserIDAttribute(string address, out uint attribute, out uint attribute2, string password)
        {
            int value = 0;
            uint result = Call(address, password, ja => ja.InfoUserIDAttribute(ref value));
            attribute = (uint)value;
            attribute2 = 0;
            return result;
        }

        /// <summary>namePin: "name\tPIN\r\n" per user, then '\0'.</summary>
        public static uint SetNamePin(string address, string namePin, string password)
        {
            var users = new List<JAUserInfo>();
            foreach (string line in namePin.TrimEnd('\0').Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] pair = line.Split('\t');
                users.Add(new JAUserInfo { UserName = pair[0], PIN = pair.Length > 1 ? pair[1] : string.Empty });
            }
            return Call(address, password, ja => ja.SetUserIDUserName(users.ToArray()));
        }

        /// <summary>Writes "name\tPIN\r\n" per PIN user into namePin, whose capacity is the buffer size.</summary>
        public static uint GetNamePin(string address, StringBuilder namePin, string password)
        {
            JAUserInfo[] users = null;
            int size = namePin.Capacity;
            uint result = Call(address, password, ja =>
            {
                ja.GetUserIDUserName(ref users, ref size);
                if (users == null)
                {
                    throw new JABadParameterException();
                }
            });
            foreach (JAUserInfo user in users ?? new JAUserInfo[0])
            {
                namePin.Append(user.UserName).Append('\t').Append(user.PIN).Append("\r\n");
            }
            return result;
        }

        public static uint StartJobLog(string address) { return FAILED; }

        public static uint EndJobLog(string address) { return FAILED; }

        public static uint InfoJobLog(string address, out uint start)
        {
            start = 0;
            return FAILED;
        }

        public static uint GetJobLogVersion(string address, out uint jobLogVersion)
        {
            jobLogVersion = 0;
            return FAILED;
        }

        /// <summary>Needs no password: a device whose JA service does not take a connection is the connect error.</summary>
        public static uint SupportAccessControl(string address)
        {
            try
            {
                using (new System.Net.Sockets.TcpClient(address, int.Parse(Port())))
                {
                    return SUCCEEDED;
                }
            }
            catch (System.Net.Sockets.SocketException)
            {
                SetLastError(JA_CONNECTERR);
                return FAILED;
            }
        }

        public static uint SetDuplexMode(string address, uint value) { return FAILED; }
    }
}
