/*
 * Loads and shapes printer data for the printer-management screens, either as JSON for the edit
 * page or as views. PrinterInfoSelcet merges data from several sources into one
 * EditPrinterInfoModel: the stored property dictionary, an INI file, printer settings, the
 * access-control model and the job-log and restriction schedulers. It then flattens schedules,
 * permissions and LDAP rules into the delimited strings and HTML table markup that the page
 * expects. PrinterManagerSet fills a smaller set of the same properties for a separate view. The
 * remaining actions save per-user column customization and pass billing formula requests on to the
 * option and job-account services.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Gui.Models;
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Gui.Services.Printer;
using Ralmevex.Valronia.Gui.Services.Printer.Interface;

namespace Ralmevex.Valronia.Gui.Controllers
{
    /// <summary>
    /// 打印机管理控制器
    /// </summary>
    public partial class PrinterController : AbstractController
    {
        #region " 方法
        /// <summary>
        /// 打印机选择信息
        /// </summary>
        /// <param name="model">打印机属性</param>
         /// <param name="test">测试</param>
        /// <returns>Json数据</returns>
        [HttpPost]
        public JsonResult PrinterInfoSelcet(EditPrinterInfoModel model, string test)
        {
            // The using block disposes the service instance taken from EditPrinterInfoService when
            // the action ends, including when an exception is thrown.
            using (IEditPrinterInfoService editPrinterInfoService = EditPrinterInfoService)
            {
                Dictionary<string, string> printerPropertyDic;
                // The printer choice list is filled first, so the JSON response always carries it,
                // whichever printer is selected.
                model.SelectPrinter = EditPrinterInfoService.GetSelectPrinter();

                // Properties are looked up by the posted SelectPrinterID. A key missing from the
                // dictionary leaves whatever value model binding already put on that model
                // property, because each block below copies only keys that are present.
                printerPropertyDic = EditPrinterInfoService.GetPrinterProperty(model.SelectPrinterID);
                if (printerPropertyDic.ContainsKey("PrinterID"))
                {
                    model.PrinterID = printerPropertyDic["PrinterID"];
                }

                if (printerPropertyDic.ContainsKey("IP"))
                {
                    model.PrinterIP = printerPropertyDic["IP"];
                }

                if (printerPropertyDic.ContainsKey("Contact"))
                {
                    model.Contact = printerPropertyDic["Contact"];
                }

                if (printerPropertyDic.ContainsKey("Location"))
                {
                    model.Location = printerPropertyDic["Location"];
                }

                if (printerPropertyDic.ContainsKey("PrinterStatus"))
                {
                    model.PrinterStatus = printerPropertyDic["PrinterStatus"];
                }

                if (printerPropertyDic.ContainsKey("Group"))
                {
                    model.Group = printerPropertyDic["Group"];
                }

                if (printerPropertyDic.ContainsKey("SNMPCommunity"))
                {
                    model.SNMPCommunity = printerPropertyDic["SNMPCommunity"];
                }

                if (printerPropertyDic.ContainsKey("Mac"))
                {
                    model.PrinterMac = printerPropertyDic["Mac"];
                }

                if (printerPropertyDic.ContainsKey("ModelClass"))
                {
                    model.ModelClass = printerPropertyDic["ModelClass"];
                }

                if (printerPropertyDic.ContainsKey("PrinterName"))
                {
                    model.PrinterName = printerPropertyDic["PrinterName"];
                }

                if (printerPropertyDic.ContainsKey("WebPassword"))
                {
                    model.WebPassword = printerPropertyDic["WebPassword"];
                }

                if (printerPropertyDic.ContainsKey("SnmpVersion"))
                {
                    model.SnmpVersion = printerPropertyDic["SnmpVersion"];
                }

                if (printerPropertyDic.ContainsKey("SnmpV3Mode"))
                {
                    model.SnmpV3Mode = printerPropertyDic["SnmpV3Mode"];
                }

                if (printerPropertyDic.ContainsKey("Usage"))
                {
                    model.Usage = printerPropertyDic["Usage"];
                }

                if (printerPropertyDic.ContainsKey("V1Community"))
                {
                    model.V1Community = printerPropertyDic["V1Community"];
                }

                if (printerPropertyDic.ContainsKey("V3Authentication"))
                {
                    model.V3Authentication = printerPropertyDic["V3Authentication"];
                }

                if (printerPropertyDic.ContainsKey("V3Community"))
                {
                    model.V3Community = printerPropertyDic["V3Community"];
                }

                if (printerPropertyDic.ContainsKey("V3Privacy"))
                {
                    model.V3Privacy = printerPropertyDic["V3Privacy"];
                }

                if (printerPropertyDic.ContainsKey("V3UserName"))
                {
                    model.V3UserName = printerPropertyDic["V3UserName"];
                }

                if (printerPropertyDic.ContainsKey("Maker"))
                {
                    model.Maker = printerPropertyDic["Maker"];
                }

                if (printerPropertyDic.ContainsKey("NICVersion"))
                {
                    model.NICVersion = printerPropertyDic["NICVersion"];
                }

                if (printerPropertyDic.ContainsKey("CuVersion"))
                {
                    model.CuVersion = printerPropertyDic["CuVersion"];
                }

                if (printerPropertyDic.ContainsKey("PuVersion"))
                {
                    model.PuVersion = printerPropertyDic["PuVersion"];
                }

                if (printerPropertyDic.ContainsKey("ScannerVersion"))
                {
                    model.ScannerVersion = printerPropertyDic["ScannerVersion"];
                }
                
                if (printerPropertyDic.ContainsKey("Contacter"))
                {
                    model.Contacter = printerPropertyDic["Contacter"];
                }

                if (printerPropertyDic.ContainsKey("SerialNumber"))
                {
                    model.SerialNumber = printerPropertyDic["SerialNumber"];
                }

                if (printerPropertyDic.ContainsKey("AssetNumber"))
                {
                    model.AssetNumber = printerPropertyDic["AssetNumber"];
                }

                if (printerPropertyDic.ContainsKey("ReadSNMPCommunity"))
                {
                    model.ReadSNMPCommunity = printerPropertyDic["ReadSNMPCommunity"];
                }

                if (printerPropertyDic.ContainsKey("WriteSNMPCommunity"))
                {
                    model.WriteSNMPCommunity = printerPropertyDic["WriteSNMPCommunity"];
                }

                if (printerPropertyDic.ContainsKey("Trap"))
                {
                    // Trap is stored upper-cased, so a stored "on" reaches the page as "ON".
                    model.Trap = printerPropertyDic["Trap"].ToUpper();
                }

                if (printerPropertyDic.ContainsKey("IsCapm"))
                {
                    // Boolean.TryParse accepts only "true" or "false", in any letter case. Any
                    // other text, such as "1", leaves tempData false rather than throwing.
                    bool tempData = false;
                    Boolean.TryParse(printerPropertyDic["IsCapm"], out tempData);
                    model.IsCapm = tempData;
                }

                if (printerPropertyDic.ContainsKey("IsPanel"))
                {
                    bool tempData = false;
                    Boolean.TryParse(printerPropertyDic["IsPanel"], out tempData);
                    model.IsPanel = tempData;
                }

                if (printerPropertyDic.ContainsKey("IsLogFull"))
                {
                    bool tempData = false;
                    Boolean.TryParse(printerPropertyDic["IsLogFull"], out tempData);
                    model.IsLogFull = tempData;
                }

                if (printerPropertyDic.ContainsKey("IsUserAuth"))
                {
                    bool tempData = false;
                    Boolean.TryParse(printerPropertyDic["IsUserAuth"], out tempData);
                    model.IsUserAuth = tempData;
                }

                if (printerPropertyDic.ContainsKey("IsPrinterControl"))
                {
                    bool tempData = false;
                    Boolean.TryParse(printerPropertyDic["IsPrinterControl"], out tempData);
                    model.IsPrinterControl = tempData;
                }

                if (printerPropertyDic.ContainsKey("IsPrinterPolicy"))
                {
                    bool tempData = false;
                    Boolean.TryParse(printerPropertyDic["IsPrinterPolicy"], out tempData);
                    model.IsPrinterPolicy = tempData;
                }

                // IsPrinterPolicy is false when the key was absent and nothing was posted, or when
                // the stored text did not parse. In that case the read and write communities
                // copied from the dictionary above are replaced by the INI values, and the trap
                // port comes from the same file.
                if (!model.IsPrinterPolicy)
                {
                    string realPath = SystemSetting.GetSystemSetting("Gaia.AbsPath") as string;
                    string iniFile = Path.Combine(realPath, @"xml\ComApi\opja0004.ini");
                    var readSnmpCommunity = new StringBuilder(500);
                    // GetPrivateProfileString copies at most the stated 500 characters into the
                    // buffer, which is sized to match. The empty default applies when the snmp
                    // section or key is not in the file.
                    GetPrivateProfileString("snmp", "readcommunity", "", readSnmpCommunity, 500, iniFile);
                    model.ReadSNMPCommunity = readSnmpCommunity.ToString();

                    var writeSnmpCommunity = new StringBuilder(500);
                    GetPrivateProfileString("snmp", "writecommunity", "", writeSnmpCommunity, 500, iniFile);
                    model.WriteSNMPCommunity = writeSnmpCommunity.ToString();

                    var snmpTrapPort = new StringBuilder(500);
                    GetPrivateProfileString("snmp", "trapport", "", snmpTrapPort, 500, iniFile);
                    model.SNMPTrapPort = snmpTrapPort.ToString();
                }

                if (printerPropertyDic.ContainsKey("OpenAPIMode"))
                {
                    model.OpenAPIMode = printerPropertyDic["OpenAPIMode"];
                }

                // int.Parse throws a FormatException if SelectPrinterID is not an integer. The
                // same parse is repeated for every later per-printer lookup.
                model.JobaccountMode = EditPrinterInfoService.GetPrinterSetting(int.Parse(model.SelectPrinterID), "jobaccountmode");
                model.SelectCostName = EditPrinterInfoService.GetPrinterSetting(int.Parse(model.SelectPrinterID), "costname");
                model.SelectFormula = JobAccountEdit.GetSelectFormula();
                // When no cost name is stored for the printer, the first entry of the formula list
                // supplies the preselected cost name.
                if (string.IsNullOrEmpty(model.SelectCostName) && model.SelectFormula != null)
                {
                    model.SelectCostName = model.SelectFormula.FirstOrDefault().Value;
                }

                // UserAlert is passed in with its posted value. It is replaced by the
                // access-control model's own value further down.
                model.PrinterAccessControlModel = PrinterAccessController.GetPrinterAccess(int.Parse(model.SelectPrinterID), model.UserAlert);
                // The device password is decrypted here, before it is copied onto the model below,
                // so the page receives the decrypted form.
                model.PrinterAccessControlModel.DevicePassword = AbstractController.DecryptedPasswordData(model.PrinterAccessControlModel.DevicePassword);
                
                //获得页面中通过js控制列表的原始数据
                model.NamePinsSettings = ParseToJsonText(model.PrinterAccessControlModel.NamePins);

                // The access-control fields are copied to top-level model properties so the page
                // can bind them directly. JobaccountMode, set from the printer setting earlier, is
                // overwritten here by the access-control value.
                model.ServerID = model.PrinterAccessControlModel.ServerID;
                model.AccessControlMode = model.PrinterAccessControlModel.AccessControlMode;
                model.PrintControl = model.PrinterAccessControlModel.PrintControl;
                model.PrintPolicy = model.PrinterAccessControlModel.PrintPolicy;
                model.PanelAccessControl = model.PrinterAccessControlModel.PanelAccessControl;
                model.PanelAuthMethod = model.PrinterAccessControlModel.PanelAuthMethod;
                model.JobaccountMode = model.PrinterAccessControlModel.JobaccountMode;
                model.UserAlert = model.PrinterAccessControlModel.UserAlert;
                model.DevicePassword = model.PrinterAccessControlModel.DevicePassword;
                model.VelrotroUser = model.PrinterAccessControlModel.VelrotroUser;
                model.UserConfirmMsgFlag = model.PrinterAccessControlModel.UserConfirmMsgFlag;
                model.LogFullModeFlag = model.PrinterAccessControlModel.LogFullModeFlag;
                model.Logfullmode = model.PrinterAccessControlModel.Logfullmode;
                model.HavePrinterAccess = model.PrinterAccessControlModel.HavePrinterAccess;
                // IsJava is true for any Transmitcardtable value except exactly "DISABLE", in that
                // letter case, so a null value also yields true.
                model.IsJava = (model.PrinterAccessControlModel.Transmitcardtable != "DISABLE");

                // 记录不完整间隔时间，默认从1小时0分钟开始
                // 读取
                Dictionary<string, int> relativeSchedulerInfo = new Dictionary<string, int>();
                // 票据作业记录重打相对方式读取
                relativeSchedulerInfo = PrinterAccessController.GetLogReasonableInterval(int.Parse(model.SelectPrinterID));

                // 禁止打印相对方式读取
                Dictionary<string, int> restrictionRelativeSchedulerInfo = new Dictionary<string, int>();
                // The restriction interval is read the same way as the job-log interval, keyed by
                // the parsed printer ID. A null result sends each into its own default branch
                // below.
                restrictionRelativeSchedulerInfo = PrinterAccessController.GetRestrictionReasonableInterval("GetRestrictionRelative", int.Parse(model.SelectPrinterID));

                // 票据作业记录重打
                if (relativeSchedulerInfo != null)
                {
                    // Hour and minute are stored as strings. A key that is missing keeps whatever
                    // ExecuteHour or ExecuteMinite already held.
                    if (relativeSchedulerInfo.ContainsKey("hour"))
                    {
                        model.ExecuteHour = relativeSchedulerInfo["hour"].ToString();
                    }

                    if (relativeSchedulerInfo.ContainsKey("minute"))
                    {
                        model.ExecuteMinite = relativeSchedulerInfo["minute"].ToString();
                    }
                    // 超过24小时的数据恢复为24小时0分钟，防止异常数据
                    if (int.Parse(model.ExecuteHour) >= 24 && int.Parse(model.ExecuteMinite) >= 1)
                    {
                        // Reached only when the hour is at least 24 and the minute at least 1. For
                        // example, 24:30 becomes 24:0, while 24:00 is kept unchanged because its
                        // minute is 0.
                        model.ExecuteHour = "24";
                        model.ExecuteMinite = "0";
                    }
                }
                else
                { 
                    // 默认打印
                    model.ExecuteHour = "1";
                    // With no stored interval, the job-log schedule defaults to 1 hour 0 minutes.
                    model.ExecuteMinite = "0";
                }

                if (restrictionRelativeSchedulerInfo != null)
                {
                    //禁止打印
                    if (restrictionRelativeSchedulerInfo.ContainsKey("hour"))
                    {
                        model.ExecuteHour2 = restrictionRelativeSchedulerInfo["hour"].ToString();
                    }

                    if (restrictionRelativeSchedulerInfo.ContainsKey("minute"))
                    {
                        model.ExecuteMinite2 = restrictionRelativeSchedulerInfo["minute"].ToString();
                    }

                    // Unlike the job-log branch, a missing hour or minute here falls back to 1:0
                    // instead of reaching the int.Parse check. Only one of the two branches runs.
                    if (model.ExecuteHour2 == null || model.ExecuteMinite2 == null)
                    {
                        // 默认打印
                        model.ExecuteHour2 = "1";
                        model.ExecuteMinite2 = "0";
                    }
                        // 超过24小时的数据恢复为24小时0分钟，防止异常数据
                    else if (int.Parse(model.ExecuteHour2) >= 24 && int.Parse(model.ExecuteMinite2) >= 1)
                    {
                        // The same 24-hour cap as the job-log interval: 30:15 becomes 24:0.
                        model.ExecuteHour2 = "24";
                        model.ExecuteMinite2 = "0";
                    }
                  
                }
                else
                {
                    // With no stored restriction interval, the default is also 1 hour 0 minutes.
                    model.ExecuteHour2 = "1";
                    model.ExecuteMinite2 = "0";
                }
                
                // 以下是计划和禁止票据作业记录重打的显示数据处理显示处理
                // 票据作业记录重打
                // 初始化
                model.RelativeTimeListRequest = "";
                // All scheduler display fields are reset before the scheduler lists are read. A
                // printer with no schedules therefore sends empty strings and "false" rather than
                // posted leftovers.
                model.RelativeSchedulerIsExist = "false";
                model.TimerBase = "";
                model.TimeListRequest = "";
                // 禁止打印 
                model.RelativeTimeListRequest2 = "";
                model.RelativeSchedulerIsExist2 = "false";
                model.TimerBase2 = "";
                model.TimeListRequest2 = "";
                // 取得票据作业记录重打相对计划服务器扫描间隔
                List<string> relativeTime = PrinterAccessController.GetJobLogScheduler("GetJobLogRelative",
                                                                                        model.PrinterID);
                // 取得禁止打印相对计划服务器扫描间隔
                List<string> restrictionRelativeTime = PrinterAccessController.GetRestrictionScheduler(
                    "GetRestrictionRelative", model.PrinterID);
                // 票据作业记录重打
                if (relativeTime.Any())
                {
                    // The relative scheduler list holds an enabled flag in its first element and
                    // the "hour:minute" interval in its last. A flag of "true", in any case, marks
                    // relative timing as active.
                    if (relativeTime[0].ToLower() == "true")
                    {
                        model.TimerBase = "Relative";
                    }
                    // 票据作业记录重打相对计划
                    model.RelativeTimeListRequest = relativeTime[relativeTime.Count - 1];
                    // The interval overrides the hour and minute derived from the interval
                    // dictionary. For "2:30", the split gives hour "2" and minute "30".
                    model.ExecuteHour = model.RelativeTimeListRequest.Split(new[] {':'}).ToList()[0];
                    model.ExecuteMinite = model.RelativeTimeListRequest.Split(new[] {':'}).ToList()[1];
                    model.RelativeSchedulerIsExist = "true";
                 }
                // 禁止打印
                if (restrictionRelativeTime.Any())
                {
                    // Same list layout for the restriction schedule: flag first, "hour:minute"
                    // last, and the split values replace ExecuteHour2 and ExecuteMinite2.
                    if (restrictionRelativeTime[0].ToLower() == "true")
                    {
                        model.TimerBase2 = "Relative";
                    }
                    // 禁止打印相对计划
                    model.RelativeTimeListRequest2 = restrictionRelativeTime[restrictionRelativeTime.Count - 1];
                    model.ExecuteHour2 = model.RelativeTimeListRequest2.Split(new[] {':'}).ToList()[0];
                    model.ExecuteMinite2 = model.RelativeTimeListRequest2.Split(new[] {':'}).ToList()[1];
                    model.RelativeSchedulerIsExist2 = "true";
                }
                // 票据作业记录重打绝对计划
                model.TimeList = PrinterAccessController.GetJobLogScheduler("GetJobLog", model.PrinterID);
                // The absolute job-log list also starts with an enabled flag, followed by the
                // scheduled times.
                if(model.TimeList != null)
                {
                    if (model.TimeList.Any())
                    {
                        if (model.TimeList[0].ToLower() == "true")
                        {
                            // This runs after the relative check, so when both lists carry a
                            // "true" flag, TimerBase ends as "Absolute".
                            model.TimerBase = "Absolute";
                        }
                        // Remove deletes the first element equal to the flag string, which is the
                        // flag itself at index 0. Only the times are left for joining.
                        model.TimeList.Remove(model.TimeList[0]);
                        foreach (var time in model.TimeList)
                        {
                            // Times are joined with "$" separators. For example,
                            // ["true","08:00","12:30"] gives "08:00$12:30$" before the trim below.
                            model.TimeListRequest = model.TimeListRequest + time + "$";
                        }
                    }
                    if (!string.IsNullOrEmpty(model.TimeListRequest))
                    {
                        // Drops the final "$", so "08:00$12:30$" becomes "08:00$12:30". A list
                        // holding only the flag leaves the string empty and skips the trim.
                        model.TimeListRequest = model.TimeListRequest.Substring(0, model.TimeListRequest.Length - 1);
                    }
                }
                // 禁止打印绝对计划
                model.TimeList2 = PrinterAccessController.GetRestrictionScheduler("GetRestriction", model.PrinterID);
                // The absolute restriction list is handled the same way: flag first, then times
                // joined by "$" into TimeListRequest2, with absolute timing winning over relative
                // when both are flagged.
                if (model.TimeList2 != null)
                {
                    if (model.TimeList2.Any())
                    {
                        if (model.TimeList2[0].ToLower() == "true")
                        {
                            model.TimerBase2 = "Absolute";
                        }
                        model.TimeList2.Remove(model.TimeList2[0]);
                        foreach (var time in model.TimeList2)
                        {
                            model.TimeListRequest2 = model.TimeListRequest2 + time + "$";
                        }
                    }
                    if (!string.IsNullOrEmpty(model.TimeListRequest2))
                    {
                        model.TimeListRequest2 = model.TimeListRequest2.Substring(0, model.TimeListRequest2.Length - 1);
                    }
                }

                // Email print, cloud print, the role and guest tables and the LDAP settings are
                // filled only when OpenAPIMode is exactly "STANDARD". In any other mode those
                // model fields keep their posted or default values.
                if (model.OpenAPIMode == "STANDARD")
                {
                    model.EmailPrint = model.PrinterAccessControlModel.EmailPrint;
                    model.GoogleCloudPrint = model.PrinterAccessControlModel.GoogleCloudPrint;

                    //翻译服务端数据到页面
                    //使用权限项目
                    if (model.PrinterAccessControlModel.RoleAccessControlModels != null)
                    {
                        foreach (RoleAccessControlModel roleAccessControlModel in
                            model.PrinterAccessControlModel.RoleAccessControlModels)
                        {
                            if (roleAccessControlModel.PermissionModelList != null)
                            {
                                foreach (PermissionModel permissionModel in roleAccessControlModel.PermissionModelList)
                                {
                                    if (!string.IsNullOrEmpty(permissionModel.PermissionCode))
                                    {
                                        // After this loop, PermissionCode carries display text,
                                        // not a code. It is the translated text for the session
                                        // language when a code exists.
                                        permissionModel.PermissionCode = MvcApplication.GetText(Session["language"], permissionModel.PermissionCode);
                                    }
                                    else
                                    {
                                        // Entries with no code show their PermissionName instead.
                                        permissionModel.PermissionCode = permissionModel.PermissionName;
                                    }
                                }
                            }
                        }
                    }
                    //角色授权表格
                    model.ParseModelToArray();
                    // The role table is built as an XmlDocument, so text set through InnerText is
                    // markup-escaped when the document is serialized.
                    var rolelxml = new XmlDocument();
                    //把table表头的名称换成字符串数组里的内容
                    rolelxml.LoadXml("<table id=\"RoleLDAPTable\" class=\"DataTable1\" style=\"width:300px;text-align:left\"></table>");
                    var table = rolelxml.SelectSingleNode("/table");

                    string languagekey;
                    // The language key is read from the application instance's session. If it is
                    // empty, the language package is initialised under a lock on the application
                    // instance, so concurrent requests do not run the initialisation at the same
                    // time.
                    languagekey = System.Web.HttpContext.Current.ApplicationInstance.Session["language"] as string;
                    if (string.IsNullOrEmpty(languagekey))
                    {
                        lock (System.Web.HttpContext.Current.ApplicationInstance)
                        {
                            MvcApplication.InitLanguagePackage();
                        }
                    }

                    XmlElement tr = rolelxml.CreateElement("tr");
                    XmlElement th1 = rolelxml.CreateElement("th");
                    // Header texts are looked up by message key in the current language.
                    th1.InnerText = MvcApplication.GetText(languagekey, "0801394"); 
                    tr.AppendChild(th1);
                    XmlElement th2 = rolelxml.CreateElement("th");
                    th2.InnerText = MvcApplication.GetText(languagekey, "0801395"); 
                    tr.AppendChild(th2);
                    XmlElement th3 = rolelxml.CreateElement("th");
                    th3.InnerText = MvcApplication.GetText(languagekey, "0801359");
                    tr.AppendChild(th3);
                    table.AppendChild(tr);

                    //拼接角色授权列表数据，每三个元素组成一行数据
                    byte[] splitSigns3 = new byte[1] { 0x07 };
                    // Four one-byte strings are built from these arrays as list separators. Only
                    // the first, at index 0, is used in this action.
                    byte[] splitSigns1 = new byte[1] { 0x0b };
                    byte[] splitSigns2 = new byte[1] { 0x10 };
                    byte[] splitSigns4 = new byte[1] { 0x11 };
                    model.strListSplitSign = new string[] { Encoding.ASCII.GetString(splitSigns3), Encoding.ASCII.GetString(splitSigns1), Encoding.ASCII.GetString(splitSigns2), Encoding.ASCII.GetString(splitSigns4) };
                    // The rule string starts with a placeholder row "a", "b", "c". Each rule then
                    // appends key, value and role, each followed by the separator. With one rule
                    // k, v, r and separator S, the result is aSbScSkSvSrS.
                    model.LdaprulelistSettings = "a" + model.strListSplitSign[0] + "b" + model.strListSplitSign[0] + "c" + model.strListSplitSign[0];
                    // A null or empty rule list leaves only the header row in the table and only
                    // the placeholder row in the string.
                    if (model.PrinterAccessControlModel.LdapauthsetupModel.RuleModelList != null && model.PrinterAccessControlModel.LdapauthsetupModel.RuleModelList.Count > 0)
                    {
                        foreach (RuleModel ldaprule in model.PrinterAccessControlModel.LdapauthsetupModel.RuleModelList)
                        {
                            tr = rolelxml.CreateElement("tr");
                            th1 = rolelxml.CreateElement("td");
                            // Each cell wraps its text in a pre element, so whitespace in LDAP
                            // keys, values and roles is preserved when shown.
                            XmlElement pre = rolelxml.CreateElement("pre");
                            pre.InnerText = ldaprule.Ldapkey;
                            th1.AppendChild(pre);
                            model.LdaprulelistSettings = model.LdaprulelistSettings + ldaprule.Ldapkey + model.strListSplitSign[0];//把输入的数据放入字符串中
                            tr.AppendChild(th1);
                            th2 = rolelxml.CreateElement("td");
                            XmlElement pre1 = rolelxml.CreateElement("pre");
                            pre1.InnerText = ldaprule.Ldapvalue;
                            th2.AppendChild(pre1);
                            model.LdaprulelistSettings = model.LdaprulelistSettings + ldaprule.Ldapvalue + model.strListSplitSign[0];//把输入的数据放入字符串中
                            tr.AppendChild(th2);
                            th3 = rolelxml.CreateElement("td");
                            XmlElement pre2 = rolelxml.CreateElement("pre");
                            pre2.InnerText = ldaprule.Assignedrole;
                            th3.AppendChild(pre2);
                            model.LdaprulelistSettings = model.LdaprulelistSettings + ldaprule.Assignedrole + model.strListSplitSign[0];//把输入的数据放入字符串中
                            tr.AppendChild(th3);
                            table.AppendChild(tr);
                        }
                    }

                    // Backslashes are doubled before quotes are escaped, so the added backslashes
                    // are not doubled again. For example, a\b'c becomes a\\b\'c, ready to sit
                    // inside single-quoted text.
                    model.PrinterAccessControlModel.LdapauthsetupModel.RoleSetList = rolelxml.InnerXml.Replace(@"\", @"\\").Replace("'", @"\'");
                    //ldap设定
                    model.LdapNameSettings = model.PrinterAccessControlModel.LdapauthsetupModel.Displayname;
                    // The Ldap*Settings fields take the raw LDAP values, because they are copied
                    // before the escaping below changes the same source properties.
                    model.LdapEmailSettings = model.PrinterAccessControlModel.LdapauthsetupModel.Mailaddress;
                    model.LdapLanguageSettings = model.PrinterAccessControlModel.LdapauthsetupModel.Language;
                    model.LdapPINSettings = model.PrinterAccessControlModel.LdapauthsetupModel.Assignedpin;
                    model.LdapICcardSettings = model.PrinterAccessControlModel.LdapauthsetupModel.Cardinfo;
                    model.LdapGroupSettings = model.PrinterAccessControlModel.LdapauthsetupModel.Group;
                    //以下字段用于显示在页面上，需转义
                    if (!string.IsNullOrEmpty(model.PrinterAccessControlModel.LdapauthsetupModel.Displayname))
                    {
                        // Only non-empty values are escaped, with the same backslash-then-quote
                        // order as the role table. A null stays null.
                        model.PrinterAccessControlModel.LdapauthsetupModel.Displayname = model.PrinterAccessControlModel.LdapauthsetupModel.Displayname.Replace(@"\", @"\\").Replace("'", @"\'");
                    }
                    if (!string.IsNullOrEmpty(model.PrinterAccessControlModel.LdapauthsetupModel.Mailaddress))
                    {
                        model.PrinterAccessControlModel.LdapauthsetupModel.Mailaddress = model.PrinterAccessControlModel.LdapauthsetupModel.Mailaddress.Replace(@"\", @"\\").Replace("'", @"\'");
                    }
                    if (!string.IsNullOrEmpty(model.PrinterAccessControlModel.LdapauthsetupModel.Language))
                    {
                        model.PrinterAccessControlModel.LdapauthsetupModel.Language = model.PrinterAccessControlModel.LdapauthsetupModel.Language.Replace(@"\", @"\\").Replace("'", @"\'");
                    }
                    if (!string.IsNullOrEmpty(model.PrinterAccessControlModel.LdapauthsetupModel.Assignedpin))
                    {
                        model.PrinterAccessControlModel.LdapauthsetupModel.Assignedpin = model.PrinterAccessControlModel.LdapauthsetupModel.Assignedpin.Replace(@"\", @"\\").Replace("'", @"\'");
                    }
                    if (!string.IsNullOrEmpty(model.PrinterAccessControlModel.LdapauthsetupModel.Cardinfo))
                    {
                        model.PrinterAccessControlModel.LdapauthsetupModel.Cardinfo = model.PrinterAccessControlModel.LdapauthsetupModel.Cardinfo.Replace(@"\", @"\\").Replace("'", @"\'");
                    }
                    if (!string.IsNullOrEmpty(model.PrinterAccessControlModel.LdapauthsetupModel.Group))
                    {
                        model.PrinterAccessControlModel.LdapauthsetupModel.Group = model.PrinterAccessControlModel.LdapauthsetupModel.Group.Replace(@"\", @"\\").Replace("'", @"\'");
                    }

                    //禁止打印(游客授权)表格
                    var loginxml = new XmlDocument();
                    //把table表头的名称换成字符串数组里的内容
                    loginxml.LoadXml("<table id=\"GuestPermissionTable\" class=\"DataTable\" style=\"width:300px;text-align:left\"></table>");
                    // The guest table has four columns: name, code, translated allow state and the
                    // raw permission value.
                    var table1 = loginxml.SelectSingleNode("/table");

                    tr = loginxml.CreateElement("tr");
                    th1 = loginxml.CreateElement("th");
                    // The first and last headers are fixed English text. The middle two are
                    // translated.
                    th1.InnerText = "Name";
                    tr.AppendChild(th1);
                    th2 = loginxml.CreateElement("th");
                    th2.InnerText = MvcApplication.GetText(languagekey, "0801367");
                    tr.AppendChild(th2);
                    th3 = loginxml.CreateElement("th");
                    th3.InnerText = MvcApplication.GetText(languagekey, "0801384");
                    tr.AppendChild(th3);
                    XmlElement th4 = loginxml.CreateElement("th");
                    th4.InnerText = "Property";
                    tr.AppendChild(th4);
                    table1.AppendChild(tr);
                    //拼接游客授权打印列表数据，每三个元素组成一行数据
                    model.GuestPermissionSettings = "a" + model.strListSplitSign[0] + "b" + model.strListSplitSign[0] + "c" + model.strListSplitSign[0];
                    // The guest settings string uses the same "a", "b", "c" placeholder row. Each
                    // guest permission appends three values: name, code and raw value, each
                    // followed by separator 0.
                    if (model.PrinterAccessControlModel.GuestPermissionModel != null && model.PrinterAccessControlModel.GuestPermissionModel.Count > 0)
                    {
                        foreach (GuestPermissionModel GuestPermission in model.PrinterAccessControlModel.GuestPermissionModel)
                        {
                            tr = loginxml.CreateElement("tr");
                            th1 = loginxml.CreateElement("td");
                            th1.InnerText = GuestPermission.PermissionName;
                            model.GuestPermissionSettings = model.GuestPermissionSettings + GuestPermission.PermissionName + model.strListSplitSign[0];//把输入的数据放入字符串中
                            tr.AppendChild(th1);
                            th2 = loginxml.CreateElement("td");
                            th2.InnerText = GuestPermission.PermissionCode;
                            model.GuestPermissionSettings = model.GuestPermissionSettings + GuestPermission.PermissionCode + model.strListSplitSign[0];//把输入的数据放入字符串中
                            tr.AppendChild(th2);
                            th3 = loginxml.CreateElement("td");
                            // 根据接收到的值进行翻译，许可以外为"0801444"
                            if (GuestPermission.PermissionValue == "Allow")
                            {
                                // Only the exact value "Allow" gets the allow text. Every other
                                // value, including null, gets the other message.
                                th3.InnerText = MvcApplication.GetText(languagekey, "0801369"); 
                            }
                            else
                            {
                                th3.InnerText = MvcApplication.GetText(languagekey, "0801444"); 
                            }
                            
                            tr.AppendChild(th3);
                            th4 = loginxml.CreateElement("td");
                            // The untranslated value is kept in the fourth column, alongside the
                            // translated text in the third.
                            th4.InnerText = GuestPermission.PermissionValue;
                            model.GuestPermissionSettings = model.GuestPermissionSettings + GuestPermission.PermissionValue + model.strListSplitSign[0];//把输入的数据放入字符串中
                            tr.AppendChild(th4);
                            table1.AppendChild(tr);
                        }
                    }

                    // The guest table is stored as raw markup, without the backslash and quote
                    // escaping applied to the role table string.
                    model.PrinterAccessControlModel.GuestPermissionTable = loginxml.InnerXml;
                    model.GuestPermissionEnable = model.PrinterAccessControlModel.Guestenable;
                }
                // The whole model is returned as JSON, including every field filled above.
                return Json(model);
            }
        }

        /// <summary>
        /// 打印机管理设定
        /// </summary>
        /// <param name="printerID">打印机ID</param>
        /// <returns>视图</returns>
        [HttpGet]
        public ActionResult PrinterManagerSet(string printerID)
        {
            using (IEditPrinterInfoService editPrinterInfoService = EditPrinterInfoService)
            {
                // The dictionary is read for the given printerID, and the ID is set on the new
                // model even when the dictionary holds no entry for it.
                var printerPropertyDic = EditPrinterInfoService.GetPrinterProperty(printerID);

                var model = new EditPrinterInfoModel();
                model.PrinterID = printerID;

                // Only the network, status and SNMP-related keys are copied. Keys that are absent
                // leave the new model's properties at their defaults.
                if (printerPropertyDic.ContainsKey("IP"))
                {
                    model.PrinterIP = printerPropertyDic["IP"];
                }

                if (printerPropertyDic.ContainsKey("Contact"))
                {
                    model.Contact = printerPropertyDic["Contact"];
                }

                if (printerPropertyDic.ContainsKey("Location"))
                {
                    model.Location = printerPropertyDic["Location"];
                }

                if (printerPropertyDic.ContainsKey("PrinterStatus"))
                {
                    model.PrinterStatus = printerPropertyDic["PrinterStatus"];
                }

                if (printerPropertyDic.ContainsKey("Group"))
                {
                    model.Group = printerPropertyDic["Group"];
                }

                if (printerPropertyDic.ContainsKey("SNMPCommunity"))
                {
                    model.SNMPCommunity = printerPropertyDic["SNMPCommunity"];
                }

                if (printerPropertyDic.ContainsKey("Mac"))
                {
                    model.PrinterMac = printerPropertyDic["Mac"];
                }

                if (printerPropertyDic.ContainsKey("ModelClass"))
                {
                    model.ModelClass = printerPropertyDic["ModelClass"];
                }

                if (printerPropertyDic.ContainsKey("PrinterName"))
                {
                    model.PrinterName = printerPropertyDic["PrinterName"];
                }

                if (printerPropertyDic.ContainsKey("WebPassword"))
                {
                    model.WebPassword = printerPropertyDic["WebPassword"];
                }

                if (printerPropertyDic.ContainsKey("SnmpVersion"))
                {
                    model.SnmpVersion = printerPropertyDic["SnmpVersion"];
                }

                if (printerPropertyDic.ContainsKey("SnmpV3Mode"))
                {
                    model.SnmpV3Mode = printerPropertyDic["SnmpV3Mode"];
                }

                if (printerPropertyDic.ContainsKey("Usage"))
                {
                    model.Usage = printerPropertyDic["Usage"];
                }

                if (printerPropertyDic.ContainsKey("V1Community"))
                {
                    model.V1Community = printerPropertyDic["V1Community"];
                }

                if (printerPropertyDic.ContainsKey("V3Authentication"))
                {
                    model.V3Authentication = printerPropertyDic["V3Authentication"];
                }

                if (printerPropertyDic.ContainsKey("V3Community"))
                {
                    model.V3Community = printerPropertyDic["V3Community"];
                }

                if (printerPropertyDic.ContainsKey("V3Privacy"))
                {
                    model.V3Privacy = printerPropertyDic["V3Privacy"];
                }

                if (printerPropertyDic.ContainsKey("V3UserName"))
                {
                    model.V3UserName = printerPropertyDic["V3UserName"];
                }

                return View(model);
            }
        }

        /// <summary>
        /// 个性化设置
        /// </summary>
        /// <param name="aggCode">聚合名称</param>
        /// <param name="defaultFlag">是否默认：false 否 true是</param>
        /// <returns>视图</returns>
        public ActionResult Customize(string aggCode, string defaultFlag)
        {
            using (IPrinterListService printerListService = PrinterListService)
            {
                // With no user in the session, the customization is read for DEFAULTUSERID.
                IUser clientUser = (IUser) SessionContent.GetProperty("User");
                int userID = DEFAULTUSERID;
                if (clientUser != null)
                {
                    userID = clientUser.GetUserID();
                }

                var model = new CustomizeModel();
                // An empty or missing defaultFlag means false. A non-empty value that is not
                // "true" or "false", such as "yes", makes bool.Parse throw.
                model.DefaultFlag = !string.IsNullOrEmpty(defaultFlag) && bool.Parse(defaultFlag);
                Dictionary<string, List<KeyValuePair<string, string>>> customInfo =
                    CustomizeService.GetCustomizeItems(userID, aggCode, model.DefaultFlag);
                // The indexers throw KeyNotFoundException if the service result lacks either
                // "ShowItems" or "UnShowItems".
                model.ShowItems = customInfo["ShowItems"];
                model.UnShowItems = customInfo["UnShowItems"];
                model.AggCode = aggCode;

                return View(model);
            }
        }

        /// <summary>
        /// 保存个性化设置
        /// </summary>
        /// <param name="model">个性化设置</param>
        /// <returns>null</returns>
        public ActionResult SaveCustomize(CustomizeModel model)
        {
            using (IPrinterListService printerListService = PrinterListService)
            {
                IUser user = SessionContent.GetProperty("User") as IUser;
                if (user != null)
                {
                    // The same selection is saved under two list keys, so the printer list and the
                    // all-printer list share one column layout. Without a session user nothing is
                    // saved.
                    CustomizeService.SaveCustomizeItems(user.GetUserID(), model.SelKeys, "PrinterList_Custom",
                                                        model.DefaultFlag);

                    CustomizeService.SaveCustomizeItems(user.GetUserID(), model.SelKeys, "AllPrinterList_Custom",
                                                        model.DefaultFlag);
                }

                // A null ActionResult is treated by ASP.NET MVC as an empty result, so the client
                // receives no body.
                return null;
            }
        }

        /// <summary>
        /// 添加计费个数
        /// </summary>
        /// <param name="model">计费个数模型</param>
        /// <returns>视图</returns>
        [HttpPost]
        public ActionResult AddAmountConfig(BillingAmountModel model)
        {
            // The amount configuration is passed straight to the option service, and the
            // BillingAmount view is rendered afterwards.
            OptionService.AddAmountConfig(model);
            return View("BillingAmount");
        }

        /// <summary>
        /// 添加计费配方
        /// </summary>
        /// <param name="model">计费配方模型</param>
        /// <returns>Json数据</returns>
        [HttpPost]
        public JsonResult AddAmount(FormulaModel model)
        {
            // The tray, size and type selections arrive as JSON text and are converted to
            // dictionaries before the formula is stored.
            model.PaperTray = ParseJsonTextToDictionary(model.TrayDataDic);
            model.PaperSize = ParseJsonTextToDictionary(model.SizeDataDic);
            model.PaperType = ParseJsonTextToDictionary(model.TypeDataDic);
            // 单面双面数据转换
            model = SetProperties(model);
            // The formula is added only after the dictionary conversion and the
            // single/double-sided conversion, and the converted model is echoed back as JSON.
            JobAccountEdit.AddFormula(model);
            return Json(model);
        }

       /// <summary>
       /// 转印带自动计算
       /// </summary>
       /// <param name="model">计费配方模型</param>
       /// <returns>计费配方模型</returns>
        [HttpPost]
        public JsonResult BeltAutoCalculate(FormulaModel model)
        {
            // BletPrinter must parse as an integer. The existing-formula lookup happens before the
            // calculation, and its FormulaExist flag is copied onto the calculated result returned
            // to the page.
            FormulaModel formulaExist = JobAccountEdit.GetPrinterFormula(int.Parse(model.BletPrinter));
            FormulaModel result = OptionService.AutoCalculate(model, "BeltAutoCalculate");
            result.FormulaExist = formulaExist.FormulaExist;
            return Json(result);
        }     
        #endregion
    }
}
