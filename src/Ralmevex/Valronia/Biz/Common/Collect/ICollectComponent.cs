namespace Ralmevex.Valronia.Biz.Common.Collect
{
    /// <summary>
    /// Entry point that hands out the collection unit and the discovery and refresh collectors.
    /// </summary>
    public interface ICollectComponent
    {
        /// <summary>
        /// 提供采集单元的实例
        /// </summary>
        /// <returns>返回采集单元实例</returns>
        Ralmevex.Valronia.Biz.Collect.CollectUnitImpl CreateCollectUnit();

        /// <summary>
        /// get discovery collect object
        /// </summary>
        Ralmevex.Valronia.Biz.Common.Collect.IDiscoveryCollect GetDiscoveryCollect();

        /// <summary>
        /// get refresh collect object
        /// </summary>
        Ralmevex.Valronia.Biz.Common.Collect.IRefreshCollect GetRefreshCollect();
        
    }
}
