/*
 * Three policy codes, 0 to 2, with the later names as aliases; optionDynamic equals
 * UNKNOWN_COMMAND, which is 2.
 */
namespace Ralmevex.Valronia.Biz.Common.Printer
{
    /// <summary>
    /// 功能优先级
    /// </summary>
    public enum PrintPolicy
    {
        ON = 0,
        OFF = 1,
        UNKNOWN_COMMAND = 2,
        UseActualPrintPolicy = ON,
        NoPrintPolicy = OFF,
        optionAvailable = ON,
        optionUnavailable = OFF,
        optionDynamic = UNKNOWN_COMMAND
    }
}
