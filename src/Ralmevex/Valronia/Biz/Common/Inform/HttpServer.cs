/*
 * Holds the HTTP reporting settings as one lazily created, process-wide instance: an ID, two
 * destinations, port, SSL flag, proxy host, port and credentials, timeout and retry. The private
 * constructor calls InitializeInstance, which reads each key through InformDataBaseAccesser and
 * fills in defaults when a value is absent. It then selects the error-log destination as the
 * current one. Callers change values through the properties and persist them with Save. getDBInfo
 * reloads from the store. Dispose drops the static instance, so the next GetInstance rebuilds it
 * from the store.
 */
namespace Ralmevex.Valronia.Biz.Common.Inform
{
    using System.Globalization;
    using Ralmevex.Valronia.Biz.Inform;
    using System.Runtime.Serialization;
    using Ralmevex.Valronia.Biz.Common.SystemMonitor;

    /// <summary>
    /// Data-contract serialization carries only the DataMember fields, including the private
    /// selected destination; the static singleton fields are not part of it.
    /// </summary>
    [DataContract]
    public class HttpServer
    {
        /// <summary>
        /// Guards only the first creation in GetInstance; Save locks on the instance instead.
        /// </summary>
        private static volatile object _lockObj = new object();

        /// <summary>
        /// The currently selected destination. InitializeInstance sets it to the error-log
        /// destination, and SetDestinationType overwrites it with a copy of one of the two
        /// destination strings.
        /// </summary>
        [DataMember]
        private string _destination;

        /// <summary>
        /// Volatile so the unlocked null check in GetInstance reads the latest published reference.
        /// </summary>
        private static volatile HttpServer _instance;

        [DataMember]
        private string _httpId;
        [DataMember]
        private string _httpAmountReportDestination;
        [DataMember]
        private string _httpErrorLogDestination;
        [DataMember]
        private int _httpPort;
        [DataMember]
        private bool _httpSslSupport;
        [DataMember]
        private string _httpProxyServer;
        [DataMember]
        private int _httpProxyServerPort;
        [DataMember]
        private string _httpProxyUserName;
        [DataMember]
        private string _httpProxyPassword;
        [DataMember]
        private int _httpConnectionTimeout;
        [DataMember]
        private int _httpConnectionRetry;

        /// <summary>
        /// Private so that instances come only from GetInstance; construction reads the settings
        /// store at once.
        /// </summary>
        private HttpServer()
        {
            InitializeInstance();
        }

        public void InitializeInstance()
        {
            InformDataBaseAccesser accessor = InformDataBaseAccesser.GetInstance();

            _httpId = accessor.GetInformSetting(InformSettingKey.HttpId.ToString()) ?? string.Empty;
            _httpAmountReportDestination = accessor.GetInformSetting(InformSettingKey.HttpAmountReportDestination.ToString()) ?? string.Empty;
            _httpErrorLogDestination = accessor.GetInformSetting(InformSettingKey.HttpErrorLogDestination.ToString()) ?? string.Empty;

            // default :80
            int port = 80;
            // The default survives only a null or empty setting. TryParse writes 0 on bad text, so
            // "8080" gives 8080 but "abc" gives 0, not 80.
            string setting = accessor.GetInformSetting(InformSettingKey.HttpPort.ToString());
            if (!string.IsNullOrEmpty(setting))
            {
                int.TryParse(setting, out port);
            }
            _httpPort = port;

            // default :false
            bool isEnableSSL = false;
            // bool.TryParse ignores case, so the "True" or "False" that Save writes reads back
            // correctly; any other non-empty text yields false.
            setting = accessor.GetInformSetting(InformSettingKey.HttpSSLSupport.ToString());
            if (!string.IsNullOrEmpty(setting))
            {
                bool.TryParse(setting, out isEnableSSL);
            }
            _httpSslSupport = isEnableSSL;

            _httpProxyServer = accessor.GetInformSetting(InformSettingKey.HttpProxyServer.ToString()) ?? string.Empty;

            // default :0
            int proxyPort = 0;
            // As with the port, unparseable text leaves 0 here, which here equals the default.
            setting = accessor.GetInformSetting(InformSettingKey.HttpProxyServerPort.ToString());
            if (!string.IsNullOrEmpty(setting))
            {
                int.TryParse(setting, out proxyPort);
            }
            _httpProxyServerPort = proxyPort;

            _httpProxyUserName = accessor.GetInformSetting(InformSettingKey.HttpProxyUserName.ToString()) ?? string.Empty;
            _httpProxyPassword = accessor.GetInformSetting(InformSettingKey.HttpProxyPassword.ToString()) ?? string.Empty;

            // default :1
            int connectionRetry = 1;
            // A present but non-numeric retry value becomes 0 rather than 1.
            setting = accessor.GetInformSetting(InformSettingKey.HttpConnectionRetry.ToString());
            if (!string.IsNullOrEmpty(setting))
            {
                int.TryParse(setting, out connectionRetry);
            }
            _httpConnectionRetry = connectionRetry;

            // default :10
            int connectionTimeout = 10;
            // A present but non-numeric timeout value becomes 0 rather than 10.
            setting = accessor.GetInformSetting(InformSettingKey.HttpConnectionTimeout.ToString());
            if (!string.IsNullOrEmpty(setting))
            {
                int.TryParse(setting, out connectionTimeout);
            }
            _httpConnectionTimeout = connectionTimeout;

            // A fresh instance targets error logs until SetDestinationType is called.
            _destination = _httpErrorLogDestination;
        }

