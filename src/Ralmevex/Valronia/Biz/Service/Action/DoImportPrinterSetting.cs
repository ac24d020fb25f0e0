/*
 * Merges imported printer settings into a synchronised settings document and sends the resulting
 * access restrictions to each printer. The constructor loads an import document and a synch
 * document from the given file lists, and keeps the printer group action for group-level rules.
 * The key handling expects MergeID, then DeleteWithoutS, then DeleteS, so that only matched
 * settings remain and their keys are plain printer ids when MergeData looks them up. For each
 * printer, MergeData reads the device's access data, merges the import entry into the synch entry,
 * builds a request in one of two formats and sends it. Dosave then writes the synch document out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Text.RegularExpressions;
using System.IO;
using Ralmevex.Valronia.Biz.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.AccessControl;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    // ImportPrinterSetting Action
    public class DoImportPrinterSetting : DoImport
    {
        /// <summary>
        /// The settings being imported. MergeID, DeleteWithoutS and DeleteS rewrite its keys and
        /// entries in place, and the merge only reads from it. Dosave writes the synch document,
        /// not this one.
        /// </summary>
        private XmlDocument xmlImportPrinterSetting;
        /// <summary>
        /// The merge target. MergeThePrinterSettingNode updates or appends PrinterSetting entries
        /// here, and Dosave saves this document, so changes made during MergeData reach disk only
        /// through it.
        /// </summary>
        private XmlDocument xmlsynchPrinterSetting;
        /// <summary>
        /// Cached list of the import PrinterSetting entries. It stays null when no import file
        /// matched. DeleteWithoutS replaces it, because rebuilding the document detaches the nodes
        /// it held. The methods that walk it expect an import file to have been loaded.
        /// </summary>
        private XmlNodeList xmlImportPrinterSettingNodeList;
        /// <summary>
        /// Cached list of the synch PrinterSetting entries, and null when no synch file matched.
        /// MergeThePrinterSettingNode checks for that null and then treats every imported printer
        /// as new.
        /// </summary>
        private XmlNodeList xmlsynchPrinterSettingNodeList;
        
        /// <summary>
        /// Holds the printer group import. Its group document is not read here. It is fetched again
        /// for each parent group in GetPrinterParentAcesss, so the group values used are the ones
        /// present when MergeData runs.
        /// </summary>
        DoImportPrinterGroup GroupAction;
        /// <summary>
        /// DoImportPrinterSetting
        /// </summary>
        public DoImportPrinterSetting(List<string> importFiles, List<string> synchFiles, DoImportPrinterGroup groupAction)
        {
            // Created before the file lookup, so the field holds a document even when no file
            // matches. In that case the document stays empty and nothing is selected from it.
            xmlImportPrinterSetting = new XmlDocument();
            // Keeps the file whose name reduces to exactly "PrinterSetting" once "_X.xml" is
            // removed, e.g. "PrinterSetting_X.xml". When no file matches, the document stays empty
            // and the node list stays null.
            string pathimportPrinterSetting = importFiles.Find(file => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "PrinterSetting");
            // List.Find returns the first path that satisfies the rule. If several files reduce to
            // the same name, only the earliest one in the list is loaded and the rest are ignored.
            if (pathimportPrinterSetting != null)
            {
                // Load parses the whole file while the object is being built. A missing or
                // malformed file throws out of the constructor before the synch side is read.
                xmlImportPrinterSetting.Load(pathimportPrinterSetting);
                // The path takes only PrinterSetting elements that sit directly under a
                // PrinterSetting root. A file with a different root gives an empty list, not null,
                // so the later loops simply find nothing.
                xmlImportPrinterSettingNodeList = xmlImportPrinterSetting.SelectNodes("/PrinterSetting/PrinterSetting");
            }
            xmlsynchPrinterSetting = new XmlDocument();
            // The synch side is matched by the same name rule. Dosave writes it back under that
            // exact name, so a later run finds it again.
            string pathsynchPrinterSetting = synchFiles.Find(file => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "PrinterSetting");
            if (pathsynchPrinterSetting != null)
            {
                // As on the import side, a malformed synch file throws out of the constructor and
                // no object is built.
                xmlsynchPrinterSetting.Load(pathsynchPrinterSetting);
                // If this file has no PrinterSetting root, the list is empty. As
                // MergeThePrinterSettingNode shows, new entries also cannot be attached to this
                // document in that case.
                xmlsynchPrinterSettingNodeList = xmlsynchPrinterSetting.SelectNodes("/PrinterSetting/PrinterSetting");
            }

            // Stored by reference only. Nothing is read from the group action until MergeData asks
            // for group rules.
            GroupAction = groupAction;
        }
        
        /// <summary>
        /// Marks each import setting that has been matched to an existing printer. Its key is
        /// rewritten to the synch printer id plus "_S", so "12" matched to "40" becomes "40_S".
        /// DeleteWithoutS keeps only keys that carry this marker, and DeleteS removes the marker
        /// again.
        /// </summary>
        public override void MergeID(string importPrinterId, string synchPrinterId) 
        {
            // Every node whose key equals importPrinterId is rewritten, not just the first one. A
            // node that already carries "_S" no longer equals a bare id, so it is never rewritten
            // twice.
            foreach (XmlElement xe in xmlImportPrinterSettingNodeList)
            {
                // The key must match the id exactly as text. An import key "012" does not match a
                // call made with "12", and a key with leading or trailing spaces does not match
                // either.
                if (xe.SelectSingleNode("SettingKey").InnerText == importPrinterId)
                {
                    // The new text is written into the live import document, so DeleteWithoutS,
                    // which copies that document, sees the marker at once.
                    xe.SelectSingleNode("SettingKey").InnerText = synchPrinterId + "_S";
                }
            }
        }
        /// <summary>
        /// Drops every import setting whose key has no "_S" marker, leaving only the settings
        /// matched through MergeID.
        /// </summary>
        public override void DeleteWithoutS()
        {
            XmlDocument cloneXmlPrinterSetting = new XmlDocument();
            // The removal runs on a separate copy and the result is loaded back afterwards. The
            // live node list is never changed while it is being walked.
            cloneXmlPrinterSetting.LoadXml(xmlImportPrinterSetting.InnerXml);
            // Uses the same path as the constructor, so the clone is walked over exactly the
            // entries that the cached list held before this call.
            XmlNodeList xmlNodeListWithoutS = cloneXmlPrinterSetting.SelectNodes("/PrinterSetting/PrinterSetting");//printersetting's node collectionss
            // The loop walks backwards so that removing an item does not move the items still to
            // be visited.
            for (int i = xmlNodeListWithoutS.Count - 1; i >= 0; i--)
            {
                // For keys "40_S", "12" and "7_S", only the "12" entry is removed. The other two
                // stay and keep their marker until DeleteS runs.
                XmlNode curnodewithoutS = xmlNodeListWithoutS.Item(i);
                // Contains matches "_S" anywhere in the key, not just at the end.
                if (!xmlNodeListWithoutS.Item(i).SelectSingleNode("SettingKey").InnerText.ToString().Contains("_S"))
                {
                    // The node is taken out of the clone only. The import document itself is
                    // untouched until its whole content is replaced below.
                    curnodewithoutS.ParentNode.RemoveChild(curnodewithoutS);
                }
            }
            // Replacing InnerXml rebuilds the whole document. Any node reference taken earlier no
            // longer belongs to it, so the cached list is selected again on the next line.
            xmlImportPrinterSetting.InnerXml = cloneXmlPrinterSetting.InnerXml;
            xmlImportPrinterSettingNodeList = xmlImportPrinterSetting.SelectNodes("/PrinterSetting/PrinterSetting");
        }
        /// <summary>
        /// Strips the "_S" marker so keys become plain printer ids again, e.g. "40_S" becomes "40".
        /// MergeThePrinterSettingNode compares keys with a bare printerId, so no import node
        /// matches until this has run.
        /// </summary>
        public override void DeleteS()
        {
            // If MergeID sent two import ids to the same synch id, both entries now carry that
            // plain key, and MergeThePrinterSettingNode later uses only the first of them.
            foreach (XmlElement xe in xmlImportPrinterSettingNodeList)
            {
                //printersettingkey printergroup_ID
                string printersettingkeyID = string.Empty;
                // The key element is looked up once for the null check and again below. Entries
                // without a SettingKey child are passed over unchanged.
                XmlNode printersettingkeyIDElement = xe.SelectSingleNode("SettingKey");
                if (printersettingkeyIDElement != null)
                {
                    printersettingkeyID = xe.SelectSingleNode("SettingKey").InnerText;
                    // Replace removes every "_S" in the key, not only a trailing one.
                    string printerID = printersettingkeyID.Replace("_S", string.Empty);
                    // Written back for every entry that has a key, including keys without a
                    // marker, which are simply rewritten with the same text.
                    xe.SelectSingleNode("SettingKey").InnerText = printerID;
                }
            }
        }
        /// <summary>
        /// Imports one printer end to end. It refreshes and reads the device state, merges the
        /// import settings into the synch settings with group rules applied, builds the restriction
        /// request for the printer's API mode, and sends it. Exceptions from logging or sending are
        /// swallowed, so one printer failing does not stop the caller.
        /// </summary>
        public override void MergeData(string printerId)
        {
            // Logged before validation, so a rejected id still leaves a begin entry in the log,
            // followed by the error entry but no end entry.
            SystemMonitor.Log.WriteLogByTime("DoImportPrinterSetting", "MergeData begin------>", "PrinterId is " + printerId);
            // The parsed value is used only for the range check here. The same string is parsed
            // again when the printer is fetched.
            int i;
            // Only positive integer ids go on. Null, empty, non-numeric, zero and negative values
            // are logged and skipped before any device call is made.
            if (string.IsNullOrEmpty(printerId) || !int.TryParse(printerId, out i) || i < 1)
            {
                // Stops here, so for this id no device call is made, no merge runs and the synch
                // document does not change.
                SystemMonitor.Log.WriteLogByTime("DoImportPrinterSetting", "printerId error.", "PrinterId is " + printerId);
                return;
            }
            // The same component instance serves the read in UpdateAndGetAccessIofo and the final
            // SetRestriction call.
            IAccessControlComponent accessController = AccessControlFactory.GetInstance().GetComponent();
            // A missing access controller is only logged. The merge below still runs and changes
            // the synch document, but no restriction is sent.
            if (accessController == null)
            {
                // Processing goes on after this log entry. With a null component, the read that
                // follows fails inside its own handlers and yields no device password.
                SystemMonitor.Log.WriteLogByTime("DoImportPrinterSetting", "accessController can not execute.", "AccessControlComponent occer error.");
            }
            var printerFac = (Common.Printer.PrinterFactory)Common.Printer.PrinterFactory.GetInstance();
            var printerComponent = printerFac.GetComponent();
            // The earlier TryParse check ensures this Parse succeeds, because it parses the same
            // string again.
            Ralmevex.Valronia.Biz.Common.Printer.IPrinter printer = printerComponent.GetPrinter(int.Parse(printerId));

            if (printer == null)
            {
                // Ends before the merge, so a printer that cannot be found keeps its synch entry
                // unchanged and writes no end log entry.
                SystemMonitor.Log.WriteLogByTime("DoImportPrinterSetting", "printer isntance is null", "PrinterId is " + printerId);
                return;
            }

            // This call must come before the password lookup. It adds the device password element
            // to the request and asks for it back, and the password is read from that result.
            XmlElement acessPrinterInfo = UpdateAndGetAccessIofo(accessController, printer);
            // With a null access controller, both the synchronise call and the restriction read in
            // UpdateAndGetAccessIofo throw inside their own try blocks and are logged, so the
            // access data is null and this password is empty. The password comes from the child
            // whose id equals the string passed in, so the returned id attribute must have the
            // same text.
            string devicePassword = GetThePrinterPassword(acessPrinterInfo, printerId);

            // Assigned only through the out parameter of GetPrinterParentAcesss, which always
            // creates a new dictionary before it reads anything.
            Dictionary<string, string> accessProperty;
            // GetPrinterParentAcesss runs first, because its out dictionary is the argument that
            // follows it. The result can be null when the import file has no setting for this
            // printer.
            XmlElement targetxmlSynchPrinterSettingNode = MergeThePrinterSettingNode(printerId, GetPrinterParentAcesss(printer, out accessProperty), accessProperty);
            // Only the exact string "STANDARD" picks the open API format. Any other value,
            // including null, uses the bit-by-bit restriction format.
            var openAPIModeIsStandard = Common.Printer.PrinterEx.GetOpenAPIMode(printer);
            // Both builders take the same merged entry, password and id, and differ only in the
            // request format. Each gives null for a null merged entry: the bit-by-bit one by an
            // explicit check, the open API one through its outer catch.
            XmlElement rootForSetRestriction = null;
            //if open mode is standard then invoke the open API method
            rootForSetRestriction = openAPIModeIsStandard == "STANDARD" ? ToXmlElementForSetRestrictionOPAPI(targetxmlSynchPrinterSettingNode, devicePassword, printerId) : ToXmlElementForSetRestriction(targetxmlSynchPrinterSettingNode, devicePassword, printerId);
            // Only logging and sending are covered here. An exception raised earlier, for example
            // by the bit-by-bit builder while it parses stored mode text, leaves MergeData before
            // this point and skips the end log entry.
            try
            {
                // A null request means there was no device password, no merged setting, or the
                // open API build failed.
                // Nothing is logged or sent in that case.
                if (rootForSetRestriction != null)
                {
                    // Logging uses a deep copy with every device password replaced by "****", so
                    // the password never reaches the log. The request that is sent keeps the real
                    // value.
                    XmlElement rootForLog = (XmlElement)rootForSetRestriction.CloneNode(true);
                    // The path ".//" finds password elements at any depth below the copied root,
                    // so every occurrence is masked, not only the direct child of the printer
                    // element.
                    foreach (XmlNode passwordNode in rootForLog.SelectNodes(".//" + TagName.PrinterControl.DEVICE_PASSWORD))
                    {
                        passwordNode.InnerText = "****";
                    }
                    // The copy's InnerXml is logged, so the log shows the printer element and its
                    // contents but not the enclosing root element.
                    SystemMonitor.Log.WriteLogXml("DoImportPrinterSetting", "rootForSetRestriction", rootForLog.InnerXml, printerId);
                }
                // The request is sent only when both the controller and the request exist. If
                // either is null, only the end log entry follows.
                if (accessController != null && rootForSetRestriction != null)
                {
                    // If the result is null, reading its InnerXml throws. The catch below absorbs
                    // it and the method still writes its end log entry.
                    var setRestrictionResult = accessController.SetRestriction(rootForSetRestriction);
                    SystemMonitor.Log.WriteLogXml("DoImportPrinterSetting", "setRestrictionResult", setRestrictionResult.InnerXml, printerId);
                }
            }
            catch (Exception)
            {

            }

            // Reached whenever the earlier guards passed, whether or not a request was built or
            // sent.
            SystemMonitor.Log.WriteLogByTime("DoImportPrinterSetting", "MergeData end------>", "PrinterId is " + printerId);
        }
        /// <summary>
        /// The synch document is written back with all merged changes, whether or not a restriction
        /// was sent.
        /// </summary>
        public override void Dosave(string path)
        {
            // XmlDocument.Save replaces any existing file of that name in the target folder.
            // Merged changes for printers that were not sent a request are saved here too.
            xmlsynchPrinterSetting.Save(Path.Combine(path, "PrinterSetting_X.xml"));
        }
        /// <summary>
        /// Merges one printer's import setting into the matching synch setting and returns the
        /// synch node. The first node in each list whose key equals printerId is used. If both
        /// exist, the synch node is updated field by field. If only the import node exists, it is
        /// copied in as a new synch node. If there is no import node, null is returned.
        /// </summary>
        private XmlElement MergeThePrinterSettingNode(string printerId, bool isUserGroupSetting, Dictionary<string, string> accessProperty)
        {
            // Both targets start as null. After the two searches, which of them were found decides
            // which of the three branches below runs.
            XmlElement targetxmlImportPrinterSettingNode = null;
            XmlElement targetxmlSynchPrinterSettingNode = null;
            // The import list is searched with keys that DeleteS has already turned back into
            // plain ids, so an entry that still carries "_S" never matches.
            foreach (XmlElement importPrinterSetting in xmlImportPrinterSettingNodeList)
            {
                string printerSettingKeyId = String.Empty;
                // An entry with no SettingKey child gets an empty key. An empty key can never
                // equal a printer id that passed the positive-number check in MergeData.
                XmlNode settingKeyNode = importPrinterSetting.SelectSingleNode("SettingKey");
                if (settingKeyNode != null)
                {
                    printerSettingKeyId = settingKeyNode.InnerText;
                }
                // Keys and ids are compared as strings. An id "040" passes the number check in
                // MergeData but does not match a stored key "40".
                if (printerSettingKeyId == printerId)
                {
                    targetxmlImportPrinterSettingNode = importPrinterSetting;
                    // Breaking here means a second import entry with the same key is never merged.
                    break;
                }
            }

            // With no synch file loaded, the list is null and this search is skipped. Any import
            // entry found above then goes to the branch that adds a new synch entry.
            if (xmlsynchPrinterSettingNodeList != null)
            foreach (XmlElement synchPrinterSetting in xmlsynchPrinterSettingNodeList)
            {
                string printerSettingKeyId = String.Empty;
                XmlNode settingKeyNode = synchPrinterSetting.SelectSingleNode("SettingKey");
                if (settingKeyNode != null)
                {
                    printerSettingKeyId = settingKeyNode.InnerText;
                }
                if (printerSettingKeyId == printerId)
                {
                    // Only the first synch entry with this key is updated. Later entries with the
                    // same key keep their old values and are not used for the request.
                    targetxmlSynchPrinterSettingNode = synchPrinterSetting;
                    break;
                }
            }
            // Merging happens only when both sides exist. A synch-only setting is returned
            // unchanged.
            if (targetxmlImportPrinterSettingNode != null && targetxmlSynchPrinterSettingNode != null)
            {
                
                    //ExistSetting  reset restriction
                    if (targetxmlSynchPrinterSettingNode.SelectSingleNode("resetrestriction") != null)
                    {
                        // The element is looked up a second time. The inner null check repeats the
                        // outer condition, so its body always runs in this branch.
                        XmlNode resetrestrictionElement = targetxmlSynchPrinterSettingNode.SelectSingleNode("resetrestriction");
                        if (resetrestrictionElement != null)
                        {
                            // The synch node always leaves this merge with resetrestriction set to
                            // "1", whether the element existed before or was created just now.
                            resetrestrictionElement.InnerText = "1";
                        }
                    }
                    else
                    {
                        // Created by the synch document rather than the import document, because a
                        // node can only be appended to the document that owns it.
                        XmlElement resetrestrictionNode = xmlsynchPrinterSetting.CreateElement("resetrestriction");
                        resetrestrictionNode.InnerText = "1";
                        // Appended after the existing children, so the flag becomes the last child
                        // of the synch entry.
                        targetxmlSynchPrinterSettingNode.AppendChild(resetrestrictionNode);
                    }
                    // One try covers the whole child loop. An exception stops the remaining
                    // children, but changes already made to earlier children stay in place.
                    try
                    {
                        // Import children are visited in document order. Each one either updates a
                        // synch child with the same name through the switch, or is appended as a
                        // new child.
                        foreach (XmlNode nodeItem in targetxmlImportPrinterSettingNode.ChildNodes)
                        {
                            // Children are matched by element name, and the first synch child with
                            // that name receives the value.
                            XmlNode targetxmlSynchPrinterSettingNodeChild = targetxmlSynchPrinterSettingNode.SelectSingleNode(nodeItem.Name);
                            if (targetxmlSynchPrinterSettingNodeChild != null)
                            {
                                // The synch child was selected by the import child's name, so
                                // switching on either name reaches the same case.
                                switch (targetxmlSynchPrinterSettingNodeChild.Name)
                                {
                                    // The existing vendor id and device password are kept.
                                    // Imported values for them never replace what is stored here.
                                    case "venderId":
                                        break;
                                    case "devicepassword":
                                        break;
                                    // Fields read from the local setting store prefer the stored
                                    // value. The imported text is used only when the stored value
                                    // is empty or the lookup throws. The same rule repeats for the
                                    // panel, job account, card, JVM and system-info fields below.
                                    case "KakinVersion":
                                        // The stored printer record is read each time a field of
                                        // this kind is met, so there is one record fetch per
                                        // field, not one per merge.
                                        try
                                        {
                                            // Any exception along this chain, such as a failed
                                            // cast or a missing record, falls back to the imported
                                            // text in the catch. A null value passes the cast and
                                            // falls back through the empty check below.
                                            string localKakinVersion = (string)((Ralmevex.Valronia.Biz.Common.Setting.SettingFactory)Common.Setting.SettingFactory.GetInstance()).GetComponent().GetNormalSetting("PrinterSetting", printerId).Info[SettingKey.PRINTER_SETTING_KAKIN_VERSION];
                                            if (!string.IsNullOrEmpty(localKakinVersion))
                                            {
                                                targetxmlSynchPrinterSettingNodeChild.InnerText = localKakinVersion;
                                            }
                                            else
                                            {
                                                targetxmlSynchPrinterSettingNodeChild.InnerText = nodeItem.InnerText;
                                            }
                                        }
                                        catch
                                        {
                                            // Of all the fields read from the local store, only
                                            // this one logs a failed lookup. The others fall back
                                            // to the imported text without a log entry.
                                            SystemMonitor.Log.WriteLogByTime("DoImportPrinterSetting", "KakinVersion from DB error.", printerId);
                                            targetxmlSynchPrinterSettingNodeChild.InnerText = nodeItem.InnerText;
                                        }
                                        break;
                                    case "users":
                                        // The access list cases share one rule. When the printer
                                        // belongs to a configured group and that group has a
                                        // non-empty value for the tag, the group value replaces
                                        // the list entirely. Otherwise the imported entries are
                                        // merged into the existing list.
                                        if (isUserGroupSetting && accessProperty.ContainsKey(AccessControlXmlTools.UserTag) && !String.IsNullOrEmpty(accessProperty[AccessControlXmlTools.UserTag]))
                                        {
                                            // The group value was read with InnerText, so storing
                                            // it again with InnerText keeps the same text. The
                                            // request builders later parse this text with LoadXml.
                                            targetxmlSynchPrinterSettingNodeChild.InnerText = accessProperty[AccessControlXmlTools.UserTag];
                                        }
                                        else
                                        {
                                            // Reached when the printer has no group rules, or when
                                            // its groups left this tag absent or empty. The
                                            // existing synch child and the imported child are both
                                            // handed to the merge helper.
                                            AccessControlXmlTools.AccessControlMerge(targetxmlSynchPrinterSettingNodeChild, nodeItem);
                                        }
                                        break;
                                    case "usergroups":
                                        // User groups use the same decision as users under the
                                        // user group tag. A non-empty group value replaces both
                                        // the imported and the existing user groups as a whole.
                                        if (isUserGroupSetting && accessProperty.ContainsKey(AccessControlXmlTools.UserGroupTag) && !String.IsNullOrEmpty(accessProperty[AccessControlXmlTools.UserGroupTag]))
                                        {
                                            targetxmlSynchPrinterSettingNodeChild.InnerText = accessProperty[AccessControlXmlTools.UserGroupTag];
                                        }
                                        else
                                        {
                                            AccessControlXmlTools.AccessControlMerge(targetxmlSynchPrinterSettingNodeChild, nodeItem);
                                        }
                                        break;
                                    case "pins":
                                        // PINs follow the same rule under the PIN tag, so a
                                        // non-empty group PIN list replaces what was on the
                                        // printer and what came in the import.
                                        if (isUserGroupSetting && accessProperty.ContainsKey(AccessControlXmlTools.PinTag) && !String.IsNullOrEmpty(accessProperty[AccessControlXmlTools.PinTag]))
                                        {
                                            targetxmlSynchPrinterSettingNodeChild.InnerText = accessProperty[AccessControlXmlTools.PinTag];
                                        }
                                        else
                                        {
                                            AccessControlXmlTools.AccessControlMerge(targetxmlSynchPrinterSettingNodeChild, nodeItem);
                                        }
                                        break;
                                    case "logins":
                                        // Logins follow the same rule under the login tag, falling
                                        // back to the general access list merge.
                                        if (isUserGroupSetting && accessProperty.ContainsKey(AccessControlXmlTools.LoginTag) && !String.IsNullOrEmpty(accessProperty[AccessControlXmlTools.LoginTag]))
                                        {
                                            targetxmlSynchPrinterSettingNodeChild.InnerText = accessProperty[AccessControlXmlTools.LoginTag];
                                        }
                                        else
                                        {
                                            AccessControlXmlTools.AccessControlMerge(targetxmlSynchPrinterSettingNodeChild, nodeItem);
                                        }
                                        break;
                                    case "applications":
                                        // Applications follow the same rule. Both request builders
                                        // later turn the resulting text into per-function ON/OFF
                                        // items, using each identity's ACL number.
                                        if (isUserGroupSetting && accessProperty.ContainsKey(AccessControlXmlTools.ApplicationTag) && !String.IsNullOrEmpty(accessProperty[AccessControlXmlTools.ApplicationTag]))
                                        {
                                            targetxmlSynchPrinterSettingNodeChild.InnerText = accessProperty[AccessControlXmlTools.ApplicationTag];
                                        }
                                        else
                                        {
                                            AccessControlXmlTools.AccessControlMerge(targetxmlSynchPrinterSettingNodeChild, nodeItem);
                                        }
                                        break;
                                    case "documents":
                                        // Documents follow the same rule and, like applications,
                                        // are later expanded into ON/OFF items from their ACL
                                        // numbers.
                                        if (isUserGroupSetting && accessProperty.ContainsKey(AccessControlXmlTools.DocumentTag) && !String.IsNullOrEmpty(accessProperty[AccessControlXmlTools.DocumentTag]))
                                        {
                                            targetxmlSynchPrinterSettingNodeChild.InnerText = accessProperty[AccessControlXmlTools.DocumentTag];
                                        }
                                        else
                                        {
                                            AccessControlXmlTools.AccessControlMerge(targetxmlSynchPrinterSettingNodeChild, nodeItem);
                                        }
                                        break;
                                    case "hosts":
                                        // Hosts follow the same rule and are likewise expanded
                                        // into ON/OFF items when the request is built.
                                        if (isUserGroupSetting && accessProperty.ContainsKey(AccessControlXmlTools.HostTag) && !String.IsNullOrEmpty(accessProperty[AccessControlXmlTools.HostTag]))
                                        {
                                            targetxmlSynchPrinterSettingNodeChild.InnerText = accessProperty[AccessControlXmlTools.HostTag];
                                        }
                                        else
                                        {
                                            AccessControlXmlTools.AccessControlMerge(targetxmlSynchPrinterSettingNodeChild, nodeItem);
                                        }
                                        break;
                                    case "namepins":
                                        // Name pins take a group value under the name pin tag
                                        // whenever the group left a non-empty one.
                                        if (isUserGroupSetting && accessProperty.ContainsKey(AccessControlXmlTools.NamepinsTag) && !String.IsNullOrEmpty(accessProperty[AccessControlXmlTools.NamepinsTag]))
                                        {
                                            targetxmlSynchPrinterSettingNodeChild.InnerText = accessProperty[AccessControlXmlTools.NamepinsTag];
                                        }
                                        else
                                        {
                                            // Name pins, name passwords and local groups all use
                                            // the name-based merge, not the general access list
                                            // merge.
                                            AccessControlXmlTools.AccessNamePinsAndNamePasswordsMerge(targetxmlSynchPrinterSettingNodeChild, nodeItem);
                                        }
                                        break;
                                    case "namepasswords":
                                        if (isUserGroupSetting && accessProperty.ContainsKey(AccessControlXmlTools.NamepasswordsTag) && !String.IsNullOrEmpty(accessProperty[AccessControlXmlTools.NamepasswordsTag]))
                                        {
                                            // Name passwords follow the name pin rule under their
                                            // own tag, with the same name-based merge as the
                                            // fallback.
                                            targetxmlSynchPrinterSettingNodeChild.InnerText = accessProperty[AccessControlXmlTools.NamepasswordsTag];
                                        }
                                        else
                                        {
                                            AccessControlXmlTools.AccessNamePinsAndNamePasswordsMerge(targetxmlSynchPrinterSettingNodeChild, nodeItem);
                                        }
                                        break;
                                    // Same preference for the stored value as in the KakinVersion
                                    // case, but with no log entry when the lookup fails.
                                    case "panelaccesscontrol":
                                        try
                                        {
                                            // Reads the panel access control entry of the stored
                                            // printer record.
                                            string localPanelaccesscontrol = (string)((Ralmevex.Valronia.Biz.Common.Setting.SettingFactory)Common.Setting.SettingFactory.GetInstance()).GetComponent().GetNormalSetting("PrinterSetting", printerId).Info[SettingKey.PRINTER_SETTING_PANEL_ACCESS_CONTROL];
                                            if (!string.IsNullOrEmpty(localPanelaccesscontrol))
                                            {
                                                targetxmlSynchPrinterSettingNodeChild.InnerText = localPanelaccesscontrol;
                                            }
                                            else
                                            {
                                                targetxmlSynchPrinterSettingNodeChild.InnerText = nodeItem.InnerText;
                                            }
                                        }
                                        catch
                                        {
                                            targetxmlSynchPrinterSettingNodeChild.InnerText = nodeItem.InnerText;
                                        }
                                        break;
                                    case "panelauthmethod":
                                        try
                                        {
                                            // Reads the stored panel authentication method. An
                                            // empty stored value means the imported text is used.
                                            string localPanelauthmethod = (string)((Ralmevex.Valronia.Biz.Common.Setting.SettingFactory)Common.Setting.SettingFactory.GetInstance()).GetComponent().GetNormalSetting("PrinterSetting", printerId).Info[SettingKey.PRINTER_SETTING_PANEL_AUTH_METHOD];
                                            if (!string.IsNullOrEmpty(localPanelauthmethod))
                                            {
                                                targetxmlSynchPrinterSettingNodeChild.InnerText = localPanelauthmethod;
                                            }
                                            else
                                            {
                                                targetxmlSynchPrinterSettingNodeChild.InnerText = nodeItem.InnerText;
                                            }
                                        }
                                        catch
                                        {
                                            targetxmlSynchPrinterSettingNodeChild.InnerText = nodeItem.InnerText;
                                        }
                                        break;
                                    case "jobaccountmode":
                                        try
                                        {
                                            // The job account mode chosen here is later parsed as
                                            // XML by the bit-by-bit builder and inserted as raw
                                            // markup by the open API builder. On the bit-by-bit
                                            // path, whichever source wins must therefore hold
                                            // well-formed markup.
                                            string localjobaccountmode = (string)((Ralmevex.Valronia.Biz.Common.Setting.SettingFactory)Common.Setting.SettingFactory.GetInstance()).GetComponent().GetNormalSetting("PrinterSetting", printerId).Info[SettingKey.PRINTER_SETTING_JOB_ACCOUNT_MODE];
                                            if (!string.IsNullOrEmpty(localjobaccountmode))
                                            {
                                                targetxmlSynchPrinterSettingNodeChild.InnerText = localjobaccountmode;
                                            }
                                            else
                                            {
                                                targetxmlSynchPrinterSettingNodeChild.InnerText = nodeItem.InnerText;
                                            }
                                        }
                                        catch
                                        {
                                            targetxmlSynchPrinterSettingNodeChild.InnerText = nodeItem.InnerText;
                                        }
                                        break;
                                    case "localusers":
                                        // Local users follow the group rule under the local user
                                        // tag. When no group value applies, they use their own
                                        // merge helper.
                                        if (isUserGroupSetting && accessProperty.ContainsKey(AccessControlXmlTools.LocalusersTag) && !String.IsNullOrEmpty(accessProperty[AccessControlXmlTools.LocalusersTag]))
                                        {
                                            targetxmlSynchPrinterSettingNodeChild.InnerText = accessProperty[AccessControlXmlTools.LocalusersTag];
                                        }
                                        else
                                        {
                                            AccessControlXmlTools.AccessControlLocalUsersMerge(targetxmlSynchPrinterSettingNodeChild, nodeItem);
                                        }
                                        break;
                                    case "localgroups":
                                        // Local groups follow the group rule under their own tag.
                                        // Without a group value they use the name-based merge.
                                        if (isUserGroupSetting && accessProperty.ContainsKey(AccessControlXmlTools.LocalgroupsTag) && !String.IsNullOrEmpty(accessProperty[AccessControlXmlTools.LocalgroupsTag]))
                                        {
                                            targetxmlSynchPrinterSettingNodeChild.InnerText = accessProperty[AccessControlXmlTools.LocalgroupsTag];
                                        }
                                        else
                                        {
                                            AccessControlXmlTools.AccessNamePinsAndNamePasswordsMerge(targetxmlSynchPrinterSettingNodeChild, nodeItem);
                                        }
                                        break;
                                    case "roles":
                                        // Roles follow the group rule and otherwise use the role
                                        // merge helper.
                                        if (isUserGroupSetting && accessProperty.ContainsKey(AccessControlXmlTools.RolesTag) && !String.IsNullOrEmpty(accessProperty[AccessControlXmlTools.RolesTag]))
                                        {
                                            targetxmlSynchPrinterSettingNodeChild.InnerText = accessProperty[AccessControlXmlTools.RolesTag];
                                        }
                                        else
                                        {
                                            AccessControlXmlTools.AccessControlRoleMerge(targetxmlSynchPrinterSettingNodeChild, nodeItem);
                                        }
                                        break;
                                    case "ldapauthsetup":
                                        // LDAP setup follows the group rule and otherwise uses the
                                        // LDAP merge helper.
                                        if (isUserGroupSetting && accessProperty.ContainsKey(AccessControlXmlTools.LdapauthsetupTag) && !String.IsNullOrEmpty(accessProperty[AccessControlXmlTools.LdapauthsetupTag]))
                                        {
                                            targetxmlSynchPrinterSettingNodeChild.InnerText = accessProperty[AccessControlXmlTools.LdapauthsetupTag];
                                        }
                                        else
                                        {
                                            AccessControlXmlTools.AccessControlLDAPMerge(targetxmlSynchPrinterSettingNodeChild, nodeItem);
                                        }
                                        break;
                                    // The case label is the same constant that is used as the
                                    // dictionary key, so this case runs only for a synch child
                                    // named exactly like that constant.
                                    case AccessControlXmlTools.SupportedpermissionsTag:
                                        try
                                        {
                                            // Without group rules, supported permissions are
                                            // merged. With group rules, only a non-empty group
                                            // value replaces them. An empty or missing group value
                                            // leaves the synch value untouched here, with no
                                            // merge.
                                            if (!isUserGroupSetting)
                                            {
                                                AccessControlXmlTools.AccessControlSupportedpermissionsMerge(targetxmlSynchPrinterSettingNodeChild, nodeItem);
                                            }
                                            else
                                            {
                                                if ((accessProperty.ContainsKey(AccessControlXmlTools.SupportedpermissionsTag)) && accessProperty.ContainsKey(AccessControlXmlTools.SupportedpermissionsTag) && !string.IsNullOrEmpty(accessProperty[AccessControlXmlTools.SupportedpermissionsTag]))
                                                {
                                                    // Only a non-empty group value reaches this line,
                                                    // and it replaces the stored supported permissions
                                                    // text outright.
                                                    targetxmlSynchPrinterSettingNodeChild.InnerText = accessProperty[AccessControlXmlTools.SupportedpermissionsTag];
                                                }
                                            }
                                        }
                                        catch
                                        {
                                            // If anything above throws, the merge helper is called
                                            // from this catch, even when group rules apply. A
                                            // second failure goes to the outer catch and stops the
                                            // remaining children.
                                            AccessControlXmlTools.AccessControlSupportedpermissionsMerge(targetxmlSynchPrinterSettingNodeChild, nodeItem);
                                        }
                                        break;
                                    case "transmitcardtable":
                                        try
                                        {
                                            // Reads the stored card table entry and uses the same
                                            // fallback rule as the other stored fields.
                                            string localtransmitcardtable = (string)((Ralmevex.Valronia.Biz.Common.Setting.SettingFactory)Common.Setting.SettingFactory.GetInstance()).GetComponent().GetNormalSetting("PrinterSetting", printerId).Info[SettingKey.PRINTER_SETTING_TRANSMIT_CARD_TABLE];
                                            if (!string.IsNullOrEmpty(localtransmitcardtable))
                                            {
                                                targetxmlSynchPrinterSettingNodeChild.InnerText = localtransmitcardtable;
                                            }
                                            else
                                            {
                                                targetxmlSynchPrinterSettingNodeChild.InnerText = nodeItem.InnerText;
                                            }
                                        }
                                        catch
                                        {
                                            targetxmlSynchPrinterSettingNodeChild.InnerText = nodeItem.InnerText;
                                        }
                                        break;
                                    case "cardsecondauthable":
                                        try
                                        {
                                            // Reads the stored second-authentication entry and
                                            // uses the same fallback rule.
                                            string localcardsecondauthable = (string)((Ralmevex.Valronia.Biz.Common.Setting.SettingFactory)Common.Setting.SettingFactory.GetInstance()).GetComponent().GetNormalSetting("PrinterSetting", printerId).Info[SettingKey.PRINTER_SETTING_CARD_SECOND_AUTH_ABLE];
                                            if (!string.IsNullOrEmpty(localcardsecondauthable))
                                            {
                                                targetxmlSynchPrinterSettingNodeChild.InnerText = localcardsecondauthable;
                                            }
                                            else
                                            {
                                                targetxmlSynchPrinterSettingNodeChild.InnerText = nodeItem.InnerText;
                                            }
                                        }
                                        catch
                                        {
                                            targetxmlSynchPrinterSettingNodeChild.InnerText = nodeItem.InnerText;
                                        }
                                        break;
                                    case "jvmversion":
                                        try
                                        {
                                            // Reads the stored JVM version entry and uses the same
                                            // fallback rule.
                                            string localJvmVersion = (string)((Ralmevex.Valronia.Biz.Common.Setting.SettingFactory)Common.Setting.SettingFactory.GetInstance()).GetComponent().GetNormalSetting("PrinterSetting", printerId).Info[SettingKey.PRINTER_SETTING_JVM_VERSION];
                                            if (!string.IsNullOrEmpty(localJvmVersion))
                                            {
                                                targetxmlSynchPrinterSettingNodeChild.InnerText = localJvmVersion;
                                            }
                                            else
                                            {
                                                targetxmlSynchPrinterSettingNodeChild.InnerText = nodeItem.InnerText;
                                            }
                                        }
                                        catch
                                        {
                                            targetxmlSynchPrinterSettingNodeChild.InnerText = nodeItem.InnerText;
                                        }
                                        break;

                                    case "infookisystem":
                                        try
                                        {
                                            // Reads the stored system information entry and uses
                                            // the same fallback rule.
                                            string localinfookisystem = (string)((Ralmevex.Valronia.Biz.Common.Setting.SettingFactory)Common.Setting.SettingFactory.GetInstance()).GetComponent().GetNormalSetting("PrinterSetting", printerId).Info[SettingKey.PRINTER_SETTING_INFO_VELROTRO_SYSTEM];
                                            if (!string.IsNullOrEmpty(localinfookisystem))
                                            {
                                                targetxmlSynchPrinterSettingNodeChild.InnerText = localinfookisystem;
                                            }
                                            else
                                            {
                                                targetxmlSynchPrinterSettingNodeChild.InnerText = nodeItem.InnerText;
                                            }
                                        }
                                        catch
                                        {
                                            targetxmlSynchPrinterSettingNodeChild.InnerText = nodeItem.InnerText;
                                        }
                                        break;
                                    // Any other field shared by both sides is simply overwritten
                                    // by the import value.
                                    default:
                                        // This also covers a resetrestriction child in the import
                                        // entry. Its text then replaces the "1" written above.
                                        targetxmlSynchPrinterSettingNodeChild.InnerText = nodeItem.InnerText;
                                        break;
                                }
                            }
                            else
                            {
                                /** ExistSetting no system setting, add new**/
                                XmlElement xmlSynchILddConfigNode = xmlsynchPrinterSetting.CreateElement(nodeItem.Name);
                                xmlSynchILddConfigNode.InnerText = nodeItem.InnerText;
                                targetxmlSynchPrinterSettingNode.AppendChild(xmlSynchILddConfigNode);
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        // Only the message is logged. The partly merged synch entry is still
                        // returned and used to build the request.
                        SystemMonitor.Log.WriteLogByTime("DoImportPrinterSetting", "MergeThePrinterSettingNode error.", exception.Message);
                    }
               
            }
            else if (targetxmlImportPrinterSettingNode != null)
            {
                
                //CreateNoGroupSetting
                targetxmlSynchPrinterSettingNode = xmlsynchPrinterSetting.CreateElement(targetxmlImportPrinterSettingNode.Name);
                // A printer with no synch entry yet gets a copy of the import setting. That copy
                // is not marked resetrestriction.
                targetxmlSynchPrinterSettingNode.InnerXml = targetxmlImportPrinterSettingNode.InnerXml;
                // The new entry takes the import entry's element name, which the import path
                // ensures is PrinterSetting. When no synch file was loaded, the document is empty,
                // so this lookup finds nothing and the new entry stays detached.
                XmlNode rootsynchPrinterSetting = xmlsynchPrinterSetting.SelectSingleNode("/PrinterSetting");
                // If the synch document has no PrinterSetting root, the new node is not attached.
                // It is still returned and used for the restriction request, but Dosave will not
                // contain it.
                if (rootsynchPrinterSetting != null)
                {
                    // Appended at the end of the root, so new printers follow the existing entries
                    // in the saved file.
                    rootsynchPrinterSetting.AppendChild(targetxmlSynchPrinterSettingNode);
                }
            }
            else
            {
                // Nothing is merged and null is returned. Both request builders then return null,
                // so nothing is sent for this printer.
                SystemMonitor.Log.WriteLogByTime("DoImportPrinterSetting", "targetxmlImportPrinterSettingNode key not find .", "key is =" + printerId);
            }
            // When it was found or attached, the returned element is the one Dosave writes, so the
            // request is built from the same data that is saved.
            return targetxmlSynchPrinterSettingNode;
        }

        /// <summary>
        /// Collects group-level access rules for the printer from the printer group synch document.
        /// It returns true when at least one parent group has a setting entry. If a parent group's
        /// lookup throws, it returns false, so the caller ignores any entries gathered so far.
        /// </summary>
        private Boolean GetPrinterParentAcesss(Common.Printer.IPrinter printer, out Dictionary<string, string> accessProperty)
        {
            // Set only when a parent group has a matching setting entry. It stays true even if
            // later groups have none.
            bool IsExistPrinterGroup = false;
            // A new dictionary is created before any check, so the caller always gets a non-null
            // map, even when the printer has no parents.
            accessProperty = new Dictionary<string, string>();
            // A null or empty parent list skips all group work and returns false with an empty
            // map.
            List<Common.Printer.IPrinterGroup> parentList = printer.GetParents();
            if (parentList != null && parentList.Count > 0)
            {
                // Parent groups are read in the order GetParents returns them. A tag found in a
                // later group overwrites the same tag from an earlier one, so the last group with
                // that tag wins.
                foreach (Common.Printer.IPrinterGroup group in parentList)
                {
                    // Suppose the parents are 3 and 8, group 3 has users and pins, and group 8 has
                    // users only. The map then ends with users from 8 and pins from 3, and the
                    // method returns true.
                    string groupId = group.GetGroupId().ToString();
                    // The group document is read again for every parent, so changes made by the
                    // group import show up here.
                    XmlDocument xmlParentPrinterGroupSetting = GroupAction.GetxmlSynchPrinterGroupSetting();
                    // Group entries sit directly under a PrinterGroupSetting root. The list is
                    // selected again for every parent.
                    XmlNodeList xmlPrinterGroupSettingNodeList = xmlParentPrinterGroupSetting.SelectNodes("/PrinterGroupSetting/PrinterGroupSetting");
                    foreach (XmlElement xe in xmlPrinterGroupSettingNodeList)
                    {
                        string printerGroupSettingKeyId = string.Empty;
                        // An entry without a SettingKey gets an empty key, which never equals a
                        // group id.
                        XmlNode printerGroupSettingKeyIDElement = xe.SelectSingleNode("SettingKey");
                        if (printerGroupSettingKeyIDElement != null)
                        {
                            printerGroupSettingKeyId = xe.SelectSingleNode("SettingKey").InnerText;
                        }
                        // The try covers each entry on its own, but its catch returns at once, so
                        // one failing entry ends the whole lookup with false.
                        try
                        {
                            if (groupId == printerGroupSettingKeyId)
                            {
                                // Set before any tags are copied, so a group entry with none of
                                // the access tags still makes the method return true with nothing
                                // added to the map.
                                IsExistPrinterGroup = true;
                                //1.users;
                                if (xe.SelectSingleNode(AccessControlXmlTools.UserTag) != null)
                                {
                                    // An element that is present but empty stores an empty string.
                                    // The merge treats that the same as no group value and falls
                                    // back to merging.
                                    accessProperty[AccessControlXmlTools.UserTag] = xe.SelectSingleNode(AccessControlXmlTools.UserTag).InnerText;
                                }
                                //2.usergroups
                                if (xe.SelectSingleNode(AccessControlXmlTools.UserGroupTag) != null)
                                {
                                    accessProperty[AccessControlXmlTools.UserGroupTag] = xe.SelectSingleNode(AccessControlXmlTools.UserGroupTag).InnerText;
                                }
                                //3.pins
                                if (xe.SelectSingleNode(AccessControlXmlTools.PinTag) != null)
                                {
                                    accessProperty[AccessControlXmlTools.PinTag] = xe.SelectSingleNode(AccessControlXmlTools.PinTag).InnerText;
                                }
                                //4.logins
                                if (xe.SelectSingleNode(AccessControlXmlTools.LoginTag) != null)
                                {
                                    accessProperty[AccessControlXmlTools.LoginTag] = xe.SelectSingleNode(AccessControlXmlTools.LoginTag).InnerText;
                                }
                                //5.applications
                                if (xe.SelectSingleNode(AccessControlXmlTools.ApplicationTag) != null)
                                {
                                    accessProperty[AccessControlXmlTools.ApplicationTag] = xe.SelectSingleNode(AccessControlXmlTools.ApplicationTag).InnerText;
                                }
                                //6.documents
                                if (xe.SelectSingleNode(AccessControlXmlTools.DocumentTag) != null)
                                {
                                    accessProperty[AccessControlXmlTools.DocumentTag] = xe.SelectSingleNode(AccessControlXmlTools.DocumentTag).InnerText;
                                }
                                //7.hosts
                                if (xe.SelectSingleNode(AccessControlXmlTools.HostTag) != null)
                                {
                                    accessProperty[AccessControlXmlTools.HostTag] = xe.SelectSingleNode(AccessControlXmlTools.HostTag).InnerText;
                                }
                                //8.namepins
                                if (xe.SelectSingleNode(AccessControlXmlTools.NamepinsTag) != null)
                                {
                                    accessProperty[AccessControlXmlTools.NamepinsTag] = xe.SelectSingleNode(AccessControlXmlTools.NamepinsTag).InnerText;
                                }
                                //9.namepasswords
                                if (xe.SelectSingleNode(AccessControlXmlTools.NamepasswordsTag) != null)
                                {
                                    accessProperty[AccessControlXmlTools.NamepasswordsTag] = xe.SelectSingleNode(AccessControlXmlTools.NamepasswordsTag).InnerText;
                                }
                                // Supported permissions are stored under the same constant that
                                // the merge switch matches on.
                                if (xe.SelectSingleNode(AccessControlXmlTools.SupportedpermissionsTag) != null)
                                {
                                    accessProperty[AccessControlXmlTools.SupportedpermissionsTag] = xe.SelectSingleNode(AccessControlXmlTools.SupportedpermissionsTag).InnerText;
                                }
                                if (xe.SelectSingleNode(AccessControlXmlTools.RolesTag) != null)
                                {
                                    accessProperty[AccessControlXmlTools.RolesTag] = xe.SelectSingleNode(AccessControlXmlTools.RolesTag).InnerText;
                                }
                                if (xe.SelectSingleNode(AccessControlXmlTools.LocalgroupsTag) != null)
                                {
                                    accessProperty[AccessControlXmlTools.LocalgroupsTag] = xe.SelectSingleNode(AccessControlXmlTools.LocalgroupsTag).InnerText;
                                }
                                if (xe.SelectSingleNode(AccessControlXmlTools.LocalusersTag) != null)
                                {
                                    accessProperty[AccessControlXmlTools.LocalusersTag] = xe.SelectSingleNode(AccessControlXmlTools.LocalusersTag).InnerText;
                                }
                                if (xe.SelectSingleNode(AccessControlXmlTools.LdapauthsetupTag) != null)
                                {
                                    accessProperty[AccessControlXmlTools.LdapauthsetupTag] = xe.SelectSingleNode(AccessControlXmlTools.LdapauthsetupTag).InnerText;
                                }
                                // Only the first setting node whose key matches this group is
                                // used.
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            // Both log entries name the group by its id and name, and each repeats
                            // the exception text.
                            SystemMonitor.Log.WriteLogByTime("DoImportPrinterSetting", "printerbelong Group name = " + group.GetGroupId() + "_" + group.GetGroupName(), ex.Message);
                            SystemMonitor.Log.WriteLogByTime("DoImportPrinterSetting", group.GetGroupId() + "_" + group.GetGroupName() + "Group Acess get error.", ex.Message);
                            // Returning here discards IsExistPrinterGroup. The caller's group
                            // checks then ignore any values already copied into the map.
                            return false;
                        }
                    }
                }
            }
            // False when no parent group matched any group entry.
            return IsExistPrinterGroup;
        }
        /// <summary>
        /// Refreshes device state and then reads the printer's current access data, including the
        /// device password. Each step only logs its own failure, so the method can return null when
        /// the read fails.
        /// </summary>
        private XmlElement UpdateAndGetAccessIofo(IAccessControlComponent accessController, Common.Printer.IPrinter printer)
        {
            // Each refresh has its own try, so a failed version refresh does not stop the API mode
            // refresh or the access read.
            try
            {
                // These two refreshes run before the restriction read, which feeds the version and
                // API mode used later in MergeData.
                Common.Printer.PrinterEx.GetLatestKakinVersion(printer);
            }
            catch (System.Exception ex)
            {
                SystemMonitor.Log.WriteLogByTime("DoImportPrinterSetting", "printer.GetLatestKakinVersion() is Exception", ex.Message);
            }
            try
            {
                printer.RefreshOpenAPIMode();
            }
            catch (System.Exception ex)
            {
                SystemMonitor.Log.WriteLogByTime("DoImportPrinterSetting", "printer.RefreshOpenAPIMode() is Exception", ex.Message);
            }
            // This request lists every access field with no value, asking for all of them.
            XmlDocument xmlPrinter = new XmlDocument();
            // The root is never appended to xmlPrinter as its document element, so it is passed on
            // as a detached element.
            XmlElement root = Common.Tools.ParseToElement(TagName.PrinterControl.PRINTERS, null, xmlPrinter);

            string printerTag = TagName.PrinterControl.PRINTER;
            // The id attribute comes from the printer object, not from the string that was passed
            // to MergeData.
            XmlElement xmlPrinter_printer = Common.Tools.ParseToElement(printerTag, null, new Dictionary<string, string>() { { TagName.Common.ID, printer.GetPrinterID().ToString() } }, xmlPrinter);
            root.AppendChild(xmlPrinter_printer);

            // Each requested field is an empty element. Twenty-one are appended here, and the
            // device password becomes the twenty-second just before the read.
            xmlPrinter_printer.AppendChild(Common.Tools.ParseToElement(TagName.PrinterControl.USERS, null, xmlPrinter));
            xmlPrinter_printer.AppendChild(Common.Tools.ParseToElement(TagName.PrinterControl.USERGROUPS, null, xmlPrinter));
            xmlPrinter_printer.AppendChild(Common.Tools.ParseToElement(TagName.PrinterControl.PINS, null, xmlPrinter));
            xmlPrinter_printer.AppendChild(Common.Tools.ParseToElement(TagName.PrinterControl.LOGINS, null, xmlPrinter));
            xmlPrinter_printer.AppendChild(Common.Tools.ParseToElement(TagName.PrinterControl.APPLICATIONS, null, xmlPrinter));
            xmlPrinter_printer.AppendChild(Common.Tools.ParseToElement(TagName.PrinterControl.DOCUMENTS, null, xmlPrinter));
            xmlPrinter_printer.AppendChild(Common.Tools.ParseToElement(TagName.PrinterControl.HOSTS, null, xmlPrinter));
            xmlPrinter_printer.AppendChild(Common.Tools.ParseToElement(TagName.PrinterControl.NAMEPINS, null, xmlPrinter));
            xmlPrinter_printer.AppendChild(Common.Tools.ParseToElement(TagName.PrinterControl.NAME_PASSWORDS, null, xmlPrinter));
            xmlPrinter_printer.AppendChild(Common.Tools.ParseToElement(TagName.PrinterControl.JOBACCOUNT_MODE, null, xmlPrinter));
            xmlPrinter_printer.AppendChild(Common.Tools.ParseToElement(TagName.PrinterControl.PANEL_ACCESSCONTROL, null, xmlPrinter));
            xmlPrinter_printer.AppendChild(Common.Tools.ParseToElement(TagName.PrinterControl.PANEL_AUTHMETHOD, null, xmlPrinter));
            xmlPrinter_printer.AppendChild(Common.Tools.ParseToElement(TagName.PrinterControl.TRANSMIT_CARDTABLE, null, xmlPrinter));
            xmlPrinter_printer.AppendChild(Common.Tools.ParseToElement(TagName.PrinterControl.CARD_SECONDAUTH_ABLE, null, xmlPrinter));
            xmlPrinter_printer.AppendChild(Common.Tools.ParseToElement(TagName.PrinterControl.INFO_VELROTRO_SYSTEM, null, xmlPrinter));
            xmlPrinter_printer.AppendChild(Common.Tools.ParseToElement(TagName.PrinterControl.JVMVERSION, null, xmlPrinter));
            xmlPrinter_printer.AppendChild(Common.Tools.ParseToElement(TagName.PrinterControl.LOCALUSERS, null, xmlPrinter));
            xmlPrinter_printer.AppendChild(Common.Tools.ParseToElement(TagName.PrinterControl.LOCALGROUPS, null, xmlPrinter));
            xmlPrinter_printer.AppendChild(Common.Tools.ParseToElement(TagName.PrinterControl.ROLES, null, xmlPrinter));
            xmlPrinter_printer.AppendChild(Common.Tools.ParseToElement(TagName.PrinterControl.LDAPAUTHSETUP, null, xmlPrinter));
            xmlPrinter_printer.AppendChild(Common.Tools.ParseToElement(TagName.PrinterControl.SUPPORTEDPERMISSIONS, null, xmlPrinter));
            try
            {
                // Syncronize receives the request before the device password element is added, so
                // the password is not part of what gets synchronised.
                accessController.Syncronize(root, true);
            }
            catch (System.Exception ex)
            {
                SystemMonitor.Log.WriteLogByTime("DoImportPrinterSetting", "accessController.Syncronize(root, true) is Exception", ex.Message);
            }
            // Stays null if the read throws, and GetThePrinterPassword then treats the printer as
            // having no data.
            XmlElement access = null;
            try
            {
                // The password element is added only for the read, so the returned data carries
                // the device password.
                xmlPrinter_printer.AppendChild(Common.Tools.ParseToElement(TagName.PrinterControl.DEVICE_PASSWORD, null, xmlPrinter));
                // The read uses the same root, which by now also asks for the device password.
                access = accessController.GetRestriction(root);
            }
            catch (System.Exception ex)
            {
                SystemMonitor.Log.WriteLogByTime("DoImportPrinterSetting", "accessController.GetRestriction(root, true) is Exception", ex.Message);
            }
            // May be null, in which case GetThePrinterPassword returns an empty string.
            return access;
        }
        /// <summary>
        /// Returns the device password from the child whose id attribute equals printerId. It
        /// returns an empty string when the data is null, the child is missing, or the child has no
        /// password. If several children match, the last one wins.
        /// </summary>
        private string GetThePrinterPassword(XmlElement acessPrinterInfo, string printerId)
        {
            // Starts empty, so any path that finds no password returns an empty string. Both
            // builders then refuse to build a request.
            String devicePassword = string.Empty;
            if (acessPrinterInfo != null)
            {
                // Scans the direct children of the returned element. Each child is expected to
                // describe one printer through its id attribute.
                foreach (XmlNode xmlAccess in acessPrinterInfo.ChildNodes)
                {
                    // Each child must have an id attribute. A child without one throws out of this
                    // method, because this loop sits outside the try.
                    if (xmlAccess.Attributes["id"].Value == printerId)
                    {
                        try
                        {
                            // A matching child without a password element leaves the value as it
                            // was, which may be a password taken from an earlier matching child.
                            if (xmlAccess.SelectSingleNode(TagName.PrinterControl.DEVICE_PASSWORD) != null)
                            {
                                devicePassword = xmlAccess.SelectSingleNode(TagName.PrinterControl.DEVICE_PASSWORD).InnerText;
                            }
                        }
                        catch (System.Exception ex)
                        {
                            // A failure is only logged, and the loop goes on with the next child.
                            SystemMonitor.Log.WriteLogByTime("DoImportPrinterSetting", "get devicepassword is error", ex.Message);
                        }
                    }
                }
            }
            // For null input or no match, this is the empty string set at the start.
            return devicePassword;
        }
        /// <summary>
        /// Builds the bit-by-bit restriction request. It returns null without a device password,
        /// and then nothing is sent. The printer element holds these children in order:
        /// devicepassword, then jobaccountmode and accesscontrolmode when they have values, then
        /// restrictions.
        /// </summary>
        private XmlElement ToXmlElementForSetRestriction(XmlElement targetxmlSynchPrinterSettingNode, string devicePassword, string printerId)
        {
            // A missing password or merged entry returns null here, before any element is created.
            if (String.IsNullOrEmpty(devicePassword) || targetxmlSynchPrinterSettingNode == null)
            {
                return null;
            }
            // A new document owns every element of the request, apart from the synch document.
            XmlDocument xmlPrinter = new XmlDocument();
            XmlElement root = Common.Tools.ParseToElement(TagName.PrinterControl.PRINTERS, null, xmlPrinter);
            string printerTag = TagName.PrinterControl.PRINTER;
            // The printer id attribute is the string that was passed to MergeData.
            XmlElement xmlPrinter_printer = Common.Tools.ParseToElement(printerTag, null, new Dictionary<string, string>() { { TagName.Common.ID, printerId } }, xmlPrinter);
            root.AppendChild(xmlPrinter_printer);

            //制作授权节点
            Dictionary<string, XmlDocument> restrictions = GetTheAcessFromXML(targetxmlSynchPrinterSettingNode, printerId);

            // In this format the password is the first child of the printer element, ahead of the
            // modes and the restrictions.
            xmlPrinter_printer.AppendChild(Common.Tools.ParseToElement(TagName.PrinterControl.DEVICE_PASSWORD, devicePassword, xmlPrinter));

            string jobAccountMode = String.Empty;
            string accessControlMode = String.Empty;

            // An empty document is used when the stored text is empty. Its InnerText is then
            // empty, and no element is added.
            XmlDocument xmlDocumentJobAccountMode = new XmlDocument();
            if (targetxmlSynchPrinterSettingNode.SelectSingleNode(TagName.PrinterControl.JOBACCOUNT_MODE) != null)
            {
                if (!string.IsNullOrEmpty(targetxmlSynchPrinterSettingNode.SelectSingleNode(TagName.PrinterControl.JOBACCOUNT_MODE).InnerText))
                {
                    // The stored mode is escaped XML text. It is parsed, and only its text content
                    // is sent, so a value like "<jobaccountmode>1</jobaccountmode>" becomes "1".
                    // Text that is not well-formed XML throws out of this method.
                    xmlDocumentJobAccountMode.LoadXml(targetxmlSynchPrinterSettingNode.SelectSingleNode(TagName.PrinterControl.JOBACCOUNT_MODE).InnerText);
                }
                // InnerText joins all the text in the parsed markup, so "<m><a>1</a><b>2</b></m>"
                // would be sent as "12".
                jobAccountMode = xmlDocumentJobAccountMode.InnerText;
                if (!String.IsNullOrEmpty(jobAccountMode))
                {
                    // Only a non-empty mode is sent. An empty or absent mode leaves the element
                    // out of the request.
                    xmlPrinter_printer.AppendChild(Common.Tools.ParseToElement(TagName.PrinterControl.JOBACCOUNT_MODE, jobAccountMode, xmlPrinter));
                }
            }

            // The access control mode is handled exactly like the job account mode, using its own
            // tag and its own document.
            XmlDocument xmlDocumentAccessControlMode = new XmlDocument();
            if (targetxmlSynchPrinterSettingNode.SelectSingleNode(TagName.PrinterControl.ACCESS_CONTROL_MODE) != null)
            {
                if (!string.IsNullOrEmpty(targetxmlSynchPrinterSettingNode.SelectSingleNode(TagName.PrinterControl.ACCESS_CONTROL_MODE).InnerText))
                {
                    // As with the job account mode, text that is not well-formed XML throws out of
                    // this method.
                    xmlDocumentAccessControlMode.LoadXml(targetxmlSynchPrinterSettingNode.SelectSingleNode(TagName.PrinterControl.ACCESS_CONTROL_MODE).InnerText);
                }
                // Text of the parsed access control markup, empty when the stored text was empty.
                accessControlMode = xmlDocumentAccessControlMode.InnerText;
                if (!String.IsNullOrEmpty(accessControlMode))
                {
                    xmlPrinter_printer.AppendChild(Common.Tools.ParseToElement(TagName.PrinterControl.ACCESS_CONTROL_MODE, accessControlMode, xmlPrinter));
                }
            }

            // Built with an empty attribute map, so the restrictions element has no attributes.
            XmlElement xmlPrinter_restrictions = Common.Tools.ParseToElement(TagName.PrinterControl.RESTRICTIONS, null, new Dictionary<string, string>() { }, xmlPrinter);
            string accessTagName;
            // Each category document holds a root named after its tag, and the root's children are
            // individual identities. Every identity becomes one item under restrictions, keeping
            // its id.
            foreach (KeyValuePair<string, XmlDocument> xmlDoc in restrictions)
            {
                //nodelist:identity/permissions
                XmlNodeList identityPermissionsCollection = xmlDoc.Value.SelectSingleNode(xmlDoc.Key).ChildNodes;
                // For logins, applications, documents and hosts, the root name is not checked when
                // the dictionary is filled. For those, the root must be named like the tag for
                // this lookup to find it.
                foreach (XmlNode identityPermissions in identityPermissionsCollection)
                {
                    // The identity must have an id attribute. A missing id throws out of this
                    // method.
                    string printerAccessIdendity = identityPermissions.Attributes["id"].Value; //have ldap's _guid_
                    // The item takes the source identity's element name, so each kind of entry
                    // keeps its own tag under restrictions.
                    accessTagName = identityPermissions.Name;
                    XmlElement xmlPrinter_EachItem = Common.Tools.ParseToElement(accessTagName, null, new Dictionary<string, string>() { { TagName.Common.ID, printerAccessIdendity } }, xmlPrinter);
                    // Each identity is appended before its ACL entries are added, so the entries
                    // appear inside it in bit order.
                    xmlPrinter_restrictions.AppendChild(xmlPrinter_EachItem);

                    // The ACL number is written in binary and padded to 13 digits, and each digit
                    // is read from the right. A 1 bit turns the matching function OFF, and a 0 bit
                    // turns it ON. For example, 5 becomes "0000000000101", so Print is OFF,
                    // ColorPrint is ON, PrintInMono is OFF, and the other ten functions are ON.
                    string originACL = "0";
                    // Read from the identity element itself, not from the category root.
                    XmlNode aclNode = identityPermissions.SelectSingleNode(TagName.AccessControl.ACL);
                    try
                    {
                        if (aclNode != null)
                        {
                            // A missing or non-numeric ACL leaves the value "0", which is only one
                            // digit long. In that case just the Print entry is emitted, set to ON.
                            // Values wider than 13 bits, including negative numbers, produce
                            // longer strings, and the switch ignores every position past 12.
                            originACL = Convert.ToString(Int32.Parse(aclNode.InnerText), 2).PadLeft(13, '0');
                        }
                    }
                    catch { }

                    // The loop length follows the string: 13 for a normal value, 1 for the
                    // fallback "0", and more for values wider than 13 bits.
                    for (int i = 0; i < originACL.Length; i++)
                    {
                        switch (i)
                        {
                            // Position i is read from the right end of the string, so i = 0 is the
                            // lowest bit, with value 1.
                            case 0: if (originACL[originACL.Length - 1 - i] == '1')
                                {
                                    xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "OFF", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.Print.ToString().ToUpperInvariant(), xmlPrinter));
                                }
                                else
                                {
                                    xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "ON", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.Print.ToString().ToUpperInvariant(), xmlPrinter));
                                }
                                break;
                            // Second digit from the right, bit value 2.
                            case 1: if (originACL[originACL.Length - 1 - i] == '1')
                                {
                                    xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "OFF", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.ColorPrint.ToString().ToUpperInvariant(), xmlPrinter));
                                }
                                else
                                {
                                    xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "ON", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.ColorPrint.ToString().ToUpperInvariant(), xmlPrinter));
                                }
                                break;
                            // Third digit from the right, bit value 4.
                            case 2: if (originACL[originACL.Length - 1 - i] == '1')
                                {
                                    xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "OFF", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.PrintInMono.ToString().ToUpperInvariant(), xmlPrinter));
                                }
                                else
                                {
                                    xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "ON", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.PrintInMono.ToString().ToUpperInvariant(), xmlPrinter));
                                }
                                break;
                            // Bit value 8. An ACL of 8 turns only this function OFF.
                            case 3: if (originACL[originACL.Length - 1 - i] == '1')
                                {
                                    xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "OFF", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.Copy.ToString().ToUpperInvariant(), xmlPrinter));
                                }
                                else
                                {
                                    xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "ON", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.Copy.ToString().ToUpperInvariant(), xmlPrinter));
                                }
                                break;
                            // Bit value 16.
                            case 4: if (originACL[originACL.Length - 1 - i] == '1')
                                {
                                    xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "OFF", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.ColorCopy.ToString().ToUpperInvariant(), xmlPrinter));
                                }
                                else
                                {
                                    xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "ON", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.ColorCopy.ToString().ToUpperInvariant(), xmlPrinter));
                                }
                                break;
                            // Bit value 32.
                            case 5: if (originACL[originACL.Length - 1 - i] == '1')
                                {
                                    xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "OFF", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.USBMemoryToPrint.ToString().ToUpperInvariant(), xmlPrinter));
                                }
                                else
                                {
                                    xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "ON", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.USBMemoryToPrint.ToString().ToUpperInvariant(), xmlPrinter));
                                }
                                break;
                            // Bit value 64.
                            case 6: if (originACL[originACL.Length - 1 - i] == '1')
                                {
                                    xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "OFF", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.USBMemoryToColorPrint.ToString().ToUpperInvariant(), xmlPrinter));
                                }
                                else
                                {
                                    xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "ON", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.USBMemoryToColorPrint.ToString().ToUpperInvariant(), xmlPrinter));
                                }
                                break;
                            // Bit value 128.
                            case 7: if (originACL[originACL.Length - 1 - i] == '1')
                                {
                                    xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "OFF", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.ScanToEmail.ToString().ToUpperInvariant(), xmlPrinter));
                                }
                                else
                                {
                                    xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "ON", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.ScanToEmail.ToString().ToUpperInvariant(), xmlPrinter));
                                }
                                break;
                            // Bit value 256.
                            case 8: if (originACL[originACL.Length - 1 - i] == '1')
                                {
                                    xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "OFF", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.ScanToNetworkPC.ToString().ToUpperInvariant(), xmlPrinter));
                                }
                                else
                                {
                                    xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "ON", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.ScanToNetworkPC.ToString().ToUpperInvariant(), xmlPrinter));
                                }
                                break;
                            // Bit value 512.
                            case 9: if (originACL[originACL.Length - 1 - i] == '1')
                                {
                                    xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "OFF", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.ScanToUSBMemory.ToString().ToUpperInvariant(), xmlPrinter));
                                }
                                else
                                {
                                    xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "ON", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.ScanToUSBMemory.ToString().ToUpperInvariant(), xmlPrinter));
                                }
                                break;
                            // Bit value 1024.
                            case 10: if (originACL[originACL.Length - 1 - i] == '1')
                                {
                                    xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "OFF", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.FaxSend.ToString().ToUpperInvariant(), xmlPrinter));
                                }
                                else
                                {
                                    xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "ON", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.FaxSend.ToString().ToUpperInvariant(), xmlPrinter));
                                }
                                break;
                            // Bit value 2048.
                            case 11: if (originACL[originACL.Length - 1 - i] == '1')
                                {
                                    xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "OFF", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.ScanToInternetFax.ToString().ToUpperInvariant(), xmlPrinter));
                                }
                                else
                                {
                                    xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "ON", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.ScanToInternetFax.ToString().ToUpperInvariant(), xmlPrinter));
                                }
                                break;
                            // Bit value 4096, the highest bit read. An ACL of 4096 gives
                            // "1000000000000", which turns only this function OFF and the other
                            // twelve ON.
                            case 12: if (originACL[originACL.Length - 1 - i] == '1')
                                {
                                    xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "OFF", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.ScanToFaxServer.ToString().ToUpperInvariant(), xmlPrinter));
                                }
                                else
                                {
                                    xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "ON", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.ScanToFaxServer.ToString().ToUpperInvariant(), xmlPrinter));
                                }
                                break;
                            // Positions 13 and above, which exist only for values wider than 13
                            // bits, land here and add nothing.
                            default: break;
                        }
                    }
                }
            }

            // Appended after the modes, even when no category produced any items.
            xmlPrinter_printer.AppendChild(xmlPrinter_restrictions);

            // Returns the detached root. MergeData masks the password only in a copy made for the
            // log.
            return root;
        }
        /// <summary>
        /// Builds the open API request by joining XML text. The stored job account and access
        /// control modes are inserted as raw markup, not parsed. It returns null when there is no
        /// device password or when setup throws.
        /// </summary>
        private XmlElement ToXmlElementForSetRestrictionOPAPI(XmlElement targetxmlSynchPrinterSettingNode, string devicePassword, string printerId)
        {
            // Only the password is checked here. A null merged entry fails inside the try below,
            // and the outer catch turns that into null.
            if (String.IsNullOrEmpty(devicePassword))
            {
                return null;
            }
            try {
                // A new document owns the request, as in the bit-by-bit builder.
                XmlDocument xmlPrinter = new XmlDocument();
                XmlElement root = Common.Tools.ParseToElement(TagName.PrinterControl.PRINTERS, null, xmlPrinter);
                string printerTag = TagName.PrinterControl.PRINTER;
                XmlElement xmlPrinter_printer = Common.Tools.ParseToElement(printerTag, null, new Dictionary<string, string>() { { TagName.Common.ID, printerId } }, xmlPrinter);
                root.AppendChild(xmlPrinter_printer);
                //making access node
                Dictionary<string, string> restrictions = GetTheAcessFromXMLOPA(targetxmlSynchPrinterSettingNode, printerId);

                // Empty strings are used when an element is absent, so nothing is inserted for
                // that mode.
                string jobAccountMode = String.Empty;
                string accessControlMode = String.Empty;
                if (targetxmlSynchPrinterSettingNode.SelectSingleNode(TagName.PrinterControl.JOBACCOUNT_MODE) != null)
                {
                    // InnerText gives back the stored markup as text, such as
                    // "<jobaccountmode>1</jobaccountmode>". That text is inserted as an element
                    // exactly as stored, rather than reduced to "1".
                    jobAccountMode = targetxmlSynchPrinterSettingNode.SelectSingleNode(TagName.PrinterControl.JOBACCOUNT_MODE).InnerText;
                }
                if (targetxmlSynchPrinterSettingNode.SelectSingleNode(TagName.PrinterControl.ACCESS_CONTROL_MODE) != null)
                {
                    // The access control mode works the same way: its stored text becomes raw
                    // markup in the request.
                    accessControlMode = targetxmlSynchPrinterSettingNode.SelectSingleNode(TagName.PrinterControl.ACCESS_CONTROL_MODE).InnerText;
                }
                // The device password is escaped before it is joined into the markup.
                string accessInfo = "<devicepassword>" + System.Security.SecurityElement.Escape(devicePassword.ToString()) + "</devicepassword>" + jobAccountMode + accessControlMode + "<restrictions>";
                // The categories are joined with no wrapper of their own, so every item from every
                // category sits directly inside restrictions.
                foreach (KeyValuePair<string, string> key in restrictions)
                {
                    accessInfo = accessInfo + key.Value;
                }
                accessInfo = accessInfo + "</restrictions>";
                try
                {
                    // If the joined text is not valid XML, the failure is only logged. The printer
                    // element then stays empty and the root is still returned and sent.
                    xmlPrinter_printer.InnerXml = accessInfo;
                }
                catch (System.Exception ex)
                {
                    SystemMonitor.Log.WriteLogByTime("DoImportPrinterSetting", "root xmlPrinter.InnerXml is error ", ex.Message);
                }
                // Returned even when the assignment above failed.
                return root;
            } catch(System.Exception ex) {
                SystemMonitor.Log.WriteLogByTime("DoImportPrinterSetting", "root xmlPrinter.InnerXml is error return null", ex.Message);
                // A null result makes MergeData skip both logging and sending.
                return null;
            }
        }

        /// <summary>
        /// Parses each stored category (users, user groups, PINs, logins, applications, documents,
        /// hosts) into its own document, keyed by tag. A category whose node is missing or empty,
        /// or whose text does not parse, is silently left out.
        /// </summary>
        private Dictionary<string, XmlDocument> GetTheAcessFromXML(XmlElement targetxmlSynchPrinterSettingNode, string printerId)
        {
            // Keyed by category tag. The bit-by-bit builder walks these documents.
            Dictionary<string, XmlDocument> access = new Dictionary<string, XmlDocument>();
            //nodelist:users/item/name
            try
            {
                // Each category sits in its own try, so a failure in one category does not stop
                // the others.
                XmlDocument xmlDoc1 = new XmlDocument();
                XmlNode usersNode = targetxmlSynchPrinterSettingNode.SelectSingleNode(AccessControlXmlTools.UserTag);
                if (usersNode != null && !String.IsNullOrEmpty(usersNode.InnerText))
                {
                    // The stored text is itself XML, kept as the element's text, and is parsed
                    // here into a separate document.
                    xmlDoc1.LoadXml(usersNode.InnerText);
                    // Kept only when the parsed root is named like the tag, because the builder
                    // later selects the root by that name.
                    XmlNode usersAccessNode = xmlDoc1.SelectSingleNode(AccessControlXmlTools.UserTag);
                    if (usersAccessNode != null)
                    {
                        access[AccessControlXmlTools.UserTag] = xmlDoc1;
                    }
                }

            }
            catch { }
            //nodeList:usergroups/item/name
            try
            {
                XmlDocument xmlDoc2 = new XmlDocument();
                XmlNode usergroupsNode = targetxmlSynchPrinterSettingNode.SelectSingleNode(AccessControlXmlTools.UserGroupTag);
                if (usergroupsNode != null && !String.IsNullOrEmpty(usergroupsNode.InnerText))
                {
                    xmlDoc2.LoadXml(usergroupsNode.InnerText);
                    // Same root-name check as for users.
                    if (xmlDoc2.SelectSingleNode(AccessControlXmlTools.UserGroupTag) != null)
                    {
                        access[AccessControlXmlTools.UserGroupTag] = xmlDoc2;
                    }
                }
            }
            catch { }
            //nodeList:pins/item/name
            try
            {
                // The document is created even when the text is empty. The root check below then
                // finds nothing.
                XmlDocument xmlDoc3 = new XmlDocument();
                XmlNode PinsNode = targetxmlSynchPrinterSettingNode.SelectSingleNode(AccessControlXmlTools.PinTag);
                if (PinsNode != null && !String.IsNullOrEmpty(PinsNode.InnerText))
                {
                    xmlDoc3.LoadXml(PinsNode.InnerText);
                }
                // An empty document has no root, so a missing PIN list is skipped here without an
                // exception.
                if (xmlDoc3.SelectSingleNode(AccessControlXmlTools.PinTag) != null)
                {
                    access[AccessControlXmlTools.PinTag] = xmlDoc3;
                }
            }
            catch { }
            //nodeList:logins/item/name
            try
            {
                // Logins, applications, documents and hosts have no null check. A missing node
                // throws inside the try and the category is dropped.
                XmlDocument xmlDoc4 = new XmlDocument();
                xmlDoc4.LoadXml(targetxmlSynchPrinterSettingNode.SelectSingleNode(AccessControlXmlTools.LoginTag).InnerText);
                // Stored without a root-name check. A root with another name fails later in the
                // builder, not here.
                access[AccessControlXmlTools.LoginTag] = xmlDoc4;
            }
            catch { }
            //nodelist:applications/item/name
            try
            {
                XmlDocument xmlDoc5 = new XmlDocument();
                xmlDoc5.LoadXml(targetxmlSynchPrinterSettingNode.SelectSingleNode(AccessControlXmlTools.ApplicationTag).InnerText);
                access[AccessControlXmlTools.ApplicationTag] = xmlDoc5;
            }
            catch { }
            //nodeList:documents/item/name
            try
            {
                XmlDocument xmlDoc6 = new XmlDocument();
                xmlDoc6.LoadXml(targetxmlSynchPrinterSettingNode.SelectSingleNode(AccessControlXmlTools.DocumentTag).InnerText);
                access[AccessControlXmlTools.DocumentTag] = xmlDoc6;
            }
            catch { }
            //nodeList:hosts/item/name
            try
            {
                XmlDocument xmlDoc9 = new XmlDocument();
                xmlDoc9.LoadXml(targetxmlSynchPrinterSettingNode.SelectSingleNode(AccessControlXmlTools.HostTag).InnerText);
                access[AccessControlXmlTools.HostTag] = xmlDoc9;
            }
            catch { }
            // Holds at most seven entries, one for each category named in the summary.
            return access;
        }
        /// <summary>
        /// Same idea as GetTheAcessFromXML, but each value is the inner markup of the category
        /// root, ready to be joined into the open API request. This version also covers name pins,
        /// name passwords, local groups, roles, LDAP setup and "lsupportedpermissions". Categories
        /// that are missing or fail to parse are left out.
        /// </summary>
        private Dictionary<string, string> GetTheAcessFromXMLOPA(XmlElement targetxmlSynchPrinterSettingNode, string printerId)
        {
            // The values here are markup strings, not documents.
            Dictionary<string, string> access = new Dictionary<string, string>();
            //nodelist:users/item/name
            try
            {
                XmlDocument xmlDoc1 = new XmlDocument();
                XmlNode usersNode = targetxmlSynchPrinterSettingNode.SelectSingleNode(AccessControlXmlTools.UserTag);
                if (usersNode != null && !String.IsNullOrEmpty(usersNode.InnerText))
                {
                    xmlDoc1.LoadXml(usersNode.InnerText);
                    XmlNode usersAccessNode = xmlDoc1.SelectSingleNode(AccessControlXmlTools.UserTag);
                    if (usersAccessNode != null)
                    {
                        // InnerXml drops the users wrapper, so only the identity items are kept
                        // for joining.
                        access[AccessControlXmlTools.UserTag] = usersAccessNode.InnerXml;
                    }
                }

            }
            catch { }
            //nodeList:usergroups/item/name
            try
            {
                XmlDocument xmlDoc2 = new XmlDocument();
                XmlNode usergroupsNode = targetxmlSynchPrinterSettingNode.SelectSingleNode(AccessControlXmlTools.UserGroupTag);
                if (usergroupsNode != null && !String.IsNullOrEmpty(usergroupsNode.InnerText))
                {
                    xmlDoc2.LoadXml(usergroupsNode.InnerText);
                    if (xmlDoc2.SelectSingleNode(AccessControlXmlTools.UserGroupTag) != null)
                    {
                        // User groups are kept as the same wrapper-free markup.
                        access[AccessControlXmlTools.UserGroupTag] = xmlDoc2.SelectSingleNode(AccessControlXmlTools.UserGroupTag).InnerXml;
                    }
                }
            }
            catch { }
            //nodeList:pins/item/name
            try
            {
                XmlDocument xmlDoc3 = new XmlDocument();
                XmlNode PinsNode = targetxmlSynchPrinterSettingNode.SelectSingleNode(AccessControlXmlTools.PinTag);
                if (PinsNode != null && !String.IsNullOrEmpty(PinsNode.InnerText))
                {
                    xmlDoc3.LoadXml(PinsNode.InnerText);
                }
                if (xmlDoc3.SelectSingleNode(AccessControlXmlTools.PinTag) != null)
                {
                    // PINs are kept as wrapper-free markup, after the root check.
                    access[AccessControlXmlTools.PinTag] = xmlDoc3.SelectSingleNode(AccessControlXmlTools.PinTag).InnerXml;
                }
            }
            catch { }
            //nodeList:logins/item/name
            try
            {
                XmlDocument xmlDoc4 = new XmlDocument();
                xmlDoc4.LoadXml(targetxmlSynchPrinterSettingNode.SelectSingleNode(AccessControlXmlTools.LoginTag).InnerText);
                // Unlike the bit-by-bit version, a root with another name makes this selection
                // null, and the catch drops the category.
                access[AccessControlXmlTools.LoginTag] = xmlDoc4.SelectSingleNode(AccessControlXmlTools.LoginTag).InnerXml;
            }
            catch { }
            try
            {
                // Applications, documents and hosts are rewritten through getAcessXml, which turns
                // each ACL number into per-function ON/OFF entries. The other categories pass
                // through unchanged.
                access[AccessControlXmlTools.ApplicationTag] = getAcessXml(AccessControlXmlTools.ApplicationTag, targetxmlSynchPrinterSettingNode);
            } catch { }
            try
            {
                // Documents are rebuilt the same way as applications.
                access[AccessControlXmlTools.DocumentTag] = getAcessXml(AccessControlXmlTools.DocumentTag, targetxmlSynchPrinterSettingNode);
            }
            catch { }
            try
            {
                // Hosts are rebuilt the same way as applications.
                access[AccessControlXmlTools.HostTag] = getAcessXml(AccessControlXmlTools.HostTag, targetxmlSynchPrinterSettingNode);
            }
            catch { }
            //nodeList:namepins/item/name
            try
            {
                XmlDocument xmlDoc5 = new XmlDocument();
                xmlDoc5.LoadXml(targetxmlSynchPrinterSettingNode.SelectSingleNode(AccessControlXmlTools.NamepinsTag).InnerText);
                // Name pins pass through as parsed, with no ACL rewriting.
                access[AccessControlXmlTools.NamepinsTag] = xmlDoc5.SelectSingleNode(AccessControlXmlTools.NamepinsTag).InnerXml;
            }
            catch { }
            //nodeList:namepasswords/item/name
            try
            {
                XmlDocument xmlDoc6 = new XmlDocument();
                xmlDoc6.LoadXml(targetxmlSynchPrinterSettingNode.SelectSingleNode(AccessControlXmlTools.NamepasswordsTag).InnerText);
                // Name passwords pass through the same way as name pins.
                access[AccessControlXmlTools.NamepasswordsTag] = xmlDoc6.SelectSingleNode(AccessControlXmlTools.NamepasswordsTag).InnerXml;
            }
            catch { }
            //nodeList:localgroups/item/name
            try
            {
                XmlDocument xmlDoc7 = new XmlDocument();
                xmlDoc7.LoadXml(targetxmlSynchPrinterSettingNode.SelectSingleNode(AccessControlXmlTools.LocalgroupsTag).InnerText);
                // Local groups pass through as their inner markup.
                access[AccessControlXmlTools.LocalgroupsTag] = xmlDoc7.SelectSingleNode(AccessControlXmlTools.LocalgroupsTag).InnerXml;
            }
            catch { }
            //nodeList:roles/item/name
            try
            {
                XmlDocument xmlDoc8 = new XmlDocument();
                xmlDoc8.LoadXml(targetxmlSynchPrinterSettingNode.SelectSingleNode(AccessControlXmlTools.RolesTag).InnerText);
                // Roles pass through as their inner markup.
                access[AccessControlXmlTools.RolesTag] = xmlDoc8.SelectSingleNode(AccessControlXmlTools.RolesTag).InnerXml;
            }
            catch { }
            //ldapauthsetup
            try
            {
                XmlDocument xmlDocLdap = new XmlDocument();
                xmlDocLdap.LoadXml(targetxmlSynchPrinterSettingNode.SelectSingleNode(AccessControlXmlTools.LdapauthsetupTag).InnerText);
                // LDAP setup passes through as its inner markup.
                access[AccessControlXmlTools.LdapauthsetupTag] = xmlDocLdap.SelectSingleNode(AccessControlXmlTools.LdapauthsetupTag).InnerXml;
            }
            catch { }
            // This reads the element literally named "lsupportedpermissions", not the supported
            // permissions tag used during the merge.
            try
            {
                XmlDocument xmlDocLdap = new XmlDocument();
                // Parsed and unwrapped like the other pass-through categories.
                xmlDocLdap.LoadXml(targetxmlSynchPrinterSettingNode.SelectSingleNode("lsupportedpermissions").InnerText);
                access["lsupportedpermissions"] = xmlDocLdap.SelectSingleNode("lsupportedpermissions").InnerXml;
            }
            catch { }
            // Holds up to thirteen entries. The open API builder joins them in the dictionary's
            // enumeration order.
            return access;
        }
        /// <summary>
        /// Rebuilds one category in the same ON/OFF item format as ToXmlElementForSetRestriction
        /// and returns the inner markup of the rebuilt root. A missing node, text that does not
        /// parse, or an identity without an id throws to the caller, which then drops the whole
        /// category.
        /// </summary>
        private string getAcessXml(string nodeName, XmlNode targetxmlSynchPrinterSettingNode)
        {
            // The stored text is parsed first. A missing node or bad markup throws here, to the
            // caller.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(targetxmlSynchPrinterSettingNode.SelectSingleNode(nodeName).InnerText);
            XmlDocument newXmlDoc = new XmlDocument();
            // The new root has the category's name, so the rebuilt markup keeps the same shape as
            // the input.
            XmlElement newDocNode = newXmlDoc.CreateElement(nodeName);
            newXmlDoc.AppendChild(newDocNode);
            // Only direct children of the category root are rebuilt, and each of them must carry
            // an id attribute.
            foreach (XmlNode item in xmlDoc.SelectSingleNode(nodeName).ChildNodes)
            {

                string printerAccessIdendity = item.Attributes["id"].Value; //have ldap's _guid_
                string accessTagName = item.Name;
                // The rebuilt item is made from the source item's name and id only. Nothing else
                // from the source item is copied, apart from the ACL decoding below.
                XmlElement xmlPrinter_EachItem = Common.Tools.ParseToElement(accessTagName, null, new Dictionary<string, string>() { { TagName.Common.ID, printerAccessIdendity } }, newXmlDoc);
                XmlNode aclNode = item.SelectSingleNode(TagName.AccessControl.ACL);
                // Appended before the ACL entries are added, and those entries then appear inside
                // it in bit order.
                newDocNode.AppendChild(xmlPrinter_EachItem);
                // The decoding matches the non-open-API builder. A set bit means OFF, a missing or
                // unparsable ACL yields only Print ON, and bits beyond position 12 are ignored.
                string originACL = "0";
                try
                {
                    if (aclNode != null)
                    {
                        // An ACL of 3 gives "0000000000011", so Print and ColorPrint are OFF and
                        // the other eleven functions are ON.
                        originACL = Convert.ToString(Int32.Parse(aclNode.InnerText), 2).PadLeft(13, '0');
                    }
                }
                catch { }
                // Same loop as in the bit-by-bit builder. Its length is 13 for normal values.
                for (int i = 0; i < originACL.Length; i++)
                {
                    switch (i)
                    {
                        case 0:
                            // Lowest digit, bit value 1.
                            if (originACL[originACL.Length - 1 - i] == '1')
                            {
                                xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "OFF", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.Print.ToString().ToUpperInvariant(), newXmlDoc));
                            }
                            else
                            {
                                xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "ON", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.Print.ToString().ToUpperInvariant(), newXmlDoc));
                            }
                            break;
                        case 1:
                            // Bit value 2.
                            if (originACL[originACL.Length - 1 - i] == '1')
                            {
                                xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "OFF", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.ColorPrint.ToString().ToUpperInvariant(), newXmlDoc));
                            }
                            else
                            {
                                xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "ON", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.ColorPrint.ToString().ToUpperInvariant(), newXmlDoc));
                            }
                            break;
                        case 2:
                            // Bit value 4.
                            if (originACL[originACL.Length - 1 - i] == '1')
                            {
                                xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "OFF", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.PrintInMono.ToString().ToUpperInvariant(), newXmlDoc));
                            }
                            else
                            {
                                xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "ON", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.PrintInMono.ToString().ToUpperInvariant(), newXmlDoc));
                            }
                            break;
                        case 3:
                            // Bit value 8.
                            if (originACL[originACL.Length - 1 - i] == '1')
                            {
                                xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "OFF", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.Copy.ToString().ToUpperInvariant(), newXmlDoc));
                            }
                            else
                            {
                                xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "ON", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.Copy.ToString().ToUpperInvariant(), newXmlDoc));
                            }
                            break;
                        case 4:
                            if (originACL[originACL.Length - 1 - i] == '1')
                            {
                                xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "OFF", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.ColorCopy.ToString().ToUpperInvariant(), newXmlDoc));
                            }
                            else
                            {
                                xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "ON", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.ColorCopy.ToString().ToUpperInvariant(), newXmlDoc));
                            }
                            break;
                        case 5:
                            if (originACL[originACL.Length - 1 - i] == '1')
                            {
                                xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "OFF", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.USBMemoryToPrint.ToString().ToUpperInvariant(), newXmlDoc));
                            }
                            else
                            {
                                xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "ON", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.USBMemoryToPrint.ToString().ToUpperInvariant(), newXmlDoc));
                            }
                            break;
                        case 6:
                            if (originACL[originACL.Length - 1 - i] == '1')
                            {
                                xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "OFF", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.USBMemoryToColorPrint.ToString().ToUpperInvariant(), newXmlDoc));
                            }
                            else
                            {
                                xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "ON", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.USBMemoryToColorPrint.ToString().ToUpperInvariant(), newXmlDoc));
                            }
                            break;
                        case 7:
                            if (originACL[originACL.Length - 1 - i] == '1')
                            {
                                xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "OFF", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.ScanToEmail.ToString().ToUpperInvariant(), newXmlDoc));
                            }
                            else
                            {
                                xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "ON", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.ScanToEmail.ToString().ToUpperInvariant(), newXmlDoc));
                            }
                            break;
                        case 8:
                            if (originACL[originACL.Length - 1 - i] == '1')
                            {
                                xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "OFF", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.ScanToNetworkPC.ToString().ToUpperInvariant(), newXmlDoc));
                            }
                            else
                            {
                                xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "ON", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.ScanToNetworkPC.ToString().ToUpperInvariant(), newXmlDoc));
                            }
                            break;
                        case 9:
                            if (originACL[originACL.Length - 1 - i] == '1')
                            {
                                xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "OFF", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.ScanToUSBMemory.ToString().ToUpperInvariant(), newXmlDoc));
                            }
                            else
                            {
                                xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "ON", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.ScanToUSBMemory.ToString().ToUpperInvariant(), newXmlDoc));
                            }
                            break;
                        case 10:
                            if (originACL[originACL.Length - 1 - i] == '1')
                            {
                                xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "OFF", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.FaxSend.ToString().ToUpperInvariant(), newXmlDoc));
                            }
                            else
                            {
                                xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "ON", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.FaxSend.ToString().ToUpperInvariant(), newXmlDoc));
                            }
                            break;
                        case 11:
                            if (originACL[originACL.Length - 1 - i] == '1')
                            {
                                xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "OFF", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.ScanToInternetFax.ToString().ToUpperInvariant(), newXmlDoc));
                            }
                            else
                            {
                                xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "ON", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.ScanToInternetFax.ToString().ToUpperInvariant(), newXmlDoc));
                            }
                            break;
                        case 12:
                            // Bit value 4096, the last position read.
                            if (originACL[originACL.Length - 1 - i] == '1')
                            {
                                xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "OFF", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.ScanToFaxServer.ToString().ToUpperInvariant(), newXmlDoc));
                            }
                            else
                            {
                                xmlPrinter_EachItem.AppendChild(Common.Tools.ParseToElement(TagName.Common.ACL, "ON", TagName.Common.ITEM, AccessControlXmlTools.AccessControlList.ScanToFaxServer.ToString().ToUpperInvariant(), newXmlDoc));
                            }
                            break;
                        default: break;
                    }
                }
            }
            // Returns the new root's InnerXml, so only the rebuilt items come back and the
            // category wrapper is dropped. This matches how the other categories are joined.
            return newXmlDoc.SelectSingleNode(nodeName).InnerXml;
        }
    }
}
