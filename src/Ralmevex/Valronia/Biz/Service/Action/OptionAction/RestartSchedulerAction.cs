/*
 * Restarts the scheduler returned by SchedulerFactory and sets no result. The alias binds Action
 * to the base action class.
 */
using Action = Ralmevex.Valronia.Biz.Service.Action.Action;
using Ralmevex.Valronia.Biz.Common.Scheduler;

namespace Ralmevex.Valronia.Biz.Service.Action.OptionAction
{
    class RestartSchedulerAction : Action
    {
        public override void DoExecute(Action act)
        {
            IScheduler mScheduler = SchedulerFactory.GetInstance().GetComponent();
            mScheduler.Restart();
        }
    }
}
