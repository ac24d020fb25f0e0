using System;
using System.Timers;

namespace Ralmevex.Valronia.Biz.Collect
{
    /// <summary>
    /// This class uses a timer to raise a flag once the given time is up.
    /// </summary>
    public class CollecterTimerManager : IDisposable
    {

        private Timer timer;
        private bool initProcessFlag;
        private bool flag;

        /// <summary>
        /// Construction
        /// </summary>
        /// <param name="initProcessFlag">
        /// The initial process flag.
        /// </param>
        public CollecterTimerManager(bool initProcessFlag)
        {
            this.initProcessFlag = initProcessFlag;
        }


        /// <summary>
        /// Gets the flag which indicates whether the time is up.
        /// </summary>
        public bool Flag
        {
            get { return flag; }
        }

        /// <summary>
        /// Starts the timer. It will set the flag whenever the time is up.
        /// </summary>
        public void StartTimer(int time)
        {
            // Converts seconds to the milliseconds Timer expects, e.g. 30 gives 30000. The product
            // must be positive, so time must lie between 1 and 2147483; Timer rejects an interval
            // of zero or less.
            timer = new Timer(time * 1000);
            timer.Enabled = true;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEvent);
        }

        /// <summary>
        /// Stops the timer
        /// </summary>
        public void StopTimer()
        {
            if (timer != null)
            {
                timer.Close();
            }
        }

        /// <summary>
        /// Disposes the object. It will release the timer it uses.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (timer != null)
            {
                this.timer.Dispose();
            }
        }


        /// <summary>
        /// Times up
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            // Raised on a thread-pool thread each time the interval elapses. Nothing in this class
            // clears it, so it stays true after the first elapse.
            flag = true;
        }

    }
}
