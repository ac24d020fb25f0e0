/*
 * Holds one process-wide factory and at most one ComApi component, which is built by reflection
 * from a type name. GetInstance creates the factory lazily, with a second check under mainLock.
 * GetComponent(string) has to run once to create the component. After that, GetComponent() returns
 * the component and throws until it exists. StopServer drops the reference so that a later
 * GetComponent(string) can build a new one. Both creation paths lock on the same mainLock.
 */
using System;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Common.ComApi
{
    /// <summary>
    /// <code>ComApiFactory</code> is the factory of the ComApi component
    /// </summary>
    public class ComApiFactory : AbstractComponentFactory
    {
        #region Private

        /// <summary>
        /// the singleton ComApiFactory instance
        /// </summary>
        private static ComApiFactory comApiFactory;

        /// <summary>
        /// the ComApi component object
        /// </summary>
        private volatile Ralmevex.Valronia.Biz.ComApi.ComApiComponent comApiComponent;

        /// <summary>
        /// locker object
        /// </summary>
        private static volatile object mainLock = new object();

        #endregion

        #region AbstractComponentFactory members

        /// <summary>
        /// get the factory instance
        /// </summary>
        public static new ComApiFactory GetInstance()
        {
            if (comApiFactory == null)
            {
                lock (mainLock)
                {
                    // This check is repeated inside the lock because another thread may have
                    // created the factory between the outer check and taking the lock.
                    if (comApiFactory == null)
                    {
                        comApiFactory = new ComApiFactory();
                    }
                }
            }

            return comApiFactory;
        }

        /// <summary>
        /// get the ComApi component instance; throws until GetComponent(string) has created it
        /// </summary>
        public IComApiComponent GetComponent()
        {
            if (comApiComponent == null)
            {
                throw new GaiaException(
                    "comApiComponent is null",
                    GaiaError.ERR_NULLPTR,
                    GaiaLevel.LVL_CRITICAL);
            }
            return comApiComponent;
        }

        /// <summary>
        /// create the component, which must be of exactly the type specified
        /// </summary>
        public override IComponentProcess GetComponent(string concreteClassName)
        {
            if (string.IsNullOrEmpty(concreteClassName))
            {
                throw new GaiaException(
                    "concreteClassName is null",
                    GaiaError.ERR_INVALIDPARAM,
                    GaiaLevel.LVL_CRITICAL);
            }

            // A second creation call throws even when it names the same type, so StopServer has to
            // clear the field before another component can be made.
            if (comApiComponent != null)
            {
                throw new GaiaException(
                    "comApiComponent is not null",
                    GaiaError.ERR_NULLPTR,
                    GaiaLevel.LVL_CRITICAL);
            }

            // Type.GetType returns null when the name does not resolve, for example when a type
            // outside the calling assembly and mscorlib is given without an assembly-qualified
            // name.
            Type type = Type.GetType(concreteClassName);
            if (type == null)
            {
                throw new GaiaException(
                    "type is null",
                    GaiaError.ERR_INVALIDPARAM,
                    GaiaLevel.LVL_CRITICAL);
            }

            lock (mainLock)
            {
                // Two callers can both pass the earlier null check. Only the first one to take the
                // lock creates the component, and the second returns that same object.
                if (comApiComponent == null)
                {
                    try
                    {
                        // Passing true allows a non-public parameterless constructor. A missing
                        // constructor, a constructor that throws, or a failed cast all end in the
                        // catch, which replaces the original exception.
                        comApiComponent =
                            (Ralmevex.Valronia.Biz.ComApi.ComApiComponent)Activator.CreateInstance(type, true);
                    }
                    catch
                    {
                        throw new GaiaException(
                            concreteClassName + " is not a type of ComApiComponent",
                            GaiaError.ERR_INCOMPLETEWORK,
                            GaiaLevel.LVL_CRITICAL);
                    }
                }
            }

            return comApiComponent;
        }

        internal void StopServer()
        {
            // Only the reference is cleared, and no lock is taken here.
            this.comApiComponent = null;
        }
        #endregion
    }
}
