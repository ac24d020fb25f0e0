/*
 * Adds a login account to an existing user. The constructor packages the name and password into a
 * GaiaAccount, and DoExecute looks the user up by id through the user component and attaches that
 * account. No result is set on the passed action.
 */
using Ralmevex.Valronia.Biz.Service.Action;
using System;
using Ralmevex.Valronia.Biz.Common.Session;
using Ralmevex.Valronia.Biz.Common.Authentication;
using Ralmevex.Valronia.Biz.Common.Log;
using Ralmevex.Valronia.Biz.Common.Collect;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Log;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using System.Web.Mvc;
using Ralmevex.Valronia.Biz.Models;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Inform;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ionic.Zip;
using Ralmevex.Valronia.Biz.Common.IIS;
using Ralmevex.Valronia.Biz.Service.Action.ServiceAction;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// ログイン用のアカウントを追加するアクション
    /// </summary>
    public class AddLoginAccountAction : Action
    {
        private readonly int userId;
        private readonly LoginAccount account;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="userId">追加するユーザーのユーザーID</param>
        /// <param name="name">新規ユーザー名</param>
        /// <param name="password">新規パスワード</param>
        public AddLoginAccountAction(int userId, string name, string password)
        {
            this.userId = userId;
            // The account is built once, at construction, so the name and password are fixed when
            // the action is created, not when it runs.
            account = new GaiaAccount { AuthIdentity = name, AuthKey = password };
        }

        /// <summary>
        /// アクションの実行
        /// </summary>
        /// <param name="act">アクション</param>
        public override void DoExecute(Action act)
        {
            IUserComponent c = UserFactory.GetInstance().GetComponent();
            // The user is fetched by id at execution time, and the account object held since
            // construction is handed to it unchanged.
            IUser u = c.GetUser(userId);
            u.AddLoginAccount(account);
        }
    }
}
