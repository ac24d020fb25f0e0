using System;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Common.Scheduler
{
    /// <summary>
    /// Provides static methods to create or delete ITimer objects.
    /// Algorithm: this manager use a static kernel class to control all timers.
    /// </summary>
    public static class TimerManager
    {
        /// <summary>
        /// Every timer shares the one kernel singleton; the kernel must be initialized before they
        /// can register.
        /// </summary>
        private static readonly Ralmevex.Valronia.Biz.Scheduler.TimerKernel kernel
            = Ralmevex.Valronia.Biz.Scheduler.TimerKernel.Instance;

        /// <summary>
        /// create a timer object.
        /// </summary>
        /// <param name="receiver">Specify object which receive a event timing.</param>
        /// <param name="interval">Specify an interval of a timer event.</param>
        /// <returns>Created timer.</returns>
        public static ITimer CreateTimer(ITimerEvent receiver, AbstractDateTimeConfig interval)
        {
            // Any registration is done by TimerImpl; this only builds the object with the shared
            // kernel.
            return new Ralmevex.Valronia.Biz.Scheduler.TimerImpl(kernel, receiver, interval);
        }
        /// <summary>
        /// Delete a timer.
        /// </summary>
        /// <param name="timer">The target timer.</param>
        public static void DeleteTimer(ITimer timer)
		{
		    if (timer == null)
		    {
		        throw new GaiaException("timer", GaiaError.CM_PROGRAM_ERROR, GaiaLevel.COMP_LEVEL_BSYC_FORCED_EXIT);
		    }
		    try
		    {
		        // Only TimerImpl objects can be deleted; any other ITimer implementation fails the
		        // cast and becomes a not-initialized error.
		        Ralmevex.Valronia.Biz.Scheduler.TimerImpl impl = (Ralmevex.Valronia.Biz.Scheduler.TimerImpl) timer;
		        impl.Delete();
		    }
		    catch(InvalidCastException ex)
		    {
		        throw new GaiaException("(TimerImpl)timer", ex
		            , GaiaError.CM_NOT_YET_INITIALIZED, GaiaLevel.COMP_LEVEL_BSYC_FORCED_EXIT);
		    }
		    catch(GaiaException ex)
		    {
		        // Delete failures are wrapped again so the caller sees them as an implementation
		        // error, with the original as the inner exception.
		        throw new GaiaException("timer delete failed", ex
		            , GaiaError.CM_IMPLEMENT_INVALID, GaiaLevel.COMP_LEVEL_BSYC_FORCED_EXIT);
		    }
		}
    }
}
