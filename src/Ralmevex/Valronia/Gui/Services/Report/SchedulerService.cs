/*
 * Implements the scheduler service as a thin facade. Every scheduling operation, whether it adds,
 * updates, reads or deletes a report, mail, log, collection-interval, cut-off-day, information or
 * user-usage schedule, goes unchanged to an ISchedulerEditor that MEF supplies through an imported
 * property. Results come straight back from the editor. Apart from that editor the class declares
 * no state, so the editor must be composed in before any call. Dispose releases the editor before
 * the base resources.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Gui.Services.Interface;
using System.ComponentModel.Composition;
using Ralmevex.Valronia.Gui.Services.Report.Interface;
using Ralmevex.Valronia.Gui.Models;

namespace Ralmevex.Valronia.Gui.Services.Report
{
    public class SchedulerService : CommonService, ISchedulerService
    {
        /// <summary>
        /// MEF composition fills this property, not a constructor; until then it is null, and every
        /// forwarding method below throws NullReferenceException.
        /// </summary>
        [Import]
        public ISchedulerEditor SchedulerEditor { get; set; }

        //添加定时报告
        public void AddScheduler(SchedulerObject obj, Dictionary<string, string> dic)
        {
            // This overload takes single-valued conditions and the next one takes multi-valued
            // conditions; C# picks between them by the argument's static type.
            SchedulerEditor.AddScheduler(obj, dic);
        }

        public void AddScheduler(SchedulerObject obj, Dictionary<string, List<string>> dic)
        {
            SchedulerEditor.AddScheduler(obj, dic);
        }

        /// <summary>
        /// Same pairing as AddScheduler: there is one overload per condition-dictionary shape, and
        /// each is forwarded to the editor's matching overload.
        /// </summary>
        public void UpdateScheduler(SchedulerObject obj, Dictionary<string, string> dic)
        {
            SchedulerEditor.UpdateScheduler(obj, dic);
        }

        public void UpdateScheduler(SchedulerObject obj, Dictionary<string, List<string>> dic)
        {
            SchedulerEditor.UpdateScheduler(obj, dic);
        }

        /// <summary>
        /// Page-count mail schedules carry no condition dictionary, only the SchedulerObject.
        /// </summary>
        public void AddPageCountMailScheduler(Models.SchedulerObject obj)
        {
            SchedulerEditor.AddPageCountMailScheduler(obj);
        }

        public void UpdatePageCountMailScheduler(Models.SchedulerObject obj)
        {
            SchedulerEditor.UpdatePageCountMailScheduler(obj);
        }

        /// <summary>
        /// Report-log schedules accept only the multi-valued condition form.
        /// </summary>
        public void AddReportLogScheduler(Models.SchedulerObject obj, Dictionary<string, List<string>> dic)
        {
            SchedulerEditor.AddReportLogScheduler(obj, dic);
        }

        public void UpdateReportLogScheduler(Models.SchedulerObject obj, Dictionary<string, List<string>> dic)
        {
            SchedulerEditor.UpdateReportLogScheduler(obj, dic);
        }

        /// <summary>
        /// Printer logon schedules pass a searchType string through alongside single-valued
        /// conditions.
        /// </summary>
        public void AddPrinterLogonScheduler(Models.SchedulerObject obj, string searchType, Dictionary<string, string> dic)
        {
            SchedulerEditor.AddPrinterLogonScheduler(obj, searchType, dic);
        }

        public void UpdatePrinterLogonScheduler(Models.SchedulerObject obj, string searchType, Dictionary<string, string> dic)
        {
            SchedulerEditor.UpdatePrinterLogonScheduler(obj, searchType, dic);
        }

        /// <summary>
        /// Returns the editor's string as is, so any formatting of the list is decided there.
        /// </summary>
        public string GetSchedulerList(string schedulerType)
        {
            return SchedulerEditor.GetSchedulerList(schedulerType);
        }

        /// <summary>
        /// Looks a schedule up by name, while DeleteScheduler below identifies its target by action
        /// name.
        /// </summary>
        public SchedulerObject GetScheduler(string schedulerName)
        {
            return SchedulerEditor.GetScheduler(schedulerName);
        }

        public void DeleteScheduler(string actionName)
        {
            SchedulerEditor.DeleteScheduler(actionName);
        }

        /// <summary>
        /// Delete-log, collection-interval and cut-off-day schedules are updated from dedicated
        /// models and read back as string dictionaries by the matching Get methods.
        /// </summary>
        public void UpdateDelLogScheduler(DeleteLogModel model)
        {
            SchedulerEditor.UpdateDelLogScheduler(model);
        }

        public void UpdateColIntervalScheduler(CollectionIntervalModel model)
        {
            SchedulerEditor.UpdateColIntervalScheduler(model);
        }

        public Dictionary<string, string> GetDelLogScheduler()
        {
            return SchedulerEditor.GetDelLogScheduler();
        }

        public Dictionary<string, string> GetColIntervalScheduler()
        {
            return SchedulerEditor.GetColIntervalScheduler();
        }

        public void UpdateCutOffDayScheduler(Models.CutOffDayModel model)
        {
            SchedulerEditor.UpdateCutOffDayScheduler(model);
        }

        public Dictionary<string, string> GetCutOffDayScheduler()
        {
            return SchedulerEditor.GetCutOffDayScheduler();
        }

        /// <summary>
        /// The only Add method here that returns a value; it passes back the editor's string
        /// unchanged.
        /// </summary>
        public string AddPrinterInfomationScheduler(InfomationAddModel model)
        {
           return SchedulerEditor.AddPrinterInfomationScheduler(model);
        }

        public void UpdatePrinterInfomationScheduler(InfomationAddModel model)
        {
            SchedulerEditor.UpdatePrinterInfomationScheduler(model); 
        }

        /// <summary>
        /// Saves rather than adds or updates, and is read back through GetGaiaInfomationScheduler
        /// at the end of the class.
        /// </summary>
        public void SaveGaiaInfomationScheduler(InfomationAddModel model)
        {
            SchedulerEditor.SaveGaiaInfomationScheduler(model);
        }

        /// <summary>
        /// Information schedules are fetched and deleted by action name.
        /// </summary>
        public InfomationAddModel GetPrinterInfomationScheduler(string actionName)
        {
            return SchedulerEditor.GetPrinterInfomationScheduler(actionName);
        }

        public void DeletePrinterInfomationScheduler(string actionName)
        {
            SchedulerEditor.DeletePrinterInfomationScheduler(actionName);
        }

        public string GetPrinterEventList(string statusType)
        {
            return SchedulerEditor.GetPrinterEventList(statusType);
        }

        /// <summary>
        /// Printer job-log schedules, like the job-log aggregate ones further down, take only
        /// multi-valued conditions.
        /// </summary>
        public void AddReportPrinterJobLogScheduler(Models.SchedulerObject obj, Dictionary<string, List<string>> condition)
        {
            SchedulerEditor.AddReportPrinterJobLogScheduler(obj, condition);
        }

        public void UpdateReportPrinterJobLogScheduler(Models.SchedulerObject obj, Dictionary<string, List<string>> condition)
        {
            SchedulerEditor.UpdateReportPrinterJobLogScheduler(obj, condition);
        }

        /// <summary>
        /// User send-mail, reset-usage-expire and mail-alert-user schedules are all added with
        /// single-valued conditions.
        /// </summary>
        public void AddUserSendMailScheduler(SchedulerObject obj, Dictionary<string, string> dic)
        {
            SchedulerEditor.AddUserSendMailScheduler(obj, dic);
        }

        public void DeleteUserSendMailScheduler(string actionName)
        {
            SchedulerEditor.DeleteUserSendMailScheduler(actionName);
        }

        public void AddResetUserUsageExpireScheduler(SchedulerObject obj, Dictionary<string, string> dic)
        {
            SchedulerEditor.AddResetUserUsageExpireScheduler(obj, dic);
        }

        //释放资源
        public new void Dispose()
        {
            // This is the only member that checks for a missing import; the editor is released
            // first, then whatever CommonService holds.
            if (SchedulerEditor != null)
            {
                SchedulerEditor.Dispose();
            }
            // Because this method hides the base Dispose with new instead of overriding it, a call
            // through a CommonService-typed variable runs only this base cleanup and never reaches
            // the editor.
            base.Dispose();
        }


        public void AddJobLogAggScheduler(SchedulerObject obj, Dictionary<string, List<string>> condition)
        {
            SchedulerEditor.AddJobLogAggScheduler(obj, condition);
        }

        public void UpdateJobLogAggScheduler(SchedulerObject obj, Dictionary<string, List<string>> condition)
        {
            SchedulerEditor.UpdateJobLogAggScheduler(obj, condition);
        }


        /// <summary>
        /// Reset-usage-expire and mail-alert-user schedules are deleted by a userTypeId string, not
        /// by action name.
        /// </summary>
        public void DeleteResetUserUsageExpireScheduler(string userTypeId)
        {
            SchedulerEditor.DeleteResetUserUsageExpireScheduler(userTypeId);
        }

        public void AddMailAlertUserScheduler(SchedulerObject obj, Dictionary<string, string> dic)
        {
            SchedulerEditor.AddMailAlertUserScheduler(obj, dic);
        }

        public void DeleteMailAlertUserScheduler(string userTypeId)
        {
            SchedulerEditor.DeleteMailAlertUserScheduler(userTypeId);
        }

        /// <summary>
        /// Removes a system error event, which is also keyed by action name.
        /// </summary>
        public void DeleteSysErrorEvent(string actionName)
        {
            SchedulerEditor.DeleteSysErrorEvent(actionName);
        }

        /// <summary>
        /// Read counterpart of SaveGaiaInfomationScheduler, looked up by action name.
        /// </summary>
        public InfomationAddModel GetGaiaInfomationScheduler(string actionName)
        {
           return SchedulerEditor.GetGaiaInfomationScheduler(actionName);
        }
    }
}
