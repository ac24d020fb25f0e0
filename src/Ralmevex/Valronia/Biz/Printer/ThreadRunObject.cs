/*
 * Defines a delegate type that takes no arguments and returns nothing.
 */
namespace Ralmevex.Valronia.Biz.Printer
{
    public delegate void ThreadRunDelegate();

}
