/*
 * Writes a printer error log for one printer, one printer group or all printers, chosen by a
 * prefixed search key in the condition, and reports the log file name as the action result. HTTP
 * timeout and retry come from system settings and proxy details from the HttpServer singleton;
 * both are packed into one dictionary that PrinterErrorEx.SaveErrorLog receives. Any exception
 * during the run is caught, and in that case act gets no result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Setting;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class GetPrinterErrorLogAction : ReportAction.DeviceInfoCommonAction
    {
        private const string HTTPSERVERTIMEOUT = "HTTPSERVERTIMEOUT";
        private const string HTTPSERVERRETRY = "HTTPSERVERRETRY";
        private const string HTTPSERVERPROXYSERVER = "HTTPSERVERPROXYSERVER";
        private const string HTTPSERVERPROXYPORT = "HTTPSERVERROXYPORT";
        private const string HTTPSERVERPROXYNAME = "HTTPSERVERPROXYNAME";
        private const string HTTPSERVERPROXYPASSWORD = "HTTPSERVERPROXYPASSWORD";
        /// <summary>
        /// The default key matches neither prefix, so without a "searchKey" entry in the condition
        /// the log covers all printers.
        /// </summary>
        public string searchKey = "SQL_ALL_VALUE";


        private const string COMAPIHTTPTIMEOUT = "ComApiHttpTimeOut";
        private const string COMAPIHTTPRETRY = "ComApiHttpRetry";
        /// <summary>
        /// Key prefixes: "P_12" selects printer 12 and "G_3" selects group 3.
        /// </summary>
        private static string GROUPMARK = "G_";
        private static string PRINTERMARK = "P_";
        private readonly string _sessionId;
        private readonly Dictionary<string, List<string>> _condition;
        public GetPrinterErrorLogAction( Dictionary<string, List<string>> condition,string sessionId)
            : base(condition)
        {
            _sessionId = sessionId;
            this._condition = condition;
        }

        public override void DoExecute(Action act)
        {

            try
            {
                // Settings are read first, inside the try, so a timeout or retry value that
                // int.Parse rejects ends the run without a result.
                Dictionary<string, string> sysInfo = GetSystemSetting();

                if (_condition == null) return;
                if (_condition.ContainsKey("searchKey"))
                {
                    searchKey = _condition["searchKey"].FirstOrDefault();
                }
                var logfile = string.Empty;
                var printerComponent = PrinterFactory.GetInstance().GetComponent();
                int id = -1;
                if (searchKey.StartsWith(PRINTERMARK)) //单台打印机
                {
                    // A suffix that does not parse, or an id with no printer, leaves logfile
                    // empty; the result is still set, with an empty File entry.
                    if (int.TryParse(searchKey.Substring(PRINTERMARK.Length), out id))
                    {
                        IPrinter p = printerComponent.GetPrinter(id);
                        if (p != null)
                            logfile = PrinterErrorEx.SaveErrorLog(p, sysInfo);
                    }
                }
                else if (searchKey.StartsWith(GROUPMARK)) //打印机组
                {
                    if (int.TryParse(searchKey.Substring(GROUPMARK.Length), out id))
                    {
                        IPrinterGroup pg = printerComponent.GetPrinterGroup(id);
                        if (pg != null)
                            logfile = PrinterErrorEx.SaveErrorLog(pg, sysInfo);
                    }
                }
                else //所有打印机
                {
                    IPrinterGroup pg = printerComponent.GetAllPrinters();
                    logfile = PrinterErrorEx.SaveErrorLog(pg, sysInfo);
                }
                // HTMLPATH is always empty here, and ISCOMPLETED is "1" on every path that reaches
                // this line.
                act.SetResult(new Dictionary<string, string> { { "File", logfile }, { "HTMLPATH", "" }, { "ISCOMPLETED", "1" } });
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Parsing and then reformatting the timeout and retry normalises them, e.g. " 30" becomes
        /// "30"; the proxy values are copied as stored.
        /// </summary>
        private Dictionary<string, string> GetSystemSetting()
        {
            var httpinformInfo = HttpServer.GetInstance();
            var dict = new Dictionary<string, string> ();
            dict[HTTPSERVERTIMEOUT] = int.Parse(GetSystemInfo(COMAPIHTTPTIMEOUT)).ToString();
            dict[HTTPSERVERRETRY] = int.Parse(GetSystemInfo(COMAPIHTTPRETRY)).ToString();
            dict[HTTPSERVERPROXYSERVER] = httpinformInfo.HttpProxyServer;
            dict[HTTPSERVERPROXYPORT] = httpinformInfo.HttpProxyServerPort.ToString();
            dict[HTTPSERVERPROXYNAME] = httpinformInfo.HttpProxyUserName;
            dict[HTTPSERVERPROXYPASSWORD] = httpinformInfo.HttpProxyPassword;
            return dict;
        }
        private string GetSystemInfo(string infoName)
        {
            ISettingComponent settingComponent = SettingFactory.GetInstance().GetComponent();
            return settingComponent.GetSystemSetting(infoName);
        }
    }
}
