/*
 * Turns a SchedulerObject's string fields into a scheduler date-time config and registers it with
 * the scheduler component, and rewrites an action's type in an XML-backed action table. Both
 * Regist overloads build the config through CreatSchedule and then hand it to the IScheduler from
 * SchedulerFactory. The overload that takes an action object also passes obj.IsAlive, which
 * CreatSchedule may set to false, so the config must be built before that flag is read.
 * UpdateActionType loads the whole table, edits at most one row, and writes the table back.
 */
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.DatabaseAccess;
using Ralmevex.Valronia.Biz.Models;
using Ralmevex.Valronia.Biz.Service.Action;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using System;
using System.Collections.Generic;
using System.IO;

namespace Ralmevex.Valronia.Biz.Common.Action
{
    using Enum = System.Enum;
    /// <summary>
    /// The class SchedulerRegister  Registe all Schedule before start VALRONIA.
    /// </summary> 
    public class SchedulerRegister
    {
        /// <summary>
        /// Regist method is used to registe schedule
        /// </summary>
        /// <param name="actionName">The action name is the name of schedulerAction,
        ///  we need change the name to your action name.</param>
        /// <param name="obj">the object of SchedulerObject</param>
        public static void Regist(string actionName, SchedulerObject obj)
        {
            IScheduler _schedule = SchedulerFactory.GetInstance().GetComponent();
            AbstractDateTimeConfig _scheduleConfig = CreatSchedule(obj);
            _schedule.Register(actionName, true, _scheduleConfig);
        }

        /// <summary>
        /// Regist the scheduler that Add by user.
        /// </summary>
        /// <param name="addSchedulerAction">the AddSchedulerAction Object</param>
        public static void Regist(SchedulerAction addSchedulerAction)
        {
            SchedulerObject obj = addSchedulerAction.GetSchedulerObj();
            //This method is used to parsed SchedulerObject to ScheduleConfig
            try
            {
                // Must run before obj.IsAlive is read below, because CreatSchedule clears IsAlive
                // for a one-time schedule whose time has already passed.
                AbstractDateTimeConfig _scheduleConfig = CreatSchedule(obj);

                IScheduler _schedule = SchedulerFactory.GetInstance().GetComponent();
                _schedule.Register(addSchedulerAction, true, _scheduleConfig, obj.IsAlive);
            }
            catch (Exception)
            {
                // Exceptions from parsing or registration reach the caller unchanged.
                throw;
            }
        }

        /// <summary>
        /// Update the type of scheduler with target action name.
        /// </summary>
        /// <param name="actionName">the name of action</param>
        /// <param name="actionType">the type of which action that are then updated into.</param>
        public static void UpdateActionType(string actionName, string actionType)
        {
            IDatabaseAccess _db = DatabaseAccessFactory.Instance.DatabaseAccess;

            IDataStore _store = _db.CreateDataStore();

            string absolutePath = Path.Combine(Setting.SettingFactory.GetInstance().GetComponent().
                 GetSystemSetting("Gaia.AbsPath"), @"xml\Scheduler\ActionInfo\ActionInfo.xml");
            AbstractUserTableFormat _af = _store.CreateUserTableFormat("ActionInfo", absolutePath);
            // The data set has to be loaded before records can be queried, and the same format
            // object is used to write it back.
            _store.ReadDBDataSet(_af);

            IDataRecordList _records = _store.GetDataRecordList(_af);

            // Single quotes are doubled so a name stays a literal in the filter: O'Neil becomes
            // 'O''Neil'. A null name matches only an empty ActionName, and only the first matching
            // row is changed.
            List<IDataRec> _ActionInfo = _records.GetDataRecordCollection("ActionName='" + (actionName ?? string.Empty).Replace("'", "''") + "'");
            if (_ActionInfo.Count > 0)
                _ActionInfo[0].SetDataObject("ActionType", actionType);

           // The table is written back even when no row matched.
           _store.WriteDBDataSet(_af);
        }

