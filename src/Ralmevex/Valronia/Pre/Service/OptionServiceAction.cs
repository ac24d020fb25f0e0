using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ServiceModel;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Pre.Service
{
    [GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [ServiceContract(ConfigurationName = "OptionServiceAction")]
    public interface OptionServiceAction
    {
        [OperationContract]
        void DeleteLog(DeleteLogModel model, string sessionID);
        [OperationContract]
        string DeleteLogAsync(DeleteLogModel model, string sessionID);

        //DB Configuration
        [OperationContract]
        bool ConfigDatabase(string databaseType, Dictionary<string, string> configInfo, string sessionId);
        //Webserver Configuration
        [OperationContract]
        bool SaveWebServerConfig(Dictionary<string, string> configInfo, string sessionId);
        [OperationContract]
        string GetServiceFileLocation();
        [OperationContract]
        string TestDatabaseConnection(string databaseType, Dictionary<string, string> configInfo, string sessionId);

        [OperationContract]
        Dictionary<string, string> GetSystemConfig(string configName, string sessionId);
        //3.3の日付変動
        [OperationContract]
        void SaveCommunicationSetting(CommunicateSettingModel model, string sessionID);
        [OperationContract]
        CommunicateSettingModel GetCommunicationSetting(string sessionID);
        //以上
        //通信の時間監視設定
		[OperationContract]
		bool SetISSSetting(int idleTime, string sessionID);
        [OperationContract]
        void SavaMailServerConfig(MailServerModel model, string sessionID);
        [OperationContract]
        MailServer GetMailServer(string sessionID);
        [OperationContract]
        void RecoverMailServer(string sessionID);
        [OperationContract]
        int TestSmtpSendMail(MailServerModel model, string sessionID);
        [OperationContract]
        void TestPopReceiveMail(MailServerModel model, string sessionID);

        //Configuration Export&&Import
        [OperationContract]
        byte[] ExportConfigSettings(string sessionID);
        [OperationContract]
        byte[] ExportConfigSettingsAsync(string connetFlag, string sessionID);
        [OperationContract]
        string ExportConfigSettingsAsyncS(string connetFlag, string sessionID);
        [OperationContract]
        byte[] ExportComponentSettings(List<string> exportComponents, string sessionID);
        [OperationContract]
        bool ImportConfigSettings(byte[] bytes, string sessionID);
        [OperationContract]
        Dictionary<string, string> ImportConfigSettingsAsync(byte[] bytes, string actionType,string sessionID);
        [OperationContract]
        Dictionary<string, string> ImportConfigSettingsPathAsync(string path, string actionType, string sessionID);

        [OperationContract]
        void RestarGaiaService(string type);
        //VALRONIA3.0 新規作成FR-DM003-009
        //3.3以下の修正を行う
        [OperationContract]
        void SaveSendMailConfig(SendMailModel model, string sessionID);
        [OperationContract]
        void SaveMailTemplateConfig(SendMailModel model, string sessionID);
        [OperationContract]
        SendMailModel GetMailTemplate(SendMailModel model, string sessionID);
        //以上
        //1.9E 02間課金チャート関連処理
        [OperationContract]
        void AddAmountConfig(BillingAmountModel model, string sessionID);
        [OperationContract]
        void UpdateAmountConfig(BillingAmountModel model, string sessionID);
        [OperationContract]
        void DeleteAmountConfig(BillingAmountModel model, string sessionID);
        [OperationContract]
        FormulaModel AutoCalculate(FormulaModel model,string item, string sessionID);
        //1.9E 10
        [OperationContract]
        void SaveHttpConfig(HttpSettingModel model, string sessionID);
        [OperationContract]
        Dictionary<string, string> TestHttpConnection(HttpSettingModel model, string sessionID);
        [OperationContract]
        HttpSettingModel GetHttpConfig(string sessionID);
        [OperationContract]
        string GetAdUserInfo(string name, string comment, string type, string sessionID);
        [OperationContract]
        bool RegisterAdUser(List<string> list,string sessionID);
        [OperationContract]
        bool RegisterAdUserGroup(List<string> list, string sessionID);
        #region 追加
        //プリンタジョブログ集計用ユーザーテーブル作成
        [OperationContract]
        void PrinterJobAccount(string path, bool userTableEnable, string sessionId);
        #region add
        [OperationContract]
        string[] NetShareList(string selectPath,string sessionId);
        [OperationContract]
        Dictionary<string, string> CreateCardTable(string attributeid, bool userTableEnable, string sessionId);
        [OperationContract]
        void RestartScheduler(string sessionId);
        //Gaiaサービス状態取得処理
        [OperationContract]
        string CheckServiceStatus(string sessionId);
        [OperationContract]
        bool CheckFileExist(string path, string sessionId);
        [OperationContract]
        void SaveMailConfig(Dictionary<string, string> dic, string sessionId);
        #endregion
        #endregion

        //WebPort設定及びIIS設定
        [OperationContract]
        Dictionary<string, int> IsExistIISWebserverPort(string port, string website, string sessionId);

        [OperationContract]
        bool GetHiddenSettingFlag();

        [OperationContract]
        bool SetHiddenSettingFlag(HiddenSettingModel model);
    }
}
