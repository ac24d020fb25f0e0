using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Service;
using Ralmevex.Valronia.Biz.DatabaseAccess;
using Ralmevex.Valronia.Biz.Log;
using Ralmevex.Valronia.Biz.Printer;
using Ralmevex.Valronia.Biz.Service.Action;
using Ralmevex.Valronia.Biz.Service.ServiceLog;
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Data.Sql;
using System.Data.SqlClient;
using Ralmevex.Valronia.Biz.Collect;
using Ralmevex.Valronia.Biz.Service.Action.PrinterAction;

namespace Ralmevex.Valronia.Biz.Service
{
    [ServiceContract(ConfigurationName = "PrinterServiceAction")]
    [ServiceBehavior(IncludeExceptionDetailInFaults = false)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    public class PrinterServiceAction : BizAction
    {
        #region Discovery
        /// <summary>
        /// Discovery printer
        /// </summary>
        /// <param name="broadCastIP"></param>
        /// <returns></returns>
        [OperationContract(Name = "Discovery1")]
        [ServiceKnownType(typeof(Printer.Printer))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceLog.DoLog]
        public List<IPrinter> Discovery(string broadCastIP, string sessionID)
        {
            PrinterDiscoveryAction action = new PrinterDiscoveryAction(broadCastIP);
            action.Run();
            return action.GetResult<List<IPrinter>>();
        }

        /// <summary>
        /// Discovery printer
        /// </summary>
        /// <param name="fromIP"></param>
        /// <param name="toIp"></param>
        /// <returns></returns>
        [OperationContract(Name = "Discovery2")]
        [ServiceKnownType(typeof(Printer.Printer))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceLog.DoLog]
        public List<IPrinter> Discovery(string fromIP, string toIp, string sessionID)
        {
            PrinterDiscoveryAction action = new PrinterDiscoveryAction(fromIP, toIp);
            action.Run();
            return action.GetResult<List<IPrinter>>();
        }

        #endregion

        #region PrinterGroup

        [OperationContract]
        [ServiceKnownType(typeof(Printer.Printer))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceLog.DoLog]
        public IPrinterGroup AddPrinterGroup(string groupName, Dictionary<string, string> propertys, string sessionID)
        {
            AddPrinterGroupAction action = new AddPrinterGroupAction(
                    groupName,
                    propertys
                );

            action.Run();

            return action.GetResult<IPrinterGroup>();
        }

        /// <summary>
        /// 添加下级到打印机组
        /// </summary>
        /// <param name="parentGroup">父打印机组</param>
        /// <param name="parentChild">下级打印机组</param>
        /// <returns>父打印机组</returns>
        [OperationContract]
        [ServiceKnownType(typeof(Printer.Printer))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceLog.DoLog]
        public IPrinterGroup AddSubPrinterGroupToPrinterGroup(int parentGroup, int parentChild, string sessionID)
        {
            AddSubPrinterGroupToPrinterGroupAction action = new AddSubPrinterGroupToPrinterGroupAction(
                parentGroup,
                parentChild
            );
            action.Run();
            return action.GetResult<IPrinterGroup>();
        }

        /// <summary>
        /// 添加打印机到打印机组
        /// </summary>
        /// <param name="gGroup">打印机组ID</param>
        /// <param name="printers">打印机清单ID</param>
        /// <returns></returns>
        [OperationContract]
        [ServiceKnownType(typeof(Printer.Printer))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceLog.DoLog]
        public IPrinterGroup AddPrinterToPrinterGroup(int gGroup, List<int> printers, string sessionID)
        {
            AddPrinterToPrinterGroupAction action = new AddPrinterToPrinterGroupAction(
                    gGroup,
                    printers
                );
            action.Run();
            return action.GetResult<IPrinterGroup>();
        }

        /// <summary>
        /// 编辑打印机组
        /// </summary>
        /// <param name="groupId">打印机组</param>
        /// <returns>打印机组</returns>
        [OperationContract]
        [ServiceKnownType(typeof(Printer.Printer))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceLog.DoLog]
        public IPrinterGroup EditPrinterGroup(int groupId, Dictionary<string, string> properties, string sessionID)
        {
            EditPrinterGroupAction action = new EditPrinterGroupAction(
                    groupId,
                    properties
                );
            action.Run();
            return action.GetResult<IPrinterGroup>();
        }

        /// <summary>
        /// 删除打印机组
        /// </summary>
        /// <param name="groupID"></param>
        [OperationContract]
        [ServiceKnownType(typeof(Printer.Printer))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceLog.DoLog]
        public void DeletePrinterGroup(int groupID, string sessionID)
        {
            DeletePrinterGroupAction action = new DeletePrinterGroupAction(
                    groupID
                );
            action.Run();
            return;
        }

        /// <summary>
        /// 从打印机组之中删除打印机
        /// </summary>
        /// <param name="groupID">打印机组ID</param>
        /// <param name="printerID">打印机ID</param>
        [OperationContract]
        [ServiceKnownType(typeof(Printer.Printer))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceLog.DoLog]
        public void DeletePrinterFromGroup(int groupID, int printerID, string sessionID)
        {
            DeletePrinterFromGroupAction action = new DeletePrinterFromGroupAction(
                    groupID,
                    printerID
                );
            action.Run();
            return;
        }

        /// <summary>
        /// Refresh printer group
        /// </summary>
        /// <param name="gGroup"></param>
        /// <returns></returns>
        [OperationContract]
        [ServiceKnownType(typeof(Printer.Printer))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceLog.DoLog]
        public IPrinterGroup PrinterGroupRefresh(IPrinterGroup gGroup, string sessionID)
        {
            PrinterGroupRefreshAction action = new PrinterGroupRefreshAction(gGroup);
            action.Run();
            return action.GetResult<IPrinterGroup>();
        }
        #endregion

        #region Printer
        /// <summary>
        /// 刷新打印机
        /// </summary>
        /// <param name="printer">打印机ID</param>
        /// <returns></returns>
        [OperationContract]
        [ServiceKnownType(typeof(Printer.Printer))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceLog.DoLog]
        public IPrinter PrinterRefresh(int printer, string sessionID)
        {
            PrinterRefreshAction action = new PrinterRefreshAction(printer);
            action.Run();
            return action.GetResult<IPrinter>();
        }

        /// <summary>
        /// 获取打印机
        /// </summary>
        /// <param name="printerId">打印机指定的打印机ID</param>
        /// <returns></returns>
        [OperationContract]
        [ServiceKnownType(typeof(Printer.Printer))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceLog.DoLog]
        public IPrinter GetPrinterByID(int printerId, string sessionID)
        {
            GetPrinterAction action = new GetPrinterAction(printerId);
            action.Run();
            return action.GetResult<IPrinter>();
        }

        /// <summary>
        /// 获得打印机组
        /// </summary>
        /// <param name="printerGroupId"></param>
        /// <returns></returns>
        [OperationContract]
        [ServiceKnownType(typeof(Printer.Printer))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceLog.DoLog]
        public IPrinterGroup GetPrinterGroupByID(int printerGroupId, string sessionID)
        {
            GetPrinterGroupAction action = new GetPrinterGroupAction(printerGroupId);
            action.Run();
            return action.GetResult<IPrinterGroup>();
        }
        #endregion

        #region get printer by id
        /// <summary>
        /// 获得全部的打印机
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [ServiceKnownType(typeof(Printer.Printer))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceLog.DoLog]
        public IPrinterGroup GetAllPrinter(string sessionID)
        {
            GetPrinterAction action = new GetPrinterAction();
            action.Run();
            return action.GetResult<IPrinterGroup>();
        }

        /// <summary>
        /// 获得全部所有权限的打印机
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [ServiceKnownType(typeof(Printer.Printer))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceLog.DoLog]
        public IPrinterGroup GetAllFxPrinter(string sessionID)
        {
            GetFxPrinterAction action = new GetFxPrinterAction();
            action.Run();
            return action.GetResult<IPrinterGroup>();
        }

        /// <summary>
        /// 获得未分组的打印机清单
        /// </summary>
        /// <returns>未分组的打印机清单</returns>
        [OperationContract]
        [ServiceKnownType(typeof(Printer.Printer))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceLog.DoLog]
        public List<IPrinter> GetAllUnGroupedPrinter(int? groupid, string sessionID)
        {
            GetAllUngroupedPrinterAction action = new GetAllUngroupedPrinterAction(groupid, sessionID);
            action.Run();
            return action.GetResult<List<IPrinter>>();
        }

        /// <summary>
        /// 获得全部的打印机组
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [ServiceKnownType(typeof(Printer.Printer))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceLog.DoLog]
        public List<IPrinterGroup> GetAllPrinterGroup(string sessionID)
        {
            GetPrinterGroupAction action = new GetPrinterGroupAction();
            action.Run();
            return action.GetResult<List<IPrinterGroup>>();
        }

        /// <summary>
        /// 根据Printer获得PrinterGroup
        /// </summary>
        /// <param name="printerId">打印机</param>
        /// <returns>Printer GroupList</returns>
        [OperationContract]
        [ServiceKnownType(typeof(Printer.Printer))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceLog.DoLog]
        public List<IPrinterGroup> GetPrinterGroupByPrinter(int printerId, string sessionID)
        {
            GetPrinterGroupByPrinterAction action = new GetPrinterGroupByPrinterAction(printerId);
            action.Run();
            return action.GetResult<List<IPrinterGroup>>();
        }
        #endregion

        #region Printer Group Map

        /// <summary>
        /// 获得打印机组设置
        /// </summary>
        /// <returns></returns>
        [OperationContract(Name = "GetPrinterGroupMap1")]
        [ServiceKnownType(typeof(Printer.Printer))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceLog.DoLog]
        public List<PrinterGroupMap> GetPrinterGroupMap(string sessionID)
        {
            GetPrinterGroupMapAction action = new GetPrinterGroupMapAction();
            action.Run();
            return action.GetResult<List<PrinterGroupMap>>();
        }

        /// <summary>
        /// 获得打印机组设置
        /// </summary>
        /// <param name="mapId">打印机组设置ID</param>
        /// <returns></returns>
        [OperationContract(Name = "GetPrinterGroupMap2")]
        [ServiceKnownType(typeof(Printer.Printer))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceLog.DoLog]
        public PrinterGroupMap GetPrinterGroupMap(int mapId, string sessionID)
        {
            GetPrinterGroupMapAction action = new GetPrinterGroupMapAction(mapId);
            action.Run();
            return action.GetResult<PrinterGroupMap>();
        }

        /// <summary>
        /// 创建打印机组设置
        /// </summary>
        /// <param name="mapName">打印机组设置名称</param>
        /// <returns>打印机组设置（生成后）</returns>
        [OperationContract]
        [ServiceKnownType(typeof(Printer.Printer))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceLog.DoLog]
        public PrinterGroupMap CreatePrinterGroupMap(string mapName, string sessionID)
        {
            CreatePrinterGroupMapAction action = new CreatePrinterGroupMapAction(mapName);
            action.Run();
            return action.GetResult<PrinterGroupMap>();
        }

        /// <summary>
        /// 删除打印机组层次结构
        /// </summary>
        /// <param name="mapId">层次结构的id</param>
        /// <param name="sessionID"></param>
        [OperationContract]
        [ServiceLog.DoLog]
        public void DeletePrinterGroupMap(int mapId, string sessionID)
        {
            DeletePrinterGroupMapAction action = new DeletePrinterGroupMapAction(mapId);
            action.Run();
        }

        /// <summary>
        /// 添加打印机到打印机组设置
        /// </summary>
        /// <param name="mapId"></param>
        /// <param name="dicData">打印机组设置和全局ID清单</param>
        /// <returns></returns>
        [OperationContract]
        [ServiceKnownType(typeof(Printer.Printer))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceLog.DoLog]
        public PrinterGroupMap AddPrinterToMap(int mapId, Dictionary<int, Dictionary<int, int>> dicData, string sessionID)
        {
            CreatePrinterGroupMapDetailAction action = new CreatePrinterGroupMapDetailAction(mapId, dicData);
            action.Run();
            return action.GetResult<PrinterGroupMap>();
        }

        #endregion

        #region delete printer

        /// <summary>
        /// 删除打印机
        /// </summary>
        /// <param name="printerId">printerId</param>
        [OperationContract]
        [ServiceKnownType(typeof(Printer.Printer))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceLog.DoLog]
        public void DeletePrinter(int printerId, string sessionID)
        {
            DeletePrinterAction action = new DeletePrinterAction(printerId);
            action.Run();
            return;
        }

        /// <summary>
        /// 删除打印机
        /// </summary>
        /// <param name="printerIdList">打印机ID列表</param>
        [OperationContract]
        [ServiceKnownType(typeof(Printer.Printer))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceLog.DoLog]
        public void DeletePrinterList(List<string> printerIdList, string sessionID)
        {
            DeletePrinterListAction action = new DeletePrinterListAction(printerIdList);
            action.Run();
            return;
        }

        #endregion

        #region Printer Action


        /// <summary>
        /// 删除打印机并将删除日志记录到日志表中
        /// </summary>
        /// <param name="printerList">打印机ID列表</param>
        [OperationContract]
        [ServiceKnownType(typeof(Printer.Printer))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceLog.DoLog]
        public string DeletePrinterAndLog(List<string> printerList, string userFlag, string printerFlag, string sessionID)
        {
            DeletePrinterAndLogAction action = new DeletePrinterAndLogAction(printerList, userFlag, printerFlag);
            action.Run();
            return action.GetResult<string>();
        }

        #endregion

        #region PrinterProperty

        /// <summary>
        /// 设置打印机属性
        /// </summary>
        /// <param name="printerId"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        [OperationContract]
        [ServiceKnownType(typeof(Printer.Printer))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceLog.DoLog]
        public IPrinter SetPrinterProperty(int printerId, string key, string value, string sessionID)
        {
            SetPrinterPropertyAction action = new SetPrinterPropertyAction(printerId, key, value);
            action.Run();
            return action.GetResult<IPrinter>();
        }

        /// <summary>
        /// 设置打印机详细
        /// </summary>
        /// <param name="printerId"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [ServiceKnownType(typeof(Printer.Printer))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceLog.DoLog]
        public IPrinter SetPrinterDictionary(int printerId, Dictionary<string, string> data, string sessionID)
        {
            SetPrinterDictionaryAction action = new SetPrinterDictionaryAction(printerId, data);
            action.Run();
            return action.GetResult<IPrinter>();
        }

        /// <summary>
        /// 设置打印机详细
        /// </summary>
        /// <param name="printerId"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [ServiceKnownType(typeof(Printer.Printer))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceLog.DoLog]
        public bool TrySetPrinterDictionary(int printerId, Dictionary<string, string> data, string sessionID)
        {
            TrySetPrinterDictionaryAction action = new TrySetPrinterDictionaryAction(printerId, data);
            action.Run();
            return action.GetResult<bool>();
        }

        #endregion

        #region Ajax  

        /// <summary>
        /// AJAX Get  Printer 
        /// </summary>
        /// <param name="viewCode"></param>
        /// <param name="sessionId"></param>
        /// <returns></returns>
        [OperationContract]
        [ServiceKnownType(typeof(Printer.Printer))]
        [ServiceKnownType(typeof(PrinterPropertyInfo))]
        [ServiceKnownType(typeof(PrinterGroup))]
        [ServiceKnownType(typeof(PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(PrinterProperty))]
        [ServiceLog.DoLog]
        public string AjaxGetPrinter(string viewCode, string sessionId)
        {
            AjaxGetPrinterAction action = new AjaxGetPrinterAction(viewCode, sessionId);
            action.Run();
            return action.GetResult<string>();
        }

        /// <summary>
        /// 打印机Setting
        /// </summary>
        /// <param name="printerID">打印机ID</param>
        /// <param name="key">Key</param>
        /// <param name="value">值</param>
        /// <param name="sessionID"></param>
        /// <returns>返回值</returns>
        [OperationContract(Name = "SetPrinterSetting")]
        [ServiceLog.DoLog]
        public string SetPrinterSetting(int printerID, string key, string value, string sessionID)
        {
            SetPrinterSettingAction action = new SetPrinterSettingAction(
                    printerID,
                    key,
                    value,
                    sessionID
                );
            action.Run();
            return action.GetResult<string>();
        }

        /// <summary>
        /// 获得打印机Setting
        /// </summary>
        /// <param name="printerID">打印机ID</param>
        /// <param name="key">Key</param>
        /// <param name="value"></param>
        /// <param name="sessionID"></param>
        /// <returns>返回值</returns>
        [OperationContract(Name = "GetPrinterSetting")]
        [ServiceLog.DoLog]
        public string GetPrinterSetting(int printerID, string key, string value, string sessionID)
        {
            GetPrinterSettingAction action = new GetPrinterSettingAction(
                    printerID,
                    key,
                    sessionID
                );
            action.Run();
            return action.GetResult<string>();
        }

        /// <summary>
        /// 打印机重启动
        /// </summary>
        /// <param name="printerId">重起动的打印机ID</param>
        /// <param name="sessionID"></param>
        /// <returns></returns>
        [OperationContract(Name = "RebootPrinter")]
        [ServiceLog.DoLog]
        public string RebootPrinter(string printerId, string sessionID)
        {
            RebootPrinterAction action = new RebootPrinterAction(printerId);
            action.Run();
            return action.GetResult<string>();
        }

        /// <summary>
        /// 获得打印机的删除标志
        /// </summary>
        /// <param name="printerList">打印机ID列表</param>
        /// <param name="joblogFlag">作业日志删除标志</param>
        /// <param name="sessionID"></param>
        /// <returns>返回结果</returns>
        [OperationContract(Name = "GetPrinterDeleteFlag")]
        [ServiceLog.DoLog]
        public bool GetPrinterDeleteFlag(List<string> printerList, bool joblogFlag, string sessionID)
        {
            GetPrinterDeleteFlagAction action = new GetPrinterDeleteFlagAction(
                    printerList,
                    joblogFlag
                );
            action.Run();
            return action.GetResult<bool>();
        }

        /// <summary>
        /// Get Printer Property
        /// </summary>
        /// <param name="id"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        [OperationContract(Name = "GetPrinterProperty")]
        [ServiceLog.DoLog]
        public string GetPrinterProperty(string id, string key, string sessionID)
        {
            GetPrinterPropertyAction action = new GetPrinterPropertyAction(id, key);
            action.Run();
            return action.GetResult<string>();
        }

        /// <summary>
        /// GetPrinterProperties
        /// </summary>
        /// <param name="id"></param>
        /// <param name="sessionID"></param>
        /// <returns></returns>
        [OperationContract(Name = "GetPrinterProperties")]
        [ServiceLog.DoLog]
        public Dictionary<string, string> GetPrinterProperties(string id, string sessionID)
        {
            GetPrinterPropertiesAction action = new GetPrinterPropertiesAction(id);
            action.Run();
            return action.GetResult<Dictionary<string, string>>();
        }

        /// <summary>
        /// 获得被影响的打印机的提示框是否显示
        /// </summary>
        /// <param name="printerIDList">打印机ID列表</param>
        /// <returns></returns>
        [OperationContract(Name = "GetDisabledPrintRoleNameMsgFlag")]
        [ServiceLog.DoLog]
        public bool GetDisabledPrintRoleNameMsgFlag(List<string> printerIDList)
        {
            GetDisabledPrintRoleNameMsgFlagAction action = new GetDisabledPrintRoleNameMsgFlagAction(printerIDList);
            action.Run();
            return action.GetResult<bool>();
        }

        /// <summary>
        /// 获得打印机PJL信息
        /// </summary>
        /// <param name="id">设备ID</param>
        /// <param name="type">参照tb_pjl_command表的pjl_kind（格式：Mt1~Mt5）</param>
        /// <param name="sessionID"></param>
        /// <returns></returns>
        [OperationContract(Name = "GetPrinterInfoFromPJL")]
        [ServiceLog.DoLog]
        public Dictionary<string, string> GetPrinterInfoFromPJL(string id, List<string> type, string sessionID)
        {
            GetPrinterInfoFromPJLAction action = new GetPrinterInfoFromPJLAction(id, type);
            action.Run();
            return action.GetResult<Dictionary<string, string>>();
        }
        #endregion
    }
}
