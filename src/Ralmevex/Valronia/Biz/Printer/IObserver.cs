using System;

namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    /// The observer that is notified by the subject
    /// </summary>
    public interface IObserver
    {
        /// <summary>
        /// Called by the subject with itself and whether an item was added or deleted.
        /// </summary>
        void Notified(object observable, ObservableAction action);    
    }


    public enum ObservableAction
    {
        Add,
        Delete,
        // The component checks Insert for what a new printer announces as Add.
        Insert = Add
    }
}
