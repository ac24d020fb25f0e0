/*
 * Writes schedule execution records through the log component under the name ScheduleLog. A lazily
 * created single instance holds the log component taken from LogFactory. The static Log method
 * packs the execution time, schedule type, result status and message into a dictionary and hands
 * it to that component.
 */
using Ralmevex.Valronia.Biz.Common.Log;
using System;
using System.Collections.Generic;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class ScheduleLog
    {
        /// <summary>
        /// static ScheduleLog
        /// </summary>
        private static ScheduleLog logger;

        /// <summary>
        /// LogFactory
        /// </summary>
        private LogFactory userFactory;

        /// <summary>
        /// LogComponent
        /// </summary>
        private ILogComponent logComponent;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private ScheduleLog()
        {
        }

        /////////////////////////////////////////////////////////////////
        // 実装
        /////////////////////////////////////////////////////////////////
        /// <summary>
        /// get Instance
        /// </summary>
        /// <returns></returns>
        public static ScheduleLog GetInstance()
        {
            // After the first call the cached instance is returned, so the log component is
            // fetched from LogFactory only once.
            if (logger != null)
            {
                return logger;
            }
            logger = new ScheduleLog();
            logger.userFactory = LogFactory.GetInstance();
            logger.logComponent = LogFactory.GetInstance().GetBasicComponent();
            return logger;
        }

        /////////////////////////////////////////////////////////////////
        // 外部設定
        /////////////////////////////////////////////////////////////////
        /// <summary>
        /// Log
        /// </summary>
        /// <param name="executeTime">executeTime</param>
        /// <param name="scheduleType">scheduleType</param>
        /// <param name="status">status</param>
        /// <param name="message">message</param>
        public static void Log(DateTime executeTime, string scheduleType, ExecuteResult status, string message)
        {
            // The keys ExecuteTime, ScheduleType, Status and Message form the record's fields;
            // values are stored as objects, so the DateTime and ExecuteResult keep their own
            // types.
            Dictionary<string, object> d = new Dictionary<string, object>
            {
                { "ExecuteTime", executeTime },
                { "ScheduleType", scheduleType },
                { "Status", status },
                { "Message", message },
            };

            ScheduleLog.GetInstance().logComponent.AddLog("ScheduleLog", d);
        }
    }
}
