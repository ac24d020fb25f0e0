/*
 * Exposes collection operations to MEF consumers as IExecuteCollection and forwards each call to a
 * remote collect service through a WCF client. The HostPre getter creates the client lazily and
 * recreates it when it is missing or faulted, using the binding and endpoint address from the
 * PreService base. Each call appends the current ASP.NET session ID, so calls need an active HTTP
 * request with a session.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Collect;
using System.Web;
using Ralmevex.Valronia.Pre.Common.Service;
using Ralmevex.Valronia.Gui.Services.Interface;
using System.ComponentModel.Composition;
using Ralmevex.Valronia.Pre.Service;
using Ralmevex.Valronia.Biz.Common;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Pre.Service
{
    [Export(typeof(IExecuteCollection))]
    public class CollectService : PreService, IExecuteCollection, IDisposable
    {
        private CollectServiceActionClient hostPre;

        private CollectServiceActionClient HostPre
        {
            get
            {
                // A faulted WCF client cannot be reused, so Init builds a fresh one before it is
                // returned.
                if (hostPre == null || hostPre.State == CommunicationState.Faulted)
                {
                    Init();
                }
                return hostPre;
            }
            set
            {
                hostPre = value;
            }
        }

        protected override void Init()
        {
            HostPre = new CollectServiceActionClient((Binding)GetBinding(), GetEndpointAddress());
            // The endpoint is configured right after construction, with the value 65536000,
            // because WCF behaviors must be in place before the first call opens the channel.
            Ralmevex.Valronia.Biz.Common.Service.KnownTypesOperationBehavior.Apply(this.HostPre.Endpoint, 65536000);
        }

        public override void Dispose()
        {
            // Reads through HostPre, so if no client exists yet one is created only to be closed.
            HostPre.Close();
        }

        #region Implementing Public Method
        
        /// <summary>
        /// Collection Execute Function
        /// </summary>
        /// <param name="name">device Name</param>
        /// <param name="settings">device Setting</param>
        /// <returns>Returns the results of the execution</returns>
        public Dictionary<String, List<ICollectData>> ExecuteCollection(String name, Dictionary<int, Dictionary<string, string>> settings)
        {
            return HostPre.ExecuteCollection(name, settings, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }
        public void ExecuteAjaxCollection(Dictionary<String, String> filter)
        {
            HostPre.ExecuteAjaxCollection(filter, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }
        public void CollectDeviceInfo(string searchKey)
        {
            HostPre.CollectDeviceInfo(searchKey, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }
        #endregion
    }
}
