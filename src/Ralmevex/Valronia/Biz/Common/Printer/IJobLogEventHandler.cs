/*
 * Contract with one parameterless Send method for job-log events.
 */
namespace Ralmevex.Valronia.Biz.Common.Printer
{
    public interface IJobLogEventHandler
    {
        void Send();
    }
}
