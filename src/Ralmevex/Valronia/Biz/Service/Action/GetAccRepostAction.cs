/*
 * Collects each user's RBSEnable setting as strings of the form key=value. DoExecute calls
 * GetUserProperty, which asks the access-control component for one property dictionary per user
 * and formats one entry from each dictionary.
 */
using System;
using Ionic.Zip;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Common.Session;
using Ralmevex.Valronia.Biz.DatabaseAccess;
using Ralmevex.Valronia.Biz.JobAccount;
using Ralmevex.Valronia.Biz.Session;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// Reads every user's RBSEnable property; the list is built but nothing is done with it.
    /// </summary>
    public class GetAccRepostAction : Action

    {
        private readonly string sessionID;
        public GetAccRepostAction(string sessionID)

        {
            this.sessionID = sessionID;
            
           
        }

        public override void DoExecute(Action act)
        {

            List<string> res = new List<string>();

            // The empty list created just above is replaced by the list returned here.
            res = GetUserProperty();

        }



        /// <summary>
        /// Entries follow the order and count of the array from GetAllUserPropertys. For example,
        /// two users holding "1" and nothing give the key followed by "=1" and the key followed by
        /// "=".
        /// </summary>
        public List<string> GetUserProperty()
        {
            List<string> switchResult = new List<string>();
            AccessControlFactory factory = AccessControlFactory.GetInstance();
            IAccessControlComponent component = factory.GetComponent();
            Dictionary<string, string>[] allUsersProperties = component.GetAllUserPropertys();
            foreach (var allUsersProperty in allUsersProperties)
            {
                // TryGetValue sets this to null when the key is absent, and string concatenation
                // treats null as empty.
                string UserRBS;
                allUsersProperty.TryGetValue(Property.RBSEnable, out UserRBS);
                // A missing key gives "RBSEnable=" with an empty value.
                switchResult.Add(Property.RBSEnable + "=" + UserRBS);
            }
            return switchResult;
        }



    }



}
