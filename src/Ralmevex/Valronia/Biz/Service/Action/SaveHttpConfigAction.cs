/*
 * Copies an HTTP settings form onto the stored HTTP server configuration and saves it. No result
 * is set on the action.
 */
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Inform;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary> 
    /// 定义保存HTTP配置Action
    /// </summary>
    public class SaveHttpConfigAction : Action
    {
        #region member variable
               
        private readonly HttpSettingModel _model;
        #endregion

        public SaveHttpConfigAction(HttpSettingModel m)
        {
            _model = m;
        }

        public override void DoExecute(Action act)
        {
            InformComponent ic = InformFactory.GetInstance().GetComponent();
            IHttpManager mm = ic.GetHttpManager();
            HttpServer serverInfo = mm.GetHttpServer();
            // Optional string fields overwrite the stored value only when supplied, so a null
            // keeps the current setting.
            if (_model.HttpId != null)
                serverInfo.HttpId = _model.HttpId;
            if (_model.HttpAmountReportDestination != null)
                serverInfo.HttpAmountReportDestination = _model.HttpAmountReportDestination;
            if (_model.HttpErrorLogDestination != null)
                serverInfo.HttpErrorLogDestination = _model.HttpErrorLogDestination;
            // A null or empty SSL flag means false. Any other text must be "true" or "false", in
            // any case, or bool.Parse throws.
            serverInfo.HttpSSLSupport = !string.IsNullOrEmpty(_model.HttpSSLSupport) && bool.Parse(_model.HttpSSLSupport);
            // Port, connection timeout and retry are parsed unconditionally. A null or non-numeric
            // value throws before Save is reached, so nothing is stored.
            serverInfo.HttpPort = int.Parse(_model.HttpPort);
            if (_model.HttpProxyServer != null)
                serverInfo.HttpProxyServer = _model.HttpProxyServer;
            if (_model.HttpProxyServerPort != null)
                serverInfo.HttpProxyServerPort = int.Parse(_model.HttpProxyServerPort);
            if (_model.HttpProxyUserName != null)
                serverInfo.HttpProxyUserName = _model.HttpProxyUserName;
            if (_model.HttpProxyPassword != null)
                serverInfo.HttpProxyPassword = _model.HttpProxyPassword;
            serverInfo.HttpConnectionTimeout = int.Parse(_model.HttpConnectionTimeout);
            serverInfo.HttpConnectionRetry = int.Parse(_model.HttpConnectionRetry);
            serverInfo.Save();
        }    
    }
}
