/*
 * Calls the job account component twice for one user group, once for current usage and once for
 * remaining usage. It reads the paper, cost and staple child texts of each result into a six-key
 * dictionary, which becomes the action's result.
 */
using System.Xml;
using Ralmevex.Valronia.Biz.Common.JobAccount;
using System.Collections.Generic;

namespace Ralmevex.Valronia.Biz.Service.Action.JobAccountAction
{
    /// <summary>
    /// Returns current and remaining paper, cost and staple usage for one user group as strings.
    /// </summary>
    public class GetUserGroupUsageAction:Action
    {
        private readonly int userGroupId;
        private readonly string sessionId;

        public GetUserGroupUsageAction(int userGroupId,string sessiongId)
        {
            this.userGroupId = userGroupId;
            this.sessionId = sessiongId;
        }

        public override void DoExecute(Ralmevex.Valronia.Biz.Service.Action.Action act)
        {
            IJobAccountComponent jobAccountComponent = JobAccountFactory.GetInstance().GetComponent();
            // All six keys are always added, each exactly once. A null element or a missing node
            // gives that key an empty string, so callers can read every key without checking for
            // it.
            Dictionary<string, string> dicResult = new Dictionary<string, string>();

            XmlElement currentElement = jobAccountComponent.GetUserGroupCurrentUsage(userGroupId);
            string currentPaper = GetSelectedNodeInnerText(currentElement, "paper");
            string currentCost = GetSelectedNodeInnerText(currentElement, "cost");
            string currentStaple = GetSelectedNodeInnerText(currentElement, "staple");
            dicResult.Add("currentPaper", currentPaper);
            dicResult.Add("currentCost", currentCost);
            dicResult.Add("currentStaple", currentStaple);

            // Remaining usage comes from a separate call after current usage. It is read the same
            // way and stored under keys with the rest prefix.
            XmlElement restElement = jobAccountComponent.GetUserGroupRestUsage(userGroupId);
            string restPaper = GetSelectedNodeInnerText(restElement, "paper");
            string restCost = GetSelectedNodeInnerText(restElement, "cost");
            string restStaple = GetSelectedNodeInnerText(restElement, "staple");
            dicResult.Add("restPaper", restPaper);
            dicResult.Add("restCost", restCost);
            dicResult.Add("restStaple", restStaple);
            act.SetResult(dicResult);
        }

        /// <summary>
        /// A null result or a missing child node yields an empty string rather than failing. The
        /// path is relative, so only direct children named nodeName match.
        /// </summary>
        private string GetSelectedNodeInnerText(XmlElement result, string nodeName)
        {
            string value = string.Empty;
            if (result != null)
            {
                // If several direct children share nodeName, only the first one is read.
                XmlNode node = result.SelectSingleNode(nodeName);
                if (node != null)
                {
                    // InnerText joins the text of all descendants and is not trimmed, so
                    // surrounding whitespace in the XML stays in the returned value.
                    value = node.InnerText;
                }
            }
            return value;
        }
    }
}
