using Ralmevex.Valronia.Biz.Common.Authentication;
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Biz.Service
{
    /// <summary>
    /// 认证观察者
    /// </summary>
    public class AuthenticationObserver:IAuthenticateObserver
    {
        #region IAuthenticateObserver成员
        /// <summary>
        /// 属性用户
        /// </summary>
        public IUser User { get; private set;}
        /// <summary>
        /// 属性结果 
        /// </summary>
        public AuthenticateResult Result { get; private set;}
        /// <summary>
        /// 通知
        /// </summary>
        /// <param name="authenticateIdentity"></param>
        /// <param name="authenticateData"></param>
        /// <param name="result"></param>
        /// <param name="user"></param>
        public void Notify(AuthenticateIdentity authenticateIdentity, AuthenticateData authenticateData, AuthenticateResult result,IUser user)
        {
            // Only the latest notification is kept; each call overwrites User and Result.
            this.User = user;
            Result = result;
        }
        #endregion
    }
}
