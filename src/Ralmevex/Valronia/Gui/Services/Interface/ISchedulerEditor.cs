using System;
using System.Collections.Generic;
using System.Web.Mvc;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Gui.Models;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    /// <summary>
    /// Scheduler editing. Add and Update come in string-map and list-map overloads that share a
    /// name but not a condition shape.
    /// </summary>
    public interface ISchedulerEditor : IDisposable
    {
        /// <summary>
        /// 追加新任务
        /// </summary>
        /// <param name="obj"></param>
        void AddScheduler(SchedulerObject obj, Dictionary<string, string> dic);


        /// <summary>
        /// List-valued overload of AddScheduler, allowing several values per key.
        /// </summary>
        void AddScheduler(SchedulerObject obj, Dictionary<string, List<string>> dic);

        /// <summary>
        /// 编辑任务
        /// </summary>
        /// <param name="obj"></param>
        void UpdateScheduler(SchedulerObject obj,Dictionary<string,string> dic);


        /// <summary>
        /// List-valued overload matching the AddScheduler above.
        /// </summary>
        void UpdateScheduler(SchedulerObject obj, Dictionary<string, List<string>> dic);


        /// <summary>
        /// 添加定时任务:
        /// PC统计邮件
        /// </summary>
        void AddPageCountMailScheduler(SchedulerObject obj);

        /// <summary>
        /// 修改定时任务:
        /// PC统计邮件
        /// </summary>
        void UpdatePageCountMailScheduler(SchedulerObject obj);

        /// <summary>
        /// 添加定时任务:
        /// Report Log Auto Generation
        /// </summary>
        void AddReportLogScheduler(SchedulerObject obj,Dictionary<string,List<string>> dic);

        /// <summary>
        /// 修改定时任务:
        /// Report Log Auto Generation
        /// </summary>
        void UpdateReportLogScheduler(SchedulerObject obj,Dictionary<string,List<string>> dic);

        /// <summary>
        /// The search type picks how printers are found. The rest of the settings go in the map.
        /// </summary>
        void AddPrinterLogonScheduler(SchedulerObject obj, string searchType, Dictionary<string, string> dic);


        /// <summary>
        /// Same arguments as AddPrinterLogonScheduler.
        /// </summary>
        void UpdatePrinterLogonScheduler(SchedulerObject obj, string searchType, Dictionary<string, string> dic);

        /// <summary>
        /// 获取任务列表
        /// </summary>
        /// <returns></returns>
        string GetSchedulerList(String schedulerType);

        /// <summary>
        /// 指定任务
        /// </summary>
        /// <param name="schedulerName"></param>
        /// <returns></returns>
        SchedulerObject GetScheduler(string schedulerName);

        /// <summary>
        /// 此echedule任务并且物理删除
        /// </summary>
        /// <param name="schedulerName"></param>
        void DeleteScheduler(string actionName);

        /// <summary>
        /// 更新Del Log Scheduler
        /// </summary>
        /// <param name="model"></param>
        void UpdateDelLogScheduler(DeleteLogModel model);

        /// <summary>
        /// 获取Scheduler的Del Log的数据
        /// </summary>
        /// <returns></returns>
        Dictionary<string, String> GetDelLogScheduler();


        /// <summary>
        /// 更新Collection Interval Scheduler
        /// </summary>
        /// <param name="model"></param>
        void UpdateColIntervalScheduler(CollectionIntervalModel model);

        /// <summary>
        /// 获取Scheduler的Collection Interval的数据
        /// </summary>
        /// <returns></returns>
        Dictionary<string, String> GetColIntervalScheduler();


        /// <summary>
        /// 更新cutoff day Interval Scheduler
        /// </summary>
        /// <param name="model"></param>
        void UpdateCutOffDayScheduler(CutOffDayModel model);

        /// <summary>
        /// 获取Scheduler的cutoff day的数据
        /// </summary>
        /// <returns></returns>
        Dictionary<string, String> GetCutOffDayScheduler();



        /// <summary>
        /// 添加Scheduler信息:
        /// 1.hiStats统计扫描confList.txt获取机器信息
        /// 2.hiStats统计加载当前ip
        /// </summary>
        string AddPrinterInfomationScheduler(InfomationAddModel model);

        /// <summary>
        /// 添加Scheduler信息:
        /// 1.hiStats统计扫描confList.txt获取机器信息
        /// 2.hiStats统计加载当前ip
        /// </summary>
        void UpdatePrinterInfomationScheduler(InfomationAddModel model);

        /// <summary>
        /// 缓存Scheduler任务
        /// </summary>
        /// <param name="actionName"></param>
        /// <returns></returns>
        void SaveGaiaInfomationScheduler(InfomationAddModel model);

        /// <summary>
        /// 加载Scheduler任务
        /// </summary>
        /// <param name="actionName"></param>
        /// <returns></returns>
        InfomationAddModel GetPrinterInfomationScheduler(string actionName);

        /// <summary>
        /// 清楚Scheduler任务
        /// </summary>
        /// <param name="actionName"></param>
        /// <returns></returns>
        void DeletePrinterInfomationScheduler(string actionName);

        /// <summary>
        /// 获取当前打印机监视任务
        /// </summary>
        /// <returns></returns>
        string GetPrinterEventList(string statusType);

        /// <summary>
        /// Report job log schedules use list-valued conditions.
        /// </summary>
        void AddReportPrinterJobLogScheduler(SchedulerObject obj, Dictionary<string, List<string>> condition);

        /// <summary>
        /// Takes the same condition shape as the Add variant.
        /// </summary>
        void UpdateReportPrinterJobLogScheduler(SchedulerObject obj, Dictionary<string, List<string>> condition);


        /// <summary>
        /// Each entry in the time list adds a job log schedule.
        /// </summary>
        void AddJobLogScheduler(SchedulerObject obj, List<string> addTimeList);


        /// <summary>
        /// Restriction schedules use the same time list form as job log schedules.
        /// </summary>
        void AddRestrictionScheduler(SchedulerObject obj, List<string> addTimeList);


        /// <summary>
        /// Deletes by action type together with printer id. Both are strings.
        /// </summary>
        void DeleteSchedulerByActionType(string actionType,string printerID);


        /// <summary>
        /// Returns the schedule times for one printer.
        /// </summary>
        List<string> GetJobLogScheduler(string actionType,string PrinterID);


        /// <summary>
        /// The restriction counterpart of GetJobLogScheduler.
        /// </summary>
        List<string> GetRestrictionScheduler(string actionType, string PrinterID);



        /// <summary>
        /// Deletes only the listed times for the printer.
        /// </summary>
        void DeleteJobLogScheduler(List<string> deleteTimeList, string PrinterID);


        /// <summary>
        /// The restriction counterpart of DeleteJobLogScheduler.
        /// </summary>
        void DeleteRestrictionScheduler(List<string> deleteTimeList, string PrinterID);



        /// <summary>
        /// The isAlive flag and the time list are applied together to the given schedule.
        /// </summary>
        void UpdataJobLogScheduler(SchedulerObject obj, bool isAlive, List<string> timeList);

        #region user SendMail

        //Add user send mail
        void AddUserSendMailScheduler(SchedulerObject obj, Dictionary<string, string> dic);

        /// <summary>
        /// Removes the schedule by action name.
        /// </summary>
        void DeleteUserSendMailScheduler(string actionName);

       #endregion

        #region 任务计划

       // Scheduler job logle
        void AddJobLogAggScheduler(SchedulerObject obj, Dictionary<string, List<string>> condition);

        /// <summary>
        /// Update counterpart of AddJobLogAggScheduler, with the same condition shape.
        /// </summary>
        void UpdateJobLogAggScheduler(SchedulerObject obj, Dictionary<string, List<string>> condition);

        //Scheduler reset user usage or expire
        void AddResetUserUsageExpireScheduler(SchedulerObject obj, Dictionary<string, string> dic);

        /// <summary>
        /// Keyed by user type id, not by action name.
        /// </summary>
        void DeleteResetUserUsageExpireScheduler(string userTypeId);

        //Scheduler mail alert user
        void AddMailAlertUserScheduler(SchedulerObject obj, Dictionary<string, string> dic);

        /// <summary>
        /// Keyed by user type id, like the reset schedule.
        /// </summary>
        void DeleteMailAlertUserScheduler(string userTypeId);

        #endregion

        /// <summary>
        /// Removes a system error event by action name.
        /// </summary>
        void DeleteSysErrorEvent(string actionName);

        /// <summary>
        /// Reads what SaveGaiaInfomationScheduler stored, keyed by action name.
        /// </summary>
        InfomationAddModel GetGaiaInfomationScheduler(string actionName);
    }
}
