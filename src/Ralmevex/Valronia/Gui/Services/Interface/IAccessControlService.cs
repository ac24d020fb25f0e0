using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Gui.Models;
using System.ComponentModel.Composition;
using System.Web.Mvc;
using System.Web.Security;
using System.DirectoryServices;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
	/// <summary>
	/// Access control covers single printers, printer groups, users and user groups; printers are
	/// sometimes keyed by int and sometimes by string.
	/// </summary>
	public interface IAccessControlService : IDisposable
    {
        /// <summary>
        /// 设置打印机访问权限
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        PrinterAccessControlResult SetPrinterAccess(PrinterAccessControlModel model);

        /// <summary>
        /// 设置打印机群访问权限
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        PrinterAccessControlResult SetPrinterGroupAccess(PrinterAccessControlModel model);

        /// <summary>
        /// 获取打印机访问权限
        /// </summary>
        /// <param name="printerID"></param>
        /// <param name="syncronize">
        /// 是否读取打印机的报告用认证ID
        /// true:读打印机returns
        /// false:不读打印机 returns
        /// </param>
        /// <returns></returns>
        PrinterAccessControlModel GetPrinterAccess(int printerID, bool syncronize);

        /// <summary>
        /// 获取打印机群访问权限
        /// </summary>
        /// <param name="groupID"></param>
        /// <returns></returns>
        PrinterAccessControlModel GetPrinterGroupAccess(int groupID);

        /// <summary>
        /// 设置默认访问权限
        /// mode = Printer or PrinterGroup
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        PrinterAccessControlModel GetDefaultPrinterGroupAccess(string mode);


        /// <summary>
        /// 对比打印机的认证设置和打印机的设置
        /// </summary>
        /// <param name="model"></param>
        /// <returns>
        /// true:交易报告功能已开启
        /// false:交易报告功能已关闭
        /// </returns>
        bool ComparePrinterAccess(PrinterAccessControlModel model);

        /// <summary>
        /// 根据认证ID获取作业报告LOGOFF开关
        /// </summary>
        /// <param name="type">ON:打印机上的作业报告功能开关,OFF:CmmsUserAccessCtrl表里的报告功能开关</param>
        /// <param name="printerID"></param>
        /// <returns>
        /// true:该认证ID下的COPY作业报告功能已开启
        /// false:该认证ID下的COPY作业报告功能已关闭
        /// </returns>
        bool GetPrinterJobLogOff(string type, int printerID);

        /// <summary>
        /// 对比服务器ID
        /// </summary>
        /// <param name="PrinterID"></param>
        /// <param name="severID"></param>
        /// <returns>
        /// true:服务器ID一致
        /// false:服务器ID不一致
        /// </returns>
        bool ComparePrinterServerID(string PrinterID,string severID);

        /// <summary>
        /// 设置Debug密码
        /// </summary>
        /// <param name="printerID"></param>
        /// <param name="passWord"></param>
        /// <returns>
        /// true:Debug密码设置成功
        /// false:Debug密码设置失败
        /// </returns>
        bool SetPrinterPassWord(string printerID, string passWord);
        /// <summary>
        /// 获得用户组设置的优先级顺序
        /// </summary>
        /// <returns></returns>
        string GetUserGroupPriority();

        /// <summary>
        /// 存储用户组设置的优先级顺序
        /// </summary>
        /// <returns></returns>
        void SetUserGroupPriority(string groupOrder);
        /// <summary>
        /// 设置用户权限设定
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="propertys"></param>
        void SetUserAccessControl(int userId, Dictionary<string, string> propertys);
        /// <summary>
        /// 获取用户权限设定
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        Dictionary<string, string> GetUserAccessControl(int userId);
        /// <summary>
        /// 获得用户组权限设定
        /// </summary>
        /// <param name="userGroupId"></param>
        Dictionary<string, string> GetUserGroupAccessControl(int userGroupId);
        /// <summary>
        /// 根据设备ID 获得log上传合理间隔 
        /// </summary>
        /// <param name="pid"></param>
        /// <returns></returns>
        Dictionary<string, int> GetLogReasonableInterval(int pid);
        /// <summary>
        /// 根据设备ID、限制类型 获得限制值上传合理间隔  
        /// </summary>
        /// <param name="actionType"></param>
        /// <param name="pid"></param>
        /// <returns></returns>
        Dictionary<string, int> GetRestrictionReasonableInterval(string actionType, int pid);
        /// <summary>
        /// 根据设备ID SET刷新限制值上传时间为0   
        /// </summary>
        /// <param name="pid"></param>
        /// <returns></returns>
        bool RefreshRestrictionNow(int pid);
        /// <summary>
        /// 设置用户组权限设定
        /// </summary>
        /// <param name="userGroupId"></param>
        /// <param name="propertys"></param>
        void SetUserGroupAccessControl(int userGroupId, Dictionary<string, string> propertys);

        /// <summary>
        /// 获得NetCounter Property
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        List<string> GetKaKinProperty(string property);

        /// <summary>
        /// 获得计算机名
        /// </summary>
        /// <param name="adPath">活动目录域</param>
        /// <param name="loginName">登录名</param>
        /// <param name="adPassword">登录密码</param>
        /// <returns></returns>
        List<string> GetComputerName(string adPath, string loginName, string adPassword);

        /// <summary>
        /// 获得计算机登录名
        /// </summary>
        /// <param name="computerName">计算机名</param>
        /// <returns></returns>
        List<string> GetComputerUserName(string computerName);
        /// <summary>
        /// 打印机时间同步
        /// </summary>
        /// <param name="printerId"></param>
        /// <returns>true or false</returns>
        bool NotifyPrinterTime(string printerId);
        /// <summary>
        /// 根据UserId查询单个用户余额
        /// </summary>
        /// <param name="userid"></param>
        /// <returns>单个用户余额</returns>
        string GetUserCost(string userid);

        /// <summary>
        /// 获取临时报告用认证ID使用情况
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        string GetDebugAcessControlMessage(Dictionary<string, string> message);
    }
}
