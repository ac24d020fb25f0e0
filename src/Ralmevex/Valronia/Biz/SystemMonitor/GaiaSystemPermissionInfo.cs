namespace Ralmevex.Valronia.Biz.SystemMonitor
{
    /// <summary>
    /// This class is used to record the Permission value from DataBase.
    /// </summary>
    public class GaiaSystemPermissionInfo : SystemConfigInfoImpl
    {
        /// <summary>
        /// Create the instance which record the key and the value as string.
        /// </summary>
        /// <param name="key">The key which be used when it searched from database.</param>
        /// <param name="value">The key value which will be return. </param>
        public GaiaSystemPermissionInfo(string key, string value)
            : base(key, value)
        {
        }
    }
}
