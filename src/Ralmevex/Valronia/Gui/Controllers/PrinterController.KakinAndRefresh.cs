/*
 * Answers HTTP POST actions and helpers for printer management. It reads device properties and PJL
 * job-log settings through EditPrinterInfoService to report whether printers support and enable
 * the feature checks. It builds and refreshes printer list models through PrinterListService,
 * saves printer configuration as a key/value dictionary, refreshes access restrictions per printer
 * or per group, and builds user and group pick lists. Printer sets arrive as '$'-separated ID
 * strings and are handled one ID at a time. The two month-length tables are shared static state
 * read only by the cut-off date calculation.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web.Mvc;
using System.Linq;
using System.Collections;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System.IO;
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Gui.Services.Printer.Interface;

namespace Ralmevex.Valronia.Gui.Controllers
{
    public partial class PrinterController : AbstractController
    {
        /// <summary>
        /// Returns true only when the property dictionary has a non-empty KakinVersion longer than
        /// 25 characters whose character at index Length - 26 is '1'. A missing key, an empty value
        /// or a shorter string gives false.
        /// </summary>
        [HttpPost]
        public bool GetPrinterKakinVersion(string printerID)
        {
            Dictionary<string, string> printerDictionary = this.EditPrinterInfoService.GetPrinterProperty(printerID);
            if (printerDictionary.ContainsKey("KakinVersion"))
            {
                string kakinVersion = printerDictionary["KakinVersion"];
                if (!string.IsNullOrEmpty(kakinVersion))
                {
                    if (kakinVersion.Length > 25)
                    {
                        // The index is Length - 7 - 19 = Length - 26, so the length check above
                        // keeps it at zero or more; for a 30-character value, the character at
                        // index 4 is tested.
                        if (kakinVersion[kakinVersion.Length - "FUFUFUF".Length - 19].Equals('1'))
                        {
                            return true;
                        }
                    }

                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Counts how many of the '$'-separated IDs pass GetPrinterKakinVersion. Each ID triggers
        /// its own property lookup, and a null argument throws on Split before any lookup.
        /// </summary>
        [HttpPost]
        public int checkPrinterKakinVersion(string printerIDs)
        {
            List<string> printerList = printerIDs.Split('$').ToList();
            int result = 0;
            foreach (string printerid in printerList)
            {
                if (this.GetPrinterKakinVersion(printerid))
                {
                    result++;
                }
            }

            return result;
        }

        /// <summary>
        /// Days per month, indexed by month minus one, with 29 for February at index 1; read by
        /// CalculateCutOffDate.
        /// </summary>
        private static int[] leapYear = new int[] { 31, 29, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
        /// <summary>
        /// The same table for common years, with 28 days for February.
        /// </summary>
        private static int[] averageYear = new int[] { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };

        /// <summary>
        /// Asks PJL for one setting name and returns its value, or "OFF" when the returned
        /// dictionary lacks that name, so the caller always gets a string.
        /// </summary>
        [HttpPost]
        public string GetJoblogAcquireStatus(string printer, string type)
        {
            List<string> types = new List<string> { type };
            Dictionary<string, string> joblogStatus = this.GetJoblogAcquireStatusEntity(printer, types);
            if (joblogStatus.ContainsKey(type))
            {
                return joblogStatus[type];
            }
            else
            {
                return "OFF";
            }
        }

        /// <summary>
        /// Takes a list so that several setting names can be requested in one PJL call.
        /// </summary>
        private Dictionary<string, string> GetJoblogAcquireStatusEntity(string printer, List<string> types)
        {
            return this.EditPrinterInfoService.GetPrinterInfoFromPJL(printer, types);
        }

        [HttpPost]
        public JsonResult GetKakinVersionValue(string belongPriter)
        {
            return this.Json(this.GetKakinVersionValueEntity(belongPriter));
        }

        /// <summary>
        /// Scans the '$'-separated printer IDs and sets two string flags, "TRUE" or "FALSE". The
        /// first is set when a printer in job-account mode 3 has IsVelrotroKakinLogSuport TRUE and
        /// IsAcquireLogsOnlyMode ON. The second is set when such a printer has IsPrinterControl
        /// TRUE and IsAcquireLogsMode ON. Once a flag is TRUE it stays TRUE. Null or empty input
        /// skips the loop and returns both flags as "FALSE".
        /// </summary>
        private Models.GetControlByOtherDeviceDataInGroup GetKakinVersionValueEntity(string belongPriterString)
        {
            string isEnableAcessControlAlert = "FALSE";
            string isEnableServiceReceiveAlert = "FALSE";
            string[] belongPriters = (belongPriterString ?? string.Empty).Split('$');
            // Both PJL settings are requested together, so one call serves both checks for the
            // same printer.
            List<string> types = new List<string> { "IsAcquireLogsOnlyMode", "IsAcquireLogsMode" };
            if (!string.IsNullOrEmpty(belongPriterString))
            {
                foreach (string printerID in belongPriters)
                {
                    // Stops early once both flags are set, since later printers cannot change the
                    // result.
                    if (isEnableAcessControlAlert == "TRUE" && isEnableServiceReceiveAlert == "TRUE")
                    {
                        break;
                    }

                    // Any failure for one printer, such as int.Parse rejecting a non-numeric ID,
                    // moves on to the next printer and leaves the flags as they were.
                    try
                    {
                        // These per-printer caches reset on every iteration. Null or empty means
                        // not yet fetched, which lets the second check reuse what the first one
                        // loaded.
                        Dictionary<string, string> deviceProperty = null;
                        Dictionary<string, string> joblogStatus = null;
                        string jobaccountmode = string.Empty;
                        if (isEnableAcessControlAlert == "FALSE")
                        {
                            jobaccountmode = this.EditPrinterInfoService.GetPrinterSetting(int.Parse(printerID), "jobaccountmode");
                            if (jobaccountmode == "3")
                            {
                                deviceProperty = this.EditPrinterInfoService.GetPrinterProperty(printerID);
                                // Both keys must be present and both values must match; the values
                                // are upper-cased invariantly, so "on" or "True" also count.
                                joblogStatus = this.EditPrinterInfoService.GetPrinterInfoFromPJL(printerID, types);

                                //两个值都要判断 才能用 （是否是kakin型号 ： 是否设置kakin规则）
                                if (deviceProperty.ContainsKey("IsVelrotroKakinLogSuport") && joblogStatus.ContainsKey("IsAcquireLogsOnlyMode") &&
                                    deviceProperty["IsVelrotroKakinLogSuport"].ToUpperInvariant() == "TRUE" &&
                                    joblogStatus["IsAcquireLogsOnlyMode"].ToUpperInvariant() == "ON")
                                {
                                    isEnableAcessControlAlert = "TRUE";
                                }
                            }
                        }

                        if (isEnableServiceReceiveAlert == "FALSE")
                        {
                            //说明isEnableAcessControlAlert为真（不执行上述if判断 调用次数减少） 但是我们需要重新拿到jobcountmode
                            if (string.IsNullOrEmpty(jobaccountmode))
                            {
                                jobaccountmode = this.EditPrinterInfoService.GetPrinterSetting(int.Parse(printerID), "jobaccountmode");
                            }
                            if (jobaccountmode == "3")
                            {
                                // These are null here only when the first check was skipped
                                // because its flag was already TRUE; otherwise the dictionaries
                                // loaded above are reused without another service call.
                                if (deviceProperty == null)
                                {
                                    deviceProperty = this.EditPrinterInfoService.GetPrinterProperty(printerID);
                                }

                                if (joblogStatus == null)
                                {
                                    joblogStatus = this.EditPrinterInfoService.GetPrinterInfoFromPJL(printerID, types);
                                }

                                if (deviceProperty.ContainsKey("IsPrinterControl") && joblogStatus.ContainsKey("IsAcquireLogsMode") &&
                                    deviceProperty["IsPrinterControl"].ToUpperInvariant() == "TRUE" &&
                                    joblogStatus["IsAcquireLogsMode"].ToUpperInvariant() == "ON")
                                {
                                    isEnableServiceReceiveAlert = "TRUE";
                                }
                            }
                        }
                    }
                    catch
                    {
                        continue;
                    }
                }
            }

            // The access-control flag fills the NoOn property and the service-receive flag fills
            // the NoOff property.
            Models.GetControlByOtherDeviceDataInGroup result = new Models.GetControlByOtherDeviceDataInGroup
            {
                BelongMemberOnOtherServiceNoOnAcessControlAlert = isEnableAcessControlAlert,
                BelongMemberOnOtherServiceNoOffAcessControlAlert = isEnableServiceReceiveAlert
            };
            return result;
        }

        /// <summary>
        /// 刷新打印机组编辑页面
        /// </summary>
        /// <param name="model">页面实体信息</param>
        /// <param name="groupID">打印机组Id</param>
        /// <returns>打印机组编辑页面</returns>
        [HttpPost]
        public JsonResult RefreshPrinterGroupEdit(Models.PrinterGroupEditModel model, int groupID)
        {
            // The using disposes the object returned by PrinterGroupService once the group's
            // access model is loaded, even though the load itself goes through
            // PrinterAccessController.
            using (this.PrinterGroupService)
            {
                model.PrinterAccessControlModel = this.PrinterAccessController.GetPrinterGroupAccess(groupID);
            }

            // The device password is decrypted before serialisation, so the edit page receives the
            // decrypted value.
            model.PrinterAccessControlModel.DevicePassword = AbstractController.DecryptedPasswordData(model.PrinterAccessControlModel.DevicePassword);

            return this.Json(model);
        }

        /// <summary>
        /// 创建打印机一览实体
        /// </summary>
        /// <param name="groupId">打印机组Id</param>
        /// <param name="modelClass">机型树Id</param>
        /// <param name="modelStatus">状态树code</param>
        /// <param name="viewCode">当前操作树code（对应打印机组树、机型、状态）</param>
        /// <param name="sortField">排序列</param>
        /// <param name="sortType">排序类型</param>
        /// <returns>打印机一览实体</returns>
        private Models.PrinterListModel CreatePrinterListModel(string groupId, string modelClass, string modelStatus, string viewCode, string sortField, string sortType)
        {
            using (IPrinterListService printerListService = this.PrinterListService)
            {
                // Inputs are normalised first: a missing group or the literal string "null"
                // becomes "0", which stands for all groups.
                if (string.IsNullOrEmpty(groupId) || groupId == "null")
                {
                    groupId = "0";
                }

                // In the all-groups case the view code gets an "All" prefix; for example, "Status"
                // becomes "AllStatus" and an empty code becomes "AllPrinterList". The PrinterList
                // default below therefore only applies to a real group.
                if (groupId == "0")
                {
                    if (string.IsNullOrEmpty(viewCode))
                    {
                        viewCode = "AllPrinterList";
                    }
                    else
                    {
                        viewCode = "All" + viewCode;
                    }
                }

                if (string.IsNullOrEmpty(viewCode))
                {
                    viewCode = "PrinterList";
                }

                if (string.IsNullOrEmpty(modelClass))
                {
                    modelClass = "0";
                }

                if (string.IsNullOrEmpty(modelStatus))
                {
                    modelStatus = "0";
                }

                // A status of OK, in any letter case, becomes an empty string rather than "0", so
                // the all-status substitution below does not apply and the empty code is passed on
                // as is.
                if (modelStatus.ToUpper().Equals("OK"))
                {
                    modelStatus = string.Empty;
                }

                // The model keeps the normalised page values, "0" included, while the query below
                // uses SystemCode.ALLVALUE in place of "0". The page and the service therefore see
                // different codes for the same filter.
                Models.PrinterListModel model = new Models.PrinterListModel
                {
                    Groups = this.PrinterListService.GetAllPrinterGroupName(),
                    Models = this.PrinterListService.GetModelClassByGroupId(),
                    Status = this.PrinterListService.GetAllPrinterStatus(),
                    ViewType = this.PrinterListService.GetPrinterViewType(),
                    GroupId = groupId,
                    ModelClass = modelClass,
                    StatusCode = modelStatus,
                    ViewCode = viewCode
                };

                // Throws FormatException when groupId is not numeric; null and "null" were already
                // mapped to 0 above.
                int id = int.Parse(model.GroupId);
                string status = modelStatus;
                if (modelClass == "0")
                {
                    modelClass = SystemCode.ALLVALUE;
                }

                if (model.StatusCode == "0")
                {
                    status = SystemCode.ALLVALUE;
                }

                // The sort column is prefixed with "s_"; for example, sortField "Name" with
                // sortType "asc" gives the single entry s_Name → asc.
                Dictionary<string, string> sortCondition = new Dictionary<string, string>
                {
                    { "s_"+sortField, sortType }
                };

                // Group 0 queries all printers and replaces GroupId with ALLVALUE; any other ID
                // queries only that group. AggCode records which of the two lists was built.
                if (id == 0)
                {
                    model.GroupId = SystemCode.ALLVALUE;
                    model.Result = this.PrinterListService.GetAllPrinterList(modelClass, status, viewCode, sortCondition);
                    model.AggCode = "AllPrinterList";
                    return model;
                }
                else
                {
                    model.Result = this.PrinterListService.GetPrinterList(id, modelClass, status, viewCode, sortCondition);
                    model.AggCode = "PrinterList";
                    return model;
                }
            }
        }

        /// <summary>
        /// 打印机配置信息
        /// </summary>
        /// <param name="model">机器信息</param>
        /// <returns>是否成功</returns>
        private bool PrinterInfoSet(Models.EditPrinterInfoModel model)
        {
            // These entries are always written. Empty SNMP communities default to "public", the IP
            // is trimmed (a null IP throws), and the remaining values go in as given, null
            // included.
            Dictionary<string, string> dictionary = new Dictionary<string, string>
            {
                { "ReadSNMPCommunity", string.IsNullOrEmpty(model.ReadSNMPCommunity) ? "public" : model.ReadSNMPCommunity},
                { "WriteSNMPCommunity", string.IsNullOrEmpty(model.WriteSNMPCommunity) ? "public" : model.WriteSNMPCommunity},
                { "IP", model.PrinterIP.Trim() },
                { "PrinterId", model.PrinterID },
                { "Config.Location", model.Location },
                { "Number.AssetNumber", model.AssetNumber },
                { "Config.Contacter", model.Contacter },
                { "Discovery.Name", model.PrinterName }
            };
            // Optional settings are added only when non-empty, so a blank field leaves its key out
            // of the dictionary passed to the save.
            if (!string.IsNullOrEmpty(model.Contact))
            {
                dictionary.Add("Contact", model.Contact);
            }

            if (!string.IsNullOrEmpty(model.Group))
            {
                dictionary.Add("Group", model.Group);
            }

            if (!string.IsNullOrEmpty(model.PrinterStatus))
            {
                dictionary.Add("PrinterStatus", model.PrinterStatus);
            }

            if (!string.IsNullOrEmpty(model.SNMPCommunity))
            {
                dictionary.Add("SNMPCommunity", model.SNMPCommunity);
            }

            if (!string.IsNullOrEmpty(model.ModelClass))
            {
                dictionary.Add("ModelClass", model.ModelClass);
            }

            if (!string.IsNullOrEmpty(model.WebPassword))
            {
                dictionary.Add("WebPassword", model.WebPassword);
            }

            if (!string.IsNullOrEmpty(model.SnmpVersion))
            {
                dictionary.Add("SnmpVersion", model.SnmpVersion);
            }

            if (!string.IsNullOrEmpty(model.SnmpV3Mode))
            {
                dictionary.Add("SnmpV3Mode", model.SnmpV3Mode);
            }

            if (!string.IsNullOrEmpty(model.Usage))
            {
                dictionary.Add("Usage", model.Usage);
            }

            if (!string.IsNullOrEmpty(model.V1Community))
            {
                dictionary.Add("V1Community", model.V1Community);
            }

            if (!string.IsNullOrEmpty(model.V3Authentication))
            {
                dictionary.Add("V3Authentication", model.V3Authentication);
            }

            if (!string.IsNullOrEmpty(model.V3Community))
            {
                dictionary.Add("V3Community", model.V3Community);
            }

            if (!string.IsNullOrEmpty(model.V3Privacy))
            {
                dictionary.Add("V3Privacy", model.V3Privacy);
            }

            if (!string.IsNullOrEmpty(model.V3UserName))
            {
                dictionary.Add("V3UserName", model.V3UserName);
            }

            // Maker, the version fields and the serial number are stored under keys prefixed with
            // Config. or Number., unlike the SNMP settings above.
            if (!string.IsNullOrEmpty(model.Maker))
            {
                dictionary.Add("Config.Maker", model.Maker);
            }

            if (!string.IsNullOrEmpty(model.NICVersion))
            {
                dictionary.Add("Config.NICVersion", model.NICVersion);
            }

            if (!string.IsNullOrEmpty(model.CuVersion))
            {
                dictionary.Add("Config.CuVersion", model.CuVersion);
            }

            if (!string.IsNullOrEmpty(model.PuVersion))
            {
                dictionary.Add("Config.PuVersion", model.PuVersion);
            }

            if (!string.IsNullOrEmpty(model.ScannerVersion))
            {
                dictionary.Add("Config.ScannerVersion", model.ScannerVersion);
            }

            if (!string.IsNullOrEmpty(model.SerialNumber))
            {
                dictionary.Add("Number.SerialNumber", model.SerialNumber);
            }

            if (!string.IsNullOrEmpty(model.Trap))
            {
                dictionary.Add("Trap", model.Trap);
            }

            // For this printer type, the SNMP communities and trap port are also written to an ini
            // file under the Gaia.AbsPath setting. These writes use the model values as entered,
            // not the "public" defaults used in the dictionary.
            if (model.IsFxPrinter)
            {
                string absPath = this.SystemSetting.GetSystemSetting("Gaia.AbsPath") as string;
                string fxIni = System.IO.Path.Combine(absPath, "xml\\ComApi\\opja0004.ini");
                WritePrivateProfileString("snmp", "readcommunity", model.ReadSNMPCommunity, fxIni);
                WritePrivateProfileString("snmp", "writecommunity", model.WriteSNMPCommunity, fxIni);
                WritePrivateProfileString("snmp", "trapport", model.SNMPTrapPort, fxIni);
            }

            // The cost formula is set before the dictionary save, and its outcome does not affect
            // the return value, which comes only from TrySavePrinterDictionary. PrinterID must
            // parse as an integer for both calls.
            this.JobAccountEdit.SetPrinterFormula(int.Parse(model.PrinterID), model.SelectCostName);
            return this.EditPrinterInfoService.TrySavePrinterDictionary(int.Parse(model.PrinterID), dictionary);
        }

        /// <summary>
        /// 取得用户列表
        /// </summary>
        /// <returns>用户列表</returns>
        private IList<SelectListItem> GetUserList()
        {
            using (IUserService userService = this.UserService)
            {
                // Excludes SLAM users and the two account names listed.
                List<IUser> userList = this.UserService.GetAllUser().FindAll(p => p.GetUserType() != UserType.SLAM && p.GetUserName() != "spsvevaticadmin" && p.GetUserName() != "spsvmpsadmin");
                List<IUserGroup> userGroupList = this.UserService.GetAllUserGroup();
                // Users come first, with their numeric ID as the value. Groups follow with a "g."
                // prefix so the two ID spaces cannot collide; for example, user 5 gives "5" and
                // group 5 gives "g.5".
                List<SelectListItem> userSelectList = userList.Select(user => new SelectListItem { Text = user.GetUserName(), Value = user.GetUserID().ToString(CultureInfo.InvariantCulture) }).ToList();
                userSelectList.AddRange(userGroupList.Select(userGroup => new SelectListItem { Text = userGroup.GetGroupName(), Value = "g." + userGroup.GetGroupID() }));
                return userSelectList;
            }
        }

        /// <summary>
        /// 获取AD除外的用户列表
        /// </summary>
        /// <returns>AD除外的用户列表</returns>
        private IList<SelectListItem> GetUserExceptADList()
        {
            // Unlike GetUserList, this excludes only SLAM users by type and keeps the two named
            // accounts. It also lists groups before users.
            List<IUser> userList = this.UserService.GetAllUser().FindAll(p => p.GetUserType() != UserType.SLAM);
            List<IUserGroup> userGroupList = this.UserService.GetAllUserGroup();

            // AD groups and AD users are dropped by comparing enum names as strings, so renaming
            // those enum members would silently stop the filtering.
            List<SelectListItem> userSelectList = userGroupList.Where(userGroup => userGroup.GetGroupType().ToString() != "ADGroup").Select(userGroup => new SelectListItem { Text = userGroup.GetGroupName(), Value = "g." + userGroup.GetGroupID() }).ToList();

            userSelectList.AddRange(userList.Where(user => user.GetUserKind().ToString() != "ADUser").Select(user => new SelectListItem { Text = user.GetUserName(), Value = user.GetUserID().ToString(CultureInfo.InvariantCulture) }));
            return userSelectList;
        }

        /// <summary>
        /// 刷新一览
        /// </summary>
        /// <param name="model">打印机一览信息</param>
        [HttpPost]
        public void AjaxPrinterListRefresh(Models.PrinterListModel model)
        {
            using (IPrinterListService printerListService = this.PrinterListService)
            {
                // Forwards the page's current group, model class, status and view code as-is,
                // without the normalisation that CreatePrinterListModel applies; the action
                // returns nothing to the caller.
                Dictionary<string, string> flag = new Dictionary<string, string>
                {
                    { "groupid", model.GroupId },
                    { "modelclass", model.ModelClass },
                    { "status", model.StatusCode },
                    { "viewCode", model.ViewCode }
                };
                this.PrinterListService.AjaxCollectionAllPrinterData(flag);
            }
        }

        /// <summary>
        /// 刷新权限
        /// </summary>
        /// <param name="model">打印机编辑页面信息</param>
        /// <returns>是否刷新成功</returns>
        [HttpPost]
        public JsonResult RefreshRestriction(Models.EditPrinterInfoModel model)
        {
            // A non-numeric PrinterID throws before any refresh is attempted.
            bool flag = this.PrinterAccessController.RefreshRestrictionNow(int.Parse(model.PrinterID));

            return this.Json(flag);
        }

        /// <summary>
        /// 刷新权限
        /// </summary>
        /// <param name="model">打印机编辑页面信息</param>
        /// <returns>是否刷新成功</returns>
        [HttpPost]
        public JsonResult RefreshGroupRestriction(Models.PrinterGroupEditModel model)
        {
            // Stays true when the group or its printer list is null, so a missing group reports
            // success.
            bool flag = true;

            IPrinterGroup printerGroup = this.PrinterGroupService.GetPrinterGroup(Convert.ToInt32(model.GroupId));
            if (printerGroup != null)
            {
                List<IPrinter> printerList = printerGroup.GetPrinters();
                if (printerList != null)
                {
                    foreach (IPrinter printer in printerList)
                    {
                        // Each result overwrites the previous one, so only the last printer
                        // decides the reply; for example, results true, false, true give true.
                        flag = this.PrinterAccessController.RefreshRestrictionNow(printer.GetPrinterID());
                    }
                }
            }

            return this.Json(flag);
        }

        /// <summary>
        /// 支出截至日の初期値 - 计算结账日
        /// </summary>
        /// <returns>带时分秒、月的now.月 + 结账日的日期</returns>
        private DateTime CalculateCutOffDate()
        {
            // Builds today's date at midnight, then clamps the configured CutOffDay to the length
            // of the current month.
            DateTime nowDate = DateTime.Now;
            DateTime now = new DateTime(nowDate.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
            // The setting must parse as an integer; calling ToString on a null setting throws.
            int cutOfDay = int.Parse(this.SystemSetting.GetSystemSetting("CutOffDay").ToString());
            int temp = cutOfDay;
            // Gregorian leap-year rule: divisible by 4 but not by 100, or divisible by 400.
            if ((now.Year % 4 == 0 && now.Year % 100 != 0) || now.Year % 400 == 0)
            {
                // For example, CutOffDay 31 gives 30 in April, 29 in a leap-year February and 28
                // in any other February; a value of 15 is kept as is.
                if (cutOfDay > leapYear[now.Month - 1])
                {
                    temp = leapYear[now.Month - 1];
                }
            }
            else
            {
                if (cutOfDay > averageYear[now.Month - 1])
                {
                    temp = averageYear[now.Month - 1];
                }
            }

            // The result always falls in the current month, so it can lie before today; a
            // CutOffDay below 1 makes this constructor throw.
            return new DateTime(now.Year, now.Month, temp, 0, 0, 0);
        }

        /// <summary>
        /// Saves the selected printer ID.
        /// </summary>
        /// <param name="printerId">The printer id.</param>
        [HttpPost]
        public void SaveSelectPrinterID(string printerId)
        {
            this.SystemSetting.GetSystemSetting("AcessControlSelectPrinter");
            // Overwrites the stored selection with the ID exactly as given, so the latest call
            // wins.
            this.SystemSetting.SetSystemSetting("AcessControlSelectPrinter", printerId);
        }
    }
}
