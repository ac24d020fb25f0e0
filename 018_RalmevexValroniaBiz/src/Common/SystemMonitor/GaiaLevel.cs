using System;

namespace Ralmevex.Valronia.Biz.Common.SystemMonitor
{
    /// <summary>
    /// This class is used to provide the GAIA LEVEL Enum.
    /// </summary>
    public enum GaiaLevel
    {
        /// <summary>
        /// Low is the default value, 0.
        /// </summary>
        Low,
        Middle,
        High
    }
}
