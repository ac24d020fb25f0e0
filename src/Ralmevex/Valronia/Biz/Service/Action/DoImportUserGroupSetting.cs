/*
 * Remaps user group IDs from an import data set onto IDs of a synchronised data set, prunes import
 * records that no remap touched, and merges the import groups into the synchronised ones. The
 * constructor loads each data file into an XmlDocument and caches its records as node lists that
 * later methods edit in place. MergeID rewrites references to one import ID, including ones inside
 * markup held as text, to the synch ID plus an "_S" marker. DeleteS keeps only marked records and
 * strips the marker, so every wanted group must go through MergeID first. MergeData and Dosave
 * then merge and write the documents.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Ionic.Zip;
using System.Xml;
using Ralmevex.Valronia.Biz.Setting;
using Ralmevex.Valronia.Biz.Printer;
namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// Holds the import documents for user groups and for each data type that references them, plus
    /// the synchronised user group document; the override methods share this state through the
    /// fields below.
    /// </summary>
    public class DoImportUserGroupSetting : DoImport
    {
        /// <summary>
        /// One parsed document per data file: the seven xmlImport documents come from the import
        /// set and xmlsynchUserGroupSetting from the synch set. xmlImportLoginLog is null when no
        /// LoginLog file was supplied, and the later methods test for that.
        /// </summary>
        private XmlDocument xmlImportUserGroupSetting;
        private XmlDocument xmlsynchUserGroupSetting;
        private XmlDocument xmlImportActionInfo;
        private XmlDocument xmlImportPrinterSetting;
        private XmlDocument xmlImportPrinterGroupSetting;
        private XmlDocument xmlImportPrinterEventAlert;
        private XmlDocument xmlImportInformEntity;
        private XmlDocument xmlImportLoginLog;
        /// <summary>
        /// Record elements selected once in the constructor. DeleteS detaches nodes from the
        /// documents without reselecting these lists; MergeData reselects only the import user
        /// group list before using it.
        /// </summary>
        private XmlNodeList xmlImportUserGroupSettingNodeList;
        private XmlNodeList xmlsynchUserGroupSettingNodeList;
        private XmlNodeList xmlImportActionInfoNodeList;
        private XmlNodeList xmlImportPrinterSettingNodeList;
        private XmlNodeList xmlImportPrinterGroupSettingNodeList;
        private XmlNodeList xmlImportPrinterEventAlertNodeList;
        private XmlNodeList xmlImportInformEntityNodeList;
        private XmlNodeList xmlImportLoginLogNodeList;
        /// <summary>
        /// Picks each file by its name with "_X.xml" removed, e.g. a path ending in
        /// "PrinterSetting_X.xml" gives "PrinterSetting". List.Find returns the first match, or
        /// null when none matches; only the LoginLog lookup checks for null, so the other six files
        /// are expected to be in the lists.
        /// </summary>
        public DoImportUserGroupSetting(List<string> importFiles, List<string> synchFiles)
        {
            // import user load
            string UserGroupSettingPath = importFiles.Find(file => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "UserGroupSetting");
            this.xmlImportUserGroupSetting = new XmlDocument();
            // With no resolver, loading does not fetch external resources such as DTDs or external
            // entities referenced by the file.
            this.xmlImportUserGroupSetting.XmlResolver = null;
            this.xmlImportUserGroupSetting.Load(UserGroupSettingPath);
            xmlImportUserGroupSettingNodeList = xmlImportUserGroupSetting.SelectNodes("/UserGroupSetting/UserGroupSetting");

            // synch user load
            string synchUserGroupSettingPath = synchFiles.Find(file => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "UserGroupSetting");
            // The synch set supplies only the user group document; every other data type is taken
            // from the import set.
            this.xmlsynchUserGroupSetting = new XmlDocument();
            this.xmlsynchUserGroupSetting.XmlResolver = null;
            this.xmlsynchUserGroupSetting.Load(synchUserGroupSettingPath);
            xmlsynchUserGroupSettingNodeList = xmlsynchUserGroupSetting.SelectNodes("/UserGroupSetting/UserGroupSetting");
            // import action info load
            string ActionInfoPath = importFiles.Find(file => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "ActionInfo");
            this.xmlImportActionInfo = new XmlDocument();
            this.xmlImportActionInfo.XmlResolver = null;
            this.xmlImportActionInfo.Load(ActionInfoPath);
            xmlImportActionInfoNodeList = this.xmlImportActionInfo.SelectNodes("/ActionInfo/ActionInfo");

            // import printer setting load
            string PrinterSettingPath = importFiles.Find(file => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "PrinterSetting");
            this.xmlImportPrinterSetting = new XmlDocument();
            this.xmlImportPrinterSetting.XmlResolver = null;
            this.xmlImportPrinterSetting.Load(PrinterSettingPath);
            xmlImportPrinterSettingNodeList = xmlImportPrinterSetting.SelectNodes("/PrinterSetting/PrinterSetting");

            // import printer group setting load
            string PrinterGroupSettingPath = importFiles.Find(file => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "PrinterGroupSetting");
            this.xmlImportPrinterGroupSetting = new XmlDocument();
            this.xmlImportPrinterGroupSetting.XmlResolver = null;
            this.xmlImportPrinterGroupSetting.Load(PrinterGroupSettingPath);
            xmlImportPrinterGroupSettingNodeList = xmlImportPrinterGroupSetting.SelectNodes("/PrinterGroupSetting/PrinterGroupSetting");

            // import printer eventalert load
            string PrinterEventAlertPath = importFiles.Find(file => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "PrinterEventAlert");
            this.xmlImportPrinterEventAlert = new XmlDocument();
            this.xmlImportPrinterEventAlert.XmlResolver = null;
            this.xmlImportPrinterEventAlert.Load(PrinterEventAlertPath);
            xmlImportPrinterEventAlertNodeList = xmlImportPrinterEventAlert.SelectNodes("/PrinterEventAlert/PrinterEventAlert");

            // import informEntity load
            string InformEntityPath = importFiles.Find(file => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "InformEntity");
            this.xmlImportInformEntity = new XmlDocument();
            this.xmlImportInformEntity.XmlResolver = null;
            this.xmlImportInformEntity.Load(InformEntityPath);
            xmlImportInformEntityNodeList = xmlImportInformEntity.SelectNodes("/InformEntity/InformEntity");

            // login log load
            string LoginLogPath = importFiles.Find(file => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "LoginLog");
            this.xmlImportLoginLog = new XmlDocument();
            this.xmlImportLoginLog.XmlResolver = null;

            // LoginLog is optional: without it the document field is set back to null and its node
            // list stays unassigned, and DeleteS and Dosave test the document field before
            // touching either.
            if (LoginLogPath != null)
            {
                this.xmlImportLoginLog.Load(LoginLogPath);
                xmlImportLoginLogNodeList = xmlImportLoginLog.SelectNodes("/LoginLog/LoginLog");
            }
            else
            {
                this.xmlImportLoginLog = null;
            }
        }
        /// <summary>
        /// Rewrites each reference to importUserGroupId in the import documents to synchUserGroupId
        /// + "_S", the marker DeleteS later keeps and strips. Settings stored as markup inside a
        /// text node are edited with string Replace, matching each reference together with its
        /// surrounding tags, so for ID 5 the text "g.5&lt;/b:Value&gt;" matches but
        /// "g.55&lt;/b:Value&gt;" does not. The PrinterEventAlert loop also normalises alert
        /// message types on every call, whatever IDs are passed.
        /// </summary>
        public override void MergeID(string importUserGroupId, string synchUserGroupId)
        {
            foreach (XmlElement node in xmlImportUserGroupSettingNodeList)
            {
                // Exact equality, unlike the substring matches below; with import "7" and synch
                // "3" the key becomes "3_S".
                if (node.SelectSingleNode("SettingKey").InnerText == importUserGroupId)
                {
                    node.SelectSingleNode("SettingKey").InnerText = synchUserGroupId + "_S";
                }
            }
            // ExecuteClass holds serialized settings as text. The same reference can appear raw
            // ("<b:Key>") or entity-escaped ("&lt;MailAddress&gt;"), so each form needs its own
            // Replace.
            foreach (XmlElement node in xmlImportActionInfoNodeList)
            {
                // 更改配置文件中对用户组名的引用
                string temp = node.SelectSingleNode("ExecuteClass").InnerText;
               // Only these six action types are searched for group references; other ActionInfo
               // records stay as they are, and DeleteS leaves them untouched as well.
               if (
                   temp.Contains("DeviceInfoReport")
                    || temp.Contains("PrintPageReport")
                    || temp.Contains("PrinterLogon")
                    || temp.Contains("UserSendMailSchedulerAction")
                    || temp.Contains("MailAlert")
                    || temp.Contains("ResetUsageExpire"))
                {
                    // 更改SmtpMailAddress 
                    node.SelectSingleNode("ExecuteClass").InnerText = node.SelectSingleNode("ExecuteClass").InnerText.Replace("<b:Key>mail</b:Key><b:Value>g." + importUserGroupId + "</b:Value>", "<b:Key>mail</b:Key><b:Value>g." + synchUserGroupId + "_S</b:Value>");
                    // 更改查询条件
                    node.SelectSingleNode("ExecuteClass").InnerText = node.SelectSingleNode("ExecuteClass").InnerText.Replace("&lt;MailAddress&gt;g." + importUserGroupId + "&lt;/MailAddress&gt;", "&lt;MailAddress&gt;g." + synchUserGroupId + "_S&lt;/MailAddress&gt;");
                    // UserID is rewritten only when the text declares UserType group; without that
                    // entry a UserID equal to the group ID is left alone.
                    if (temp.Contains("<b:Key>UserType</b:Key><b:Value>group</b:Value>"))
                    {
                        node.SelectSingleNode("ExecuteClass").InnerText = node.SelectSingleNode("ExecuteClass").InnerText.Replace("<b:Key>UserID</b:Key><b:Value>" + importUserGroupId + "</b:Value>", "<b:Key>UserID</b:Key><b:Value>" + synchUserGroupId + "_S</b:Value>");
                    }
                }
            }
            // Raw and escaped userId forms are handled by if/else if, so when the raw form
            // matches, an escaped occurrence in the same text is not rewritten in this call.
            foreach (XmlElement node in xmlImportPrinterEventAlertNodeList)
            {
                if (node.SelectSingleNode("EventHandler").InnerText.Contains("<a:userId>g." + importUserGroupId + "</a:userId>"))
                {
                    node.SelectSingleNode("EventHandler").InnerText = node.SelectSingleNode("EventHandler").InnerText.Replace("<a:userId>g." + importUserGroupId + "</a:userId>", "<a:userId>g." + synchUserGroupId + "_S</a:userId>");
                }
                else if (node.SelectSingleNode("EventHandler").InnerText.Contains("&lt;a:userId&gt;g." + importUserGroupId + "&lt;/a:userId&gt;"))
                {
                    node.SelectSingleNode("EventHandler").InnerText = node.SelectSingleNode("EventHandler").InnerText.Replace("&lt;a:userId&gt;g." + importUserGroupId + "&lt;/a:userId&gt;", "&lt;a:userId&gt;g." + synchUserGroupId + "_S&lt;/a:userId&gt;");
                }

                #region 处理消息类型
                {
                    // Adds JobCanceledError next to each JobCanceled entry unless it is already
                    // present, once for the escaped form and once for the raw form; the Contains
                    // check keeps repeated calls from adding it twice. Example:
                    // "<b:string>JobCanceled</b:string>" becomes
                    // "<b:string>JobCanceled</b:string><b:string>JobCanceledError</b:string>".
                    string type2 = "&lt;b:string&gt;JobCanceled&lt;/b:string&gt;";
                    string type3 = "&lt;b:string&gt;JobCanceledError&lt;/b:string&gt;";
                    if (node.SelectSingleNode("EventHandler").InnerText.Contains(type2) && !node.SelectSingleNode("EventHandler").InnerText.Contains(type3))
                    {
                        node.SelectSingleNode("EventHandler").InnerText = node.SelectSingleNode("EventHandler").InnerText.Replace(type2, type2 + type3);
                    }
                }
                {
                    string type2 = "<b:string>JobCanceled</b:string>";
                    string type3 = "<b:string>JobCanceledError</b:string>";
                    if (node.SelectSingleNode("EventHandler").InnerText.Contains(type2) && !node.SelectSingleNode("EventHandler").InnerText.Contains(type3))
                    {
                        node.SelectSingleNode("EventHandler").InnerText = node.SelectSingleNode("EventHandler").InnerText.Replace(type2, type2 + type3);
                    }
                }
                {
                    string type2 = "<b:string>ServiceCall</b:string>";
                    string type3 = "<b:string>ServiceCallError</b:string>";
                    // ServiceCallError, OtherError and TimeoutError entries are folded back to
                    // their base names; these three steps and the JobCanceledWarning step below
                    // act on the raw form only.
                    if (node.SelectSingleNode("EventHandler").InnerText.Contains(type3))
                    {
                        node.SelectSingleNode("EventHandler").InnerText = node.SelectSingleNode("EventHandler").InnerText.Replace(type3, type2);
                    }
                }
                {
                    string type2 = "<b:string>Other</b:string>";
                    string type3 = "<b:string>OtherError</b:string>";
                    if (node.SelectSingleNode("EventHandler").InnerText.Contains(type3))
                    {
                        node.SelectSingleNode("EventHandler").InnerText = node.SelectSingleNode("EventHandler").InnerText.Replace(type3, type2);
                    }
                }
                {
                    string type2 = "<b:string>Timeout</b:string>";
                    string type3 = "<b:string>TimeoutError</b:string>";
                    if (node.SelectSingleNode("EventHandler").InnerText.Contains(type3))
                    {
                        node.SelectSingleNode("EventHandler").InnerText = node.SelectSingleNode("EventHandler").InnerText.Replace(type3, type2);
                    }
                }
                {
                    // Runs after the JobCanceledError insertion, so a JobCanceledWarning turned
                    // into JobCanceled here gets no JobCanceledError until the next MergeID call.
                    string type0 = "<b:string>JobCanceled</b:string>";
                    string type1 = "<b:string>JobCanceledWarning</b:string>";
                    if (node.SelectSingleNode("EventHandler").InnerText.Contains(type1))
                    {
                        node.SelectSingleNode("EventHandler").InnerText = node.SelectSingleNode("EventHandler").InnerText.Replace(type1, type0);
                    }
                }
                #endregion 处理消息类型
            }
            // The usergroups field holds markup as text; only the exact form <usergroup id="ID">
            // is matched, so an opening tag with further attributes after id keeps the old ID.
            foreach (XmlElement node in xmlImportPrinterSettingNodeList)
            {
                if (node.SelectSingleNode("usergroups").InnerText.Contains("<usergroup id=\"" + importUserGroupId + "\">"))
                {
                    node.SelectSingleNode("usergroups").InnerText = node.SelectSingleNode("usergroups").InnerText.Replace("<usergroup id=\"" + importUserGroupId + "\">", "<usergroup id=\"" + synchUserGroupId + "_S\">");
                }
            }
            // Same rewrite as for single printers, applied to printer group records.
            foreach (XmlElement node in xmlImportPrinterGroupSettingNodeList)
            {
                if (node.SelectSingleNode("usergroups").InnerText.Contains("<usergroup id=\"" + importUserGroupId + "\">"))
                {
                    node.SelectSingleNode("usergroups").InnerText = node.SelectSingleNode("usergroups").InnerText.Replace("<usergroup id=\"" + importUserGroupId + "\">", "<usergroup id=\"" + synchUserGroupId + "_S\">");
                }
            }
            foreach (XmlElement node in xmlImportInformEntityNodeList)
            {
                // The pattern requires only further group IDs and then "</_groups>" after the ID,
                // so an ID at any position in the group list matches.
                string groupPattern = "<a:int>" + Regex.Escape(importUserGroupId) + "</a:int>(?=(?:<a:int>[^<]*</a:int>)*</_groups>)";
                // Example: with import ID 3 and synch ID 12,
                // "<a:int>3</a:int><a:int>7</a:int></_groups>" becomes
                // "<a:int>12_S</a:int><a:int>7</a:int></_groups>"; an <a:int>3</a:int> followed by
                // any other element before </_groups> does not match.
                if (Regex.IsMatch(node.SelectSingleNode("InformEntity").InnerText, groupPattern))
                {
                    // The import ID is escaped for the pattern, while the synch ID is returned
                    // literally by the match evaluator, so a "$" in it is not read as a
                    // substitution.
                    node.SelectSingleNode("InformEntity").InnerText = Regex.Replace(node.SelectSingleNode("InformEntity").InnerText, groupPattern, m => "<a:int>" + synchUserGroupId + "_S</a:int>");
                }
            }
        }
        /// <summary>
        /// Has no body, so nothing is removed here for user group imports.
        /// </summary>
        public override void DeleteWithoutS()
        {
        }
        /// <summary>
        /// Keeps only import records that MergeID marked with "_S", removing the marker, and
        /// detaches other records from their document. Printer and printer group records are not
        /// removed; only their embedded user and group lists are pruned. Loops that detach records
        /// iterate a ToList copy because a SelectNodes result is not guaranteed to stay valid once
        /// the document changes.
        /// </summary>
        public override void DeleteS()
        {
            foreach (XmlElement node in xmlImportUserGroupSettingNodeList.Cast<XmlElement>().ToList())
            {
                if (node.SelectSingleNode("SettingKey").InnerText.Contains("_S"))
                {
                    // Replace removes every "_S" in the key, not only the trailing marker, so
                    // "12_S" becomes "12".
                    node.SelectSingleNode("SettingKey").InnerText = node.SelectSingleNode("SettingKey").InnerText.Replace("_S", string.Empty);
                }
                else
                {
                    node.ParentNode.RemoveChild(node);
                }
            }


            // 删除告警里对应的被删除id
            foreach (XmlElement node in xmlImportActionInfoNodeList.Cast<XmlElement>().ToList())
            {
                string temp = node.SelectSingleNode("ExecuteClass").InnerText;
                if (
                  temp.Contains("DeviceInfoReport")
                   || temp.Contains("PrintPageReport")
                    )
                {
                    // Report actions are kept only when both the raw "_S</b:" marker and the
                    // escaped MailAddress marker are present; with just one of them the record is
                    // removed.
                    if (node.SelectSingleNode("ExecuteClass").InnerText.Contains("_S</b:")
                    && node.SelectSingleNode("ExecuteClass").InnerText.Contains("_S&lt;/MailAddress&gt;")
                        )
                    {
                        // The "_S</b:" pattern strips the marker before any closing b: tag, which
                        // covers both the mail Value and the UserID Value set in MergeID.
                        node.SelectSingleNode("ExecuteClass").InnerText = node.SelectSingleNode("ExecuteClass").InnerText.Replace("_S</b:", "</b:");
                        node.SelectSingleNode("ExecuteClass").InnerText = node.SelectSingleNode("ExecuteClass").InnerText.Replace("_S&lt;/MailAddress&gt;", "&lt;/MailAddress&gt;");
                    }
                    else
                    {
                        node.ParentNode.RemoveChild(node);
                    }
                }

                // This is an else branch. An ExecuteClass naming both a report and one of
                // these types goes through the report check only.
                else if (
                          temp.Contains("PrinterLogon")
                           || temp.Contains("UserSendMailSchedulerAction")
                           || temp.Contains("MailAlert")
                           || temp.Contains("ResetUsageExpire"))
                {
                    // Here either marker is enough to keep the record; both Replace calls still
                    // run, and each does nothing when its form is absent.
                    if (node.SelectSingleNode("ExecuteClass").InnerText.Contains("_S</b:")
                    || node.SelectSingleNode("ExecuteClass").InnerText.Contains("_S&lt;/MailAddress&gt;")
                        )
                    {
                        node.SelectSingleNode("ExecuteClass").InnerText = node.SelectSingleNode("ExecuteClass").InnerText.Replace("_S</b:", "</b:");
                        node.SelectSingleNode("ExecuteClass").InnerText = node.SelectSingleNode("ExecuteClass").InnerText.Replace("_S&lt;/MailAddress&gt;", "&lt;/MailAddress&gt;");
                    }
                    else
                    {
                        node.ParentNode.RemoveChild(node);
                    }
                }
            }
            // 删除告警里对应的被删除id
            foreach (XmlElement node in xmlImportPrinterEventAlertNodeList.Cast<XmlElement>().ToList())
            {
                // This checks both the raw "</a:userId>" form and the escaped form.
                if (node.SelectSingleNode("EventHandler").InnerText.Contains("_S</a:userId>")
                    || node.SelectSingleNode("EventHandler").InnerText.Contains("_S&lt;/a:userId&gt;"))
                {
                    // Both forms are stripped whichever one matched.
                    node.SelectSingleNode("EventHandler").InnerText = node.SelectSingleNode("EventHandler").InnerText.Replace("_S</a:userId>", "</a:userId>");
                    node.SelectSingleNode("EventHandler").InnerText = node.SelectSingleNode("EventHandler").InnerText.Replace("_S&lt;/a:userId&gt;", "&lt;/a:userId&gt;");
                }
                else
                {
                    node.ParentNode.RemoveChild(node);
                }
            }
            // 判断若设备属于此被删除的用户状况删除
            // 如果设备属于此删除的用户组，只维护用户组信息，不维护用户信息 
            // 如果设备维护的只是此删除的用户 删除节点 
            // 若同时维护多个用户组 只维护不存在的用户组 保留其中的用户 
            try
            {
                // One try wraps the whole loop, so an exception on any record, such as one without
                // a users element, text that is not well-formed XML, or a user without an id
                // attribute, ends the pass over the remaining printers with no report, while
                // changes already made are kept.
                foreach (XmlElement node in this.xmlImportPrinterSettingNodeList)
                {
                    XmlNode UserNode = node.SelectSingleNode("users");
                    XmlDocument UserXmlDoc = new XmlDocument();
                    UserXmlDoc.XmlResolver = null;
                    // Empty text skips parsing; otherwise the text must be a single well-formed
                    // <users> document.
                    if (!string.IsNullOrEmpty(UserNode.InnerText))
                    {
                        UserXmlDoc.LoadXml(UserNode.InnerText);
                        XmlNodeList users = UserXmlDoc.SelectNodes("/users/user");
                        if (users.Count > 0)
                        {
                            foreach (XmlNode user in users.Cast<XmlNode>().ToList())
                            {
                                string UserId = user.Attributes["id"].Value;
                                if (UserId.Contains("_S"))
                                {
                                    user.Attributes["id"].Value = UserId.Replace("_S", "");
                                }
                                else
                                {
                                    // Users with id "0" are kept unchanged even without a marker;
                                    // any other unmarked user is removed.
                                    if (user.Attributes["id"].Value != "0")
                                    {
                                        user.ParentNode.RemoveChild(user);
                                    }
                                }
                            }
                        }
                        // Assigning InnerText stores the rebuilt markup as escaped text again,
                        // matching how it was read, so Save writes it in the same text form.
                        UserNode.InnerText = UserXmlDoc.InnerXml.ToString();
                    }
                    XmlNode UserGroupNode = node.SelectSingleNode("usergroups");
                    XmlDocument UserGroupXmlDoc = new XmlDocument();
                    UserGroupXmlDoc.XmlResolver = null;
                    if (!string.IsNullOrEmpty(UserGroupNode.InnerText))
                    {
                        UserGroupXmlDoc.LoadXml(UserGroupNode.InnerText);
                        XmlNodeList userGroups = UserGroupXmlDoc.SelectNodes("/usergroups/usergroup");
                        if (userGroups.Count > 0)
                        {
                            foreach (XmlNode userGroup in userGroups.Cast<XmlNode>().ToList())
                            {
                                string UserGroupId = userGroup.Attributes["id"].Value;
                                if (UserGroupId.Contains("_S"))
                                {
                                    userGroup.Attributes["id"].Value = UserGroupId.Replace("_S", "");
                                }
                                else
                                {
                                    // Unlike users, groups have no "0" exemption: every unmarked
                                    // group is removed, and a printer left without groups keeps
                                    // its record with an empty list.
                                    userGroup.ParentNode.RemoveChild(userGroup);
                                }
                            }
                        }
                        UserGroupNode.InnerText = UserGroupXmlDoc.InnerXml.ToString();
                    }
                }
            }
            catch (Exception)
            {
            }
            try
            {
                // Same pruning as for single printers, applied to printer group records, with its
                // own try so a failure here does not undo or stop the printer pass above.
                foreach (XmlElement node in this.xmlImportPrinterGroupSettingNodeList)
                {
                    XmlNode UserNode = node.SelectSingleNode("users");
                    XmlDocument UserXmlDoc = new XmlDocument();
                    UserXmlDoc.XmlResolver = null;
                    if (!string.IsNullOrEmpty(UserNode.InnerText))
                    {
                        UserXmlDoc.LoadXml(UserNode.InnerText);
                        XmlNodeList users = UserXmlDoc.SelectNodes("/users/user");
                        if (users.Count > 0)
                        {
                            foreach (XmlNode user in users.Cast<XmlNode>().ToList())
                            {
                                string UserId = user.Attributes["id"].Value;
                                if (UserId.Contains("_S"))
                                {
                                    user.Attributes["id"].Value = UserId.Replace("_S", "");
                                }
                                else
                                {
                                    if (user.Attributes["id"].Value != "0")
                                    {
                                        user.ParentNode.RemoveChild(user);
                                    }
                                }
                            }
                        }
                        UserNode.InnerText = UserXmlDoc.InnerXml.ToString();
                    }
                    XmlNode UserGroupNode = node.SelectSingleNode("usergroups");
                    XmlDocument UserGroupXmlDoc = new XmlDocument();
                    UserGroupXmlDoc.XmlResolver = null;
                    if (!string.IsNullOrEmpty(UserGroupNode.InnerText))
                    {
                        UserGroupXmlDoc.LoadXml(UserGroupNode.InnerText);
                        XmlNodeList userGroups = UserGroupXmlDoc.SelectNodes("/usergroups/usergroup");
                        if (userGroups.Count > 0)
                        {
                            foreach (XmlNode userGroup in userGroups.Cast<XmlNode>().ToList())
                            {
                                string UserGroupId = userGroup.Attributes["id"].Value;
                                if (UserGroupId.Contains("_S"))
                                {
                                    userGroup.Attributes["id"].Value = UserGroupId.Replace("_S", "");
                                }
                                else
                                {
                                    userGroup.ParentNode.RemoveChild(userGroup);
                                }
                            }
                        }
                        UserGroupNode.InnerText = UserGroupXmlDoc.InnerXml.ToString();
                    }
                }
            }
            catch (Exception)
            {
            }
            // 判断登陆日志是否有此用户系统登陆信息的查询
            if (xmlImportLoginLog != null)
            {
                // Runs only when a LoginLog file was loaded; entries whose UserID carries the
                // marker are kept and stripped, the others removed.
                foreach (XmlElement node in xmlImportLoginLogNodeList.Cast<XmlElement>().ToList())
                {
                    if (node.SelectSingleNode("UserID").InnerText.Contains("_S"))
                    {
                        node.SelectSingleNode("UserID").InnerText = node.SelectSingleNode("UserID").InnerText.Replace("_S", string.Empty);
                    }
                    else
                    {
                        node.ParentNode.RemoveChild(node);
                    }
                }
            }
            // 判断设备信息里的告警信息里，是否有相关告警 若存在此用户组的设置，则EntityID删除对应group id  若只关联了被删除的用户组 则将该节点直接删除
            foreach (XmlElement node in xmlImportInformEntityNodeList.Cast<XmlElement>().ToList())
            {
                // A record is kept if at least one group ID carries the marker; its other,
                // unmarked group IDs stay in the list, and only the markers are stripped.
                if (node.SelectSingleNode("InformEntity").InnerText.Contains("_S</a:int>"))
                {
                    node.SelectSingleNode("InformEntity").InnerText = node.SelectSingleNode("InformEntity").InnerText.Replace("_S</a:int>", "</a:int>");
                }
                else
                {
                    node.ParentNode.RemoveChild(node);
                }
            }
        }
        /// <summary>
        /// Merges import user groups into the synch document, matching records by SettingKey as it
        /// stands at call time; after DeleteS a group remapped to "12_S" has key "12" and so
        /// matches synch group "12".
        /// </summary>
        public override void MergeData(string temp)
        {
            // Reselected because DeleteS may have detached records since the constructor built the
            // list.
            this.xmlImportUserGroupSettingNodeList = xmlImportUserGroupSetting.SelectNodes("/UserGroupSetting/UserGroupSetting");
            foreach (XmlElement importUser in xmlImportUserGroupSettingNodeList)
            {
                bool isUpdate = false;
                string importUserId = string.Empty;
                var importUserSettingKey = importUser.SelectSingleNode("SettingKey");
                // A record without SettingKey gets the empty ID and so matches the first synch
                // record that also lacks one.
                if (importUserSettingKey != null)
                    importUserId = importUserSettingKey.InnerText;
                foreach (XmlElement synchUserNode in xmlsynchUserGroupSettingNodeList)
                {
                    string synchUserId = string.Empty;
                    var synchUserIdNode = synchUserNode.SelectSingleNode("SettingKey");
                    if (synchUserIdNode != null)
                        synchUserId = synchUserIdNode.InnerText;
                    if (synchUserId == importUserId)
                    {
                        // Overwrites only the synch child elements that also exist in the import
                        // record, matched by element name; import children absent from the synch
                        // record are not added, and the first matching synch record ends the
                        // search.
                        foreach (XmlNode synchUserChildNode in synchUserNode.ChildNodes)
                        {
                            var importUserChildNode = importUser.SelectSingleNode(synchUserChildNode.Name);
                            if (importUserChildNode != null)
                                synchUserChildNode.InnerText = importUserChildNode.InnerText;
                        }
                        isUpdate = true;
                        break;
                    }
                }
                // not exist append 
                XmlNode create = null;
                // match userID 
                string userID = string.Empty;
                try
                {
                    if (!isUpdate)
                    {
                        
                        // No match: ImportNode on the import's own document gives a deep copy,
                        // whose inner markup becomes the content of a new UserGroupSetting element
                        // owned by the synch document, so attributes on the import element itself
                        // are not carried over.
                        create = this.xmlImportUserGroupSetting.ImportNode(importUser, true);
                        var xmlUserSetting = xmlsynchUserGroupSetting.CreateElement("UserGroupSetting");
                        xmlUserSetting.InnerXml = create.InnerXml;
                        // LastChild of the document serves as the container, which is the root
                        // element when nothing follows it; new groups go after all existing ones.
                        xmlsynchUserGroupSetting.LastChild.AppendChild(xmlUserSetting);

                    }
                }
                catch (Exception exc)
                {
                    // Failures are logged with the exception text and the loop continues with the
                    // next import record.
                    userID = exc.ToString();
                    PrinterGroup.task_log(string.Format("Not Import importUserInfoNode UserID==>{0}<==.", userID));
                }
            }
        }
        /// <summary>
        /// Writes documents under their "_X.xml" names. A path containing "Synch" saves only the
        /// merged synch groups, redirected by replacing every "Synch" with "Merge": "work/Synch"
        /// gives "work/Merge/UserGroupSetting_X.xml". Otherwise a path containing "Import"
        /// overwrites all import documents; any other path saves nothing.
        /// </summary>
        public override void Dosave(string path)
        {
            if (path.Contains("Synch"))
            {
                this.xmlsynchUserGroupSetting.Save(System.IO.Path.Combine(path.Replace("Synch","Merge"), "UserGroupSetting_X.xml"));
            }
            else if (path.Contains("Import"))
            {
                this.xmlImportUserGroupSetting.Save(System.IO.Path.Combine(path, "UserGroupSetting_X.xml"));
                this.xmlImportActionInfo.Save(System.IO.Path.Combine(path, "ActionInfo_X.xml"));
                this.xmlImportPrinterSetting.Save(System.IO.Path.Combine(path, "PrinterSetting_X.xml"));
                this.xmlImportPrinterGroupSetting.Save(System.IO.Path.Combine(path, "PrinterGroupSetting_X.xml"));
                this.xmlImportPrinterEventAlert.Save(System.IO.Path.Combine(path, "PrinterEventAlert_X.xml"));
                this.xmlImportInformEntity.Save(System.IO.Path.Combine(path, "InformEntity_X.xml"));
                // LoginLog is written only if it was loaded, so no file is created for it
                // otherwise.
                if (xmlImportLoginLog != null)
                {
                    this.xmlImportLoginLog.Save(System.IO.Path.Combine(path, "LoginLog_X.xml"));
                }
            }
        }
    }
}
