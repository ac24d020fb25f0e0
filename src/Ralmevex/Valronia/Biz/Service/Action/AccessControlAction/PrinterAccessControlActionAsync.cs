/*
 * Runs printer access control work on background threads, one thread per connection key, and lets
 * callers poll for the result. GetResult first calls DoAction, which starts a
 * PrinterAccessControlAction on a new thread and records it in both dictionaries. If the key
 * already has an entry, DoAction does nothing. GetResult then checks that key's thread: while it
 * is still running, an empty result is returned and both entries stay, so the caller must call
 * again. Once the thread has finished, the action's result is taken and both entries are removed,
 * which frees the key for a new run.
 */
using Ralmevex.Valronia.Biz.Models;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Ralmevex.Valronia.Biz.Service.Action.AccessControlAction
{
    using Log = Ralmevex.Valronia.Biz.SystemMonitor.Log;
    internal class PrinterAccessControlActionAsync
    {
        /// <summary>
        /// Guards only the creation of the single instance; the two dictionaries are guarded by
        /// locking _actionQueue instead.
        /// </summary>
        private static volatile object _myLock = new object();

        private static volatile PrinterAccessControlActionAsync myInstance;

        /// <summary>
        /// Holds one action per connection key, from the start of its thread until a GetResult call
        /// collects the finished result.
        /// </summary>
        private static volatile Dictionary<string, PrinterAccessControlAction> _actionQueue =
           new Dictionary<string, PrinterAccessControlAction>();

        /// <summary>
        /// Holds one thread per connection key and is kept in step with _actionQueue: entries in
        /// both are added and removed together under the same lock.
        /// </summary>
        private static volatile Dictionary<string, Thread> _threadQueue =
           new Dictionary<string, Thread>();

        [ThreadStatic]
        private static string _connetFlagKey;

        private PrinterAccessControlActionAsync() { }

        /// <summary>
        /// Double-checked creation. The outer check skips the lock once the instance exists; the
        /// inner check stops two threads that both saw null from each creating an instance.
        /// </summary>
        public static PrinterAccessControlActionAsync GetInstance()
        {
            if (myInstance == null)
            {
                lock (_myLock)
                {
                    if (myInstance == null)
                    {
                        myInstance = new PrinterAccessControlActionAsync();
                    }
                }
            }
            return myInstance;
        }

        /// <summary>
        /// 启动访问控制处理线程
        /// </summary>
        /// <param name="model"></param>
        /// <param name="sessionID"></param>
        private void DoAction(PrinterAccessControlModel model, string sessionID)
        {
            // The key is kept in a per-thread static field, so concurrent requests with different
            // keys do not overwrite it between DoAction and GetResult.
            _connetFlagKey = model.ConnetFlagKey;
            // Requests without a key all fall back to this one fixed key, so only one of them can
            // have a run at a time.
            if(string.IsNullOrEmpty(_connetFlagKey))
            {
                _connetFlagKey = "12345678";
            }

            Log.WriteLog(
                "PrinterAccessControlAction",
                "DoAction--------------------------------------------------------------->",
                "_connetFlagKey= " + _connetFlagKey);
            // Both checks and both adds happen inside one lock, so two callers with the same key
            // cannot both start a thread.
            lock (_actionQueue)
            {
                // A key that is already present means a run is in progress or its result has not
                // been collected yet. No second thread is started, and GetResult reads the
                // existing run.
                if (_actionQueue.ContainsKey(_connetFlagKey))
                {
                    return;
                }

                if (_threadQueue.ContainsKey(_connetFlagKey))
                {
                    return;
                }

                Log.WriteLog(
                    "PrinterAccessControlAction",
                    "DoAction",
                    "new a thread..................................................................................");
                PrinterAccessControlAction actionTest = new PrinterAccessControlAction(model, sessionID);
                _actionQueue.Add(_connetFlagKey, actionTest);

                // The thread is registered before it starts and before the lock is released, so
                // GetResult, which takes the same lock, finds it even if the run ends at once.
                Thread thread = new Thread(actionTest.Run);
                _threadQueue.Add(_connetFlagKey, thread);
                thread.Start();

                Log.WriteLog(
                    "PrinterAccessControlAction",
                    "DoAction",
                    "_threadQueue num=" + _threadQueue.Count.ToString());
            }
        }

        /// <summary>
        /// Meant to be polled. Each call returns an empty PrinterAccessControlResult until the
        /// key's thread ends; then exactly one call returns the real result and clears the key.
        /// </summary>
        public PrinterAccessControlResult GetResult(PrinterAccessControlModel model,string sessionID)
        {
            try
            {
                Log.WriteLog(
                    "PrinterAccessControlAction",
                    "GetResult",
                    "model.ConnetFlagKey= " + model.ConnetFlagKey);

                // action async sending
                this.DoAction(model,sessionID);

                PrinterAccessControlResult result = new PrinterAccessControlResult();

                PrinterAccessControlAction action;
                lock (_actionQueue)
                {
                // to get data until end of ACTION thread
                Thread thread = _threadQueue[_connetFlagKey];
                // The thread is still running: return the empty result and keep both entries so
                // the next poll can check again.
                if (thread.IsAlive)
                {
                    Log.WriteLog(
                        "PrinterAccessControlAction",
                        "GetResult",
                        "IsAlive return .............................");
                    return result;
                }

                action = _actionQueue[_connetFlagKey];

               // clear data after geting data.
                    Log.WriteLog(
                        "PrinterAccessControlAction",
                        "GetResult",
                        "_threadQueue remove..........................");
                    // Removing both entries lets the next call with this key start a fresh run
                    // instead of seeing this finished one again.
                    _actionQueue.Remove(_connetFlagKey);
                    _threadQueue.Remove(_connetFlagKey);

                    Log.WriteLog(
                        "PrinterAccessControlAction",
                        "GetResult",
                        "_threadQueue num=" + _threadQueue.Count.ToString());
                }
                // Read after leaving the lock. The action is no longer in either dictionary, so no
                // other caller can reach it.
                result = action.GetResult<PrinterAccessControlResult>();

                Log.WriteLog(
                    "PrinterAccessControlAction",
                    "GetResult",
                    "_connetFlagKey= " + _connetFlagKey.ToString());

                Log.WriteLog(
                    "PrinterAccessControlAction",
                    "GetResult",
                    "end..........................................");
                return result;
            }
            catch(Exception ex)
            {
                // Any exception is logged with its message only and turned into an empty result,
                // which is the same value returned while a run is still in progress.
                Log.WriteLog(
                    "PrinterAccessControlAction",
                    "GetResult Exception is ",
                    ex.Message);

                return new PrinterAccessControlResult();
            }
        }
    }
}
