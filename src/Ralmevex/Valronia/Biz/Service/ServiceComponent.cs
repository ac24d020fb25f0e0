using Ralmevex.Valronia.Biz.Common.Service;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Service
{
    /// <summary>
    /// ServiceComponent component class
    /// </summary>
    public class ServiceComponent : IComponentProcess, Ralmevex.Valronia.Gui.Service.IServiceComponent
    {
        /// <summary>
        /// 服务锁
        /// </summary>
        private readonly object serviceLock = new object();

        /// <summary>
        /// Initialize this component
        /// </summary>
        /// <param name="observer">this component observer</param>
        public void Initialize(ISystemObserver observer)
        {
            // The null check runs synchronously, so the caller gets the exception instead of a
            // lost asynchronous failure.
            if (null == observer)
            {
                throw new GaiaException("observer is not exist", GaiaError.Fail, GaiaLevel.Debug);
            }

            // start up this component with public thread by async
            var processHandler = new InitializeEventHandler(Init);
            // Returns at once; the start-up result reaches the caller only through
            // observer.SetEvent from Init.
            processHandler.BeginInvoke(observer, null, null);
        }

        /// <summary>
        /// Release this component
        /// </summary>
        /// <param name="observer">this component observer</param>
        public void Release(ISystemObserver observer)
        {
            if (null == observer)
            {
                throw new GaiaException("observer is not exist", GaiaError.Fail, GaiaLevel.Debug);
            }

            // shutdown this component with public thread by async
            var processHandler = new FinalizeEventHandler(Final);
            // Returns at once; completion is reported only through observer.SetEvent from Final.
            processHandler.BeginInvoke(observer, null, null);
        }

        /// <summary>
        /// 初始化完成回调
        /// </summary>
        /// <param name="observer">系统监控者</param>
        private void Init(ISystemObserver observer)
        {
            // The shared lock keeps start-up and release from running at the same time.
            lock (serviceLock)
            {
                try
                {
                    BizServiceStartUp();
                    observer.SetEvent(new GaiaException("Init OK", GaiaError.Success, GaiaLevel.Info));
                }
                catch (System.Exception ex)
                {
                    // Start-up failures are reported as InitializeFail events instead of thrown,
                    // since no caller waits on the asynchronous call.
                    observer.SetEvent(new GaiaException("Init Error", ex, GaiaError.InitializeFail, GaiaLevel.Info));
                }
            }
        }

        /// <summary>
        /// 启动业务服务
        /// </summary>
        private void BizServiceStartUp()
        {
            BizSerivceManager.GetInstance().StartAllServices();
        }

        /// <summary>
        /// 释放该组件
        /// </summary>
        /// <param name="observer">系统监控者</param>
        private void Final(ISystemObserver observer)
        {
            lock (serviceLock)
            {
                // release service host
                BizSerivceManager.GetInstance().StopAllServices();
                // The business services are stopped before the server they run on.
                ServiceFactory.GetInstance().StopServer();

                observer.SetEvent(new GaiaException("Release OK", GaiaError.Success, GaiaLevel.Info));
            }
        }

        /// <summary>
        /// Initialize this component event handle delegate
        /// </summary>
        /// <param name="observer">this component observer</param>
        private delegate void InitializeEventHandler(ISystemObserver observer);

        /// <summary>
        /// Release this component event handle delegate
        /// </summary>
        /// <param name="observer">this component observer</param>
        private delegate void FinalizeEventHandler(ISystemObserver observer);
    }
}
