using System.Collections.Generic;
using System.Data;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;
using Ralmevex.Valronia.Biz.Service.ServiceLog;

namespace Ralmevex.Valronia.Biz.Service
{
    /// <summary>
    /// 报表服务
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [ServiceContract(ConfigurationName = "ReportServiceAction")]
    [ServiceBehavior(IncludeExceptionDetailInFaults = false)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class ReportServiceAction : Common.Service.BizAction
    {
        #region Public Method

        /// <summary>
        /// 获取打印页数报表图形数据
        /// </summary>
        /// <param name="condition">查询条件</param>
        /// <param name="sessionID">session id</param>
        /// <returns>图形数据</returns>
        [OperationContract(Name = "GetPrintPageCountReportChart")]
        [ServiceKnownType(typeof(Printer.Printer))]
        [ServiceKnownType(typeof(Printer.PrinterProperty))]
        [ServiceKnownType(typeof(Printer.PrinterPropertyInfo))]
        [ServiceKnownType(typeof(Printer.PrinterPJLPropertyInfo))]
        [DoLog]
        public Dictionary<string, string> GetPrintPageCountReportChart(
            Dictionary<string, List<string>> condition, string sessionID)
        {
            return Action.GetActionReportActionAsync.GetInstance().GetResult(Action.ReportActionType.GetReportPageCountAction, condition, sessionID);
        }

        /// <summary>
        /// 获取消耗品用量统计报表。
        /// </summary>
        /// <param name="condition">查询条件</param>
        /// <param name="sessionID">session id</param>
        /// <returns>消耗品用量统计报表。</returns>
        [OperationContract(Name = "GetSuppliesUsage")]
        [ServiceKnownType(typeof(DataTable))]
        [ServiceKnownType(typeof(Printer.Printer))]
        [ServiceKnownType(typeof(Printer.PrinterGroup))]
        [ServiceKnownType(typeof(Printer.PrinterProperty))]
        [ServiceKnownType(typeof(Printer.PrinterPropertyInfo))]
        [ServiceKnownType(typeof(Printer.PrinterPJLPropertyInfo))]
        [DoLog]
        public Dictionary<string, string> GetSuppliesUsage(Dictionary<string, List<string>> condition, string sessionID)
        {
            return Action.GetActionReportActionAsync.GetInstance().GetResult(Action.ReportActionType.GetSuppliesUsageAction, condition, sessionID);
        }

        /// <summary>
        /// 获取运营锁定状态履历。
        /// </summary>
        /// <param name="condition">查询条件</param>
        /// <param name="sessionID">session id</param>
        /// <returns>运营锁定状态履历。</returns>
        [OperationContract(Name = "GetAlertLog")]
        [ServiceKnownType(typeof(DataTable))]
        [ServiceKnownType(typeof(Printer.Printer))]
        [ServiceKnownType(typeof(Printer.PrinterProperty))]
        [ServiceKnownType(typeof(Printer.PrinterPropertyInfo))]
        [ServiceKnownType(typeof(Printer.PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(Printer.PrinterGroup))]
        [DoLog]
        public string GetAlertLog(Dictionary<string, string> conditon, string sessionID)
        {
            var getAction = new Action.GetAlertLogAction(conditon, sessionID);
            getAction.Run();
            var result = getAction.GetResult<string>();

            return result;
        }

        /// <summary>
        /// 获取日程履历。
        /// </summary>
        /// <param name="condition">查询条件</param>
        /// <param name="sessionID">session id</param>
        /// <returns>日程履历。</returns>
        [OperationContract(Name = "GetScheduleLog")]
        [ServiceKnownType(typeof(DataTable))]
        [ServiceKnownType(typeof(Printer.Printer))]
        [ServiceKnownType(typeof(Printer.PrinterGroup))]
        [ServiceKnownType(typeof(Printer.PrinterProperty))]
        [ServiceKnownType(typeof(Printer.PrinterPropertyInfo))]
        [ServiceKnownType(typeof(Printer.PrinterPJLPropertyInfo))]
        [DoLog]
        public Dictionary<string, string> GetScheduleLog(Dictionary<string, List<string>> condition, string sessionID)
        {
            return Action.GetActionReportActionAsync.GetInstance().GetResult(Action.ReportActionType.GetScheduleLogAction, condition, sessionID);
        }

        /// <summary>
        /// 获取登入履历报表数据
        /// </summary>
        /// <param name="condition">查询条件</param>
        /// <param name="sessionID">session id</param>
        /// <returns>图形数据</returns>
        [OperationContract(Name = "GetLoginLog")]
        [DoLog]
        public Dictionary<string, string> GetLoginLog(Dictionary<string, List<string>> condition, string sessionID)
        {
            return Action.GetActionReportActionAsync.GetInstance().GetResult(Action.ReportActionType.GetLoginLogAction, condition, sessionID);
        }

        /// <summary>
        /// 获取打印作业履历
        /// </summary>
        /// <param name="condition">查询条件</param>
        /// <param name="sessionId">session id</param>
        /// <returns>结果</returns>
        [OperationContract(Name = "GetPrinterJobLog")]
        [DoLog]
        public Dictionary<string, string> GetPrinterJobLog(Dictionary<string, List<string>> condition, string sessionId)
        {
            return Action.GetActionReportActionAsync.GetInstance().GetResult(Action.ReportActionType.GetPrinterJobLogAction, condition, sessionId);
        }

        /// <summary>
        /// 获取打印作业履历合计
        /// </summary>
        /// <param name="condition">查询条件</param>
        /// <param name="sessionId">session id</param>
        /// <returns>结果</returns>
        [OperationContract(Name = "GetPrinterJobLogAggregate")]
        [DoLog]
        public Dictionary<string, string> GetPrinterJobLogAggregate(Dictionary<string, List<string>> condition, string sessionId)
        {
            return Action.GetActionReportActionAsync.GetInstance().GetResult(Action.ReportActionType.GetPrinterJobLogAggregateAction, condition, sessionId);
        }

        /// <summary>
        /// 取得状态履历报表数据
        /// </summary>
        /// <param name="condition">查询条件</param>
        /// <param name="sessionID">session id</param>
        /// <returns>图形数据</returns>
        [OperationContract(Name = "GetStatusLogReport")]
        [DoLog]
        public Dictionary<string, string> GetStatusLogReport(Dictionary<string, List<string>> condition, string sessionID)
        {
            return Action.GetActionReportActionAsync.GetInstance().GetResult(Action.ReportActionType.GetStatusLogReportAction, condition, sessionID);
        }

        /// <summary>
        /// 取得重新评估报表
        /// </summary>
        /// <param name="condition">查询条件</param>
        /// <param name="sessionID">session id</param>
        /// <returns>图形数据</returns>
        [OperationContract(Name = "GetEvaticReport")]
        [DoLog]
        public Dictionary<string, string> GetEvaticReport(Dictionary<string, List<string>> condition, string sessionID)
        {
            return Action.GetActionReportActionAsync.GetInstance().GetResult(Action.ReportActionType.GetEvaticReportAction, condition, sessionID);
        }

        /// <summary>
        /// 取得余量情报报表
        /// </summary>
        /// <param name="condition">查询条件</param>
        /// <param name="sessionID">session id</param>
        /// <returns>图形数据</returns>
        [OperationContract(Name = "GetAmountInfoReport")]
        [DoLog]
        public Dictionary<string, string> GetAmountInfoReport(Dictionary<string, List<string>> condition, string sessionID)
        {
            return Action.GetActionReportActionAsync.GetInstance().GetResult(Action.ReportActionType.GetAmountInfoReportAction, condition, sessionID);
        }

        /// <summary>
        /// 取得打印机错误履历报表
        /// </summary>
        /// <param name="condition">查询条件</param>
        /// <param name="sessionId">会话ID</param>
        /// <returns>结果</returns>
        [OperationContract(Name = "GetPrinterErrorLog")]
        [DoLog]
        public Dictionary<string, string> GetPrinterErrorLog(Dictionary<string, List<string>> condition, string sessionID)
        {
            return Action.GetActionReportActionAsync.GetInstance().GetResult(Action.ReportActionType.GetPrinterErrorLogAction, condition, sessionID);
        }

        /// <summary>
        /// 获取管理数据报表。
        /// </summary>
        /// <param name="xmlID">数据源XML中定义的报表ID。</param>
        /// <param name="printerList">打印机列表。</param>
        /// <param name="viewFormat">需要输出的报表格式。</param>
        /// <param name="sessionID">session id</param>
        /// <returns>管理数据报表。</returns>
        [OperationContract(Name = "GetMngDataReport")]
        [DoLog]
        public string GetMngDataReport(string xmlID, List<string> printerList, string viewFormat, string sessionID)
        {
            Action.GetMngDataReportAction getMngDataReportAction =
                new Action.GetMngDataReportAction(xmlID, printerList, viewFormat, sessionID);
            getMngDataReportAction.Run();

            return getMngDataReportAction.GetResult<string>();
        }

        #endregion

        #region Private Method

        private List<Common.Aggregate.ColumnView> GetViewList(string aggUnit, List<string> aggMethods)
        {
            var viewList = new List<Common.Aggregate.ColumnView>();

            // ID
            var regexColumn = Common.Aggregate.ColumnViewManager.GetColumnView("RegexColumn") as Aggregate.RegexColumn;
            regexColumn.Name = "ID";
            regexColumn.Pattern = "PrinterID";
            regexColumn.Order = 0;
            regexColumn.Visible = false;
            viewList.Add(regexColumn);

            // IP
            regexColumn = Common.Aggregate.ColumnViewManager.GetColumnView("RegexColumn") as Aggregate.RegexColumn;
            regexColumn.Name = "IP";
            regexColumn.Pattern = "IP";
            regexColumn.Order = 1;
            regexColumn.Link = "http://@IP";
            regexColumn.Visible = true;
            regexColumn.Width = 120;
            viewList.Add(regexColumn);

            // Mac
            regexColumn = Common.Aggregate.ColumnViewManager.GetColumnView("RegexColumn") as Aggregate.RegexColumn;
            regexColumn.Name = "Mac";
            regexColumn.Pattern = "Mac";
            regexColumn.Order = 2;
            regexColumn.Visible = true;
            regexColumn.Width = 160;
            viewList.Add(regexColumn);

            // 机种名
            regexColumn = Common.Aggregate.ColumnViewManager.GetColumnView("RegexColumn") as Aggregate.RegexColumn;
            regexColumn.Name = "Name";
            regexColumn.Pattern = "Name";
            regexColumn.Order = 3;
            regexColumn.Visible = true;
            regexColumn.Width = 160;
            viewList.Add(regexColumn);

            // 聚合列
            if (aggUnit.ToLowerInvariant() != "none")
            {
                regexColumn = Common.Aggregate.ColumnViewManager.GetColumnView("RegexColumn") as Aggregate.RegexColumn;
                var aggPattern = string.Empty;
                if (aggUnit.ToLowerInvariant() == "day")
                {
                    aggPattern =
                        @"^(?:(?!0000)[0-9]{4}-(?:(?:0[1-9]|1[0-2])-(?:0[1-9]|1[0-9]|2[0-8])|(?:0[13-9]|1[0-2])-(?:29|30)|(?:0[13578]|1[02])-31)|(?:[0-9]{2}(?:0[48]|[2468][048]|[13579][26])|(?:0[48]|[2468][048]|[13579][26])00)-02-29)$";
                }
                else if (aggUnit.ToLowerInvariant() == "week")
                {
                    aggPattern = "[0-9]+WEEK";
                }
                else if (aggUnit.ToLowerInvariant() == "month")
                {
                    aggPattern = "[0-9]{4}-[0-9]{2}$";
                }

                regexColumn.Pattern = aggPattern;
                regexColumn.Name = string.Empty;
                regexColumn.Order = 4;
                regexColumn.Visible = true;
                regexColumn.Width = 120;
                viewList.Add(regexColumn);
            }

            // Total
            regexColumn = Common.Aggregate.ColumnViewManager.GetColumnView("RegexColumn") as Aggregate.RegexColumn;
            regexColumn.Name = "Total";
            regexColumn.Pattern = "Total";
            regexColumn.Order = 5;
            regexColumn.Visible = true;
            regexColumn.Width = 120;
            viewList.Add(regexColumn);
            return viewList;
        }

        #endregion

        /// <summary>
        /// 获取碳粉限制信息。
        /// </summary>
        /// <param name="printerid">The printerid.</param>
        /// <param name="sessionID">The session ID.</param>
        [OperationContract(Name = "GetTonerLimit")]
        [DoLog]
        public Dictionary<string, string> GetTonerLimit(int printerid, string sessionID)
        {
            Action.GetTonerLimitAction getTonerLimitAction = new Action.GetTonerLimitAction(printerid);
            getTonerLimitAction.Run();
            Dictionary<string, string> retVal = getTonerLimitAction.GetResult<Dictionary<string, string>>();

            return retVal;
        }

        /// <summary>
        /// 获取厂商标记。
        /// </summary>
        /// <param name="printerid">The printerid.</param>
        /// <param name="sessionID">The session ID.</param>
        [OperationContract(Name = "GetMakerMark")]
        [DoLog]
        public string GetMakerMark(int printerid, string sessionID)
        {
            Action.GetMakerMarkAction getMakerMarkAction = new Action.GetMakerMarkAction(printerid);
            getMakerMarkAction.Run();
            string retVal = getMakerMarkAction.GetResult<string>();

            return retVal;
        }

        /// <summary>
        /// 获取打印机信息
        /// </summary>
        /// <param name="condition">查询条件</param>
        /// <param name="sessionId">session id</param>
        /// <returns>结果</returns>
        [OperationContract(Name = "GetPrinterInfo")]
        [DoLog]
        public Dictionary<string, string> GetPrinterInfo(Dictionary<string, List<string>> condition, string sessionID)
        {
            return Action.GetActionReportActionAsync.GetInstance().GetResult(Action.ReportActionType.GetPrinterInfoAction, condition, sessionID);
        }
    }
}
