/*
 * Looks up the scheduler action configuration registered under the name given to the constructor
 * and stores it as this instance's result.
 */
using Ralmevex.Valronia.Biz.Common.Scheduler;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    public class GetSchedulerAction : Action
    {
        private readonly string actionName;

        public GetSchedulerAction(string schedulerName)
        {
            actionName = schedulerName;
        }

        public override void DoExecute(Action act)
        {
            IScheduler schCompo = SchedulerFactory.GetInstance().GetComponent();
            SetResult(schCompo.GetActionConfig(actionName));
        }
    }
}
