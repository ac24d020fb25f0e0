/*
 * Runs one delegate with one argument on a new thread of its own, and lets the owner check whether
 * it is still running or abort it.
 */
using System.Threading;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.ComApi
{
    /// <summary>
    /// スレッドを実行するクラス
    /// </summary>
    public class ComThread
    {
        private Thread comThread;               //スレッド
        private ThreadRunDelegate runDelegate;  //スレッドが実行する委譲。
        private object param;                   //委譲に提供する値。

        /// <summary>
        /// スレッドが終わったかどうか判定する機能。
        /// </summary>
        /// <returns>true(終わっていない),false(終わった)</returns>
        public bool Alive
        {
            get
            {
                // Reports false both before ComTRun and after ComTRelease, since the thread field
                // is null then.
                if (comThread != null)
                {
                    return comThread.IsAlive;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// スレッドを行う。
        /// </summary>
        /// <param name="runDelegate">委譲</param>
        /// <param name="param">委譲に提供する値。</param>
        public void ComTRun(ThreadRunDelegate runDelegate, object param)
        {
            // Both checks run before any thread is created, so a rejected call leaves the object
            // unchanged.
            if (runDelegate == null)
            {
                throw new GaiaException("Thread method is null", GaiaError.FATAL, GaiaLevel.ERROR);
            }
            if (param == null)
            {
                throw new GaiaException("Thread param is null", GaiaError.FATAL, GaiaLevel.ERROR);
            }

            this.runDelegate = runDelegate;
            this.param = param;

            //スレッドを行う。
            comThread = new Thread(new ThreadStart(this.ComTStart));
            // The name includes the current time, which has only seconds precision in the default
            // format, so two threads started in the same second get the same name.
            comThread.Name = "comThread" + System.DateTime.Now;
            comThread.Start();
        }

        /// <summary>
        /// スレッドの実行メソッド。
        /// </summary>
        private void ComTStart()
        {
            // Runs on the new thread; an exception from the delegate is not caught here.
            runDelegate(param);
        }

        /// <summary>
        /// スレッドを破棄する。
        /// </summary>
        public void ComTRelease()
        {
            // Must follow ComTRun, because comThread is null before it and this line would throw.
            // Clearing the fields afterwards makes Alive return false.
            comThread.Abort();
            comThread = null;
            runDelegate = null;
            param = null;
        }
    }
}
