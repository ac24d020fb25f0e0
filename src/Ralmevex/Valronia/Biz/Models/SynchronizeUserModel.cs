/*
 * Holds the settings of a scheduled user synchronization as plain strings: whether the task
 * exists, the repeat setting, the date, hour and minute, the scheduler type and the execute mode.
 * Nothing here parses or checks the values, and only SynchExecute has a default.
 */
namespace Ralmevex.Valronia.Biz.Models
{
    /// <summary>
    /// 同步用户相关
    /// </summary>
    public class SynchronizeUserModel
    {
        /// <summary>
        /// 任务是否存在
        /// </summary>
        public string IsAlive
        {
            get;
            set;
        }

        /// <summary>
        /// Repeat
        /// </summary>
        public string Repeat
        {
            get;
            set;
        }

        /// <summary>
        /// SynchDate
        /// </summary>
        public string SynchDate
        {
            get;
            set;
        }

        /// <summary>
        /// SynchHour时
        /// </summary>
        public string SynchHour
        {
            get;
            set;
        }

        /// <summary>
        /// SynchMinute分
        /// </summary>
        public string SynchMinute
        {
            get;
            set;
        }

        /// <summary>
        ///  SynchExecute
        /// </summary>
        private string synchExecute;

        /// <summary>
        /// SynchExecute
        /// </summary>
        public string SynchExecute
        {
            get
            {
                // Only null is replaced. An unset value, or one set to null, reads back as "add",
                // while an empty string is returned unchanged.
                return (synchExecute == null) ? "add" : synchExecute;
            }

            set
            {
                synchExecute = value;
            }
        }

        /// <summary>
        /// SchedulerType
        /// </summary>
        public string SchedulerType
        {
            get;
            set;
        }
    }
}
