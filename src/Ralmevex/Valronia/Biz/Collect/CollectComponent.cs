using Ralmevex.Valronia.Biz.Common.Collect;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Collect
{
    /// <summary>
    /// 采集组件。Initialize and Release report through the observer at once: there is nothing to load.
    /// </summary>
    public class CollectComponent : IComponentProcess, ICollectComponent
    {
        private readonly IDiscoveryCollect discoveryCollect = new DiscoveryCollectImpl();

        private readonly IRefreshCollect refreshCollect = new RefreshCollectImpl();

        public void Initialize(ISystemObserver observer)
        {
            if (observer == null)
            {
                throw new GaiaException("observer is null", GaiaError.ERR_INVALIDPARAM, GaiaLevel.LVL_CRITICAL);
            }
            observer.SetEvent(new GaiaException("Init Success", GaiaError.NormalEnd, GaiaLevel.DebugLevel));
        }

        public void Release(ISystemObserver observer)
        {
            if (observer == null)
            {
                throw new GaiaException("observer is null", GaiaError.ERR_INVALIDPARAM, GaiaLevel.LVL_CRITICAL);
            }
            CollectFactory.GetInstance().StopServer();
            observer.SetEvent(new GaiaException("Release Success", GaiaError.NormalEnd, GaiaLevel.DebugLevel));
        }

        /// <summary>
        /// A new unit for each call; conditions read through it are kept in it.
        /// </summary>
        public CollectUnitImpl CreateCollectUnit()
        {
            return new CollectUnitImpl();
        }

        public IDiscoveryCollect GetDiscoveryCollect()
        {
            return discoveryCollect;
        }

        public IRefreshCollect GetRefreshCollect()
        {
            return refreshCollect;
        }
    }
}
