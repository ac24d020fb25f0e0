/*
 * Declares the option-service contract for the GUI layer: database and communication settings,
 * mail server and templates, per-user column settings, configuration export and import, billing
 * formulas, HTTP notification settings, log deletion and host-level checks. It extends
 * IDisposable, so callers dispose each instance. Its members largely match IOptionServer, except
 * that ExportConfigSettings returns a string rather than bytes and ExportComponentSettings takes a
 * target string and returns nothing. It also adds column settings, a method taking a posted file,
 * and an aggregate query over a DataTable.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using Ralmevex.Valronia.Gui.Models;
using System;
using Ralmevex.Valronia.Biz.Common.Inform;
using System.ComponentModel.Composition;
using System.Data;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    /// <summary>
    /// Option Service Interface
    /// </summary>
    public interface IOptionService :IDisposable
    {
        #region ServerSetting

        /// <summary>
        /// 配置数据库连接
        /// </summary>
        bool ConfigDatabase(string databaseType, Dictionary<string, string> configInfo);

        /// <summary>
        /// 测试数据库连接
        /// </summary>
        string TestDatabaseConnection(string databaseType, Dictionary<string, string> configInfo);

        void SaveCommunicationSetting(CommunicateSettingModel model);

        /// <summary>
        /// 保存邮件接收/发送服配置
        /// </summary>
        void SavaMailServerConfig(MailServerModel model);

        /// <summary>
        /// 保存列相关的设置
        /// </summary>
        void SaveServiceConfigUserColums(int userId, ServerModel model,string typecode);

        /// <summary>
        /// 生成适应token input的json数据
        /// </summary>
        Dictionary<string, List<KeyValuePair<string, string>>> GetServiceConfigUserColums(string lang, string keys);

        /// <summary>
        /// 获取邮件服务器配置
        /// </summary>
        MailServer GetMailServer();

        /// <summary>
        /// 验证SMTP地址是否可用
        /// </summary>
        int TestSmtpSendMail(MailServerModel model);

        /// <summary>
        /// 验证POP地址是否可用
        /// </summary>
        void TestPopReceiveMail(MailServerModel model);

        #endregion

        /// <summary>
        /// 导出服务器设置
        /// </summary>
        string ExportConfigSettingsAsync(string connetFlag);
        /// <summary>
        /// Takes the same connection-flag argument as ExportConfigSettingsAsync above, and both
        /// return strings here, whereas IOptionServer returns bytes from the unsuffixed one.
        /// </summary>
        string ExportConfigSettingsAsyncS(string connetFlag);

        string ExportConfigSettings();

        /// <summary>
        /// 导出组件设置
        /// </summary>
        void ExportComponentSettings(string target,List<string> components);


        /// <summary>
        /// 获取配置信息
        /// </summary>
        Dictionary<string, string> GetConfigSettings(HttpPostedFileBase file);

        //文件流数据导入
        bool ImportConfigSettings(byte[] bytes);

        /// <summary>
        /// Both imports take an action type and return a string map; the first reads raw bytes, the
        /// second a file path, and neither returns a bool like ImportConfigSettings.
        /// </summary>
        Dictionary<string, string> ImportConfigSettingsAsync(byte[] bytes, string actionType);
        Dictionary<string, string> ImportConfigSettingsPathAsync(string path, string actionType);


        void RestarGaiaService(string type);

        /// <summary>
        /// 保存接收邮件主题和内容参数设置
        /// </summary>
        void SaveSendMailConfig(SendMailModel model);

        /// <summary>
        /// 设置邮件模板配置
        /// </summary>
        void SaveMailTemplateConfig(SendMailModel model);

        /// <summary>
        /// 获取邮件模板设置参数
        /// </summary>
        SendMailModel GetMailTemplate(SendMailModel model);

        /// <summary>
        /// 添加帐单配置
        /// </summary>
        void AddAmountConfig(BillingAmountModel model);

        /// <summary>
        /// 编辑帐单配置
        /// </summary>
        void UpdateAmountConfig(BillingAmountModel model);

        /// <summary>
        /// 删除帐单配置
        /// </summary>
        void DeleteAmountConfig(BillingAmountModel model);


        /// <summary>
        /// 自动计算计费公式
        /// </summary>
        FormulaModel AutoCalculate(FormulaModel model, string p);

        /// <summary>
        /// 保存http设置
        /// </summary>
        void SaveHttpConfig(HttpSettingModel model);

        /// <summary>
        /// 基于tcp订阅模式，客户管理工具发送http通知功能
        /// </summary>
        Dictionary<string, string> TestHttpConnection(HttpSettingModel model);

        /// <summary>
        /// http设置tcp订阅类型
        /// </summary>
        HttpSettingModel GetHttpConfig();

        CommunicateSettingModel GetCommunicationSetting();

        bool SetISSSetting(int idleTime);

        string GetAdUserInfo(string name, string comment, string type);

        bool RegisterAdUser(List<string> list);

        /// <summary>
        /// Takes a DataTable between two strings named p and p_2 and returns a string; this member
        /// has no counterpart in IOptionServer.
        /// </summary>
        string ExecuteDBAggregate(string p, DataTable table,string p_2);

        bool RegisterAdUserGroup(List<string> list);

        void DeleteLog(DeleteLogModel model);

        /// <summary>
        /// DeleteLog returns nothing, so a caller needing a result for the same model uses this
        /// string-returning variant.
        /// </summary>
        string DeleteLogAsync(DeleteLogModel model);

        void PrinterJobAccount(string path,bool userTableEnabled);

        bool SaveWebServerConfig(Dictionary<string, string> config);

        string GetServiceFileLocation();

        /// <summary>
        /// Takes a config name and returns its entries as a string map.
        /// </summary>
        Dictionary<string, string> GetSystemConfig(string configName);

        string[] NetShareList(string selectPath);

        Dictionary<string, string> CreateCardTable(string attributeid, bool userTableEnable);

        void RestartScheduler();

        string CheckServiceStatus();

        bool CheckFileExist(string path);

        void SaveMailConfig(Dictionary<string, string> dic);
        /// <summary>
        /// Takes the port and website as strings and returns a map from string keys to integers
        /// rather than a single flag.
        /// </summary>
        Dictionary<string, int> IsExistIISWebserverPort(string port, string website);
        bool GetHiddenSettingFlag();
        /// <summary>
        /// GetHiddenSettingFlag reads a bool with no arguments, while this setter takes a whole
        /// model and returns a bool.
        /// </summary>
        bool SetHiddenSettingFlag(HiddenSettingModel model);
    }
}
