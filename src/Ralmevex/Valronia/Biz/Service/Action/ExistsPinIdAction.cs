/*
 * Sets a boolean result on the passed action telling whether any entry of the UserSetting settings
 * list has a Pin value equal to the given PIN id, compared ignoring case under the current
 * culture.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Setting;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// IDmのPinIDで登録しているか確認するアクション
    /// </summary>
    public class ExistsPinIdAction : Action
    {
        private readonly string pinId;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="pinId">IDmのPinID</param>
        public ExistsPinIdAction(string pinId)
        {
            // Only the incoming id is trimmed, so " abc " matches a stored "ABC". Stored Pin
            // values are compared as they are, so a stored " abc" does not match "abc".
            this.pinId = pinId.Trim();
        }

        /// <summary>
        /// アクションの実行
        /// </summary>
        /// <param name="act">アクション</param>
        public override void DoExecute(Action act)
        {
            // The scan stops at the first match. A null or empty list, or one with no entry
            // carrying Pin, leaves the result false.
            bool hasPinId = false;
            ISettingComponent c = SettingFactory.GetInstance().GetComponent();
            List<SettingInfo> users = c.GetNormalSetting("UserSetting");

            // PinIDの存在確認
            if (users != null)
            {
                foreach (SettingInfo info in users)
                {
                    if (info.Info != null && info.Info.ContainsKey("Pin") && pinId.Equals(info.Info["Pin"], StringComparison.CurrentCultureIgnoreCase))
                    {
                        hasPinId = true;
                        break;
                    }
                }
            }

            act.SetResult(hasPinId);
        }
    }
}
