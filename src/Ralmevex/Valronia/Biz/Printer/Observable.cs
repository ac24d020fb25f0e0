/*
 * Keeps a list of observers and lets derived types pass an ObservableAction, with the sender, to
 * each observer's Notified in attach order. Callers attach and detach through the public methods,
 * and a null observer raises a GaiaException at Info level.
 */
namespace Ralmevex.Valronia.Biz.Printer
{
    using System.Runtime.Serialization;
    using System.Collections.Generic;
    using Ralmevex.Valronia.Biz.Common.SystemMonitor;

    using NGaiaLevel = Ralmevex.Valronia.Biz.Common.SystemMonitor.GaiaLevel;
    using NGaiaError = Ralmevex.Valronia.Biz.Common.SystemMonitor.GaiaError;

    /// <summary>
    /// The observerable class
    /// </summary>
    [DataContract]
    public abstract class Observable
    {
        /// <summary>
        /// the observer list queue
        /// </summary>
        private List<IObserver> observers;

        /// <summary>
        /// Attaches the observer.
        /// </summary>
        /// <param name="observer">The observer.</param>
        public void AttachObserver(IObserver observer)
        {
            if (observer == null)
            {
                throw new GaiaException("observer is null", NGaiaError.Cancellation, NGaiaLevel.Info);
            }

            // The list is created on the first attach, so until then it is null and detach and
            // notify return early.
            if (this.observers == null)
            {
                this.observers = new List<IObserver>();
            }

            // Duplicates are not checked, so an observer attached twice is notified twice per
            // action.
            this.observers.Add(observer);
        }

        /// <summary>
        /// detach the observer.
        /// </summary>
        /// <param name="observer">The observer.</param>
        public void DetachObserver(IObserver observer)
        {
            if (observer == null)
            {
                throw new GaiaException("observer is null", NGaiaError.Cancellation, NGaiaLevel.Info);
            }

            if (this.observers == null)
            {
                return;
            }

            // Remove drops only the first match, so one detach undoes one attach.
            this.observers.Remove(observer);
        }

        /// <summary>
        /// Notifies the observers.
        /// </summary>
        /// <param name="action">The action.</param>
        protected void NotifyObservers(ObservableAction action)
        {
            if (this.observers == null)
            {
                return;
            }

            foreach (var item in this.observers)
            {
                // Each observer's Notified runs on the calling thread and returns before the next
                // observer in the list is called.
                item.Notified(this, action);
            }
        }
    }
}
