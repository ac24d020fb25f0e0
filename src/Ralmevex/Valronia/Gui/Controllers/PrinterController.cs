/*
 * Serves the printer and printer-group screens of a web front end. Posted schedule settings become
 * add and delete calls on scheduler entries, each keyed by an action type string and a printer or
 * group ID. The same class also lists, refreshes and deletes printers, and fills the
 * group-membership, time-selection and map-upload views. Times travel as '$'-joined strings, and
 * the absolute branches compare the saved list with the submitted one, so only new times are added
 * and only dropped times are deleted. After a relative or absolute change, each handler deletes
 * the other kind for the same target, and the group handlers repeat every change for each printer
 * the group holds at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Ralmevex.Valronia.Biz.SystemMonitor;
using Ralmevex.Valronia.Gui.Models;
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Printer;
using Ralmevex.Valronia.Gui.Services.Report.Interface;
using Ralmevex.Valronia.Biz.Common.Collect;
using System.Web.Script.Serialization;
using Ralmevex.Valronia.Gui.Services.Printer.Interface;
using System.Security.Principal;
using System.Globalization;

namespace Ralmevex.Valronia.Gui.Controllers
{
    /// <summary>
    /// プリンタ情報控制器(デバイス系)
    /// </summary>
    public partial class PrinterController : AbstractController
    {
        /// <summary>訪客密碼設定傳參</summary>
        /// <param name="model">資料捕捉設定畫面項目</param>        
        [HttpPost]
        public void AddRestrictionScheduler(EditPrinterInfoModel model)
        {
            // PrinterInfoSet stores the rest of the edited printer settings first. The schedule
            // logic then reads TimeListRequest2 as the times saved before editing and
            // UpdataTimeRequest2 as the times now submitted, both '$'-joined, as
            // TimeOfGetRestriction prepares them.
            this.PrinterInfoSet(model);
            // One SchedulerObject is filled differently by each branch, and arrayTime gathers the
            // time strings handed to the add call.
            SchedulerObject s = new SchedulerObject();
            List<string> arrayTime = new List<string>();

            // When TimeListRequest2 is null or empty, TimeList2 keeps whatever the model binder
            // set, possibly null, which the absolute branch checks for below.
            if (!string.IsNullOrEmpty(model.TimeListRequest2))
            {
                model.TimeList2 = model.TimeListRequest2.Split('$').ToList();
            }

            // "OFF" clears the schedules. Any other value is treated as "on", and TimerBase2 picks
            // relative or absolute timing; a value other than "Relative" falls to the absolute
            // branch.
            if (model.PrintControlValue == "OFF")
            {
                // Only the absolute entries named in TimeList2 (the previously saved times) are
                // removed, while every relative entry for the printer goes on the next line.
                PrinterAccessController.DeleteRestrictionScheduler(model.TimeList2, model.PrinterID);
                PrinterAccessController.DeleteSchedulerByActionType("GetRestrictionRelative", model.PrinterID);
            }
            else if (model.TimerBase2 == "Relative")
            {
                // An empty hour is stored as "0", so hour "" with minute "30" saves ExecuteHour
                // "0"; a null hour is not equal to string.Empty and is stored as null.
                s.ExecuteHour = (model.ExecuteHour2 == string.Empty) ? "0" : model.ExecuteHour2;
                s.ExecuteMinite = model.ExecuteMinite2;
                s.TimerBase = model.TimerBase2;
                s.PrinterID = model.PrinterID;
                s.ActionType = "GetRestrictionRelative";
                s.Repeat = RepeatUnit.Custom.ToString();
                string tmp = model.ExecuteHour2 + ":" + model.ExecuteMinite2;
                arrayTime.Add(tmp);
                // The order matters: the old relative entry is deleted before the new one is
                // added, so repeated saves replace rather than pile up. Then the absolute
                // "GetRestriction" entries are cleared, leaving the relative schedule as the only
                // one.
                PrinterAccessController.DeleteSchedulerByActionType("GetRestrictionRelative", model.PrinterID);
                PrinterAccessController.AddRestrictionScheduler(s, arrayTime);
                PrinterAccessController.DeleteSchedulerByActionType("GetRestriction", model.PrinterID);
            }
            else
            {
                // Absolute schedules repeat daily at each listed time under the action type
                // "GetRestriction".
                s.TimerBase = "Absolute";
                s.ActionType = "GetRestriction";
                s.Repeat = RepeatUnit.Day.ToString();
                s.PrinterID = model.PrinterID;
                List<string> updataTimeList = new List<string>();
                List<string> deletelist = new List<string>();
                if (!string.IsNullOrEmpty(model.UpdataTimeRequest2))
                {
                    updataTimeList = model.UpdataTimeRequest2.Split('$').ToList();
                }

                // arrayTime receives the submitted times that were not already saved. Example:
                // saved TimeList2 ["08:00","12:00"] and submitted "12:00$18:00" give arrayTime
                // ["18:00"] and, below, deletelist ["08:00"]; "12:00" is left untouched.
                if (model.TimeList2 != null)
                {
                    arrayTime.AddRange(updataTimeList.Where((updataTime) => { return !model.TimeList2.Contains(updataTime); }));
                }
                else
                {
                    // With no saved list, every submitted time counts as new, and nothing is
                    // queued for deletion because deletelist is filled only when TimeList2 is
                    // non-null.
                    arrayTime = updataTimeList;
                }

                if (model.TimeList2 != null)
                {
                    deletelist.AddRange(model.TimeList2.Where((time) => { return !updataTimeList.Contains(time); }));
                }

                // The add and delete calls run only when their lists are non-empty, so
                // resubmitting an unchanged list makes neither call.
                if (arrayTime.Any())
                {
                    PrinterAccessController.AddRestrictionScheduler(s, arrayTime);
                }

                if (deletelist.Any())
                {
                    PrinterAccessController.DeleteRestrictionScheduler(deletelist, model.PrinterID);
                }

                // The relative entry is removed even when no time changed, which is how switching
                // from relative to absolute takes effect.
                PrinterAccessController.DeleteSchedulerByActionType("GetRestrictionRelative", model.PrinterID);
            }
        }

        /// <summary>グループのジョブログ更新周期の設定</summary>
        /// <param name="model">資料捕捉設定画像アイテム</param>
        [HttpPost]
        public void AddGroupJobLogScheduler(PrinterGroupEditModel model)
        {
            // Scheduler entries for the group itself carry model.GroupId as their PrinterID.
            // TimeListRequest and UpdataTimeRequest hold the saved and the submitted times, diffed
            // the same way as in AddRestrictionScheduler.
            SchedulerObject s = new SchedulerObject();
            List<string> arrayTime = new List<string>();
            s.PrinterID = model.GroupId;

            if (!string.IsNullOrEmpty(model.TimeListRequest))
            {
                model.TimeList = model.TimeListRequest.Split('$').ToList();
            }

            // グループに所属するプリンター
            IPrinterGroup group = this.PrinterGroupService.GetPrinterGroup(Convert.ToInt32(model.GroupId));
            // The member list is read once, and every branch loops over it. Printers that join the
            // group later get no entries from this call.
            List<IPrinter> printerList = group.GetPrinters();

            // "OFF" removes both group action types. For each member printer it also removes the
            // saved absolute times listed in TimeList and every relative job-log entry.
            if (model.PrinterLog == "OFF")
            {
                // グループジョブ情報更新OFF時はグループ、グループに所属するプリンターのジョブログ収集を削除
                PrinterAccessController.DeleteSchedulerByActionType("GetGroupJobLog", model.GroupId);
                PrinterAccessController.DeleteSchedulerByActionType("GetGroupJobLogRelative", model.GroupId);

                foreach (IPrinter printer in printerList)
                {
                    int prnId = printer.GetPrinterID();
                    PrinterAccessController.DeleteJobLogScheduler(model.TimeList, prnId.ToString());
                    PrinterAccessController.DeleteSchedulerByActionType("GetJobLogRelative", prnId.ToString());
                }
            }
            else if (model.TimerBase == "Relative")
            {
                // This uses the same empty-hour rule as the single-printer handler: "" becomes
                // "0", and null is kept.
                s.ExecuteHour = (model.ExecuteHour == string.Empty) ? "0" : model.ExecuteHour;
                s.ExecuteMinite = model.ExecuteMinite;
                s.TimerBase = model.TimerBase;
                s.ActionType = "GetGroupJobLogRelative";
                s.Repeat = RepeatUnit.Custom.ToString();
                string time = model.ExecuteHour + ":" + model.ExecuteMinite;
                arrayTime.Add(time);
                // The group's relative entry is replaced first, and its absolute entries are
                // removed afterwards. The same delete, add, delete order is then applied to each
                // printer.
                PrinterAccessController.DeleteSchedulerByActionType("GetGroupJobLogRelative", model.GroupId);
                PrinterAccessController.AddJobLogScheduler(s, arrayTime);
                PrinterAccessController.DeleteSchedulerByActionType("GetGroupJobLog", model.GroupId);

                // グループに更新周期を設定、プリンターに所属する場合はプリンターの更新周期はグループの更新周期に合わせる
                foreach (IPrinter printer in printerList)
                {
                    int prnId = printer.GetPrinterID();
                    PrinterAccessController.DeleteSchedulerByActionType("GetJobLogRelative", prnId.ToString());

                    // s is reused, and only ActionType and PrinterID change per printer. So every
                    // member gets the group's hour, minute, TimerBase and Repeat, but s no longer
                    // describes the group after the loop.
                    s.ActionType = "GetJobLogRelative";
                    s.PrinterID = prnId.ToString();
                    PrinterAccessController.AddJobLogScheduler(s, arrayTime);
                    PrinterAccessController.DeleteSchedulerByActionType("GetJobLog", prnId.ToString());
                }
            }
            else
            {
                // Absolute group entries use the action type "GetGroupJobLog" and repeat daily.
                s.TimerBase = "Absolute";
                s.ActionType = "GetGroupJobLog";
                s.Repeat = RepeatUnit.Day.ToString();
                List<string> updataTimeList = new List<string>();
                List<string> deletelist = new List<string>();

                if (!string.IsNullOrEmpty(model.UpdataTimeRequest))
                {
                    updataTimeList = model.UpdataTimeRequest.Split('$').ToList();
                }

                // arrayTime takes the submitted times not in the saved TimeList, and deletelist
                // takes the saved times no longer submitted. Example: saved ["09:00"], submitted
                // "09:00$21:00" give additions ["21:00"] and no deletions.
                if (model.TimeList != null)
                {
                    arrayTime.AddRange(updataTimeList.Where((updataTime) => { return !model.TimeList.Contains(updataTime); }));
                }
                else
                {
                    arrayTime = updataTimeList;
                }

                if (model.TimeList != null)
                {
                    deletelist.AddRange(model.TimeList.Where((time) => { return !updataTimeList.Contains(time); }));
                }

                // 時間が追加された場合
                if (arrayTime.Any())
                {
                    // The group entry must be added before the loop, because the loop overwrites
                    // ActionType and PrinterID in the shared s for each printer.
                    PrinterAccessController.AddJobLogScheduler(s, arrayTime);

                    // グループに更新周期を設定、プリンターに所属する場合はプリンターの更新周期はグループの更新周期に合わせる
                    foreach (IPrinter printer in printerList)
                    {
                        int prnId = printer.GetPrinterID();
                        // Resetting TimerBase and Repeat on each pass gives every printer an
                        // absolute daily "GetJobLog" entry at the same new times as the group, and
                        // any relative entry for that printer is removed right after.
                        s.TimerBase = "Absolute";
                        s.ActionType = "GetJobLog";
                        s.Repeat = RepeatUnit.Day.ToString();
                        s.PrinterID = prnId.ToString();
                        PrinterAccessController.AddJobLogScheduler(s, arrayTime);
                        PrinterAccessController.DeleteSchedulerByActionType("GetJobLogRelative", prnId.ToString());
                    }
                }

                // 時間が削除された場合
                if (deletelist.Any())
                {
                    // The group's entries are deleted under the ID "g." + GroupId, for example
                    // "g.5" for group 5, while member printers are addressed by their bare numeric
                    // ID.
                    PrinterAccessController.DeleteJobLogScheduler(deletelist, "g." + model.GroupId);

                    foreach (IPrinter printer in printerList)
                    {
                        int prnId = printer.GetPrinterID();
                        PrinterAccessController.DeleteJobLogScheduler(deletelist, prnId.ToString());
                    }
                }

                // The group's relative entry is cleared even when neither list changed. Member
                // printers lose their relative entries only inside the add loop above.
                PrinterAccessController.DeleteSchedulerByActionType("GetGroupJobLogRelative", model.GroupId);
            }
        }

        /// <summary>グループの訪客利用設定の設定</summary>
        /// <param name="model">資料捕捉設定画像アイテム</param>
        [HttpPost]
        public void AddGroupRestrictionScheduler(PrinterGroupEditModel model)
        {
            // This mirrors AddGroupJobLogScheduler for access-restriction schedules. It uses
            // TimeListRequest2, UpdataTimeRequest2, PrintGroupControlValue and TimerBase2, with
            // the action types GetGroupRestriction/GetRestriction and their Relative forms.
            SchedulerObject s = new SchedulerObject();
            List<string> arrayTime = new List<string>();
            s.PrinterID = model.GroupId;

            if (!string.IsNullOrEmpty(model.TimeListRequest2))
            {
                model.TimeList2 = model.TimeListRequest2.Split('$').ToList();
            }

            // グループに所属するプリンター
            IPrinterGroup group = this.PrinterGroupService.GetPrinterGroup(Convert.ToInt32(model.GroupId));
            List<IPrinter> printerList = group.GetPrinters();

            // "OFF" removes both group restriction action types. For each member printer it also
            // removes the absolute times named in TimeList2 and every relative restriction entry.
            if (model.PrintGroupControlValue == "OFF")
            {
                // アクセス制限更新OFF時はグループ、グループに所属するプリンターのアクセス制限更新の収集を削除
                PrinterAccessController.DeleteSchedulerByActionType("GetGroupRestriction", model.GroupId);
                PrinterAccessController.DeleteSchedulerByActionType("GetGroupRestrictionRelative", model.GroupId);

                foreach (IPrinter printer in printerList)
                {
                    int prnId = printer.GetPrinterID();
                    PrinterAccessController.DeleteRestrictionScheduler(model.TimeList2, prnId.ToString());
                    PrinterAccessController.DeleteSchedulerByActionType("GetRestrictionRelative", prnId.ToString());
                }
            }
            else if (model.TimerBase2 == "Relative")
            {
                // An empty hour is stored as "0" and a null hour stays null, as in the other
                // relative branches.
                s.ExecuteHour = (model.ExecuteHour2 == string.Empty) ? "0" : model.ExecuteHour2;
                s.ExecuteMinite = model.ExecuteMinite2;
                s.TimerBase = model.TimerBase2;
                s.ActionType = "GetGroupRestrictionRelative";
                s.Repeat = RepeatUnit.Custom.ToString();
                string time = model.ExecuteHour2 + ":" + model.ExecuteMinite2;
                arrayTime.Add(time);
                // The order is delete the old group relative entry, add the new one, then remove
                // the group's absolute entries. The loop below repeats this per printer with the
                // shared s.
                PrinterAccessController.DeleteSchedulerByActionType("GetGroupRestrictionRelative", model.GroupId);
                PrinterAccessController.AddRestrictionScheduler(s, arrayTime);
                PrinterAccessController.DeleteSchedulerByActionType("GetGroupRestriction", model.GroupId);

                // グループに更新周期を設定、プリンターに所属する場合はプリンターの更新周期はグループの更新周期に合わせる
                foreach (IPrinter printer in printerList)
                {
                    int prnId = printer.GetPrinterID();
                    PrinterAccessController.DeleteSchedulerByActionType("GetRestrictionRelative", prnId.ToString());

                    s.ActionType = "GetRestrictionRelative";
                    s.PrinterID = prnId.ToString();
                    PrinterAccessController.AddRestrictionScheduler(s, arrayTime);
                    PrinterAccessController.DeleteSchedulerByActionType("GetRestriction", prnId.ToString());
                }
            }
            else
            {
                // Absolute group restriction entries repeat daily under "GetGroupRestriction".
                s.TimerBase = "Absolute";
                s.ActionType = "GetGroupRestriction";
                s.Repeat = RepeatUnit.Day.ToString();
                List<string> updataTimeList = new List<string>();
                List<string> deletelist = new List<string>();

                if (!string.IsNullOrEmpty(model.UpdataTimeRequest2))
                {
                    updataTimeList = model.UpdataTimeRequest2.Split('$').ToList();
                }

                // Only new times go to arrayTime and only dropped times go to deletelist. Example:
                // saved ["07:00","19:00"] and submitted "19:00" give no additions and deletion
                // ["07:00"].
                if (model.TimeList2 != null)
                {
                    arrayTime.AddRange(updataTimeList.Where((updataTime) => { return !model.TimeList2.Contains(updataTime); }));
                }
                else
                {
                    arrayTime = updataTimeList;
                }

                if (model.TimeList2 != null)
                {
                    deletelist.AddRange(model.TimeList2.Where((time) => { return !updataTimeList.Contains(time); }));
                }


                if (arrayTime.Any())
                {
                    // The group entry is added while s still holds the group ID. The loop then
                    // rewrites s for each printer, adding the same times as absolute daily
                    // "GetRestriction" entries and dropping that printer's relative entry.
                    PrinterAccessController.AddRestrictionScheduler(s, arrayTime);


                    // グループに更新周期を設定、プリンターに所属する場合はプリンターの更新周期はグループの更新周期に合わせる
                    foreach (IPrinter printer in printerList)
                    {
                        int prnId = printer.GetPrinterID();
                        s.TimerBase = "Absolute";
                        s.ActionType = "GetRestriction";
                        s.Repeat = RepeatUnit.Day.ToString();
                        s.PrinterID = prnId.ToString();
                        PrinterAccessController.AddRestrictionScheduler(s, arrayTime);
                        PrinterAccessController.DeleteSchedulerByActionType("GetRestrictionRelative", prnId.ToString());
                    }
                }

                if (deletelist.Any())
                {
                    // The group's removed times are deleted under "g." + GroupId, and each member
                    // printer's under its plain ID.
                    PrinterAccessController.DeleteRestrictionScheduler(deletelist, "g." + model.GroupId);

                    foreach (IPrinter printer in printerList)
                    {
                        int prnId = printer.GetPrinterID();
                        PrinterAccessController.DeleteRestrictionScheduler(deletelist, prnId.ToString());
                    }
                }

                // The group's relative restriction entry is always cleared on the absolute path,
                // even with no changes.
                PrinterAccessController.DeleteSchedulerByActionType("GetGroupRestrictionRelative", model.GroupId);
            }
        }

        /// <summary>全印刷装置⇒全印刷機削除</summary>
        /// <param name="printerId">プリンタID</param>
        /// <param name="groupId">領域ID</param>
        /// <param name="modelClass">領域型番(空白可)</param>
        /// <param name="modelStatus">状態(空白可)</param>
        /// <param name="modelView">表示種別</param>
        /// <returns>全印刷機</returns>
        [HttpGet]
        public ActionResult DeletePrinter(int? printerId, string groupId, string modelClass, string modelStatus, string modelView)
        {
            // A missing printerId skips deletion but still renders the list. The list is always
            // rebuilt with sort key "IP" in ascending order, whatever sort the screen last used.
            ActionResult rstActionResult;
            using (this.PrinterListService)
            {
                if (printerId.HasValue)
                {
                    this.PrinterListService.DeletePrinter(printerId.Value);
                }

                rstActionResult = this.View("PrinterList", this.CreatePrinterListModel(groupId, modelClass, modelStatus, modelView, "IP", "asc"));
            }

            return rstActionResult;
        }

        /// <summary>プリンタジョブログ情報を削除するかどうかを確認する</summary>
        /// <param name="printerIdList">プリンターIDリスト</param>
        /// <param name="joblogflag">ジョブログ削除フラグ</param>
        /// <returns>プリンタジョブログ情報を削除するかどうかを確認する</returns>
        public string GetPrinterDeleteFlag(string printerIdList, string joblogflag)
        {
            // printerIdList must be non-empty and end with one trailing character, which Remove
            // drops. For example, "3,7," becomes ["3","7"]. An empty string makes Remove(-1, 1)
            // throw ArgumentOutOfRangeException.
            bool rstIsPrinterDeleteFlag = false;

            using (this.PrinterListService)
            {
                List<string> lstPrinterIdList = printerIdList.Remove(printerIdList.Length - 1, 1).Split(',').ToList();

                foreach (string tmpid in lstPrinterIdList)
                {
                    // Removing from the list inside foreach is safe only because break follows at
                    // once, so the loop stops at the first empty ID. Example: "3,,7," gives
                    // ["3","","7"]; schedules for 3 are deleted, "" is removed, and 7 gets no
                    // schedule deletion but is still passed to the service.
                    if (string.IsNullOrEmpty(tmpid))
                    {
                        lstPrinterIdList.Remove(tmpid);
                        break;
                    }

                    // Both the absolute and the relative restriction schedules are removed for
                    // each ID before the service is asked, whatever flag it then returns.
                    this.PrinterAccessController.DeleteSchedulerByActionType("GetRestriction", tmpid);
                    this.PrinterAccessController.DeleteSchedulerByActionType("GetRestrictionRelative", tmpid);
                }

                if (lstPrinterIdList.Count > 0)
                {
                    // bool.Parse accepts only "true" or "false" in any letter case, and throws
                    // FormatException otherwise. It is skipped when no IDs remain.
                    rstIsPrinterDeleteFlag = this.PrinterListService.GetPrinterDeleteFlag(lstPrinterIdList, (bool.Parse(joblogflag)));
                }
            }

            // The flag is returned as lowercase "true" or "false" text. It is "false" when the
            // list ends up empty.
            return rstIsPrinterDeleteFlag.ToString().ToLower();
        }

        /// <summary>プリンター状況前画面削除リストに</summary>
        /// <param name="printerIdList">プリンターIDリスト</param>
        /// <param name="userFlag">ユーザーフラグ</param>
        /// <param name="printerFlag">プリンターフラグ</param>
        /// <returns>プリンター状況提示情報</returns>
        [HttpPost]
        public JsonResult DeletePrinterList(string printerIdList, string userFlag, string printerFlag)
        {
            // This returns JSON "0" when no IDs remain. IDs are parsed exactly as in
            // GetPrinterDeleteFlag, including the trailing-character trim and the stop at the
            // first empty entry, but no schedules are touched here.
            string rst = "0";

            using (this.PrinterListService)
            {
                List<string> lstPrinterIdList = printerIdList.Remove(printerIdList.Length - 1, 1).Split(',').ToList();

                foreach (string tmpid in lstPrinterIdList)
                {
                    if (string.IsNullOrEmpty(tmpid))
                    {
                        lstPrinterIdList.Remove(tmpid);
                        break;
                    }
                }

                if (lstPrinterIdList.Count > 0)
                {
                    rst = this.PrinterListService.DeletePrinterAndLog(lstPrinterIdList, userFlag, printerFlag);
                }
            }

            return this.Json(rst);
        }


        /// <summary>プリンタ状況表示</summary>
        /// <param name="model">プリンタ状況表</param>
        /// <returns>プリンタ状況当画面</returns>
        [HttpPost]
        public ActionResult PrinterList(PrinterListModel model)
        {
            // The model is serialized by hand with MaxJsonLength set to int.MaxValue, so a long
            // printer list is not rejected by JavaScriptSerializer's default length limit. The
            // sort key is fixed to "IP", while the sort direction comes from the request.
            PrinterListModel printerListModel = this.CreatePrinterListModel(model.GroupId, model.ModelClass, model.StatusCode, model.ViewCode, "IP", model.SortType);

            return new ContentResult()
            {
                Content = new JavaScriptSerializer() { MaxJsonLength = int.MaxValue }.Serialize(printerListModel),
                ContentType = "application/json"
            };
        }

        /// <summary>プリンタステータス</summary>
        /// <returns>モデル</returns>
        [HttpGet]
        public ActionResult PrinterList()
        {
            return this.View();
        }

        /// <summary>プリンタステータス当画面</summary>
        /// <param name="model">モデル</param>
        /// <param name="pagekind">TempData値</param>
        /// <returns>[プリンタ状況]ページ</returns>
        public ActionResult PrinterListCore(PrinterListModel model, string pagekind)
        {
            // The refresh period is TimeDeviceInfo multiplied by 60, so "5" gives 300. An empty
            // value or "0" falls back to RESEARCHTIMER, and a non-numeric value makes int.Parse
            // throw.
            CommunicateSettingModel commsetting = this.OptionService.GetCommunicationSetting();
            int printerListTime = string.IsNullOrEmpty(commsetting.TimeDeviceInfo) == false && commsetting.TimeDeviceInfo != "0" ? int.Parse(commsetting.TimeDeviceInfo) * 60 : RESEARCHTIMER;

            // A null GroupId becomes "0", and this is the only request value carried into a
            // freshly built model.
            string groupId = model.GroupId ?? "0";

            // A model that already has Result is rendered unchanged. Only a model without Result
            // is rebuilt, and only then is pagekind stored in TempData.
            if (model.Result == null)
            {
                if (!string.IsNullOrEmpty(pagekind))
                {
                    this.TempData["pagekind"] = pagekind;
                }

                // The initial list is sorted by the "s_IP" key in ascending order, across all
                // groups and models via SystemCode.ALLVALUE.
                var dicSort = new Dictionary<string, string> {
                    {"s_IP", "Asc"}
                };

                using (this.PrinterListService)
                {
                    model = new PrinterListModel
                    {
                        Groups = this.PrinterListService.GetAllPrinterGroupName(),
                        Models = this.PrinterListService.GetModelClassByGroupId(),
                        Status = this.PrinterListService.GetAllPrinterStatus(),
                        ViewType = this.PrinterListService.GetPrinterViewType(),
                        Result = this.PrinterListService.GetAllPrinterList(SystemCode.ALLVALUE, SystemCode.ALLVALUE, "AllPrinterList_Custom", dicSort),
                        AggCode = "AllPrinterList",
                        ResearchTimer = printerListTime,
                        GroupId = groupId
                    };
                    // IsAliveDeviceInfo is copied only when non-empty, so the model's default
                    // stays otherwise. TimerBaseDeviceInfo is copied as is, even when null.
                    if (!string.IsNullOrEmpty(commsetting.IsAliveDeviceInfo))
                    {
                        model.IsAliveDeviceInfo = commsetting.IsAliveDeviceInfo;
                    }
                    model.TimerBaseDeviceInfo = commsetting.TimerBaseDeviceInfo;

                    var lstPrinter = GetPrinter.GetAllPrinter();

                    // The view is told there are no printers when the lookup returns null or an
                    // empty list.
                    TempData["HaveNoPrinter"] = lstPrinter == null || lstPrinter.Count == 0;
                }
            }

            return this.View(model);
        }

        /// <summary>表示種別の変化後、リストの更新</summary>
        /// <param name="viewCode">表示種別</param>
        /// <returns>現在リストによって、状態情報を取得する</returns>
        [HttpGet]
        public string AjaxGetPrinterList(string viewCode)
        {
            string result;
            using (PrinterListService)
            {
                result = PrinterListService.AjaxGetPrinterList(viewCode);
            }

            return result;
        }


        /// <summary>プリンタステータスを求めて。プログラムを実行する</summary>
        /// <param name="model">モデル</param>
        /// <returns>プリンタステータス</returns>
        [HttpPost]
        public ActionResult PrinterListRefresh(PrinterListModel model)
        {
            using (this.PrinterListService)
            {
                // Data collection is triggered before the list model is rebuilt. The rebuilt list
                // sorts by "IP" and keeps the request's group, model, status, view and sort
                // direction.
                this.PrinterListService.CollectionAllPrinterData();               
                return this.View("PrinterList", this.CreatePrinterListModel(model.GroupId, model.ModelClass, model.StatusCode, model.ViewCode, "IP", model.SortType));
            }
        }

        /// <summary>
        /// プリンタグループ（API連携、AGENT機能利用）の利用可否を取得
        /// </summary>
        /// <param name="PrinterIDs">プリンタIDリスト、形式: カンマ区切り文字列</param>
        /// <returns>取得結果：API_STANDARD、API_LEGACY、AGENT、用途：グループ登録可能対象プリンタのOpenAPIバージョンなど
        /// model：取得出来ない、用途：人間の認識が可能な各国の言葉遣い
        /// </returns>
        [HttpPost]
        public string GetPrinterGroupMode(string a,string PrinterIDs)
        {
            // A null result from the service is reported as "notsupport", so the caller always
            // gets a non-null string.
            string result;
            using (this.AddPrinterToGroupService)
            {
                result = AddPrinterToGroupService.GetPrintersMode( PrinterIDs );
            }
            return result ?? "notsupport";
        }

        /// <summary>印刷装置を原画面グループに取り、グループ</summary>
        /// <param name="groupId">印刷装置グループID</param>
        /// <param name="groupName">印刷装置グループ名称</param>
        /// <param name="subPrintersSelectResult">選択印刷機リスト</param>
        /// <returns>印刷装置を原画面グループに取り、グループ</returns>

        [HttpGet]
        public ActionResult AddPrinterToGroup(int? groupId, string groupName, string subPrintersSelectResult)
        {
            AddPrinterToGroupModel model;

            using (this.AddPrinterToGroupService)
            {
                if (groupId.HasValue)
                {
                    // groupMode defaults to empty and is worked out from the members' OpenAPI
                    // modes. It is empty for a group with no printers.
                    string groupMode = string.Empty;
                    try
                    {
                        IPrinterGroup group = this.PrinterGroupService.GetPrinterGroup(groupId.Value);
                        List<IPrinter> printerList = group.GetPrinters();
                        // Each member is cast to Printer. If a member is not a Printer, or any
                        // lookup throws, the catch below keeps whatever groupMode was reached so
                        // far.
                        foreach (Printer printer in printerList)
                        {
                            var mode = PrinterEx.GetOpenAPIMode((IPrinter)printer);
                            //いずれかのプリンターが拡張機能有効、他プリンターが拡張機能有効or無効、或は拡張機能未登録の場合に分類
                            if (mode == "STANDARD")
                            {
                                groupMode = "STANDARD";
                                break;
                            }
                            else if (mode == "LEGACY")
                            {
                                groupMode = "LEGACY";
                                break;
                            }
                            else if (mode == "AGENT")
                            {
                                // printer == printerList[0] compares references, so it is true
                                // only for the list's first element.
                                groupMode = printer == printerList[0] || groupMode == "AGENT" ? "AGENT" : String.Empty;
                            }
                            else
                            {
                                groupMode = String.Empty;
                            }
                        }
                        if (string.IsNullOrEmpty(groupMode))
                        {
                            groupMode = String.Empty;
                        }
                    }
                    catch (Exception)
                    {
                        //例外エラーの場合改修しない
                    }
                    // For an existing group the name comes from the service, and AutoCommit is
                    // "True", since bool.ToString gives "True".
                    model = new AddPrinterToGroupModel
                    {
                        GroupName = this.AddPrinterToGroupService.GetGroupName(groupId),
                        AllPrinterResult = this.AddPrinterToGroupService.GetAllPrinterResult(groupId, "AllPrinter"),
                        GetGroupSubPrinter = this.AddPrinterToGroupService.GetAllPrinterResult(groupId, "SubPrinter"),
                        AutoCommit = true.ToString(CultureInfo.InvariantCulture),
                        GroupApiMode = groupMode,
                    };
                }
                else
                {
                    // Without a groupId the posted groupName is shown as is, no API mode applies,
                    // and AutoCommit stays unset.
                    model = new AddPrinterToGroupModel
                    {
                        GroupName = groupName,
                        AllPrinterResult = this.AddPrinterToGroupService.GetAllPrinterResult(groupId, "AllPrinter"),
                        GetGroupSubPrinter = this.AddPrinterToGroupService.GetAllPrinterResult(groupId, "SubPrinter"),
                        GroupApiMode = String.Empty,
                    };
                }

                return this.View(model);
            }
        }

        /// <summary>印刷装置をグループに追加</summary>
        /// <param name="model">印刷機モデル</param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult AddPrinterToGroup(AddPrinterToGroupModel model)
        {
            using (this.PrinterGroupService)
            {
                // Convert.ToInt32 turns a null GroupId into 0 and throws on non-numeric text. The
                // response body is empty.
                this.PrinterGroupService.SaveGroup(Convert.ToInt32(model.GroupId), model.SelectPrinterIdResult);
                return this.Content(String.Empty);
            }
        }

        /// <summary>訪客設定確認ボタンホバリング時に、前確認機能が無効なっている印刷機あるかを判明する</summary>
        /// <param name="PrinterIDs">プリンタID(複数の場合、$で区分け、例:'0000001','0000001$0000002')</param>
        /// <returns>result true: 禁止された、false: 禁止なし。</returns>
        [HttpPost]
        public string GetDisabledPrintRoleNameMsgFlag(string PrinterIDs)
        {
            // PrinterIDs is split on '$', for example "0000001$0000002" becomes two IDs. A null
            // value throws before the service is called.
            string result = "false";

            using (this.EditPrinterInfoService)
            {
                //印刷機IDを$でスプリットして、印印刷機ID配列を作成します
                var printeridarray = PrinterIDs.Split('$').ToList();
                // The service's boolean is returned as lowercase "true" or "false".
                result = EditPrinterInfoService.GetDisabledPrintRoleNameMsgFlag(printeridarray).ToString().ToLower();
            }

            return result;
        }

        /// <summary>集まりを更新するジョブログ時間選択画面を表示</summary>
        /// <param name="printerId">印刷機ID</param>
        /// <param name="type">タイプ</param>
        /// <returns></returns>
        public ActionResult TimeOfGetJobLog(string printerId, string type)
        {
            // A null printerId renders an empty model. type "group" reads the group's
            // "GetGroupJobLog" times, and any other value reads the per-printer "GetJobLog" times.
            EditPrinterInfoModel infoModel = new EditPrinterInfoModel();

            if (printerId != null)
            {
                infoModel.TimeList = this.PrinterAccessController.GetJobLogScheduler(type == "group" ? "GetGroupJobLog" : "GetJobLog", printerId);
                infoModel.PrinterID = printerId;
                if (infoModel.TimeList.Any())
                {
                    // The first returned entry is dropped, and the rest are joined with '$'.
                    // Example: [first,"08:00","12:00"] gives "08:00$12:00$", and the trailing '$'
                    // is trimmed below.
                    infoModel.TimeList.Remove(infoModel.TimeList[0]);
                    foreach (string itemtime in infoModel.TimeList)
                    {
                        infoModel.TimeListRequest += itemtime + "$";
                    }
                }

                if (!string.IsNullOrEmpty(infoModel.TimeListRequest))
                {
                    infoModel.TimeListRequest = infoModel.TimeListRequest.Substring(0, infoModel.TimeListRequest.Length - 1);
                }

                // TimeListRequest and UpdataTimeRequest start out equal, forming the saved
                // baseline that the POST handlers diff against once the screen edits the submitted
                // list.
                infoModel.UpdataTimeRequest = infoModel.TimeListRequest;
            }

            return this.View(infoModel);
        }

        /// <summary>集まり訪客設定の時間選択画面を表示</summary>
        /// <param name="printerId">印刷機ID</param>
        /// <param name="type">タイプ</param>
        /// <returns></returns>
        public ActionResult TimeOfGetRestriction(string printerId, string type)
        {
            // This is the restriction counterpart of TimeOfGetJobLog. It uses TimeList2 and
            // TimeListRequest2, and chooses "GetGroupRestriction" for type "group" and
            // "GetRestriction" otherwise.
            EditPrinterInfoModel infoModel = new EditPrinterInfoModel();

            if (printerId != null)
            {
                infoModel.TimeList2 = this.PrinterAccessController.GetRestrictionScheduler(type == "group" ? "GetGroupRestriction" : "GetRestriction", printerId);
                infoModel.PrinterID = printerId;
                if (infoModel.TimeList2.Any())
                {
                    // As with the job-log times, the first returned entry is dropped before the
                    // rest are '$'-joined and the trailing '$' is trimmed.
                    infoModel.TimeList2.Remove(infoModel.TimeList2[0]);
                    foreach (string itemtime in infoModel.TimeList2)
                    {
                        infoModel.TimeListRequest2 += itemtime + "$";
                    }
                }

                if (!string.IsNullOrEmpty(infoModel.TimeListRequest2))
                {
                    infoModel.TimeListRequest2 = infoModel.TimeListRequest2.Substring(0, infoModel.TimeListRequest2.Length - 1);
                }

                // Both request fields hold the same saved times. This is the baseline that
                // AddRestrictionScheduler and AddGroupRestrictionScheduler compare against.
                infoModel.UpdataTimeRequest2 = infoModel.TimeListRequest2;
            }

            return this.View(infoModel);
        }

        /// <summary>訪客権限の設定画面を表示</summary>
        /// <param name="printerId">印刷機ID</param>
        /// <param name="type">タイプ</param>
        /// <returns></returns>
        public ActionResult GuestPermisionSet(string printerId, string type)
        {
            return this.View();
        }

        /// <summary>前端に古くなる画像情報の画面のポップアップを要求し、「印刷装置⇒デバイスと印刷機⇒したメインニュース」画面が表示される場合以下の処理</summary>
        /// <param name="printerId">プリンターID</param>
        /// <returns>true：メール発送しない、その他のケース全てがfalse</returns>
        [HttpPost]
        public bool NotifyPrinterTime(string printerId)
        {
            // The result is passed straight from PrinterAccessController.
            return this.PrinterAccessController.NotifyPrinterTime(printerId);
        }

        /// <summary>印刷装置グループ印刷機図を登録画面を表示</summary>
        /// <returns></returns>
        [HttpGet]
        public ActionResult PrinterGroupMapAdd()
        {
            AddPrinterGroupMapModel model = new AddPrinterGroupMapModel();
            return this.View(model);
        }

        /// <summary>アプロード図製造MAP情報紹介テーブル</summary>
        /// <param name="model"></param>
        /// <returns>uploadの図處理実行結果</returns>
        [HttpPost]
        public JsonResult PrinterGroupMapAdd(AddPrinterGroupMapModel model)
        {
            using (this.MapService)
            {
                // The map is created from every file in the request's Files collection. The
                // returned name and ID are copied into the posted model, with the ID formatted
                // using the invariant culture.
                var mapupload = MapService.AddPrinterMap(Request.Files);

                model.FileName = mapupload.Name;
                model.MapId = mapupload.MapId.ToString(CultureInfo.InvariantCulture);
                // The map list comes from PrinterGroupService, which this using block does not
                // dispose.
                model.MapList = PrinterGroupService.MapsItemView();

                // The model is sent as a JSON body with the content type "text/html" instead of
                // "application/json".
                return this.Json(model, "text/html");
            }
        }
    }
}
