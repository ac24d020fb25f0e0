/*
 * Sends a user authentication request to the directory engine or the local user engine and reports
 * the outcome through the request's observer. A single shared instance, created lazily under a
 * lock, owns one engine of each kind, so every request of a given type runs on the same engine
 * object. Each call reads the guest-support setting, picks an engine by AuthenticateType, runs its
 * check and then its execute step, and turns the result code into at most one Notify call. The
 * chosen engine is started before the check and stopped in finally, even when an exception
 * escapes.
 */
using Ralmevex.Valronia.Biz.Authentication;
using Ralmevex.Valronia.Biz.Common.Authentication;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.User;


namespace Ralmevex.Valronia.Biz.Authentication
{
    public class AuthenticateEngine
    {
        /// <summary>
        /// Volatile, so that a thread seeing a non-null reference in the unlocked check also sees a
        /// fully built object.
        /// </summary>
        private static volatile AuthenticateEngine engine;
        private static object engineLock = new object();
        private ADUserAuthenticationEngine activeDirectoryEngine = null;
        private GaiaUserAuthenticationEngine gaiaUserEngine = null;
        /// <summary>
        /// Reloaded from configuration on every Authenticate call and shared by all callers of the
        /// single instance.
        /// </summary>
        private bool systemMonitorFlag;

        private AuthenticateEngine()
        {
            activeDirectoryEngine = new ADUserAuthenticationEngine();
            gaiaUserEngine = new GaiaUserAuthenticationEngine();
        }

        /// <summary>
        /// Double-checked locking. The unlocked test skips the lock once the instance exists, and
        /// the second test under the lock stops two racing first callers from each building one.
        /// Any failure is rethrown as a GaiaException with FailedManipulateObject.
        /// </summary>
        public static AuthenticateEngine GetInstance()
        {
            try
            {
                if (engine == null)
                {
                    bool lockTaken = false;
                    try
                    {
                        System.Threading.Monitor.Enter(engineLock, ref lockTaken);
                        if (engine == null)
                        {
                            engine = new AuthenticateEngine();
                        }
                    }
                    finally
                    {
                        if (lockTaken) System.Threading.Monitor.Exit(engineLock);
                    }
                }

                return engine;
            }
            catch
            {
                throw new GaiaException("インスタンスを取得失敗", GaiaError.FailedManipulateObject, GaiaLevel.Error);
            }

        }

        public void Authenticate(AuthenticateObject authenticateObject)
        {
            Engine engine = null;

            AuthenticateType authenticateType;
            IAuthenticateObserver authenticateObserver;
            AuthenticateIdentity authenticateIdentity;
            AuthenticateData authenticateData;


            AuthenticateResult resultCode;


            IUser user = null;

            SystemMonitorFactory systemMonitorFactory;
            ISystemMonitorComponent systemMonitorComponent;
            ISystemEditor systemEditor;
            string systemSetting;
            systemMonitorFactory = SystemMonitorFactory.GetInstance();
            systemMonitorComponent = systemMonitorFactory.GetSystemMonitorComponent();
            systemEditor = systemMonitorComponent.GetSystemEditor();
            // The setting must read True or False, in any letter case, or bool.Parse throws
            // FormatException. This runs before the try, so in that case no engine is started.
            systemSetting = systemEditor.GetValue("Guest.User.Support").GetSystemConfigValue();
            systemMonitorFlag = bool.Parse(systemSetting);

            try
            {
                authenticateIdentity = authenticateObject.AuthenticateIdentity;
                authenticateData = authenticateObject.AuthenticateData;
                authenticateObserver = authenticateObject.AuthenticateObserver;
                authenticateType = authenticateObject.AuthenticateType;
                switch (authenticateType)
                {
                    case AuthenticateType.GaiaUserAuthenticate:
                        engine = gaiaUserEngine;
                        break;
                    case AuthenticateType.ADUserAuthenticate:
                        engine = activeDirectoryEngine;
                        break;
                    default:
                        break;
                }

                // An AuthenticateType other than the two handled values leaves engine null and
                // throws, and finally then has nothing to stop.
                if (engine == null)
                {
                    throw new GaiaException("authenticateTypeが無効", GaiaError.InValidParameter, GaiaLevel.Error);
                }

                engine.Start();
                resultCode = engine.CheckAuthenticateObject(authenticateObject);
                // Only the three listed check failures notify and skip execution.
                // CheckAuthenticateTypeFailed and any other code reach the default branch and go
                // on to ExecuteAuthenticate.
                switch (resultCode)
                {
                    case AuthenticateResult.CheckPasswordFailed:
                        authenticateObserver.Notify(authenticateIdentity, authenticateData, resultCode, null);
                        break;
                    case AuthenticateResult.CheckSeverFailed:
                        authenticateObserver.Notify(authenticateIdentity, authenticateData, resultCode, null);
                        break;
                    case AuthenticateResult.CheckUserNameFailed:
                        authenticateObserver.Notify(authenticateIdentity, authenticateData, resultCode, null);
                        break;
                    case AuthenticateResult.CheckSuccess:
                    default:
                        resultCode = engine.ExecuteAuthenticate(authenticateObject, out user);
                        // Result codes other than the three handled here produce no notification
                        // at all.
                        switch (resultCode)
                        {
                            case AuthenticateResult.AuthenticateFailed:
                                authenticateObserver.Notify(authenticateIdentity, authenticateData, resultCode, null);
                                break;
                            case AuthenticateResult.Success:
                                // A successful login by an unregistered user is reported as
                                // AuthenticateFailed with no user unless guest support is on. With
                                // the setting False, such a user gets AuthenticateFailed; with
                                // True, it gets Success and the user object.
                                if (user.GetUserType() == UserType.UnregisteredUser && !this.systemMonitorFlag)
                                {
                                    authenticateObserver.Notify(authenticateIdentity, authenticateData, AuthenticateResult.AuthenticateFailed, null);
                                }
                                else
                                {
                                    authenticateObserver.Notify(authenticateIdentity, authenticateData, resultCode, user);
                                }
                                break;
                            case AuthenticateResult.PasswordNotCorrect:
                                authenticateObserver.Notify(authenticateIdentity, authenticateData, resultCode, null);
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
