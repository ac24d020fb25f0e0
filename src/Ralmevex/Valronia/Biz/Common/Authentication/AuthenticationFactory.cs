/*
 * Holds the process-wide AuthenticationComponent and creates it by reflection. The factory itself
 * is a lazily created singleton. GetComponent(string) must run once, given the component's type
 * name, before the parameterless GetComponent can return it. ClearInstance, called when the
 * component is released, empties the slot so the next GetComponent(string) can create a new
 * component.
 */
using System;
using System.Threading;
using Ralmevex.Valronia.Biz.Authentication;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Common.Authentication
{

    public class AuthenticationFactory : AbstractComponentFactory
    {

        private static volatile AuthenticationFactory factory;
        private static object mainLock = new object();
        private static object instanceLock = new object();


        private AuthenticationComponent instance;


        private AuthenticationFactory()
        {
        }

        /// <summary>
        /// The new modifier hides the base factory's GetInstance, and double-checked locking on
        /// mainLock keeps the factory to one instance.
        /// </summary>
        public static new AuthenticationFactory GetInstance()
        {
            try
            {
                if (factory == null)
                {
                    bool lockTaken = false;
                    try
                    {
                        System.Threading.Monitor.Enter(mainLock, ref lockTaken);
                        if (factory == null)
                        {
                            factory = new AuthenticationFactory();
                        }
                    }
                    finally
                    {
                        if (lockTaken) System.Threading.Monitor.Exit(mainLock);
                    }
                }

                return factory;
            }
            catch
            {
                throw new GaiaException("インスタンスを取得失敗", GaiaError.FailedManipulateObject, GaiaLevel.Error);
            }
        }





        /// <summary>
        /// Throws InValidRange until GetComponent(string) has stored a component, and again after
        /// ClearInstance.
        /// </summary>
        public IAuthenticationComponent GetComponent()
        {

            if (this.instance == null)
            {
                throw new GaiaException("AuthenticationInstanceを取得失敗", GaiaError.InValidRange, GaiaLevel.Error);
            }
            else
            {
                return this.instance;
            }
        }

        public void ClearInstance()
        {
            this.instance = null;
        }



        public override IComponentProcess GetComponent(string concreteClassName)
        {
            try
            {
                Type type = null;

                if (concreteClassName == null || concreteClassName == string.Empty)
                {
                    throw new GaiaException("入力値が不正", GaiaError.InValidParameter, GaiaLevel.Error);
                }

                // A second creation request fails instead of returning the existing component.
                if (instance != null)
                {
                    throw new GaiaException("AuthenticationInstanceを取得失敗", GaiaError.InValidRange, GaiaLevel.Error);
                }

                // Type.GetType needs an assembly-qualified name unless the type is in the calling
                // assembly or the core library. A name that does not resolve gives null and a
                // FailedManipulateObject error.
                type = Type.GetType(concreteClassName);
                if (type == null)
                {
                    throw new GaiaException("AuthenticationInstanceを取得失敗", GaiaError.FailedManipulateObject, GaiaLevel.Error);
                }

                // Two threads can both pass the earlier null check. The locked recheck lets only
                // the first one create the component, and the second returns that same instance.
                if (instance == null)
                {
                    bool lockTaken = false;
                    try
                    {
                        System.Threading.Monitor.Enter(instanceLock, ref lockTaken);
                        if (instance == null)
                        {
                            // Passing true reaches the private constructor. A type that is not an
                            // AuthenticationComponent fails the cast and is wrapped below.
                            instance = (AuthenticationComponent)Activator.CreateInstance(type, true);
                        }
                    }
                    finally
                    {
                        if (lockTaken) System.Threading.Monitor.Exit(instanceLock);
                    }
                }

                if (instance == null)
                {
                    throw new GaiaException("AuthenticationInstanceを取得失敗", GaiaError.FailedManipulateObject, GaiaLevel.Error);
                }
                return instance;
            }
            catch (Exception exception)
            {
                // GaiaExceptions pass through unchanged. Anything else, including constructor
                // failures wrapped by reflection, becomes FailedManipulateObject.
                if (exception is GaiaException)
                {
                    throw;
                }
                else
                {
                    throw new GaiaException("インスタンスを取得失敗", GaiaError.FailedManipulateObject, GaiaLevel.Error);
                }
            }
        }
    }
}
