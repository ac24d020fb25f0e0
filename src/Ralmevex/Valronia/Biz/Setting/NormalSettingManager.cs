/*
 * Keeps one NormalSetting object for each setting-type string inside a single process-wide
 * instance, and passes every read, write and delete on to the object for the given type.
 * GetInstance builds the instance once under mainLock. GetSetting finds or adds the per-type
 * object under settingLock, and the forwarded call then runs after that lock is released.
 * Initializer swaps in an empty map, so later calls build fresh per-type objects.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Setting;

namespace Ralmevex.Valronia.Biz.Setting
{
    /// <summary>
    /// 設定種類ごとのNormalSettingを管理する（初回アクセス時にDBから読み込む）
    /// </summary>
    public class NormalSettingManager
    {
        private static volatile NormalSettingManager normalSettingManager;
        private static readonly object mainLock = new object();

        private readonly object settingLock = new object();
        /// <summary>
        /// Keyed with the default ordinal comparer, so type strings that differ only in case get
        /// separate entries; a null type makes TryGetValue throw ArgumentNullException.
        /// </summary>
        private Dictionary<string, NormalSetting> normalSettings = new Dictionary<string, NormalSetting>();

        private NormalSettingManager()
        {
        }

        public static NormalSettingManager GetInstance()
        {
            if (normalSettingManager == null)
            {
                lock (mainLock)
                {
                    if (normalSettingManager == null)
                    {
                        normalSettingManager = new NormalSettingManager();
                    }
                }
            }
            return normalSettingManager;
        }

        public void Initializer()
        {
            lock (settingLock)
            {
                normalSettings = new Dictionary<string, NormalSetting>();
            }
        }

        /// <summary>
        /// Only the static reference is cleared; callers that already hold the old instance keep
        /// using it and its map, while the next GetInstance builds a new one.
        /// </summary>
        public void ClearInstance()
        {
            normalSettingManager = null;
        }

        public List<SettingInfo> GetNormalSetting(string settingType)
        {
            return GetSetting(settingType).InfoList;
        }

        public SettingInfo GetNormalSetting(string settingType, string settingInfoKey)
        {
            return GetSetting(settingType).GetNormalSetting(settingInfoKey);
        }

        public void SetNormalSetting(string settingType, SettingInfo info)
        {
            GetSetting(settingType).SetNormalSetting(info);
        }

        public void SetMultiNormalSetting(string settingType, List<SettingInfo> settingInfos)
        {
            GetSetting(settingType).SetMultiNormalSetting(settingInfos);
        }

        public void SetMultiNormalSettings(string settingType, List<SettingInfo> settingInfos)
        {
            GetSetting(settingType).SetMultiNormalSettings(settingInfos);
        }

        public void DeleteNormalSetting(string settingType, string key)
        {
            GetSetting(settingType).DeleteNormalSetting(key);
        }

        /// <summary>
        /// The first request for a type adds its object, so lookups never return null; for example
        /// the first call with "A" adds an entry and every later call with "A" gets that same
        /// object.
        /// </summary>
        private NormalSetting GetSetting(string settingType)
        {
            lock (settingLock)
            {
                NormalSetting setting;
                if (!normalSettings.TryGetValue(settingType, out setting))
                {
                    setting = new NormalSetting(settingType);
                    normalSettings.Add(settingType, setting);
                }
                return setting;
            }
        }
    }
}
