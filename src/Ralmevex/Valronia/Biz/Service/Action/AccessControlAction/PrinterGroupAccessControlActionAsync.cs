/*
 * Runs PrinterGroupAccessControlAction on its own thread for each session, and callers poll for
 * the result. A lazily created single instance uses two static dictionaries keyed by session ID,
 * one for actions and one for threads, both guarded by a lock on _actionQueue. GetResult starts a
 * job if the session has none, then returns an empty result until that thread ends. After that it
 * removes both entries and returns the action's result, so the next call starts a new job. A model
 * passed while a job is already running for the session is ignored.
 */
using System.Collections.Generic;

using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Models;
using System.Threading;
using Ralmevex.Valronia.Biz.Common.AccessControl;

namespace Ralmevex.Valronia.Biz.Service.Action.AccessControlAction
{
    internal class PrinterGroupAccessControlActionAsync
    {
        public static PrinterGroupAccessControlActionAsync GetInstance()
        {
            // Double-checked creation. The volatile field makes sure a thread that skips the lock
            // sees the fully built instance.
            if (myInstance == null)
            {
                lock (_myLock)
                {
                    if (myInstance == null)
                    {
                        myInstance = new PrinterGroupAccessControlActionAsync();
                    }
                }
            }
            return myInstance;
        }
        private static volatile PrinterGroupAccessControlActionAsync myInstance = null;
        private static volatile object _myLock = new object();

        private PrinterGroupAccessControlActionAsync()
        { }

        private static volatile Dictionary<string, PrinterGroupAccessControlAction> _actionQueue = new Dictionary<string, PrinterGroupAccessControlAction>();       //action
        private static volatile Dictionary<string, Thread> _threadQueue = new Dictionary<string, Thread>();          //thread

        //action, thread 登録確認
        private void DoAction(PrinterAccessControlModel model, string sessionID)
        {
            PrinterGroupAccessControlAction pgaca;
            Thread thread;

            // Both dictionaries are guarded by this one lock, so any new code that touches
            // _threadQueue must lock _actionQueue as well.
            lock (_actionQueue)
            {
                //action 登録確認
                if (_actionQueue.ContainsKey(sessionID))
                {
                    // A session that already has a job is left alone, so repeated polls never
                    // start a second thread.
                    return;
                }
                //thread 登録確認
                if (_threadQueue.ContainsKey(sessionID))
                {
                    return;
                }

                pgaca = new PrinterGroupAccessControlAction(model, sessionID);
                _actionQueue.Add(sessionID, pgaca);
                thread = new Thread(pgaca.Run);
                _threadQueue.Add(sessionID, thread);
                // The thread is started inside the lock, so its entries are always registered
                // before any other caller can look them up.
                thread.Start();
            }
        }

        public PrinterAccessControlResult GetResult(PrinterAccessControlModel model, string sessionID)
        {
            DoAction(model, sessionID);
            PrinterAccessControlResult result = new PrinterAccessControlResult();
            // The dictionaries are read under the lock since other sessions may be modifying them.
            PrinterGroupAccessControlAction pgaca;
            lock (_actionQueue)
            {
                Thread thread;
                // An empty PrinterAccessControlResult, with all members null, means the job is
                // still running; callers have to call again later.
                if (!_threadQueue.TryGetValue(sessionID, out thread) || thread.IsAlive)
                {
                    return result;
                }

                pgaca = _actionQueue[sessionID];
                _actionQueue.Remove(sessionID);
                // Both entries are removed before the result is read, so a finished job is handed
                // out exactly once.
                _threadQueue.Remove(sessionID);
            }
            // The result is read outside the lock. This is possible because the thread has already
            // ended and no other caller can reach this action any more.
            result = pgaca.GetResult<PrinterAccessControlResult>();
            return result;
        }
    }
}
