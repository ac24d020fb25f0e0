using System.Collections.Generic;
namespace Ralmevex.Valronia.Biz.Models
{
    /// <summary>
    /// Mail, SMTP, POP3 and user-collection settings carried as one form model; most values are
    /// strings, so ports, counts and flags are parsed elsewhere.
    /// </summary>
    public class MailServerModel
    {
        #region 邮件设定
        /// <summary>
        /// 管理员邮件地址
        /// </summary>
        public string MailAddress { get; set; }
        /// <summary>
        /// 管理员名
        /// </summary>
        public string MailName { get; set; }
        /// <summary>
        /// SMTP认证
        /// </summary>
        public string MailAuth { get; set; }

        #endregion
        #region SMTP服务器设定
        /// <summary>
        /// SMTPAddress
        /// </summary>
        public string SmtpServerAddress { get; set; }
        /// <summary>
        /// SMTPPort
        /// </summary>
        public string SmtpPort { get; set; }
        /// <summary>
        /// SMTP認証
        /// </summary>
        public string SmtpServerUserName { get; set; }
        /// <summary>
        /// Smtpパスワード
        /// </summary>
        public string SmtpServerPassword { get; set; }
        /// <summary>
        /// 再送回数
        /// </summary>
        public string SmtpRetryTimes { get; set; }
        /// <summary>
        /// TLS/SSL support
        /// </summary>
        public string IsSmtpTLSSSLSupport { get; set; }
        /// <summary>
        /// CRAM-MD5 support
        /// </summary>
        public string IsSmtpCRAMMD5Support { get; set; }
        /// <summary>
        /// テスト宛先
        /// </summary>
        public string SmtpTestAddressee { get; set; }

		/// <summary>
		/// The only numeric member; it holds the outcome of the SMTP test send rather than a
		/// setting.
		/// </summary>
		public int SmtpTestResult { get; set; }
        #endregion

        #region POP3服务器设定

        /// <summary>
        /// Address
        /// </summary>
        public string PopServerAddress { get; set; }
        /// <summary>
        /// Port
        /// </summary>
        public string PopPort { get; set; }
        /// <summary>
        /// 契约名
        /// </summary>
        public string PopServerUserName { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        public string PopServerPassword { get; set; }
        /// <summary>
        /// 受信间隔
        /// </summary>
        public string PopReceiveInterval { get; set; }
        /// <summary>
        /// TLS/SSL支持
        /// </summary>
        public string IsPopTLSSSLSupport { get; set; }
        /// <summary>
        /// APOP支持
        /// </summary>
        public string IsPopAPOPSupport { get; set; }
        #endregion

        #region 用户收集

        /// <summary>
        /// 用户收集-使用当前连接用户
        /// </summary>
        public string CollectCurrentUser { get; set; }
        /// <summary>
        /// 域名
        /// </summary>
        public string CollectDomainName { get; set; }
        /// <summary>
        /// 登陆名
        /// </summary>
        public string CollectLogonName { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        public string CollectPassword { get; set; }
        /// <summary>
        /// 端口
        /// </summary>
        public string CollectPort { get; set; }
        /// <summary>
        /// 基础文识名(BaseDN)
        /// </summary>
        public string CollectBaseDN { get; set; }
        /// <summary>
        /// 搜索用户属性
        /// </summary>
        public string CollectSerachUserFlag { get; set; }
        #endregion





        /// <summary>
        /// 已选中收集信息项ID组
        /// XX,XX,XX,XX,XX
        /// </summary>
        public string SelKeys { get; set; }
        /// <summary>
        /// 自由邮件发送模式
        /// 1=Silent_Mode
        /// 0=HTML_Mode
        /// </summary>
        public string SaveMode { get; set; }
        /// <summary>
        /// 邮件正文部分的显示或不显示项目
        /// key=值中文名
        /// value=key
        /// </summary>
        public List<KeyValuePair<string, string>> ShowItems { get; set; }
        /// <summary>
        /// Uses the same key and value layout as ShowItems, listing the items left out of the mail
        /// body.
        /// </summary>
        public List<KeyValuePair<string, string>> UnShowItems { get; set; }        
        
    }
}
