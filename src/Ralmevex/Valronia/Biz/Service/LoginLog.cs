/*
 * Records one login event. The constructor captures the user ID, the login type and the action in
 * private properties. Save builds a property dictionary from them and hands it to the basic log
 * component under the log name "LoginLog". Nothing is written until Save is called, and each call
 * adds one more entry.
 */
using System.Collections.Generic;

using Ralmevex.Valronia.Biz.Common.Log;

namespace Ralmevex.Valronia.Biz.Service
{
    /// <summary>
    /// LoginLog保存
    /// </summary>
    public class LoginLog
    {
        private int UserID
        {
            get;
            set;
        }

        private LoginType LoginType
        {
            get;
            set;
        }

        private LoginAction Action
        {
            get;
            set;
        }

        public LoginLog(int userID, LoginType loginType, LoginAction action)
        {
            UserID = userID;
            LoginType = loginType;
            Action = action;
        }

        /// <summary>
        /// ログを保存する。
        /// </summary>
        public void Save()
        {
            LogFactory factory = LogFactory.GetInstance();
            // A direct cast to the concrete LogComponent; any other component type makes it throw
            // InvalidCastException.
            Log.LogComponent log = (Log.LogComponent)factory.GetBasicComponent();

            Dictionary<string, object> propertys = MakePropertys();

            // "LoginLog" selects the log kind, and the dictionary keys below name its columns.
            log.AddLog("LoginLog", propertys);
        }

        /// <summary>
        /// ログ内容を作成する。
        /// </summary>
        /// <returns>ログ内容</returns>
        private Dictionary<string, object> MakePropertys()
        {
            // 現在時刻及び、LogIdはテーブル定義のデフォルトを利用するため、
            // 設定しない
            return new Dictionary<string, object>()
            {
                { "UserID", UserID },
                { "LoginType", LoginType },
                { "Action", Action }
            };
        }
    }
}
