/*
 * Saves a mail template from the model. When TemplateName is non-empty, the template of that name
 * is fetched from the mail manager, or a new one is created. Its title, header, footer and name
 * are copied from the model, and Save is called. An empty name saves nothing, and no result is
 * set.
 */
using System;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Inform;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// メールテンプレートを保存するアクション
    /// </summary>
    class SaveMailTemplateConfigAction : Action
    {
        private readonly SendMailModel sendMailConfigInfo;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="model">メールテンプレート設定モデル</param>
        public SaveMailTemplateConfigAction(SendMailModel model)
        {
            this.sendMailConfigInfo = model;
        }

        /// <summary>
        /// アクションの実行
        /// </summary>
        /// <param name="act">結果を戻す場合、使用する変数</param>
        public override void DoExecute(Action act)
        {
            InformComponent component = InformFactory.GetInstance().GetComponent();
            // The mail manager is cast to the concrete MailManager type, so any other
            // implementation returned here makes the cast throw.
            MailManager mailManage = (MailManager)component.GetMailManager();
            if (!string.IsNullOrEmpty(sendMailConfigInfo.TemplateName))
            {
                IMailTemplate mailTemplate = mailManage.GetMailTemplate(sendMailConfigInfo.TemplateName);
                if (mailTemplate == null)
                {
                    mailTemplate = new MailTemplate();
                }
                mailTemplate.Title = sendMailConfigInfo.Title;
                mailTemplate.Header = sendMailConfigInfo.HeadContent;
                mailTemplate.Footer = sendMailConfigInfo.Footer;
                mailTemplate.TemplateName = sendMailConfigInfo.TemplateName;
                mailTemplate.Save();
            }
        }
    }
}
