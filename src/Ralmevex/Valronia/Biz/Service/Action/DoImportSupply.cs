/*
 * Loads an import copy and a synchronized copy of the Supply and SupplyTheNew XML files, each
 * chosen from a file list by its name, and keeps the four documents and their record lists in
 * fields shared by the methods. The import side is edited in place: MergeID marks the records of
 * printers that are matched, DeleteWithoutS drops the unmarked ones and reselects the lists, and
 * DeleteS clears the marks. Dosave then copies the surviving Supply records into the synchronized
 * document, passes the SupplyTheNew pair to MergeByPrinterIdAndUpdateTime, and writes both
 * synchronized documents to disk.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using System.Xml;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// Merges the supply settings pair of files (Supply and SupplyTheNew) into the synchronized
    /// set; the records of each are appended to their synchronized counterpart.
    /// </summary>
    public class DoImportSupply : DoImport
    {
        /// <summary>
        /// The import documents are the ones MergeID, DeleteWithoutS and DeleteS change; the
        /// synchronized documents only receive appended records in Dosave and are the ones written
        /// out.
        /// </summary>
        private XmlDocument xmlImportSupply;
        private XmlDocument xmlSynchSupply;

        private XmlDocument xmlImportSupplyTheNew;
        private XmlDocument xmlSynchSupplyTheNew;

        /// <summary>
        /// These lists hold nodes of the document they were selected from; after DeleteWithoutS
        /// rewrites the import markup, the import list is reassigned so it does not keep pointing
        /// at the replaced nodes.
        /// </summary>
        private XmlNodeList xmlImportSupplyNodeList;
        private XmlNodeList xmlSynchSupplyNodeList;

        private XmlNodeList xmlImportSupplyTheNewNodeList;
        private XmlNodeList xmlSynchSupplyTheNewNodeList;


        /// <summary>
        /// List.Find returns the first matching path, so if two paths reduce to the same name, only
        /// the first one is loaded.
        /// </summary>
        public DoImportSupply(List<string> importFiles, List<string> synchFiles)
        {
            #region 讀取耗材設定檔
            // A file matches when its name, with "_X.xml" removed, is exactly "Supply";
            // "SupplyTheNew_X.xml" does not match.
            string supplyNewFile = importFiles.Find(delegate(string file)
            {
                FileInfo fileInfo = new FileInfo(file);
                // Only the file name is tested, not the folder. The pattern is case-sensitive:
                // "Supply_X.xml" becomes "Supply" and matches, while "supply_x.xml" is left
                // unchanged and does not match.
                return Regex.Replace(fileInfo.Name, @"[_]X[.]xml", string.Empty) == "Supply";
            }
            );

            xmlImportSupply = new XmlDocument();

            // If no file matches, the node list stays null and the later steps would fail on it.
            if (supplyNewFile != null)
            {
                xmlImportSupply.Load(supplyNewFile);
                // A file whose root is not named Supply yields an empty list rather than null, so
                // the later loops simply do nothing.
                xmlImportSupplyNodeList = xmlImportSupply.SelectNodes("/Supply/Supply");
            }

            string supplySynchFile = synchFiles.Find(delegate(string file)
            {
                FileInfo fileInfo = new FileInfo(file);
                return Regex.Replace(fileInfo.Name, @"[_]X[.]xml", string.Empty) == "Supply";
            }
            );

            // The synchronized document is created even when no file matches; in that case Dosave
            // finds no "/Supply" root and appends nothing.
            xmlSynchSupply = new XmlDocument();

            if (supplySynchFile != null)
            {
                xmlSynchSupply.Load(supplySynchFile);
                xmlSynchSupplyNodeList = xmlSynchSupply.SelectNodes("/Supply/Supply");
            }
            #endregion

            #region 讀取狀態耗材新檔
            string supplyTheNewNewFile = importFiles.Find(delegate(string file)
            {
                FileInfo fileInfo = new FileInfo(file);
                return Regex.Replace(fileInfo.Name, @"[_]X[.]xml", string.Empty) == "SupplyTheNew";
            }
            );

            xmlImportSupplyTheNew = new XmlDocument();

            if (supplyTheNewNewFile != null)
            {
                xmlImportSupplyTheNew.Load(supplyTheNewNewFile);
                // SupplyTheNew records sit under a root of the same name, mirroring the Supply
                // layout.
                xmlImportSupplyTheNewNodeList = xmlImportSupplyTheNew.SelectNodes("/SupplyTheNew/SupplyTheNew");
            }

            string supplyTheNewSynchFile = synchFiles.Find(delegate(string file)
            {
                FileInfo fileInfo = new FileInfo(file);
                return Regex.Replace(fileInfo.Name, @"[_]X[.]xml", string.Empty) == "SupplyTheNew";
            }
            );

            xmlSynchSupplyTheNew = new XmlDocument();

            if (supplyTheNewSynchFile != null)
            {
                xmlSynchSupplyTheNew.Load(supplyTheNewSynchFile);
                xmlSynchSupplyTheNewNodeList = xmlSynchSupplyTheNew.SelectNodes("/SupplyTheNew/SupplyTheNew");
            }
            #endregion
        }

        /// <summary>
        /// Rewrites matching PrinterIds to the synchronized id plus "_S", so DeleteWithoutS keeps
        /// them.
        /// </summary>
        public override void MergeID(string importPrinterId, string synchPrinterId)
        {
            foreach (XmlElement importElement in xmlImportSupplyNodeList)
            {
                // No null check here, so a record with no PrinterId element throws, unlike the
                // page count and status versions.
                if (importElement.SelectSingleNode("PrinterId").InnerText == importPrinterId)
                {
                    // The test compares the whole InnerText exactly, so an id with surrounding
                    // whitespace or a different case is not rewritten.
                    importElement.SelectSingleNode("PrinterId").InnerText = synchPrinterId + "_S";
                }
            }

            foreach (XmlElement importElement in xmlImportSupplyTheNewNodeList)
            {
                if (importElement.SelectSingleNode("PrinterId").InnerText == importPrinterId)
                {
                    importElement.SelectSingleNode("PrinterId").InnerText = synchPrinterId + "_S";
                }
            }
        }

        /// <summary>
        /// Keeps only records whose PrinterId contains "_S"; run after all MergeID calls and before
        /// DeleteS.
        /// </summary>
        public override void DeleteWithoutS()
        {
            //=========================== 耗材設定檔
            XmlDocument xmlImportSupplyTemp = new XmlDocument();
            // The copy is parsed from the document's full markup, so a declaration or any schema
            // content inside the root travels with it and is written back afterwards.
            xmlImportSupplyTemp.LoadXml(xmlImportSupply.InnerXml);

            XmlNodeList xmlSupplyIDNodeList = xmlImportSupplyTemp.SelectNodes("/Supply/Supply");

            // Walks backwards so removals do not shift the indexes still to be visited.
            for (int i = xmlSupplyIDNodeList.Count - 1; i >= 0; i--)
            {
                XmlNode IDNode = xmlSupplyIDNodeList.Item(i);
                // Contains is case-sensitive, so "_s" is not a mark. Any id that already held "_S"
                // before MergeID is kept as well; for example, "A_S1" survives without ever being
                // matched.
                if (!xmlSupplyIDNodeList.Item(i).SelectSingleNode("PrinterId").InnerText.ToString().Contains("_S"))
                {
                    IDNode.ParentNode.RemoveChild(IDNode);
                }
            }

            // The list is reselected because the markup write replaces the document's nodes.
            xmlImportSupply.InnerXml = xmlImportSupplyTemp.InnerXml;
            xmlImportSupplyNodeList = xmlImportSupply.SelectNodes("/Supply/Supply");

            //=========================== 狀態耗材新檔
            XmlDocument xmlImportSupplyTheNewTemp = new XmlDocument();
            xmlImportSupplyTheNewTemp.LoadXml(xmlImportSupplyTheNew.InnerXml);

            XmlNodeList xmlSupplyTheNewIdNodeList = xmlImportSupplyTheNewTemp.SelectNodes("/SupplyTheNew/SupplyTheNew");

            // This loop applies the same filter to SupplyTheNew; here too, a record without a
            // PrinterId element throws.
            for (int i = xmlSupplyTheNewIdNodeList.Count - 1; i >= 0; i--)
            {
                XmlNode IDNode = xmlSupplyTheNewIdNodeList.Item(i);
                if (!xmlSupplyTheNewIdNodeList.Item(i).SelectSingleNode("PrinterId").InnerText.ToString().Contains("_S"))
                {
                    IDNode.ParentNode.RemoveChild(IDNode);
                }
            }

            xmlImportSupplyTheNew.InnerXml = xmlImportSupplyTheNewTemp.InnerXml;
            xmlImportSupplyTheNewNodeList = xmlImportSupplyTheNew.SelectNodes("/SupplyTheNew/SupplyTheNew");
        }

        /// <summary>
        /// Removes every "_S" from the ids; a record with no PrinterId element throws.
        /// </summary>
        public override void DeleteS()
        {
            foreach (XmlElement importElement in xmlImportSupplyNodeList)
            {
                string originalPrinterId = importElement.SelectSingleNode("PrinterId").InnerText;
                // Every occurrence is removed, not only the trailing mark; for example, "AB_SX_S"
                // becomes "ABX".
                string newPrinterId = originalPrinterId.Replace("_S", string.Empty);
                importElement.SelectSingleNode("PrinterId").InnerText = newPrinterId;
            }

            foreach (XmlElement importElement in xmlImportSupplyTheNewNodeList)
            {
                string originalPrinterId = importElement.SelectSingleNode("PrinterId").InnerText;
                string newPrinterId = originalPrinterId.Replace("_S", string.Empty);
                importElement.SelectSingleNode("PrinterId").InnerText = newPrinterId;
            }
        }

        public override void MergeData(string PrinterID)
        {
        }

        /// <summary>
        /// Appends imported Supply and SupplyTheNew records with no synchronized match on PrinterId
        /// and parsed UpdateTime, then saves both files into path.
        /// </summary>
        public override void Dosave(string path)
        {
            // This loop walks the import list as trimmed by DeleteWithoutS. Appended copies go
            // into the synchronized document, so this list is not changed while it is being
            // iterated.
            foreach (XmlNode importNameElement in xmlImportSupplyNodeList)
            {
                bool itemExist = false;
                XmlNode importPrinterIdEl = importNameElement.SelectSingleNode("PrinterId");
                XmlNode importUpdateTimeEl = importNameElement.SelectSingleNode("UpdateTime");

                if (importPrinterIdEl != null && importUpdateTimeEl != null)
                {
                    string importPrinterId = importPrinterIdEl.InnerText;
                    string importUpdateTime = importUpdateTimeEl.InnerText;

                    if (!string.IsNullOrEmpty(importUpdateTime) && !string.IsNullOrEmpty(importPrinterId))
                    {
                        DateTime importUpdateDateTime;
                        // TryParse reads the text using the current culture, so the same text can
                        // give a different DateTime, or fail, under another culture setting.
                        if (DateTime.TryParse(importUpdateTime, out importUpdateDateTime))
                        {
                            // The synchronized records are reselected for every import record, so
                            // a copy appended for an earlier import record is already seen here.
                            // Two import records with the same id and time therefore add only one
                            // copy.
                            XmlNodeList synchNameNodeList = xmlSynchSupply.SelectNodes("/Supply/Supply");
                            if (synchNameNodeList != null)
                            {
                                foreach (XmlNode synchNameElement in synchNameNodeList)
                                {
                                    XmlNode synchPrinterIdEl = synchNameElement.SelectSingleNode("PrinterId");
                                    XmlNode synchUpdateTimeEl = synchNameElement.SelectSingleNode("UpdateTime");

                                    if (synchPrinterIdEl != null && synchUpdateTimeEl != null)
                                    {
                                        string synchPrinterId = synchPrinterIdEl.InnerText;
                                        string synchUpdateTime = synchUpdateTimeEl.InnerText;
                                        DateTime synchUpdateDateTime;
                                        if (DateTime.TryParse(synchUpdateTime, out synchUpdateDateTime))
                                        {
                                            // The ids are compared as exact, case-sensitive
                                            // strings, so "q3" does not match "Q3".
                                            if (importPrinterId == synchPrinterId)
                                            {
                                                // Compared as parsed DateTime values, so differently
                                                // formatted but equal times still count as a match.
                                                if (importUpdateDateTime.Equals(synchUpdateDateTime))
                                                {
                                                    itemExist = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // A synchronized record with the same id but a different time does not
                            // block the copy. For example, if the synchronized file holds Q3 at
                            // 10:00 and the import holds Q3 at 11:00, the file ends up with both
                            // Q3 records.
                            if (!itemExist)
                            {
                                // The copy is built in the synchronized document so that it can be
                                // appended there.
                                XmlElement copyNew = xmlSynchSupply.CreateElement(importNameElement.Name);
                                // Only the child markup is copied onto the new element; attributes
                                // on the imported record element are not carried over.
                                copyNew.InnerXml = importNameElement.InnerXml;
                                XmlNode synchRoot = xmlSynchSupply.SelectSingleNode("/Supply");
                                // With no Supply root, the record is dropped without notice.
                                if (synchRoot != null)
                                {
                                    // AppendChild adds the copy as the last child of the root,
                                    // after every record already there.
                                    synchRoot.AppendChild(copyNew);
                                }
                            }
                        }
                    }
                }
            }

            // The SupplyTheNew side is merged by a shared helper that is given the import list,
            // the synchronized document and the root name.
            MergeByPrinterIdAndUpdateTime(xmlImportSupplyTheNewNodeList, xmlSynchSupplyTheNew, "SupplyTheNew");

            // Save writes to path under the same "_X.xml" names the constructor searches for,
            // replacing any file already there.
            xmlSynchSupply.Save(Path.Combine(path, "Supply_X.xml"));
            xmlSynchSupplyTheNew.Save(Path.Combine(path, "SupplyTheNew_X.xml"));
        }
    }
}
