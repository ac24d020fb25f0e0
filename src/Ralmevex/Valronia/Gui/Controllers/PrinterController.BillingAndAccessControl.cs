/*
 * Serves the printer billing-formula screens and the access-control screens, with HTML views and
 * JSON endpoints. Billing actions read and write cost formulas through JobAccountEdit and
 * OptionService. BillingAmountCore overlays a stored formula's per-paper values onto master lists
 * of paper sizes, media types and trays. Access-control actions combine users, user groups and
 * names taken from logs, drawn from UserService, SystemSetting and PrinterAccessController, into
 * string tables whose text has backslashes and single quotes escaped for the views. Edit actions
 * load an existing rule only when both a printer ID and a key are supplied.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Web;
using System.Web.Mvc;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Gui.Models;
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Gui.Services.Printer.Interface;
using Ralmevex.Valronia.Gui.Services.Report.Interface;

#endregion

namespace Ralmevex.Valronia.Gui.Controllers
{
    public partial class PrinterController : AbstractController
    {
        [HttpPost]
        public JsonResult DrumAutoCalculate(FormulaModel model)
        {
            // This lookup only decides FormulaExist on the result. int.Parse throws if DrumPrinter
            // is null or not a number, so the client must always send a printer ID to this action.
            FormulaModel tempModel = JobAccountEdit.GetPrinterFormula(
                int.Parse(model.DrumPrinter));

            // The action name is passed to AutoCalculate as its second argument. Every calculated
            // value in the response comes from this call, except FormulaExist, which the next line
            // overwrites.
            FormulaModel resultModel = OptionService.AutoCalculate(model, "DrumAutoCalculate");

            resultModel.FormulaExist = tempModel.FormulaExist;

            return Json(resultModel);
        }

        [HttpPost]
        public JsonResult TonerAutoCalculate(FormulaModel model)
        {

            // Unlike the drum variant, the calculation runs first and the printer lookup is
            // optional. When no toner printer is sent, FormulaExist keeps whatever AutoCalculate
            // put there.
            FormulaModel resultModel = OptionService.AutoCalculate(model, "TonerAutoCalculate");
            if (model.TonerPrinter != null)
            {
                // An empty string passes the null check above but still makes int.Parse throw.
                FormulaModel tempModel = JobAccountEdit.GetPrinterFormula(
                int.Parse(model.TonerPrinter));

                resultModel.FormulaExist = tempModel.FormulaExist;
            }
            return Json(resultModel);
        }
        /// <summary>
        /// グループ削除機能
        /// </summary>
        [HttpPost]
        public void DeletePrinterGroup(PrinterGroupEditModel model)
        {
            // A null or empty group ID turns the whole request into a no-op: nothing is deleted
            // and nothing is unscheduled.
            if (!String.IsNullOrEmpty(model.GroupId))
            {
                // The group record is removed first. The four scheduler calls below then clear the
                // scheduled actions keyed by the same group ID.
                PrinterGroupService.DeleteprinterGroup(int.Parse(model.GroupId));
                
                // Each call removes scheduler entries of one action type for this group. The plain
                // and relative variants of both restriction and job-log schedules are cleared, so
                // that no entry is left referring to the deleted group ID.
                PrinterAccessController.DeleteSchedulerByActionType("GetGroupRestriction", model.GroupId);
                PrinterAccessController.DeleteSchedulerByActionType("GetGroupRestrictionRelative", model.GroupId);
                PrinterAccessController.DeleteSchedulerByActionType("GetGroupJobLog", model.GroupId);
                PrinterAccessController.DeleteSchedulerByActionType("GetGroupJobLogRelative", model.GroupId);
            }
        }

        [HttpPost]
        public ActionResult DeleteAmountConfig(BillingAmountModel model)
        {
            OptionService.DeleteAmountConfig(model);

            // The billing view is rendered by name without a model, as the GET action does.
            return View("BillingAmount");
        }

        [HttpPost]
        public ActionResult DeleteAmount(FormulaModel model)
        {
            // IsDefaultCost stores the bool as text, either "True" or "False". Default cost
            // formulas are never passed to DeleteFormula; only other names are deleted.
            model.IsDefaultCost = JobAccountEdit.IsDefaultCostName(model.CostName).ToString();
            if (!JobAccountEdit.IsDefaultCostName(model.CostName))
            {
                JobAccountEdit.DeleteFormula(model.CostName);
            }

            // The redirect goes through the GET action, which sets TempData["costname"] to an
            // empty string because no cost name is passed.
            return RedirectToAction("BillingAmount", "Printer");
        }

        [HttpPost]
        public ActionResult UpdateAmountConfig(BillingAmountModel model)
        {

            // After OptionService applies the change, the same billing view is rendered by name
            // without a model.
            OptionService.UpdateAmountConfig(model);

            return View("BillingAmount");
        }

        [HttpPost]        
        public JsonResult UpdateAmount(FormulaModel model)
        {
            // SetProperties runs before the dictionaries are rebuilt. The three following lines
            // overwrite PaperTray, PaperSize and PaperType with values parsed from the JSON text
            // the page posts in TrayDataDic, SizeDataDic and TypeDataDic.
            SetProperties(model);
            model.PaperTray = ParseJsonTextToDictionary(model.TrayDataDic);

            model.PaperSize = ParseJsonTextToDictionary(model.SizeDataDic);

            model.PaperType = ParseJsonTextToDictionary(model.TypeDataDic);

            // The formula is saved with the parsed dictionaries. The same model, now containing
            // those dictionaries, is then returned as JSON.
            JobAccountEdit.UpdateFormula(model);

            return Json(model);
        }

        /// <summary>
        /// Toner Usage更新
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult TonerUsageEdit(BillingAmountModel model)
        {
            return View("BillingAmount");
        }

        [HttpGet]
        public ActionResult SizeChange(FormulaTempModel model)
        {
            // GetPaperType receives a list name and an item name. The tray and media actions below
            // call it the same way with their own pairs, "TrayList"/"Tray" and
            // "MediaList"/"Media".
            model.PaperSize = GetPaperType("PaperList", "Paper");

            return View(model);
        }

        [HttpGet]
        public ActionResult TrayChange(FormulaTempModel model)
        {
            model.PaperTray = GetPaperType("TrayList", "Tray");

            return View(model);
        }

        [HttpGet]
        public ActionResult MediaTypeChange(FormulaTempModel model)
        {
            model.PaperType = GetPaperType("MediaList", "Media");

            return View(model);
        }

        [HttpPost]
        public ActionResult PageTypeEdit(FormulaTempModel model)
        {
            return View("BillingAmount");
        }

        [HttpGet]
        public JsonResult GetTonerLimit(int printerid)
        {
            // The limits come back as a string-to-string map. AllowGet is needed for MVC to return
            // JSON in answer to this GET request.
            Dictionary<string, string> limit = GetPrinter.GetTonerLimit(printerid);
            return Json(limit, JsonRequestBehavior.AllowGet);

        }

        [HttpPost]
        public JsonResult GetUserCost(string userid)
        {
            // The cost is returned as a single JSON string, exactly as PrinterAccessController
            // formats it.
            string cost = PrinterAccessController.GetUserCost(userid);
            return Json(cost, JsonRequestBehavior.AllowGet);
        }

        #region 料金関連

        /// <summary>
        /// 料金設定画面を表示する
        /// </summary>
        /// <returns>料金設定画面を表示する</returns>
        [HttpGet]
        public ActionResult BillingAmount(string costname)
        {
            //init select option
            if (String.IsNullOrEmpty(costname))
            {
                // Null becomes an empty string, so TempData always holds a string and never null.
                costname = string.Empty;
            }
            // The name is placed in TempData rather than in a view model, so it is available to a
            // later request within the same session.
            TempData["costname"] = costname;

            return View();
        }
        [HttpGet]
        public ActionResult BillingAmountCore(string costname)
        {
            if (String.IsNullOrEmpty(costname))
            {
                // With no name given, the first entry in the formula select list whose text is a
                // default cost name is used. If no entry matches, costname stays null or empty and
                // is passed to GetFormula unchanged.
                var list = GetSelectFormula();
                if (list != null)
                {
                    foreach (var obj in list.Where(item => JobAccountEdit.IsDefaultCostName(item.Text)))
                    {
                        costname = obj.Text;
                        break;
                    }

                }
            }

            // GetFormula receives the possibly substituted name. Because of this, the selection
            // marking and the IsDefaultCost flag below refer to the formula that was actually
            // loaded.
            FormulaModel model = JobAccountEdit.GetFormula(costname);
            model.SelectFormula = GetSelectFormula();
            // 選択されたのformoulalistをTrue
            foreach (System.Web.Mvc.SelectListItem sel in model.SelectFormula)
            {
                // The comparison is exact and case-sensitive. Each list item whose text equals
                // costname is marked selected.
                if (sel.Text == costname)
                {
                    sel.Selected = true;
                }
            }

            //get printerlist
            IEnumerable<SelectListItem> selectItems = EditPrinterInfoService.GetNoneFxSelectPrinter();

            // All three usage selectors share the same sequence of printer items from
            // EditPrinterInfoService.
            model.TonerUsagePrinter = selectItems;
            model.DrumUsagePrinter = selectItems;
            model.BletUsagePrinter = selectItems;

            // GetProperties returns the model that is used from here on. CostName is then copied
            // from its SelectedAmountName, while IsDefaultCost is computed from costname.
            model = GetProperties(model);
            model.CostName = model.SelectedAmountName;
            model.IsDefaultCost = JobAccountEdit.IsDefaultCostName(costname).ToString();
            #region paper size List
            // The master paper list from GetPaper supplies every size that the page shows. The
            // stored formula only replaces values whose names match, and any size the formula does
            // not mention keeps the value GetPaper gave it.
            var sizeList = GetPaper("PaperList", "Paper");
            if (model.PaperSize != null && model.PaperSize.Count != 0)
            {
                foreach (var paperData in model.PaperSize)
                {
                    foreach (var size in sizeList)
                    {
                        // Every master key must contain a '|', because Split('|')[1] throws when
                        // it is missing. Only the text after the first '|' is compared,
                        // case-insensitively. For example, a master key "3|A4" matches a stored
                        // key "a4", and the stored value then replaces the master value.
                        if (size.Key.ToLower().Split('|')[1].Equals(paperData.Key.ToLower()))
                        {
                            // The break right after this write stops the enumeration of the
                            // collection that was just modified. It also means only the first
                            // matching master key receives the stored value.
                            sizeList[size.Key] = paperData.Value;
                            break;
                        }
                    }
                }

                // Both branches assign the master list, so the view always receives the full set
                // of sizes, whether or not the formula has stored any.
                model.PaperSize = sizeList;
            }
            else
            {
                model.PaperSize = sizeList;
            }
            #endregion
            #region paper type List
            // Media types are merged the same way as paper sizes: the "prefix|name" master keys
            // are matched case-insensitively on the name part.
            var typeList = GetPaper("MediaList", "Media");
            if (model.PaperType != null && model.PaperType.Count != 0)
            {
                foreach (var typeData in model.PaperType)
                {
                    foreach (var type in typeList)
                    {
                        // As with sizes, every master key needs a '|' here, and the break stops
                        // the enumeration right after the write.
                        if (type.Key.ToLower().Split('|')[1].Equals(typeData.Key.ToLower()))
                        {
                            typeList[type.Key] = typeData.Value;
                            break;
                        }
                    }
                }

                model.PaperType = typeList;
            }
            else
            {
                model.PaperType = typeList;
            }

            #endregion
            #region paper tray List
            // Trays follow the same overlay: stored values replace master values wherever the
            // names after '|' match.
            var trayList = GetPaper("TrayList", "Tray");
            if (model.PaperTray != null && model.PaperTray.Count != 0)
            {
                foreach (var trayData in model.PaperTray)
                {
                    foreach (var tray in trayList)
                    {
                        if (tray.Key.ToLower().Split('|')[1].Equals(trayData.Key.ToLower()))
                        {
                            trayList[tray.Key] = trayData.Value;
                            break;
                        }
                    }
                }

                model.PaperTray = trayList;
            }
            else
            {
                model.PaperTray = trayList;
            }
            #endregion
            return View(model);

        }

        /// <summary>
        /// 料金設定画面表示を更新する
        /// </summary>
        /// <returns>料金設定画面を表示する</returns>
        [HttpPost]
        public JsonResult GetPrinterFormula(string printer)
        {
            // int.Parse throws on a null or non-numeric printer value, so the client must send a
            // valid printer ID.
            FormulaModel model = JobAccountEdit.GetPrinterFormula(
                int.Parse(printer));

            // The formula is passed through GetProperties before it is returned as JSON, which is
            // the same step BillingAmountCore applies before rendering the page.
            FormulaModel tempModel = GetProperties(model);

            return Json(tempModel);
        }

        #endregion

        #region 「アクセス制御」「ユーザアクセス制御」操作

        /// <summary>
        /// ページ表示初期化
        /// </summary>
        /// <returns>「アクセス制御」「ユーザアクセス制御」画面表示用</returns>
        [HttpGet]
        public ActionResult AddUserAccessControll(UserAccessControlModel model)
        {
            #region データベース情報取得

            //ユーザのみ
            model.AllUserList = UserService.GetAllUser();
            if (model.AllUserList != null)
            {
                // Super administrators, device managers and auditors are removed in place. After
                // each Remove the index is decremented, because the next user shifts into slot i.
                // For example, in [SuperAdmin, Auditor, Normal], slot 0 is removed twice and the
                // loop then keeps Normal, with no user skipped.
                for (int i = 0; i < model.AllUserList.Count; i++)
                {
                    //総管理を除く
                    if (model.AllUserList[i].GetRealUserType() == Biz.Common.User.UserType.SuperAdmin)
                    {
                        model.AllUserList.Remove(model.AllUserList[i]);
                        i--;
                    }
                        //端末部外者を除く
                    else if (model.AllUserList[i].GetRealUserType() == Biz.Common.User.UserType.DeviceManager)
                    {
                        model.AllUserList.Remove(model.AllUserList[i]);
                        i--;
                    }
                        //監査員を除く
                    else if (model.AllUserList[i].GetRealUserType() == Biz.Common.User.UserType.Auditor)
                    {
                        model.AllUserList.Remove(model.AllUserList[i]);
                        i--;
                    }
                }
            }

            //ユーザグループ
            model.AllUserGroupList = UserService.GetAllUserGroup();

            //Pin作成終わったユーザ
            List<IUser> tempUserList = new List<IUser>();
            // Only users who have a non-empty "Pin" setting stay in AllUserList. The ID list built
            // here still includes the users who are then dropped, and it is reused for the
            // group-name lookup.
            if (model.AllUserList != null)
            {
                //登録ユーザのIDを取得
                List<int> arrUserId = model.AllUserList.Select(u => u.GetUserID()).ToList<int>();

                //Pin作成終わったかどうか
                model.UserPinList = SystemSetting.GetAllUserSetting(arrUserId, "Pin");
                foreach (var user in model.AllUserList)
                {
                    // The key check comes first, so a user with no "Pin" entry at all is dropped
                    // without indexing the dictionary.
                    if (model.UserPinList.Keys.Contains(user.GetUserID())
                        && !(string.IsNullOrEmpty(model.UserPinList[user.GetUserID()])))
                    {
                        tempUserList.Add(user);
                    }
                }
                model.AllUserList = tempUserList;

                //グループ名を取得
                model.UserGroupNameList = UserService.GetUserGroupNameByUserList(arrUserId);

                // loginName(From Log)取得
                model.UserFromLog = PrinterAccessController.GetKaKinProperty("LOGINNAME");
            }

            #endregion

            #region データベース情報をもとに、アクセス制御情報記載し([userId], [userName], [userKind], [strPin])

            // The table holds one row per remaining user, followed by one row per group. Columns
            // are: ID, name, kind, PIN, and group name.
            if (model.AllUserList != null || model.AllUserGroupList != null)
            {
                int _num = 0;
                // Each list counts as zero when null. For example, 3 users with a PIN plus 2
                // groups gives a 5-by-5 array.
                int _count = (model.AllUserList != null ? model.AllUserList.Count : 0) + (model.AllUserGroupList != null ? model.AllUserGroupList.Count : 0);

                model.AllUserArray = new string[_count, 5];

                //ユーザ情報
                if (model.AllUserList != null)
                {
                    foreach (var user in model.AllUserList)
                    {
                        model.AllUserArray[_num, 0] = user.GetUserID().ToString();
                        // Backslashes are doubled before single quotes are escaped. In the other
                        // order, the backslash added in front of a quote would itself be doubled.
                        // Example: O'Neil\x becomes O\'Neil\\x.
                        model.AllUserArray[_num, 1] = user.GetUserName().Replace("\\", "\\\\").Replace("'", "\\'");
                        model.AllUserArray[_num, 2] = "LocalUser";
                        // Every user still in the list passed the PIN filter, so in practice the
                        // PIN column is never "-" here.
                        model.AllUserArray[_num, 3] = string.IsNullOrEmpty(model.UserPinList[user.GetUserID()]) ? "-" : model.UserPinList[user.GetUserID()].Replace("\\", "\\\\").Replace("'", "\\'");
                        model.AllUserArray[_num, 4] = string.IsNullOrEmpty(model.UserGroupNameList[user.GetUserID()]) ? "-" : model.UserGroupNameList[user.GetUserID()].Replace("\\", "\\\\").Replace("'", "\\'");
                        _num++;
                    }
                }
                //グループ情報
                if (model.AllUserGroupList != null)
                {
                    foreach (var userGroup in model.AllUserGroupList)
                    {
                        // The "g." prefix keeps group IDs apart from the plain numeric user IDs in
                        // column 0, and the group type is stored as the kind.
                        model.AllUserArray[_num, 0] = "g." + userGroup.GetGroupID().ToString();
                        model.AllUserArray[_num, 1] = userGroup.GetGroupName().Replace("\\", "\\\\").Replace("'", "\\'");
                        model.AllUserArray[_num, 2] = userGroup.GetGroupType().ToString();
                        model.AllUserArray[_num, 3] = "-";
                        model.AllUserArray[_num, 4] = "-";
                        _num++;
                    }
                }
            }
            
            #endregion

            #region ログイン情報データベース情報をもとに、アクセス制御情報記載し([userId], [userName], [userKind], [strPin])
            // Names taken from logs are stored in their own table, with the escaped name used both
            // as the ID (prefixed "l.") and as the name. The remaining columns hold "-".
            if (model.UserFromLog.Count > 0)
            {
                model.AllUserFromLogArray = new string[model.UserFromLog.Count, 5];
                int _num = 0;
                foreach (var userInfo in model.UserFromLog)
                {
                    model.AllUserFromLogArray[_num, 0] = "l." + userInfo.Replace("\\", "\\\\").Replace("'", "\\'");
                    model.AllUserFromLogArray[_num, 1] = userInfo.Replace("\\", "\\\\").Replace("'", "\\'");
                    model.AllUserFromLogArray[_num, 2] = "-";
                    model.AllUserFromLogArray[_num, 3] = "-";
                    model.AllUserFromLogArray[_num, 4] = "-";
                    _num++;
                }
            }
            
            #endregion

            //「ItemSeparator」「DropdownListFlag」作成、判断
            byte[] itemSeparator = new byte[] { Convert.ToByte(7) };
            // Each byte is turned into a one-character string through ASCII decoding. Per the
            // comments above, strSplitSign[0] holds the item separator and strSplitSign[1] the
            // dropdown-list flag.
            byte[] dropdownList = new byte[] { Convert.ToByte(11) };

            //描述図片フラグ
            model.strSplitSign = new string[2] { Encoding.ASCII.GetString(itemSeparator), Encoding.ASCII.GetString(dropdownList) };

            //return
            return View(model);
        }

        /// <summary>
        /// ページ表示初期化
        /// </summary>
        /// <returns>「アクセス制御」「ユーザアクセス制御」画面表示用</returns>
        public ActionResult EditRoleAccessControll(RoleAccessControlModel model)
        {
            #region データベース情報取得

            //ユーザ取得
            List<IUser> userListTobeCheckTemp = UserService.GetFilterAllUser();
            
            //登録ユーザのIDを取得
            List<int> arrUserId = userListTobeCheckTemp.Select(u => u.GetUserID()).ToList<int>();

            //Pin取得
            Dictionary<int, string> userPinList = SystemSetting.GetAllUserSetting(arrUserId, "Pin");

            //初期化
            string[,] gaiaAllUserList = new string[userListTobeCheckTemp.Count, 8];

            //役割権限取得、追加
            var temp = UserService.GetUserGroupNameByUser(arrUserId);
            // Each row has eight columns: ID, escaped name, "user", PIN (or empty), three empty
            // columns, and the group name. Users without a PIN are kept here, unlike on the user
            // access pages. Both dictionaries are indexed directly, so they must contain every
            // user ID.
            int i = 0;

            //ユーザグループ起動
            foreach (var user in userListTobeCheckTemp)
            {
                gaiaAllUserList[i, 0] = user.GetUserID().ToString();
                gaiaAllUserList[i, 1] = user.GetUserName().Replace("\\", "\\\\").Replace("'", "\\'");
                gaiaAllUserList[i, 2] = "user";
                // Indexing userPinList throws KeyNotFoundException if GetAllUserSetting returned
                // no entry for this user's ID.
                gaiaAllUserList[i, 3] = string.IsNullOrEmpty(userPinList[user.GetUserID()]) ? "" : userPinList[user.GetUserID()];
                gaiaAllUserList[i, 4] = "";
                gaiaAllUserList[i, 5] = "";
                gaiaAllUserList[i, 6] = "";
                gaiaAllUserList[i, 7] = temp[user.GetUserID()];
                i++;
            }

            // The array is stored on the model only after every user row has been filled in.
            model.GaiaAllUserList = gaiaAllUserList;
            
            #endregion
            
            return View(model);
        }

        /// <summary>
        /// ページ表示初期化
        /// </summary>
        /// <returns>「アクセス制御」「ユーザアクセス制御」画面表示用</returns>
        public ActionResult AddRoleAccessControll(RoleAccessControlModel model)
        {
            #region データベース情報取得

            //ユーザ取得
            List<IUser> userListTobeCheckTemp = UserService.GetFilterAllUser();

            //登録ユーザのIDを取得
            List<int> arrUserId = userListTobeCheckTemp.Select(u => u.GetUserID()).ToList<int>();

            //Pin取得
            Dictionary<int, string> userPinList = SystemSetting.GetAllUserSetting(arrUserId, "Pin");

            //初期化
            string[,] gaiaAllUserList = new string[userListTobeCheckTemp.Count, 8];

            //役割権限取得、追加
            var temp = UserService.GetUserGroupNameByUser(arrUserId);
            int i = 0;

            //ユーザグループ起動
            foreach (var user in userListTobeCheckTemp)
            {
                var userID = user.GetUserID();
                // Formatting with the invariant culture keeps the ID digits independent of the
                // server culture. Apart from this, each row is built the same way as in
                // EditRoleAccessControll.
                gaiaAllUserList[i, 0] = userID.ToString(CultureInfo.InvariantCulture);
                gaiaAllUserList[i, 1] = user.GetUserName().Replace("\\", "\\\\").Replace("'", "\\'");
                gaiaAllUserList[i, 2] = "user";
                gaiaAllUserList[i, 3] = string.IsNullOrEmpty(userPinList[user.GetUserID()]) ? "" : userPinList[user.GetUserID()];
                gaiaAllUserList[i, 4] = "";
                gaiaAllUserList[i, 5] = "";
                gaiaAllUserList[i, 6] = "";
                // The group name comes straight from the lookup, without the quote and backslash
                // escaping applied to the user name.
                gaiaAllUserList[i, 7] = temp[user.GetUserID()];
                i++;
            }

            model.GaiaAllUserList = gaiaAllUserList;

            #endregion

            return View(model);
        }

        [HttpGet]
        public ActionResult LDAPauthset(LdapauthsetupModel model)
        {
            return View(model);
        }
        /// <summary>
        /// ユーザ一覧画面からユーザ名を取得
        /// </summary>
        [HttpPost]
        public JsonResult GetUserName(string userID)
        {
            // When userID is null, an empty model is returned. A non-numeric ID makes int.Parse
            // throw.
            var userAccessControlModel = new UserAccessControlModel();
            if (userID != null)
            {
                var user = UserService.GetUser(int.Parse(userID));
                userAccessControlModel.UserName = user.GetUserName();
                var result=user.GetLoginAccount();
                // Only the first login account is used for the auth key; a user with no login
                // accounts gets an empty key.
                if(result.Count>0)
                {
                    var command = result;
                    var loginAccount=command[0];
                    
                    userAccessControlModel.AuthKey = user.GetAuthKey( loginAccount.AuthIdentity);


                }
                else
                {
                    userAccessControlModel.AuthKey = string.Empty;
                }
                // The user kind is sent as its ToString text.
                userAccessControlModel.ObjectType = user.GetUserKind().ToString();
            }

            return Json(userAccessControlModel);
        }

        /// <summary>
        /// 「アクセス制御」「ユーザアクセス制御」編集処理
        /// </summary>
        /// <param name="model">画面情報</param>
        /// <returns>「アクセス制御」「ユーザアクセス制御」画面</returns>
        [HttpGet]
        public ActionResult EditUserAccessControll(UserAccessControlModel model)
        {
            string printerId = model.PrinterID;
            string userID = model.UserID;
            // A stored rule is loaded only when both IDs are present and PrinterAccessController
            // finds one. Otherwise, the bound model is re-rendered as it was posted.
            if (!string.IsNullOrEmpty(printerId) && !string.IsNullOrEmpty(userID))
            {
                UserAccessControlModel userAccessControlModel =
                    PrinterAccessController.GetUserAccessControlModel(model.PrinterID, model.UserID);
                if (userAccessControlModel != null)
                {
                    model = userAccessControlModel;
                }
            }
            return View(model);
        }

        /// <summary>
        /// ページ表示初期化
        /// </summary>
        /// <returns>「アクセス制御」「ユーザアクセス制御」画面表示用</returns>
        [HttpGet]
        public ActionResult EditUserToRoleAccessControll(string printerId, string userID, string userName, string userKind)
        {
            // The query parameters are copied at the start and written onto the new model at the
            // end. Nothing that runs in between sets these properties from them.
            string paramUserID = userID;
            string paramUserName = userName;
            string paramUserKind = userKind;
            var model = new UserAccessControlModel();
            #region データベース情報取得

            //ユーザのみ知る
            model.AllUserList = UserService.GetFilterAllUser();
            if (model.AllUserList != null)
            {
                // This is the same in-place removal as in AddUserAccessControll. The decrement
                // after each Remove stops the next user from being skipped.
                for (int i = 0; i < model.AllUserList.Count; i++)
                {
                    //総管理を除く
                    if (model.AllUserList[i].GetRealUserType() == Biz.Common.User.UserType.SuperAdmin)
                    {
                        model.AllUserList.Remove(model.AllUserList[i]);
                        i--;
                    }
                        //端末部外者を除く
                    else if (model.AllUserList[i].GetRealUserType() == Biz.Common.User.UserType.DeviceManager)
                    {
                        model.AllUserList.Remove(model.AllUserList[i]);
                        i--;
                    }
                        //監査員を除く
                    else if (model.AllUserList[i].GetRealUserType() == Biz.Common.User.UserType.Auditor)
                    {
                        model.AllUserList.Remove(model.AllUserList[i]);
                        i--;
                    }
                }
            }

            //ユーザグループ知る
            model.AllUserGroupList = UserService.GetFilterAllUserGroup();

            //Pin作成終わったユーザ
            List<IUser> tempUserList = new List<IUser>();
            if (model.AllUserList != null)
            {
                //登録ユーザのIDを取得
                List<int> arrUserId = model.AllUserList.Select(u => u.GetUserID()).ToList<int>();

                //Pin作成終わったかどうか
                model.UserPinList = SystemSetting.GetAllUserSetting(arrUserId, "Pin");
                foreach (var user in model.AllUserList)
                {
                    if (model.UserPinList.Keys.Contains(user.GetUserID()) && !(string.IsNullOrEmpty(model.UserPinList[user.GetUserID()])))
                    {
                        tempUserList.Add(user);
                    }
                }
                model.AllUserList = tempUserList;

                //グループ名を取得
                model.UserGroupNameList = UserService.GetUserGroupNameByUserList(arrUserId);
                // loginName(From Log)取得
                model.UserFromLog = PrinterAccessController.GetKaKinProperty("LOGINNAME");
            }

            #endregion

            #region データベース情報をもとに、アクセス制御情報記載し(userId,userName, userKind,strPin)

            if (model.AllUserList != null)
            {
                // Only users are written to this table; the groups loaded above get no rows. The
                // kind column is "user" rather than "LocalUser".
                model.AllUserArray = new string[model.AllUserList.Count, 5];
                int _num = 0;
                foreach (var user in model.AllUserList)
                {
                    model.AllUserArray[_num, 0] = user.GetUserID().ToString();
                    model.AllUserArray[_num, 1] = user.GetUserName().Replace("\\", "\\\\").Replace("'", "\\'");
                    model.AllUserArray[_num, 2] = "user";
                    model.AllUserArray[_num, 3] = string.IsNullOrEmpty(model.UserPinList[user.GetUserID()]) ? "-" : model.UserPinList[user.GetUserID()].Replace("\\", "\\\\").Replace("'", "\\'");
                    model.AllUserArray[_num, 4] = string.IsNullOrEmpty(model.UserGroupNameList[user.GetUserID()]) ? "-" : model.UserGroupNameList[user.GetUserID()].Replace("\\", "\\\\").Replace("'", "\\'");
                    _num++;
                }
            }
            #endregion
            // These request values are written last, so they end up in the view however the lists
            // were filled.
            model.UserID = paramUserID;
            model.UserKind = paramUserKind;
            model.UserName = paramUserName;

            //return
            return View(model);
        }

        /// <summary>
        /// アップロードされたCSVを読み込む
        /// </summary>
        [HttpPost]
        public JsonResult GetCSVFile()
        {
            List<string> list = new List<string>();
            HttpPostedFileBase csvFile = Request.Files["configFile"];
            // No file, or an empty file, gives an empty JSON list.
            if (csvFile != null && csvFile.InputStream.Length > 0)
            {
                StreamReader sr = new StreamReader(csvFile.InputStream);
                string strFile = sr.ReadToEnd();
                sr.Close();
                // Splitting on '\n' and then removing '\r' handles both LF and CRLF files, and
                // empty lines are dropped. Example: "a\r\nb\r\n\r\n" becomes ["a", "b"].
                string[] strFileLeft = strFile.Split('\n');
                if (strFileLeft.Length > 0)
                {
                    for (int i = 0; i < strFileLeft.Length; i++)
                    {
                        if (strFileLeft[i].Contains('\r'))
                        {
                            strFileLeft[i] = strFileLeft[i].Replace("\r", "");
                        }
                        if (!String.IsNullOrEmpty(strFileLeft[i]))
                        {
                            list.Add(strFileLeft[i]);
                        }
                    }
                }
            }
            // The line list is serialized with the content type set to "text/html" instead of the
            // default JSON type.
            return Json(list, "text/html");
        }

        /// <summary>
        /// 「アクセス制御」「ユーザアクセス制御」追加処理（コンピュータ名取得）
        /// </summary>
        /// <returns>結果情報</returns>
        [HttpPost]
        public JsonResult GetComputerName(UserAccessControlModel model)
        {
            //ドメイン取得
            object domainNames = SystemSetting.GetSystemSetting("Collect.DomainName") ?? "";
            // A missing setting becomes an empty string, so the ToString calls below never run on
            // null.
            object logonNames = SystemSetting.GetSystemSetting("Collect.LogonName") ?? "";
            object passWord = SystemSetting.GetSystemSetting("Collect.Password") ?? "";
            // The stored password is decrypted before it is passed on. The domain, logon name and
            // password are handed together to the computer-name query.
            passWord = DecryptedPasswordData(passWord.ToString());
            List<string> computerNameList = PrinterAccessController.GetComputerName(domainNames.ToString(), logonNames.ToString(), passWord.ToString());

            model.ComputerName = computerNameList;
            return Json(model);

        }
        /// <summary>
        /// ドメイン情報取得
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public bool IsDoMainExistX()
        {
            //コンピュータのドメイン名(from Network)
            string computerdoMainName = IPGlobalProperties.GetIPGlobalProperties().DomainName;

            //コンピュータのドメイン名(from DB)
            object networkdoMainName = SystemSetting.GetSystemSetting("Collect.DomainName");
            // The result is false only when the DB domain is missing or "null" and the network
            // domain is non-empty and not "null". Every other combination returns true. Example:
            // DB null and network "corp" gives false; DB "corp" gives true.
            if (networkdoMainName == null || networkdoMainName.ToString().ToLower() == "null")
            {
                if (computerdoMainName != null && computerdoMainName != "")
                {
                    if (computerdoMainName.ToString().ToLower() != "null")
                        return false;
                    else
                        return true;
                }
            }
            return true;
        }
        /// <summary>
        /// 「アクセス制御」「ユーザアクセス制御」追加処理（ユーザ名取得）
        /// </summary>
        /// <returns>結果情報</returns>
        [HttpPost]
        public JsonResult GetComputerUserName(string computerName)
        {
            // The computer name is passed through as received, and the result is returned as JSON.
            var userName = PrinterAccessController.GetComputerUserName(computerName);
            return Json(userName);
        }
        /// <summary>
        /// 「アクセス制御」「ユーザアクセス制御」追加処理(ユーザ情報取得)
        /// </summary>
        /// <returns>結果情報</returns>
        [HttpPost]
        public JsonResult GetUser(UserAccessControlModel model)
        {
            return Json(model);
        }

        /// <summary>
        /// 「アクセス制御」「アプリケーションアクセス制御」追加処理
        /// </summary>
        /// <returns>「アクセス制御」「アプリケーションアクセス制御」画面</returns>
        [HttpGet]
        public ActionResult AddAppAccessControll(AppAccessControlModel model)
        {
            // The application names offered for selection are the values logged under the "APNAME"
            // property.
            model.JobName = PrinterAccessController.GetKaKinProperty("APNAME");
            return View(model);
        }

        /// <summary>
        /// 「アクセス制御」「アプリケーションアクセス制御」編集処理
        /// </summary>
        /// <param name="model">画面情報</param>
        /// <returns>「アクセス制御」「アプリケーションアクセス制御」画面</returns>
        [HttpGet]
        public ActionResult EditAppAccessControll(AppAccessControlModel model)
        {
            // As with users, a stored application rule replaces the bound model only when both
            // keys are set and a rule is found.
            if (!string.IsNullOrEmpty(model.PrinterID) && !string.IsNullOrEmpty(model.AppName))
            {
                AppAccessControlModel appModel =
                    PrinterAccessController.GetAppAccessControlModel(model.PrinterID, model.AppName);
                if (appModel != null)
                {
                    model = appModel;
                }
            }
            return View(model);
        }

        /// <summary>
        /// 「アクセス制御」「ドキュメントアクセス制御」追加処理
        /// </summary>
        /// <returns>「アクセス制御」「ドキュメントアクセス制御」画面</returns>
        [HttpGet]
        public ActionResult AddDocAccessControll(DocAccessControlModel model)
        {
            // The document names come from values logged under the "JOBNAME" property.
            model.JobName = PrinterAccessController.GetKaKinProperty("JOBNAME");
            return View(model);
        }

        /// <summary>
        /// 「アクセス制御」「ドキュメントアクセス制御」編集処理
        /// </summary>
        /// <param name="model">画面情報</param>
        /// <returns>「アクセス制御」「ドキュメントアクセス制御」画面</returns>
        [HttpGet]
        public ActionResult EditDocAccessControll(DocAccessControlModel model)
        {
            // The bound model is replaced only when both PrinterID and DocName are set and a
            // stored document rule is found.
            if (!string.IsNullOrEmpty(model.PrinterID) && !string.IsNullOrEmpty(model.DocName))
            {
                DocAccessControlModel docModel =
                    PrinterAccessController.GetDocAccessControlModel(model.PrinterID, model.DocName);
                if (docModel != null)
                {
                    model = docModel;
                }
            }
            return View(model);
        }

        /// <summary>
        /// 「アクセス制御」「プリンターIPアクセス制御」追加処理
        /// </summary>
        /// <returns>「アクセス制御」「プリンターIPアクセス制御」画面</returns>
        [HttpGet]
        public ActionResult SetPrinterIP()
        {
            return View();
        }

        /// <summary>
        /// 「アクセス制御」「ホストアクセス制御」追加処理
        /// </summary>
        /// <returns>「アクセス制御」「ホストアクセス制御」画面</returns>
        [HttpGet]
        public ActionResult AddHostAccessControll(HostAccessControlModel model)
        {
            // The host names are the logged "COMPUTERNAME" values. Each one is escaped in place
            // below, using the same backslash-then-quote order as the user names.
            model.JobName = PrinterAccessController.GetKaKinProperty("COMPUTERNAME");
            if (model.JobName != null)
            {
                for (int i = 0; i < model.JobName.Count; i++)
                {
                    model.JobName[i] = model.JobName[i].Replace("\\", "\\\\").Replace("'", "\\'");
                }
            }
            return View(model);
        }

        /// <summary>
        /// 「アクセス制御」「ホストアクセス制御」編集処理
        /// </summary>
        /// <param name="model">画面情報</param>
        /// <returns>「アクセス制御」「ホストアクセス制御」画面</returns>
        [HttpGet]
        public ActionResult EditHostAccessControll(HostAccessControlModel model)
        {
            // A stored host rule replaces the bound model only when both keys are set and the
            // lookup returns a rule.
            if (!string.IsNullOrEmpty(model.PrinterID) && !string.IsNullOrEmpty(model.HostName))
            {
                HostAccessControlModel hostModel =
                    PrinterAccessController.GetHostAccessControlModel(model.PrinterID, model.HostName);
                if (hostModel != null)
                {
                    model = hostModel;
                }
            }
            return View(model);
        }
        #endregion
    }
}
