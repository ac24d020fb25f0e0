/*
 * Saves one submitted mail configuration in two stores. The constructor replaces the model's three
 * password fields with their decrypted form. DoExecute then writes the directory-collection values
 * as Collect.* system settings, copies the SMTP and POP3 values onto the mail manager's current
 * MailServer and saves it. The settings are written first, so a parse failure while filling the
 * mail server leaves the Collect.* values already stored.
 */
namespace Ralmevex.Valronia.Biz.Service.Action
{
    using System;
    using Ralmevex.Valronia.Biz.Common.ComApi;
    using Ralmevex.Valronia.Biz.Common.Inform;
    using Ralmevex.Valronia.Biz.Common.Setting;
    using Ralmevex.Valronia.Biz.Inform;

    public class SavaMailServerConfigAction : Action
    {
        private readonly Models.MailServerModel mailServerInfo;

        /// <summary>
        /// Decryption happens once, here, and the results are written back onto the held model, so
        /// SaveADServer and SaveMailServer only ever read plain passwords.
        /// </summary>
        public SavaMailServerConfigAction(Models.MailServerModel model)
        {
            this.mailServerInfo = model;
            this.mailServerInfo.CollectPassword =  DecryptedPasswordData(model.CollectPassword);
            this.mailServerInfo.PopServerPassword = DecryptedPasswordData(model.PopServerPassword);
            this.mailServerInfo.SmtpServerPassword = DecryptedPasswordData(model.SmtpServerPassword);
        }

        public override void DoExecute(Action act)
        {
            this.SaveADServer();
            this.SaveMailServer();
        }

        /// <summary>
        /// A null or empty field is stored as the literal text "null", so each Collect.* setting
        /// always gets a non-empty string. For example, an empty CollectPort is saved as "null",
        /// not "".
        /// </summary>
        private void SaveADServer()
        {
            ISetting isetting = SettingFactory.GetInstance().GetComponent();
            isetting.SetSystemSetting("Collect.DomainName", string.IsNullOrEmpty(mailServerInfo.CollectDomainName) ? "null" : mailServerInfo.CollectDomainName);
            isetting.SetSystemSetting("Collect.LogonName", string.IsNullOrEmpty(mailServerInfo.CollectLogonName) ? "null" : mailServerInfo.CollectLogonName);
            isetting.SetSystemSetting("Collect.Password", string.IsNullOrEmpty(mailServerInfo.CollectPassword) ? "null" : mailServerInfo.CollectPassword );
            isetting.SetSystemSetting("Collect.Port", string.IsNullOrEmpty(mailServerInfo.CollectPort) ? "null" : mailServerInfo.CollectPort );
            isetting.SetSystemSetting("Collect.BaseDN", string.IsNullOrEmpty(mailServerInfo.CollectBaseDN) ? "null" : mailServerInfo.CollectBaseDN );
            isetting.SetSystemSetting("Collect.SerachUserFlag", string.IsNullOrEmpty(mailServerInfo.CollectSerachUserFlag) ? "null" : mailServerInfo.CollectSerachUserFlag );
            isetting.SetSystemSetting("Collect.CurrentUser", string.IsNullOrEmpty(mailServerInfo.CollectCurrentUser) ? "null" : mailServerInfo.CollectCurrentUser);
        }

        /// <summary>
        /// Edits the MailServer returned by the mail manager in place and persists it only through
        /// the final Save. A throw from any parse below therefore leaves the server unsaved.
        /// </summary>
        private void SaveMailServer()
        {
            InformComponent inform = InformFactory.GetInstance().GetComponent() as InformComponent;
            IMailManager manager = inform.GetMailManager();
            MailServer mailServer = manager.GetMailServer();

            // MailAuth must name a MailAuth member exactly (case-sensitive) or give its numeric
            // value. Null or unknown text makes Enum.Parse throw.
            mailServer.MailAuth = (MailAuth)Enum.Parse(typeof(MailAuth), mailServerInfo.MailAuth);
            mailServer.DisplayName = mailServerInfo.MailName;
            mailServer.FromMailAddress = mailServerInfo.MailAddress;

            mailServer.SmtpServer = mailServerInfo.SmtpServerAddress;
            mailServer.SmtpPort = mailServerInfo.SmtpPort;
            mailServer.SmtpUserName = mailServerInfo.SmtpServerUserName;
            mailServer.SmtpPassword = mailServerInfo.SmtpServerPassword;
            // Null or empty retry text becomes 0. Any other text must be an integer, or int.Parse
            // throws.
            mailServer.SmtpRetry = string.IsNullOrEmpty(mailServerInfo.SmtpRetryTimes) ? 0 :  int.Parse(mailServerInfo.SmtpRetryTimes);
            // Only null maps to false. Any other string must read true or false, in any letter
            // case, or Boolean.Parse throws. The three flags below follow the same rule.
            mailServer.SmtpIsSupportTLS = mailServerInfo.IsSmtpTLSSSLSupport != null && Boolean.Parse(mailServerInfo.IsSmtpTLSSSLSupport);
            mailServer.SmtpIsSupportCRAMMD5 = mailServerInfo.IsSmtpCRAMMD5Support != null && Boolean.Parse(mailServerInfo.IsSmtpCRAMMD5Support);
            mailServer.SmtpTestMailAddress = mailServerInfo.SmtpTestAddressee;

            mailServer.Pop3Server = mailServerInfo.PopServerAddress;
            mailServer.Pop3Port = mailServerInfo.PopPort;
            mailServer.Pop3UserName = mailServerInfo.PopServerUserName;
            mailServer.Pop3Password = mailServerInfo.PopServerPassword;
            // Unlike SmtpRetry, an empty interval leaves Pop3ReceiveSpan at the value the loaded
            // MailServer already had.
            if (!string.IsNullOrEmpty(mailServerInfo.PopReceiveInterval))
            {
                mailServer.Pop3ReceiveSpan = int.Parse(mailServerInfo.PopReceiveInterval);
            }
            mailServer.Pop3IsSupportTLS = mailServerInfo.IsPopTLSSSLSupport != null && Boolean.Parse(mailServerInfo.IsPopTLSSSLSupport);
            mailServer.Pop3IsSupportAPOP = mailServerInfo.IsPopAPOPSupport != null && Boolean.Parse(mailServerInfo.IsPopAPOPSupport);
            
            mailServer.Save();
        }
    }
}
