/*
 * Resets the consumption counters of one user group, then reports the group's current and
 * remaining paper, cost and staple figures back to the caller through the action's result.
 * DoExecute validates the group id and has the job account component perform the reset. It then
 * refreshes access control for that group and optionally mails every group and user the reset
 * touched. Usage is read only after the reset, so the returned figures reflect the post-reset
 * state. The sendMail helper is self-contained and swallows its own failures, so a mail problem
 * never stops the usage figures from being returned.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.Log;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Common.Collect;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Common.Session;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.Authentication;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.JobAccount;
using Ralmevex.Valronia.Biz.Common;

namespace Ralmevex.Valronia.Biz.Service.Action.JobAccountAction
{
    /// <summary>
    /// Action for reset user group current usage.
    /// </summary>
    public class ResetUserGroupCurrentUsageAction : Service.Action.Action
    {
        /// <summary>
        /// User group id value.
        /// </summary>
        private readonly string userGroupId;

        /// <summary>
        /// mail send flag.
        /// </summary>
        private readonly bool mailFlag;
        /// <summary>
        /// Chooses the GuiLanguagePackage used to translate the mail message text in sendMail.
        /// </summary>
        private readonly string languageType;
        private readonly string sessionId;

        /// <summary>
        /// the construction.
        /// </summary>
        /// <param name="userGroupId">user group id.</param>
        /// <param name="mailFlag">mail send flag.</param>
        public ResetUserGroupCurrentUsageAction(string userGroupId, bool mailFlag, string languageType, string sessiongId)
        {
            this.userGroupId = userGroupId;
            this.mailFlag = mailFlag;
            this.languageType = languageType;
            this.sessionId = sessiongId;
        }

        /// <summary>
        /// Do the action.
        /// </summary>
        /// <param name="act">Action.</param>
        public override void DoExecute(Action act)
        {
            // Starts empty and stays empty unless the id passes both checks below, so callers
            // always receive a dictionary.
            Dictionary<string, string> result = new Dictionary<string, string>();
            int userGroupIdInt = -1;
            // The id must parse as an integer and be positive: "abc" fails the parse, and "0" or
            // "-3" parse but fail the next check, both leaving the result empty.
            if (int.TryParse(userGroupId, out userGroupIdInt))
            {
                if (userGroupIdInt > 0)
                {
                    IJobAccountComponent jobAccountComponent = JobAccountFactory.GetInstance().GetComponent();

                    // Each returned entry carries an "id" key, and the loop below sorts entries by
                    // whether one of their values is "usergroup" or "user".
                    List<Dictionary<string, string>> ids = jobAccountComponent.ResetUserGroupCurrentUsage(userGroupIdInt);

                    #region Access Control
                    IAccessControlComponent accCom = AccessControlFactory.GetInstance().GetComponent();
                    Dictionary<string, string> param = new Dictionary<string, string>
                    {
                        { "category", "usergroup" },
                        { "id", userGroupIdInt.ToString() }
                    };
                    // Runs after the reset so access control for this group is evaluated against
                    // the reset usage.
                    accCom.AccessControl(param);
                    #endregion

                    List<int> userGroupIds = new List<int>();
                    List<int> userIds = new List<int>();
                    foreach (Dictionary<string, string> dce in ids)
                    {
                        // The two checks are independent, so an entry with both values lands in
                        // both lists. int.Parse requires the "id" of every matched entry to be
                        // numeric; for example, an entry with a "user" value and id "12" adds 12
                        // to userIds.
                        if (dce.ContainsValue("usergroup"))
                        {
                            userGroupIds.Add(int.Parse(dce["id"]));
                        }

                        if (dce.ContainsValue("user"))
                        {
                            userIds.Add(int.Parse(dce["id"]));
                        }
                    }

                    // This sits after the loop, so one mail goes out with every returned group
                    // and user, and only when at least one entry was returned.
                    if (mailFlag && ids.Count > 0)
                    {
                        // The boolean result of sendMail is not inspected, so a failed send does
                        // not alter the usage result.
                        this.sendMail(userGroupIds, userIds, "UseStatusReset", "usergroup");
                    }

                    #region Set current page(consumption matter).

                    ////Current usage.
                    XmlElement currentUsage = jobAccountComponent.GetUserGroupCurrentUsage(userGroupIdInt);
                    // Each of the three lookups reads a direct child element by name, yielding an
                    // empty string when the element or node is absent.
                    string currentPagerStr = this.GetSelectedNodeInnerText(currentUsage, "paper");
                    #endregion

                    #region Set current cost(consumption matter).
                    //// current cost
                    string currentCostStr = this.GetSelectedNodeInnerText(currentUsage, "cost");
                    #endregion

                    #region Set current staple(consumption matter).
                    //// Current staple
                    string currentStapleStr = this.GetSelectedNodeInnerText(currentUsage, "staple");
                    #endregion

                    // The dictionary is fresh for this call and each key is added once, so Add
                    // cannot hit a duplicate key.
                    result.Add("currentPaper", currentPagerStr);
                    result.Add("currentCost", currentCostStr);
                    result.Add("currentStaple", currentStapleStr);

                    #region Set rest paper(consumption matter).
                    //// Rest usage.
                    XmlElement restUsage = jobAccountComponent.GetUserGroupRestUsage(userGroupIdInt);
                    string restPagerStr = this.GetSelectedNodeInnerText(restUsage, "paper");
                    #endregion

                    #region Set rest cost(consumption matter).
                    //// Rest cost
                    string restCostStr = this.GetSelectedNodeInnerText(restUsage, "cost");
                    #endregion

                    #region Set rest staple(consumption matter).
                    //// Rest staple
                    string restStapleStr = this.GetSelectedNodeInnerText(restUsage, "staple");
                    #endregion

                    result.Add("restPaper", restPagerStr);
                    result.Add("restCost", restCostStr);
                    result.Add("restStaple", restStapleStr);
                }
            }

            // Reached on every path, so invalid ids still set a result, just an empty one.
            act.SetResult(result);
        }

        /// <summary>
        /// Get selected node inner text. .
        /// </summary>
        /// <param name="result">The xml element.</param>
        /// <param name="nodeName">Node name.</param>
        /// <returns></returns>
        private string GetSelectedNodeInnerText(XmlElement result, string nodeName)
        {
            // Defaulting to empty means a null element or missing child still produces a string,
            // keeping every result key populated.
            string returnValue = string.Empty;
            if (result != null)
            {
                //// Get the specified result.
                XmlNode selectedResult = result.SelectSingleNode(nodeName);

                //// Get the inner text.
                if (selectedResult != null)
                {
                    returnValue = selectedResult.InnerText;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// To send the reset mail to the specified groups and users.
        /// </summary>
        /// <param name="group">Group ids.</param>
        /// <param name="user">User ids.</param>
        /// <param name="mailTemplateType">The template type.</param>
        /// <param name="messageKey">The message key.</param>
        /// <returns>True or false.</returns>
        private bool sendMail(List<int> group, List<int> user, string mailTemplateType, string messageKey)
        {
            try
            {
                // The component is used through its concrete type here to reach the mail manager
                // and its template and server settings.
                Ralmevex.Valronia.Biz.Inform.InformComponent mgr = Ralmevex.Valronia.Biz.Common.Inform.InformFactory.GetInstance().GetComponent();

                ////Set address information.
                Ralmevex.Valronia.Biz.Inform.MailManager mailMgr = (Ralmevex.Valronia.Biz.Inform.MailManager)mgr.GetMailManager();

                ////Get the mail template.
                IMailTemplate mailTemplate = mailMgr.GetMailTemplate(mailTemplateType);

                string messageId = string.Empty;
                string message = string.Empty;
                // When messageKey is absent, TryGetValue leaves messageId null; IsNullOrEmpty
                // below treats that like an empty id, so message stays empty.
                mailTemplate.Properties.TryGetValue(messageKey, out messageId);

                GuiLanguagePackage languagePackage = new GuiLanguagePackage(this.languageType);

                if (!string.IsNullOrEmpty(messageId))
                {
                    // The template property holds a message id, which the language package turns
                    // into text in the selected language.
                    message = languagePackage.GetValue(messageId);
                }

                // Adding or overwriting ensures "Message" holds this call's text, even when it is
                // empty, rather than a value left from an earlier use of the template.
                if (!mailTemplate.Properties.ContainsKey("Message"))
                {
                    mailTemplate.Properties.Add("Message", message);
                }
                else
                {
                    mailTemplate.Properties["Message"] = message;
                }
                ////Create new Mail.
                Ralmevex.Valronia.Biz.Inform.Mail newMail
                = (Ralmevex.Valronia.Biz.Inform.Mail)mailTemplate.CreateMail();

                ////Get all the group information.
                Ralmevex.Valronia.Biz.Common.User.IUserComponent userComponent = Ralmevex.Valronia.Biz.Common.User.UserFactory.GetInstance().GetComponent();

                //// To send the mail to the destination.
                foreach (int id in group)
                {
                    // Each group lookup, then each user lookup, is passed to SetTo in turn on the
                    // same mail, so one mail covers all recipients.
                    newMail.SetTo(userComponent.GetGroup(id));
                }

                foreach (int id in user)
                {
                    newMail.SetTo(userComponent.GetUser(id));
                }

                ////Set the Mail server information.
                newMail.Server = mailMgr.GetMailServer();

                ////Send the mail.
                newMail.Send();

                // True is returned only after Send completes without throwing.
                return true;
            }
            catch
            {
                // Any exception from the lookups, template handling or sending is absorbed here
                // and reported as false.
                return false;
            }
        }
    }
}