        /// <summary>
        /// Copies the chosen destination string into _destination. Any value other than ErrorLog,
        /// including an undefined one cast to the enum, selects the amount report destination.
        /// </summary>
        public void SetDestinationType(HttpDestinationType type)
        {
            switch (type)
            {
                case HttpDestinationType.Amount:
                    _destination = _httpAmountReportDestination;
                    break;
                case HttpDestinationType.ErrorLog:
                    _destination = _httpErrorLogDestination;
                    break;
                default:
                    _destination = _httpAmountReportDestination;
                    break;
            }
        }

        /// <summary>
        /// Setters change only this in-memory instance; nothing reaches the store until Save runs.
        /// </summary>
        public string HttpId { get { return _httpId; } set { _httpId = value; } }
        public string HttpAmountReportDestination { get { return _httpAmountReportDestination; } set { _httpAmountReportDestination = value; } }
        public string HttpErrorLogDestination { get { return _httpErrorLogDestination; } set { _httpErrorLogDestination = value; } }
        public int HttpPort { get { return _httpPort; } set { _httpPort = value; } }
        public bool HttpSSLSupport { get { return _httpSslSupport; } set { _httpSslSupport = value; } }
        public string HttpProxyServer { get { return _httpProxyServer; } set { _httpProxyServer = value; } }
        public int HttpProxyServerPort { get { return _httpProxyServerPort; } set { _httpProxyServerPort = value; } }
        public string HttpProxyUserName { get { return _httpProxyUserName; } set { _httpProxyUserName = value; } }
        public string HttpProxyPassword { get { return _httpProxyPassword; } set { _httpProxyPassword = value; } }
        public int HttpConnectionTimeout { get { return _httpConnectionTimeout; } set { _httpConnectionTimeout = value; } }
        public int HttpConnectionRetry { get { return _httpConnectionRetry; } set { _httpConnectionRetry = value; } }

        /// <summary>
        /// Double-checked locking: the lock is taken only while no instance exists, and the second
        /// check stops two racing threads from both constructing one.
        /// </summary>
        public static HttpServer GetInstance()
        {
            if (_instance == null)
            {
                lock (_lockObj)
                {
                    if (_instance == null)
                    {
                        _instance = new HttpServer();
                    }
                }
            }

            return _instance;
        }

