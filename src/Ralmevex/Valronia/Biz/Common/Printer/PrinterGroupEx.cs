/*
 * Extension methods that store and read per-group string values in the setting component under the
 * PrinterGroupSetting section, keyed by the group id as a string.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Setting;

namespace Ralmevex.Valronia.Biz.Common.Printer
{
    public static class PrinterGroupEx
    {
        public static void SetPrinterGroupSetting(this IPrinterGroup group, string key, string value)
        {
            ISetting setting = SettingFactory.GetInstance().GetComponent();
            SettingInfo info = new SettingInfo();
            info.Key = group.GetGroupId().ToString();
            info.Info = new Dictionary<string, string>();
            // The info sent holds only this one key, whatever else the group may already have
            // stored.
            info.Info[key] = value;
            setting.SetNormalSetting("PrinterGroupSetting", info);
        }

        public static string GetPrinterGroupSetting(this IPrinterGroup group, string key)
        {
            ISetting setting = SettingFactory.GetInstance().GetComponent();
            SettingInfo info = setting.GetNormalSetting("PrinterGroupSetting", group.GetGroupId().ToString());
            // A missing entry, a missing dictionary and a missing key all give null.
            if (info == null || info.Info == null)
            {
                return null;
            }
            if (info.Info.ContainsKey(key))
                return info.Info[key];
            return null;
        }
    }
}
