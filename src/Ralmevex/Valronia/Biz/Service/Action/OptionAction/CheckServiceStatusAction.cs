/*
 * Reports "started" only when the monitor component is a SystemController that is initialized and
 * has RestartFlag set. A failed cast, a false flag or any exception reports "failed".
 */
using System;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Service.Action.OptionAction
{
    class CheckServiceStatusAction : Action
	{
        public override void DoExecute(Action act)
		{
            string result = "failed";

            try
            {
                var monitorComp = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent();
                var systemCon = monitorComp as SystemMonitor.SystemController;

                if (systemCon.IsInitialize && systemCon.RestartFlag )
                {
                    result = "started";
                }
            }
            catch
            {
            }

            act.SetResult(result);
		}
	}
}
