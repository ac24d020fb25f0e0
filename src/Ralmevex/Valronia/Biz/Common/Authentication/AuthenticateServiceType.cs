/*
 * Service authentication kinds; its single value, zero, is the default.
 */
namespace Ralmevex.Valronia.Biz.Common.Authentication
{
    /// <summary>
    /// 枚举。服务认证的类型
    /// </summary>
    public enum AuthenticateServiceType
    {
        ServiceAuthenticate = 0
    }
}
