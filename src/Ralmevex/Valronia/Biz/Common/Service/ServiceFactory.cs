/*
 * Keeps one process-wide factory and, through it, one shared ServiceComponent, both created lazily
 * with double-checked locking on the same static lock. The parameterless GetComponent builds a
 * plain ServiceComponent on first use. The string overload builds the component by reflection from
 * a type name and throws if a component already exists. StopServer clears the component, so the
 * next GetComponent call of either kind creates a new one.
 */
using System;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Service;

namespace Ralmevex.Valronia.Biz.Common.Service
{
    public class ServiceFactory : AbstractComponentFactory
    {
        private static readonly object serviceFactoryLock = new object();

        private static volatile ServiceFactory serviceFactoryInstance;

        /// <summary>
        /// Shared by both GetComponent overloads and cleared by StopServer; null means no component
        /// exists yet.
        /// </summary>
        private volatile ServiceComponent serviceInstance;

        /// <summary>
        ///     シングルトンパターンによるインスタンス取得処理
        /// </summary>
        /// <returns>ServiceFactoryのインスタンス</returns>
        public static new ServiceFactory GetInstance()
        {
            if (serviceFactoryInstance == null)
            {
                lock (serviceFactoryLock)
                {
                    if (serviceFactoryInstance == null)
                    {
                        serviceFactoryInstance = new ServiceFactory();
                    }
                }
            }
            return serviceFactoryInstance;
        }

        /// <summary>
        ///     サービスコンポーネントの取得処理
        /// </summary>
        /// <returns>サービスコンポーネントのインスタンス</returns>
        public Gui.Service.IServiceComponent GetComponent()
        {
            if (serviceInstance == null)
            {
                lock (serviceFactoryLock)
                {
                    if (serviceInstance == null)
                    {
                        ServiceComponent newInstance = new ServiceComponent();
                        serviceInstance = newInstance;
                        // Returning the local avoids rereading the volatile field, which
                        // StopServer can set to null without taking the lock.
                        return newInstance;
                    }
                }
            }
            return serviceInstance;
        }

        public override SystemMonitor.IComponentProcess GetComponent(string concreteClassName)
        {
            if (string.IsNullOrEmpty(concreteClassName))
            {
                throw new ServiceException("concreteClassName is not exist", GaiaError.PARAM_NULL_ERROR,
                    GaiaLevel.ERROR);
            }

            // Type.GetType returns null rather than throwing when the name cannot be resolved; a
            // name that is not assembly-qualified is searched only in the calling assembly and
            // mscorlib.
            Type concreteClassType = Type.GetType(concreteClassName);

            if (concreteClassType == null)
            {
                throw new ServiceException("concreteClassName type is not exist", GaiaError.PARAM_NULL_ERROR,
                    GaiaLevel.ERROR);
            }

            if (serviceInstance == null)
            {
                lock (serviceFactoryLock)
                {
                    if (serviceInstance == null)
                    {
                        // The as cast yields null when the created type is not a ServiceComponent,
                        // and the check below turns that null into an exception.
                        serviceInstance = Activator.CreateInstance(concreteClassType) as ServiceComponent;
                    }
                    else
                    {
                        throw new ServiceException("concreteClassName type is not ServiceComponent",
                            GaiaError.SYSTEM_ERROR,
                            GaiaLevel.ERROR);
                    }
                }
            }
            else
            {
                // This overload therefore succeeds only while no component exists, so StopServer
                // must run before another type can be installed.
                throw new ServiceException("IComponentProcess is already exist", GaiaError.DATA_ALREADY_EXIST,
                    GaiaLevel.ERROR);
            }

            if (serviceInstance == null)
            {
                throw new ServiceException("concreteClassName type is not ServiceComponent", GaiaError.SYSTEM_ERROR,
                    GaiaLevel.ERROR);
            }

            return serviceInstance;
        }

        public void StopServer()
        {
            serviceInstance = null;
        }
    }
}
