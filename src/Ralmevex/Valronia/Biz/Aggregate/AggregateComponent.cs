/*
 * Manages whether the aggregate component is running and creates aggregate objects and XSL
 * transformers only once it is. Initialize and Release check the observer, then start Init or
 * Final on another thread through BeginInvoke and return at once. Init and Final flip the
 * initialized flag under a static lock and report the result through observer.SetEvent instead of
 * throwing. A caller should wait for the observer's success event from Init before calling
 * CreateAggregateObject or CreateXslTransformer, because both throw while the flag is false.
 */
using System;
using System.Collections.Concurrent;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Aggregate
{
    public class AggregateComponent : IAggregateComponent, IComponentProcess
    {
        ConcurrentDictionary<string, ITransformer> transformers = new ConcurrentDictionary<string, ITransformer>();
        /// <summary>
        /// Static, so Init and Final on every instance of this class share one lock, even though
        /// the initialized flag it guards belongs to each instance.
        /// </summary>
        private static readonly Object aggregateLock = new Object();
        /// <summary>
        /// Init and Final are wrapped in these delegates so that Initialize and Release can start
        /// them with BeginInvoke and return without waiting.
        /// </summary>
        private delegate void InitializedEventHandler(ISystemObserver observer);
        private delegate void FinalizeEventHandler(ISystemObserver observer);

        /// <summary>
        /// Written only inside Init and Final while aggregateLock is held; the Create methods read
        /// it to refuse work before initialization or after release.
        /// </summary>
        bool initialized = false;
        internal bool Initialized { get { return initialized; } }

        #region IAggregateComponent
        public IAggregateObject CreateAggregateObject(String xmlFileId)
        {
            if (!initialized )
            {
                throw new GaiaException("initialized is true", GaiaError.FatalError);
            }

            if (String.IsNullOrEmpty(xmlFileId))
            {
                throw new GaiaException("reportId is null", GaiaError.ParameterIsNull);
            }

            return new AggregateObjectImpl(xmlFileId);
        }

        #endregion

        #region IComponentProcess
        public void Initialize(ISystemObserver observer)
        {
            if (observer == null)
            {
                throw new GaiaException("observer is null", GaiaError.ParameterIsNull);
            }
            // The flag changes later on another thread, so a Create call made right after this
            // returns can still throw; the outcome arrives only as an observer event.
            new InitializedEventHandler(Init).BeginInvoke(observer, null, null);
        }

        public void Release(ISystemObserver observer)
        {
            if (observer == null)
            {
                throw new GaiaException("observer is null", GaiaError.ParameterIsNull);
            }

            new FinalizeEventHandler(Final).BeginInvoke(observer, null, null);
        }

        private void Init(ISystemObserver observer)
        {
            GaiaException ex;
            lock (aggregateLock)
            {
                try
                {
                    // A second Init without a Release in between sends a low-level FatalError
                    // event rather than throwing, and the flag stays set.
                    if (initialized)
                    {
                        ex = new GaiaException("initialized is true", GaiaError.FatalError, GaiaLevel.Low);
                        observer.SetEvent(ex);
                        return;
                    }
                    //Set initialized flag
                    initialized = true;

                    ex = new GaiaException("Init is Success", GaiaError.Success, GaiaLevel.System);
                    observer.SetEvent(ex);
                }
                catch
                {
                    ex = new GaiaException("Init is failed", GaiaError.RuntimeError, GaiaLevel.Low);
                    observer.SetEvent(ex);
                }
            }
        }

        private void Final(ISystemObserver observer)
        {
            lock (aggregateLock)
            {
                GaiaException ex;
                try
                {
                    if (!initialized)
                    {
                        ex = new GaiaException("initialized is false", GaiaError.FatalError, GaiaLevel.Low);
                        observer.SetEvent(ex);
                        return;
                    }
                    //Set initialized flag
                    initialized = false;

                    ex = new GaiaException("Release is success", GaiaError.Success, GaiaLevel.System);
                    observer.SetEvent(ex);
                }
                catch
                {
                    ex = new GaiaException("Release failed", GaiaError.RuntimeError, GaiaLevel.Low);
                    observer.SetEvent(ex);
                }
                finally
                {
                    // The finally block runs on every path, including the early return for a
                    // component that is not initialized, so StopServer is called on each Release.
                    AggregateFactory  af = AggregateFactory.GetInstance();
                    af.StopServer();
                }
            }

        }
        #endregion End IComponentProcess

        public ITransformer CreateXslTransformer(String reportId)
        {
            if (!initialized)
            {
                throw new GaiaException("initialized is true", GaiaError.FatalError);
            }

            if (string.IsNullOrEmpty(reportId))
            {
                throw new GaiaException("reportId is null", GaiaError.ParameterIsNull);
            }

            return new Transformer(reportId);
        }
    }
}
