/*
 * Two log-mode codes, 0 and 1, each with several alias names; ToString on an aliased value may
 * return any of its names.
 */
namespace Ralmevex.Valronia.Biz.Common.Printer
{
    /// <summary>
    /// 打印日志
    /// </summary>
    public enum LogMode
    {
        ON = 0,
        OFF = 1,
        Online = ON,
        Off = OFF,
        LOGMODE_JOBLOG = ON,
        LOGMODE_PRINTINGLOG = OFF
    }
}
