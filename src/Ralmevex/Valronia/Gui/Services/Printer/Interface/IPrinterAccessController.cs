using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Gui.Models;
using System.Web.Mvc;

namespace Ralmevex.Valronia.Gui.Services.Printer.Interface
{
    /// <summary>
    /// Printer access control. Per-printer rules are addressed by string printer ids with a user,
    /// app, document or host name.
    /// </summary>
    public interface IPrinterAccessController : IDisposable
    {
        /// <summary>
        /// 指定IDのプリンタのアクセス制御を設定する
        /// </summary>
        PrinterAccessControlResult SetPrinterAccess(PrinterAccessControlModel model);

        /// <summary>
        /// 指定グループIDのプリンタのアクセス制御を設定する
        /// </summary>
        PrinterAccessControlResult SetPrinterGroupAccess(PrinterAccessControlModel model);

        /// <summary>
        /// 指定IDのプリンタのアクセス制御設定情報を取得する
        /// </summary>
        PrinterAccessControlModel GetPrinterAccess(int printerID, bool syncronize);

        /// <summary>
        ///指定プリンターグループのアクセス制御設定情報を取得する
        /// </summary>
        PrinterAccessControlModel GetPrinterGroupAccess(int groupID);

        /// <summary>
        /// プリンターグループのデフォルトのアクセス制御設定情報を取得する
        /// </summary>
        PrinterAccessControlModel GetDefaultPrinterGroupAccess(string mode);


        /// <summary>
        /// The type string selects which job log check applies to the printer.
        /// </summary>
        bool GetPrinterJobLogOff(string type, int printerID);

        /// <summary>
        /// Compares the given model with the stored settings.
        /// </summary>
        bool ComparePrinterAccess(PrinterAccessControlModel model);

        //根据当前的MonitorBase的类型以及ID判断M与G中存在的类是否一致
        bool ComparePrinterServerID(string PrinterID, string severID);

        /// <summary>
        /// Printer id is passed as a string. Returns success.
        /// </summary>
        bool SetPrinterPassWord(string printerID, string passWord);

        /// <summary>
        /// Returns the values for the named property.
        /// </summary>
        List<string> GetKaKinProperty(string property);


        /// <summary>
        /// Directory query using an explicit login and password.
        /// </summary>
        List<string> GetComputerName(string adPath, string loginName, string adPassword);


        /// <summary>
        /// Lists user names for one computer.
        /// </summary>
        List<string> GetComputerUserName(string computerName);
        /// <summary>
        /// Each getter below pairs a printer id with one subject name.
        /// </summary>
        UserAccessControlModel GetUserAccessControlModel(String printerId, String userId);
        /// <summary>
        /// Keyed by application name.
        /// </summary>
        AppAccessControlModel GetAppAccessControlModel(String printerId, String appName);
        /// <summary>
        /// Keyed by document name.
        /// </summary>
        DocAccessControlModel GetDocAccessControlModel(String printerId, String docName);
        /// <summary>
        /// Keyed by host name.
        /// </summary>
        HostAccessControlModel GetHostAccessControlModel(String printerId, String hostName);

        /// <summary>
        /// 设定敕使用历史信息的定时
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="addTimeList"></param>
        void AddJobLogScheduler(SchedulerObject obj, List<string> addTimeList);


        /// <summary>
        /// 设定限制策略定时信息
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="addTimeList"></param>
        void AddRestrictionScheduler(SchedulerObject obj, List<string> addTimeList);



        /// <summary>
        /// 获取敕使用历史信息的定时
        /// </summary>
        /// <param name="actionType"></param>
        /// <param name="PrinterID"></param>
        /// <returns></returns>
        List<string> GetJobLogScheduler(string actionType, string PrinterID);


        /// <summary>
        /// 获取限制策略定时信息
        /// </summary>
        /// <param name="actionType"></param>
        /// <param name="PrinterID"></param>
        /// <returns></returns>
        List<string> GetRestrictionScheduler(string actionType, string PrinterID);


        /// <summary>
        /// 删除指定的敕使用历史信定时息
        /// </summary>
        /// <param name="deleteTimeList"></param>
        /// <param name="PrinterID"></param>
        void DeleteJobLogScheduler(List<string> deleteTimeList, string PrinterID);


        /// <summary>
        /// 删除指定的限制策略定时信息
        /// </summary>
        /// <param name="deleteTimeList"></param>
        void DeleteRestrictionScheduler(List<string> deleteTimeList, string PrinterID);

        /// <summary>
        /// 更新敕使用历史信定时信息
        /// </summary>
        /// <param name="type">是否更新时间</param>
        /// <param name="dic">策略类型及状态</param>
        /// <param name="timeList">执行时间</param>
        void UpdataJobLogScheduler(SchedulerObject obj, bool isAlive, List<string> timeList);

        /// <summary>
        /// 指定actiontype删除Scheduler(删除指定actiontype，ActionName中含有指定ID的Scheduler)
        /// </summary>
        /// <param name="actionType"></param>
        /// <param name="printerID"></param>
        void DeleteSchedulerByActionType(string actionType, string printerID);


        /// <summary>
        /// Notifies the printer and reports success.
        /// </summary>
        bool NotifyPrinterTime(string printerId);

        /// <summary>
        /// 取得JobLog功能执行时间间隔（分）信息
        /// </summary>
        Dictionary<string, int> GetLogReasonableInterval(int pid);

        /// <summary>
        /// 取得限制策略执行时间间隔（分）信息
        /// </summary>
        /// <param name="item">Day of Week,Date,Time</param>
        /// <returns>Dictionary<Week,time span>,Dictionary<Date,time span>,Dictionary<Time,time span></returns>
        Dictionary<string, int> GetRestrictionReasonableInterval(string actionType, int pid);

        /// <summary>
        /// 刷新最新的限制策略
        /// </summary>
        /// <returns></returns>
        bool RefreshRestrictionNow(int pid);


        /// <summary>
        /// The user id is a string here and the cost is returned as text.
        /// </summary>
        string GetUserCost(string userid);

        
        /// <summary>
        /// 获取Map哈希表数据
        /// </summary>
        /// <returns>返回值先分为两大类别：SelectMediaAttribute内存在，SelectMediaAttribute/MailBox不存在
        /// 每一大类中包含各自块包含的Area，后部包含CauseMapping/Layout/Output</returns>
        string GetDebugAcessControlMessage(Dictionary<String,String> message);

        
        
    }
    }
