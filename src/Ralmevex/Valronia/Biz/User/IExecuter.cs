/*
 * Judges a value against a standard string, returning true or false.
 */
namespace Ralmevex.Valronia.Biz.User
{
    public interface IExecuter
    {
        bool Execute(string value, string standard);
    }
}
