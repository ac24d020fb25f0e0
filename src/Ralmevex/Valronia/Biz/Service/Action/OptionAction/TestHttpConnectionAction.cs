/*
 * Tests an HTTP connection with unsaved settings. It copies the model's values onto the shared
 * HttpServer object from the inform component, sends a test request to the model's test
 * destination, and stores the response dictionary on the action passed in. The server's getDBInfo
 * is called afterwards in every case.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Models;
using Ralmevex.Valronia.Biz.Common.Log;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.Collect;
using Ralmevex.Valronia.Biz.Common.JobAccount;
using Ralmevex.Valronia.Biz.Inform;

namespace Ralmevex.Valronia.Biz.Service.Action.OptionAction
{
    class TestHttpConnectionAction : Action
    {

        private readonly HttpSettingModel _model;

        public TestHttpConnectionAction(HttpSettingModel m)
        {
            _model = m;
        }

        public override void DoExecute(Action act)
        {
            InformFactory factory = InformFactory.GetInstance();
            InformComponent component = factory.GetComponent();
            IHttpManager httpServerManager = component.GetHttpManager();
            HttpServer httpServer = httpServerManager.GetHttpServer();

            Dictionary<string, String> result;
            try
            {
                // Text fields are copied only when non-null, so a null leaves the server's current
                // value in place.
                if (_model.HttpId != null)
                    httpServer.HttpId = _model.HttpId;
                if (_model.HttpAmountReportDestination != null)
                    httpServer.HttpAmountReportDestination = _model.HttpAmountReportDestination;
                if (_model.HttpErrorLogDestination != null)
                    httpServer.HttpErrorLogDestination = _model.HttpErrorLogDestination;
                // Null or empty means no SSL; otherwise Boolean.Parse applies, so "True" gives
                // true and "yes" throws a FormatException.
                httpServer.HttpSSLSupport = !string.IsNullOrEmpty(_model.HttpSSLSupport) && Boolean.Parse(_model.HttpSSLSupport);
                // Port, timeout and retry are parsed unconditionally, so a null or non-numeric
                // value throws before any request is sent.
                httpServer.HttpPort = Int32.Parse(_model.HttpPort);
                if (_model.HttpProxyServer != null)
                    httpServer.HttpProxyServer = _model.HttpProxyServer;
                if (_model.HttpProxyServerPort != null)
                    httpServer.HttpProxyServerPort = Int32.Parse(_model.HttpProxyServerPort);
                if (_model.HttpProxyUserName != null)
                    httpServer.HttpProxyUserName = _model.HttpProxyUserName;
                if (_model.HttpProxyPassword != null)
                    httpServer.HttpProxyPassword = _model.HttpProxyPassword;
                httpServer.HttpConnectionTimeout = Int32.Parse(_model.HttpConnectionTimeout);
                httpServer.HttpConnectionRetry = Int32.Parse(_model.HttpConnectionRetry);

                HttpRequest httpRequest = httpServerManager.CreateTestHttpRequest(_model.HttpTestDestination);
                result = httpRequest.Send();
            }
            finally
            {
                // Runs even when parsing or sending throws; the exception then propagates and
                // SetResult is never reached.
                httpServer.getDBInfo();
            }

            act.SetResult(result);
        }
    }
}
