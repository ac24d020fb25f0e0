/*
 * Writes one key/value default for a user group into the "UserGroupSetting" section of the shared
 * setting component, using the group ID as the entry key.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Ralmevex.Valronia.Biz.Service.Action
{
   
    /// <summary>
    /// グループデフォルト値代入操作
    /// </summary>
    public class SetUserGroupSettingAction : Action
    {
        private readonly int userGroupId;
        private readonly string key;
        private readonly string value;
        public SetUserGroupSettingAction(int userGroupId,string key, string value)
        {
            this.userGroupId = userGroupId;
            this.key = key;
            this.value = value;
        }

        public override void DoExecute(Action act)
        {
            // The ID is formatted with the invariant culture, so 42 always becomes "42". Info
            // carries only the single pair, and no result is set.
            Common.Setting.SettingFactory.GetInstance().GetComponent().SetNormalSetting("UserGroupSetting",
                new Common.Setting.SettingInfo
                        {
                            Key = userGroupId.ToString(CultureInfo.InvariantCulture),
                            Info = new Dictionary<string, string> { { key, value } }
                        });
        }
    }
}
