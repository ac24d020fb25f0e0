/*
 * Merges printer records of the Number and NumberTheNew tables from imported XML files into the
 * synchronised ones. The constructor finds each table's import and synch file among the given
 * paths and loads it. The override steps then work through the import entries in a fixed sequence.
 * MergeID relabels the entries of a mapped printer with the synch id plus "_S", DeleteWithoutS
 * discards the entries left unlabelled, and DeleteS drops the label. Dosave adds the import
 * entries not yet in the synch files, judged by PrinterId and UpdateTime, and writes both synch
 * files to the given folder.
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
    /// The documents loaded by the constructor are carried through all later calls, so a single
    /// instance handles one import from start to end.
    /// </summary>
    public class DoImportNumber:DoImport
    {
        /// <summary>
        /// Import-side documents; created even when no file matched, in which case they stay empty.
        /// </summary>
        private XmlDocument xmlImportNumber;
        /// <summary>
        /// Synch-side documents that receive new entries and are saved by Dosave.
        /// </summary>
        private XmlDocument xmlSynchNumber;
        private XmlDocument xmlImportNumberTheNew;
        private XmlDocument xmlSynchNumberTheNew;
        /// <summary>
        /// Import Number entries under /Number/Number; null if no import file was found, and
        /// selected again by DeleteWithoutS.
        /// </summary>
        private XmlNodeList xmlImportNumberNodeList;
        private XmlNodeList xmlSynchNumberNodeList;
        /// <summary>
        /// Import NumberTheNew entries under /NumberTheNew/NumberTheNew; null if that import file
        /// was absent.
        /// </summary>
        private XmlNodeList xmlImportNumberTheNewNodeList;
        private XmlNodeList xmlSynchNumberTheNewNodeList;

        /// <summary>
        /// A file belongs to a table when its name minus "_X.xml" equals the table name, e.g.
        /// "Number_X.xml" for Number and "NumberTheNew_X.xml" for NumberTheNew. Only the first
        /// match is used.
        /// </summary>
        public DoImportNumber(List<string> importFiles, List<string> synchFiles)
        {
            // The stripped name must be exactly "Number", so the TheNew file is not taken for this
            // table.
            string importNumberFile = importFiles.Find(file => Regex.Replace(new FileInfo(file).Name, @"[_]X[.]xml", string.Empty) == "Number");
            xmlImportNumber = new XmlDocument();
            if (importNumberFile != null)
            {
                xmlImportNumber.Load(importNumberFile);
                xmlImportNumberNodeList = xmlImportNumber.SelectNodes("/Number/Number");
            }
            string synchNumberFile = synchFiles.Find(file => Regex.Replace(new FileInfo(file).Name, @"[_]X[.]xml", string.Empty) == "Number");
            xmlSynchNumber = new XmlDocument();
            if (synchNumberFile != null)
            {
                xmlSynchNumber.Load(synchNumberFile);
                xmlSynchNumberNodeList = xmlSynchNumber.SelectNodes("/Number/Number");
            }
            string importNumberTheNewFile = importFiles.Find(file => Regex.Replace(new FileInfo(file).Name, @"[_]X[.]xml", string.Empty) == "NumberTheNew");
            xmlImportNumberTheNew = new XmlDocument();
            if (importNumberTheNewFile != null)
            {
                xmlImportNumberTheNew.Load(importNumberTheNewFile);
                xmlImportNumberTheNewNodeList = xmlImportNumberTheNew.SelectNodes("/NumberTheNew/NumberTheNew");
            }
            string synchNumberTheNewFile = synchFiles.Find(file => Regex.Replace(new FileInfo(file).Name, @"[_]X[.]xml", string.Empty) == "NumberTheNew");
            xmlSynchNumberTheNew = new XmlDocument();
            if (synchNumberTheNewFile != null)
            {
                xmlSynchNumberTheNew.Load(synchNumberTheNewFile);
                xmlSynchNumberTheNewNodeList = xmlSynchNumberTheNew.SelectNodes("/NumberTheNew/NumberTheNew");
            }
        }
        /// <summary>
        /// Each import entry whose PrinterId equals importPrinterId becomes synchPrinterId plus
        /// "_S", e.g. "4" mapped to "15" gives "15_S". A relabelled id no longer equals any plain
        /// id, so it is not remapped by later calls.
        /// </summary>
        public override void MergeID(string importPrinterId, string synchPrinterId)
        {

            foreach (XmlElement xe in xmlImportNumberNodeList)
            {
                // Entries without a PrinterId child are passed over.
                XmlNode id = xe.SelectSingleNode("PrinterId");
                if (id != null)
                {
                    if (id.InnerText == importPrinterId)
                    {
                        id.InnerText = synchPrinterId + "_S";
                    }
                }
            }

            foreach (XmlElement xe in xmlImportNumberTheNewNodeList)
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

        /// <summary>
        /// Removes the import entries whose PrinterId has no "_S", leaving only the printers that
        /// MergeID mapped.
        /// </summary>
        public override void DeleteWithoutS()
        {
            XmlDocument tempXmlDoc = new XmlDocument();
            tempXmlDoc.LoadXml(xmlImportNumber.InnerXml);
            XmlNodeList nodes = tempXmlDoc.SelectNodes("/Number/Number");
            // Removals run from the last index to the first, so a removal never changes the index
            // of an entry still to be checked.
            for (int i = nodes.Count - 1; i >= 0; i--)
            {
                XmlNode node = nodes.Item(i);
                if (!(nodes.Item(i).SelectSingleNode("PrinterId").InnerText.ToString().Contains("_S")))
                {
                    node.ParentNode.RemoveChild(node);
                }
            }
            // The filtered copy replaces the document's XML, which discards the old nodes, so the
            // list is selected afresh.
            xmlImportNumber.InnerXml = tempXmlDoc.InnerXml;
            xmlImportNumberNodeList = xmlImportNumber.SelectNodes("/Number/Number");

            // The NumberTheNew document goes through the same copy, filter and copy-back steps.
            XmlDocument tempXmlDoc1 = new XmlDocument();
            tempXmlDoc1.LoadXml(xmlImportNumberTheNew.InnerXml);
            XmlNodeList nodes1 = tempXmlDoc1.SelectNodes("/NumberTheNew/NumberTheNew");
            for (int i = nodes1.Count - 1; i >= 0; i--)
            {
                XmlNode node = nodes1.Item(i);
                if (!(nodes1.Item(i).SelectSingleNode("PrinterId").InnerText.ToString().Contains("_S")))
                {
                    node.ParentNode.RemoveChild(node);
                }
            }
            xmlImportNumberTheNew.InnerXml = tempXmlDoc1.InnerXml;
            xmlImportNumberTheNewNodeList = xmlImportNumberTheNew.SelectNodes("/NumberTheNew/NumberTheNew");
        }

        /// <summary>
        /// Takes the "_S" mark off every remaining id so Dosave can compare it with the synch ids;
        /// "15_S" becomes "15".
        /// </summary>
        public override void DeleteS()
        {
            foreach (XmlElement xe in xmlImportNumberNodeList)
            {
                XmlNode id = xe.SelectSingleNode("PrinterId");
                if (id != null)
                {
                    // Replace drops all occurrences of "_S", not just a trailing one.
                    string temp = id.InnerText;
                    string temp1 = temp.Replace("_S", string.Empty);
                    id.InnerText = temp1;
                }
            }

            foreach (XmlElement xe in xmlImportNumberTheNewNodeList)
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
        /// Has no body; the documents are not touched.
        /// </summary>
        public override void MergeData(string PrinterID)
        {
        }

        /// <summary>
        /// Copies each import Number entry into the synch document unless a synch entry already has
        /// the same PrinterId text and an UpdateTime that parses to an equal DateTime. Both synch
        /// files are then written to path.
        /// </summary>
        public override void Dosave(string path)
        {
            #region Number

            foreach (XmlNode xn in xmlImportNumberNodeList)
            {
                bool isExsit = false;
                XmlNode printId = xn.SelectSingleNode("PrinterId");
                XmlNode updateTime = xn.SelectSingleNode("UpdateTime");
                if (printId != null && updateTime != null)
                {
                    string printId_ = printId.InnerText;
                    string updateTime_ = updateTime.InnerText;
                    DateTime updateTime__;
                    // An empty id or time, or a time that fails to parse, excludes the entry from
                    // both the comparison and the copy.
                    if (!string.IsNullOrEmpty(updateTime_) && !string.IsNullOrEmpty(printId_) &&
                        DateTime.TryParse(updateTime_, out updateTime__))
                    {
                        // Selected again for every import entry, so entries appended earlier in
                        // this loop are found, and a duplicate in the import file is added once.
                        XmlNodeList synchNumberNodeList = xmlSynchNumber.SelectNodes("/Number/Number");
                        if (synchNumberNodeList != null)
                        {
                            foreach (XmlNode xnodeNumber in synchNumberNodeList)
                            {
                                XmlNode printId1 = xnodeNumber.SelectSingleNode("PrinterId");
                                XmlNode updateTime1 = xnodeNumber.SelectSingleNode("UpdateTime");
                                if (printId1 != null && updateTime1 != null)
                                {
                                    string printId_1 = printId1.InnerText;
                                    string updateTime_1 = updateTime1.InnerText;
                                    DateTime updateTime__1;
                                    if (DateTime.TryParse(updateTime_1, out updateTime__1))
                                    {
                                        // Times are compared as parsed values, so differently
                                        // formatted strings for the same DateTime match.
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
                            // Created by the synch document so that it can be appended there,
                            // copying the element name and children but not the entry element's
                            // attributes.
                            XmlElement xelement = xmlSynchNumber.CreateElement(xn.Name);
                            xelement.InnerXml = xn.InnerXml;
                            // If the synch document has no /Number root, the entry is not added.
                            XmlNode node = xmlSynchNumber.SelectSingleNode("/Number");
                            if (node != null)
                                node.AppendChild(xelement);
                        }
                    }
                }
            }
            #endregion

            // NumberTheNew entries are merged by the inherited helper, given the import list, the
            // synch document and the element name.
            MergeByPrinterIdAndUpdateTime(xmlImportNumberTheNewNodeList, xmlSynchNumberTheNew, "NumberTheNew");

            // The file names carry the "_X.xml" suffix the constructor removes when matching, so
            // they can be read back as synch files.
            xmlSynchNumber.Save(Path.Combine(path, "Number_X.xml"));
            xmlSynchNumberTheNew.Save(Path.Combine(path, "NumberTheNew_X.xml"));
        }
    }
}
