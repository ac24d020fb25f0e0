/*
 * Holds one mail template's sender, title, header, footer and named properties, and turns them
 * into a mail obtained from MailManager. Save passes the whole template to MailTemplateManager.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Inform;

namespace Ralmevex.Valronia.Biz.Inform
{
    /// <summary>
    /// メールテンプレート。xml\Inform\MailTemplate\&lt;TemplateName&gt;.xml から読み、Save で同じファイルに書く。
    /// </summary>
    public class MailTemplate : IMailTemplate
    {
        public string TemplateName { get; set; }

        public string From { get; set; }

        public string FromAddress { get; set; }

        public string Title { get; set; }

        public string Header { get; set; }

        public string Footer { get; set; }

        public Dictionary<string, string> Properties { get; set; }

        /// <summary>
        /// 差出人、件名、本文（ヘッダー、プロパティ "Message"、フッター）を設定したメールを作る
        /// </summary>
        public IMail CreateMail()
        {
            IMail mail = MailManager.GetInstance().CreateMail();
            // SetFrom is called only when both the display name and the address are non-empty, so
            // a template with just one of them sets no sender.
            if (!string.IsNullOrEmpty(From) && !string.IsNullOrEmpty(FromAddress))
            {
                mail.SetFrom(From, FromAddress);
            }
            if (!string.IsNullOrEmpty(Title))
            {
                mail.SetMailTitle(Title);
            }
            string message = null;
            if (Properties != null)
            {
                Properties.TryGetValue("Message", out message);
            }
            // Null parts become empty strings, so the body is always three parts joined by
            // Environment.NewLine; e.g. Header "Hi", no Message property and Footer "Bye" give
            // "Hi", a blank line, then "Bye".
            mail.SetMailMessage(string.Join(Environment.NewLine, Header ?? string.Empty, message ?? string.Empty, Footer ?? string.Empty));
            return mail;
        }

        public void Save()
        {
            MailTemplateManager.GetInstance().SaveMailTemplate(this);
        }
    }
}
