using System;
using System.CodeDom.Compiler;
using System.Web;
using System.Web.Security;
using System.Web.Mvc;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceProcess;
using System.Collections.Generic;
using System.Management;
using System.Xml;
using System.Xml.XPath;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.User;
using Ralmevex.Valronia.Biz.Printer;
using Ralmevex.Valronia.Biz.Setting;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Common.Collect;
using Ralmevex.Valronia.Biz.Scheduler;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Models;
using Ralmevex.Valronia.Biz.Common.Service;
using Ralmevex.Valronia.Biz.Log;
using System.Xml.Serialization;
using Ralmevex.Valronia.Biz.Service.Action;
using Ralmevex.Valronia.Biz.Service.ServiceLog;
using Ralmevex.Valronia.Biz.JobAccount;
namespace Ralmevex.Valronia.Biz.Service
{
    #region 计数器相关
    /// <summary>
    /// 计费器相关服务
    /// </summary>
    [GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [ServiceContract(ConfigurationName = "JobAccountServiceAction")]
    [ServiceBehavior(IncludeExceptionDetailInFaults = false)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class JobAccountServiceAction : BizAction
    {
        #region 计费器
        /// <summary>
        /// 添加计费器
        /// </summary>
        /// <param name="model">计数器模型对象</param>
        /// <param name="sessionID">session</param>
        [DoLog]
        [OperationContract]
        public void AddFormula(FormulaModel model, string sessiongID)
        {
            Action.JobAccountAction.AddFormulaAction act = new Action.JobAccountAction.AddFormulaAction(model, sessiongID);
            act.Run();
        }
        #endregion
        #region 计费器信息
        /// <summary>
        /// 修改计费器信息
        /// </summary>
        /// <param name="model">计数器信息模型对象</param>
        /// <param name="sessionID">session</param>
        [OperationContract]
        [DoLog]
        public void UpdateFormula(FormulaModel model, string sessiongID)
        {
            Action.JobAccountAction.UpdateFormulaAction act = new Action.JobAccountAction.UpdateFormulaAction(model, sessiongID);
            act.Run();
        }

        /// <summary>
        /// 删除计费器的信息
        /// </summary>
        /// <param name="costname">计数器名称</param>
        /// <param name="sessionID">session</param>
        [OperationContract]
        [DoLog]
        public void DeleteFormula(string costname, string sessiongID)
        {
            Action.JobAccountAction.DeleteFormulaAction act = new Action.JobAccountAction.DeleteFormulaAction(costname, sessiongID);
            act.Run();
        }

        /// <summary>
        /// 根据计数器名称获取计数器模型对象
        /// </summary>
        /// <param name="costname">计数器名称</param>
        /// <param name="sessionID">session</param>
        /// <returns></returns>
        [OperationContract]
        [DoLog]
        public FormulaModel GetFormula(string costname, string sessiongID)
        {
            Action.JobAccountAction.GetFormulaAction act = new Action.JobAccountAction.GetFormulaAction(costname, sessiongID);
            act.Run();
            return act.GetResult<FormulaModel>();
        }

        /// <summary>
        /// 获取所有printer计数器
        /// </summary>
        /// <param name="sessionID">session</param>
        /// <returns></returns>
        [OperationContract]
        [DoLog]
        public List<FormulaModel> GetAllPrinterFormula(string sessiongID)
        {
            Action.JobAccountAction.GetAllPrinterFormulaAction act = new Action.JobAccountAction.GetAllPrinterFormulaAction(sessiongID);
            act.Run();
            return act.GetResult<List<FormulaModel>>();
        }

        /// <summary>
        /// 获取printer计数器信息
        /// </summary>
        /// <param name="printerid">printer ID</param>
        /// <param name="sessionID">session</param>
        /// <returns></returns>
        [DoLog]
        [OperationContract]
        public FormulaModel GetPrinterFormula(int printerid, string sessiongID)
        {
            Action.JobAccountAction.GetPrinterFormulaAction act = new Action.JobAccountAction.GetPrinterFormulaAction(printerid, sessiongID);
            act.Run();
            return act.GetResult<FormulaModel>();
        }

        /// <summary>
        /// 创建计数器
        /// </summary>
        /// <param name="costname">计数器名称</param>
        /// <param name="printerID">printer ID</param>
        /// <param name="spec">计算公式</param>
        /// <param name="sessionID">session</param>
        [DoLog]
        [OperationContract]
        public FormulaModel CreateFormula(string costname, int printerID, XmlElement spec, string sessiongID)
        {
            Action.JobAccountAction.CreateFormulaAction act = new Action.JobAccountAction.CreateFormulaAction(costname, printerID, spec, sessiongID);
            act.Run();
            return act.GetResult<FormulaModel>();
        }

        /// <summary>
        /// 获取User的累积
        /// </summary>
        /// <param name="userId">user ID</param>
        /// <param name="sessionId">session</param>
        /// <returns></returns>
        [DoLog]
        [OperationContract]
        public Dictionary<string, string> GetUserUsage(int userId, string sessiongID)
        {
            Action.JobAccountAction.GetUserUsageAction act = new Action.JobAccountAction.GetUserUsageAction(userId, sessiongID);
            act.Run();
            return act.GetResult<Dictionary<string, string>>();
        }

        /// <summary>
        /// 重置user的当前计数器
        /// </summary>
        /// <param name="userId">user ID</param>
        /// <param name="languageType">语言类型</param>
        /// <param name="mailFlag">邮件标志</param>
        /// <param name="sessionId">session</param>
        [OperationContract]
        [DoLog]
        public Dictionary<string, string> ResetUserCurrentUsage(string userId, bool mailFlag, string languageType, string sessiongID)
        {
            Action.JobAccountAction.ResetUserCurrentUsageAction act = new Action.JobAccountAction.ResetUserCurrentUsageAction(userId, mailFlag, languageType, sessiongID);
            act.Run();
            return act.GetResult<Dictionary<string, string>>();
        }

        /// <summary>
        /// 获取User Group的累积
        /// </summary>
        /// <param name="userGroupId">user group ID</param>
        /// <param name="sessionId">session</param>
        [DoLog]
        [OperationContract]
        public Dictionary<string, string> GetUserGroupUsage(int userGroupId, string sessiongId)
        {
            Action.JobAccountAction.GetUserGroupUsageAction act = new Action.JobAccountAction.GetUserGroupUsageAction(userGroupId, sessiongId);
            act.Run();
            return act.GetResult<Dictionary<string, string>>();
        }

       
        /// <summary>
        /// 重置user group的当前计数器
        /// </summary>
        /// <param name="userGroupId">user group ID</param>
        /// <param name="languageType">语言类型</param>
        /// <param name="mailFlag">邮件标志</param>
        /// <param name="sessionId">session</param>
        [OperationContract]
        [DoLog]
        public Dictionary<string, string> ResetUserGroupCurrentUsage(string userGroupId, bool mailFlag, string languageType, string sessiongId)
        {
            Action.JobAccountAction.ResetUserGroupCurrentUsageAction act = new Action.JobAccountAction.ResetUserGroupCurrentUsageAction(userGroupId, mailFlag, languageType, sessiongId);
            act.Run();
            return act.GetResult<Dictionary<string, string>>();
        }

        /// <summary>
        /// 判断计数器名称是否已经被使用
        /// </summary>
        /// <param name="costname">计数器名称</param>
        /// <param name="sessionId">session</param>
        /// <returns></returns>
        [OperationContract]
        [DoLog]
        public bool IsDefaultCostName(string costname, string sessiongId)
        {
            Action.JobAccountAction.GetDefaultCostNameAction act = new Action.JobAccountAction.GetDefaultCostNameAction(costname, sessiongId);
            act.Run();
            return act.GetResult<bool>();
        }
        #endregion
        /// <summary>
        /// 设置Printer所使用计数器
        /// </summary>
        /// <param name="printerID">printer ID</param>
        /// <param name="costname">计数器</param>
        /// <param name="sessionId">session</param>
        [DoLog]
        [OperationContract]
        public void SetPrinterFormula(int printerID, string costname, string sessiongId)
        {
            Action.JobAccountAction.SetPrinterFormulaAction act = new Action.JobAccountAction.SetPrinterFormulaAction(printerID, costname, sessiongId);
            act.Run();
        }
    }
    #endregion
}
