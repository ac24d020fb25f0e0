/*
 * Merges printer status records from an import file set into a synchronized file set, for two XML
 * file kinds: Status and StatusTheNew. The constructor locates and loads each kind in both sets by
 * file name. MergeID marks remapped import PrinterIds with a trailing "_S". DeleteWithoutS keeps
 * only the marked records, and DeleteS strips the marker again, so MergeID has to come first.
 * Dosave appends the remaining import records to the synchronized documents. For Status it also
 * renames each record's "Status" child to "StatusC" and edits the schema text to match, then saves
 * both files.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using System.Xml;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// Merges the device status pair of files (Status and StatusTheNew) into the synchronized set;
    /// the records of each are appended to their synchronized counterpart.
    /// </summary>
    public class DoImportStatus : DoImport
    {
        /// <summary>
        /// Import and synchronized Status documents; each starts empty and is loaded only when a
        /// file with the matching trimmed name exists.
        /// </summary>
        private XmlDocument xmlImportStatus;
        private XmlDocument xmlSynchStatus;

        /// <summary>
        /// Import and synchronized StatusTheNew documents, treated the same way as the Status pair.
        /// </summary>
        private XmlDocument xmlImportStatusTheNew;
        private XmlDocument xmlSynchStatusTheNew;

        /// <summary>
        /// Record lists selected from the Status documents; each stays null if its file was absent.
        /// DeleteWithoutS reselects the import list, and Dosave reads the synchronized records from
        /// the document directly.
        /// </summary>
        private XmlNodeList xmlImportStatusNodeList;
        private XmlNodeList xmlSynchStatusNodeList;

        /// <summary>
        /// Record lists for the StatusTheNew pair, with the same null and reselection rules.
        /// </summary>
        private XmlNodeList xmlImportStatusTheNewNodeList;
        private XmlNodeList xmlSynchStatusTheNewNodeList;

        public DoImportStatus(List<string> importFiles, List<string> synchFiles)
        {
            #region 讀取狀態耗材檔
            // Strips "_X.xml" from each file name and picks the first path left exactly "Status";
            // "StatusTheNew_X.xml" leaves "StatusTheNew", so it is not taken here. Null when
            // nothing matches.
            string statusNewFile = importFiles.Find(delegate(string file)
            {
                FileInfo fileInfo = new FileInfo(file);
                return Regex.Replace(fileInfo.Name, @"[_]X[.]xml", string.Empty) == "Status";
            }
            );

            xmlImportStatus = new XmlDocument();

            // When no file matched, the document stays empty and its node list stays null.
            if (statusNewFile != null)
            {
                xmlImportStatus.Load(statusNewFile);
                xmlImportStatusNodeList = xmlImportStatus.SelectNodes("/Status/Status");
            }

            // The same trimmed-name test selects the Status file from the synchronized set.
            string statusSynchFile = synchFiles.Find(delegate(string file)
            {
                FileInfo fileInfo = new FileInfo(file);
                return Regex.Replace(fileInfo.Name, @"[_]X[.]xml", string.Empty) == "Status";
            }
            );

            xmlSynchStatus = new XmlDocument();

            if (statusSynchFile != null)
            {
                xmlSynchStatus.Load(statusSynchFile);
                xmlSynchStatusNodeList = xmlSynchStatus.SelectNodes("/Status/Status");
            }
            #endregion

            #region 讀取狀態耗材新檔
            // The exact match on "StatusTheNew" keeps the shorter "Status" name from being picked.
            string statusTheNewNewFile = importFiles.Find(delegate(string file)
            {
                FileInfo fileInfo = new FileInfo(file);
                return Regex.Replace(fileInfo.Name, @"[_]X[.]xml", string.Empty) == "StatusTheNew";
            }
            );

            xmlImportStatusTheNew = new XmlDocument();

            if (statusTheNewNewFile != null)
            {
                xmlImportStatusTheNew.Load(statusTheNewNewFile);
                xmlImportStatusTheNewNodeList = xmlImportStatusTheNew.SelectNodes("/StatusTheNew/StatusTheNew");
            }

            // The synchronized StatusTheNew file, found by the same trimmed-name test.
            string statusTheNewSynchFile = synchFiles.Find(delegate(string file)
            {
                FileInfo fileInfo = new FileInfo(file);
                return Regex.Replace(fileInfo.Name, @"[_]X[.]xml", string.Empty) == "StatusTheNew";
            }
            );

            xmlSynchStatusTheNew = new XmlDocument();

            if (statusTheNewSynchFile != null)
            {
                xmlSynchStatusTheNew.Load(statusTheNewSynchFile);
                xmlSynchStatusTheNewNodeList = xmlSynchStatusTheNew.SelectNodes("/StatusTheNew/StatusTheNew");
            }
            #endregion
        }

        /// <summary>
        /// Every import record, in both kinds, whose PrinterId text equals importPrinterId exactly
        /// gets synchPrinterId plus "_S"; e.g. "12" with synchPrinterId "5" becomes "5_S".
        /// Non-matching records keep their ids.
        /// </summary>
        public override void MergeID(string importPrinterId, string synchPrinterId)
        {
            // The Status loop is skipped when no import Status file was loaded.
            if (xmlImportStatusNodeList != null)
            foreach (XmlElement importElement in xmlImportStatusNodeList)
            {
                XmlNode printerEl = importElement.SelectSingleNode("PrinterId");
                if (printerEl != null && printerEl.InnerText == importPrinterId)
                {
                    // DeleteWithoutS keeps records by this suffix, and DeleteS takes it off again.
                    printerEl.InnerText = synchPrinterId + "_S";
                }
            }

            foreach (XmlElement importElement in xmlImportStatusTheNewNodeList)
            {
                XmlNode printerEl = importElement.SelectSingleNode("PrinterId");
                if (printerEl != null && printerEl.InnerText == importPrinterId)
                {
                    printerEl.InnerText = synchPrinterId + "_S";
                }
            }
        }

        /// <summary>
        /// Keeps only the import records whose PrinterId contains "_S", for both kinds; records
        /// that MergeID did not remap are removed.
        /// </summary>
        public override void DeleteWithoutS()
        {
            //=========================== 狀態耗材檔
            XmlDocument xmlImportStatusTemp = new XmlDocument();
            // A reparsed copy is edited, then its text replaces the live document's content.
            xmlImportStatusTemp.LoadXml(xmlImportStatus.InnerXml);

            XmlNodeList xmlStatusIDNodeList = xmlImportStatusTemp.SelectNodes("/Status/Status");

            // Runs backwards so that a removal cannot shift the index of a record still to be
            // checked.
            for (int i = xmlStatusIDNodeList.Count - 1; i >= 0; i--)
            {
                XmlNode IDNode = xmlStatusIDNodeList.Item(i);
                // The test is a substring test: "5_S" stays and "5" goes.
                if (!xmlStatusIDNodeList.Item(i).SelectSingleNode("PrinterId").InnerText.ToString().Contains("_S"))
                {
                    IDNode.ParentNode.RemoveChild(IDNode);
                }
            }

            // Reassigning InnerXml rebuilds the document, so the record list is selected again to
            // point at the new nodes.
            xmlImportStatus.InnerXml = xmlImportStatusTemp.InnerXml;
            xmlImportStatusNodeList = xmlImportStatus.SelectNodes("/Status/Status");

            //=========================== 狀態耗材新檔
            XmlDocument xmlImportStatusTheNewTemp = new XmlDocument();
            xmlImportStatusTheNewTemp.LoadXml(xmlImportStatusTheNew.InnerXml);

            XmlNodeList xmlStatusTheNewIdNodeList = xmlImportStatusTheNewTemp.SelectNodes("/StatusTheNew/StatusTheNew");

            for (int i = xmlStatusTheNewIdNodeList.Count - 1; i >= 0; i--)
            {
                XmlNode IDNode = xmlStatusTheNewIdNodeList.Item(i);
                if (!xmlStatusTheNewIdNodeList.Item(i).SelectSingleNode("PrinterId").InnerText.ToString().Contains("_S"))
                {
                    IDNode.ParentNode.RemoveChild(IDNode);
                }
            }

            xmlImportStatusTheNew.InnerXml = xmlImportStatusTheNewTemp.InnerXml;
            xmlImportStatusTheNewNodeList = xmlImportStatusTheNew.SelectNodes("/StatusTheNew/StatusTheNew");
        }

        /// <summary>
        /// Takes the "_S" marker back out of every import PrinterId, for both kinds.
        /// </summary>
        public override void DeleteS()
        {
            foreach (XmlElement element in xmlImportStatusNodeList)
            {
                XmlNode printerEl = element.SelectSingleNode("PrinterId");

                if (printerEl != null)
                {
                    string originalPrinterId = printerEl.InnerText;
                    // Every "_S" in the id is removed; e.g. "5_S" becomes "5", and "X_S1_S"
                    // becomes "X1".
                    string newPrinterId = originalPrinterId.Replace("_S", string.Empty);
                    printerEl.InnerText = newPrinterId;
                }
            }

            foreach (XmlElement element in xmlImportStatusTheNewNodeList)
            {
                XmlNode printerEl = element.SelectSingleNode("PrinterId");

                if (printerEl != null)
                {
                    string originalPrinterId = printerEl.InnerText;
                    string newPrinterId = originalPrinterId.Replace("_S", string.Empty);
                    printerEl.InnerText = newPrinterId;
                }
            }
        }

        public override void MergeData(string PrinterID)
        {
        }

        /// <summary>
        /// Appends imported Status and StatusTheNew records not already present by PrinterId and
        /// parsed UpdateTime, renames every child named "Status" in the synchronized Status records,
        /// appended ones included, to "StatusC", patches the schema to match, and saves.
        /// </summary>
        public override void Dosave(string path)
        {
            foreach (XmlNode importNameElement in xmlImportStatusNodeList)
            {
                bool itemExist = false;
                XmlNode importPrinterIdEl = importNameElement.SelectSingleNode("PrinterId");
                XmlNode importUpdateTimeEl = importNameElement.SelectSingleNode("UpdateTime");

                // Records missing PrinterId or UpdateTime, with either value empty, or with an
                // UpdateTime that fails to parse are left out of the merge.
                if (importPrinterIdEl != null && importUpdateTimeEl != null)
                {
                    string importPrinterId = importPrinterIdEl.InnerText;
                    string importUpdateTime = importUpdateTimeEl.InnerText;

                    if (!string.IsNullOrEmpty(importUpdateTime) && !string.IsNullOrEmpty(importPrinterId))
                    {
                        DateTime importUpdateDateTime;
                        // DateTime.TryParse follows the current culture, so the accepted
                        // UpdateTime formats vary with machine settings.
                        if (DateTime.TryParse(importUpdateTime, out importUpdateDateTime))
                        {
                            // Reselected for each import record, so records appended in earlier
                            // iterations are checked too and a repeated import record is added
                            // once.
                            XmlNodeList synchNameNodeList = xmlSynchStatus.SelectNodes("/Status/Status");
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
                                        // A synchronized record with an unparseable UpdateTime can
                                        // never match an import record.
                                        if (DateTime.TryParse(synchUpdateTime, out synchUpdateDateTime))
                                        {
                                            if (importPrinterId == synchPrinterId)
                                            {
                                                // The comparison is on parsed values, so two strings
                                                // that parse to the same time still count as the
                                                // same record.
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
                            if (!itemExist)
                            {
                                // A new element with the record's name receives only its inner
                                // XML; attributes on the imported record element are not copied.
                                XmlElement copyNew = xmlSynchStatus.CreateElement(importNameElement.Name);
                                copyNew.InnerXml = importNameElement.InnerXml;
                                // A synchronized document that was never loaded has no root, so
                                // nothing is appended to it.
                                XmlNode synchRoot = xmlSynchStatus.SelectSingleNode("/Status");
                                if (synchRoot != null)
                                {
                                    synchRoot.AppendChild(copyNew);
                                }
                            }
                        }
                    }
                }
            }

            // StatusTheNew records go through the shared MergeByPrinterIdAndUpdateTime helper,
            // keyed by their root element name.
            MergeByPrinterIdAndUpdateTime(xmlImportStatusTheNewNodeList, xmlSynchStatusTheNew, "StatusTheNew");

            // The list is selected again here, so records appended above are renamed as well.
            foreach (XmlNode itemXmlSynchStatusNodeList in xmlSynchStatus.SelectNodes("/Status/Status"))
            {
                foreach (XmlNode itemXmlSynchStatusNodeListChildNodes in itemXmlSynchStatusNodeList.ChildNodes)
                {
                    // Matches only children named exactly "Status"; a child already named
                    // "StatusC" from an earlier save is left alone.
                    if (itemXmlSynchStatusNodeListChildNodes.Name.Equals("Status"))
                    {
                        // The new name is the record's own name plus "C", which is "StatusC" for
                        // records under /Status/Status, and it takes over the old child's inner
                        // XML.
                        XmlElement copyNew = xmlSynchStatus.CreateElement(itemXmlSynchStatusNodeList.Name + "C" );
                        copyNew.InnerXml = itemXmlSynchStatusNodeListChildNodes.InnerXml;
                        if (itemXmlSynchStatusNodeListChildNodes.ParentNode != null)
                        {
                            itemXmlSynchStatusNodeListChildNodes.ParentNode.ReplaceChild(copyNew, itemXmlSynchStatusNodeListChildNodes);
                        }
                    }
                }
            }

            if (xmlSynchStatus.DocumentElement != null)
            {
                // A plain text replacement on the whole document renames the schema's "Status"
                // column declaration to "StatusC" and records the old name in msprop:RealName. It
                // applies only when the declaration text matches character for character,
                // attribute order included. Reassigning InnerXml reparses the document.
                xmlSynchStatus.InnerXml = xmlSynchStatus.InnerXml.Replace("<xs:element name=\"Status\" msprop:IsSelectColumn=\"True\" minOccurs=\"0\">", "<xs:element name=\"StatusC\" msprop:IsSelectColumn=\"True\" minOccurs=\"0\" msprop:RealName=\"Status\">");
            }

            // A synchronized file that was never found yields no root, and then nothing is written
            // for that kind.
            if (xmlSynchStatus.DocumentElement != null)
            {
                xmlSynchStatus.Save(Path.Combine(path, "Status_X.xml"));
            }
            if (xmlSynchStatusTheNew.DocumentElement != null)
            {
                xmlSynchStatusTheNew.Save(Path.Combine(path, "StatusTheNew_X.xml"));
            }
        }
    }
}
