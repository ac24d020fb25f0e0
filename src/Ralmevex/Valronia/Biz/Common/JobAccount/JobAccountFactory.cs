/*
 * Builds one job-account component by reflection from a class name and hands it out typed as
 * IJobAccountComponent, through a lazily created singleton factory. Callers pass a type name to
 * GetComponent(string) first, which creates and stores the component; the parameterless
 * GetComponent then returns that stored object. Because there is a single factory, every caller
 * shares the stored component until ClearInstance resets it.
 */
using System;

using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Common.JobAccount
{
    public class JobAccountFactory : AbstractComponentFactory
    {
        /// <summary>
        /// Created at most once by GetInstance; mainLock guards only that creation, while
        /// instanceLock guards creation of the component.
        /// </summary>
        private static JobAccountFactory JAFactory = null;
        private static object mainLock = new object();
        private static object instanceLock = new object();
        private IComponentProcess instance;

        private JobAccountFactory()
        {
        }

        /// <summary>
        /// Checks for an existing factory both before and after taking mainLock, so concurrent
        /// first calls cannot build two factories. Any exception during creation is replaced by a
        /// CLASSTYPE_ERROR GaiaException.
        /// </summary>
        public static new JobAccountFactory GetInstance()
        {
            try
            {
                if (null == JAFactory)
                {
                    lock (mainLock)
                    {
                        if (null == JAFactory)
                        {
                            JAFactory = new JobAccountFactory();
                        }
                    }
                }
                return JAFactory;
            }
            catch
            {
                {
                    throw new GaiaException(
                        string.Empty,
                        GaiaError.CLASSTYPE_ERROR,
                        GaiaLevel.ERRORTYPE_SERIOUS);
                }
            }
        }

        /// <summary>
        /// Until GetComponent(string) runs again, the parameterless GetComponent throws.
        /// </summary>
        public void ClearInstance()
        {
            this.instance = null;
        }

        /// <summary>
        /// GetComponent(string) must have run first. The cast throws InvalidCastException if the
        /// created type does not implement IJobAccountComponent.
        /// </summary>
        public IJobAccountComponent GetComponent()
        {
            if (null == this.instance)
            {
                throw new GaiaException(
                    string.Empty,
                    GaiaError.CLASSTYPE_ERROR,
                    GaiaLevel.ERRORTYPE_SERIOUS);
            }

            return (IJobAccountComponent)this.instance;
        }

        /// <summary>
        /// Only one component may exist at a time. A call while one is stored throws
        /// INPUTPARAM_ERROR rather than replacing it, and so does a null or empty name.
        /// </summary>
        public override IComponentProcess GetComponent(
            string concreteClassName)
        {
            try
            {
                if (string.IsNullOrEmpty(concreteClassName))
                {
                    throw new GaiaException(
                        string.Empty,
                        GaiaError.INPUTPARAM_ERROR,
                        GaiaLevel.ERRORTYPE_SERIOUS);
                }
                else
                {
                    if (null != this.instance)
                    {
                        {
                            throw new GaiaException(
                                string.Empty,
                                GaiaError.INPUTPARAM_ERROR,
                                GaiaLevel.ERRORTYPE_SERIOUS);
                        }
                    }

                    // Type.GetType returns null for a name it cannot resolve;
                    // Activator.CreateInstance then throws, and the catch below turns that into
                    // CLASSTYPE_ERROR.
                    Type type = Type.GetType(concreteClassName);

                    if (null != this.instance)
                    {
                        {
                            throw new GaiaException(
                                string.Empty,
                                GaiaError.INPUTPARAM_ERROR,
                                GaiaLevel.ERRORTYPE_SERIOUS);
                        }
                    }

                    lock (instanceLock)
                    {
                        // Rechecked under instanceLock so two threads that both passed the earlier
                        // checks cannot each create a component.
                        if (null != this.instance)
                        {
                            {
                                throw new GaiaException(
                                    string.Empty,
                                    GaiaError.INPUTPARAM_ERROR,
                                    GaiaLevel.ERRORTYPE_SERIOUS);
                            }
                        }

                        // Passing true allows a non-public parameterless constructor to be used.
                        this.instance = (IComponentProcess)Activator.CreateInstance(
                            type,
                            true);
                    }

                    if (null == this.instance)
                    {
                        {
                            throw new GaiaException(
                                string.Empty,
                                GaiaError.CLASSTYPE_ERROR,
                                GaiaLevel.ERRORTYPE_SERIOUS);
                        }
                    }

                    return this.instance;
                }
            }
            catch (System.Exception e)
            {
                // GaiaExceptions raised above pass through unchanged. Any other exception, such as
                // a failed cast or constructor, becomes CLASSTYPE_ERROR.
                if (e is GaiaException)
                {
                    throw;
                }
                else
                {
                    throw new GaiaException(
                        string.Empty,
                        GaiaError.CLASSTYPE_ERROR,
                        GaiaLevel.ERRORTYPE_SERIOUS);
                }
            }
        }
    }
}
