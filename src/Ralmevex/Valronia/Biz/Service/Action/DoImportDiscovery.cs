/*
 * Merges printer records of two tables, Discovery and DiscoveryTheNew, from an imported set of XML
 * files into a synchronised set. The constructor picks each table's import and synch file out of
 * the given paths and loads them. MergeID tags matching import entries with the synch printer id
 * plus "_S". DeleteWithoutS keeps only tagged entries, and DeleteS strips the tag again. Dosave
 * appends the import entries that are not already present to the synch documents and writes them
 * to disk, so the steps only make sense in that order.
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
    /// An instance keeps the import and synch copies of both tables in memory between calls, so
    /// every step must run on the same object.
    /// </summary>
    public class DoImportDiscovery:DoImport
    {
        /// <summary>
        /// Import-side documents. They are created even when no file matches, so a document without
        /// a DocumentElement stands for a missing file.
        /// </summary>
        private XmlDocument xmlImportDiscovery;
        /// <summary>
        /// Synch-side documents; Dosave appends new entries to these and saves them.
        /// </summary>
        private XmlDocument xmlSynchDiscovery;
        private XmlDocument xmlImportDiscoveryTheNew;
        private XmlDocument xmlSynchDiscoveryTheNew;
        /// <summary>
        /// Entries under /Discovery/Discovery of the import file. It stays null when no import file
        /// was found, and DeleteWithoutS selects it again after rebuilding the document.
        /// </summary>
        private XmlNodeList xmlImportDiscoveryNodeList;
        private XmlNodeList xmlSynchDiscoveryNodeList;
        /// <summary>
        /// Same as the Discovery list, for the DiscoveryTheNew import entries; null when that
        /// import file was absent.
        /// </summary>
        private XmlNodeList xmlImportDiscoveryTheNewNodeList;
        private XmlNodeList xmlSynchDiscoveryTheNewNodeList;

        /// <summary>
        /// Both lists hold full file paths. A file is matched by its name with "_X.xml" removed, so
        /// "Discovery_X.xml" belongs to Discovery and "DiscoveryTheNew_X.xml" to DiscoveryTheNew.
        /// Find keeps only the first match in each list.
        /// </summary>
        public DoImportDiscovery(List<string> importFiles, List<string> synchFiles)
        {
            // The regex removes every "_X.xml" in the name, not only a trailing one, and the rest
            // must equal "Discovery" exactly, so "DiscoveryTheNew_X.xml" does not match here.
            string importDiscoveryFile = importFiles.Find(file => Regex.Replace(new FileInfo(file).Name, @"[_]X[.]xml", string.Empty) == "Discovery");
            xmlImportDiscovery = new XmlDocument();
            if (importDiscoveryFile != null)
            {
                // Load reads the whole file at once, so a missing or malformed file throws out of
                // the constructor.
                xmlImportDiscovery.Load(importDiscoveryFile);
                xmlImportDiscoveryNodeList = xmlImportDiscovery.SelectNodes("/Discovery/Discovery");
            }
            string synchDiscoveryFile = synchFiles.Find(file => Regex.Replace(new FileInfo(file).Name, @"[_]X[.]xml", string.Empty) == "Discovery");
            xmlSynchDiscovery = new XmlDocument();
            if (synchDiscoveryFile != null)
            {
                xmlSynchDiscovery.Load(synchDiscoveryFile);
                xmlSynchDiscoveryNodeList = xmlSynchDiscovery.SelectNodes("/Discovery/Discovery");
            }
            string importDiscoveryTheNewFile = importFiles.Find(file => Regex.Replace(new FileInfo(file).Name, @"[_]X[.]xml", string.Empty) == "DiscoveryTheNew");
            xmlImportDiscoveryTheNew = new XmlDocument();
            if (importDiscoveryTheNewFile != null)
            {
                xmlImportDiscoveryTheNew.Load(importDiscoveryTheNewFile);
                xmlImportDiscoveryTheNewNodeList = xmlImportDiscoveryTheNew.SelectNodes("/DiscoveryTheNew/DiscoveryTheNew");
            }
            string synchDiscoveryTheNewFile = synchFiles.Find(file => Regex.Replace(new FileInfo(file).Name, @"[_]X[.]xml", string.Empty) == "DiscoveryTheNew");
            xmlSynchDiscoveryTheNew = new XmlDocument();
            if (synchDiscoveryTheNewFile != null)
            {
                xmlSynchDiscoveryTheNew.Load(synchDiscoveryTheNewFile);
                xmlSynchDiscoveryTheNewNodeList = xmlSynchDiscoveryTheNew.SelectNodes("/DiscoveryTheNew/DiscoveryTheNew");
            }
        }
        /// <summary>
        /// Renames one printer: each import entry whose PrinterId equals importPrinterId exactly
        /// gets synchPrinterId plus "_S", e.g. import "7" with synch "12" becomes "12_S". After
        /// MergeID("7","12"), a call MergeID("12","20") leaves that entry alone, because "12_S" is
        /// not "12", so an entry is never remapped twice.
        /// </summary>
        public override void MergeID(string importPrinterId, string synchPrinterId)
        {

            foreach (XmlElement xe in xmlImportDiscoveryNodeList)
            {
                // Entries without a PrinterId child are skipped.
                XmlNode id = xe.SelectSingleNode("PrinterId");
                if (id != null)
                {
                    if (id.InnerText == importPrinterId)
                    {
                        id.InnerText = synchPrinterId + "_S";
                    }
                }
            }

            // The DiscoveryTheNew list is null when that import file was absent, hence the check.
            if (xmlImportDiscoveryTheNewNodeList != null)
            {
                foreach (XmlElement xe in xmlImportDiscoveryTheNewNodeList)
                {
                    XmlNode id = xe.SelectSingleNode("PrinterId");
                    if (id != null)
                    {
                        if (id.InnerText == importPrinterId)
                        {
                            id.InnerText = synchPrinterId + "_S";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Drops every import entry whose PrinterId lacks "_S", that is, every entry that no
        /// MergeID call mapped to a synch printer.
        /// </summary>
        public override void DeleteWithoutS()
        {
            XmlDocument tempXmlDoc = new XmlDocument();
            // Filtering runs on a copy parsed from the document's XML text, and the result is
            // written back as text.
            tempXmlDoc.LoadXml(xmlImportDiscovery.InnerXml);
            XmlNodeList nodes = tempXmlDoc.SelectNodes("/Discovery/Discovery");
            // Walking from the last index down means removing a node never shifts the position of
            // one still to be visited.
            for (int i = nodes.Count - 1; i >= 0; i--)
            {
                XmlNode node = nodes.Item(i);
                // Contains finds "_S" anywhere in the id, not only at its end.
                if (!(nodes.Item(i).SelectSingleNode("PrinterId").InnerText.ToString().Contains("_S")))
                {
                    node.ParentNode.RemoveChild(node);
                }
            }
            // Assigning InnerXml rebuilds the document, so the old node list would point at
            // discarded nodes. Selecting it again keeps DeleteS and Dosave working on the filtered
            // entries.
            xmlImportDiscovery.InnerXml = tempXmlDoc.InnerXml;
            xmlImportDiscoveryNodeList = xmlImportDiscovery.SelectNodes("/Discovery/Discovery");

            // Skipped when no DiscoveryTheNew import file was loaded, because that document then
            // has no root.
            if (xmlImportDiscoveryTheNew.DocumentElement != null)
            {
                XmlDocument tempXmlDoc1 = new XmlDocument();
                tempXmlDoc1.LoadXml(xmlImportDiscoveryTheNew.InnerXml);
                XmlNodeList nodes1 = tempXmlDoc1.SelectNodes("/DiscoveryTheNew/DiscoveryTheNew");
                for (int i = nodes1.Count - 1; i >= 0; i--)
                {
                    XmlNode node = nodes1.Item(i);
                    if (!(nodes1.Item(i).SelectSingleNode("PrinterId").InnerText.ToString().Contains("_S")))
                    {
                        node.ParentNode.RemoveChild(node);
                    }
                }
                xmlImportDiscoveryTheNew.InnerXml = tempXmlDoc1.InnerXml;
                xmlImportDiscoveryTheNewNodeList = xmlImportDiscoveryTheNew.SelectNodes("/DiscoveryTheNew/DiscoveryTheNew");
            }
        }

        /// <summary>
        /// Removes the tag after filtering, so Dosave compares plain ids with the synch file; e.g.
        /// "12_S" becomes "12".
        /// </summary>
        public override void DeleteS()
        {
            foreach (XmlElement xe in xmlImportDiscoveryNodeList)
            {
                XmlNode id = xe.SelectSingleNode("PrinterId");
                if (id != null)
                {
                    string temp = id.InnerText;
                    // Replace removes every occurrence of "_S", including one inside the id.
                    string temp1 = temp.Replace("_S", string.Empty);
                    id.InnerText = temp1;
                }
            }

            if (xmlImportDiscoveryTheNewNodeList != null)
            foreach (XmlElement xe in xmlImportDiscoveryTheNewNodeList)
            {
                XmlNode id = xe.SelectSingleNode("PrinterId");
                if (id != null)
                {
                    string temp = id.InnerText;
                    string temp1 = temp.Replace("_S", string.Empty);
                    id.InnerText = temp1;
                }
            }
        }

        /// <summary>
        /// Has no body, so calling it leaves all documents unchanged.
        /// </summary>
        public override void MergeData(string PrinterID)
        {
        }

        /// <summary>
        /// Appends each import Discovery entry that has no twin in the synch document. A twin has
        /// the same PrinterId text and an UpdateTime that parses to an equal DateTime. Both synch
        /// documents are then written under path.
        /// </summary>
        public override void Dosave(string path)
        {
            #region Discovery

            foreach (XmlNode xn in xmlImportDiscoveryNodeList)
            {
                bool isExsit = false;
                XmlNode printId = xn.SelectSingleNode("PrinterId");
                XmlNode updateTime = xn.SelectSingleNode("UpdateTime");
                // Entries missing PrinterId or UpdateTime, or whose UpdateTime does not parse, are
                // neither compared nor copied.
                if (printId != null && updateTime != null)
                {
                    string printId_ = printId.InnerText;
                    string updateTime_ = updateTime.InnerText;
                    DateTime updateTime__;
                    if (DateTime.TryParse(updateTime_, out updateTime__))
                    {
                        // The synch list is selected again for each import entry. Entries appended
                        // earlier in this loop therefore take part in the comparison, and a
                        // repeated import entry is appended once.
                        XmlNodeList synchDiscoveryNodeList = xmlSynchDiscovery.SelectNodes("/Discovery/Discovery");
                        if (synchDiscoveryNodeList != null)
                        {
                            foreach (XmlNode xnodeDiscovery in synchDiscoveryNodeList)
                            {
                                XmlNode printId1 = xnodeDiscovery.SelectSingleNode("PrinterId");
                                XmlNode updateTime1 = xnodeDiscovery.SelectSingleNode("UpdateTime");
                                if (printId1 != null && updateTime1 != null)
                                {
                                    string printId_1 = printId1.InnerText;
                                    string updateTime_1 = updateTime1.InnerText;
                                    DateTime updateTime__1;
                                    if (DateTime.TryParse(updateTime_1, out updateTime__1))
                                    {
                                        // The id is compared as text and the time by parsed value,
                                        // so two time strings written differently that parse to
                                        // the same DateTime count as equal.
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
                            // The copy is created by the synch document, because a node from
                            // another document cannot be appended. It gets the same element name
                            // and child XML, but the entry element's own attributes are not
                            // copied.
                            XmlElement xelement = xmlSynchDiscovery.CreateElement(xn.Name);
                            xelement.InnerXml = xn.InnerXml;
                            // With no /Discovery root in the synch document, for example when no
                            // synch file was found, the entry is not added anywhere.
                            XmlNode node = xmlSynchDiscovery.SelectSingleNode("/Discovery");
                            if (node != null)
                                node.AppendChild(xelement);
                        }
                    }

                }
            }
            #endregion

            // The DiscoveryTheNew entries are merged by the inherited helper, given the import
            // list, the synch document and the element name.
            MergeByPrinterIdAndUpdateTime(xmlImportDiscoveryTheNewNodeList, xmlSynchDiscoveryTheNew, "DiscoveryTheNew");

            // The output names follow the "_X.xml" pattern the constructor strips, so the written
            // files can be matched again later.
            xmlSynchDiscovery.Save(Path.Combine(path, "Discovery_X.xml"));
            xmlSynchDiscoveryTheNew.Save(Path.Combine(path, "DiscoveryTheNew_X.xml"));
        }
    }
}
