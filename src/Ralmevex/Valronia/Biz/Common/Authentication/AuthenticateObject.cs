/*
 * Bundles one authentication request: who is authenticating, with what credential, by which
 * method, and where to send the result. AuthenticationComponent builds a fresh one per call, and
 * the engines only read it.
 */
namespace Ralmevex.Valronia.Biz.Common.Authentication
{
    public class AuthenticateObject
    {
        private AuthenticateData authenticateData;
        private AuthenticateIdentity authenticateIdentity;
        private AuthenticateType authenticateType;
        private AuthenticateServiceType authenticateServiceType;
        private IAuthenticateObserver authenticateObserver;

        public AuthenticateData AuthenticateData
        {
            get
            {
                return authenticateData;
            }
            set
            {
                this.authenticateData = value;
            }
        }

        public AuthenticateIdentity AuthenticateIdentity
        {
            get
            {
                return authenticateIdentity;
            }
            set
            {
                this.authenticateIdentity = value;
            }
        }

        /// <summary>
        /// Set only on the user path; the service path leaves it at the enum's default.
        /// </summary>
        public AuthenticateType AuthenticateType
        {
            get
            {
                return authenticateType;
            }
            set
            {
                this.authenticateType = value;
            }
        }





        /// <summary>
        /// Gets one Notify call for each result code the engines handle, and none for other codes.
        /// </summary>
        public IAuthenticateObserver AuthenticateObserver
        {
            get
            {
                return authenticateObserver;
            }
            set
            {
                this.authenticateObserver = value;
            }
        }

        /// <summary>
        /// Set only on the service path and read only by AuthenticateServiceEngine.
        /// </summary>
        public AuthenticateServiceType AuthenticateServiceType
        {
            get
            {
                return authenticateServiceType;
            }
            set
            {
                this.authenticateServiceType = value;
            }
        }



    }
}
