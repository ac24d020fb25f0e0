using System;
using System.Collections.Generic;
using System.ServiceModel;
using Ralmevex.Valronia.Biz.Printer;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Common.Printer
{
    [ServiceContract(ConfigurationName = "PrinterServiceAction")]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public interface PrinterServiceAction
    {
        [ServiceKnownType(typeof(Ralmevex.Valronia.Biz.Printer.Printer))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterGroupMap))]
        [ServiceKnownType(typeof(PrinterGroupMap[]))]
        [ServiceKnownType(typeof(PrinterType))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterPropertyInfo[]))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceKnownType(typeof(PrinterPoint))]
        [ServiceKnownType(typeof(Dictionary<object, PrinterPoint>))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(Dictionary<string, PrinterPropertyInfo>))]
        [ServiceKnownType(typeof(Dictionary<int, Dictionary<int, int>>))]
        [ServiceKnownType(typeof(Dictionary<int, int>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(string[]))]
        [ServiceKnownType(typeof(object[]))]
        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/Discovery1", ReplyAction = "http://tempuri.org/PrinterServiceAction/Discovery1Response")]
        List<IPrinter> Discovery1(string broadCastIP, string sessionID);

        [ServiceKnownType(typeof(Ralmevex.Valronia.Biz.Printer.Printer))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterGroupMap))]
        [ServiceKnownType(typeof(PrinterGroupMap[]))]
        [ServiceKnownType(typeof(PrinterType))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterPropertyInfo[]))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceKnownType(typeof(PrinterPoint))]
        [ServiceKnownType(typeof(Dictionary<object, PrinterPoint>))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(Dictionary<string, PrinterPropertyInfo>))]
        [ServiceKnownType(typeof(Dictionary<int, Dictionary<int, int>>))]
        [ServiceKnownType(typeof(Dictionary<int, int>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(string[]))]
        [ServiceKnownType(typeof(object[]))]
        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/Discovery2", ReplyAction = "http://tempuri.org/PrinterServiceAction/Discovery2Response")]
        List<IPrinter> Discovery2(string fromIP, string toIp, string sessionID);

        [ServiceKnownType(typeof(Ralmevex.Valronia.Biz.Printer.Printer))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterGroupMap))]
        [ServiceKnownType(typeof(PrinterGroupMap[]))]
        [ServiceKnownType(typeof(PrinterType))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterPropertyInfo[]))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceKnownType(typeof(PrinterPoint))]
        [ServiceKnownType(typeof(Dictionary<object, PrinterPoint>))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(Dictionary<string, PrinterPropertyInfo>))]
        [ServiceKnownType(typeof(Dictionary<int, Dictionary<int, int>>))]
        [ServiceKnownType(typeof(Dictionary<int, int>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(string[]))]
        [ServiceKnownType(typeof(object[]))]
        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/AddPrinterGroup", ReplyAction = "http://tempuri.org/PrinterServiceAction/AddPrinterGroupResponse")]
        IPrinterGroup AddPrinterGroup(string groupName, Dictionary<string, string> propertys, string sessionID);

        [ServiceKnownType(typeof(Ralmevex.Valronia.Biz.Printer.Printer))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterGroupMap))]
        [ServiceKnownType(typeof(PrinterGroupMap[]))]
        [ServiceKnownType(typeof(PrinterType))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterPropertyInfo[]))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceKnownType(typeof(PrinterPoint))]
        [ServiceKnownType(typeof(Dictionary<object, PrinterPoint>))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(Dictionary<string, PrinterPropertyInfo>))]
        [ServiceKnownType(typeof(Dictionary<int, Dictionary<int, int>>))]
        [ServiceKnownType(typeof(Dictionary<int, int>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(string[]))]
        [ServiceKnownType(typeof(object[]))]
        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/AddSubPrinterGroupToPrinterGroup", ReplyAction = "http://tempuri.org/PrinterServiceAction/AddSubPrinterGroupToPrinterGroupResponse")]
        IPrinterGroup AddSubPrinterGroupToPrinterGroup(int parentGroup, int parentChild, string sessionID);

        [ServiceKnownType(typeof(Ralmevex.Valronia.Biz.Printer.Printer))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterGroupMap))]
        [ServiceKnownType(typeof(PrinterGroupMap[]))]
        [ServiceKnownType(typeof(PrinterType))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterPropertyInfo[]))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceKnownType(typeof(PrinterPoint))]
        [ServiceKnownType(typeof(Dictionary<object, PrinterPoint>))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(Dictionary<string, PrinterPropertyInfo>))]
        [ServiceKnownType(typeof(Dictionary<int, Dictionary<int, int>>))]
        [ServiceKnownType(typeof(Dictionary<int, int>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(string[]))]
        [ServiceKnownType(typeof(object[]))]
        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/AddPrinterToPrinterGroup", ReplyAction = "http://tempuri.org/PrinterServiceAction/AddPrinterToPrinterGroupResponse")]
        IPrinterGroup AddPrinterToPrinterGroup(int gGroup, List<int> printers, string sessionID);

        [ServiceKnownType(typeof(Ralmevex.Valronia.Biz.Printer.Printer))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterGroupMap))]
        [ServiceKnownType(typeof(PrinterGroupMap[]))]
        [ServiceKnownType(typeof(PrinterType))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterPropertyInfo[]))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceKnownType(typeof(PrinterPoint))]
        [ServiceKnownType(typeof(Dictionary<object, PrinterPoint>))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(Dictionary<string, PrinterPropertyInfo>))]
        [ServiceKnownType(typeof(Dictionary<int, Dictionary<int, int>>))]
        [ServiceKnownType(typeof(Dictionary<int, int>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(string[]))]
        [ServiceKnownType(typeof(object[]))]
        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/EditPrinterGroup", ReplyAction = "http://tempuri.org/PrinterServiceAction/EditPrinterGroupResponse")]
        IPrinterGroup EditPrinterGroup(int groupId, Dictionary<string, string> properties, string sessionID);

        [ServiceKnownType(typeof(Ralmevex.Valronia.Biz.Printer.Printer))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterGroupMap))]
        [ServiceKnownType(typeof(PrinterGroupMap[]))]
        [ServiceKnownType(typeof(PrinterType))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterPropertyInfo[]))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceKnownType(typeof(PrinterPoint))]
        [ServiceKnownType(typeof(Dictionary<object, PrinterPoint>))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(Dictionary<string, PrinterPropertyInfo>))]
        [ServiceKnownType(typeof(Dictionary<int, Dictionary<int, int>>))]
        [ServiceKnownType(typeof(Dictionary<int, int>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(string[]))]
        [ServiceKnownType(typeof(object[]))]
        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/DeletePrinterGroup", ReplyAction = "http://tempuri.org/PrinterServiceAction/DeletePrinterGroupResponse")]
        void DeletePrinterGroup(int groupID, string sessionID);

        [ServiceKnownType(typeof(Ralmevex.Valronia.Biz.Printer.Printer))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterGroupMap))]
        [ServiceKnownType(typeof(PrinterGroupMap[]))]
        [ServiceKnownType(typeof(PrinterType))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterPropertyInfo[]))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceKnownType(typeof(PrinterPoint))]
        [ServiceKnownType(typeof(Dictionary<object, PrinterPoint>))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(Dictionary<string, PrinterPropertyInfo>))]
        [ServiceKnownType(typeof(Dictionary<int, Dictionary<int, int>>))]
        [ServiceKnownType(typeof(Dictionary<int, int>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(string[]))]
        [ServiceKnownType(typeof(object[]))]
        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/DeletePrinterFromGroup", ReplyAction = "http://tempuri.org/PrinterServiceAction/DeletePrinterFromGroupResponse")]
        void DeletePrinterFromGroup(int groupID, int printerID, string sessionID);

        [ServiceKnownType(typeof(Ralmevex.Valronia.Biz.Printer.Printer))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterGroupMap))]
        [ServiceKnownType(typeof(PrinterGroupMap[]))]
        [ServiceKnownType(typeof(PrinterType))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterPropertyInfo[]))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceKnownType(typeof(PrinterPoint))]
        [ServiceKnownType(typeof(Dictionary<object, PrinterPoint>))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(Dictionary<string, PrinterPropertyInfo>))]
        [ServiceKnownType(typeof(Dictionary<int, Dictionary<int, int>>))]
        [ServiceKnownType(typeof(Dictionary<int, int>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(string[]))]
        [ServiceKnownType(typeof(object[]))]
        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/PrinterGroupRefresh", ReplyAction = "http://tempuri.org/PrinterServiceAction/PrinterGroupRefreshResponse")]
        object PrinterGroupRefresh(object gGroup, string sessionID);

        [ServiceKnownType(typeof(Ralmevex.Valronia.Biz.Printer.Printer))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterGroupMap))]
        [ServiceKnownType(typeof(PrinterGroupMap[]))]
        [ServiceKnownType(typeof(PrinterType))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterPropertyInfo[]))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceKnownType(typeof(PrinterPoint))]
        [ServiceKnownType(typeof(Dictionary<object, PrinterPoint>))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(Dictionary<string, PrinterPropertyInfo>))]
        [ServiceKnownType(typeof(Dictionary<int, Dictionary<int, int>>))]
        [ServiceKnownType(typeof(Dictionary<int, int>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(string[]))]
        [ServiceKnownType(typeof(object[]))]
        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/PrinterRefresh", ReplyAction = "http://tempuri.org/PrinterServiceAction/PrinterRefreshResponse")]
        object PrinterRefresh(int printer, string sessionID);

        [ServiceKnownType(typeof(Ralmevex.Valronia.Biz.Printer.Printer))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterGroupMap))]
        [ServiceKnownType(typeof(PrinterGroupMap[]))]
        [ServiceKnownType(typeof(PrinterType))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterPropertyInfo[]))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceKnownType(typeof(PrinterPoint))]
        [ServiceKnownType(typeof(Dictionary<object, PrinterPoint>))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(Dictionary<string, PrinterPropertyInfo>))]
        [ServiceKnownType(typeof(Dictionary<int, Dictionary<int, int>>))]
        [ServiceKnownType(typeof(Dictionary<int, int>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(string[]))]
        [ServiceKnownType(typeof(object[]))]
        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/GetPrinterByID", ReplyAction = "http://tempuri.org/PrinterServiceAction/GetPrinterByIDResponse")]
        IPrinter GetPrinterByID(int printerId, string sessionID);

        /// <summary>
        /// 根据打印机组id获取该组的详细信息和下属组以及打印机的简略信息
        /// 打印机组的id等于0，则会获取根打印机组
        /// </summary>
        /// <param name="printerGroupId">打印机组id等于0，则会获取根打印机组</param>
        /// <returns>打印机组</returns>
        [ServiceKnownType(typeof(Ralmevex.Valronia.Biz.Printer.Printer))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterGroupMap))]
        [ServiceKnownType(typeof(PrinterGroupMap[]))]
        [ServiceKnownType(typeof(PrinterType))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterPropertyInfo[]))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceKnownType(typeof(PrinterPoint))]
        [ServiceKnownType(typeof(Dictionary<object, PrinterPoint>))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(Dictionary<string, PrinterPropertyInfo>))]
        [ServiceKnownType(typeof(Dictionary<int, Dictionary<int, int>>))]
        [ServiceKnownType(typeof(Dictionary<int, int>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(string[]))]
        [ServiceKnownType(typeof(object[]))]
        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/GetPrinterGroupByID", ReplyAction = "http://tempuri.org/PrinterServiceAction/GetPrinterGroupByIDResponse")]
        IPrinterGroup GetPrinterGroupByID(int printerGroupId, string sessionID);

        [ServiceKnownType(typeof(Ralmevex.Valronia.Biz.Printer.Printer))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterGroupMap))]
        [ServiceKnownType(typeof(PrinterGroupMap[]))]
        [ServiceKnownType(typeof(PrinterType))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterPropertyInfo[]))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceKnownType(typeof(PrinterPoint))]
        [ServiceKnownType(typeof(Dictionary<object, PrinterPoint>))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(Dictionary<string, PrinterPropertyInfo>))]
        [ServiceKnownType(typeof(Dictionary<int, Dictionary<int, int>>))]
        [ServiceKnownType(typeof(Dictionary<int, int>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(string[]))]
        [ServiceKnownType(typeof(object[]))]
        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/GetAllPrinter", ReplyAction = "http://tempuri.org/PrinterServiceAction/GetAllPrinterResponse")]
        IPrinterGroup GetAllPrinter(string sessionID);

        [ServiceKnownType(typeof(Ralmevex.Valronia.Biz.Printer.Printer))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterGroupMap))]
        [ServiceKnownType(typeof(PrinterGroupMap[]))]
        [ServiceKnownType(typeof(PrinterType))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterPropertyInfo[]))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceKnownType(typeof(PrinterPoint))]
        [ServiceKnownType(typeof(Dictionary<object, PrinterPoint>))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(Dictionary<string, PrinterPropertyInfo>))]
        [ServiceKnownType(typeof(Dictionary<int, Dictionary<int, int>>))]
        [ServiceKnownType(typeof(Dictionary<int, int>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(string[]))]
        [ServiceKnownType(typeof(object[]))]
        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/GetAllFxPrinter", ReplyAction = "http://tempuri.org/PrinterServiceAction/GetAllFxPrinterResponse")]
        IPrinterGroup GetAllFxPrinter(string sessionID);

        /// <summary>
        /// 获取所有的打印机组(包括子打印机组),但是不需要细节信息
        /// IE查询的时候需要
        /// 如果有消费点和设备信息
        /// </summary>
        /// <returns>打印机组对象列表</returns>
        [ServiceKnownType(typeof(Ralmevex.Valronia.Biz.Printer.Printer))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterGroupMap))]
        [ServiceKnownType(typeof(PrinterGroupMap[]))]
        [ServiceKnownType(typeof(PrinterType))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterPropertyInfo[]))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceKnownType(typeof(PrinterPoint))]
        [ServiceKnownType(typeof(Dictionary<object, PrinterPoint>))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(Dictionary<string, PrinterPropertyInfo>))]
        [ServiceKnownType(typeof(Dictionary<int, Dictionary<int, int>>))]
        [ServiceKnownType(typeof(Dictionary<int, int>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(string[]))]
        [ServiceKnownType(typeof(object[]))]
        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/GetAllPrinterGroup", ReplyAction = "http://tempuri.org/PrinterServiceAction/GetAllPrinterGroupResponse")]
        List<IPrinterGroup> GetAllPrinterGroup(string sessionID);

        [ServiceKnownType(typeof(Ralmevex.Valronia.Biz.Printer.Printer))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterGroupMap))]
        [ServiceKnownType(typeof(PrinterGroupMap[]))]
        [ServiceKnownType(typeof(PrinterType))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterPropertyInfo[]))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceKnownType(typeof(PrinterPoint))]
        [ServiceKnownType(typeof(Dictionary<object, PrinterPoint>))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(Dictionary<string, PrinterPropertyInfo>))]
        [ServiceKnownType(typeof(Dictionary<int, Dictionary<int, int>>))]
        [ServiceKnownType(typeof(Dictionary<int, int>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(string[]))]
        [ServiceKnownType(typeof(object[]))]
        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/GetPrinterGroupByPrinter", ReplyAction = "http://tempuri.org/PrinterServiceAction/GetPrinterGroupByPrinterResponse")]
        List<IPrinterGroup> GetPrinterGroupByPrinter(int printerId, string sessionID);

        /// <summary>
        /// 获取当前进站所有打印机的一级组引用。
        /// </summary>
        /// <returns>打印机组关系对象集合</returns>
        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/GetPrinterGroupMap1", ReplyAction = "http://tempuri.org/PrinterServiceAction/GetPrinterGroupMap1Response")]
        List<PrinterGroupMap> GetPrinterGroupMap1(string sessionID);

        /// <summary>
        /// 获取当前进站所有打印机的一级组引用。
        /// </summary>
        /// <param name="mapId">打印机组关系id</param>
        /// <returns>打印机组关系对象</returns>
        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/GetPrinterGroupMap2", ReplyAction = "http://tempuri.org/PrinterServiceAction/GetPrinterGroupMap2Response")]
        PrinterGroupMap GetPrinterGroupMap2(int mapId, string sessionID);

        /// <summary>
        /// 创建打印机组层次结构
        /// </summary>
        /// <param name="mapName">名字</param>
        /// <returns>打印机组层次结构</returns>
        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/CreatePrinterGroupMap", ReplyAction = "http://tempuri.org/PrinterServiceAction/CreatePrinterGroupMapResponse")]
        PrinterGroupMap CreatePrinterGroupMap(string mapName, string sessionID);

        /// <summary>
        /// 删除打印机组层次结构
        /// </summary>
        /// <param name="mapId">层次结构的id</param>
        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/DeletePrinterGroupMap", ReplyAction = "http://tempuri.org/PrinterServiceAction/DeletePrinterGroupMapResponse")]
        void DeletePrinterGroupMap(int mapId, string sessionID);

        /// <summary>
        /// 向打印机组层次结构添加打印机
        /// </summary>
        /// <param name="mapId">打印机组层次结构的id</param>
        /// <param name="dicData">添加打印机到层次结构中的数据,{<关系节点id，{打印机id，打印机Flag}>}</param>
        /// <returns>修改完成的层次结构对象</returns>
        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/AddPrinterToMap", ReplyAction = "http://tempuri.org/PrinterServiceAction/AddPrinterToMapResponse")]
        PrinterGroupMap AddPrinterToMap(int mapId, Dictionary<int, Dictionary<int, int>> dicData, string sessionID);

        /// <summary>
        /// Delete指定打印机
        /// </summary>
        /// <param name="printerId">打印机Id</param>
        /// <param name="sessionID"></param>
        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/DeletePrinter", ReplyAction = "http://tempuri.org/PrinterServiceAction/DeletePrinterResponse")]
        void DeletePrinter(int printerId, string sessionID);

        /// <summary>
        /// Delete指定打印机
        /// </summary>
        /// <param name="printerIdList">打印机Id</param>
        /// <param name="sessionID"></param>
        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/DeletePrinterList", ReplyAction = "http://tempuri.org/PrinterServiceAction/DeletePrinterListResponse")]
        void DeletePrinterList(List<string> printerIdList, string sessionID);

        /// <summary>
        /// 删除打印机以及打印机的日志
        /// </summary>
        /// <param name="printerList">打印机</param>
        /// <param name="userFlag">是否删除用户日志</param>
        /// <param name="printerFlag">是否删除打印机日志</param>
        /// <param name="sessionID"></param>
        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/DeletePrinterAndLog", ReplyAction = "http://tempuri.org/PrinterServiceAction/DeletePrinterAndLogResponse")]
        string DeletePrinterAndLog(List<string> printerList, string userFlag, string printerFlag, string sessionID);

        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/SetPrinterSetting", ReplyAction = "http://tempuri.org/PrinterServiceAction/SetPrinterSettingResponse")]
        void SetPrinterSetting(int printerID, string key, string value, string sessionID);

        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/GetPrinterSetting", ReplyAction = "http://tempuri.org/PrinterServiceAction/GetPrinterSettingResponse")]
        string GetPrinterSetting(int printerID, string key, string sessionID);

        /// <summary>
        /// 打印机重启
        /// </summary>
        /// <param name="printerId"></param>
        /// <param name="sessionID"></param>
        /// <returns></returns>
        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/RebootPrinter", ReplyAction = "http://tempuri.org/PrinterServiceAction/RebootPrinterResponse")]
        string RebootPrinter(string printerId, string sessionID);

        /// <summary>
        /// 修改打印机的Property
        /// </summary>
        /// <param name="printerId">打印机</param>
        /// <param name="key">名称</param>
        /// <param name="value">修改值</param>
        /// <returns></returns>
        [ServiceKnownType(typeof(Ralmevex.Valronia.Biz.Printer.Printer))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterGroupMap))]
        [ServiceKnownType(typeof(PrinterGroupMap[]))]
        [ServiceKnownType(typeof(PrinterType))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterPropertyInfo[]))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceKnownType(typeof(PrinterPoint))]
        [ServiceKnownType(typeof(Dictionary<object, PrinterPoint>))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(Dictionary<string, PrinterPropertyInfo>))]
        [ServiceKnownType(typeof(Dictionary<int, Dictionary<int, int>>))]
        [ServiceKnownType(typeof(Dictionary<int, int>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(string[]))]
        [ServiceKnownType(typeof(object[]))]
        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/SetPrinterProperty", ReplyAction = "http://tempuri.org/PrinterServiceAction/SetPrinterPropertyResponse")]
        IPrinter SetPrinterProperty(int printerId, string key, string value, string sessionID);

        [ServiceKnownType(typeof(Ralmevex.Valronia.Biz.Printer.Printer))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterGroupMap))]
        [ServiceKnownType(typeof(PrinterGroupMap[]))]
        [ServiceKnownType(typeof(PrinterType))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterPropertyInfo[]))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceKnownType(typeof(PrinterPoint))]
        [ServiceKnownType(typeof(Dictionary<object, PrinterPoint>))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(Dictionary<string, PrinterPropertyInfo>))]
        [ServiceKnownType(typeof(Dictionary<int, Dictionary<int, int>>))]
        [ServiceKnownType(typeof(Dictionary<int, int>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(string[]))]
        [ServiceKnownType(typeof(object[]))]
        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/SetPrinterDictionary", ReplyAction = "http://tempuri.org/PrinterServiceAction/SetPrinterDictionaryResponse")]
        IPrinter SetPrinterDictionary(int printerId, Dictionary<string, string> data, string sessionID);

        ///  <summary>
        ///  是否存在此配置
        ///  </summary>
        ///  <param name="printerId">打印机Id</param>
        ///  <param name="data">配置项名称和配置项值</param>
        ///  <returns></returns>
        [ServiceKnownType(typeof(Ralmevex.Valronia.Biz.Printer.Printer))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterGroupMap))]
        [ServiceKnownType(typeof(PrinterGroupMap[]))]
        [ServiceKnownType(typeof(PrinterType))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterPropertyInfo[]))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceKnownType(typeof(PrinterPoint))]
        [ServiceKnownType(typeof(Dictionary<object, PrinterPoint>))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(Dictionary<string, PrinterPropertyInfo>))]
        [ServiceKnownType(typeof(Dictionary<int, Dictionary<int, int>>))]
        [ServiceKnownType(typeof(Dictionary<int, int>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(string[]))]
        [ServiceKnownType(typeof(object[]))]
        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/TrySetPrinterDictionary", ReplyAction = "http://tempuri.org/PrinterServiceAction/TrySetPrinterDictionaryResponse")]
        bool TrySetPrinterDictionary(int printerId, Dictionary<string, string> data, string sessionID);

        /// <summary>
        /// 得到刷新画面url的方法的Ajax 
        /// </summary>
        /// <param name="viewCode"></param>
        /// <param name="sessionId"></param>
        /// <returns></returns>
        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/AjaxGetPrinter", ReplyAction = "http://tempuri.org/PrinterServiceAction/AjaxGetPrinterResponse")]
        string AjaxGetPrinter(string viewCode, string sessionId);

        /// <summary>
        /// 获取是否有删除确认
        /// </summary>
        /// <param name="printerList"></param>
        /// <param name="sessionID"></param>
        /// <returns></returns>
        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/GetPrinterDeleteFlag", ReplyAction = "http://tempuri.org/PrinterServiceAction/GetPrinterDeleteFlagResponse")]
        bool GetPrinterDeleteFlag(List<string> printerList, bool joblogFlag, string sessionID);

        /// <summary>
        /// 是否在综合打印机组的用户管理中显示警告
        /// </summary>
        /// <param name="printerIDList"></param>
        /// <param name="sessionID"></param>
        /// <returns></returns>
        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/GetDisabledPrintRoleNameMsgFlag", ReplyAction = "http://tempuri.org/PrinterServiceAction/GetDisabledPrintRoleNameMsgFlagResponse")]
        bool GetDisabledPrintRoleNameMsgFlag(List<string> printerIDList, string sessionID);

        /// <summary>
        /// 重新得到某台打印机的属性列表
        /// </summary>
        /// <param name="id"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/GetPrinterProperty", ReplyAction = "http://tempuri.org/PrinterServiceAction/GetPrinterPropertyResponse")]
        string GetPrinterProperty(string id, string key, string sessionID);

        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/GetPrinterProperties", ReplyAction = "http://tempuri.org/PrinterServiceAction/GetPrinterPropertiesResponse")]
        Dictionary<string, string> GetPrinterProperties(string id, string sessionID);

        /// <summary>
        /// 获取PJL信息
        /// </summary>
        /// <param name="id"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/GetPrinterInfoFromPJL", ReplyAction = "http://tempuri.org/PrinterServiceAction/GetPrinterInfoFromPJLResponse")]
        Dictionary<string, string> GetPrinterInfoFromPJL(string id, List<string> type, string sessionID);

        [ServiceKnownType(typeof(Ralmevex.Valronia.Biz.Printer.Printer))]
        [ServiceKnownType(typeof(Observable))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterGroupMap))]
        [ServiceKnownType(typeof(PrinterGroupMap[]))]
        [ServiceKnownType(typeof(PrinterType))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterPropertyInfo[]))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceKnownType(typeof(PrinterPoint))]
        [ServiceKnownType(typeof(Dictionary<object, PrinterPoint>))]
        [ServiceKnownType(typeof(Dictionary<string, string>))]
        [ServiceKnownType(typeof(Dictionary<string, PrinterPropertyInfo>))]
        [ServiceKnownType(typeof(Dictionary<int, Dictionary<int, int>>))]
        [ServiceKnownType(typeof(Dictionary<int, int>))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(string[]))]
        [ServiceKnownType(typeof(object[]))]
        [OperationContract(Action = "http://tempuri.org/PrinterServiceAction/GetAllUnGroupedPrinter", ReplyAction = "http://tempuri.org/PrinterServiceAction/GetAllUnGroupedPrinterResponse")]
        List<IPrinter> GetAllUnGroupedPrinter(int? groupid, string sessionID);
    }
}