        /// <summary>
        /// Repeats the reads and defaults of InitializeInstance but leaves _destination alone. If
        /// the store now holds "Y" where the selected destination was "X", _destination still holds
        /// "X" until SetDestinationType runs again.
        /// </summary>
        public void getDBInfo()
        {
            InformDataBaseAccesser accessor = InformDataBaseAccesser.GetInstance();

            _httpId = accessor.GetInformSetting(InformSettingKey.HttpId.ToString()) ?? string.Empty;
            _httpAmountReportDestination = accessor.GetInformSetting(InformSettingKey.HttpAmountReportDestination.ToString()) ?? string.Empty;
            _httpErrorLogDestination = accessor.GetInformSetting(InformSettingKey.HttpErrorLogDestination.ToString()) ?? string.Empty;

            // default :80
            int port = 80;
            string setting = accessor.GetInformSetting(InformSettingKey.HttpPort.ToString());
            if (!string.IsNullOrEmpty(setting))
            {
                int.TryParse(setting, out port);
            }
            _httpPort = port;

            // default :false
            bool isEnableSSL = false;
            setting = accessor.GetInformSetting(InformSettingKey.HttpSSLSupport.ToString());
            if (!string.IsNullOrEmpty(setting))
            {
                bool.TryParse(setting, out isEnableSSL);
            }
            _httpSslSupport = isEnableSSL;

            _httpProxyServer = accessor.GetInformSetting(InformSettingKey.HttpProxyServer.ToString()) ?? string.Empty;

            // default :0
            int proxyPort = 0;
            setting = accessor.GetInformSetting(InformSettingKey.HttpProxyServerPort.ToString());
            if (!string.IsNullOrEmpty(setting))
            {
                int.TryParse(setting, out proxyPort);
            }
            _httpProxyServerPort = proxyPort;

            _httpProxyUserName = accessor.GetInformSetting(InformSettingKey.HttpProxyUserName.ToString()) ?? string.Empty;
            _httpProxyPassword = accessor.GetInformSetting(InformSettingKey.HttpProxyPassword.ToString()) ?? string.Empty;

            // default :1
            int connectionRetry = 1;
            setting = accessor.GetInformSetting(InformSettingKey.HttpConnectionRetry.ToString());
            if (!string.IsNullOrEmpty(setting))
            {
                int.TryParse(setting, out connectionRetry);
            }
            _httpConnectionRetry = connectionRetry;

            // default :10
            int connectionTimeout = 10;
            setting = accessor.GetInformSetting(InformSettingKey.HttpConnectionTimeout.ToString());
            if (!string.IsNullOrEmpty(setting))
            {
                int.TryParse(setting, out connectionTimeout);
            }
            _httpConnectionTimeout = connectionTimeout;
        }

        /// <summary>
        /// Clears only the static reference; callers still holding this object keep its values. The
        /// next GetInstance constructs a new instance, reloading from the store.
        /// </summary>
        public void Dispose()
        {
            _instance = null;
        }

        /// <summary>
        /// lock(this) serializes concurrent Save calls on the same instance but does not block the
        /// property setters. Numbers are written in invariant culture, and null strings are written
        /// as empty strings.
        /// </summary>
        public void Save()
        {
            lock (this)
            {
                // Any failure from the settings store is replaced by a GaiaException with
                // SAVE_ERROR at Error level; the original exception is not attached.
                try
                {
                    // DB Save
                    InformDataBaseAccesser dao = InformDataBaseAccesser.GetInstance();
                    dao.SetInformSetting(InformSettingKey.HttpAmountReportDestination.ToString(), _httpAmountReportDestination);
                    dao.SetInformSetting(InformSettingKey.HttpErrorLogDestination.ToString(), _httpErrorLogDestination);
                    dao.SetInformSetting(InformSettingKey.HttpId.ToString(), _httpId);
                    dao.SetInformSetting(InformSettingKey.HttpPort.ToString(), _httpPort.ToString(CultureInfo.InvariantCulture));
                    dao.SetInformSetting(InformSettingKey.HttpConnectionRetry.ToString(), _httpConnectionRetry.ToString(CultureInfo.InvariantCulture));
                    dao.SetInformSetting(InformSettingKey.HttpSSLSupport.ToString(), _httpSslSupport.ToString());
                    dao.SetInformSetting(InformSettingKey.HttpConnectionTimeout.ToString(), _httpConnectionTimeout.ToString(CultureInfo.InvariantCulture));
                    dao.SetInformSetting(InformSettingKey.HttpProxyServer.ToString(), _httpProxyServer ?? string.Empty);
                    dao.SetInformSetting(InformSettingKey.HttpProxyServerPort.ToString(), _httpProxyServerPort.ToString(CultureInfo.InvariantCulture));
                    dao.SetInformSetting(InformSettingKey.HttpProxyUserName.ToString(), _httpProxyUserName ?? string.Empty);
                    dao.SetInformSetting(InformSettingKey.HttpProxyPassword.ToString(), _httpProxyPassword ?? string.Empty);
                }
                catch
                {
                    throw new GaiaException("Save mailserver error", GaiaError.SAVE_ERROR, GaiaLevel.Error);
                }

            }
        }
    }
}
