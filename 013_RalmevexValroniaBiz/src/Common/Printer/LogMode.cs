namespace Ralmevex.Valronia.Biz.Common.Printer
{
    /// <summary>
    /// 打印日志
    /// </summary>
    public enum LogMode
    {
        /// <summary>
        /// Values are set explicitly, so reordering members keeps their numbers.
        /// </summary>
        ON = 0,
        OFF = 1
    }
}
