using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Activation;
using Ralmevex.Valronia.Biz.Common.Action;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Common.Service;
using Ralmevex.Valronia.Biz.Models;
using Ralmevex.Valronia.Biz.Service.Action;
using Ralmevex.Valronia.Biz.Service.Action.ServiceAction;
using Ralmevex.Valronia.Biz.Service.ServiceLog;

namespace Ralmevex.Valronia.Biz.Service
{
    /// <summary>
    /// Scheduler service: each operation runs one scheduler action. Names and parameters follow
    /// the client contract SchedulerServiceAction.
    /// </summary>
    [GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [ServiceContract(ConfigurationName = "SchedulerServiceAction")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(IncludeExceptionDetailInFaults = false)]
    public class SchedulerServiceAction : BizAction
    {
        [OperationContract(Name = "AddScheduler")]
        [DoLog]
        public void AddScheduler(SchedulerObject obj, Dictionary<string, string> dic, string sessionId)
        {
            SchedulerRegister.Regist(new AddSchedulerAction(obj, dic, sessionId));
        }

        [OperationContract(Name = "AddSchedulerL")]
        [DoLog]
        public void AddSchedulerL(SchedulerObject obj, Dictionary<string, List<string>> dic, string sessionId)
        {
            SchedulerRegister.Regist(new AddSchedulerAction(obj, dic, sessionId));
        }

        [OperationContract(Name = "UpdateScheduler")]
        [DoLog]
        public void UpdateScheduler(SchedulerObject obj, Dictionary<string, string> dic, string sessionId)
        {
            new UpdateSchedulerAction(obj, new AddSchedulerAction(obj, dic, sessionId)).Run();
        }

        [OperationContract(Name = "UpdateSchedulerL")]
        [DoLog]
        public void UpdateSchedulerL(SchedulerObject obj, Dictionary<string, List<string>> dic, string sessionId)
        {
            new UpdateSchedulerAction(obj, new AddSchedulerAction(obj, dic, sessionId)).Run();
        }

        [OperationContract(Name = "AddPageCountMailScheduler")]
        [DoLog]
        public void AddPageCountMailScheduler(SchedulerObject obj, string sessionId)
        {
            SchedulerRegister.Regist(new PageCountMailSchedulerAction(obj, sessionId));
        }

        [OperationContract(Name = "UpdatePageCountMailScheduler")]
        [DoLog]
        public void UpdatePageCountMailScheduler(SchedulerObject obj, string sessionId)
        {
            new UpdateSchedulerAction(obj, new PageCountMailSchedulerAction(obj, sessionId)).Run();
        }

        [OperationContract(Name = "AddReportLogScheduler")]
        [DoLog]
        public void AddReportLogScheduler(SchedulerObject obj, Dictionary<string, List<string>> dic, string sessionId)
        {
            SchedulerRegister.Regist(new ReportLogSchedulerAction(obj, dic, sessionId));
        }

        [OperationContract(Name = "UpdateReportLogScheduler")]
        [DoLog]
        public void UpdateReportLogScheduler(SchedulerObject obj, Dictionary<string, List<string>> dic, string sessionId)
        {
            new UpdateSchedulerAction(obj, new ReportLogSchedulerAction(obj, dic, sessionId)).Run();
        }

        [OperationContract(Name = "AddPrinterLogonScheduler")]
        [DoLog]
        public void AddPrinterLogonScheduler(SchedulerObject obj, string searchType, Dictionary<string, string> dic, string sessionId)
        {
            SchedulerRegister.Regist(new PrinterLogonSchedulerAction(obj, searchType, dic, sessionId));
        }

        [OperationContract(Name = "UpdatePrinterLogonScheduler")]
        [DoLog]
        public void UpdatePrinterLogonScheduler(SchedulerObject obj, string searchType, Dictionary<string, string> dic, string sessionId)
        {
            new UpdateSchedulerAction(obj, new PrinterLogonSchedulerAction(obj, searchType, dic, sessionId)).Run();
        }

        /// <summary>
        /// "add" registers the delete-log schedule, anything else updates the existing one.
        /// </summary>
        [OperationContract(Name = "UpdateDelLogScheduler")]
        [DoLog]
        public void UpdateDelLogScheduler(DeleteLogModel model, string sessionId)
        {
            if ("add".Equals(model.Execute))
            {
                SchedulerRegister.Regist(new AddDelLogSchedulerAction(model));
            }
            else
            {
                new UpdateDelLogSchedulerAction(model).Run();
            }
        }

        /// <summary>
        /// Registers ("add") or updates each collection schedule of the model.
        /// </summary>
        [OperationContract(Name = "UpdateColIntervalScheduler")]
        [DoLog]
        public void UpdateColIntervalScheduler(CollectionIntervalModel model, string sessionId)
        {
            if ("add".Equals(model.DeviceInfoExecute))
                SchedulerRegister.Regist(new AddDeviceInfoSchedulerAction(model));
            else
                new UpdateDeviceInfoSchedulerAction(model).Run();

            if ("add".Equals(model.PrinterStatusExecute))
                SchedulerRegister.Regist(new AddPrinterStatusSchedulerAction(model));
            else
                new UpdatePrinterStatusSchedulerAction(model).Run();

            if ("add".Equals(model.PrintJobExecute))
                SchedulerRegister.Regist(new AddPrintJobSchedulerAction(model));
            else
                new UpdatePrintJobSchedulerAction(model).Run();

            if ("add".Equals(model.ADRefreshExecute))
                SchedulerRegister.Regist(new AddADRefreshSchedulerAction(model));
            else
                new UpdateADRefreshSchedulerAction(model).Run();

            if ("add".Equals(model.PrinterSynchExecute))
                SchedulerRegister.Regist(new AddPrinterSynchSchedulerAction(model));
            else
                new UpdatePrinterSynchSchedulerAction(model).Run();

            if ("add".Equals(model.AccessControlExecute))
                SchedulerRegister.Regist(new AddAccessControlSchedulerAction(model));
            else
                new UpdateAccessControlSchedulerAction(model).Run();
        }

        [OperationContract(Name = "DeleteScheduler")]
        [DoLog]
        public void DeleteScheduler(string actionName, string sessionId)
        {
            new DeleteSchedulerAction(actionName).Run();
        }

        [OperationContract(Name = "GetScheduerList")]
        [DoLog]
        public string GetScheduerList(string schedulerType, string sessionId)
        {
            var action = new GetSchedulerListAction(schedulerType, sessionId);
            action.Run();
            return action.GetResult<string>();
        }

        [OperationContract(Name = "GetDelLogScheduler")]
        [DoLog]
        public Dictionary<string, string> GetDelLogScheduler(string sessionId)
        {
            var action = new GetDelLogSchedulerAction();
            action.Run();
            return action.GetResult<Dictionary<string, string>>();
        }

        [OperationContract(Name = "GetColIntervalScheduler")]
        [DoLog]
        public Dictionary<string, string> GetColIntervalScheduler(string sessionId)
        {
            var action = new GetDeviceInfoSchedulerAction();
            action.Run();
            return action.GetResult<Dictionary<string, string>>();
        }

        /// <summary>
        /// Returns the registered schedule as a SchedulerObject, or null when the name is unknown.
        /// </summary>
        [OperationContract(Name = "GetScheduler")]
        [DoLog]
        public SchedulerObject GetScheduler(string schedulerName, string sessionId)
        {
            var action = new GetSchedulerAction(schedulerName);
            action.Run();
            IActionConfig config = action.GetResult<IActionConfig>();
            if (config == null)
            {
                return null;
            }

            Dictionary<string, string> info = config.ActionInfo ?? new Dictionary<string, string>();
            string value;
            var obj = new SchedulerObject
            {
                ActionName = config.ActionName,
                ActionType = config.ActionType,
                IsAlive = config.IsAlive,
                DataDic = info,
                Condition = config.ActionInfoL,
                Protocol = info.TryGetValue("protocol", out value) ? value : null,
                TimeDefineType = info.TryGetValue("TimeDefineType", out value) ? value : null,
                Repeat = info.TryGetValue("repeat", out value) ? value : null,
                MailAddress = info.TryGetValue("mail", out value) ? value : null,
                Comment = info.TryGetValue("comment", out value) ? value : null,
                InfoRange = info.TryGetValue("infoRange", out value) ? value : null,
                InfoRangeUnit = info.TryGetValue("infoRangeUnit", out value) ? value : null,
                RepeatTimes = info.TryGetValue("repeatTimes", out value) ? value : null
            };
            if (config.DateTimeConfig != null)
            {
                obj.ExecuteData = config.DateTimeConfig.ExecuteDate.ToString();
                obj.ExecuteHour = config.DateTimeConfig.ExecuteTime.Hours.ToString();
                obj.ExecuteMinite = config.DateTimeConfig.ExecuteTime.Minutes.ToString();
            }
            return obj;
        }

        /// <summary>
        /// "add" registers the cut-off-day schedule, anything else replaces the existing one.
        /// </summary>
        [OperationContract(Name = "UpdateCutOffDayScheduler")]
        [DoLog]
        public void UpdateCutOffDayScheduler(CutOffDayModel model, string sessionId)
        {
            var newAction = new AddCutOffDaySchedulerAction(model);
            List<IActionConfig> configs = SchedulerFactory.GetInstance().GetComponent().GetActionConfigByType("CutOffDayScheduler");
            if ("add".Equals(model.Execute) || configs == null || configs.Count == 0)
            {
                SchedulerRegister.Regist(newAction);
            }
            else
            {
                SchedulerObject obj = newAction.GetSchedulerObj();
                obj.ActionName = configs[0].ActionName;
                new UpdateSchedulerAction(obj, newAction).Run();
            }
        }

        [OperationContract(Name = "GetCutOffDayScheduler")]
        [DoLog]
        public Dictionary<string, string> GetCutOffDayScheduler(string sessionId)
        {
            var action = new GetCutOffDaySchedulerAction();
            action.Run();
            return action.GetResult<Dictionary<string, string>>();
        }

        [OperationContract(Name = "AddPrinterInfomationScheduler")]
        [DoLog]
        public string AddPrinterInfomationScheduler(InfomationAddModel model, string sessionId)
        {
            var action = new AddPrinterInfomationSchedulerAction(model);
            action.Run();
            return action.GetResult<string>();
        }

        [OperationContract(Name = "UpdatePrinterInfomationScheduler")]
        [DoLog]
        public void UpdatePrinterInfomationScheduler(InfomationAddModel model, string sessionId)
        {
            new AddPrinterInfomationSchedulerAction(model, model.ActionName).Run();
        }

        [OperationContract(Name = "SaveGaiaInfomationScheduler")]
        [DoLog]
        public void SaveGaiaInfomationScheduler(InfomationAddModel model, string sessionId)
        {
            new AddGaiaInfomationSchedulerAction(model).Run();
        }

        [OperationContract(Name = "GetPrinterInfomationScheduler")]
        [DoLog]
        public InfomationAddModel GetPrinterInfomationScheduler(string actionName, string sessionId)
        {
            var action = new GetPrinterInfomationSchedulerAction(actionName);
            action.Run();
            return action.GetResult<InfomationAddModel>();
        }

        [OperationContract(Name = "DeletePrinterInfomationScheduler")]
        [DoLog]
        public void DeletePrinterInfomationScheduler(string actionName, string sessionId)
        {
            new DeletePrinterInfomationSchedulerAction(actionName).Run();
        }

        [OperationContract(Name = "GetPrinterEventList")]
        [DoLog]
        public string GetPrinterEventList(string statusType, string sessionId)
        {
            var action = new GetPrinterEventListAction(statusType, sessionId);
            action.Run();
            return action.GetResult<string>();
        }

        [OperationContract(Name = "AddReportPrinterJobLogScheduler")]
        [DoLog]
        public void AddReportPrinterJobLogScheduler(SchedulerObject obj, Dictionary<string, List<string>> dic, string sessionId)
        {
            SchedulerRegister.Regist(new AddSchedulerAction(obj, dic, sessionId));
        }

        [OperationContract(Name = "UpdateReportPrinterJobLogScheduler")]
        [DoLog]
        public void UpdateReportPrinterJobLogScheduler(SchedulerObject obj, Dictionary<string, List<string>> dic, string sessionId)
        {
            new UpdateSchedulerAction(obj, new AddSchedulerAction(obj, dic, sessionId)).Run();
        }

        [OperationContract(Name = "AddJobLogScheduler")]
        [DoLog]
        public void AddJobLogScheduler(SchedulerObject obj, List<string> addTimeList, string sessionId)
        {
            foreach (string time in addTimeList)
            {
                SchedulerRegister.Regist(new AddJobLogSchedulerAction(obj, time, sessionId));
            }
        }

        [OperationContract(Name = "AddRestrictionScheduler")]
        [DoLog]
        public void AddRestrictionScheduler(SchedulerObject obj, List<string> addTimeList, string sessionId)
        {
            foreach (string time in addTimeList)
            {
                SchedulerRegister.Regist(new AddRestrictionSchedulerAction(obj, time, sessionId));
            }
        }

        [OperationContract(Name = "GetJobLogScheduler")]
        [DoLog]
        public List<string> GetJobLogScheduler(string actionType, string PrinterID, string sessionId)
        {
            var action = new GetJobLogSchedulerAction(actionType, PrinterID);
            action.Run();
            return action.GetResult<List<string>>();
        }

        [OperationContract(Name = "GetRestrictionScheduler")]
        [DoLog]
        public List<string> GetRestrictionScheduler(string actionType, string PrinterID, string sessionId)
        {
            var action = new GetRestrictionSchedulerAction(actionType, PrinterID);
            action.Run();
            return action.GetResult<List<string>>();
        }

        [OperationContract(Name = "DeleteJobLogScheduler")]
        [DoLog]
        public void DeleteJobLogScheduler(List<string> deleteTimeList, string PrinterID, string sessionId)
        {
            new DeleteJobLogScheduler(deleteTimeList, PrinterID, sessionId).Run();
        }

        [OperationContract(Name = "DeleteRestrictionScheduler")]
        [DoLog]
        public void DeleteRestrictionScheduler(List<string> deleteTimeList, string PrinterID, string sessionId)
        {
            new DeleteRestrictionScheduler(deleteTimeList, PrinterID, sessionId).Run();
        }

        [OperationContract(Name = "UpdataJobLogScheduler")]
        [DoLog]
        public void UpdataJobLogScheduler(SchedulerObject obj, bool isAlive, List<string> timeList, string sessionId)
        {
            foreach (string time in timeList)
            {
                new UpdataJobLogSchedulerAction(obj, isAlive, time, sessionId).Run();
            }
        }

        [OperationContract(Name = "AddUserSendMailScheduler")]
        [DoLog]
        public void AddUserSendMailScheduler(SchedulerObject obj, Dictionary<string, string> dic, string sessionId)
        {
            SchedulerRegister.Regist(new AddUserSendMailSchedulerAction(obj, dic, sessionId));
        }

        [OperationContract(Name = "DeleteUserSendMailScheduler")]
        [DoLog]
        public void DeleteUserSendMailScheduler(string actionName, string sessionId)
        {
            new DeleteUserSendMailSchedulerAction(actionName).Run();
        }

        [OperationContract(Name = "AddJobLogAggScheduler")]
        [DoLog]
        public void AddJobLogAggScheduler(SchedulerObject obj, Dictionary<string, List<string>> dic, string sessionId)
        {
            SchedulerRegister.Regist(new JobLogAggSchedulerAction(obj, dic, sessionId));
        }

        [OperationContract(Name = "UpdateJobLogAggScheduler")]
        [DoLog]
        public void UpdateJobLogAggScheduler(SchedulerObject obj, Dictionary<string, List<string>> dic, string sessionId)
        {
            new UpdateSchedulerAction(obj, new JobLogAggSchedulerAction(obj, dic, sessionId)).Run();
        }

        [OperationContract(Name = "AddResetUserUsageExpireScheduler")]
        [DoLog]
        public void AddResetUserUsageExpireScheduler(SchedulerObject obj, Dictionary<string, string> dic, string sessionId)
        {
            SchedulerRegister.Regist(new Action.ServiceAction.AddResetUserUsageExpireSchedulerAction(obj, dic, sessionId));
        }

        [OperationContract(Name = "DeleteResetUserUsageExpireScheduler")]
        [DoLog]
        public void DeleteResetUserUsageExpireScheduler(string userTypeId, string sessionId)
        {
            new DeleteResetUserUsageExpireSchedulerAction(userTypeId).Run();
        }

        [OperationContract(Name = "AddMailAlertUserScheduler")]
        [DoLog]
        public void AddMailAlertUserScheduler(SchedulerObject obj, Dictionary<string, string> dic, string sessionId)
        {
            SchedulerRegister.Regist(new AddMailAlertUserSchedulerAction(obj, dic, sessionId));
        }

        [OperationContract(Name = "DeleteMailAlertUserScheduler")]
        [DoLog]
        public void DeleteMailAlertUserScheduler(string userTypeId, string sessionId)
        {
            new DeleteMailAlertUserSchedulerAction(userTypeId).Run();
        }

        [OperationContract(Name = "DeleteSchedulerByActionType")]
        [DoLog]
        public void DeleteSchedulerByActionType(string actionType, string printerID, string sessionId)
        {
            new DeleteSchedulerByActionType(actionType, printerID).Run();
        }

        [OperationContract(Name = "DeleteSysErrorEvent")]
        [DoLog]
        public void DeleteSysErrorEvent(string actionName, string sessionId)
        {
            new DeleteSysErrorEventAction(actionName).Run();
        }

        [OperationContract(Name = "GetGaiaInfomationScheduler")]
        [DoLog]
        public InfomationAddModel GetGaiaInfomationScheduler(string actionName, string sessionId)
        {
            var action = new GetGaiaInfomationSchedulerAction(actionName);
            action.Run();
            return action.GetResult<InfomationAddModel>();
        }
    }
}
