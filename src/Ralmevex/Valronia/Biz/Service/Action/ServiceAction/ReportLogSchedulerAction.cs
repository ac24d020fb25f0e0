/*
 * Runs a scheduled report. It generates a login-log or schedule-log file through the matching log
 * action and resolves that file to a full path under the aggregate folder. It then mails the file,
 * through the template for this action's type, to a user or user group named in the action info.
 * The list-valued info given to the constructor carries reportID and is passed to the log action,
 * while the single-valued info supplies the mail comment and recipient. Each send is recorded in
 * the schedule log as success or error, together with the recipient's name.
 */
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Inform;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    /// <summary>
    /// Reads its info in two forms: list-valued entries set in the constructor, and single-valued
    /// entries read through GetActionInfo, which DoExecute allows to be null.
    /// </summary>
    [DataContract]
    public class ReportLogSchedulerAction : SchedulerAction
    {
        #region Fields (4)

        /// <summary>
        /// Key of the system-monitor config value that names the aggregate folder. GetFilePath
        /// joins this folder to the Gaia.AbsPath setting.
        /// </summary>
        private const string AGGREGATEXMLFOLDER = "Aggregate.FolderPath";

        private const string FILENAME = "AggregateHtml";

        private const string FILETYPE = ".html";

        /// <summary>
        /// Session id passed to each log action this class creates, in addition to the copy given
        /// to the base constructor.
        /// </summary>
        private readonly string _sessionId; 

        #endregion Fields

        #region Constructors (1)

        /// The obj.
        /// The dic.
        /// The session id.
        public ReportLogSchedulerAction(Models.SchedulerObject obj, Dictionary<string, List<string>> dic, string sessionId)
            : base(obj, sessionId)
        {
            this._sessionId = sessionId;
            // The list-valued dictionary needs a reportID entry, since DoExecute indexes it
            // without a key check.
            this.SetActionInfoL(dic);
        } 

        #endregion Constructors

        #region Methods (4)

        /// The act.
        public override void DoExecute(SchedulerAction act)
        {
            List<string> fileList = new List<string>();
            // Only the first value under reportID selects the report. Any value other than
            // LoginLog or SchedulerLog leaves fileList empty, and the mail below is still sent
            // without an attachment.
            if (this.GetActionInfoL()["reportID"].FirstOrDefault() == "LoginLog")
            {
                GetLoginLogAction action = new GetLoginLogAction(this.GetActionInfoL(), _sessionId);
                // Called before Run and given both info dictionaries, so the log action already
                // holds them when it runs.
                action.ReSetClosingDateSceduleDateTime(this.GetActionInfo(), this.GetActionInfoL());
                action.Run();
                // The log action's result dictionary names the generated file under File.
                // GetFilePath turns that bare name into a full path, or into an empty string when
                // the name is empty.
                fileList.Add(GetFilePath((action.GetResult<Dictionary<string, string>>())["File"]));
            }
            else if (this.GetActionInfoL()["reportID"].FirstOrDefault() == "SchedulerLog")
            {
                GetScheduleLogAction action = new GetScheduleLogAction(this.GetActionInfoL(), _sessionId);
                action.ReSetClosingDateSceduleDateTime(this.GetActionInfo(), this.GetActionInfoL());
                action.Run();
                fileList.Add(GetFilePath((action.GetResult<Dictionary<string, string>>())["File"]));
            }

            string comment = string.Empty;
            string address = string.Empty;
            // Missing info or missing keys leave comment and address empty. The mail then has an
            // empty Message and, with no address, no recipient.
            if (this.GetActionInfo() != null)
            {
                if (this.GetActionInfo().ContainsKey("comment"))
                {
                    comment = this.GetActionInfo()["comment"];
                }

                if (this.GetActionInfo().ContainsKey("mail"))
                {
                    address = this.GetActionInfo()["mail"];
                }
            }

            InformComponent inform = InformFactory.GetInstance().GetComponent() as InformComponent;
            MailManager manager = inform.GetMailManager() as MailManager;
            // The template is looked up by this action's type, and its Message property carries
            // the comment into the created mail.
            IMailTemplate template = manager.GetMailTemplate(GetActionType());
            template.Properties = new Dictionary<string, string> { { "Message", comment } };
            Mail mail = template.CreateMail() as Mail;
            mail.SetMailFile(fileList);

            IUserComponent userComponent = UserFactory.GetInstance().GetComponent();
            string toName = string.Empty;
            // An address of the form g.<number>, with the prefix in any case, names a user group.
            // For "G.12", the lowered text "g.12" loses its prefix, leaving "12", so group 12
            // becomes the recipient and its name goes into the log. A non-numeric remainder sets
            // no recipient.
            if (!string.IsNullOrEmpty(address) && address.ToLowerInvariant().StartsWith("g."))
            {
                string groupId = address.ToLowerInvariant().Replace("g.", "");
                int groupIdNum = -1;
                if (int.TryParse(groupId, out groupIdNum))
                {
                    IUserGroup group = userComponent.GetGroup(groupIdNum);
                    mail.SetTo(group);
                    toName = group.GetGroupName();
                }
            }
            int userId = -1;
            // A plain integer address names a user instead. For "g.12" this parse fails, so the
            // two forms never both apply. Any other address sets no recipient here and leaves
            // toName empty.
            if (int.TryParse(address, out userId))
            {
                mail.SetTo(userComponent.GetUser(userId));
                toName = userComponent.GetUser(userId).GetUserName();
            }

            // The server settings are read from the mail manager at send time, so the currently
            // stored MailServer is used.
            mail.Server = manager.GetMailServer();

            // A Send result of 1 counts as success, and every other value is logged as an error.
            // Both entries carry the reportID and the recipient name.
            if (mail.Send() == 1)
            {
                ScheduleLog.Log(DateTime.Now, "ReportLogSchedulerAction(" + this.GetActionInfoL()["reportID"].FirstOrDefault() + ")", ExecuteResult.Success, "To:" + toName);
            }
            else
            {
                ScheduleLog.Log(DateTime.Now, "ReportLogSchedulerAction(" + this.GetActionInfoL()["reportID"].FirstOrDefault() + ")", ExecuteResult.Error, "To:" + toName + ":");
            }
        }

        private string GetResultTable(Dictionary<string, string> dictionary)
        {
            string fileName = string.Empty;
            string logType = this.GetDictionaryValueByKey(dictionary, "LogType");
            string format = this.GetDictionaryValueByKey(dictionary, "Format");

            if (!string.IsNullOrEmpty(logType))
            {
                Action actH = null;
                Dictionary<string, string> dicH = new Dictionary<string, string>();

                List<string> schedulerRange = DateRange(
                    this.GetDictionaryValueByKey(dictionary, "BeginDate"),
                    this.GetDictionaryValueByKey(dictionary, "EndDate"),
                    this.GetDictionaryValueByKey(dictionary, "DataRangeSetting"),
                    this.GetDictionaryValueByKey(dictionary, "DataRangeLenth"),
                    this.GetDictionaryValueByKey(dictionary, "DataRangeUnit"));
                string startDate = schedulerRange[0];
                string endDate = schedulerRange[1];

                dicH.Add("startTime", startDate);
                dicH.Add("endTime", endDate);
                dicH.Add("printer", this.GetDictionaryValueByKey(dictionary, "AlertPrinter"));
                dicH.Add("eventType", this.GetDictionaryValueByKey(dictionary, "AlertEventType"));
                dicH.Add("comment", this.GetDictionaryValueByKey(dictionary, "AlertComment"));
                dicH.Add("scheduleType", this.GetDictionaryValueByKey(dictionary, "ScheduleType"));
                dicH.Add("user", this.GetDictionaryValueByKey(dictionary, "user"));
                dicH.Add("lang", this.GetDictionaryValueByKey(dictionary, "language"));

                switch (logType)
                {
                    case "LoginLog":
                        if ("excel".Equals(format, StringComparison.CurrentCultureIgnoreCase))
                        {
                            actH = new TransformAction("LoginLogExcel", dicH, _sessionId);
                        }
                        else
                        {
                            actH = new ExecuteAggregateAction("LoginLog", dicH, format, _sessionId);
                        }
                        break;
                    case "AlertLog":
                        actH = new GetAlertLogAction(dicH, _sessionId);
                        break;
                    case "SchedulerLog":
                        Dictionary<string, List<string>> dic = new Dictionary<string, List<string>>();
                        dic.Add("startTime", new List<string>() { startDate });
                        dic.Add("endTime", new List<string>() { endDate });
                        if (!string.IsNullOrEmpty(this.GetDictionaryValueByKey(dictionary, "ScheduleType")))
                        {
                            List<string> list = this.GetDictionaryValueByKey(dictionary, "ScheduleType").Split(new char[] { ',' }).ToList<string>();
                            List<string> scheduleType = list.FindAll(t => { return t != string.Empty; });
                            dic.Add("scheduleType", scheduleType);
                        }
                        actH = new GetScheduleLogAction(dic, _sessionId);
                        break;
                }

                if (actH != null)
                {
                    try
                    {
                        actH.Run();
                        fileName = actH.GetResult<string>();
                        if ("Table".Equals(format, StringComparison.CurrentCultureIgnoreCase))
                        {
                            return this.BuildHtmlFilePath(fileName);
                        }
                    }
                    catch 
                    {
                        return string.Empty;
                    }
                }
            }

            return GetFilePath(fileName);
        }

        /// <summary>
        /// Builds the full path as Gaia.AbsPath, then the configured aggregate folder, then the
        /// file name. For example, "C:\app", "Aggregate" and "a.html" give
        /// "C:\app\Aggregate\a.html". A null or empty name returns an empty string without reading
        /// either setting. If the configured folder is itself rooted, Path.Combine drops the
        /// Gaia.AbsPath part.
        /// </summary>
        private string GetFilePath(string fileName)
        {
            string filePath = string.Empty;
            if (!string.IsNullOrEmpty(fileName))
            {
                SystemMonitorFactory factory = SystemMonitorFactory.GetInstance();
                ISystemMonitorComponent component = factory.GetSystemMonitorComponent();
                ISystemEditor editor = component.GetSystemEditor();
                string path = editor.GetValue(AGGREGATEXMLFOLDER).GetSystemConfigValue();

                string tempPath = Path.Combine(
                        SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"),
                        path);
                filePath = Path.Combine(tempPath, fileName);
            }

            return filePath;
        }

        private string BuildHtmlFilePath(string table)
        {
            string path = string.Empty;

            if (!string.IsNullOrEmpty(table))
            {
                SystemMonitorFactory factory = SystemMonitorFactory.GetInstance();
                ISystemMonitorComponent component = factory.GetSystemMonitorComponent();
                ISystemEditor editor = component.GetSystemEditor();
                string configPath = editor.GetValue(AGGREGATEXMLFOLDER).GetSystemConfigValue();

                string directoryPath = Path.Combine(
                        SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"),
                        configPath);

                if (!File.Exists(directoryPath))
                {
                    Directory.CreateDirectory(directoryPath);
                }

                path = Path.Combine(directoryPath, FILENAME + Guid.NewGuid().ToString() + FILETYPE);

                File.WriteAllText(path,
@"<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'><html xmlns='http://www.w3.org/1999/xhtml'><head ><title></title><script type='text/javascript'>function initView() {var table = document.getElementsByTagName('table')[0];table.style.width = '100%';var trs = document.getElementsByTagName('tr');for (var i = 0; i < trs.length; i++) {if (i % 2 == 0) {trs[i].style.backgroundColor = 'RGB(255,255,255)';} else {trs[i].style.backgroundColor = 'RGB(225,240,255)';}}}        </script><style type='text/css'>.DataTable{margin: 0px;border-collapse: collapse;text-align: center;}.DataTable td{text-align: center;height: 20px;}.DataTable th{background-color: RGB(75,170,190); color: RGB(255,255,255);text-align: center;}.DataTable img{border: none;}</style></head><body style='text-align: center; margin: auto' onload='initView()'><div style='width: 600px; margin: 0 auto;'><div>" + table + "</div></div></body></html>");
            }

            return path;
        }

        /// Returns the scheduler info object
        public override Models.SchedulerObject GetSchedulerObj()
        {
            return this.obj;
        }
        #endregion Methods
    }
}
