/*
 * Merges user settings and login accounts from one set of exported XML tables, the import set,
 * into a second set, the synch set. The constructor loads each table from a file whose name, minus
 * "_X.xml", is the table name. MergeID rewrites one user ID to the synch ID plus an "_S" marker
 * across every import table that can refer to a user. DeleteS then keeps only the marked
 * UserSetting and LoginAccountInfo entries and strips the marker. MergeData copies imported values
 * onto matching synch records and appends unmatched login accounts with new account IDs. Every
 * method edits the XmlDocument fields in place, so nothing reaches disk until Dosave writes one of
 * the two sets.
 */
using Ralmevex.Valronia.Biz.Printer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class DoImportUSettingLAccount : DoImport
    {
        /// <summary>
        /// Import documents are edited in place by MergeID and DeleteS, and are the source of
        /// values in MergeData.
        /// </summary>
        private XmlDocument xmlImportUserSetting;

        /// <summary>
        /// Synch documents receive imported values in MergeData and are written to a "Merge" folder
        /// by Dosave.
        /// </summary>
        private XmlDocument xmlsynchUserSetting;

        private XmlDocument xmlImportLoginAccountInfo;

        private XmlDocument xmlsynchLoginAccountInfo;

        private XmlDocument xmlImportActionInfo;

        private XmlDocument xmlImportPrinterKakinLog;

        private XmlDocument xmlImportPrinterSetting;

        private XmlDocument xmlImportPrinterGroupSetting;

        private XmlDocument xmlImportPrinterEventAlert;

        private XmlDocument xmlImportInformEntity;

        private XmlDocument xmlImportLoginLog;

        private XmlDocument xmlImportSystemSetting;

        /// <summary>
        /// Node lists are selected once in the constructor from the documents above; MergeData
        /// re-selects the UserSetting and LoginAccountInfo import lists before it uses them.
        /// </summary>
        private XmlNodeList xmlImportUserSettingNodeList;

        private XmlNodeList xmlsynchUserSettingNodeList;

        private XmlNodeList xmlImportLoginAccountInfoNodeList;

        private XmlNodeList xmlsynchLoginAccountInfoNodeList;

        private XmlNodeList xmlImportActionInfoNodeList;

        private XmlNodeList xmlImportPrinterKakinLogNodeList;

        private XmlNodeList xmlImportPrinterSettingNodeList;

        private XmlNodeList xmlImportPrinterGroupSettingNodeList;

        private XmlNodeList xmlImportPrinterEventAlertNodeList;

        private XmlNodeList xmlImportInformEntityNodeList;

        private XmlNodeList xmlImportLoginLogNodeList;

        private XmlNodeList xmlImportSystemSettingNodeList;

        /// <summary>
        /// Holds the SettingValue of the import SystemSetting entry whose key is "DBversion"; it
        /// stays null until MergeData finds that entry.
        /// </summary>
        private string verImportDBVersion;

        /// <summary>
        /// Set only by MergeData, and only when a "DBversion" entry exists; it is false before
        /// MergeData runs.
        /// </summary>
        private bool isDBVersion;

        public string GetImportDBVersion()
        {
            return this.verImportDBVersion;
        }

        public bool FindDBVersion()
        {
            return this.isDBVersion;
        }

        public DoImportUSettingLAccount(List<string> importFiles, List<string> synchFiles) : base()
        {
            // Each lookup strips "_X.xml" from the bare file name, so
            // "C:\data\SystemSetting_X.xml" matches "SystemSetting"; Find returns the first match
            // in list order. Only the LoginLog lookup below is checked for a missing file, so each
            // of the other tables is loaded straight from the file that was found.
            string xmlImportSystemSettingFile = importFiles.Find(file => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "SystemSetting");
            this.xmlImportSystemSetting = new XmlDocument();
            this.xmlImportSystemSetting.Load(xmlImportSystemSettingFile);
            this.xmlImportSystemSettingNodeList = this.xmlImportSystemSetting.SelectNodes("/SystemSetting/SystemSetting");
            string xmlImportUserSettingFile = importFiles.Find(file => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "UserSetting");
            this.xmlImportUserSetting = new XmlDocument();
            this.xmlImportUserSetting.Load(xmlImportUserSettingFile);
            this.xmlImportUserSettingNodeList = this.xmlImportUserSetting.SelectNodes("/UserSetting/UserSetting");
            // UserSetting and LoginAccountInfo are the only tables loaded from both lists, since
            // they are the only ones merged into the synch set.
            string xmlsynchUserSettingFile = synchFiles.Find(file => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "UserSetting");
            this.xmlsynchUserSetting = new XmlDocument();
            this.xmlsynchUserSetting.Load(xmlsynchUserSettingFile);
            this.xmlsynchUserSettingNodeList = this.xmlsynchUserSetting.SelectNodes("/UserSetting/UserSetting");
            string xmlImportLoginAccountInfoFile = importFiles.Find(file => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "LoginAccountInfo");
            this.xmlImportLoginAccountInfo = new XmlDocument();
            this.xmlImportLoginAccountInfo.Load(xmlImportLoginAccountInfoFile);
            this.xmlImportLoginAccountInfoNodeList = this.xmlImportLoginAccountInfo.SelectNodes("/LoginAccountInfo/LoginAccountInfo");
            string xmlsynchLoginAccountInfoFile = synchFiles.Find(file => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "LoginAccountInfo");
            this.xmlsynchLoginAccountInfo = new XmlDocument();
            this.xmlsynchLoginAccountInfo.Load(xmlsynchLoginAccountInfoFile);
            this.xmlsynchLoginAccountInfoNodeList = this.xmlsynchLoginAccountInfo.SelectNodes("/LoginAccountInfo/LoginAccountInfo");
            string xmlImportActionInfoFile = importFiles.Find(file => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "ActionInfo");
            this.xmlImportActionInfo = new XmlDocument();
            this.xmlImportActionInfo.Load(xmlImportActionInfoFile);
            this.xmlImportActionInfoNodeList = this.xmlImportActionInfo.SelectNodes("/ActionInfo/ActionInfo");
            string xmlImportPrinterSettingFile = importFiles.Find(file => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "PrinterSetting");
            this.xmlImportPrinterSetting = new XmlDocument();
            this.xmlImportPrinterSetting.Load(xmlImportPrinterSettingFile);
            this.xmlImportPrinterSettingNodeList = this.xmlImportPrinterSetting.SelectNodes("/PrinterSetting/PrinterSetting");
            string xmlImportPrinterGroupSettingFile = importFiles.Find(file => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "PrinterGroupSetting");
            this.xmlImportPrinterGroupSetting = new XmlDocument();
            this.xmlImportPrinterGroupSetting.Load(xmlImportPrinterGroupSettingFile);
            this.xmlImportPrinterGroupSettingNodeList = this.xmlImportPrinterGroupSetting.SelectNodes("/PrinterGroupSetting/PrinterGroupSetting");
            string xmlImportPrinterEventAlertFile = importFiles.Find(file => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "PrinterEventAlert");
            this.xmlImportPrinterEventAlert = new XmlDocument();
            this.xmlImportPrinterEventAlert.Load(xmlImportPrinterEventAlertFile);
            this.xmlImportPrinterEventAlertNodeList = this.xmlImportPrinterEventAlert.SelectNodes("/PrinterEventAlert/PrinterEventAlert");
            string xmlImportInformEntityFile = importFiles.Find(file => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "InformEntity");
            this.xmlImportInformEntity = new XmlDocument();
            this.xmlImportInformEntity.Load(xmlImportInformEntityFile);
            this.xmlImportInformEntityNodeList = this.xmlImportInformEntity.SelectNodes("/InformEntity/InformEntity");
            string xmlImportLoginLogFile = importFiles.Find(file => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "LoginLog");
            this.xmlImportLoginLog = new XmlDocument();
            // LoginLog is optional: when no file matches, the document field is set to null, and
            // MergeID and Dosave test that field before they touch the log. The early return skips
            // that assignment when the file is found.
            if (xmlImportLoginLogFile != null)
            {
                this.xmlImportLoginLog.Load(xmlImportLoginLogFile);
                this.xmlImportLoginLogNodeList = this.xmlImportLoginLog.SelectNodes("/LoginLog/LoginLog");
                return;
            }
            this.xmlImportLoginLog = null;
        }

        /// <summary>
        /// Tags each reference to importUserId with synchUserId + "_S". For example, importUserId
        /// "7" and synchUserId "12" turn a SettingKey of "7" into "12_S", which DeleteS later turns
        /// into "12" while dropping untagged entries. Plain fields are compared whole, while fields
        /// that hold serialized data are changed by replacing exact text fragments.
        /// </summary>
        public override void MergeID(string importUserId, string synchUserId)
        {
            foreach (XmlElement item in this.xmlImportUserSettingNodeList)
            {
                if (item.SelectSingleNode("SettingKey").InnerText == importUserId)
                {
                    item.SelectSingleNode("SettingKey").InnerText = synchUserId + "_S";
                }
            }
            foreach (XmlElement xmlElement in this.xmlImportLoginAccountInfoNodeList)
            {
                if (xmlElement.SelectSingleNode("UserId").InnerText == importUserId)
                {
                    xmlElement.SelectSingleNode("UserId").InnerText = synchUserId + "_S";
                }
            }
            // Only actions whose ExecuteClass text names one of these six classes are rewritten.
            // The text holds serialized key/value pairs, so the user ID is swapped inside the
            // "user" value (bare or wrapped in b:string), inside the "mail" value and inside an
            // escaped MailAddress element.
            foreach (XmlElement xmlElement in this.xmlImportActionInfoNodeList)
            {
                string xmlElemExecute = xmlElement.SelectSingleNode("ExecuteClass").InnerText;
                if (xmlElemExecute.Contains("DeviceInfoReport") || xmlElemExecute.Contains("PrintPageReport") || xmlElemExecute.Contains("PrinterLogon") || xmlElemExecute.Contains("UserSendMailSchedulerAction") || xmlElemExecute.Contains("MailAlert") || xmlElemExecute.Contains("ResetUsageExpire"))
                {
                    xmlElement.SelectSingleNode("ExecuteClass").InnerText = xmlElement.SelectSingleNode("ExecuteClass").InnerText.Replace("<b:Key>user</b:Key><b:Value>" + importUserId + "</b:Value>", "<b:Key>user</b:Key><b:Value>" + synchUserId + "_S</b:Value>");
                    xmlElement.SelectSingleNode("ExecuteClass").InnerText = xmlElement.SelectSingleNode("ExecuteClass").InnerText.Replace("<b:Key>user</b:Key><b:Value><b:string>" + importUserId + "</b:string></b:Value>", "<b:Key>user</b:Key><b:Value><b:string>" + synchUserId + "_S</b:string></b:Value>");
                    xmlElement.SelectSingleNode("ExecuteClass").InnerText = xmlElement.SelectSingleNode("ExecuteClass").InnerText.Replace("<b:Key>mail</b:Key><b:Value>" + importUserId + "</b:Value>", "<b:Key>mail</b:Key><b:Value>" + synchUserId + "_S</b:Value>");
                    xmlElement.SelectSingleNode("ExecuteClass").InnerText = xmlElement.SelectSingleNode("ExecuteClass").InnerText.Replace("&lt;MailAddress&gt;" + importUserId + "&lt;/MailAddress&gt;", "&lt;MailAddress&gt;" + synchUserId + "_S&lt;/MailAddress&gt;");
                    // The test reads xmlElemExecute, the text captured before the replacements
                    // above, so the UserID pair is rewritten only when the action's UserType value
                    // is "user".
                    if (xmlElemExecute.Contains("<b:Key>UserType</b:Key><b:Value>user</b:Value>"))
                    {
                        xmlElement.SelectSingleNode("ExecuteClass").InnerText = xmlElement.SelectSingleNode("ExecuteClass").InnerText.Replace("<b:Key>UserID</b:Key><b:Value>" + importUserId + "</b:Value>", "<b:Key>UserID</b:Key><b:Value>" + synchUserId + "_S</b:Value>");
                    }
                }
            }
            // The plain form is tried first; the escaped form is checked only when the plain form
            // is absent, so a handler holding both forms has only the plain one rewritten.
            foreach (XmlElement item in this.xmlImportPrinterEventAlertNodeList)
            {
                if (item.SelectSingleNode("EventHandler").InnerText.Contains("<a:userId>" + importUserId + "</a:userId>"))
                {
                    item.SelectSingleNode("EventHandler").InnerText = item.SelectSingleNode("EventHandler").InnerText.Replace("<a:userId>" + importUserId + "</a:userId>", "<a:userId>" + synchUserId + "_S</a:userId>");
                }
                else if (item.SelectSingleNode("EventHandler").InnerText.Contains("&lt;a:userId&gt;" + importUserId + "&lt;/a:userId&gt;"))
                {
                    // This replacement matches the same escaped form as the Contains check above.
                    item.SelectSingleNode("EventHandler").InnerText = item.SelectSingleNode("EventHandler").InnerText.Replace("&lt;a:userId&gt;" + importUserId + "&lt;/a:userId&gt;", "&lt;a:userId&gt;" + synchUserId + "_S&lt;/a:userId&gt;");
                }
            }
            // Matches only the exact opening tag with a double-quoted id, so id "7" does not match
            // an id of "17".
            foreach (XmlElement item in this.xmlImportPrinterSettingNodeList)
            {
                if (item.SelectSingleNode("users").InnerText.Contains("<user id=\"" + importUserId + "\">"))
                {
                    item.SelectSingleNode("users").InnerText = item.SelectSingleNode("users").InnerText.Replace("<user id=\"" + importUserId + "\">", "<user id=\"" + synchUserId + "_S\">");
                }
            }
            foreach (XmlElement item in this.xmlImportPrinterGroupSettingNodeList)
            {
                if (item.SelectSingleNode("users").InnerText.Contains("<user id=\"" + importUserId + "\">"))
                {
                    item.SelectSingleNode("users").InnerText = item.SelectSingleNode("users").InnerText.Replace("<user id=\"" + importUserId + "\">", "<user id=\"" + synchUserId + "_S\">");
                }
            }
            // xmlImportLoginLogNodeList is assigned only when the LoginLog file was loaded, so the
            // null check on the document also guards the list.
            if (this.xmlImportLoginLog != null)
            {
                foreach (XmlElement xmlElement in this.xmlImportLoginLogNodeList)
                {
                    if (xmlElement.SelectSingleNode("UserID").InnerText == importUserId)
                    {
                        xmlElement.SelectSingleNode("UserID").InnerText = synchUserId + "_S";
                    }
                }
            }
            foreach (XmlElement xmlElement in this.xmlImportInformEntityNodeList)
            {
                // Every a:int holding the ID inside the _users list is matched, wherever it
                // stands in that list.
                if (xmlElement.SelectSingleNode("InformEntity").InnerText.Contains("<a:int>" + importUserId + "</a:int>"))
                {
                    // The lazy pattern with Singleline matches each _users block separately, even
                    // across line breaks, and "[ >]" admits an opening tag with attributes. a:int
                    // values outside those blocks are left alone, so a match found by the
                    // whole-text Contains check that lies outside _users changes nothing.
                    xmlElement.SelectSingleNode("InformEntity").InnerText = Regex.Replace(xmlElement.SelectSingleNode("InformEntity").InnerText, "<_users[ >].*?</_users>", m => m.Value.Replace("<a:int>" + importUserId + "</a:int>", "<a:int>" + synchUserId + "_S</a:int>"), RegexOptions.Singleline);
                }
            }
        }

        public override void DeleteWithoutS()
        {
        }

        /// <summary>
        /// ToList takes a snapshot of the nodes first, so removing a node from its parent does not
        /// disturb the loop. An entry stays only if it carries "_S" from MergeID; each "_S" in the
        /// key is removed, so "12_S" becomes "12".
        /// </summary>
        public override void DeleteS()
        {
            foreach (XmlElement item in this.xmlImportUserSettingNodeList.Cast<XmlElement>().ToList())
            {
                if (item.SelectSingleNode("SettingKey").InnerText.Contains("_S"))
                {
                    item.SelectSingleNode("SettingKey").InnerText = item.SelectSingleNode("SettingKey").InnerText.Replace("_S", string.Empty);
                }
                else
                {
                    item.ParentNode.RemoveChild(item);
                }
            }
            foreach (XmlElement xmlElement in this.xmlImportLoginAccountInfoNodeList.Cast<XmlElement>().ToList())
            {
                if (xmlElement.SelectSingleNode("UserId").InnerText.Contains("_S"))
                {
                    xmlElement.SelectSingleNode("UserId").InnerText = xmlElement.SelectSingleNode("UserId").InnerText.Replace("_S", string.Empty);
                    // The account's AccountId is set to the same value as its restored UserId, so
                    // "12_S" leaves both fields as "12".
                    xmlElement.SelectSingleNode("AccountId").InnerText = xmlElement.SelectSingleNode("UserId").InnerText;
                }
                else
                {
                    xmlElement.ParentNode.RemoveChild(xmlElement);
                }
            }
        }

        /// <summary>
        /// Copies import values onto the synch UserSetting and LoginAccountInfo tables. isChange
        /// decides whether each AuthKey written to the synch set is passed through
        /// DoImport.EncryptedPasswordData.
        /// </summary>
        public override void MergeData(string temp)
        {
            bool isChange = false;
            foreach (XmlElement systemSettingNode in this.xmlImportSystemSettingNodeList)
            {
                XmlNode settingKeyNode = systemSettingNode.SelectSingleNode("SettingKey");
                if (!settingKeyNode.InnerText.Equals("DBversion"))
                {
                    continue;
                }
                this.isDBVersion = true;
                this.verImportDBVersion = systemSettingNode.SelectSingleNode("SettingValue").InnerText;
                // isChange is set when DoImport.VerCompare returns false for the imported version
                // against "1.0.14", or, below, when no "DBversion" entry exists at all.
                if (!DoImport.VerCompare(this.verImportDBVersion, "1.0.14"))
                {
                    isChange = true;
                }
            }
            if (!this.isDBVersion)
            {
                isChange = true;
            }
            // The lists are re-selected so they reflect the documents as they stand after earlier
            // edits, such as removals made by DeleteS.
            this.xmlImportUserSettingNodeList = this.xmlImportUserSetting.SelectNodes("/UserSetting/UserSetting");
            this.xmlImportLoginAccountInfoNodeList = this.xmlImportLoginAccountInfo.SelectNodes("/LoginAccountInfo/LoginAccountInfo");
            // Each import setting is matched to the first synch setting with the same SettingKey.
            // A missing SettingKey counts as an empty string on both sides, and an import setting
            // with no match is not added to the synch set.
            foreach (XmlElement importUserInfoNode in this.xmlImportUserSettingNodeList)
            {
                string importUserID = string.Empty;
                XmlNode importUser = importUserInfoNode.SelectSingleNode("SettingKey");
                if (importUser != null)
                {
                    importUserID = importUser.InnerText;
                }
                foreach (XmlElement synchUserInfoNode in this.xmlsynchUserSettingNodeList)
                {
                    string synchUserID = string.Empty;
                    XmlNode synchUser = synchUserInfoNode.SelectSingleNode("SettingKey");
                    if (synchUser != null)
                    {
                        synchUserID = synchUser.InnerText;
                    }
                    if (synchUserID != importUserID)
                    {
                        continue;
                    }
                    // Only children that already exist in the synch record are overwritten, taking
                    // the text of the import child with the same name; children found only in the
                    // import record are not copied.
                    foreach (XmlNode node in synchUserInfoNode.ChildNodes)
                    {
                        XmlNode importNode = importUserInfoNode.SelectSingleNode(node.Name);
                        if (importNode != null)
                        {
                            node.InnerText = importNode.InnerText;
                        }
                    }
                    break;
                }
            }
            foreach (XmlElement importUserInfoNode in this.xmlImportLoginAccountInfoNodeList)
            {
                bool isModifyUser = false;
                string importUserID = string.Empty;
                XmlNode importUser = importUserInfoNode.SelectSingleNode("UserId");
                if (importUser != null)
                {
                    importUserID = importUser.InnerText;
                }
                foreach (XmlElement synchUserInfoNode in this.xmlsynchLoginAccountInfoNodeList)
                {
                    string synchUserID = string.Empty;
                    XmlNode synchUser = synchUserInfoNode.SelectSingleNode("UserId");
                    if (synchUser != null)
                    {
                        synchUserID = synchUser.InnerText;
                    }
                    if (synchUserID != importUserID)
                    {
                        continue;
                    }
                    // The AuthKey value is copied first and then encrypted, so the synch record
                    // ends up with the encrypted form of the imported key whenever isChange is
                    // set.
                    foreach (XmlNode node in synchUserInfoNode.ChildNodes)
                    {
                        XmlNode importNode = importUserInfoNode.SelectSingleNode(node.Name);
                        if (importNode != null)
                        {
                            node.InnerText = importNode.InnerText;
                        }
                        if (!node.Name.Equals("AuthKey") || !isChange)
                        {
                            continue;
                        }
                        node.InnerText = DoImport.EncryptedPasswordData(node.InnerText);
                    }
                    isModifyUser = true;
                    break;
                }
                XmlNode node2 = null;
                XmlNode maxAccountId = null;
                string maxAccountIdStr = string.Empty;
                int maxAccoundIdIntNew = 0;
                try
                {
                    // An import account with no matching UserId is appended to the synch table.
                    // Its AccountId is one more than that of the table's last child, so if the
                    // last AccountId is "41", the new account gets "42", and because it is
                    // appended last, the next unmatched account gets "43".
                    if (!isModifyUser)
                    {
                        maxAccountId = this.xmlsynchLoginAccountInfo.SelectSingleNode("/LoginAccountInfo").LastChild;
                        maxAccountIdStr = maxAccountId.SelectSingleNode("AccountId").InnerText;
                        maxAccoundIdIntNew = int.Parse(maxAccountIdStr) + 1;
                        // The new AccountId is written into the import node as well, so the import
                        // document keeps the same number.
                        importUserInfoNode.SelectSingleNode("AccountId").InnerText = maxAccoundIdIntNew.ToString();
                        node2 = this.xmlImportLoginAccountInfo.ImportNode(importUserInfoNode, true);
                        XmlElement loginInfoElement = this.xmlsynchLoginAccountInfo.CreateElement("LoginAccountInfo");
                        // The copied contents are placed in a new element created by the synch
                        // document, which lets it be appended to that document's root element.
                        loginInfoElement.InnerXml = node2.InnerXml;
                        foreach (XmlNode node in loginInfoElement.ChildNodes)
                        {
                            if (node.Name.Equals("AuthKey") && isChange)
                            {
                                node.InnerText = DoImport.EncryptedPasswordData(node.InnerText);
                            }
                        }
                        this.xmlsynchLoginAccountInfo.LastChild.AppendChild(loginInfoElement);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure here, such as an AccountId that int.Parse rejects or an empty
                    // synch table, is logged, and only this account is left out of the synch set.
                    // The loop then goes on to the next account.
                    string mess = ex.ToString();
                    PrinterGroup.task_log(string.Format("Not Import importUserInfoNode UserID==>{0}<==.", mess));
                }
            }
        }

        /// <summary>
        /// The "Synch" test runs first, so a path holding both words saves the synch set, and a
        /// path holding neither saves nothing. The synch files go to the same path with "Synch"
        /// replaced by "Merge", so ".../Synch" writes ".../Merge/UserSetting_X.xml".
        /// </summary>
        public override void Dosave(string path)
        {
            if (path.Contains("Synch"))
            {
                this.xmlsynchUserSetting.Save(Path.Combine(path.Replace("Synch", "Merge"), "UserSetting_X.xml"));
                this.xmlsynchLoginAccountInfo.Save(Path.Combine(path.Replace("Synch", "Merge"), "LoginAccountInfo_X.xml"));
                return;
            }
            if (path.Contains("Import"))
            {
                // Import tables are written back into the given folder under the same "_X.xml"
                // names the constructor searched for. SystemSetting is not among them, because no
                // method here edits it.
                this.xmlImportUserSetting.Save(Path.Combine(path, "UserSetting_X.xml"));
                this.xmlImportLoginAccountInfo.Save(Path.Combine(path, "LoginAccountInfo_X.xml"));
                this.xmlImportActionInfo.Save(Path.Combine(path, "ActionInfo_X.xml"));
                this.xmlImportPrinterSetting.Save(Path.Combine(path, "PrinterSetting_X.xml"));
                this.xmlImportPrinterGroupSetting.Save(Path.Combine(path, "PrinterGroupSetting_X.xml"));
                this.xmlImportPrinterEventAlert.Save(Path.Combine(path, "PrinterEventAlert_X.xml"));
                this.xmlImportInformEntity.Save(Path.Combine(path, "InformEntity_X.xml"));
                if (this.xmlImportLoginLog != null)
                {
                    this.xmlImportLoginLog.Save(Path.Combine(path, "LoginLog_X.xml"));
                }
            }
        }
    }
}
