/*
 * Holds the mail settings for SMTP sending, POP3 receiving and attachment limits as one
 * process-wide object, loaded from and saved to the inform settings store. GetInstance creates it
 * lazily under a lock. The private constructor reads each setting by its InformSettingKey name and
 * falls back to a default when a value is missing or cannot be parsed. Callers change the shared
 * instance through the properties and call Save to write every field back as text under the same
 * keys. Clone makes a separate copy marked as cloned, which Save refuses, and Dispose drops the
 * shared instance so the next GetInstance reloads from the store.
 */
using System;
using System.Xml.Linq;
using System.IO;
using System.Runtime.Serialization;

using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Inform;

namespace Ralmevex.Valronia.Biz.Common.Inform
{
    /// <summary>
    /// MailServer
    /// </summary>
    [DataContract]
    public class MailServer
    {
        #region Constant
        /// <summary>
        /// Mail Service Path
        /// </summary>
        private const string MAILSERVICEPATH = @"xml\Inform\MailServer\MailService.xml";
        #endregion

        #region Member Variables

        /// <summary>
        /// MailServer instance
        /// </summary>
        private static volatile MailServer instance;
        /// <summary>
        /// Loaded from the MailAuth setting by enum member name, and Save writes it back with
        /// ToString, so the stored text is the member name; a missing or unknown name leaves the
        /// enum's default value.
        /// </summary>
        [DataMember]
        /// <summary>
        /// Authentication
        /// </summary>
        private MailAuth mailAuth;
        /// <summary>
        /// When the setting is missing, the constructor sets this to string.Empty rather than null,
        /// as it does for the other text settings.
        /// </summary>
        [DataMember]
        /// <summary>
        /// Display Name
        /// </summary>
        private string displayName;
        [DataMember]
        /// <summary>
        /// From Mail Address
        /// </summary>
        private string fromMailAddress;
        [DataMember]
        /// <summary>
        /// SMTP Server
        /// </summary>
        private string smtpServer;
        [DataMember]
        /// <summary>
        /// SMTP User Name
        /// </summary>
        private string smtpUserName;
        [DataMember]
        /// <summary>
        /// SMTP Password
        /// </summary>
        private string smtpPassword;
        /// <summary>
        /// Kept as text, not a number; the constructor fills in "25" when the stored port is
        /// missing or empty.
        /// </summary>
        [DataMember]
        /// <summary>
        /// SMTP Port
        /// </summary>
        private string smtpPort;
        /// <summary>
        /// The 0 to 9 range is enforced only by the SmtpRetry setter; the constructor and Clone
        /// assign this field directly.
        /// </summary>
        [DataMember]
        /// <summary>
        /// Send Retry
        /// </summary>
        private int smtpRetry;
        /// <summary>
        /// Defaults to 10 when the setting is missing; no range is enforced anywhere in this class.
        /// </summary>
        [DataMember]
        /// <summary>
        /// Time Out
        /// </summary>
        private int smtpTimeOut;
        [DataMember]
        /// <summary>
        /// SMTP Test Mail Address
        /// </summary>
        private string smtpTestMailAddress;
        [DataMember]
        /// <summary>
        /// Is Support TLS
        /// </summary>
        private bool smtpIsSupportTLS;
        [DataMember]
        /// <summary>
        /// Is Support CRAMMD5
        /// </summary>
        private bool smtpIsSupportCRAMMD5;
        [DataMember]
        /// <summary>
        /// POP3 Server
        /// </summary>
        private string pop3Server;
        [DataMember]
        /// <summary>
        /// POP3 Port
        /// </summary>
        private string pop3Port;
        [DataMember]
        /// <summary>
        /// POP3 User
        /// </summary>
        private string pop3UserName;
        [DataMember]
        /// <summary>
        /// POP3 Password
        /// </summary>
        private string pop3Password;
        /// <summary>
        /// Defaults to 10 when the setting is missing, the same as the SMTP timeout.
        /// </summary>
        [DataMember]
        /// <summary>
        /// POP3 Receive Span
        /// </summary>
        private int pop3ReceiveSpan;
        [DataMember]
        /// <summary>
        /// POP3 Is Support TLS
        /// </summary>
        private bool pop3IsSupportTLS;
        [DataMember]
        /// <summary>
        /// POP3 Is Support APOP
        /// </summary>
        private bool pop3IsSupportAPOP;

