using System;

using Ralmevex.Valronia.Biz.Common.SystemMonitor;

using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.DatabaseAccess;

namespace Ralmevex.Valronia.Biz.Common.Collect
{
    /// <summary>
    /// <code>CollectFactory</code> is the factory of the collect component
    /// </summary>
    /// <since>2016/8/9</since>
    /// <seealso cref="Ralmevex.Valronia.Biz.Common.SystemMonitor.AbstractComponentFactory" />
    /// <version>1.0</version>
      /// <updated>2016/8/9</updated>
    public class CollectFactory : AbstractComponentFactory
    {
        #region Private

        /// <summary>
        /// the singleton CollectFactory instance
        /// </summary>
        private static CollectFactory collectFactory;

        /// <summary>
        /// the collect component object
        /// </summary>
        private volatile Ralmevex.Valronia.Biz.Collect.CollectComponent collectComponent;

        /// <summary>
        /// locker object
        /// </summary>
        private static volatile object mainLock = new object();

        #endregion
        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="Ralmevex.Valronia.Biz.Common.Collect.CollectFactory" />
        /// class.
        /// </summary>
        public CollectFactory()
        {
        }

        #region AbstractComponentFactory members

        /// <summary>
        /// get the factory instance
        /// </summary>
        /// <returns>a factory component</returns>
        public static new CollectFactory GetInstance()
        {
            // Double-checked lazy creation of the single factory instance under mainLock.
            if (collectFactory == null)
            {
                lock (mainLock)
                {
                    if (collectFactory == null)
                    {
                        collectFactory = new CollectFactory();
                    }
                }
            }

            return collectFactory;
        }

        /// <summary>
        /// get the collect component instance
        /// </summary>
        /// <returns>ICollectComponent instance</returns>
        public ICollectComponent GetComponent()
        {
            // The component must first be created through GetComponent(string); until then, and
            // after StopServer, this throws.
            if (collectComponent == null)
            {
                throw new GaiaException(
                    "collectInstance is null",
                    GaiaError.ERR_NULLPTR,
                    GaiaLevel.LVL_CRITICAL);
            }
            return collectComponent;
        }

        /// <summary>
        /// create a new instance of the component object must be of
        /// exactly the type specified
        /// </summary>
        /// <param name="concreteClassName">a component is to be instanced</param>
        /// <returns>the created component instance</returns>
        public override IComponentProcess GetComponent(string concreteClassName)
        {
            if (string.IsNullOrEmpty(concreteClassName))
            {
                throw new GaiaException(
                    "concreteClassName is null",
                    GaiaError.ERR_INVALIDPARAM,
                    GaiaLevel.LVL_CRITICAL);
            }

            // Creation is allowed only once; a second call throws instead of returning the
            // existing component.
            if (collectComponent != null)
            {
                throw new GaiaException(
                    "collectInstance is not null",
                    GaiaError.ERR_NULLPTR,
                    GaiaLevel.LVL_CRITICAL);
            }

            // Type.GetType needs an assembly-qualified name unless the type lives in the calling
            // assembly or mscorlib.
            Type type = Type.GetType(concreteClassName);
            if (type == null)
            {
                throw new GaiaException(
                    "type is null",
                    GaiaError.ERR_INVALIDPARAM,
                    GaiaLevel.LVL_CRITICAL);
            }

            // Checked again under the lock so that two racing callers cannot both assign the
            // component.
            if (collectComponent == null)
            {
                lock (mainLock)
                {
                    if (collectComponent == null)
                    {
                        try
                        {
                            // The reflected instance is only used to prove the type casts to
                            // CollectComponent; the next line replaces it with a directly
                            // constructed one.
                            collectComponent =
                                (Ralmevex.Valronia.Biz.Collect.CollectComponent)Activator.CreateInstance(type, true);
                            collectComponent = new Ralmevex.Valronia.Biz.Collect.CollectComponent();
                        }
                        catch
                        {
                            // Any failure, including a constructor exception or an invalid cast,
                            // is reported as a wrong type and the inner exception is dropped.
                            throw new GaiaException(
                                concreteClassName + 
                                " is not a type of CollectComponent",
                                GaiaError.ERR_INCOMPLETEWORK,
                                GaiaLevel.LVL_CRITICAL);
                        }
                    }
                }
            }

            return collectComponent;
        }

        internal void StopServer()
        {
            // Clearing the component lets GetComponent(string) create a new one afterwards.
            this.collectComponent = null;
        }
        #endregion
    }
}
