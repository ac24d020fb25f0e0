/*
 * Kinds of change an observer is told about through Notified.
 */
namespace Ralmevex.Valronia.Biz.User
{
    public enum ObservableAction
    { 
        Add,
        Delete,
        UpdateAdmins,
        Create,
    }
}
