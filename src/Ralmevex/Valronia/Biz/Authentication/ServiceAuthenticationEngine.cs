/*
 * Authenticates a user against one named service in two overridden steps. CheckAuthenticateObject
 * checks the request: it needs a non-empty service name, a non-null user and the
 * ServiceAuthenticate type. ExecuteAuthenticate requires the system edition to equal the service's
 * edition. It then reads the user's permission for that service and succeeds only while the
 * current time lies strictly inside its execution window. Both methods cast the identity and data
 * to the service-specific subclasses, so an object of another subclass throws
 * InvalidCastException.
 */
using System;
using Ralmevex.Valronia.Biz.Common.Authentication;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
namespace Ralmevex.Valronia.Biz.Authentication
{
    /// <summary>
    /// Service认证的执行者
    /// </summary>
    public class ServiceAuthenticationEngine: Engine
    {
        public override AuthenticateResult ExecuteAuthenticate(AuthenticateObject authenticateObject, out IUser user)
        {
            //获得用户工厂
            UserFactory userFactory = null;
            // An out parameter must be assigned before any return; no path here sets it to
            // anything but null.
            user = null;
            userFactory = (UserFactory)UserFactory.GetInstance();
            userFactory.GetComponent();
            /*获取系统设置中的SPSV产品版本和权限控制中服务的信息
             *然后相比较。只有是同一个版本认证才能够通过
             */
            SystemMonitorFactory factory=SystemMonitorFactory.GetInstance();
            ISystemMonitorComponent systemMonitor = factory.GetSystemMonitorComponent();
            ISystemEditor systemEditor = systemMonitor.GetSystemEditor();
            ISystemConfigInfo editionVALRONIA = systemEditor.GetValue("System.Edition");
            ISystemPermission systemPermission = systemMonitor.GetSystemPermission(((AuthenticateServicePermission)authenticateObject.AuthenticateIdentity).ServiceName);
            ISystemConfigInfo serviceEdition = systemPermission.GetEdition();
            // Any nonzero comparison, higher or lower, fails authentication.
            int IsSame = ((IComparable)editionVALRONIA).CompareTo(serviceEdition);
            if (IsSame != 0)
            {
                return AuthenticateResult.AuthenticateFailed;
            }
            
            IUser currentUser = ((AuthenticateServiceData)authenticateObject.AuthenticateData).User;
            IUserPermissionInfo iUserPermissionInfo = currentUser.GetUserPermissionInfo(((AuthenticateServicePermission)authenticateObject.AuthenticateIdentity).ServiceName);
            if (iUserPermissionInfo == null)
            {
                return AuthenticateResult.AuthenticateFailed;
            }
            // Both bounds are exclusive: with a window from 09:00 to 17:00, a call at exactly
            // 09:00 fails and one at 12:00 succeeds. DateTime.Now is read separately for each
            // comparison.
            if (DateTime.Now < iUserPermissionInfo.GetExeEndTime() && DateTime.Now > iUserPermissionInfo.GetExeFromTime())
            {
                
                return AuthenticateResult.Success;
            }
            else
            {
                return AuthenticateResult.AuthenticateFailed;
            }
        }
        
        
        /// <summary>
        /// check的实现:check最基本的变量
        /// </summary>
        /// <param name="authenticateObject">实例化的AuthenticateObject实例</param>
        /// <returns>check后的状态</returns>
        public override AuthenticateResult CheckAuthenticateObject(AuthenticateObject authenticateObject)
        {
            // Only null and empty are rejected, so a whitespace name passes. This check runs
            // first, so a request with several faults reports ServiceNameNotCorrect.
            if ((((AuthenticateServicePermission)authenticateObject.AuthenticateIdentity).ServiceName == null) || (((AuthenticateServicePermission)authenticateObject.AuthenticateIdentity).ServiceName == string.Empty))
            {
                return AuthenticateResult.ServiceNameNotCorrect;
            }
            if (((AuthenticateServiceData)authenticateObject.AuthenticateData).User == null)
            {
                return AuthenticateResult.AuthUserNotCorrect;
            }
            // This is reached only after both casts above have succeeded.
            if (authenticateObject.AuthenticateServiceType != AuthenticateServiceType.ServiceAuthenticate)
            {
                return AuthenticateResult.CheckAuthenticateServiceTypeFailed;
            }
            return AuthenticateResult.CheckSuccess;
        }

    }
}
