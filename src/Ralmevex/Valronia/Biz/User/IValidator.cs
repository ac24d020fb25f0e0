/*
 * One validation rule: a check, its standard, its executer and its error message.
 */
namespace Ralmevex.Valronia.Biz.User
{
    public interface IValidator
    {
        bool Check(string value);
        string GetStandard();
        IExecuter GetExecuter();
        string GetErrorMessage();
    }
}
