/*
 * Carries a user object as authentication data in place of a password. It derives from
 * AuthenticateData so it can sit in AuthenticateObject.AuthenticateData.
 */
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Biz.Common.Authentication
{
	/// <summary>
	/// 認証サービスのデータ
	/// </summary>
	public class AuthenticateServiceData:AuthenticateData
    {
        /// <summary>
        /// ユーザ
        /// </summary>
        private IUser user;

        /// <summary>
        /// ユーザ
        /// </summary>
        /// <value>ユーザ</value>
        public IUser User
        {
            get
            {
                return this.user;
            }
            set
            {
                this.user = value;
            }
        }
    }
}