        /// <summary>
        /// Loaded as false unless the store holds text that parses as true.
        /// </summary>
        [DataMember]
        /// <summary>
        /// IsFileLimited
        /// </summary>
        private bool fileLimitedEnabled;
        /// <summary>
        /// This initializer runs before the constructor body, which uses 5120 as the fallback when
        /// the stored setting is missing.
        /// </summary>
        [DataMember]
        /// <summary>
        /// Max File Size
        /// </summary>
        private int maxFileSize = 5120;
        /// <summary>
        /// Same pattern as maxFileSize: 10 is the constructor's fallback when the setting is
        /// missing.
        /// </summary>
        [DataMember]
        /// <summary>
        /// Max File Number
        /// </summary>
        private int maxFileNumber = 10;
        /// <summary>
        /// Is Cloned
        /// </summary>
        [DataMember]
        private bool isCloned;
        #endregion

        #region Properties
        /// <summary>
        /// Authentication
        /// </summary>
        public MailAuth MailAuth
        {
            get { return mailAuth; }
            set { mailAuth = value; }
        }

        /// <summary>
        /// From Display User Name
        /// </summary>
        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }        

        /// <summary>
        /// From Mail Address
        /// </summary>
        public string FromMailAddress
        {
            get { return fromMailAddress; }
            set { fromMailAddress = value; }
        }
        /// <summary>
        /// SMTP Server
        /// </summary>
        public string SmtpServer
        {
            get { return smtpServer; }
            // Null or empty input is stored as the four-character text "null", not as an empty
            // string, and Save then writes that text to the store; the constructor instead turns a
            // missing setting into string.Empty.
            set { smtpServer = string.IsNullOrEmpty(value) ? "null" :value; }
        }

        /// <summary>
        /// SMTP User Name
        /// </summary>
        public string SmtpUserName
        {
            get { return smtpUserName; }
            // Same substitution as SmtpServer: clearing the user name stores the text "null",
            // which Save persists.
            set { smtpUserName = string.IsNullOrEmpty(value) ? "null" : value; }
        }

        /// <summary>
        /// SMTP Password
        /// </summary>
        public string SmtpPassword
        {
            get { return smtpPassword; }
            // Same substitution as SmtpServer: an empty or null password is stored and saved as
            // the text "null".
            set { smtpPassword = string.IsNullOrEmpty(value) ? "null" : value; }
        }

        /// <summary>
        /// SMTP Port
        /// </summary>
        public string SmtpPort
        {
            get
            {
                return smtpPort;
            }
            // An empty port is kept as an empty string, so the constructor falls back to
            // "25" when the stored port is missing or empty.
            set { smtpPort = string.IsNullOrEmpty(value) ? string.Empty : value; }
        }

        /// <summary>
        /// Send Retry
        /// </summary>
        public int SmtpRetry
        {
            get { return smtpRetry; }
            set
            {
                // Accepts 0 through 9 inclusive; for example, 10 or -1 throws GaiaException and
                // leaves the stored count unchanged.
                if (value < 0 || value > 9)
                {
                    throw new GaiaException("value is out of range", GaiaError.MAILSERVERSMTPRETRYSETFILURE, GaiaLevel.MESSAGE);
                }
                smtpRetry = value;
            }
        }

        /// <summary>
        /// Time Out
        /// </summary>
        public int SmtpTimeOut
        {
            get { return smtpTimeOut; }
            // No range check here, unlike SmtpRetry; zero or negative values are stored and saved
            // as given.
            set { smtpTimeOut = value; }
        }

        /// <summary>
        /// SMTP Test Mail Address
        /// </summary>
        public string SmtpTestMailAddress
        {
            get { return smtpTestMailAddress; }
            set { smtpTestMailAddress = value; }
        }

        /// <summary>
        /// Is Support TLS
        /// </summary>
        public bool SmtpIsSupportTLS
        {
            get { return smtpIsSupportTLS; }
            set { smtpIsSupportTLS = value; }
        }

        /// <summary>
        /// Is Support CRAMMD5
        /// </summary>
        public bool SmtpIsSupportCRAMMD5
        {
            get { return smtpIsSupportCRAMMD5; }
            set { smtpIsSupportCRAMMD5 = value; }
        }

        /// <summary>
        /// POP3 Server
        /// </summary>
        public string Pop3Server
        {
            get { return pop3Server; }
            set { pop3Server = value; }
        }

