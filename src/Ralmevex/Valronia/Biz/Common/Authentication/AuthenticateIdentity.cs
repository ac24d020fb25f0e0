/*
 * Empty abstract base for the party being authenticated; engines cast it down.
 */
namespace Ralmevex.Valronia.Biz.Common.Authentication
{
    public abstract class AuthenticateIdentity
    {
    }
}
