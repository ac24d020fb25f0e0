/*
 * Login authentication kinds numbered zero and one; zero is the default.
 */
namespace Ralmevex.Valronia.Biz.Common.Authentication
{
    /// <summary>
    /// 枚举。登陆认证的类型。
    /// </summary>
    public enum AuthenticateType
    {
        GaiaUserAuthenticate = 0,
        ADUserAuthenticate = 1
    }
}
