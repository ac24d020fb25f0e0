/*
 * Decides whether settings posted from the edit screens differ from the stored ones, returning
 * true at the first difference found and false when none is found. The printer-group access checks
 * parse the posted data into model lists: LDAP fields and rules from delimited text, user entries
 * from nested delimited text, and document, host and application entries from JSON through
 * ParseJsonText. Each list is then matched against the matching list on the stored
 * PrinterAccessControlModel. For billing, the BillingAmountCoreDataCompare action checks the cost
 * name, loads the stored formula through GetOldFormulaModel, and BillingAmountCompare runs eight
 * section checks in a fixed order. Several checks write defaults back into the stored models, and
 * the host check rewrites one posted value, so both objects may be changed after a call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Ralmevex.Valronia.Gui.Models;

namespace Ralmevex.Valronia.Gui.Controllers {
    public partial class CompareController : AbstractController {
        #region Private Print group method
        /// <summary>
        /// 2015/7/29 openapi Printer.
        /// </summary>
        private bool OpenApiPrinterPrinterGroupLdapCompare(Ralmevex.Valronia.Gui.Models.PrinterGroupEditModel model, PrinterAccessControlModel printerGroupAccessControlModel, ICollection<RoleAccessControlModel> roleAccessControlModels) {
            // 2015/3/20 Printer information to save LDAP.
            LdapauthsetupModel ldapauthsetupModel = new LdapauthsetupModel { RuleModelList = new List<RuleModel>(), Displayname = model.LdapNameSettings, Mailaddress = model.LdapEmailSettings, Language = model.LdapLanguageSettings, Group = model.LdapGroupSettings, Cardinfo = model.LdapICcardSettings, Assignedpin = model.LdapPINSettings };
            // LdaprulelistSettings is read as fields that each end with the separator Sign1[0].
            // The first three fields are cut off and the rest is taken as triples of key, value
            // and role. For text h1 S h2 S h3 S k S v S r S, the three cuts leave k S v S r S, and
            // one loop pass gives key k, value v and role r.
            var tmpAutoPrintColumn = model.LdaprulelistSettings;
            if (!string.IsNullOrEmpty(tmpAutoPrintColumn)) {
                // When the separator is absent, IndexOf returns -1, so Substring(0) keeps the
                // whole string and the cut has no effect.
                tmpAutoPrintColumn = tmpAutoPrintColumn.Substring(tmpAutoPrintColumn.IndexOf(Sign1[0], StringComparison.Ordinal) + 1);
                tmpAutoPrintColumn = tmpAutoPrintColumn.Substring(tmpAutoPrintColumn.IndexOf(Sign1[0], StringComparison.Ordinal) + 1);
                tmpAutoPrintColumn = tmpAutoPrintColumn.Substring(tmpAutoPrintColumn.IndexOf(Sign1[0], StringComparison.Ordinal) + 1);
            }
            // The loop stops only when the remainder is empty, so every field must end with the
            // separator. If one does not, Substring is called with a length of -1 and throws
            // ArgumentOutOfRangeException.
            while (!string.IsNullOrEmpty(tmpAutoPrintColumn)) {
                var tmpRuleModel = new RuleModel {
                    Ldapkey = tmpAutoPrintColumn.Substring(0, tmpAutoPrintColumn.IndexOf(Sign1[0], StringComparison.Ordinal))
                };
                tmpAutoPrintColumn = tmpAutoPrintColumn.Substring(tmpAutoPrintColumn.IndexOf(Sign1[0], StringComparison.Ordinal) + 1);
                tmpRuleModel.Ldapvalue = tmpAutoPrintColumn.Substring(0, tmpAutoPrintColumn.IndexOf(Sign1[0], StringComparison.Ordinal));
                tmpAutoPrintColumn = tmpAutoPrintColumn.Substring(tmpAutoPrintColumn.IndexOf(Sign1[0], StringComparison.Ordinal) + 1);
                tmpRuleModel.Assignedrole = tmpAutoPrintColumn.Substring(0, tmpAutoPrintColumn.IndexOf(Sign1[0], StringComparison.Ordinal));
                tmpAutoPrintColumn = tmpAutoPrintColumn.Substring(tmpAutoPrintColumn.IndexOf(Sign1[0], StringComparison.Ordinal) + 1);
                // A parsed rule is kept only when its role equals the RoleId of some entry in
                // roleAccessControlModels. With an empty collection no rule is kept, so the posted
                // rule list stays empty.
                bool isCopy = false;
                if (roleAccessControlModels.Count > 0) {
                    if (roleAccessControlModels.Any(temprole => tmpRuleModel.Assignedrole == temprole.RoleId)) {
                        isCopy = true;
                    }
                }
                if (isCopy) {
                    ldapauthsetupModel.RuleModelList.Add(tmpRuleModel);
                }
            }
            // Each LDAP attribute counts as changed only when at least one side is non-empty and
            // the two strings differ by ordinal comparison. Null and "" both pass IsNullOrEmpty,
            // so a stored null against a posted "" is not a difference.
            LdapauthsetupModel oldLdapauthsetupModel = printerGroupAccessControlModel.LdapauthsetupModel;
            // 2015/7/8 Modify check save information Personal authentication.
            // Display name.
            if (!string.IsNullOrEmpty(oldLdapauthsetupModel.Displayname) || !string.IsNullOrEmpty(ldapauthsetupModel.Displayname)) {
                if (oldLdapauthsetupModel.Displayname != ldapauthsetupModel.Displayname) {
                    return true;
                }
            }
            // Email address.
            if (!string.IsNullOrEmpty(oldLdapauthsetupModel.Mailaddress) || !string.IsNullOrEmpty(ldapauthsetupModel.Mailaddress)) {
                if (oldLdapauthsetupModel.Mailaddress != ldapauthsetupModel.Mailaddress) {
                    return true;
                }
            }
            // Language.
            if (!string.IsNullOrEmpty(oldLdapauthsetupModel.Language) || !string.IsNullOrEmpty(ldapauthsetupModel.Language)) {
                if (oldLdapauthsetupModel.Language != ldapauthsetupModel.Language) {
                    return true;
                }
            }
            // Project.
            if (!string.IsNullOrEmpty(oldLdapauthsetupModel.Group) || !string.IsNullOrEmpty(ldapauthsetupModel.Group)) {
                if (oldLdapauthsetupModel.Group != ldapauthsetupModel.Group) {
                    return true;
                }
            }
            // IC CARD.
            if (!string.IsNullOrEmpty(oldLdapauthsetupModel.Cardinfo) || !string.IsNullOrEmpty(ldapauthsetupModel.Cardinfo)) {
                if (oldLdapauthsetupModel.Cardinfo != ldapauthsetupModel.Cardinfo) {
                    return true;
                }
            }
            // PIN.
            if (!string.IsNullOrEmpty(oldLdapauthsetupModel.Assignedpin) || !string.IsNullOrEmpty(ldapauthsetupModel.Assignedpin)) {
                if (oldLdapauthsetupModel.Assignedpin != ldapauthsetupModel.Assignedpin) {
                    return true;
                }
            }
            // The posted list was created when the model was built, so this condition always holds
            // and the counts are always compared. The stored RuleModelList must therefore be
            // non-null.
            if (ldapauthsetupModel.RuleModelList != null || oldLdapauthsetupModel.RuleModelList != null) {
                if (ldapauthsetupModel.RuleModelList.Count != oldLdapauthsetupModel.RuleModelList.Count) {
                    return true;
                }
            }
            // Each submitted rule must have a stored rule that matches on key, value and role. This
            // is not an exact pairing of the two lists. Order does not matter.
            if (ldapauthsetupModel.RuleModelList.Select(ruleMode => oldLdapauthsetupModel.RuleModelList.Any(oldRuleMode => oldRuleMode.Ldapkey == ruleMode.Ldapkey && oldRuleMode.Ldapvalue == ruleMode.Ldapvalue && oldRuleMode.Assignedrole == ruleMode.Assignedrole)).Any(isfind => isfind == false)) {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 2015/7/29 Open Api Printer.
        /// </summary>
        private bool OpenApiPrinterPrinterGroupUserCompare(Ralmevex.Valronia.Gui.Models.PrinterGroupEditModel model, PrinterAccessControlModel printerGroupAccessControlModel) {
            // StringUserInfoListArray is split by Sign3 into entries and each entry by Sign4 into
            // fields. The fields are, in order, id, name, kind, PIN, roles, local members and
            // members. The last three are split again by Sign1, and empty pieces are dropped.
            var UserAccessControlModels = new List<UserAccessControlModel>();
            if (!string.IsNullOrEmpty(model.StringUserInfoListArray)) {
                var userInfoArrays = model.StringUserInfoListArray.Split(Sign3, StringSplitOptions.None);
                foreach (var userInfoArray in userInfoArrays) {
                    var userInfoElement = userInfoArray.Split(Sign4, StringSplitOptions.None);
                    // An entry with fewer than seven fields is skipped without notice, so it adds
                    // nothing to the posted list and shows up only through the count check below.
                    if (userInfoElement.Count() >= 7) {
                        var userAccessControlModel = new UserAccessControlModel {
                            AssignedroleList = new List<string>(),
                            LocalusermemberList = new List<string>(),
                            UsermemberList = new List<string>()
                        };
                        // Replace removes every "g." in the id, not only a leading one. For
                        // example, "g.a.g.b" becomes "a.b".
                        if (userInfoElement[0].StartsWith("g")) {
                            userInfoElement[0] = userInfoElement[0].Replace("g.", "");
                        }
                        userAccessControlModel.UserID = userInfoElement[0];
                        userAccessControlModel.UserName = userInfoElement[1];
                        userAccessControlModel.UserKind = userInfoElement[2];
                        userAccessControlModel.PinID = userInfoElement[3];
                        // Reg of role
                        var regOfrole = userInfoElement[4].Split(Sign1, StringSplitOptions.None);
                        // Reg of local user
                        var regOflocal = userInfoElement[5].Split(Sign1, StringSplitOptions.None);
                        // Reg of user
                        var regOfuser = userInfoElement[6].Split(Sign1, StringSplitOptions.None);
                        IEnumerable<string> validRole = regOfrole.Where(assignedroleList => !string.IsNullOrEmpty(assignedroleList));
                        foreach (var role in validRole) {
                            userAccessControlModel.AssignedroleList.Add(role);
                        }
                        IEnumerable<string> validLocalUserMember = regOflocal.Where(localUserMemberList => !string.IsNullOrEmpty(localUserMemberList));
                        foreach (var localuser in validLocalUserMember) {
                            userAccessControlModel.LocalusermemberList.Add(localuser);
                        }
                        IEnumerable<string> validUserMember = regOfuser.Where(userMemberList => !string.IsNullOrEmpty(userMemberList));
                        foreach (var user in validUserMember) {
                            userAccessControlModel.UsermemberList.Add(user);
                        }
                        UserAccessControlModels.Add(userAccessControlModel);
                    }
                }
            }
            // 2015/3/22 Check the deleted items in user's authority information array.
            List<UserAccessControlModel> oldUserAccessControlModels = printerGroupAccessControlModel.UserAccessControlModels;
            // A count difference is a change on its own. Only when the counts are equal is each
            // posted entry looked up among the stored ones.
            if (oldUserAccessControlModels.Count != UserAccessControlModels.Count) {
                return true;
            }
            foreach (var userAccess in UserAccessControlModels) {
                var isFind = false;
                // The stored entry is matched on UserName and UserKind only, so UserID and PinID
                // are never compared. The first stored entry that matches is the only one checked,
                // because of the break below.
                foreach (var tempUserAccess in oldUserAccessControlModels) {
                    if (tempUserAccess.UserName == userAccess.UserName && tempUserAccess.UserKind == userAccess.UserKind) {
                        // Each of the three lists is compared by count, and then by checking that
                        // every posted item appears somewhere in the stored list. Duplicates can
                        // hide a change: posted ["a","a"] against stored ["a","b"] has equal
                        // counts and every "a" is found, so it is treated as unchanged.
                        if (tempUserAccess.AssignedroleList.Count != userAccess.AssignedroleList.Count) {
                            return true;
                        }
                        foreach (var role in userAccess.AssignedroleList) {
                            // 2015/4/9 To determine whether or out printer group list.
                            var isfind = false;
                            foreach (var temprole in tempUserAccess.AssignedroleList) {
                                if (temprole == role) {
                                    isfind = true;
                                    break;
                                }
                            }
                            if (!isfind) {
                                return true;
                            }
                        }
                        if (tempUserAccess.LocalusermemberList.Count != userAccess.LocalusermemberList.Count) {
                            return true;
                        }
                        foreach (var localUser in userAccess.LocalusermemberList) {
                            var isfind = false;
                            foreach (var temploca in tempUserAccess.LocalusermemberList) {
                                if (temploca == localUser) {
                                    isfind = true;
                                    break;
                                }
                            }
                            if (!isfind) {
                                return true;
                            }
                        }
                        if (tempUserAccess.UsermemberList.Count != userAccess.UsermemberList.Count) {
                            return true;
                        }
                        foreach (var user in userAccess.UsermemberList) {
                            var isfind = false;
                            foreach (var tempuser in tempUserAccess.UsermemberList) {
                                if (tempuser == user) {
                                    isfind = true;
                                    break;
                                }
                            }
                            if (!isfind) {
                                return true;
                            }
                        }
                        isFind = true;
                        break;
                    }
                }
                // When no stored entry has the same name and kind, the posted user is new, which
                // counts as a difference.
                if (!isFind) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 2015/7/29 Check the current cost printing group PrinterGroupDocumentAccessControlBlockCompare
        /// </summary>
        private bool PrinterGroupDocumentAccessControlBlockCompare(Ralmevex.Valronia.Gui.Models.PrinterGroupEditModel model, PrinterAccessControlModel printerGroupAccessControlModel) {
            // Documents are matched by DocName, and a posted document with no stored match counts
            // as a change. Print is compared directly, while colour and mono settings are compared
            // after the defaults below are applied.
            var docAccessControlModels = ParseJsonText<DocAccessControlModel>(model.DocAccessControlSettings);

            // Get the original printer group of user's permissions information.
            List<DocAccessControlModel> oldDocAccessControlModels = printerGroupAccessControlModel.DocAccessControlModels;
            if (docAccessControlModels.Count != oldDocAccessControlModels.Count) {
                return true;
            }
            foreach (var tempdocAccess in docAccessControlModels) {
                var isFind = false;
                foreach (var docaccess in oldDocAccessControlModels) {
                    if (tempdocAccess.DocName == docaccess.DocName) {
                        if (tempdocAccess.Print != docaccess.Print) {
                            return true;
                        }
                        // An empty stored ColorPrint is taken as "DISABLED" and written back into
                        // the stored model, so it remains set after this call returns. For
                        // example, a stored null against a posted "DISABLED" compares equal.
                        if (string.IsNullOrEmpty(docaccess.ColorPrint)) {
                            docaccess.ColorPrint = "DISABLED";
                        }

                        if (tempdocAccess.ColorPrint != docaccess.ColorPrint) {
                            return true;
                        }
                        // The same defaulting applies to the stored PrintInMono, with the same
                        // write-back.
                        if (string.IsNullOrEmpty(docaccess.PrintInMono)) {
                            docaccess.PrintInMono = "DISABLED";
                        }
                        if (tempdocAccess.PrintInMono != docaccess.PrintInMono) {
                            return true;
                        }
                        isFind = true;
                        break;
                    }
                }
                if (!isFind) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 2015/7/29 Check the current cost printing group PrinterGroupHostAccessControlBlockCompare
        /// </summary>
        private bool PrinterGroupHostAccessControlBlockCompare(Ralmevex.Valronia.Gui.Models.PrinterGroupEditModel model, PrinterAccessControlModel printerGroupAccessControlModel) {
            // Hosts are matched by HostName and follow the document check for Print and
            // ColorPrint, including writing "DISABLED" back into an empty stored ColorPrint.
            // PrintInMono uses its own rule below.
            var hostAccessControlModels = ParseJsonText<HostAccessControlModel>(model.HostAccessControlSettings);
            // Get the original printer group of user's permissions information.
            List<HostAccessControlModel> oldhostAccessControlModels = printerGroupAccessControlModel.HostAccessControlModels;
            if (hostAccessControlModels.Count != oldhostAccessControlModels.Count) {
                return true;
            }
            foreach (var hostAccess in hostAccessControlModels) {
                var isFind = false;
                foreach (var temphostAccess in oldhostAccessControlModels) {
                    if (hostAccess.HostName == temphostAccess.HostName) {
                        if (hostAccess.Print != temphostAccess.Print) {
                            return true;
                        }
                        if (string.IsNullOrEmpty(temphostAccess.ColorPrint)) {
                            temphostAccess.ColorPrint = "DISABLED";
                        }
                        if (hostAccess.ColorPrint != temphostAccess.ColorPrint) {
                            return true;
                        }
                        // Host mono settings use a looser rule than the document and application
                        // checks. A submitted "DISABLED" is first rewritten to "OFF". A mismatch
                        // with one side empty counts only when the other side is neither "OFF"
                        // nor "DISABLED". With both sides set, only "OFF" against a stored
                        // "DISABLED" counts as equal.
                        if (hostAccess.PrintInMono == "DISABLED") {
                            // This assignment changes the posted model object itself, not a local
                            // copy of the value.
                            hostAccess.PrintInMono = "OFF";
                        } if (hostAccess.PrintInMono != temphostAccess.PrintInMono) {
                            // Trace: posted "DISABLED" becomes "OFF"; against a stored "DISABLED",
                            // both sides are set and the pair is "OFF"/"DISABLED", so the last
                            // clause is false and nothing is returned. Posted "ON" against a
                            // stored "" meets the first clause and returns true. Posted "" against
                            // a stored "OFF" meets no clause.
                            if ((string.IsNullOrEmpty(temphostAccess.PrintInMono) && hostAccess.PrintInMono != "OFF" && hostAccess.PrintInMono != "DISABLED") || (string.IsNullOrEmpty(hostAccess.PrintInMono) && temphostAccess.PrintInMono != "OFF" && temphostAccess.PrintInMono != "DISABLED") || (!string.IsNullOrEmpty(temphostAccess.PrintInMono) && !string.IsNullOrEmpty(hostAccess.PrintInMono) && (hostAccess.PrintInMono != "OFF" || temphostAccess.PrintInMono != "DISABLED"))) {
                                return true;
                            }
                        }
                        isFind = true;
                        break;
                    }
                }
                if (!isFind) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 2015/7/29 Check the current cost printing group PrinterGroupApplicationAccessControlBlockCompare
        /// </summary>
        private bool PrinterGroupApplicationAccessControlBlockCompare(Ralmevex.Valronia.Gui.Models.PrinterGroupEditModel model, PrinterAccessControlModel printerGroupAccessControlModel) {
            // Applications are matched by AppName, and the same rules as the document check apply,
            // including writing defaults back into the stored entries.
            var appAccessControlModels = ParseJsonText<AppAccessControlModel>(model.AppAccessControlSettings);

            // Get the original printer group of user's permissions information.
            List<AppAccessControlModel> oldAppAccessControlModels = printerGroupAccessControlModel.AppAccessControlModels;
            if (appAccessControlModels.Count != oldAppAccessControlModels.Count) {
                return true;
            }
            foreach (var tempAppAccess in appAccessControlModels) {
                var isFind = false;
                foreach (var appAccess in oldAppAccessControlModels) {
                    if (tempAppAccess.AppName == appAccess.AppName) {
                        if (tempAppAccess.Print != appAccess.Print) {
                            return true;
                        }
                        if (string.IsNullOrEmpty(appAccess.ColorPrint)) {
                            appAccess.ColorPrint = "DISABLED";
                        }

                        if (tempAppAccess.ColorPrint != appAccess.ColorPrint) {
                            return true;
                        }
                        if (string.IsNullOrEmpty(appAccess.PrintInMono)) {
                            appAccess.PrintInMono = "DISABLED";
                        }
                        if (tempAppAccess.PrintInMono != appAccess.PrintInMono) {
                            return true;
                        }
                        isFind = true;
                        break;
                    }
                }
                if (!isFind) {
                    return true;
                }
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Returns true when the posted formula must be treated as changed. This is the case when
        /// the cost name differs from the selected name, or when any billing section differs from
        /// the stored formula.
        /// </summary>
        [HttpPost]
        public bool BillingAmountCoreDataCompare(FormulaModel model) {
            string tempCostname = model.CostName;

            // An empty CostName is equated with "Default" only when "Default" is selected. For
            // example, CostName "" with selection "Default" passes on to the full compare, while
            // CostName "" with selection "X" returns true at once.
            if (string.IsNullOrEmpty(tempCostname) && model.SelectedAmountName == "Default") {
                tempCostname = "Default";
            }
            if (tempCostname != model.SelectedAmountName) {
                return true;
            }

            // The stored formula is loaded by the selected name, which at this point equals the
            // cost name.
            FormulaModel oldFormulaModel = GetOldFormulaModel(model.SelectedAmountName);

            return BillingAmountCompare(model, oldFormulaModel);
        }

        private FormulaModel GetOldFormulaModel(string costName) {
            // GetProperties is called on the loaded formula before it is returned. The three
            // printer fields are then overwritten from the printer list.
            var formulaModel = JobAccountEdit.GetFormula(costName);
            formulaModel.GetProperties();

            var listPrinter = EditPrinterInfoService.GetNoneFxSelectPrinter();
            // All three printer fields on the stored side take the first entry's Value, or an
            // empty string when the list is empty. The posted printer choices are therefore
            // compared against that entry, not against anything in the stored formula.
            var selectListItem = listPrinter.FirstOrDefault();

            if (selectListItem != null) {
                formulaModel.TonerPrinter = selectListItem.Value;
                formulaModel.DrumPrinter = selectListItem.Value;
                formulaModel.BletPrinter = selectListItem.Value;
            }
            else {
                formulaModel.TonerPrinter = string.Empty;
                formulaModel.DrumPrinter = string.Empty;
                formulaModel.BletPrinter = string.Empty;
            }

            return formulaModel;
        }

        /// <summary>
        /// The sections run in a fixed order, and the first one that reports a difference ends the
        /// check. Later sections are then not run, so their write-back defaults are not applied
        /// either.
        /// </summary>
        private bool BillingAmountCompare(FormulaModel model, FormulaModel oldFormulaModel) {
            if (BillingAmountPagesCompare(model, oldFormulaModel)) {
                return true;
            }

            if (BillingAmountTonerUseAmountCompare(model, oldFormulaModel)) {
                return true;
            }

            if (BillingAmountDrumUseAmountCompare(model, oldFormulaModel)) {
                return true;
            }

            if (BillingAmountBeltFuserUseAmountCompare(model, oldFormulaModel)) {
                return true;
            }

            if (BillingAmounPaperSizeCompare(model, oldFormulaModel)) {
                return true;
            }

            if (BillingAmounMediaTypeCompare(model, oldFormulaModel)) {
                return true;
            }

            if (BillingAmounTrayCompare(model, oldFormulaModel)) {
                return true;
            }

            if (BillingAmounFinisherCompare(model, oldFormulaModel)) {
                return true;
            }

            return false;
        }

        private bool BillingAmountPagesCompare(FormulaModel model, FormulaModel oldModel) {
            // An empty stored PageenAble is taken as "true" and written back into the stored
            // formula. The comparison ignores case, so "True" against "true" is equal.
            if (string.IsNullOrEmpty(oldModel.PageenAble)) {
                oldModel.PageenAble = "true";
            }

            if (model.PageenAble.ToLowerInvariant() != oldModel.PageenAble.ToLowerInvariant()) {
                return true;
            }

            // The page counts are compared unless pages are disabled. Any value other than "false"
            // in any case, including an empty one, counts as enabled.
            if (model.PageenAble.ToLowerInvariant() != "false") {
                if (model.ColorPage != oldModel.ColorPage) {
                    return true;
                }
                if (model.MonoPage != oldModel.MonoPage) {
                    return true;
                }
                if (model.WhiteclearPage != oldModel.WhiteclearPage) {
                    return true;
                }
                if (model.WhiteclearonlyPage != oldModel.WhiteclearonlyPage) {
                    return true;
                }
            }

            // Paper enablement gets no default. Both PaperenAble values must be non-null, because
            // ToLowerInvariant is called on each.
            if (model.PaperenAble.ToLowerInvariant() != oldModel.PaperenAble.ToLowerInvariant()) {
                return true;
            }

            if (model.PaperenAble.ToLowerInvariant() != "false") {
                if (model.Paper != oldModel.Paper) {
                    return true;
                }
            }

            return false;
        }

        private bool BillingAmountTonerUseAmountCompare(FormulaModel model, FormulaModel oldModel) {
            // This enablement check is an ordinal, case-sensitive comparison, unlike the page
            // check. So "True" against "true" counts as a change here.
            if (model.TonerenAble != oldModel.TonerenAble) {
                return true;
            }

            // The details are compared only when the flag is "true" in any case. For example,
            // "TRUE" lowercases to "true" and is checked, while "" or "yes" skips every toner
            // detail.
            if (model.TonerenAble.ToLowerInvariant() == "true") {
                // Levels 0 to 5 are compared for each of the colour, mono, white and clear toners,
                // followed by the printer and the four unit values.
                if (model.ColortonerLevel0 != oldModel.ColortonerLevel0) {
                    return true;
                }
                if (model.MonotonerLevel0 != oldModel.MonotonerLevel0) {
                    return true;
                }
                if (model.WhitetonerLevel0 != oldModel.WhitetonerLevel0) {
                    return true;
                }
                if (model.CleartonerLevel0 != oldModel.CleartonerLevel0) {
                    return true;
                }
                if (model.ColortonerLevel1 != oldModel.ColortonerLevel1) {
                    return true;
                }
                if (model.MonotonerLevel1 != oldModel.MonotonerLevel1) {
                    return true;
                }
                if (model.WhitetonerLevel1 != oldModel.WhitetonerLevel1) {
                    return true;
                }
                if (model.CleartonerLevel1 != oldModel.CleartonerLevel1) {
                    return true;
                }
                if (model.ColortonerLevel2 != oldModel.ColortonerLevel2) {
                    return true;
                }
                if (model.MonotonerLevel2 != oldModel.MonotonerLevel2) {
                    return true;
                }
                if (model.WhitetonerLevel2 != oldModel.WhitetonerLevel2) {
                    return true;
                }
                if (model.CleartonerLevel2 != oldModel.CleartonerLevel2) {
                    return true;
                }
                if (model.ColortonerLevel3 != oldModel.ColortonerLevel3) {
                    return true;
                }
                if (model.MonotonerLevel3 != oldModel.MonotonerLevel3) {
                    return true;
                }
                if (model.WhitetonerLevel3 != oldModel.WhitetonerLevel3) {
                    return true;
                }
                if (model.CleartonerLevel3 != oldModel.CleartonerLevel3) {
                    return true;
                }
                if (model.ColortonerLevel4 != oldModel.ColortonerLevel4) {
                    return true;
                }
                if (model.MonotonerLevel4 != oldModel.MonotonerLevel4) {
                    return true;
                }
                if (model.WhitetonerLevel4 != oldModel.WhitetonerLevel4) {
                    return true;
                }
                if (model.CleartonerLevel4 != oldModel.CleartonerLevel4) {
                    return true;
                }
                if (model.ColortonerLevel5 != oldModel.ColortonerLevel5) {
                    return true;
                }
                if (model.MonotonerLevel5 != oldModel.MonotonerLevel5) {
                    return true;
                }
                if (model.WhitetonerLevel5 != oldModel.WhitetonerLevel5) {
                    return true;
                }
                if (model.CleartonerLevel5 != oldModel.CleartonerLevel5) {
                    return true;
                }
                if (model.TonerPrinter != oldModel.TonerPrinter) {
                    return true;
                }
                if (model.ColortonerValue != oldModel.ColortonerValue) {
                    return true;
                }
                if (model.MonotonerValue != oldModel.MonotonerValue) {
                    return true;
                }
                if (model.WhitetonerValue != oldModel.WhitetonerValue) {
                    return true;
                }
                if (model.CleartonerValue != oldModel.CleartonerValue) {
                    return true;
                }
                // The limit flag is compared case-sensitively. The four limits are then compared
                // unless it reads "false" in any case.
                if (model.TonerlimitenAble != oldModel.TonerlimitenAble) {
                    return true;
                }
                if (model.TonerlimitenAble.ToLowerInvariant() != "false") {
                    if (model.ColortonerLimit != oldModel.ColortonerLimit) {
                        return true;
                    }
                    if (model.MonotonerLimit != oldModel.MonotonerLimit) {
                        return true;
                    }
                    if (model.WhitetonerLimit != oldModel.WhitetonerLimit) {
                        return true;
                    }
                    if (model.CleartonerLimit != oldModel.CleartonerLimit) {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Follows the toner pattern with a single level per toner colour. The details are compared
        /// only when DrumenAble is "true" in any case.
        /// </summary>
        private bool BillingAmountDrumUseAmountCompare(FormulaModel model, FormulaModel oldModel) {
            if (model.DrumenAble != oldModel.DrumenAble) {
                return true;
            }

            if (model.DrumenAble.ToLowerInvariant() == "true") {
                if (model.ColordrumLevel != oldModel.ColordrumLevel) {
                    return true;
                }
                if (model.MonodrumLevel != oldModel.MonodrumLevel) {
                    return true;
                }
                if (model.WhitedrumLevel != oldModel.WhitedrumLevel) {
                    return true;
                }
                if (model.CleardrumLevel != oldModel.CleardrumLevel) {
                    return true;
                }
                if (model.DrumPrinter != oldModel.DrumPrinter) {
                    return true;
                }
                if (model.ColordrumValue != oldModel.ColordrumValue) {
                    return true;
                }
                if (model.MonodrumValue != oldModel.MonodrumValue) {
                    return true;
                }
                if (model.WhitedrumValue != oldModel.WhitedrumValue) {
                    return true;
                }
                if (model.CleardrumValue != oldModel.CleardrumValue) {
                    return true;
                }
            }

            return false;
        }

        private bool BillingAmountBeltFuserUseAmountCompare(FormulaModel model, FormulaModel oldModel) {
            if (model.BeltfuserenAble != oldModel.BeltfuserenAble) {
                return true;
            }

            // Unlike the toner and drum checks, any value other than "false", including "", leads
            // to the detail comparison.
            if (model.BeltfuserenAble.ToLowerInvariant() == "false") {
                return false;
            }

            if (model.Belt != oldModel.Belt) {
                return true;
            }
            if (model.Fuser != oldModel.Fuser) {
                return true;
            }
            if (model.BletPrinter != oldModel.BletPrinter) {
                return true;
            }
            if (model.BeltValue != oldModel.BeltValue) {
                return true;
            }
            if (model.FuserValue != oldModel.FuserValue) {
                return true;
            }

            return false;
        }

        private bool BillingAmounPaperSizeCompare(FormulaModel model, FormulaModel oldModel) {
            if (model.MediasizeenAble != oldModel.MediasizeenAble) {
                return true;
            }

            if (model.MediasizeenAble.ToLowerInvariant() == "false") {
                return false;
            }

            // Posted keys are lowercased only for lookup in the stored dictionary. Only keys
            // present on both sides are compared, so keys added or removed do not count as
            // changes. For example, posted {"A4":"5"} against stored {"a4":"5","a3":"7"} gives
            // false.
            IDictionary<string, string> sizeDataDic = ParseJsonTextToDictionary(model.SizeDataDic);
            IDictionary<string, string> oldSizeDataDic = oldModel.PaperSize;

            // Values are compared by ordinal, case-sensitive string equality.
            return sizeDataDic.Where(
                sizeDataDicData => oldSizeDataDic.ContainsKey(sizeDataDicData.Key.ToLowerInvariant()))
                .Any(sizeDataDicData => oldSizeDataDic[sizeDataDicData.Key.ToLowerInvariant()] != sizeDataDicData.Value);
        }

        private bool BillingAmounMediaTypeCompare(FormulaModel model, FormulaModel oldModel) {
            if (model.MediatypeenAble != oldModel.MediatypeenAble) {
                return true;
            }

            if (model.MediatypeenAble.ToLowerInvariant() == "false") {
                return false;
            }

            // Uses the same key-overlap rule as the paper-size check, applied to the stored
            // PaperType.
            IDictionary<string, string> typeDataDic = ParseJsonTextToDictionary(model.TypeDataDic);
            IDictionary<string, string> oldTypeDataDic = oldModel.PaperType;

            return typeDataDic.Where(
                typeDataDicData => oldTypeDataDic.ContainsKey(typeDataDicData.Key.ToLowerInvariant()))
                .Any(typeDataDicData => oldTypeDataDic[typeDataDicData.Key.ToLowerInvariant()] != typeDataDicData.Value);
        }

        private bool BillingAmounTrayCompare(FormulaModel model, FormulaModel oldModel) {
            if (model.TrayenAble != oldModel.TrayenAble) {
                return true;
            }

            if (model.TrayenAble.ToLowerInvariant() == "false") {
                return false;
            }

            // Uses the same key-overlap rule as the paper-size check, applied to the stored
            // PaperTray.
            IDictionary<string, string> trayDataDic = ParseJsonTextToDictionary(model.TrayDataDic);
            IDictionary<string, string> oldTrayDataDic = oldModel.PaperTray;

            return trayDataDic.Where(
                trayDataDicData => oldTrayDataDic.ContainsKey(trayDataDicData.Key.ToLowerInvariant()))
                .Any(trayDataDicData => oldTrayDataDic[trayDataDicData.Key.ToLowerInvariant()] != trayDataDicData.Value);
        }

        private bool BillingAmounFinisherCompare(FormulaModel model, FormulaModel oldModel) {
            if (model.StapleenAble != oldModel.StapleenAble) {
                return true;
            }

            // When stapling is enabled, the single Finisher value decides the result.
            if (model.StapleenAble.ToLowerInvariant() == "false") {
                return false;
            }

            if (model.Finisher != oldModel.Finisher) {
                return true;
            }

            return false;
        }

    }
}
