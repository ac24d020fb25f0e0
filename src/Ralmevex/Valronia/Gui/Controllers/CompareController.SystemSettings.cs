/*
 * Compares the settings posted from setting forms with the values stored now, and returns true as
 * soon as any checked field differs. Each compare action reads the stored side from OptionService,
 * SystemSetting or SchedulerService. Before comparing, it fills empty stored values with fixed
 * defaults, and it checks only the fields that count for the mode chosen in the posted model.
 * Private helpers turn missing keys, settings and properties into empty strings and build a user
 * and group selection list. They also wrap JavaScriptSerializer so that a failed parse gives null
 * and a failed serialize gives an empty string.
 */
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Gui.Models;
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Gui.Services.Report.Interface;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using System.Web.Script.Serialization;

namespace Ralmevex.Valronia.Gui.Controllers
{
    public partial class CompareController : AbstractController
    {
        /// <summary>
        /// Each of these four single-byte arrays is decoded below as ASCII into a one-character
        /// string (As to Ds), and each string is then wrapped in a one-element string array (Sign1
        /// to Sign4).
        /// </summary>
        public static byte[] A = new byte[] { 7 };
        public static byte[] B = new byte[] { 11 };
        public static byte[] C = new byte[] { 16 };
        public static byte[] D = new byte[] { 17 };
        public static string As = Encoding.ASCII.GetString(A);
        public static string Bs = Encoding.ASCII.GetString(B);
        public static string Cs = Encoding.ASCII.GetString(C);
        public static string Ds = Encoding.ASCII.GetString(D);
        public static string[] Sign1 = new string[] { As };
        public static string[] Sign2 = new string[] { Bs };
        public static string[] Sign3 = new string[] { Cs };
        public static string[] Sign4 = new string[] { Ds };

