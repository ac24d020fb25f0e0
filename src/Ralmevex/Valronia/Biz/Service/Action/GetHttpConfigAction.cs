/*
 * Reads the HTTP reporting server settings from the inform component's HTTP manager and copies
 * each one into an HttpSettingModel, turning numeric fields into invariant-culture strings. The
 * filled model is handed back through act.SetResult, and nothing is written back to the server
 * settings.
 */
using System;
using System.Globalization;

using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Inform;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// Copies the HTTP reporting server settings into string form for display.
    /// </summary>
    [Serializable]
    public class GetHttpConfigAction : Ralmevex.Valronia.Biz.Service.Action.Action
    {
        public override void DoExecute(Ralmevex.Valronia.Biz.Service.Action.Action act)
        {
            HttpSettingModel model = new HttpSettingModel();
            InformComponent infomCom = InformFactory.GetInstance().GetComponent();
            IHttpManager httpManager = infomCom.GetHttpManager();

            // Every model field below is read from this one server object, so all values come from
            // the same fetch.
            HttpServer httpServer = httpManager.GetHttpServer();
            model.HttpId = httpServer.HttpId;
            model.HttpAmountReportDestination = httpServer.HttpAmountReportDestination;
            model.HttpErrorLogDestination = httpServer.HttpErrorLogDestination;
            // Invariant culture keeps numbers free of locale digit grouping.
            model.HttpPort = httpServer.HttpPort.ToString(CultureInfo.InvariantCulture);
            model.HttpSSLSupport = httpServer.HttpSSLSupport.ToString(CultureInfo.InvariantCulture);
            model.HttpProxyServer = httpServer.HttpProxyServer;
            // A proxy port of 0 is shown as an empty field rather than "0".
            if (httpServer.HttpProxyServerPort.ToString(CultureInfo.InvariantCulture) == "0")
            {
                model.HttpProxyServerPort = "";
            }
            else
            {
                model.HttpProxyServerPort = httpServer.HttpProxyServerPort.ToString(CultureInfo.InvariantCulture);
            }
            // The proxy user name and password are copied unchanged into the display model.
            model.HttpProxyUserName = httpServer.HttpProxyUserName;
            model.HttpProxyPassword = httpServer.HttpProxyPassword;

            // Timeout and retry are formatted the same way, so a value such as 1500 becomes "1500"
            // with no grouping separator.
            model.HttpConnectionTimeout = httpServer.HttpConnectionTimeout.ToString(CultureInfo.InvariantCulture);
            model.HttpConnectionRetry = httpServer.HttpConnectionRetry.ToString(CultureInfo.InvariantCulture);
            
            // The caller receives the model object itself as the result.
            act.SetResult(model);
        }
    }
}
