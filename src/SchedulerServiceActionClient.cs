using System;


[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
public class SchedulerServiceActionClient : System.ServiceModel.ClientBase<SchedulerServiceAction>, SchedulerServiceAction {
    
    public SchedulerServiceActionClient() {
    }
    
    public SchedulerServiceActionClient(string endpointConfigurationName) : 
            base(endpointConfigurationName) {
    }
    
    public SchedulerServiceActionClient(string endpointConfigurationName, string remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public SchedulerServiceActionClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public SchedulerServiceActionClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress) {
    }
    
    public void AddScheduler(Ralmevex.Valronia.Biz.Models.SchedulerObject obj, System.Collections.Generic.Dictionary<string, string> dic, string sessionId) {
        base.Channel.AddScheduler(obj, dic, sessionId);
    }
    
    public void AddSchedulerL(Ralmevex.Valronia.Biz.Models.SchedulerObject obj, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> dic, string sessionId) {
        base.Channel.AddSchedulerL(obj, dic, sessionId);
    }
    
    public void UpdateScheduler(Ralmevex.Valronia.Biz.Models.SchedulerObject obj, System.Collections.Generic.Dictionary<string, string> dic, string sessionId) {
        base.Channel.UpdateScheduler(obj, dic, sessionId);
    }
    
    public void UpdateSchedulerL(Ralmevex.Valronia.Biz.Models.SchedulerObject obj, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> dic, string sessionId) {
        base.Channel.UpdateSchedulerL(obj, dic, sessionId);
    }
    
    public void AddPageCountMailScheduler(Ralmevex.Valronia.Biz.Models.SchedulerObject obj, string sessionId) {
        base.Channel.AddPageCountMailScheduler(obj, sessionId);
    }
    
    public void UpdatePageCountMailScheduler(Ralmevex.Valronia.Biz.Models.SchedulerObject obj, string sessionId) {
        base.Channel.UpdatePageCountMailScheduler(obj, sessionId);
    }
    
    public void AddReportLogScheduler(Ralmevex.Valronia.Biz.Models.SchedulerObject obj, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> dic, string sessionId) {
        base.Channel.AddReportLogScheduler(obj, dic, sessionId);
    }
    
    public void UpdateReportLogScheduler(Ralmevex.Valronia.Biz.Models.SchedulerObject obj, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> dic, string sessionId) {
        base.Channel.UpdateReportLogScheduler(obj, dic, sessionId);
    }
    
    public void AddPrinterLogonScheduler(Ralmevex.Valronia.Biz.Models.SchedulerObject obj, string searchType, System.Collections.Generic.Dictionary<string, string> dic, string sessionId) {
        base.Channel.AddPrinterLogonScheduler(obj, searchType, dic, sessionId);
    }
    
    public void UpdatePrinterLogonScheduler(Ralmevex.Valronia.Biz.Models.SchedulerObject obj, string searchType, System.Collections.Generic.Dictionary<string, string> dic, string sessionId) {
        base.Channel.UpdatePrinterLogonScheduler(obj, searchType, dic, sessionId);
    }
    
    public void UpdateDelLogScheduler(Ralmevex.Valronia.Biz.Models.DeleteLogModel model, string sessionId) {
        base.Channel.UpdateDelLogScheduler(model, sessionId);
    }
    
    public void UpdateColIntervalScheduler(Ralmevex.Valronia.Biz.Models.CollectionIntervalModel model, string sessionId) {
        base.Channel.UpdateColIntervalScheduler(model, sessionId);
    }
    
    public void DeleteScheduler(string actionName, string sessionId) {
        base.Channel.DeleteScheduler(actionName, sessionId);
    }
    
    public string GetScheduerList(string schedulerType, string sessionId) {
        return base.Channel.GetScheduerList(schedulerType, sessionId);
    }
    
    public System.Collections.Generic.Dictionary<string, string> GetDelLogScheduler(string sessionId) {
        return base.Channel.GetDelLogScheduler(sessionId);
    }
    
    public System.Collections.Generic.Dictionary<string, string> GetColIntervalScheduler(string sessionId) {
        return base.Channel.GetColIntervalScheduler(sessionId);
    }
    
    public Ralmevex.Valronia.Biz.Models.SchedulerObject GetScheduler(string schedulerName, string sessionId) {
        return base.Channel.GetScheduler(schedulerName, sessionId);
    }
    
    public void UpdateCutOffDayScheduler(Ralmevex.Valronia.Biz.Models.CutOffDayModel model, string sessionId) {
        base.Channel.UpdateCutOffDayScheduler(model, sessionId);
    }
    
    public System.Collections.Generic.Dictionary<string, string> GetCutOffDayScheduler(string sessionId) {
        return base.Channel.GetCutOffDayScheduler(sessionId);
    }
    
    public string AddPrinterInfomationScheduler(Ralmevex.Valronia.Biz.Models.InfomationAddModel model, string sessionId) {
        return base.Channel.AddPrinterInfomationScheduler(model, sessionId);
    }
    
    public void UpdatePrinterInfomationScheduler(Ralmevex.Valronia.Biz.Models.InfomationAddModel model, string sessionId) {
        base.Channel.UpdatePrinterInfomationScheduler(model, sessionId);
    }
    
    public void SaveGaiaInfomationScheduler(Ralmevex.Valronia.Biz.Models.InfomationAddModel model, string sessionId) {
        base.Channel.SaveGaiaInfomationScheduler(model, sessionId);
    }
    
    public Ralmevex.Valronia.Biz.Models.InfomationAddModel GetPrinterInfomationScheduler(string actionName, string sessionId) {
        return base.Channel.GetPrinterInfomationScheduler(actionName, sessionId);
    }
    
    public void DeletePrinterInfomationScheduler(string actionName, string sessionId) {
        base.Channel.DeletePrinterInfomationScheduler(actionName, sessionId);
    }
    
    public string GetPrinterEventList(string statusType, string sessionId) {
        return base.Channel.GetPrinterEventList(statusType, sessionId);
    }
    
    public void AddReportPrinterJobLogScheduler(Ralmevex.Valronia.Biz.Models.SchedulerObject obj, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> dic, string sessionId) {
        base.Channel.AddReportPrinterJobLogScheduler(obj, dic, sessionId);
    }
    
    public void UpdateReportPrinterJobLogScheduler(Ralmevex.Valronia.Biz.Models.SchedulerObject obj, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> dic, string sessionId) {
        base.Channel.UpdateReportPrinterJobLogScheduler(obj, dic, sessionId);
    }
    
    public void AddJobLogScheduler(Ralmevex.Valronia.Biz.Models.SchedulerObject obj, System.Collections.Generic.List<string> addTimeList, string sessionId) {
        base.Channel.AddJobLogScheduler(obj, addTimeList, sessionId);
    }
    
    public void AddRestrictionScheduler(Ralmevex.Valronia.Biz.Models.SchedulerObject obj, System.Collections.Generic.List<string> addTimeList, string sessionId) {
        base.Channel.AddRestrictionScheduler(obj, addTimeList, sessionId);
    }
    
    public System.Collections.Generic.List<string> GetJobLogScheduler(string actionType, string PrinterId, string sessionId) {
        return base.Channel.GetJobLogScheduler(actionType, PrinterId, sessionId);
    }
    
    public System.Collections.Generic.List<string> GetRestrictionScheduler(string actionType, string PrinterId, string sessionId) {
        return base.Channel.GetRestrictionScheduler(actionType, PrinterId, sessionId);
    }
    
    public void UpdataJobLogScheduler(Ralmevex.Valronia.Biz.Models.SchedulerObject obj, bool isAlive, System.Collections.Generic.List<string> timeList, string sessionId) {
        base.Channel.UpdataJobLogScheduler(obj, isAlive, timeList, sessionId);
    }
    
    public void DeleteJobLogScheduler(System.Collections.Generic.List<string> deleteTimeList, string PrinterID, string sessionId) {
        base.Channel.DeleteJobLogScheduler(deleteTimeList, PrinterID, sessionId);
    }

    public void DeleteRestrictionScheduler(System.Collections.Generic.List<string> deleteTimeList, string PrinterID, string sessionId) {
        base.Channel.DeleteRestrictionScheduler(deleteTimeList, PrinterID, sessionId);
    }

    public void AddUserSendMailScheduler(Ralmevex.Valronia.Biz.Models.SchedulerObject obj, System.Collections.Generic.Dictionary<string, string> dic, string sessionId) {
        base.Channel.AddUserSendMailScheduler(obj, dic, sessionId);
    }
    
    public void DeleteUserSendMailScheduler(string actionName, string sessionId) {
        base.Channel.DeleteUserSendMailScheduler(actionName, sessionId);
    }
    
    public void AddJobLogAggScheduler(Ralmevex.Valronia.Biz.Models.SchedulerObject schedulerObject, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> condition, string sessionId) {
        base.Channel.AddJobLogAggScheduler(schedulerObject, condition, sessionId);
    }
    
    public void UpdateJobLogAggScheduler(Ralmevex.Valronia.Biz.Models.SchedulerObject schedulerObject, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> condition, string sessionId) {
        base.Channel.UpdateJobLogAggScheduler(schedulerObject, condition, sessionId);
    }

    public void AddResetUserUsageExpireScheduler(Ralmevex.Valronia.Biz.Models.SchedulerObject obj, System.Collections.Generic.Dictionary<string, string> dic, string sessionId)
    {
        base.Channel.AddResetUserUsageExpireScheduler(obj, dic, sessionId);
    }

    public void DeleteResetUserUsageExpireScheduler(string userTypeId, string sessionId)
    {
        base.Channel.DeleteResetUserUsageExpireScheduler(userTypeId, sessionId);
    }

    public void AddMailAlertUserScheduler(Ralmevex.Valronia.Biz.Models.SchedulerObject obj, System.Collections.Generic.Dictionary<string, string> dic, string sessionId)
    {
        base.Channel.AddMailAlertUserScheduler(obj, dic, sessionId);
    }

    public void DeleteMailAlertUserScheduler(string userTypeId, string sessionId)
    {
        base.Channel.DeleteMailAlertUserScheduler(userTypeId, sessionId);
    }

    public void DeleteSchedulerByActionType(String actionType, String printerID, string sessionId)
    {
        base.Channel.DeleteSchedulerByActionType(actionType, printerID, sessionId);
    }

    public void DeleteSysErrorEvent(String actionName, String sessionId)
    {
        base.Channel.DeleteSysErrorEvent(actionName, sessionId);
    }

    public Ralmevex.Valronia.Biz.Models.InfomationAddModel GetGaiaInfomationScheduler(string actionName, string sessionId) {
        return base.Channel.GetGaiaInfomationScheduler(actionName, sessionId);
    }
}
