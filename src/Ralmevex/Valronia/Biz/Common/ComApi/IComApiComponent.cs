/*
 * Single entry point from which callers get each ComApi manager: AD, discovery, email, HTTP, PJL,
 * SNMP and FX.
 */
namespace Ralmevex.Valronia.Biz.Common.ComApi
{
    /// <summary>
    /// ComApiコンポーネントインターフェイス
    /// </summary>
    public interface IComApiComponent
    {
        IComAdManager GetAdManager();

        IComDiscoveryManager GetDiscoveryManager();

        IComEmailManager GetEmailManager();

        IComHttpManager GetHttpManager();

        IComPjlManager GetPjlManager();

        IComSnmpManager GetSnmpManager();

        IComFXManager GetFxManager();
    }
}
