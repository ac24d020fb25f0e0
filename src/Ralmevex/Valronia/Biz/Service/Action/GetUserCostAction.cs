/*
 * Reports, as the string "true" or "false", whether any user in a comma-separated ID list has a
 * non-empty Paper, Cost or Staple property. IDs are looked up one at a time through the access
 * control component, the loop stops at the first match, and a null list gives "false".
 */
using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using System;
using System.Collections.Generic;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class GetUserCostAction : Action
    {
        private readonly string userID;
        private readonly string sessionID;

        public GetUserCostAction(string userID, string sessionID)
        {
            this.userID = userID;
            this.sessionID = sessionID;
        }

        public override void DoExecute(Action act)
        {
            string result = "false";
            IAccessControlComponent component;

            if (userID != null)
            {
                // Trimming trailing commas removes empty trailing entries. For example, "3,5,"
                // splits into "3" and "5", and any empty entry left in the middle is skipped by
                // the check below.
                string id = userID.TrimEnd(',');
                string[] ids = id.Split(',');
                List<string> paraList = new List<string>(ids);
                foreach (string v in paraList)
                {
                    if (v != "")
                    {
                        component = AccessControlFactory.GetInstance().GetComponent();
                        // Convert.ToInt32 throws on a non-numeric entry, and nothing here catches
                        // it, so the action ends without a result.
                        var search = component.GetUserProperty(Convert.ToInt32(v));
                        if (search != null)
                        {
                            var Paper = search["Paper"];
                            var Cost = search["Cost"];
                            var Staple = search["Staple"];
                            if (Paper != "" || Cost != "" || Staple != "")
                            {
                                result = "true";
                                break;
                            }
                        }
                    }
                }
            }
            SetResult(result);
        }
    }
}
