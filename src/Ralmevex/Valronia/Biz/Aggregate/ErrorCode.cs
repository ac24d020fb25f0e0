using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Aggregate
{
    /// <summary>
    /// Error codes raised by the aggregate component.
    /// </summary>
    public static class ErrorCode
    {
        public static class System
        {
            /// <summary>
            /// An aggregate definition file is missing or not set.
            /// </summary>
            public const GaiaError IncorrectConfig = GaiaError.ConfigurationErr;
        }
    }
}
