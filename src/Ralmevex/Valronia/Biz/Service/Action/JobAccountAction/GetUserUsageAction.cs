/*
 * Collects a user's current and remaining usage of paper, cost and staple from the job-account
 * component into one dictionary and stores it on the passed action. Both usage queries return XML
 * elements, and a private helper pulls each value from a named child element. On success the
 * dictionary holds six keys: "currentPaper", "currentCost", "currentStaple", "restPaper",
 * "restCost" and "restStaple".
 */
using Ralmevex.Valronia.Biz.Common.JobAccount;
using System.Collections.Generic;
using System.Xml;

namespace Ralmevex.Valronia.Biz.Service.Action.JobAccountAction
{
    public class GetUserUsageAction : Ralmevex.Valronia.Biz.Service.Action.Action
    {
        private readonly int userId;
        private readonly string sessionId;

        public GetUserUsageAction(int userId, string sessiongId)
        {
            this.userId = userId;
            this.sessionId = sessiongId;
        }

        public override void DoExecute(Ralmevex.Valronia.Biz.Service.Action.Action act)
        {
            // result for return
            // [current[Paper][Cost][Staple],Rest[Paper][Cost][Staple]]

            // component init
            Ralmevex.Valronia.Biz.Common.JobAccount.IJobAccountComponent component = Ralmevex.Valronia.Biz.Common.JobAccount.JobAccountFactory.GetInstance().GetComponent();

            // Each key is added once into a fresh dictionary, so Add cannot hit a duplicate key
            // here.
            Dictionary<string, string> dic = new Dictionary<string, string>();

            // current usage
            XmlElement result = component.GetUserCurrentUsage(this.userId); 
            {
                string currentPaper = GetSelectedNodeInnerText(result, "paper");
                string currentCost = GetSelectedNodeInnerText(result, "cost");
                string currentStaple = GetSelectedNodeInnerText(result, "staple");
                dic.Add("currentPaper", currentPaper);
                dic.Add("currentCost", currentCost);
                dic.Add("currentStaple", currentStaple);
            }
            //rest usage
            XmlElement resResult = component.GetUserRestUsage(userId);
            {
                string restPaper = GetSelectedNodeInnerText(resResult, "paper");
                string restCost = GetSelectedNodeInnerText(resResult, "cost");
                string restStaple = GetSelectedNodeInnerText(resResult, "staple");
                dic.Add("restPaper", restPaper);
                dic.Add("restCost", restCost);
                dic.Add("restStaple", restStaple);
            }
            act.SetResult(dic);
        }

        /// <summary>
        /// Runs SelectSingleNode as a relative XPath, so it reads only the text of the first child
        /// element with that name. A null element or a missing child yields an empty string rather
        /// than null. Example: for &lt;x&gt;&lt;paper&gt;12&lt;/paper&gt;&lt;/x&gt;, "paper"
        /// returns "12" and "staple" returns "".
        /// </summary>
        private string GetSelectedNodeInnerText(XmlElement result, string nodeName)
        {
            string resPaper = string.Empty;
            if (result != null)
            {
                XmlNode tempResultNode = result.SelectSingleNode(nodeName);
                if (tempResultNode != null)
                {
                    resPaper = tempResultNode.InnerText;
                }
            }
            return resPaper;
        }
    }
}
