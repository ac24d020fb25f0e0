/*
 * Each comparison method here sets a submitted user-group form model against what is stored for
 * that group and returns true at the first difference it finds, so a caller learns only whether
 * something changed, not what. The stored side comes from the injected services, which must be
 * assigned before any method runs because none of them is null-checked.
 * CreatePrinterGroupEditModel does no comparing: it builds the default printer-group model that a
 * new group is compared against. The small static helpers (IsChanged, IsEnabled, ParseBool) fix
 * how empty, missing and flag values count as equal.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Gui.Models;

namespace Ralmevex.Valronia.Gui.Controllers
{
    public partial class CompareController : AbstractController
    {
        public Gui.Services.Printer.Interface.IPrinterAccessController PrinterAccessController { get; set; }

        public Gui.Services.Interface.IUserService UserService { get; set; }

        public Gui.Services.Report.Interface.ISchedulerService SchedulerService { get; set; }

        public Gui.Services.Interface.IOptionService OptionService { get; set; }

        public Gui.Services.Interface.IGetSystemSetting SystemSetting { get; set; }

        public Gui.Services.Interface.IPrinterGroupService PrinterGroupService { get; set; }

        public Gui.Services.User.Interface.IUserAccessControlService UserAccessControlService { get; set; }

        public Gui.Services.User.Interface.IUserUsageService UsageService { get; set; }

        public Gui.Services.Interface.IEditPrinterInfoService EditPrinterInfoService { get; set; }

        public Gui.Services.Printer.Interface.IJobAccountEdit JobAccountEdit { get; set; }

        /// <summary>
        /// 新規プリンタグループの既定値（比較の基準）
        /// </summary>
        private PrinterGroupEditModel CreatePrinterGroupEditModel()
        {
            var model = new PrinterGroupEditModel
                {
                    GroupName = string.Empty,
                    Description = string.Empty,
                    Map = string.Empty,
                    WebPassword = string.Empty,
                    SubPrintersSelectResult = string.Empty
                };
            // SelectCostName is taken from the first formula entry's Value; when the formula list
            // is null or empty it is left unset.
            model.SelectFormula = JobAccountEdit.GetSelectFormula();
            if (model.SelectFormula != null && model.SelectFormula.Any())
            {
                model.SelectCostName = model.SelectFormula.First().Value;
            }

            // SNMP の既定値は opja0004.ini から（パスの設定がなければトラップポートは 162）
            var gaiaAbsPath = SystemSetting.GetSystemSetting("Gaia.AbsPath") as string;
            if (gaiaAbsPath != null)
            {
                string iniFile = Path.Combine(gaiaAbsPath, @"xml\ComApi\opja0004.ini");
                // One 500-character buffer is reused for all three reads; its capacity matches the
                // size argument, and each GetPrivateProfileString call overwrites it, so ToString
                // returns only that call's value.
                var value = new StringBuilder(500);
                // A missing key yields the empty default, so with a path set but no trapport entry
                // the port is empty, not 162.
                GetPrivateProfileString("snmp", "readcommunity", "", value, 500, iniFile);
                model.ReadSNMPCommunity = value.ToString();
                GetPrivateProfileString("snmp", "writecommunity", "", value, 500, iniFile);
                model.WriteSNMPCommunity = value.ToString();
                GetPrivateProfileString("snmp", "trapport", "", value, 500, iniFile);
                model.SNMPTrapPort = value.ToString();
            }
            else
            {
                model.SNMPTrapPort = "162";
            }

            // 新規グループにはプリンタがないので拡張機能モードは空
            model.PrinterAccessControlModel = PrinterAccessController.GetDefaultPrinterGroupAccess(string.Empty);
            return model;
        }

        /// <summary>
        /// 両方とも空なら同じ、そうでなければ文字列として比較
        /// </summary>
        private static bool IsChanged(string orgin, string value)
        {
            // Null and empty count as the same value, so (null, "") is unchanged, while the
            // comparison is otherwise exact and case-sensitive: ("a", "A") is changed.
            return (!string.IsNullOrEmpty(orgin) || !string.IsNullOrEmpty(value)) && orgin != value;
        }

        private static bool IsEnabled(Dictionary<string, string> values, string key)
        {
            // Only a present key whose value is not exactly "0" counts as enabled; an empty string
            // or "false" is therefore enabled.
            return values.ContainsKey(key) && !"0".Equals(values[key]);
        }

        private static bool ParseBool(string value)
        {
            bool result;
            // Null or unparsable text gives false; bool.TryParse ignores case, so "True" and
            // "true" both give true.
            return bool.TryParse(value, out result) && result;
        }

        /// <summary>
        /// Checks name, description, mail address and the admin flag in that order, stopping at the
        /// first difference.
        /// </summary>
        private bool UserGroupAddGeneralBlockCompare(UserGroupAddModel model, IUserGroup userGroup)
        {
            if (IsChanged(userGroup.GetGroupName(), model.GroupName))
            {
                return true;
            }

            if (IsChanged(GetUserGroupPropertyValue(userGroup, "description"), model.Description))
            {
                return true;
            }

            if (IsChanged(GetUserGroupPropertyValue(userGroup, "email"), model.MailAddress))
            {
                return true;
            }

            if (ParseBool(GetUserGroupPropertyValue(userGroup, "GaiaAdmins")) != model.GaiaAdmins)
            {
                return true;
            }

            return false;
        }

        private bool GroupAddUserBelongGroupBlockCompare(UserGroupAddModel model, IUserGroup userGroup)
        {
            List<IUser> currentUsers = UserService.GetUserByGroup(userGroup.GetGroupID());
            // The form sends user IDs joined by '$'; empty pieces and duplicates are dropped, so
            // "3$5$$5$" becomes ["3", "5"].
            List<string> userIdList = (model.UserTableIdList ?? string.Empty).Split('$').Where(x => !string.IsNullOrEmpty(x)).Distinct().ToList();
            // A count mismatch is a change at once; with equal counts, the loop then requires
            // every submitted ID to match a current user's ID formatted with the invariant
            // culture.
            if (currentUsers.Count != userIdList.Count)
            {
                return true;
            }

            foreach (var userId in userIdList)
            {
                if (!currentUsers.Any(x => x.GetUserID().ToString(CultureInfo.InvariantCulture) == userId))
                {
                    return true;
                }
            }
            return false;
        }

        private bool GroupAddAvailableUsageBlockCompare(UserGroupAddModel model, IUserGroup userGroup)
        {
            Dictionary<string, string> accessValues = UserAccessControlService.GetUserGroupAccessControl(userGroup.GetGroupID());

            // The page limit itself is compared only while the model has paper limiting on; with
            // it off, only the enable flag matters.
            if (IsEnabled(accessValues, "PaperEnable") != model.PaperEnable ||
                (model.PaperEnable && IsChanged(GetDictionaryStringValue(accessValues, "Paper"), model.Paper)))
            {
                return true;
            }

            if (IsEnabled(accessValues, "CostEnable") != model.CostEnable)
            {
                return true;
            }
            // Cost is compared as a number when either side is non-empty; unparsable text counts
            // as 0 and differences under 0.0001 are ignored, so stored "100" and submitted
            // "100.00" are equal, as are stored "0" and an empty form value.
            if (model.CostEnable && (!string.IsNullOrEmpty(model.Cost) || !string.IsNullOrEmpty(GetDictionaryStringValue(accessValues, "Cost"))))
            {
                double orginCostValue;
                double modelCostValue;
                if (!double.TryParse(GetDictionaryStringValue(accessValues, "Cost"), out orginCostValue))
                {
                    orginCostValue = 0.0;
                }
                if (!double.TryParse(model.Cost, out modelCostValue))
                {
                    modelCostValue = 0.0;
                }
                if (Math.Abs(orginCostValue - modelCostValue) >= 0.0001)
                {
                    return true;
                }
            }

            if (IsEnabled(accessValues, "StapleEnable") != model.StapleEnable ||
                (model.StapleEnable && IsChanged(GetDictionaryStringValue(accessValues, "Staple"), model.Staple)))
            {
                return true;
            }

            // The term unit is compared first, so the branches below can rely on both sides using
            // the same unit.
            if (IsChanged(GetDictionaryStringValue(accessValues, "TermUnit"), model.TermUnit))
            {
                return true;
            }

            //期限単位
            if (model.TermUnit != "0")
            {
                // A missing Term is treated as "1", unlike the other keys, which fall back through
                // GetDictionaryStringValue.
                string orginTerm = accessValues.ContainsKey("Term") ? accessValues["Term"] : "1";
                if (IsChanged(orginTerm, model.Term))
                {
                    return true;
                }
                if (IsEnabled(accessValues, "CarryOver") != model.CarryOver)
                {
                    return true;
                }
                // The reset flag is read from the group's properties rather than from the
                // access-control dictionary.
                if (ParseBool(GetUserGroupPropertyValue(userGroup, "StatusResetEnable")) != model.StatusResetEnable)
                {
                    return true;
                }
            }
            //日
            if (model.TermUnit == "1" && IsChanged(GetDictionaryStringValue(accessValues, "ExpireDay"), model.ExpireMonth))
            {
                return true;
            }
            //曜日
            if (model.TermUnit == "2" && IsChanged(GetDictionaryStringValue(accessValues, "ExpireDay"), model.ExpireDay))
            {
                return true;
            }

            // Checked for every term unit, including "0".
            if (ParseBool(GetUserGroupPropertyValue(userGroup, "LimitOverEnable")) != model.LimitOverEnable)
            {
                return true;
            }

            // Mail-before-expiry settings take part only for term units other than "0" and "3";
            // the lead time is compared only when the mail is enabled.
            if (model.TermUnit != "0" && model.TermUnit != "3")
            {
                if (IsEnabled(accessValues, "UsageMailBeforeExpireEnable") != model.UsageMailBeforeExpireEnable)
                {
                    return true;
                }
                if (model.UsageMailBeforeExpireEnable &&
                    IsChanged(GetDictionaryStringValue(accessValues, "UsageMailBeforeExpireTerm"), model.UsageMailBeforeExpireTerm))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Compares the current and remaining usage figures shown on the form with the group's
        /// stored usage, key by key.
        /// </summary>
        private bool GroupAddDisplayUsageBlockCompare(UserGroupAddModel model, int userGroupId)
        {
            Dictionary<string, string> groupUsages = UsageService.GetUserGroupUsage(userGroupId);
            var pairs = new Dictionary<string, string>
                {
                    { "currentPaper", model.CurrentPaperC },
                    { "currentCost", model.CurrentCostC },
                    { "currentStaple", model.CurrentStapleC },
                    { "restPaper", model.RestPaperC },
                    { "restCost", model.RestCostC },
                    { "restStaple", model.RestStapleC }
                };
            foreach (var pair in pairs)
            {
                // A missing or empty stored figure is read as "0".
                string orgin = GetDictionaryStringValue(groupUsages, pair.Key);
                if (string.IsNullOrEmpty(orgin))
                {
                    orgin = "0";
                }
                // CR, LF and outer spaces are stripped. An empty form value never counts as a
                // change, so a stored "7" against a blank field is unchanged, and stored-missing
                // against "0\r\n" compares "0" with "0".
                string value = (pair.Value ?? string.Empty).Replace("\r", "").Replace("\n", "").Trim();
                // This is a plain string comparison, so "5" and "5.0" count as different.
                if (!string.IsNullOrEmpty(value) && orgin != value)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
