/*
 * Resets the usage expiry of one user or one user group on a schedule, re-applies access control
 * for that target, and can send a notification mail. The constructor turns the scheduler object's
 * UserID into an id and a type ("g." prefix means group) and stores them, with languageType, as
 * the action info. DoExecute reads that info back and calls the job-account reset, then
 * AccessControl with a category and id. It calls sendMail only when the target's StatusResetEnable
 * property is "true". sendMail fills the "UseStatusReset" template's Message through
 * setMailTemplateMessage, sends the mail and writes the result to ScheduleLog.
 */
using System;
namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Ralmevex.Valronia.Biz.Common.AccessControl;
    using Ralmevex.Valronia.Biz.Common.Inform;
    using Ralmevex.Valronia.Biz.Common.JobAccount;
    using Ralmevex.Valronia.Biz.Common.User;
    using Ralmevex.Valronia.Biz.Inform;
    using Ralmevex.Valronia.Biz.Models;
    using Ralmevex.Valronia.Biz.Common.Setting;
    using Ralmevex.Valronia.Biz.Service.Action;
    using Ralmevex.Valronia.Biz.Common;

    /// <summary>
    /// AddResetUserUsageExpireSchedulerAction Class
    /// </summary>
    [DataContract]
    public class AddResetUserUsageExpireSchedulerAction : SchedulerAction
    {
        #region Fields
        /// <summary>
        /// After construction this holds only UserID, UserType and languageType; sendMail reads
        /// languageType from it to pick the language package.
        /// </summary>
        private readonly Dictionary<string, string> dic;

        private readonly string sessionId;

        private readonly string userType;

        /// <summary>
        /// Numeric id as text, with "g." removed for groups; DoExecute parses it with int.Parse.
        /// </summary>
        private readonly string ID;

        private readonly string languageType;
        #endregion    

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AddResetUserUsageExpireSchedulerAction" /> class.
        /// </summary>
        /// <param name="obj">调度对象</param>
        /// <param name="dic">动作信息</param>
        /// <param name="sessionId">会话ID</param>
        public AddResetUserUsageExpireSchedulerAction(SchedulerObject obj, Dictionary<string, string> dic, string sessionId)
            : base(obj, sessionId)
        {
            this.dic = dic;
            this.sessionId = sessionId;
            // For example, "g.12" gives ID "12" and type "group", and "34" gives ID "34" and type
            // "user". Replace removes every "g." in the string, not only the leading one.
            if (obj.UserID.StartsWith("g."))
            {
                ID = obj.UserID.Replace("g.", "");
                userType = "group";
            }
            else
            {
                ID = obj.UserID;
                userType = "user";
            }
            // Rebuilds the dictionary from scratch, so only these three keys survive. The caller's
            // dictionary must contain "languageType", or the indexer throws KeyNotFoundException.
            this.dic = new Dictionary<string, string>() { { "UserID", ID }, { "UserType", userType }, { "languageType", this.dic["languageType"] } };
            // Stores the action info that DoExecute later reads through GetActionInfo.
            SetActionInfo(this.dic);
            SetActionType("ResetUsageExpire");
        }
   
        #endregion
        /// <summary>
        /// 执行任务调度
        /// </summary>
        /// <param name="act">调度对象</param>
        public override void DoExecute(SchedulerAction act)
        {
            IJobAccountComponent jobAccount = JobAccountFactory.GetInstance().GetComponent();
            IUserComponent userComponent = UserFactory.GetInstance().GetComponent();
            string status = string.Empty;
            // Without a UserType entry DoExecute does nothing. UserID must be an integer string,
            // or int.Parse throws FormatException.
            if (GetActionInfo().ContainsKey("UserType"))
            {
                int UserID = int.Parse(GetActionInfo()["UserID"]);
                // Compared case-insensitively; any type other than "user" takes the group branch.
                if (GetActionInfo()["UserType"].ToLowerInvariant().Equals("user"))
                {
                    // The user's properties are read before the reset so that StatusResetEnable
                    // can be checked afterwards.
                    Dictionary<string, string> dic = userComponent.GetUser(UserID).GetPropertys();
                   
                    bool result = jobAccount.ResetUserCurrentUsageExpire(UserID);
                    IAccessControlComponent accessControl = AccessControlFactory.GetInstance().GetComponent();
                    Dictionary<string, string> accessdic = new Dictionary<string, string>() { { "category", "user" }, { "id", UserID.ToString() } };
                    accessControl.AccessControl(accessdic);
                    // For a user, mail goes out only when StatusResetEnable is "true" in any
                    // letter case and the reset itself returned true.
                    if (dic.TryGetValue("StatusResetEnable", out status)&&!string.IsNullOrEmpty(status) && status.ToLowerInvariant()=="true")
                    {
                        if (result)
                        {
                            List<int> user = new List<int>();
                            user.Add(UserID);
                            sendMail(null, user, "user");
                        }
                    }
                }
                else
                {
                    Dictionary<string, string> dic = userComponent.GetGroup(UserID).GetPropertys();
                    // Each entry of the result names one affected member through its "id" key.
                    List<Dictionary<string, string>> resultsDic = jobAccount.ResetUserGroupCurrentUsageExpire(UserID);
                    IAccessControlComponent accessControl = AccessControlFactory.GetInstance().GetComponent();
                    Dictionary<string, string> accessdic = new Dictionary<string, string>() { { "category", "usergroup" }, { "id", UserID.ToString() } };
                    accessControl.AccessControl(accessdic);
                    // Unlike the user branch, the group branch sends mail whatever the reset
                    // returned, as long as StatusResetEnable is "true".
                    if (dic.TryGetValue("StatusResetEnable", out status)&&!string.IsNullOrEmpty(status) && status.ToLowerInvariant() == "true")
                    {
                        List<int> group = new List<int>();
                        List<int> user = new List<int>();
                        // An entry is sorted by its values: it goes to the group list when any
                        // value equals "usergroup" and to the user list when any value equals
                        // "user". An entry matching both is added to both lists.
                        foreach (Dictionary<string, string> resultDic in resultsDic)
                        {
                            if (resultDic.ContainsValue("usergroup"))
                            {
                                group.Add(int.Parse(resultDic["id"]));
                            }
                            if (resultDic.ContainsValue("user"))
                            {
                                user.Add(int.Parse(resultDic["id"]));
                            }
                        }
                        sendMail(group, user, "usergroup");
                    }
                }
            }
        }
        /// <summary>
        /// Returns true once Send has been attempted, even when Send does not report 1. Returns
        /// false only when an exception is thrown; DoExecute discards the value.
        /// </summary>
        private bool sendMail(List<int> group,List<int> user, string type)
        {
            bool success;
            try
            {
                InformComponent informComponent = InformFactory.GetInstance().GetComponent();
                MailManager informManager = informComponent.GetMailManager() as MailManager;
                IMailTemplate template = informManager.GetMailTemplate("UseStatusReset");
                string users = string.Empty;
                GuiLanguagePackage language = new GuiLanguagePackage(dic["languageType"]);
                IUserComponent userComponent = UserFactory.GetInstance().GetComponent();
                // Selects the language key used for the Message: "userExpire" for a user,
                // "usergroupExpire" for a group.
                if (type.ToLowerInvariant().Equals("user"))
                {
                    setMailTemplateMessage(template, "userExpire", language);
                }
                else
                {
                    setMailTemplateMessage(template, "usergroupExpire", language);
                }
                // The Message must already be in the template properties at this point, because
                // the mail is built from the template here.
                Mail mail = (Mail)template.CreateMail();
                mail.Server = informManager.GetMailServer();
                if (type.ToLowerInvariant().Equals("user"))
                {
                    // For users, each id becomes a recipient and its name is added to the log
                    // text. For example, names A and B give "A B ".
                    foreach (int u in user)
                    {
                        mail.SetTo(userComponent.GetUser(u));
                        users += userComponent.GetUser(u).GetUserName() + " ";
                    }
                }
                else
                {
                    // Only group names appear in the log text; member users are added as
                    // recipients but not named in the log.
                    foreach (int g in group)
                    {
                        mail.SetTo(userComponent.GetGroup(g));
                        users += userComponent.GetGroup(g).GetGroupName() + " ";
                    }
                    foreach (int u in user)
                    {
                        mail.SetTo(userComponent.GetUser(u));
                    }
                }
                // A return of 1 from Send counts as success; any other value is logged as an
                // error.
                if (mail.Send() == 1)
                {
                    ScheduleLog.Log(DateTime.Now, "ResetUsageExpire", ExecuteResult.Success, "To: " + users);
                }
                else
                {
                    ScheduleLog.Log(DateTime.Now, "ResetUsageExpire", ExecuteResult.Error, "To: " + users + ":");
                }
                success=true;
            }
            catch
            {
                // Any exception in the steps above is logged with an empty recipient list.
                ScheduleLog.Log(DateTime.Now, "ResetUsageExpire", ExecuteResult.Error, "To: ");
                success= false;
            }

            return success;
        }

        /// <summary>
        /// Looks up the lowercased type in the template properties, so "userExpire" reads
        /// "userexpire". The value found is a language key that GuiLanguagePackage.GetValue
        /// translates. A missing or empty entry leaves Message empty. Message is added if absent,
        /// otherwise overwritten.
        /// </summary>
        private void setMailTemplateMessage(IMailTemplate mailTemplate, string type,GuiLanguagePackage language)
        {
            string typeData = string.Empty;
            string messageValue = string.Empty;
            mailTemplate.Properties.TryGetValue(type.ToLowerInvariant(), out typeData);
            if (!string.IsNullOrEmpty(typeData))
            {
                messageValue = language.GetValue(typeData);

            }
            if (!mailTemplate.Properties.ContainsKey("Message"))
            {
                mailTemplate.Properties.Add("Message", messageValue);
            }
            else
            {
                mailTemplate.Properties["Message"] = messageValue;
            }
        }
    }
}
