using System;
using System.Collections.Generic;
using System.Web.Mvc;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    /// <summary>
    /// Printer list contract. Returns mix view strings and dropdown items.
    /// </summary>
    public interface IPrinterListService : IDisposable
    {
        /// <summary>
        /// 获取addPrinter画面的组名到dropdown框内
        /// </summary>
        /// <returns></returns>
        IEnumerable<SelectListItem> GetAllPrinterGroupName();

        /// <summary>
        /// 获取组下拉框的dropdown框,一下内容暂时的
        /// </summary>
        /// <returns></returns>
        IEnumerable<SelectListItem> GetModelClassByGroupId();

        /// <summary>
        /// 下拉框显示当前操作状态
        /// </summary>
        /// <returns></returns>
        IEnumerable<SelectListItem> GetAllPrinterStatus();

        /// <summary>
        /// ビュー選択
        /// </summary>
        /// <returns></returns>
        IEnumerable<SelectListItem> GetPrinterViewType();

        /// <summary>
        /// 根据传入的GroupId筛选ModelClass，设定到下拉菜单
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        IEnumerable<SelectListItem> GetModelClassByGroupId(int i);

        /// <summary>
        /// 获取全部用户
        /// </summary>
        /// <returns></returns>
        string GetAllPrinterList(string modelClass, string status,string viewType,Dictionary<string,string> sortCondition);

        /// <summary>
        /// 获取全部用户
        /// </summary>
        /// <returns></returns>
        string GetPrinterList(int groupID, string modelClass, string status, string viewType,Dictionary<string,string> sortCondition);

        /// <summary>
        /// collection Printer Data info
        /// </summary>
        void CollectionAllPrinterData();

        /// <summary>
        /// 根据ID删除对应的打印机以及日志log
        /// </summary>
        /// <param name="printerID"></param>
        /// <returns></returns>
        void DeletePrinter(int printerID);

        /// <summary>
        /// 根据ID删除对应的多个打印机以及日志log
        /// </summary>
        /// <param name="printerID"></param>
        /// <returns></returns>
        void DeletePrinterList(List<string> printerIDList);

        /// <summary>
        /// Takes printer ids as strings plus a job-log flag, and answers whether deletion is
        /// allowed.
        /// </summary>
        bool GetPrinterDeleteFlag(List<string> printerList, bool joblogFlag);

        /// <summary>
        /// The user and printer flags are passed as strings, not bools. The result is text.
        /// </summary>
        string DeletePrinterAndLog(List<string> printerList, string userFlag, string printerFlag);
        
        /// <summary>
        /// View code selects the list format. Returns a string.
        /// </summary>
        string AjaxGetPrinterList(string viewCode);

        /// <summary>
        /// Collects data for printers matching a string filter map.
        /// </summary>
        void AjaxCollectionAllPrinterData(Dictionary<string,string> filter);
    }
}
