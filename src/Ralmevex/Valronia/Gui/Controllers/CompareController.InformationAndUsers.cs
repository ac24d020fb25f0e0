/*
 * Decides whether a submitted settings form differs from what is already stored, so each entry
 * point returns true at the first difference found and false only when every checked field
 * matches. Information settings are checked against a second model passed in by the caller. Mail
 * attachment limits are checked against the mail server settings from OptionService. Users and
 * user groups with a positive numeric id are checked against the stored record, block by block;
 * otherwise, or when no record is found, the form is checked against blank defaults. Several
 * checks write normalised values back into the submitted model.
 */
using Ralmevex.Valronia.Biz.Common.Enum;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Gui.Services.User.Interface;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ralmevex.Valronia.Gui.Models;
using System.Web.Mvc;

namespace Ralmevex.Valronia.Gui.Controllers
{
    public partial class CompareController : AbstractController
    {
        /// <summary>
        /// 情報データの登録
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private bool CheckAddInformationCoreData(InfomationAddModel model, InfomationAddModel oldModel)
        {
            // Reaches the inequality test only when at least one side has text, so null on one
            // side and "" on the other count as equal. A plain string inequality would report null
            // versus "" as a change.
            if (!string.IsNullOrEmpty(model.PrinterId) || !string.IsNullOrEmpty(oldModel.PrinterId))
            {
                if (model.PrinterId != oldModel.PrinterId)
                {
                    return true;
                }
            }

            // Each error and warning setting from here on is compared directly, with no
            // null-or-empty guard. The first mismatch ends the method with true.
            if (model.CoverOpenError != oldModel.CoverOpenError)
            {
                return true;
            }

            if (model.CoverOpenWarning != oldModel.CoverOpenWarning)
            {
                return true;
            }

            if (model.DataError != oldModel.DataError)
            {
                return true;
            }

            if (model.DataWarning != oldModel.DataWarning)
            {
                return true;
            }

            if (model.FinisherError != oldModel.FinisherError)
            {
                return true;
            }

            if (model.FinisherWarning != oldModel.FinisherWarning)
            {
                return true;
            }

            if (model.FirmwareError != oldModel.FirmwareError)
            {
                return true;
            }

            if (model.FirmwareWarning != oldModel.FirmwareWarning)
            {
                return true;
            }

            if (model.HardwareError != oldModel.HardwareError)
            {
                return true;
            }

            if (model.HardwareWarning != oldModel.HardwareWarning)
            {
                return true;
            }

            if (model.JobCanceledError != oldModel.JobCanceledError)
            {
                return true;
            }

            if (model.JobCanceled != oldModel.JobCanceled)
            {
                return true;
            }

            if (model.MediaError != oldModel.MediaError)
            {
                return true;
            }

            if (model.MediaWarning != oldModel.MediaWarning)
            {
                return true;
            }

            if (model.MFPError != oldModel.MFPError)
            {
                return true;
            }

            if (model.MFPWarning != oldModel.MFPWarning)
            {
                return true;
            }

            if (model.NetworkError != oldModel.NetworkError)
            {
                return true;
            }

            if (model.NetworkWarning != oldModel.NetworkWarning)
            {
                return true;
            }

            if (model.SecurityError != oldModel.SecurityError)
            {
                return true;
            }

            if (model.SecurityWarning != oldModel.SecurityWarning)
            {
                return true;
            }

            if (model.SensorError != oldModel.SensorError)
            {
                return true;
            }

            if (model.SensorWarning != oldModel.SensorWarning)
            {
                return true;
            }

            if (model.ServiceCall != oldModel.ServiceCall)
            {
                return true;
            }

            if (model.ServiceCallWarning != oldModel.ServiceCallWarning)
            {
                return true;
            }

            if (model.StackerError != oldModel.StackerError)
            {
                return true;
            }

            if (model.StackerWarning != oldModel.StackerWarning)
            {
                return true;
            }

            if (model.StorageError != oldModel.StorageError)
            {
                return true;
            }

            if (model.StorageWarning != oldModel.StorageWarning)
            {
                return true;
            }

            if (model.SuppliesError != oldModel.SuppliesError)
            {
                return true;
            }

            if (model.SuppliesWarning != oldModel.SuppliesWarning)
            {
                return true;
            }

            // For each optional limit, the "Choose" flag is compared first, and the limit value
            // only when the flag is on. For example, both flags off with TonerRemains 10 against
            // 20 is not a change, because the hidden value is ignored.
            if (model.TonerRemainsChoose != oldModel.TonerRemainsChoose)
            {
                return true;
            }

            if (model.TonerRemainsChoose)
            {
                if (model.TonerRemains != oldModel.TonerRemains)
                {
                    return true;
                }
            }

            if (model.ImageDrumLifeChoose != oldModel.ImageDrumLifeChoose)
            {
                return true;
            }

            if (model.ImageDrumLifeChoose)
            {
                if (model.ImageDrumLife != oldModel.ImageDrumLife)
                {
                    return true;
                }
            }

            if (model.BeltUnitLifeChoose != oldModel.BeltUnitLifeChoose)
            {
                return true;
            }

            if (model.BeltUnitLifeChoose)
            {
                if (model.BeltUnitLife != oldModel.BeltUnitLife)
                {
                    return true;
                }
            }

            if (model.StapleLifeChoose != oldModel.StapleLifeChoose)
            {
                return true;
            }

            if (model.StapleLifeChoose)
            {
                if (model.StapleLife != oldModel.StapleLife)
                {
                    return true;
                }
            }

            if (model.DiscardTonerBoxChoose != oldModel.DiscardTonerBoxChoose)
            {
                return true;
            }

            if (model.DiscardTonerBoxChoose)
            {
                if (model.DiscardTonerBox != oldModel.DiscardTonerBox)
                {
                    return true;
                }
            }

            if (model.Timeout != oldModel.Timeout)
            {
                return true;
            }

            if (model.TimeoutWarning != oldModel.TimeoutWarning)
            {
                return true;
            }

            if (model.Other != oldModel.Other)
            {
                return true;
            }

            if (model.OtherWarning != oldModel.OtherWarning)
            {
                return true;
            }

            if (model.DataBaseError != oldModel.DataBaseError)
            {
                return true;
            }

            // The database size check is nested: the enable flag is compared first, then the inner
            // "choose" flag, and only when both are on is the size text compared.
            if (model.DataBaseSizeChooseEnable != oldModel.DataBaseSizeChooseEnable)
            {
                return true;
            }

            if (model.DataBaseSizeChooseEnable)
            {
                if (model.DataBaseSizeChoose != oldModel.DataBaseSizeChoose)
                {
                    return true;
                }

                if (model.DataBaseSizeChoose)
                {
                    // An empty stored size is replaced with "3072" before comparing, and the
                    // replacement is written into oldModel itself, so the caller's object keeps
                    // that value afterwards. A submitted "3072" then matches an unset stored size.
                    if (string.IsNullOrEmpty(oldModel.DataBaseSize))
                    {
                        oldModel.DataBaseSize = "3072";
                    }
                    if (model.DataBaseSize != oldModel.DataBaseSize)
                    {
                        return true;
                    }
                }
            }

            if (model.ReportWarning != oldModel.ReportWarning)
            {
                return true;
            }

            if (model.IcCardWarning != oldModel.IcCardWarning)
            {
                return true;
            }

            if (model.Protocol != oldModel.Protocol)
            {
                return true;
            }

            if (model.Receiver != oldModel.Receiver)
            {
                return true;
            }

            if (model.Interval != oldModel.Interval)
            {
                return true;
            }

            // Uses the same null-or-empty guard as PrinterId, so a description that is null on one
            // side and "" on the other is not reported.
            if (!string.IsNullOrEmpty(model.Description) || !string.IsNullOrEmpty(oldModel.Description))
            {
                if (model.Description != oldModel.Description)
                {
                    return true;
                }
            }



            // Reached only when every comparison above has matched.
            return false;
        }

      

