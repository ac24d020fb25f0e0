/*
 * Merges imported printer-group tables into the live printer-group component and into a
 * group-settings XML kept for synchronisation. The constructor finds the group, group-relation,
 * subgroup-relation and group-setting tables in both the import and the synch file lists and loads
 * whichever it finds. MergeData first walks the imported group table: each group is resolved by
 * name in the live component, gets the imported properties, map and related printers, and its
 * imported-to-live ID pair is passed to a printer-ID merge action and to the alert action. It then
 * merges the setting rows, now keyed by live IDs, into the synch settings document, which Dosave
 * writes out. MergeID, DeleteWithoutS and DeleteS rewrite PrinterId values in the two relation
 * tables, using an "_S" suffix to mark rewritten rows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.SystemMonitor;
using PrinterSearchFactory = Ralmevex.Valronia.Biz.Common.Printer.PrinterFactory;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// プリンターグループ表併合処理
    /// </summary>
    public class DoImportPrinterGroup : DoImport
    {
        #region 1.Memberparameter

        /// <summary>
        /// 取り込むファイル
        /// </summary>
        private List<String> useImportFiles;
        /// <summary>
        /// 同期先ファイル
        /// </summary>
        private List<String> usesynchFiles;
        /// <summary>
        /// プリンターIDマップ
        /// </summary>
        private DoImport doMergeActionPrinterIDAction;
        /// <summary>
        /// 警告アラートを登録
        /// </summary>
        private DoImportPrinterEventAlert PrinterEventAlertAction;
        /// <summary>
        /// プリンタグループ表 読み込み対象XML
        /// </summary>
        private XmlDocument xmlImportPrinterGroupInfo;
        /// <summary>
        /// プリンタグループ表 同時変更先XML
        /// </summary>
        private XmlDocument xmlSynchPrinterGroupInfo;
        /// <summary>
        /// プリンタグループ関係表 読み込み対象XML
        /// </summary>
        private XmlDocument xmlImportPrinterGroupRelationInfo;
        /// <summary>
        /// プリンタグループ関係表 同時変更先XML
        /// </summary>
        private XmlDocument xmlSynchPrinterGroupRelationInfo;
        /// <summary>
        /// プリンターグループ設定表 読み込み対象XML
        /// </summary>
        private XmlDocument xmlImportPrinterGroupSetting;
        /// <summary>
        /// プリンターグループ設定表 同時変更先XML
        /// </summary>
        private XmlDocument xmlSynchPrinterGroupSetting;
        /// <summary>
        /// サブグループ関連表 読み込み対象XML
        /// </summary>
        private XmlDocument xmlImportSubGroupRelationInfo;
        /// <summary>
        /// サブグループ関連表 同時変更先XML
        /// </summary>
        private XmlDocument xmlSynchSubGroupRelationInfo;

        /// <summary>
        /// プリンタグループ表 読み込み対象リスト
        /// </summary>
        private XmlNodeList xmlImportPrinterGroupInfoNodeList;
        /// <summary>
        /// プリンタグループ表 同時変更先リスト
        /// </summary>
        private XmlNodeList xmlSynchPrinterGroupInfoNodeList;
        /// <summary>
        /// プリンタグループ関係表 読み込み対象リスト
        /// </summary>
        private XmlNodeList xmlImportPrinterGroupRelationInfoNodeList;
        /// <summary>
        /// プリンタグループ関係表 同時変更先リスト
        /// </summary>
        private XmlNodeList xmlSynchPrinterGroupRelationInfoNodeList;
        /// <summary>
        /// サブグループ関係表 読み込み対象リスト
        /// </summary>
        private XmlNodeList xmlImportSubGroupRelationInfoNodeList;
        /// <summary>
        /// サブグループ関係表 同時変更先リスト
        /// </summary>
        private XmlNodeList xmlSynchSubGroupRelationInfoNodeList;
        /// <summary>
        /// プリンターグループ設定表 読み込み対象リスト
        /// </summary>
        private XmlNodeList xmlImportPrinterGroupSettingNodeList;
        /// <summary>
        /// プリンターグループ設定表 同時変更先リスト
        /// </summary>
        private XmlNodeList xmlSynchPrinterGroupSettingNodeList;

        #endregion

        #region 2.DeclarationFunction

        #region DoImportPrinterGroup(介绍方法)
        /// <summary>
        /// プリンタグループ画面 構造服
        /// </summary>
        /// <param name="importFiles">読み込むファイル</param>
        /// <param name="synchFiles">同期先ファイル</param>
        /// <param name="printerEventAlertAction">警告アラートを登録</param>
        public DoImportPrinterGroup(List<string> importFiles, List<string> synchFiles, DoImportPrinterEventAlert printerEventAlertAction)
        {
            //  インポート対象変数のインスタンス化
            useImportFiles = importFiles;
            // 同期対象変数のインスタンス化
            usesynchFiles = synchFiles;
            // アラートイベント
            PrinterEventAlertAction = printerEventAlertAction;

            // 対象プリンタグループXmlに格納したインポート対象外のファイルのインスタンス化
            // プリンタグループ表 読み込みファイルを作成する
            var importPrinterGroupInfo = importFiles.Find(
                file => (Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty)
                    == "PrinterGroupInfo"));
            // A file is picked when its name, with any "_X.xml" removed, equals the table name;
            // "PrinterGroupInfo_X.xml" becomes "PrinterGroupInfo" and matches, while
            // "PrinterGroupInfo.xml" stays unchanged and does not. Find returns the first match.
            // If there is none, the document stays empty and the node-list field stays null.
            xmlImportPrinterGroupInfo = new XmlDocument();
            //  対象ファイルは存在場合
            if (importPrinterGroupInfo != null)
            {
                //  対象ファイルをオブジェクトにロードする
                xmlImportPrinterGroupInfo.Load(importPrinterGroupInfo);
                //  XML中からノードリストをインスタンス化
                xmlImportPrinterGroupInfoNodeList = xmlImportPrinterGroupInfo.SelectNodes("/PrinterGroupInfo/PrinterGroupInfo");
            }
            //  プリンタグループ表 同時変更先ファイルを作成する
            var synchPrinterGroupInfo = synchFiles.Find(
                file => (Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty)
                    == "PrinterGroupInfo"));
            // Same lookup against the synch list. Only the group-setting synch document is merged
            // into or saved further on in this class.
            xmlSynchPrinterGroupInfo = new XmlDocument();
            //  対象ファイルは存在場合
            if (synchPrinterGroupInfo != null)
            {
                //  対象ファイルをオブジェクトにロードする
                xmlSynchPrinterGroupInfo.Load(synchPrinterGroupInfo);
                //  XML中からノードリストをインスタンス化
                xmlSynchPrinterGroupInfoNodeList = xmlSynchPrinterGroupInfo.SelectNodes("/PrinterGroupInfo/PrinterGroupInfo");
            }

            //  プリンタグループ関係表 読み込みファイルを作成する
            var importPrinterGroupRelationInfo = importFiles.Find(
                file => (Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty)
                    == "PrinterGroupRelationInfo"));
            // The relation rows loaded here are the ones that DoSynch_PrinterGroupTable matches by
            // GroupId, and that MergeID, DeleteWithoutS and DeleteS rewrite by PrinterId.
            xmlImportPrinterGroupRelationInfo = new XmlDocument();
            //  対象ファイルは存在場合
            if (importPrinterGroupRelationInfo != null)
            {
                //  対象ファイルをオブジェクトにロードする
                xmlImportPrinterGroupRelationInfo.Load(importPrinterGroupRelationInfo);
                //  XML中からノードリストをインスタンス化
                xmlImportPrinterGroupRelationInfoNodeList = xmlImportPrinterGroupRelationInfo.SelectNodes("/PrinterGroupRelationInfo/PrinterGroupRelationInfo");
            }
            //   プリンタグループ関係表 同時変更先ファイルを作成する
            var synchPrinterGroupRelationInfo = synchFiles.Find(
                file => (Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty)
                    == "PrinterGroupRelationInfo"));
            // Loaded the same way as the import relation table. The methods in this class do not
            // read or change it after loading.
            xmlSynchPrinterGroupRelationInfo = new XmlDocument();
            //  対象ファイルは存在場合
            if (synchPrinterGroupRelationInfo != null)
            {
                //  対象ファイルをオブジェクトにロードする
                xmlSynchPrinterGroupRelationInfo.Load(synchPrinterGroupRelationInfo);
                //  XML中からノードリストをインスタンス化
                xmlSynchPrinterGroupRelationInfoNodeList = xmlSynchPrinterGroupRelationInfo.SelectNodes("/PrinterGroupRelationInfo/PrinterGroupRelationInfo");
            }

            // サブグループ関係表 読み込みファイルを作成する
            var importSubGroupRelationInfo = importFiles.Find(
                file => (Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty)
                    == "SubGroupRelationInfo"));
            // The subgroup relation rows are only touched by the PrinterId methods: MergeID,
            // DeleteWithoutS and DeleteS.
            xmlImportSubGroupRelationInfo = new XmlDocument();
            //  対象ファイルは存在場合
            if (importSubGroupRelationInfo != null)
            {
                //  対象ファイルをオブジェクトにロードする
                xmlImportSubGroupRelationInfo.Load(importSubGroupRelationInfo);
                //  XML中からノードリストをインスタンス化
                xmlImportSubGroupRelationInfoNodeList = xmlImportSubGroupRelationInfo.SelectNodes("/SubGroupRelationInfo/SubGroupRelationInfo");
            }
            // サブグループ関係表 同時変更先ファイルを作成する
            var synchSubGroupRelationInfo = synchFiles.Find(
                file => (Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty)
                    == "SubGroupRelationInfo"));
            // Loaded for symmetry with the import side. Nothing else in this class reads it.
            xmlSynchSubGroupRelationInfo = new XmlDocument();
            //  対象ファイルは存在場合
            if (synchSubGroupRelationInfo != null)
            {
                //  対象ファイルをオブジェクトにロードする
                xmlSynchSubGroupRelationInfo.Load(synchSubGroupRelationInfo);
                //  XML中からノードリストをインスタンス化
                xmlSynchSubGroupRelationInfoNodeList = xmlSynchSubGroupRelationInfo.SelectNodes("/SubGroupRelationInfo/SubGroupRelationInfo");
            }

            //プリンターグループ設定情報
            //  プリンタグループ設定表 読み込みファイルを作成する
            var importPrinterGroupSetting = importFiles.Find(
                file => (Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty)
                    == "PrinterGroupSetting"));
            // These setting rows have their SettingKey rewritten to live group IDs during the
            // group step, and are then merged into the synch settings document.
            xmlImportPrinterGroupSetting = new XmlDocument();
            //  対象ファイルは存在場合
            if (importPrinterGroupSetting != null)
            {
                //  対象ファイルをオブジェクトにロードする
                xmlImportPrinterGroupSetting.Load(importPrinterGroupSetting);
                //  XML中からノードリストをインスタンス化
                xmlImportPrinterGroupSettingNodeList = xmlImportPrinterGroupSetting.SelectNodes("/PrinterGroupSetting/PrinterGroupSetting");
            }
            //  プリンタグループ設定表 同時変更先ファイルを作成する
            var synchPrinterGroupSetting = synchFiles.Find(
                file => (Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty)
                    == "PrinterGroupSetting"));
            // This is the document that DoSynch_PrinterGroupSettingTable changes in place, that
            // GetxmlSynchPrinterGroupSetting returns and that Dosave writes.
            xmlSynchPrinterGroupSetting = new XmlDocument();
            //  対象ファイルは存在場合
            if (synchPrinterGroupSetting != null)
            {
                //  対象ファイルをオブジェクトにロードする
                xmlSynchPrinterGroupSetting.Load(synchPrinterGroupSetting);
                //  XML中からノードリストをインスタンス化
                xmlSynchPrinterGroupSettingNodeList = xmlSynchPrinterGroupSetting.SelectNodes("/PrinterGroupSetting/PrinterGroupSetting");
            }
        }
        #endregion

        #region MergeID(プリンタIDを同期させる)
        /// <summary>
        /// プリンタIDを同期させる
        /// </summary>
        /// <param name="importPrinterId">直接プリンターID</param>
        /// <param name="synchPrinterId">合併先プリンターID</param>
        public override void MergeID(string importPrinterId, string synchPrinterId)
        {
            // Every relation row whose PrinterId text equals importPrinterId is set to
            // synchPrinterId plus "_S". For example, with importPrinterId "5" and synchPrinterId
            // "9", a row with PrinterId "5" becomes "9_S". Because of the suffix, a later call for
            // an importPrinterId of "9" will not pick up that row again.
            foreach (XmlElement element in xmlImportPrinterGroupRelationInfoNodeList)
            {
                // インポート対象ファイによって、プリンターＩＤ
                XmlNode importPrinterId1 = element.SelectSingleNode("PrinterId");
                //  プリンターＩＤはNULLではない場合
                if (importPrinterId1 != null)
                {
                    //  プリンターＩＤの値は対象プリンターＩＤと等しい場合
                    if (importPrinterId1.InnerText == importPrinterId)
                    {
                        //  同期先ファイによって、プリンターＩＤ
                        XmlNode synchPrinterId1 = element.SelectSingleNode("PrinterId");
                        //  同期先プリンターＩＤはNULLではない場合
                        if (synchPrinterId1 != null)
                        {
                            //  プリンターＩＤの値に「「_S」」を増す
                            synchPrinterId1.InnerText = synchPrinterId + "_S";
                        }
                    }
                }
            }

            // The same rewrite is applied to the subgroup relation rows, so both tables stay
            // consistent for the same printer mapping.
            foreach (XmlElement element in xmlImportSubGroupRelationInfoNodeList)
            {
                // インポート対象ファイによって、プリンターＩＤ
                XmlNode importPrinterId1 = element.SelectSingleNode("PrinterId");
                //  プリンターＩＤはNULLではない場合
                if (importPrinterId1 != null)
                {
                    //  プリンターＩＤの値は対象プリンターＩＤと等しい場合
                    if (importPrinterId1.InnerText == importPrinterId)
                    {
                        //  同期先ファイによって、プリンターＩＤ
                        XmlNode synchPrinterId1 = element.SelectSingleNode("PrinterId");
                        //  同期先プリンターＩＤはNULLではない場合
                        if (synchPrinterId1 != null)
                        {
                            //  プリンターＩＤの値に「「_S」」を増す
                            synchPrinterId1.InnerText = synchPrinterId + "_S";
                        }
                    }
                }
            }
        }
        #endregion

        #region DeleteWithoutS(他のプリンターＩＤを取消し)
        /// <summary>
        /// 他のプリンターＩＤを取消し
        /// </summary>
        public override void DeleteWithoutS()
        {
            // The filtering is done on a separate copy of the relation document, and the result is
            // then copied back.
            XmlDocument tempPrinterGroupRelationInfo = new XmlDocument();
            // Loading from InnerXml gives an independent copy, so removing nodes here leaves the
            // live node list untouched while the loop runs.
            tempPrinterGroupRelationInfo.LoadXml(xmlImportPrinterGroupRelationInfo.InnerXml);
            XmlNodeList tempPrinterGroupRelationInfoNodeList = tempPrinterGroupRelationInfo.SelectNodes("/PrinterGroupRelationInfo/PrinterGroupRelationInfo");
            // The loop goes from the last row to the first, so removing a row does not shift the
            // positions of rows still to be visited.
            for (int index = tempPrinterGroupRelationInfoNodeList.Count - 1; index >= 0; index--)
            {
                XmlNode removeNode = tempPrinterGroupRelationInfoNodeList.Item(index);
                // A row is kept only if its PrinterId contains "_S", as rows rewritten by MergeID
                // do. A row still holding an unmapped imported ID, such as "5", is removed.
                if (!tempPrinterGroupRelationInfoNodeList.Item(index).SelectSingleNode("PrinterId").InnerText.ToString().Contains("_S"))
                {
                    removeNode.ParentNode.RemoveChild(removeNode);
                }
            }
            // Assigning InnerXml replaces the whole content of the import document with the
            // filtered copy.
            xmlImportPrinterGroupRelationInfo.InnerXml = tempPrinterGroupRelationInfo.InnerXml;
            // The node list is selected again because the old list points at nodes that the
            // InnerXml assignment has just replaced.
            xmlImportPrinterGroupRelationInfoNodeList = xmlImportPrinterGroupRelationInfo.SelectNodes("/PrinterGroupRelationInfo/PrinterGroupRelationInfo");

            // The same keep-only-"_S" filtering is applied to the subgroup relation table.
            XmlDocument tempSubGroupRelationInfo = new XmlDocument();
            tempSubGroupRelationInfo.LoadXml(xmlImportSubGroupRelationInfo.InnerXml);
            // 読み込みファイルから対象ファイルノードリストを作成する
            XmlNodeList tempSubGroupRelationInfoNodeList = tempSubGroupRelationInfo.SelectNodes("/SubGroupRelationInfo/SubGroupRelationInfo");
            // Backward walk for the same reason as above: removals must not disturb the indexes
            // still to visit.
            for (int index = tempSubGroupRelationInfoNodeList.Count - 1; index >= 0; index--)
            {
                XmlNode removeNode = tempSubGroupRelationInfoNodeList.Item(index);
                if (!tempSubGroupRelationInfoNodeList.Item(index).SelectSingleNode("PrinterId").InnerText.ToString().Contains("_S"))
                {
                    removeNode.ParentNode.RemoveChild(removeNode);
                }
            }
            // The filtered subgroup rows replace the import document content. The node list is
            // then selected again against the new content.
            xmlImportSubGroupRelationInfo.InnerXml = tempSubGroupRelationInfo.InnerXml;
            xmlImportSubGroupRelationInfoNodeList = xmlImportSubGroupRelationInfo.SelectNodes("/SubGroupRelationInfo/SubGroupRelationInfo");
        }

        /// <summary>
        /// プリンターＩＤから「_S」を取消し
        /// </summary>
        public override void DeleteS()
        {
            // Every relation row gets "_S" stripped from its PrinterId, which turns marked values
            // such as "9_S" back into plain IDs like "9".
            foreach (XmlElement element in xmlImportPrinterGroupRelationInfoNodeList)
            {
                XmlNode importPrinterIdNode = element.SelectSingleNode("PrinterId");
                if (importPrinterIdNode != null)
                {
                    var originalPrinterId = importPrinterIdNode.InnerText;
                    // Replace removes every occurrence of "_S" in the text, not only a trailing
                    // one. A value with no "_S" is left unchanged.
                    var convertPrinterId = originalPrinterId.Replace("_S", string.Empty);
                    importPrinterIdNode.InnerText = convertPrinterId;
                }
            }

            // The subgroup relation rows are unmarked the same way, so both tables end with plain
            // IDs.
            foreach (XmlElement element in xmlImportSubGroupRelationInfoNodeList)
            {
                XmlNode importPrinterIdNode = element.SelectSingleNode("PrinterId");
                if (importPrinterIdNode != null)
                {
                    var originalPrinterId = importPrinterIdNode.InnerText;
                    var convertPrinterId = originalPrinterId.Replace("_S", string.Empty);
                    importPrinterIdNode.InnerText = convertPrinterId;
                }
            }
        }
        #endregion

        #region MergeData(プリンターＩＤ単位の合併)
        /// <summary>
        /// プリンターＩＤ単位の合併（処理なし）
        /// </summary>
        /// <param name="printerId">プリンターＩＤ</param>
        public override void MergeData(string printerId)
        {
        }
        #endregion

        #region DoSynch(プリンタグループ情報実施に同期する)
        /// <summary>
        /// Returns the synch settings document itself. Changes made by MergeData show through this
        /// reference.
        /// </summary>
        public XmlDocument GetxmlSynchPrinterGroupSetting()
        {
            return xmlSynchPrinterGroupSetting;
        }
        /// <summary>
        /// The order matters. The group step rewrites imported SettingKey values to live group IDs,
        /// and the setting step then matches those keys against the synch rows. If the steps ran
        /// the other way round, settings would be matched on imported IDs.
        /// </summary>
        public void MergeData()
        {
            // プリンタグループ表データを同期する
            DoSynch_PrinterGroupTable();

            // プリンタ機種特性設定    プリンタグループ設定表データを同期する
            DoSynch_PrinterGroupSettingTable();
        }
        #endregion

        #region Dosave(合併情報を更新する)
        /// <summary>
        /// 合併情報を更新する
        /// </summary>
        /// <param name="path">保存するパス</param>
        public override void Dosave(string path)
        {
            // Only the synch group-setting document is written, under the fixed name
            // PrinterGroupSetting_X.xml in the given folder. The live groups are saved separately
            // by printerGroup.Save.
            xmlSynchPrinterGroupSetting.Save(Path.Combine(path, "PrinterGroupSetting_X.xml"));
        }
        #endregion

        #region DoSynch_PrinterGroupTable(プリンタグループ表)
        /// <summary>
        /// プリンタグループ表データを同期する
        /// </summary>
        private void DoSynch_PrinterGroupTable()
        {
            // The action is fetched for this run with the import file list and the "G_" argument.
            // Inside the loop it receives each imported-to-live group ID pair through MergeID, and
            // after the loop it gets DeleteS.
            doMergeActionPrinterIDAction = DoMergeActionPrinterID.GetInstance(useImportFiles, "G_");
            // アラートイベントを変更する
            PrinterEventAlertAction.ChangeMegeTpe("g.");

            // プリンタグループファクトリをインスタンス化する
            IPrinterComponent printerGroupComponent
                = (PrinterSearchFactory.GetInstance() as PrinterSearchFactory).GetComponent();

            //pinterGroupId1 同時変更すたプリンターグループＩＤ
            int groupId1 = -1;
            //pinterGroupId2 読み込むプリンターグループＩＤ
            string groupId2 = string.Empty;

            //  プリンタグループ表 読み込みファイルデータをループする
            foreach (XmlNode node in xmlImportPrinterGroupInfoNodeList)
            {
                // Each group is handled inside its own try block. If an exception escapes, the
                // continue in the catch also skips that group's MergeID calls and SettingKey
                // rekeying.
                try
                {
                    // プリンタグループ名を取得する
                    XmlNode groupName = node.SelectSingleNode("GroupName");
                    // groupId1 and groupId2 are declared outside the loop. If a node lacks
                    // GroupName or GroupId, the value from the previous group is kept and used in
                    // the mapping steps below.
                    XmlNode groupId = node.SelectSingleNode("GroupId");

                    // groupId2 holds the imported ID as text. It is compared as text against
                    // relation GroupId values and against SettingKey values.
                    if (groupId != null)
                    {
                        //  読み込むプリンターグループＩＤを取得する
                        groupId2 = groupId.InnerXml;
                    }
                    // プリンタグループ名はNULLではない場合
                    if (groupName != null)
                    {
                        // プリンタグループを取得または作成する
                        IPrinterGroup printerGroup;
                        // The live group is chosen by the imported GroupName, not by the imported
                        // GroupId. groupId1 is then that live group's own ID, which may differ
                        // from groupId2.
                        printerGroup = printerGroupComponent.GetOrAddPrinterGroup(groupName.InnerText);
                        //取得groupID
                        groupId1 = printerGroup.GetGroupId();

                        //プリンタグループにデータを追加する
                        //  プリンタグループ表 読み込みファイルデータの各ノードをループする
                        foreach (XmlNode child in node.ChildNodes)
                        {
                            // A failure on one property is caught here, so only that child is
                            // skipped and the other properties are still applied.
                            try
                            {
                                //マップID処理
                                if (child.Name == "Map")
                                {
                                    // The helper returns the live map ID created for the imported
                                    // map, or -1 when none is found. Any value of 0 or less is
                                    // stored as 0, so -1 becomes SetMap(0).
                                    int groupMapId = DoSynch_PrinterGroupMap(child.InnerXml);

                                    //表现グループ是否指定地図
                                    printerGroup.SetMap(groupMapId > 0 ? groupMapId : 0);
                                }
                                else
                                {
                                    // The GroupId is set to the live ID; other properties take
                                    // the imported text.
                                    if (child.Name == "GroupId")
                                    {
                                        //給顯群Id重新取得
                                        printerGroup.SetProperty(
                                            (child.Name), (groupId1.ToString(CultureInfo.InvariantCulture)));
                                    }
                                    else
                                    {
                                        //プロパティの値を取得する
                                        printerGroup.SetProperty(child.Name, child.InnerXml);
                                    }
                                }
                            }
                            catch
                            {
                                // Skips only this child element and moves on to the next one.
                                continue;
                            }
                        }

                        //data start
                        List<IPrinter> basePrinters = printerGroup.GetPrinters();
                        // プリンタ関係表 読み込みファイルデータをループする
                        foreach (XmlNode dataNode in xmlImportPrinterGroupRelationInfoNodeList)
                        {
                            // Every relation row is scanned for each group. Rows for other groups
                            // are skipped by the GroupId test just below.
                            try
                            {
                                // プリンターIDを定義する
                                int printerId = -1;
                                // GroupId関連ファイルからグループＩＤを取得する
                                XmlNode subGroupId = dataNode.SelectSingleNode("GroupId");
                                //グループＩＤがない、またはプリンタグループＩＤと等しくない場合
                                if (subGroupId == null || subGroupId.InnerText != groupId2)
                                {
                                    // Rows are matched on the imported group ID text; for example,
                                    // a row whose GroupId is "7" is used only while groupId2 is
                                    // "7".
                                    continue;
                                }
                                //プリンタグループＩＤはGroupId関連ファイルで取得したグループＩＤと等しい場合
                                //プリンタＩＤを取得する
                                XmlNode tempPrinterId = dataNode.SelectSingleNode("PrinterId");
                                // If PrinterId is missing, printerId stays -1, and the lookup
                                // below uses -1 as the ID.
                                if (tempPrinterId != null)
                                {
                                    // Non-numeric text makes Parse throw. The catch below then
                                    // skips this row.
                                    printerId = Int32.Parse(tempPrinterId.InnerText);
                                }
                                // すでに存在するプリンタ、スキップ
                                bool isExists = basePrinters.Exists(p => p.GetPrinterID() == printerId);
                                // basePrinters is the list of printers taken before the loop, so
                                // only printers already in the group are skipped here.
                                if (isExists)
                                {
                                    continue;
                                }
                                //  プリンタ情報を取得する
                                IPrinter printer = printerGroupComponent.GetPrinter(printerId);
                                // 親グループを取得し、親親グループから単独で削除する
                                List<IPrinterGroup> printerGroupTemp = printer.GetParents();
                                // The printer is detached from every group that GetParents reports
                                // before it is added here, so it ends up under this group instead.
                                foreach (var tempGroup in printerGroupTemp)
                                {
                                    tempGroup.DeletePrinter(printer);
                                }
                                // プリンタ情報をグループに追加する
                                printerGroup.AddPrinter(printer);
                            }
                            catch
                            {
                                continue;
                            }
                        }
                        //data end

                        // プリンタグループを更新する
                        printerGroup.Save();
                    }
                }
                catch
                {
                    // Skips the rest of this iteration, so no ID mapping or setting rekeying
                    // happens for a group that failed.
                    continue;
                }

                // 警報イベントの重複はあるかどうかを確定する
                if (doMergeActionPrinterIDAction != null)
                {
                    //プリンターグループ設定情報をマージする
                    doMergeActionPrinterIDAction.MergeID(groupId2, groupId1.ToString(CultureInfo.InvariantCulture));
                }
                // 警報イベントIDを同期する
                //プリンターグループ設定情報をマージする
                if (PrinterEventAlertAction != null)
                {
                    // The alert action receives the same imported-to-live pair, for example ("7",
                    // "12").
                    PrinterEventAlertAction.MergeID(groupId2, groupId1.ToString(CultureInfo.InvariantCulture));
                }

                //  プリンターグループ設定情報を括り直す
                if (groupId1 > 0)
                {
                    // Setting rows keyed by the imported ID are moved to the live ID with an "_S"
                    // marker. Take group A with imported 7 and live 12, then group B with imported
                    // 12 and live 15. A's row becomes "12_S" and is not matched again when B looks
                    // for "12". Without the marker it would wrongly become "15".
                    foreach (XmlNode element in xmlImportPrinterGroupSettingNodeList)
                    {
                        // プリンターグループ設定情報IＤを取得する
                        XmlNode settingKeyNode = element.SelectSingleNode("SettingKey");
                        //プリンターグループ設定情報IＤはNULLではない場合
                        //プリンターグループ設定情報IＤを更新する
                        if (settingKeyNode != null && settingKeyNode.InnerText == groupId2)
                        {
                            // Example: with groupId2 "7" and groupId1 12, SettingKey "7" becomes
                            // "12_S". Rekeying only runs when groupId1 is positive.
                            settingKeyNode.InnerText = groupId1 + "_S";
                        }
                    }
                }
            }

            //重複がある場合
            // プリンターIDは重複がある場合（「_S」が必要）、本体のデータを残す（グループは登録なし、印刷しない、アラートが登録できる、印刷できる）
            if (doMergeActionPrinterIDAction != null)
            {
                // インポートのプリンターＩＤがあるー「_S」が上がる
                doMergeActionPrinterIDAction.DeleteS();
            }
            // プリンターIDは重複がある　→メール選択画面上に「_S」が必要
            PrinterEventAlertAction.DeleteS();

            // After all groups are done, the markers are stripped, so "12_S" becomes "12". Keys
            // that no group matched keep their original imported value.
            foreach (XmlNode element in xmlImportPrinterGroupSettingNodeList)
            {
                // プリンターグループ設定情報IＤを取得する
                var printerGroupSettingKey = element.SelectSingleNode("SettingKey").InnerText;
                // Replace removes every "_S" in the key, and leaves keys without one as they are.
                var convertPrinterId = printerGroupSettingKey.Replace("_S", string.Empty);
                //プリンターグループ設定情報IＤを更新する
                element.SelectSingleNode("SettingKey").InnerText = convertPrinterId;
            }
        }
        #endregion

        #region DoSynch_PrinterGroupSettingTable(プリンタ機種特性設定)
        /// <summary>
        /// プリンタ機種特性設定   プリンタグループ設定表データを同期する
        /// </summary>
        private void DoSynch_PrinterGroupSettingTable()
        {
            // import printerGroupSetting
            foreach (XmlElement element in xmlImportPrinterGroupSettingNodeList)
            {
                // An exception for one setting row is logged in the catch and the loop goes on.
                // Changes already made to the synch document for that row are kept.
                try
                {
                    // プリンターグループ設定情報IＤを取得する
                    string printerGroupSettingElementKey = string.Empty;
                    // If SettingKey is missing, the key stays empty. An empty key never matches
                    // below, so the row is appended as a new one.
                    XmlNode printerGroupSettingElement = element.SelectSingleNode("SettingKey");
                    if (printerGroupSettingElement != null)
                    {
                        printerGroupSettingElementKey = printerGroupSettingElement.InnerText;
                    }
                    //  追加の時実行
                    // 同時変更先ファイルの追加又不明ポイント確認済
                    bool isCmbFlag = false;

                    // Every synch row is checked, not only the first, so each synch row with the
                    // same key gets merged.
                    foreach (XmlElement printerGroupSettingElementSynch in xmlSynchPrinterGroupSettingNodeList)
                    {
                        //プリンタグループ設定情報IＤはNULLではない
                        //プリンタグループ設定情報IＤは整数型である
                        if (!string.IsNullOrEmpty(printerGroupSettingElementKey) && 
                            Int32.TryParse(printerGroupSettingElementKey, out int groupId) && groupId >= 0)
                        {
                            // The synch row's key is read only when the imported key is numeric
                            // and zero or greater. Keys such as "abc" or "-1" never match, and
                            // those rows are appended as new.
                            string printerGroupSettingSynchKey = string.Empty;
                            // 読み込みファイルによって、プリンタグループ設定情報のキーＩＤを取得する
                            XmlNode identityElementSynch = printerGroupSettingElementSynch.SelectSingleNode("SettingKey");
                            if (identityElementSynch != null)
                            {
                                printerGroupSettingSynchKey = identityElementSynch.InnerText;
                            }
                            // Keys are compared as text, so "012" and "12" count as different
                            // keys.
                            if (printerGroupSettingElementKey == printerGroupSettingSynchKey)
                            {
                                // Setting this flag stops the imported row from also being
                                // appended as a duplicate after the loop.
                                isCmbFlag = true;
                                // resetrestracion
                                XmlNode innerResetrestracion = printerGroupSettingElementSynch.SelectSingleNode("resetrestraction");

                                // 生存の場合
                                if (innerResetrestracion != null)
                                {
                                    // resetrestracionの値を設定する
                                    innerResetrestracion.InnerText = "1";
                                }
                                else
                                {
                                    // The new element has to be created by the synch document so
                                    // that it can be appended to a node of that document.
                                    XmlElement xmlResetrestracion = xmlSynchPrinterGroupSetting.CreateElement("resetrestraction");
                                    xmlResetrestracion.InnerText = "1";
                                    printerGroupSettingElementSynch.AppendChild(xmlResetrestracion);
                                }
                                // 読み込みファイルプリンタ機種特性／プリンタグループ設定ノードをループする
                                foreach (XmlNode innerElement in element.ChildNodes)
                                {
                                    //　周期内の組み合わせ処理
                                    XmlNode nodeSynchElementTemp = printerGroupSettingElementSynch.SelectSingleNode(innerElement.Name);
                                    // Only children that already exist in the synch row are
                                    // merged. Imported children with no counterpart are not added.
                                    if (nodeSynchElementTemp != null)
                                    {
                                        switch (nodeSynchElementTemp.Name)
                                        {
                                            // SettingKey and the cases down to jvmversion fall
                                            // through to break, so the synch row keeps its own
                                            // values for these.
                                            case "SettingKey":
                                                break;
                                            case "panelaccesscontrol":
                                                break;
                                            case "panelauthmethod":
                                                break;
                                            case "jobaccountmode":
                                                break;
                                            case "transmitcardtable":
                                                break;
                                            case "cardsecondauthable":
                                                break;
                                            case "jvmversion":
                                                break;
                                            // The user, PIN, login, domain and host lists are
                                            // merged by AccessControlXmlTools, so they are
                                            // combined rather than replaced by plain text.
                                            case "users":
                                                //ユーザ
                                                AccessControlXmlTools.AccessControlMerge(nodeSynchElementTemp, innerElement);
                                                break;
                                            case "pins":
                                                //暗証番号
                                                AccessControlXmlTools.AccessControlMerge(nodeSynchElementTemp, innerElement);
                                                break;

                                            case "logins":
                                                //ログインユーザー
                                                AccessControlXmlTools.AccessControlMerge(nodeSynchElementTemp, innerElement);
                                                break;
                                            case "documents":
                                                //認証ドメイン
                                                AccessControlXmlTools.AccessControlMerge(nodeSynchElementTemp, innerElement);
                                                break;
                                            case "hosts":
                                                //マスターMFP(LDAPの場合のみ使用可能)
                                                AccessControlXmlTools.AccessControlMerge(nodeSynchElementTemp, innerElement);
                                                break;
                                            // The name/PIN and name/password pairs use a different
                                            // merge method from the plain lists. localgroups below
                                            // uses the same pair merge.
                                            case "namepins":
                                                //UserName/Pin
                                                AccessControlXmlTools.AccessNamePinsAndNamePasswordsMerge(nodeSynchElementTemp, innerElement);
                                                break;
                                            case "namepasswords":
                                                //UserName/Password
                                                AccessControlXmlTools.AccessNamePinsAndNamePasswordsMerge(nodeSynchElementTemp, innerElement);
                                                break;
                                            // Local users, roles and the LDAP setup each have
                                            // their own merge method.
                                            case "localusers":
                                                //ローカルユーザー
                                                AccessControlXmlTools.AccessControlLocalUsersMerge(nodeSynchElementTemp, innerElement);
                                                break;
                                            case "localgroups":
                                                //ローカル ユーザーグループ
                                                AccessControlXmlTools.AccessNamePinsAndNamePasswordsMerge(nodeSynchElementTemp, innerElement);
                                                break;
                                            case "roles":
                                                //ロール
                                                AccessControlXmlTools.AccessControlRoleMerge(nodeSynchElementTemp, innerElement);
                                                break;
                                            case "ldapauthsetup":
                                                //LDAPユーザー
                                                AccessControlXmlTools.AccessControlLDAPMerge(nodeSynchElementTemp, innerElement);
                                                break;
                                            // The lock-target text is copied across as is, the
                                            // same way as in the default case.
                                            case "supportedpermissions":
                                                //ロック対象
                                                nodeSynchElementTemp.InnerText = innerElement.InnerText;
                                                break;
                                            // Assigning InnerText replaces everything in the synch
                                            // node, including any child elements, with the
                                            // concatenated text of the imported node.
                                            default:
                                                nodeSynchElementTemp.InnerText = innerElement.InnerText;
                                                break;
                                        }                                     
                                    }
                                }
                            }
                        }
                    }
                    // 省略はすでにますでに追加、省略
                    if (isCmbFlag)
                    {
                        // A row whose key matched has already been merged, so it is not appended
                        // again.
                        continue;
                    }
                    //同時変更先ファイプリンタグループ設定ノードを作る
                    XmlElement newPrinterGroupSettingNode = xmlSynchPrinterGroupSetting.CreateElement(element.Name);
                    //読み込みファイプリンタグループ設定ノード内容を同時変更先ファイプリンタグループ設定ノードに追加する
                    newPrinterGroupSettingNode.InnerXml = element.InnerXml;
                    //同時変更先ファイプリンター機種特性設定ノードを取得して
                    XmlNode newPrinterModelPropertyTableParent = xmlSynchPrinterGroupSetting.SelectSingleNode("/PrinterGroupSetting");
                    //読み込みファイル関連ノードを同時変更先ファイル下の機種特性／プリンタグループ設定ノードに追加する
                    if (newPrinterModelPropertyTableParent != null)
                    {
                        // The new row is appended only when the synch document has a
                        // /PrinterGroupSetting root. Otherwise it is dropped without an error.
                        newPrinterModelPropertyTableParent.AppendChild(newPrinterGroupSettingNode);
                    }
                }
                catch (Exception ex)
                {
                    // ログを作る
                    SystemMonitor.Log.WriteLogByTime("DoImportPrinterGroupSetting", "ID =" + element.SelectSingleNode("SettingKey") + "error.", ex.Message);
                }
            }
        }
        #endregion

        #region DoSynch_PrinterGroupMap(プリンターグループマップ)
        /// <summary>
        /// プリンタグループに政策した地図を同期する
        /// </summary>
        /// <param name="groupMapId">地図ＩＤ</param>
        /// <returns>地図ＩＤ</returns>
        private int DoSynch_PrinterGroupMap(string groupMapId)
        {
            // プリンタグループ地図画面に対しての構造
            DoImportPrinterGroupMap doImportPrinterGroupMap = new DoImportPrinterGroupMap(useImportFiles);
            // 地図情報の抽出を実行する
            return doImportPrinterGroupMap.MergeData(groupMapId);
        }
        #endregion

        #endregion
    }
}
