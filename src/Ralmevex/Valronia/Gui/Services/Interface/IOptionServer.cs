/*
 * Declares the option-server contract for system settings: log deletion, database connection,
 * communication, mail, HTTP, billing formulas, configuration export and import, service restarts
 * and assorted host checks. It extends IDisposable, so each holder of an instance owns it and must
 * dispose it. Results come back as primitives, byte arrays, string dictionaries or model types, so
 * callers parse each one in its own shape. IOptionService declares nearly the same members, but
 * several of its export methods return strings where this contract returns bytes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Ralmevex.Valronia.Gui.Models;
using Ralmevex.Valronia.Biz.Common.Inform;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    public interface IOptionServer : IDisposable
    {
        void DeleteLog(DeleteLogModel model);
        /// <summary>
        /// DeleteLog returns nothing, so only this variant gives the caller a string result for the
        /// same model.
        /// </summary>
        string DeleteLogAsync(DeleteLogModel model);
        //serverconfig
        string TestDatabaseConnection(string databaseType, Dictionary<string, string> configInfo);
        /// <summary>
        /// Takes the same database type and key-value map as TestDatabaseConnection, so one map can
        /// be passed to both; this returns a bool where the test returns a string.
        /// </summary>
        bool ConfigDatabase(string databaseType, Dictionary<string, string> configInfo);

        //communicationconfig
        void SaveCommunicationSetting(CommunicateSettingModel model);

        /// <summary>
        /// 保存邮件接收/发送服配置
        /// </summary>
        void SavaMailServerConfig(MailServerModel model);

        /// <summary>
        /// 设置邮件模板配置
        /// </summary>
        void SaveMailTemplateConfig(SendMailModel model);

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

        //data transport
        byte[] ExportConfigSettings();
        /// <summary>
        /// Both connection-flag exports take the same argument; this one yields bytes and the next
        /// a string, while the parameterless ExportConfigSettings above also yields bytes.
        /// </summary>
        byte[] ExportConfigSettingsAsync(string connetFlag);
        string ExportConfigSettingsAsyncS(string connetFlag);





        byte[] ExportComponentSettings(List<string> exportComponents);

        bool ImportConfigSettings(byte[] bytes);

        /// <summary>
        /// Unlike ImportConfigSettings, which returns a bool, both these imports take an action
        /// type and return a string map, reading either raw bytes or a file path.
        /// </summary>
        Dictionary<string, string> ImportConfigSettingsAsync(byte[] bytes, string actionType);
        Dictionary<string, string> ImportConfigSettingsPathAsync(string path, string actionType);

        void RestarGaiaService(string type);


        /// <summary>
        /// 保存接收邮件主题和内容参数设置
        /// </summary>
        void SaveSendMailConfig(SendMailModel model);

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
        FormulaModel AutoCalculate(FormulaModel model, string item);




        /// <summary>
        /// 保存http设置
        /// </summary>
        void SaveHttpConfig(HttpSettingModel model);

        /// <summary>
        /// http设置tcp订阅类型
        /// </summary>
        HttpSettingModel GetHttpConfig();

        /// <summary>
        /// 基于tcp订阅模式，客户管理工具发送http通知功能
        /// </summary>
        Dictionary<string, string> TestHttpConnection(HttpSettingModel model);

        CommunicateSettingModel GetCommunicationSetting();

        bool SetISSSetting(int idleTime);

        string GetAdUserInfo(string name, string comment, string type);

        bool RegisterAdUser(List<string> list);

        bool RegisterAdUserGroup(List<string> list);

        void PrinterJobAccount(string path, bool userTableEnabled);

        bool SaveWebServerConfig(Dictionary<string, string> config);

        string GetServiceFileLocation();

        Dictionary<string, string> GetSystemConfig(string configName);

        string[] NetShareList(string selectPath);

        Dictionary<string, string> CreateCardTable(string attributeid, bool userTableEnable);

        void RestartScheduler();

        string CheckServiceStatus();

        bool CheckFileExist(string path);

        void SaveMailConfig(Dictionary<string, string> dic);

        Dictionary<string, int> IsExistIISWebserverPort(string port, string website);

        bool GetHiddenSettingFlag();

        bool SetHiddenSettingFlag(HiddenSettingModel model);
    }
}