        /// <summary>
        /// 報告データの登録
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        public bool SendMailCoreCompare(SendMailModel model)
        {
            Biz.Common.Inform.MailServer mailServer = OptionService.GetMailServer();
            mailServer.SmtpPassword = DecryptedPasswordData(mailServer.SmtpPassword);
            mailServer.Pop3Password = DecryptedPasswordData(mailServer.Pop3Password);
            // A change to the attachment limit toggle is reported on its own; the size and count
            // are compared only when the submitted form has the limit switched on.
            if (mailServer.FileLimitedEnabled != model.IsAttachmentLimit)
            {
                return true;
            }

            if (model.IsAttachmentLimit)
            {
                // The stored numbers are turned into invariant-culture text and compared as
                // strings with the submitted text. A stored 10 becomes "10", so a submitted "10"
                // matches, but "010" or "10.0" counts as a change.
                if (model.MaxAttachmentSize != mailServer.MaxFileSize.ToString(CultureInfo.InvariantCulture))
                {
                    return true;
                }
                if (model.MaxAttachmentCount != mailServer.MaxFileNumber.ToString(CultureInfo.InvariantCulture))
                {
                    return true;
                }
            }
            // Also reached when the limit is off on both sides, whatever size and count were
            // typed.
            return false;
        }
        /// <summary>
        /// ユーザー情報の登録
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        public bool UserAddCoreCompare(UserAddModel model)
        {
            int result;
            // Only a UserId that parses as an Int32 and is greater than zero selects the edit
            // comparison. Null, "", "0", "-3" and "abc" all fall through to the blank-form
            // comparison.
            if (!string.IsNullOrEmpty(model.UserId) && Int32.TryParse(model.UserId, out result) && result > 0)
            {
                return CheckUserAddCoreData(model, result);
            }
            else
            {
                return CheckDefaltUserAddCore(model);
            }
        }

