/*
 * Reconciles incoming variable rows with a sync set, using Variables and VariablesTheNew documents
 * loaded from the import and sync file lists by file name. MergeID maps import PrinterIds to the
 * sync id with an "_S" marker, DeleteWithoutS keeps only marked import rows, and DeleteS removes
 * the marker. Dosave appends import rows whose PrinterId and UpdateTime pair is not yet in the
 * sync document, then saves both sync documents into the given folder. The methods here iterate
 * the cached node lists without null checks, so both Variables and VariablesTheNew import files
 * must have been found.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class DoImportVariables : DoImport
    {
        /// <summary>
        /// The import documents supply rows, and the sync documents receive them in Dosave. A
        /// document whose file is not found stays empty.
        /// </summary>
        XmlDocument xmlImportVariables;
        XmlDocument xmlSynchVariables;
        XmlDocument xmlImportVariablesTheNew;
        XmlDocument xmlSynchVariablesTheNew;
        /// <summary>
        /// These are cached import row selections, re-selected by DeleteWithoutS after content
        /// replacement. They remain null if the matching file was not found.
        /// </summary>
        XmlNodeList xmlImportVariablesNodeList;
        XmlNodeList xmlSynchVariablesNodeList;
        XmlNodeList xmlImportVariablesTheNewNodeList;
        XmlNodeList xmlSynchVariablesTheNewNodeList;

        public DoImportVariables(List<string> importFiles, List<string> synchFiles)
        {
            // Removing "_X.xml" must leave exactly "Variables". "VariablesTheNew_X.xml" therefore
            // does not match here.
            string importFileVariables = importFiles.Find(file => Regex.Replace(new System.IO.FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "Variables");
            xmlImportVariables = new XmlDocument();
            // Without a resolver, Load does not fetch external DTDs or entities.
            xmlImportVariables.XmlResolver = null;
            if (importFileVariables != null)
            {
                xmlImportVariables.Load(importFileVariables);
                xmlImportVariablesNodeList = xmlImportVariables.SelectNodes("/Variables/Variables");
            }
            string synchFileVariables = synchFiles.Find(file => Regex.Replace(new System.IO.FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "Variables");
            xmlSynchVariables = new XmlDocument();
            xmlSynchVariables.XmlResolver = null;
            if (synchFileVariables != null)
            {
                xmlSynchVariables.Load(synchFileVariables);
                xmlSynchVariablesNodeList = xmlSynchVariables.SelectNodes("/Variables/Variables");
            }
            // The stem must equal "VariablesTheNew". This file's rows sit under a root of the same
            // name.
            string importFileVariablesTheNew = importFiles.Find(file => Regex.Replace(new System.IO.FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "VariablesTheNew");
            xmlImportVariablesTheNew = new XmlDocument();
            xmlImportVariablesTheNew.XmlResolver = null;
            if (importFileVariablesTheNew != null)
            {
                xmlImportVariablesTheNew.Load(importFileVariablesTheNew);
                xmlImportVariablesTheNewNodeList = xmlImportVariablesTheNew.SelectNodes("/VariablesTheNew/VariablesTheNew");
            }
            string synchFileVariablesTheNew = synchFiles.Find(file => Regex.Replace(new System.IO.FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "VariablesTheNew");
            xmlSynchVariablesTheNew = new XmlDocument();
            xmlSynchVariablesTheNew.XmlResolver = null;
            if (synchFileVariablesTheNew != null)
            {
                xmlSynchVariablesTheNew.Load(synchFileVariablesTheNew);
                xmlSynchVariablesTheNewNodeList = xmlSynchVariablesTheNew.SelectNodes("/VariablesTheNew/VariablesTheNew");
            }

        }

        /// <summary>
        /// For every import row whose PrinterId equals importPrinterId, writes synchPrinterId plus
        /// "_S". For example, ("A7", "B2") turns "A7" into "B2_S". A row without a PrinterId child
        /// throws.
        /// </summary>
        public override void MergeID(string importPrinterId, string synchPrinterId)
        {
            foreach (XmlElement xmlImportVariablesNode in xmlImportVariablesNodeList)
            {
                if (xmlImportVariablesNode.SelectSingleNode("PrinterId").InnerText == importPrinterId)
                {
                    xmlImportVariablesNode.SelectSingleNode("PrinterId").InnerText = synchPrinterId + "_S";
                }
            }

            // VariablesTheNew rows get the same rewrite. This list must not be null.
            foreach (XmlElement xmlImportVariablesTheNewNode in xmlImportVariablesTheNewNodeList)
            {
                if (xmlImportVariablesTheNewNode.SelectSingleNode("PrinterId").InnerText == importPrinterId)
                {
                    xmlImportVariablesTheNewNode.SelectSingleNode("PrinterId").InnerText = synchPrinterId + "_S";
                }
            }
        }

        /// <summary>
        /// Deletes unmarked import rows from both documents by editing reparsed copies, then
        /// copying their XML back. LoadXml needs a loaded document, since an empty InnerXml does
        /// not parse.
        /// </summary>
        public override void DeleteWithoutS()
        {
            XmlDocument tempXmlImportVariables = new XmlDocument();
            tempXmlImportVariables.LoadXml(xmlImportVariables.InnerXml);
            XmlNodeList importVariablesNodeList = tempXmlImportVariables.SelectNodes("/Variables/Variables");
            // The loop runs backward so a removal cannot move the index of an item still ahead.
            for (int i = importVariablesNodeList.Count - 1; i >= 0; i--)
            {
                XmlNode xml = importVariablesNodeList.Item(i);

                // A row survives when "_S" appears anywhere in its PrinterId, for example "B2_S".
                if (!importVariablesNodeList.Item(i).SelectSingleNode("PrinterId").InnerText.ToString().Contains("_S"))
                {

                    xml.ParentNode.RemoveChild(xml);
                }
            }
            xmlImportVariables.InnerXml = tempXmlImportVariables.InnerXml;
            // Replacing InnerXml rebuilds the document's nodes. Without this re-select, DeleteS
            // and Dosave would work on rows no longer in the document.
            xmlImportVariablesNodeList = xmlImportVariables.SelectNodes("/Variables/Variables");

            XmlDocument tempXmlImportVariablesTheNew = new XmlDocument();
            tempXmlImportVariablesTheNew.LoadXml(xmlImportVariablesTheNew.InnerXml);
            XmlNodeList importVariablesTheNewNodeList = tempXmlImportVariablesTheNew.SelectNodes("/VariablesTheNew/VariablesTheNew");
            for (int i = importVariablesTheNewNodeList.Count - 1; i >= 0; i--)
            {
                XmlNode xml = importVariablesTheNewNodeList.Item(i);

                if (!importVariablesTheNewNodeList.Item(i).SelectSingleNode("PrinterId").InnerText.ToString().Contains("_S"))
                {

                    xml.ParentNode.RemoveChild(xml);
                }
            }

            xmlImportVariablesTheNew.InnerXml = tempXmlImportVariablesTheNew.InnerXml;
            xmlImportVariablesTheNewNodeList = xmlImportVariablesTheNew.SelectNodes("/VariablesTheNew/VariablesTheNew");
        }

        /// <summary>
        /// Strips every "_S" occurrence from all cached import rows. After MergeID, "B2_S" becomes
        /// "B2", matching the sync side's id.
        /// </summary>
        public override void DeleteS()
        {
            foreach (XmlElement xmlImportVariablesNode in xmlImportVariablesNodeList)
            {
                string PrinterId = xmlImportVariablesNode.SelectSingleNode("PrinterId").InnerText;
                string newPrinterId = PrinterId.Replace("_S", string.Empty);
                xmlImportVariablesNode.SelectSingleNode("PrinterId").InnerText = newPrinterId;


            }
            foreach (XmlElement xmlImportVariablesTheNewNode in xmlImportVariablesTheNewNodeList)
            {
                string PrinterId = xmlImportVariablesTheNewNode.SelectSingleNode("PrinterId").InnerText;
                string newPrinterId = PrinterId.Replace("_S", string.Empty);
                xmlImportVariablesTheNewNode.SelectSingleNode("PrinterId").InnerText = newPrinterId;


            }

        }

        /// <summary>
        /// Variables have no per-printer data merge. Nothing is changed.
        /// </summary>
        public override void MergeData(string PrinterID)
        {

        }

        /// <summary>
        /// Appends each import variable and VariablesTheNew row whose PrinterId and parsed
        /// UpdateTime pair is not already in its sync document. A row is skipped if either value is
        /// missing or empty, or if the time does not parse.
        /// </summary>
        public override void Dosave(string path)
        {
            // Each import row is checked against the current sync rows before being appended.
            foreach (XmlNode xmlImportVariablesNode in xmlImportVariablesNodeList)
            {
                bool isExist = false;
                XmlNode xmlImportVariablesPrinterIdNode = xmlImportVariablesNode.SelectSingleNode("PrinterId");
                XmlNode xmlImportVariablesUpdateTimeNode = xmlImportVariablesNode.SelectSingleNode("UpdateTime");
                if (xmlImportVariablesPrinterIdNode != null && xmlImportVariablesUpdateTimeNode != null)
                {
                    string xmlImportVariablesPrinterId = xmlImportVariablesPrinterIdNode.InnerText;
                    string xmlImportVariablesUpdateTime = xmlImportVariablesUpdateTimeNode.InnerText;

                    DateTime xmlImportVariablesDateTime;
                    if (!string.IsNullOrEmpty(xmlImportVariablesUpdateTime) && !string.IsNullOrEmpty(xmlImportVariablesPrinterId) && DateTime.TryParse(xmlImportVariablesUpdateTime, out xmlImportVariablesDateTime))
                    {
                        // Re-selecting per import row makes rows added earlier in this loop
                        // visible, so duplicate import rows are appended once.
                        XmlNodeList synchVariablesNodeList = xmlSynchVariables.SelectNodes("/Variables/Variables");
                        if (synchVariablesNodeList != null)
                        {
                            foreach (XmlNode synchVariablesNode in synchVariablesNodeList)
                            {
                                XmlNode xmlSynchVariablesPrinterIdNode = synchVariablesNode.SelectSingleNode("PrinterId");
                                XmlNode xmlSynchVariablesUpdateTimeNode = synchVariablesNode.SelectSingleNode("UpdateTime");
                                if (xmlSynchVariablesPrinterIdNode != null && xmlSynchVariablesUpdateTimeNode != null)
                                {
                                    string xmlSynchVariablesPrinterId = xmlSynchVariablesPrinterIdNode.InnerText;
                                    string xmlSynchVariablesUpdateTime = xmlSynchVariablesUpdateTimeNode.InnerText;

                                    DateTime xmlSynchVariablesDateTime;
                                    // Equality is on parsed DateTime ticks, not text. Sync rows
                                    // with an unparsable time never count as a match.
                                    if (DateTime.TryParse(xmlSynchVariablesUpdateTime, out xmlSynchVariablesDateTime) && xmlImportVariablesPrinterId == xmlSynchVariablesPrinterId && xmlImportVariablesDateTime.Equals(xmlSynchVariablesDateTime))
                                    {
                                        isExist = true;
                                        break;
                                    }
                                }
                            }
                        }
                        if (!isExist)
                        {
                            // The copy keeps the row name and child XML only. Attributes on the
                            // import row element are not carried over.
                            XmlElement xmlSynchVariablesElement = xmlSynchVariables.CreateElement(xmlImportVariablesNode.Name);
                            xmlSynchVariablesElement.InnerXml = xmlImportVariablesNode.InnerXml;
                            // Without a Variables root in the sync document, nothing is appended.
                            XmlNode synchVariablesRootNode = xmlSynchVariables.SelectSingleNode("/Variables");
                            if (synchVariablesRootNode != null)
                            {
                                synchVariablesRootNode.AppendChild(xmlSynchVariablesElement);
                            }
                        }
                    }
                }

            }
            // VariablesTheNew rows are merged by the MergeByPrinterIdAndUpdateTime helper instead
            // of an inline loop.
            MergeByPrinterIdAndUpdateTime(xmlImportVariablesTheNewNodeList, xmlSynchVariablesTheNew, "VariablesTheNew");
            // Both sync documents are saved under fixed names in path, overwriting existing files.
            xmlSynchVariables.Save(Path.Combine(path, "Variables_X.xml"));
            xmlSynchVariablesTheNew.Save(Path.Combine(path, "VariablesTheNew_X.xml"));
        }

    }
}
