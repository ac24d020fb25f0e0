/*
 * Runs report actions on background threads and lets callers poll them by key. The first GetResult
 * for a key creates the action for its ReportActionType and starts a thread. Later calls for that
 * key report progress while the thread lives, and the first call after it ends removes the entry
 * and either returns the result or rethrows the stored error. The three dictionaries are guarded
 * by the same lock that guards creation of the single instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// 帳票作成を非同期に行い、作成中は進捗を返す。キーは condition["ConnetFlag"]。
    /// 作成中は {"ISCOMPLETED":"0"}、完了後は帳票アクションの結果を一度だけ返す。
    /// </summary>
    public class GetActionReportActionAsync
    {
        private static readonly object _myLock = new object();
        /// <summary>
        /// Marked volatile so the double-checked test in GetInstance sees a fully built instance.
        /// </summary>
        private static volatile GetActionReportActionAsync _myInstance;
        private readonly Dictionary<string, Action> _actionQueue = new Dictionary<string, Action>();
        private readonly Dictionary<string, Thread> _threadQueue = new Dictionary<string, Thread>();
        private readonly Dictionary<string, Exception> _errors = new Dictionary<string, Exception>();

        private GetActionReportActionAsync()
        {
        }

        public static GetActionReportActionAsync GetInstance()
        {
            if (_myInstance == null)
            {
                lock (_myLock)
                {
                    if (_myInstance == null)
                    {
                        _myInstance = new GetActionReportActionAsync();
                    }
                }
            }
            return _myInstance;
        }

        /// <summary>
        /// Starts the report for this key unless it already runs, then returns the progress or,
        /// once the thread has ended, the report's result (the error is rethrown).
        /// </summary>
        public Dictionary<string, string> GetResult(ReportActionType type, Dictionary<string, List<string>> condition, string sessionId)
        {
            // A missing or empty ConnetFlag falls back to the report type plus the session id, so
            // one report of each type runs per session.
            string key = condition.ContainsKey("ConnetFlag") ? condition["ConnetFlag"].FirstOrDefault() : null;
            if (string.IsNullOrEmpty(key))
            {
                key = type.ToString() + sessionId;
            }

            Action action;
            Thread thread;
            lock (_myLock)
            {
                // A new report starts only when no thread is registered for the key; a repeated
                // poll reuses the running one, and its condition is ignored.
                if (!_threadQueue.ContainsKey(key))
                {
                    action = CreateAction(type, condition, sessionId);
                    thread = new Thread(() => Execute(key, action));
                    _actionQueue[key] = action;
                    _threadQueue[key] = thread;
                    thread.Start();
                }
                action = _actionQueue[key];
                thread = _threadQueue[key];
            }

            // Checked outside the lock; while the thread runs, the caller gets only the progress
            // marker.
            if (thread.IsAlive)
            {
                return new Dictionary<string, string> { { "ISCOMPLETED", "0" } };
            }

            Exception error;
            lock (_myLock)
            {
                // Removing the entries means the result is handed out once; the next call with
                // this key starts a fresh report.
                _actionQueue.Remove(key);
                _threadQueue.Remove(key);
                _errors.TryGetValue(key, out error);
                _errors.Remove(key);
            }
            if (error != null)
            {
                throw error;
            }
            object result = action.GetResult<object>();
            var dictionary = result as Dictionary<string, string>;
            // A Dictionary result is passed through unchanged; anything else is turned into a
            // string under "Table", with ISCOMPLETED set to "1".
            return dictionary ?? new Dictionary<string, string> { { "Table", Convert.ToString(result) }, { "ISCOMPLETED", "1" } };
        }

        private void Execute(string key, Action action)
        {
            try
            {
                action.Run();
            }
            catch (Exception e)
            {
                // The exception is kept for the polling caller instead of escaping the thread,
                // where an unhandled exception would end the process.
                lock (_myLock)
                {
                    _errors[key] = e;
                }
            }
        }

        private static Action CreateAction(ReportActionType type, Dictionary<string, List<string>> condition, string sessionId)
        {
            switch (type)
            {
                case ReportActionType.GetPrinterInfoAction:
                    return new GetPrinterInfoAction(condition, sessionId);
                case ReportActionType.GetSuppliesUsageAction:
                    return new GetSuppliesUsageAction(condition, sessionId);
                case ReportActionType.GetReportPageCountAction:
                    return new GetReportPageCountAction(condition, sessionId);
                case ReportActionType.GetStatusLogReportAction:
                    return new GetStatusLogReportAction(condition, sessionId);
                case ReportActionType.GetEvaticReportAction:
                    return new GetEvaticReportAction(condition, sessionId);
                case ReportActionType.GetAmountInfoReportAction:
                    return new GetAmountInfoReportAction(condition, sessionId);
                case ReportActionType.GetPrinterErrorLogAction:
                    return new GetPrinterErrorLogAction(condition, sessionId);
                case ReportActionType.GetPrinterJobLogAction:
                    return new GetPrinterJobLogAction(condition, sessionId);
                case ReportActionType.GetPrinterJobLogAggregateAction:
                    return new GetPrinterJobLogAggregateAction(condition, sessionId);
                case ReportActionType.GetLoginLogAction:
                    return new GetLoginLogAction(condition, sessionId);
                // Any type not listed falls back to the schedule log report.
                default:
                    return new GetScheduleLogAction(condition, sessionId);
            }
        }
    }
}
