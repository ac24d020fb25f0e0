using System.ServiceModel;
using System.Collections.Generic;

using Ralmevex.Valronia.Biz.Models;


[System.ServiceModel.ServiceContractAttribute(ConfigurationName="SchedulerServiceAction")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
public interface SchedulerServiceAction {
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/AddScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/AddSchedulerResponse")]
    void AddScheduler(Ralmevex.Valronia.Biz.Models.SchedulerObject obj, Dictionary<string, string> dic,string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/AddSchedulerL", ReplyAction="http://tempuri.org/SchedulerServiceAction/AddSchedulerLResponse")]
    void AddSchedulerL(Ralmevex.Valronia.Biz.Models.SchedulerObject obj, Dictionary<string, List<string>> dic, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/UpdateScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/UpdateSchedulerResponse")]
    void UpdateScheduler(Ralmevex.Valronia.Biz.Models.SchedulerObject obj, Dictionary<string, string> dic, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/UpdateSchedulerL", ReplyAction="http://tempuri.org/SchedulerServiceAction/UpdateSchedulerLResponse")]
    void UpdateSchedulerL(Ralmevex.Valronia.Biz.Models.SchedulerObject obj, Dictionary<string, List<string>> dic, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/SchedulerServiceAction/AddPageCountMailScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/AddPageCountMailSchedulerResponse")]
    void AddPageCountMailScheduler(Ralmevex.Valronia.Biz.Models.SchedulerObject obj, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/SchedulerServiceAction/UpdatePageCountMailScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/UpdatePageCountMailSchedulerResponse")]
    void UpdatePageCountMailScheduler(Ralmevex.Valronia.Biz.Models.SchedulerObject obj, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/AddReportLogScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/AddReportLogSchedulerResponse")]
    void AddReportLogScheduler(Ralmevex.Valronia.Biz.Models.SchedulerObject obj, Dictionary<string, List<string>> dic, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/UpdateReportLogScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/UpdateReportLogSchedulerResponse")]
    void UpdateReportLogScheduler(Ralmevex.Valronia.Biz.Models.SchedulerObject obj, Dictionary<string, List<string>> dic, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/AddPrinterLogonScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/AddPrinterLogonSchedulerResponse")]
    void AddPrinterLogonScheduler(Ralmevex.Valronia.Biz.Models.SchedulerObject obj,string searchType, Dictionary<string, string> dic, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/SchedulerServiceAction/UpdatePrinterLogonScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/UpdatePrinterLogonSchedulerResponse")]
    void UpdatePrinterLogonScheduler(Ralmevex.Valronia.Biz.Models.SchedulerObject obj,string searchType, Dictionary<string, string> dic, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/UpdateDelLogScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/UpdateDelLogSchedulerResponse")]
    void UpdateDelLogScheduler(Ralmevex.Valronia.Biz.Models.DeleteLogModel model, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/UpdateColIntervalScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/UpdateColIntervalSchedulerResponse")]
    void UpdateColIntervalScheduler(Ralmevex.Valronia.Biz.Models.CollectionIntervalModel model, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/DeleteScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/DeleteSchedulerResponse")]
    void DeleteScheduler(string actionName, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/GetScheduerList", ReplyAction="http://tempuri.org/SchedulerServiceAction/GetScheduerListResponse")]
    string GetScheduerList(string schedulerType, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/GetDelLogScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/GetDelLogSchedulerResponse")]
    Dictionary<string, string> GetDelLogScheduler(string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/GetColIntervalScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/GetColIntervalSchedulerResponse")]
    Dictionary<string, string> GetColIntervalScheduler(string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/GetScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/GetSchedulerResponse")]
    Ralmevex.Valronia.Biz.Models.SchedulerObject GetScheduler(string schedulerName, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/UpdateCutOffDayScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/UpdateCutOffDaySchedulerResponse")]
    void UpdateCutOffDayScheduler(Ralmevex.Valronia.Biz.Models.CutOffDayModel model, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/GetCutOffDayScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/GetCutOffDaySchedulerResponse")]
    Dictionary<string, string> GetCutOffDayScheduler(string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/AddPrinterInfomationScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/AddPrinterInfomationSchedulerResponse")]
    string AddPrinterInfomationScheduler(Ralmevex.Valronia.Biz.Models.InfomationAddModel model, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/UpdatePrinterInfomationScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/UpdatePrinterInfomationSchedulerResponse")]
    void UpdatePrinterInfomationScheduler(Ralmevex.Valronia.Biz.Models.InfomationAddModel model, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/SaveGaiaInfomationScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/SaveGaiaInfomationSchedulerResponse")]
    void SaveGaiaInfomationScheduler(Ralmevex.Valronia.Biz.Models.InfomationAddModel model, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/GetPrinterInfomationScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/GetPrinterInfomationSchedulerResponse")]
    Ralmevex.Valronia.Biz.Models.InfomationAddModel GetPrinterInfomationScheduler(string actionName, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/DeletePrinterInfomationScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/DeletePrinterInfomationSchedulerResponse")]
    void DeletePrinterInfomationScheduler(string actionName, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/GetPrinterEventList", ReplyAction="http://tempuri.org/SchedulerServiceAction/GetPrinterEventListResponse")]
    string GetPrinterEventList(string statusType, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/AddReportPrinterJobLogScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/AddReportPrinterJobLogSchedulerResponse")]
    void AddReportPrinterJobLogScheduler(Ralmevex.Valronia.Biz.Models.SchedulerObject obj, Dictionary<string, List<string>> dic, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/UpdateReportPrinterJobLogScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/UpdateReportPrinterJobLogSchedulerResponse")]
    void UpdateReportPrinterJobLogScheduler(Ralmevex.Valronia.Biz.Models.SchedulerObject obj, Dictionary<string, List<string>> dic, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/AddJobLogScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/AddJobLogSchedulerResponse")]
    void AddJobLogScheduler(Ralmevex.Valronia.Biz.Models.SchedulerObject obj, List<string> addTimeList, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/AddRestrictionScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/AddRestrictionSchedulerResponse")]
    void AddRestrictionScheduler(Ralmevex.Valronia.Biz.Models.SchedulerObject obj, List<string> addTimeList, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/GetJobLogScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/GetJobLogSchedulerResponse")]
    List<string> GetJobLogScheduler(string actionType, string PrinterID, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/GetRestrictionScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/GetRestrictionSchedulerResponse")]
    List<string> GetRestrictionScheduler(string actionType, string PrinterID, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action= "http://tempuri.org/SchedulerServiceAction/DeleteJobLogScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/DeleteJobLogSchedulerResponse")]
    void DeleteJobLogScheduler(List<string> deleteTimeList, string PrinterID, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/DeleteRestrictionScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/DeleteRestrictionSchedulerResponse")]
    void DeleteRestrictionScheduler(List<string> deleteTimeList, string PrinterID, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/SchedulerServiceAction/UpdataJobLogScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/UpdataJobLogSchedulerResponse")]
    void UpdataJobLogScheduler(Ralmevex.Valronia.Biz.Models.SchedulerObject obj,bool isAlive, List<string> timeList, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/AddUserSendMailScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/AddUserSendMailSchedulerResponse")]
    void AddUserSendMailScheduler(Ralmevex.Valronia.Biz.Models.SchedulerObject obj, Dictionary<string, string> dic, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/DeleteUserSendMailScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/DeleteUserSendMailSchedulerResponse")]
    void DeleteUserSendMailScheduler(string actionName, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/AddJobLogAggScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/AddJobLogAggSchedulerResponse")]
    void AddJobLogAggScheduler(Ralmevex.Valronia.Biz.Models.SchedulerObject obj, Dictionary<string, List<string>> dic, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/UpdateJobLogAggScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/UpdateJobLogAggSchedulerResponse")]
    void UpdateJobLogAggScheduler(Ralmevex.Valronia.Biz.Models.SchedulerObject obj, Dictionary<string, List<string>> dic, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/AddResetUserUsageExpireScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/AddResetUserUsageExpireSchedulerResponse")]
    void AddResetUserUsageExpireScheduler(Ralmevex.Valronia.Biz.Models.SchedulerObject obj, Dictionary<string, string> dic, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/DeleteResetUserUsageExpireScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/DeleteResetUserUsageExpireSchedulerResponse")]
    void DeleteResetUserUsageExpireScheduler(string userTypeId, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/SchedulerServiceAction/AddMailAlertUserScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/AddMailAlertUserSchedulerResponse")]
    void AddMailAlertUserScheduler(Ralmevex.Valronia.Biz.Models.SchedulerObject obj, Dictionary<string, string> dic, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/DeleteMailAlertUserScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/DeleteMailAlertUserSchedulerResponse")]
    void DeleteMailAlertUserScheduler(string userTypeId, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/SchedulerServiceAction/DeleteSchedulerByActionType", ReplyAction="http://tempuri.org/SchedulerServiceAction/DeleteSchedulerByActionTypeResponse")]
    void DeleteSchedulerByActionType(string actionType,string printerID, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/DeleteSysErrorEvent", ReplyAction="http://tempuri.org/SchedulerServiceAction/DeleteSysErrorEventResponse")]
    void DeleteSysErrorEvent(string actionName, string sessionId);
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SchedulerServiceAction/GetGaiaInfomationScheduler", ReplyAction="http://tempuri.org/SchedulerServiceAction/GetGaiaInfomationSchedulerResponse")]
    Ralmevex.Valronia.Biz.Models.InfomationAddModel GetGaiaInfomationScheduler(string actionName, string sessionId);

}
