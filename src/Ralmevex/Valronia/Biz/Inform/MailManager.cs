/*
 * Provides one shared MailManager that creates Mail objects bound to the shared MailServer, looks
 * up mail templates by name, and reads or saves the server's file size and file count limits. The
 * constructor fetches the MailServer singleton and the template list from MailTemplateManager
 * once, and every later call works on those two references. Each setter checks that its value is
 * positive, assigns it on MailServer and calls Save. Release disposes both the template manager
 * and the mail server.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;


namespace Ralmevex.Valronia.Biz.Inform
{
    /// <summary>
    /// メールマネージャークラスです。
    /// </summary>
    public class MailManager : IMailManager
    {
        private static volatile MailManager instance;
        private static volatile object lockOjb = new Object();

        private List<IMailTemplate> mailTemplates;
        private MailServer mailServer;

        /// <summary>
        /// インスタンスのコストラクタです。
        /// </summary>
        private MailManager()
        {
            mailServer = MailServer.GetInstance();

            MailTemplateManager mailTemplateManager = MailTemplateManager.GetInstance();

            // The list is taken once here; GetMailTemplate searches this reference instead of
            // asking MailTemplateManager again.
            mailTemplates = mailTemplateManager.GetMailTemplates();
        }

        /// <summary>
        /// シングルトン・パータンのメソッド、インスタンスを返す。
        /// </summary>
        /// <returns>MailManagerインスタンスオブジェクト</returns>
        public static MailManager GetInstance()
        {
            // The outer test avoids locking once the instance exists. The inner test keeps two
            // racing first callers from building two instances.
            if (instance == null)
            {
                lock (lockOjb)
                {
                    if (instance == null)
                    {
                        instance = new MailManager();
                    }
                }
            }

            return instance;
        }

        /// <summary>
        /// メールインスタンスを作成します。
        /// </summary>
        /// <returns>メールのインスタンス</returns>
        public IMail CreateMail()
        {
            Mail mail = new Mail();

            // Every mail receives the manager's single MailServer reference.
            mail.Server = mailServer;

            return mail;
        }

        /// <summary>
        /// テスト用メールインスタンスを作動する。
        /// </summary>
        public IMail CreateTestMail()
        {
            // Differs from CreateMail only in the preset test address and the fixed message body.
            Mail mail = new Mail();
            //テストメールの送信先アドレス
            mail.TestMailAddress = mailServer.SmtpTestMailAddress;
            mail.Server = mailServer;
            mail.SetMailMessage("This is a test mail.");

            return mail;
        }

        public MailServer GetMailServer()
        {
            return mailServer;
        }

        /// <summary>
        /// テンプレートリストから、指定のテンプレートを取得する。
        /// </summary>
        /// <param name="templateName">テンプレート名</param>
        /// <returns>メールテンプレートのインスタンス</returns>
        public IMailTemplate GetMailTemplate(string templateName)
        {
            if (string.IsNullOrEmpty(templateName))
            {
                throw new GaiaException("templateName is null",
                                          GaiaError.CODE_ERROR,
                                          GaiaLevel.DEV);
            }

            // Returns the first template whose TemplateName equals templateName under an exact,
            // case-sensitive comparison, or null when none matches.
            return mailTemplates.FirstOrDefault(delegate(IMailTemplate template)
                {
                    return template.TemplateName == templateName;
                });
        }

        public int GetMaxFileSize()
        {
            return mailServer.MaxFileSize;
        }

        public int GetMaxFileNumber()
        {
            return mailServer.MaxFileNumber;
        }

        public void SetMaxFileSize(int maxSize)
        {
            if (maxSize <= 0)
            {
                throw new GaiaException(
                    "Setting file maxsize is invalid.",
                  GaiaError.CODE_ERROR,
                  GaiaLevel.DEV);
            }

            mailServer.MaxFileSize = maxSize;
            // Save runs after the assignment so that it stores the new value.
            mailServer.Save();
        }


        public void SetMaxFileNumber(int number)
        {
            if (number <= 0)
            {
                throw new GaiaException(
                     "Setting file number is invalid.",
                   GaiaError.CODE_ERROR,
                   GaiaLevel.DEV);
            }

            mailServer.MaxFileNumber = number;
            mailServer.Save();
        }

        internal void Release()
        {
            // Fetches the template manager singleton again and disposes it, then disposes the mail
            // server. The manager's own mailServer and mailTemplates references are left in place.
            MailTemplateManager.GetInstance().Dispose();
            mailServer.Dispose();
        }

      
    }
}
