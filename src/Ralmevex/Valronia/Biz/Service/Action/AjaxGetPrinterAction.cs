using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// Returns the printer list of the given view, unfiltered, as the HTML of the "Table" aggregate.
    /// </summary>
    public class AjaxGetPrinterAction : Action
    {
        private readonly string viewCode;
        private readonly string sessionId;

        public AjaxGetPrinterAction(string viewCode, string sessionId)
        {
            this.viewCode = viewCode;
            this.sessionId = sessionId;
        }

        public override void DoExecute(Action act)
        {
            var action = new ExecuteAggregateAction(viewCode, new Dictionary<string, string> { { "ModelClass", SystemCode.ALLVALUE }, { "StatusText", SystemCode.ALLVALUE }, { "GroupId", SystemCode.ALLVALUE } }, "Table", sessionId);
            action.Run();
            act.SetResult(action.GetResult<string>());
        }
    }
}
