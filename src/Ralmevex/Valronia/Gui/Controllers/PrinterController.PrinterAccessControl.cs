/*
 * Saves a printer's access-control settings posted from the edit page and returns the outcome as
 * JSON, with an HTML result table when the save reports results. JSON lists come through
 * ParseJsonText. In STANDARD Open API mode, guest permissions, roles, LDAP mapping rules and users
 * are also parsed from delimiter-separated strings. The assembled PrinterAccessControlModel goes
 * to PrinterAccessController.SetPrinterAccess, and the session key "DeletePrinterFromGroup"
 * carries the last result between requests to decide whether that save runs at all. For a result
 * not marked ResultIsNull "1", each device's statuses become localized lines from
 * MvcApplication.GetText. A fully successful device can also cause the selected printer to be
 * removed from printer groups whose other members use a conflicting Open API mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Gui.Models;
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Gui.Services.Printer.Interface;
using Ralmevex.Valronia.Gui.Services.Report.Interface;
using System.Text;

namespace Ralmevex.Valronia.Gui.Controllers
{
    public partial class PrinterController : AbstractController
    {
        #region 属性
        /// <summary>
        /// Used only to remove the selected printer from a printer group after a successful save,
        /// when a group member's Open API mode conflicts with the requested one.
        /// </summary>
        public IPrinterGroupService PrinterGroupService { get; set; }

        /// <summary>
        /// Loads the printer being edited by SelectPrinterID; that object is later matched against
        /// group members and its Open API mode is read from it.
        /// </summary>
        public IEditPrinterInfoService EditPrinterInfoService { get; set; }

        /// <summary>
        /// Applies the assembled settings through SetPrinterAccess and sends the job log-off
        /// request; its result drives the whole response.
        /// </summary>
        public IPrinterAccessController PrinterAccessController { get; set; }

        /// <summary>
        /// Supplies the list of all printer groups; the action wraps it in a using block, so it is
        /// disposed when the action leaves that block.
        /// </summary>
        public IPrinterInfoReportService GetPrinter { get; set; }

        #endregion
        /// <summary>
        /// Order of work: parse the form, optionally log off, save unless a pending session result
        /// blocks it, then build the table. Returns the raw result when ResultIsNull is "1", an
        /// empty PrinterAccessControlResult when blocked, or otherwise the result with an added
        /// entry and ResultTable filled.
        /// </summary>
        [System.Web.Mvc.HttpPost]
        public JsonResult SavePrinterAccessControl(EditPrinterInfoModel model)
        {
            // GetAllPrinterGroup is called through the property, not this local, but still inside
            // the block, before disposal.
            using (IPrinterInfoReportService getPrinter = this.GetPrinter)
            {
                #region 数据解析

                //user
                List<UserAccessControlModel> userAccessControlModels = new List<UserAccessControlModel>();
                // The empty list created on the line before is replaced by whatever ParseJsonText
                // returns for the posted JSON text.
                userAccessControlModels = ParseJsonText<UserAccessControlModel>(model.UserAccessControlSettings);
                //app
                List<AppAccessControlModel> appAccessControlModels = new List<AppAccessControlModel>();
                appAccessControlModels = ParseJsonText<AppAccessControlModel>(model.AppAccessControlSettings);
                //Doc
                List<DocAccessControlModel> docAccessControlModels = new List<DocAccessControlModel>();
                docAccessControlModels = ParseJsonText<DocAccessControlModel>(model.DocAccessControlSettings);
                //Host
                List<HostAccessControlModel> hostAccessControlModels = new List<HostAccessControlModel>();
                hostAccessControlModels = ParseJsonText<HostAccessControlModel>(model.HostAccessControlSettings);
                
                // Holds everything except the STANDARD-only sections; the device password passes
                // through EncryptedPasswordData and the name/PIN settings are turned into a
                // dictionary before being stored.
                PrinterAccessControlModel printerAccessControlModel = new PrinterAccessControlModel
                {
                    UserAccessControlModels = userAccessControlModels,
                    AppAccessControlModels = appAccessControlModels,
                    DocAccessControlModels = docAccessControlModels,
                    HostAccessControlModels = hostAccessControlModels,
                    NamePins = ParseJsonTextToDictionary(model.NamePinsSettings),
                    //JobaccountModel
                    JobaccountMode = model.JobaccountMode,
                    Cardsecondauthable = model.Cardsecondauthable,
                    Transmitcardtable = model.Transmitcardtable,
                    //参数
                    AccessControlMode = model.AccessControlMode,
                    PrintControl = model.PrintControlValue,
                    PrintPolicy = model.PrintPolicy,
                    PanelAccessControl = model.PanelAccessControl,
                    PanelAuthMethod = model.PanelAuthMethod,
                    Logfullmode = model.Logfullmode,
                    DevicePassword = EncryptedPasswordData(model.DevicePassword),
                    SelectCostName = model.SelectCostName,
                    ClearAccess = model.ClearAccess,
                    JobAccountOffFlag = model.JobAccountOffFlag,
                    IsPasswordExtendFromGroup = model.IsPasswordExtendFromGroup,
                    ConnetFlagKey = model.ConnetFlag
                };

               
                #endregion

                // Replaced by the SetPrinterAccess result unless the session check below returns
                // early.
                PrinterAccessControlResult results = new PrinterAccessControlResult();

                // JobaccountMode "1" or "2" marks the extension as editable; the same two values
                // later suppress the job log-off and feed the group-mode conflict checks.
                bool extensionEditable = ((model.JobaccountMode == "1") || (model.JobaccountMode == "2"));
                // Loaded before the save, so its Open API mode and group membership describe the
                // selected printer as it was fetched here; int.Parse throws on a non-numeric
                // SelectPrinterID.
                IPrinter InitialPrinter = this.EditPrinterInfoService.GetPrinter(int.Parse(model.SelectPrinterID));
                // Fetched once and reused for every device row of the result table.
                List<IPrinterGroup> listgroup = this.GetPrinter.GetAllPrinterGroup();

                #region 数据传输

                // Only STANDARD mode fills the guest, role, LDAP and user sections from delimited
                // strings; with any other mode the user list stays as parsed from JSON.
                if (model.OpenAPIMode == "STANDARD")
                {
                    // The condition reduces to "not extension-editable or not legacy-supported",
                    // so these sections are skipped only when IsSupportLegacy is true and
                    // JobaccountMode is "1" or "2".
                    if ((!extensionEditable && model.IsSupportLegacy) || (!model.IsSupportLegacy))
                    {
                        // The email and cloud print flags are copied only on this path.
                        printerAccessControlModel.EmailPrint = model.EmailPrint;
                        printerAccessControlModel.GoogleCloudPrint = model.GoogleCloudPrint;
                        // Three one-character delimiters built from byte values 7, 16 and 17: the
                        // first separates fields of a flat list, the second separates records, the
                        // third separates fields inside a record.
                        byte[] firstSplit = new byte[] { 7 };
                        string[] splitterOne = new string[] { System.Text.Encoding.ASCII.GetString(firstSplit) };
                        byte[] secondSplit = new byte[] { 16 };
                        string[] splitterSecond = new string[] { System.Text.Encoding.ASCII.GetString(secondSplit) };
                        byte[] thirdSplit = new byte[] { 17 };
                        string[] splitterThird = new string[] { System.Text.Encoding.ASCII.GetString(thirdSplit) }; ;


                        //Guest权限
                        printerAccessControlModel.Guestenable = model.GuestPermissionEnable;
                        string guestPermissionSettings = model.GuestPermissionSettings;
                        if (!string.IsNullOrEmpty(guestPermissionSettings))
                        {
                            // Drops the first three delimited fields, which are not read as
                            // permissions; if no delimiter is found, IndexOf returns -1 and
                            // Substring(0) leaves the string unchanged.
                            guestPermissionSettings = guestPermissionSettings.Substring(guestPermissionSettings.IndexOf(splitterOne[0]) + 1);
                            guestPermissionSettings = guestPermissionSettings.Substring(guestPermissionSettings.IndexOf(splitterOne[0]) + 1);
                            guestPermissionSettings = guestPermissionSettings.Substring(guestPermissionSettings.IndexOf(splitterOne[0]) + 1);
                        }
                        // Example: fields h1, h2, h3, Copy, C01, ON, each ending with the first
                        // delimiter, leave "Copy" onward after the three skips and yield one entry
                        // with Name Copy, Code C01, Value ON.
                        printerAccessControlModel.GuestPermissionModel = new List<GuestPermissionModel>();
                        // Consumes three fields per entry until the string is empty; every field
                        // must end with the first delimiter, because a final field without one
                        // gives IndexOf -1 and Substring(0, -1) throws.
                        while (!string.IsNullOrEmpty(guestPermissionSettings))
                        {
                            GuestPermissionModel model1 = new GuestPermissionModel();
                            model1.PermissionName = guestPermissionSettings.Substring(0, guestPermissionSettings.IndexOf(splitterOne[0]));
                            guestPermissionSettings = guestPermissionSettings.Substring(guestPermissionSettings.IndexOf(splitterOne[0]) + 1);
                            model1.PermissionCode = guestPermissionSettings.Substring(0, guestPermissionSettings.IndexOf(splitterOne[0]));
                            guestPermissionSettings = guestPermissionSettings.Substring(guestPermissionSettings.IndexOf(splitterOne[0]) + 1);
                            model1.PermissionValue = guestPermissionSettings.Substring(0, guestPermissionSettings.IndexOf(splitterOne[0]));
                            guestPermissionSettings = guestPermissionSettings.Substring(guestPermissionSettings.IndexOf(splitterOne[0]) + 1);
                            printerAccessControlModel.GuestPermissionModel.Add(model1);
                        }

                        //role
                        printerAccessControlModel.RoleAccessControlModels = new List<RoleAccessControlModel>();
                        // Filled before the LDAP rules, which are filtered against these RoleIds,
                        // so this section must stay ahead of the rule parsing.
                        if (!string.IsNullOrEmpty(model.StringRoleInfoListArray))
                        {

                            // Records are split on the second delimiter; each record splits on the
                            // third into RoleId, Description, permission names and permission
                            // values.
                            string[] roleInfoList = model.StringRoleInfoListArray.Split(splitterSecond, StringSplitOptions.None);
                            foreach (string roleInfo in roleInfoList)
                            {
                                string[] roleInfoArr = roleInfo.Split(splitterThird, StringSplitOptions.None);
                                // Records with fewer than four fields are skipped without any
                                // error.
                                if (roleInfoArr.Count() > 3)
                                {
                                    string[] permissionIdList = roleInfoArr[2].Split(splitterOne, StringSplitOptions.None);
                                    // Both lists split on the first delimiter, so a trailing
                                    // delimiter leaves an empty last item in each.
                                    string[] permissionValueList = roleInfoArr[3].Split(splitterOne, StringSplitOptions.None);
                                    // Names and values pair by position, so a role whose two lists
                                    // differ in length is dropped whole. Example: names p1, p2 and
                                    // values 1, 0, each with a trailing delimiter, split into
                                    // three items apiece, and the role is kept with two
                                    // permissions.
                                    if ((permissionIdList.Count() == permissionValueList.Count()))
                                    {
                                        RoleAccessControlModel roleAccessControlModel = new RoleAccessControlModel();
                                        List<PermissionModel> permissionModelList = new List<PermissionModel>();
                                        roleAccessControlModel.RoleId = roleInfoArr[0];
                                        roleAccessControlModel.Description = roleInfoArr[1];

                                        for (int i = 0; i < permissionIdList.Count(); i++)
                                        {
                                            // Pairs where either side is empty, such as the item
                                            // after a trailing delimiter, are left out.
                                            if (!string.IsNullOrEmpty(permissionIdList[i]) && !string.IsNullOrEmpty(permissionValueList[i]))
                                            {
                                                PermissionModel permissionModel = new PermissionModel();
                                                permissionModel.PermissionName = permissionIdList[i];
                                                permissionModel.PermissionValue = permissionValueList[i];
                                                permissionModelList.Add(permissionModel);
                                            }

                                        }

                                        roleAccessControlModel.PermissionModelList = permissionModelList;
                                        printerAccessControlModel.RoleAccessControlModels.Add(roleAccessControlModel);
                                    }

                                }

                            }
                        }


                        //ldap
                        printerAccessControlModel.LdapauthsetupModel = new LdapauthsetupModel();
                        // The LDAP attribute fields are copied straight from the form; only the
                        // mapping rules need parsing.
                        printerAccessControlModel.LdapauthsetupModel.RuleModelList = new List<RuleModel>();
                        printerAccessControlModel.LdapauthsetupModel.Displayname = model.LdapNameSettings;
                        printerAccessControlModel.LdapauthsetupModel.Mailaddress = model.LdapEmailSettings;
                        printerAccessControlModel.LdapauthsetupModel.Language = model.LdapLanguageSettings;
                        printerAccessControlModel.LdapauthsetupModel.Group = model.LdapGroupSettings;
                        printerAccessControlModel.LdapauthsetupModel.Cardinfo = model.LdapICcardSettings;
                        printerAccessControlModel.LdapauthsetupModel.Assignedpin = model.LdapPINSettings;
                        //ldap映射规则
                        var ldaprule = model.LdaprulelistSettings;
                        // Same layout as the guest string: three leading fields are skipped, then
                        // each rule takes key, value and assigned role.
                        if (!string.IsNullOrEmpty(ldaprule))
                        {
                            ldaprule = ldaprule.Substring(ldaprule.IndexOf(splitterOne[0]) + 1);
                            ldaprule = ldaprule.Substring(ldaprule.IndexOf(splitterOne[0]) + 1);
                            ldaprule = ldaprule.Substring(ldaprule.IndexOf(splitterOne[0]) + 1);
                        }

                        // Each rule needs three delimiter-terminated fields; a truncated tail
                        // throws in Substring just as in the guest loop.
                        while (!string.IsNullOrEmpty(ldaprule))
                        {
                            RuleModel model1 = new RuleModel();
                            model1.Ldapkey = ldaprule.Substring(0, ldaprule.IndexOf(splitterOne[0]));
                            ldaprule = ldaprule.Substring(ldaprule.IndexOf(splitterOne[0]) + 1);
                            model1.Ldapvalue = ldaprule.Substring(0, ldaprule.IndexOf(splitterOne[0]));
                            ldaprule = ldaprule.Substring(ldaprule.IndexOf(splitterOne[0]) + 1);
                            model1.Assignedrole = ldaprule.Substring(0, ldaprule.IndexOf(splitterOne[0]));
                            ldaprule = ldaprule.Substring(ldaprule.IndexOf(splitterOne[0]) + 1);
                            //对削除role后的ldap映射规则进行占位处理
                            bool isHaveFlag = false;
                            // A rule is kept only if its Assignedrole equals the RoleId of a role
                            // parsed above, so rules naming a removed role are dropped; with no
                            // roles parsed, no rule is kept.
                            if (printerAccessControlModel.RoleAccessControlModels.Count > 0)
                            {
                                foreach (RoleAccessControlModel item in printerAccessControlModel.RoleAccessControlModels)
                                {
                                    if (model1.Assignedrole == item.RoleId)
                                    {
                                        isHaveFlag = true;
                                        break;
                                    }
                                }
                            }
                            if (isHaveFlag)
                            {
                                printerAccessControlModel.LdapauthsetupModel.RuleModelList.Add(model1);
                            }

                        }

                        //user,获取数据
                        printerAccessControlModel.UserAccessControlModels = new List<UserAccessControlModel>();
                        // The list parsed from JSON at the start has just been replaced; if
                        // StringUserInfoListArray is empty, the user list sent to the save stays
                        // empty.
                        if (!string.IsNullOrEmpty(model.StringUserInfoListArray))
                        {

                            string[] userInfoList = model.StringUserInfoListArray.Split(splitterSecond, StringSplitOptions.None);
                            foreach (string userInfo in userInfoList)
                            {
                                string[] userInfoArr = userInfo.Split(splitterThird, StringSplitOptions.None);

                                // Records need at least seven fields: ID, name, kind, PIN, then
                                // three lists split on the first delimiter; extra fields are
                                // ignored and shorter records are skipped.
                                if (userInfoArr.Count() >= 7)
                                {
                                    UserAccessControlModel userAccessControlModel = new UserAccessControlModel();
                                    userAccessControlModel.AssignedroleList = new List<string>();
                                    userAccessControlModel.LocalusermemberList = new List<string>();
                                    userAccessControlModel.UsermemberList = new List<string>();

                                    //去除用户ID前的"g."
                                    if (userInfoArr[0].StartsWith("g"))
                                    {
                                        // An ID starting with "g" has every "g." removed, so
                                        // "g.sales" becomes "sales"; an ID such as "guest" starts
                                        // with "g" but contains no "g." and stays unchanged.
                                        userInfoArr[0] = userInfoArr[0].Replace("g.", "");
                                    }

                                    userAccessControlModel.UserID = userInfoArr[0];
                                    userAccessControlModel.UserName = userInfoArr[1];
                                    userAccessControlModel.UserKind = userInfoArr[2];
                                    userAccessControlModel.PinID = userInfoArr[3];

                                    // Trailing or doubled delimiters produce empty items here,
                                    // which the loops below leave out.
                                    string[] assignedroleList = userInfoArr[4].Split(splitterOne, StringSplitOptions.None);
                                    string[] localusermemberList = userInfoArr[5].Split(splitterOne, StringSplitOptions.None);
                                    string[] usermemberList = userInfoArr[6].Split(splitterOne, StringSplitOptions.None);

                                    foreach (string item in assignedroleList)
                                    {
                                        if (!string.IsNullOrEmpty(item))
                                        {
                                            userAccessControlModel.AssignedroleList.Add(item);
                                        }
                                    }

                                    foreach (string item in localusermemberList)
                                    {
                                        if (!string.IsNullOrEmpty(item))
                                        {
                                            userAccessControlModel.LocalusermemberList.Add(item);
                                        }

                                    }
                                    foreach (string item in usermemberList)
                                    {
                                        if (!string.IsNullOrEmpty(item))
                                        {
                                            userAccessControlModel.UsermemberList.Add(item);
                                        }
                                    }


                                    // A user is added even when all three of its lists end up
                                    // empty.
                                    printerAccessControlModel.UserAccessControlModels.Add(userAccessControlModel);
                                }

                            }
                        }
                    }

                }
                // LEGACY carries only the guest enable flag; a mode other than STANDARD or LEGACY
                // sets neither branch's fields.
                if (model.OpenAPIMode == "LEGACY")
                {

                    //Guest权限
                    printerAccessControlModel.Guestenable = model.GuestPermissionEnable;

                }

                #endregion

                // The log-off request goes out before the save and only when extension editing is
                // off; it uses PrinterID rather than SelectPrinterID, and int.Parse throws if that
                // is not numeric.
                if (model.PrinterLogOff == "ON")//用户脱机
                {
                    if (model.JobaccountMode != "1" && model.JobaccountMode != "2")
                    {
                        PrinterAccessController.GetPrinterJobLogOff("Printer", int.Parse(model.PrinterID));
                    }
                }


                // Identifies the target for SetPrinterAccess.
                printerAccessControlModel.ObjectID = model.SelectPrinterID;
                printerAccessControlModel.ObjectType = "printer";
                // The session entry holds the previous result across requests. If it is absent, or
                // it is marked ResultIsNull "1", the save runs; any other stored result blocks it.
                PrinterAccessControlResult listabortedpirnter = (PrinterAccessControlResult)Session["DeletePrinterFromGroup"];
                if (listabortedpirnter == null)
                {
                    results = this.PrinterAccessController.SetPrinterAccess(printerAccessControlModel);
                }
                else
                {
                    if (listabortedpirnter.ResultIsNull == "1")
                    {
                        results = this.PrinterAccessController.SetPrinterAccess(printerAccessControlModel);
                    }
                    else
                    {
                        // Returned without calling SetPrinterAccess, so nothing is saved and the
                        // session entry keeps its value.
                        PrinterAccessControlResult reportnull = new PrinterAccessControlResult();
                        return this.Json(reportnull);
                    }

                }
                // Stored before the table is built; the non-empty path clears it again at the end,
                // so after a completed request only a result marked "1" remains in session.
                Session["DeletePrinterFromGroup"] = results;
                // A result marked "1" is returned as is, without the added entry, the table or any
                // group changes.
                if (results.ResultIsNull == "1")
                {
                    return this.Json(results);
                }
                else
                {
                    // Open API mode of the printer object loaded before the save, compared below
                    // with the requested mode and with each group member's mode.
                    string modechange = PrinterEx.GetOpenAPIMode(InitialPrinter);
                    //accesscontrolresult里添加支持扩充标识的内容
                    AccessControlResult result = new AccessControlResult
                    {
                        ItemType = "jobaccountmodeex",
                        ID = string.Empty,
                        Process = string.Empty,
                        Result = model.JobaccountMode
                    };
                    // Adds a "jobaccountmodeex" entry carrying the posted JobaccountMode, so the
                    // client receives it alongside the other access-control results.
                    results.AccessControlResults.Add(result);

                    bool flag = false;
                    string resultstr = "";
                    // Finds the first "transmitcardtable" result whose Result exactly equals one
                    // of the five codes; ItemType is compared in lower case, Result is compared as
                    // is. A match sets flag, which blocks the success text and group removal for
                    // every device.
                    if (model.Transmitcardtable == "ON")
                    {
                      // Only equality matters, so at most one code can match a given Result.
                      string[] arr2 = { "DISABLE_CREATE_CARDTABLE", "NOT_FOUND_CARDTABLE", "OVERLAP_CARDID", "EXCEED_MAX_NUM", "FAILED"};
                      List<string> list = new List<string>(arr2);
                      for (int i = 0; i < results.AccessControlResults.Count; i++)
                      {
                       if (results.AccessControlResults[i].ItemType.ToLower() == "transmitcardtable")
                        {
                         foreach (string s in list)
                            {
                                if (s == results.AccessControlResults[i].Result)
                                 {
                                   resultstr = results.AccessControlResults[i].Result;
                                   flag = true;
                                   break;
                                 }
                            }
                        }
                       // Ends the outer scan after the first match.
                       if (flag)
                          break;
                        }
                    }                                          

                    //human 从read文件中获取
                    string resultColumnDevice = MvcApplication.GetText(Session["language"], "000310");//设备
                    // Each text is looked up by the session language and a text ID; the composite
                    // messages below join a prefix, a subject text and a suffix.
                    string resultColumnResult = MvcApplication.GetText(Session["language"], "000475");//结果
                    string textUser = MvcApplication.GetText(Session["language"], "000369");//用户
                    string textRole = MvcApplication.GetText(Session["language"], "0801359");//角色
                    string textRule = MvcApplication.GetText(Session["language"], "0801361");//映射
                    string textDocument = MvcApplication.GetText(Session["language"], "000257");
                    string textHost = MvcApplication.GetText(Session["language"], "000323");
                    string textApplication = MvcApplication.GetText(Session["language"], "000133");//Application
                    string textSettingOf = MvcApplication.GetText(Session["language"], "000978");//设置
                    string textSettingOfSuffix = MvcApplication.GetText(Session["language"], "0009781");
                    string textSucceeded = MvcApplication.GetText(Session["language"], "000980");//成功
                    string textFailed = MvcApplication.GetText(Session["language"], "000979");//失败
                    string messageDuplicateCardFailed = MvcApplication.GetText(Session["language"], "000118");//重复的卡片设置失败
                    string messageCardTableDeleteFailed = MvcApplication.GetText(Session["language"], "051548");//设备自身卡表删除失败
                    string messageResetFailed = MvcApplication.GetText(Session["language"], "051549");
                    string messageWrongPassword = MvcApplication.GetText(Session["language"], "051551");
                    string messageAlreadySet = MvcApplication.GetText(Session["language"], "051552");
                    string messageLogOnWrongPassword = MvcApplication.GetText(Session["language"], "000999"); ;//用户密码错误,登录失败
                    string messageLogOnLimitReached = MvcApplication.GetText(Session["language"], "0109010328");//账户已达登录上限书，登录失败
                    string messageServerAuthNotSupported = MvcApplication.GetText(Session["language"], "0109010329");//不支持服务器认证方式，登录失败
                    string messagePresetUserLogOnFailed = MvcApplication.GetText(Session["language"], "0109010330");//预设用户登录失败
                    string messageNotInGroupScope = MvcApplication.GetText(Session["language"], "0801318");//设备未加入该范围的打印机组；
                    string textGroup = MvcApplication.GetText(Session["language"], "000177");//组
                    string messageSystemRoleSwitchFailed = MvcApplication.GetText(Session["language"], "0801485");//因痴ae系统角色，用户认证切换至计数器层失败
                    string messageAddSharedAccountFailed = MvcApplication.GetText(Session["language"], "0801470");//添加共有账户失败
                    string messageAddGroupFailed = MvcApplication.GetText(Session["language"], "0801471");//添加组失败
                    string messageAddUsersToGroupFailed = MvcApplication.GetText(Session["language"], "0801473");//给组中用户失败
                    string messageAddRoleFailed = MvcApplication.GetText(Session["language"], "0801472");//添加角色失败
                    string messageAddUsersToRoleFailed = MvcApplication.GetText(Session["language"], "0801474");//给角色添加用户失败
                    string messageAddAuthenticationFailed = MvcApplication.GetText(Session["language"], "0801475");//添加认证失败
                    string messageLogSystemRoleSwitchFailed = MvcApplication.GetText(Session["language"], "0801634");//因chae日志系统角色，用户认证切换至计数器层失败
                    string messageSettingOfUser = textSettingOf + textUser + textSettingOfSuffix;//设置用户成功
                    string messageSettingOfRole = textSettingOf + textRole + textSettingOfSuffix;//设置角色成功
                    string messageSettingOfRule = textSettingOf + textRule + textSettingOfSuffix;//设置映射成功
                    string messageSettingOfHost = textSettingOf + textHost + textSettingOfSuffix;
                    string messageSettingOfDocument = textSettingOf + textDocument + textSettingOfSuffix;
                    string messageSettingOfApplication = textSettingOf + textApplication + textSettingOfSuffix;//设置Application成功
                    string messageSettingOfGroup = textSettingOf + textGroup + textSettingOfSuffix;//设置组成功
                    // modeCount counts the successes of the current device and is reset for each
                    // device.
                    int modeCount = 0;

                    //得到返回结果
                    Dictionary<string, Dictionary<string, string>> result2 = results.AccessControlResultTable;

                    //拼结果表格
                    StringBuilder sb = new StringBuilder();
                    // A fixed header row for device and result, then one row per device key.
                    sb.Append("<table class=\"DataTable\">");
                    sb.Append("<tr class=\"subhead\">");
                    sb.Append("<th width=120>");
                    sb.Append(resultColumnDevice.Trim());
                    sb.Append("</th>");
                    sb.Append("<th width=120>");
                    sb.Append(resultColumnResult.Trim());
                    sb.Append("</th>");
                    sb.Append("</tr>");

                    // Each key of AccessControlResultTable is a device name; its value maps result
                    // items such as "User" or "Connection" to status strings.
                    foreach (KeyValuePair<string, Dictionary<string, string>> item in result2)
                    {
                        modeCount = 0;
                        sb.Append("<tr class=\"odd\">");

                        sb.Append("<td>");
                        sb.Append(item.Key);
                        sb.Append("</td>");

                        sb.Append("<td>");
                        // Entries are visited in the dictionary's enumeration order, which is the
                        // order their lines appear in the cell.
                        foreach (KeyValuePair<string, string> item1 in item.Value)
                        {
                            // "SUCEEDED" is compared literally; any other status string takes the
                            // failure branch.
                            if (item1.Value == "SUCEEDED")
                            {
                                modeCount++;
                                // modeCount reaches the entry count only on the last entry and
                                // only if all entries succeeded, so the success text appears once
                                // per fully successful device. Example: three successes count 1,
                                // 2, 3 and fire on the third; one failure caps the count at 2.
                                if (modeCount == item.Value.Count && flag == false)
                                {
                                    // Every group containing the selected printer is checked;
                                    // Contains depends on how the printer objects compare for
                                    // equality.
                                    foreach (IPrinterGroup item2 in listgroup)
                                    {
                                        List<IPrinter> printerlist = item2.GetPrinters();
                                        if (printerlist.Contains(InitialPrinter))
                                        {
                                            foreach (IPrinter memberPrinter in printerlist)
                                            {
                                                // The selected printer itself is skipped; only other
                                                // members can reveal a mode conflict.
                                                if (!(object.Equals(memberPrinter, InitialPrinter)))
                                                {
                                                    // A member's mode is read from its basic property
                                                    // "OpenApiMode".
                                                    string memberOpenApiMode = memberPrinter.GetBasicProperty("OpenApiMode");
                                                    // check: STANDARD requested with extension editable
                                                    // while the printer was LEGACY and this member is
                                                    // STANDARD. check2: LEGACY requested without
                                                    // extension editing while the printer was STANDARD
                                                    // and this member is not STANDARD.
                                                    bool check = (model.OpenAPIMode == "STANDARD") && (extensionEditable != false) && (modechange == "LEGACY") && (memberOpenApiMode == "STANDARD");
                                                    bool check2 = (model.OpenAPIMode == "LEGACY") && (extensionEditable == false) && (modechange == "STANDARD") && (memberOpenApiMode != "STANDARD");

                                                    if (check || check2)
                                                    {
                                                        // On the first conflicting member, the selected
                                                        // printer leaves that group and the not-in-group
                                                        // message is written; break ends this group's member
                                                        // loop and the next group is still checked.
                                                        PrinterGroupService.DeletePrinterFromGroup(item2.GetGroupId(), int.Parse(model.SelectPrinterID));
                                                        sb.Append(messageNotInGroupScope.Trim());
                                                        sb.Append("</br>");
                                                        break;
                                                    }
                                                }

                                            }
                                        }

                                    }

                                    // Written after any group-removal messages for the same
                                    // device.
                                    sb.Append(textSucceeded.Trim());
                                }

                                // Only a successful "User" entry sets UserAccessResult; continue
                                // skips all failure handling for the entry.
                                if (item1.Key == "User")
                                {
                                    results.UserAccessResult = item1.Value;
                                }
                                continue;
                            }
                            else
                            {
                                // Each failing entry can add its own line; a key not handled below
                                // adds nothing to the cell.
                                if (item1.Key == "Connection")
                                {
                                    // PasswordResult carries the failing connection status; known
                                    // codes map to specific log-on messages and any other code
                                    // falls back to the generic failure text.
                                    results.PasswordResult = item1.Value;
                                    switch (item1.Value)
                                    {
                                        case "JA_LOGINFAILED":
                                        case "JA_INCORRECTPWD":
                                            sb.Append(messageLogOnWrongPassword.Trim());
                                            sb.Append("</br>");
                                            break;
                                        case "JA_LIMITREACHED":
                                            sb.Append(messageLogOnLimitReached.Trim());
                                            sb.Append("</br>");
                                            break;
                                        case "JA_SERVERAUTH":
                                            sb.Append(messageServerAuthNotSupported.Trim());
                                            sb.Append("</br>");
                                            break;
                                        case "JA_CUSTOMROLE":
                                            sb.Append(messagePresetUserLogOnFailed.Trim());
                                            sb.Append("</br>");
                                            break;
                                        default:
                                            sb.Append(textFailed.Trim());
                                            sb.Append("</br>");
                                            break;
                                    }
                                }
                                // Only these two JobaccountMode codes produce messages; other
                                // JobaccountMode failures add no text.
                                if (item1.Key == "JobaccountMode" && item1.Value == "DISABLE_GAIASYSTEMROLE")
                                {
                                    sb.Append(messageSystemRoleSwitchFailed.ToString());
                                    sb.Append("</br>");
                                }
                                if (item1.Key == "JobaccountMode" && item1.Value == "DISABLE_LOGGINGABLE")
                                {
                                    sb.Append(messageLogSystemRoleSwitchFailed.ToString());
                                    sb.Append("</br>");
                                }

                                // Failed settings sections reuse the composite setting texts built
                                // above.
                                if (item1.Key == "User")
                                {
                                    sb.Append(messageSettingOfUser.Trim());
                                    sb.Append("</br>");
                                }

                                if (item1.Key == "Role")
                                {
                                    sb.Append(messageSettingOfRole.ToString());
                                    sb.Append("</br>");
                                }

                                if (item1.Key == "Rules")
                                {
                                    sb.Append(messageSettingOfRule.ToString());
                                    sb.Append("</br>");
                                }

                                if (item1.Key == "Host")
                                {
                                    sb.Append(messageSettingOfHost.Trim());
                                    sb.Append("</br>");
                                }

                                if (item1.Key == "Document")
                                {
                                    sb.Append(messageSettingOfDocument.Trim());
                                    sb.Append("</br>");
                                }


                                if (item1.Key == "Application")
                                {
                                    sb.Append(messageSettingOfApplication.Trim());
                                    sb.Append("</br>");
                                }

                                if (item1.Key == "Group")
                                {
                                    sb.Append(messageSettingOfGroup.Trim());
                                    sb.Append("</br>");
                                }

                                // Each failed add step maps to its own message.
                                if (item1.Key == "AddUser")
                                {
                                    sb.Append(messageAddSharedAccountFailed.Trim());
                                    sb.Append("</br>");
                                }
                                if (item1.Key == "AddUserToRole")
                                {
                                    sb.Append(messageAddUsersToRoleFailed.Trim());
                                    sb.Append("</br>");
                                }
                                if (item1.Key == "AddGroup")
                                {
                                    sb.Append(messageAddGroupFailed.Trim());
                                    sb.Append("</br>");
                                }
                                if (item1.Key == "AddUserToGroup")
                                {
                                    sb.Append(messageAddUsersToGroupFailed.Trim());
                                    sb.Append("</br>");
                                }
                                if (item1.Key == "AddRole")
                                {
                                    sb.Append(messageAddRoleFailed.Trim());
                                    sb.Append("</br>");
                                }
                                if (item1.Key == "AddLdap")
                                {
                                    sb.Append(messageAddAuthenticationFailed.Trim());
                                    sb.Append("</br>");
                                }

                            }




                        }

                        // Since resultstr does not depend on the device, the same card-table
                        // message is appended in every row; each of the five codes maps to its own
                        // text.
                        if (flag == true)
                        {
                            if (resultstr.ToUpper() == "DISABLE_CREATE_CARDTABLE")
                            {
                                sb.Append(messageDuplicateCardFailed.Trim());
                                sb.Append("</br>");
                            }
                            if (resultstr.ToUpper() == "NOT_FOUND_CARDTABLE")
                            {
                                sb.Append(messageCardTableDeleteFailed.Trim());
                                sb.Append("</br>");
                            }
                            if (resultstr.ToUpper() == "OVERLAP_CARDID")
                            {
                                sb.Append(messageResetFailed.Trim());
                                sb.Append("</br>");
                            }
                            if (resultstr.ToUpper() == "EXCEED_MAX_NUM")
                            {
                                sb.Append(messageWrongPassword.Trim());
                                sb.Append("</br>");
                            }
                            if (resultstr.ToUpper() == "FAILED")
                            {
                                sb.Append(messageAlreadySet.Trim());
                                sb.Append("</br>");
                            }
                        }
                        sb.Append("</td>");

                        sb.Append("</tr>");
                    }

                    // The table closes after the last device row; with no devices it holds only
                    // the header.
                    sb.Append("</table>");

                    // The HTML is returned in ResultTable for the client to display.
                    results.ResultTable = sb.ToString();

                    // Clearing the entry lets the next save run instead of being blocked by the
                    // result stored above.
                    Session["DeletePrinterFromGroup"] = null;
                    // The response carries the added entry, PasswordResult, UserAccessResult and
                    // ResultTable on the same result object.
                    return this.Json(results);

                }


            }

        }
    }
}
