using Ralmevex.Valronia.Biz.Common.Printer;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Web.Mvc;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    /// <summary>
    /// Printer group operations. Many members return prebuilt view strings or dropdown items rather
    /// than data.
    /// </summary>
    public interface IPrinterGroupService : IDisposable
    {
        /// <summary>
        /// 指定GroupIdのprinter一覧を取得
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        String SearchPrinterGroup(Int32 groupId);
        /// <summary>
        /// Overload with no group id. Whether it lists every group is not shown by the signature.
        /// </summary>
        String SearchPrinterGroup();

        /// <summary>
        /// プリンタグループ一覧取得
        /// </summary>
        /// <returns></returns>
        String PrinterGroupListView(string sortType);
        /// <summary>
        /// The method name is used as it stands. It returns a single string.
        /// </summary>
        String GetPrinterGoupName();
        /// <summary>
        /// プリンタグループ一覧ItemView取得
        /// </summary>
        /// <returns></returns>
        IEnumerable<SelectListItem> PrinterGroupListItemView();

        /// <summary>
        /// プリンタグループ一覧ItemView取得
        /// </summary>
        /// <returns></returns>
        IEnumerable<SelectListItem> PrinterGroupIDListItemView();

        /// <summary>
        /// Map一覧ItemView取得
        /// </summary>
        /// <returns></returns>
        IEnumerable<SelectListItem> MapsItemView();

        /// <summary>
        /// プリンタグループ追加
        /// </summary>
        /// <param name="name"></param>
        /// <param name="parentGroup"></param>
        /// <param name="subPrinterList"></param>
        /// <param name="properties"></param>
        /// <returns></returns>
        IPrinterGroup AddGroup(string name, string parentGroup, string subPrinterList, Dictionary<string, string> properties);

        /// <summary>
        /// プリンタグループ一覧ItemView取得
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        IEnumerable<SelectListItem> PrinterGroupListItemView(int selectId);

        /// <summary>
        /// Map一覧ItemView取得
        /// </summary>
        /// <param name="map"></param>
        /// <returns></returns>
        IEnumerable<SelectListItem> MapsItemView(PrinterGroupMap map);

        /// <summary>
        /// プリンタグループ一覧ItemView取得
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="exId"></param>
        /// <returns></returns>
        IEnumerable<SelectListItem> PrinterGroupListItemView(int selectId, int exId);

        /// <summary>
        /// 指定GroupIdのグループ取得
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        IPrinterGroup GetPrinterGroup(int groupId);

        /// <summary>
        /// 指定GroupIdの親プリンタグループ一覧ItemView取得
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        IEnumerable<SelectListItem> ParentPrinterGroupListItemView(int getGroupId);

        /// <summary>
        /// サブプリンタ一覧表示
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        String SubPrintersSelectView(int groupId, out string tempSubPrintersSelectResult);
        /// <summary>
        /// Overload that builds the view from a column list and has no out parameter.
        /// </summary>
        String SubPrintersSelectView(int groupId, List<string> columns);
        /// <summary>
        /// プリンタグループ保存
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="name"></param>
        /// <param name="map"></param>
        /// <returns></returns>
        IPrinterGroup SaveGroup(int groupId, string name, string map);

        /// <summary>
        /// プリンタグループ保存
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="parentGroup"></param>
        /// <param name="subPrinterList"></param>
        /// <param name="properties"></param>
        /// <returns></returns>
        IPrinterGroup SaveGroup(int groupId, string parentGroup, string subPrinterList, Dictionary<string, string> properties);

        /// <summary>
        /// 子グループテーブル表示
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        String SubGroupLinkView(int groupId);

        /// <summary>
        /// プリンタグループ保存
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="selectPrinterIdResult"></param>
        void SaveGroup(int groupId, String selectPrinterIdResult);

        //プリンタグループ一覧取得
        String PrinterGroupListView2();

        /// <summary>
        /// プリンタグループ削除
        /// </summary>
        /// <param name="groupID"></param>
        /// <returns></returns>
        void DeleteprinterGroup(int groupID);

        /// <summary>
        /// 指定プリンタグループからプリンタ削除
        /// </summary>
        /// <param name="groupID"></param>
        /// <returns></returns>
        void DeletePrinterFromGroup(int groupID, int printerID);
 
    }
}
