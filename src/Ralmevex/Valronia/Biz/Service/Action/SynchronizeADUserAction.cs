/*
 * Synchronizes AD users and groups. Then, only if at least one AD user or AD group exists, it asks
 * the access-control component to synchronize users and reads back its XML reply. Each result node
 * whose text is one of five listed error codes is traced to its printer. The action's result
 * becomes a dictionary from keys of the form "IP_DiscoveryName" to that code; it is left unset
 * when there are no AD accounts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.AccessControl;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class SynchronizeADUserAction : Action
    {
        public override void DoExecute(Action act)
        {
            IUserComponent userComponent = UserFactory.GetInstance().GetComponent();
            userComponent.SynchronizeADUserNew(string.Empty);
            userComponent.SynchronizeADGroupNew(string.Empty);
            // Counts AD-kind users; the Select before Count does not change the number, and the
            // next line does the same for AD-type groups.
            int userCount = userComponent.GetUser().Where(user => user.GetUserKind() == UserKind.ADUSER).Select(user => user.GetUserName()).Count();
            int userGroupCount = userComponent.GetGroup().Where(userGroup => userGroup.GetGroupType() == GroupType.AD).Select(userGroup => userGroup.GetGroupName()).Count();

            if (userCount < 1 && userGroupCount < 1)//if there are no AD users in WebPA, do not execute this action.
                return;

            XmlElement notificationResult = AccessControlFactory.GetInstance().GetComponent().SyncronizeUser();

            Dictionary<string, string> result = new Dictionary<string, string>();

            // The path starts at the root element, so every matched node shares the same printer
            // grandparent; a second error result would add the same key again, and Dictionary.Add
            // throws on a duplicate key.
            XmlNodeList nodeList = notificationResult.SelectNodes("/printer/transmitcardtable/result");
            string[] resultParams = new string[] {"DISABLE_CREATE_CARDTABLE",
                                                    "NOT_FOUND_CARDTABLE",
                                                     "OVERLAP_CARDID",
                                                     "EXCEED_MAX_NUM",
                                                     "FAILED" };
            List<string> errorAlert = new List<string>(resultParams);
            if (nodeList != null && nodeList.Count > 0)
            {
                foreach (XmlNode node in nodeList)
                {
                    string conflictResult = node.InnerText;
                    bool hasError = false;
                    // Exact, case-sensitive match against the five codes; any other text is
                    // skipped.
                    foreach (string err in errorAlert)
                    {
                        if (err == conflictResult)
                        {
                            hasError = true;
                            break;
                        }
                    }

                    if (hasError)
                    {
                        XmlNode printerNode = null;
                        if (node.ParentNode != null)
                        {
                            printerNode = node.ParentNode.ParentNode;
                        }
                        if (printerNode != null && printerNode.Attributes != null && printerNode.Attributes["id"] != null)
                        {
                            // Convert.ToInt32 throws on a non-numeric id attribute.
                            int printerId = Convert.ToInt32(printerNode.Attributes["id"].Value);
                            IPrinter printer = PrinterFactory.GetInstance().GetComponent().GetPrinter(printerId);

                            // With IP value A and discovery name B, the key is "A_B".
                            string printerKey = printer.GetBasicProperty("IP") + "_" + printer.GetProperty("Discovery.Name");

                            result.Add(printerKey, conflictResult);
                        }
                    }
                }
            }
            // Set on this action, not on act; an empty dictionary means the synchronization ran
            // and no listed error came back.
            SetResult(result);
        }
    }
}
