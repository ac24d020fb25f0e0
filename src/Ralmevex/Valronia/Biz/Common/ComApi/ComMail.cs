/*
 * Sends one e-mail through the NetworkAPI SMTP wrapper. Callers fill in the server, addresses,
 * subject, text, attachments and optional TLS and authentication settings through the properties
 * and SetMailAuth, then call Send. Send validates with CheckParam and then drives the native calls
 * in a fixed order: take both locks, create a mail, configure the connection, add the From, To, CC
 * and BCC headers, then the subject, priority, body and files, send, and finally destroy the mail
 * and release the native lock. The authAlg field carries the flags from SetMailAuth and EnableTLS
 * into that sequence. GetConfigFilePath and GetDefaultLanguage read a default GUI language path
 * from an XML system configuration file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.ComApi;

namespace Ralmevex.Valronia.Biz.Common.ComApi
{
    public class ComMail
    {
        /// <summary>
        /// Send returns only these two values, so callers can treat its result as a plain bool
        /// where true means the mail went out.
        /// </summary>
        public const bool SMTPOK = true;

        public const bool SMTPFAIL = false;

        /// <summary>
        /// Bits ORed into authAlg and handed to ESmtpSetAuthentication: Send adds ESMTPTLS when
        /// EnableTLS is true, and SetMailAuth adds ESMTPAUTH.
        /// </summary>
        private const int ESMTPTLS = 0x04;
        private const int ESMTPAUTH = 0x08;

        private const int ESMTPNOCRYPT = 0x0400;
        private const int ESMTPNOHELO = 0x0800;

        #region The common parameters define

        /// <summary>
        /// Heighest Order
        /// </summary>
        public const int PRIOHIGHEST = 1;

        /// <summary>
        /// High Order
        /// </summary>
        public const int PRIOHIGH = 2;

        /// <summary>
        /// The Normal Order
        /// </summary>
        public const int PRIONORMAL = 3;

        /// <summary>
        /// The Low Order
        /// </summary>
        public const int PRIOLOW = 4;

        /// <summary>
        /// Lowest Order
        /// </summary>
        public const int PRIOLOWEST = 5;

        /// <summary>
        /// Function ends normally
        /// </summary>
        private const int SMTPNOERROR = 0;
        #endregion

        ////////////////////////////////////////////////////////////////////////
        #region The constant that specifies the address kind

        /// <summary>
        /// 応答先
        /// </summary>
        private const int TYPEREPLY = 1;

        /// <summary>
        /// 送信元
        /// </summary>
        private const int TYPEFROM = 2;

        /// <summary>
        /// 送信先
        /// </summary>
        private const int TYPETO = 3;

        /// <summary>
        /// この宛先
        /// </summary>
        private const int TYPECC = 4;

        /// <summary>
        /// 非公開'
        /// </summary>
        private const int TYPEBCC = 5;
        #endregion

        /// <summary>
        /// Resource path names allowed as a DefaultLanguage value; GetDefaultLanguage falls back to
        /// LANG_EN_PATH for anything else.
        /// </summary>
        private const string LANG_EN_PATH = "GUI.Lang.EN";
        private const string LANG_JP_PATH = "GUI.Lang.JP";
        private const string LANG_DE_PATH = "GUI.Lang.DE";
        private const string LANG_FR_PATH = "GUI.Lang.FR";
        private const string LANG_IT_PATH = "GUI.Lang.IT";
        private const string LANG_ES_PATH = "GUI.Lang.ES";
        private const string LANG_PT_BR_PATH = "GUI.Lang.PT_BR";
        private const string LANG_PL_PATH = "GUI.Lang.PL";
        private const string LANG_KO_PATH = "GUI.Lang.KO";

        /// <summary>
        /// Static, so only one Send runs at a time across every ComMail instance in the process;
        /// the native SmtpLockFunction is taken inside it as a second lock.
        /// </summary>
        private static readonly object sendLock = new object();

        /// <summary>
        /// GetDefaultLanguage checks the configured value against this list with exact,
        /// case-sensitive matching after trimming.
        /// </summary>
        private static readonly List<string> languages = new List<String>
        {
            LANG_EN_PATH,
            LANG_JP_PATH,
            LANG_DE_PATH,
            LANG_FR_PATH,
            LANG_IT_PATH,
            LANG_ES_PATH,
            LANG_PT_BR_PATH,
            LANG_PL_PATH,
            LANG_KO_PATH
        };

        /// <summary>
        /// Server, port and timeout go unchanged to the native setters in Send; CheckParam does not
        /// look at any of them.
        /// </summary>
        private string serverName;
        private uint portNumber;
        private uint timeOut;
        private string mailFrom;
        /// <summary>
        /// Has no initializer, so it stays null until assigned; CheckParam rejects null or empty.
        /// CC, BCC and attachments, by contrast, start as empty lists and may stay empty.
        /// </summary>
        private List<string> mailTo;
        private List<string> mailCC = new List<string>();
        private List<string> mailBCC = new List<string>();
        private string friendly;
        private string subject;
        /// <summary>
        /// Passed unchanged to ESmtpSetPriority; the PRIO constants run from 1 (highest) to 5
        /// (lowest), but the setter accepts any int.
        /// </summary>
        private int priority;
        private string textData;
        private string domainName;
        /// <summary>
        /// Built up with bitwise OR by SetMailAuth and Send and never reset, so a bit set once, for
        /// TLS or an auth method, remains set for later sends from the same instance.
        /// </summary>
        private int authAlg = 0;
        private string userName;
        private string userPassword;

        private List<string> fileList = new List<string>();
        /// <summary>
        /// Read only inside Send, so it may be set at any point before the call.
        /// </summary>
        private bool enableTLS = false;

        public bool EnableTLS
        {
            get
            {
                return enableTLS;
            }
            set
            {
                enableTLS = value;
            }
        }


        public string ServerName
        {
            get
            {
                return serverName;
            }
            set
            {
                serverName = value;
            }
        }

        public uint PortNumber
        {
            get
            {
                return portNumber;
            }
            set
            {
                portNumber = value;
            }
        }

        public uint TimeOut
        {
            get
            {
                return timeOut;
            }
            set
            {
                timeOut = value;
            }
        }

        public string MailFrom
        {
            get
            {
                return mailFrom;
            }
            set
            {
                mailFrom = value;
            }
        }

        public List<string> MailTo
        {
            get
            {
                return mailTo;
            }
            set
            {
                mailTo = value;
            }
        }

        public List<string> MailCC
        {
            get
            {
                return mailCC;
            }
            set
            {
                mailCC = value;
            }
        }

        public List<string> MailBCC
        {
            get
            {
                return mailBCC;
            }
            set
            {
                mailBCC = value;
            }
        }

        public string Friendly
        {
            get
            {
                return friendly;
            }
            set
            {
                friendly = value;
            }
        }

        public string Subject
        {
            get
            {
                return subject;
            }
            set
            {
                subject = value;
            }
        }

        public int Priority
        {
            get
            {
                return priority;
            }
            set
            {
                priority = value;
            }
        }

        public string TextData
        {
            get
            {
                return textData;
            }
            set
            {
                textData = value;
            }
        }

        public string DomainName
        {
            get
            {
                return domainName;
            }
            set
            {
                domainName = value;
            }
        }

        public List<string> FileList
        {
            get
            {
                return fileList;
            }
            set
            {
                fileList = value;
            }
        }

        /// <summary>
        /// Returns SMTPFAIL without creating a mail when CheckParam fails or the native lock cannot
        /// be taken. Once ESmtpCreateMail succeeds, each return path destroys the mail and then
        /// unlocks, in that order. Returning from inside the lock statement still releases
        /// sendLock.
        /// </summary>
        public bool Send()
        {
            int iRet;
            bool bRet = false;

            if (!CheckParam())
            {
                return SMTPFAIL;
            }

            lock (sendLock)
            {
                // If the native lock fails, nothing exists yet, so there is nothing to unlock or
                // destroy.
                int SmApiLockRet = NetworkAPI.SmtpLockFunction();
                if (SmApiLockRet != SMTPNOERROR)
                {
                    return SMTPFAIL;
                }
                iRet = NetworkAPI.ESmtpCreateMail();
                if (iRet != SMTPNOERROR)
                {
                    // Creation failed, so there is no mail to destroy; only the native lock is
                    // released.
                    NetworkAPI.SmtpUnlockFunction();
                    return SMTPFAIL;
                }

                //mail server 
                NetworkAPI.ESmtpSetMailServer(serverName, portNumber);

                //set the time out
                NetworkAPI.ESmtpSetTimeout(timeOut);

                // The TLS bit is ORed in here, not in the EnableTLS setter, so it joins whatever
                // SetMailAuth already stored before ESmtpSetAuthentication reads the combined
                // value.
                if (enableTLS)
                {
                    authAlg = authAlg | ESMTPTLS;
                }
                //settings for certification
                NetworkAPI.ESmtpSetAuthentication(authAlg, userName, userPassword);

                if (!string.IsNullOrEmpty(domainName))
                {
                    NetworkAPI.ESmtpSetDomain(domainName);
                }

                //add the sender mail address
                iRet = NetworkAPI.ESmtpAddHeaderItem(mailFrom, friendly, TYPEFROM);
                // Only the From header carries the Friendly display name.
                if (iRet != SMTPNOERROR)
                {
                    NetworkAPI.ESmtpDestroyMail();
                    NetworkAPI.SmtpUnlockFunction();
                    return SMTPFAIL;
                }

                //add the recipient mail address
                foreach (string mailaddress in mailTo)
                {
                    // Recipients are added with no display name. One rejected address aborts the
                    // whole mail instead of being skipped.
                    iRet = NetworkAPI.ESmtpAddHeaderItem(mailaddress, null, TYPETO);
                    if (iRet != SMTPNOERROR)
                    {
                        NetworkAPI.ESmtpDestroyMail();
                        NetworkAPI.SmtpUnlockFunction();
                        return SMTPFAIL;
                    }
                }

                //add the cc and bcc mail addresses
                foreach (string mailaddress in mailCC)
                {
                    iRet = NetworkAPI.ESmtpAddHeaderItem(mailaddress, null, TYPECC);
                    if (iRet != SMTPNOERROR)
                    {
                        NetworkAPI.ESmtpDestroyMail();
                        NetworkAPI.SmtpUnlockFunction();
                        return SMTPFAIL;
                    }
                }
                // BCC addresses use the same header call as TO and CC and differ only in the
                // TYPEBCC kind.
                foreach (string mailaddress in mailBCC)
                {
                    iRet = NetworkAPI.ESmtpAddHeaderItem(mailaddress, null, TYPEBCC);
                    if (iRet != SMTPNOERROR)
                    {
                        NetworkAPI.ESmtpDestroyMail();
                        NetworkAPI.SmtpUnlockFunction();
                        return SMTPFAIL;
                    }
                }

                //set the subject
                iRet = NetworkAPI.ESmtpSetSubject(subject);
                if (iRet != SMTPNOERROR)
                {
                    NetworkAPI.ESmtpDestroyMail();
                    NetworkAPI.SmtpUnlockFunction();
                    return SMTPFAIL;
                }
                //priority
                NetworkAPI.ESmtpSetPriority(priority);

                //set the text
                byte[] temp = Encoding.UTF8.GetBytes(textData);
                // The UTF-8 round trip gives a string whose encoding is exactly temp.Length bytes,
                // and that byte count, not the character count, is passed as the length. For
                // example, "héllo" is 5 characters but 6 bytes. Unpaired surrogates turn into
                // U+FFFD during the round trip, which keeps the string and the count in step.
                String newtextData = Encoding.UTF8.GetString(temp);
                iRet = NetworkAPI.ESmtpAddContentsText(newtextData, (uint)temp.Length);
                if (iRet != SMTPNOERROR)
                {
                    NetworkAPI.ESmtpDestroyMail();
                    NetworkAPI.SmtpUnlockFunction();
                    return SMTPFAIL;
                }

                //set the attachment file
                for (int i = 0; i < fileList.Count; i++)
                {
                    // Attachments are added by path in list order; the first one the native call
                    // rejects aborts the send.
                    iRet = NetworkAPI.ESmtpAddFile(fileList[i]);
                    if (iRet != SMTPNOERROR)
                    {
                        NetworkAPI.ESmtpDestroyMail();
                        NetworkAPI.SmtpUnlockFunction();
                        return SMTPFAIL;
                    }
                }

                // The mail is destroyed and the lock released before the result is tested, so
                // cleanup happens whether ESmtpSend succeeded or not.
                iRet = NetworkAPI.ESmtpSend();

                NetworkAPI.ESmtpDestroyMail();
                NetworkAPI.SmtpUnlockFunction();

                if ((iRet != SMTPNOERROR))
                {
                    return SMTPFAIL;
                }
            }
            return SMTPOK;
        }

        /// <summary>
        /// Checks only what is needed to compose a mail: sender, subject, body and at least one TO
        /// address. Server name, port and CC or BCC entries are not validated.
        /// </summary>
        private bool CheckParam()
        {
            if (string.IsNullOrEmpty(mailFrom) ||
                string.IsNullOrEmpty(subject) ||
                string.IsNullOrEmpty(textData) ||
                mailTo == null ||
                mailTo.Count == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// ORs ESMTPAUTH and the raw MailAuth value into authAlg and stores the credentials for the
        /// next Send. Since authAlg is never reset, calling this twice with different MailAuth
        /// values leaves both values' bits set.
        /// </summary>
        public void SetMailAuth(MailAuth esmtpLogin, string username, string password)
        {
            authAlg = authAlg | ESMTPAUTH | (int)esmtpLogin;
            userName = username;
            userPassword = password;
        }

        /// <summary>
        /// Climbs two levels from the application base directory, via GetParent and then Parent,
        /// and appends xml\SystemConfig.xml. If that ancestor is null, the base directory string is
        /// returned as it is.
        /// </summary>
        private string GetConfigFilePath()
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;

            DirectoryInfo DirInfoParentParent = Directory.GetParent(baseDir).Parent;

            if (DirInfoParentParent != null)
            {
                string strParentParent = DirInfoParentParent.FullName;

                baseDir = Path.Combine(strParentParent, "xml\\SystemConfig.xml");
            }

            return baseDir;
        }

        private string GetDefaultLanguage()
        {
            string path = GetConfigFilePath();

            var doc = new XmlDocument();
            // A null resolver stops Load from fetching external DTDs or entities the file refers
            // to.
            doc.XmlResolver = null;
            // A missing or malformed file makes Load throw, and nothing here catches it.
            doc.Load(path);

            // Selects the Property element named DefaultLanguage directly under the
            // GaiaSystemConfig root; only its value attribute is used.
            XmlNode node = doc.SelectSingleNode("/GaiaSystemConfig/Property[@name='DefaultLanguage']");

            // DefaultLanguage exits.
            if (node != null && node.Attributes != null && node.Attributes["value"] != null && languages.Contains(node.Attributes["value"].Value.Trim()))
            {
                // Example: " GUI.Lang.DE " is trimmed and returned as GUI.Lang.DE. By contrast,
                // "gui.lang.de", a missing value attribute or a missing element all lead to the
                // English path.
                return node.Attributes["value"].Value.Trim();
            }
            // DefaultLanguage not exits.
            else
            {
                return LANG_EN_PATH;
            }
        }
    }
}
