/*
 * Repeat units as listed, with None as the zero default, plus CutoffDate and Custom.
 */
namespace Ralmevex.Valronia.Biz.Models
{
    public enum RepeatUnit
    {
        None,
        Munite,
        Hour,
        Day,
        Week,
        Month,
        Year,
        CutoffDate,
        Custom
    }
}
