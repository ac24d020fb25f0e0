/*
 * Enumerates the units a repeat can use, with None as zero.
 */
namespace Ralmevex.Valronia.Gui.Models
{
    public enum RepeatUnit
    {
        None = 0,
        Munite = 1,
        Hour = 2,
        Day = 3,
        Week = 4,
        Month = 5,
        Year = 6,
        CutoffDate = 7,
        Custom = 8
    }
}
