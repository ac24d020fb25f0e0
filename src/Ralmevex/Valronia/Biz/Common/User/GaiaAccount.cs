/*
 * Holds a serializable login account made of an id, an identity, a key and a login type that is
 * fixed at construction. The identity and key setters reject null or empty strings with a
 * GaiaException. SetLoginAccount copies the identity and key from another GaiaAccount. When the
 * identity changes, it first asks the UserManager singleton whether a user with that identity
 * already exists and refuses if one does.
 */
using System.Runtime.Serialization;

using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.User;

namespace Ralmevex.Valronia.Biz.Common.User
{
    [DataContract]
    public class GaiaAccount : LoginAccount 
    {
        /// <summary>
        /// The private fields carry DataMember, so serialization works on these fields rather than
        /// on the overridden properties.
        /// </summary>
        [DataMember]
        private int accountId;
        [DataMember]
        private string authIdentity = string.Empty;
        [DataMember]
        private string authKey = string.Empty;
        [DataMember]
        private LoginType loginType;

        public GaiaAccount()
        {
            // Both constructors set the type, and no setter exists, so loginType changes only
            // through deserialization.
            loginType = LoginType.GaiaAccount;
        }

        public GaiaAccount(int accountId)
        {
            loginType = LoginType.GaiaAccount;
            this.accountId = accountId;
        }

        public override int AccountId
        {
            get { return accountId; }
            set { accountId = value; }
        }

        public override LoginType LoginType
        {
            get { return loginType; }
        }

        public override string AuthIdentity
        {
            get { return authIdentity; }
            set 
            {
                // Empty counts as missing here, so "" is rejected just like null.
                if (string.IsNullOrEmpty(value))
                {
                    throw new GaiaException("value is null", GaiaError.HostnameIsNull, GaiaLevel.Error);
                }
                authIdentity = value; 
            }
        }

        public override string AuthKey
        {
            get { return authKey; }
            set 
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new GaiaException("value is null", GaiaError.HostnameIsNull, GaiaLevel.Error);
                }
                authKey = value; 
            }
        }

        public override void SetLoginAccount(LoginAccount loginAccount)
        {
            if (loginAccount == null)
            {
                throw new GaiaException("loginAccount is null", GaiaError.FileMissing, GaiaLevel.Error);
            }

            // The as-cast rejects any LoginAccount that is not a GaiaAccount or a subclass of it.
            if (loginAccount as GaiaAccount == null)
            {
                throw new GaiaException("loginAccount is not GaiaAccount", GaiaError.FileMissing, GaiaLevel.Error);
            }

            // With an unchanged identity no uniqueness check is needed, so the incoming key is
            // taken directly.
            if (loginAccount.AuthIdentity == authIdentity)
            {
                authIdentity = loginAccount.AuthIdentity;
                authKey = loginAccount.AuthKey;
            }
            else
            {
                // The lookup uses the incoming account's LoginType and AuthIdentity. Any existing
                // user found under that pair blocks the change, so a new identity can only be one
                // not yet registered.
                UserFactory factory = UserFactory.GetInstance();
                UserManager userManager = (UserManager)factory.GetComponent();
                User.IUser user = userManager.GetUser(loginAccount.LoginType, loginAccount.AuthIdentity);
                if (user != null)
                {
                    throw new GaiaException("user is not null", GaiaError.HostnameIsNull, GaiaLevel.Error);
                }
                else
                {
                    authIdentity = loginAccount.AuthIdentity;
                    authKey = loginAccount.AuthKey;
                }
            }
        }
    }
}
