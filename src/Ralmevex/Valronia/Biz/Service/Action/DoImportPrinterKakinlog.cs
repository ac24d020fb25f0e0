/*
 * Merges PrinterKakinLog XML records from an import folder into the synch PrinterKakinLog
 * document. The constructor loads both files when they are found. DeleteOrphanPrinterKakinLog
 * removes import records whose PrinterId matches none in a given printer-info list. MergeID retags
 * matching PrinterIds as the synch id plus "_S", DeleteWithoutS keeps only tagged records, and
 * DeleteS strips the tag. Dosave appends records the synch side lacks and writes the file; the
 * import document and its list are shared and reselected after each removal pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Text.RegularExpressions;
using System.IO;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class DoImportPrinterKakinlog : DoImport
    {
        /// <summary>
        /// The synch document and list are readonly and set only in the constructor; the synch list
        /// stays null when no synch file exists.
        /// </summary>
        XmlDocument xmlImportPrinterKakinLog;
        readonly XmlDocument _xmlsynchPrinterKakinLog;
        XmlNodeList _xmlImportPrinterKakinLogNodeList;
        readonly XmlNodeList _xmlsynchPrinterKakinLogNodeList;

        public DoImportPrinterKakinlog(List<string> importFiles, List<string> synchFiles)
        {
            string tmpFile = importFiles.Find(file => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "PrinterKakinLog");

            xmlImportPrinterKakinLog = new XmlDocument();
            if (tmpFile != null)
            {
                xmlImportPrinterKakinLog.Load(tmpFile);
            }
            // Selected even when no import file was found, which gives an empty list rather than
            // null, so the import loops below can iterate it.
            _xmlImportPrinterKakinLogNodeList = xmlImportPrinterKakinLog.SelectNodes("/PrinterKakinLog/PrinterKakinLog");

            tmpFile = synchFiles.Find(file => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "PrinterKakinLog");

            _xmlsynchPrinterKakinLog = new XmlDocument();

            // Without a synch file the constructor stops here, leaving an empty synch document and
            // a null synch list.
            if (tmpFile == null)
            {
                return;
            }

            _xmlsynchPrinterKakinLog.Load(tmpFile);
            _xmlsynchPrinterKakinLogNodeList = _xmlsynchPrinterKakinLog.SelectNodes("/PrinterKakinLog/PrinterKakinLog");
        }

        /// <summary>
        /// Delete Orphan PrinterKakinLog
        /// </summary>
        /// <param name="importPrinterInfoNodeList"></param>
        public void DeleteOrphanPrinterKakinLog(XmlNodeList importPrinterInfoNodeList)
        {
            // The first pass marks orphans: a record is an orphan when no node in
            // importPrinterInfoNodeList has a PrinterId equal to its own non-empty PrinterId.
            foreach (XmlElement node in _xmlImportPrinterKakinLogNodeList)
            {
                bool blnOrphan = true;
                string printerId = string.Empty;

                XmlNode printerIdNode = node.SelectSingleNode("PrinterId");
                if (printerIdNode != null)
                {
                    printerId = printerIdNode.InnerText;
                }

                foreach (XmlNode importPrinterInfoNode in importPrinterInfoNodeList)
                {
                    XmlNode importPrinterIdNode = importPrinterInfoNode.SelectSingleNode("PrinterId");
                    if (importPrinterIdNode == null)
                    {
                        continue;
                    }

                    // An empty PrinterId never matches, so a record with one stays an orphan.
                    if ((string.IsNullOrEmpty(printerId)) || (importPrinterIdNode.InnerText != printerId))
                    {
                        continue;
                    }

                    blnOrphan = false;
                    break;
                }

                // An orphan gets "_D" appended, so "P3" becomes "P3_D"; a record with no PrinterId
                // element cannot be marked and is kept.
                if (blnOrphan)
                {
                    if (printerIdNode != null)
                    {
                        printerIdNode.InnerText = printerId + "_D";
                    }
                }
            }

            // The second pass walks backward and removes, directly in the import document, every
            // record whose PrinterId contains "_D".
            for (int i = _xmlImportPrinterKakinLogNodeList.Count - 1; i >= 0; i--)
            {
                XmlNode node = _xmlImportPrinterKakinLogNodeList[i];
                XmlNode printerIdNode = node.SelectSingleNode("PrinterId");
                if (printerIdNode != null && (printerIdNode.InnerText.Contains("_D")
                    && node.ParentNode != null))
                {
                    node.ParentNode.RemoveChild(node);
                }
            }
            // Reselected so the later steps see only the remaining records.
            _xmlImportPrinterKakinLogNodeList = xmlImportPrinterKakinLog.SelectNodes("/PrinterKakinLog/PrinterKakinLog");
        }

        /// <summary>
        /// override DoImport.MergeId
        /// </summary>
        /// <param name="importPrinterId"></param>
        /// <param name="synchPrinterId"></param>
        public override void MergeID(string importPrinterId, string synchPrinterId)
        {
            // Each PrinterId equal to importPrinterId becomes synchPrinterId plus "_S", so "A1"
            // becomes "B7_S".
            foreach (XmlElement node in _xmlImportPrinterKakinLogNodeList)
            {
                var printerIdNode = node.SelectSingleNode("PrinterId");
                if (printerIdNode != null && printerIdNode.InnerText == importPrinterId)
                {
                    printerIdNode.InnerText = synchPrinterId + "_S";
                }
            }
        }

        /// <summary>
        /// override DoImport.DeleteWithoutS
        /// </summary>
        public override void DeleteWithoutS()
        {
            // Without an import file there is nothing to filter.
            if (xmlImportPrinterKakinLog.DocumentElement == null)
            {
                return;
            }
            var tempXmlDoc = new XmlDocument();
            tempXmlDoc.LoadXml(xmlImportPrinterKakinLog.InnerXml);
            var nodes = tempXmlDoc.SelectNodes("/PrinterKakinLog/PrinterKakinLog");
            for (int i = nodes.Count - 1; i >= 0; i--)
            {
                var device = nodes.Item(i);
                var devicePrinterIdNode = device.SelectSingleNode("PrinterId");
                // Records with no PrinterId element are removed along with those whose PrinterId
                // lacks "_S".
                if (devicePrinterIdNode == null || !devicePrinterIdNode.InnerText.Contains("_S"))
                {
                    device.ParentNode.RemoveChild(device);
                }
            }
            // Writing InnerXml back replaces the document content, so the list is selected again
            // over the new nodes.
            xmlImportPrinterKakinLog.InnerXml = tempXmlDoc.InnerXml;
            _xmlImportPrinterKakinLogNodeList = xmlImportPrinterKakinLog.SelectNodes("/PrinterKakinLog/PrinterKakinLog");
        }

        /// <summary>
        /// override DoImport.DeleteS
        /// </summary>
        public override void DeleteS()
        {
            // Every "_S" is removed from each PrinterId, so "B7_S" becomes "B7".
            foreach (XmlElement node in _xmlImportPrinterKakinLogNodeList)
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
        /// <param name="printerId"></param>
        public override void MergeData(string printerId)
        {
            //マージ元とマージ先で重複するPrinteIdは存在しない
            return;
        }

        /// <summary>
        /// public override DoImport.Save
        /// </summary>
        /// <param name="path"></param>
        public override void Dosave(string path)
        {
            foreach (XmlNode importNode in _xmlImportPrinterKakinLogNodeList)
            {
                bool isExistImportDataInSynch = false;

                XmlNode importPrinterIdNode = importNode.SelectSingleNode("PrinterId");
                XmlNode importUpdateTimeNode = importNode.SelectSingleNode("UpdateTime");
                // Skips an import record unless both the UpdateTime and PrinterId elements exist
                // and are non-empty.
                if (!(importUpdateTimeNode != null
                    && !(string.IsNullOrEmpty(importUpdateTimeNode.InnerText)
                    || (importPrinterIdNode == null || string.IsNullOrEmpty(importPrinterIdNode.InnerText)))))
                {
                    continue;
                }

                DateTime importUpdateTime;
                // An UpdateTime that DateTime.TryParse rejects also skips the record.
                if (!DateTime.TryParse(importUpdateTimeNode.InnerText, out importUpdateTime))
                {
                    continue;
                }

                // Scans the synch list captured in the constructor; when no synch file was loaded,
                // the list is null and every valid record goes on to the append step.
                if (_xmlsynchPrinterKakinLogNodeList != null)
                {
                    foreach (XmlNode synchNode in _xmlsynchPrinterKakinLogNodeList)
                    {
                        string synchPrinterId = string.Empty;
                        string synchUpdateTime = string.Empty;

                        XmlNode synchPrinterIdNode = synchNode.SelectSingleNode("PrinterId");
                        if (synchPrinterIdNode != null)
                        {
                            synchPrinterId = synchPrinterIdNode.InnerText;
                        }

                        XmlNode synchUpdateTimeNode = synchNode.SelectSingleNode("UpdateTime");
                        if (synchUpdateTimeNode != null)
                        {
                            synchUpdateTime = synchUpdateTimeNode.InnerText;
                        }

                        DateTime updateTime;
                        // A match needs the same PrinterId text and an equal parsed UpdateTime; an
                        // unparseable synch time never matches.
                        if (DateTime.TryParse(synchUpdateTime, out updateTime)
                            && ((importPrinterIdNode.InnerText == synchPrinterId) && updateTime.Equals(importUpdateTime)))
                        {
                            isExistImportDataInSynch = true;
                            break;
                        }
                    }
                }

                if (!isExistImportDataInSynch)
                {
                    // Built inside the synch document from the import element's name and inner
                    // XML, then appended under the PrinterKakinLog root; with no root, as when no
                    // synch file was found, it is not added.
                    XmlElement xml = _xmlsynchPrinterKakinLog.CreateElement(importNode.Name);
                    xml.InnerXml = importNode.InnerXml;
                    XmlNode root = _xmlsynchPrinterKakinLog.SelectSingleNode("/PrinterKakinLog");
                    if (root != null)
                    {
                        root.AppendChild(xml);
                    }
                }
            }

            // Written to path as PrinterKakinLog_X.xml, the name the constructor looks for.
            _xmlsynchPrinterKakinLog.Save(Path.Combine(path, "PrinterKakinLog_X.xml"));
        }
    }
}
