/*
 * Authenticates a user against accounts held by the user component by comparing the supplied
 * password with the stored auth key. CheckAuthenticateObject validates the request first.
 * ExecuteAuthenticate then looks the user up by name and hands back the user only when the key
 * matches.
 */
using System.DirectoryServices;
using Ralmevex.Valronia.Biz.Authentication;
using Ralmevex.Valronia.Biz.Common.Authentication;
using Ralmevex.Valronia.Biz.Common.User;


namespace Ralmevex.Valronia.Biz.Authentication
{
    public class GaiaUserAuthenticationEngine : Engine
    {
        public override AuthenticateResult ExecuteAuthenticate(AuthenticateObject authenticateObject, out IUser user)
        {
            UserFactory userFactory = null;

            IUserComponent userComponent = null;
            IUser users = null;
            AuthenticateAccount authenticateAccount;
            string authKey = null;



            user = null;

            userFactory = UserFactory.GetInstance();
            userComponent = userFactory.GetComponent();
            authenticateAccount = (AuthenticateAccount)authenticateObject.AuthenticateIdentity;
            // No user for that name gives AuthenticateFailed, which differs from
            // PasswordNotCorrect for a known user with a wrong password.
            users = userComponent.GetUser(LoginType.GaiaUserLogin, authenticateAccount.UserName);
            if (users == null)
            {
                return AuthenticateResult.AuthenticateFailed;
            }
            authKey = users.GetAuthKey(authenticateAccount.UserName);

            var authenticatePassword = (AuthenticatePassword)authenticateObject.AuthenticateData;

            // String equality is ordinal and case-sensitive, so a key of Abc and a password of abc
            // do not match. A null key never equals the password, which the check step has already
            // required to be non-empty.
            if (authKey == authenticatePassword.Password)
            {
                user = users;
                return AuthenticateResult.Success;
            }
            return AuthenticateResult.PasswordNotCorrect;
        }

        /// <summary>
        /// The same ordered rules as the directory engine but with no server check: user name, then
        /// password, then type.
        /// </summary>
        public override AuthenticateResult CheckAuthenticateObject(AuthenticateObject authenticateObject)
        {

            AuthenticateAccount authenticateAccount = (AuthenticateAccount)authenticateObject.AuthenticateIdentity;
            AuthenticatePassword authenticatePassword = (AuthenticatePassword)authenticateObject.AuthenticateData;

            if (authenticateAccount.UserName == null || authenticateAccount.UserName == string.Empty)
            {
                return AuthenticateResult.CheckUserNameFailed;
            }

            if (authenticatePassword.Password == null || authenticatePassword.Password == string.Empty)
            {
                return AuthenticateResult.CheckPasswordFailed;
            }

            if (authenticateObject.AuthenticateType != AuthenticateType.GaiaUserAuthenticate)
            {
                return AuthenticateResult.CheckAuthenticateTypeFailed;
            }

            return AuthenticateResult.CheckSuccess;


        }







    }
}
