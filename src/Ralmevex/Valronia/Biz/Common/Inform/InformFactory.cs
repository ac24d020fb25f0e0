/*
 * Keeps one process-wide factory that creates the inform component, at most once until it is
 * cleared, from a type name given as a string, and hands that component to callers. GetInstance
 * supplies the factory. GetComponent(string) must run first to build the component by reflection,
 * after which the parameterless GetComponent returns it. StopServer clears the component so that a
 * new one can be created.
 */
using System;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Inform;

namespace Ralmevex.Valronia.Biz.Common.Inform
{
    public class InformFactory : AbstractComponentFactory
    {
        private static volatile InformFactory informFctory;
        private static volatile object objLock = new Object();
        /// <summary>
        /// Guards only the creation of informComponent and is separate from the static objLock that
        /// guards the factory itself.
        /// </summary>
        private Object intanceLock = new Object();

        private InformComponent informComponent;

        /// <summary>
        /// Takes the lock on every call, not only the first, so concurrent first callers all
        /// receive the same instance.
        /// </summary>
        public static new InformFactory GetInstance()
        {
            lock (objLock)
            {
                if (informFctory == null)
                {
                    informFctory = new InformFactory();
                }
            }

            return informFctory;
        }



        /// <summary>
        /// Throws instead of returning null when GetComponent(string) has not yet succeeded or
        /// StopServer has cleared the component.
        /// </summary>
        public InformComponent GetComponent()
        {
            if (informComponent == null)
            {
                throw new GaiaException("The informComponent is NULL", GaiaError.CALLBACK_STATUS, GaiaLevel.DEV);
            }

            return informComponent;

        }

        public override IComponentProcess GetComponent(string concreteClassName)
        {
            if (string.IsNullOrEmpty(concreteClassName))                            
            {
                throw new GaiaException("The concreteClassName is NULL",
                                        GaiaError.CODE_ERROR,
                                        GaiaLevel.DOWN);
            }

            // A second creation request fails instead of returning the existing component, so each
            // creation after the first must be preceded by StopServer.
            if (informComponent != null)
            {
                throw new GaiaException("Component is already existed",
                                       GaiaError.OVERLAP_STATUS,
                                       GaiaLevel.DOWN);
            }

            // Type.GetType returns null when the name cannot be resolved, and that case is turned
            // into an exception below instead of reaching Activator.
            Type type = Type.GetType(concreteClassName);

            if (type == null)
            {
                throw new GaiaException("typeを取得失敗",
                                        GaiaError.EXCEPTION_STATUS,
                                        GaiaLevel.DOWN);

            }

            lock (intanceLock)
            {
                if (informComponent == null)
                {
                    try
                    {
                        // The true argument allows a non-public parameterless constructor. A
                        // throwing constructor and a type that is not an InformComponent (an
                        // invalid cast) both end up in the catch.
                        informComponent = (InformComponent)Activator.CreateInstance(type, true);
                    }
                    catch
                    {
                        throw new GaiaException("informインスタンスを取得失敗",
                                                GaiaError.EXCEPTION_STATUS,
                                                GaiaLevel.DOWN);
                    }
                }
            }

            return informComponent;
        }     

        public void StopServer()
        { 
            // Only drops the reference; nothing is disposed here.
            informComponent = null;
        }
    }


}
