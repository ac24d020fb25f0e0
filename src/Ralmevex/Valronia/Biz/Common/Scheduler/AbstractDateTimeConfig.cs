using System;

namespace Ralmevex.Valronia.Biz.Common.Scheduler
{
    /// <summary>
    /// defines the base datetime config abstract class
    /// </summary>
    public abstract class AbstractDateTimeConfig
    {
        /// <summary>
        /// bool value, indicate the whether the timer is repeatable
        /// </summary>
        public bool Repeatable { get; set; }
        /// <summary>
        /// bool value, indicate the whether the timer is parallelism
        /// </summary>
        public bool Parallelism { get; set; }
        /// <summary>
        /// Stored by member name and restored with Enum.Parse.
        /// </summary>
        public TimeCategory TimerType { get; set; }
        public BaseTime TimerBase { get; set; }

        /// <summary>
        /// BaseTime = specify Time, execute time(Hour)
        /// </summary>
        public TimeSpan ExecuteTime { get; set; }
        /// <summary>
        /// BaseTime = BaseTime, execute date(year-month-day)
        /// </summary>
        public DateTime ExecuteDate { get; set; }
        /// <summary>
        /// Persisted without UTC conversion. When the stored value is unreadable, it is computed
        /// from the other fields.
        /// </summary>
        public DateTime NextExecuteTime { get; set; }

        /// <summary>
        /// value is [year][month][day][hour][minute][second]
        /// </summary>
        public string IntervalType { get; set; }
        /// <summary>
        /// Counted in IntervalType units; 0 when the stored column is empty.
        /// </summary>
        public int Interval { get; set; }
        protected AbstractDateTimeConfig() { }
    }
}
