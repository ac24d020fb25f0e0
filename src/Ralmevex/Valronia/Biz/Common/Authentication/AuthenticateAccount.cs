namespace Ralmevex.Valronia.Biz.Common.Authentication
{
    /// <summary>
    /// 認証対象データ
    /// </summary>
    public class AuthenticateAccount : AuthenticateIdentity
    {
        /// <summary>
        /// ユーザ名
        /// </summary>
        private string username;

        /// <summary>
        /// ADサーバ名
        /// </summary>
        private string server;

        /// <summary>
        /// ユーザ名を取得、設定する。
        /// </summary>
        public string UserName
        {
            // Nothing is trimmed here, so a name of only spaces passes the engines' null-or-empty
            // checks.
            get
            {
                return username;
            }
            set
            {
                this.username = value;
            }
        }

        /// <summary>
        /// ADサーバ名を取得、設定する。
        /// </summary>
        public string Server
        {
            get
            {
                return server;
            }
            set
            {
                this.server = value;
            }
        }
    }
}
