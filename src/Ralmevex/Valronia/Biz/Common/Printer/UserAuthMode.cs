namespace Ralmevex.Valronia.Biz.Common.Printer
{
    public enum UserAuthMode
    {
        /// <summary>
        /// Values are set explicitly, so reordering members keeps their numbers.
        /// </summary>
        LOCAL = 0,
        LDAP = 1,
        SECUREPROTOCOL = 2,
        Local = LOCAL,
        SecureProtocol = SECUREPROTOCOL,
        useLocalAdminAuth = LOCAL,
        usePCDmAuth = LDAP,
        useAccountAuth = SECUREPROTOCOL
    }
}
