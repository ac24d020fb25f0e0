/*
 * Four data type names, numbered zero to three in declaration order.
 */
using System;

namespace Ralmevex.Valronia.Biz.Printer
{
    public enum PrinterMetaType
    {
        VarChar,
        DateTime,
        Int,
        MaxVarChar
    }
}
