/*
 * Forwards each Notify to the action given at construction, passing itself as the event, and logs
 * any GaiaException from that action.
 */
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;


namespace Ralmevex.Valronia.Biz.Scheduler
{
    public class TimerEventImpl : AbstractActionEvent, ITimerEvent
    {
        private readonly ActionImpl receiver;

        public TimerEventImpl(ActionImpl receiverAction)
        {
            // A null action is rejected with a GaiaException carrying the parameter name and the
            // null error code.
            if (receiverAction == null)
            {
                throw new GaiaException("receiverAction", GaiaError.NullErrorCode, GaiaLevel.ERROR);
            }
            receiver = receiverAction;
        }

        private TimerEventImpl()
        {
        }

        public void Notify()
        {
            try
            {
                receiver.Execute(this);
            }
            catch (GaiaException e)
            {
                // Only GaiaException is caught, so other exception types still reach the caller of
                // Notify.
                SchedulerLog.Logging(e);
            }
        }
    }
}
