using System.Runtime.Serialization;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Common.User
{
	/// <summary>
	/// 基本登录用户信息。
	/// </summary>
	[DataContract]
    public abstract class LoginAccount
    {
        /// <summary>
		/// 用户ID
		/// </summary>
        public abstract int AccountId { get; set; }

        /// <summary>
        /// 获得登录用户类型
        /// </summary>
        public abstract LoginType LoginType { get; }

        /// <summary>
		/// 认证唯一标识
		/// </summary>
        public abstract string AuthIdentity { get; set; }

        /// <summary>
		/// 认证秘钥
		/// </summary>
        public abstract string AuthKey { get; set; }

        /// <summary>
        /// 从另一个登录账户设置属性
        /// </summary>
        /// <param name="loginAccount"></param>
        public abstract void SetLoginAccount(LoginAccount loginAccount);
    }
}
