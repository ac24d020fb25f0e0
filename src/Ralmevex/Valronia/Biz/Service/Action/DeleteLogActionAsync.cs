/*
 * Starts a log deletion for a given date on a background thread and lets callers poll its progress
 * with repeated calls. GetResult, reached through the GetInstance singleton, first asks DoAction
 * to start a run, then reports "0" while the run's thread is alive and "1" once it has ended. Runs
 * are keyed by the model's ConnetFlagKey, with a fixed fallback key when that is empty. The
 * pending action and its thread sit in static dictionaries guarded by one lock, and both entries
 * are removed once "1" is reported.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Threading;
using Ralmevex.Valronia.Biz.Common.Log;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Common.Session;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// 非同期にて処理し、処理中にも進捗状況を確認できることを実現するために、
    /// ログ削除画面内の"実行"ボタンクリック後タスク起動。
    /// </summary>
    public class DeleteLogActionAsync
    {
        private static volatile object _myLock = new object();
        private static volatile DeleteLogActionAsync _myInstance;
        private static volatile object _myActionQueueLock = new object();
        /// <summary>
        /// Both maps use the same connect-flag key and are filled and emptied together, so an entry
        /// exists from the start of a run until GetResult reports it finished.
        /// </summary>
        private static volatile Dictionary<string, DeleteLogAction> _actionQueue = new Dictionary<string, DeleteLogAction>();
        private static volatile Dictionary<string, Thread> _threadQueue = new Dictionary<string, Thread>();
        /// <summary>
        /// This static field is not read; each call resolves its own key from its model.
        /// </summary>
        private static string _connetFlagKey;

        /// <summary>
        /// 戻り値なし  singletonインスタンス
        /// </summary>
        private DeleteLogActionAsync()
        {
        }
        /// <summary>
        /// 戻り値なし  
        /// 引数を通じて、指定された日付に基づいて、ログ削除を行う。
        /// </summary>
        /// <param name="condtion">DeleteLogModel</param>
        /// <param name="sessionId">String</param>
        private static void DoAction(Models.DeleteLogModel condtion, string sessionId)
        {
            // The local key shadows the static field. Its fallback must equal the one GetResult
            // computes, or polling would look under a different key than the run was stored under.
            string _connetFlagKey = condtion.ConnetFlagKey;
            if (string.IsNullOrEmpty(_connetFlagKey))
            {
                _connetFlagKey = "123456789";
            }
            lock (_myActionQueueLock)
            {
                // A key present in either map means a run is still active or has finished without
                // being reported yet, so repeated polling calls start nothing new.
                if (_actionQueue.ContainsKey(_connetFlagKey) || _threadQueue.ContainsKey(_connetFlagKey))
                {
                    return;
                }
                DeleteLogAction act = new DeleteLogAction(
                    condtion.DelLogDate);

                _actionQueue[_connetFlagKey] = act;

                // The action and thread are registered and the thread is started inside the lock,
                // so a concurrent GetResult sees both entries or neither.
                Thread th = new Thread(new ThreadStart(act.Run));
                _threadQueue.Add(_connetFlagKey, th);
                th.Start();
            }

        }
        /// <summary>
        /// 
        /// 引数を通じて、要求された作業を指定したセッションで実行し、
        /// 作業の進行状況を返します。"1"（完了）または "0"（処理中）
        /// </summary>
        /// <param name="model">DeleteLogModel</param>
        /// <param name="sessionId">String</param>
        /// <returns>String</returns>
        public string GetResult(Models.DeleteLogModel model, string sessionId)
        {
            // 起動動作
            DoAction(model, sessionId);
            string _connetFlagKey = string.IsNullOrEmpty(model.ConnetFlagKey) ? "123456789" : model.ConnetFlagKey;
            Dictionary<string, string> result = new Dictionary<string, string>()
                {
                    {"ISCOMPLETED","0" }
                };
            lock (_myActionQueueLock)
            {
            if (_threadQueue != null && _threadQueue.ContainsKey(_connetFlagKey))
            {
                Thread _thread = _threadQueue[_connetFlagKey];
                // Example: the first call for key K starts the thread, and if the thread is still
                // running at this check, the call returns "0" without touching the maps.
                if (_thread.IsAlive)
                {
                    return result["ISCOMPLETED"];
                }
            }
            }
            if (_actionQueue != null)
            {
                lock (_myActionQueueLock)
                {
                    if (_actionQueue.ContainsKey(_connetFlagKey))
                    {
                        // At this point the thread has ended, so an action still stored under the
                        // key is reported as completed.
                        result = new Dictionary<string, string>()
                    {
                        {"ISCOMPLETED","1" }
                    };
                    }
                }
            }

            if (_actionQueue == null)
            {
                return "1";
            }
            // This uses the same _myActionQueueLock as the blocks above.
            lock (_myActionQueueLock)
            {
                if (_actionQueue.ContainsKey(_connetFlagKey))
                {
                    // Removing both entries after a finished run frees the key, so the call after
                    // the one that returns "1" starts a fresh deletion.
                    _actionQueue.Remove(_connetFlagKey);
                }
                if (_threadQueue != null)
                {
                    _threadQueue.Remove(_connetFlagKey);
                }
                return result["ISCOMPLETED"];
            }
        }
        /// <summary>
        /// singleton静的メソッド
        /// </summary>
        /// <returns>Ralmevex.Valronia.Biz.Service.Action.DeleteLogActionAsync</returns>
        public static DeleteLogActionAsync GetInstance()
        {
            // Double-checked locking: the unlocked read skips the lock once the instance exists.
            // The volatile field and the second check inside the lock keep concurrent first calls
            // from creating two instances.
            if (_myInstance != null)
            {
                return _myInstance;
            }
            lock (_myLock)
            {
                if (_myInstance == null)
                {
                    _myInstance = new DeleteLogActionAsync();
                }
            }
            return _myInstance;
        }
    }
}
