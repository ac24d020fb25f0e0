/*
 * Merges printer page-count records from an import file set into a synchronized file set, for two
 * XML file kinds: PageCount and PageCountTheNew. The constructor finds each kind in both sets by
 * file name and loads it. MergeID, DeleteWithoutS and DeleteS then rewrite or trim only the import
 * documents, using a trailing "_S" on PrinterId as a marker. MergeID must run before
 * DeleteWithoutS, or every record lacking the marker is dropped. DeleteS strips the marker
 * afterwards. Dosave appends the surviving import records to the synchronized documents and writes
 * both files into the target folder.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using System.Xml;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// Merges the page count pair of files (PageCount and PageCountTheNew) from an import set into
    /// the synchronized set; the records of each are appended to their synchronized counterpart.
    /// </summary>
    public class DoImportPageCount : DoImport
    {
        /// <summary>
        /// Import and synchronized PageCount documents; each is created empty in the constructor
        /// and filled only when a matching file is found.
        /// </summary>
        private XmlDocument xmlImportPageCount;
        private XmlDocument xmlSynchPageCount;

        /// <summary>
        /// Import and synchronized PageCountTheNew documents, handled the same way as the PageCount
        /// pair.
        /// </summary>
        private XmlDocument xmlImportPageCountTheNew;
        private XmlDocument xmlSynchPageCountTheNew;

        /// <summary>
        /// Record lists selected from the documents above; each stays null when its file was not
        /// found. DeleteWithoutS replaces the import list, and Dosave reselects synchronized
        /// records from the document instead of reading these lists.
        /// </summary>
        private XmlNodeList xmlImportPageCountNodeList;
        private XmlNodeList xmlSynchPageCountNodeList;

        /// <summary>
        /// Record lists for the PageCountTheNew pair, with the same null and replacement rules as
        /// the PageCount lists.
        /// </summary>
        private XmlNodeList xmlImportPageCountTheNewNodeList;
        private XmlNodeList xmlSynchPageCountTheNewNodeList;

        public DoImportPageCount(List<string> importFiles, List<string> synchFiles)
        {
            #region 讀取目錄頁數檔
            // Find returns the first path whose file name, with "_X.xml" cut out, equals
            // "PageCount", or null if none does; e.g. "PageCount_X.xml" becomes "PageCount" and
            // matches, while "PageCountTheNew_X.xml" becomes "PageCountTheNew" and does not.
            string pageCountNewFile = importFiles.Find(delegate(string file)
                {
                    FileInfo fileInfo = new FileInfo(file);
                    return Regex.Replace(fileInfo.Name, @"[_]X[.]xml", string.Empty) == "PageCount";
                }
            );

            xmlImportPageCount = new XmlDocument();

            // Without a matching file the document stays empty and the node list stays null.
            if (pageCountNewFile != null)
            {
                xmlImportPageCount.Load(pageCountNewFile);
                xmlImportPageCountNodeList = xmlImportPageCount.SelectNodes("/PageCount/PageCount");
            }

            // The same name test picks the PageCount file out of the synchronized set.
            string pageCountSynchFile = synchFiles.Find(delegate(string file)
                    {
                        FileInfo fileInfo = new FileInfo(file);
                        return Regex.Replace(fileInfo.Name, @"[_]X[.]xml", string.Empty) == "PageCount";
                    }
            );

            xmlSynchPageCount = new XmlDocument();

            if (pageCountSynchFile != null)
            {
                xmlSynchPageCount.Load(pageCountSynchFile);
                xmlSynchPageCountNodeList = xmlSynchPageCount.SelectNodes("/PageCount/PageCount");
            }
            #endregion

            #region 讀取目錄頁數新檔
            // The exact equality test keeps the plain PageCount file from matching here, since its
            // trimmed name is shorter.
            string pageCountTheNewNewFile = importFiles.Find(delegate(string file)
                {
                    FileInfo fileInfo = new FileInfo(file);
                    return Regex.Replace(fileInfo.Name, @"[_]X[.]xml", string.Empty) == "PageCountTheNew";
                }
            );

            xmlImportPageCountTheNew = new XmlDocument();

            if (pageCountTheNewNewFile != null)
            {
                xmlImportPageCountTheNew.Load(pageCountTheNewNewFile);
                xmlImportPageCountTheNewNodeList = xmlImportPageCountTheNew.SelectNodes("/PageCountTheNew/PageCountTheNew");
            }

            // The synchronized counterpart of the PageCountTheNew file, found by the same
            // trimmed-name test.
            string pageCountTheNewSynchFile = synchFiles.Find(delegate(string file)
                {
                    FileInfo fileInfo = new FileInfo(file);
                    return Regex.Replace(fileInfo.Name, @"[_]X[.]xml", string.Empty) == "PageCountTheNew";
                }
            );

            xmlSynchPageCountTheNew = new XmlDocument();

            if (pageCountTheNewSynchFile != null)
            {
                xmlSynchPageCountTheNew.Load(pageCountTheNewSynchFile);
                xmlSynchPageCountTheNewNodeList = xmlSynchPageCountTheNew.SelectNodes("/PageCountTheNew/PageCountTheNew");
            }
            #endregion
        }



        /// <summary>
        /// Rewrites every import record, in both kinds, whose PrinterId equals importPrinterId
        /// exactly, giving it the synchronized id plus "_S"; e.g. importPrinterId "12" and
        /// synchPrinterId "5" turn PrinterId "12" into "5_S".
        /// </summary>
        public override void MergeID(string importPrinterId, string synchPrinterId)
        {
            foreach (XmlElement importElement in xmlImportPageCountNodeList)
            {
                XmlNode printerEl = importElement.SelectSingleNode("PrinterId");
                if (printerEl != null && printerEl.InnerText == importPrinterId)
                {
                    // The "_S" marker is what DeleteWithoutS keeps and DeleteS removes later.
                    printerEl.InnerText = synchPrinterId + "_S";
                }
            }

            foreach (XmlElement importElement in xmlImportPageCountTheNewNodeList)
            {
                XmlNode printerEl = importElement.SelectSingleNode("PrinterId");
                if (printerEl != null && printerEl.InnerText == importPrinterId)
                {
                    printerEl.InnerText = synchPrinterId + "_S";
                }
            }
        }

        /// <summary>
        /// Drops every import record whose PrinterId lacks "_S", in both kinds, so only records
        /// remapped by MergeID survive.
        /// </summary>
        public override void DeleteWithoutS()
        {
            //===========================  目錄頁數檔
            XmlDocument xmlImportPageCountTemp = new XmlDocument();
            // Edits a reparsed copy, then writes its text back into the live document below.
            xmlImportPageCountTemp.LoadXml(xmlImportPageCount.InnerXml);

            XmlNodeList xmlPageCountIDNodeList = xmlImportPageCountTemp.SelectNodes("/PageCount/PageCount");

            // Walks from last to first so that removing a record does not shift the indexes of the
            // records not yet visited.
            for (int i = xmlPageCountIDNodeList.Count - 1; i >= 0; i--)
            {
                XmlNode IDNode = xmlPageCountIDNodeList.Item(i);
                // The marker may appear anywhere in the id: "5_S" is kept and "5" is removed.
                if (!xmlPageCountIDNodeList.Item(i).SelectSingleNode("PrinterId").InnerText.ToString().Contains("_S"))
                {
                    IDNode.ParentNode.RemoveChild(IDNode);
                }
            }

            // Reassigning InnerXml rebuilds the document, so the node list is selected again; the
            // old list would point at nodes no longer in it.
            xmlImportPageCount.InnerXml = xmlImportPageCountTemp.InnerXml;
            xmlImportPageCountNodeList = xmlImportPageCount.SelectNodes("/PageCount/PageCount");

            //=========================== 目錄頁數新檔
            XmlDocument xmlImportPageCountTheNewTemp = new XmlDocument();
            xmlImportPageCountTheNewTemp.LoadXml(xmlImportPageCountTheNew.InnerXml);

            XmlNodeList xmlPageCountTheNewIdNodeList = xmlImportPageCountTheNewTemp.SelectNodes("/PageCountTheNew/PageCountTheNew");

            for (int i = xmlPageCountTheNewIdNodeList.Count - 1; i >= 0; i--)
            {
                XmlNode IDNode = xmlPageCountTheNewIdNodeList.Item(i);
                if (!xmlPageCountTheNewIdNodeList.Item(i).SelectSingleNode("PrinterId").InnerText.ToString().Contains("_S"))
                {
                    IDNode.ParentNode.RemoveChild(IDNode);
                }
            }

            xmlImportPageCountTheNew.InnerXml = xmlImportPageCountTheNewTemp.InnerXml;
            xmlImportPageCountTheNewNodeList = xmlImportPageCountTheNew.SelectNodes("/PageCountTheNew/PageCountTheNew");
        }

        /// <summary>
        /// Removes the "_S" marker from every import PrinterId in both kinds.
        /// </summary>
        public override void DeleteS()
        {
            foreach (XmlElement element in xmlImportPageCountNodeList)
            {
                XmlNode printerEl = element.SelectSingleNode("PrinterId");

                if (printerEl != null)
                {
                    string originalPrinterId = printerEl.InnerText;
                    // Replace removes every occurrence, not only a trailing one; e.g. "5_S"
                    // becomes "5", and "A_SB_S" becomes "AB".
                    string newPrinterId = originalPrinterId.Replace("_S", string.Empty);
                    printerEl.InnerText = newPrinterId;
                }
            }

            foreach (XmlElement element in xmlImportPageCountTheNewNodeList)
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
        /// Appends each imported PageCount and PageCountTheNew record to its synchronized document
        /// unless one with the same PrinterId and an equal parsed UpdateTime already exists, then
        /// saves both files into path.
        /// </summary>
        public override void Dosave(string path)
        {
            foreach (XmlNode importNameElement in xmlImportPageCountNodeList)
            {
                bool itemExist = false;
                XmlNode importPrinterIdEl = importNameElement.SelectSingleNode("PrinterId");
                XmlNode importUpdateTimeEl = importNameElement.SelectSingleNode("UpdateTime");

                // A record missing PrinterId or UpdateTime, with either one empty, or with an
                // UpdateTime that does not parse is never appended.
                if (importPrinterIdEl != null && importUpdateTimeEl != null)
                {
                    string importPrinterId = importPrinterIdEl.InnerText;
                    string importUpdateTime = importUpdateTimeEl.InnerText;

                    if (!string.IsNullOrEmpty(importUpdateTime) && !string.IsNullOrEmpty(importPrinterId))
                    {
                        DateTime importUpdateDateTime;
                        // TryParse uses the current culture, so which UpdateTime strings are
                        // accepted depends on the machine's settings.
                        if (DateTime.TryParse(importUpdateTime, out importUpdateDateTime))
                        {
                            // Selected afresh for each import record, so a record appended earlier
                            // in this loop counts as existing, and repeated import records are
                            // added only once.
                            XmlNodeList synchNameNodeList = xmlSynchPageCount.SelectNodes("/PageCount/PageCount");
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
                                        // A synchronized record whose UpdateTime does not parse
                                        // never counts as a match, even when its PrinterId is
                                        // equal.
                                        if (DateTime.TryParse(synchUpdateTime, out synchUpdateDateTime))
                                        {
                                            if (importPrinterId == synchPrinterId)
                                            {
                                                // Compares parsed values, so differently formatted
                                                // strings that parse to the same time still count as
                                                // the same record.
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
                                // Only the inner XML is copied into a new element of the same
                                // name; attributes on the record element itself are not carried
                                // over.
                                XmlElement copyNew = xmlSynchPageCount.CreateElement(importNameElement.Name);
                                copyNew.InnerXml = importNameElement.InnerXml;
                                // When the synchronized file was not found the document has no
                                // root, and the record is not appended.
                                XmlNode synchRoot = xmlSynchPageCount.SelectSingleNode("/PageCount");
                                if (synchRoot != null)
                                {
                                    synchRoot.AppendChild(copyNew);
                                }
                            }
                        }
                    }
                }
            }

            // The PageCountTheNew pair goes through the shared MergeByPrinterIdAndUpdateTime
            // helper with its root element name.
            MergeByPrinterIdAndUpdateTime(xmlImportPageCountTheNewNodeList, xmlSynchPageCountTheNew, "PageCountTheNew");

            // The output names follow the "_X.xml" pattern that the constructor searches for, so a
            // saved set can be read back as a synchronized set.
            xmlSynchPageCount.Save(Path.Combine(path, "PageCount_X.xml"));
            xmlSynchPageCountTheNew.Save(Path.Combine(path, "PageCountTheNew_X.xml"));
        }
    }
}
