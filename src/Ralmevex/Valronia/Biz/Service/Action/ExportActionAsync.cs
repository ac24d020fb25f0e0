/*
 * Runs export actions on background threads and lets callers poll for their output, with one job
 * per connection flag at a time. GetResult and GetResultFile both call DoAction first. DoAction
 * starts a thread for the flag only when none is recorded, and the getters report null while that
 * thread is alive. Once the thread has finished, the getters read the action's result and remove
 * the flag's action and thread entries, so the next call with the same flag starts a fresh export.
 * The two shared dictionaries are read and changed only inside locks on _myActionQueueLock.
 */
namespace Ralmevex.Valronia.Biz.Service.Action
{
    using System;
    using System.Collections.Generic;
    using Ralmevex.Valronia.Biz.SystemMonitor;
    using System.Threading;

    /// <summary>
    /// Export action async
    /// </summary>
    public class ExportActionAsync
    {
        /// <summary>
        /// Created lazily by GetInstance. It is volatile so the unlocked null check there sees a
        /// fully constructed instance.
        /// </summary>
        private static volatile ExportActionAsync _myInstance = null;
        private static volatile object _myLock = new object();
        /// <summary>
        /// Guards both _actionQueue and _threadQueue, which must change together so that a flag is
        /// either fully registered or absent.
        /// </summary>
        private static volatile object _myActionQueueLock = new object();
        /// <summary>
        /// Held per thread, so each caller's DoAction and the lookups in GetResult use that caller's own flag.
        /// </summary>
        [ThreadStatic]
        private static string _connetFlagKey;
        /// <summary>
        /// Keyed by connection flag. Each entry holds the action whose Run the worker thread
        /// executes and whose stored result a getter later reads. An entry lives from DoAction
        /// until a getter collects it.
        /// </summary>
        private static volatile Dictionary<string, Action> _actionQueue = new Dictionary<string, Action>();
        /// <summary>
        /// Holds the worker thread for each flag, under the same keys as _actionQueue. Its IsAlive
        /// state decides whether a getter returns null or collects the result.
        /// </summary>
        private static volatile Dictionary<string, Thread> _threadQueue = new Dictionary<string, Thread>();

