using Ralmevex.Valronia.Biz.Log;

namespace Ralmevex.Valronia.Biz.Common.Log
{
    /// <summary>
    /// All overloads return 0 on success and -1 otherwise.
    /// </summary>
    public interface IDebugLogger
    {
        int AddDebugLog(string message);
        int AddDebugLog(string fileName, string message);

        /// <summary>
        /// 向调试日志里添加日志
        /// </summary>
        /// <param name="message">the content of the log</param>
        /// <param name="level">the level of the log</param> 
        int AddDebugLog(string message, DebugLogLevel level);
    }
}
