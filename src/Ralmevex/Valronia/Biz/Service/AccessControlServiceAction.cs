using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Activation;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.Authentication;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Service;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Models;
using Ralmevex.Valronia.Biz.Service.Action;
using Ralmevex.Valronia.Biz.Service.Action.AccessControlAction;
using Ralmevex.Valronia.Biz.Service.ServiceLog;

namespace Ralmevex.Valronia.Biz.Service
{
    // アクセスコントロ−ルサービス
    [ServiceBehavior(IncludeExceptionDetailInFaults = false)]
    [GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [ServiceContract(ConfigurationName = "AccessControlServiceAction")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class AccessControlServiceAction : BizAction
    {
        #region プリンタ関連

        /// <summary>
        /// 参照先：アクセスコントロール（プリンタ ）－＞プリンタ/グループ機能－＞プリンタ一覧
        /// 参照先：プリンタ一覧－＞ペンのマーク－＞プリンタ利用状況／プリンタ機能
        /// プリンタアクセスコントロール情報を設定する
        /// </summary>
        /// <param name="model">アクセスコントロール情報</param>
        /// <param name="sessionID">セッションID</param>
        /// <returns>戻り値</returns>
        [DoLog]
        [OperationContract(Name = "SetPrinterAccess")]
        public PrinterAccessControlResult SetPrinterAccess(PrinterAccessControlModel model, string sessionID)
        {
            PrinterAccessControlActionAsync action = PrinterAccessControlActionAsync.GetInstance();
            return action.GetResult(model, sessionID);
        }

        /// <summary>
        /// プリンタが設定したアクセスコントロール機能に合わせて、サーバーのアクセスコントロール機能が同じが否かを判別する
        /// </summary>
        /// <param name="model">プリンタアクセスコントロール情報</param>
        /// <param name="sessionID">セッションID</param>
        /// <returns>同するの判別</returns>
        [DoLog]
        [OperationContract(Name = "ComparePrinterAccess")]
        public bool ComparePrinterAccess(PrinterAccessControlModel model, string sessionID)
        {
            ComparePrinterAccessControlAction action = new ComparePrinterAccessControlAction(model);
            action.Run();
            return action.GetResult<bool>();
        }

        /// <summary>
        /// プリンタの機械IDとサーバーの機械切り離しサービスのプリンタ情報が同じですか否か
        /// </summary>
        /// <param name="printerID">プリンタID</param>
        /// <param name="serverID">プリンタの機械ID</param>
        /// <param name="sessionID">セッションID</param>
        /// <returns>同するの判別</returns>
        [DoLog]
        [OperationContract(Name = "ComparePrinterServerID")]
        public bool ComparePrinterServerID(string printerID, string serverID, string sessionID)
        {
            ComparePrinterserverIDAction action = new ComparePrinterserverIDAction(printerID, serverID);
            action.Run();
            return action.GetResult<bool>();
        }

        /// <summary>
        /// プリンタのパスワードのアクセスコントロールのパスワード
        /// </summary>
        /// <param name="printerID">プリンタID</param>
        /// <param name="passWord">パスワード</param>
        /// <param name="sessionID">セッションID</param>
        /// <returns>成功or失敗</returns>
        [DoLog]
        [OperationContract(Name = "SetPrinterPassWord")]
        public bool SetPrinterPassWord(string printerID, string passWord, string sessionID)
        {
            SetPrinterPassWordAction action = new SetPrinterPassWordAction(printerID, passWord);
            action.Run();
            return action.GetResult<bool>();
        }

        /// <summary>
        /// 参照先：アクセスコントロ－ル(グループ)-＞プリンタアクセス制御
        /// 参照先：グループ詳細-＞プリンタアクセス制御
        /// グループのアクセスコントロール情報を設定する
        /// </summary>
        /// <param name="model">アクセスコントロール情報</param>
        /// <param name="sessionID">セッションID</param>
        /// <returns>戻り値</returns>
        [DoLog]
        [OperationContract(Name = "SetPrinterGroupAccess")]
        public PrinterAccessControlResult SetPrinterGroupAccess(PrinterAccessControlModel model, string sessionID)
        {
            PrinterGroupAccessControlActionAsync action = PrinterGroupAccessControlActionAsync.GetInstance();
            return action.GetResult(model, sessionID);
        }

        [DoLog]
        [OperationContract(Name = "GetPrinterJobLogOff")]
        public bool GetPrinterJobLogOff(string type, int printerID)
        {
            GetPrinterJobLogOffAction action = new GetPrinterJobLogOffAction(type, printerID);
            action.Run();
            return action.GetResult<bool>();
        }

        /// <summary>
        /// プリンタアクセスコントロールを取得する
        /// </summary>
        /// <param name="printerID">プリンタID</param>
        /// <param name="syncronize">同期するか否か</param>
        /// <param name="sessionID">セッションID</param>
        /// <returns>アクセスコントロール情報</returns>
        [DoLog]
        [OperationContract(Name = "GetPrinterAccess")]
        public PrinterAccessControlModel GetPrinterAccess(int printerID, bool syncronize, string sessionID)
        {
            GetPrinterAccessControlAction action = new GetPrinterAccessControlAction(printerID,syncronize, sessionID);
            action.Run();
            return action.GetResult<PrinterAccessControlModel>();
        }

        /// <summary>
        /// プリンタグループアクセスコントロールを取得する
        /// </summary>
        /// <param name="groupID">グループID</param>
        /// <param name="sessionID">セッションID</param>
        /// <returns>アクセスコントロール情報</returns>
        [DoLog]
        [OperationContract(Name = "GetPrinterGroupAccess")]
        public PrinterAccessControlModel GetPrinterGroupAccess(int groupID, string sessionID)
        {
            GetPrinterGroupAccessControlAction action = new GetPrinterGroupAccessControlAction(groupID, sessionID);
            action.Run();
            return action.GetResult<PrinterAccessControlModel>();
        }

        /// <summary>
        /// デフォルトプリンタグループアクセスコントロールを取得する
        /// </summary>
        /// <param name="mode">モード</param>
        /// <param name="sessionID">セッションID</param>
        /// <returns>アクセスコントロール情報</returns>
        [DoLog]
        [OperationContract(Name = "GetDefaultPrinterGroupAccess")]
        public PrinterAccessControlModel GetDefaultPrinterGroupAccess(string mode, string sessionID)
        {
            GetDefaultPrinterGroupAccessControlAction action = new GetDefaultPrinterGroupAccessControlAction(mode,sessionID);
            action.Run();
            return action.GetResult<PrinterAccessControlModel>();
        }
        #endregion
        #region ユーザアクセスコントロールの関連
        /// <summary>
        /// ユーザのアクセスコントロール設定を行う
        /// </summary>
        /// <param name="userId">ユーザID</param>
        /// <param name="propertys">プロパティ</param>
        /// <param name="sessionID">セッションID</param>
        [DoLog]
        [OperationContract(Name = "SetUserAccessControl")]
        public void SetUserAccessControl(int userId, Dictionary<String, String> propertys, string sessionID)
        {
            SetUserAccessControlAction action = new SetUserAccessControlAction(userId, propertys);
            action.Run();
        }

        /// <summary>
        /// ユーザのアクセスコントロールを取得する
        /// </summary>
        /// <param name="userId">ユーザID</param>
        /// <param name="sessionID">セッションID</param>
        /// <returns>プロパティと値が含めるアクセスコントロールに関す情報</returns>
        [DoLog]
        [OperationContract(Name = "GetUserAccessControl")]
        public Dictionary<String, String> GetUserAccessControl(Int32 userId, string sessionID)
        {
            GetUserAccessControlAction action = new GetUserAccessControlAction(userId);
            action.Run();
            return action.GetResult<Dictionary<String, String>>();
        }
        #endregion

        #region グループアクセスコントロールの関連

        /// <summary>
        /// グループのアクセスコントロール設定を行う
        /// </summary>
        /// <param name="userGroupId">ユーザグループID</param>
        /// <param name="propertys">プロパティ</param>
        /// <param name="sessionID">セッションID</param>
        [DoLog]
        [OperationContract(Name = "SetUserGroupAccessControl")]
        public void SetUserGroupAccessControl(int userGroupId, Dictionary<String, String> propertys, string sessionID)
        {
            SetUserGroupAccessControlAction action = new SetUserGroupAccessControlAction(userGroupId, propertys);
            action.Run();
        }

        /// <summary>
        /// 最後に収集した時間を更新する
        /// </summary>
        /// <param name="printerId">プリンタID</param>
        /// <returns>判別</returns>
        [DoLog]
        [OperationContract(Name = "NotifyPrinterTime")]
        public bool NotifyPrinterTime(string printerId, string sessionId)
        {
            NotifyPrinterTimeAction action = new NotifyPrinterTimeAction(printerId);
            action.Run();
            return action.GetResult<bool>();
        }

        /// <summary>
        /// 全体プリンタの同期処理
        /// </summary>
        /// <param name="sessionId">セッションID</param>
        [DoLog]
        [OperationContract(Name = "Syncronize")]
        public void Syncronize(string sessionId)
        {
            SyncronizeAction action = new SyncronizeAction();
            action.Run();
        }

        /// <summary>
        /// グループのアクセスコントロール情報を取得する
        /// </summary>
        /// <param name="userGroupId">ユーグループID</param>
        /// <param name="sessionID">セッションID</param>
        /// <returns>プロパティと値が含めるアクセスコントロールに関す情報</returns>
        [DoLog]
        [OperationContract(Name = "GetUserGroupAccessControl")]
        public Dictionary<String, String> GetUserGroupAccessControl(Int32 userGroupId, string sessionID)
        {
            GetUserGroupAccessControlAction action = new GetUserGroupAccessControlAction(userGroupId);
            action.Run();
            return action.GetResult<Dictionary<String, String>>();
        }

        [DoLog]
        [OperationContract(Name = "GetUserGroupPriority")]
        public string GetUserGroupPriority(String sessionID)
        {
            GetUserGroupPriorityAction action = new GetUserGroupPriorityAction(sessionID);
            action.Run();
            return action.GetResult<string>();
        }

        [DoLog]
        [OperationContract(Name = "SetUserGroupPriority")]
        public void SetUserGroupPriority(string groupOrder, string sessionID)
        {
            SetUserGroupPriorityAction action = new SetUserGroupPriorityAction(groupOrder, sessionID);
            action.Run();
        }

        /// <summary>
        /// 課金プロパティを取得する
        /// </summary>
        /// <param name="property">プロパティ</param>
        /// <param name="sessionID">セッションID</param>
        [DoLog]
        [OperationContract(Name = "GetKaKinProperty")]
        public List<string> GetKaKinProperty(string property, string sessionID)
        {
            GetKaKinLogContorlAction action = new GetKaKinLogContorlAction(property);
            action.Run();
            return action.GetResult<List<String>>();
        }

        /// <summary>
        /// コンピュータ名一覧を取得する
        /// </summary>
        /// <param name="adPath">ADパス</param>
        /// <param name="loginName">ログイン名</param>
        /// <param name="adPassword">ADパスワード</param>
        /// <param name="sessionID">セッションID</param>
        [DoLog]
        [OperationContract(Name = "GetComputerName")]
        public List<string> GetComputerName(string adPath, string loginName, string adPassword, string sessionID)
        {
            GetComputerNameAction action = new GetComputerNameAction(adPath, loginName, adPassword);
            action.Run();
            return action.GetResult<List<String>>();
        }

        /// <summary>
        /// コンピュータのユーザ名一覧を取得する
        /// </summary>
        /// <param name="computerName">コンピュータ名</param>
        /// <param name="sessionID">セッションID</param>
        [DoLog]
        [OperationContract(Name = "GetComputerUserName")]
        public List<string> GetComputerUserName(String computerName, string sessionID)
        {
            GetComputerUserAction action = new GetComputerUserAction(computerName);
            action.Run();
            return action.GetResult<List<String>>();
        }

        [DoLog]
        [OperationContract(Name = "GetLogReasonableInterval")]
        public Dictionary<String, int> GetLogReasonableInterval(int pid, string sessionID)
        {
            GetLogReasonableIntervalAction action = new GetLogReasonableIntervalAction(pid);
            action.Run();
            return action.GetResult<Dictionary<String, int>>();
        }

        [DoLog]
        [OperationContract(Name = "GetRestrictionReasonableInterval")]
        public Dictionary<String, int> GetRestrictionReasonableInterval(String actionType, int pid, string sessionID)
        {
            GetRestrictionReasonableIntervalAction action = new GetRestrictionReasonableIntervalAction(actionType, pid);
            action.Run();
            return action.GetResult<Dictionary<String, int>>();
        }

        [DoLog]
        [OperationContract(Name = "RefreshRestrictionNow")]
        public bool RefreshRestrictionNow(int pid, string sessionID)
        {
            RefreshRestrictionNowAction action = new RefreshRestrictionNowAction(pid);
            action.Run();
            return action.GetResult<bool>();
        }
        /// <summary>
        /// ユーザのコストを取得する
        /// </summary>
        /// <param name="userid">ユーザID</param>
        /// <param name="sessionID">セッションID</param>
        [DoLog]
        [OperationContract(Name = "GetUserCost")]
        public string GetUserCost(String userid, string sessionID)
        {
            GetUserCostAction action = new GetUserCostAction(userid,sessionID);
            action.Run();
            return action.GetResult<string>();
        }

        /// <summary>
        /// アクセスコントロールのデバッグメッセージを取得する
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <param name="sessionID">セッションID</param>
        [DoLog]
        [OperationContract(Name = "GetDebugAcessControlMessage")]
        public string GetDebugAcessControlMessage(Dictionary<String, String> message, string sessionID)
        {
            GetDebugAcessControlAction action = new GetDebugAcessControlAction(message, sessionID);
            action.Run();
            return action.GetResult<string>();
        }
        #endregion
    }
}
