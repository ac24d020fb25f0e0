/*
 * Names the scheduler table and its columns as shared string constants, so SchedulerAccessor
 * writes and reads records with the same keys.
 */
namespace Ralmevex.Valronia.Biz.Scheduler {
    public class SchedulerTableDefined {
        public const string TABLEMETAPATH = "Scheduler.Table.Path";
        /// <summary>
        /// Also used as the folder name under the scheduler metadata path that holds the table's
        /// .xml files.
        /// </summary>
        public const string TABLEACTIONINFO = "ActionInfo";

        public const string COLUMNACTIONNAME = "ActionName";
        public const string COLUMNEXECUTECLASS = "ExecuteClass";
        public const string COLUMNDELETABLE = "Deletable";
        public const string COLUMNISALIVE = "IsAlive";

        public const string COLUMNREPEATABLE = "Repeatable";
        public const string COLUMNPARALLELISM = "Parallelism";
        public const string COLUMNTIMERTYPE = "TimerType";

        public const string COLUMNTIMERBASE = "TimerBase";
        public const string COLUMNEXECUTETIME = "ExecuteTime";
        public const string COLUMNEXECUTEDATE = "ExecuteDate";
        /// <summary>
        /// This constant maps to the LastExecuteTime column.
        /// </summary>
        public const string COLUMNLASTEXECUTEDATE = "LastExecuteTime";

        public const string COLUMNNEXTCUTEDATE = "NextExecuteTime";
        public const string COLUMNINTERVAL = "Interval";
        public const string COLUMNINTERVALTYPE = "IntervalType";

    }
}
