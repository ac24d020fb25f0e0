using System.ServiceModel;
using System.Collections.Generic;
using System.Diagnostics;
using System.CodeDom.Compiler;

namespace Ralmevex.Valronia.Pre.Service
{
    /// <summary>
    /// オプション設定ActionClientクラス
    /// </summary>
    [DebuggerStepThrough()]
    [GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class OptionServiceActionClient : ClientBase<OptionServiceAction>, OptionServiceAction
    {
        /// <summary>
        /// 既定のコンストラクタ。
        /// </summary>
        public OptionServiceActionClient()
        {
            
        }

        /// <summary>
        /// 指定したエンドポイントまたは登録されていた既定のエンドポイントを使用する、OptionServiceActionClient クラスの新しいインスタンスを作成します。。
        /// </summary>
        /// <param name="endpointConfigurationName"> 使用するエンドポイント設定の名前。</param>
        public OptionServiceActionClient(string endpointConfigurationName) :
                base(endpointConfigurationName)
        {
        }

        /// <summary>
        /// 指定したエンドポイントまたは登録されていた既定のエンドポイントと指定したリモート アドレスを使用する、OptionServiceActionClient クラスの新しいインスタンスを作成します。。
        /// </summary>
        /// <param name="endpointConfigurationName">使用するエンドポイント設定の名前。</param>
        /// <param name="remoteAddress">このクライアントが接続するサービス エンドポイントのリモート アドレス。</param>
        public OptionServiceActionClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        /// <summary>
        /// 指定したエンドポイントまたは登録されていた既定のエンドポイントと指定したリモート アドレスを使用する、OptionServiceActionClient クラスの新しいインスタンスを作成します。。
        /// </summary>
        /// <param name="endpointConfigurationName"> 使用するエンドポイント設定の名前。</param>
        /// <param name="remoteAddress"> このクライアントが接続するサービス エンドポイントのリモート アドレス。</param>
        public OptionServiceActionClient(string endpointConfigurationName, EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        /// <summary>
        /// 指定したバインディングおよびリモート アドレスを使用する、OptionServiceActionClient クラスの新しいインスタンスを作成します。
        /// </summary>
        /// <param name="binding">使用するバインド。</param>
        /// <param name="remoteAddress">このクライアントが接続するサービス エンドポイントのリモート アドレス。</param>
        public OptionServiceActionClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }


        /// <summary>
        /// ログ削除
        /// </summary>
        /// <param name="model">ログ削除モデル</param>
        public void DeleteLog(Biz.Models.DeleteLogModel model,string sessionID)
        {
            base.Channel.DeleteLog(model,sessionID);
        }


        /// <summary>
        /// ログ削除非同期
        /// </summary>
        /// <param name="model">ログ削除モデル</param>
        public string DeleteLogAsync(Biz.Models.DeleteLogModel model, string sessionID)
        {
            return base.Channel.DeleteLogAsync(model,sessionID);
        }


        /// <summary>
        /// データベース構築処理
        /// </summary>
        /// <param name="databaseType">接続方式(ADO/ODBC)</param>
        /// <param name="configInfo">PrinterMgrSvc.exe.config設定情報</param>
        /// <returns>処理結果(true:ファイル保存成功/false:ファイル保存異常)</returns>
        public bool ConfigDatabase(string databaseType, Dictionary<string, string> configInfo, string sessionId)
        {
            return base.Channel.ConfigDatabase(databaseType, configInfo, sessionId);
        }

        /// <summary>
        /// データベース設定情報保存
        /// </summary>
        /// <param name="configInfo">設定情報</param>
        /// <returns>処理結果  true：成功 false：失敗</returns>
        public bool SaveWebServerConfig(Dictionary<string, string> configInfo, string sessionId)
        {
            return base.Channel.SaveWebServerConfig(configInfo, sessionId);
        }
 
        /// <summary>
        /// Serviceファイルの配置位置を取得する
        /// </summary>
        /// <returns>ファイルの配置位置</returns>
        public string GetServiceFileLocation()
        {
            return base.Channel.GetServiceFileLocation();
        }

        /// <summary>
        /// 接続テスト
        /// </summary>
        /// <param name="databaseType">接続方式(ADO/ODBC)</param>
        /// <param name="configInfo">接続フォームに入力した情報</param>
        /// <returns>表示する表示</returns>
        public string TestDatabaseConnection(string databaseType, Dictionary<string, string> configInfo, string sessionId)
        {
            return base.Channel.TestDatabaseConnection(databaseType, configInfo, sessionId);
        }

        /// <summary>
        /// システム管理のコンフィグファイルの情報を取得する
        /// </summary>
        /// <returns>読込んだ情報</returns>
        public Dictionary<string, string> GetSystemConfig(string configName, string sessionId)
        {
            return base.Channel.GetSystemConfig(configName, sessionId);
        }

        /// <summary>
        /// 通信設定を行う。
        /// </summary>
        /// <param name="model">入力情報</param>
        public void SaveCommunicationSetting(Biz.Models.CommunicateSettingModel model, string sessionID)
        {
            base.Channel.SaveCommunicationSetting(model, sessionID);
        }

        /// <summary>
        /// 通信設定を取得する。
        /// </summary>
        /// <returns>取得情報</returns>
        public Biz.Models.CommunicateSettingModel GetCommunicationSetting(string sessionID)
        {
            return base.Channel.GetCommunicationSetting(sessionID);
        }

        /// <summary>
        /// ISS設定を行うする。
        /// </summary>
        /// <param name="idleTime">入力情報</param>
        public bool SetISSSetting(int idleTime, string sessionID)
        {
            return base.Channel.SetISSSetting(idleTime, sessionID);
        }

        /// <summary>
        /// メール関連の共通設定
        /// </summary>
        public void SavaMailServerConfig(Biz.Models.MailServerModel model, string sessionID)
        {
            base.Channel.SavaMailServerConfig(model, sessionID);
        }

        public Biz.Common.Inform.MailServer GetMailServer(string sessionID)
        {
            Biz.Common.Inform.MailServer m = base.Channel.GetMailServer(sessionID);
            RecoverMailServer(sessionID);
            return m;
        }

        public void RecoverMailServer(string sessionID)
        {
            base.Channel.RecoverMailServer(sessionID);
        }

        /// <summary>
        /// メールSMTP通信テスト
        /// </summary>
        public int TestSmtpSendMail(Biz.Models.MailServerModel model, string sessionID)
        {
            return base.Channel.TestSmtpSendMail(model, sessionID);
        }

        /// <summary>
        /// メールPOP通信テスト
        /// </summary>
        public void TestPopReceiveMail(Biz.Models.MailServerModel model, string sessionID)
        {
            base.Channel.TestPopReceiveMail(model, sessionID);
        }

        /// <summary>
        /// コンフィグ設定のエクスポートを行う。
        /// </summary>
        public byte[] ExportConfigSettings(string sessionID)
        {
            return base.Channel.ExportConfigSettings(sessionID);

        }

        /// <summary>
        /// コンフィグ設定のエクスポートを行う。(非同期)
        /// </summary>
        public byte[] ExportConfigSettingsAsync(string connetFlag, string sessionID)
        {
            return base.Channel.ExportConfigSettingsAsync(connetFlag, sessionID);

        }


        /// <summary>
        /// コンフィグ設定のエクスポートを行う。(非同期)
        /// </summary>
        public string ExportConfigSettingsAsyncS(string connetFlag, string sessionID)
        {
            return base.Channel.ExportConfigSettingsAsyncS(connetFlag,sessionID);

        }

        /// <summary>
        /// コンポネント設定のエクスポートを行う。
        /// </summary>
        public byte[] ExportComponentSettings(List<string> exportComponents, string sessionID)
        {
            return base.Channel.ExportComponentSettings(exportComponents, sessionID);

        }

        /// <summary>
        /// http接続設定のテスト
        /// </summary>
        public Dictionary<string, string> TestHttpConnection(Biz.Models.HttpSettingModel model, string sessionID)
        {
            return base.Channel.TestHttpConnection(model, sessionID);

        }

        /// <summary>
        /// config設定をインポートする。
        /// </summary>
        public bool ImportConfigSettings(byte[] bytes, string sessionID)
        {
            return base.Channel.ImportConfigSettings(bytes, sessionID);

        }

        /// <summary>
        /// config設定をインポートする。(非同期)
        /// </summary>
        public Dictionary<string, string> ImportConfigSettingsAsync(byte[] bytes, string actionType, string sessionID)
        {
            return base.Channel.ImportConfigSettingsAsync(bytes, actionType, sessionID);

        }

        /// <summary>
        /// config設定をインポートする。(非同期)
        /// </summary>
        public Dictionary<string, string> ImportConfigSettingsPathAsync(string path, string actionType, string sessionID)
        {
            return base.Channel.ImportConfigSettingsPathAsync(path, actionType, sessionID);

        }

        /// <summary>
        /// サービスのリスタートを行う
        /// </summary>
        public void RestarGaiaService(string type)
        {
            base.Channel.RestarGaiaService(type);
        }

        /// <summary>
        /// メール通知条件を設定する
        /// </summary>
        public void SaveSendMailConfig(Biz.Models.SendMailModel model, string sessionID)
        {
            base.Channel.SaveSendMailConfig(model,sessionID);
        }

        /// <summary>
        /// メールテンプレートEX－CSVの変更処理
        /// </summary>
        public void SaveMailTemplateConfig(Biz.Models.SendMailModel model, string sessionID)
        {
            base.Channel.SaveMailTemplateConfig(model, sessionID);
        }

        /// <summary>
        /// メールテンプレートEX－CSVの取得処理
        /// </summary>
        public Biz.Models.SendMailModel GetMailTemplate(Biz.Models.SendMailModel model, string sessionID)
        {
            return base.Channel.GetMailTemplate(model, sessionID);
        }

        /// <summary>
        /// 金額を追加
        /// </summary>
        public void AddAmountConfig(Biz.Models.BillingAmountModel model, string sessionID)
        {
            base.Channel.AddAmountConfig(model, sessionID);
        }

        /// <summary>
        /// 金額を設定
        /// </summary>
        public void UpdateAmountConfig(Biz.Models.BillingAmountModel model, string sessionID)
        {
            base.Channel.UpdateAmountConfig(model, sessionID);
        }

        /// <summary>
        /// 金額を削除
        /// </summary>
        public void DeleteAmountConfig(Biz.Models.BillingAmountModel model, string sessionID)
        {
            base.Channel.DeleteAmountConfig(model, sessionID);
        }

        /// <summary>
        /// 料金を算出
        /// </summary>
        public Biz.Models.FormulaModel AutoCalculate(Biz.Models.FormulaModel model, string item, string sessionID)
        {
            return base.Channel.AutoCalculate(model, item, sessionID);
        }

        /// <summary>
        /// http設定を行う
        /// </summary>
        public void SaveHttpConfig(Biz.Models.HttpSettingModel model, string sessionID)
        {
            base.Channel.SaveHttpConfig(model, sessionID);
        }

        /// <summary>
        /// http設定を取得する
        /// </summary>
        public Biz.Models.HttpSettingModel GetHttpConfig(string sessionID)
        {
            return base.Channel.GetHttpConfig(sessionID);
        } 

        /// <summary>
        /// ADユーザ情報を取得する
        /// </summary>
        public string GetAdUserInfo(string name, string comment, string type, string sessionID)
        {
            return base.Channel.GetAdUserInfo(name, comment, type, sessionID);
        }


        /// <summary>
        /// ADユーザ一覧から選択したユーザをADを登録する。
        /// </summary>
        /// <param name="list"></param>
        public bool RegisterAdUser(List<string> list, string sessionID)
        {
            return base.Channel.RegisterAdUser(list, sessionID);
        }

        /// <summary>
        /// ADユーザーグループ一覧から選択したユーザをADを登録する。
        /// </summary>
        /// <param name="list">ユーザーグループ一覧</param>
        public bool RegisterAdUserGroup(List<string> list, string sessionID)
        {
            return base.Channel.RegisterAdUserGroup(list, sessionID);
        }

        /// <summary>
        /// プリンタジョブログファイルへアカウント情報を書き込む
        /// </summary>
        /// <param name="userTableEnable">ユーザテーブル有効フラグ</param>
        public void PrinterJobAccount(string path, bool userTableEnable, string sessionId)
        {
            base.Channel.PrinterJobAccount(path, userTableEnable,sessionId);
        }

        /// <summary>
        /// Print9,JobDeleteで選択したログファイルのログ出力の共有情報を取得する
        /// </summary>
        /// <param name="selectPath"></param>
        /// <param name="sessionId"></param>
        /// <returns></returns>
        public string[] NetShareList(string selectPath, string sessionId)
        {
            return base.Channel.NetShareList(selectPath,sessionId);
        }

        /// <summary>
        /// IDm認証用のユーザカードテーブルを作成する
        /// </summary>
        /// <param name="attributeid">属性ID</param>
        /// <param name="userTableEnable">ユーザテーブル有効フラグ</param>
        /// <param name="sessionId">セッションID</param>
        /// <returns>ステータス、処理件数、所要時間</returns>
        public Dictionary<string,string> CreateCardTable(string attributeid, bool userTableEnable, string sessionId)
        {
            return base.Channel.CreateCardTable(attributeid, userTableEnable, sessionId); ;
        }

        /// <summary>
        /// アプリケーションを再起動する。
        /// </summary>
        /// <param name="sessionId">セッションID</param>
        public void RestartScheduler(string sessionId)
        {
            base.Channel.RestartScheduler(sessionId);
        }

        /// <summary>
        /// サービスのステータスを取得する
        /// </summary>
        /// <param name="sessionId">セッションID</param>
        /// <returns>サービスのステータス</returns>
        public string CheckServiceStatus(string sessionId)
        {
            return base.Channel.CheckServiceStatus(sessionId);
        }

        /// <summary>
        /// 指定ファイルの存在チェック
        /// </summary>
        /// <param name="path">指定ファイル</param>
        /// <param name="sessionId">セッションID</param>
        /// <returns></returns>
        public bool CheckFileExist(string path, string sessionId)
        {
            return base.Channel.CheckFileExist(path, sessionId);
        }

        /// <summary>
        /// メール通知設定を行う
        /// </summary>
        /// <param name="dic">メール情報</param>
        /// <param name="sessionId">セッションID</param>
        public void SaveMailConfig(Dictionary<string,string> dic, string sessionId)
        {
            base.Channel.SaveMailConfig(dic, sessionId);
        }

        /// <summary>
        /// 解析出力機能以外で使用しているポートと同一のIISポート番号か
        /// </summary>
        /// <param name="port">IPポート</param>
        /// <param name="website">Web Site</param>
        /// <param name="sessionId">セッションID</param>
        /// <returns>比較結果</returns>
        public Dictionary<string, int> IsExistIISWebserverPort(string port, string website, string sessionId)
        {
            return base.Channel.IsExistIISWebserverPort(port, website, sessionId);
        }

        /// <summary>
        /// 非表示設定確認
        /// </summary>
        public bool GetHiddenSettingFlag()
        {
            return base.Channel.GetHiddenSettingFlag();
        }

        /// <summary>
        /// 非表示設定切替
        /// </summary>
        /// <param name="model">非表示設定モデル</param>
        /// <returns></returns>
        public bool SetHiddenSettingFlag(Biz.Models.HiddenSettingModel model)
        {
            return base.Channel.SetHiddenSettingFlag(model);
        }
    }
}
