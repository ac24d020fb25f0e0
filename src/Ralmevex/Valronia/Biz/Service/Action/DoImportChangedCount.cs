/*
 * Merges the ChangedCount and ChangedCountTheNew XML record sets from an import folder into the
 * matching synch documents, as one DoImport step. The constructor loads whichever of the four
 * files it finds. MergeID retags matching import PrinterIds as the synch id plus "_S",
 * DeleteWithoutS keeps only import records carrying that tag, and DeleteS strips it again. Dosave
 * then appends import ChangedCount records that the synch side lacks and writes the synch files.
 * Every step edits the same import documents and node lists, so DeleteWithoutS keeps only what
 * MergeID tagged before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Text.RegularExpressions;
using System.IO;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class DoImportChangedCount : DoImport
    {
        /// <summary>
        /// One document and one record list per source (import, synch) and per set (ChangedCount,
        /// TheNew); a list stays null when the constructor found no file for it.
        /// </summary>
        XmlDocument xmlImportChangedCount;
        XmlDocument xmlSynchChangedCount;
        XmlDocument xmlImportChangedCountTheNew;
        XmlDocument xmlSynchChangedCountTheNew;
        XmlNodeList xmlImportChangedCountNodeList;
        XmlNodeList xmlSynchChangedCountNodeList;
        XmlNodeList xmlImportChangedCountTheNewNodeList;
        XmlNodeList xmlSynchChangedCountTheNewNodeList;


        public DoImportChangedCount(List<string> importFiles, List<string> synchFiles)
        {
            // Takes the first import path whose file name, with "_X.xml" removed, is exactly
            // "ChangedCount": "ChangedCount_X.xml" matches, while "ChangedCountTheNew_X.xml"
            // becomes "ChangedCountTheNew" and does not match; null when nothing matches.
            var tmpFile = importFiles.Find(file => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "ChangedCount");

            xmlImportChangedCount = new XmlDocument();
            // With no file the document stays empty and its node list stays null, which MergeID,
            // DeleteS and Dosave check before use.
            if (tmpFile != null)
            {
                xmlImportChangedCount.Load(tmpFile);
                this.xmlImportChangedCountNodeList = this.xmlImportChangedCount.SelectNodes("/ChangedCount/ChangedCount");
            }

            tmpFile = synchFiles.Find(file => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "ChangedCount");

            xmlSynchChangedCount = new XmlDocument();
            if (tmpFile != null)
            {
                xmlSynchChangedCount.Load(tmpFile);
                this.xmlSynchChangedCountNodeList = this.xmlSynchChangedCount.SelectNodes("/ChangedCount/ChangedCount");
            }

            // The exact comparison keeps the TheNew lookup apart from the ChangedCount file found
            // above.
            tmpFile = importFiles.Find(file => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "ChangedCountTheNew");

            xmlImportChangedCountTheNew = new XmlDocument();
            if (tmpFile != null)
            {
                xmlImportChangedCountTheNew.Load(tmpFile);
                this.xmlImportChangedCountTheNewNodeList = this.xmlImportChangedCountTheNew.SelectNodes("/ChangedCountTheNew/ChangedCountTheNew");
            }

            tmpFile = synchFiles.Find(file => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "ChangedCountTheNew");

            xmlSynchChangedCountTheNew = new XmlDocument();
            if (tmpFile != null)
            {
                xmlSynchChangedCountTheNew.Load(tmpFile);
                this.xmlSynchChangedCountTheNewNodeList = this.xmlSynchChangedCountTheNew.SelectNodes("/ChangedCountTheNew/ChangedCountTheNew");
            }
        }

        /// <summary>
        /// override DoImport.MergeId
        /// </summary>
        /// <param name="importPrinterId"></param>
        /// <param name="synchPrinterId"></param>
        public override void MergeID(string importPrinterId, string synchPrinterId)
        {
            // Each import record whose PrinterId equals importPrinterId exactly gets the synch id
            // plus "_S"; for example, import "A1" with synch "B7" becomes "B7_S", the tag that
            // DeleteWithoutS keeps and DeleteS removes.
            if (this.xmlImportChangedCountNodeList != null)
            {
                foreach (XmlElement node in this.xmlImportChangedCountNodeList)
                {
                    if (node.SelectSingleNode("PrinterId").InnerText == (importPrinterId))
                    {
                        node.SelectSingleNode("PrinterId").InnerText =(synchPrinterId + "_S");                        
                    }
                }
            }

            // TheNew records get the same rewrite when that file was loaded.
            if (this.xmlImportChangedCountTheNewNodeList != null)
            {
                foreach (XmlElement node in xmlImportChangedCountTheNewNodeList)
                {
                    if (node.SelectSingleNode("PrinterId").InnerText == (importPrinterId))
                    {
                        node.SelectSingleNode("PrinterId").InnerText = (synchPrinterId + "_S");
                    }
                }
            }
        }

        /// <summary>
        /// override DoImport.DeleteWithoutS
        /// </summary>
        public override void DeleteWithoutS()
        {
            // An empty ChangedCount document ends the method here, so the TheNew pass below runs
            // only when ChangedCount was loaded.
            if (xmlImportChangedCount.DocumentElement == null) return;
            var tempXmlDoc = new XmlDocument();
            // Untagged records are removed from a scratch copy parsed from the current XML, and
            // that copy's XML is written back afterwards.
            tempXmlDoc.LoadXml(xmlImportChangedCount.InnerXml);
            var nodes = tempXmlDoc.SelectNodes("/ChangedCount/ChangedCount");
            // Walks from the last record to the first so a removal cannot shift the indices still
            // to be visited.
            for (int i = nodes.Count - 1; i >= 0; i--)
            {
                var device = nodes.Item(i);
                // A PrinterId containing "_S" anywhere survives, so "B7_S" stays and "A1" is
                // removed.
                if (!nodes.Item(i).SelectSingleNode("PrinterId").InnerText.ToString().Contains("_S"))
                {
                    device.ParentNode.RemoveChild(device);
                }
            }
            // Assigning InnerXml replaces the document content, leaving the old list on detached
            // nodes, so it is selected again for the later steps.
            xmlImportChangedCount.InnerXml = tempXmlDoc.InnerXml;
            xmlImportChangedCountNodeList = xmlImportChangedCount.SelectNodes("/ChangedCount/ChangedCount");

            if (xmlImportChangedCountTheNew.DocumentElement == null) return;
            var tempXmlDocTheNew = new XmlDocument();
            tempXmlDocTheNew.LoadXml(xmlImportChangedCountTheNew.InnerXml);
            var nodesTheNew = tempXmlDocTheNew.SelectNodes("/ChangedCountTheNew/ChangedCountTheNew");
            for (int i = nodesTheNew.Count - 1; i >= 0; i--)
            {
                var device = nodesTheNew.Item(i);
                if (!nodesTheNew.Item(i).SelectSingleNode("PrinterId").InnerText.ToString().Contains("_S"))
                {
                    device.ParentNode.RemoveChild(device);
                }
            }
            xmlImportChangedCountTheNew.InnerXml = tempXmlDocTheNew.InnerXml;
            xmlImportChangedCountTheNewNodeList = xmlImportChangedCountTheNew.SelectNodes("/ChangedCountTheNew/ChangedCountTheNew");

        }

        /// <summary>
        /// override DoImport.DeleteS
        /// </summary>
        public override void DeleteS()
        {
            // Removes every "_S" from each PrinterId, so "B7_S" becomes "B7" again.
            if (xmlImportChangedCountNodeList != null)
            foreach (XmlElement node in xmlImportChangedCountNodeList)
            {
                var a = node.SelectSingleNode("PrinterId").InnerText;
                var b = a.Replace("_S", string.Empty);
                node.SelectSingleNode("PrinterId").InnerText = b;
            }

            if (xmlImportChangedCountTheNewNodeList != null)
            foreach (XmlElement node in xmlImportChangedCountTheNewNodeList)
            {
                var a = node.SelectSingleNode("PrinterId").InnerText;
                var b = a.Replace("_S", string.Empty);
                node.SelectSingleNode("PrinterId").InnerText = b;
            }
        }

        /// <summary>
        /// override DoImport.MergeData
        /// </summary>
        /// <param name="PrinterID"></param>
        public override void MergeData(string PrinterID)
        {
            //マージ元とマージ先で重複する印刷枚数情報は存在しない為、何も処理しない
            return;
        }

        /// <summary>
        /// public override DoImport.Save
        /// </summary>
        /// <param name="path"></param>
        public override void Dosave(string path)
        {

            // An import record is copied only if its PrinterId is non-empty and its UpdateTime
            // passes DateTime.TryParse. It is also skipped when a synch record has the same
            // PrinterId and an equal parsed time, and any record failing a check is skipped
            // silently.
            if (this.xmlImportChangedCountNodeList != null)
            foreach (XmlNode importNode in this.xmlImportChangedCountNodeList)
            {
                bool isExistImportDataInSynch = false;
                // 取り込み印刷枚数情報ノードと同じ情報がシンク側に含まれていなければ、
                // シンク側にノードを作成．

                var importPrinterIdNode = importNode.SelectSingleNode("PrinterId");
                var importUpdateTimeNode = importNode.SelectSingleNode("UpdateTime");
                if (!(importPrinterIdNode == null || importUpdateTimeNode == null))
                {
                    string importPrinterId;
                    string importUpdateTime;

                    importPrinterId = importPrinterIdNode.InnerText;
                    importUpdateTime = importUpdateTimeNode.InnerText;

                    DateTime updDateTime;

                    if (!string.IsNullOrEmpty(importPrinterId) && (!string.IsNullOrEmpty(importUpdateTime)) && DateTime.TryParse(importUpdateTime, out updDateTime))
                    {
                        // Selected afresh for every import record, so a record appended earlier in
                        // this loop counts as present and an identical second import record is not
                        // added twice.
                        var nodes = this.xmlSynchChangedCount.SelectNodes("/ChangedCount/ChangedCount");
                        if (nodes != null) 
                        {
                            foreach (XmlNode node in nodes)
                            {
                                string printerId = string.Empty;
                                string updateTime = string.Empty;

                                var printerIdNode = node.SelectSingleNode("PrinterId");
                                if (printerIdNode != null)
                                {
                                    printerId = printerIdNode.InnerText;
                                }

                                var updateTimeNode = node.SelectSingleNode("UpdateTime");
                                if (updateTimeNode != null)
                                {
                                    updateTime = updateTimeNode.InnerText;
                                }
                                
                                if (!string.IsNullOrEmpty(printerId) && !string.IsNullOrEmpty(updateTime))
                                {
                                    DateTime synchDateTime;
                                    var isCompare = DateTime.TryParse(updateTime, out synchDateTime);

                                    // Times are compared as parsed DateTime values, so two texts
                                    // that parse to the same value match even if written
                                    // differently.
                                    if (isCompare && (importPrinterIdNode.InnerText == printerId && synchDateTime.Equals(updDateTime)))
                                    {
                                        isExistImportDataInSynch = true;
                                        break;
                                    }
                                }
                            }
                        }

                        if (!isExistImportDataInSynch)
                        {
                            // The copy is built inside the synch document from the import
                            // element's name and inner XML, since a node owned by another
                            // XmlDocument cannot be appended directly.
                            XmlElement xml = this.xmlSynchChangedCount.CreateElement(importNode.Name);
                            xml.InnerXml = importNode.InnerXml;
                            var root = this.xmlSynchChangedCount.SelectSingleNode("/ChangedCount");
                            // If the synch document has no ChangedCount root, as when no synch
                            // file was found, the record is not added.
                            if (root != null)
                            {
                                root.AppendChild(xml);
                            }
                        }
                    }
                }
            }

            // The TheNew set is passed to MergeByPrinterIdAndUpdateTime together with its synch
            // document and element name, instead of going through the loop above.
            MergeByPrinterIdAndUpdateTime(this.xmlImportChangedCountTheNewNodeList, this.xmlSynchChangedCountTheNew, "ChangedCountTheNew");

            // Each synch document is written to path as its "_X.xml" name only when it has a root,
            // so a set without a synch file produces no output file.
            if (this.xmlSynchChangedCount.DocumentElement != null)
                this.xmlSynchChangedCount.Save(Path.Combine(path, "ChangedCount_X.xml"));            

            if (this.xmlSynchChangedCountTheNew.DocumentElement != null)
                this.xmlSynchChangedCountTheNew.Save(Path.Combine(path, "ChangedCountTheNew_X.xml"));
        }
    }
}
