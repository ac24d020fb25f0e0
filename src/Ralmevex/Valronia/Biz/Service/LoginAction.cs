/*
 * Login events, with Login as the zero default and Logout second.
 */
namespace Ralmevex.Valronia.Biz.Service
{
    public enum LoginAction
    {
        Login,
        Logout
    }
}