        /// <summary>
        /// Prevents a default instance of the <see cref="ExportActionAsync"/> class from being created.
        /// </summary>
        private ExportActionAsync()
        {
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <returns>current ExportActionAsync</returns>
        public static ExportActionAsync GetInstance()
        {
            // Fast path without taking the lock once the instance exists.
            if (_myInstance != null)
            {
                return _myInstance;
            }

            lock (_myLock)
            {
                // Re-checked inside the lock because another thread may have created the instance
                // between the first check and acquiring the lock.
                if (_myInstance == null)
                {
                    _myInstance = new ExportActionAsync();
                }
            }

            return _myInstance;
        }

        /// <summary>
        /// Do start function
        /// </summary>
        /// <param name="type">Optionaction type</param>
        /// <param name="connetFlag">The connet flag</param>
        /// <param name="sessionId">The session id</param>
        private void DoAction(OptionActionType type, string connetFlag, string sessionId)
        {
            _connetFlagKey = connetFlag;
            // A null or empty flag falls back to one fixed key, so all such callers share a single
            // job slot.
            if (string.IsNullOrEmpty(_connetFlagKey))
            {
                _connetFlagKey = "123456789";
            }

            lock (_myActionQueueLock)
            {
                // A job for this flag already exists, either still running or finished but not yet
                // collected. Returning leaves it untouched so the caller's getter inspects that
                // job instead of starting another.
                if (_actionQueue.ContainsKey(_connetFlagKey))
                {
                    return;
                }
                
                if (_threadQueue.ContainsKey(_connetFlagKey))
                {
                    return;
                }
            }

            lock (_myActionQueueLock)
            {
                // Re-checked because another caller may have registered the same flag between
                // releasing the first lock and taking this one.
                if (_actionQueue.ContainsKey(_connetFlagKey) || _threadQueue.ContainsKey(_connetFlagKey))
                {
                    return;
                }

                Action act = new GetActionReportAction(null, null);
                _actionQueue.Add(_connetFlagKey, act);
                // The placeholder Add reserves the key. The indexer then replaces it, because a
                // second Add on an existing key would throw ArgumentException.
                act = this.GetExcuteAction(type, sessionId);
                _actionQueue[_connetFlagKey] = act;
                Thread thread = new Thread(new ThreadStart(act.Run));
                _threadQueue.Add(_connetFlagKey, thread);
                thread.Start();
                // The 2000 ms pause happens while the lock is held, so other pollers wait for it
                // too. A job that finishes within that time is collected by this same GetResult or
                // GetResultFile call.
                Thread.Sleep(2000);

                Log.WriteLog("ActionASyncGet", act.GetType() + ":--->DoAction", "Get thread start....._threadQueue num=" + _threadQueue.Count);
            }
        }

        /// <summary>
        /// Return the result and release the Thread resource
        /// </summary>
        /// <param name="type">The optionaction type</param>
        /// <param name="connetFlag">The connet flag</param>
        /// <param name="sessionId">The session id</param>
        /// <returns>the result object</returns>
        public byte [] GetResult(OptionActionType type, string connetFlag, string sessionId)
        {
            // A failure while logging is swallowed so it cannot stop the request.
            try
            {
                Log.WriteLog("ActionASyncGet", "GetResult---------------------->", "model.ConnetFlagKey= " + connetFlag);
            }
            catch
            {
            }

            // Must run before the lookups below, because it sets the thread-static key they use on
            // this thread.
            DoAction(type, connetFlag, sessionId);

            byte [] result = null;
            lock (_myActionQueueLock)
            {
                if (_threadQueue != null && _threadQueue.ContainsKey(_connetFlagKey))
                {
                    Thread thread = _threadQueue[_connetFlagKey];
                    Log.WriteLog("ActionASyncGet", "IsAlive", thread.IsAlive + "\r\n");
                    // Still running, so the call returns null and the caller polls again with the
                    // same flag. For example, the first call for flag "A" starts the job, pauses 2
                    // s, sees it alive and returns null. A later call finds "A" already
                    // registered, sees the thread finished, and collects the bytes.
                    if (thread.IsAlive)
                    {
                        Log.WriteLog("ActionASyncGet", type + ":-->GetResult", "Alive return...................\r\n");
                        return result;
                    }
                }
            }

            if (_actionQueue != null)
            {
                lock (_myActionQueueLock)
                {
                    if (_actionQueue.ContainsKey(_connetFlagKey))
                    {
                        Action act = _actionQueue[_connetFlagKey];
                        result = act.GetResult<byte []>();
                        if (result != null)
                        {
                            Log.WriteLog("ActionASyncGet", "result", result.Length + "\r\n");
                        }
                    }
                }
            }

            // Cleanup runs whether or not a result was found, so a finished job that produced null
            // is dropped and the next call with this flag starts a new one.
            if (_actionQueue != null)
            {
                lock (_myActionQueueLock)
                {
                    if (_actionQueue.ContainsKey(_connetFlagKey))
                    {
                        _actionQueue.Remove(_connetFlagKey);
                    }

                    if (_threadQueue != null)
                    {
                        _threadQueue.Remove(_connetFlagKey);
                        Log.WriteLog("ActionASyncGet", type + ":-->GetResult remove", "_threadQueue num=" + _threadQueue.Count);
                    }                  
                }
            }

            Log.WriteLog("ActionASyncGet", type + ":-->GetResult", "_connetFlagKey= " + _connetFlagKey + "Get result end.....................\r\n");
            return result;
        }

        /// <summary>
        /// Return the result and release the Thread resource
        /// </summary>
        /// <param name="type">The optionaction type</param>
        /// <param name="connetFlag">The connet flag</param>
        /// <param name="sessionId">The session id</param>
        /// <returns>the result string</returns>
        public string GetResultFile(OptionActionType type, string connetFlag, string sessionId)
        {
            try
            {
                Log.WriteLog("ActionASyncGet", "GetResultFile---------------------->", "model.ConnetFlagKey= " + connetFlag);
            }
            catch
            {
            }

            // Same polling cycle as GetResult, but the finished action's result is read as a
            // string.
            DoAction(type, connetFlag, sessionId);

            string result = null;
            lock (_myActionQueueLock)
            {
                if (_threadQueue != null && _threadQueue.ContainsKey(_connetFlagKey))
                {
                    Thread thread = _threadQueue[_connetFlagKey];
                    Log.WriteLog("ActionASyncGet", "IsAlive", thread.IsAlive + "\r\n");
                    if (thread.IsAlive)
                    {
                        Log.WriteLog("ActionASyncGet", type + ":-->GetResult", "Alive return...................\r\n");
                        return result; 
                    }
                }
            }

            if (_actionQueue != null)
            {
                lock (_myActionQueueLock)
                {
                    if (_actionQueue.ContainsKey(_connetFlagKey))
                    {
                        Action act = _actionQueue[_connetFlagKey];
                        result = act.GetResult<string>();
                    }
                }
            }

            if (_actionQueue != null)
            {
                lock (_myActionQueueLock)
                {
                    if (_actionQueue.ContainsKey(_connetFlagKey))
                    {
                        _actionQueue.Remove(_connetFlagKey);
                    }

                    if (_threadQueue != null)
                    {
                        _threadQueue.Remove(_connetFlagKey);
                        Log.WriteLog("ActionASyncGet", type + ":-->GetResult remove", "_threadQueue num=" + _threadQueue.Count);
                    }
                }
            }

            Log.WriteLog("ActionASyncGet", type + ":-->GetResult", "_connetFlagKey= " + _connetFlagKey + "Get result end.....................\r\n");
            return result;
        }
        
        /// <summary>
        /// Get excute action according optionactiontype
        /// </summary>
        /// <param name="type">Optional action type</param>
        /// <param name="sessionId">The session id</param>
        /// <returns>the action object</returns>
        private Action GetExcuteAction(OptionActionType type, string sessionId)
        {
            Action actionOption = null;
            // Only the two export types map to an action; any other type leaves actionOption null.
            switch (type)
            {
                case OptionActionType.ExportAction:
                    actionOption = new ExportAction();
                    break;
                case OptionActionType.ExportActionS:
                    actionOption = new ExportActionS();
                    break;              
            }

            return actionOption;
        }
    }
}
