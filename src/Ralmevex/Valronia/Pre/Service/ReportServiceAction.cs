using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Activation;



namespace Ralmevex.Valronia.Pre.Service
{
    // 注意: ここでインターフェイス名 "ReportServiceAction" を変更する場合は、App.config 内の "ReportServiceAction" への参照も更新してください。
    [ServiceContract(ConfigurationName = "ReportServiceAction")]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public interface ReportServiceAction
    {
        //<?wsdl>
        /// <summary>
        /// ユーザへページ印刷数を月次チャートの情報を取得する
        /// </summary>
        /// <param name="condition">条件</param>
        /// <param name="ref String">チャートの情報</param>
        [OperationContract]
        Dictionary<String, String> GetPrintPageCountReportChart(Dictionary<String, List<String>> condition,String sessionID);

        //</?wsdl>

        ///<?wsdl>
        /// <summary>
        /// サプライ使用量を月次チャートの情報を取得する、グループ別使用量と機種別比率の情報
        /// </summary>
        /// <param name="condition">condition</param>
        /// <param name="ref String">チャートの情報</param>
        [OperationContract]
        Dictionary<String, String> GetSuppliesUsage(Dictionary<String, List<String>> condition,String sessionID);
        //</?wsdl>

        //<?wsdl>
        /// <summary>
        /// 加盟店別発生不具合欠陥集計表を出力する、グループ別使用量と機種別
        /// </summary>
        /// <param name="condition">condition</param>
        /// <returns>CSV of output data</returns>
		[OperationContract]
		string GetAlertLog(Dictionary<String, String> conditon, String sessionID);
        //</?wsdl>

        //<?wsdl>
        /// <summary>
        /// スケジュールログ
        /// </summary>
        /// <param name="condition">condition</param>
        /// <returns></returns>
        [OperationContract]
        Dictionary<String, String> GetScheduleLog(Dictionary<String, List<String>> condition,String sessionID);
        //</?wsdl>

        //<?wsdl>
        /// <summary>
        /// ログインログ： GetLoginLog
        /// </summary>
        /// <param name="condition">condition</param>
        /// <param name="ref String">チャートの情報</param>
        [OperationContract]
        Dictionary<String, String> GetLoginLog(Dictionary<String, List<String>> condition,String sessionID);
        //</?wsdl>
		[OperationContract]
		Dictionary<String, String> GetPrinterJobLog(Dictionary<String, List<String>> condition, String sessionId);
        //<?wsdl>
        /// <summary>
        /// Supplies discrimination log：GetStatusLogReport
        /// </summary>
        /// <param name="condition">condition</param>
        /// <param name="ref String">チャートの情報</param>
        [OperationContract]
        Dictionary<String, String> GetStatusLogReport(Dictionary<String, List<String>> condition,String sessionID);
        //</?wsdl>

        //<?wsdl>
		///<summary>
		///GetEvaticReport
		///</summary>
		///<param name="condition"></param>
		/// <param name="ref String">チャートの情報</param>
		[OperationContract]
		Dictionary<String, String> GetEvaticReport(Dictionary<String, List<String>> condition, String sessionID);
        //</?wsdl>

        //<?wsdl>
		///<summary>
		///GetAmountInfoReport
		///</summary>
		///<param name="condition"></param>
		/// <param name="ref String">チャートの情報</param>
		[OperationContract]
        Dictionary<String, String> GetAmountInfoReport(Dictionary<String, List<String>> condition, String sessionID);
        //</?wsdl>

        //<?wsdl>
		///<summary>
		///GetPrinterErrorLog
		///</summary>
		///<param name="condition"></param>
		/// <param name="ref String">チャートの情報</param>
		[OperationContract]
		Dictionary<String, String> GetPrinterErrorLog(Dictionary<String, List<String>> condition, String sessionID);
        //</?wsdl>

        //<?wsdl>
        ///<summary>
        ///GetMngDataReport
        ///</summary>
        ///<param name="xmlID"></param>
		[OperationContract]
		string GetMngDataReport(String xmlID, List<String> printerList, String viewFormat, String sessionID);
        //</?wsdl>
        //VALRONIA3.0 新規作成 FR-AD004-002
        //<?wsdl>
        /// <summary>
        /// GetPrinterJobLogAggregat
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="sessionId"></param>
        /// <returns></returns>
        [OperationContract]
		Dictionary<string, string> GetPrinterJobLogAggregate(Dictionary<String, List<String>> condition, String sessionId);
        //</?wsdl>
        //VALRONIA3.0 新規作成 FR-AD004-002

        //<?wsdl>
        /// <summary>
        /// GetTonerLimit
        /// </summary>
        /// <param name="printerid"></param>
        /// <param name="sessionId"></param>
        /// <returns></returns>
        [OperationContract]
        Dictionary<string, string> GetTonerLimit(int printerid, string sessionId);

        [OperationContract]
        string GetMakerMark(int printerid, string sessionId);
        //</?wsdl>

        //<?wsdl>
        [OperationContract]
        Dictionary<string, string> GetPrinterInfo(Dictionary<String, List<String>> condition, String sessionID);
        //</?wsdl>
    }
}
