/*
 * Maps the HTTP connection settings between the GUI and Biz model types. Each method builds a new
 * object whose initializer copies thirteen properties one to one, including the proxy credentials
 * and the test destination and result, with no conversion or defaulting of any value. The two
 * initializers list the same properties, so they must be kept in step when either model gains a
 * property.
 */
using BizSVC = Ralmevex.Valronia.Biz.Models;
using GuiSvc = Ralmevex.Valronia.Gui.Models;

namespace Ralmevex.Valronia.Pre.Common
{
    public static class HttpSettingModelEx
    {

        /// <summary>
        /// Neither method checks obj; calling either one on null throws NullReferenceException at
        /// the first property read, before any object is returned.
        /// </summary>
        public static BizSVC.HttpSettingModel ToBizHttpSettingModel(this Ralmevex.Valronia.Gui.Models.HttpSettingModel obj)
        {
            BizSVC.HttpSettingModel m = new BizSVC.HttpSettingModel
            {
                HttpId=obj.HttpId,
                HttpAmountReportDestination=obj.HttpAmountReportDestination,
                HttpErrorLogDestination=obj.HttpErrorLogDestination,
                HttpPort=obj.HttpPort,
                HttpSSLSupport=obj.HttpSSLSupport,
                HttpProxyServer=obj.HttpProxyServer,
                HttpProxyServerPort=obj.HttpProxyServerPort,
                HttpProxyUserName=obj.HttpProxyUserName,
                HttpProxyPassword=obj.HttpProxyPassword,
                HttpConnectionTimeout=obj.HttpConnectionTimeout,
                HttpConnectionRetry=obj.HttpConnectionRetry,
                HttpTestDestination=obj.HttpTestDestination,
                HttpTestResult =obj.HttpTestResult,
            };
            return m;
        }

        /// <summary>
        /// Inverse of ToBizHttpSettingModel: the same thirteen properties are assigned in the same
        /// order, only in the other direction.
        /// </summary>
        public static Ralmevex.Valronia.Gui.Models.HttpSettingModel ToGuiHttpSettingModel(this BizSVC.HttpSettingModel obj)
        {
            GuiSvc.HttpSettingModel m = new GuiSvc.HttpSettingModel
            {
                HttpId = obj.HttpId,
                HttpAmountReportDestination = obj.HttpAmountReportDestination,
                HttpErrorLogDestination = obj.HttpErrorLogDestination,
                HttpPort = obj.HttpPort,
                HttpSSLSupport = obj.HttpSSLSupport,
                HttpProxyServer = obj.HttpProxyServer,
                HttpProxyServerPort = obj.HttpProxyServerPort,
                HttpProxyUserName = obj.HttpProxyUserName,
                HttpProxyPassword = obj.HttpProxyPassword,
                HttpConnectionTimeout = obj.HttpConnectionTimeout,
                HttpConnectionRetry = obj.HttpConnectionRetry,
                HttpTestDestination = obj.HttpTestDestination,
                HttpTestResult=obj.HttpTestResult,
            };
            return m;
        }

    }
}
