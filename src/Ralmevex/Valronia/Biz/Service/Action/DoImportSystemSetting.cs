/*
 * Merges imported system settings into the settings being synchronized and saves the merged
 * document. The constructor finds the SystemSetting file in each list. MergeData copies imported
 * values onto entries with the same SettingKey, or appends entries the synchronized side lacks.
 * DoSave writes whatever the in-memory document holds, so it has to come after MergeData.
 */
using System;
using System.Web;
using System.Xml;
using System.Xml.Linq;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Ralmevex.Valronia.Biz.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class DoImportSystemSetting
    {
        private  XmlDocument xmlImportSystemSetting;
        private  XmlDocument xmlSynchSystemSetting;
        private  XmlNodeList xmlImportSystemSettingNodeList;
        private  XmlNodeList xmlSynchSystemSettingNodeList;
        public DoImportSystemSetting(List<string> importFiles, List<string> synchFiles)
        {
            // Picks the first file whose name becomes SystemSetting once _X.xml is removed:
            // SystemSetting_X.xml is chosen, PrinterSetting_X.xml is not. With no match, Find
            // returns null and the node list stays unset.
            string importSystemSettingFile = importFiles.Find(file => { return Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "SystemSetting"; });
            xmlImportSystemSetting = new XmlDocument();
            if (importSystemSettingFile != null)
            {
                xmlImportSystemSetting.Load(importSystemSettingFile);
                // Entries are read from /SystemSetting/SystemSetting, and each one holds a
                // SettingKey and a SettingValue child.
                xmlImportSystemSettingNodeList = xmlImportSystemSetting.SelectNodes("/SystemSetting/SystemSetting");
            }
            string synchSystemSettingFile = synchFiles.Find(file => { return Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "SystemSetting"; });
            xmlSynchSystemSetting = new XmlDocument();
            if (synchSystemSettingFile != null)
            {
                xmlSynchSystemSetting.Load(synchSystemSettingFile);
                xmlSynchSystemSettingNodeList = xmlSynchSystemSetting.SelectNodes("/SystemSetting/SystemSetting");
            }
        }

        public void MergeData()
        {
            // DBversionFlag decides whether an imported Collect.Password is passed through
            // DoImport.EncryptedPasswordData. It is set when DoImport.VerCompare of the imported
            // DBversion against 1.0.15 returns false, or when the import has no DBversion entry at
            // all.
            bool DBversionFlag = false;
            bool isDBversion = false;
            // MergeData needs both files to have been found by the constructor, because it
            // iterates both node lists.
            foreach (XmlElement xe in xmlImportSystemSettingNodeList)
            {
                if (xe.SelectSingleNode("SettingKey").InnerText.Equals("DBversion"))
                {
                    isDBversion = true;
                    if (!DoImport.VerCompare(xe.SelectSingleNode("SettingValue").InnerText, "1.0.15"))
                    {
                        DBversionFlag = true;
                    }
                }
            }
            if (!isDBversion)
            {
                DBversionFlag = true;
            }
            foreach (XmlElement xe in xmlImportSystemSettingNodeList)
            {
                //in设置读取
                string skey = xe.SelectSingleNode("SettingKey").InnerText;
                // language and pagelang keep their synchronized values and are neither copied nor
                // appended.
                if (skey != "language" && skey != "pagelang")
                {
                    XmlNode nodeKey = xe.SelectSingleNode("SettingKey");
                    if (nodeKey != null)
                    {
                        XmlNode targetNode = null;
                        // The loop does not stop at a hit, so if the synchronized file repeats a
                        // key, the last matching entry is the one updated.
                        foreach (XmlElement xeserver in xmlSynchSystemSettingNodeList)
                        {
                            XmlNode serverKey = xeserver.SelectSingleNode("SettingKey");
                            if (serverKey != null && nodeKey.InnerText == serverKey.InnerText)
                            {
                                targetNode = xeserver;
                            }
                        }

                        if (targetNode != null)
                        {
                            // DBversion and Version keep the synchronized side's values and are
                            // never overwritten by the import.
                            if (!targetNode.SelectSingleNode("SettingKey").InnerText.Equals("DBversion") && !targetNode.SelectSingleNode("SettingKey").InnerText.Equals("Version"))
                            {
                                XmlNode xmlImportPropertyNode = xe.SelectSingleNode("SettingValue");
                                XmlNode sPropertyNode = targetNode.SelectSingleNode("SettingValue");
                                if (sPropertyNode != null && xmlImportPropertyNode != null)
                                {
                                    sPropertyNode.InnerText = xmlImportPropertyNode.InnerText;
                                    if (xe.SelectSingleNode("SettingKey").InnerText.Equals("Collect.Password"))
                                    {
                                        // An empty imported password is copied as is, without
                                        // encryption.
                                        if (DBversionFlag && xe.SelectSingleNode("SettingValue").InnerText != "")
                                        {
                                            sPropertyNode.InnerText = DoImport.EncryptedPasswordData(xmlImportPropertyNode.InnerText);
                                        }
                                    }
                                }
                            };
                        }
                        else
                        {
                            // Keys missing from the synchronized file are appended as a copy of
                            // the imported entry under the SystemSetting root.
                            XmlElement newSetNode = xmlSynchSystemSetting.CreateElement(xe.Name);
                            newSetNode.InnerXml = xe.InnerXml;
                            xmlSynchSystemSetting.SelectSingleNode("SystemSetting").AppendChild(newSetNode);
                        }
                    }
                }
            }
        }

        //更新插入的设置项目
        public void DoSave(string path)
        {
            // The file is saved as SystemSetting_X.xml in the given folder, a name that matches
            // the pattern the constructor searches for.
            xmlSynchSystemSetting.Save(Path.Combine(path, "SystemSetting_X.xml"));
        }
    }
}
