/*
 * Unregisters one scheduler entry by the name fixed at construction, using the component from the
 * scheduler factory's shared instance.
 */
using Ralmevex.Valronia.Biz.Common.Scheduler;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    public class DeleteSchedulerAction : Action
    {
        private readonly string actionName;

        public DeleteSchedulerAction(string actionName)
        {

            this.actionName = actionName;
        }

        /// <summary>
        /// Removes the registered scheduler entry with this action name, such as
        /// "PrinterSynchScheduler".
        /// </summary>
        public override void DoExecute(Action act)
        {
            SchedulerFactory schedulerFactory = SchedulerFactory.GetInstance();
            IScheduler schedulerRegister = schedulerFactory.GetComponent();
            // No result is set on act, so a caller that reads one after this action runs gets
            // nothing back.
            schedulerRegister.Unregister(actionName);
        }
    }
}
