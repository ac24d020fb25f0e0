/*
 * Reconciles incoming tray rows with a sync set, using four XML documents (Tray and TrayTheNew,
 * each from both the import files and the sync files) picked by file name. MergeID rewrites
 * matching import PrinterIds to the sync id plus an "_S" marker. DeleteWithoutS drops import rows
 * that lack the marker, and DeleteS strips it again. Dosave appends import rows whose PrinterId
 * and UpdateTime pair the sync document lacks, then writes the sync documents to disk. All of
 * these methods share the cached import node lists, which DeleteWithoutS re-selects after
 * replacing document content.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class DoImportTray : DoImport
    {
        /// <summary>
        /// The import documents hold incoming rows. The sync documents are the targets Dosave
        /// appends to and saves. Each one stays an empty XmlDocument, with no DocumentElement, when
        /// its file is not found.
        /// </summary>
        XmlDocument xmlImportTray;
        XmlDocument xmlSynchTray;
        XmlDocument xmlImportTrayTheNew;
        XmlDocument xmlSynchTrayTheNew;
        /// <summary>
        /// These are cached selections of the import rows, which MergeID, DeleteS and Dosave
        /// iterate. They stay null when the matching file is absent, and the null checks below rely
        /// on that.
        /// </summary>
        XmlNodeList xmlImportTrayNodeList;
        XmlNodeList xmlSynchTrayNodeList;
        XmlNodeList xmlImportTrayTheNewNodeList;
        XmlNodeList xmlSynchTrayTheNewNodeList;

        public DoImportTray(List<string> importFiles, List<string> synchFiles)
        {
            // The file name minus "_X.xml" has to equal "Tray" exactly. "Tray_X.xml" matches, but
            // "TrayTheNew_X.xml" does not. When no file matches, the node list stays null and the
            // later methods skip it.
            string importFileTray = importFiles.Find(file => Regex.Replace(new System.IO.FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "Tray");
            xmlImportTray = new XmlDocument();
            // A null resolver stops Load from fetching external DTDs or entities that the file
            // refers to.
            xmlImportTray.XmlResolver = null;
            if (importFileTray != null)
            {
                xmlImportTray.Load(importFileTray);
                // Rows are Tray elements directly under a Tray root. A file with a different root
                // name yields an empty list rather than null.
                xmlImportTrayNodeList = xmlImportTray.SelectNodes("/Tray/Tray");
            }
            string synchFileTray = synchFiles.Find(file => Regex.Replace(new System.IO.FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "Tray");
            xmlSynchTray = new XmlDocument();
            xmlSynchTray.XmlResolver = null;
            if (synchFileTray != null)
            {
                xmlSynchTray.Load(synchFileTray);
                xmlSynchTrayNodeList = xmlSynchTray.SelectNodes("/Tray/Tray");
            }
            // This uses the same name test as above, except the stem must be exactly "TrayTheNew".
            string importFileTrayTheNew = importFiles.Find(file => Regex.Replace(new System.IO.FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "TrayTheNew");
            xmlImportTrayTheNew = new XmlDocument();
            xmlImportTrayTheNew.XmlResolver = null;
            if (importFileTrayTheNew != null)
            {
                xmlImportTrayTheNew.Load(importFileTrayTheNew);
                xmlImportTrayTheNewNodeList = xmlImportTrayTheNew.SelectNodes("/TrayTheNew/TrayTheNew");
            }
            string synchFileTrayTheNew = synchFiles.Find(file => Regex.Replace(new System.IO.FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "TrayTheNew");
            xmlSynchTrayTheNew = new XmlDocument();
            xmlSynchTrayTheNew.XmlResolver = null;
            if (synchFileTrayTheNew != null)
            {
                xmlSynchTrayTheNew.Load(synchFileTrayTheNew);
                xmlSynchTrayTheNewNodeList = xmlSynchTrayTheNew.SelectNodes("/TrayTheNew/TrayTheNew");
            }

        }



        /// <summary>
        /// Retargets import rows from one printer to the sync side's printer. For example,
        /// MergeID("A7", "B2") turns every PrinterId of "A7" into "B2_S" and leaves other rows
        /// alone. Each row must have a PrinterId child, or the InnerText access throws.
        /// </summary>
        public override void MergeID(string importPrinterId, string synchPrinterId)
        {
            if (xmlImportTrayNodeList != null)
            foreach (XmlElement xmlImportTrayNode in xmlImportTrayNodeList)
            {
                if (xmlImportTrayNode.SelectSingleNode("PrinterId").InnerText == importPrinterId)
                {
                    // The "_S" suffix marks the row as mapped, so DeleteWithoutS keeps it.
                    xmlImportTrayNode.SelectSingleNode("PrinterId").InnerText = synchPrinterId + "_S";
                }
            }

            if (xmlImportTrayTheNewNodeList != null)
            foreach (XmlElement xmlImportTrayTheNewNode in xmlImportTrayTheNewNodeList)
            {
                if (xmlImportTrayTheNewNode.SelectSingleNode("PrinterId").InnerText == importPrinterId)
                {
                    xmlImportTrayTheNewNode.SelectSingleNode("PrinterId").InnerText = synchPrinterId + "_S";
                }
            }
        }

        /// <summary>
        /// Removes every import row whose PrinterId was not marked by MergeID. Each document is
        /// edited through a reparsed copy, whose serialized XML then replaces the live document's
        /// content.
        /// </summary>
        public override void DeleteWithoutS()
        {
            if (xmlImportTray.DocumentElement == null) return;
            XmlDocument tempXmlImportTray = new XmlDocument();
            tempXmlImportTray.LoadXml(xmlImportTray.InnerXml);
            XmlNodeList importTrayNodeList = tempXmlImportTray.SelectNodes("/Tray/Tray");
            // Walking from the end means a removal cannot shift the index of an item not yet
            // visited.
            for (int i = importTrayNodeList.Count - 1; i >= 0; i--)
            {
                XmlNode xml = importTrayNodeList.Item(i);

                // Contains matches "_S" anywhere in the text. "B2_S" is kept and "A7" is removed.
                if (!importTrayNodeList.Item(i).SelectSingleNode("PrinterId").InnerText.ToString().Contains("_S"))
                {

                    xml.ParentNode.RemoveChild(xml);
                }
            }
            // Setting InnerXml rebuilds the document's nodes, so the old cached list no longer
            // points into it. The re-select on the next line is needed for DeleteS and Dosave to
            // edit the live rows.
            xmlImportTray.InnerXml = tempXmlImportTray.InnerXml;

            xmlImportTrayNodeList = xmlImportTray.SelectNodes("/Tray/Tray");

            if (xmlImportTrayTheNew.DocumentElement == null) return;
            XmlDocument tempXmlImportTrayTheNew = new XmlDocument();
            tempXmlImportTrayTheNew.LoadXml(xmlImportTrayTheNew.InnerXml);
            XmlNodeList importTrayTheNewNodeList = tempXmlImportTrayTheNew.SelectNodes("/TrayTheNew/TrayTheNew");
            for (int i = importTrayTheNewNodeList.Count - 1; i >= 0; i--)
            {
                XmlNode xml = importTrayTheNewNodeList.Item(i);

                if (!importTrayTheNewNodeList.Item(i).SelectSingleNode("PrinterId").InnerText.ToString().Contains("_S"))
                {

                    xml.ParentNode.RemoveChild(xml);
                }
            }

            xmlImportTrayTheNew.InnerXml = tempXmlImportTrayTheNew.InnerXml;
            xmlImportTrayTheNewNodeList = xmlImportTrayTheNew.SelectNodes("/TrayTheNew/TrayTheNew");
        }

        /// <summary>
        /// Removes the marker from every cached import row, marked or not. Replace strips each
        /// occurrence, so "B2_S" becomes "B2" and "X_S1_S" becomes "X1".
        /// </summary>
        public override void DeleteS()
        {
            if (xmlImportTrayNodeList != null)
            foreach (XmlElement xmlImportTrayNode in xmlImportTrayNodeList)
            {
                string PrinterId = xmlImportTrayNode.SelectSingleNode("PrinterId").InnerText;
                string newPrinterId = PrinterId.Replace("_S", string.Empty);
                xmlImportTrayNode.SelectSingleNode("PrinterId").InnerText = newPrinterId;


            }
            if (xmlImportTrayTheNewNodeList != null)
            foreach (XmlElement xmlImportTrayTheNewNode in xmlImportTrayTheNewNodeList)
            {
                string PrinterId = xmlImportTrayTheNewNode.SelectSingleNode("PrinterId").InnerText;
                string newPrinterId = PrinterId.Replace("_S", string.Empty);
                xmlImportTrayTheNewNode.SelectSingleNode("PrinterId").InnerText = newPrinterId;


            }

        }



        /// <summary>
        /// Trays take no per-printer data merge. Both documents are left untouched.
        /// </summary>
        public override void MergeData(string PrinterID)
        {

        }


        /// <summary>
        /// Appends each import tray and TrayTheNew row to its sync document unless a sync row already
        /// has the same PrinterId and an equal parsed UpdateTime. Rows with a missing or empty
        /// PrinterId or UpdateTime, or an unparsable time, are skipped.
        /// </summary>
        public override void Dosave(string path)
        {
            // This walks the import list as the earlier steps left it.
            if (xmlImportTrayNodeList != null)
            foreach (XmlNode xmlImportTrayNode in xmlImportTrayNodeList)
            {
                bool isExist = false;
                XmlNode xmlImportTrayPrinterIdNode = xmlImportTrayNode.SelectSingleNode("PrinterId");
                XmlNode xmlImportTrayUpdateTimeNode = xmlImportTrayNode.SelectSingleNode("UpdateTime");
                if (xmlImportTrayPrinterIdNode != null && xmlImportTrayUpdateTimeNode != null)
                {
                    string xmlImportTrayPrinterId = xmlImportTrayPrinterIdNode.InnerText;
                    string xmlImportTrayUpdateTime = xmlImportTrayUpdateTimeNode.InnerText;

                    DateTime xmlImportTrayDateTime;
                    if (!string.IsNullOrEmpty(xmlImportTrayUpdateTime) && !string.IsNullOrEmpty(xmlImportTrayPrinterId) && DateTime.TryParse(xmlImportTrayUpdateTime, out xmlImportTrayDateTime))
                    {
                        // The sync rows are re-queried for each import row so that rows appended
                        // earlier in this loop count. Two identical import rows are added only
                        // once.
                        XmlNodeList synchTrayNodeList = xmlSynchTray.SelectNodes("/Tray/Tray");
                        if (synchTrayNodeList != null)
                        {
                            foreach (XmlNode synchTrayNode in synchTrayNodeList)
                            {
                                XmlNode xmlSynchTrayPrinterIdNode = synchTrayNode.SelectSingleNode("PrinterId");
                                XmlNode xmlSynchTrayUpdateTimeNode = synchTrayNode.SelectSingleNode("UpdateTime");
                                if (xmlSynchTrayPrinterIdNode != null && xmlSynchTrayUpdateTimeNode != null)
                                {
                                    string xmlSynchTrayPrinterId = xmlSynchTrayPrinterIdNode.InnerText;
                                    string xmlSynchTrayUpdateTime = xmlSynchTrayUpdateTimeNode.InnerText;

                                    DateTime xmlSynchTrayDateTime;
                                    // Times are compared as parsed DateTime values, so texts
                                    // written differently but giving the same ticks match. A sync
                                    // row whose time does not parse never matches.
                                    if (DateTime.TryParse(xmlSynchTrayUpdateTime, out xmlSynchTrayDateTime) && xmlImportTrayPrinterId == xmlSynchTrayPrinterId && xmlImportTrayDateTime.Equals(xmlSynchTrayDateTime))
                                    {
                                        isExist = true;
                                        break;
                                    }
                                }
                            }
                        }
                        if (!isExist)
                        {
                            // The new element takes the import row's name and child content.
                            // InnerXml does not carry attributes set on the row element itself.
                            XmlElement xmlSynchTrayElement = xmlSynchTray.CreateElement(xmlImportTrayNode.Name);
                            xmlSynchTrayElement.InnerXml = xmlImportTrayNode.InnerXml;
                            XmlNode synchTrayRootNode = xmlSynchTray.SelectSingleNode("/Tray");
                            // If the sync file was missing, or has no Tray root, nothing is
                            // appended.
                            if (synchTrayRootNode != null)
                            {
                                synchTrayRootNode.AppendChild(xmlSynchTrayElement);
                            }
                        }
                    }
                }

            }
            // TrayTheNew rows go through the MergeByPrinterIdAndUpdateTime helper rather than the
            // inline loop above.
            MergeByPrinterIdAndUpdateTime(xmlImportTrayTheNewNodeList, xmlSynchTrayTheNew, "TrayTheNew");
            // Each sync document is written under its fixed file name in path, replacing any
            // existing file. It is written only if it has a root.
            if (xmlSynchTray.DocumentElement != null)
                xmlSynchTray.Save(Path.Combine(path, "Tray_X.xml"));
            if (xmlSynchTrayTheNew.DocumentElement != null)
                xmlSynchTrayTheNew.Save(Path.Combine(path, "TrayTheNew_X.xml"));
        }

    }
}
