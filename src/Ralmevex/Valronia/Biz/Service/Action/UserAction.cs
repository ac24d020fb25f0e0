/*
 * Holds two user-management actions, each of which gets the user component from UserFactory when
 * it runs. One looks up the user registered for an authentication device type and device ID and
 * stores that user on act. The other loads a parent group and a subgroup by their IDs, attaches
 * the subgroup to the parent, and stores the parent group as the result.
 */
using System;

using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// 認証用デバイス情報からユーザーを取得するServiceの振る舞い用クラス
    /// </summary>
    public class GetUserByLoginTypeAuthIdentifyAction : Action
    {
        /// <summary>認証用デバイスタイプ</summary>
        private readonly Common.User.LoginType loginType;

        /// <summary>認証用デバイスID</summary>
        private readonly string authIdentify;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="loginType">認証用デバイスの種別</param>
        /// <param name="authIdentify">認証用デバイスのID</param>
        public GetUserByLoginTypeAuthIdentifyAction(Common.User.LoginType loginType, string authIdentify)
        {
            this.loginType = loginType;
            this.authIdentify = authIdentify;
        }

        /// <summary>
        /// Action登録
        /// </summary>
        public override void DoExecute(Action act)
        {
            IUserComponent com = UserFactory.GetInstance().GetComponent();
            
            // Stores whatever the component returns for this type and ID pair, without checking
            // it.
            act.SetResult(com.GetUser(loginType, authIdentify));
        }
    }

    /// <summary>
    /// ユーザーグループにサブグループの関連付けを行う Service クラス
    /// </summary>
    public class AddSubGroupToUserGroupAction : Action
    {
        /// <summary>上位階層グループID</summary>
        private readonly int pGroupId;

        /// <summary>下位階層グループID</summary>
        private readonly int subGroupId;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="pGroupId">上位階層グループID</param>
        /// <param name="subGroupId">下位階層グループID</param>
        public AddSubGroupToUserGroupAction(int pGroupId, int subGroupId)
        {
            this.pGroupId = pGroupId;
            this.subGroupId = subGroupId;
        }

        /// <summary>
        /// 関連付けを行い、上位階層グループをアクションの結果に設定
        /// </summary>
        public override void DoExecute(Action act)
        {
            IUserComponent comp = UserFactory.GetInstance().GetComponent();

            // Both groups are loaded from the same component instance, so the link is made between
            // objects from one source.
            IUserGroup group = comp.GetGroup(pGroupId);
            group.AddSubGroup(comp.GetGroup(subGroupId));

            // The result is the parent group after the subgroup has been added, not the subgroup.
            act.SetResult(group);
        }
    }
}
