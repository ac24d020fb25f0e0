/*
 * Sends a test mail through SMTP settings taken from a MailServerModel rather than from the saved
 * server settings. The constructor replaces the model's three passwords with their decrypted
 * values. DoExecute overrides a clone of the configured server with the model's values, then
 * stores the Send result on the passed action.
 */
using System;
using Ralmevex.Valronia.Biz.Models;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Inform;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class TestSmtpSendMailAction : Action
    {
        private readonly MailServerModel mailServerInfo;

        private Ralmevex.Valronia.Biz.Common.ComApi.MailAuth mailAuth;

        public TestSmtpSendMailAction(MailServerModel model)
        {
            this.mailServerInfo = model;
            // The decrypted values replace the encrypted ones on mailServerInfo, and DoExecute
            // uses them directly.
            this.mailServerInfo.CollectPassword = DecryptedPasswordData(model.CollectPassword);
            this.mailServerInfo.PopServerPassword = DecryptedPasswordData(model.PopServerPassword);
            this.mailServerInfo.SmtpServerPassword = DecryptedPasswordData(model.SmtpServerPassword);
        }

        public override void DoExecute(Action act)
        {
            InformComponent com = InformFactory.GetInstance().GetComponent();
            IMailManager mailManager = com.GetMailManager();
            Mail mail = (Mail)mailManager.CreateTestMail();
            // Fields not overridden below keep whatever the clone of the configured server
            // carries.
            mail.Server = mailManager.GetMailServer().Clone();
            mail.Server.DisplayName = mailServerInfo.MailName;
            mail.Server.FromMailAddress = mailServerInfo.MailAddress;

            //测使用设置的服务器来发送
            mail.Server.SmtpServer = mailServerInfo.SmtpServerAddress;
            mail.Server.SmtpPort = mailServerInfo.SmtpPort;
            mail.Server.SmtpUserName = mailServerInfo.SmtpServerUserName;
            mail.Server.SmtpPassword = mailServerInfo.SmtpServerPassword;
            // An empty retry count means 0; any other value must be an integer.
            mail.Server.SmtpRetry = string.IsNullOrEmpty(mailServerInfo.SmtpRetryTimes) ? 0 : int.Parse(mailServerInfo.SmtpRetryTimes);
            // bool.Parse accepts only "true" or "false", ignoring case; empty text throws.
            mail.Server.SmtpIsSupportTLS = bool.Parse(mailServerInfo.IsSmtpTLSSSLSupport);
            mail.TestMailAddress = this.mailServerInfo.SmtpTestAddressee;
            mail.SetFrom(mailServerInfo.MailName, mailServerInfo.MailAddress);
            mail.SetMailTitle("test");
            // Case-insensitive enum parse, so "login" matches a member named Login; an empty value
            // falls back to No.
            mail.Server.MailAuth = string.IsNullOrEmpty(mailServerInfo.MailAuth) ? Common.ComApi.MailAuth.No : (Common.ComApi.MailAuth)Enum.Parse(typeof(Common.ComApi.MailAuth), mailServerInfo.MailAuth, true);
            // The Send return value is stored on the passed action, not on this one.
            act.SetResult(mail.Send());
        }
    }
}
