// Stand-in for the native plug-in DLL of the second printer family ("FX"), which ComFXManagerImpl
// called through P/Invoke. No printer of that family can be reached from here, so every call fails
// the way the DLL did when it could not connect: it returns 0 (the DLL's failure value) and writes
// nothing. Success is any non-zero value.
using System.Text;

namespace Ralmevex.Valronia.Biz.ComApi
{
    public class PluginAPI
    {
        private const uint FAILED = 0;

        private static readonly object instanceLock = new object();
        private static PluginAPI instance;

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
            }
        }

        public static uint GetJobLog(string address, string logFile) { return FAILED; }

        public static uint RegistPassword(string address, string password) { return FAILED; }

        public static uint AddPin(string address, uint pinId, uint attribute, uint attribute2, string password) { return FAILED; }

        public static uint SetPin(string address, uint pinId, uint attribute, uint attribute2, string password) { return FAILED; }

        public static uint DeletePin(string address, uint pinId, string password) { return FAILED; }

        public static uint DeleteAllPin(string address, string password) { return FAILED; }

        public static uint GetPinAttribute(string address, uint pinId, out uint attribute, out uint attribute2, string password)
        {
            attribute = 0;
            attribute2 = 0;
            return FAILED;
        }

        public static uint GetMaxUserID(string address, out uint maxUser, string password)
        {
            maxUser = 0;
            return FAILED;
        }

        public static uint GetAllPin(string address, out uint[] pinId, string password)
        {
            pinId = new uint[0];
            return FAILED;
        }

        public static uint InfoUserIDAttribute(string address, out uint attribute, out uint attribute2, string password)
        {
            attribute = 0;
            attribute2 = 0;
            return FAILED;
        }

        public static uint SetNamePin(string address, string namePin, string password) { return FAILED; }

        public static uint GetNamePin(string address, StringBuilder namePin, string password) { return FAILED; }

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

        public static uint SupportAccessControl(string address) { return FAILED; }

        public static uint SetDuplexMode(string address, uint value) { return FAILED; }
    }
}
