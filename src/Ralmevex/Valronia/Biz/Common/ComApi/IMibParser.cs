/*
 * Turns one SnmpMibInfo value into a string, in the text form chosen by RetunStringType.
 */
namespace Ralmevex.Valronia.Biz.Common.ComApi
{
    /// <summary>
    /// MIB値解析インターフェイス
    /// </summary>
    public interface IMibParser
    {
        string GetValue(SnmpMibInfo snmpMibInfo, RetunStringType retunStringType);
    }
}
