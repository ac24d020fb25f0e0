/*
 * Runs a dedicated worker thread that waits on a manual-reset event and calls the subclass's
 * ExecuteQueue each time it wakes while the queue is active. Subclasses wake the worker through
 * EventRequest and share QueueLock with Dispose. Dispose stops the worker by clearing the active
 * flag, signalling the event, joining the thread and only then closing the event.
 */
using System;
using System.Threading;

namespace Ralmevex.Valronia.Biz.Scheduler
{
    public abstract class AbstractEventQueue : IDisposable
    {
        private volatile Thread executeQueue;
        private volatile Boolean active;
        private readonly ManualResetEvent eventRequest = new ManualResetEvent(false);
        protected readonly Object QueueLock = new Object();

        protected AbstractEventQueue()
        {
            try
            {
                executeQueue = new Thread(Execute);
                // The flag is set before Start, so the worker's first check after waking cannot
                // see false and exit early.
                active = true;
                executeQueue.Start();
            }
            catch (ArgumentNullException e)
            {
                // Each of the three failures is rethrown as GaiaException with the OutOfMemory
                // error code, whatever the actual cause.
                throw new Common.SystemMonitor.GaiaException("AbstractEventQueue constructor", e, Common.SystemMonitor.GaiaError.OutOfMemory, Common.SystemMonitor.GaiaLevel.Error);
            }
            catch (ThreadStateException e)
            {
                throw new Common.SystemMonitor.GaiaException("AbstractEventQueue constructor", e, Common.SystemMonitor.GaiaError.OutOfMemory, Common.SystemMonitor.GaiaLevel.Error);
            }
            catch (OutOfMemoryException e)
            {
                throw new Common.SystemMonitor.GaiaException("AbstractEventQueue constructor", e, Common.SystemMonitor.GaiaError.OutOfMemory, Common.SystemMonitor.GaiaLevel.Error);
            }
        }

        ~AbstractEventQueue()
        {
            // Passing false means the finalizer neither stops nor joins the worker thread.
            Dispose(false);
        }

        protected ManualResetEvent EventRequest
        {
            get
            {
                return eventRequest;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                // The flag is cleared before the signal, so the woken worker breaks out of its
                // loop instead of running ExecuteQueue again.
                active = false;
                lock (QueueLock)
                {
                    eventRequest.Set();
                }
                try
                {
                    // Joining waits for any ExecuteQueue call in progress, so the event is closed
                    // only after the worker can no longer wait on it.
                    executeQueue.Join();
                }
                catch (ThreadStateException tsEx)
                {
                    SchedulerLog.Logging(tsEx);
                }
                catch (ThreadInterruptedException tiEx)
                {
                    SchedulerLog.Logging(tiEx);
                }
                eventRequest.Close();
            }
        }

        protected void Execute()
        {
            try
            {
                // The event is manual-reset and nothing in this class resets it, so once set,
                // WaitOne keeps returning true without blocking.
                while (eventRequest.WaitOne())
                {
                    if (!active)
                        break;
                    else
                        ExecuteQueue();
                }
            }
            catch (ObjectDisposedException ode)
            {
                // Logging ends the thread; exception types not caught here propagate out of the
                // worker thread.
                SchedulerLog.Logging(ode);
            }
            catch (AbandonedMutexException ame)
            {
                SchedulerLog.Logging(ame);
            }
            catch (InvalidOperationException ioe)
            {
                SchedulerLog.Logging(ioe);
            }
        }

        /// <summary>
        /// Called only on the worker thread.
        /// </summary>
        protected abstract void ExecuteQueue();

    }

}
