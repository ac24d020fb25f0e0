/*
 * Gives the web layer a MEF-exported ISchedulerEditor that forwards scheduling requests to a
 * remote scheduler service through one SchedulerServiceActionClient. Every operation reads that
 * client through the HostPre property, which creates it on first use and rebuilds it after a
 * fault. Each call appends the current ASP.NET session ID as the last argument. Gui models such as
 * SchedulerObject, DeleteLogModel and InfomationAddModel are converted to their Biz forms before
 * the call. The few results that carry models are converted back, while dictionaries, lists and
 * strings pass through unchanged. Dispose closes the shared client.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ServiceModel;

using Ralmevex.Valronia.Gui.Models;
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Pre.Common;
using System.Web;
using Ralmevex.Valronia.Pre.Common.Service;

namespace Ralmevex.Valronia.Pre.Service
{
    /// <summary>
    /// SchedulerServiceクラス
    /// </summary>
    [Export(typeof(ISchedulerEditor))]
    public class SchedulerService : PreService, ISchedulerEditor
    {
        /// <summary>
        /// schedulerHost
        /// </summary>
        /// <returns></returns>
        private SchedulerServiceActionClient hostPre;

        /// <summary>
        /// 接続処理
        /// </summary>
        /// <returns></returns>
        private SchedulerServiceActionClient HostPre
        {
            // The getter builds the client lazily, so callers never need to call Init before the
            // first request.
            get
            {
                // Only a null client or one in the Faulted state triggers a rebuild, since a
                // faulted channel cannot be reused. A client in the Closed state, for example
                // after Dispose, is returned as it is.
                if (hostPre == null || hostPre.State == CommunicationState.Faulted)
                {
                    // Init assigns the new client through the setter, so hostPre is non-null when
                    // the next line returns it.
                    Init();
                }
                return hostPre;
            }
            set
            {
                hostPre = value;
            }
        }

        /// <summary>
        /// 初期処理
        /// </summary>
        protected override void Init()
        {
            // The binding and address come from GetBinding and GetEndpointAddress, so every
            // rebuild targets the endpoint those methods report at that moment.
            HostPre = new SchedulerServiceActionClient(GetBinding(), GetEndpointAddress());
            // Reading this.HostPre here does not recurse, because the client just constructed is
            // not Faulted and the getter returns it directly. The behaviour is applied again on
            // every rebuild because each new client has its own Endpoint.
            Ralmevex.Valronia.Biz.Common.Service.KnownTypesOperationBehavior.Apply(this.HostPre.Endpoint, 65536000);
        }

        /// <summary>
        /// 相置
        /// </summary>
        public override void Dispose()
        {
            // Goes through the getter, so when no client exists yet or the current one is Faulted,
            // a new client is created and then closed.
            HostPre.Close();
        }

        /// <summary>
        /// スケジュール登録
        /// </summary>
        /// <param name="obj"></param>
        public void AddScheduler(SchedulerObject obj,Dictionary<string, string> dic)
        {
            // HttpContext.Current must be set with session state available. Outside an HTTP
            // request it is null, and this line throws NullReferenceException; the same holds for
            // every method below that reads the session ID.
            HostPre.AddScheduler(obj.ToBizSchedulerObject(),dic, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }
        /// <summary>
        /// スケジュール登録
        /// </summary>
        /// <param name="obj"></param>
        public void AddScheduler(SchedulerObject obj, Dictionary<string, List<string>> dic)
        {
            // The overload is chosen by the dictionary type: List<string> values go to the
            // client's AddSchedulerL operation, and string values go to AddScheduler above.
            HostPre.AddSchedulerL(obj.ToBizSchedulerObject(), dic, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }
        /// <summary>
        /// スケジュール更新
        /// </summary>
        /// <param name="obj"></param>
        public void UpdateScheduler(SchedulerObject obj, Dictionary<string, string> dic)
        {
            // Update counterpart of the string-valued AddScheduler. The schedule object is
            // converted by ToBizSchedulerObject on each call.
            HostPre.UpdateScheduler(obj.ToBizSchedulerObject(),dic, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }
        /// <summary>
        /// スケジュール更新
        /// </summary>
        /// <param name="obj"></param>
        public void UpdateScheduler(SchedulerObject obj, Dictionary<string, List<string>> dic)
        {
            // List-valued conditions go to UpdateSchedulerL, mirroring the AddScheduler overload
            // pair.
            HostPre.UpdateSchedulerL(obj.ToBizSchedulerObject(), dic, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// ページカウント通知メールスケジュール登録
        /// </summary>
        /// <param name="obj"></param>
        public void AddPageCountMailScheduler(SchedulerObject obj)
        {
            // Takes no condition dictionary; only the converted schedule object and the session ID
            // are sent.
            HostPre.AddPageCountMailScheduler(obj.ToBizSchedulerObject(), HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// ページカウント通知メールスケジュール更新
        /// </summary>
        /// <param name="obj"></param>
        public void UpdatePageCountMailScheduler(SchedulerObject obj)
        {
            // Update pair of AddPageCountMailScheduler, with the same two arguments.
            HostPre.UpdatePageCountMailScheduler(obj.ToBizSchedulerObject(), HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        ///レポートのスケジュールを登録する。
        /// </summary>
        /// <param name="obj">レポートのスケジュールを</param>
        public void AddReportLogScheduler(SchedulerObject obj,Dictionary<string,List<string>> dic)
        {
            // The report conditions are forwarded as a dictionary of string lists, unchanged.
            HostPre.AddReportLogScheduler(obj.ToBizSchedulerObject(),dic, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        ///ジョブログのスケジュールを登録する。
        /// </summary>
        /// <param name="obj">ジョブログのスケジュールを</param>
        public void AddJobLogScheduler(SchedulerObject obj, List<string> addTimeList)
        {
            // addTimeList is forwarded as given, with no parsing or check in this class.
            HostPre.AddJobLogScheduler(obj.ToBizSchedulerObject(), addTimeList, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        ///印刷制限ログのスケジュールを登録する。
        /// </summary>
        /// <param name="obj">印刷制限ログのスケジュールを</param>
        public void AddRestrictionScheduler(SchedulerObject obj, List<string> addTimeList)
        {
            // Same argument shape as AddJobLogScheduler, sent to the restriction-log operation
            // instead.
            HostPre.AddRestrictionScheduler(obj.ToBizSchedulerObject(), addTimeList, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }
        /// <summary>
        /// 収集時間取得
        /// </summary>
        /// <returns></returns>
        public List<string> GetJobLogScheduler(string actionType, string PrinterID)
        {
            // actionType and PrinterID are forwarded, and the returned list of strings goes back
            // to the caller without conversion.
            return HostPre.GetJobLogScheduler(actionType, PrinterID, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// 収集時間取得
        /// </summary>
        /// <returns></returns>
        public List<string> GetRestrictionScheduler(string actionType, string PrinterID)
        {
            // Restriction-log counterpart of GetJobLogScheduler, with the same arguments and a raw
            // list result.
            return HostPre.GetRestrictionScheduler(actionType, PrinterID, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }
        /// <summary>
        ///ジョブログのスケジュールを更新する。
        /// </summary>
        public void UpdataJobLogScheduler(SchedulerObject obj, bool isAlive, List<string> timeList)
        {
            // isAlive and timeList travel alongside the converted object. The method keeps the
            // spelling UpdataJobLogScheduler used by the client.
            HostPre.UpdataJobLogScheduler(obj.ToBizSchedulerObject(), isAlive, timeList, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }
        /// <summary>
        ///レポートのスケジュールを更新する。
        /// </summary>
        public void UpdateReportLogScheduler(SchedulerObject obj, Dictionary<string, List<string>> dic)
        {
            // Update pair of AddReportLogScheduler, with the same argument shapes.
            HostPre.UpdateReportLogScheduler(obj.ToBizSchedulerObject(), dic, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }


        /// <summary>
        /// スケジュール登録
        /// </summary>
        /// <param name="obj"></param>
        public void AddPrinterLogonScheduler(SchedulerObject obj,string searchType,Dictionary<string, string> dic)
        {
            // searchType is passed between the converted schedule object and the conditions, in
            // the order the client operation takes them.
            HostPre.AddPrinterLogonScheduler(obj.ToBizSchedulerObject(), searchType, dic, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// スケジュール更新
        /// </summary>
        /// <param name="obj"></param>
        public void UpdatePrinterLogonScheduler(SchedulerObject obj, string searchType, Dictionary<string, string> dic)
        {
            // Update pair of AddPrinterLogonScheduler, with the same arguments.
            HostPre.UpdatePrinterLogonScheduler(obj.ToBizSchedulerObject(), searchType, dic, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }


        /// <summary>
        /// スケジュール処理種別取得
        /// </summary>
        /// <param name="schedulerType">スケジュール種別</param>
        /// <returns>スケジュール処理種別</returns>
        public string GetSchedulerList(string schedulerType)
        {
            // Calls the client operation spelled GetScheduerList and returns its string result
            // unchanged.
            return  HostPre.GetScheduerList(schedulerType, HttpContext.Current.ApplicationInstance.Session.SessionID); 
        }

        /// <summary>
        /// スケジュール取得
        /// </summary>
        /// <param name="schedulerName">スケジュール名</param>
        /// <returns>スケジュール</returns>
        public SchedulerObject GetScheduler(string schedulerName)
        {
            // The result here is a model rather than a string or dictionary, so the Biz schedule
            // is converted back to a Gui SchedulerObject with ToGuiSchedulerObject before it is
            // returned.
            return HostPre.GetScheduler(schedulerName, HttpContext.Current.ApplicationInstance.Session.SessionID).ToGuiSchedulerObject();
        }

        /// <summary>
        /// スケジュール削除
        /// </summary>
        /// <param name="actionName">アクション名</param>
        public void DeleteScheduler(string actionName)
        {
            // Deletes by action name; no model conversion is involved.
            HostPre.DeleteScheduler(actionName, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// ログ削除（システム管理画面）
        /// </summary>
        /// <param name="model">ログ削除モデル</param>
        public void UpdateDelLogScheduler(DeleteLogModel model)
        {
            // Uses the DeleteLogModelEx conversion, so only IsAlive, DelLogDate, Execute and
            // ConnetFlagKey reach the service.
            HostPre.UpdateDelLogScheduler(model.ToBizDeleteLogModel(), HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// ログ削除データ取得（システム管理画面）
        /// </summary>
        /// <returns>ログ削除データ</returns>
        public Dictionary<string, string> GetDelLogScheduler()
        {
            // Returns the settings as a string dictionary straight from the service rather than as
            // a DeleteLogModel, so callers read keys instead of properties.
            return HostPre.GetDelLogScheduler(HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// 定期収集実行間隔更新（システム管理画面）
        /// </summary>
        /// <param name="model">定期収集実行間隔モデル</param>
        public void UpdateColIntervalScheduler(CollectionIntervalModel model)
        {
            // The collection-interval model is converted by ToBizCollectionIntervalModel before
            // sending.
            HostPre.UpdateColIntervalScheduler(model.ToBizCollectionIntervalModel(), HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// 定期収集実行間隔データ取得（システム管理画面）
        /// </summary>
        /// <returns>定期収集実行間隔データ</returns>
        public Dictionary<string, string> GetColIntervalScheduler()
        {
            // Raw dictionary result, like GetDelLogScheduler; it is not converted back to
            // CollectionIntervalModel.
            return HostPre.GetColIntervalScheduler(HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// 月次締日更新（システム管理画面）
        /// </summary>
        /// <param name="model">月次締日モデル</param>
        public void UpdateCutOffDayScheduler(CutOffDayModel model)
        {
            // The cut-off day model is converted by ToBizCutOffDayModel before sending.
            HostPre.UpdateCutOffDayScheduler(model.ToBizCutOffDayModel(), HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// 月次締日データ取得（システム管理画面）
        /// </summary>
        /// <returns>月次締日データ</returns>
        public Dictionary<string, string> GetCutOffDayScheduler()
        {
            // Raw dictionary result; it is not converted back to CutOffDayModel.
            return HostPre.GetCutOffDayScheduler(HttpContext.Current.ApplicationInstance.Session.SessionID);
        }


        /// <summary>
        /// プリンタ情報取得スケジュール登録（システム管理画面）
        /// </summary>
        /// <param name="model">プリンタ情報取得登録モデル</param>
        /// <returns>プリンター機種リスト</returns>
        public string AddPrinterInfomationScheduler(InfomationAddModel model)
        {
            // The only add operation in this class that returns a value; the string from the
            // service is passed back unchanged.
            return HostPre.AddPrinterInfomationScheduler(model.ToBizModel(), HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// プリンタ情報取得スケジュール更新（システム管理画面）
        /// </summary>
        /// <param name="model">プリンタ情報取得更新モデル</param>
        public void UpdatePrinterInfomationScheduler(InfomationAddModel model)
        {
            // Uses the same ToBizModel conversion of InfomationAddModel as the add operation.
            HostPre.UpdatePrinterInfomationScheduler(model.ToBizModel(), HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// GAINF取得スケジュール保存（ライセンス画面）
        /// </summary>
        /// <param name="model">GAINF取得登録モデル</param>
        public void SaveGaiaInfomationScheduler(InfomationAddModel model)
        {
            // Shares the InfomationAddModel type and its ToBizModel conversion with the printer
            // information schedule, but calls a separate client operation.
            HostPre.SaveGaiaInfomationScheduler(model.ToBizModel(),HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// プリンタ情報取得スケジュール取得（システム管理画面）
        /// </summary>
        /// <param name="actionName">アクション名</param>
        /// <returns>プリンタ情報取得モデル</returns>
        public InfomationAddModel GetPrinterInfomationScheduler(string actionName)
        {
            // tmp holds the Biz model returned by the service.
            var tmp=HostPre.GetPrinterInfomationScheduler(actionName,HttpContext.Current.ApplicationInstance.Session.SessionID);
            // The Biz model is converted back to the Gui InfomationAddModel with ToGuiModel.
            return tmp.ToGuiModel();
        }

        /// <summary>
        /// GAINF取得スケジュール取得（ライセンス画面）
        /// </summary>
        /// <param name="actionName">アクション名</param>
        /// <returns>プリンタ情報取得モデル</returns>
        public InfomationAddModel GetGaiaInfomationScheduler(string actionName)
        {
            // Same two-step pattern as GetPrinterInfomationScheduler, against the GAINF operation.
            var tmp = HostPre.GetGaiaInfomationScheduler(actionName, HttpContext.Current.ApplicationInstance.Session.SessionID);
            // The result is converted back with the same ToGuiModel extension.
            return tmp.ToGuiModel();
        }

        /// <summary>
        /// プリンタ情報取得スケジュール削除（システム管理画面）
        /// </summary>
        /// <param name="actionName">アクション名</param>
        public void DeletePrinterInfomationScheduler(string actionName)
        {
            // Removes the schedule by action name. It pairs with the add and update operations
            // above.
            HostPre.DeletePrinterInfomationScheduler(actionName, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// プリンタ状態または異常の情報を取得
        /// </summary>
        /// <param name="statusType">状態種別</param>
        /// <returns>プリンタ状態または異常のリスト</returns>
        public string GetPrinterEventList(string statusType)
        {
            // statusType is forwarded, and the service's string is returned as it is.
            return HostPre.GetPrinterEventList(statusType, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// プリンタ別印刷ジョブ台帳作成スケジュールを追加
        /// </summary>
        /// <param name="obj">スケジュールオブジェクト</param>
        /// <param name="condition">プリンタ別印刷ジョブ台帳条件</param>
        public void AddReportPrinterJobLogScheduler(SchedulerObject obj, Dictionary<string, List<string>> condition)
        {
            // condition is forwarded unchanged alongside the converted schedule object.
            HostPre.AddReportPrinterJobLogScheduler(obj.ToBizSchedulerObject(), condition, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// プリンタ別印刷ジョブ台帳作成スケジュールを更新
        /// </summary>
        /// <param name="obj">スケジュールオブジェクト</param>
        /// <param name="condition">プリンタ別印刷ジョブ台帳条件</param>
        public void UpdateReportPrinterJobLogScheduler(SchedulerObject obj, Dictionary<string, List<string>> condition)
        {
            // Update pair of AddReportPrinterJobLogScheduler, with the same argument shapes.
            HostPre.UpdateReportPrinterJobLogScheduler(obj.ToBizSchedulerObject(), condition, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// ジョブログ削除
        /// </summary>
        /// <param name="deleteTimeList"></param>
        public void DeleteJobLogScheduler(List<string> deleteTimeList, string PrinterID)
        {
            // Takes a time list and PrinterID instead of a schedule object; both are forwarded as
            // given.
            HostPre.DeleteJobLogScheduler(deleteTimeList, PrinterID, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }
        /// <summary>
        /// 印刷制限ログ削除
        /// </summary>
        /// <param name="deleteTimeList"></param>
        public void DeleteRestrictionScheduler(List<string> deleteTimeList, string PrinterID)
        {
            // Restriction-log counterpart of DeleteJobLogScheduler, with the same arguments.
            HostPre.DeleteRestrictionScheduler(deleteTimeList, PrinterID, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// ユーザ向けメール通知登録
        /// </summary>
        /// <param name="obj">スケジュールオブジェクト</param>
        /// <param name="dic">ユーザ向けメール通知条件</param>
        public void AddUserSendMailScheduler(SchedulerObject obj, Dictionary<string, string> dic)
        {
            // The conditions here are string-valued, unlike the list-valued report conditions.
            HostPre.AddUserSendMailScheduler(obj.ToBizSchedulerObject(), dic, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// ユーザ向けメール通知削除
        /// </summary>
        /// <param name="actionName">アクション名(削除に使うキー)</param>
        public void DeleteUserSendMailScheduler(string actionName)
        {
            // Removal is keyed by actionName alone.
            HostPre.DeleteUserSendMailScheduler(actionName, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// 部署別印刷ジョブ台帳作成スケジュールを追加
        /// </summary>
        /// <param name="obj">スケジュールオブジェクト</param>
        /// <param name="condition">部署別印刷ジョブ台帳条件</param>
        public void AddJobLogAggScheduler(SchedulerObject obj, Dictionary<string, List<string>> condition)
        {
            // condition passes through unchanged with the converted schedule object.
            HostPre.AddJobLogAggScheduler(obj.ToBizSchedulerObject(), condition, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// 部署別印刷ジョブ台帳作成スケジュールを更新
        /// </summary>
        /// <param name="obj">スケジュールオブジェクト</param>
        /// <param name="condition">部署別印刷ジョブ台帳条件</param>
        public void UpdateJobLogAggScheduler(SchedulerObject obj, Dictionary<string, List<string>> condition)
        {
            // Update pair of AddJobLogAggScheduler.
            HostPre.UpdateJobLogAggScheduler(obj.ToBizSchedulerObject(), condition, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// ユーザ別利用状況リセット登録
        /// </summary>
        /// <param name="obj">スケジュールオブジェクト</param>
        /// <param name="dic">ユーザ別利用状況リセット条件</param>
        public void AddResetUserUsageExpireScheduler(SchedulerObject obj, Dictionary<string, string> dic)
        {
            // The string-valued conditions are forwarded as given with the converted schedule
            // object.
            HostPre.AddResetUserUsageExpireScheduler(obj.ToBizSchedulerObject(), dic, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// ユーザ別利用状況リセットスケジュールを削除
        /// </summary>
        /// <param name="userTypeId">削除に使うキー</param>
        public void DeleteResetUserUsageExpireScheduler(string userTypeId)
        {
            // Deletion is keyed by userTypeId rather than by an action name.
            HostPre.DeleteResetUserUsageExpireScheduler(userTypeId, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// メール（ユーザ向け）アラートまとめて通知登録
        /// </summary>
        /// <param name="obj">スケジュールオブジェクト</param>
        /// <param name="dic">メール（ユーザ向け）アラートまとめて通知条件</param>
        public void AddMailAlertUserScheduler(SchedulerObject obj, Dictionary<string, string> dic)
        {
            // Same argument shape as AddResetUserUsageExpireScheduler, sent to the mail alert
            // operation.
            HostPre.AddMailAlertUserScheduler(obj.ToBizSchedulerObject(), dic, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// メール（ユーザ向け）アラートまとめて通知スケジュールを削除
        /// </summary>
        /// <param name="userTypeId">削除に使うキー</param>
        public void DeleteMailAlertUserScheduler(string userTypeId)
        {
            // Like DeleteResetUserUsageExpireScheduler, deletion is keyed by userTypeId.
            HostPre.DeleteMailAlertUserScheduler(userTypeId, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        ///系統を指定して削除する。
        /// </summary>
        /// <param name="actionType">actionType</param>
        public void DeleteSchedulerByActionType(string actionType, string printerID)
        {
            // Forwards both actionType and printerID together with the session ID.
            HostPre.DeleteSchedulerByActionType(actionType, printerID, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// システムエラーなどのスケジュールを削除する。
        /// </summary>
        /// <param name="actionName"></param>
        public void DeleteSysErrorEvent(string actionName)
        {
            // Deletes by actionName, like DeleteScheduler, through its own client operation.
            HostPre.DeleteSysErrorEvent(actionName, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }
    }
}
