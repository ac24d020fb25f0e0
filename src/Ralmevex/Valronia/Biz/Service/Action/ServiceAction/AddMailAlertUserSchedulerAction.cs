/*
 * Scheduled job that mails a user or a user group a notice built from the "ResetDay" mail
 * template, with a date derived from a term in days. The constructor turns the scheduler object's
 * user id and the passed settings into the action-info dictionary. DoExecute later reads only that
 * dictionary: it localizes the template's two message parts, sends the mail through the mail
 * manager's server and writes a success or error line to the schedule log. No exception leaves
 * DoExecute.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Service.Action;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    using System;
    using System.Collections.Generic;
    using Ralmevex.Valronia.Biz.Common;
    using Ralmevex.Valronia.Biz.Common.Inform;
    using Ralmevex.Valronia.Biz.Common.User;
    using Ralmevex.Valronia.Biz.Inform;
    using System.Runtime.Serialization;

    [DataContract]
    public class AddMailAlertUserSchedulerAction : SchedulerAction
    {
        private readonly Dictionary<string, string> dic;
        private readonly string sessionId;
        private readonly string userType;
        private readonly string ID;
        private readonly string languageType;

        public AddMailAlertUserSchedulerAction(SchedulerObject obj, Dictionary<string, string> dic, string sessionId)
            : base(obj, sessionId)
        {
            this.dic = dic;
            this.sessionId = sessionId;

            // A "g." prefix marks a group id. Replace removes every "g." in the string, so "g.12"
            // becomes id "12" with type "group"; obj.UserID must not be null.
            if (obj.UserID.StartsWith("g."))
            {
                this.ID = obj.UserID.Replace("g.", "");

                this.userType = "group";
            }
            else
            {
                this.ID = obj.UserID;

                this.userType = "user";
            }

            // Replaces the dictionary assigned above with a fresh one that holds only the keys
            // DoExecute reads; the passed dic still supplies the optional term and language.
            this.dic = new Dictionary<string, string>() { { "UserID", this.ID }, { "UserType", this.userType } };

            if (dic.ContainsKey("UsageMailBeforeExpireTerm"))
            {
                this.dic.Add("UsageMailBeforeExpireTerm", dic["UsageMailBeforeExpireTerm"]);
            }

            if (dic.ContainsKey("languageType"))
            {
                this.dic.Add("languageType", dic["languageType"]);
            }
            else
            {
                // Default language when the caller gives none, so DoExecute's lookup of
                // languageType always finds the key.
                this.dic.Add("languageType", "GUI.Lang.EN");
            }

            // DoExecute reads this info back through GetActionInfo, not through the fields set
            // above.
            this.SetActionInfo(this.dic);
            this.SetActionType("MailAlert");
        }

        public override void DoExecute(SchedulerAction act)
        {
            string value0 = string.Empty;
            string value1 = string.Empty;
            int terminateDays = 0;
            try
            {
                // Without the term key, terminateDays stays 0. A non-numeric value makes int.Parse
                // throw, which the catch below logs as an error.
                if (GetActionInfo() != null && GetActionInfo().ContainsKey("UsageMailBeforeExpireTerm"))
                {
                    terminateDays = int.Parse(GetActionInfo()["UsageMailBeforeExpireTerm"]);
                }

                InformComponent informCom = InformFactory.GetInstance().GetComponent();
                MailManager mailManager = (MailManager)informCom.GetMailManager();
                IMailTemplate mailTemplate = mailManager.GetMailTemplate("ResetDay");

                GuiLanguagePackage lp = new GuiLanguagePackage(this.GetActionInfo()["languageType"]);

                mailTemplate.Properties.TryGetValue("message0", out value0);
                mailTemplate.Properties.TryGetValue("message1", out value1);

                // Template messages are used as language-package keys and replaced by their
                // localized text; empty or missing ones stay empty.
                if (!string.IsNullOrEmpty(value0))
                {
                    value0 = lp.GetValue(value0);
                }

                if (!string.IsNullOrEmpty(value1))
                {
                    value1 = lp.GetValue(value1);
                }

                // The date is today plus terminateDays minus one, formatted with the yyyy/MM/dd
                // pattern. A term of 7 gives the date six days ahead, and a missing term (0) gives
                // yesterday.
                string content = value0 + DateTime.Now.AddDays(terminateDays - 1).ToString("yyyy/MM/dd") + value1;
                string userType = this.GetActionInfo()["UserType"];

                IUserComponent userCom = UserFactory.GetInstance().GetComponent();
                Mail mail = (Mail)mailManager.CreateMail();
                mail.SetMailTitle(mailTemplate.Title);

                // The body is the header, the message line and the footer, each ending in CRLF.
                string mailContent = string.Format("{0}\r\n{1}\r\n{2}\r\n", mailTemplate.Header, content, mailTemplate.Footer);

                mail.SetMailMessage(mailContent);

                String username = string.Empty;

                // Any type other than "user", compared case-insensitively, is handled as a group.
                if (userType.ToLowerInvariant().Equals("user"))
                {
                    mail.SetTo(userCom.GetUser(int.Parse(this.GetActionInfo()["UserID"])));
                    username = userCom.GetUser(int.Parse(this.GetActionInfo()["UserID"])).GetUserName();
                }
                else
                {
                    // For a group, the group is set as recipient and its "email" property is also
                    // set as the single address; if that property is absent, TryGetValue leaves
                    // email null.
                    mail.SetTo(userCom.GetGroup(int.Parse(this.GetActionInfo()["UserID"])));
                    IUserGroup group = userCom.GetGroup(int.Parse(this.GetActionInfo()["UserID"]));
                    string email = string.Empty;
                    group.GetPropertys().TryGetValue("email", out email);
                    mail.SingleMailAddress = email;
                    username = group.GetGroupName();
                }

                mail.Server = mailManager.GetMailServer();

                // Send returning 1 counts as success; any other value is logged as an error.
                if (mail.Send() == 1)
                {
                    ScheduleLog.Log(DateTime.Now, "AddMailAlertUserSchedulerAction", ExecuteResult.Success, "To: " + username);
                }
                else
                {
                    ScheduleLog.Log(DateTime.Now, "AddMailAlertUserSchedulerAction", ExecuteResult.Error, "To: " + username + ":");
                }
            }
            catch
            {
                // Any failure, including a bad term value, logs only "To: " with no name, whatever
                // step failed.
                ScheduleLog.Log(DateTime.Now, "AddMailAlertUserSchedulerAction", ExecuteResult.Error, "To: ");
            }
        }
    }
}
