/*
 * SNMP PDU tag values that getSnmpInfo sets as SnmpInfo.ContextType.
 */
namespace Ralmevex.Valronia.Biz.Common.ComApi
{
    //SNMP功能类型
    public class SnmpType
    {
        public const int GETREQ = 0xA0;         //GetRequest
        public const int GETNEXT = 0xA1;        //GetNext
        public const int SETREQ = 0xA3;         //SetRequest
    }
}
