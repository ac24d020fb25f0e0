/*
 * Holds one process-wide factory that creates the aggregate component by reflection from a type
 * name and hands it out afterwards. GetComponent with a class name must be called once before the
 * parameterless GetComponent, which throws until then. A second creation attempt throws while an
 * instance exists, and StopServer clears the instance so it can be created again.
 */
using Ralmevex.Valronia.Biz.Aggregate;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System;

namespace Ralmevex.Valronia.Biz.Common.Aggregate
{
    /// <summary>
    /// 聚合工厂类
    /// </summary>
    public class AggregateFactory : AbstractComponentFactory
    {
        private static volatile AggregateFactory instance;

        private volatile AggregateComponent aggregateComponentInstance;

        private static volatile object mainLock = new object();

        private static volatile object instanceLock = new object();

        /// <summary>
        /// 单件类私有构造函数
        /// </summary>
        private AggregateFactory() { }

        /// <summary>
        /// 获得单件实例
        /// </summary>
        public static AggregateFactory GetInstance()
        {
            // Double-checked locking: the volatile field lets callers skip the lock once the
            // instance exists, and the check inside the lock keeps two first callers from creating
            // two factories.
            if (instance == null)
            {
                lock (mainLock)
                {
                    if (instance == null)
                    {
                        instance = new AggregateFactory();
                    }
                }
            }

            return instance;
        }

        /// <summary>
        /// 获得聚合组件单件实例
        /// </summary>
        /// <returns>聚合组件单件实例</returns>
        public override IComponentProcess GetComponent(string concreteClassName)
        {
            if (string.IsNullOrEmpty(concreteClassName))
            {
                throw new GaiaException("concteteClassName is null", GaiaError.PARAM_ERROR, GaiaLevel.COMPONENT);
            }

            if (aggregateComponentInstance != null)
            {
                throw new GaiaException("aggregateComponent is not null", GaiaError.CONFIG_ERROR, GaiaLevel.COMPONENT);
            }

            // Type.GetType resolves names without an assembly only from the calling assembly or
            // the core library, so types in other assemblies need an assembly-qualified name.
            Type type = Type.GetType(concreteClassName);
            if (type == null)
            {
                throw new GaiaException("type is null", GaiaError.PARAM_ERROR, GaiaLevel.COMPONENT);
            }

            if (aggregateComponentInstance == null)
            {
                // If two threads pass the earlier check together, only the first one inside the
                // lock creates the component; the other finds it set and returns the same
                // instance.
                lock (instanceLock)
                {
                    if (aggregateComponentInstance == null)
                    {
                        try
                        {
                            // Passing true allows a non-public parameterless constructor. A
                            // failing constructor and a type that is not an AggregateComponent
                            // both end in the TYPE_ERROR exception below.
                            aggregateComponentInstance = (AggregateComponent)Activator.CreateInstance(type, true);
                        }
                        catch
                        {
                            throw new GaiaException(concreteClassName + " is not type of AggregateComponent", GaiaError.TYPE_ERROR, GaiaLevel.COMPONENT);
                        }
                    }
                }
            }
            return aggregateComponentInstance;
        }

        public IAggregateComponent GetComponent()
        {
            if (aggregateComponentInstance == null)
            {
                throw new GaiaException("aggregateComponent is null", GaiaError.CONFIG_ERROR, GaiaLevel.COMPONENT);
            }

            return aggregateComponentInstance;
        }

        internal void StopServer()
        {
            aggregateComponentInstance = null;
        }
    }
}
