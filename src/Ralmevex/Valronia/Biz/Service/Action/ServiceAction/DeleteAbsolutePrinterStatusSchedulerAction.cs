/*
 * Unregisters each scheduler action of type "AbsolutePrinterStatusScheduler" whose stored "time"
 * entry equals the model's absolute printer-status time. Scheduler actions at other times stay
 * registered. Because errors are ignored for each entry, one failed unregistration does not stop
 * the remaining matches.
 */
namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    /// <summary>
    /// AbsolutePrinterStatusSchedulerを削除するAction。
    /// </summary>
    public class DeleteAbsolutePrinterStatusSchedulerAction : Action
    {
        /// <summary>
        /// CollectionIntervalModel
        /// </summary>
        private Ralmevex.Valronia.Biz.Models.CollectionIntervalModel model;

        /// <summary>
        /// 构造。
        /// </summary>
        /// <param name="m">設定したモデル</param>
        public DeleteAbsolutePrinterStatusSchedulerAction(
            Ralmevex.Valronia.Biz.Models.CollectionIntervalModel m)
        {
            // The model is only read later in DoExecute, for its absolute printer-status time.
            model = m;
        }

        /// <summary>
        /// 実行。
        /// </summary>
        /// <param name="act">Action</param>
        public override void DoExecute(Action act)
        {
            Ralmevex.Valronia.Biz.Common.Scheduler.IScheduler scheduler =
                Ralmevex.Valronia.Biz.Common.Scheduler.SchedulerFactory.
                    GetInstance().GetComponent();
            System.Collections.Generic.List<
                Ralmevex.Valronia.Biz.Common.Scheduler.IActionConfig> actionList =
                    scheduler.
                        GetActionConfigByType(
                            "AbsolutePrinterStatusScheduler");

            foreach (Ralmevex.Valronia.Biz.Common.Scheduler.IActionConfig iActionConfig in actionList)
            {
                // An entry is removed only when its "time" value compares equal to the model's
                // value.
                if (iActionConfig.ActionInfo["time"] ==
                    model.AbsoultTimePrinterStatus)
                {
                    // Any exception from Unregister is discarded so the loop goes on to the next
                    // entry.
                    try
                    {
                        scheduler.Unregister(iActionConfig.ActionName);
                    }
                    catch
                    {
                    }
                }
            }
        }
    }
}
