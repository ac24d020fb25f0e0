/*
 * A service identity holding only a service name. It derives from AuthenticateIdentity so it can
 * sit in AuthenticateObject.AuthenticateIdentity.
 */
namespace Ralmevex.Valronia.Biz.Common.Authentication
{
    public class AuthenticateServicePermission : AuthenticateIdentity
    {
        private string serviceName;

        public string ServiceName
        {
            get
            {
                return serviceName;
            }
            set
            {
                serviceName = value;
            }
        }

    }
}
