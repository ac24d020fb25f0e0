/*
 * The constructor puts the target ID and the caller's entries into the action info. When run, the
 * job builds a condition for the PrintJobLogAggUserSendMail report and runs
 * GetPrinterJobLogAggregateUtilityAction to get its "File". It creates a mail from the template
 * named by the action type, with the comment as "Message", and addresses it to the user or group.
 * It then attaches the file from the aggregate folder and logs the outcome together with the
 * recipient.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Inform;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    /// <summary>
    /// Scheduled mail of the last cut-off period's print job aggregate of one user or user group
    /// ("g." prefix) to that user or group.
    /// </summary>
    [DataContract]
    public class AddUserSendMailSchedulerAction : SchedulerAction
    {
        public AddUserSendMailSchedulerAction(SchedulerObject obj, Dictionary<string, string> dic, string sessionId)
            : base(obj, sessionId)
        {
            // The target user is kept in the persisted action info, so the job survives a restart.
            this.dic["UserID"] = obj.UserID;
            // The merged entries must supply "user" and "language", which DoExecute reads without
            // a fallback.
            MargeDictionary(dic);
            SetActionType("UserSendMailScheduler");
        }

        public override void DoExecute(SchedulerAction act)
        {
            // Read before the try so that both log calls can name the recipient. A missing
            // "UserID" therefore throws out of DoExecute instead of being logged.
            string userId = GetActionInfo()["UserID"];
            try
            {
                var condition = new Dictionary<string, List<string>>
                {
                    {"reportID", new List<string> {"PrintJobLogAggUserSendMail"}},
                    {"collectFlag", new List<string> {"False"}},
                    {"UserID", new List<string> {userId}},
                    {"user", new List<string> {GetActionInfo()["user"]}},
                    {"language", new List<string> {GetActionInfo()["language"]}}
                };
                var report = new GetPrinterJobLogAggregateUtilityAction(condition, null);
                report.Run();
                string file = report.GetResult<Dictionary<string, string>>()["File"];

                string aggregateDir = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"),
                    SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor().GetValue("Aggregate.FolderPath").GetSystemConfigValue());

                InformComponent component = InformFactory.GetInstance().GetComponent();
                MailManager manager = (MailManager)component.GetMailManager();
                IMailTemplate template = manager.GetMailTemplate(GetActionType());
                string comment;
                GetActionInfo().TryGetValue("comment", out comment);
                // A missing comment gives an empty Message rather than null.
                template.Properties = new Dictionary<string, string> { { "Message", comment ?? string.Empty } };
                IMail mail = template.CreateMail();

                IUserComponent userComponent = UserFactory.GetInstance().GetComponent();
                // Example: "g.12" sends to group 12 and "34" sends to user 34. A non-numeric ID
                // throws FormatException, which is logged as Error.
                if (userId.StartsWith("g."))
                {
                    mail.SetTo(userComponent.GetGroup(int.Parse(userId.Substring(2))));
                }
                else
                {
                    mail.SetTo(userComponent.GetUser(int.Parse(userId)));
                }
                // With no result file, the mail is still sent, only without an attachment.
                if (!string.IsNullOrEmpty(file))
                {
                    mail.SetMailFile(new List<string> { Path.Combine(aggregateDir, file) });
                }

                // Only a Send result of 1 counts as Success; any other return value is logged as
                // Error.
                ScheduleLog.Log(DateTime.Now, "AddUserSendMailSchedulerAction", mail.Send() == 1 ? ExecuteResult.Success : ExecuteResult.Error, "To: " + userId);
            }
            catch
            {
                ScheduleLog.Log(DateTime.Now, "AddUserSendMailSchedulerAction", ExecuteResult.Error, "To: " + userId);
            }
        }
    }
}