        /// <summary>
        /// POP3 Port
        /// </summary>
        public string Pop3Port
        {
            get { return pop3Port; }
            // Stored exactly as given, with no empty-string or default substitution, so an empty
            // POP3 port stays empty.
            set { pop3Port = value; }
        }

        /// <summary>
        /// POP3 User
        /// </summary>
        public string Pop3UserName
        {
            get { return pop3UserName; }
            set { pop3UserName = value; }
        }

        /// <summary>
        /// POP3 Password
        /// </summary>
        public string Pop3Password
        {
            get { return pop3Password; }
            set { pop3Password = value; }
        }

        /// <summary>
        /// POP3 Receive Span
        /// </summary>
        public int Pop3ReceiveSpan
        {
            get { return pop3ReceiveSpan; }
            set { pop3ReceiveSpan = value; }
        }

        /// <summary>
        /// POP3 Is Support TLS
        /// </summary>
        public bool Pop3IsSupportTLS
        {
            get { return pop3IsSupportTLS; }
            set { pop3IsSupportTLS = value; }
        }

        /// <summary>
        /// POP3 Is Support APOP
        /// </summary>
        public bool Pop3IsSupportAPOP
        {
            get { return pop3IsSupportAPOP; }
            set { pop3IsSupportAPOP = value; }
        }

        /// <summary>
        /// IsFileLimited
        /// </summary>
        public bool FileLimitedEnabled
        {
            get { return fileLimitedEnabled; }
            set { fileLimitedEnabled = value; }
        }

        /// <summary>
        /// Max File Size
        /// </summary>
        public int MaxFileSize
        {
            get { return maxFileSize; }
            // No check against zero or negative values; whatever is set here is what Save writes.
            set { maxFileSize = value; }
        }

