/*
 * Checks that the requested port can be bound and, if it can, writes web server settings through
 * ServiceController. A failed bind ends the action with a false result and no settings written.
 * Otherwise either the EWS or the IIS keys are written, then keys marking a web server change, and
 * the result is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Net;
using System.Web;
using GaiaServiceController;
using Ralmevex.Valronia.Biz.Common.Authentication;
using System.Security.Authentication;
using Ralmevex.Valronia.Biz.Common.Session;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class SaveWebServerConfigAction:Action
    {
        private readonly Dictionary<string, string> configInfo;
        public SaveWebServerConfigAction(Dictionary<string, string> configInfo)
        {
            this.configInfo = configInfo;
        }
        public override void DoExecute(Action act)
        {
            string type = this.configInfo["Type"];
            string port = this.configInfo["Port"];
            string website = this.configInfo["WebSite"];
            // The socket only probes the port and is closed in finally whether Bind succeeds or
            // not.
            Socket testSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            testSocket.ExclusiveAddressUse = true;//实现对Port端口的独占
            try
            {
                // A non-numeric Port also throws here and is reported as false.
                testSocket.Bind(new IPEndPoint(IPAddress.Any, int.Parse(port)));
            }
            catch
            {
                act.SetResult(false);
                return;
            }
            finally
            {
                testSocket.Close();
            }

            // Any Type other than "ews", in any letter case, selects IIS.
            if (type.ToLowerInvariant().Equals("ews"))
            {
                ServiceController.SetServiceConfig("UseEWS", "true");
                ServiceController.SetServiceConfig("EWSPort", port);
            }
            else
            {
                //else使用IIS
                //更新配置文件
                ServiceController.SetServiceConfig("UseEWS", "false");
                ServiceController.SetServiceConfig("IISPort", port);
                ServiceController.SetServiceConfig("IISSiteName", website);
            }
            ServiceController.SetServiceConfig("newDB", "false");
            ServiceController.SetServiceConfig("OPType", "WebSrvChange");
            act.SetResult(true);
        }
    }
}
