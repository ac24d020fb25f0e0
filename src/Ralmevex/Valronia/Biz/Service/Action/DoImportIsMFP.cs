/*
 * Merges printer records of the IsMFP and IsMFPTheNew tables from an imported set of XML files
 * into a synchronised set. The constructor loads the import and synch file of each table that is
 * found among the given paths. MergeID marks matched import entries with "_S", DeleteWithoutS
 * filters out the unmarked ones, and DeleteS removes the mark. Dosave copies the import entries
 * that are new by PrinterId and UpdateTime into the synch documents and saves only those that have
 * a root element. The documents and node lists are shared by all these steps, and each step relies
 * on the previous one having run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using System.Text.RegularExpressions;
using Ralmevex.Valronia.Biz.DatabaseAccess;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// State lives in the fields between calls, so one instance has to carry a whole import from
    /// MergeID through Dosave.
    /// </summary>
    public class DoImportIsMFP : DoImport
    {
        /// <summary>
        /// Import-side documents; always created, and left without a root when no matching file
        /// exists.
        /// </summary>
        private XmlDocument xmlImportIsMFP;
        /// <summary>
        /// Synch-side documents; Dosave adds to these and saves them.
        /// </summary>
        private XmlDocument xmlSynchIsMFP;
        private XmlDocument xmlImportIsMFPTheNew;
        private XmlDocument xmlSynchIsMFPTheNew;
        /// <summary>
        /// Import IsMFP entries; null when no import file was found. DeleteWithoutS selects them
        /// again after replacing the document's XML.
        /// </summary>
        private XmlNodeList xmlImportIsMFPNodeList;
        private XmlNodeList xmlSynchIsMFPNodeList;
        /// <summary>
        /// Import IsMFPTheNew entries; null without that import file.
        /// </summary>
        private XmlNodeList xmlImportIsMFPTheNewNodeList;
        private XmlNodeList xmlSynchIsMFPTheNewNodeList;

        /// <summary>
        /// Paths are matched by file name with "_X.xml" removed, e.g. "IsMFP_X.xml" maps to IsMFP
        /// and "IsMFPTheNew_X.xml" to IsMFPTheNew. The first match in each list wins.
        /// </summary>
        public DoImportIsMFP(List<string> importFiles, List<string> synchFiles)
        {
            // The stripped name must equal "IsMFP" exactly, so the TheNew file is not picked up
            // here.
            string importIsMFPFile = importFiles.Find(file => Regex.Replace(new FileInfo(file).Name, @"[_]X[.]xml", string.Empty) == "IsMFP");
            xmlImportIsMFP = new XmlDocument();
            if (importIsMFPFile != null)
            {
                xmlImportIsMFP.Load(importIsMFPFile);
                xmlImportIsMFPNodeList = xmlImportIsMFP.SelectNodes("/IsMFP/IsMFP");
            }
            string synchIsMFPFile = synchFiles.Find(file => Regex.Replace(new FileInfo(file).Name, @"[_]X[.]xml", string.Empty) == "IsMFP");
            xmlSynchIsMFP = new XmlDocument();
            if (synchIsMFPFile != null)
            {
                xmlSynchIsMFP.Load(synchIsMFPFile);
                xmlSynchIsMFPNodeList = xmlSynchIsMFP.SelectNodes("/IsMFP/IsMFP");
            }

            string importIsMFPTheNewFile = importFiles.Find(file => Regex.Replace(new FileInfo(file).Name, @"[_]X[.]xml", string.Empty) == "IsMFPTheNew");
            xmlImportIsMFPTheNew = new XmlDocument();
            if (importIsMFPTheNewFile != null)
            {
                xmlImportIsMFPTheNew.Load(importIsMFPTheNewFile);
                xmlImportIsMFPTheNewNodeList = xmlImportIsMFPTheNew.SelectNodes("/IsMFPTheNew/IsMFPTheNew");
            }
            string synchIsMFPTheNewFile = synchFiles.Find(file => Regex.Replace(new FileInfo(file).Name, @"[_]X[.]xml", string.Empty) == "IsMFPTheNew");
            xmlSynchIsMFPTheNew = new XmlDocument();
            if (synchIsMFPTheNewFile != null)
            {
                xmlSynchIsMFPTheNew.Load(synchIsMFPTheNewFile);
                xmlSynchIsMFPTheNewNodeList = xmlSynchIsMFPTheNew.SelectNodes("/IsMFPTheNew/IsMFPTheNew");
            }
        }
        /// <summary>
        /// Every import entry whose PrinterId equals importPrinterId gets synchPrinterId with "_S"
        /// appended; e.g. "3" mapped to "9" becomes "9_S". The suffix keeps a later call from
        /// matching the same entry again.
        /// </summary>
        public override void MergeID(string importPrinterId, string synchPrinterId)
        {

            // Each list is processed only if its import file was loaded.
            if (xmlImportIsMFPNodeList != null)
            foreach (XmlElement xe in xmlImportIsMFPNodeList)
            {
                // Each entry is expected to have a PrinterId child; the text must match exactly.
                if (xe.SelectSingleNode("PrinterId").InnerText == importPrinterId)
                {
                    xe.SelectSingleNode("PrinterId").InnerText = synchPrinterId + "_S";
                }
            }

            if (xmlImportIsMFPTheNewNodeList != null)
            foreach (XmlElement xe in xmlImportIsMFPTheNewNodeList)
            {
                if (xe.SelectSingleNode("PrinterId").InnerText == importPrinterId)
                {
                    xe.SelectSingleNode("PrinterId").InnerText = synchPrinterId + "_S";
                }
            }
        }

        /// <summary>
        /// Keeps only the import entries whose PrinterId contains "_S", that is, those that MergeID
        /// mapped.
        /// </summary>
        public override void DeleteWithoutS()
        {
            // An empty IsMFP document ends the method here, so IsMFPTheNew entries are then left
            // unfiltered as well.
            if (string.IsNullOrEmpty(xmlImportIsMFP.InnerXml))
                return;
            XmlDocument tempXmlDoc = new XmlDocument();
            tempXmlDoc.LoadXml(xmlImportIsMFP.InnerXml);
            XmlNodeList nodes = tempXmlDoc.SelectNodes("/IsMFP/IsMFP");
            // The loop counts down so that removals never move an entry that has not been checked
            // yet.
            for (int i = nodes.Count - 1; i >= 0; i--)
            {
                XmlNode node = nodes.Item(i);
                if (!(nodes.Item(i).SelectSingleNode("PrinterId").InnerText.ToString().Contains("_S")))
                {
                    node.ParentNode.RemoveChild(node);
                }
            }
            // Replacing InnerXml discards the old nodes, so the list is selected again from the
            // rebuilt document.
            xmlImportIsMFP.InnerXml = tempXmlDoc.InnerXml;
            xmlImportIsMFPNodeList = xmlImportIsMFP.SelectNodes("/IsMFP/IsMFP");

            // No IsMFPTheNew import file means no XML to filter.
            if (string.IsNullOrEmpty(xmlImportIsMFPTheNew.InnerXml))
                return;
            XmlDocument tempXmlDoc1 = new XmlDocument();
            tempXmlDoc1.LoadXml(xmlImportIsMFPTheNew.InnerXml);
            XmlNodeList nodes1 = tempXmlDoc1.SelectNodes("/IsMFPTheNew/IsMFPTheNew");
            for (int i = nodes1.Count - 1; i >= 0; i--)
            {
                XmlNode node = nodes1.Item(i);
                if (!(nodes1.Item(i).SelectSingleNode("PrinterId").InnerText.ToString().Contains("_S")))
                {
                    node.ParentNode.RemoveChild(node);
                }
            }
            xmlImportIsMFPTheNew.InnerXml = tempXmlDoc1.InnerXml;
            xmlImportIsMFPTheNewNodeList = xmlImportIsMFPTheNew.SelectNodes("/IsMFPTheNew/IsMFPTheNew");
        }

        /// <summary>
        /// Strips the "_S" mark so the ids again equal the synch printer ids, e.g. "9_S" becomes
        /// "9".
        /// </summary>
        public override void DeleteS()
        {
            if (xmlImportIsMFPNodeList != null)
            foreach (XmlElement xe in xmlImportIsMFPNodeList)
            {
                string temp = xe.SelectSingleNode("PrinterId").InnerText;
                // Every "_S" in the text is removed, wherever it appears.
                string temp1 = temp.Replace("_S", string.Empty);
                xe.SelectSingleNode("PrinterId").InnerText = temp1;
            }

            if (xmlImportIsMFPTheNewNodeList != null)
            foreach (XmlElement xe in xmlImportIsMFPTheNewNodeList)
            {
                string temp = xe.SelectSingleNode("PrinterId").InnerText;
                string temp1 = temp.Replace("_S", string.Empty);
                xe.SelectSingleNode("PrinterId").InnerText = temp1;
            }
        }

        /// <summary>
        /// Has no body, so calling it changes nothing.
        /// </summary>
        public override void MergeData(string PrinterID)
        {
        }

        /// <summary>
        /// Appends each import IsMFP entry to the synch document unless a synch entry has the same
        /// PrinterId text and an UpdateTime that parses to an equal DateTime. It then saves the
        /// synch documents that have a root.
        /// </summary>
        public override void Dosave(string path)
        {
            #region IsMFP

            // Without an import IsMFP file there is nothing to compare, and only the TheNew merge
            // and saving run.
            if (xmlImportIsMFPNodeList != null)
            foreach (XmlNode xn in xmlImportIsMFPNodeList)
            {
                bool isExsit = false;
                XmlNode printId = xn.SelectSingleNode("PrinterId");
                XmlNode updateTime = xn.SelectSingleNode("UpdateTime");
                if (printId != null && updateTime != null)
                {
                    string printId_ = printId.InnerText;
                    string updateTime_ = updateTime.InnerText;
                    DateTime updateTime__;
                    // Entries with an empty id or time, or a time that does not parse, are skipped
                    // rather than copied.
                    if (!string.IsNullOrEmpty(updateTime_) && !string.IsNullOrEmpty(printId_) &&
                        DateTime.TryParse(updateTime_, out updateTime__))
                    {
                        // Selecting again for each import entry lets entries appended earlier in
                        // this loop count as existing, so duplicates within the import file are
                        // added once.
                        XmlNodeList synchIsMFPNodeList = xmlSynchIsMFP.SelectNodes("/IsMFP/IsMFP");
                        if (synchIsMFPNodeList != null)
                        {
                            foreach (XmlNode xnodeIsMFP in synchIsMFPNodeList)
                            {
                                XmlNode printId1 = xnodeIsMFP.SelectSingleNode("PrinterId");
                                XmlNode updateTime1 = xnodeIsMFP.SelectSingleNode("UpdateTime");
                                if (printId1 != null && updateTime1 != null)
                                {
                                    string printId_1 = printId1.InnerText;
                                    string updateTime_1 = updateTime1.InnerText;
                                    DateTime updateTime__1;
                                    if (DateTime.TryParse(updateTime_1, out updateTime__1))
                                    {
                                        // Time strings written in different formats still match if
                                        // they parse to the same DateTime.
                                        if (printId_ == printId_1 && updateTime__.Equals(updateTime__1))
                                        {
                                            isExsit = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        if (!isExsit)
                        {
                            // The element is built by the synch document itself, since nodes
                            // cannot move between documents. Only the name and child XML are
                            // copied, not the attributes of the entry element.
                            XmlElement xelement = xmlSynchIsMFP.CreateElement(xn.Name);
                            xelement.InnerXml = xn.InnerXml;
                            // With no /IsMFP root, for example when no synch file was loaded, the
                            // new element is not added anywhere.
                            XmlNode node = xmlSynchIsMFP.SelectSingleNode("/IsMFP");
                            if (node != null)
                                node.AppendChild(xelement);
                        }
                    }
                }
            }
            #endregion

            // The IsMFPTheNew entries go through the inherited helper, given the import list, the
            // synch document and the element name.
            MergeByPrinterIdAndUpdateTime(xmlImportIsMFPTheNewNodeList, xmlSynchIsMFPTheNew, "IsMFPTheNew");

            // A synch document without a root element is not written, so a missing synch file
            // produces no output file.
            if (xmlSynchIsMFP.DocumentElement != null)
                xmlSynchIsMFP.Save(Path.Combine(path, "IsMFP_X.xml"));
            if (xmlSynchIsMFPTheNew.DocumentElement != null)
                xmlSynchIsMFPTheNew.Save(Path.Combine(path, "IsMFPTheNew_X.xml"));
        }
    }
}
