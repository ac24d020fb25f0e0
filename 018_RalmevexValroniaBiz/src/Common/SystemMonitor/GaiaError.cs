using System;

namespace Ralmevex.Valronia.Biz.Common.SystemMonitor
{
    /// <summary>
    /// This class is used to provide the GAIA Error Enum.
    /// </summary>
    public enum GaiaError
    {
        /// <summary>
        /// Success is the default value, 0, and the observer reads it as a successful step.
        /// </summary>
        Success,
        IO,
        Database,
        Parameter,
        PreCondition,
        PostCondition,
        RemotingInvoke,
        RemotingConnect,
        Unknown
    }
}
