/*
 * Declares the entry point for printers: network discovery by broadcast address, by IP range or by
 * search lists, with optional exclusion lists. Results come back either as a returned list or
 * through a callback. It also covers lookup of printers and groups by id or IP, adding printers
 * and groups, named alert-handler registration, and syncing with stored and agent printer data.
 * The two delegate types let discovery report either a batch of results or one printer at a time.
 */
using Ralmevex.Valronia.Biz.Common.ComApi;
using System;
using System.Collections.Generic;

namespace Ralmevex.Valronia.Biz.Common.Printer
{
    /// <summary>
    /// 搜索结果回调方法
    /// </summary>
    /// <param name="printerList">搜索结果一览</param>
    public delegate void DiscoveryHandler(List<IPrinter> printerList);

    /// <summary>
    /// 搜索结果回调方法
    /// </summary>
    /// <param name="printer">搜索结果</param>
    public delegate void DiscoverySingleHandler(IPrinter printer);

    public interface IPrinterComponent
    {
        /// <summary>
        /// The three search-list variants share one signature (search list, exclude list, name
        /// list) and each returns the found printers.
        /// </summary>
        List<IPrinter> Discovery(List<string> searchList, List<string> excludeList,List<string> name);
        List<IPrinter> DiscoveryPlural(List<string> searchList, List<string> excludeList, List<string> name);
        List<IPrinter> DiscoveryPluralBaseSerNum(List<string> searchList, List<string> excludeList, List<string> name);
        
        /// <summary>
        /// Broadcast and range discovery each come as a returned list, a DiscoveryHandler batch
        /// callback or a DiscoverySingleHandler per-printer callback; the void forms deliver
        /// results only through the handler.
        /// </summary>
        List<IPrinter> Discovery(string broadcastIP);

        /// <summary>
        /// 根据广播地址排除指定ip进行搜索
        /// </summary>
        /// <param name="broadcastIP">广播地址</param>
        /// <param name="excludeIP">排除的ip列表</param>
        List<IPrinter> ExcludeDiscovery(string broadcastIP, List<string> excludeIP);

        /// <summary>
        /// 根据广播地址排除指定ip进行搜索(搜索结果数目超过设置值将停止搜索)
        /// </summary>
        /// <param name="broadcastIP">广播地址</param>
        /// <param name="excludeIP">排除的ip列表</param>
        /// <param name="handler">终止搜索处理</param>
        void ExcludeDiscovery(string broadcastIP, List<string> excludeIP, DiscoveryHandler handler);

        /// <summary>
        /// 根据广播地址排除指定ip进行搜索(回调方式返回搜索结果)
        /// </summary>
        /// <param name="broadcastIP">广播地址</param>
        /// <param name="excludeIP">排除的ip列表</param>
        /// <param name="handler">回调方法</param>
        void ExcludeDiscovery(string broadcastIP, List<string> excludeIP, DiscoverySingleHandler handler);

        /// <summary>
        /// 根据ip段进行搜索
        /// </summary>
        List<IPrinter> Discovery(string fromIP, string toIP);

        /// <summary>
        /// 根据ip段进行排除主机搜索
        /// </summary>
        List<IPrinter> ExcludeDiscovery(string fromIP, string toIP, List<string> excludeIP);

        /// <summary>
        /// 根据ip段进行排除主机搜索(搜索结果数目超过设置值将停止搜索)
        /// </summary>
        void ExcludeDiscovery(string fromIP, string toIP, List<string> excludeIP, DiscoveryHandler handler);

        /// <summary>
        /// Per-printer callback form of the range search with exclusions, matching the broadcast
        /// form above.
        /// </summary>
        void ExcludeDiscovery(string fromIP, string toIP, List<string> excludeIP, DiscoverySingleHandler handler);


        /// <summary>
        /// These four overloads take no exclusion list.
        /// </summary>
        void Discovery(string fromIP, string toIP, DiscoveryHandler handler);

        void Discovery(string fromIP, string toIP, DiscoverySingleHandler handler);

        void Discovery(string broadcastIP, DiscoveryHandler handler);

        void Discovery(string broadcastIP, DiscoverySingleHandler handler);

        /// <summary>
        /// Both all-printer calls return a single group rather than a list of printers.
        /// </summary>
        IPrinterGroup GetAllPrinters();

        IPrinterGroup GetAllFxPrinters();

        IPrinter GetPrinter(int printerId);

        /// <summary>
        /// Adds an update time to the plain id lookup.
        /// </summary>
        IPrinter GetPrinter(int printerId, DateTime updateTime);

        IPrinterGroup GetPrinterGroup(int groupId);

        /// <summary>
        /// Both group-creation calls take only a name and return the group object.
        /// </summary>
        IPrinterGroup AddPrinterGroup(string groupName);
        IPrinterGroup GetOrAddPrinterGroup(string groupName);

        IPrinter AddPrinter(PrinterInfo newPrinter);

        List<IPrinterGroup> GetPrinterGroup();

        List<IPrinter> DiscoveryLocal();

        /// <summary>
        /// Alert handlers are kept per action name and can be registered, updated, deleted or read
        /// singly; they can also be read as a whole map keyed by action name.
        /// </summary>
        void ResistAlertEventHandler(string actionname, IAlertEventHandler handler);

        void UpdateAlertEventHandler(string actionname, IAlertEventHandler handler);

        void DeleteAlertEventHandler(string actionname);

        IAlertEventHandler GetAlertEventHandler(string actionname);

        Dictionary<string, IAlertEventHandler> GetAllAlertEventHandler();

        /// <summary>
        /// AlertLog无前提清理
        /// </summary>
        void ClearLog();

        /// <summary>
        /// IP lookup comes in two forms, returning either the int id or the printer object.
        /// </summary>
        int GetPrinterIdByIp(string ip);

        IPrinter GetPrinterByIp(string ip);

        /// <summary>
        /// Unlike the other Discovery overloads, this one returns PrinterInfo records instead of
        /// IPrinter objects.
        /// </summary>
        List<PrinterInfo> Discovery(List<string> broadcasts);

        /// <summary>
        /// 提供本地持有打印机信息
        /// </summary>
        /// <returns>打印机列表</returns>
        List<IPrinter> SynchAllPrinterFromDB();

        /// <summary>
        /// Agent data and the result are both keyed by int; the ref list can be read and replaced
        /// by the call, carrying agent printers to delete back to the caller.
        /// </summary>
        Dictionary<int, IPrinter> DiscoveryAgentPrinter(Dictionary<int, Dictionary<string,string>> agentDatalist,ref List<IPrinter> deleteAgentPrinters);

        /// <summary>
        /// 清掉缓存的数据库连通信息(包括架构库的连接和课金库的连接信息)
        /// </summary>
        void ClearJobLogDBconnect();
    }
}