        /// <summary>
        /// Compare Ccommunicate setriting.
        /// </summary>
        /// <param name="model">the model of Communicate Setting.</param>
        /// <returns>if data changed, true, otherwise false </returns>
        [HttpPost]
        public bool ComApiConfigCompare(CommunicateSettingModel model)
        {
            // The stored communication settings are the baseline. The fields below are compared in
            // a fixed order, and the first difference returns true at once.
            var oldModel = this.OptionService.GetCommunicationSetting();
            // An empty stored flag counts as "true", so a setting that was never saved matches a
            // form that posts "true" or "True".
            if (string.IsNullOrEmpty(oldModel.IsAliveDeviceInfo))
            {
                oldModel.IsAliveDeviceInfo = "true";
            }

            // The flags are compared ignoring case, so "True" and "true" are equal. The posted
            // flag must not be null here, because ToLower is called on it.
            if (oldModel.IsAliveDeviceInfo.ToLower(CultureInfo.InvariantCulture) != model.IsAliveDeviceInfo.ToLower(CultureInfo.InvariantCulture))
            {
                return true;
            }

            bool isAliveDevice;
            // Timer fields are compared only when the posted flag parses as true. If it is "false"
            // or not a bool at all, the rest of the device-info block is skipped.
            if (bool.TryParse(model.IsAliveDeviceInfo, out isAliveDevice))
            {
                if (isAliveDevice)
                {
                    // An empty stored timer base defaults to "0" before the exact, case-sensitive
                    // string comparison.
                    if (string.IsNullOrEmpty(oldModel.TimerBaseDeviceInfo))
                    {
                        oldModel.TimerBaseDeviceInfo = "0";
                    }

                    if (oldModel.TimerBaseDeviceInfo != model.TimerBaseDeviceInfo)
                    {
                        return true;
                    }

                    // Timer base "0" uses an interval whose stored default is "60". For example,
                    // stored empty with "60" posted is no change, while "30" posted returns true.
                    if (oldModel.TimerBaseDeviceInfo == "0")
                    {
                        if (string.IsNullOrEmpty(oldModel.TimeDeviceInfo))
                        {
                            oldModel.TimeDeviceInfo = "60";
                        }

                        if (oldModel.TimeDeviceInfo != model.TimeDeviceInfo)
                        {
                            return true;
                        }
                    }

                    // Timer base "1" compares the stored absolute time with the posted
                    // UpdateAbsoluteTimeDeviceInfo. The check is skipped when both are null or
                    // empty, so null and "" count as equal.
                    if (oldModel.TimerBaseDeviceInfo == "1")
                    {
                        if (!string.IsNullOrEmpty(oldModel.AbsoluteTimeDeviceInfo) || !string.IsNullOrEmpty(model.UpdateAbsoluteTimeDeviceInfo))
                        {
                            if (oldModel.AbsoluteTimeDeviceInfo != model.UpdateAbsoluteTimeDeviceInfo)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            // The printer-status block repeats the device-info pattern: the flag defaults to
            // "true", the timer base to "0" and the interval to "60", and the absolute time is
            // compared only when either side is non-empty.
            if (string.IsNullOrEmpty(oldModel.IsAlivePrinterStatus))
            {
                oldModel.IsAlivePrinterStatus = "true";
            }

            if (oldModel.IsAlivePrinterStatus.ToLower(CultureInfo.InvariantCulture) != model.IsAlivePrinterStatus.ToLower(CultureInfo.InvariantCulture))
            {
                return true;
            }

            bool isAlivePrinterLive;
            if (bool.TryParse(model.IsAlivePrinterStatus, out isAlivePrinterLive))
            {
                if (isAlivePrinterLive)
                {
                    if (string.IsNullOrEmpty(oldModel.TimerBasePrinterStatus))
                    {
                        oldModel.TimerBasePrinterStatus = "0";
                    }

                    if (oldModel.TimerBasePrinterStatus != model.TimerBasePrinterStatus)
                    {
                        return true;
                    }

                    if (oldModel.TimerBasePrinterStatus == "0")
                    {
                        if (string.IsNullOrEmpty(oldModel.TimePrinterStatus))
                        {
                            oldModel.TimePrinterStatus = "60";
                        }

                        if (oldModel.TimePrinterStatus != model.TimePrinterStatus)
                        {
                            return true;
                        }
                    }

                    if (oldModel.TimerBasePrinterStatus == "1")
                    {
                        if (!string.IsNullOrEmpty(oldModel.AbsoluteTimePrinterStatus) || !string.IsNullOrEmpty(model.UpdateAbsoluteTimePrinterStatus))
                        {
                            if (oldModel.AbsoluteTimePrinterStatus != model.UpdateAbsoluteTimePrinterStatus)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            // The printer-synch block follows the same defaults and order: the flag, then the
            // timer base, then the interval or the absolute time.
            if (string.IsNullOrEmpty(oldModel.IsAlivePrinterSynch))
            {
                oldModel.IsAlivePrinterSynch = "true";
            }

            if (oldModel.IsAlivePrinterSynch.ToLower(CultureInfo.InvariantCulture) != model.IsAlivePrinterSynch.ToLower(CultureInfo.InvariantCulture))
            {
                return true;
            }

            bool isAlivePrinterSynch;
            if (bool.TryParse(model.IsAlivePrinterSynch, out isAlivePrinterSynch))
            {
                if (isAlivePrinterSynch)
                {
                    if (string.IsNullOrEmpty(oldModel.TimerBasePrinterSynch))
                    {
                        oldModel.TimerBasePrinterSynch = "0";
                    }

                    if (oldModel.TimerBasePrinterSynch != model.TimerBasePrinterSynch)
                    {
                        return true;
                    }

                    if (oldModel.TimerBasePrinterSynch == "0")
                    {
                        if (string.IsNullOrEmpty(oldModel.TimePrinterSynch))
                        {
                            oldModel.TimePrinterSynch = "60";
                        }

                        if (oldModel.TimePrinterSynch != model.TimePrinterSynch)
                        {
                            return true;
                        }
                    }

                    if (oldModel.TimerBasePrinterSynch == "1")
                    {
                        if (!string.IsNullOrEmpty(oldModel.AbsoluteTimePrinterSynch) || !string.IsNullOrEmpty(model.UpdateAbsoluteTimePrinterSynch))
                        {
                            if (oldModel.AbsoluteTimePrinterSynch != model.UpdateAbsoluteTimePrinterSynch)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            // The AD-refresh block follows the same defaults and order as the three blocks above.
            if (string.IsNullOrEmpty(oldModel.IsAliveADRefresh))
            {
                oldModel.IsAliveADRefresh = "true";
            }

            if (oldModel.IsAliveADRefresh.ToLower(CultureInfo.InvariantCulture) != model.IsAliveADRefresh.ToLower(CultureInfo.InvariantCulture))
            {
                return true;
            }

            bool isAliveADRefresh;
            if (bool.TryParse(model.IsAliveADRefresh, out isAliveADRefresh))
            {
                if (isAliveADRefresh)
                {
                    if (string.IsNullOrEmpty(oldModel.TimerBaseADRefresh))
                    {
                        oldModel.TimerBaseADRefresh = "0";
                    }

                    if (oldModel.TimerBaseADRefresh != model.TimerBaseADRefresh)
                    {
                        return true;
                    }

                    if (oldModel.TimerBaseADRefresh == "0")
                    {
                        if (string.IsNullOrEmpty(oldModel.TimeADRefresh))
                        {
                            oldModel.TimeADRefresh = "60";
                        }

                        if (oldModel.TimeADRefresh != model.TimeADRefresh)
                        {
                            return true;
                        }
                    }

                    if (oldModel.TimerBaseADRefresh == "1")
                    {
                        if (!string.IsNullOrEmpty(oldModel.AbsoluteTimeADRefresh) || !string.IsNullOrEmpty(model.UpdateAbsoluteTimeADRefresh))
                        {
                            if (oldModel.AbsoluteTimeADRefresh != model.UpdateAbsoluteTimeADRefresh)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            // The session timeout has no timer base. When the posted flag is true, only
            // SessionTimeOut is compared, with a stored default of "10".
            if (string.IsNullOrEmpty(oldModel.IsSessionTimeOut))
            {
                oldModel.IsSessionTimeOut = "true";
            }

            if (oldModel.IsSessionTimeOut.ToLower(CultureInfo.InvariantCulture) != model.IsSessionTimeOut.ToLower(CultureInfo.InvariantCulture))
            {
                return true;
            }

            bool isSessionTimeOut;
            if (bool.TryParse(model.IsSessionTimeOut, out isSessionTimeOut))
            {
                if (isSessionTimeOut)
                {
                    if (string.IsNullOrEmpty(oldModel.SessionTimeOut))
                    {
                        oldModel.SessionTimeOut = "10";
                    }

                    if (oldModel.SessionTimeOut != model.SessionTimeOut)
                    {
                        return true;
                    }
                }
            }

            // The printer timeout and the retry count are compared whatever the flags say, with
            // stored defaults of "5" and "1".
            if (string.IsNullOrEmpty(oldModel.PrinterTimeOut))
            {
                oldModel.PrinterTimeOut = "5";
            }

            if (oldModel.PrinterTimeOut != model.PrinterTimeOut)
            {
                return true;
            }

            if (string.IsNullOrEmpty(oldModel.RetryTime))
            {
                oldModel.RetryTime = "1";
            }

            if (oldModel.RetryTime != model.RetryTime)
            {
                return true;
            }

            // Unlike the other flags, IsSleepWatch is compared case-sensitively, so a stored
            // "true" against a posted "True" returns true.
            if (string.IsNullOrEmpty(oldModel.IsSleepWatch))
            {
                oldModel.IsSleepWatch = "true";
            }

            if (oldModel.IsSleepWatch != model.IsSleepWatch)
            {
                return true;
            }

            // This point is reached only when every checked field matched.
            return false;
        }

        /// <summary>
        /// Other setting core compare.
        /// </summary>
        /// <param name="model">the cut off day model</param>
        /// <returns>if data changed, true, otherwise false </returns>
        [HttpPost]
        public bool OtherSettingCoreCompare(CutOffDayModel model)
        {
            // cut off day
            var cutOffDayObj = this.SystemSetting.GetSystemSetting("CutOffDay");
            // A missing setting becomes an empty string and then the default "31". So a posted
            // "31" against a never-saved cut-off day is no change.
            var oldCutOffDay = cutOffDayObj == null ? string.Empty : cutOffDayObj.ToString();
            if (string.IsNullOrEmpty(oldCutOffDay))
            {
                oldCutOffDay = "31";
            }

            if (oldCutOffDay != model.CutOffDay)
            {
                return true;
            }

            // cut to next month
            var cutToNextMonthObj = this.SystemSetting.GetSystemSetting("CutToNextMonth");
            var oldCutToNextMonth = cutToNextMonthObj == null ? string.Empty : cutToNextMonthObj.ToString();
            if (string.IsNullOrEmpty(oldCutToNextMonth))
            {
                oldCutToNextMonth = "false";
            }

            // The checkbox posts "on" when it is ticked, and any other value, including null,
            // means "false". For example, stored "true" with the box unticked gives "false"
            // against "true", which returns true.
            var newCutToNextMonth = "false";
            if (model.CutToNextMonth == "on")
            {
                newCutToNextMonth = "true";
            }

            if (oldCutToNextMonth != newCutToNextMonth)
            {
                return true;
            }

            // get device job logs
            var collectDeviceJobLogsGetObj = this.SystemSetting.GetSystemSetting("CollectDeviceJobLogsGet");
            // This setting has no stored default. If it was never saved, even an unticked box
            // gives "" against "0" and returns true.
            var oldCollectDeviceJobLogsGet = collectDeviceJobLogsGetObj == null ? string.Empty : collectDeviceJobLogsGetObj.ToString();
            var newCollectDeviceJobLogsGet = "0";
            if (model.CollectDeviceJobLogsGet == "on")
            {
                newCollectDeviceJobLogsGet = "1";
            }

            if (oldCollectDeviceJobLogsGet != newCollectDeviceJobLogsGet)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Logs the delete compare.
        /// </summary>
        /// <param name="model">the delete log model</param>
        /// <returns>if data changed, true, otherwise false </returns>
        [HttpPost]
        public bool LogDeleteCompare(DeleteLogModel model)
        {
            string isActive;
            string day;
            // The stored values are used only when the scheduler dictionary holds both "isAlive"
            // and "day". Otherwise the else branch compares against the defaults "false" and "30".
            var result = this.SchedulerService.GetDelLogScheduler();
            if (result.TryGetValue("isAlive", out isActive) && result.TryGetValue("day", out day))
            {
                // A posted "on" is rewritten to "true" in the model itself, so the caller's model
                // is changed. IsAlive must not be null, and DelLogDate is compared exactly.
                if (model.IsAlive.ToLower(global::System.Globalization.CultureInfo.InvariantCulture) == "on")
                {
                    model.IsAlive = "true";
                }

                if (model.IsAlive.ToLower(global::System.Globalization.CultureInfo.InvariantCulture) != isActive.ToLower(global::System.Globalization.CultureInfo.InvariantCulture))
                {
                    return true;
                }

                if (model.DelLogDate != day)
                {
                    return true;
                }
            }
            else
            {
                // There is no "on" rewrite in this branch, so only a posted IsAlive of "false"
                // (any case) together with DelLogDate "30" returns false. For example, "on" with
                // "30" returns true.
                isActive = "false";
                day = "30";
                if (model.IsAlive.ToLower(global::System.Globalization.CultureInfo.InvariantCulture) != isActive.ToLower(global::System.Globalization.CultureInfo.InvariantCulture))
                {
                    return true;
                }

                if (model.DelLogDate != day)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Imports the and export compare.
        /// </summary>
        /// <param name="selectType">Type of the select.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>if data changed, true, otherwise false</returns>
        [HttpPost]
        public bool ImportAndExportCompare(string selectType, string fileName)
        {
            // Any type other than "import" counts as a change. An import counts as a change only
            // when a file name is given: ("import", "") gives false, and ("export", null) gives
            // true.
            if (selectType != "import")
            {
                return true;
            }

            if (!string.IsNullOrEmpty(fileName))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Compare DB configuration.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>if data changed, true, otherwise false</returns>
        [HttpPost]
        public bool DBConfigCompare(DatabaseConfigModel model)
        {
            // The stored passwords are run through DecryptedPasswordData inside the dictionary, so
            // they can be compared directly with the posted values.
            Dictionary<string, string> dbConfigDic = this.OptionService.GetSystemConfig("Database");

            if (dbConfigDic.ContainsKey("UserPassword"))
            {
                dbConfigDic["UserPassword"] = DecryptedPasswordData(dbConfigDic["UserPassword"]);
            }

            if (dbConfigDic.ContainsKey("Password"))
            {
                dbConfigDic["Password"] = DecryptedPasswordData(dbConfigDic["Password"]);
            }

            // A missing key reads as empty. The type comparison is case-sensitive, but the
            // branches below pick their type ignoring case.
            string oldDatabaseType = GetDictionaryStringValue(dbConfigDic, "DatabaseType");
            if (model.DatabaseType != oldDatabaseType)
            {
                return true;
            }

            if ("SqlClient".Equals(model.DatabaseType, System.StringComparison.CurrentCultureIgnoreCase))
            {
                string oldServerName = GetDictionaryStringValue(dbConfigDic, "ServerName");
                // The guard skips the comparison only when the stored value is empty and the
                // posted one is not, so filling a field for the first time is not a change. Stored
                // "" with "SRV" posted is skipped, but stored "SRV" with "" posted returns true.
                if (!string.IsNullOrEmpty(oldServerName) || string.IsNullOrEmpty(model.ServerName))
                {
                    if (model.ServerName != oldServerName)
                    {
                        return true;
                    }
                }

                string oldDatabaseName = GetDictionaryStringValue(dbConfigDic, "DatabaseName");
                if (!string.IsNullOrEmpty(oldDatabaseName) || string.IsNullOrEmpty(model.DatabaseName))
                {
                    if (model.DatabaseName != oldDatabaseName)
                    {
                        return true;
                    }
                }

                string oldAuthenticationType = GetDictionaryStringValue(dbConfigDic, "AuthenticationType");
                // The stored authentication type defaults to "SqlServer", and the user name and
                // password are checked only for that type.
                if (string.IsNullOrEmpty(oldAuthenticationType))
                {
                    oldAuthenticationType = "SqlServer";
                }

                if (model.AuthenticationType != oldAuthenticationType)
                {
                    return true;
                }

                if ("SqlServer".Equals(model.AuthenticationType, System.StringComparison.CurrentCultureIgnoreCase))
                {
                    string oldUserName = GetDictionaryStringValue(dbConfigDic, "UserName");
                    // An empty stored user name defaults to "sa", and it is compared without the
                    // first-fill guard.
                    if (string.IsNullOrEmpty(oldUserName))
                    {
                        oldUserName = "sa";
                    }

                    if(oldUserName != model.UserName)
                    {
                        return true;
                    }

                    string oldUserPassword = GetDictionaryStringValue(dbConfigDic, "UserPassword");
                    if (!string.IsNullOrEmpty(oldUserPassword) || string.IsNullOrEmpty(model.UserPassword))
                    {
                        if (model.UserPassword != oldUserPassword)
                        {
                            return true;
                        }
                    }
                }
            }

            if ("SqlServerCe".Equals(model.DatabaseType, System.StringComparison.CurrentCultureIgnoreCase))
            {
                string oldFileName = GetDictionaryStringValue(dbConfigDic, "FileName");
                if (!string.IsNullOrEmpty(oldFileName) || string.IsNullOrEmpty(model.FileName))
                {

                    if (model.FileName != oldFileName)
                    {
                        return true;
                    }
                }

                // The stored encrypt type is normalized first. Empty becomes "UNENCRYPTED", a
                // value containing "Platform" becomes "Platform", and one containing "Engine"
                // becomes "Engine"; the Engine check runs last, so it wins if a value contains
                // both.
                string oldEncryptType = GetDictionaryStringValue(dbConfigDic, "EncryptType");
                if (string.IsNullOrEmpty(oldEncryptType))
                {
                    oldEncryptType = "UNENCRYPTED";
                }

                if (oldEncryptType.Contains("Platform"))
                {
                    oldEncryptType = "Platform";
                }

                if (oldEncryptType.Contains("Engine"))
                {
                    oldEncryptType = "Engine";
                }

                // After the normalization the stored value is never empty, so this comparison
                // always runs.
                if (!string.IsNullOrEmpty(oldEncryptType) || string.IsNullOrEmpty(model.EncryptType))
                {
                    if (model.EncryptType != oldEncryptType)
                    {
                        return true;
                    }
                }

                // The password is compared when the stored type is anything other than
                // "UNENCRYPTED", including a stored type made only of whitespace.
                if (oldEncryptType != "UNENCRYPTED" || string.IsNullOrEmpty(oldEncryptType.Trim()))
                {
                    string oldPassword = GetDictionaryStringValue(dbConfigDic, "Password");
                    if (!string.IsNullOrEmpty(oldPassword) || string.IsNullOrEmpty(model.Password))
                    {
                        if (model.Password != oldPassword)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Webs the service config compare.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>if data changed, true, otherwise false</returns>
        [HttpPost]
        public bool WebServiceConfigCompare(WebServerConfigModel model)
        {
            // A missing "WebService" config or key reads as empty through
            // GetDictionaryStringValue, and the type is compared case-sensitively first.
            Dictionary<string, string> webServiceConfigDic = this.OptionService.GetSystemConfig("WebService");

            string oldType = GetDictionaryStringValue(webServiceConfigDic, "Type");
            if (model.Type != oldType)
            {
                return true;
            }

            // The IIS and EWS branches share the single stored "Port" key, which defaults to
            // "50081" when empty.
            string oldPort = GetDictionaryStringValue(webServiceConfigDic, "Port");
            if (string.IsNullOrEmpty(oldPort))
            {
                oldPort = "50081";
            }

            if ("IIS".Equals(model.Type, System.StringComparison.CurrentCultureIgnoreCase))
            {
                var oldIisPort = oldPort;
                // For IIS, an empty posted port or web site is not compared. For example, IisPort
                // "" against stored "8080" is no change.
                if (!string.IsNullOrEmpty(model.IisPort) && oldIisPort != model.IisPort)
                {
                    return true;
                }

                string oldWebSite = GetDictionaryStringValue(webServiceConfigDic, "WebSite");
                if (!string.IsNullOrEmpty(model.WebSite) && oldWebSite != model.WebSite)
                {
                    return true;
                }
            }

            if ("EWS".Equals(model.Type, System.StringComparison.CurrentCultureIgnoreCase))
            {
                var oldEwsPort = oldPort;
                // The EWS port is always compared, so an empty posted EwsPort against the default
                // "50081" returns true.
                if (oldEwsPort != model.EwsPort)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Compares two report notification Basicinfo values and returns true at the first
        /// difference. Protocol, mail address, time type and the Repeatable flag are compared
        /// exactly; the other text fields are compared only when either side is non-empty, so null
        /// and "" are equal.
        /// </summary>
        private bool CheckReportNotificationSettings(Basicinfo model, Basicinfo oldPrinterInfoModel)
        {
            if (model.Protocol != oldPrinterInfoModel.Protocol)
            {
                return true;
            }

            if (model.MailAddress != oldPrinterInfoModel.MailAddress)
            {
                return true;
            }

            if (!string.IsNullOrEmpty(model.Comment) || !string.IsNullOrEmpty(oldPrinterInfoModel.Comment))
            {
                if (model.Comment != oldPrinterInfoModel.Comment)
                {
                    return true;
                }
            }

            if (model.TimeDefineType != oldPrinterInfoModel.TimeDefineType)
            {
                return true;
            }

            // With the "cutoffdayConfig" time type, the date, hour, minute and repeat fields are
            // not compared at all.
            if (model.TimeDefineType != "cutoffdayConfig")
            {
                if (!string.IsNullOrEmpty(model.ExecuteData) || !string.IsNullOrEmpty(oldPrinterInfoModel.ExecuteData))
                {
                    if (model.ExecuteData != oldPrinterInfoModel.ExecuteData)
                    {
                        return true;
                    }
                }

                if (!string.IsNullOrEmpty(model.ExecuteHour) || !string.IsNullOrEmpty(oldPrinterInfoModel.ExecuteHour))
                {
                    if (model.ExecuteHour != oldPrinterInfoModel.ExecuteHour)
                    {
                        return true;
                    }
                }

                if (!string.IsNullOrEmpty(model.ExecuteMinite) || !string.IsNullOrEmpty(oldPrinterInfoModel.ExecuteMinite))
                {
                    if (model.ExecuteMinite != oldPrinterInfoModel.ExecuteMinite)
                    {
                        return true;
                    }
                }

                if (model.Repeatable != oldPrinterInfoModel.Repeatable)
                {
                    return true;
                }

                // RepeatTimes and Repeat are compared only when the new model is repeatable. A
                // difference in Repeatable itself has already returned true above.
                if (model.Repeatable)
                {
                    if (!string.IsNullOrEmpty(model.RepeatTimes) || !string.IsNullOrEmpty(oldPrinterInfoModel.RepeatTimes))
                    {
                        if (model.RepeatTimes != oldPrinterInfoModel.RepeatTimes)
                        {
                            return true;
                        }
                    }

                    if (!string.IsNullOrEmpty(model.Repeat) || !string.IsNullOrEmpty(oldPrinterInfoModel.Repeat))
                    {
                        if (model.Repeat != oldPrinterInfoModel.Repeat)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the user setting as a string, or an empty string when SystemSetting gives null.
        /// </summary>
        private string GetUserSetting(int userId, string key)
        {
            string userSetting = string.Empty;
            var value = this.SystemSetting.GetUserSetting(userId, key);

            if (value != null)
            {
                userSetting = value.ToString();
            }

            return userSetting;
        }

        /// <summary>
        /// Returns an empty string when the group is null or has no such property, so callers never
        /// get null.
        /// </summary>
        private string GetUserGroupPropertyValue(IUserGroup group, string property)
        {
            string result = string.Empty;
            if (group != null)
            {
                var groupProperty = group.GetPropertys();

                if (groupProperty.ContainsKey(property))
                {
                    result = groupProperty[property];
                }
            }

            return result;
        }

        /// <summary>
        /// Same lookup as for groups: a null user or a missing property gives an empty string.
        /// </summary>
        private string GetUserPropertyValue(IUser user, string property)
        {
            string result = string.Empty;

            if (user != null)
            {
                var userProperty = user.GetPropertys();

                if (userProperty.ContainsKey(property))
                {
                    result = userProperty[property];
                }
            }

            return result;
        }

        /// <summary>
        /// A null dictionary or a missing key gives an empty string, which the DB and web service
        /// compares then treat as "not stored".
        /// </summary>
        private string GetDictionaryStringValue(Dictionary<string, string> result, string key)
        {
            if (result != null && result.ContainsKey(key))
            {
                return result[key];
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds the selection list with users first and groups after. Guest-type users and the
        /// two named admin accounts are left out.
        /// </summary>
        private IEnumerable<SelectListItem> GetUserList()
        {
            // The using block disposes the UserService property itself once the list is built.
            using (var userService = this.UserService)
            {
                var userList = this.UserService.GetAllUser()
                    .FindAll(p => p.GetUserType() != UserType.GUEST && p.GetUserName() != "spsvevaticadmin" && p.GetUserName() != "spsvmpsadmin");

                var userGroupList = this.UserService.GetAllUserGroup();

                // ToList runs the lazy Select while the service is still open, before the using
                // block disposes it.
                var selectItemList = userList.Select(user => new SelectListItem()
                {
                    Text = user.GetUserName(),
                    Value = user.GetUserID().ToString(global::System.Globalization.CultureInfo.InvariantCulture)
                }).ToList();

                // Group values get a "g." prefix, so a caller can tell a group id such as "g.3"
                // from a plain numeric user id such as "3".
                selectItemList.AddRange(userGroupList.Select(userGroup => new SelectListItem()
                {
                    Text = userGroup.GetGroupName(),
                    Value = "g." + userGroup.GetGroupID()
                }));

                return selectItemList;
            }
        }

        /// <summary>
        /// Any deserialization exception gives null, so callers must check for null rather than
        /// catch.
        /// </summary>
        private static Dictionary<string, string> ParseJsonTextToDictionary(string jsonText)
        {
            try
            {
                JavaScriptSerializer js = new JavaScriptSerializer();
                return js.Deserialize<Dictionary<string, string>>(jsonText);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Works like the dictionary parser: any failure to deserialize into List&lt;T&gt; gives
        /// null.
        /// </summary>
        private static List<T> ParseJsonText<T>(string jsonText)
        {
            try
            {
                var parseText = jsonText;
                JavaScriptSerializer js = new JavaScriptSerializer();
                return js.Deserialize<List<T>>(parseText);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Parses to json text.
        /// </summary>
        /// <param name="ojb">model</param>
        /// <returns>json text</returns>
        private static string ParseToJsonText(object ojb)
        {
            // A serialization failure gives an empty string instead of throwing.
            try
            {
                JavaScriptSerializer js = new JavaScriptSerializer();
                return js.Serialize(ojb);
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
