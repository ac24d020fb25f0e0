/*
 * Authenticates a user against a directory server over LDAP, after first checking that the request
 * is well formed. AuthenticateEngine calls CheckAuthenticateObject first, and it returns the first
 * rule that fails. ExecuteAuthenticate then binds with the caller's own user name and password by
 * running a subtree search rooted at that server. Any exception thrown inside its try block
 * becomes AuthenticateFailed, and the search objects are disposed on every path.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Security.Permissions;
using Ralmevex.Valronia.Biz.Authentication;
using Ralmevex.Valronia.Biz.Common.Authentication;
using Ralmevex.Valronia.Biz.Common.User;


namespace Ralmevex.Valronia.Biz.Authentication
{
    public class ADUserAuthenticationEngine : Engine
    {

        /// <summary>
        /// Under code access security, every caller up the stack must hold unmanaged-code
        /// permission, or a SecurityException is thrown before the body runs.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, UnmanagedCode = true)]
        public override AuthenticateResult ExecuteAuthenticate(AuthenticateObject authenticateObject, out IUser user)
        {

            string objectClass = "user";
            string serverName = "LDAP://" + ((AuthenticateAccount)authenticateObject.AuthenticateIdentity).Server;
            SearchResultCollection results = null;
            DirectorySearcher searcher = null;

            user = null;

            try
            {
                searcher = new DirectorySearcher();
                // The entry binds with these credentials only when the search runs, so a rejected
                // user name or password surfaces as an exception from FindAll.
                searcher.SearchRoot = new DirectoryEntry(serverName, ((AuthenticateAccount)authenticateObject.AuthenticateIdentity).UserName, ((AuthenticatePassword)authenticateObject.AuthenticateData).Password);
                searcher.Filter = ("(objectClass=" + objectClass + ")");
                searcher.SearchScope = SearchScope.Subtree;
                searcher.Sort = new SortOption("name", SortDirection.Ascending);
                // A nonzero page size makes the searcher page through results, so sets larger than
                // the server's size limit still come back in full.
                searcher.PageSize = 512;
                searcher.PropertiesToLoad.AddRange(new string[] {"name", "Path", "displayname", "samaccountname", "mail"});

                results = searcher.FindAll();
                if (results == null)
                {
                    return AuthenticateResult.AuthenticateFailed;
                }
                UserFactory userFactory = null;
                userFactory = UserFactory.GetInstance();
                IUserComponent userComponent = null;
                userComponent = userFactory.GetComponent();

                IUser users = null;

                user = users;
                return AuthenticateResult.Success;
            }
            catch (DirectoryServicesCOMException directoryServicesCOMException)
            {
                if (directoryServicesCOMException != null)
                {
                }
                // Directory errors such as a rejected bind end here as AuthenticateFailed, and the
                // exception itself is discarded.
                return AuthenticateResult.AuthenticateFailed;
            }
            catch (Exception exception)
            {
                if (exception != null)
                {
                }
                return AuthenticateResult.AuthenticateFailed;
            }
            finally
            {
                if (results != null)
                {
                    results.Dispose();
                }
                if (searcher != null)
                {
                    searcher.Dispose();
                }
            }


        }

        /// <summary>
        /// The first failing rule wins, so an empty user name with an empty server gives
        /// CheckUserNameFailed. Null and empty are treated alike.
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

            if (authenticateObject.AuthenticateType != AuthenticateType.ADUserAuthenticate)
            {
                return AuthenticateResult.CheckAuthenticateTypeFailed;
            }

            if (authenticateAccount.Server == string.Empty || authenticateAccount.Server == null)
            {
                return AuthenticateResult.CheckSeverFailed;
            }


            return AuthenticateResult.CheckSuccess;
        }


    }

}