        /// <summary>
        /// Creat a scheduleConfig depend to the given SchedulerObject.
        /// </summary>
        /// <param name="obj">the given SchedulerObject</param>
        /// <returns>the new config of schedule</returns>
        public static AbstractDateTimeConfig CreatSchedule(SchedulerObject obj)
        {
            IScheduler _schedule = SchedulerFactory.GetInstance().GetComponent();
            AbstractDateTimeConfig _scheduleConfig = _schedule.CreateSchedule();

            // int.TryParse writes 0 on failure, so a date string in ExecuteData leaves this day
            // part at 0.
            int _cutoffDateTimePart =0;
            int.TryParse(obj.ExecuteData, out _cutoffDateTimePart);

            int _execHour = 0;
            int.TryParse(obj.ExecuteHour, out _execHour);

            int _execMinute = 0;
            int.TryParse(obj.ExecuteMinite, out _execMinute);

            // On failure int.TryParse writes 0 over this initial 1, so an empty or non-numeric
            // RepeatTimes becomes 1 only through the zero check below.
            int _repeatTime = 1;
            int.TryParse(obj.RepeatTimes, out _repeatTime);

            DateTime time = DateTime.Now;
            bool _flag = false;
            // A parseable ExecuteData sets _flag and supplies the date. On failure TryParse leaves
            // DateTime.MinValue, so time is reset to now.
            if (DateTime.TryParse(obj.ExecuteData, out time))
            {
                _flag = true;
            }
            else
            {
                time = DateTime.Now;
            }

            if (_repeatTime == 0)
                _repeatTime = 1;
            // This is the default interval; Week replaces it with seven times the repeat count.
            _scheduleConfig.Interval = _repeatTime;

            // A null, empty or "None" Repeat (any case) takes the one-time branch at the end.
            if (!string.IsNullOrEmpty(obj.Repeat) &&
                !RepeatUnit.None.ToString().Equals(obj.Repeat, StringComparison.CurrentCultureIgnoreCase))
            {
                RepeatUnit repeatUnit = RepeatUnit.None;
                // Parsing ignores case. Any value without its own case below falls to the default
                // branch, which is built the same way as Month.
                Enum.TryParse(obj.Repeat, true, out repeatUnit);

                _scheduleConfig.Repeatable = true;

                switch (repeatUnit)
                {
                    case RepeatUnit.Munite:
                        _scheduleConfig.TimerBase = BaseTime.Relative;
                        
                        if (_flag)
                        {
                            _scheduleConfig.TimerType = TimeCategory.Both;
                        }
                        else
                        {
                            _scheduleConfig.TimerType = TimeCategory.TimeSpan;
                        }
                        // ExecuteTime is fixed at 59.5 seconds whatever the hour and minute inputs
                        // are.
                        _scheduleConfig.ExecuteTime = new TimeSpan(0, 0, 0, 59, 500);

                        break;
                    case RepeatUnit.Hour:
                        _scheduleConfig.TimerBase = BaseTime.Relative;
                        if (_flag)
                        {
                            _scheduleConfig.TimerType = TimeCategory.Both;
                        }
                        else
                        {
                            _scheduleConfig.TimerType = TimeCategory.TimeSpan;
                        }
                        _scheduleConfig.ExecuteTime = new TimeSpan(0, 0, 59, 59, 500);

                        break;
                    case RepeatUnit.Day:
                        _scheduleConfig.IntervalType = "Day";
                        _scheduleConfig.TimerBase = BaseTime.Absolute;

                        _scheduleConfig.TimerType = TimeCategory.TimeSpan;

                        // The day part carries the repeat count: RepeatTimes "2", hour "3" and
                        // minute "30" give 2.03:30:00.
                        _scheduleConfig.ExecuteTime = new TimeSpan(_repeatTime, _execHour, _execMinute, 0);

                        break;
                    case RepeatUnit.Week:
                        _scheduleConfig.IntervalType = "Day";
                        _scheduleConfig.TimerBase = BaseTime.Absolute;
                        if (_flag)
                        {
                            _scheduleConfig.TimerType = TimeCategory.TimeSpan;
                        }
                        else
                        {
                            _scheduleConfig.TimerType = TimeCategory.TimeSpan;
                        }
                        // With RepeatTimes "2", both the days part and Interval become 14, counted
                        // in Day units.
                        _scheduleConfig.ExecuteTime = new TimeSpan(_repeatTime * 7, _execHour, _execMinute, 0);
                        _scheduleConfig.Interval = 7 * _repeatTime;
                        break;
                    case RepeatUnit.Month:
                        _scheduleConfig.IntervalType = "Month";
                        _scheduleConfig.TimerBase = BaseTime.Absolute;
                        _scheduleConfig.TimerType = TimeCategory.TimeSpan;
                        // The day part is the day of month from the parsed date, or today's day. A
                        // date on the 15th with hour 8 gives 15.08:00:00.
                        _scheduleConfig.ExecuteTime = new TimeSpan(time.Day, _execHour, _execMinute, 0);
                        break;
                    case RepeatUnit.Custom:
                        // Only the hour and minute are used, with no day part.
                        _scheduleConfig.TimerBase = BaseTime.Relative;
                        //TimerType is a config of schedule,we setting a number to it
                        _scheduleConfig.TimerType = TimeCategory.TimeSpan;
                        //if the execute time on the actionObject is not a datetime ,we think it is a times.
                        _scheduleConfig.ExecuteTime = new TimeSpan(0, _execHour, _execMinute, 0);
                        break;
                    case RepeatUnit.CutoffDate:
                        _scheduleConfig.TimerBase = BaseTime.Absolute;
                        _scheduleConfig.TimerType = TimeCategory.DateTime;

                        // The day part comes from the integer form of ExecuteData, so a date
                        // string contributes 0 here.
                        _scheduleConfig.ExecuteTime = new TimeSpan(_cutoffDateTimePart, _execHour, _execMinute, 0);
                        break;
                    default:
                        _scheduleConfig.IntervalType = "Month";
                        _scheduleConfig.TimerBase = BaseTime.Absolute;
                        _scheduleConfig.TimerType = TimeCategory.TimeSpan;
                        _scheduleConfig.ExecuteTime = new TimeSpan(time.Day, _execHour, _execMinute, 0);
                        break;
                }
            }
            else
            {
                _scheduleConfig.TimerBase = BaseTime.Absolute;
                _scheduleConfig.TimerType = TimeCategory.DateTime;
                //the execute time is an absolute time ,so we think it is a assign time
                _scheduleConfig.ExecuteDate = new DateTime(time.Year, time.Month, time.Day, _execHour, _execMinute, 0);
                // This changes the caller's object, and Regist passes the changed IsAlive on to
                // the scheduler.
                if (_scheduleConfig.ExecuteDate < DateTime.Now)
                {
                    obj.IsAlive = false;
                }
            }

            // Every schedule built here is marked non-parallel.
            _scheduleConfig.Parallelism = false;
            if (_scheduleConfig.TimerBase == BaseTime.Relative)
            {
                // Relative schedules start counting from now and return early, so the absolute
                // date assignment below does not apply to them.
                _scheduleConfig.ExecuteDate = DateTime.Now;
                _scheduleConfig.NextExecuteTime = Ralmevex.Valronia.Biz.Scheduler.TimerImpl.CreateFirstExecuteTime((Ralmevex.Valronia.Biz.Scheduler.DateTimeConfig)_scheduleConfig);
                return _scheduleConfig;
            }

            // Absolute schedules get the chosen day (parsed or today) at the given hour and
            // minute, with seconds at 0. This replaces the one-time branch's value with the same
            // date.
            if (_flag)
            {
                _scheduleConfig.ExecuteDate = new DateTime(time.Year, time.Month, time.Day, _execHour, _execMinute, 0);
            }
            else
            {
                _scheduleConfig.ExecuteDate = new DateTime(time.Year, time.Month, time.Day, _execHour, _execMinute, 0);
            }

            // The cast throws if CreateSchedule returned a config that is not a DateTimeConfig.
            _scheduleConfig.NextExecuteTime = Ralmevex.Valronia.Biz.Scheduler.TimerImpl.CreateFirstExecuteTime((Ralmevex.Valronia.Biz.Scheduler.DateTimeConfig)_scheduleConfig);
            return _scheduleConfig;
        }
    }
}
