/*
 * Handles the POST requests that save and compare access-control settings for printers and printer
 * groups. Each one turns posted form data into a PrinterAccessControlModel and hands it to
 * PrinterAccessController. The save path reads JSON lists and, when the group's printers are in
 * STANDARD mode, also parses separator-delimited strings for guest permissions, roles, LDAP rules
 * and users. It then applies the settings, builds a per-device HTML result table from localized
 * texts, and can remove printers that failed after an API-mode switch.
 * Session["DeletePrinterFromGroup"] carries a result between requests and decides whether a save
 * is applied or a stored result is returned as is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using Ralmevex.Valronia.Gui.Models;
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Gui.Services.Printer.Interface;
using Ralmevex.Valronia.Biz.Printer;

namespace Ralmevex.Valronia.Gui.Controllers
{
    public partial class PrinterController : AbstractController
    {
        /// <summary>
        /// Saves a group's access control and returns the controller's result as JSON, with
        /// ResultTable filled in as an HTML table unless the result comes back with ResultIsNull
        /// "1". The order matters: the model is built first, then mode-dependent parts are added,
        /// then the settings are applied, and only then is the table rendered from the returned
        /// per-device statuses.
        /// </summary>
        [HttpPost]
        public JsonResult SavePrinterGroupAccessControl(PrinterGroupEditModel model)
        {
            //UserAccessControlModel
            List<UserAccessControlModel> userAccessControlModels = ParseJsonText<UserAccessControlModel>(model.UserAccessControlSettings);
            //AppAccessControlModel
            List<AppAccessControlModel> appAccessControlModels = ParseJsonText<AppAccessControlModel>(model.AppAccessControlSettings);
            //DocAccessControlModel
            List<DocAccessControlModel> docAccessControlModels = ParseJsonText<DocAccessControlModel>(model.DocAccessControlSettings);
            //HostAccessControlModel
            List<HostAccessControlModel> hostAccessControlModels = ParseJsonText<HostAccessControlModel>(model.HostAccessControlSettings);

            //PrinterAccessControlModel
            PrinterAccessControlModel printerAccessControlModel = new PrinterAccessControlModel()
            {
                UserAccessControlModels = userAccessControlModels,
                AppAccessControlModels = appAccessControlModels,
                DocAccessControlModels = docAccessControlModels,
                HostAccessControlModels = hostAccessControlModels,
                NamePins = ParseJsonTextToDictionary(model.NamePinsSettings),
                JobaccountMode = model.JobaccountMode,
                ServerID = model.ServerID,
                Transmitcardtable = model.Transmitcardtable,
                Cardsecondauthable = model.Cardsecondauthable,
                AccessControlMode = model.AccessControlMode,
                PrintControl = model.PrintGroupControlValue,
                PrintPolicy = model.PrintPolicy,
                PanelAccessControl = model.PanelAccessControl,
                PanelAuthMethod = model.PanelAuthMethod,
                ObjectID = model.GroupId,
                ObjectType = "printergroup",
                DevicePassword = EncryptedPasswordData(model.WebPassword),
                Logfullmode = model.Logfullmode,
                ClearAccess = model.ClearAccess,
                JobAccountOffFlag = model.JobAccountOffFlag
            };

            // Innermost separator, made from a single byte. It splits single fields inside
            // guest-permission and LDAP-rule strings, and the name/value and member lists inside
            // role and user records.
            byte[] splitBitByte0 = { 0x07 };
            // Split and IndexOf take a string, so the byte is turned into a one-character ASCII
            // string and wrapped in an array, as String.Split(string[], options) needs.
            string[] splitBit0 = { Encoding.ASCII.GetString(splitBitByte0) };

            // Outermost separator: it splits the role list and the user list into one record each.
            byte[] splitBitByte = { 0x10 };
            string[] splitBit1 = { Encoding.ASCII.GetString(splitBitByte) };

            // Middle separator: it splits one role or user record into its positional fields.
            byte[] splitBitByte2 = { 0x11 };
            string[] splitBit2 = { Encoding.ASCII.GetString(splitBitByte2) };

            //現状のモードの取得
            string printersMode = "";
            // With no group id there is nothing to query, so the mode code falls back to "0"
            // before it is mapped to a mode name.
            if (model.GroupId != null)
                PrinterGroupService.SubPrintersSelectView(int.Parse(model.GroupId), out printersMode);
            else
                printersMode = "0";

            // Maps the raw mode code to a name; only "STANDARD" and "LEGACY" change what is sent
            // below, and any other value skips both blocks.
            string PrintersMode = AddPrinterToGroupService.GetPrintersMode(printersMode);
            
            //SingleSignOnのチェック
            bool sso = (model.JobaccountMode == "1" || model.JobaccountMode == "2") ? true : false;

            //STANDARDの時は Userの情報が送られて来る。
            if (PrintersMode == "STANDARD")
            {
                // This condition equals "not (SSO and isSingleStandard)". The user, role and LDAP
                // data are skipped only when a single-standard group runs in job-account mode "1"
                // or "2".
                if ((!sso && model.isSingleStandard) || !model.isSingleStandard)
                {
                    //postMailApi PrintEnable PrintDisable
                    printerAccessControlModel.EmailPrint = model.EmailPrint;

                    //GoogleCloudPrint PrintEnable PrintDisable
                    printerAccessControlModel.GoogleCloudPrint = model.GoogleCloudPrint;

                    //GuestEnable
                    printerAccessControlModel.Guestenable = model.GuestPermissionEnable;

                    //GuestPermissionModel
                    string StringGuestPermissionModel = model.GuestPermissionSettings;

                    // The first three separator-terminated fields are dropped before the
                    // permission triples begin. If the separator is missing, IndexOf gives -1 and
                    // Substring(0) leaves the string whole.
                    if (!string.IsNullOrEmpty(StringGuestPermissionModel))
                    {
                        StringGuestPermissionModel = StringGuestPermissionModel.Substring(StringGuestPermissionModel.IndexOf(splitBit0[0]) + 1);
                        StringGuestPermissionModel = StringGuestPermissionModel.Substring(StringGuestPermissionModel.IndexOf(splitBit0[0]) + 1);
                        StringGuestPermissionModel = StringGuestPermissionModel.Substring(StringGuestPermissionModel.IndexOf(splitBit0[0]) + 1);
                    }

                    // Always set, even when no guest permission string was posted, so the model
                    // holds an empty list rather than null.
                    printerAccessControlModel.GuestPermissionModel = new List<GuestPermissionModel>();

                    // Each pass takes three fields in the order name, code, value, and each field
                    // must end with the separator. Example: "n1|c1|v1|" (with | as the separator)
                    // gives one permission and leaves "", which ends the loop. A field with no
                    // trailing separator makes IndexOf return -1, and Substring(0, -1) then
                    // throws.
                    while (!string.IsNullOrEmpty(StringGuestPermissionModel))
                    {
                        GuestPermissionModel guestPermissionModel = new GuestPermissionModel();
                        // Takes the text up to the next separator; the following line then drops
                        // that text and the separator itself.
                        guestPermissionModel.PermissionName = StringGuestPermissionModel.Substring(0, StringGuestPermissionModel.IndexOf(splitBit0[0]));
                        StringGuestPermissionModel = StringGuestPermissionModel.Substring(StringGuestPermissionModel.IndexOf(splitBit0[0]) + 1);
                        guestPermissionModel.PermissionCode = StringGuestPermissionModel.Substring(0, StringGuestPermissionModel.IndexOf(splitBit0[0]));
                        StringGuestPermissionModel = StringGuestPermissionModel.Substring(StringGuestPermissionModel.IndexOf(splitBit0[0]) + 1);
                        guestPermissionModel.PermissionValue = StringGuestPermissionModel.Substring(0, StringGuestPermissionModel.IndexOf(splitBit0[0]));
                        StringGuestPermissionModel = StringGuestPermissionModel.Substring(StringGuestPermissionModel.IndexOf(splitBit0[0]) + 1);

                        // Permissions are added in the posted order, and duplicates are kept.
                        printerAccessControlModel.GuestPermissionModel.Add(guestPermissionModel);
                    }

                    //RoleInfoList
                    printerAccessControlModel.RoleAccessControlModels = new List<RoleAccessControlModel>();

                    // Role records are parsed before the LDAP rules because a rule is kept only if
                    // its Assignedrole matches a RoleId collected here.
                    if (!string.IsNullOrEmpty(model.StringRoleInfoListArray))
                    {
                        // StringSplitOptions.None keeps empty records, so a trailing separator
                        // yields an empty last entry that the field-count check below drops.
                        string[] arrayRoleInfoList = model.StringRoleInfoListArray.Split(splitBit1, StringSplitOptions.None);

                        foreach (string roleInfo in arrayRoleInfoList)
                        {
                            // Field layout: [0] role id, [1] description, [2] permission names and
                            // [3] permission values, with each list joined by the innermost
                            // separator.
                            string[] arrayOneRole = roleInfo.Split(splitBit2, StringSplitOptions.None);

                            // A record needs at least four fields; shorter records are skipped
                            // without error.
                            if (arrayOneRole.Count() > 3)
                            {
                                // Names and values pair up by position, so index i of one list
                                // belongs to index i of the other.
                                string[] permissionNameArray = arrayOneRole[2].Split(splitBit0, StringSplitOptions.None);
                                string[] permissionValueArray = arrayOneRole[3].Split(splitBit0, StringSplitOptions.None);

                                // If the counts differ the whole role is dropped. Example: names
                                // "a|b|" and values "1|0|" both split into three entries, so the
                                // role is kept.
                                if (permissionNameArray.Count() == permissionValueArray.Count())
                                {
                                    RoleAccessControlModel roleAccessControlModel = new RoleAccessControlModel();
                                    List<PermissionModel> permissionModelList = new List<PermissionModel>();

                                    roleAccessControlModel.RoleId = arrayOneRole[0];
                                    roleAccessControlModel.Description = arrayOneRole[1];

                                    // Walks the paired arrays by index; this is in range because
                                    // the two counts were checked to be equal.
                                    for (int i = 0; i < permissionNameArray.Count(); i++)
                                    {
                                        // Pairs with an empty name or value are skipped, which
                                        // also removes the empty entry left by a trailing
                                        // separator.
                                        if (!string.IsNullOrEmpty(permissionNameArray[i]) && !string.IsNullOrEmpty(permissionValueArray[i]))
                                        {
                                            PermissionModel permissionModel = new PermissionModel();
                                            permissionModel.PermissionName = permissionNameArray[i];
                                            permissionModel.PermissionValue = permissionValueArray[i];
                                            permissionModelList.Add(permissionModel);
                                        }
                                    }
                                    // A role is still added when every pair was skipped; it then
                                    // has an empty permission list.
                                    roleAccessControlModel.PermissionModelList = permissionModelList;
                                    // Roles are added in the posted order, and a repeated RoleId
                                    // is added again.
                                    printerAccessControlModel.RoleAccessControlModels.Add(roleAccessControlModel);
                                }
                            }
                        }
                    }

                    //Ldapauthsetup
                    printerAccessControlModel.LdapauthsetupModel = new LdapauthsetupModel();
                    // Created empty so that rules failing the role match still leave a usable
                    // list.
                    printerAccessControlModel.LdapauthsetupModel.RuleModelList = new List<RuleModel>();
                    // The LDAP attribute mappings are copied straight from the posted fields,
                    // without checks.
                    printerAccessControlModel.LdapauthsetupModel.Displayname = model.LdapNameSettings;
                    printerAccessControlModel.LdapauthsetupModel.Mailaddress = model.LdapEmailSettings;
                    printerAccessControlModel.LdapauthsetupModel.Language = model.LdapLanguageSettings;
                    printerAccessControlModel.LdapauthsetupModel.Group = model.LdapGroupSettings;
                    printerAccessControlModel.LdapauthsetupModel.Cardinfo = model.LdapICcardSettings;
                    printerAccessControlModel.LdapauthsetupModel.Assignedpin = model.LdapPINSettings;
                    string StringLdapRuleList = model.LdaprulelistSettings;

                    // Same header handling as the guest permission string: three leading fields
                    // are discarded before the rule triples.
                    if (!string.IsNullOrEmpty(StringLdapRuleList))
                    {
                        StringLdapRuleList = StringLdapRuleList.Substring(StringLdapRuleList.IndexOf(splitBit0[0]) + 1);
                        StringLdapRuleList = StringLdapRuleList.Substring(StringLdapRuleList.IndexOf(splitBit0[0]) + 1);
                        StringLdapRuleList = StringLdapRuleList.Substring(StringLdapRuleList.IndexOf(splitBit0[0]) + 1);
                    }

                    // Each pass reads the key, value and assigned role, each ending with the
                    // separator; a missing separator makes Substring throw as in the guest loop.
                    while (!string.IsNullOrEmpty(StringLdapRuleList))
                    {
                        RuleModel ruleModel = new RuleModel();
                        // The three fields are read in fixed order, so swapping them in the posted
                        // string would pair keys with the wrong role.
                        ruleModel.Ldapkey = StringLdapRuleList.Substring(0, StringLdapRuleList.IndexOf(splitBit0[0]));
                        StringLdapRuleList = StringLdapRuleList.Substring(StringLdapRuleList.IndexOf(splitBit0[0]) + 1);
                        ruleModel.Ldapvalue = StringLdapRuleList.Substring(0, StringLdapRuleList.IndexOf(splitBit0[0]));
                        StringLdapRuleList = StringLdapRuleList.Substring(StringLdapRuleList.IndexOf(splitBit0[0]) + 1);
                        ruleModel.Assignedrole = StringLdapRuleList.Substring(0, StringLdapRuleList.IndexOf(splitBit0[0]));
                        StringLdapRuleList = StringLdapRuleList.Substring(StringLdapRuleList.IndexOf(splitBit0[0]) + 1);

                        // Matching against RoleId is exact and case-sensitive string equality.
                        bool isExists = false;
                        // With no parsed roles this check fails, so no LDAP rule can be kept.
                        if (printerAccessControlModel.RoleAccessControlModels.Count > 0)
                        {
                            foreach (RoleAccessControlModel item in printerAccessControlModel.RoleAccessControlModels)
                            {
                                // The first matching role is enough to keep the rule.
                                if (ruleModel.Assignedrole == item.RoleId)
                                {
                                    isExists = true;
                                    break;
                                }
                            }
                        }
                        // A rule whose role is not in the posted role list is dropped without any
                        // error.
                        if (isExists)
                        {
                            // Kept rules stay in posted order, and duplicates are not filtered.
                            printerAccessControlModel.LdapauthsetupModel.RuleModelList.Add(ruleModel);
                        }
                    }

                    //UserInfoList
                    if (!string.IsNullOrEmpty(model.StringUserInfoListArray))
                    {
                        // User records are split like role records; the result is appended to the
                        // list that was already parsed from the JSON user settings.
                        string[] arrayRoleInfoList = model.StringUserInfoListArray.Split(splitBit1, StringSplitOptions.None);

                        foreach (string roleInfo in arrayRoleInfoList)
                        {
                            // Field layout: [0] id, [1] name, [2] kind, [3] PIN id, and [4] to [6]
                            // separator-joined lists of assigned roles, local user members and
                            // user members.
                            string[] arrayUserInfo = roleInfo.Split(splitBit2, StringSplitOptions.None);

                            // Records with fewer than seven fields are skipped; extra fields
                            // beyond the seventh are ignored.
                            if (arrayUserInfo.Count() >= 7)
                            {
                                UserAccessControlModel userAccessControlModel = new UserAccessControlModel();
                                // The check is for a leading "g", but Replace removes every "g."
                                // in the id. Example: "g.sales" becomes "sales".
                                if (arrayUserInfo[0].StartsWith("g"))
                                {
                                    arrayUserInfo[0] = arrayUserInfo[0].Replace("g.", "");
                                }
                                // The id is stored after the prefix has been removed, so later
                                // code sees the plain value.
                                userAccessControlModel.UserID = arrayUserInfo[0];
                                userAccessControlModel.UserName = arrayUserInfo[1];
                                userAccessControlModel.UserKind = arrayUserInfo[2];
                                userAccessControlModel.PinID = arrayUserInfo[3];

                                // Each list field is split on the innermost separator; an empty
                                // field gives one empty entry.
                                string[] assignedroleArray = arrayUserInfo[4].Split(splitBit0, StringSplitOptions.None);
                                string[] LocalusermemberArray = arrayUserInfo[5].Split(splitBit0, StringSplitOptions.None);
                                string[] UsermemberArray = arrayUserInfo[6].Split(splitBit0, StringSplitOptions.None);

                                // ToList gives each list its own mutable copy, so the Remove calls
                                // that follow do not touch the split arrays.
                                userAccessControlModel.AssignedroleList = assignedroleArray.ToList();
                                userAccessControlModel.LocalusermemberList = LocalusermemberArray.ToList();
                                userAccessControlModel.UsermemberList = UsermemberArray.ToList();

                                // List.Remove drops only the first empty string. Example: "r1|r2|"
                                // splits into r1, r2 and "", which leaves r1 and r2.
                                userAccessControlModel.AssignedroleList.Remove("");
                                userAccessControlModel.LocalusermemberList.Remove("");
                                userAccessControlModel.UsermemberList.Remove("");

                                // Users parsed from this string are added after those that came
                                // from the JSON settings.
                                printerAccessControlModel.UserAccessControlModels.Add(userAccessControlModel);
                            }
                        }
                    }
                }
            }

            //LEGACYの時は Guestの情報だけが送られて来る。
            if (PrintersMode == "LEGACY")
            {
                // In LEGACY mode only the guest flag is sent, so guest permissions, roles, LDAP
                // and users stay unset on the model.
                printerAccessControlModel.Guestenable = model.GuestPermissionEnable;
            }

            //グループで、PrinterLogOffがONの時
            if (model.PrinterLogOff == "ON" && model.JobaccountMode != "1" && model.JobaccountMode != "2")
            {
                // This runs before the settings are applied and only outside job-account modes "1"
                // and "2". int.Parse needs GroupId to be numeric here.
                PrinterAccessController.GetPrinterJobLogOff("PrinterGroup", int.Parse(model.GroupId));
            }

            // Stays null only until one of the branches below sets it.
            PrinterAccessControlResult result = null;
            // A result left in the session decides whether this save is applied at all.
            PrinterAccessControlResult NullResult = (PrinterAccessControlResult)Session["DeletePrinterFromGroup"];
            // No stored result: apply the settings normally.
            if (NullResult == null)
            {
                // Sends the assembled model to the printers and returns per-device statuses.
                result = PrinterAccessController.SetPrinterGroupAccess(printerAccessControlModel);
            }
            else if (NullResult.ResultIsNull == "1")
            {
                // A stored result flagged ResultIsNull "1" does not block the save, so the
                // settings are applied again.
                result = PrinterAccessController.SetPrinterGroupAccess(printerAccessControlModel);
            }
            else
            {
                // Any other stored result is returned once, unchanged, and cleared so the next
                // request applies normally.
                Session["DeletePrinterFromGroup"] = null;
                // Nothing is applied on this path, and the current model is discarded.
                return Json(NullResult);
            }
            // The fresh result is kept in the session. It stays there only when the early return
            // below is taken, because the normal path clears it at the end.
            Session["DeletePrinterFromGroup"] = result;

            // A result flagged ResultIsNull "1" is returned without a table.
            if (result.ResultIsNull == "1")
            {
                // The session still holds this result, so the next call's "1" check applies the
                // settings again.
                return Json(result);
            }

            //result
            string resultColumnDeviceIP = MvcApplication.GetText(Session["language"], "000310");
            // All labels are looked up in the session's language by text key; they are fetched up
            // front because any of them may be needed per device.
            string resultColumnStatus = MvcApplication.GetText(Session["language"], "000475");
            string resultStatusUser = MvcApplication.GetText(Session["language"], "000369");
            // Role and rule labels feed the "setting of X" messages composed below.
            string resultStatusRole = MvcApplication.GetText(Session["language"], "0801359");
            string resultStatusRule = MvcApplication.GetText(Session["language"], "0801361");
            string resultStatusDoc = MvcApplication.GetText(Session["language"], "000257");
            string resultStatusHost = MvcApplication.GetText(Session["language"], "000323");
            string resultStatusApp = MvcApplication.GetText(Session["language"], "000133");
            string resultMessageSettingOf = MvcApplication.GetText(Session["language"], "000978");
            string resultMessageSettingOfSuffix = MvcApplication.GetText(Session["language"], "0009781");
            // Success text, written once per device when every status succeeded and no card-table
            // error was reported.
            string resultMessageSucceeded = MvcApplication.GetText(Session["language"], "000980");
            string resultMessageSettingFailed = MvcApplication.GetText(Session["language"], "000979");
            // Shared by three card-table error codes in the card-table region below.
            string resultMessageDuplicateCardFailed = MvcApplication.GetText(Session["language"], "000118");
            //新規
            string resultMessageCardTableDeleteFailed = MvcApplication.GetText(Session["language"], "051548");
            // Card-table messages are matched to error codes below; the pairing is fixed by the
            // code, whatever the variable names suggest.
            string resultMessageResetFailed = MvcApplication.GetText(Session["language"], "051549");
            string resultMessagePassword = MvcApplication.GetText(Session["language"], "051551");
            string resultMessageHaveBeen = MvcApplication.GetText(Session["language"], "051552");

            // Texts for specific connection error codes; any other connection failure falls back
            // to the general failure text.
            string resultMessagePwdInvaild = MvcApplication.GetText(Session["language"], "000999");
            string resultMessageLimitReached = MvcApplication.GetText(Session["language"], "0109010328");
            string resultMessageServerAuth = MvcApplication.GetText(Session["language"], "0109010329");
            string resultMessageCUSTOMROLE = MvcApplication.GetText(Session["language"], "0109010330");
            //Failed To Set
            string resultFailedToSet = MvcApplication.GetText(Session["language"], "0801323");
            // Group label, used only in the composed group failure message.
            string resultStatusGroup = MvcApplication.GetText(Session["language"], "000177");
            // Shown when the JobaccountMode status reports a system-role switch failure.
            string resultMessageSystemRoleSwitchFailed = MvcApplication.GetText(Session["language"], "0801485");

            // Messages for failed add steps, one per status key such as AddUser or AddLdap.
            string resultMessageAddSharedAccountFailed = MvcApplication.GetText(Session["language"], "0801470");
            string resultMessageAddGroupFailed = MvcApplication.GetText(Session["language"], "0801471");
            string resultMessageAddUserToGroupFailed = MvcApplication.GetText(Session["language"], "0801473");
            string resultMessageAddRoleFailed = MvcApplication.GetText(Session["language"], "0801472");
            string resultMessageAddUserToRoleFailed = MvcApplication.GetText(Session["language"], "0801474");
            string resultMessageAddLdapFailed = MvcApplication.GetText(Session["language"], "0801475");
            // Shown for the logging-related JobaccountMode failure value.
            string resultMessageLogSystemRoleSwitchFailed = MvcApplication.GetText(Session["language"], "0801634");
            // Each failure message is prefix + subject + suffix, so the word order per language
            // comes from the two affix texts.
            string resultUser = resultMessageSettingOf + resultStatusUser + resultMessageSettingOfSuffix;
            // Same composition for roles.
            string resultRole = resultMessageSettingOf + resultStatusRole + resultMessageSettingOfSuffix;
            // Same composition for LDAP rules.
            string resultRules = resultMessageSettingOf + resultStatusRule + resultMessageSettingOfSuffix;
            // Same composition for applications.
            string resultApp = resultMessageSettingOf + resultStatusApp + resultMessageSettingOfSuffix;
            // Same composition for documents.
            string resultDoc = resultMessageSettingOf + resultStatusDoc + resultMessageSettingOfSuffix;
            // Same composition for hosts.
            string resultHost = resultMessageSettingOf + resultStatusHost + resultMessageSettingOfSuffix;
            // Same composition for groups.
            string resultGroup = resultMessageSettingOf + resultStatusGroup + resultMessageSettingOfSuffix;

            // Maps a device key to its card-table error; it may be null, which is checked before
            // use.
            Dictionary<string, string> transmitcardtablefailed = result.TransmitCardTable;
            // Outer key is the device key shown in the first column; the inner map holds each
            // setting area's status string.
            Dictionary<string, Dictionary<string, string>> AccessControlResultTable = result.AccessControlResultTable;

            StringBuilder resultTable = new StringBuilder();
            // Keys run 0, 1, 2 in the order failures are found, which lets the later loop read
            // them by index.
            Dictionary<int, int> deleteprinter = new Dictionary<int, int>();
            // Next free key in deleteprinter, bumped each time a printer is queued for removal.
            int deletecount = 0;
            // The markup is built by hand, and device keys and texts are inserted without
            // encoding.
            resultTable.Append("<table class=\"DataTable\">");
            resultTable.Append("<tr class=\"subhead\">");
            resultTable.Append("<th width=120>");
            resultTable.Append(resultColumnDeviceIP.Trim());
            resultTable.Append("</th>");
            resultTable.Append("<th width=120>");
            resultTable.Append(resultColumnStatus.Trim());
            resultTable.Append("</th>");
            resultTable.Append("</tr>");
            // One table row per device in the result.
            foreach (KeyValuePair<string, Dictionary<string, string>> resultRow in AccessControlResultTable)
            {
                //設定の成否flag
                int allSUCEEDED = 0;
                // Set when this device has a card-table error; it holds back the all-succeeded
                // message.
                bool FailedFlag = false;
                // Card-table error code for this device, empty when none was reported.
                string cardTableError = "";

                //Device IP
                resultTable.Append("<tr class=\"odd\">");
                // First cell holds the device key exactly as returned.
                resultTable.Append("<td>");
                resultTable.Append(resultRow.Key);
                resultTable.Append("</td>");

                // Second cell collects every status message for the device, separated by </br>.
                resultTable.Append("<td>");
                //Tw-e失敗
                if (transmitcardtablefailed != null)
                {
                    // Looks up this device's card-table error by exact key match; the first match
                    // wins.
                    foreach (KeyValuePair<string, string> failed in transmitcardtablefailed)
                    {
                        // Keys must match exactly, including any suffix after the IP.
                        if (failed.Key == resultRow.Key)
                        {
                            // Stored here and turned into a message after the status loop, so
                            // card-table messages come after status messages.
                            cardTableError = failed.Value;
                            // Stops the all-succeeded text for this device from being written.
                            FailedFlag = true;
                            break;
                        }
                    }
                }
                //Status
                foreach (KeyValuePair<string, string> StatusRow in resultRow.Value)
                {
                    // Only the exact string "SUCEEDED" counts as success; any other value,
                    // including other spellings, goes to the failure branch.
                    if (StatusRow.Value == "SUCEEDED")
                    {
                        // Counts successes so far for this device.
                        allSUCEEDED++;
                        //全部Sucessed
                        if (allSUCEEDED == resultRow.Value.Count && !FailedFlag)
                        {
                            // Written when the count reaches the number of statuses, which only
                            // happens if all succeeded. Example: three statuses all succeed, so
                            // the text is added once, on the third.
                            resultTable.Append(resultMessageSucceeded.ToString());
                        }
                        if (StatusRow.Key == "User")
                        {
                            // Records a successful User status on the result object for the
                            // client.
                            result.UserAccessResult = StatusRow.Value;
                        }
                        if (StatusRow.Key == "AgentPrinter")
                        {
                            // AgentPrinter success adds the success text again, even when the
                            // all-succeeded text was already written.
                            resultTable.Append(resultMessageSucceeded.ToString());
                        }
                        // Skips the failure checks below for this status.
                        continue;
                    }
                    else
                    {
                        // Connection failures get their own handling: either an API-mode-switch
                        // removal or a code-specific message.
                        if (StatusRow.Key == "Connection")
                        {
                            // These two connection codes are copied into PasswordResult for the
                            // client.
                            if (StatusRow.Value == "JA_WSCONNECTERR" || StatusRow.Value == "JA_CONNECTERR")
                            {
                                // A later status with one of these codes overwrites an earlier
                                // one.
                                result.PasswordResult = StatusRow.Value;
                            }
                            // True only when the API mode changed between LEGACY and STANDARD in
                            // either direction; then the failing printer is queued for removal
                            // from the group.
                            if ((model.GroupApiMode == "LEGACY" && model.BeforeGroupApiMode == "STANDARD") || (model.GroupApiMode == "STANDARD" && model.BeforeGroupApiMode == "LEGACY"))
                            {
                                // Removal is deferred to after the table is built so that a check
                                // can first see whether every printer failed.
                                try
                                {
                                    // Set by TryParse below; used only when parsing succeeds.
                                    int id = 0;
                                    // A non-numeric GroupId skips the lookup, and nothing is
                                    // queued.
                                    var flag = int.TryParse(model.GroupId, out id);
                                    // Filled with the IP part of the device key.
                                    string printerIP = string.Empty;
                                    // The printer lookup is done only with a valid group id.
                                    if (flag)
                                    {
                                        // Loads the group so the printer can be found by its IP.
                                        var printGroup = PrinterGroupService.GetPrinterGroup(id);
                                        printerIP = resultRow.Key.Substring(0, resultRow.Key.IndexOf("_"));
                                        // Finds the first printer in the group whose IP property
                                        // equals the extracted IP.
                                        var printer = printGroup.GetPrinters().Find(x => x.GetBasicProperty("IP") == printerIP) as Printer;
                                        // A printer that is not found is not queued.
                                        if (printer != null)
                                        {
                                            // Queues the printer id under the next sequential key
                                            // for the removal pass.
                                            deleteprinter[deletecount++] = printer.GetPrinterID();
                                        }
                                    }
                                }
                                catch
                                {
                                    // Runs when anything in the try throws, for example a key with
                                    // no "_", where Substring(0, -1) throws. This path looks the
                                    // printer up by the whole key and removes it at once rather
                                    // than deferring.
                                    int printerId = 0;
                                    // Filled by TryParse below.
                                    int groupId = 0;
                                    // The same parse as in the try block, repeated because the
                                    // try's local variables are out of scope here.
                                    bool parsed = int.TryParse(model.GroupId, out groupId);
                                    if (parsed)
                                    {
                                        // The group is reloaded here because the try's variables
                                        // are out of scope.
                                        var printGroup = PrinterGroupService.GetPrinterGroup(groupId);
                                        // Here the whole device key is compared with the IP
                                        // property.
                                        var printer = printGroup.GetPrinters().Find(x => x.GetBasicProperty("IP") == resultRow.Key) as Printer;
                                        // The id is read without a null check, so this needs a
                                        // printer whose IP equals the whole key.
                                        printerId = printer.GetPrinterID();
                                    }
                                    // Removal needs a parsed group id.
                                    if (parsed)
                                    {
                                        // Removed immediately; the all-failed check after the
                                        // table does not apply to this printer.
                                        PrinterGroupService.DeletePrinterFromGroup(groupId, printerId);
                                    }
                                }
                                // Marks the device as not set. This text is later replaced by the
                                // general failure text if every printer in the group failed.
                                resultTable.Append(resultFailedToSet.Trim());
                                // Every message in the cell ends with </br>.
                                resultTable.Append("</br>");
                            }
                            else
                            {
                                // Without a mode switch, the connection error code picks the
                                // message, and unknown codes fall back to the general failure
                                // text.
                                switch (StatusRow.Value)
                                {
                                    // Both login codes share the password-invalid text.
                                    case "JA_LOGINFAILED":
                                    // Shares the message above.
                                    case "JA_INCORRECTPWD":
                                        // Shows the password-invalid text.
                                        resultTable.Append(resultMessagePwdInvaild.Trim());
                                        // Ends the message line.
                                        resultTable.Append("</br>");
                                        // Leaves the switch.
                                        break;
                                    // Code for the limit-reached message.
                                    case "JA_LIMITREACHED":
                                        // Shows the limit-reached text.
                                        resultTable.Append(resultMessageLimitReached.Trim());
                                        // Ends the message line.
                                        resultTable.Append("</br>");
                                        // Leaves the switch.
                                        break;
                                    // Code for the server-authentication message.
                                    case "JA_SERVERAUTH":
                                        // Shows the server-authentication text.
                                        resultTable.Append(resultMessageServerAuth.Trim());
                                        // Ends the message line.
                                        resultTable.Append("</br>");
                                        // Leaves the switch.
                                        break;
                                    // Code for the custom-role message.
                                    case "JA_CUSTOMROLE":
                                        // Shows the custom-role text.
                                        resultTable.Append(resultMessageCUSTOMROLE.Trim());
                                        // Ends the message line.
                                        resultTable.Append("</br>");
                                        // Leaves the switch.
                                        break;
                                    // Any other connection code lands here.
                                    default:
                                        // The same general failure text that the all-failed case
                                        // swaps in.
                                        resultTable.Append(resultMessageSettingFailed.Trim());
                                        // Ends the message line.
                                        resultTable.Append("</br>");
                                        // Leaves the switch.
                                        break;
                                }
                            }
                        }

                        // sin sso
                        if (StatusRow.Key == "JobaccountMode" && StatusRow.Value == "DISABLE_GAIASYSTEMROLE")
                        {
                            // Reports that the system-role switch did not take effect on this
                            // device.
                            resultTable.Append(resultMessageSystemRoleSwitchFailed.ToString());
                            resultTable.Append("</br>");
                        }
                        if (StatusRow.Key == "JobaccountMode" && StatusRow.Value == "DISABLE_LOGGINGABLE")
                        {
                            // Reports the logging-related role switch failure.
                            resultTable.Append(resultMessageLogSystemRoleSwitchFailed.ToString());
                            resultTable.Append("</br>");
                        }

                        // A non-success AgentPrinter status still writes the success text here.
                        if (StatusRow.Key == "AgentPrinter")
                        {
                            // Appended for every non-success AgentPrinter status.
                            resultTable.Append(resultMessageSucceeded.ToString());
                            // Ends the message line.
                            resultTable.Append("</br>");
                        }
                        // These checks are independent ifs, so a status key matching none of them
                        // adds nothing to the cell.
                        if (StatusRow.Key == "User")
                        {
                            // Shows the composed user failure message.
                            resultTable.Append(resultUser.ToString());
                            // Ends the message line.
                            resultTable.Append("</br>");
                        }
                        // Role status key.
                        if (StatusRow.Key == "Role")
                        {
                            // Shows the composed role failure message.
                            resultTable.Append(resultRole.ToString());
                            // Ends the message line.
                            resultTable.Append("</br>");
                        }
                        // LDAP rule status key.
                        if (StatusRow.Key == "Rules")
                        {
                            // Shows the composed rule failure message.
                            resultTable.Append(resultRules.ToString());
                            // Ends the message line.
                            resultTable.Append("</br>");
                        }
                        // Host status key.
                        if (StatusRow.Key == "Host")
                        {
                            // Shows the composed host failure message.
                            resultTable.Append(resultHost.ToString());
                            // Ends the message line.
                            resultTable.Append("</br>");
                        }
                        // Document status key.
                        if (StatusRow.Key == "Document")
                        {
                            // Shows the composed document failure message.
                            resultTable.Append(resultDoc.ToString());
                            // Ends the message line.
                            resultTable.Append("</br>");
                        }
                        // Application status key.
                        if (StatusRow.Key == "Application")
                        {
                            // Shows the composed application failure message.
                            resultTable.Append(resultApp.ToString());
                            // Ends the message line.
                            resultTable.Append("</br>");
                        }
                        // Group status key.
                        if (StatusRow.Key == "Group")
                        {
                            // Shows the composed group failure message.
                            resultTable.Append(resultGroup.Trim());
                            // Ends the message line.
                            resultTable.Append("</br>");
                        }
                        // AddUser status key.
                        if (StatusRow.Key == "AddUser")
                        {
                            // Failed add of a shared account.
                            resultTable.Append(resultMessageAddSharedAccountFailed.Trim());
                            // Ends the message line.
                            resultTable.Append("</br>");
                        }
                        // AddUserToRole status key.
                        if (StatusRow.Key == "AddUserToRole")
                        {
                            // Failed add of a user to a role.
                            resultTable.Append(resultMessageAddUserToRoleFailed.Trim());
                            // Ends the message line.
                            resultTable.Append("</br>");
                        }
                        // AddGroup status key.
                        if (StatusRow.Key == "AddGroup")
                        {
                            // Failed group creation.
                            resultTable.Append(resultMessageAddGroupFailed.Trim());
                            // Ends the message line.
                            resultTable.Append("</br>");
                        }
                        // AddUserToGroup status key.
                        if (StatusRow.Key == "AddUserToGroup")
                        {
                            // Failed add of a user to a group.
                            resultTable.Append(resultMessageAddUserToGroupFailed.Trim());
                            // Ends the message line.
                            resultTable.Append("</br>");
                        }
                        // AddRole status key.
                        if (StatusRow.Key == "AddRole")
                        {
                            // Failed role creation.
                            resultTable.Append(resultMessageAddRoleFailed.Trim());
                            // Ends the message line.
                            resultTable.Append("</br>");
                        }
                        // AddLdap status key.
                        if (StatusRow.Key == "AddLdap")
                        {
                            // Failed LDAP setup.
                            resultTable.Append(resultMessageAddLdapFailed.Trim());
                            // Ends the message line.
                            resultTable.Append("</br>");
                        }

                    }
                }
                #region twe_
                // Card-table messages are added only when an error was found for this device;
                // codes are compared in upper case, so their case does not matter.
                if (FailedFlag)
                {
                    // Three distinct codes share one message.
                    if (cardTableError.ToUpper() == "DISABLE_CREATE_CARDTABLE" || cardTableError.ToUpper() == "DISABLE_JVM" || cardTableError.ToUpper() == "DISABLE_HDD")
                    {
                        // Appends the shared message for those three codes.
                        resultTable.Append(resultMessageDuplicateCardFailed.ToString());
                        // Ends the message line.
                        resultTable.Append("</br>");
                    }
                    // Card-table code matched to its own message.
                    if (cardTableError.ToUpper() == "NOT_FOUND_CARDTABLE")
                    {
                        // Appends that code's message.
                        resultTable.Append(resultMessageCardTableDeleteFailed.ToString());
                        // Ends the message line.
                        resultTable.Append("</br>");
                    }
                    // Another card-table code with its own message.
                    if (cardTableError.ToUpper() == "OVERLAP_CARDID")
                    {
                        // Appends that code's message.
                        resultTable.Append(resultMessageResetFailed.ToString());
                        // Ends the message line.
                        resultTable.Append("</br>");
                    }
                    // Another card-table code with its own message.
                    if (cardTableError.ToUpper() == "EXCEED_MAX_NUM")
                    {
                        // Appends that code's message.
                        resultTable.Append(resultMessagePassword.ToString());
                        // Ends the message line.
                        resultTable.Append("</br>");
                    }
                    // A plain "FAILED" code has its own message; any other code adds nothing.
                    if (cardTableError.ToUpper() == "FAILED")
                    {
                        // Appends the message for "FAILED".
                        resultTable.Append(resultMessageHaveBeen.ToString());
                        // Ends the message line.
                        resultTable.Append("</br>");
                    }
                }

                #endregion
                // Closes the status cell.
                resultTable.Append("</td>");
                // Closes the device row.
                resultTable.Append("</tr>");
            }
            // Closes the table before any removals, so removals do not change the row layout.
            resultTable.Append("</table>");
            // Runs only when the mode-switch branch queued at least one printer.
            if (deleteprinter.Count != 0)
            {
                // Filled by TryParse below.
                int id = 0;
                // A non-numeric GroupId skips all removals.
                var flag = int.TryParse(model.GroupId, out id);
                // Removals need a valid group id.
                if (flag)
                {
                    // Reloads the group to compare the number of queued failures with its current
                    // size.
                    var group = PrinterGroupService.GetPrinterGroup(id);
                    // Queued printers are removed only if at least one printer would remain.
                    // Example: 1 of 3 failed, so that one is removed.
                    if (deleteprinter.Count < group.GetPrinters().Count)
                    {
                        // Reads keys 0 to Count-1, which match the sequential keys given when
                        // queuing.
                        for (int i = 0; i < deleteprinter.Count; i++)
                        {
                            // Checks that the printer is still in the group before removing it.
                            var printer = group.GetPrinters().Find(x => x.GetPrinterID() == deleteprinter[i]) as Printer;
                            // A printer that is no longer in the group is skipped.
                            if (printer != null)
                            {
                                // Removes the printer that failed after the mode switch.
                                PrinterGroupService.DeletePrinterFromGroup(id, deleteprinter[i]);
                            }
                        }
                    }
                    else if (deleteprinter.Count == group.GetPrinters().Count)
                    {
                        // When every printer failed (e.g. 3 of 3), none is removed and each
                        // "failed to set" text becomes the general failure text.
                        resultTable.Replace(resultFailedToSet.Trim(), resultMessageSettingFailed.Trim());
                    }
                }
            }
            // The table travels to the client inside the JSON result.
            result.ResultTable = resultTable.ToString();
            // Clears the carry-over so the next save is applied normally.
            Session["DeletePrinterFromGroup"] = null;
            // Returns the result with its statuses, flags and table.
            return Json(result);
        }

        //PrinterInfoControlの保存時に状態のみ取得する用.
        [HttpPost]
        public JsonResult ComparePrinterAccessControl(EditPrinterInfoModel model)
        {
            //UserAccessControlModel
            List<UserAccessControlModel> userAccessControlModels = ParseJsonText<UserAccessControlModel>(model.UserAccessControlSettings);
            //AppAccessControlModel
            List<AppAccessControlModel> appAccessControlModels = ParseJsonText<AppAccessControlModel>(model.AppAccessControlSettings);
            //DocAccessControlModel
            List<DocAccessControlModel> docAccessControlModels = ParseJsonText<DocAccessControlModel>(model.DocAccessControlSettings);
            //HostAccessControlModel
            List<HostAccessControlModel> hostAccessControlModels = ParseJsonText<HostAccessControlModel>(model.HostAccessControlSettings);
            //PrinterAccessControlModel
            PrinterAccessControlModel printerAccessControlModel = new PrinterAccessControlModel()
            {
                UserAccessControlModels = userAccessControlModels,
                AppAccessControlModels = appAccessControlModels,
                DocAccessControlModels = docAccessControlModels,
                HostAccessControlModels = hostAccessControlModels,
                NamePins = ParseJsonTextToDictionary(model.NamePinsSettings),
                JobaccountMode = model.JobaccountMode,
                ServerID = model.ServerID,
                AccessControlMode = model.AccessControlMode,
                PrintControl = model.PrintControl,
                PrintPolicy = model.PrintPolicy,
                PanelAccessControl = model.PanelAccessControl,
                PanelAuthMethod = model.PanelAuthMethod,
                EmailPrint = model.EmailPrint,
                GoogleCloudPrint = model.GoogleCloudPrint
            };
            // Returns true or false from ComparePrinterAccess; the settings are compared, not
            // saved.
            bool result;
            // A "g." prefix marks a group selection; Replace then strips every "g." from the id.
            if (model.SelectPrinterID.StartsWith("g."))
            {
                // Group id with the prefix removed.
                printerAccessControlModel.ObjectID = model.SelectPrinterID.Replace("g.", "");
                // Same object type string as the group save path.
                printerAccessControlModel.ObjectType = "printergroup";
                // Compares the group's settings.
                result = PrinterAccessController.ComparePrinterAccess(printerAccessControlModel);
            }
            else
            {
                // Without the prefix the id is used as is, for a single printer.
                printerAccessControlModel.ObjectID = model.SelectPrinterID;
                // Object type for one printer.
                printerAccessControlModel.ObjectType = "printer";
                // Compares that printer's settings.
                result = PrinterAccessController.ComparePrinterAccess(printerAccessControlModel);
            }
            // Serializes the plain boolean.
            return Json(result);
        }

        /// <summary>
        /// Passes the printer id and server id through and returns the boolean unchanged.
        /// </summary>
        [HttpPost]
        public JsonResult ComparePrinterServerID(string printerID, string serverID)
        {
            // The comparison is done entirely in PrinterAccessController.
            bool result = PrinterAccessController.ComparePrinterServerID(printerID, serverID);
            return Json(result);
        }

        /// <summary>
        /// Passes the password through as posted and returns the controller's boolean.
        /// </summary>
        [HttpPost]
        public JsonResult SetPrinterPassWord(string printerID, string passWord)
        {
            // Unlike the group save, the password is not run through EncryptedPasswordData here.
            bool result = PrinterAccessController.SetPrinterPassWord(printerID, passWord);
            return Json(result);
        }

        /// <summary>
        /// Builds the same core group model as the save action, but without guest, role, LDAP, user
        /// or password data, and only compares it.
        /// </summary>
        [HttpPost]
        public JsonResult ComparePrinterGroupAccessControl(PrinterGroupEditModel model)
        {
            //UserAccessControlModel
            List<UserAccessControlModel> userAccessControlModels = ParseJsonText<UserAccessControlModel>(model.UserAccessControlSettings);
            //AppAccessControlModel
            List<AppAccessControlModel> appAccessControlModels = ParseJsonText<AppAccessControlModel>(model.AppAccessControlSettings);
            //DocAccessControlModel
            List<DocAccessControlModel> docAccessControlModels = ParseJsonText<DocAccessControlModel>(model.DocAccessControlSettings);
            //HostAccessControlModel
            List<HostAccessControlModel> hostAccessControlModels = ParseJsonText<HostAccessControlModel>(model.HostAccessControlSettings);
            //PrinterAccessControlModel
            PrinterAccessControlModel printerAccessControlModel = new PrinterAccessControlModel()
            {
                UserAccessControlModels = userAccessControlModels,
                AppAccessControlModels = appAccessControlModels,
                DocAccessControlModels = docAccessControlModels,
                HostAccessControlModels = hostAccessControlModels,
                NamePins = ParseJsonTextToDictionary(model.NamePinsSettings),
                JobaccountMode = model.JobaccountMode,
                ServerID = model.ServerID,
                AccessControlMode = model.AccessControlMode,
                PrintControl = model.PrintControl,
                PrintPolicy = model.PrintPolicy,
                PanelAccessControl = model.PanelAccessControl,
                PanelAuthMethod = model.PanelAuthMethod,
                ObjectID = model.GroupId,
                ObjectType = "printergroup"
            };
            // Returns just a boolean; no session state or result table is involved.
            bool result = PrinterAccessController.ComparePrinterAccess(printerAccessControlModel);
            return Json(result);
        }

        /// <summary>
        /// GET endpoint that only renders its view.
        /// </summary>
        [HttpGet]
        public ActionResult AccessControlResult()
        {
            // Renders the default view for this action with no model.
            return View();
        }
    }
}
