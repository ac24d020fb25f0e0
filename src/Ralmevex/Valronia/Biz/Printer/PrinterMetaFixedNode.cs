/*
 * Twenty-eight node names that mix container names with their singular items and logical and
 * comparison names; with no explicit values, each member's integer is its zero-based position, so
 * order matters.
 */
namespace Ralmevex.Valronia.Biz.Printer
{
    public enum PrinterMetaFixedNode
    {
        PropertyInfo,
        Discovery,
        Variables,
        Property,
        Condition,
        Initables,
        Initable,
        Filters,
        Filter,
        Class,
        Variable,
        Or,
        And,
        AreEqual,
        GreaterThan,
        LessThan,
        ReturnValue,
        Value,
        PrinterJobLog,
        PJL,
        PrinterErrorLog,
        Error,
        Afterables,
        Executor,
        AccessControlerExecutors,
        JobLogControlerExecutors,
        Interceptor,
        RoundType
    }
}
