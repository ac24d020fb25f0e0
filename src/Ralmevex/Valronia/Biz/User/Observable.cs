using System.Collections.Generic;
using System.Runtime.Serialization;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.User
{
    /// <summary>
    /// De acuerdo a GOF, 'Define a one-to-many dependency between objects so that 
    /// when one object changes state, all its dependents are notified and 
    /// updataed automatically'.
    /// </summary>
    [DataContract]
    public abstract class Observable
    {
        /// <summary>
        /// Observers are added, removed and notified under one lock, so the list never changes
        /// during a notification.
        /// </summary>
        private object observersLock = new object();
        private List<IObserver> observers;

        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            observersLock = new object();
        }

        /// <summary>
        /// Attaches an observer object.
        /// </summary>
        /// <param name="observer">The observer object to attach.</param>
        public void AttachObserver(IObserver observer)
        {
            if (observer == null)
            {
                throw new GaiaException("observer is null", GaiaError.ObjectNull, GaiaLevel.Information);
            }

            lock (observersLock)
            {
                if (observers == null)
                {
                    observers = new List<IObserver>();
                }
                // An observer already present is not added again, so each is notified at most once
                // per call.
                if (!observers.Contains(observer))
                {
                    observers.Add(observer);
                }
            }
        }

        /// <summary>
        /// Detaches an observer object.
        /// </summary>
        /// <param name="observer">The observer object to detach.</param>
        public void DetachObserver(IObserver observer)
        {
            if (observer == null)
            {
                throw new GaiaException("observer is null", GaiaError.ObjectNull, GaiaLevel.Information);
            }

            lock (observersLock)
            {
                // Detaching before any observer was ever attached throws rather than being
                // ignored.
                if (observers == null)
                {
                    throw new GaiaException("observers is null", GaiaError.ObjectNull, GaiaLevel.Information);
                }

                if (observers.Contains(observer))
                {
                    observers.Remove(observer);
                }
            }
        }
            
        /// <summary>
        /// Notifies all the observers.
        /// </summary>
        /// <param name="action"></param>
        public void NotifyObservers(ObservableAction action)
        {
            lock (observersLock)
            {
                // Nothing to notify if no observer was ever attached.
                if (observers == null)
                {
                    return;
                }

                // Observers run in attach order while the lock is held, so an observer that
                // attaches or detaches on another thread during its callback blocks until the loop
                // ends.
                foreach (IObserver observer in observers)
                {
                    observer.Notified(this, action);
                }
            }
        }
    }
}
