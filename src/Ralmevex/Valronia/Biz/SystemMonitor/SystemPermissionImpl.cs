/*
 * Pairs a service name with its ServicePermissionConfigInfo, both fixed at construction and
 * exposed read-only.
 */
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.SystemMonitor
{
    public class SystemPermissionImpl : ISystemPermission
    {
        private readonly string serviceName;
        private readonly ServicePermissionConfigInfo info;

        public SystemPermissionImpl(string serviceName, ServicePermissionConfigInfo info)
        {
            this.serviceName = serviceName;
            this.info = info;
        }

        public string ServiceName
        {
            get
            {
                return serviceName;
            }
        }

        /// <summary>
        /// Returns the stored info object itself, typed as ISystemConfigInfo; it is null if null
        /// was passed in.
        /// </summary>
        public ISystemConfigInfo GetEdition()
        {
            return info;
        }
    }
}
