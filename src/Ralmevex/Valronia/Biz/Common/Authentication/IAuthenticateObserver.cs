using Ralmevex.Valronia.Biz.Common.User;


namespace Ralmevex.Valronia.Biz.Common.Authentication
{
    /// <summary>
    /// 认证观察者接口
    /// </summary>
    public interface IAuthenticateObserver
    {
        /// <summary>
        /// 认证信息的结果
        /// </summary>
        /// <param name="authenticateIdentity">认证的身份</param>
        /// <param name="authenticateData">用户数据</param>
        /// <param name="result">认证结果</param>
        /// <param name="user">通过登陆认证得到的user</param>
        void Notify(AuthenticateIdentity authenticateIdentity, AuthenticateData authenticateData, AuthenticateResult result, IUser user);
    }

}
