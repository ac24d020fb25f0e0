/*
 * Reads one value from a user group's UserGroupSetting entry and sets it as the result. It uses an
 * empty string when the group has no entry or the entry lacks the key.
 */
using System;
using Ralmevex.Valronia.Biz.Common.Setting;
using System.Globalization;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// UserGroup情報を取得するアクション
    /// </summary>
    public class GetUserGroupSettingAction : Action
    {
        private readonly int userGroupId;
        private readonly string key;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="userGroupId">ユーザーグループID</param>
        /// <param name="key">取得したい設定のキー</param>
        public GetUserGroupSettingAction(int userGroupId, string key)
        {
            this.userGroupId = userGroupId;
            this.key = key;
        }

        /// <summary>
        /// アクションの実行
        /// </summary>
        /// <param name="act">アクション</param>
        public override void DoExecute(Action act)
        {
            // The id is formatted with the invariant culture, so the lookup key, such as "12" or
            // "-3", does not depend on the thread's culture.
            SettingInfo info = SettingFactory.GetInstance().GetComponent().GetNormalSetting("UserGroupSetting", userGroupId.ToString(CultureInfo.InvariantCulture));
            string val = string.Empty;
            if (info != null)
            {
                val = info.Info.ContainsKey(key) ? info.Info[key] : string.Empty;
            }

            act.SetResult(val);
        }
    }
}
