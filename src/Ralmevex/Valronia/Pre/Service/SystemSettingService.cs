/*
 * Exposes user, user-group and system settings to the Gui layer as an exported IGetSystemSetting.
 * Each method forwards to a service client that HostPre creates on demand and recreates after a
 * fault. User and group operations send the current web session ID with the call. System settings,
 * the PIN check and IsCommunicateBiz send no session ID and do not read HttpContext.
 */
using System.Collections.Generic;
using System.Web;
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Gui.Models;
using System.ComponentModel.Composition;
using System;
using Ralmevex.Valronia.Pre.Common.Service;

namespace Ralmevex.Valronia.Pre.Service
{
    [Export(typeof(IGetSystemSetting))]
    public class SystemSettingService : PreService, IGetSystemSetting, IDisposable
    {

        private SystemSettingServiceActionClient hostPre;

        private SystemSettingServiceActionClient HostPre
        {
            get {
                // A faulted channel cannot be reused, so a new client is built and stored through
                // the setter.
                if (hostPre == null || hostPre.State == System.ServiceModel.CommunicationState.Faulted)
                {
                    Init();
                }
                return hostPre;
            }
            set { hostPre = value; }
        }

        protected override void Init()
        {
            HostPre = new SystemSettingServiceActionClient(GetBinding(), GetEndpointAddress());
            Ralmevex.Valronia.Biz.Common.Service.KnownTypesOperationBehavior.Apply(this.HostPre.Endpoint, 65536000);
        }

        public override void Dispose()
        {
            // This goes through HostPre, so a missing or faulted client is first recreated and
            // then closed.
            HostPre.Close();
        }

        public object GetUserSetting(int userId, string key)
        {
            // Needs a current HTTP request with session state, because the session ID comes from
            // HttpContext.Current.
            return HostPre.GetUserSetting(userId, key, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public Dictionary<int, string> GetAllUserSetting(List<int> userId, string key)
        {
            return HostPre.GetAllUserSetting(userId, key, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public void SetUserSetting(int userId, string key, string value)
        {
            HostPre.SetUserSetting(userId, key, value, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public void SetUserSettingNoSync(int userId, string key, string value)
        {
            HostPre.SetUserSettingNoSync(userId, key, value, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public object GetUserGroupSetting(int userGroupId, string key)
        {
            return HostPre.GetUserGroupSetting(userGroupId, key, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public void SetUserGroupSetting(int userGroupId, string key, string value)
        {
            HostPre.SetUserGroupSetting(userGroupId, key, value, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public object GetSystemSetting(string key)
        {
            // Does not read HttpContext, so no session is needed for this call.
            return HostPre.GetSystemSetting(key);
        }

        public void SetSystemSetting(string key, string value)
        {
            HostPre.SetSystemSetting(key, value);
        }

        /// <summary>
        /// 指定したPINが利用されているかどうかチェックします。
        /// </summary>
        /// <param name="pinId">PIN</param>
        /// <returns>true:既に利用されているPIN / false:利用されていないPIN</returns>
        public bool ExistsPinId(string pinId)
        {
            // Like the system setting calls, this passes no session ID.
            return HostPre.ExistsPinId(pinId);
        }

        public bool IsCommunicateBiz()
        {
            return HostPre.IsCommunicateBiz();
        }
    }
}
