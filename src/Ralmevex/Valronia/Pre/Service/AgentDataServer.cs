/*
 * Exposes saving of agent printer data to the Gui layer as an exported IAgentDataServer. Each call
 * is forwarded to a service client together with the current web session ID. The client is created
 * lazily by the HostPre property and rebuilt whenever it is missing or Faulted, so calls always go
 * through HostPre rather than the field.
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
    [Export(typeof(IAgentDataServer))]
    public class AgentDataServer : PreService, IAgentDataServer, IDisposable
    {

        private AgentDataServerActionClient hostPre;

        private AgentDataServerActionClient HostPre
        {
            get {
                // A faulted channel cannot be used again, so Init builds a new client. Init stores
                // it through the setter, and the getter then returns it.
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
            HostPre = new AgentDataServerActionClient(GetBinding(), GetEndpointAddress());
            // Applied right after creation, so every new client, including one that replaces a
            // faulted client, gets the same endpoint behavior.
            Ralmevex.Valronia.Biz.Common.Service.KnownTypesOperationBehavior.Apply(this.HostPre.Endpoint, 65536000);
        }

        public override void Dispose()
        {
            //no need
        }

        /// <summary>
        /// jobLogデータを保存します。
        /// </summary>
        /// <param name="configInfo">情報</param>
        /// <returns>成功の場合、true、そうでない場合、false</returns>
        public bool SaveAgentPrinterData(Dictionary<int, Dictionary<string, string>> configInfo)
        {
            // Needs a current HTTP request with session state, because the session ID is read from
            // HttpContext.Current on every call.
            return HostPre.SaveAgentPrinterData(configInfo, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// 共有プリンタ情報を追加する
        /// </summary>
        /// <param name="xmlAgentData">情報</param>
        /// <returns>成功の場合、true、そうでない場合、false</returns>
        public bool SaveAgentPrinter(string xmlAgentData)
        {
            return HostPre.SaveAgentPrinter(xmlAgentData, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }
    }
}
