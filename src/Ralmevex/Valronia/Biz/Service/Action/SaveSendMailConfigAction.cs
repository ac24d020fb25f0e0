/*
 * Saves attachment limits to the stored mail server configuration, then updates or creates the
 * named mail template when a template name is given. The server is saved first, so a failure while
 * saving the template leaves the new limits in place.
 */
using Ralmevex.Valronia.Biz.Models;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Inform;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary> 
    /// 定义保存邮件配置Action
    /// </summary>
    public class SaveSendMailConfigAction : Action
    {
        /// <summary> 
        /// 发送邮件配置对象
        /// </summary>
        private readonly SendMailModel sendMailConfigInfo;

        /// <summary> 
        /// 构造函数
        /// </summary>
        /// <param name="model">Send mail model</param>
        public SaveSendMailConfigAction(SendMailModel model)
        {
            sendMailConfigInfo = model;
        }

        public override void DoExecute(Action act)
        {
            InformComponent ic = InformFactory.GetInstance().GetComponent();
            // The cast requires the inform component's mail manager to be a MailManager; any other
            // implementation throws InvalidCastException.
            MailManager mm = (MailManager)ic.GetMailManager();
            MailServer serverInfo = mm.GetMailServer();
            serverInfo.FileLimitedEnabled = sendMailConfigInfo.IsAttachmentLimit;
            // A null or empty size or count is stored as 0. Other text must parse as an integer,
            // or int.Parse throws.
            serverInfo.MaxFileSize = string.IsNullOrEmpty(sendMailConfigInfo.MaxAttachmentSize) ? 0 : int.Parse(sendMailConfigInfo.MaxAttachmentSize);
            serverInfo.MaxFileNumber = string.IsNullOrEmpty(sendMailConfigInfo.MaxAttachmentCount) ? 0 : int.Parse(sendMailConfigInfo.MaxAttachmentCount);

            serverInfo.Save();

            if (!string.IsNullOrEmpty(sendMailConfigInfo.TemplateName))
            {
                IMailTemplate mailTemplateInfo = mm.GetMailTemplate((sendMailConfigInfo.TemplateName));
                // An unknown template name gets a new template under that name.
                if (mailTemplateInfo == null)
                    mailTemplateInfo = new MailTemplate();
                // Title, header and footer are assigned without null checks, unlike the template
                // name that guards this block.
                mailTemplateInfo.Title = sendMailConfigInfo.Title;
                mailTemplateInfo.Header = sendMailConfigInfo.HeadContent;
                mailTemplateInfo.Footer = sendMailConfigInfo.Footer;
                mailTemplateInfo.TemplateName = sendMailConfigInfo.TemplateName;

                mailTemplateInfo.Save();
            }

        }
    }
}
