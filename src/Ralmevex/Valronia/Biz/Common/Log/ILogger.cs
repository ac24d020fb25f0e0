#region using

using System;

#endregion

namespace Ralmevex.Valronia.Biz.Common.Log
{
    /// <summary>
    /// Logger interface
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Logs the <see cref="System.Exception" />
        /// </summary>
        /// <param name="exception"><see cref="System.Exception" /></param>
        void LogException(Exception exception);

        /// <summary>
        /// Log a message
        /// </summary>
        /// <param name="categories">logging categories</param>
        /// <param name="logMessage">logged message</param>
        void Log(String[] categories, String logMessage);

        /// <summary>
        /// Log a message
        /// </summary>
        /// <param name="logMessage">logged message</param>
        void Log(String logMessage);
    }
}
