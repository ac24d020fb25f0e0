using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Text.RegularExpressions;
using System.IO;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// Merges event alert actions. Printer ids sit inside the EventHandler text as serialized XML
    /// with a: and b: prefixes, so they are rewritten by string replacement.
    /// </summary>
    public class DoImportPrinterEventAlert : DoImport
    {
        string type;
        XmlDocument xmlImportPrinterEventAlert;
        XmlDocument xmlSynchPrinterEventAlert;
        XmlNodeList xmlImportPrinterEventAlertNodeList;
        XmlNodeList xmlSynchPrinterEventAlertNodeList;

        public DoImportPrinterEventAlert(List<string> importFiles, List<string> synchFiles, string type)
        {
            // type is placed in front of the printer id in the single-printer pattern used by
            // MergeID.
            this.type = type;
            // インポートファイル情報を取得する。
            var tmpFile = importFiles.Find(file => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "PrinterEventAlert");

            xmlImportPrinterEventAlert = new XmlDocument();
            if (tmpFile != null)
            {
                xmlImportPrinterEventAlert.Load(tmpFile);
            }
            // Selected even when no file was loaded, which gives an empty list so the later loops
            // do nothing.
            this.xmlImportPrinterEventAlertNodeList = this.xmlImportPrinterEventAlert.SelectNodes("/PrinterEventAlert/PrinterEventAlert");

            tmpFile = synchFiles.Find(file => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "PrinterEventAlert");

            xmlSynchPrinterEventAlert = new XmlDocument();

            if (tmpFile != null)
            {
                this.xmlSynchPrinterEventAlert.Load(tmpFile);
                this.xmlSynchPrinterEventAlertNodeList = this.xmlSynchPrinterEventAlert.SelectNodes("/PrinterEventAlert/PrinterEventAlert");
            }
        }

        /// <summary>
        /// Lets one instance run MergeID for another type without reloading the files.
        /// </summary>
        public void ChangeMegeTpe(string type)
        {
            this.type = type;
        }

        /// <summary>
        /// override DoImport.MergeId
        /// </summary>
        /// <param name="importPrinterId"></param>
        /// <param name="synchPrinterId"></param>
        public override void MergeID(string importPrinterId, string synchPrinterId)
        {
            // "<a:printerId" also matches "<a:printerIdList", so both branches below can apply to
            // one handler.
            foreach (XmlElement node in this.xmlImportPrinterEventAlertNodeList)
            {
                var evtHdlStr = string.Empty;
                if (node.SelectSingleNode("EventHandler") != null)
                {
                    evtHdlStr = node.SelectSingleNode("EventHandler").InnerText;
                }

                //プリンタ指定の場合
                if (evtHdlStr.Contains("<a:printerId"))
                {
                    // The leading ">" and the closing tag keep id "3" from matching "13" or "31".
                    // With an empty type, import "3" and synch "12" turn ">3</a:printerId>" into
                    // ">12_S</a:printerId>".
                    node.SelectSingleNode("EventHandler").InnerText = node.SelectSingleNode("EventHandler").InnerText.Replace(">" + type + importPrinterId + "</a:printerId>", ">" + type + synchPrinterId + "_S</a:printerId>");
                }

                //プリンターグループ、ジャンル、全プリンターの場合(type削除 = グループ指定、なし = 全プリンタ、エージェントの場合のみ処理する)
                if (evtHdlStr.Contains("<a:printerIdList") && string.IsNullOrEmpty(this.type))
                {
                    // List ids are rewritten only when type is empty.
                    node.SelectSingleNode("EventHandler").InnerText = node.SelectSingleNode("EventHandler").InnerText.Replace("<b:int>" + importPrinterId + "</b:int>", "<b:int>" + synchPrinterId + "_S</b:int>");
                }
            }
        }

        /// <summary>
        /// override DoImport.DeleteWithoutS
        /// </summary>
        public override void DeleteWithoutS()
        {
            // Nothing to filter when no import file was loaded.
            if (xmlImportPrinterEventAlert.DocumentElement == null)
            {
                return;
            }
            var tempXmlDoc = new XmlDocument();
            tempXmlDoc.LoadXml(xmlImportPrinterEventAlert.InnerXml);
            var nodes = tempXmlDoc.SelectNodes("/PrinterEventAlert/PrinterEventAlert");
            for (int i = nodes.Count - 1; i >= 0; i--)
            {
                var device = nodes.Item(i);

                // Every entry needs an EventHandler child here. An entry with "<a:printerId" is
                // removed if "_S" appears nowhere in its handler text. Entries without that tag
                // stay.
                if (nodes.Item(i).SelectSingleNode("EventHandler").InnerText.ToString().Contains("<a:printerId"))
                { 
                    //プリンタマージは「<a:printerId」がある場合はYES,ない場合はNO
                    if (!nodes.Item(i).SelectSingleNode("EventHandler").InnerText.ToString().Contains("_S"))
                    {
                        //条件１「<a:printerId」があり、「S」がないものは削除
                        device.ParentNode.RemoveChild(device);
                    }
                }
            }
            xmlImportPrinterEventAlert.InnerXml = tempXmlDoc.InnerXml;
            xmlImportPrinterEventAlertNodeList = xmlImportPrinterEventAlert.SelectNodes("/PrinterEventAlert/PrinterEventAlert");

            foreach (XmlElement node in xmlImportPrinterEventAlertNodeList)
            {
                var evtHdlStr = string.Empty;
                if (node.SelectSingleNode("EventHandler") != null)
                {
                    evtHdlStr = node.SelectSingleNode("EventHandler").InnerText;
                }

                //プリンタリスト条件がある
                if (evtHdlStr.Contains("<a:printerIdList"))
                {
                    string tmptext = node.SelectSingleNode("EventHandler").InnerText;
                    XmlDocument tmpdoc = new XmlDocument();
                    // The handler text is parsed as its own document so list items can be removed
                    // one by one. GetElementsByTagName matches the literal prefixed name.
                    tmpdoc.LoadXml(tmptext);
                    XmlNodeList Plist = tmpdoc.GetElementsByTagName("a:printerIdList");
                    if (Plist != null)
                    {
                        foreach (XmlElement Pnode in Plist)
                        {
                            XmlNodeList Cnode = Pnode.GetElementsByTagName("b:int");
                            // ＰｒｉｎｔｅｒＩｄ
                            if (Cnode != null)
                            {
                                // Walks backwards because the list returned by
                                // GetElementsByTagName is live and shrinks as items are removed.
                                for (int i = Cnode.Count - 1; i >= 0; i--)
                                {
                                    var device = Cnode.Item(i);
                                    if (!Cnode.Item(i).InnerText.ToString().Contains("_S"))
                                    {
                                        //条件２「printerIdListあり」「_S」を含まないものは削除
                                        device.ParentNode.RemoveChild(device);
                                    }
                                }
                            }
                        }
                    }
                    //削除を反映
                    node.SelectSingleNode("EventHandler").InnerText = tmpdoc.OuterXml;
                }
            }
        }
        /// <summary>
        /// override DoImport.DeleteS
        /// </summary>
        public override void DeleteS()
        {
            foreach (XmlElement node in this.xmlImportPrinterEventAlertNodeList)
            {
                var evtHdlStr = string.Empty;
                if (node.SelectSingleNode("EventHandler") != null)
                {
                    evtHdlStr = node.SelectSingleNode("EventHandler").InnerText;
                }
                // Only an "_S" directly before the closing tag is removed. Other "_S" text in the
                // handler is left alone.
                if (evtHdlStr.Contains("<a:printerId"))
                {
                    //プリンタマージは「<a:printerId」がある場合はYES,ない場合はNO
                    node.SelectSingleNode("EventHandler").InnerText = node.SelectSingleNode("EventHandler").InnerText.Replace("_S</a:printerId>", "</a:printerId>");
                }
                if (evtHdlStr.Contains("<a:printerIdList"))
                {
                    // Same rule for list items: only "_S</b:int>" loses its suffix.
                    node.SelectSingleNode("EventHandler").InnerText = node.SelectSingleNode("EventHandler").InnerText.Replace("_S</b:int>", "</b:int>");
                }
            }
        }

        /// <summary>
        /// override DoImport.MergeData
        /// </summary>
        /// <param name="PrinterID"></param>
        public override void MergeData(string PrinterID)
        {
            //マージ元とマージ先で重複するアクションメールは存在しない為、何も処理しない
            return;
        }

        /// <summary>
        /// public override DoImport.Save
        /// </summary>
        /// <param name="path"></param>
        public override void Dosave(string path)
        {
            // Duplicates are judged by ActionName alone. Both sides need an ActionName child,
            // otherwise this throws.
            foreach (XmlNode xmlImportPrinterEventAlertNode in this.xmlImportPrinterEventAlertNodeList)
            {
                bool isExistPrinterInfoName = false;
                // Reselected for each import node so actions appended earlier in this loop count
                // as existing.
                foreach (XmlNode xmlSynchPrinterEventAlertNode in this.xmlSynchPrinterEventAlert.SelectNodes("/PrinterEventAlert/PrinterEventAlert"))
                {
                    var actionmailName = xmlSynchPrinterEventAlertNode.SelectSingleNode("ActionName").InnerText;
                    if (xmlImportPrinterEventAlertNode.SelectSingleNode("ActionName").InnerText == actionmailName)
                    {
                        isExistPrinterInfoName = true;
                        break;
                    }
                }

                if (isExistPrinterInfoName)
                {
                    continue;
                }

                // 取り込みイベント通知ノードと同じアクション名がシンク側に含まれていなければ、
                // シンク側にノードを作成．
                XmlElement xml = this.xmlSynchPrinterEventAlert.CreateElement(xmlImportPrinterEventAlertNode.Name);
                // Only the inner XML is copied into the new synch-side element.
                xml.InnerXml = xmlImportPrinterEventAlertNode.InnerXml;
                // The synch document must have a /PrinterEventAlert root; otherwise
                // SelectSingleNode returns null and this throws.
                this.xmlSynchPrinterEventAlert.SelectSingleNode("/PrinterEventAlert").AppendChild(xml);
            }

            this.xmlSynchPrinterEventAlert.Save(Path.Combine(path, "PrinterEventAlert_X.xml"));
        }
    }
}
