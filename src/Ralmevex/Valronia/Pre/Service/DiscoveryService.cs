/*
 * Forwards network discovery requests to the remote discovery service and tags each call with the
 * current ASP.NET session ID. A request can be an IP list, an IP range, or search and exclude
 * lists with names, a USB type and conditions. The client is built in Init and rebuilt lazily by
 * the HostPre getter whenever it is missing or faulted.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ServiceModel.Description;
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Pre.Common.Service;
using Web=System.Web;

namespace Ralmevex.Valronia.Pre.Service
{
    [Export(typeof(IDiscoveryService))]
    public class DiscoveryService : PreService,IDiscoveryService
    {
        #region PRIVATE FIELD

        private DiscoveryServiceActionClient hostPre; 
        private DiscoveryServiceActionClient HostPre
        {
            get
            {
                // A faulted WCF channel cannot be reused, so the getter replaces it; the call that
                // faulted it is not retried.
                if (this.hostPre == null || this.hostPre.State == System.ServiceModel.CommunicationState.Faulted)
                {
                    this.Init();
                }
                return this.hostPre;
            }
            set { this.hostPre = value; }
        }
        #endregion

        #region PREPARE
        protected override void Init()
        {
            this.HostPre = new DiscoveryServiceActionClient(GetBinding(), GetEndpointAddress());
            // The known-types behavior and the per-operation loop below use the same object graph
            // limit of 65536000 items.
            Ralmevex.Valronia.Biz.Common.Service.KnownTypesOperationBehavior.Apply(this.HostPre.Endpoint, 65536000);
            DataContractSerializerOperationBehavior d1;
            foreach (OperationDescription op in this.HostPre.Endpoint.Contract.Operations)
            {
                d1 = op.Behaviors.Find<DataContractSerializerOperationBehavior>() as DataContractSerializerOperationBehavior;
                if (d1 != null)
                {
                    d1.MaxItemsInObjectGraph = 65536000;
                }
            }
        }

        public override void Dispose()
        {
            // Going through HostPre means a faulted client is replaced first, and then the new one
            // is closed.
            this.HostPre.Close();
        }

        ~DiscoveryService()
        {
            // Finalizer path: Abort is used rather than Close because Close can block or throw on
            // a broken channel, and exceptions are swallowed because a finalizer must not throw.
            if (this.hostPre != null && this.hostPre.State != System.ServiceModel.CommunicationState.Closed)
            {
                try
                {
                    this.hostPre.Abort();
                }
                catch
                {
                }
            }
        }
        #endregion

        public string Discovery(List<string> ipList)
        {
            // HttpContext.Current is null outside an ASP.NET request, so these calls work only on
            // a request thread.
            return HostPre.DiscoveryIPList(ipList,Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public string Discovery(string fromIP, string toIP)
        {
            return HostPre.DiscoveryIPRange(fromIP, toIP, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public string DiscoveryList(List<string> searchList, List<string> excludeList, List<string> name, string usbType, Dictionary<string, List<string>> condition)
        {
            return HostPre.DiscoveryList(searchList, excludeList, name, usbType, condition, Web.HttpContext.Current.ApplicationInstance.Session.SessionID);
        }
    }
}
