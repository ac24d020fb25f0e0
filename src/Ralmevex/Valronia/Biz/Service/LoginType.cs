/*
 * Login account kinds: LocalUser, the zero default, or AdUser.
 */
namespace Ralmevex.Valronia.Biz.Service
{
    public enum LoginType
    {
        LocalUser,
        AdUser
    }
}
