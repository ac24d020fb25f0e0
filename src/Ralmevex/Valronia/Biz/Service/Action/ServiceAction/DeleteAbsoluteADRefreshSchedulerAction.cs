/*
 * Unregisters every scheduler action of type AbsoluteADRefreshScheduler whose "time" info equals
 * the model's AbsoultTimeADRefresh value, compared as exact strings. No result is set.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Models;



namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    /// <summary>
    /// Active Directoryの幕考ローテーション情報削除アクション
    /// </summary>
    public class DeleteAbsoluteADRefreshSchedulerAction : Action
    {
        private CollectionIntervalModel model;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="m">収集データ集計間隔設定モデル</param>
        public DeleteAbsoluteADRefreshSchedulerAction(CollectionIntervalModel m)
        {
            model = m;
        }
        /// <summary>
        /// アクションの実行
        /// </summary>
        /// <param name="act">アクション</param>
        public override void DoExecute(Action act)
        {
            IScheduler sch = SchedulerFactory.GetInstance().GetComponent();
            List<IActionConfig> actConfigs = sch.GetActionConfigByType("AbsoluteADRefreshScheduler");
            foreach (IActionConfig config in actConfigs)
            {
                if (config.ActionInfo["time"] == model.AbsoultTimeADRefresh)
                {
                    try
                    {
                        // Any exception from Unregister is swallowed, so a failure on one match
                        // does not stop the remaining matches from being unregistered, and the
                        // action reports nothing about the failure.
                        sch.Unregister(config.ActionName);
                    }
                    catch
                    {
                    }
                }
            }
        }
    }
}
