namespace Ralmevex.Valronia.Biz.Common.SystemMonitor
{
    /// <summary>
    /// This class is used to provide the system default code.
    /// </summary>
    public class SystemCode
    {
        /// <summary>
        /// Public mutable statics, so any assignment changes them for the whole process.
        /// </summary>
        public static string ALLVALUE = "SQL_ALL_VALUE";

        public static string NONEVALUE = "SQL_NONE_VALUE";
    }
}
