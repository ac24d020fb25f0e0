/*
 * Lists the inform setting keys in one enum with explicit values from 0 to 32, grouped into
 * attachment and mail-authentication keys, POP3 keys, SMTP keys and HTTP keys.
 */
namespace Ralmevex.Valronia.Biz.Inform
{
    public enum InformSettingKey
    {
        IsAttachmentLimit = 0,
        MailAuth = 1,
        MailFileMaxNumber = 2,
        MailFileMaxSize = 3,
        Pop3IsSupportApop = 4,
        Pop3IsSupportTls = 5,
        Pop3Password = 6,
        Pop3Port = 7,
        Pop3ReceiveSpan = 8,
        Pop3Server = 9,
        Pop3UserName = 10,

        /// <summary>
        /// The SMTP keys continue the numbering from the POP3 keys, so no two keys in the enum
        /// share a value.
        /// </summary>
        SmtpCrammd5 = 11,
        SmtpDisplayName = 12,
        SmtpFromAddress = 13,
        SmtpPassword = 14,
        SmtpPort = 15,
        SmtpRetry = 16,
        SmtpServer = 17,
        SmtpTestAddress = 18,
        SmtpTimeOut = 19,
        SmtpTls = 20,
        SmtpUserName = 21,

        /// <summary>
        /// The HTTP keys start at 22. Each value is written out, so moving a line does not change a
        /// key's number.
        /// </summary>
        HttpId = 22,
        HttpAmountReportDestination = 23,
        HttpErrorLogDestination = 24,
        HttpPort = 25,
        HttpSSLSupport = 26,
        HttpProxyServer = 27,
        HttpProxyServerPort = 28,
        HttpProxyUserName = 29,
        HttpProxyPassword = 30,
        HttpConnectionTimeout = 31,
        HttpConnectionRetry = 32
    }
}
