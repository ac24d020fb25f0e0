/*
 * Exposes printer refresh to the Gui layer as an exported IPrinterRefresh. PrinterRefresh starts a
 * refresh for a group, and GetPrinterRefreshResult fetches the resulting printers. Both calls pass
 * the current web session ID, so the results are requested under the session that started the
 * refresh. The service client is created on demand and recreated after a fault.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Web;
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Pre.Common.Service;
using PrinterModel = Ralmevex.Valronia.Biz.Common.Printer.IPrinter;

namespace Ralmevex.Valronia.Pre.Service
{
    [Export(typeof(IPrinterRefresh))]
    public class RefreshService : PreService, IPrinterRefresh, IDisposable
    {
        private Ralmevex.Valronia.Biz.Common.Printer.RefreshServiceActionClient hostPre;

        private Ralmevex.Valronia.Biz.Common.Printer.RefreshServiceActionClient HostPre
        {
            get {
                // A faulted channel cannot be reused, so Init replaces it with a new client.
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
            HostPre = new Ralmevex.Valronia.Biz.Common.Printer.RefreshServiceActionClient(GetBinding(), GetEndpointAddress());
            Ralmevex.Valronia.Biz.Common.Service.KnownTypesOperationBehavior.Apply(this.HostPre.Endpoint, 65536000);
        }

        public override void Dispose()
        {
            // This goes through HostPre, so a missing or faulted client is first replaced by a new
            // one and then closed.
            HostPre.Close();
        }

        public void PrinterRefresh(int groupId)
        {
            // Needs a current HTTP request with session state for the session ID.
            HostPre.PrinterRefreshStart(groupId, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public List<PrinterModel> GetPrinterRefreshResult()
        {
            return HostPre.GetPrinterRefreshResult(HttpContext.Current.ApplicationInstance.Session.SessionID);
        }
    }
}
