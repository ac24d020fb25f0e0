/*
 * Declares a printer group with its id, name, string property map, member printers and sub-groups.
 * It has calls to add or remove members and sub-groups, save, delete and bind a map. Every member
 * printer can be refreshed either directly or with a callback per group or per printer.
 * GetListProperties gathers one table's rows for each member printer within a date window.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Printer;

namespace Ralmevex.Valronia.Biz.Common.Printer
{
    /// <summary>
    /// 一览获取回调方法
    /// </summary>
    /// <param name="group">IPrinterGroup</param>
    public delegate void GroupHandler(IPrinterGroup group);

    /// <summary>
    /// 一览获取回调方法
    /// </summary>
    /// <param name="group">IPrinterGroup</param>
    /// <param name="printer">IPrinter</param>
    public delegate void GroupSinglePrinterHandler(IPrinterGroup group, IPrinter printer);

    public interface IPrinterGroup
    {
        int GetGroupId();

        string GetGroupName();

        List<IPrinter> GetPrinters();

        /// <summary>
        /// 删除分组
        /// </summary>
        void Delete();
        /// <summary>
        /// Group properties can be read as a whole map or by key; SetProperty takes either one pair
        /// or a whole map.
        /// </summary>
        Dictionary<string, string> GetProperty();

        string GetProperty(string propertyName);

        List<IPrinterGroup> GetSubGroup();

        /// <summary>
        /// The Refresh overloads pair an optional property-info name with an optional GroupHandler
        /// or GroupSinglePrinterHandler callback.
        /// </summary>
        void Refresh();

        /// <summary>
        /// 刷新所有打印机信息(snmp+)
        /// </summary>
        void Refresh(GroupHandler groupHandler);

        /// <summary>
        /// 刷新所有打印机信息(snmp+)
        /// </summary>
        void Refresh(GroupSinglePrinterHandler printerHandler);

        /// <summary>
        /// 自动刷新所有打印机信息(snmp+)
        /// </summary>
        void RefreshWakeUpAll(GroupSinglePrinterHandler printerHandler);

        void Refresh(string propertyInfo);

        /// <summary>
        /// 刷新所有打印机信息(pjl)
        /// </summary>
        /// <param name="propertyInfo">PjlBasicInfo、CounterInfo、FaxJobLog、Job</param>
        void Refresh(string propertyInfo, GroupHandler groupHandler);

        /// <summary>
        /// 刷新所有打印机信息(pjl)
        /// </summary>
        /// <param name="propertyInfo">PjlBasicInfo、CounterInfo、FaxJobLog、Job</param>
        void Refresh(string propertyInfo, GroupSinglePrinterHandler printerHandler);

        void SetProperty(string propertyName, string propertyValue);

        void Save();

        void AddPrinter(IPrinter printer);

        void DeletePrinter(IPrinter printer);

        void AddPrinterGroup(IPrinterGroup group);

        void DeletePrinterGroup(IPrinterGroup subGroup);

        void SetProperty(Dictionary<string, string> ps);

        /// <summary>
        /// GetMap returns a PrinterGroupMap object, while SetMap takes only an int map id.
        /// </summary>
        PrinterGroupMap GetMap();

        void SetMap(int mapID);

        /// <summary>
        /// Unlike the IPrinter version, both dates are non-nullable, and the rows are keyed by
        /// printer.
        /// </summary>
        Dictionary<IPrinter, List<List<IPrinterProperty>>> GetListProperties(string propertyInfoName, DateTime fromDate, DateTime endDate);
    }
}
