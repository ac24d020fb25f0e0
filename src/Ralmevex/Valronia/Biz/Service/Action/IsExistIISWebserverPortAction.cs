/*
 * Checks whether a named IIS site exists and what a port check reports, and logs both the inputs
 * and the outcomes. It returns the two flags in a dictionary keyed "webserver" and "port". The
 * site check walks the local server's sites through Microsoft.Web.Administration, and the port
 * check is passed to ISCommon.CheckPort.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using Microsoft.Web.Administration;
using ISCommonTool;
using Ralmevex.Valronia.Biz.Common.WinService;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class IsExistIISWebserverPortAction:Action
    {
        private readonly string port;
        private readonly string webSite;
        public IsExistIISWebserverPortAction(string port, string website)
        {
            this.port = port;
            this.webSite = website;
        }
        public override void DoExecute(Action act)
        {
            ServiceManager.WriteLog(string.Format("port : {0}---webserver : {1}", port, webSite));
            // Both flags start at 0, so an empty site name or an empty port leaves that flag at 0
            // and skips its check.
            int webserverFlag = 0;
            int portFlag = 0;
            if (webSite != "")
            {
                webserverFlag = ExistIIsWebServer(webSite);
            }
            if (port != "")
            {
                ISCommon common = new ISCommon();
                portFlag = common.CheckPort(port);
            }
            ServiceManager.WriteLog(string.Format("portFlag == {0}---webserverFlag == {1}", portFlag, webserverFlag));

            Dictionary<string, int> resultList = new Dictionary<string, int>();
            resultList.Add("webserver", webserverFlag);
            resultList.Add("port", portFlag);
            // The result goes through this action's SetResult, not act.SetResult as in the other
            // actions.
            SetResult(resultList);

        }

        /// <summary>
        ///通过Name检索是否存在IIS
        /// </summary>
        /// <param name="ServerComment">The site name.</param>
        /// <returns>1 if the site exists, otherwise 0.</returns>
        public static int ExistIIsWebServer(string ServerComment)
        {
            // The name is trimmed, and then the names are compared without regard to letter case.
            // For example, " Default Web Site" matches a site named "default web site", and the
            // first match ends the loop.
            ServerComment = ServerComment.Trim();
            int iRS = 0;
            try
            {
                ServerManager srvMng = new ServerManager();
                foreach (Site site in srvMng.Sites)
                {
                    String iisSiteName = site.Name;
                    if (iisSiteName.ToLowerInvariant().Equals(ServerComment.ToLowerInvariant()))
                    {
                        iRS = 1;
                        break;
                    }
                }
            }
            catch
            {
                // Any exception from creating the ServerManager or reading its sites is logged
                // without details. The method then returns 0, the same as when no site matches.
                ServiceManager.WriteLog(string.Format("ExistIIsWebServer exception.", new object[] { }));
            }
            return iRS;
        }

    }
}
