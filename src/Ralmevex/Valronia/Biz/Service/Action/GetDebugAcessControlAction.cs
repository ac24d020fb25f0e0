/*
 * Runs access-control operations from a text request and returns their output as text. The
 * message's Method entry picks the operation and its InputText entry supplies the argument, parsed
 * as XML or as an integer id. The component's answers come back as inner XML, as the text of a
 * value, or as lists and dictionaries flattened into comma-separated strings.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class GetDebugAcessControlAction : Action
    {
        private readonly Dictionary<string, string> message;
        private readonly string sessionID;
        private readonly IAccessControlComponent accessController;

        public GetDebugAcessControlAction(Dictionary<string, string> message, string sessionID)
        {
            this.message = message;
            this.sessionID = sessionID; 
            // The component is fetched once, at construction, and used for every call.
            accessController = AccessControlFactory.GetInstance().GetComponent();
        }

        /// <summary>
        /// Without a Method key, or with a name not listed here, the result is the empty string;
        /// Syncronize also yields an empty result. Methods that read InputText need that key, since
        /// the dictionary indexer throws when it is missing. The result is set on this action, not
        /// on act.
        /// </summary>
        public override void DoExecute(Action act)
        {
            string result = string.Empty;
            if (message.ContainsKey("Method"))
            {
                switch (message["Method"])
                {
                    case "SetRestriction":
                        result = SetRestriction(message["InputText"]);
                        break;
                    case "GetRestriction":
                        result = GetRestriction(message["InputText"]);
                        break;

                    case "Syncronize":
                        Syncronize(message["InputText"]);
                        break;
                    case "CompareRestriction":
                        result = CompareRestriction(message["InputText"]);
                        break;
                    case "GetUserGroupLimitPriority":
                        result = GetUserGroupLimitPriority();
                        break;

                    case "GetUserProperty":
                        result = GetUserProperty(message["InputText"]);
                        break;
                    case "GetUserGroupProperty":
                        result = GetUserGroupProperty(message["InputText"]);
                        break;
                    case "SyncronizeUser":
                        result = SyncronizeUser();
                        break;
                }
            }
            SetResult(result);
        }

        private string SetRestriction(string xml)
        {
            // The XML operations pass the document element of InputText to the component and
            // return the inner XML of its answer; malformed input makes LoadXml throw.
            XmlDocument xdoc = new XmlDocument();
            xdoc.LoadXml(xml);
            return accessController.SetRestriction(xdoc.DocumentElement).InnerXml;
        }

        private string GetRestriction(string xml)
        {
            XmlDocument xdoc = new XmlDocument();
            xdoc.LoadXml(xml);
            return accessController.GetRestriction(xdoc.DocumentElement).InnerXml;
        }

        private string CompareRestriction(string xml)
        {
            XmlDocument xdoc = new XmlDocument();
            xdoc.LoadXml(xml);
            return accessController.CompareRestriction(xdoc.DocumentElement).ToString();
        }

        private string SyncronizeUser()
        {
            return accessController.SyncronizeUser().InnerXml;
        }

        private void Syncronize(string xml)
        {
            XmlDocument xdoc = new XmlDocument();
            xdoc.LoadXml(xml);
            accessController.Syncronize(xdoc.DocumentElement, true);
        }

        private string GetUserGroupLimitPriority()
        {
            // Each priority is followed by a comma, so priorities 1 and 3 give 1,3, and an empty
            // list gives the empty string.
            string str = string.Empty;
            List<int> list = accessController.GetUserGroupLimitPriority();
            foreach (var lp in list)
            {
                str += lp + ",";
            }
            return str;
        }

        private string GetLogReasonableInterval(string str)
        {
            int logSetting = 0;
            string result = string.Empty;
            int.TryParse(str, out logSetting);
            Dictionary<string, int> dic = accessController.GetLogReasonableInterval(logSetting);
            foreach (var kvp in dic)
            {
                result = result + kvp.Key + "/" + kvp.Value + ",";
            }
            return result;
        }

        private string GetUserProperty(string str)
        {
            // A non-numeric InputText makes TryParse leave the id at 0, so the lookup runs for id
            // 0. The pairs come back as key/value entries, each followed by a comma, for example
            // a/1,b/2,.
            int user = 0;
            string result = string.Empty;
            int.TryParse(str, out user);
            Dictionary<string, string> dic = accessController.GetUserProperty(user);
            foreach (var kvp in dic)
            {
                result = result + kvp.Key + "/" + kvp.Value + ",";
            }
            return result;
        }

        private string GetUserGroupProperty(string str)
        {
            // Same parsing and flattening as GetUserProperty, applied to a user group id.
            int user = 0;
            string result = string.Empty;
            int.TryParse(str, out user);
            Dictionary<string, string> dic = accessController.GetUserGroupProperty(user);
            foreach (var kvp in dic)
            {
                result = result + kvp.Key + "/" + kvp.Value + ",";
            }
            return result;
        }
    }
}
