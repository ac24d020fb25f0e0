/*
 * Contract for signing a named user in, optionally persistently, and out.
 */
namespace Ralmevex.Valronia.Gui.Models
{

    public interface IFormsAuthenticationService
    {
        void SignIn(string userName, bool createPersistentCookie);
        void SignOut();
    }
}
