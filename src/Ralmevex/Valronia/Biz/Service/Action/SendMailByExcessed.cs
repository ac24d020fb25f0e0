/*
 * Sends the ExceedUseLimit mail template to users and user groups whose printing is off and whose
 * LimitOverEnable property is "True". Send walks every user and then every group. Before each call
 * to ExcessedCheck it stores the target's type and ID in the shared userType and id fields, and
 * ExcessedCheck uses them to query access control. ExcessedCheck collects the qualifying entries
 * and then reuses the same fields to tell SendEmail whom to address. SendEmail fills the
 * template's Message from the language package, sends the mail, and records success or error in
 * the schedule log.
 */
using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Inform;
using Ralmevex.Valronia.Biz.Setting;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class SendMailByExcessed : IJobLogEventHandler
    {
        private string outMsg = string.Empty;
        /// <summary>
        /// userType and id carry state between the methods. Send sets them for ExcessedCheck, and
        /// ExcessedCheck overwrites them before each SendEmail call, so calls on one instance must
        /// not overlap.
        /// </summary>
        private string userType;
        private string id;
        static volatile object fileLock = new Object();
        public void Send()
        {
            var user = UserFactory.GetInstance().GetComponent();
            List<IUser> userList = user.GetUser();
            List<IUserGroup> userGroupList = user.GetGroup();
            foreach (IUser v in userList)
            {
                userType = "user";
                if (v != null)
                {
                    id = v.GetUserID().ToString();
                }
                ExcessedCheck();
            }
            foreach (IUserGroup v in userGroupList)
            {
                userType = "usergroup";
                if (v != null)
                {
                    id = v.GetGroupID().ToString();
                }
                ExcessedCheck();
            }
        }
        private void ExcessedCheck()
        {
            var user = UserFactory.GetInstance().GetComponent();
            var ac = AccessControlFactory.GetInstance().GetComponent();
            // The query is keyed by category ("user" or "usergroup") and the ID as text. A null
            // result ends the check without sending anything.
            Dictionary<string, string> para = new Dictionary<string, string> { { "category", userType }, { "id", id } };
            var search = ac.AccessControl(para);
            
            if (search == null)
            {
                return;
            }
            Dictionary<string, string> userOffList = new Dictionary<string, string>();
            Dictionary<string, string> userGroupOffList = new Dictionary<string, string>();
            foreach (Dictionary<string, object> v in search)
            { 
                // ContainsValue searches every value in the entry, not one key. Any entry with
                // some value equal to "user" takes the user branch, and every other entry is
                // treated as a group.
                if (v.ContainsValue("user"))
                {
                    object print;
                    object assigned;
                    object obj;
                    object printers;
                    // TryGetValue leaves a local null when its key is absent, and the checks below
                    // rely on that.
                    v.TryGetValue("PRINT", out print);
                    v.TryGetValue("assignedroles", out assigned);
                    v.TryGetValue("id", out obj);
                    v.TryGetValue("printers", out printers);
                    try
                    {
                        // The first permitted printer supplies DisabledPrintRoleName; with an empty or
                        // missing list no role name is checked.
                        List<int> userPrinters = (List<int>)printers;
                        // If printers holds anything other than a List<int>, the cast just above
                        // throws, and the catch skips this entry.
                        IPrinterComponent component = PrinterFactory.GetInstance().GetComponent();
                        bool hasPrinter = userPrinters != null && userPrinters.Count > 0;
                        IPrinter printerObj = hasPrinter ? component.GetPrinter(userPrinters[0]) : null;

                        var DisabledPrintRoleName = hasPrinter ? PrinterEx.GetPrinterSetting(printerObj, "DisabledPrintRoleName") : null;
                        
                        if (obj != null)
                        {
                            // && binds tighter than ||, so a user qualifies when PRINT is "OFF",
                            // or when the assigned roles contain the role name. For example, PRINT
                            // "ON" with assigned roles "Staff,NoPrint" and a role name of
                            // "NoPrint" qualifies.
                            if (print != null && print.Equals("OFF") || (assigned != null && DisabledPrintRoleName != null && assigned.ToString().Contains(DisabledPrintRoleName)))
                            {
                                // int.Parse throws on a non-numeric id, and the catch then moves
                                // on to the next entry.
                                IUser temp = user.GetUser(int.Parse(obj.ToString()));
                                string tempValue = GetUserPropertyValue(temp, "LimitOverEnable");
                                // Only the exact text "True" enables mailing. A missing property
                                // reads as an empty string and does not enable it.
                                if (tempValue == "True")
                                {
                                    // Dictionary.Add throws on a repeated id, and the catch skips
                                    // that entry, so each user is mailed at most once per check.
                                    userOffList.Add(obj.ToString(), "OFF");
                                }
                            }
                        }
                    }
                    catch(Exception e)
                    {
                        continue;
                    }

                }
                else
                {
                    object print;
                    object obj;
                    v.TryGetValue("PRINT", out print);
                    v.TryGetValue("id", out obj);
                    // Groups qualify only through PRINT being "OFF"; role names are not checked
                    // for them.
                    if (obj != null && print != null && print.Equals("OFF"))
                    {
                        try
                        {
                            IUserGroup temp = user.GetGroup(int.Parse(obj.ToString()));
                            string tempValue2 = GetUserGroupPropertyValue(temp, "LimitOverEnable");
                            if ((tempValue2 == "True"))
                            {
                                // As in the user branch, a duplicate group id or a bad id skips
                                // this entry.
                                userGroupOffList.Add(obj.ToString(), print.ToString());
                            }
                        }
                        catch (Exception e)
                        {
                            continue;
                        }
                    }
                }
            }
            // The id and userType fields set by Send are overwritten here. Send assigns them again
            // before the next check, so its loop still sees correct values.
            foreach (String key in userOffList.Keys)
            {
                string value;
                userOffList.TryGetValue(key, out value);
                id = key;
                userType = "user";
                SendEmail(value);
            }
            foreach (String key in userGroupOffList.Keys)
            {

                string value;
                userGroupOffList.TryGetValue(key, out value);
                id = key;
                userType = "usergroup";
                SendEmail(value);

            }


        }

        private void SendEmail(string mailType)
        {
            var inf = InformFactory.GetInstance().GetComponent();
            var m = (MailManager)inf.GetMailManager();
            var mail = m.GetMailTemplate("ExceedUseLimit");
            var user = UserFactory.GetInstance().GetComponent();
            string language = string.Empty;
            // The language comes from the system-wide setting, not from the recipient. An empty
            // setting falls back to DefaultLanguage in SystemConfig.xml.
            String userLanguage = SystemSetting.GetInstance().GetSystemSetting("language");
            if (string.IsNullOrEmpty(userLanguage))
            {
                userLanguage = GetDefaultLanguage();
            }
            GuiLanguagePackage guiLanguage = new GuiLanguagePackage(userLanguage);
            string name = string.Empty;
            if (userType == "user")
            {
                // The name is looked up outside the try, so a non-numeric id throws out of
                // SendEmail instead of being logged.
                name = user.GetUser(int.Parse(id)).GetUserName();
            }
            else
            {
                name = user.GetGroup(int.Parse(id)).GetGroupName();
            }
            try
            {
                // The template's "user" property is a key into the language package, and its
                // translated text becomes the mail's Message. If the key is absent, TryGetValue
                // sets language to null, and that null is passed to GetValue.
                mail.Properties.TryGetValue("user", out language);
                language = guiLanguage.GetValue(language);

                // Message is overwritten when it already exists, because Add would throw on a
                // duplicate key.
                if (!mail.Properties.ContainsKey("Message"))
                {
                    mail.Properties.Add("Message", language);
                }
                else
                {
                    mail.Properties["Message"] = language;
                }
                var to = mail.CreateMail();
                if (userType == "user")
                {
                    to.SetTo(user.GetUser(int.Parse(id)));
                }
                else
                {
                    to.SetTo(user.GetGroup(int.Parse(id)));
                }
                // Only a Send return value of 1 counts as success; any other value is logged as an
                // error.
                if (to.Send() == 1)
                {
                    ScheduleLog.Log(DateTime.Now, "AddResetUserUsageExpireSchedulerAction", ExecuteResult.Success,
                        "To: " + name);
                }
                else
                {
                    ScheduleLog.Log(DateTime.Now, "AddResetUserUsageExpireSchedulerAction", ExecuteResult.Error,
                        "To: " + name + ":");
                }
            }
            catch (Exception e)
            {
                ScheduleLog.Log(DateTime.Now, "AddResetUserUsageExpireSchedulerAction", ExecuteResult.Error,
                    "To: " + name + ":");
            }
        }


        /// <summary>
        /// Returns an empty string, not null, for a missing property, so callers can compare the
        /// result directly with "True".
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
        /// Does the same lookup as GetUserPropertyValue, for a group's properties.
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

        /// <summary>
        /// BaseDirectory usually ends in a separator, so GetParent returns the base folder itself
        /// and .Parent returns the folder above it. For example, C:\App\bin\ gives
        /// C:\App\xml\SystemConfig.xml. If there is no such parent, the base directory is returned
        /// unchanged, and any exception is wrapped in a GaiaException.
        /// </summary>
        private static string GetConfigFilePath()
        {
            try
            {
                string path = AppDomain.CurrentDomain.BaseDirectory;
                DirectoryInfo folder = Directory.GetParent(path).Parent;

                if (folder != null)
                {
                    string folderPath = folder.FullName;
                    path = Path.Combine(folderPath, @"xml\SystemConfig.xml");
                }

                return path;
            }
            catch (Exception ex)
            {
                throw new GaiaException("Can not get the SystemConfig.xml path.", ex, GaiaError.POLICY_CONFIG_NOT_FOUND,
                    GaiaLevel.SERIOUS);
            }
        }

        private static string GetDefaultLanguage()
        {
            try
            {
                string configFilePath = GetConfigFilePath();
                XmlDocument doc = new XmlDocument();
                // With a null XmlResolver, the loader does not fetch external resources such as
                // DTDs.
                doc.XmlResolver = null;
                doc.Load(configFilePath);
                XmlNode defaultLanguageNode = doc.SelectSingleNode("/GaiaSystemConfig/Property[@name='DefaultLanguage']");
                if (defaultLanguageNode != null && defaultLanguageNode.Attributes != null &&
                              defaultLanguageNode.Attributes["value"] != null)
                {
                    return defaultLanguageNode.Attributes["value"].Value.Trim();
                }
                // Returned when the Property node or its value attribute is missing. The catch
                // returns the same value for any path, load or parse error.
                return "GUI.Lang.EN";
            }
            catch
            {
                return "GUI.Lang.EN";
            }
        }
    }
}
