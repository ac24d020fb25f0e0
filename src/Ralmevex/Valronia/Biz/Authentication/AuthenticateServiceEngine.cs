/*
 * Runs service authentication requests through the same check-then-execute sequence as user
 * authentication, but picks the engine by AuthenticateServiceType. One lazily created instance
 * owns a single ServiceAuthenticationEngine, so all service requests share it and its Start/Stop
 * state. Outcomes go to the request's observer through Notify. No guest setting is consulted, and
 * the user set by the execute step is passed on for both failure and success.
 */
using Ralmevex.Valronia.Biz.Authentication;
using Ralmevex.Valronia.Biz.Common.Authentication;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.User;


namespace Ralmevex.Valronia.Biz.Authentication
{
    public class AuthenticateServiceEngine
    {

        /// <summary>
        /// Volatile for the same double-checked locking reason as the user engine: an unlocked
        /// reader must not see a partly built instance.
        /// </summary>
        private static volatile AuthenticateServiceEngine serviceEngine;
        private static object serviceEngineLock = new object();
        private ServiceAuthenticationEngine serviceAuthenticationEngine = null;

        private AuthenticateServiceEngine()
        {
            serviceAuthenticationEngine = new ServiceAuthenticationEngine();
        }

        /// <summary>
        /// Any exception while getting or creating the instance is rethrown as a GaiaException with
        /// FailedManipulateObject.
        /// </summary>
        public static AuthenticateServiceEngine GetInstance()
        {
            try
            {
                if (serviceEngine == null)
                {
                    bool lockTaken = false;
                    try
                    {
                        System.Threading.Monitor.Enter(serviceEngineLock, ref lockTaken);
                        if (serviceEngine == null)
                        {
                            serviceEngine = new AuthenticateServiceEngine();
                        }
                    }
                    finally
                    {
                        if (lockTaken) System.Threading.Monitor.Exit(serviceEngineLock);
                    }
                }

                return serviceEngine;
            }
            catch
            {
                throw new GaiaException("インスタンスを取得失敗", GaiaError.FailedManipulateObject, GaiaLevel.Error);
            }

        }

        public void Authenticate(AuthenticateObject authenticateObject)
        {
            Engine engine = null;

            AuthenticateServiceType authenticateServiceType;
            IAuthenticateObserver authenticateObserver;
            AuthenticateIdentity authenticateIdentity;
            AuthenticateData authenticateData;


            AuthenticateResult resultCode;


            IUser user = null;

            try
            {
                authenticateIdentity = authenticateObject.AuthenticateIdentity;
                authenticateData = authenticateObject.AuthenticateData;
                authenticateObserver = authenticateObject.AuthenticateObserver;
                authenticateServiceType = authenticateObject.AuthenticateServiceType;
                switch (authenticateServiceType)
                {
                    case AuthenticateServiceType.ServiceAuthenticate:
                        engine = serviceAuthenticationEngine;
                        break;
                    default:
                        break;
                }

                // Only ServiceAuthenticate maps to an engine. Any other value throws
                // InValidParameter, and finally skips Stop because engine is still null.
                if (engine == null)
                {
                    throw new GaiaException("authenticateServiceTypeが無効", GaiaError.InValidParameter, GaiaLevel.Error);
                }

                engine.Start();
                resultCode = engine.CheckAuthenticateObject(authenticateObject);
                // The three listed codes notify with no user and skip the execute step.
                // CheckSuccess and every other code fall into the default branch and execute.
                switch (resultCode)
                {
                    case AuthenticateResult.AuthUserNotCorrect:
                        authenticateObserver.Notify(authenticateIdentity, authenticateData, resultCode, null);
                        break;
                    case AuthenticateResult.CheckAuthenticateServiceTypeFailed:
                        authenticateObserver.Notify(authenticateIdentity, authenticateData, resultCode, null);
                        break;
                    case AuthenticateResult.ServiceNameNotCorrect:
                        authenticateObserver.Notify(authenticateIdentity, authenticateData, resultCode, null);
                        break;
                    case AuthenticateResult.CheckSuccess:
                    default:
                        resultCode = engine.ExecuteAuthenticate(authenticateObject, out user);
                        // Both handled results pass on whatever user the engine set, which for
                        // AuthenticateFailed may be null. Any other result code sends no
                        // notification.
                        switch (resultCode)
                        {
                            case AuthenticateResult.AuthenticateFailed:
                                authenticateObserver.Notify(authenticateIdentity, authenticateData, resultCode, user);
                                break;
                            case AuthenticateResult.Success:
                                authenticateObserver.Notify(authenticateIdentity, authenticateData, resultCode, user);
                                break;
                        }
                        break;
                }
            }
            finally
            {
                if (engine != null)
                {
                    engine.Stop();
                }
            }
        }
    }
}
