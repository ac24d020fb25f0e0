/*
 * Looks up a map entry in the imported PrinterGroupMap table by its GroupMapId, creates a live map
 * from that entry's MapName, and returns the new map's ID. DoImportPrinterGroup builds a new
 * instance for each Map element it meets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// プリンタグループマップ
    /// </summary>
    public class DoImportPrinterGroupMap
    {
        #region 1.Memberparameter

        /// <summary>
        /// プリンタグループマップ 読み込み対象XML
        /// </summary>
        private XmlDocument xmlImportPrinterGroupMap;

        /// <summary>
        /// プリンタグループマップ   読み込み対象リスト
        /// </summary>
        private XmlNodeList xmlImportPrinterGroupMapNodeList;

        #endregion

        #region 2.DeclarationFunction

        #region DoImportPrinterGroupMap(プリンタグループマップ画面に構造する)
        /// <summary>
        /// プリンタグループマップ画面に構造する
        /// </summary>
        /// <param name="importFiles">読み込みファイル</param>
        public DoImportPrinterGroupMap(List<string> importFiles)
        {
            // プリンタグループマップ 読み込みファイル
            var importPrinterGroupMap = importFiles.Find(
                file => (Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty)
                    == "PrinterGroupMap"));
            // The file is matched the same way as the group tables: "PrinterGroupMap_X.xml"
            // matches. If no file is found, the node list stays null.
            xmlImportPrinterGroupMap = new XmlDocument();
            // 対象ファイルは存在場合
            if (importPrinterGroupMap != null)
            {
                //  対象ファイルをオブジェクトにロードする
                xmlImportPrinterGroupMap.Load(importPrinterGroupMap);
                //  XML中からノードリストをインスタンス化
                xmlImportPrinterGroupMapNodeList = xmlImportPrinterGroupMap.SelectNodes("/PrinterGroupMap/PrinterGroupMap");
            }
        }
        #endregion

        #region MergeData(プリンタグループマップ)
        /// <summary>
        /// プリンタグループに政策した地図を同期する
        /// </summary>
        /// <param name="groupMapId">地図ＩＤ</param>
        /// <returns>地図ＩＤ</returns>
        public int MergeData(string groupMapId)
        {
            //  地図ＩＤを作る
            foreach (XmlNode node in xmlImportPrinterGroupMapNodeList)
            {
                // 地図IＤを取得する
                XmlNode printerGroupMapNode = node.SelectSingleNode("GroupMapId");
                //地図IＤはgroupMapIdは等しい
                if (printerGroupMapNode != null && printerGroupMapNode.InnerText == groupMapId)
                {
                    // 地図名を取得する
                    XmlNode mapNameNode = node.SelectSingleNode("MapName");
                    // An entry with a matching ID but no MapName is passed over, and the search
                    // goes on to later entries.
                    if (mapNameNode != null)
                    {
                        // The live map is created from the imported name. The ID returned is the
                        // live MapId, not the imported GroupMapId.
                        var printerGroupMap = PrinterGroupMapUtil.GetInstance().CreateMap(mapNameNode.InnerText);
                        return printerGroupMap.MapId;
                    }
                }
            }
            // -1 means no usable entry was found. The caller turns this into SetMap(0).
            return -1;
        }
        #endregion
        #endregion
    }
}
