/*
 * Registers each non-empty name in the given list as an AD group through the user component and
 * stores one success flag as this action's result.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.User;


namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class RegisterAdUserGroupAction : Ralmevex.Valronia.Biz.Service.Action.Action
    {
        // 登録時パラメータリスト
        private List<string> list;

        /// <summary>
        /// 登録時の結果フラグ true：成功 false：失敗
        /// </summary>
        private bool resultFlag = false;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="list">List&lt;string&gt;</param>
        public RegisterAdUserGroupAction(List<string> list)
        {
            this.list = list;
        }

        /// <summary>
        /// 登録処理
        /// </summary>
        /// <param name="act">Ralmevex.Valronia.Biz.Service.Action.Action</param>
        public override void DoExecute(Ralmevex.Valronia.Biz.Service.Action.Action act)
        {
            try
            {
                // The first exception ends the loop, so later names are not attempted. A null list
                // also lands in the catch, while an empty list yields true.
                for (int i = 0; i < list.Count; i++)
                {
                    Ralmevex.Valronia.Biz.Common.User.IUserComponent component = Ralmevex.Valronia.Biz.Common.User.UserFactory.GetInstance().GetComponent();
                    if (!string.IsNullOrEmpty(list[i]))
                    {
                        component.AddADGroup(list[i]);
                    }
                }
                // 登録に成功した場合、resultFlagをtrueに設定する
                resultFlag = true;
            }
            catch (Exception)
            {
                // 登録に失敗した場合、resultFlagをfalseに設定する
                resultFlag = false;
            }
            finally
            {
                // Because the flag is set in finally, a result is stored on both paths, and it is
                // stored on this instance rather than on the act argument.
                SetResult(resultFlag);
            }
        }
    }
}
