namespace Ralmevex.Valronia.Biz.Common.Authentication
{
    /// <summary>
    /// 认证组件接口，提供主要的两个方法，用户认证和服务认证。
    /// </summary>
    public interface IAuthenticationComponent
    {
        /// <summary>
        /// 用户认证方法
        /// </summary>
        /// <param name="authenticateIdentity">权限和服务名的集合。</param>
        /// <param name="authenticateData">用户名和密码。</param>
        /// <param name="authenticateType">认证类型。</param>
        /// <param name="authenticateObserver">认证观察者。</param>
        void UserAuthenticate(AuthenticateIdentity authenticateIdentity, AuthenticateData authenticateData,
            AuthenticateType authenticateType, IAuthenticateObserver authenticateObserver);
        /// <summary>
        /// 服务认证。
        /// </summary>
        /// <param name="authenticateIdentity">权限和服务名的集合。</param>
        /// <param name="authenticateData">用户名和密码。</param>
        /// <param name="authenticateType">认证类型：服务认证。</param>
        /// <param name="authenticateObserver">认证观察者。</param>
        void ServiceAuthenticate(AuthenticateIdentity authenticateIdentity, AuthenticateData authenticateData,
            AuthenticateServiceType authenticateType, IAuthenticateObserver authenticateObserver);
    }
}
