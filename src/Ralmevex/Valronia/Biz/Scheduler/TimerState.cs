namespace Ralmevex.Valronia.Biz.Scheduler
{
    /// <summary>
    /// Names the timer states; TimerImpl starts in Initial, the default value, and stays in Disable
    /// once it gets there.
    /// </summary>
    public enum TimerState {
        Initial,
        Run,
        Stop,
        Wait,
        Disable
    }
}
