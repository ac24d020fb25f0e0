/*
 * Groupings for aggregation: printer, printer group, PIN, user identity fields, or calendar
 * periods.
 */
using System;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public enum AggregateType
    {
        Printer,
        PrinterGroup,
        Pin,
        UserGroup,
        UserName,
        LoginName,
        Month,
        Week,
        Day
    }
}
