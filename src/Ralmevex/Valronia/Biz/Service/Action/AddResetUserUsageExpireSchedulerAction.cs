/*
 * Runs a scheduled reset of print counter and usage limits: Create walks the user groups in
 * priority order and, for each reset-enabled group, resets its members either by the group-wide
 * ResetType rule or by each member's own reset day. Reset clears the count limit and the counter
 * max date first, then, when usage reset is enabled for the user, clears usage and may store the
 * user's next usage reset day, computed from ResetType by the two expiry-date helpers. Around
 * these steps it writes to ScheduleLog and OutputLogger and, when GetLimitNoticeEnable resolves to
 * "True", mails the user a counter notice and, unless the empty-date path returns early, a usage
 * notice. SendEmail takes its text language from the system setting or, failing that, from the
 * DefaultLanguage entry of SystemConfig.xml located by GetConfigFilePath. Settings are compared as
 * strings, so a flag counts only as the exact text "True" and a day only as the unpadded day of
 * the month.
 */
using System;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Secure;
using Ralmevex.Valronia.Biz.Secure;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Inform;
using Ralmevex.Valronia.Biz.Setting;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// A scheduled job that resets counter and usage limits for the members of each reset-enabled
    /// group, walking groups in priority order.
    /// </summary>
    public class AddResetUserUsageExpireSchedulerAction : SchedulerAction
    {
        /// <summary>
        /// Rebuilt in each SendEmail call from the language chosen there; nothing else in the class
        /// reads it.
        /// </summary>
        private GuiLanguagePackage guiLanguage;
        /// <summary>
        /// The whole job runs inside Create, which returns this instance after every group is
        /// processed; the success entry at its end is written once per run, as long as no exception
        /// escapes the loops.
        /// </summary>
        public override IScheduler Create()
        {
            var user = UserFactory.GetInstance().GetComponent();
            // ResetType chooses the rule: "All" always resets; "1stDay" resets when the group's
            // ResetCounterDate equals today's day number; "Monthend" resets on the last day of the
            // month.
            string resetType = Setting["ResetType"];
            List<IUserGroup> groups = Ralmevex.Valronia.Biz.Common.AccessControl.AccessControlFactory
                .GetInstance().GetComponent().GetUserGroupListSortedByPriority();
            // Groups are handled one after another in the order GetUserGroupListSortedByPriority
            // returns, and the three flags are recomputed from scratch for each group.
            foreach (IUserGroup g in groups)
            {
                string enable = GetUserGroupPropertyValue(g, PropertySettingName.ResetCounterEnable);
                // The check is an exact, case-sensitive match; a missing property reads as empty
                // and is treated like "False", which takes the group skip log below.
                if (enable == "True")
                {
                    string value = GetUserGroupPropertyValue(g, PropertySettingName.ResetCounterDate);
                    bool isReset1stDay = false;
                    bool isResetMonthEnd = false;
                    bool automaticReset = false;
                    switch (resetType)
                    {
                        case "All": automaticReset = true;
                            break;
                        // Day numbers are compared as unpadded text: a ResetCounterDate of "5"
                        // matches on the 5th, but "05" never matches.
                        case "1stDay": if (value == DateTime.Now.Day.ToString())
                            {
                                automaticReset = true;
                                isReset1stDay = true;
                            }
                            break;
                        // Unlike "1stDay", this rule ignores the group's ResetCounterDate; on the
                        // last day of a month it fires for every enabled group.
                        case "Monthend": if (isLastDayOfMonth())
                                {
                                    automaticReset = true;
                                    isResetMonthEnd = true;
                                }
                            break;
                        // An unknown or missing ResetType leaves automaticReset false, so every
                        // member falls through to its own per-user check.
                        default: break;
                    }

                    // When the group rule does not fire, each member can still be reset by its own
                    // ResetCounterDate.
                    List<IUser> users = g.GetMembers();
                    foreach (IUser u in users)
                    {
                        if (automaticReset)
                        {
                            // A user in several groups can be reset once for each group.
                            Reset(u, isReset1stDay, isResetMonthEnd, g, resetType);
                        }
                        else
                        {
                            // This path calls Reset with its defaults, so resetType is empty; e.g.
                            // a member with an empty ResetUsageDate gets a month-end usage reset
                            // and no next date is stored.
                            string userEnable = GetUserPropertyValue(u, PropertySettingName.ResetCounterEnable);
                            if (userEnable == "True")
                            {
                                string userValue = GetUserPropertyValue(u, PropertySettingName.ResetCounterDate);
                                if (userValue == DateTime.Now.Day.ToString())
                                {
                                    Reset(u);
                                }
                                else
                                {
                                    // Only members with their own reset enabled but a different
                                    // day are logged; members with it disabled are passed over
                                    // without a log entry.
                                    OutputLogger.Instance.Log(new OutputLog
                                    {
                                        DateTime = DateTime.Now,
                                        Level = OutputLogger.Level.Information,
                                        Service = SchedulerLogger.SERVICE_NAME,
                                        Action = Setting.Log("AddResetUserUsageExpireSchedulerAction"),
                                        User = "",
                                        Result = "Skip Reset",
                                        Message = "User is " + u.GetUserName() + "(Id:" + u.GetUserID() + ")"
                                    });
                                }
                            }
                        }
                    }
                    // --end of inner foreach
                }
                else
                {
                    OutputLogger.Instance.Log(new OutputLog
                    {
                        DateTime = DateTime.Now,
                        Level = OutputLogger.Level.Information,
                        Service = SchedulerLogger.SERVICE_NAME,
                        Action = Setting.Log("AddResetUserUsageExpireSchedulerAction"),
                        User = "",
                        Result = "Skip Reset",
                        Message = "UserGroup is " + g.GetGroupName() + "(Id:" + g.GetGroupID() + ")"
                    });
                }
            }
            // --end of foreach
            ScheduleLog.Log(DateTime.Now, "AddResetUserUsageExpireSchedulerAction", ExecuteResult.Success, "");
            return this;
        }

        /// <summary>
        /// Only the day number is stored and later compared with today's day, so the next match is
        /// the first date with that day; e.g. Jan 31 stores "2" (Mar 2 in a non-leap year), which
        /// next matches on Feb 2.
        /// </summary>
        private String GetExpireDateFor30()
        {
            // Reset monthly type use expired scheduler, run next time setting 30 days later

            DateTime today = DateTime.Now;
            // Returns the day of the month 30 days from now; e.g. Jan 15 gives "14" (Feb 14).
            DateTime future = today.AddDays(30);
            String futureday = future.Day.ToString();
            return futureday;
        }

        /// <summary>
        /// Year ends work the same way: Dec 31 gives Jan 1, a different month; in a leap year Feb
        /// 28 gives Feb 29, so it is not month end.
        /// </summary>
        private bool isLastDayOfMonth()
        {
            // If the current month has 30 days, reset on the 30th; if it has 31 days, reset on the 31st

            DateTime today = DateTime.Now;
            // Today is the last day of the month exactly when tomorrow falls in another month.
            DateTime future = today.AddDays(1);
            return today.Month != future.Month;
        }

        private String GetExpireDateFor31()
        {
            DateTime today = DateTime.Now;
            // Returns the last day of the month after next; e.g. any date in May gives "31" (last
            // day of July).
            DateTime future = new DateTime(today.Year, today.Month, 1).AddMonths(1);
            // Traced: May 20 gives June 1 from the line above, July 1 after the second AddMonths,
            // then June 30 after stepping back a day, so the result is "30", the last day of the
            // following month; starting from the 1st keeps AddMonths from clamping days such as
            // the 31st.
            return future.AddMonths(1).AddDays(-1).Day.ToString();
        }

        private void Reset(IUser user, bool isReset1stDay = false, bool isResetMonthEnd = false,
            IUserGroup parentGroup = null, String resetType = "")
        {
            // The handler wraps this one user and serves both the count reset and any usage reset
            // below.
            ResetDataHandler rdh = new ResetDataHandler(user);
            rdh.Reset(LimitResetType.Count);

            // Usage handling below depends only on this flag and ResetUsageDate; the counter reset
            // and the counter mail happen whatever it holds.
            string enable = GetUserPropertyValue(user, PropertySettingName.ResetUsageEnable);
            string expireDate = "";

            // Counters are reset first and the result is logged before any usage handling or mail.
            Confirm.ResetCounterMaxDateReset(user.GetUserID());
            ScheduleLog.Log(DateTime.Now, "AddResetUserUsageExpireSchedulerAction", ExecuteResult.Success,
                "user=" + user.GetUserName());

            // Send mail
            if (GetLimitNoticeEnable(user) == "True")
            {
                SendEmail(user, "counter");
            }


            if (enable == "True")
            {
                // Check the usage date, it is the setting of User.
                expireDate = GetUserPropertyValue(user, PropertySettingName.ResetUsageDate);
                // User doesn't have  the setting of dealing the useage value.
                if (expireDate == "")
                {
                    // isReset1stDay is true only when the group's "1stDay" rule fired; every other
                    // case, including a per-user reset, resets usage as month end.
                    if (isReset1stDay)
                    {
                        rdh.Reset(LimitResetType.Usage1StDay);
                    }
                    else if (isResetMonthEnd)
                    {
                        rdh.Reset(LimitResetType.UsageMonthend);
                    }
                    else
                    {
                        rdh.Reset(LimitResetType.UsageMonthend);
                    }
                    // The next date stored depends on ResetType, not on the flags; with an empty
                    // resetType from the per-user path nothing is stored, so the property stays
                    // empty and this branch runs again next time.
                    if (resetType == "All")
                    {
                        expireDate = GetExpireDateFor30();
                        SetUserPropertyValue(user, PropertySettingName.ResetUsageDate, expireDate);
                    }
                    else if (resetType == "1stDay")
                    {
                        expireDate = GetExpireDateFor31();
                        SetUserPropertyValue(user, PropertySettingName.ResetUsageDate, expireDate);
                    }
                    else if (resetType == "Monthend")
                    {
                        expireDate = GetExpireDateFor30();
                        SetUserPropertyValue(user, PropertySettingName.ResetUsageDate, expireDate);
                    }
                    // This return skips the "usage" mail at the end of the method.
                    return;
                }
                // User has the setting, and the current day is set default(1stDay).
                // Rule of process. The value of group(usage date = 28) will be reset user process with writting scheduler after 2 month.
                //1st May -- Reset
                //Monday, May 28, 2012 27 + 31 = 58 days
                //Monday, Jul 30, 2012 30 + 31 = 61 days
                //Monday, Sep 01, 2012 31 = 31 day
                if (expireDate == DateTime.Now.Day.ToString())
                {
                    // Same reset and date rewrite as the empty case, but this path goes on to the
                    // usage mail at the end.
                    if (isReset1stDay)
                    {
                        rdh.Reset(LimitResetType.Usage1StDay);
                    }
                    else if (isResetMonthEnd)
                    {
                        rdh.Reset(LimitResetType.UsageMonthend);
                    }
                    else
                    {
                        rdh.Reset(LimitResetType.UsageMonthend);
                    }
                    if (resetType == "All")
                    {
                        expireDate = GetExpireDateFor30();
                        SetUserPropertyValue(user, PropertySettingName.ResetUsageDate, expireDate);
                    }
                    else if (resetType == "1stDay")
                    {
                        expireDate = GetExpireDateFor31();
                        SetUserPropertyValue(user, PropertySettingName.ResetUsageDate, expireDate);
                    }
                    else if (resetType == "Monthend")
                    {
                        expireDate = GetExpireDateFor30();
                        SetUserPropertyValue(user, PropertySettingName.ResetUsageDate, expireDate);
                    }

                }
                else if ((expireDate == "1st Day") || (expireDate == "1"))
                {
                    // No day check here: on every run where today differs from ResetUsageDate, a
                    // stored "1" or "1st Day" still resets usage as first-day; on the 1st itself
                    // the branch above is taken instead.
                    rdh.Reset(LimitResetType.Usage1StDay);
                }
                else if ((expireDate == "Monthend") || (expireDate == "30"))
                {
                    // A "30" stored by GetExpireDateFor30 or GetExpireDateFor31 also lands here on
                    // days other than the 30th.
                    rdh.Reset(LimitResetType.UsageMonthend);
                }
                else
                {
                    // User's usage setting matches neither 1stDay nor Monthend,
                    // so the usage is reset as in the Monthend case.
                    rdh.Reset(LimitResetType.UsageMonthend);
                }
            }
            else
            {
                // Disabled usage reset is recorded twice: as information in OutputLogger and as an
                // Error entry in ScheduleLog.
                OutputLogger.Instance.Log(new OutputLog
                {
                    DateTime = DateTime.Now,
                    Level = OutputLogger.Level.Information,
                    Service = SchedulerLogger.SERVICE_NAME,
                    Action = Setting.Log("AddResetUserUsageExpireSchedulerAction"),
                    User = "",
                    Result = null,
                    Message = "(UsageLimitReset Disable)User is " + user.GetUserName() + "(Id:" + user.GetUserID() + ")"
                });
                ScheduleLog.Log(DateTime.Now, "AddResetUserUsageExpireSchedulerAction", ExecuteResult.Error,
                    "(UsageLimitReset Disable)User is " + user.GetUserName() + "(Id:" + user.GetUserID() + ")");
            }

            // Reached on every path except the empty-date return, including the usage-disabled
            // one, so this mail depends only on the notice setting.
            if (GetLimitNoticeEnable(user) == "True")
            {
                SendEmail(user, "usage");
            }
        }

        /// <summary>
        /// Uses the user's own LimitOverEnable first, otherwise the setting of a printer permitted
        /// through an assigned role; defaults to "False".
        /// </summary>
        private string GetLimitNoticeEnable(IUser user)
        {
            // 1.User's setting
            string value = GetUserPropertyValue(user, PropertySettingName.LimitOverEnable);
            // 2.User's available Assign Role's setting
            if (string.IsNullOrEmpty(value))
            {
                System.Diagnostics.Trace.WriteLine("User is :" + user.GetUserName());
                AccessControlFactory factory = AccessControlFactory.GetInstance();
                IAccessControlComponent component = factory.GetComponent();
                List<IAssignedRole> assignedRoles = user.GetAssignedRoles();
                // Roles are consulted only when the user's own LimitOverEnable is missing or
                // empty; an explicit "False" on the user ends the search.
                if (assignedRoles.Count > 0)
                {
                    PrinterFactory printerFactory = PrinterFactory.GetInstance();
                    IPrinterComponent printerComponent = printerFactory.GetComponent();
                    foreach (IAssignedRole role in assignedRoles)
                    {
                        System.Diagnostics.Trace.WriteLine("Role Name:" + role.GetRoleName());
                        List<IPrinter> printers = component.GetPermittedPrintersByRoleName(user.GetUserID(),
                            role.GetRoleName());
                        // A null list is traced as a count of zero.
                        System.Diagnostics.Trace.WriteLine("printers Count:" + (printers == null ? 0 : printers.Count));
                        // A null printer list skips that role, and the next role is still tried.
                        if (printers != null)
                        {
                            foreach (IPrinter printer in printers)
                            {
                                // The printer is fetched again by id; a null result leaves value
                                // as it was.
                                IPrinter p = printerComponent.GetPrinter(printer.GetPrinterID());
                                if (p != null)
                                {
                                    string tempValue = GetPrinterAdminPropertyValue(p,
                                        SchedulerSettingName.LimitOverEnable);
                                    // value takes each fetched printer's setting in turn, which
                                    // may be empty; an empty result is turned into "False" after
                                    // the loops.
                                    if (tempValue == "True")
                                    {
                                        value = tempValue;
                                    }
                                    else
                                    {
                                        value = tempValue;
                                    }
                                }
                                // Stops at the first printer with "True"; otherwise value keeps
                                // the last printer's setting.
                                if (value == "True") break;
                            }
                        }
                        if (value == "True") break;
                    }
                }
            }
            if (string.IsNullOrEmpty(value))
            {
                value = "False";
            }
            return value;
        }

        /// <summary>
        /// A missing key gives string.Empty, never null, so callers compare with "True" or ""
        /// without null checks.
        /// </summary>
        private string GetUserPropertyValue(IUser user, string property)
        {
            string value = string.Empty;
            if (user.GetPropertys().ContainsKey(property))
            {
                value = user.GetPropertys()[property];
            }
            return value;
        }

        /// <summary>
        /// Writes only this one property; whether the others are kept depends on SetPropertys.
        /// </summary>
        private void SetUserPropertyValue(IUser user, string property, string value)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add(property, value);
            user.SetPropertys(dic);
        }

        /// <summary>
        /// Same contract as GetUserPropertyValue, for group properties.
        /// </summary>
        private string GetUserGroupPropertyValue(IUserGroup group, string property)
        {
            string value = string.Empty;
            if (group.GetPropertys().ContainsKey(property))
            {
                value = group.GetPropertys()[property];
            }
            return value;
        }

        private string GetPrinterAdminPropertyValue(IPrinter printer, string property)
        {
            string value = string.Empty;
            PrinterAdmin admin = new PrinterAdmin(PrinterFactory.GetInstance().GetComponent()
                .GetPrinter(printer.GetPrinterID()));
            // The value is read under the SchedulerSettingName.GroupName key with the given
            // property name, from a PrinterAdmin built on the printer fetched again by its id.
            value = admin.GetSetting(SchedulerSettingName.GroupName, property);
            return value;
        }

        private void SendEmail(IUser user, String limitType)
        {
            // These lookups sit outside the try, so a failure here, including an invalid cast to
            // MailManager, leaves SendEmail and Reset and ends Create's loop.
            var inf = InformFactory.GetInstance().GetComponent();
            var m = (MailManager)inf.GetMailManager();
            var mail = m.GetMailTemplate(PrintLimitMailType.PrintLimitMailNotify);
            string language = String.Empty;
            // The language comes from the system-wide setting, so it is the same for every
            // recipient rather than chosen per user.
            String userLanguage = SystemSetting.GetInstance().GetSystemSetting(GaiaSystemEnum.System_Language);
            if (String.IsNullOrEmpty(userLanguage))
            {
                userLanguage = GetDefaultLanguage();
            }
            // guiLanguage is a field, so it holds whatever language the most recent mail used.
            guiLanguage = new GuiLanguagePackage(userLanguage);
            try
            {
                // limitType selects the template property: "usage" uses "usage", "counter" uses
                // "count"; any other value leaves Message empty.
                if (limitType == "usage")
                {
                    mail.Properties.TryGetValue("usage", out language);
                    language = guiLanguage.GetValue(language);
                }
                else if (limitType == "counter")
                {
                    mail.Properties.TryGetValue("count", out language);
                    language = guiLanguage.GetValue(language);
                }
                // The template's Message property is replaced on each call, so the counter and
                // usage mails each carry their own text.
                if (!mail.Properties.ContainsKey("Message"))
                {
                    mail.Properties.Add("Message", language);
                }
                else
                {
                    mail.Properties["Message"] = language;
                }


                var to = mail.CreateMail();
                to.SetTo(user);
                // Only a return value of 1 counts as sent; any other value is logged as an error.
                if (to.Send() == 1)
                {
                    ScheduleLog.Log(DateTime.Now, "AddResetUserUsageExpireSchedulerAction", ExecuteResult.Success,
                        "To: " + user.GetUserName());
                }
                else
                {
                    ScheduleLog.Log(DateTime.Now, "AddResetUserUsageExpireSchedulerAction", ExecuteResult.Error,
                        "To: " + user.GetUserName() + ":");
                }
            }
            catch (Exception e)
            {
                // The exception itself is not recorded; the entry matches the failed-send one.
                ScheduleLog.Log(DateTime.Now, "AddResetUserUsageExpireSchedulerAction", ExecuteResult.Error,
                    "To: " + user.GetUserName() + ":");
            }
        }

        private static string GetDefaultLanguage()
        {
            try
            {
                string configFilePath = GetConfigFilePath();
                XmlDocument doc = new XmlDocument();
                // With no resolver, external resources such as DTDs referenced by the file are not
                // fetched while loading.
                doc.XmlResolver = null;
                doc.Load(configFilePath);
                // Expects a GaiaSystemConfig root with Property children; the one whose name
                // attribute is DefaultLanguage supplies its trimmed value attribute.
                XmlNode defaultLanguageNode = doc.SelectSingleNode("/GaiaSystemConfig/Property[@name='DefaultLanguage']");
                if (defaultLanguageNode != null && defaultLanguageNode.Attributes != null &&
                              defaultLanguageNode.Attributes["value"] != null)
                {
                    return defaultLanguageNode.Attributes["value"].Value.Trim();
                }
                // A missing node or attribute and any failure, including the GaiaException from
                // GetConfigFilePath or a missing file, all fall back to this code.
                return "GUI.Lang.EN";
            }
            catch
            {
                return "GUI.Lang.EN";
            }
        }

        public static string GetConfigFilePath()
        {
            try
            {
                string path = AppDomain.CurrentDomain.BaseDirectory;
                // BaseDirectory normally ends with a separator, so GetParent returns that
                // directory itself and Parent goes one level up; e.g. a base of app\bin\ yields
                // app\xml\SystemConfig.xml.
                System.IO.DirectoryInfo folder = System.IO.Directory.GetParent(path).Parent;

                // At a drive root Parent is null and path stays the base directory itself, so the
                // later Load fails and GetDefaultLanguage falls back to its default.
                if (folder != null)
                {
                    string folderPath = folder.FullName;
                    path = System.IO.Path.Combine(folderPath, @"xml\SystemConfig.xml");
                }

                return path;
            }
            catch (Exception ex)
            {
                // Any failure from the path calls is rethrown wrapped, keeping the original
                // exception as the inner one.
                throw new GaiaException("Can not get the SystemConfig.xml path.", ex, GaiaError.POLICY_CONFIG_NOT_FOUND,
                    GaiaLevel.SERIOUS);

            }
        }
    }
}
