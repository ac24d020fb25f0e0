/*
 * Authentication mode codes 0 and 1; every other name is an alias of one of those two values.
 */
namespace Ralmevex.Valronia.Biz.Common.Printer
{
    /// <summary>
    /// 认证模式
    /// </summary>
    public enum AuthMode
    {
        PIN = 0,
        USERAUTH = 1,
        UserAuth = USERAUTH,
        requireAuth = PIN,
        x03AuthMode = USERAUTH
    }
}
