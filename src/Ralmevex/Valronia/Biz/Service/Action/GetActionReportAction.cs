/*
 * Answers a report request with a fixed result: empty Table and File entries, and ISCOMPLETED set
 * to "1". The condition and session ID are not consulted.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Service.Action.ReportAction;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class GetActionReportAction : DeviceInfoCommonAction
    {
        private readonly string _sessionId;
        public GetActionReportAction(Dictionary<string, List<string>> condition, string sessionId)
            : base(condition)
        {
            _sessionId = sessionId;
        }

        public override void DoExecute(Action act)
        {
            act.SetResult(new Dictionary<string, string> { { "Table", "" }, {"File",""}, {"ISCOMPLETED","1"} });
        }
    }
}
