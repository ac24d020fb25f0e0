/*
 * Hands out SNMP senders from one lazily created shared instance. Each factory call rejects a null
 * or empty address with GaiaException and otherwise builds a new sender, managed UDP or legacy,
 * that the caller owns.
 */
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.ComApi
{
    /// <summary>
    /// SNMP送信オブジェクトを作成するクラス
    /// </summary>
    public class ComSnmpManagerImpl : IComSnmpManager
    {
        private static readonly object instanceLock = new object();

        private static ComSnmpManagerImpl instance;

        private ComSnmpManagerImpl()
        {
        }

        public static ComSnmpManagerImpl GetInstance()
        {
            if (instance == null)
            {
                lock (instanceLock)
                {
                    // This second check inside the lock stops two threads that both saw null from
                    // each creating an instance.
                    if (instance == null)
                    {
                        instance = new ComSnmpManagerImpl();
                    }
                }
            }
            return instance;
        }

        public static void Release()
        {
            // Callers that hold the old instance keep it, and the next GetInstance builds a new
            // one.
            instance = null;
        }

        /// <summary>
        /// A new managed sender for each call; the caller opens and closes it.
        /// </summary>
        public IComSnmpSender GetSnmpSender(string ip)
        {
            if (string.IsNullOrEmpty(ip))
            {
                throw new GaiaException("IPAddress is null",
                        GaiaError.INT_ILLEGALPARM,
                        GaiaLevel.CONST_INT_SYSERRORLEVELFATAL);
            }
            // The constructor already reads and parses the SNMP settings, so bad settings throw
            // here, while a non-IP address only shows up later as false from Open.
            return new ComSnmpEntity(ip);
        }

        /// <summary>
        /// A new sender over the NetworkAPI SNMP port, which reports a NOSUCHNAME reply as
        /// "ERRSNMP_NOTSUPPORT".
        /// </summary>
        public IComSnmpSender GetLegacySender(string ip)
        {
            if (string.IsNullOrEmpty(ip))
            {
                throw new GaiaException("IPAddress is null",
                        GaiaError.INT_ILLEGALPARM,
                        GaiaLevel.CONST_INT_SYSERRORLEVELFATAL);
            }
            return new ComSnmpLegacyEntity(ip);
        }
    }
}
