/*
 * Report action kinds, one per report, such as printer info, supplies usage, page counts, amounts
 * and several logs.
 */
using System;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public enum ReportActionType
    {
        GetPrinterInfoAction,
        GetSuppliesUsageAction,
        GetReportPageCountAction,
        GetStatusLogReportAction,
        GetEvaticReportAction,
        GetAmountInfoReportAction,
        GetPrinterErrorLogAction,
        GetPrinterJobLogAction,
        GetPrinterJobLogAggregateAction,
        GetLoginLogAction,
        GetScheduleLogAction,
    }
}
