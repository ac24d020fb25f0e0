/*
 * Two collection modes, by address range or by IP list.
 */
namespace Ralmevex.Valronia.Biz.Common.Collect
{
    //采集类型枚举
    public enum CollectType
    {
        DiscoveryRange,
        DiscoveryIPList,
        //IP列表采集（同DiscoveryIPList）
        IP = DiscoveryIPList

    }
}
