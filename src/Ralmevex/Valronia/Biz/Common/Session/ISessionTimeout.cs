/*
 * Declares a contract with a single parameterless Timeout method.
 */
namespace Ralmevex.Valronia.Biz.Common.Session
{
    public interface ISessionTimeout
    {
	void Timeout();
    }
}
