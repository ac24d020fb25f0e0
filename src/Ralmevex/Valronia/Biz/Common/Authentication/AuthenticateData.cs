/*
 * Empty abstract base for credential payloads; engines cast it to the concrete type.
 */
namespace Ralmevex.Valronia.Biz.Common.Authentication
{
    public abstract class AuthenticateData
    {
    }
}
