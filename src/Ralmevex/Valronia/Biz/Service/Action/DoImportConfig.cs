/*
 * Merges printer configuration entries from an import set of XML files into a synchronisation set
 * and writes the result out. The constructor loads the Config and ConfigTheNew documents from each
 * set and caches the entry lists of the import documents. MergeID rewrites matched printer IDs
 * with an "_S" suffix. DeleteWithoutS drops import entries lacking that marker, and DeleteS strips
 * it again. Dosave copies import entries not already present in the synchronisation documents and
 * saves both documents, so it relies on the IDs the earlier steps have left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Text.RegularExpressions;
using System.IO;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// Keeps one document per file kind and set; an entry list stays null when its file was not
    /// found.
    /// </summary>
    public class DoImportConfig : DoImport
    {
        /// <summary>
        /// Documents from the import set are edited in place, while the synchronisation ones
        /// receive copies in Dosave and are the only ones written to disk.
        /// </summary>
        XmlDocument xmlImportConfig;
        XmlDocument xmlSynchConfig;
        XmlDocument xmlImportConfigTheNew;
        XmlDocument xmlSynchConfigTheNew;
        XmlNodeList xmlImportConfigNodeList;
        XmlNodeList xmlSynchConfigNodeList;
        XmlNodeList xmlImportConfigTheNewNodeList;
        XmlNodeList xmlSynchConfigTheNewNodeList;


        public DoImportConfig(List<string> importFiles, List<string> synchFiles)
        {
            // Strips "_X.xml" from the file name before comparing, so "Config_X.xml" matches
            // "Config" but "ConfigTheNew_X.xml" becomes "ConfigTheNew" and does not. Find takes
            // the first match, or null when there is none.
            var tmpFile = importFiles.Find(file => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "Config");

            xmlImportConfig = new XmlDocument();
            // Without a file the document stays empty and its entry list stays null, which the
            // later methods check before iterating.
            if (tmpFile != null)
            {
                xmlImportConfig.Load(tmpFile);
                this.xmlImportConfigNodeList = this.xmlImportConfig.SelectNodes("/Config/Config");
            }

            tmpFile = synchFiles.Find(file => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "Config");

            xmlSynchConfig = new XmlDocument();
            if (tmpFile != null)
            {
                xmlSynchConfig.Load(tmpFile);
                this.xmlSynchConfigNodeList = this.xmlSynchConfig.SelectNodes("/Config/Config");
            }

            tmpFile = importFiles.Find(file => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "ConfigTheNew");

            xmlImportConfigTheNew = new XmlDocument();
            if (tmpFile != null)
            {
                xmlImportConfigTheNew.Load(tmpFile);
                this.xmlImportConfigTheNewNodeList = this.xmlImportConfigTheNew.SelectNodes("/ConfigTheNew/ConfigTheNew");
            }

            tmpFile = synchFiles.Find(file => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "ConfigTheNew");

            xmlSynchConfigTheNew = new XmlDocument();
            if (tmpFile != null)
            {
                xmlSynchConfigTheNew.Load(tmpFile);
                this.xmlSynchConfigTheNewNodeList = this.xmlSynchConfigTheNew.SelectNodes("/ConfigTheNew/ConfigTheNew");
            }
        }

        /// <summary>
        /// override DoImport.MergeId
        /// </summary>
        /// <param name="importPrinterId"></param>
        /// <param name="synchPrinterId"></param>
        public override void MergeID(string importPrinterId, string synchPrinterId)
        {
            // Only import entries are renamed; for example MergeID("10", "7") turns PrinterId "10"
            // into "7_S", leaving the synchronisation documents unchanged.
            if (xmlImportConfigNodeList != null)
            foreach (XmlElement node in xmlImportConfigNodeList)
            {
                var printerIdNode = node.SelectSingleNode("PrinterId");
                if (printerIdNode != null && (printerIdNode.InnerText == importPrinterId))
                {
                    printerIdNode.InnerText = (synchPrinterId + "_S");
                }
            }

            if (xmlImportConfigTheNewNodeList != null)
            foreach (XmlElement node in xmlImportConfigTheNewNodeList)
            {
                var printerIdNode = node.SelectSingleNode("PrinterId");
                if (printerIdNode != null && (printerIdNode.InnerText == importPrinterId))
                {
                    printerIdNode.InnerText = (synchPrinterId + "_S");
                }
            }
        }

        /// <summary>
        /// override DoImport.DeleteWithoutS
        /// </summary>
        public override void DeleteWithoutS()
        {
            // An empty document has no root, so the filtering is skipped, but the entry list is
            // still reselected below.
            if (xmlImportConfig.DocumentElement != null)
            {
            var tempXmlDoc = new XmlDocument();
            // Works on a copy loaded from the markup, then assigns the filtered markup back.
            tempXmlDoc.LoadXml(xmlImportConfig.InnerXml);
            var nodes = tempXmlDoc.SelectNodes("/Config/Config");
            // Walks backwards so that removing an entry does not shift the indexes still to be
            // visited.
            for (int i = nodes.Count - 1; i >= 0; i--)
            {
                var device = nodes.Item(i);
                // Contains is a substring test, so an ID keeps its entry if "_S" appears anywhere
                // in it, not only at the end.
                if (!nodes.Item(i).SelectSingleNode("PrinterId").InnerText.ToString().Contains("_S"))
                {
                    device.ParentNode.RemoveChild(device);
                }
            }
            // Replacing InnerXml rebuilds the document, so entries held by the old list no longer
            // belong to it.
            xmlImportConfig.InnerXml = tempXmlDoc.InnerXml;
            }
            // Reselects so later steps iterate the filtered entries; on an empty document this
            // yields an empty list rather than null.
            xmlImportConfigNodeList = xmlImportConfig.SelectNodes("/Config/Config");

            if (xmlImportConfigTheNew.DocumentElement != null)
            {
            var tempXmlDocTheNew = new XmlDocument();
            tempXmlDocTheNew.LoadXml(xmlImportConfigTheNew.InnerXml);
            var nodesTheNew = tempXmlDocTheNew.SelectNodes("/ConfigTheNew/ConfigTheNew");
            for (int i = nodesTheNew.Count - 1; i >= 0; i--)
            {
                var device = nodesTheNew.Item(i);
                if (!nodesTheNew.Item(i).SelectSingleNode("PrinterId").InnerText.ToString().Contains("_S"))
                {
                    device.ParentNode.RemoveChild(device);
                }
            }
            xmlImportConfigTheNew.InnerXml = tempXmlDocTheNew.InnerXml;
            }
            xmlImportConfigTheNewNodeList = xmlImportConfigTheNew.SelectNodes("/ConfigTheNew/ConfigTheNew");
        }

        /// <summary>
        /// override DoImport.DeleteS
        /// </summary>
        public override void DeleteS()
        {
            if (xmlImportConfigNodeList != null)
            foreach (XmlElement node in xmlImportConfigNodeList)
            {
                XmlNode printerIdNode = node.SelectSingleNode("PrinterId");
                if (printerIdNode != null)
                {
                    string a = printerIdNode.InnerText;
                    // Replace removes every occurrence, so "P_S1_S" becomes "P1".
                    string b = a.Replace("_S", string.Empty);
                    printerIdNode.InnerText = b;
                }
            }

            foreach (XmlElement node in xmlImportConfigTheNewNodeList)
            {
                XmlNode printerIdNode = node.SelectSingleNode("PrinterId");
                if (printerIdNode != null)
                {
                    string a = printerIdNode.InnerText;
                    string b = a.Replace("_S", string.Empty);
                    printerIdNode.InnerText = b;
                }
            }
        }

        /// <summary>
        /// override DoImport.MergeData
        /// </summary>
        /// <param name="PrinterID"></param>
        public override void MergeData(string PrinterID)
        {
            //マージ元とマージ先で重複する設定情報は存在しない為、何も処理しない
            return;
        }

        /// <summary>
        /// public override DoImport.Save
        /// </summary>
        /// <param name="path"></param>
        public override void Dosave(string path)
        {

            // Entries are copied only when PrinterId is non-empty and UpdateTime parses as a date;
            // anything else is silently skipped.
            if (xmlImportConfigNodeList != null)
            foreach (XmlNode importNode in xmlImportConfigNodeList)
            {
                bool isExistPrinterInfoName = false;
                var printerIdNode = importNode.SelectSingleNode("PrinterId");
                if (printerIdNode != null)
                {
                    var printerId = printerIdNode.InnerText;

                    if (!string.IsNullOrEmpty(printerId))
                    {
                        var updateTimeNode = importNode.SelectSingleNode("UpdateTime");
                        if (updateTimeNode != null)
                        {
                            var importUpdateTime = updateTimeNode.InnerText;
                            DateTime updDateTime;

                            if (!string.IsNullOrEmpty(importUpdateTime) && DateTime.TryParse(importUpdateTime, out updDateTime))
                            {
                                // Selected afresh for each import entry, so an entry appended
                                // earlier in this loop counts as existing and identical import
                                // entries are added once.
                                var nodes = this.xmlSynchConfig.SelectNodes("/Config/Config");
                                if (nodes != null)
                                {
                                    foreach (XmlNode node in nodes)
                                    {
                                        var nodePrinterIdNode = node.SelectSingleNode("PrinterId");
                                        if (nodePrinterIdNode != null)
                                        {
                                            var nodeUpdateTimeNode = node.SelectSingleNode("UpdateTime");
                                            if (nodeUpdateTimeNode != null)
                                            {
                                                var nodePrinterId = nodePrinterIdNode.InnerText;
                                                var nodeUpdateTime = nodeUpdateTimeNode.InnerText;
                                                DateTime nodeDateTime;
                                                // A match needs the same PrinterId text and an equal
                                                // parsed time, so differently formatted strings for
                                                // the same instant still count as a duplicate.
                                                if (!string.IsNullOrEmpty(nodeUpdateTime) && DateTime.TryParse(nodeUpdateTime, out nodeDateTime)
                                                    && (printerId == nodePrinterId && updDateTime.Equals(nodeDateTime)))
                                                {
                                                    isExistPrinterInfoName = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }

                                if (!isExistPrinterInfoName)
                                {
                                    // The copy is created in the synchronisation document, since a
                                    // node from the import document cannot be appended there
                                    // directly; it keeps the element name and inner markup.
                                    XmlElement xml = this.xmlSynchConfig.CreateElement(importNode.Name);
                                    xml.InnerXml = importNode.InnerXml;
                                    var root = this.xmlSynchConfig.SelectSingleNode("/Config");
                                    // If no synchronisation Config file was loaded there is no
                                    // root, and the entry is not added.
                                    if (root != null)
                                    {
                                        root.AppendChild(xml);
                                    }
                                }
                            }
                        }
                    }
                }
            }            

            // ConfigTheNew entries go through a shared helper of the base class, given the import
            // list, the target document and the root name.
            MergeByPrinterIdAndUpdateTime(xmlImportConfigTheNewNodeList, this.xmlSynchConfigTheNew, "ConfigTheNew");

            // Output names follow the "_X.xml" pattern the constructor strips, so saved files can
            // be found again by the same rule.
            xmlSynchConfig.Save(Path.Combine(path, "Config_X.xml"));

            xmlSynchConfigTheNew.Save(Path.Combine(path, "ConfigTheNew_X.xml"));
        }
    }
}
