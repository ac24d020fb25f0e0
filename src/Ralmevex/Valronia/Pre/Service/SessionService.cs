/*
 * Gives the GUI layer, exported through MEF as ISessionSetting, key/value storage held by a remote
 * WCF session service. Every call goes through HostPre, which builds the client on first use and
 * rebuilds it after a fault, and passes the current ASP.NET session ID.
 */
using System;
using System.ComponentModel.Composition;
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Pre.Common.Service;
using System.ServiceModel;
using System.Web;

namespace Ralmevex.Valronia.Pre.Service
{
    [Export(typeof(ISessionSetting))]
    public class SessionService : PreService, ISessionSetting, IDisposable
    {
        private SessionServiceActionClient hostPre;
        private SessionServiceActionClient HostPre
        {
            get
            {
                // A faulted WCF channel cannot be reused, so it is replaced instead of returned.
                if (hostPre == null || hostPre.State == CommunicationState.Faulted)
                {
                    Init();
                }
                return hostPre;
            }
            set { hostPre = value; }
        }

        protected override void Init()
        {
            HostPre = new SessionServiceActionClient(GetBinding(), GetEndpointAddress());
            Ralmevex.Valronia.Biz.Common.Service.KnownTypesOperationBehavior.Apply(this.HostPre.Endpoint, 65536000);
        }

        public override void Dispose()
        {
            HostPre.Close();
        }

        public Object GetPropertyValue(String key)
        {
            // Needs a live HTTP request with session state; otherwise HttpContext.Current is null
            // and this throws.
            return HostPre.GetPropertyValue(key, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public void SetPropertyValue(String key, Object value)
        {
            HostPre.SetPropertyValue(key, value, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }
    }

}
