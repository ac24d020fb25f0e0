/*
 * Gives an IComSnmpSender for an IP address, in either a standard or a legacy form.
 */
namespace Ralmevex.Valronia.Biz.Common.ComApi
{
    /// <summary>
    /// SNMP管理インターフェイス
    /// </summary>
    public interface IComSnmpManager
    {
        IComSnmpSender GetSnmpSender(string ip);

        IComSnmpSender GetLegacySender(string ip);
    }
}
