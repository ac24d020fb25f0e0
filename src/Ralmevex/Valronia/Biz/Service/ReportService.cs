/*
 * Binds ReportService to ReportServiceAction by returning that type from GetActionType, the only
 * member it overrides.
 */
using System;
using Ralmevex.Valronia.Biz.Common.Service;
using Ralmevex.Valronia.Biz.Service.ServiceLog;

namespace Ralmevex.Valronia.Biz.Service
{
    /// <summary>
    /// ReportService
    /// </summary>
    public class ReportService : BizService
    {
        protected override Type GetActionType()
        {
            return typeof(ReportServiceAction);
        }
    }
}
