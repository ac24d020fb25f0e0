/*
 * Runs a scheduled report and delivers the report files. DoExecute picks a report action from the
 * first "reportType" value, runs it, and turns each returned file name into a full path under the
 * aggregate folder. That folder is the "Gaia.AbsPath" setting combined with the
 * "Aggregate.FolderPath" system config value. Delivery follows the "protocol" entry: "http"
 * uploads each file, and any other value sends one mail. The mail goes to a user or a
 * "g."-prefixed group, carries a zip when there are several files, and logs a device name derived
 * from the searchKey condition. The other private helpers build file paths, HTML pages and report
 * conditions.
 */
namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;
    using Ionic.Zip;
    using Ralmevex.Valronia.Biz.Common.AccessControl;
    using Ralmevex.Valronia.Biz.Common.Inform;
    using Ralmevex.Valronia.Biz.Common.Printer;
    using Ralmevex.Valronia.Biz.Common.Setting;
    using Ralmevex.Valronia.Biz.Common.SystemMonitor;
    using Ralmevex.Valronia.Biz.Common.User;
    using Ralmevex.Valronia.Biz.Inform;
    using Ralmevex.Valronia.Biz.Models;
    using Ralmevex.Valronia.Biz.Service.Action;

    /// <summary>
    /// 添加任务调度Action
    /// </summary>
    [DataContract]
    public class AddSchedulerAction : SchedulerAction
    {
        #region Fields

        /// <summary>
        /// 打印机前缀
        /// </summary>
        private const string PRINTERMARK = "P_";

        /// <summary>
        /// 打印机组前缀
        /// </summary>
        private const string GROUPMARK = "G_";

        /// <summary>
        /// System config key whose value is the aggregate folder, relative to the "Gaia.AbsPath"
        /// root.
        /// </summary>
        private const string AGGREGATEXMLFOLDER = "Aggregate.FolderPath";

        /// <summary>
        /// BuildHtmlFilePath names files as this prefix + a new GUID + FILETYPE, so each written
        /// HTML page gets its own name.
        /// </summary>
        private const string FILENAME = "AggregateHtml";

        private const string FILETYPE = ".html";

        /// <summary>
        /// Passed to every report action that DoExecute creates.
        /// </summary>
        private readonly string sessionId;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AddSchedulerAction" /> class.
        /// </summary>
        /// <param name="obj">调度对象</param>
        /// <param name="properties">动作信息</param>
        /// <param name="sessionId">会话ID</param>
        public AddSchedulerAction(SchedulerObject obj, Dictionary<string, List<string>> properties, string sessionId)
            : base(obj, sessionId)
        {
            this.sessionId = sessionId;
            // Stores the list-valued properties that DoExecute reads through GetActionInfoL.
            SetActionInfoL(properties);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AddSchedulerAction" /> class.
        /// </summary>
        /// <param name="obj">调度对象</param>
        /// <param name="properties">动作信息</param>
        /// <param name="sessionId">会话ID</param>
        public AddSchedulerAction(SchedulerObject obj, Dictionary<string, string> properties, string sessionId)
            : base(obj, sessionId)
        {
            this.sessionId = sessionId;
            // Assigns the caller's dictionary instance itself to obj.DataDic after merging it into
            // the action info.
            MargeDictionary(properties);
            obj.DataDic = properties;
        }

        #endregion

        #region Methods

        /// <summary>
        /// 执行任务调度
        /// </summary>
        /// <param name="act">调度对象</param>
        public override void DoExecute(SchedulerAction act)
        {
            List<string> logReports = new List<string>();
            // A missing "reportType" key throws. An empty list yields null, no case matches, and
            // delivery still runs with no files.
            string reportType = GetActionInfoL()["reportType"].FirstOrDefault();
            switch (reportType)
            {
                case "devoiceinfo":
                    GetPrinterInfoAction report = new GetPrinterInfoAction(GetActionInfoL(), sessionId);
                    report.Run();
                    var resultGetPrinterInfoAction = report.GetResult<Dictionary<string, string>>();
                    // Each report result must contain a "File" entry. GetFilePath turns a null or
                    // empty name into an empty path.
                    logReports.Add(GetFilePath(resultGetPrinterInfoAction["File"]));
                    break;
                case "pagecount":
                    GetReportPageCountAction reportpagecount = new GetReportPageCountAction(GetActionInfoL(), sessionId);
                    // Only the pagecount and statuslog reports recompute their closing date from
                    // both action-info sets, and they do it before Run.
                    reportpagecount.ReSetClosingDateSceduleDateTime(GetActionInfo(), GetActionInfoL());
                    reportpagecount.Run();
                    var resultGetReportPageCount = reportpagecount.GetResult<Dictionary<string, string>>();
                    logReports.Add(GetFilePath(resultGetReportPageCount["File"]));
                    // The page count report may also produce a chart; it is attached only when
                    // "Chart" is present and non-empty.
                    if (resultGetReportPageCount.ContainsKey("Chart") && !string.IsNullOrEmpty(resultGetReportPageCount["Chart"]))
                    {
                        logReports.Add(GetFilePath(resultGetReportPageCount["Chart"]));
                    }
                    
                    break;
                case "consumables":
                    GetSuppliesUsageAction reportsupplies = new GetSuppliesUsageAction(GetActionInfoL(), sessionId);
                    reportsupplies.Run();
                    var resultGetSuppliesUsage = reportsupplies.GetResult<Dictionary<string, string>>();
                    logReports.Add(GetFilePath(resultGetSuppliesUsage["File"]));
                    break;
                case "statuslog":
                    GetStatusLogReportAction reportstatuslog = new GetStatusLogReportAction(GetActionInfoL(), sessionId);
                    reportstatuslog.ReSetClosingDateSceduleDateTime(GetActionInfo(), GetActionInfoL());
                    reportstatuslog.Run();
                    var resultGetStatusLogReport = reportstatuslog.GetResult<Dictionary<string, string>>();
                    logReports.Add(GetFilePath(resultGetStatusLogReport["File"]));
                    break;
                case "amountInfoReport":
                    GetAmountInfoReportAction reportAmountInfoReport = new GetAmountInfoReportAction(GetActionInfoL(), sessionId);
                    reportAmountInfoReport.Run();
                    var resultGetAmountInfoReport = reportAmountInfoReport.GetResult<Dictionary<string, string>>();
                    logReports.Add(GetFilePath(resultGetAmountInfoReport["File"]));
                    
                    break;
                case "errorlog":
                    GetPrinterErrorLogAction errorLog = new GetPrinterErrorLogAction(GetActionInfoL(), sessionId);
                    errorLog.Run();
                    var resultGetErrorLoger = errorLog.GetResult<Dictionary<string, string>>();
                    logReports.Add(GetFilePath(resultGetErrorLoger["File"]));
                    break;
                case "evaticReport":
                    GetEvaticReportAction evaticReport = new GetEvaticReportAction(GetActionInfoL(), sessionId);
                    evaticReport.Run();
                    var resultGetEvaticReport = evaticReport.GetResult<Dictionary<string, string>>();
                    logReports.Add(GetFilePath(resultGetEvaticReport["File"]));
                    break;
            }

            // "protocol" must exist in the string action info or the indexer throws; every value
            // except "http" goes to mail.
            switch (GetActionInfo()["protocol"])
            {
                case "http":
                    SendHttp(logReports);
                    break;
                case "mail":
                    SendMail(logReports);
                    break;
                default:
                    SendMail(logReports);
                    break;
            }
        }


        /// <summary>
        /// Uploads each report file through the inform component's HTTP manager. Each file's result
        /// is written to the schedule log together with the destination and the file name.
        /// </summary>
        private void SendHttp(List<string> filePath)
        {
            string comment = string.Empty;
            string mail = string.Empty;
            if (GetActionInfo() != null)
            {
                if (GetActionInfo().ContainsKey("comment"))
                {
                    comment = GetActionInfo()["comment"];
                }

                if (GetActionInfo().ContainsKey("mail"))
                {
                    mail = GetActionInfo()["mail"];
                }
            }

            IHttpManager manager = InformFactory.GetInstance().GetComponent().GetHttpManager();
            foreach (string file in filePath)
            {
                HttpRequest request = manager.CreateCSVFileHttpRequest(file);
                // DominoSender answers RESULT "OK" when the receiver accepted the file; otherwise
                // RESULT and RESULTEXCEPTION name the failure.
                Dictionary<string, string> result = request.Send();
                if (result["RESULT"] == "OK")
                {
                    // The log name carries the report type, for example
                    // "AddSchedulerAction(pagecount)"; each file gets its own log line.
                    ScheduleLog.Log(DateTime.Now, "AddSchedulerAction(" + GetActionInfoL()["reportType"].FirstOrDefault() + ")", ExecuteResult.Success, "To: " + request.Url + "," + Path.GetFileName(file));
                }
                else
                {
                    // The request's "RESULT" entry is read directly, so a result without that key
                    // throws. On failure every value in the result is appended, separated by
                    // commas.
                    ScheduleLog.Log(DateTime.Now, "AddSchedulerAction(" + GetActionInfoL()["reportType"].FirstOrDefault() + ")", ExecuteResult.Error, "To: " + request.Url + "," + Path.GetFileName(file) + ":" + string.Join(",", result.Values));
                }
            }
        }


        /// <summary>
        /// Sends all report files in one mail to the recipient in the "mail" entry, with the
        /// "comment" entry as the message. The template is chosen by the action type.
        /// </summary>
        private void SendMail(List<string> filePath)
        {
            string message = string.Empty;
            string to = string.Empty;

            if (GetActionInfo() != null)
            {
                if (GetActionInfo().ContainsKey("comment"))
                {
                    message = GetActionInfo()["comment"];
                }

                if (GetActionInfo().ContainsKey("mail"))
                {
                    to = GetActionInfo()["mail"];
                }
            }


            InformComponent component = InformFactory.GetInstance().GetComponent();
            MailManager manager = component.GetMailManager() as MailManager;
            IMailTemplate template = manager.GetMailTemplate(GetActionType());
            // Replaces the template's whole property set, so Message is the only property the mail
            // is built from.
            template.Properties = new Dictionary<string, string>() { { "Message", message } };

            IMail mail = template.CreateMail();
            IUserComponent userComponent = UserFactory.GetInstance().GetComponent();
            string sendToName;
            // "g.7" selects group 7 and "15" selects user 15. An empty or non-numeric value makes
            // int.Parse throw here, before any attachment is built.
            string[] sendTo = to.Split('.');
            if (sendTo[0] == "g")
            {
                mail.SetTo(userComponent.GetGroup(int.Parse(sendTo[1])));
                sendToName = userComponent.GetGroup(int.Parse(sendTo[1])).GetGroupName();
            }
            else
            {
                mail.SetTo(userComponent.GetUser(int.Parse(to)));
                sendToName = userComponent.GetUser(int.Parse(to)).GetUserName();
            }
           

            try
            {
                string zipFullPath;
                // Two or more files are zipped into one attachment, a single file is attached as
                // is, and no files means no attachment.
                if (filePath.Count > 1)
                {
                    //压缩文件
                    using (ZipFile zip = new ZipFile())
                    {
                        foreach (var s in filePath)
                        {
                            // An empty directory path places each file at the root of the archive.
                            zip.AddFile(s, string.Empty);
                        }

                        // The millisecond timestamp keeps names apart between runs. For example,
                        // 14:30:05.123 on a given day gives valroNia_yyyyMMdd143005123 followed by
                        // "0.zip".
                        string zipname = "valroNia_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + "0.zip";
                        // The zip is saved directly in the aggregate folder, which GetFilePath()
                        // does not create.
                        zipFullPath = Path.Combine(GetFilePath(), zipname);
                        zip.Save(zipFullPath);
                    }

                    List<string> zipPath = new List<string>();
                    zipPath.Add(zipFullPath);
                    mail.SetMailFile(zipPath);
                }
                else
                {
                    if (filePath.Count > 0)
                    {
                        mail.SetMailFile(filePath);
                    }
                }
            }
            catch (Exception)
            {
                // If building or saving the zip throws, the separate files are attached instead.
                if (filePath.Count > 0)
                {
                    mail.SetMailFile(filePath);
                }
            }

            // Only the first searchKey value is used. "P_12" selects printer 12 (the id after the
            // last "_") and gives "IP(ModelClass)". "G_3" gives group 3's name, and
            // "SQL_ALL_VALUE" gives "ALLPrinters".
            string searchKey = Condtions["searchKey"][0];
            IPrinterComponent printermanager = PrinterFactory.GetInstance().GetComponent();
            string deviceName = string.Empty;
            if (searchKey.Contains("P"))
            {
                var printer = printermanager.GetPrinter(int.Parse(searchKey.Substring(searchKey.LastIndexOf("_", StringComparison.Ordinal) + 1)));
                deviceName = printer.GetBasicProperty("IP") + "(" + printer.GetProperty("ModelClass") + ")";
            }
            // The checks are case-sensitive substring tests. A key holding both "P" and "G" ends
            // with the group name, because this block runs second.
            if (searchKey.Contains("G") || searchKey.Contains("SQL_ALL_VALUE"))
            {
                if (searchKey.Contains("G"))
                {
                    var printergroup = printermanager.GetPrinterGroup(int.Parse(searchKey.Substring(searchKey.LastIndexOf("_", StringComparison.Ordinal) + 1)));
                    deviceName = printergroup.GetGroupName();
                }

                else
                {
                    deviceName = "ALLPrinters";
                }
            }

            // As in the HTTP path, a Send result of 1 is logged as success and anything else as an
            // error.
            if (mail.Send() == 1)
            {
                ScheduleLog.Log(DateTime.Now, "AddSchedulerAction(" + GetActionInfoL()["reportType"].FirstOrDefault() + ")", ExecuteResult.Success, "To: " + sendToName + "," + deviceName);
            }
            else
            {
                ScheduleLog.Log(DateTime.Now, "AddSchedulerAction(" + GetActionInfoL()["reportType"].FirstOrDefault() + ")", ExecuteResult.Error, "To: " + sendToName + "," + deviceName + ":");
            }
        }

        /// <summary>
        /// Runs the status log report. With "table" in any letter case, the returned markup is
        /// written to a new HTML file; otherwise the returned string is treated as a file name in
        /// the aggregate folder.
        /// </summary>
        private string GetStatusLogReport(string xmlID, Dictionary<string, List<string>> condition, string viewFormat, string sessionId)
        {
            string result = string.Empty;
            var printerids = condition["printerId"];
            GetStatusLogReportAction report = new GetStatusLogReportAction(condition, sessionId);
            report.Run();
            if ("table".Equals(viewFormat.ToLowerInvariant()))
            {
                result = BuildHtmlFilePath(report.GetResult<string>());
            }
            else
            {
                var resultGetStatusLogReport = report.GetResult<string>();
                result = GetFilePath(resultGetStatusLogReport);
            }

            return result;
        }

        /// <summary>
        /// Same flow as GetStatusLogReport, but the management data report is built from the
        /// "printerId" list of the condition.
        /// </summary>
        private string GetMngDataReport(string xmlID, Dictionary<string, List<string>> condition, string viewFormat, string sessionId)
        {
            string result = string.Empty;
            var printerids = condition["printerId"];
            GetMngDataReportAction report = new GetMngDataReportAction(xmlID, printerids, viewFormat, sessionId);
            report.Run();
            if ("table".Equals(viewFormat.ToLowerInvariant()))
            {
                result = BuildHtmlFilePath(report.GetResult<string>());
            }
            else
            {
                var resultGetMngDataReport = report.GetResult<string>();
                result = GetFilePath(resultGetMngDataReport);
            }

            return result;
        }

        /// <summary>
        /// For a non-table format the chart file's path comes from GetFileFullPath, which also
        /// creates the aggregate folder.
        /// </summary>
        private string GetPrintPageCountReportChart(string xmlID, string viewFormat, Dictionary<string, List<string>> condition, string aggUnit, List<string> aggMethods)
        {
            string result = string.Empty;
            GetReportPageCountAction report = new GetReportPageCountAction(condition, sessionId);
            report.Run();

            if ("table".Equals(viewFormat.ToLowerInvariant()))
            {
                result = BuildHtmlFilePath(report.GetResult<string>());
            }
            else
            {
               result = GetFileFullPath(report.GetResult<string>());
            }

            return result;
        }

        /// <summary>
        /// Unlike GetFilePath(string), this creates the aggregate folder when it is missing and
        /// does not test the file name for empty.
        /// </summary>
        private string GetFileFullPath(string fileName)
        {
            SystemMonitorFactory systemMonitorFactory = SystemMonitorFactory.GetInstance();
            ISystemMonitorComponent systemMonitorComponent = systemMonitorFactory.GetSystemMonitorComponent();
            ISystemEditor editor = systemMonitorComponent.GetSystemEditor();
            string xmlDir = editor.GetValue(AGGREGATEXMLFOLDER).GetSystemConfigValue();

            string rootDir = SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath");

            string aggregateDir = Path.Combine(rootDir, xmlDir);
            //检查文件夹是否存在，不存在则创建
            if (!Directory.Exists(aggregateDir))
            {
                Directory.CreateDirectory(aggregateDir);
            }

            return Path.Combine(aggregateDir, fileName);
        }

        /// <summary>
        /// Wraps the table markup in a fixed XHTML page whose script stretches the first table to
        /// full width and alternates row colors. Returns the new file's path, or an empty string,
        /// writing nothing, when the table is null or empty.
        /// </summary>
        private string BuildHtmlFilePath(string table)
        {
            string fileFullName = string.Empty;

            if (!string.IsNullOrEmpty(table))
            {
                SystemMonitorFactory systemMonitorFactory = SystemMonitorFactory.GetInstance();
                ISystemMonitorComponent systemMonitorComponent = systemMonitorFactory.GetSystemMonitorComponent();
                ISystemEditor editor = systemMonitorComponent.GetSystemEditor();
                string xmlDir = editor.GetValue(AGGREGATEXMLFOLDER).GetSystemConfigValue();
           
                string rootDir = SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath");

                string aggregateDir = Path.Combine(rootDir, xmlDir);
                //检查文件夹是否存在，不存在则创建
                if (!Directory.Exists(aggregateDir))
                {
                    Directory.CreateDirectory(aggregateDir);
                }

                fileFullName = Path.Combine(aggregateDir, FILENAME + System.Guid.NewGuid().ToString() + FILETYPE);
                File.WriteAllText(fileFullName, @"<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'><html xmlns='http://www.w3.org/1999/xhtml'><head ><title></title><script type='text/javascript'>function initView() {var table = document.getElementsByTagName('table')[0];table.style.width = '100%';var trs = document.getElementsByTagName('tr');for (var i = 0; i < trs.length; i++) {if (i % 2 == 0) {trs[i].style.backgroundColor = 'RGB(255,255,255)';} else {trs[i].style.backgroundColor = 'RGB(225,240,255)';}}}        </script><style type='text/css'>.DataTable{margin: 0px;border-collapse: collapse;text-align: center;}.DataTable td{text-align: center;height: 20px;}.DataTable th{background-color: RGB(75,170,190); color: RGB(255,255,255);text-align: center;}.DataTable img{border: none;}</style></head><body style='text-align: center; margin: auto' onload='initView()'><div style='width: 600px; margin: 0 auto;'><div>" + table + @"</div></div></body></html>");
            }

            return fileFullName;
        }

        private string GetSuppliesUsageReport(List<string> printerList, DateTime dateTime, Dictionary<string, string> data, List<string> columnList, string viewFormat)
        {
           string result = string.Empty;
           ReportServiceAction report = new ReportServiceAction();
           return result;
        }

        /// <summary>
        /// Runs TransformAction and resolves its result the same way as the other report helpers:
        /// table markup becomes an HTML file, anything else is a file name in the aggregate folder.
        /// </summary>
        private string GetPrinterInfoReport(string xmlID, string viewFormat, Dictionary<string, List<string>> condition, string sessionID)
        {
            string result = string.Empty;
            TransformAction transformAction = new TransformAction(xmlID, condition, viewFormat, sessionID);
            transformAction.Run();
            result = "table".Equals(viewFormat.ToLowerInvariant()) ? BuildHtmlFilePath(transformAction.GetResult<string>()) : GetFilePath(transformAction.GetResult<string>());

            return result;
        }

        /// <summary>
        /// Example: root "D:\root", folder "agg" and file "r.csv" give "D:\root\agg\r.csv". If the
        /// config folder is rooted, Path.Combine discards the root. The folder is neither checked
        /// nor created.
        /// </summary>
        private string GetFilePath(string fileName)
        {
            string fileFullName = string.Empty;
            
            if (!string.IsNullOrEmpty(fileName))
            {
                SystemMonitorFactory systemMonitorFactory = SystemMonitorFactory.GetInstance();
                ISystemMonitorComponent systemMonitorComponent = systemMonitorFactory.GetSystemMonitorComponent();
                ISystemEditor editor = systemMonitorComponent.GetSystemEditor();
                string xmlDir = editor.GetValue(AGGREGATEXMLFOLDER).GetSystemConfigValue();
            
                string rootDir = SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath");
                string aggregateDir = Path.Combine(rootDir, xmlDir);
                fileFullName = Path.Combine(aggregateDir, fileName);
            }

            return fileFullName;
        }

        /// <summary>
        /// Returns the aggregate folder without creating it. If it doesn't exist, zip.Save in
        /// SendMail throws and the catch there attaches the files separately.
        /// </summary>
        private string GetFilePath()
        {
            SystemMonitorFactory systemMonitorFactory = SystemMonitorFactory.GetInstance();
            ISystemMonitorComponent systemMonitorComponent = systemMonitorFactory.GetSystemMonitorComponent();
            ISystemEditor editor = systemMonitorComponent.GetSystemEditor();
            string xmlDir = editor.GetValue(AGGREGATEXMLFOLDER).GetSystemConfigValue();

            string rootDir = SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath");

            string aggregateDir = Path.Combine(rootDir, xmlDir);
           
            return aggregateDir;
        }
        /// <summary>
        /// "SQL_ALL_VALUE" gives null and "P_5" gives [5]. Any other key, including "G_" keys and
        /// null, gives an empty list. A non-numeric id after "P_" makes int.Parse throw.
        /// </summary>
        private List<int> GetPrinterIdContion(string searchKey)
        {
            string searchKeyTmp = searchKey ?? string.Empty;
            if (searchKeyTmp == "SQL_ALL_VALUE")
            {
                return null;
            }

            List<int> printerIdContion = new List<int>();
            if (searchKeyTmp.StartsWith(PRINTERMARK))
            {
                int printerId = int.Parse(searchKeyTmp.Substring(PRINTERMARK.Length));
                printerIdContion.Add(printerId);
            }

            return printerIdContion;
        }

        /// <summary>
        /// "P_5" gives ["5"] without the prefix, while "G_3" keeps its prefix and gives ["G_3"].
        /// Any other key gives an empty list.
        /// </summary>
        private List<string> GetPrinterIdList(string searchKey)
        {
            string searchKeyTmp = searchKey ?? string.Empty;
            List<string> printerIdList = new List<string>();
            if (searchKeyTmp.StartsWith(PRINTERMARK))
            {
                printerIdList.Add(searchKeyTmp.Substring(PRINTERMARK.Length));
            }

            if (searchKeyTmp.StartsWith(GROUPMARK))
            {
                printerIdList.Add(searchKeyTmp);
            }

            return printerIdList;
        }

        /// <summary>
        /// Builds a fixed set of twelve supplies options. ValidDay, ThresholdPerent and
        /// ThresholdValue copy the input value; the rest become "on" or empty from a null test on
        /// GetDictionaryValueByKey.
        /// </summary>
        private Dictionary<string, string> SetData(Dictionary<string, string> dictionary)
        {
            Dictionary<string, string> data = new Dictionary<string, string>
            {
                { "Toner", GetDictionaryValueByKey(dictionary, "Toner") == null ? string.Empty : "on" },
                { "Drum", GetDictionaryValueByKey(dictionary, "Drum") == null ? string.Empty : "on" },
                { "Belt", GetDictionaryValueByKey(dictionary, "Belt") == null ? string.Empty : "on" },
                { "Fuser", GetDictionaryValueByKey(dictionary, "Fuser") == null ? string.Empty : "on" },
                { "OldToner", GetDictionaryValueByKey(dictionary, "OldToner") == null ? string.Empty : "on" },
                { "Remain", GetDictionaryValueByKey(dictionary, "Remain") == null ? string.Empty : "on" },
                { "StartDate", GetDictionaryValueByKey(dictionary, "StartDate") == null ? string.Empty : "on" },
                { "ValidDay", GetDictionaryValueByKey(dictionary, "ValidDay") ?? string.Empty },
                { "PredictionChangeDay", GetDictionaryValueByKey(dictionary, "PredictionChangeDay") == null ? string.Empty : "on" },
                { "PredictionRemainDay", GetDictionaryValueByKey(dictionary, "PredictionRemainDay") == null ? string.Empty : "on" },
                { "ThresholdPerent", GetDictionaryValueByKey(dictionary, "ThresholdPerent") ?? string.Empty },
                { "ThresholdValue", GetDictionaryValueByKey(dictionary, "ThresholdValue") ?? string.Empty }
            };

            return data;
        }
       
        /// <summary>
        /// Collects column names in a fixed order (Remain, Usage, PresentValue, MaxValue,
        /// StartDate, StartValue, PredictionChangeDay, PredictionRemainDay), each gated by a null
        /// test on GetDictionaryValueByKey.
        /// </summary>
        private List<string> GetListColumn(Dictionary<string, string> dictionary)
        {
            List<string> listColumn = new List<string>();
            if (GetDictionaryValueByKey(dictionary, "Remain") != null)
            {
                listColumn.Add("Remain");
            }

            if (GetDictionaryValueByKey(dictionary, "Usage") != null)
            {
                listColumn.Add("Usage");
            }

            if (GetDictionaryValueByKey(dictionary, "PresentValue") != null)
            {
                listColumn.Add("PresentValue");
            }

            if (GetDictionaryValueByKey(dictionary, "MaxValue") != null)
            {
                listColumn.Add("MaxValue");
            }

            if (GetDictionaryValueByKey(dictionary, "StartDate") != null)
            {
                listColumn.Add("StartDate");
            }

            if (GetDictionaryValueByKey(dictionary, "StartValue") != null)
            {
                listColumn.Add("StartValue");
            }

            if (GetDictionaryValueByKey(dictionary, "PredictionChangeDay") != null)
            {
                listColumn.Add("PredictionChangeDay");
            }

            if (GetDictionaryValueByKey(dictionary, "PredictionRemainDay") != null)
            {
                listColumn.Add("PredictionRemainDay");
            }

            return listColumn;
        }

        /// <summary>
        /// Builds a report condition from a searchKey and date range. "P_5" gives printer id "5",
        /// "G_3" expands to the ids of every printer in group 3, and any other key is kept as it
        /// came in.
        /// </summary>
        private Dictionary<string, List<string>> GetCondition(string searchKey, string pageCountType, string beginDate, string endDate, string catLogs)
        {
            string searchKeyTmp = searchKey ?? string.Empty;
            
            Dictionary<string, List<string>> condition = new Dictionary<string, List<string>>();
            List<string> printerId = new List<string>();
            if (searchKeyTmp.StartsWith(PRINTERMARK))
            {
                string printerIdTemp = searchKeyTmp.Substring(PRINTERMARK.Length);
                printerId.Add(printerIdTemp);
            }
            else if (searchKeyTmp.StartsWith(GROUPMARK))
            {
                int printerGroupId = int.Parse(searchKeyTmp.Substring(GROUPMARK.Length));
                IPrinterComponent printerComponent = PrinterFactory.GetInstance().GetComponent();
                IPrinterGroup printerGroup = printerComponent.GetPrinterGroup(printerGroupId);
                List<IPrinter> printers = printerGroup.GetPrinters();
                foreach (IPrinter printer in printers)
                {
                    printerId.Add(printer.GetPrinterID().ToString());
                }
            }
            else
            {
                printerId.Add(searchKey);
            }

            {
                List<string> pageCountTypes = new List<string>();
                // Case-insensitive comparisons map four known totals to their "&"-joined parts;
                // for example, "MaxPage" becomes "ColorPage&MonoPage&Extra1&Extra2". Any other
                // name leaves pageCountTypes empty.
                if ("MaxPage".Equals(pageCountType, StringComparison.CurrentCultureIgnoreCase))
                {
                    pageCountTypes.Add("ColorPage&MonoPage&Extra1&Extra2");
                }

                if ("A4LetterTotal".Equals(pageCountType, StringComparison.CurrentCultureIgnoreCase))
                {
                    pageCountTypes.Add("A4LetterColor&A4LetterMono&A4LetterExtra1&A4LetterExtra2");
                }

                if ("MFPScanTotalPages".Equals(pageCountType, StringComparison.CurrentCultureIgnoreCase))
                {
                    pageCountTypes.Add("MFPScanPages&MFPScanAdfPage");
                }

                if ("MFPFaxReceiveCount".Equals(pageCountType, StringComparison.CurrentCultureIgnoreCase))
                {
                    pageCountTypes.Add("MFPFaxReceiveCount&MFPFaxSendCount");
                }
                // These five keys are always present; "catLogs" is added only when non-empty,
                // split on '&', so "a&b" becomes ["a", "b"].
                condition.Add("pageCountTypes", pageCountTypes);
                condition.Add("printerId", printerId);
                condition.Add("name", new List<string> { pageCountType });
                condition.Add("beginDate", new List<string> { beginDate });
                condition.Add("endDate", new List<string> { endDate });
                if (!string.IsNullOrEmpty(catLogs))
                {
                    condition.Add("catLogs", catLogs.Split('&').ToList());
                }
                return condition;
            }
        }

        /// <summary>
        /// Returns the stored value, or an empty string when the key is absent; it never returns
        /// null for a missing key.
        /// </summary>
        private string GetDictionaryValueByKey(Dictionary<string, string> dictionary, string key)
        {
            string value = string.Empty;
            if (dictionary.ContainsKey(key))
            {
                value = dictionary[key];
            }

            return value;
        }
        #endregion
    }
}
