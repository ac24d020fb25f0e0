/*
 * Sends notification mails built from each matching entity's template, or as a plain mail.
 * Entities are fetched on every send from the component that InformFactory returns, and they match
 * either by an ID in entityIds or by event name. SendMail resolves the entity's users and groups
 * into recipients. CommonSend serves error handlers, whose event name depends on the handler
 * interface the concrete type implements, while DBSizeExceedSend serves the database size check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Biz.Inform
{
    /// <summary>
    /// エラー通知メールの共通処理。通知エンティティのうち、このハンドラのイベント
    /// （DB エラーは "database"、アクセス制御エラーは "iccard"、その他は "email"）を持つもの、
    /// または登録された ID のものへ、テンプレートから作ったメールを送る。
    /// </summary>
    public class CommonEventHandler : IInformEntity, IDBSizeExceedEventHandler
    {
        private const string DBSIZEEXCEED = "dbSizeExceed";

        /// <summary>
        /// IDs added here match whatever an entity's events are; a duplicate is not added again,
        /// and removing an unknown ID does nothing.
        /// </summary>
        private readonly List<string> entityIds = new List<string>();

        public void AddInformEntityId(string id)
        {
            if (!entityIds.Contains(id))
            {
                entityIds.Add(id);
            }
        }

        public void DeleteInfromEntityId(string id)
        {
            entityIds.Remove(id);
        }

        private string EventName
        {
            get
            {
                // The database check comes first, so a type implementing both handler interfaces
                // reports "database".
                if (this is IDBErrorEventHandler)
                {
                    return "database";
                }
                return this is IAccessControlErrorEventHandler ? "iccard" : "email";
            }
        }

        /// <summary>
        /// エラーコードと操作名を本文にして、該当する全エンティティの宛先へ送る。送信の失敗（通知コンポーネント未起動を含む）は呼出し元へ伝えない
        /// </summary>
        public void CommonSend(string errorCodes, string action)
        {
            // For errorCodes "E01" and action "read" the body is "E01 (read)"; a null or empty
            // action leaves only the codes.
            string message = string.IsNullOrEmpty(action) ? errorCodes : string.Format("{0} ({1})", errorCodes, action);
            try
            {
                foreach (InformEntity entity in GetEntities(EventName))
                {
                    // The inner catch keeps one failing entity from stopping mails to the rest.
                    try
                    {
                        SendMail(entity, message);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// DB ファイルサイズ（バイト）がエンティティのしきい値（MB）を超えていれば通知する。一通でも送れたら true
        /// </summary>
        public bool DBSizeExceedSend(string language, long myDBFileSize)
        {
            bool sent = false;
            foreach (InformEntity entity in GetEntities(DBSIZEEXCEED))
            {
                long limit;
                // With DataBaseSize "100" the limit is 104,857,600 bytes, so a 50,000,000-byte
                // file is skipped and a 200,000,000-byte file is reported; a blank or non-numeric
                // size never skips, so the mail is sent.
                if (long.TryParse(entity.DataBaseSize, out limit) && myDBFileSize < limit * 1024 * 1024)
                {
                    continue;
                }
                try
                {
                    // Unlike CommonSend, errors while listing entities reach the caller here; only
                    // per-mail failures are swallowed.
                    sent |= SendMail(entity, string.Format("Database size: {0} bytes", myDBFileSize));
                }
                catch (Exception)
                {
                }
            }
            return sent;
        }

        bool IDBSizeExceedEventHandler.Send(string language, long myDBFileSize)
        {
            return DBSizeExceedSend(language, myDBFileSize);
        }

        /// <summary>
        /// The query is lazy, so the entity list and entityIds are read only when the caller
        /// enumerates it.
        /// </summary>
        private IEnumerable<InformEntity> GetEntities(string eventName)
        {
            return InformFactory.GetInstance().GetComponent().GetAllInformEntities()
                .Where(entity => entityIds.Contains(entity.EntrtyId) || (entity.Events != null && entity.Events.Contains(eventName)));
        }

        private static bool SendMail(InformEntity entity, string message)
        {
            IMailManager mailManager = InformFactory.GetInstance().GetComponent().GetMailManager();
            IMailTemplate template = string.IsNullOrEmpty(entity.MailTemplate) ? null : mailManager.GetMailTemplate(entity.MailTemplate);
            IMail mail;
            if (template != null)
            {
                // The template's Message property is set to the body, replacing any earlier value,
                // before the mail is created from it.
                template.Properties = template.Properties ?? new Dictionary<string, string>();
                template.Properties["Message"] = message;
                mail = template.CreateMail();
            }
            else
            {
                mail = mailManager.CreateMail();
                mail.SetMailTitle(entity.EntrtyType);
                mail.SetMailMessage(message);
            }

            IUserComponent userComponent = UserFactory.GetInstance().GetComponent();
            // Recipient IDs that no longer resolve to a user or group are skipped; the result is
            // true only when Send returns 1.
            foreach (IUser user in entity.Users.Select(id => userComponent.GetUser(id)).Where(user => user != null))
            {
                mail.SetTo(user);
            }
            foreach (IUserGroup group in entity.UserGroups.Select(id => userComponent.GetGroup(id)).Where(group => group != null))
            {
                mail.SetTo(group);
            }
            return mail.Send() == 1;
        }
    }
}
