using System.Linq;


namespace Ralmevex.Valronia.Biz.SystemMonitor
{
    /// <summary>
    /// This class is used to record the permission object of the Server instance.
    /// </summary>
    public class ServicePermissionConfigInfo : SystemConfigInfoImpl
    {
        /// <summary>
        /// Instantiate the service object and record the value from file.
        /// </summary>
        /// <param name="key">The key value is not used.</param>
        /// <param name="value">The Value of the permission from DataBase.</param>
        public ServicePermissionConfigInfo(string key, string value)
            : base(key, value)
        {
        }
    }
}
