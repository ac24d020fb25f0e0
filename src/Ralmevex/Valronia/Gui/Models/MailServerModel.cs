using System.Collections.Generic;

namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// Mail Server model
    /// </summary>
    public class MailServerModel
    {
        /// <summary>
        /// Get or Set FromMailAddress
        /// </summary>
        public string FromMailAddress { get; set; }

        /// <summary>
        /// Get or Set MailName
        /// </summary>
        public string MailName { get; set; }

        /// <summary>
        /// Get or Set MailAuth
        /// </summary>
        public string MailAuth { get; set; }

        /// <summary>
        /// Get or Set SmtpServerAddress
        /// </summary>
        public string SmtpServerAddress { get; set; }

        /// <summary>
        /// Get or Set SmtpPort
        /// </summary>
        public string SmtpPort { get; set; }

        /// <summary>
        /// Get or Set SmtpServerUserName
        /// </summary>
        public string SmtpServerUserName { get; set; }

        /// <summary>
        /// Get or Set SmtpServerPassword
        /// </summary>
        public string SmtpServerPassword { get; set; }

        /// <summary>
        /// Get or Set SmtpRetryTimes
        /// </summary>
        public string SmtpRetryTimes { get; set; }

        /// <summary>
        /// Get or Set TlsSslSupport
        /// </summary>
        public string IsSmtpTLSSSLSupport { get; set; }

        /// <summary>
        /// Get or Set CRAMMD5Support
        /// </summary>
        public string IsSmtpCRAMMD5Support { get; set; }

        /// <summary>
        /// Get or Set SmtpTestAddressee
        /// </summary>
        public string SmtpTestAddressee { get; set; }

        /// <summary>
        /// Get or Set SmtpTestResult
        /// </summary>
        public int SmtpTestResult { get; set; }

        /// <summary>
        /// Get or Set PopServerAddress
        /// </summary>
        public string PopServerAddress { get; set; }

        /// <summary>
        /// Get or Set PopPort
        /// </summary>
        public string PopPort { get; set; }

        /// <summary>
        /// Get or Set PopServerUserName
        /// </summary>
        public string PopServerUserName { get; set; }

        /// <summary>
        /// Get or Set PopServerPassword
        /// </summary>
        public string PopServerPassword { get; set; }

        /// <summary>
        /// Get or Set PopReceiveInterval
        /// </summary>
        public string PopReceiveInterval { get; set; }

        /// <summary>
        /// Get or Set TlsSslSupport
        /// </summary>
        public string IsPopTLSSSLSupport { get; set; }

        /// <summary>
        /// Get or Set APOPSupport
        /// </summary>
        public string IsPopAPOPSupport { get; set; }

        /// <summary>
        /// Get or Set CollectCurrentUser
        /// </summary>
        public string CollectCurrentUser { get; set; }

        /// <summary>
        /// Get or Set CollectDomainName
        /// </summary>
        public string CollectDomainName { get; set; }

        /// <summary>
        /// Get or Set CollectLogonName
        /// </summary>
        public string CollectLogonName { get; set; }

        /// <summary>
        /// Get or Set CollectPassword
        /// </summary>
        public string CollectPassword { get; set; }

        /// <summary>
        /// Get or Set CollectPort
        /// </summary>
        public string CollectPort { get; set; }

        /// <summary>
        /// Get or Set CollectBaseDN
        /// </summary>
        public string CollectBaseDN { get; set; }

        /// <summary>
        /// Get or Set CollectSerachUserFlag
        /// </summary>
        public string CollectSerachUserFlag { get; set; }

        /// <summary>
        /// Select from set of which keys
        /// </summary>
        public string SelKeys { get; set; }

        /// <summary>
        /// Get or Set SaveMode
        /// </summary>
        public string SaveMode { get; set; }

        /// <summary>
        /// Get or Set ShowItems
        /// </summary>
        public List<KeyValuePair<string, string>> ShowItems { get; set; }

        /// <summary>
        /// Get or Set UnShowItems
        /// </summary>
        public List<KeyValuePair<string, string>> UnShowItems { get; set; }
    }

    /// <summary>
    /// Unified model for Mail Server and Http Server.
    /// </summary>
    public class ServerModel
    {
        /// <summary>
        /// Get or Set SmtpTestResult
        /// </summary>
        public int SmtpTestResult { get; set; }

        #region mail server properties
        /// <summary>
        /// Defaults apply only when nothing overwrites them; binding a null or empty value replaces
        /// the default, because the setters store whatever they get.
        /// </summary>
        private string _smtpPort = "25";
        /// <summary>
        /// Both flags start true, unlike an auto bool, which starts false.
        /// </summary>
        private bool collectCurrentUser = true;

        /// <summary>
        /// Kept as a string so that ConvertToStandardPort can normalize it and leave unparsable
        /// input unchanged.
        /// </summary>
        private string _collectPort = "389";
        private bool collectSerachUserFlag = true;

        /// <summary>
        /// Defaults to "10"; the setter takes any value, so a bound empty string clears it.
        /// </summary>
        private string httpTimeOut = "10";

        /// <summary>
        /// Get or Set MailAuth
        /// </summary>
        public string MailAuth { get; set; }

        /// <summary>
        /// Get or Set FromMailAddress
        /// </summary>
        public string FromMailAddress { get; set; }

        /// <summary>
        /// Get or Set MailName
        /// </summary>
        public string MailName { get; set; }

        /// <summary>
        /// Get or Set SmtpServerAddress
        /// </summary>
        public string SmtpServerAddress { get; set; }

        /// <summary>
        /// Get or Set SmtpPort
        /// </summary>
        public string SmtpPort
        {
            get
            {
                return this._smtpPort;
            }
            set
            {
                // Stored as given; ConvertToStandardPort normalizes this field later, when it is
                // called.
                this._smtpPort = value;
            }
        }

        /// <summary>
        /// Get or Set SmtpServerUserName
        /// </summary>
        public string SmtpServerUserName { get; set; }

        /// <summary>
        /// Get or Set SmtpServerPassword
        /// </summary>
        public string SmtpServerPassword { get; set; }

        /// <summary>
        /// Get or Set SmtpRetryTimes
        /// </summary>
        public string SmtpRetryTimes { get; set; }

        /// <summary>
        /// Get or Set TlsSslSupport
        /// </summary>
        public bool IsSmtpTLSSSLSupport { get; set; }

        /// <summary>
        /// Get or Set CRAMMD5Support
        /// </summary>
        public bool IsSmtpCRAMMD5Support { get; set; }

        /// <summary>
        /// Get or Set SmtpTestAddressee
        /// </summary>
        public string SmtpTestAddressee { get; set; }

        /// <summary>
        /// Get or Set PopServerAddress
        /// </summary>
        public string PopServerAddress { get; set; }

        /// <summary>
        /// Get or Set PopPort
        /// </summary>
        public string PopPort { get; set; }

        /// <summary>
        /// Get or Set PopServerUserName
        /// </summary>
        public string PopServerUserName { get; set; }

        /// <summary>
        /// Get or Set PopServerPassword
        /// </summary>
        public string PopServerPassword { get; set; }

        /// <summary>
        /// Get or Set PopReceiveInterval
        /// </summary>
        public string PopReceiveInterval { get; set; }

        /// <summary>
        /// Get or Set TlsSslSupport
        /// </summary>
        public string IsPopTLSSSLSupport { get; set; }

        /// <summary>
        /// Get or Set APOPSupport
        /// </summary>
        public string IsPopAPOPSupport { get; set; }

        /// <summary>
        /// Get or Set CollectCurrentUser
        /// </summary>
        public bool CollectCurrentUser
        {
            get
            {
                return this.collectCurrentUser;
            }
            set
            {
                this.collectCurrentUser = value;
            }
        }

        /// <summary>
        /// Get or Set CollectDomainName
        /// </summary>
        public string CollectDomainName { get; set; }

        /// <summary>
        /// Get or Set CollectLogonName
        /// </summary>
        public string CollectLogonName { get; set; }

        /// <summary>
        /// Get or Set CollectPassword
        /// </summary>
        public string CollectPassword { get; set; }

        /// <summary>
        /// Get or Set CollectPort
        /// </summary>
        public string CollectPort
        {
            get
            {
                return this._collectPort;
            }
            set
            {
                this._collectPort = value;
            }
        }

        /// <summary>
        /// Get or Set CollectBaseDN
        /// </summary>
        public string CollectBaseDN { get; set; }

        /// <summary>
        /// Get or Set CollectSerachUserFlag
        /// </summary>
        public bool CollectSerachUserFlag
        {
            get
            {
                return this.collectSerachUserFlag;
            }
            set
            {
                this.collectSerachUserFlag = value;
            }
        }
        #endregion

        #region http server properties

        /// <summary>
        /// Get or Set HttpID
        /// </summary>
        public string HttpID { get; set; }

        /// <summary>
        /// Get or Set HttpURL
        /// </summary>
        public string HttpURL { get; set; }

        /// <summary>
        /// No default, unlike HttpTimeOut and HttpRetryTimes, so it stays null when not bound.
        /// </summary>
        public string HttpPort { get; set; }

        /// <summary>
        /// Get or Set HttpTimeOut
        /// </summary>
        public string HttpTimeOut
        {
            get
            {
                return this.httpTimeOut;
            }
            set
            {
                this.httpTimeOut = value;
            }
        }

        /// <summary>
        /// Declared apart from the other field defaults, but it is set the same way, to "3", when
        /// the object is built.
        /// </summary>
        private string httpRetryTimes = "3";
        /// <summary>
        /// Get or Set HttpRetryTimes
        /// </summary>
        public string HttpRetryTimes
        {
            get
            {
                return this.httpRetryTimes;
            }
            set
            {
                this.httpRetryTimes = value;
            }
        }

        /// <summary>
        /// Get or Set ProxyAdress
        /// </summary>
        public string ProxyAdress { get; set; }

        /// <summary>
        /// Get or Set ProxyPort
        /// </summary>
        public string ProxyPort { get; set; }

        /// <summary>
        /// Get or Set ProxyUserName
        /// </summary>
        public string ProxyUserName { get; set; }

        /// <summary>
        /// Get or Set ProxyPassword
        /// </summary>
        public string ProxyPassword { get; set; }
        #endregion

        /// <summary>
        /// Get or Set SaveMode
        /// </summary>
        public string SaveMode { get; set; }

        /// <summary>
        /// Select from set of which keys
        /// </summary>
        public string SelKeys { get; set; }

        /// <summary>
        /// Get or Set ShowItems
        /// </summary>
        public List<KeyValuePair<string, string>> ShowItems { get; set; }

        /// <summary>
        /// Get or Set UnShowItems
        /// </summary>
        public List<KeyValuePair<string, string>> UnShowItems { get; set; }


        /// <summary>
        /// Convert SmtpPort and CollectPort to standard port
        /// If convert error,I think that user will input correct when invoking the feature "Connection Test"
        /// </summary>
        public void ConvertToStandardPort()
        {
            // Works on the backing fields directly; the result is the same as going through the
            // properties, since they do no extra work.
            this._collectPort = this.ConvertPort(this._collectPort);
            this._smtpPort = this.ConvertPort(this._smtpPort);
        }
        /// <summary>
        /// Turns a numeric string into its plain invariant form, e.g. " 0025" gives "25" and "+587"
        /// gives "587". Null, text, or a value outside the int range makes int.Parse throw, and
        /// then the input is returned unchanged.
        /// </summary>
        private string ConvertPort(string num)
        {
            string result = string.Empty;
            try
            {
                // int.Parse uses the current culture, but ToString uses the invariant culture, so
                // the output never carries group separators or culture-specific digits.
                result = int.Parse(num).ToString(System.Globalization.CultureInfo.InvariantCulture);

            }
            catch (System.Exception)
            {
                // Any parse failure returns the original string, including null, so a bad port is
                // kept for the user to correct instead of being lost.
                return num;
            }

            return result;
        }
    }
}
