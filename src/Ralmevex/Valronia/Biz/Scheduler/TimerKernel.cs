/*
 * Runs every scheduled timer from a single process-wide kernel. Register stores an execute time
 * and a TimerImpl at the same index in two parallel lists and enables a one-second
 * System.Timers.Timer. On each tick, TimerEventHandler takes out every entry that is due, calls
 * UpdateRepeatable on its timer, and then either starts a new thread running NotifyEvent or adds
 * the timer to a TimerEventQueue. The timer is switched off whenever no reservations remain.
 * Initialize must succeed before Register or Unregister will accept calls, and Release tears
 * everything down so that Initialize can be called again; all shared state is changed only under
 * timerLock.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.Threading;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Scheduler
{
    /// <summary>
    /// Kernel mechanism of timer system. 
    /// This is singleton class, and has timer serialization management mechanism.
    /// </summary>
    public class TimerKernel
    {
        /// <summary>
        /// Guards only the creation of the singleton in Instance; all per-instance state uses
        /// timerLock.
        /// </summary>
        private static volatile object mainLock = new object();
        /// <summary>
        /// The singleton instance of kernel.
        /// </summary>
        private static volatile TimerKernel kernel;
        
        /// <summary>
        /// Flag variable that specify whether the kernel was initialized.
        /// </summary>
        private volatile bool initialized;
        private volatile TimerEventQueue timerQueue;
        /// <summary>
        /// Created in Initialize with Enabled left false, so ticks begin only after the first
        /// Register.
        /// </summary>
        private volatile System.Timers.Timer runningTimer;
        private volatile object timerLock = new object();
        /// <summary>
        /// reservationTimes[i] is the execute time of targetTimers[i]; every add and remove is
        /// applied to both lists at the same index so the pairing stays aligned.
        /// </summary>
        private volatile List<DateTime> reservationTimes = new List<DateTime>();
        private volatile List<Ralmevex.Valronia.Biz.Scheduler.TimerImpl> targetTimers = new List<TimerImpl>();
        
        /// <summary>
        /// Private constructor for this singleton class.
        /// </summary>
        private TimerKernel()
        {
        }
        /// <summary>
        /// The singleton instance
        /// </summary>
        public static Ralmevex.Valronia.Biz.Scheduler.TimerKernel Instance
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the instance exists,
                // and the inner test stops two threads that both saw null from creating two
                // kernels.
                if (kernel == null)
                {
                    lock (mainLock)
                    {
                        if (kernel == null)
                        {
                            kernel = new Ralmevex.Valronia.Biz.Scheduler.TimerKernel();
                        }
                    }
                }
                return kernel;
            }
        }
        /// <summary>
        /// Initialization method.
        /// </summary>
        public void Initialize()
        {
            try
            {
                lock (timerLock)
                {
                    // A second Initialize without an intervening Release is rejected, so the
                    // existing queue and timer are never replaced while entries are registered.
                    if (initialized)
                    {
                        throw new GaiaException("already initialized"
                            , GaiaError.CM_ERROR_DUPLICATE_CALL_FORBIDDEN
                            , GaiaLevel.COMP_LEVEL_BSYC_FORCED_EXIT);
                    }
                    timerQueue = new Ralmevex.Valronia.Biz.Scheduler.TimerEventQueue();
                    runningTimer = new System.Timers.Timer();
                    runningTimer.Elapsed += new ElapsedEventHandler(TimerEventHandler);
                    // The tick period is 1000 ms, so a timer fires up to about one second after
                    // its execute time.
                    runningTimer.Interval = 1000;
                    initialized = true;
                }
            }
            catch (ArgumentException ex)
            {
                //invalid value of runningTimer.Interval
                if (timerQueue != null)
                {
                    timerQueue.Dispose();
                    timerQueue = null;
                }
                throw new GaiaException("internal error", ex
                    , GaiaError.CM_IMPLEMENT_INVALID
                    , GaiaLevel.COMP_LEVEL_BSYC_FORCED_EXIT);
            }
            catch (GaiaException ex)
            {
                // When initialized is already true, the exception is the duplicate-call case, so
                // the live queue is kept; otherwise a queue created in this call is disposed
                // before the exception is rethrown.
                if (!initialized && timerQueue != null)
                {
                    timerQueue.Dispose();
                    timerQueue = null;
                }
                throw;
            }
        }
        /// <summary>
        /// Release method.
        /// </summary>
        public void Release()
        {
            // The handler checks initialized under this same lock, so a tick already queued when
            // Release runs returns without touching the cleared state.
            lock (timerLock)
            {
                if (runningTimer != null)
                {
                    runningTimer.Dispose();
                    runningTimer = null;
                }
                if (timerQueue != null)
                {
                    timerQueue.Dispose();
                    timerQueue = null;
                }
                reservationTimes.Clear();
                targetTimers.Clear();
                initialized = false;
            }
        }
        /// <summary>
        /// Register a timer event.
        /// 
        /// </summary>
        /// <param name="target">target receiver</param>
        /// <param name="executeTime">timer event execute time</param>
        public void Register(Ralmevex.Valronia.Biz.Scheduler.TimerImpl target, DateTime executeTime)
        {
            if (target == null)
            {
                throw new GaiaException("target is null"
                    , GaiaError.CM_PROGRAM_ERROR
                    , GaiaLevel.COMP_LEVEL_BSYC_FORCED_EXIT);
            }
            // new DateTime(Ticks) keeps the same instant and sets Kind to Unspecified; CompareTo
            // in the handler compares ticks only, so the comparison is unaffected.
            DateTime tmpTime = new DateTime(executeTime.Ticks);
            lock (timerLock)
            {
                try
                {
                    if (!initialized)
                    {
                        throw new GaiaException("not yet initialized"
                            , GaiaError.CM_NOT_YET_INITIALIZED
                            , GaiaLevel.COMP_LEVEL_BSYC_FORCED_EXIT);
                    }
                    reservationTimes.Add(tmpTime);
                    targetTimers.Add(target);
                    // A timer disabled by an earlier Unregister or tick is switched back on when a
                    // new reservation arrives.
                    if (!runningTimer.Enabled)
                    {
                        runningTimer.Enabled = true;
                    }
                }
                catch (Exception ex)
                {
                    // Rollback removes the first entry whose time equals tmpTime, together with
                    // the timer at that index, so that a failed registration leaves no half-added
                    // pair.
                    lock (timerLock)
                    {
                        int index = reservationTimes.IndexOf(tmpTime);
                        if (index != -1)
                        {
                            try
                            {
                                reservationTimes.RemoveAt(index);
                                targetTimers.RemoveAt(index);
                            }
                            catch(ArgumentOutOfRangeException ex1)
                            {
                                SchedulerLog.Logging(ex1);
                            }
                        }
                    }
                    // The check matches the exact type name, so any GaiaException is reported as
                    // not initialized, while a derived type or any other exception is wrapped as a
                    // program error.
                    if (ex.GetType().Name.Equals("GaiaException"))
                    {
                        throw new GaiaException("not yet initialized", GaiaError.CM_NOT_YET_INITIALIZED, GaiaLevel.COMP_LEVEL_BSYC_FORCED_EXIT);
                    }
                    else
                    {
                        throw new GaiaException("program error", ex, GaiaError.CM_IMPLEMENT_INVALID, GaiaLevel.COMP_LEVEL_BSYC_FORCED_EXIT);
                    }
                }
            }
        }
        /// <summary>
        /// Unregister timer event
        /// </summary>
        /// <param name="target">target receiver</param>
        public void Unregister(Ralmevex.Valronia.Biz.Scheduler.TimerImpl target)
        {
            lock (timerLock)
            {
                if (target == null)
                {
                    throw new GaiaException("target is null"
                        , GaiaError.CM_PROGRAM_ERROR
                        , GaiaLevel.COMP_LEVEL_BSYC_FORCED_EXIT);
                }
                if (!initialized)
                {
                    throw new GaiaException("not yet initialized"
                        , GaiaError.CM_NOT_YET_INITIALIZED
                        , GaiaLevel.COMP_LEVEL_BSYC_FORCED_EXIT);
                }
                // Each removal restarts the search, so every registration of the target is
                // removed. For example, targets [A, B, A] lose index 0 and then the A that has
                // moved to index 1, which leaves [B].
                while (true)
                {
                    try
                    {
                        int index = targetTimers.IndexOf(target);
                        if (index != -1)
                        {
                            try
                            {
                                reservationTimes.RemoveAt(index);
                                targetTimers.RemoveAt(index);
                                continue;
                            }
                            catch (ArgumentOutOfRangeException ex)
                            {
                                throw new GaiaException("internal error"
                                    , ex
                                    , GaiaError.CM_IMPLEMENT_INVALID
                                    , GaiaLevel.COMP_LEVEL_COMPLEFT_RECOVERABLE);
                            }
                        }
                        // The timer is disabled only when no reservation of any timer remains.
                        if (reservationTimes.Count == 0 && runningTimer.Enabled)
                        {
                            runningTimer.Enabled = false;
                        }
                        break;
                    }
                    catch (ObjectDisposedException ex)
                    {
                        throw new GaiaException("Timer is currupted"
                            , ex
                            , GaiaError.CM_IMPLEMENT_INVALID
                            , GaiaLevel.COMP_LEVEL_COMPLEFT_RECOVERABLE);
                    }
                    catch (ArgumentException ex)
                    {
                        throw new GaiaException("Timer is currupted"
                            , ex
                            , GaiaError.CM_IMPLEMENT_INVALID
                            , GaiaLevel.COMP_LEVEL_COMPLEFT_RECOVERABLE);
                    }
                }
            }
        }
        
        /// <summary>
        /// Runs on a thread-pool thread once per second, holding timerLock for the whole scan and
        /// dispatch, so Register and Unregister wait until it finishes.
        /// </summary>
        private void TimerEventHandler(Object source, ElapsedEventArgs e)
        {
            DateTime currentTime = DateTime.Now;
            int index;
            int compared;
            List<Ralmevex.Valronia.Biz.Scheduler.TimerImpl> invokedList = new List<TimerImpl>();
            System.Threading.Thread parallerismThread=null;
            lock (timerLock)
            {
                if (!initialized)
                {
                    return;//has already Released
                }
                try
                {
                    for (index = 0; index < reservationTimes.Count; index++)
                    {
                        compared = reservationTimes[index].CompareTo(currentTime);
                        // An entry is due when its time is at or before now, so times already past
                        // when registered fire on the next tick.
                        if (compared <= 0)
                        {
                            invokedList.Add(targetTimers[index]);
                            reservationTimes.RemoveAt(index);
                            targetTimers.RemoveAt(index);
                            // Stepping back lets the element that moved into the freed slot be
                            // checked. For example, with [due, due, future]: index 0 is removed,
                            // then index returns to 0 and the second entry is removed, and then
                            // the future entry stays.
                            index--;
                        }
                    }
                    foreach (Ralmevex.Valronia.Biz.Scheduler.TimerImpl t in invokedList)
                    {
                        // UpdateRepeatable is called before dispatch and while the lock is still
                        // held; it is called after the entry was removed.
                        t.UpdateRepeatable();
                        // Parallel timers each get their own thread and may overlap, while the
                        // others are added to timerQueue.
                        if (t.IsParallelism())
                        {
                            parallerismThread = new Thread(new ThreadStart(t.NotifyEvent));
                            parallerismThread.Start();
                        }
                        else
                        {
                            timerQueue.Add(t);
                        }
                    }
                    // Reservations added during dispatch by UpdateRepeatable or NotifyEvent keep
                    // the timer enabled, because the count is checked after dispatch.
                    if (reservationTimes.Count == 0 && runningTimer.Enabled)
                    {
                        runningTimer.Enabled = false;
                    }
                }
                catch (ArgumentOutOfRangeException ex)
                {
                    // Each of these exceptions is only logged, so the kernel keeps ticking; timers
                    // removed from the lists before the exception was raised are not restored.
                    SchedulerLog.Logging(ex);
                }
                catch (ArgumentNullException ex)
                {
                    SchedulerLog.Logging(ex);
                }
                catch (ArgumentException ex)
                {
                    SchedulerLog.Logging(ex);
                }
                catch (ObjectDisposedException ex)
                {
                    SchedulerLog.Logging(ex);
                }
                catch (ThreadStateException ex)
                {
                    SchedulerLog.Logging(ex);
                }
                catch (OutOfMemoryException ex)
                {
                    SchedulerLog.Logging(ex);
                }
                catch (GaiaException ex)
                {
                    SchedulerLog.Logging(ex);
                }
            }
        }
        /// <summary>
        /// Formats both times to minute precision as twelve digits and compares the parsed numbers,
        /// so 10:15:05 and 10:15:59 on the same day match, while 10:16:00 does not.
        /// </summary>
        private bool TimeCompare(DateTime reservationTime, DateTime currentTime)
        {
            long start = long.Parse(reservationTime.ToString("yyyyMMddHHmm"));
            long current = long.Parse(currentTime.ToString("yyyyMMddHHmm"));
            return start == current;
        }
    }
}
