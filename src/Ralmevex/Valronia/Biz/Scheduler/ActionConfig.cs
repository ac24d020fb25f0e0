/*
 * Holds one scheduled action: its fixed name, execution object and deletable flag, plus a
 * changeable alive flag, last run date and schedule. The schedule is kept as a private
 * DateTimeConfig copy, and every read and write goes through Clone, so no caller ever holds the
 * stored instance. The volatile field is read once into a local before use, so a concurrent set to
 * null between the null check and Clone cannot be seen.
 */
using System;
using System.Collections.Generic;

using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Scheduler;

namespace Ralmevex.Valronia.Biz.Scheduler
{
    public class ActionConfig : IActionConfig, ICloneable
    {
        private readonly String actionName;
        private readonly IExecuteInfo executeClass;
        private readonly bool deletable;
        private bool isAlive;
        private volatile DateTimeConfig schedule;

        public DateTime LastExecuteDate { get; set; }

        /// <summary>
        /// executeClass may be null; the ActionType, ActionInfo and ActionInfoL getters then return
        /// null or an empty dictionary instead of calling into it. A null or empty name throws.
        /// </summary>
        public ActionConfig(string actionName, IExecuteInfo executeClass, bool deletable)
        {
            if (actionName == null || actionName.Length == 0)
            {
                throw new GaiaException("invalid [actionName]", GaiaError.Argument, GaiaLevel.Critical);
            }
            this.actionName = actionName;
            this.executeClass = executeClass;
            this.deletable = deletable;
        }
        private ActionConfig()
        {
        }
        public string ActionName
        {
            get
            {
                return this.actionName;
            }
        }
        public string ActionType
        {
            get
            {
                if (executeClass != null)
                {
                    return executeClass.GetActionType();
                }
                return null;
            }
        }
        public Dictionary<string, string> ActionInfo
        {
            get 
            {
                if (executeClass != null)
                {
                    return executeClass.GetActionInfo();
                }
                // A new empty dictionary is built on each call when there is no execution object,
                // so a caller may change it freely.
                return new Dictionary<string,string>();
            }
        }
        public Dictionary<string, List<string>> ActionInfoL
        {
            get
            {
                if (executeClass != null)
                {
                    return executeClass.GetActionInfoL();
                }
                return new Dictionary<string, List<string>>();
            }
        }
        public IExecuteInfo ExecuteClass
        {
            get
            {
                return this.executeClass;
            }
        }
        public Boolean Deletable
        {
            get
            {
                return this.deletable;
            }
        }
        public Boolean IsAlive
        {
            get
            {
                return isAlive;
            }
            set
            {
                isAlive = value;
            }
        }
        /// <summary>
        /// Returns the same kind of cloned copy as Schedule, typed as the abstract base, and offers
        /// no setter.
        /// </summary>
        public AbstractDateTimeConfig DateTimeConfig
        {
            get
            {
                DateTimeConfig config = schedule;
                if (config == null)
                {
                    return null;
                }
                return (DateTimeConfig)config.Clone();
            }
        }
        public DateTimeConfig Schedule
        {
            get
            {
                DateTimeConfig config = schedule;
                if (config == null)
                {
                    return null;
                }
                return (DateTimeConfig)config.Clone();
            }
            set
            {
                if (value == null)
                {
                    schedule = null;
                    return;
                }
                // Storing a clone means later changes to the caller's object do not reach this
                // action.
                schedule = (DateTimeConfig)value.Clone();
            }
        }

        #region ICloneable Members
        /// <summary>
        /// The copy shares the same execution object reference and gets its own schedule copy,
        /// cloned here and again by the Schedule setter. IsAlive and LastExecuteDate are not
        /// copied, so the clone starts with false and the default DateTime.
        /// </summary>
        public object Clone()
        {
            ActionConfig clone = new ActionConfig(actionName, executeClass, deletable);
            DateTimeConfig scheduleSaved = schedule;
            if (scheduleSaved != null)
            {
                clone.Schedule = (DateTimeConfig)scheduleSaved.Clone();
            }
            return clone;
        }
        #endregion
    }
}

namespace Ralmevex.Valronia.Biz.Common.Scheduler
{
    public abstract class AbstractActionEvent
    {
        protected AbstractActionEvent() { }
    }
}
