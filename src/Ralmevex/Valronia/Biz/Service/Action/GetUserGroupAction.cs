/*
 * Looks up one user group by id through the component obtained from UserFactory, and sets that
 * group as the result on the action given to DoExecute.
 */
using System;
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// ユーザグループ情報取得アクションクラス
    /// </summary>
    public class GetUserGroupAction : Action
    {
        #region フィールド
        /// <summary>
        /// Set only in the constructor, which requires an id, so each instance carries an id
        /// supplied by its caller.
        /// </summary>
        private readonly int gourID;  // ユーザグループID
        #endregion

        #region パブリック メソッド
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="id">ユーザグループID</param>
        public GetUserGroupAction(int id)
        {
            gourID = id;
        }
        #endregion

        #region パブリック メソッド
        /// <summary>
        /// ユーザグループ情報取得アクションの実行を行う
        /// 戻り値は、GetResultメソッドで呼び出しもとに返す
        /// GetResultの前に、実行結果を返す処理を記載する
        /// </summary>
        /// <param name="act"></param>
        public override void DoExecute(Action act)
        {
            // The component is obtained again on each execution and is not kept in a field.
            var userCom = UserFactory.GetInstance().GetComponent();

            //ユーザグループ情報取得
            act.SetResult(userCom.GetGroup(gourID));
        }
        #endregion
    }
}
