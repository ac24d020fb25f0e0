/*
 * Raises a periodic event for a system observer. StartTimer builds a timer from a number of
 * seconds, and each time it elapses OnTimedEvent passes a low-level PostCondition GaiaException to
 * the observer. StopTimer or Dispose releases the timer afterwards.
 */
using System;
using System.Timers;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.SystemMonitor
{
    public class TimerManager : IDisposable
    {
        /// <summary>
        /// Receives every event raised by OnTimedEvent.
        /// </summary>
        private ISystemObserver observer;
        private Timer timer;
        private bool initProcessFlag;

        public TimerManager(ISystemObserver observer, bool initProcessFlag) 
        {
            this.observer = observer;
            this.initProcessFlag = initProcessFlag;
        }

        public void StartTimer(int time)
        {
            // The argument is in seconds: 30 becomes 30000 ms.
            timer = new Timer(time * 1000);
            timer.Enabled = true;
            timer.Elapsed += new ElapsedEventHandler(this.OnTimedEvent);
        }

        public void StopTimer()
        {
            // Does nothing if StartTimer was never called.
            if (timer != null) timer.Close();
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (timer != null)
                this.timer.Dispose();
        }

        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            // Both values of initProcessFlag send the same exception, with an empty message.
            if (this.initProcessFlag)
            {
                observer.SetEvent(new GaiaException(string.Empty, GaiaError.PostCondition, GaiaLevel.Low));
            }
            else
            {
                observer.SetEvent(new GaiaException(string.Empty, GaiaError.PostCondition, GaiaLevel.Low));
            }
        }
    }
}
