namespace Ralmevex.Valronia.Biz.Common.Printer
{
    /// <summary>
    /// The member name is stored as text, so renaming a member changes the saved value.
    /// </summary>
    public enum PrinterDiscoveryStatus
    {
        /// <summary>
        /// MAC地址已存在
        /// </summary>
        AlreadyExist,
        /// <summary>
        /// 无法连接Printer
        /// </summary>
        CantConnection
    }
}
