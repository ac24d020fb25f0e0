/*
 * Checks whether a database of the given type can be reached with the supplied settings and sets
 * the outcome of that check as the result. The constructor decrypts the Password and UserPassword
 * entries in place before DBManager receives them.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Ralmevex.Valronia.Biz.Common.DB;
using System;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// 测试数据库连接动作
    /// </summary>
    public class TestDatabaseConnectionAction : Action
    {
        private readonly Dictionary<string, string> _configInfo;
        private readonly string _databaseType;

        /// <summary>
        /// 测试数据库连接构造函数
        /// </summary>
        /// <param name="databaseType">
        /// The database type.
        /// </param>
        /// <param name="configInfo">
        /// The config info.
        /// </param>
        public TestDatabaseConnectionAction(string databaseType, Dictionary<string, string> configInfo)
        {
            _databaseType = databaseType;
            _configInfo = configInfo;
            // The caller's dictionary is changed in place and holds decrypted values after
            // construction. Passing the same dictionary to a second action would send
            // already-decrypted text through DecryptedPasswordData.
            if (_configInfo != null && _configInfo.ContainsKey("Password"))
            {
                _configInfo["Password"] = DecryptedPasswordData(configInfo["Password"]);
            }

            if (_configInfo != null && _configInfo.ContainsKey("UserPassword"))
            {
                _configInfo["UserPassword"] = DecryptedPasswordData(configInfo["UserPassword"]);
            }
        }

        /// <summary>
        /// 测试数据库连接函数
        /// </summary>
        /// <param name="act">
        /// The act.
        /// </param>
        public override void DoExecute(Action act)
        {
            // DBManager receives the dictionary with the decrypted values.
            DBManager db = new DBManager(_databaseType, _configInfo);
            // The value CheckConnection returns is set as-is as the result.
            act.SetResult(db.CheckConnection());
        }
    }
}
