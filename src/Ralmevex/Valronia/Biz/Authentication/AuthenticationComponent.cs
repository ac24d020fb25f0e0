/*
 * The public entry point for user and service authentication, created by AuthenticationFactory and
 * guarded by an initialized flag. Initialize and Release each start a background thread and return
 * at once. That thread takes a static lock, reports a log event to the system observer and only
 * then changes the flag. Until Initializer has finished, UserAuthenticate and ServiceAuthenticate
 * throw, so callers must wait for the observer's event before authenticating. Authentication
 * itself runs on the caller's thread through the engine singletons, and results arrive through the
 * IAuthenticateObserver rather than as a return value.
 */
using System;
using System.Threading;
using Ralmevex.Valronia.Biz.Authentication;
using Ralmevex.Valronia.Biz.Common.Authentication;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;


namespace Ralmevex.Valronia.Biz.Authentication
{
    public class AuthenticationComponent : IAuthenticationComponent, IComponentProcess
    {
        /// <summary>
        /// Static, so the Initializer and Finalizer threads of any instance run one at a time. The
        /// authenticate methods do not take this lock.
        /// </summary>
        private static object authenticationLock = new object();

        private AuthenticateEngine authenticateEngine;
        private AuthenticateServiceEngine authenticateServiceEngine;

        private bool initialized;

        /// <summary>
        /// Private because the factory creates the object by reflection with non-public access.
        /// Both engine singletons are fetched here, so their creation errors surface from the
        /// factory call.
        /// </summary>
        private AuthenticationComponent()
        {

            this.authenticateEngine = AuthenticateEngine.GetInstance();

            this.authenticateServiceEngine = AuthenticateServiceEngine.GetInstance();

        }





        /// <summary>
        /// Returns before initialization is done; the flag is set later on a new thread.
        /// </summary>
        public void Initialize(ISystemObserver observer)
        {
            AsyncInitialize(observer, new ParameterizedThreadStart(Initializer));
        }





        /// <summary>
        /// Runs Finalizer on a new thread, which also clears the factory's stored component.
        /// </summary>
        public void Release(ISystemObserver observer)
        {
            AsyncInitialize(observer, new ParameterizedThreadStart(Finalizer));
        }

        public void UserAuthenticate(AuthenticateIdentity authenticateIdentity, AuthenticateData authenticateData, AuthenticateType authenticateType, IAuthenticateObserver authenticateObserver)
        {
            var authenticateObject = new AuthenticateObject();
            // The initialized test comes before the argument test, so before initialization even
            // null arguments give InValidRange rather than FailedManipulateObject.
            // AuthenticateType is a value type and is not checked here; an unknown value makes
            // AuthenticateEngine throw.
            if (this.initialized)
            {
                if (authenticateIdentity == null || authenticateData == null || authenticateObserver == null)
                {
                    throw new GaiaException("パラメータ無効", GaiaError.FailedManipulateObject, GaiaLevel.Error);
                }

                authenticateObject.AuthenticateData = authenticateData;
                authenticateObject.AuthenticateIdentity = authenticateIdentity;
                authenticateObject.AuthenticateType = authenticateType;
                authenticateObject.AuthenticateObserver = authenticateObserver;
                this.authenticateEngine.Authenticate(authenticateObject);
            }
            else
            {
                throw new GaiaException("初期化しない", GaiaError.InValidRange, GaiaLevel.Error);
            }
        }

        public void ServiceAuthenticate(AuthenticateIdentity authenticateIdentity, AuthenticateData authenticateData, AuthenticateServiceType authenticateServiceType, IAuthenticateObserver authenticateObserver)
        {
            var authenticateObject = new AuthenticateObject();
            if (this.initialized)
            {
                if (authenticateIdentity == null || authenticateData == null || authenticateObserver == null)
                {
                    throw new GaiaException("パラメータ無効", GaiaError.FailedManipulateObject, GaiaLevel.Error);
                }

                authenticateObject.AuthenticateData = authenticateData;
                authenticateObject.AuthenticateIdentity = authenticateIdentity;
                authenticateObject.AuthenticateServiceType = authenticateServiceType;
                authenticateObject.AuthenticateObserver = authenticateObserver;
                this.authenticateServiceEngine.Authenticate(authenticateObject);
            }
            else
            {
                throw new GaiaException("初期化しない", GaiaError.InValidRange, GaiaLevel.Error);
            }


        }

        /// <summary>
        /// A null observer or delegate returns silently, and failures to create or start the thread
        /// are caught and dropped. In those cases the observer never gets an event and the flag
        /// stays as it was.
        /// </summary>
        private static void AsyncInitialize(ISystemObserver observer, ParameterizedThreadStart initializer)
        {

            if (observer == null || initializer == null)
            {
                return;
            }

            try
            {
                var thread = new Thread(initializer);
                thread.Start(observer);
            }
            catch (ArgumentNullException argumentNullException)
            {
                if (argumentNullException != null)
                {
                }
            }
            catch (ThreadStateException threadStateException)
            {
                if (threadStateException != null)
                {
                }
            }
            catch (OutOfMemoryException outOfMemoryException)
            {
                if (outOfMemoryException != null)
                {
                }
            }
            catch (InvalidOperationException invalidOperationException)
            {
                if (invalidOperationException != null)
                {
                }
            }



        }

        private void Initializer(object observer)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(authenticationLock, ref lockTaken);

                var systemObserver = (ISystemObserver)observer;
                var initializedEvent = new GaiaException("Initialize Successful", GaiaError.Succeeded, GaiaLevel.Log);

                // The event is raised before initialized becomes true, so code that reacts to it
                // synchronously on this thread still sees the component as uninitialized.
                systemObserver.SetEvent(initializedEvent);

                this.initialized = true;
            }
            finally
            {
                if (lockTaken) Monitor.Exit(authenticationLock);
            }
        }

        private void Finalizer(object observer)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(authenticationLock, ref lockTaken);

                var systemObserver = (ISystemObserver)observer;
                var finalizedEvent = new GaiaException("Finalize Successful", GaiaError.Succeeded, GaiaLevel.Log);

                // Clearing the factory's slot lets a later GetComponent(string) create a new
                // component. Existing references still point at this object, which keeps accepting
                // calls until the flag is cleared below.
                var authenticationFactory = AuthenticationFactory.GetInstance();

                authenticationFactory.ClearInstance();

                systemObserver.SetEvent(finalizedEvent);

                this.initialized = false;
            }
            finally
            {
                if (lockTaken) Monitor.Exit(authenticationLock);
            }
        }
    }
}
