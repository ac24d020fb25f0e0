/*
 * Observer callback taking the source object and the action that occurred.
 */
namespace Ralmevex.Valronia.Biz.User
{
    public interface IObserver
    {
        void Notified(object observable, ObservableAction action);
    }
}
