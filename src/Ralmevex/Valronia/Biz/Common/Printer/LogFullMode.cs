/*
 * Three handling codes for a full log, 0 to 2; the LOGFULL_ names are aliases sharing those same
 * values.
 */
namespace Ralmevex.Valronia.Biz.Common.Printer
{
    /// <summary>
    /// 打印日志满时的处理
    /// </summary>
    public enum LogFullMode
    {
        JOBCANCEL = 0,
        NOLOG = 1,
        LOGOVERWRITE = 2,
        LOGFULL_CANCELJOB = JOBCANCEL,
        LOGFULL_NOTACQUIRE = NOLOG,
        LOGFULL_OVERWRITE = LOGOVERWRITE
    }
}
