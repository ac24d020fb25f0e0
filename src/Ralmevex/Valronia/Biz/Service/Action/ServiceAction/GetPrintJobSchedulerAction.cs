/*
 * Returns a dictionary describing the PrintJobScheduler entry: "isAlivePrintJob" holds IsAlive as
 * "True" or "False", and "timePrintJob" holds the entry's timePrintJob info. Only the first
 * configuration of that type is read. A null or empty list gives an empty dictionary.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Scheduler;



namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    /// <summary>
    /// ジョブ取得頻度スケジューラ情報取得アクション
    /// </summary>
    public class GetPrintJobSchedulerAction : Action
    {
        /// <summary>
        /// アクションの実行
        /// </summary>
        /// <param name="act">アクション</param>
        public override void DoExecute(Action act)
        {
            Dictionary<string, string> ret = new Dictionary<string, string>();
            IScheduler sch = SchedulerFactory.GetInstance().GetComponent();
            List<IActionConfig> actconfig = sch.GetActionConfigByType("PrintJobScheduler");
            if (actconfig != null && actconfig.Count != 0)
            {
                IActionConfig srcconfig = actconfig[0];
                ret.Add("isAlivePrintJob", srcconfig.IsAlive.ToString());
                ret.Add("timePrintJob", srcconfig.ActionInfo["timePrintJob"]);
            }
            act.SetResult(ret);
        }
    }
}
