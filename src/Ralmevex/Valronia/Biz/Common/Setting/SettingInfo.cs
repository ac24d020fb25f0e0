/*
 * Holds one setting entry: a key plus a string-to-string map of its values, which can be copied
 * and merged.
 */
using System;
using System.Collections.Generic;

namespace Ralmevex.Valronia.Biz.Common.Setting
{
    /// <summary>
    /// SettingInfoクラス
    /// </summary>
    public class SettingInfo : System.ICloneable
    {
        //　Settingキーによる　ValueのKeyと　Value
        private Dictionary<String, String> info;
        //　Settingキー
        private String key;

        public Dictionary<String, String> Info
        {
            get
            {
                return info;
            }
            set
            {
                info = value;
            }
        }

        public String Key
        {
            get
            {
                return key;
            }
            set
            {
                key = value;
            }
        }

        public object Clone()
        {
            // The clone gets its own dictionary, so edits to its map leave the source untouched.
            // The Dictionary constructor throws if info is null.
            return new SettingInfo() { info = new Dictionary<string, string>(info), key = key };
        }

        public void UpdateInfo(Dictionary<String, String> UpdateInfo)
        {
            // Merges: each key from the argument is added or overwritten, and keys the argument
            // lacks keep their current values.
            foreach (String keyItr in UpdateInfo.Keys)
            {
                info[keyItr] = UpdateInfo[keyItr];
            }
        }

    }
}
