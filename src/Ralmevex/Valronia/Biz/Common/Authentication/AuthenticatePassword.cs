/*
 * Holds the password as a plain string. The local engine compares it as is, and the directory
 * engine binds with it.
 */
namespace Ralmevex.Valronia.Biz.Common.Authentication
{
    public class AuthenticatePassword : AuthenticateData
    {
        private string password;

        public string Password
        {
            get
            {
                return password;
            }
            set
            {
                password = value;
            }
        }
    }
}
