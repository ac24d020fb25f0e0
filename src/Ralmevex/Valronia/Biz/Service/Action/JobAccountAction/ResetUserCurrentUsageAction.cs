/*
 * Resets one user's current usage through the job account component, reapplies access control for
 * that user, optionally mails a reset notice, and returns the user's current and remaining paper,
 * cost and staple figures as strings. The user id arrives as text; a value that is not a positive
 * integer yields an empty dictionary and nothing is reset. The mail is built from the
 * "UseStatusReset" template, with its message translated for the requested language.
 */
using System.Collections.Generic;
using System.Xml;
using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Common.JobAccount;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.User;
using MailManager = Ralmevex.Valronia.Biz.Inform.MailManager;
using InformComponent = Ralmevex.Valronia.Biz.Inform.InformComponent;
using Mail = Ralmevex.Valronia.Biz.Inform.Mail;

namespace Ralmevex.Valronia.Biz.Service.Action.JobAccountAction
{
    public class ResetUserCurrentUsageAction : Action
    {

        private readonly string userId;
        private readonly bool mailFlag;
        private readonly string languageType;
        private readonly string sessionId;

        public ResetUserCurrentUsageAction(string userId, bool mailFlag, string languageType, string sessiongId)
        {
            this.userId = userId;
            this.mailFlag = mailFlag;
            this.languageType = languageType;
            this.sessionId = sessiongId;            
        }

        public override void DoExecute(Action act)
        {
            var dict = new Dictionary<string, string>();           
            int uId = -1;
            if (int.TryParse(userId, out uId))
            {
                // Zero and negative ids are skipped like non-numeric ones, so act still gets an
                // empty dictionary.
                if (uId > 0)
                {
                    IJobAccountComponent jAMaintenance = JobAccountFactory.GetInstance().GetComponent();
                    bool ok = jAMaintenance.ResetUserCurrentUsage(uId);
                    IAccessControlComponent accessControlComponent = AccessControlFactory.GetInstance()
                                                                                          .GetComponent();
                    var parameters = new Dictionary<string, string>
	                                {
                                 { "category", "user"},
		                                {"id", uId.ToString()}
	                                };
                    // Access control for the user runs whether or not the reset succeeded.
                    accessControlComponent.AccessControl(parameters);
                    // A notice is sent only when the reset reported success and the caller asked
                    // for mail.
                    if (ok && mailFlag)
                    {
                        sendMail(uId);
                    }
                    // Usage is read after the reset so the returned figures reflect it; an element
                    // missing from the XML gives an empty string for that key.
                    var cur = jAMaintenance.GetUserCurrentUsage(uId);
                    var currentPaper = GetSelectedNodeInnerText(cur, "paper");
                    var currentCost = GetSelectedNodeInnerText(cur, "cost");
                    var currentStaple = GetSelectedNodeInnerText(cur, "staple");
                    dict.Add("currentPaper", currentPaper);
                    dict.Add("currentCost", currentCost);
                    dict.Add("currentStaple", currentStaple);
                    var rest = jAMaintenance.GetUserRestUsage(uId);
                    var restPaper = GetSelectedNodeInnerText(rest, "paper");
                    var restCost = GetSelectedNodeInnerText(rest, "cost");
                    var restStaple = GetSelectedNodeInnerText(rest, "staple");
                    dict.Add("restPaper", restPaper);
                    dict.Add("restCost", restCost);
                    dict.Add("restStaple", restStaple);
                }
            }
            act.SetResult(dict);
        }

        /// <summary>
        /// Returns the inner text of the named child of result, or an empty string when result or
        /// the child is null.
        /// </summary>
        private string GetSelectedNodeInnerText(XmlElement result, string nodeName)
        {
            string value = string.Empty;
            if (result != null)
            {
                XmlNode node = result.SelectSingleNode(nodeName);
                if (node != null)
                {
                    value = node.InnerText;
                }
            }
            return value;
        }

        private void sendMail(int id)
        {
            InformComponent inform = InformFactory.GetInstance().GetComponent();
            MailManager mailManager = (MailManager) inform.GetMailManager();
            IMailTemplate template = mailManager.GetMailTemplate("UseStatusReset");
            string messageCon = string.Empty;
            string value = string.Empty;
            // The template's "user" property holds a language key, which is translated with
            // GuiLanguagePackage for languageType; when that key is absent or empty, the message
            // is an empty string.
            template.Properties.TryGetValue("user", out messageCon);
            var glp = new GuiLanguagePackage(languageType);
            if (!string.IsNullOrEmpty(messageCon))
            {
                value = glp.GetValue(messageCon);
            }
            // Message is written into the template, either added or overwritten, before CreateMail
            // so that the created mail carries it.
            if (!template.Properties.ContainsKey("Message"))
            {
                template.Properties.Add("Message", value);
            }
            else
            {
                template.Properties["Message"] = value;
            }
            // Casts to the concrete Mail type to reach SetTo and Server; the recipient is the user
            // looked up by the same id.
            var mail = (Mail) template.CreateMail();
            IUserComponent user = UserFactory.GetInstance().GetComponent();
            mail.SetTo(user.GetUser(id));
            mail.Server = mailManager.GetMailServer();
            mail.Send();
        }
    }
}
