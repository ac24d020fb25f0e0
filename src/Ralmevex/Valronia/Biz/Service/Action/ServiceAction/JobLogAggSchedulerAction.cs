/*
 * Scheduled action that runs a job-log aggregate with the schedule's conditions and resolves the
 * produced file, plus an optional chart, under the configured aggregate folder. The protocol value
 * in the action info routes delivery to SendHttp or SendMail, with mail as the default. Mail
 * delivery zips multiple files, sends to a single user or to every member of a group, and records
 * the outcome in the schedule log with the recipient and printer or group name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using Ionic.Zip;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Common.JobAccount;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Inform;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction {
    [DataContract]
    public class JobLogAggSchedulerAction : SchedulerAction
    {
        /// <summary>
        /// Kept here because the base constructor uses the session id without storing it; it is
        /// passed to the aggregate action.
        /// </summary>
        private readonly string _sessionId;
        private const string AGGREGATEXMLFOLDER = "Aggregate.FolderPath";

        #region Init

        /// <summary>
        /// Action初期化
        /// </summary>
        /// <param name="sessionId"></param>
        public JobLogAggSchedulerAction(SchedulerObject obj, Dictionary<string, List<string>> dic, string sessionId)
            : base(obj, sessionId)
        {
            this._sessionId = sessionId;
            // Becomes Condtions; it must contain "searchKey", because SendMail and the base
            // logging read it.
            SetActionInfoL(dic);
        }

        #endregion

        #region Method

        /// <summary>
        /// 自分に指定范囲の情報を送付
        /// </summary>
        public override void DoExecute(SchedulerAction act)
        {

            GetPrinterJobLogAggregateAction action = new GetPrinterJobLogAggregateAction(this.GetActionInfoL(), this._sessionId);

            // Closing-date schedule times are reset from this schedule's info before Run executes.
            action.ReSetClosingDateSceduleDateTime(this.GetActionInfo(), this.GetActionInfoL());

            action.Run();
            List<string> fileList = new List<string>();

            // The result must contain a "File" key; "Chart" is optional and is added only when it
            // is non-empty.
            Dictionary<string, string> result = action.GetResult<Dictionary<string, string>>();
            fileList.Add(this.GetFilePath(result["File"]));

            if (result.ContainsKey("Chart") && !string.IsNullOrEmpty(result["Chart"]))
            {
                fileList.Add(this.GetFilePath(result["Chart"]));
            }

            // "protocol" comes from the base constructor's dictionary; any value other than "http"
            // or "mail" also sends mail.
            switch (this.GetActionInfo()["protocol"])
            {
                case "http":
                    SendHttp(fileList);
                    break;

                case "mail":
                    SendMail(fileList);
                    break;

                default:
                    SendMail(fileList);
                    break;
            }
        }

        private void SendMail(List<string> files)
        {
            string comment = string.Empty;
            string mail = string.Empty;
            if (this.GetActionInfo() != null)
            {
                if (this.GetActionInfo().ContainsKey("comment"))
                {
                    comment = this.GetActionInfo()["comment"];
                }

                if (this.GetActionInfo().ContainsKey("mail"))
                {
                    mail = this.GetActionInfo()["mail"];
                }
            }
            InformComponent inform = InformFactory.GetInstance().GetComponent();
            MailManager mailMng = (MailManager)inform.GetMailManager();
            IMailTemplate templ = mailMng.GetMailTemplate(this.GetActionType());
            templ.Properties = new Dictionary<string, string>() { { "Message", comment } };
            Mail mailE = (Mail)templ.CreateMail();

            //set filelist
            try
            {
                // Two or more files are packed into one zip at the archive root, named with a
                // millisecond timestamp followed by "0.zip" and saved in the aggregate folder.
                if (files.Count > 1)
                {
                    string zipfilePath;
                    using (ZipFile zipfile = new ZipFile())
                    {
                        foreach (string file in files)
                        {
                            zipfile.AddFile(file, string.Empty);
                        }

                        string fileName = "valroNia_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + "0.zip";
                        zipfilePath = Path.Combine(this.GetFilePath(), fileName);
                        zipfile.Save(zipfilePath);
                    }

                    mailE.SetMailFile(new List<string> { zipfilePath });
                }
                else
                {
                    mailE.SetMailFile(files);
                }
            }
            catch (Exception e)
            {
                // If zipping throws, the files are attached one by one instead.
                mailE.SetMailFile(files);
            }

            //set mail To
            IUserComponent userComponent = UserFactory.GetInstance().GetComponent();
            string toType = string.Empty;
            // "g.5" targets every user of group 5. Any other value is parsed whole as a user id,
            // and int.Parse throws on non-numeric text.
            if (mail.StartsWith("g."))
            {
                mail = mail.Replace("g.", "");
                IUserGroup group = userComponent.GetGroup(int.Parse(mail));
                List<IUser> userL = group.GetUser();
                foreach (IUser user in userL)
                {
                    mailE.SetTo(user);
                }

                toType = userComponent.GetGroup(int.Parse(mail)).GetGroupName();
            }
            else
            {
                mailE.SetTo(userComponent.GetUser(int.Parse(mail)));
                toType = userComponent.GetUser(int.Parse(mail)).GetUserName();
            }

            mailE.Server = mailMng.GetMailServer();
            // Example: "P_7" names printer 7 by IP and model class, "G_3" names group 3, and
            // "SQL_ALL_VALUE" gives "ALLPrinters". A key containing both "P" and "G" ends with the
            // group name because that check runs later.
            string searchKey = this.Condtions["searchKey"][0];
            IPrinterComponent prinComp = PrinterFactory.GetInstance().GetComponent();
            string printerName = string.Empty;
            if (searchKey.Contains("P"))
            {
                IPrinter iPrinter = prinComp.GetPrinter(int.Parse(searchKey.Substring(searchKey.LastIndexOf("_", StringComparison.Ordinal) + 1)));
                printerName = iPrinter.GetBasicProperty("IP") + "(" + iPrinter.GetProperty("ModelClass") + ")";
            }

            if (searchKey.Contains("G") || searchKey.Contains("SQL_ALL_VALUE"))
            {
                if (searchKey.Contains("G"))
                {
                    IPrinterGroup printerGroup = prinComp.GetPrinterGroup(int.Parse(searchKey.Substring(searchKey.LastIndexOf("_", StringComparison.Ordinal) + 1)));
                    printerName = printerGroup.GetGroupName();
                }
                else
                {
                    printerName = "ALLPrinters";
                }
            }

            // Only a Send() return of 1 counts as success; anything else is logged as an error
            // with a trailing ":".
            if (mailE.Send() == 1)
            {
                ScheduleLog.Log(DateTime.Now, "JobLogAggSchedulerAction", ExecuteResult.Success, "To: " + toType + "," + printerName);
            }
            else
            {
                ScheduleLog.Log(DateTime.Now, "JobLogAggSchedulerAction", ExecuteResult.Error, "To: " + toType + "," + printerName + ":");
            }
        }

        private void SendHttp(List<string> filePath)
        {
            string comment = string.Empty;
            string mail = string.Empty;
            if (this.GetActionInfo() != null)
            {
                if (this.GetActionInfo().ContainsKey("comment"))
                {
                    comment = this.GetActionInfo()["comment"];
                }

                if (this.GetActionInfo().ContainsKey("mail"))
                {
                    mail = this.GetActionInfo()["mail"];
                }
            }
        }

        /// <summary>
        /// filepath is myDriverPath+"\fileName"
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private string GetFilePath(string fileName)
        {
            // Joins the Gaia.AbsPath setting, the aggregate folder value and the file name; an
            // empty file name returns an empty string. Path.Combine drops the leading parts if a
            // later part is rooted.
            string result = string.Empty;

            if (!string.IsNullOrEmpty(fileName))
            {
                SystemMonitorFactory systemMonitorFactory = SystemMonitorFactory.GetInstance();
                ISystemMonitorComponent systemMonitorComponent = systemMonitorFactory.GetSystemMonitorComponent();
                ISystemEditor systemEditor = systemMonitorComponent.GetSystemEditor();
                string driverFilePath = systemEditor.GetValue(AGGREGATEXMLFOLDER).GetSystemConfigValue();
                string absolutePath = SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath");
                string myDriverPath = Path.Combine(absolutePath, driverFilePath);

                result = Path.Combine(myDriverPath, fileName);
            }

            return result;
        }

        private string GetFilePath()
        {
            // Returns the aggregate folder itself, used as the destination for the zip.
            SystemMonitorFactory systemMonitorFactory = SystemMonitorFactory.GetInstance();
            ISystemMonitorComponent systemMonitorComponent = systemMonitorFactory.GetSystemMonitorComponent();
            ISystemEditor systemEditor = systemMonitorComponent.GetSystemEditor();
            string driverFilePath = systemEditor.GetValue(AGGREGATEXMLFOLDER).GetSystemConfigValue();
            string absolutePath = SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath");
            string myDriverPath = Path.Combine(absolutePath, driverFilePath);

            return myDriverPath;
        }

        public override SchedulerObject GetSchedulerObj()
        {
            return this.obj;
        }

        #endregion

    }
}
