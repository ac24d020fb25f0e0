/*
 * Declares an empty class with no members or behavior.
 */
namespace Ralmevex.Valronia.Biz.Printer
{
    public class ValueGetterManager
    {
    }
}
