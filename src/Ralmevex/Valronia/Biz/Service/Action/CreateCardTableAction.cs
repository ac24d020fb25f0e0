/*
 * Ties card-table creation to user additions, then collects per-printer results of sending the
 * card table. When userTableEnable is true, a UserAddHander is registered for AddUser events and
 * also run at once, so the table is built now and again on each later user addition. When it is
 * false, the AddUser handler is removed. The access-control component then transmits the card
 * table and returns a status string per printer ID; only statuses in the known list are kept,
 * keyed by the printer's IP and discovery name.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class CreateCardTableAction : Action
    {
        private readonly string attributeid;

        private readonly bool userTableEnable;

        /// <summary>
        /// construct for this class
        /// </summary>
        /// <param name="attributeid">attributeid</param>
        /// <param name="userTableEnable">userTableEnable</param>
        public CreateCardTableAction(string attributeid, bool userTableEnable)
        {
            this.attributeid = attributeid;
            this.userTableEnable = userTableEnable;
        }

        /// <summary>
        /// execute CreateCardTable
        /// </summary>
        /// <param name="act">act</param>
        public override void DoExecute(Action act)
        {
            IUserComponent userComp = UserFactory.GetInstance().GetComponent();

            if (userTableEnable)
            {
                UserAddHander addUser = new UserAddHander(attributeid);
                userComp.ResistUserChangeEventHandler(UserChangeEventType.AddUser, addUser);

                // The handler ignores its user argument, so passing null is enough to trigger an
                // immediate build.
                addUser.DoUserChange(null);
            }
            else
            {
                Dictionary<UserChangeEventType, IUserChangeHandler> changeHandlers = userComp.GetUserChangeEventHandler();
                // Deletion is tried whenever a handler map exists; whether that map holds an
                // AddUser entry is not checked here.
                if (changeHandlers != null)
                {
                    userComp.DeleteUserChangeEventHandler(UserChangeEventType.AddUser);
                }
            }

            IAccessControlComponent accComp = AccessControlFactory.GetInstance().GetComponent();

            Dictionary<int, string> printerStatusList = new Dictionary<int, string>();
            // The empty dictionary above is replaced by this return value, and the loop below
            // needs that value to be non-null.
            printerStatusList = accComp.TransmitCardTable(null);

            Dictionary<string, string> cardTableList = new Dictionary<string, string>();

            string[] statusStrArray = {
                "SUCEEDED",
                "DISABLE_CREATE_CARDTABLE",
                "NOT_FOUND_CARDTABLE",
                "OVERLAP_CARDID",
                "EXCEED_MAX_NUM",
                "FAILED"
          };


            List<string> statusList = new List<string>(statusStrArray);

            // A printer whose status text is not one of the listed names is left out of the
            // result.
            foreach (KeyValuePair<int, string> rec in printerStatusList)
            {
                bool isContains = false;
                foreach (string strItem in statusList)
                {
                    if (strItem == rec.Value)
                    {
                        isContains = true;
                        break;
                    }
                }

                if (isContains == true)
                {
                    int printerId = rec.Key;

                    IPrinter printer = PrinterFactory.GetInstance().GetComponent().GetPrinter(printerId);
                    string Info = printer.GetBasicProperty("IP") + "_" + printer.GetProperty("Discovery.Name");

                    // Dictionary.Add throws ArgumentException if two printers produce the same
                    // key.
                    cardTableList.Add(Info, rec.Value);
                }
            }

            this.SetResult(cardTableList);
        }
    }
}
