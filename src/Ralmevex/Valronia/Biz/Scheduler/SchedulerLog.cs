/*
 * Writes exception messages to the trace listeners, and gives an IExecute implementation whose
 * calls do nothing.
 */
using System;
using System.Diagnostics;
using Ralmevex.Valronia.Biz.Common.Scheduler;


namespace Ralmevex.Valronia.Biz.Scheduler
{
    public class SchedulerLog : IExecute
    {
        public static void Logging(Exception exception)
        {
            if (exception != null )
            {
                Trace.WriteLine(exception.Message);
                // Only the first inner exception is written; deeper nested causes are not
                // followed.
                if (exception.InnerException != null)
                {
                    Trace.WriteLine(exception.InnerException.Message);
                }
            }
        }

        public void Initialize()
        {
            
        }

        public void Release()
        {
            
        }

        public object GetData()
        {
            // Callers always get null, so any use of the result needs a null check.
            return null;
        }

        public void Execute(AbstractActionEvent actionEvent, DateTime executeTime)
        {
            
        }
    }
}
