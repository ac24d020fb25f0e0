/*
 * Fixed attribute names with no explicit values, so members number from zero in declaration order
 * and reordering changes their integers.
 */
using System;

namespace Ralmevex.Valronia.Biz.Printer
{
    public enum PrinterMetaFixedAttribute
    {
        Name,
        Type,
        Value,
        Count,
        Start,
        End,
        Parser,
        Getter,
        Method,
        Action,
        Condition,
        JobAccount,
        JobAccountID,
        Index,
        Matching,
        DeleteLog,
        Address,
        Extend,
        OtherColumn
    }
}
