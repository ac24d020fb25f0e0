/*
 * Declares the settings contract: a typed system settings object, SettingInfo entries grouped by
 * setting type and keyed within it, string system settings by key, per-IP ping, SNMP and PJL
 * status flags, and compiled XSLT transforms looked up by path. ISetting adds no members, so both
 * interfaces describe the same surface.
 */
using System;
using System.Collections.Generic;
using System.Xml.Xsl;
using Ralmevex.Valronia.Biz.Setting;

namespace Ralmevex.Valronia.Biz.Common.Setting
{
    /// <summary>
    /// 設定機能インターフェース（ISettingComponentと同じ）
    /// </summary>
    public interface ISetting : ISettingComponent
    {
    }

    /// <summary>
    /// 設定機能インターフェース
    /// </summary>
    public interface ISettingComponent
    {
        SystemSetting GetSystemSettingObj();

        List<SettingInfo> GetNormalSetting(String settingType);

        /// <summary>
        /// Returns a single entry of the given type, chosen by its key, where the overload above
        /// returns every entry of that type.
        /// </summary>
        SettingInfo GetNormalSetting(String settingType, String settingInfoKey);

        String GetSystemSetting(string systemSettingKey);

        void SetNormalSetting(String settingType, SettingInfo info);

        void SetMultiNormalSetting(String settingType, List<SettingInfo> settingInfos);

        void SetMultiNormalSettings(string settingType, List<SettingInfo> settingInfos);

        void DeleteNormalSetting(String settingType, String key);

        void SetSystemSetting(String key, String value);

        void SetPingStatus(String ip, bool ping);

        void SetSnmpStatus(String ip, bool ping);

        void SetPjlStatus(String ip, bool ping);

        bool CheckPingStatus(String ip);

        bool CheckPjlStatus(String ip);

        bool CheckSnmpStatus(String ip);

        XslCompiledTransform GetXslTransformer(string xsltPath);
    }
}