        /// <summary>
        /// 新規追加画面　全部があります
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private bool CheckDefaltUserAddCore(UserAddModel model)
        {
            // Treats the form as new: any filled text field or switched-on flag counts as a change
            // from an empty form.
            if (!string.IsNullOrEmpty(model.PinId))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.AuthorityId))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.Password))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.RePassword))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.FamilyName))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.GivenName))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.MailAddress))
            {
                return true;
            }
            if (model.AggregateNotice)
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.TeleNumber))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.Description))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.DisplayName))
            {
                return true;
            }
            // Unless "other" is chosen, the selected language overwrites LanguageCode in the
            // model, so a chosen language counts as a change. A null selection copies null and is
            // not reported; with "other", the typed code is checked.
            if (model.LanguageSelect != "other")
            {
                model.LanguageCode = model.LanguageSelect;
            }
            if (!string.IsNullOrEmpty(model.LanguageCode))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.ICCardInfo))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.UserTableGroupIdList))
            {
                return true;
            }
            if (model.PaperEnable)
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.Paper))
            {
                return true;
            }
            if (model.CostEnable)
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.Cost))
            {
                return true;
            }
            if (model.StapleEnable)
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.Staple))
            {
                return true;
            }
            if (model.GroupProcess)
            {
                return true;
            }
            // TermUnit "0" is taken as the blank-form value, so only another non-empty unit is
            // reported.
            if (!string.IsNullOrEmpty(model.TermUnit) && model.TermUnit != "0")
            {
                return true;
            }
            // Term "1" is taken as the blank-form value; null, "" and "1" do not count as a
            // change.
            if (!string.IsNullOrEmpty(model.Term) && model.Term != "1")
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.ExpireDay))
            {
                return true;
            }
            if (model.CarryOver)
            {
                return true;
            }
            if (model.LimitOverEnable)
            {
                return true;
            }
            if (model.StatusResetEnable)
            {
                return true;
            }
            if (model.UsageMailBeforeExpireEnable)
            {
                return true;
            }
            // Like Term, a reminder term of "1" counts as unchanged, as do null and "".
            if (!string.IsNullOrEmpty(model.UsageMailBeforeExpireTerm) && model.UsageMailBeforeExpireTerm != "1")
            {
                return true;
            }
            // The usage counters are checked only for presence, so any text in them marks the form
            // as changed.
            if (!string.IsNullOrEmpty(model.CurrentPaper))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.RestPaper))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.CurrentCost))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.RestCost))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.CurrentStaple))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.RestStaple))
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// 編集画面　全部ではない
        /// </summary>
        /// <param name="model"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        private bool CheckUserAddCoreData(UserAddModel model, int userId)
        {
            // Loads the stored user by the parsed id. If none is found, the form is judged as a
            // new user instead.
            Biz.Common.User.IUser currentUser = UserService.GetUser(userId);

            if (currentUser == null)
            {
                return CheckDefaltUserAddCore(model);
            }
            // Reads the signed-in user's type from the session entry "User", which must hold a
            // Biz.User.User; a missing entry makes the cast result null and the call throw. The
            // type text is lowercased so that any type containing "admin" takes the full
            // comparison.
            string userTypeValue = ((Biz.User.User)Session["User"]).GetUserType().ToString().ToLower();
            if (!userTypeValue.Contains("admin"))
            {
                string orginPassword = string.Empty;
                // A user whose type does not contain "admin" only has the password fields
                // compared. The stored password is the AuthKey of the first login account, or
                // empty when there are none.
                var logAccounts = currentUser.GetLoginAccount();
                if (logAccounts.Count > 0)
                {
                    orginPassword = logAccounts[0].AuthKey;
                }

                // Both Password and RePassword must equal the stored key. Each check is skipped
                // when both sides are null or empty.
                if (!string.IsNullOrEmpty(orginPassword) || !string.IsNullOrEmpty(model.Password))
                {
                    if (orginPassword != model.Password)
                    {
                        return true;
                    }
                }

                if (!string.IsNullOrEmpty(orginPassword) || !string.IsNullOrEmpty(model.RePassword))
                {
                    if (orginPassword != model.RePassword)
                    {
                        return true;
                    }
                }
                return false;
            }

            // The four block checks run in this order and stop at the first one that reports a
            // change. UserAddCoreDisplayUsageBlockCompare is reached only when the others all
            // match, and it is the one that normalises the counter fields in the model.
            if (UserAddCoreGeneralBlockCompare(model, currentUser, userId))
            {
                return true;
            }

            if (UserAddCoreUserBelongGroupBlockCompare(model, userId))
            {
                return true;
            }

            if (UserAddCoreAvailableUsageBlockCompare(model, currentUser))
            {
                return true;
            }

            if (UserAddCoreDisplayUsageBlockCompare(model, userId))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Compares the general profile fields with the stored user, using the guard that treats
        /// null and "" as equal on every text field. When currentUser is null it falls back to the
        /// blank-form check.
        /// </summary>
        private bool UserAddCoreGeneralBlockCompare(UserAddModel model, Biz.Common.User.IUser currentUser, int userId)
        {
            if (currentUser == null)
            {
                return CheckDefaltUserAddCore(model);
            }
            // The PIN, language code and card info are read through GetUserSetting with the
            // UserSettingType names as keys. The names and contact details are read from user
            // properties instead.
            string userPin = GetUserSetting(userId, UserSettingType.Pin.ToString());
            if (!string.IsNullOrEmpty(userPin) || !string.IsNullOrEmpty(model.PinId))
            {
                if (model.PinId != userPin)
                {
                    return true;
                }
            }

            string orginAuthorityId = string.Empty;
            string orginPassword = string.Empty;
            // The authority id and password both come from the first login account; with no
            // accounts, both stored values stay empty.
            var logAccounts = currentUser.GetLoginAccount();
            if (logAccounts.Count > 0)
            {
                orginAuthorityId = logAccounts[0].AuthIdentity;
                orginPassword = logAccounts[0].AuthKey;
            }

            if (!string.IsNullOrEmpty(orginAuthorityId) || !string.IsNullOrEmpty(model.AuthorityId))
            {
                if (orginAuthorityId != model.AuthorityId)
                {
                    return true;
                }
            }

            if (!string.IsNullOrEmpty(orginPassword) || !string.IsNullOrEmpty(model.Password))
            {
                if (orginPassword != model.Password)
                {
                    return true;
                }
            }

            if (!string.IsNullOrEmpty(orginPassword) || !string.IsNullOrEmpty(model.RePassword))
            {
                if (orginPassword != model.RePassword)
                {
                    return true;
                }
            }

            // The property keys used here ("lastname", "firstname", "email", "emailflag",
            // "teleNumber", "description") are passed to GetUserPropertyValue exactly as written,
            // including their casing.
            string lastNamePropValue = GetUserPropertyValue(currentUser, "lastname");
            if (!string.IsNullOrEmpty(lastNamePropValue) || !string.IsNullOrEmpty(model.FamilyName))
            {
                if (lastNamePropValue != model.FamilyName)
                {
                    return true;
                }
            }

            string firstNamePropValue = GetUserPropertyValue(currentUser, "firstname");
            if (!string.IsNullOrEmpty(firstNamePropValue) || !string.IsNullOrEmpty(model.GivenName))
            {
                if (firstNamePropValue != model.GivenName)
                {
                    return true;
                }
            }

            string emailPropValue = GetUserPropertyValue(currentUser, "email");
            if (!string.IsNullOrEmpty(emailPropValue) || !string.IsNullOrEmpty(model.MailAddress))
            {
                if (emailPropValue != model.MailAddress)
                {
                    return true;
                }
            }
            bool emailflagPropValue;
            // The notice flag is compared only when the form carries a mail address; with no
            // address, the flag is ignored.
            if (!string.IsNullOrEmpty(model.MailAddress))
            {
                // A stored flag that is missing or not parseable as a bool leaves
                // emailflagPropValue false, so a cleared flag on the form matches it.
                bool.TryParse(GetUserPropertyValue(currentUser, "emailflag"), out emailflagPropValue);
                if (emailflagPropValue != model.AggregateNotice)
                {
                    return true;
                }
            }

            string teleNumberPropValue = GetUserPropertyValue(currentUser, "teleNumber");
            if (!string.IsNullOrEmpty(teleNumberPropValue) || !string.IsNullOrEmpty(model.TeleNumber))
            {
                if (teleNumberPropValue != model.TeleNumber)
                {
                    return true;
                }
            }

            string descriptionPropValue = GetUserPropertyValue(currentUser, "description");
            if (!string.IsNullOrEmpty(descriptionPropValue) || !string.IsNullOrEmpty(model.Description))
            {
                if (descriptionPropValue != model.Description)
                {
                    return true;
                }
            }

            string displayNameValue = string.Empty;
            // The display name is read straight from the property dictionary under "displayname";
            // a missing key counts as an empty name.
            Dictionary<string, string> allPropertys = currentUser.GetPropertys();
            if (allPropertys.ContainsKey("displayname"))
            {
                displayNameValue = allPropertys["displayname"];
            }

            if (!string.IsNullOrEmpty(displayNameValue) || !string.IsNullOrEmpty(model.DisplayName))
            {
                if (displayNameValue != model.DisplayName)
                {
                    return true;
                }
            }
            // Performs the same copy of LanguageSelect into LanguageCode as the blank-form check,
            // so the chosen language is what gets compared with the stored setting.
            if (model.LanguageSelect != "other")
            {
                model.LanguageCode = model.LanguageSelect;
            }

            string languageCode = GetUserSetting(userId, UserSettingType.LanguageCode.ToString());
            if (!string.IsNullOrEmpty(languageCode) || !string.IsNullOrEmpty(model.LanguageCode))
            {
                if (languageCode != model.LanguageCode)
                {
                    return true;
                }
            }

            // The submitted card info must match the stored card setting exactly, except that null
            // and "" are treated as equal.
            string iCCardInfo = GetUserSetting(userId, UserSettingType.CardInfo.ToString());
            if (!string.IsNullOrEmpty(iCCardInfo) || !string.IsNullOrEmpty(model.ICCardInfo))
            {
                if (iCCardInfo != model.ICCardInfo)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Checks group membership twice, once from UserGroupIdList and once from
        /// UserTableGroupIdList. Each list is split on '$', empty entries are dropped and repeats
        /// removed, and the result must have the same count as the user's current groups, with
        /// every id found among them.
        /// </summary>
        private bool UserAddCoreUserBelongGroupBlockCompare(UserAddModel model, int userId)
        {
            List<Biz.Common.User.IUserGroup> currentUserGroups = UserService.GetUserGroupByUser(userId);

            // A null list is treated as empty, and the empty text is written back into the model.
            if (model.UserGroupIdList == null)
            {
                model.UserGroupIdList = string.Empty;
            }
            string[] ugIdList = model.UserGroupIdList.Split('$');
            List<string> ugiList = new List<string>();
            // The second Where tests ugiList while the loop is still adding to it, so a repeated
            // id is skipped. For example, "3$5$$3" yields ["3", "5"].
            foreach (var userGroup in ugIdList.Where(x => !string.IsNullOrEmpty(x)).Where(x => !ugiList.Contains(x)))
            {

                ugiList.Add(userGroup);
            }
            // A count mismatch is a change. For example, two stored groups against ["3"] differ in
            // count.
            if (currentUserGroups.Count != ugiList.Count)
            {
                return true;
            }
            foreach (var groupId in ugiList)
            {

                // Stored group ids are formatted with the invariant culture and compared as text,
                // so a submitted "03" does not match a stored 3.
                bool hasGroup = currentUserGroups.Select(x => x.GetGroupID()).Any(x => x.ToString(CultureInfo.InvariantCulture) == groupId);
                if (!hasGroup)
                {
                    return true;
                }
            }
            if (model.UserTableGroupIdList == null)
            {
                model.UserTableGroupIdList = string.Empty;
            }
            // The table list goes through the same split, filter and de-duplication and must match
            // the current groups in the same way.
            string[] ugitIdList = model.UserTableGroupIdList.Split('$');
            List<string> ugitList = new List<string>();

            foreach (var userGroup in ugitIdList.Where(x => !string.IsNullOrEmpty(x)).Where(x => !ugitList.Contains(x)))
            {

                ugitList.Add(userGroup);
            }
            if (currentUserGroups.Count != ugitList.Count)
            {
                return true;
            }
            foreach (var groupId in ugitList)
            {
                if (!string.IsNullOrEmpty(groupId))
                {
                    bool hasGroup = currentUserGroups.Select(x => x.GetGroupID()).Any(x => x.ToString(CultureInfo.InvariantCulture) == groupId);
                    if (!hasGroup)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Compares the usage limits with the stored access control values for the user. Missing
        /// keys fall back to false, empty text, or "1" for Term.
        /// </summary>
        private bool UserAddCoreAvailableUsageBlockCompare(UserAddModel model, Biz.Common.User.IUser currentUser)
        {

            // The access values are fetched by the id returned by currentUser.GetUserID(), while
            // the other blocks use the id parsed from the form.
            Dictionary<string, string> accessValues = UserAccessControlService.GetUserAccessControl(currentUser.GetUserID());

            bool orginPaperEnable = false;
            if (accessValues.ContainsKey("PaperEnable"))
            {
                // A stored flag counts as on for any value other than "0", so "1", "true" and ""
                // are all on. Only an absent key or "0" is off.
                orginPaperEnable = !"0".Equals(accessValues["PaperEnable"]);
            }
            if (orginPaperEnable != model.PaperEnable)
            {
                return true;
            }

            // Each limit value is compared only while its flag is on in the form; when the flag is
            // off on both sides, a differing value is ignored.
            if (model.PaperEnable)
            {
                string orginPaper = string.Empty;
                if (accessValues.ContainsKey("Paper"))
                {
                    orginPaper = accessValues["Paper"];
                }
                if (!string.IsNullOrEmpty(model.Paper) || !string.IsNullOrEmpty(orginPaper))
                {
                    if (orginPaper != model.Paper)
                    {
                        return true;
                    }
                }
            }

            bool orginCostEnable = false;
            if (accessValues.ContainsKey("CostEnable"))
            {
                orginCostEnable = !"0".Equals(accessValues["CostEnable"]);
            }
            if (orginCostEnable != model.CostEnable)
            {
                return true;
            }
            if (model.CostEnable)
            {
                string orginCost = string.Empty;
                if (accessValues.ContainsKey("Cost"))
                {
                    orginCost = accessValues["Cost"];
                }
                if (!string.IsNullOrEmpty(model.Cost) || !string.IsNullOrEmpty(orginCost))
                {
                    double orginCostValue;
                    double orginModelCostValue;
                    // The costs are parsed as doubles in the current culture, and text that fails
                    // to parse counts as 0.0. So "abc" on one side and "0" on the other match.
                    if (!double.TryParse(orginCost, out orginCostValue))
                    {
                        orginCostValue = 0.0;
                    }

                    if (!double.TryParse(model.Cost, out orginModelCostValue))
                    {
                        orginModelCostValue = 0.0;
                    }

                    // The difference must reach 0.0001 to count. So "100" against "100.00" is
                    // unchanged, while "100" against "100.001" is a change.
                    if (Math.Abs(orginCostValue - orginModelCostValue) >= 0.0001)
                    {
                        return true;
                    }
                }
            }

            bool orginStapleEnable = false;
            if (accessValues.ContainsKey("StapleEnable"))
            {
                orginStapleEnable = !"0".Equals(accessValues["StapleEnable"]);
            }
            if (orginStapleEnable != model.StapleEnable)
            {
                return true;
            }
            if (model.StapleEnable)
            {
                string orginStaple = string.Empty;
                if (accessValues.ContainsKey("Staple"))
                {
                    orginStaple = accessValues["Staple"];
                }
                if (!string.IsNullOrEmpty(model.Staple) || !string.IsNullOrEmpty(orginStaple))
                {
                    if (orginStaple != model.Staple)
                    {
                        return true;
                    }
                }
            }

            bool orginGroupProcessEnable = false;
            if (accessValues.ContainsKey("GroupProcess"))
            {
                orginGroupProcessEnable = !"0".Equals(accessValues["GroupProcess"]);
            }
            if (orginGroupProcessEnable != model.GroupProcess)
            {
                return true;
            }

            // TermUnit is compared as text whenever either side has a value. A missing stored key
            // counts as empty, so a submitted "0" against no key is a change.
            string orginTermUnit = string.Empty;
            if (accessValues.ContainsKey("TermUnit"))
            {
                orginTermUnit = accessValues["TermUnit"];
            }
            if (!string.IsNullOrEmpty(model.TermUnit) || !string.IsNullOrEmpty(orginTermUnit))
            {
                if (orginTermUnit != model.TermUnit)
                {
                    return true;
                }
            }

            //期限単位
            if (model.TermUnit != "0")
            {
                // Term is checked for every TermUnit other than "0", including null. A missing
                // stored key is read as "1", so a submitted "1" matches an unset term.
                string orginTerm = "1";
                if (accessValues.ContainsKey("Term"))
                {
                    orginTerm = accessValues["Term"];
                }
                if (!string.IsNullOrEmpty(model.Term) || !string.IsNullOrEmpty(orginTerm))
                {
                    if (orginTerm != model.Term)
                    {
                        return true;
                    }
                }
            }
            //日
            if (model.TermUnit == "1")
            {
                // For unit "1" the form's ExpireMonth is compared with the stored "ExpireDay" key.
                // The branch for unit "2" below reads the same key but compares the form's
                // ExpireDay.
                string orginExpireMonth = string.Empty;
                if (accessValues.ContainsKey("ExpireDay"))
                {
                    orginExpireMonth = accessValues["ExpireDay"];
                }
                if (!string.IsNullOrEmpty(model.ExpireMonth) || !string.IsNullOrEmpty(orginExpireMonth))
                {
                    if (orginExpireMonth != model.ExpireMonth)
                    {
                        return true;
                    }
                }
            }
            //曜日
            if (model.TermUnit == "2")
            {
                string orginExpireDay = string.Empty;
                if (accessValues.ContainsKey("ExpireDay"))
                {
                    orginExpireDay = accessValues["ExpireDay"];
                }
                if (!string.IsNullOrEmpty(model.ExpireDay) || !string.IsNullOrEmpty(orginExpireDay))
                {
                    if (orginExpireDay != model.ExpireDay)
                    {
                        return true;
                    }
                }
            }
            // CarryOver matters only when a term unit other than "0" is in use; with "0" it is not
            // compared.
            if (model.TermUnit != "0")
            {
                bool orginCarryOv = false;
                if (accessValues.ContainsKey("CarryOver"))
                {
                    orginCarryOv = !"0".Equals(accessValues["CarryOver"]);
                }
                if (orginCarryOv != model.CarryOver)
                {
                    return true;
                }
            }

            // LimitOverEnable is read from user properties rather than access values. Any text
            // that bool.Parse rejects, such as "1", counts as false; "True" and "false" parse in
            // any casing.
            string orginLimitOverEnable = GetUserPropertyValue(currentUser, "LimitOverEnable");
            bool orginLOEnable = false;
            if (!string.IsNullOrEmpty(orginLimitOverEnable))
            {
                try
                {
                    orginLOEnable = bool.Parse(orginLimitOverEnable);
                }
                catch (Exception)
                {
                    orginLOEnable = false;
                }
            }
            if (orginLOEnable != model.LimitOverEnable)
            {
                return true;
            }
            // StatusResetEnable is also a user property and, like CarryOver, is compared only when
            // TermUnit is not "0".
            if (model.TermUnit != "0")
            {
                string orginStatusResetEanble = GetUserPropertyValue(currentUser, "StatusResetEnable");
                bool orginSREnable = false;
                if (!string.IsNullOrEmpty(orginStatusResetEanble))
                {
                    try
                    {
                        orginSREnable = bool.Parse(orginStatusResetEanble);
                    }
                    catch (Exception)
                    {
                        orginSREnable = false;
                    }
                }
                if (orginSREnable != model.StatusResetEnable)
                {
                    return true;
                }
            }
            // The reminder settings are skipped when TermUnit is "0" or "3". For any other value
            // they are compared, with the term checked only while the form enables reminders.
            if (model.TermUnit != "0" && model.TermUnit != "3")
            {
                string orginUsageMailBeforeExpireEnable = string.Empty;
                if (accessValues.ContainsKey("UsageMailBeforeExpireEnable"))
                {
                    orginUsageMailBeforeExpireEnable = accessValues["UsageMailBeforeExpireEnable"];
                }
                bool orginUMBEnable = false;
                if (!string.IsNullOrEmpty(orginUsageMailBeforeExpireEnable))
                {
                    // Unlike the other access flags, an empty stored value counts as off here, and
                    // any non-"0" text counts as on.
                    orginUMBEnable = !"0".Equals(orginUsageMailBeforeExpireEnable);
                }
                if (orginUMBEnable != model.UsageMailBeforeExpireEnable)
                {
                    return true;
                }

                if (model.UsageMailBeforeExpireEnable)
                {
                    string orgUsageMailBeforeExpireTerm = string.Empty;
                    if (accessValues.ContainsKey("UsageMailBeforeExpireTerm"))
                    {
                        orgUsageMailBeforeExpireTerm = accessValues["UsageMailBeforeExpireTerm"];
                    }
                    if (!string.IsNullOrEmpty(model.UsageMailBeforeExpireTerm) || !string.IsNullOrEmpty(orgUsageMailBeforeExpireTerm))
                    {
                        if (orgUsageMailBeforeExpireTerm != model.UsageMailBeforeExpireTerm)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Compares the displayed usage counters with the stored usage. A counter counts as changed
        /// only when the form sends non-empty text that differs from the stored value.
        /// </summary>
        private bool UserAddCoreDisplayUsageBlockCompare(UserAddModel model, int userId)
        {
            Dictionary<string, string> userUsages = UsageService.GetUserUsage(userId);

            string orginCurrentPaper = GetDictionaryStringValue(userUsages, "currentPaper");
            // An empty stored counter is read as "0", so a submitted "0" matches a user with no
            // recorded usage.
            if (string.IsNullOrEmpty(orginCurrentPaper))
            {
                orginCurrentPaper = "0";
            }
            // The submitted text is normalised before comparing: null becomes "", CR and LF are
            // removed, and the result is trimmed. It is then written back into the model, so "
            // 12\r\n" is stored back as "12".
            model.CurrentPaperC = (model.CurrentPaperC ?? string.Empty).Replace("\r", "").Replace("\n", "").Trim();
            // An empty counter on the form is never a change, whatever is stored. A non-empty one
            // must equal the stored text exactly, so "12" against "12.0" is a change.
            if (!string.IsNullOrEmpty(model.CurrentPaperC) && orginCurrentPaper != model.CurrentPaperC)
            {
                return true;
            }


            string orginCurrentCost = GetDictionaryStringValue(userUsages, "currentCost");
            if (string.IsNullOrEmpty(orginCurrentCost))
            {
                orginCurrentCost = "0";
            }
            model.CurrentCostC = (model.CurrentCostC ?? string.Empty).Replace("\r", "").Replace("\n", "").Trim();
            if (!string.IsNullOrEmpty(model.CurrentCostC) && orginCurrentCost != model.CurrentCostC)
            {
                return true;
            }


            string orginCurrentStaple = GetDictionaryStringValue(userUsages, "currentStaple");
            if (string.IsNullOrEmpty(orginCurrentStaple))
            {
                orginCurrentStaple = "0";
            }
            model.CurrentStapleC = (model.CurrentStapleC ?? string.Empty).Replace("\r", "").Replace("\n", "").Trim();
            if (!string.IsNullOrEmpty(model.CurrentStapleC) && orginCurrentStaple != model.CurrentStapleC)
            {
                return true;
            }


            string orginRestPaper = GetDictionaryStringValue(userUsages, "restPaper");
            if (string.IsNullOrEmpty(orginRestPaper))
            {
                orginRestPaper = "0";
            }
            model.RestPaperC = (model.RestPaperC ?? string.Empty).Replace("\r", "").Replace("\n", "").Trim();
            if (!string.IsNullOrEmpty(model.RestPaperC) && orginRestPaper != model.RestPaperC)
            {
                return true;
            }


            string orginRestCost = GetDictionaryStringValue(userUsages, "restCost");
            if (string.IsNullOrEmpty(orginRestCost))
            {
                orginRestCost = "0";
            }
            model.RestCostC = (model.RestCostC ?? string.Empty).Replace("\r", "").Replace("\n", "").Trim();
            if (!string.IsNullOrEmpty(model.RestCostC) && orginRestCost != model.RestCostC)
            {
                return true;
            }


            string orginRestStaple = GetDictionaryStringValue(userUsages, "restStaple");
            if (string.IsNullOrEmpty(orginRestStaple))
            {
                orginRestStaple = "0";
            }
            model.RestStapleC = (model.RestStapleC ?? string.Empty).Replace("\r", "").Replace("\n", "").Trim();
            if (!string.IsNullOrEmpty(model.RestStapleC) && orginRestStaple != model.RestStapleC)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// ユーザーグループ情報の登録
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        public bool UserGroupAddCompare(UserGroupAddModel model)
        {
            int result;
            // Uses the same rule as for users: only a GroupId that parses as an Int32 greater than
            // zero is compared with a stored group. Anything else is judged as a new group.
            if (!string.IsNullOrEmpty(model.GroupId) && Int32.TryParse(model.GroupId, out result) && result > 0)
            {
                return CheckUserGroupAddData(model, result);
            }
            else
            {
                return CheckDefaltUserGroupAdd(model);
            }
        }

        /// <summary>
        /// add画面の全部が含まれました
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private bool CheckDefaltUserGroupAdd(UserGroupAddModel model)
        {
            // Any filled text field or switched-on flag in the group form counts as a change from
            // a blank form.
            if (!string.IsNullOrEmpty(model.GroupName))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.MailAddress))
            {
                return true;
            }
            if (model.GaiaAdmins)
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.Description))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.UserTableIdList))
            {
                return true;
            }
            if (model.PaperEnable)
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.Paper))
            {
                return true;
            }
            if (model.CostEnable)
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.Cost))
            {
                return true;
            }
            if (model.StapleEnable)
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.Staple))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.TermUnit) && model.TermUnit != "0")
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.Term) && model.Term != "1")  // default values
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.ExpireDay))
            {
                return true;
            }
            if (model.CarryOver)
            {
                return true;
            }
            if (model.LimitOverEnable)
            {
                return true;
            }
            if (model.StatusResetEnable)
            {
                return true;
            }
            if (model.UsageMailBeforeExpireEnable)
            {
                return true;
            }
            // Unlike the user form, "-" is also accepted as an untouched reminder term here.
            if (!string.IsNullOrEmpty(model.UsageMailBeforeExpireTerm) && model.UsageMailBeforeExpireTerm != "1" && model.UsageMailBeforeExpireTerm != "-") // default values
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.CurrentPaper))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.RestPaper))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.CurrentCost))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.RestCost))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.CurrentStaple))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(model.RestStaple))
            {
                return true;
            }
            return false;
        }
        //AUTH編集画面の 全部が含まれていません
        private bool CheckUserGroupAddData(UserGroupAddModel model, int userGroupId)
        {
            // Loads the stored group by the parsed id. When no group is found, the form is judged
            // as a new group.
            Biz.Common.User.IUserGroup userGroup = UserService.GetUserGroup(userGroupId);

	        if (userGroup == null) 
	        {
                return CheckDefaltUserGroupAdd(model);
	        }   

            // The four group block checks run in order and stop at the first that reports a
            // change; false means all of them matched.
            if (UserGroupAddGeneralBlockCompare(model, userGroup))
            {
                return true;
            }

            if (GroupAddUserBelongGroupBlockCompare(model, userGroup))
            {
                return true;
            }

            if (GroupAddAvailableUsageBlockCompare(model, userGroup))
            {
                return true;
            }

            if (GroupAddDisplayUsageBlockCompare(model, userGroupId))
            {
                return true;
            }

            return false;
        }
    }
}
