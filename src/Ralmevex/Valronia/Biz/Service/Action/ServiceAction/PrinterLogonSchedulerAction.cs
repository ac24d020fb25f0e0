/*
 * Runs a scheduled printer discovery and mails the result as an HTML attachment. The constructor
 * merges the caller's dictionary into the action info. DoExecute reads broadcast addresses,
 * excluded IPs, SNMP communities and interface flags from it and runs
 * DiscoveryListActionBaseSerNum. BuildHtmlFilePath writes the returned HTML table to a new file in
 * the aggregate folder. The file is attached, the mail goes to a user or to a "g."-prefixed group,
 * and the Send result is written to ScheduleLog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Ralmevex.Valronia.Biz.Models;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.Common.Log;
using System.Net.NetworkInformation;
using Ralmevex.Valronia.Biz.Inform;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using System.IO;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Aggregate;
using System.Runtime.Serialization;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;


namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    [DataContract]
    public class PrinterLogonSchedulerAction : SchedulerAction
    {
        /// <summary>
        /// System-monitor config key whose value is the aggregate folder, relative to the
        /// "Gaia.AbsPath" setting.
        /// </summary>
        private const string AGGREGATEXMLFOLDER = "Aggregate.FolderPath";
        private const string PRINTERMARK = "P_";
        /// <summary>
        /// With FILETYPE, file names look like AggregateHtml plus a new GUID plus ".html".
        /// </summary>
        private const string FILENAME = "AggregateHtml";
        private const string FILETYPE = ".html";
        /// <summary>
        /// Opening HTML up to two open divs. The inline script stretches the first table, gives the
        /// first row the subhead class and alternates white and light blue on the other rows.
        /// BuildHtmlFilePath appends the body and closes the divs, body and html.
        /// </summary>
        private const string HTML_BEGIN_PART = "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'><html xmlns='http://www.w3.org/1999/xhtml'><head >\r\n" +
            "                                                 <META http-equiv='Content-Type' content='text/html; charset=utf-8'><meta http-equiv='Content-Type' content='text/html; charset=UTF-8'>\r\n" +
            "                                                 <title></title><script type='text/javascript'>\r\n" +
            "                                                function initView() {var table = document.getElementsByTagName('table')[0];table.style.width = '100%';var trs = document.getElementsByTagName('tr');for (var i = 0; i < trs.length; i++) \r\n" +
            "                                                {if (i == 0) {trs[0].setAttribute('class','subhead');}else{if (i % 2 == 0) {trs[i].style.backgroundColor = 'RGB(255,255,255)';} else {trs[i].style.backgroundColor = 'RGB(225,240,255)';}}}}    \r\n" +
            "                                                </script><style type='text/css'>\r\n" +
            "                                                .DataTable{margin: 0px; width: 99%; border: 1px solid #999;border-collapse: collapse;text-align: left;}\r\n" +
            "                                                .DataTable td{text-align: left; padding-left: 10px; padding-right: 10px; border-left: 1px solid #999; border-right: 1px solid #999;}\r\n" +
            "                                                .DataTable th{text-align: center; height: 40px; vertical-align: middle; border: 1px solid #999; color: #666;background: url(/Resource/images/t-back.png); }\r\n" +
            "                                                .DataTable tbody tr.subhead{ background-color: RGB(236,236,236); }\r\n" +
            "                                                .DataTable IMG {BORDER-BOTTOM: medium none; BORDER-LEFT: medium none; BORDER-TOP: medium none; BORDER-RIGHT: medium none} </style>\r\n" +
            "                                                </head><body style='text-align: margin: auto' onload='initView()'>\r\n" +
            "                                                <div style='width: 1000px; margin: 0 auto;'><div><br/><br/>";
        private readonly string searchType;
        private readonly string sessionId;
        /// <summary>
        /// The merged dictionary must supply every key DoExecute and BuildHtmlFilePath read with an
        /// indexer.
        /// </summary>
        public PrinterLogonSchedulerAction(SchedulerObject obj, string searchType, Dictionary<string, string> dic,string sessionId)
            : base(obj, sessionId)
        {
            MargeDictionary(dic);
            this.searchType = searchType;
            this.sessionId = sessionId;
        }
        public override void DoExecute(SchedulerAction act)
        {
            string comment = string.Empty;
            string attachMail = string.Empty;
            List<string> broadCastIP = new List<string>();
            List<string> exceptionIpData = new List<string>();
            List<string> snmpCommunityData = new List<string>();
            // "comment" and "mail" are optional here; without them both stay empty.
            if (GetActionInfo() != null)
            {
                if (GetActionInfo().ContainsKey("comment"))
                {
                    comment = GetActionInfo()["comment"];
                }
                if (act.dic.ContainsKey("mail"))
                {
                    attachMail = GetActionInfo()["mail"];
                }
            }
            //生成Mail对象
            InformComponent informComponent = InformFactory.GetInstance().GetComponent();
            MailManager mailManager = (MailManager)informComponent.GetMailManager();
            // The template is chosen by this action's type; its Message property carries the
            // comment text.
            IMailTemplate iMail = mailManager.GetMailTemplate(GetActionType());
            iMail.Properties = new Dictionary<string, string> { {"Message", comment }};
            Mail mail = (Mail)iMail.CreateMail();
            IUserComponent user = UserFactory.GetInstance().GetComponent();
            string htmlFilePath = string.Empty;
            // The indexer throws if "BroadCastIP" is missing. The same holds for ExceptionIpData,
            // DefaultCommunity, SnmpCommunityData and Usb below, so these keys must exist even
            // when empty.
            if(!string.IsNullOrEmpty(GetActionInfo()["BroadCastIP"]))
            {
                var broadCastIPstr = GetActionInfo()["BroadCastIP"];
                foreach (var item in broadCastIPstr.Split(','))
                {
                    broadCastIP.Add(item);
                }
            }
            if (!string.IsNullOrEmpty(GetActionInfo()["ExceptionIpData"]))
            {
                var exceptionIpDatastr = GetActionInfo()["ExceptionIpData"];
                foreach (var item in exceptionIpDatastr.Split(','))
                {
                    exceptionIpData.Add(item);
                }
            }
            // A true DefaultCommunity puts "public" ahead of any configured communities.
            // bool.Parse throws on text other than true or false.
            if(!string.IsNullOrEmpty((GetActionInfo()["DefaultCommunity"])) && bool.Parse(GetActionInfo()["DefaultCommunity"]))
            {
                snmpCommunityData.Add("public");
            }
            if (!string.IsNullOrEmpty(GetActionInfo()["SnmpCommunityData"]))
            {
                var snmpCommunityDatastr = GetActionInfo()["SnmpCommunityData"];
                foreach (var item in snmpCommunityDatastr.Split(','))
                {
                    snmpCommunityData.Add(item);
                }
            }
            string interfaceType = string.Empty;
            // Usb true gives "true", otherwise "false". The next check turns it into "all" only
            // when Usb and NetWork are both true. Example: Usb=false, NetWork=true gives "false".
            if(!string.IsNullOrEmpty(GetActionInfo()["Usb"]) && bool.Parse(GetActionInfo()["Usb"]))
            {
                interfaceType = "true";
            }
            else
            {
                interfaceType = "false";
            }
            if (!string.IsNullOrEmpty(GetActionInfo()["Usb"]) && !string.IsNullOrEmpty(GetActionInfo()["NetWork"]) && bool.Parse(GetActionInfo()["Usb"]) && bool.Parse(GetActionInfo()["NetWork"]))
            {
                interfaceType = "all";
            }
            // Missing "user" or "language" entries become empty strings through
            // GetDictionaryValueByKey rather than throwing.
            Dictionary<string, List<string>> searchConditionDic = new Dictionary<string, List<string>>();
            
            searchConditionDic.Add("user", new List<string> { GetDictionaryValueByKey(dic, "user") });

            searchConditionDic.Add("lang", new List<string> { GetDictionaryValueByKey(dic, "language") });
            // Removes empty entries left by doubled or trailing commas before the lists reach
            // discovery.
            broadCastIP.RemoveAll(p => string.IsNullOrEmpty(p));
            exceptionIpData.RemoveAll(p => string.IsNullOrEmpty(p));
            snmpCommunityData.RemoveAll(p => string.IsNullOrEmpty(p));
            DiscoveryListActionBaseSerNum discoverySerNum = new DiscoveryListActionBaseSerNum(broadCastIP, exceptionIpData, snmpCommunityData,
                interfaceType, searchConditionDic, sessionId);
            // Run must finish before GetResult, which returns the discovery result as an HTML
            // table string.
            discoverySerNum.Run();
            string htmlTable = discoverySerNum.GetResult<string>();
            // An empty table gives an empty path, and then the mail is sent without an attachment.
            htmlFilePath = BuildHtmlFilePath(htmlTable);

            string receiver = string.Empty;
            List<string> attachFiles = new List<string>();
            if (!string.IsNullOrEmpty(htmlFilePath))
            {
                attachFiles.Add(htmlFilePath);
                mail.SetMailFile(attachFiles);
            }
            // "g.5" sends to user group 5. Any other value must be a numeric user id, or int.Parse
            // throws.
            if (attachMail.StartsWith("g."))
            {
                string id = attachMail.Replace("g.", "");
                mail.SetTo(user.GetGroup(int.Parse(id)));
                receiver = user.GetGroup(int.Parse(id)).GetGroupName();
            }
            else
            {
                mail.SetTo(user.GetUser(int.Parse(attachMail)));
                receiver = user.GetUser(int.Parse(attachMail)).GetUserName();
            }
            // Only a Send result of 1 is logged as success; every other value is logged as an
            // error.
            if (mail.Send() == 1)
            {
                ScheduleLog.Log(DateTime.Now, "PrinterLogonSchedulerAction"
                    , ExecuteResult.Success, "To: " + receiver);
            }
            else
            {
                ScheduleLog.Log(DateTime.Now, "PrinterLogonSchedulerAction"
                    , ExecuteResult.Error, "To: " + receiver + ":");
            }
        }
        /// <summary>
        /// Returns the full path of the written file, or an empty string when the table is empty.
        /// Reads dic["language"] with an indexer, so that key must exist.
        /// </summary>
        private string BuildHtmlFilePath(string table)
        {
            string filePath = string.Empty;
            string languageCode = dic["language"];
            LanguagePackage language = new LanguagePackage(languageCode);
            if (!string.IsNullOrEmpty(table))
            {
                //Get 检测机总目录
                SystemMonitorFactory SMfac = SystemMonitorFactory.GetInstance();
                ISystemMonitorComponent SMcom = SMfac.GetSystemMonitorComponent();
                ISystemEditor systemEditor = SMcom.GetSystemEditor();
                string path = systemEditor.GetValue(AGGREGATEXMLFOLDER).GetSystemConfigValue();
                // Path.Combine returns the configured path itself when it is already rooted;
                // otherwise it is resolved under the absolute base.
                string aggregateFilePath = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), path);
                //保存文件
                string htmlPath = aggregateFilePath;
                // A new GUID per run keeps each report in its own file instead of overwriting
                // earlier ones.
                filePath = Path.Combine(htmlPath, FILENAME + Guid.NewGuid().ToString() + FILETYPE);
                // Writes head, localized heading, separator, table, separator, then a footer with
                // a timestamp like "03/07/2024 09:15". The target folder must already exist.
                File.WriteAllText(filePath, HTML_BEGIN_PART

                        +

                        language.GetValue("000302") + "<br/>----------------------------------------------------------------------------------------------------------------------------------------------------------------------<br/><br/>" + table +

                        "<br/>----------------------------------------------------------------------------------------------------------------------------------------------------------------------<br/>" +

                        "smart PrintSuperVision" +
                        "," + DateTime.Now.ToString("MM/dd/yyyy HH:mm") + "</div></div></body></html>");
            }
            return filePath;
        }
        /// <summary>
        /// Returns an empty string instead of throwing when the key is absent.
        /// </summary>
        private string GetDictionaryValueByKey(Dictionary<string, string> dictionary, string key)
        {
            string value = string.Empty;
            if (dictionary.ContainsKey(key))
                value = dictionary[key];
            return value;
        }
        /// <summary>
        /// Returns the inherited scheduler object as is, without rebuilding it.
        /// </summary>
        public override SchedulerObject GetSchedulerObj()
        {
            return obj;
        }
    }
}
