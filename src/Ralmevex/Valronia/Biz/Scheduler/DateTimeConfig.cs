using System;
using Ralmevex.Valronia.Biz.Common.Scheduler;

namespace Ralmevex.Valronia.Biz.Scheduler
{
    /// <summary>
    /// A class describe date/time configuration.
    /// </summary>
    public class DateTimeConfig : AbstractDateTimeConfig, ICloneable
    {
        /// <summary>
        /// Initializes a new configuration.
        /// </summary>
        public DateTimeConfig()
        {
            Repeatable = false;
            Parallelism = false;
            TimerType = TimeCategory.TimeSpan;
            TimerBase = BaseTime.Relative;
            ExecuteTime = new TimeSpan(0,0,0);
            // Year 1 dates are DateTime.MinValue, which marks a date that has not been set.
            ExecuteDate = new DateTime(1,1,1,0,0,0);
            NextExecuteTime = new DateTime(1,1,1,0,0,0);
            Interval = 0;
            // Interval 0 gives no repeat step until the caller sets one.
            IntervalType="Month";
        }
		/// <summary>
		/// Clone this instance
		/// </summary>
		/// <returns>A new instance which has the same properties with me.</returns>
		public object Clone()
		{
			DateTimeConfig newConfig = new DateTimeConfig();
			newConfig.Repeatable = Repeatable;
			newConfig.Parallelism = Parallelism;
			newConfig.TimerType = TimerType;
			newConfig.TimerBase = TimerBase;
			// TimeSpan and DateTime are value types, so plain assignment would copy them too;
			// rebuilding them from Ticks drops DateTime.Kind, which comes out Unspecified.
			newConfig.ExecuteTime = new TimeSpan(ExecuteTime.Ticks);
			newConfig.ExecuteDate = new DateTime(ExecuteDate.Ticks);
			newConfig.NextExecuteTime = new DateTime(NextExecuteTime.Ticks);
			newConfig.Interval = Interval;
            newConfig.IntervalType = IntervalType;
			return newConfig;
		}
    }
}
