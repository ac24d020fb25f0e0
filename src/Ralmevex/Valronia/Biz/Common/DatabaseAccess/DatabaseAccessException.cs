/*
 * Defines the exception type for the database-access layer on top of GaiaException, with a static
 * helper that writes an exception's messages to the trace listeners.
 */
using System;

using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Common.DatabaseAccess
{
    /// <summary>
    /// GAIA.DatabaseAccess内で発生した例外を表す
    /// </summary>
    [Serializable]
    public class DatabaseAccessException : GaiaException 
    {
        public DatabaseAccessException()
        {
        }

        /// <summary>
        /// 例外の情報をデバッグトレースファイルに出力する 
        /// リリース版で例外内容を確認するために使用する
        /// 出力形式は、各プロジェクトの基準に従う
        /// </summary>
        /// <param name="exception">出力する例外情報</param>
        public static void Logging(Exception exception)
        {
            // A null argument writes nothing. Otherwise the outer message is written, then the
            // direct inner exception's message, so deeper inner exceptions never reach the trace.
            if (exception != null)
            {
                System.Diagnostics.Trace.WriteLine(
                    exception.Message);

                if (exception.InnerException != null)
                {
                    System.Diagnostics.Trace.WriteLine(
                        exception.InnerException.Message);
                }
            }
        }
    }
}