        /// <summary>
        /// Max File Number
        /// </summary>
        public int MaxFileNumber
        {
            get { return maxFileNumber; }
            // Like MaxFileSize, this setter stores any value without validation.
            set { maxFileNumber = value; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Mail Server Constructor
        /// </summary>
        private MailServer()
        {
            // Every value is read by the string form of its InformSettingKey member, and Save
            // writes under the same names, so renaming a key member changes where both methods
            // look.
            InformDataBaseAccesser accesser = InformDataBaseAccesser.GetInstance();

            // A null from the store becomes string.Empty, so text fields loaded here are never
            // null.
            smtpServer = accesser.GetInformSetting(InformSettingKey.SmtpServer.ToString()) ?? string.Empty;
            string port = accesser.GetInformSetting(InformSettingKey.SmtpPort.ToString());
            // Null and empty port text both fall back to "25".
            if (string.IsNullOrEmpty(port))
            {
                port = "25";
            }
            smtpPort = port;
            displayName = accesser.GetInformSetting(InformSettingKey.SmtpDisplayName.ToString()) ?? string.Empty;
            fromMailAddress = accesser.GetInformSetting(InformSettingKey.SmtpFromAddress.ToString()) ?? string.Empty;
            smtpUserName = accesser.GetInformSetting(InformSettingKey.SmtpUserName.ToString()) ?? string.Empty;
            smtpPassword = accesser.GetInformSetting(InformSettingKey.SmtpPassword.ToString()) ?? string.Empty;
            smtpTestMailAddress = accesser.GetInformSetting(InformSettingKey.SmtpTestAddress.ToString()) ?? string.Empty;

            // Retry defaults to 1 when the setting is missing; if the stored text fails to parse,
            // TryParse writes 0 into retry, not the default.
            int retry = 1;
            string retryText = accesser.GetInformSetting(InformSettingKey.SmtpRetry.ToString());
            if (!string.IsNullOrEmpty(retryText))
            {
                int.TryParse(retryText, out retry);
            }
            smtpRetry = retry;

            // Same pattern as retry: a missing timeout gives 10, while text that is not an integer
            // gives 0; for example "abc" yields 0 and "30" yields 30.
            int timeOut = 10;
            string timeOutText = accesser.GetInformSetting(InformSettingKey.SmtpTimeOut.ToString());
            if (!string.IsNullOrEmpty(timeOutText))
            {
                int.TryParse(timeOutText, out timeOut);
            }
            smtpTimeOut = timeOut;

            bool tls = false;
            // bool.TryParse accepts "True" or "False" in any letter case, which matches what Save
            // writes through bool.ToString; null or any other text yields false.
            bool.TryParse(accesser.GetInformSetting(InformSettingKey.SmtpTls.ToString()), out tls);
            smtpIsSupportTLS = tls;

            bool cramMd5 = false;
            bool.TryParse(accesser.GetInformSetting(InformSettingKey.SmtpCrammd5.ToString()), out cramMd5);
            smtpIsSupportCRAMMD5 = cramMd5;

            MailAuth authMethod = default(MailAuth); //default
            // Enum.TryParse sets authMethod to the enum default whenever it fails, including for
            // null, so an unknown stored name selects the default without error.
            System.Enum.TryParse<MailAuth>(accesser.GetInformSetting(InformSettingKey.MailAuth.ToString()), out authMethod);
            mailAuth = authMethod;

            // Unlike the SMTP port, an empty POP3 port gets no numeric fallback and stays empty.
            pop3Server = accesser.GetInformSetting(InformSettingKey.Pop3Server.ToString()) ?? string.Empty;
            pop3Port = accesser.GetInformSetting(InformSettingKey.Pop3Port.ToString()) ?? string.Empty;
            pop3UserName = accesser.GetInformSetting(InformSettingKey.Pop3UserName.ToString()) ?? string.Empty;
            pop3Password = accesser.GetInformSetting(InformSettingKey.Pop3Password.ToString()) ?? string.Empty;

            // A missing setting gives 10; text that is not an integer gives 0.
            int receiveSpan = 10;
            string receiveSpanText = accesser.GetInformSetting(InformSettingKey.Pop3ReceiveSpan.ToString());
            if (!string.IsNullOrEmpty(receiveSpanText))
            {
                int.TryParse(receiveSpanText, out receiveSpan);
            }
            pop3ReceiveSpan = receiveSpan;

            bool pop3Tls = false;
            bool.TryParse(accesser.GetInformSetting(InformSettingKey.Pop3IsSupportTls.ToString()), out pop3Tls);
            pop3IsSupportTLS = pop3Tls;

            bool apop = false;
            bool.TryParse(accesser.GetInformSetting(InformSettingKey.Pop3IsSupportApop.ToString()), out apop);
            pop3IsSupportAPOP = apop;


            // Only non-empty text is parsed; anything that is not a boolean leaves the limit off.
            bool attachmentLimit = false;
            string attachmentLimitText = accesser.GetInformSetting(InformSettingKey.IsAttachmentLimit.ToString());
            if (!string.IsNullOrEmpty(attachmentLimitText))
            {
                bool.TryParse(attachmentLimitText, out attachmentLimit);
            }
            fileLimitedEnabled = attachmentLimit;

            // The fallback is the field's current value, which the initializer has already set to
            // 5120; a missing setting keeps 5120, while text that does not parse gives 0.
            int maxSize = maxFileSize;
            string maxSizeText = accesser.GetInformSetting(InformSettingKey.MailFileMaxSize.ToString());
            if (!string.IsNullOrEmpty(maxSizeText))
            {
                int.TryParse(maxSizeText, out maxSize);
            }
            maxFileSize = maxSize;

            // Falls back to the initializer value of 10 in the same way as the size limit.
            int maxNumber = maxFileNumber;
            string maxNumberText = accesser.GetInformSetting(InformSettingKey.MailFileMaxNumber.ToString());
            if (!string.IsNullOrEmpty(maxNumberText))
            {
                int.TryParse(maxNumberText, out maxNumber);
            }
            maxFileNumber = maxNumber;
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Get Instance
        /// </summary>
        /// <returns>MailServer instance</returns>
        public static MailServer GetInstance()
        {
            // Double-checked locking: the unlocked check skips the lock once the instance exists,
            // and the second check inside the lock stops two threads that both saw null from each
            // building one. The field is volatile so that threads reading outside the lock see the
            // assignment made inside it.
            if (instance == null)
            {
                lock (lockObj)
                {
                    if (instance == null)
                    {
                        // If the constructor throws, instance stays null and the next call
                        // attempts the load again.
                        instance = new MailServer();
                    }
                }
            }
            return instance;
        }

        /// <summary>
        /// Dispose, to clear old instance
        /// </summary>
        public void Dispose()
        {
            // Clears only the static reference. Objects already handed out keep their values, but
            // the next GetInstance builds a fresh object from the store. Calling this on any
            // instance, a clone included, clears the shared one.
            instance = null;
        }

        /// <summary>
        /// Save
        /// </summary>
        public void Save()
        {
            // Clone sets this flag on its copy, so edits made on a copy reach the store only if
            // they are applied to a non-cloned object.
            if (this.isCloned == true)
            {
                throw new GaiaException("This is a cloned instance", GaiaError.MAILSERVERDESERIALIZEFAILURE, GaiaLevel.MESSAGE);
            }

            // Locks on the object itself, so two Save calls on the same instance do not interleave
            // their writes.
            lock (this)
            {
                // Settings are written one key at a time; if a write fails partway, the keys
                // before it have already been sent, and this method does not restore them.
                try
                {
                    InformDataBaseAccesser accesser = InformDataBaseAccesser.GetInstance();

                    // The ?? string.Empty guards cover text fields that can hold null, such as the
                    // POP3 fields, whose setters store null as given.
                    accesser.SetInformSetting(InformSettingKey.SmtpServer.ToString(), this.smtpServer ?? string.Empty);
                    accesser.SetInformSetting(InformSettingKey.SmtpPort.ToString(), this.smtpPort ?? string.Empty);
                    accesser.SetInformSetting(InformSettingKey.SmtpDisplayName.ToString(), this.displayName ?? string.Empty);
                    accesser.SetInformSetting(InformSettingKey.SmtpFromAddress.ToString(), this.fromMailAddress ?? string.Empty);
                    accesser.SetInformSetting(InformSettingKey.SmtpUserName.ToString(), this.smtpUserName ?? string.Empty);
                    accesser.SetInformSetting(InformSettingKey.SmtpPassword.ToString(), this.smtpPassword ?? string.Empty);
                    accesser.SetInformSetting(InformSettingKey.SmtpTestAddress.ToString(), this.smtpTestMailAddress ?? string.Empty);
                    // Numbers are written as integer text and flags as "True" or "False", the
                    // forms the constructor's TryParse calls read back.
                    accesser.SetInformSetting(InformSettingKey.SmtpRetry.ToString(), this.smtpRetry.ToString());
                    accesser.SetInformSetting(InformSettingKey.SmtpTimeOut.ToString(), this.smtpTimeOut.ToString());
                    accesser.SetInformSetting(InformSettingKey.SmtpTls.ToString(), this.smtpIsSupportTLS.ToString());
                    accesser.SetInformSetting(InformSettingKey.SmtpCrammd5.ToString(), this.smtpIsSupportCRAMMD5.ToString());
                    accesser.SetInformSetting(InformSettingKey.MailAuth.ToString(), this.mailAuth.ToString());

                    accesser.SetInformSetting(InformSettingKey.Pop3Server.ToString(), this.pop3Server ?? string.Empty);
                    accesser.SetInformSetting(InformSettingKey.Pop3Port.ToString(), this.pop3Port ?? string.Empty);
                    accesser.SetInformSetting(InformSettingKey.Pop3UserName.ToString(), this.pop3UserName ?? string.Empty);
                    accesser.SetInformSetting(InformSettingKey.Pop3Password.ToString(), this.pop3Password ?? string.Empty);
                    accesser.SetInformSetting(InformSettingKey.Pop3ReceiveSpan.ToString(), this.pop3ReceiveSpan.ToString());
                    accesser.SetInformSetting(InformSettingKey.Pop3IsSupportTls.ToString(), this.pop3IsSupportTLS.ToString());
                    accesser.SetInformSetting(InformSettingKey.Pop3IsSupportApop.ToString(), this.pop3IsSupportAPOP.ToString());

                    accesser.SetInformSetting(InformSettingKey.IsAttachmentLimit.ToString(), this.fileLimitedEnabled.ToString());
                    accesser.SetInformSetting(InformSettingKey.MailFileMaxSize.ToString(), this.maxFileSize.ToString());
                    accesser.SetInformSetting(InformSettingKey.MailFileMaxNumber.ToString(), this.maxFileNumber.ToString());
                }
                catch
                {
                    // Any failure is replaced by this GaiaException; the original exception is not
                    // passed along as an inner exception.
                    throw new GaiaException("Save mailserver error", GaiaError.MAILSERVERSERIALIZEFILURE, GaiaLevel.MESSAGE);
                }
            }
        }

        /// <summary>
        /// Clone a new instance
        /// </summary>
        /// <returns>new MailServer</returns>
        public MailServer Clone()
        {
            // The copy starts with a full load from the store through the private constructor,
            // then every setting field is overwritten from this object, so the result matches this
            // object rather than the store.
            MailServer mailServer = new MailServer();
            
            // Marks the copy so that Save rejects it; because isCloned is a data member, a copy
            // that is serialized and deserialized keeps the flag.
            mailServer.isCloned = true;

            // Strings are immutable, so sharing the references gives the same result as copying
            // them.
            mailServer.mailAuth = this.mailAuth;
            mailServer.displayName = this.displayName;
            mailServer.fromMailAddress = this.fromMailAddress;
            mailServer.smtpServer = this.smtpServer;
            mailServer.smtpUserName = this.smtpUserName;
            mailServer.smtpPassword = this.smtpPassword;
            mailServer.smtpPort = this.smtpPort;
            mailServer.smtpRetry = this.smtpRetry;
            mailServer.smtpTimeOut = this.smtpTimeOut;
            mailServer.smtpTestMailAddress = this.smtpTestMailAddress;
            mailServer.smtpIsSupportTLS = this.smtpIsSupportTLS;
            mailServer.smtpIsSupportCRAMMD5 = this.smtpIsSupportCRAMMD5;

            mailServer.pop3Server = this.pop3Server;
            mailServer.pop3Port = this.pop3Port;
            mailServer.pop3UserName = this.pop3UserName;
            mailServer.pop3Password = this.pop3Password;
            mailServer.pop3ReceiveSpan = this.pop3ReceiveSpan;
            mailServer.pop3IsSupportTLS = this.pop3IsSupportTLS;
            mailServer.pop3IsSupportAPOP = this.pop3IsSupportAPOP;

            mailServer.maxFileSize = this.maxFileSize;
            mailServer.maxFileNumber = this.maxFileNumber;
            mailServer.fileLimitedEnabled = this.fileLimitedEnabled;

            return mailServer;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Read Mail Server Configuration File
        /// </summary>
        /// <param name="mailConfigFile">XML File</param>
        private void ReadMailConfig(string mailConfigFile)
        {
            // Reads an XML file whose root's direct children are named after settings and
            // overwrites the matching fields; this loading is separate from the store-based
            // loading in the constructor.
            if (string.IsNullOrEmpty(mailConfigFile))
            {
                throw new GaiaException("param of mailConfigFile is null", GaiaError.MAILSERVERDESERIALIZEFAILURE, GaiaLevel.MESSAGE);
            }

            if (!File.Exists(mailConfigFile))
            {
                throw new GaiaException("MailConfig file not exists", GaiaError.MAILSERVERDESERIALIZEFAILURE, GaiaLevel.MESSAGE);
            }

            // Exceptions from XDocument.Load, for example on malformed XML, are not wrapped in
            // GaiaException.
            XDocument xDoc = XDocument.Load(mailConfigFile);

            // Names are matched case-insensitively by lowercasing both sides, so an element named
            // SMTPPORT sets smtpPort. Unknown elements are ignored, and a repeated element
            // overwrites the earlier value.
            foreach (XElement xElement in xDoc.Root.Elements())
            {
                if (xElement.Name.ToString().ToLowerInvariant() == "Smtpserver".ToLowerInvariant())
                {
                    smtpServer = xElement.Value;
                }
                else if (xElement.Name.ToString().ToLowerInvariant() == "SmtpPort".ToLowerInvariant())
                {
                    smtpPort = xElement.Value;
                }
                else if (xElement.Name.ToString().ToLowerInvariant() == "SmtpDisplayName".ToLowerInvariant())
                {
                    displayName = xElement.Value;
                }
                else if (xElement.Name.ToString().ToLowerInvariant() == "SmtpFromAddress".ToLowerInvariant())
                {
                    fromMailAddress = xElement.Value;
                }
                else if (xElement.Name.ToString().ToLowerInvariant() == "SmtpUserName".ToLowerInvariant())
                {
                    smtpUserName = xElement.Value;
                }
                else if (xElement.Name.ToString().ToLowerInvariant() == "SmtpPassword".ToLowerInvariant())
                {
                    smtpPassword = xElement.Value;
                }
                else if (xElement.Name.ToString().ToLowerInvariant() == "SmtpTestAddress".ToLowerInvariant())
                {
                    smtpTestMailAddress = xElement.Value;
                }
                else if (xElement.Name.ToString().ToLowerInvariant() == "SmtpRetry".ToLowerInvariant())
                {
                    // Unlike the constructor, int.Parse throws on text that is not an integer, so
                    // one bad value stops the read after earlier fields have already changed;
                    // empty text gives 1.
                    smtpRetry = string.IsNullOrEmpty(xElement.Value) ? 1 : int.Parse(xElement.Value);
                }
                else if (xElement.Name.ToString().ToLowerInvariant() == "SmtpTimeOut".ToLowerInvariant())
                {
                    smtpTimeOut = string.IsNullOrEmpty(xElement.Value) ? 10 : int.Parse(xElement.Value);
                }
                else if (xElement.Name.ToString().ToLowerInvariant() == "SmtpTLS".ToLowerInvariant())
                {
                    // Empty text means false; any other text must be "true" or "false" in any
                    // letter case, or bool.Parse throws.
                    smtpIsSupportTLS = !string.IsNullOrEmpty(xElement.Value) && bool.Parse(xElement.Value);
                }
                else if (xElement.Name.ToString().ToLowerInvariant() == "SmtpCRAMMD5".ToLowerInvariant())
                {
                    smtpIsSupportCRAMMD5 = !string.IsNullOrEmpty(xElement.Value) && bool.Parse(xElement.Value);
                }
                else if (xElement.Name.ToString().ToLowerInvariant() == "MailAuth".ToLowerInvariant())
                {
                    // Enum.Parse with this overload is case-sensitive and throws on an unknown
                    // name; empty text gives the enum default.
                    mailAuth = string.IsNullOrEmpty(xElement.Value) ? default(MailAuth) : (MailAuth)System.Enum.Parse(typeof(MailAuth), xElement.Value);
                }
                else if (xElement.Name.ToString().ToLowerInvariant() == "Pop3Server".ToLowerInvariant())
                {
                    pop3Server = xElement.Value;
                }
                else if (xElement.Name.ToString().ToLowerInvariant() == "Pop3Port".ToLowerInvariant())
                {
                    pop3Port = xElement.Value;
                }
                else if (xElement.Name.ToString().ToLowerInvariant() == "Pop3UserName".ToLowerInvariant())
                {
                    pop3UserName = xElement.Value;
                }
                else if (xElement.Name.ToString().ToLowerInvariant() == "Pop3Password".ToLowerInvariant())
                {
                    pop3Password = xElement.Value;
                }
                else if (xElement.Name.ToString().ToLowerInvariant() == "Pop3ReceiveSpan".ToLowerInvariant())
                {
                    // Empty text gives 10, the same value as the constructor's fallback for a
                    // missing setting.
                    pop3ReceiveSpan = string.IsNullOrEmpty(xElement.Value) ? 10 : int.Parse(xElement.Value);
                }
                else if (xElement.Name.ToString().ToLowerInvariant() == "Pop3IsSupportTLS".ToLowerInvariant())
                {
                    pop3IsSupportTLS = !string.IsNullOrEmpty(xElement.Value) && bool.Parse(xElement.Value);
                }
                else if (xElement.Name.ToString().ToLowerInvariant() == "Pop3IsSupportAPOP".ToLowerInvariant())
                {
                    pop3IsSupportAPOP = !string.IsNullOrEmpty(xElement.Value) && bool.Parse(xElement.Value);
                }
                else if (xElement.Name.ToString().ToLowerInvariant() == "FileLimitedEnabled".ToLowerInvariant())
                {
                    // Empty text turns the limit on here, whereas the constructor leaves it off
                    // when the setting is missing.
                    fileLimitedEnabled = string.IsNullOrEmpty(xElement.Value) ? true : bool.Parse(xElement.Value);
                }
                else if (xElement.Name.ToString().ToLowerInvariant() == "MaxFileSize".ToLowerInvariant())
                {
                    // Empty text gives 1024 here, while the constructor keeps the initializer
                    // value of 5120.
                    maxFileSize = string.IsNullOrEmpty(xElement.Value) ? 1024 : int.Parse(xElement.Value);
                }
                else if (xElement.Name.ToString().ToLowerInvariant() == "MaxFileNumber".ToLowerInvariant())
                {
                    // Empty text gives 10; text that is not an integer throws, as with the other
                    // integer elements.
                    maxFileNumber = string.IsNullOrEmpty(xElement.Value) ? 10 : int.Parse(xElement.Value);
                }
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Lock Object
        /// </summary>
        private static volatile object lockObj = new object();
        #endregion
    }

}
