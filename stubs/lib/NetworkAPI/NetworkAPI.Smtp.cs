// Stand-in for the SMTP functions of the printer vendor's native NetworkAPI DLL, used by ComMail:
// one mail at a time (SmtpLockFunction/SmtpUnlockFunction), built by the ESmtp* calls and sent
// through System.Net.Mail.SmtpClient. Return codes: 0 = success, anything else = failure.
using System;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Threading;

namespace Ralmevex.Valronia.Biz.ComApi
{
    public partial class NetworkAPI
    {
        private const int ESMTPTLS = 0x04;
        private const int ESMTPAUTH = 0x08;

        private const int TYPEREPLY = 1;
        private const int TYPEFROM = 2;
        private const int TYPETO = 3;
        private const int TYPECC = 4;
        private const int TYPEBCC = 5;

        private static readonly SemaphoreSlim smtpLock = new SemaphoreSlim(1, 1);

        private static MailMessage mail;
        private static string mailServer;
        private static int mailPort = 25;
        private static int mailTimeout = 10;
        private static int authentication;
        private static string authUser;
        private static string authPassword;
        private static string mailDomain;

        public static int SmtpLockFunction()
        {
            smtpLock.Wait();
            return RESULT_OK;
        }

        public static int SmtpUnlockFunction()
        {
            smtpLock.Release();
            return RESULT_OK;
        }

        public static int ESmtpCreateMail()
        {
            mail = new MailMessage { BodyEncoding = Encoding.UTF8, SubjectEncoding = Encoding.UTF8 };
            mailServer = null;
            mailPort = 25;
            authentication = 0;
            authUser = null;
            authPassword = null;
            mailDomain = null;
            return RESULT_OK;
        }

        public static int ESmtpSetMailServer(string serverName, uint portNumber)
        {
            mailServer = serverName;
            mailPort = (int)portNumber;
            return RESULT_OK;
        }

        /// <summary>
        /// Seconds.
        /// </summary>
        public static int ESmtpSetTimeout(uint timeOut)
        {
            mailTimeout = (int)timeOut;
            return RESULT_OK;
        }

        /// <summary>
        /// authAlg: ESMTPAUTH (0x08) logs in with the user and password, ESMTPTLS (0x04) uses STARTTLS.
        /// </summary>
        public static int ESmtpSetAuthentication(int authAlg, string userName, string userPassword)
        {
            authentication = authAlg;
            authUser = userName;
            authPassword = userPassword;
            return RESULT_OK;
        }

        /// <summary>
        /// Kept with the mail; SmtpClient chooses the HELO name itself.
        /// </summary>
        public static int ESmtpSetDomain(string domainName)
        {
            mailDomain = domainName;
            return RESULT_OK;
        }

        public static int ESmtpAddHeaderItem(string address, string friendly, int type)
        {
            if (mail == null || string.IsNullOrEmpty(address))
            {
                return RESULT_ERROR;
            }
            MailAddress mailAddress;
            try
            {
                mailAddress = string.IsNullOrEmpty(friendly) ? new MailAddress(address) : new MailAddress(address, friendly, Encoding.UTF8);
            }
            catch (FormatException)
            {
                return RESULT_ERROR;
            }
            switch (type)
            {
                case TYPEREPLY: mail.ReplyToList.Add(mailAddress); break;
                case TYPEFROM: mail.From = mailAddress; break;
                case TYPETO: mail.To.Add(mailAddress); break;
                case TYPECC: mail.CC.Add(mailAddress); break;
                case TYPEBCC: mail.Bcc.Add(mailAddress); break;
                default: return RESULT_ERROR;
            }
            return RESULT_OK;
        }

        public static int ESmtpSetSubject(string subject)
        {
            if (mail == null)
            {
                return RESULT_ERROR;
            }
            mail.Subject = subject;
            return RESULT_OK;
        }

        /// <summary>
        /// 1-2 high, 3 normal, 4-5 low.
        /// </summary>
        public static int ESmtpSetPriority(int priority)
        {
            if (mail == null)
            {
                return RESULT_ERROR;
            }
            mail.Priority = priority <= 2 ? MailPriority.High : (priority >= 4 ? MailPriority.Low : MailPriority.Normal);
            return RESULT_OK;
        }

        public static int ESmtpAddContentsText(string text, uint length)
        {
            if (mail == null)
            {
                return RESULT_ERROR;
            }
            mail.Body += text;
            return RESULT_OK;
        }

        public static int ESmtpAddFile(string fileName)
        {
            if (mail == null || !File.Exists(fileName))
            {
                return RESULT_ERROR;
            }
            mail.Attachments.Add(new Attachment(fileName));
            return RESULT_OK;
        }

        public static int ESmtpSend()
        {
            if (mail == null || string.IsNullOrEmpty(mailServer))
            {
                return RESULT_ERROR;
            }
            try
            {
                using (var client = new SmtpClient(mailServer, mailPort))
                {
                    client.Timeout = Math.Max(1, mailTimeout) * 1000;
                    client.EnableSsl = (authentication & ESMTPTLS) != 0;
                    if ((authentication & ESMTPAUTH) != 0)
                    {
                        client.Credentials = new NetworkCredential(authUser, authPassword);
                    }
                    client.Send(mail);
                }
                return RESULT_OK;
            }
            catch (Exception)
            {
                return RESULT_ERROR;
            }
        }

        public static int ESmtpDestroyMail()
        {
            if (mail != null)
            {
                mail.Dispose();
                mail = null;
            }
            return RESULT_OK;
        }
    }
}
