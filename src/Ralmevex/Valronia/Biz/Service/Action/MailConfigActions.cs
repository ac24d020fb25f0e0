/*
 * Both actions reach the MailManager through the inform component factory and hand one object to
 * act.SetResult. The server action returns the mail server settings after replacing the POP3 and
 * SMTP passwords with what EncryptedPasswordData returns for them. The template action copies a
 * named template's title, header and footer into the caller's SendMailModel.
 */
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Inform;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// メールサーバ設定を取得するアクション。Both passwords of the shared mail server are encrypted
    /// in place for the answer; RecoverMailServerAction, called after every read, decrypts them back.
    /// </summary>
    public class GetMailServerAction : Action
    {
        public override void DoExecute(Action act)
        {
            InformComponent component = InformFactory.GetInstance().GetComponent();
            MailManager mailManager = (MailManager)component.GetMailManager();
            MailServer mailServer = mailManager.GetMailServer();
            mailServer.Pop3Password = EncryptedPasswordData(mailServer.Pop3Password);
            mailServer.SmtpPassword = EncryptedPasswordData(mailServer.SmtpPassword);
            act.SetResult(mailServer);
        }
    }

    /// <summary>
    /// メールテンプレートを取得するアクション（モデルのテンプレート名で読み、タイトル・ヘッダ・フッタを埋める）
    /// </summary>
    public class GetMailTemplateAction : Action
    {
        private readonly SendMailModel model;

        public GetMailTemplateAction(SendMailModel model)
        {
            this.model = model;
        }

        public override void DoExecute(Action act)
        {
            InformComponent component = InformFactory.GetInstance().GetComponent();
            MailManager mailManager = (MailManager)component.GetMailManager();
            // A null or empty template name skips the lookup. An unknown name, where
            // GetMailTemplate returns null, leaves the model's own title, header and footer
            // untouched. In every case the model is still returned.
            if (!string.IsNullOrEmpty(model.TemplateName))
            {
                IMailTemplate mailTemplate = mailManager.GetMailTemplate(model.TemplateName);
                if (mailTemplate != null)
                {
                    model.Title = mailTemplate.Title;
                    // The template's Header goes into HeadContent, not into a property named
                    // Header.
                    model.HeadContent = mailTemplate.Header;
                    model.Footer = mailTemplate.Footer;
                }
            }
            act.SetResult(model);
        }
    }
}
