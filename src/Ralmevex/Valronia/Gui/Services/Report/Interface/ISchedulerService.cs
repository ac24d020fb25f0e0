/*
 * Declares the disposable contract for creating, reading, updating and deleting scheduled entries
 * of several kinds, each described by a SchedulerObject or a dedicated model. Most kinds come as
 * Add/Update pairs, and entries are later fetched, listed or deleted by a string name. Log
 * deletion, collection interval and cut-off day have only Update and Get, with Get returning a
 * string map.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Gui.Models;

namespace Ralmevex.Valronia.Gui.Services.Report.Interface
{
    public interface ISchedulerService : IDisposable
    {
        /// <summary>
        /// The two AddScheduler overloads differ only in the extra map: one holds one value per
        /// key, the other a list of values per key. UpdateScheduler has the same pair of overloads.
        /// </summary>
        void AddScheduler(SchedulerObject obj, Dictionary<String, String> dic);
        void AddScheduler(SchedulerObject obj, Dictionary<String, List<String>> dic);
        void UpdateScheduler(SchedulerObject obj, Dictionary<String, String> dic);
        void UpdateScheduler(SchedulerObject obj, Dictionary<String, List<String>> dic);
        void AddPageCountMailScheduler(SchedulerObject obj);
        void UpdatePageCountMailScheduler(SchedulerObject obj);
        void AddReportLogScheduler(SchedulerObject obj, Dictionary<String, List<String>> dic);
        void UpdateReportLogScheduler(SchedulerObject obj, Dictionary<String, List<String>> dic);
        /// <summary>
        /// searchType is a separate string passed next to the map, not an entry inside it.
        /// </summary>
        void AddPrinterLogonScheduler(SchedulerObject obj, String searchType, Dictionary<string, string> dic);
        void UpdatePrinterLogonScheduler(SchedulerObject obj, String searchType, Dictionary<string, string> dic);
        /// <summary>
        /// The list is selected by a type string and comes back as one string, whereas GetScheduler
        /// returns a single SchedulerObject by name.
        /// </summary>
        string GetSchedulerList(string schedulerType);
        SchedulerObject GetScheduler(string schedulerName);
        void DeleteScheduler(string actionName);
        void UpdateDelLogScheduler(DeleteLogModel model);
        Dictionary<String, String> GetDelLogScheduler();
        void UpdateColIntervalScheduler(CollectionIntervalModel model);
        Dictionary<String, String> GetColIntervalScheduler();
        void UpdateCutOffDayScheduler(CutOffDayModel model);
        Dictionary<String, String> GetCutOffDayScheduler();
        /// <summary>
        /// Unlike the other Add methods, this one returns a string to the caller.
        /// </summary>
        string AddPrinterInfomationScheduler(InfomationAddModel model);
        void UpdatePrinterInfomationScheduler(InfomationAddModel model);
        void SaveGaiaInfomationScheduler(InfomationAddModel model);
        InfomationAddModel GetPrinterInfomationScheduler(string actionName);
        void DeletePrinterInfomationScheduler(String actionName);
        String GetPrinterEventList(String statusType);
        void AddReportPrinterJobLogScheduler(SchedulerObject obj, Dictionary<String, List<String>> condition);
        void UpdateReportPrinterJobLogScheduler(SchedulerObject obj, Dictionary<String, List<String>> condition);
        void AddUserSendMailScheduler(SchedulerObject obj, Dictionary<String, String> dic);
        void DeleteUserSendMailScheduler(String actionName);
        void AddJobLogAggScheduler(SchedulerObject obj, Dictionary<String, List<String>> condition);
        void UpdateJobLogAggScheduler(SchedulerObject obj, Dictionary<String, List<String>> condition);
        void AddResetUserUsageExpireScheduler(SchedulerObject obj, Dictionary<string, string> dic);
        void DeleteResetUserUsageExpireScheduler(String userTypeId);
        void AddMailAlertUserScheduler(SchedulerObject obj, Dictionary<string, string> dic);
        void DeleteMailAlertUserScheduler(String userTypeId);
        void DeleteSysErrorEvent(String actionName);
        InfomationAddModel GetGaiaInfomationScheduler(String actionName);

    }
}
