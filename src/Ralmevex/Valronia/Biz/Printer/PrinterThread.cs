/*
 * Wraps one Task that is built but not started, from either an action or a function. Callers Start
 * it and then block on it with Wait or Result. Nothing runs until Start, and calling Result or
 * Wait before that blocks until some caller starts the task.
 */
using System;
using System.Threading.Tasks;
using Ralmevex.Valronia.Biz.Common.Log;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

using System.Xml.Schema;
using System.Xml.XPath;
using Ralmevex.Valronia.Biz.Common.Setting;

namespace Ralmevex.Valronia.Biz.Printer
{
    public class PrinterThread<TResult>
    {
        public int task_num;
        private readonly Task task;

        public PrinterThread(Action threadAction)
        {
            task = new Task(threadAction);
        }

        /// <summary>
        /// The extra argument becomes the Task's state object and is passed to the action as its
        /// object parameter when it runs. The handler and bool constructors work the same way.
        /// </summary>
        public PrinterThread(Action<object> threadAction, string propertyInfoName)
        {
            task = new Task(threadAction, propertyInfoName);
        }

        public PrinterThread(Func<TResult> threadFunction)
        {
            task = new Task<TResult>(threadFunction);
        }

        public PrinterThread(Action<object> threadAction, DiscoverySingleHandler handler)
        {
            task = new Task(threadAction, handler);
        }

        public PrinterThread(Action<object> threadAction,bool save)
        {
            task = new Task(threadAction, save);
        }

        public object Result()
        {
            task.Wait();
            // Only the Func constructor creates a Task<TResult>. With the action constructors,
            // Result still waits but returns null.
            if (task is Task<TResult>)
            {
                return ((Task<TResult>) task).Result;
            }
            return null;
        }

        public void Start()
        {
            task.Start();
        }

        public void Wait()
        {
            try
            {
                // A failed task is logged with its inner exception and not rethrown, so Wait
                // returns normally after a failure too.
                task.Wait();
            }
            catch (Exception e)
            {
                LogFactory.GetInstance().GetBasicComponent().GetDebugLogger().AddDebugLog(
                    "PrinterThread Wait Error " + e.InnerException);
            }
               
        }

        public void Wait(int timeOut)
        {
            // Only a timeout becomes GaiaException, and the task keeps running. A task that has
            // already faulted rethrows its AggregateException from this call.
            if (!task.Wait(timeOut))
            {
                throw new GaiaException("timeOut", GaiaError.ERR_INIT_FAILED, GaiaLevel.LEVEL_HIGH);
            }
        }
    }
}
