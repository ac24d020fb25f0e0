namespace Ralmevex.Valronia.Biz.Common.ComApi
{
    /// <summary>
    /// SMTP認証方式（ComMailの認証フラグにORされる値）
    /// </summary>
    public enum MailAuth
    {
        /// <summary>認証なし（SetMailAuthを呼ばない）</summary>
        NotNecessary = 0,
        /// <summary>暗号化なしの認証（ESMTPNOCRYPT）</summary>
        No = 0x0400
    }
}
