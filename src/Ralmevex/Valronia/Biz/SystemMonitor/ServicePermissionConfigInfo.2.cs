/*
 * Ranks configuration entries by edition. CompareTo rejects any object that is not an
 * ISystemConfigInfo with the same name by returning -1. Otherwise it subtracts the ranks that
 * GetEditionIntValue assigns to the two values.
 */
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.SystemMonitor
{
    public class ServicePermissionConfigInfo : SystemConfigInfoImpl
    {
        public ServicePermissionConfigInfo(string name, string value)
          : base(name, value)
        { }

        public int CompareTo(object obj)
        {
            if (!(obj is ISystemConfigInfo)) return -1;
            ISystemConfigInfo configInfo = obj as ISystemConfigInfo;
            if (configInfo == null) return -1;
            // Entries with different names always compare as -1.
            if (!this.GetSystemConfigName().Equals(configInfo.GetSystemConfigName())) return -1;
            int cInt = GetEditionIntValue(this.GetSystemConfigValue());
            int eInt = GetEditionIntValue(configInfo.GetSystemConfigValue());
            // Example: "enterprise" against "standard" gives 2 - 0 = 2.
            return cInt - eInt;
        }

        private static int GetEditionIntValue(string value)
        {
            switch (value)
            {
                case "standard":
                    return 0;
                case "profession":
                    return 1;
                case "enterprise":
                    return 2;
                // An unrecognized value ranks 0, the same as "standard", so it compares equal to
                // it.
                default:
                    return 0;
            }
        }
    }
}
