/*
 * Decides whether a printer group's edit form differs from what is already stored, returning true
 * as soon as one check finds a difference and false otherwise. The general group fields are
 * compared on their own, while the access-control comparison runs three block checks in a fixed
 * order: job accounting, access-control mode, then print access control. Those blocks go on into
 * schedule, guest-permission, per-user and per-role comparisons. Several checks turn null or empty
 * values into defaults in place, on both the model and the stored objects, before comparing, so
 * callers see those defaults afterwards. Stored values come from PrinterAccessController,
 * PrinterGroupService, the group object and an ini file.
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
using Ralmevex.Valronia.Gui.Services.Printer;
using System.Text;
using System.IO;
using System.Globalization;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Xsl;

namespace Ralmevex.Valronia.Gui.Controllers
{

    public partial class CompareController : AbstractController
    {
        /// <summary>
        /// 不等於回傳為True ,等於回傳為False
        /// </summary>
        /// <param name="model"></param>
        /// <param name="targetGroup"></param>
        /// <returns></returns>
        private bool PrinterGroupPropertyCompare(PrinterGroupEditModel model, IPrinterGroup targetGroup)
        {
            // Each check returns true at the first mismatch, so later checks only run when
            // everything before them matched; the group name is compared first with no null
            // handling.
            if (targetGroup.GetGroupName() != model.GroupName)
            {
                return true;
            }

            // Null is treated as empty on both sides. The empty value is written back into the
            // model and, through SetProperty, into the group itself, so both objects keep the
            // normalized description after this call.
            if (model.Description == null)
            {
                model.Description = "";
            }

            if (targetGroup.GetProperty("Description") == null)
            {
                targetGroup.SetProperty("Description", "");
            }

            if (targetGroup.GetProperty("Description") != model.Description)
            {
                return true;
            }

            // Map
            var map = targetGroup.GetMap();

            // The stored map is turned into its id text with the invariant culture so it can be
            // compared with the string in the model, and no map becomes the empty string. Example:
            // a map with MapId 12 gives "12", which matches a model value of "12".
            var existingMap = map == null ? "" : map.MapId.ToString(CultureInfo.InvariantCulture);

            // The map only counts when at least one side is non-empty, so a group with no map and
            // a model with a null or empty map are treated as equal.
            if (!String.IsNullOrEmpty(model.Map) || !String.IsNullOrEmpty(existingMap))
            {
                if (existingMap != model.Map)
                {
                    return true;
                }
            }

            // The remaining group properties are compared as given, with no null-to-empty step, so
            // a null on one side against an empty string on the other counts as a change.
            if (targetGroup.GetProperty("SelectCostName") != model.SelectCostName)
            {
                return true;
            }

            if(targetGroup.GetProperty("WebPassword") != model.WebPassword)
            {
                return true;
            }

            if (targetGroup.GetProperty("ReadSNMPCommunity") != model.ReadSNMPCommunity)
            {
                return true;
            }

            if (targetGroup.GetProperty("WriteSNMPCommunity") != model.WriteSNMPCommunity)
            {
                return true;
            }

            // The trap port is read from an ini file under the path held in the "Gaia.AbsPath"
            // system setting. When that setting is missing or not a string, the model's port is
            // compared against "162", the standard SNMP trap port.
            var gaiaAbsPath = SystemSetting.GetSystemSetting("Gaia.AbsPath") as string;
            if (gaiaAbsPath != null)
            {
                string path = Path.Combine(gaiaAbsPath, @"xml\ComApi\opja0004.ini");
                StringBuilder returnedString = new StringBuilder(500);
                // GetPrivateProfileString fills the buffer with the "trapport" key of the "snmp"
                // section, up to 500 characters. The "" default means a missing key or file
                // compares as an empty port, so any non-empty model port then counts as a change.
                GetPrivateProfileString("snmp", "trapport", "", returnedString, 500, path);

                if (returnedString.ToString() != model.SNMPTrapPort)
                {
                    return true;
                }
            }
            else
            {
                if ("162" != model.SNMPTrapPort)
                {
                    return true;
                }
            }

            string subPrintersSelectResult;
            // The sub-printer selection is rebuilt from the service for the group's id and
            // compared as one string with what the form posted, so order and separators must match
            // exactly.
            PrinterGroupService.SubPrintersSelectView(targetGroup.GetGroupId(), out subPrintersSelectResult);
            if (model.SubPrintersSelectResult != subPrintersSelectResult)
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// 當有一個Block不等於回傳True,否則皆等於回傳False
        /// </summary>
        /// <param name="model"></param>
        /// <param name="targetGroup"></param>
        /// <param name="getGroupId"></param>
        /// <param name="lan"></param>
        /// <returns></returns>
        private bool PrinterGroupJobAcessControlCompare(PrinterGroupEditModel model, IPrinterGroup targetGroup, int getGroupId, string lan)
        {
            // Stored access settings are loaded for the target group's own id, while getGroupId is
            // handed on separately for the schedule and sub-printer lookups further down.
            var printerGroupAccessControlModel = PrinterAccessController.GetPrinterGroupAccess(targetGroup.GetGroupId());

            // The device password in the loaded model is replaced by the value
            // DecryptedPasswordData returns for it before any block is compared.
            printerGroupAccessControlModel.DevicePassword = DecryptedPasswordData(printerGroupAccessControlModel.DevicePassword);

            // The three blocks run in this order, and the first one that reports a change ends the
            // comparison.
            if (PrinterGroupJobAccountModeBlockCompare(model, printerGroupAccessControlModel, getGroupId))
            {
                return true;
            }

            if (PrinterGroupAccessControlModeBlockCompare(model, printerGroupAccessControlModel, getGroupId, lan))
            {
                return true;
            }

            if (PrinterGroupAccessControlBlockCompare(model, printerGroupAccessControlModel))
            {
                return true;
            }

            return false;
        }


        private bool DefaultPrinterGroupJobAcessControlCompare(PrinterGroupEditModel model, PrinterGroupEditModel targetGroup, int getGroupId, string lan)
        {
            // Runs the same three-block chain as PrinterGroupJobAcessControlCompare, but the
            // stored side is the access model held by another edit model and the password step is
            // not applied.
            var printerGroupAccessControlModel = targetGroup.PrinterAccessControlModel;

            if (PrinterGroupJobAccountModeBlockCompare(model, printerGroupAccessControlModel, getGroupId))
            {
                return true;
            }

            if (PrinterGroupAccessControlModeBlockCompare(model, printerGroupAccessControlModel, getGroupId, lan))
            {
                return true;
            }

            if (PrinterGroupAccessControlBlockCompare(model, printerGroupAccessControlModel))
            {
                return true;
            }

            return false;
        }

        private bool PrinterGroupJobAccountModeBlockCompare(PrinterGroupEditModel model, PrinterAccessControlModel printerGroupAccessControlModel, int getGroupId)
        {
            // When the job accounting mode itself changed, the result is decided here and no
            // further job-log settings are compared.
            if (printerGroupAccessControlModel.JobaccountMode != model.JobaccountMode)
            {
                // A stored mode from "3" to "6" counts as unchanged when the model's
                // PrinterLogCheck and PrintControlCheck are both something other than "false". For
                // example, stored "4", model "1" and both checks "true" returns false, while
                // either check being "false" returns true.
                if(printerGroupAccessControlModel.JobaccountMode == "3" || printerGroupAccessControlModel.JobaccountMode == "4" || printerGroupAccessControlModel.JobaccountMode =="5" || printerGroupAccessControlModel.JobaccountMode =="6")
                {
                    if (model.PrinterLogCheck != "false" && model.PrintControlCheck != "false")
                    {
                        return false;
                    }
                }
                return true;
            }

            // Mode "0" ends the block with no difference, so the schedule and log-full settings
            // are not looked at.
            if (model.JobaccountMode == "0")
            {
                return false;
            }

            if (PrinterGroupTimeBaseJobGetCompare(model, getGroupId))
            {
                return true;
            }

            // The log-full mode only counts when both sides have a value; a null on either side is
            // not treated as a change.
            if (printerGroupAccessControlModel.Logfullmode != null & model.Logfullmode != null)
            {
                if (model.Logfullmode != printerGroupAccessControlModel.Logfullmode)
                {
                    return true;
                }
            }
            return false;
        }

        private bool PrinterGroupTimeBaseJobGetCompare(PrinterGroupEditModel model, int getGroupId)
        {
            // For a relative timer, the expected run time is derived from the sub-printers'
            // reasonable intervals. If a stored relative schedule exists, its time replaces that
            // value before comparing with the model.
            if (model.TimerBase == "Relative")
            {
                var running =
                    PrinterAccessController.GetJobLogScheduler("GetGroupJobLog",
                        getGroupId.ToString(CultureInfo.InvariantCulture));

                // The schedule queried as "GetGroupJobLog" is the one the Absolute branch below
                // requires to be running. If its first entry is "true", compared
                // case-insensitively, that counts as a change for a model asking for a relative
                // timer.
                if (running != null && running.Any() && running[0].ToLower() == "true")
                {
                    return true;
                }

                string subPrintersSelectResult;
                PrinterGroupService.SubPrintersSelectView(getGroupId, out subPrintersSelectResult);
                // The selection string is split on '$' into printer ids. An empty string splits
                // into one empty element, which the IsNullOrEmpty test below keeps away from
                // int.Parse. A non-numeric id makes int.Parse throw out of this method.
                string[] printerSplit = subPrintersSelectResult.Split('$');


                /* If both hour and minute get 0 "|" condition will compare unless change value at for loop. */
                int minHour = 0;
                int minMinute = 0;
                bool noSettingMark = true;
                if (!string.IsNullOrEmpty(subPrintersSelectResult) && printerSplit.Length > 0)
                {
                    // The first printer's interval seeds the minimum; a null map leaves the seed
                    // at 0:00 and noSettingMark still true.
                    var reasonableIntervalMap = PrinterAccessController.GetLogReasonableInterval(int.Parse(printerSplit[0]));

                    if (reasonableIntervalMap != null)
                    {
                        noSettingMark = false;
                        if (reasonableIntervalMap.ContainsKey("hour"))
                        {
                            minHour = reasonableIntervalMap["hour"];
                        }

                        if (reasonableIntervalMap.ContainsKey("minute"))
                        {
                            minMinute = reasonableIntervalMap["minute"];
                        }
                    }

                    // Every other printer lowers the minimum by hour first, and by minute only on
                    // equal hours; a printer with no interval map counts as 0:00. Example:
                    // intervals 3:30, 2:45 and 2:10 give 2:45 after the second printer and 2:10
                    // after the third.
                    for (int i = 1; i < printerSplit.Length; i++)
                    {
                        int tmpHour = 0;
                        int tmpMinute = 0;
                        var tmpReasonableIntervalMap =
                            PrinterAccessController.GetLogReasonableInterval(int.Parse(printerSplit[i]));

                        if (tmpReasonableIntervalMap != null)
                        {
                            noSettingMark = false;
                            if (tmpReasonableIntervalMap.ContainsKey("hour"))
                            {
                                tmpHour = tmpReasonableIntervalMap["hour"];
                            }

                            if (tmpReasonableIntervalMap.ContainsKey("minute"))
                            {
                                tmpMinute = tmpReasonableIntervalMap["minute"];
                            }
                        }


                        if (tmpHour < minHour)
                        {
                            minHour = tmpHour;
                            minMinute = tmpMinute;
                        }
                        else if (tmpHour == minHour)
                        {
                            if (tmpMinute < minMinute)
                            {
                                minMinute = tmpMinute;
                            }
                        }
                    }
                }
                else
                {

                    // With no sub-printers the default is 1:00.
                    minHour = 1;
                    minMinute = 0;
                }


                // An interval past a full day is capped. For example, 24:30 or 30:15 becomes
                // 24:00, while exactly 24:00 is kept.
                if (minHour >= 24 && minMinute >= 1)
                {
                    minHour = 24;
                    minMinute = 0;
                }


                // When no printer returned an interval map, 1:00 is used whatever was computed
                // above.
                if (noSettingMark)
                {
                    minHour = 1;
                    minMinute = 0;
                }

                // The values become unpadded invariant strings: a minimum of 2:05 yields "2" and
                // "5", so the model's ExecuteHour and ExecuteMinite must be in the same form to
                // match.
                string executeHour = minHour.ToString(CultureInfo.InvariantCulture);
                string executeMinute = minMinute.ToString(CultureInfo.InvariantCulture);


                var returnResult =
                    PrinterAccessController.GetJobLogScheduler("GetGroupJobLogRelative",
                        getGroupId.ToString(CultureInfo.InvariantCulture));

                // A stored relative schedule must report "true" first. Its last entry holds the
                // time as hour and minute separated by ':' and overrides the computed values; for
                // example, ["true", "3:15"] gives "3" and "15". A null or empty result leaves the
                // computed values in place.
                if (returnResult != null && returnResult.Any())
                {
                    if (returnResult[0].ToLower() != "true")
                    {
                        return true;
                    }

                    var timeAndRunning = returnResult[returnResult.Count - 1];
                    executeHour = timeAndRunning.Split(':').ToList()[0];
                    executeMinute = timeAndRunning.Split(':').ToList()[1];

                }

                if (executeHour != model.ExecuteHour)
                {
                    return true;
                }

                if (executeMinute != model.ExecuteMinite)
                {
                    return true;
                }

            }

            // For an absolute timer, the stored schedule must exist, be non-empty and report
            // "true" first; anything else counts as a change. Both timer branches are separate
            // ifs, and a TimerBase with any other value compares nothing here.
            if (model.TimerBase == "Absolute")
            {
                string updataTimeRequest = string.Empty;
                var returnResult =
                    PrinterAccessController.GetJobLogScheduler("GetGroupJobLog",
                        getGroupId.ToString(CultureInfo.InvariantCulture));

                if (returnResult == null)
                {
                    return true;
                }

                if (!returnResult.Any())
                {
                    return true;
                }

                if (returnResult[0].ToLower() != "true")
                {
                    return true;
                }

                // The flag is removed from the list GetJobLogScheduler returned, and the remaining
                // time entries are joined, each followed by '$'. Any exception while doing so
                // counts as a change.
                try
                {
                    returnResult.Remove(returnResult[0]);
                    updataTimeRequest = returnResult.Aggregate(updataTimeRequest,
                        (current, time) => current + (time + "$"));
                }
                catch (Exception)
                {
                    return true;
                }

                // The trailing '$' is cut off, so ["true", "08:00", "17:30"] becomes
                // "08:00$17:30", the form the model's UpdataTimeRequest is compared with. With
                // only the flag entry, the string stays empty.
                if (!string.IsNullOrEmpty(updataTimeRequest))
                {
                    updataTimeRequest = updataTimeRequest.Substring(0, updataTimeRequest.Length - 1);
                }

                if (model.UpdataTimeRequest != updataTimeRequest)
                {
                    return true;
                }
            }

            return false;
        }

        private bool PrinterGroupAccessControlModeBlockCompare(PrinterGroupEditModel model, PrinterAccessControlModel printerGroupAccessControlModel, int getGroupId, string lang)
        {
            // Each stored setting in this block is compared only when it is non-null, so a null
            // stored value never counts as a change whatever the model holds.
            if (printerGroupAccessControlModel.AccessControlMode != null && model.AccessControlMode != printerGroupAccessControlModel.AccessControlMode)
            {
                return true;
            }

            // Access control mode "1" ends the block with no difference, so panel, guest and
            // restriction-schedule settings are then not compared.
            if (model.AccessControlMode == "1")
            {
                return false;
            }

            if (printerGroupAccessControlModel.PanelAuthMethod != null && model.PanelAuthMethod != printerGroupAccessControlModel.PanelAuthMethod)
            {
                return true;
            }

            if (printerGroupAccessControlModel.PanelAccessControl != null && model.PanelAccessControl != printerGroupAccessControlModel.PanelAccessControl)
            {
                return true;
            }

            if (printerGroupAccessControlModel.EmailPrint != null && model.EmailPrint != printerGroupAccessControlModel.EmailPrint)
            {
                return true;
            }

            if (printerGroupAccessControlModel.GoogleCloudPrint != null && model.GoogleCloudPrint != printerGroupAccessControlModel.GoogleCloudPrint)
            {
                return true;
            }

            // The stored Guestenable is compared with the model's GuestPermissionEnable.
            if (printerGroupAccessControlModel.Guestenable != null && model.GuestPermissionEnable != printerGroupAccessControlModel.Guestenable)
            {
                return true;
            }

            // guestpermission
            model.strListSplitSign = new String[] {
                As, Bs, Cs, Ds
            };
            // The guest-permission signature starts with "a", "b" and "c", each followed by the
            // first separator in model.strListSplitSign, which is replaced on the model just
            // before this.
            string originEditCheckSign = "a"
                    + model.strListSplitSign[0]
                    + "b"
                    + model.strListSplitSign[0]
                    + "c"
                    + model.strListSplitSign[0];

            XmlDocument sdoc = new XmlDocument();
            sdoc.LoadXml("<table id=\"GuestPermissionTable\" class=\"DataTable\" style=\"width:300px;text-align:left\"></table>");
            // 尋找 /table
            XmlNode root = sdoc.SelectSingleNode("/table");
            XmlElement trEle = sdoc.CreateElement("tr");
            ;

            XmlElement PermissionNameTh = sdoc.CreateElement("th");
            PermissionNameTh.InnerText = "Name";
            trEle.AppendChild(PermissionNameTh);

            XmlElement PermissionCodeTh = sdoc.CreateElement("th");
            PermissionCodeTh.InnerText = MvcApplication.GetText(lang, "0801367");
            trEle.AppendChild(PermissionCodeTh);
            ;
            XmlElement PermissionValueTextTh = sdoc.CreateElement("th");
            PermissionValueTextTh.InnerText = MvcApplication.GetText(lang, "0801384");
            trEle.AppendChild(PermissionValueTextTh);

            XmlElement PermissionValueTh = sdoc.CreateElement("th");
            PermissionValueTh.InnerText = "Property";

            trEle.AppendChild(PermissionValueTh);
            ;

            if (root != null) root.AppendChild(trEle);

            // Each stored guest permission appends its name, code and value to the signature, each
            // followed by the same separator. Example: with separator S and one permission named
            // Copy with code 01 and value Allow, the signature is "aSbScSCopyS01SAllowS".
            if (printerGroupAccessControlModel.GuestPermissionModel != null
                && printerGroupAccessControlModel.GuestPermissionModel.Count > 0)
            {
                foreach (
                    GuestPermissionModel guestPermissionModel in
                        printerGroupAccessControlModel.GuestPermissionModel)
                {
                    trEle = sdoc.CreateElement("tr");

                    PermissionNameTh = sdoc.CreateElement("td");
                    PermissionNameTh.InnerText = guestPermissionModel.PermissionName;
                    originEditCheckSign = originEditCheckSign + guestPermissionModel.PermissionName
                        + model.strListSplitSign[0];
                    trEle.AppendChild(PermissionNameTh);

                    PermissionCodeTh = sdoc.CreateElement("td");
                    PermissionCodeTh.InnerText = guestPermissionModel.PermissionCode;
                    originEditCheckSign = originEditCheckSign + guestPermissionModel.PermissionCode
                        + model.strListSplitSign[0];
                    trEle.AppendChild(PermissionCodeTh);
                    ;
                    PermissionValueTextTh = sdoc.CreateElement("td");
                    // The displayed text uses one message id for "Allow" and another for every
                    // other value.
                    PermissionValueTextTh.InnerText = MvcApplication.GetText(lang,
                        (guestPermissionModel.PermissionValue == "Allow")
                            ? "0801369"
                            : "0801444");
                    trEle.AppendChild(PermissionValueTextTh);

                    PermissionValueTh = sdoc.CreateElement("td");
                    PermissionValueTh.InnerText = guestPermissionModel.PermissionValue;
                    originEditCheckSign = originEditCheckSign + guestPermissionModel.PermissionValue
                        + model.strListSplitSign[0];
                    trEle.AppendChild(PermissionValueTh);
                    ;

                    if (root != null) root.AppendChild(trEle);
                }
            }

            // Guest permissions only count when the model posted a signature, which must then
            // match the stored one character for character, including order.
            if (model.GuestPermissionSettings != null && model.GuestPermissionSettings != originEditCheckSign)
            {
                return true;
            }
            // Restriction schedule settings are checked last, after the guest permissions matched.
            if (PrinterGroupTimeBaseSetAcessCompare(model, getGroupId))
            {
                return true;
            }
            return false;
        }

        private bool PrinterGroupTimeBaseSetAcessCompare(PrinterGroupEditModel model, int getGroupId)
        {
            // Mirrors the relative job-log check in PrinterGroupTimeBaseJobGetCompare but reads
            // the restriction schedules. These are looked up by model.GroupId, while the
            // sub-printer list uses getGroupId.
            if (model.TimerBase2 == "Relative")
            {
                int minHour = 0;
                int minMinute = 0;
                bool noSettingMark = true;
                var running =
                    PrinterAccessController.GetRestrictionScheduler("GetGroupRestriction",
                        model.GroupId);
                // A "true" flag from the restriction schedule queried as "GetGroupRestriction",
                // which the Absolute branch requires, counts as a change here.
                if (running != null && running.Any())
                {
                    if (running[0].ToLower() == "true")
                    {
                        return true;
                    }
                }
                string subPrintersSelectResult;
                PrinterGroupService.SubPrintersSelectView(getGroupId, out subPrintersSelectResult);
                string[] printerSplit = subPrintersSelectResult.Split('$');

                // Unlike the job-log check, there is no separate branch for an empty sub-printer
                // list; noSettingMark stays true and the 1:00 default below applies.
                if (!string.IsNullOrEmpty(subPrintersSelectResult) && printerSplit.Length > 0)
                {
                    var reasonableIntervalMap = PrinterAccessController.GetRestrictionReasonableInterval("GetGroupRestrictionRelative", int.Parse(printerSplit[0]));

                    if (reasonableIntervalMap != null)
                    {
                        noSettingMark = false;
                        if (reasonableIntervalMap.ContainsKey("hour"))
                        {
                            minHour = reasonableIntervalMap["hour"];
                        }

                        if (reasonableIntervalMap.ContainsKey("minute"))
                        {
                            minMinute = reasonableIntervalMap["minute"];
                        }
                    }
                    for (int i = 1; i < printerSplit.Length; i++)
                    {
                        int tmpHour = 0;
                        int tmpMinute = 0;
                        var tmpReasonableIntervalMap =
                            PrinterAccessController.GetRestrictionReasonableInterval("GetGroupRestrictionRelative", int.Parse(printerSplit[i]));

                        if (tmpReasonableIntervalMap != null)
                        {
                            noSettingMark = false;
                            if (tmpReasonableIntervalMap.ContainsKey("hour"))
                            {
                                tmpHour = tmpReasonableIntervalMap["hour"];
                            }

                            if (tmpReasonableIntervalMap.ContainsKey("minute"))
                            {
                                tmpMinute = tmpReasonableIntervalMap["minute"];
                            }
                        }
                        if (tmpHour < minHour)
                        {
                            minHour = tmpHour;
                            minMinute = tmpMinute;
                        }
                        else if (tmpHour == minHour)
                        {
                            if (tmpMinute < minMinute)
                            {
                                minMinute = tmpMinute;
                            }
                        }
                    }
                }

                // Same cap as for job logs: a minimum of 24 hours or more with a non-zero minute
                // becomes 24:00.
                if (minHour >= 24 && minMinute >= 1)
                {
                    minHour = 24;
                    minMinute = 0;
                }
                if (noSettingMark)
                {
                    minHour = 1;
                    minMinute = 0;
                }

                string executeHour = minHour.ToString(CultureInfo.InvariantCulture);
                string executeMinute = minMinute.ToString(CultureInfo.InvariantCulture);

                var returnResult =
                    PrinterAccessController.GetRestrictionScheduler("GetGroupRestrictionRelative",
                        model.GroupId);
                // A stored relative restriction schedule must report "true" first, and its last
                // entry's hour and minute then replace the computed values.
                if (returnResult != null && returnResult.Any())
                {
                    if (returnResult[0].ToLower() != "true")
                    {
                        return true;
                    }
                    var timeAndRunning = returnResult[returnResult.Count - 1];
                    executeHour = timeAndRunning.Split(':').ToList()[0];
                    // The minute is taken from the same stored time.
                    executeMinute = timeAndRunning.Split(':').ToList()[1];
                }
                // Compared with the second set of schedule fields on the model, ExecuteHour2 and
                // ExecuteMinite2.
                if (executeHour != model.ExecuteHour2)
                {
                    return true;
                }
                if (executeMinute != model.ExecuteMinite2)
                {
                    return true;
                }
            }

            // The absolute branch joins the stored restriction times exactly as the job-log
            // version does and compares them with UpdataTimeRequest2. A missing, empty or
            // non-"true" schedule counts as a change.
            if (model.TimerBase2 == "Absolute")
            {
                string updataTimeRequest = string.Empty;
                var returnResult =
                    PrinterAccessController.GetRestrictionScheduler("GetGroupRestriction",
                        model.GroupId);

                if (returnResult == null)
                {
                    return true;
                }

                if (!returnResult.Any())
                {
                    return true;
                }

                if (returnResult[0].ToLower() != "true")
                {
                    return true;
                }

                try
                {
                    returnResult.Remove(returnResult[0]);
                    updataTimeRequest = returnResult.Aggregate(updataTimeRequest,
                        (current, time) => current + (time + "$"));
                }
                catch (Exception)
                {
                    return true;
                }

                if (!string.IsNullOrEmpty(updataTimeRequest))
                {
                    updataTimeRequest = updataTimeRequest.Substring(0, updataTimeRequest.Length - 1);
                }

                if (model.UpdataTimeRequest2 != updataTimeRequest)
                {
                    return true;
                }
            }
            return false;
        }

        private bool PrinterGroupAccessControlBlockCompare(PrinterGroupEditModel model, PrinterAccessControlModel printerGroupAccessControlModel)
        {
            // The print control value is compared first, with no normalization.
            if (model.PrintGroupControlValue != printerGroupAccessControlModel.PrintControl)
            {
                return true;
            }

            // GroupApiMode is matched case-insensitively. "STANDARD" compares roles and users
            // through the open API path; any other value compares the per-user list.
            if (model.GroupApiMode.ToUpper() == "STANDARD")
            {
                /* Id integrity Management standard model */
                if (OpenApiPrinterPrinterGroupUserAccessControlBlockCompare(model, printerGroupAccessControlModel))
                {
                    return true;
                }
            }
            else
            {
                /* Exist printer management standard model */
                if (ExistPrinterPrinterGroupUserAccessControlBlockCompare(model, printerGroupAccessControlModel))
                {
                    return true;
                }
            }

            // The print policy only counts when the model carries a non-empty value that differs
            // from the stored one.
            if (model.PrintPolicy != printerGroupAccessControlModel.PrintPolicy && !string.IsNullOrEmpty(model.PrintPolicy))
            {
                return true;
            }

            // Document, host and application access checks then run in this order.
            if (PrinterGroupDocumentAccessControlBlockCompare(model, printerGroupAccessControlModel))
            {
                return true;
            }

            if (PrinterGroupHostAccessControlBlockCompare(model, printerGroupAccessControlModel))
            {
                return true;
            }

            if (PrinterGroupApplicationAccessControlBlockCompare(model, printerGroupAccessControlModel))
            {
                return true;
            }

            //Transmit Card as userID
            if (string.IsNullOrEmpty(printerGroupAccessControlModel.Transmitcardtable) ||
                printerGroupAccessControlModel.Transmitcardtable == "DISABLED" ||
                printerGroupAccessControlModel.Transmitcardtable == "DISABLE")
            {
                // On the stored side, empty, "DISABLED" and "DISABLE" are rewritten to "OFF"; on
                // the model side, empty and "DISABLED" are. Both objects keep the rewritten value
                // after this call.
                printerGroupAccessControlModel.Transmitcardtable = "OFF";
            }

            if (string.IsNullOrEmpty(model.Transmitcardtable) || model.Transmitcardtable == "DISABLED")
            {
                model.Transmitcardtable = "OFF";
            }

            // Example: a stored "DISABLED" and a model with no value both become "OFF" and compare
            // equal.
            if (model.Transmitcardtable != printerGroupAccessControlModel.Transmitcardtable)
            {
                return true;
            }

            //Use Card and ID for double authen
            if (string.IsNullOrEmpty(printerGroupAccessControlModel.Cardsecondauthable) ||
                printerGroupAccessControlModel.Cardsecondauthable == "DISABLED" ||
                printerGroupAccessControlModel.Cardsecondauthable == "DISABLE")
            {
                // Second card authentication uses the same off values and write-back as the
                // card-as-user-id setting above.
                printerGroupAccessControlModel.Cardsecondauthable = "OFF";
            }

            if (string.IsNullOrEmpty(model.Cardsecondauthable) || model.Cardsecondauthable == "DISABLED")
            {
                model.Cardsecondauthable = "OFF";
            }

            if (model.Cardsecondauthable != printerGroupAccessControlModel.Cardsecondauthable)
            {
                return true;
            }
            return false;
        }

        private bool ExistPrinterPrinterGroupUserAccessControlBlockCompare(PrinterGroupEditModel model, PrinterAccessControlModel printerGroupAccessControlModel)
        {
            // The posted user settings are parsed from JSON. A null parse result becomes an empty
            // list, which then matches only a stored group with no users.
            List<UserAccessControlModel> userAccessControlModelList = ParseJsonText<UserAccessControlModel>(model.UserAccessControlSettings) ?? new List<UserAccessControlModel>();
            List<UserAccessControlModel> tmpUserAccessControlModelList =
                printerGroupAccessControlModel.UserAccessControlModels;
            //ID
            if (userAccessControlModelList.Count != tmpUserAccessControlModelList.Count)
            {
                return true;
            }
            // After equal counts, each posted user must find a stored user with the same UserID,
            // and only the first stored match is compared. Matches are not consumed, so posted
            // users A, A against stored A, B pass the id check.
            foreach (UserAccessControlModel userAccessControlModelTmp in userAccessControlModelList)
            {
                var isSameID = false;
                foreach (
                    UserAccessControlModel testUserAccessControlModelTmp in tmpUserAccessControlModelList)
                {
                    if (userAccessControlModelTmp.UserID == testUserAccessControlModelTmp.UserID)
                    {
                        isSameID = true;
                        //Print
                        if (userAccessControlModelTmp.Print != testUserAccessControlModelTmp.Print)
                        {
                            // Print defaults to "ON" on both sides when empty, and the defaults
                            // are written back into both user objects.
                            if (string.IsNullOrEmpty(testUserAccessControlModelTmp.Print))
                            {
                                testUserAccessControlModelTmp.Print = "ON";
                            }
                            if (string.IsNullOrEmpty(userAccessControlModelTmp.Print))
                            {
                                userAccessControlModelTmp.Print = "ON";
                            }
                            if (userAccessControlModelTmp.Print != testUserAccessControlModelTmp.Print)
                            {
                                return true;
                            }
                        }
                        //ColorPrint
                        if (userAccessControlModelTmp.ColorPrint != testUserAccessControlModelTmp.ColorPrint)
                        {
                            // ColorPrint defaults to "DISABLED" on the stored side only, and only
                            // after the two values already differ, so equal empty values still
                            // match.
                            if (string.IsNullOrEmpty(testUserAccessControlModelTmp.ColorPrint))
                            {
                                testUserAccessControlModelTmp.ColorPrint = "DISABLED";
                            }
                            if (userAccessControlModelTmp.ColorPrint != testUserAccessControlModelTmp.ColorPrint)
                            {
                                return true;
                            }
                        }

                        //PrintInMono
                        if (string.IsNullOrEmpty(testUserAccessControlModelTmp.PrintInMono))
                        {
                            // From PrintInMono on, an empty stored value is set to "DISABLED"
                            // before the check. A posted empty value against a stored empty one
                            // therefore counts as a change, while a posted "DISABLED" matches it.
                            testUserAccessControlModelTmp.PrintInMono = "DISABLED";
                        }
                        if (userAccessControlModelTmp.PrintInMono != testUserAccessControlModelTmp.PrintInMono)
                        {
                            return true;
                        }

                        //Copy
                        if (string.IsNullOrEmpty(testUserAccessControlModelTmp.Copy))
                        {
                            testUserAccessControlModelTmp.Copy = "DISABLED";
                        }
                        if (userAccessControlModelTmp.Copy != testUserAccessControlModelTmp.Copy)
                        {
                            return true;
                        }

                        //ColorCopy
                        if (string.IsNullOrEmpty(testUserAccessControlModelTmp.ColorCopy))
                        {
                            testUserAccessControlModelTmp.ColorCopy = "DISABLED";
                        }
                        if (userAccessControlModelTmp.ColorCopy != testUserAccessControlModelTmp.ColorCopy)
                        {
                            return true;
                        }

                        //USBMemoryToPrint
                        if (string.IsNullOrEmpty(testUserAccessControlModelTmp.USBMemoryToPrint))
                        {
                            testUserAccessControlModelTmp.USBMemoryToPrint = "DISABLED";
                        }
                        if (userAccessControlModelTmp.USBMemoryToPrint != testUserAccessControlModelTmp.USBMemoryToPrint)
                        {
                            return true;
                        }

                        //USBMemoryToColorPrint
                        if (string.IsNullOrEmpty(testUserAccessControlModelTmp.USBMemoryToColorPrint))
                        {
                            testUserAccessControlModelTmp.USBMemoryToColorPrint = "DISABLED";
                        }
                        if (userAccessControlModelTmp.USBMemoryToColorPrint != testUserAccessControlModelTmp.USBMemoryToColorPrint)
                        {
                            return true;
                        }

                        //ScanToEmail
                        if (string.IsNullOrEmpty(testUserAccessControlModelTmp.ScanToEmail))
                        {
                            testUserAccessControlModelTmp.ScanToEmail = "DISABLED";
                        }
                        if (userAccessControlModelTmp.ScanToEmail != testUserAccessControlModelTmp.ScanToEmail)
                        {
                            return true;
                        }

                        //ScanToNetworkPC
                        if (string.IsNullOrEmpty(testUserAccessControlModelTmp.ScanToNetworkPC))
                        {
                            testUserAccessControlModelTmp.ScanToNetworkPC = "DISABLED";
                        }
                        if (userAccessControlModelTmp.ScanToNetworkPC != testUserAccessControlModelTmp.ScanToNetworkPC)
                        {
                            return true;
                        }

                        //ScanToUSBMemory
                        if (string.IsNullOrEmpty(testUserAccessControlModelTmp.ScanToUSBMemory))
                        {
                            testUserAccessControlModelTmp.ScanToUSBMemory = "DISABLED";
                        }
                        if (userAccessControlModelTmp.ScanToUSBMemory != testUserAccessControlModelTmp.ScanToUSBMemory)
                        {
                            return true;
                        }

                        //FaxSend
                        if (String.IsNullOrEmpty(testUserAccessControlModelTmp.FaxSend))
                        {
                            testUserAccessControlModelTmp.FaxSend = "DISABLED";
                        }
                        if (userAccessControlModelTmp.FaxSend != testUserAccessControlModelTmp.FaxSend)
                        {
                            return true;
                        }

                        //ScanToInternetFax
                        if (string.IsNullOrEmpty(testUserAccessControlModelTmp.ScanToInternetFax))
                        {
                            testUserAccessControlModelTmp.ScanToInternetFax = "DISABLED";
                        }
                        if (userAccessControlModelTmp.ScanToInternetFax != testUserAccessControlModelTmp.ScanToInternetFax)
                        {
                            return true;
                        }

                        //ScanToFaxServer
                        if (string.IsNullOrEmpty(testUserAccessControlModelTmp.ScanToFaxServer))
                        {
                            testUserAccessControlModelTmp.ScanToFaxServer = "DISABLED";
                        }

                        if (userAccessControlModelTmp.ScanToFaxServer != testUserAccessControlModelTmp.ScanToFaxServer)
                        {
                            return true;
                        }

                        // Stops at the first stored user with the same id.
                        break;
                    }
                }
                if (!isSameID)
                {
                    return true;
                }
            }
            return false;
        }

        private bool OpenApiPrinterPrinterGroupUserAccessControlBlockCompare(PrinterGroupEditModel model, PrinterAccessControlModel printerGroupAccessControlModel)
        {
            // The role comparison runs first; the user comparison only runs when the roles
            // matched.
            return OpenApiPrinterPrinterGroupRoleCompare(model, printerGroupAccessControlModel) ||
                   OpenApiPrinterPrinterGroupUserCompare(model, printerGroupAccessControlModel);
        }


        private bool OpenApiPrinterPrinterGroupRoleCompare(PrinterGroupEditModel model, PrinterAccessControlModel printerGroupAccessControlModel)
        {
            List<RoleAccessControlModel> roleAccessControlModelListArray = new List<RoleAccessControlModel>();

            // The posted role string is split by Sign3 into roles and each role by Sign4 into
            // fields: role id, description, permission names and permission values, the last two
            // split by Sign1. Example, with the separators written as <3>, <4> and <1>:
            // "R1<4>Admins<4>Print<1>Copy<4>ON<1>OFF" gives role R1, description Admins and
            // permissions Print=ON and Copy=OFF.
            if (!String.IsNullOrEmpty(model.StringRoleInfoListArray))
            {
                var roleInfoListArray = model.StringRoleInfoListArray.Split(Sign3, StringSplitOptions.None);
                foreach (string roleInfo in roleInfoListArray)
                {
                    var permissionListSplit = roleInfo.Split(Sign4, StringSplitOptions.None);
                    // Roles with three or fewer fields, or with unequal name and value counts, are
                    // dropped without notice and so are left out of the count check below.
                    if (permissionListSplit.Count() > 3)
                    {
                        //PermissionList
                        var permissionListGroup = permissionListSplit[2].Split(Sign1, StringSplitOptions.None);
                        var permissionValueListGroup = permissionListSplit[3].Split(Sign1, StringSplitOptions.None);

                        if (permissionListGroup.Count() == permissionValueListGroup.Count())
                        {
                            RoleAccessControlModel roleAccessControlModel = new RoleAccessControlModel();

                            var permissionModelList = new List<PermissionModel>();

                            roleAccessControlModel.RoleId = permissionListSplit[0];
                            roleAccessControlModel.Description = permissionListSplit[1];

                            for (int i = 0; i < permissionListGroup.Count(); i++)
                            {
                                // A name/value pair with either part empty is skipped, so lists
                                // that both end in a separator do not add an empty permission.
                                if (!String.IsNullOrEmpty(permissionListGroup[i]) &&
                                    !String.IsNullOrEmpty(permissionValueListGroup[i]))
                                {
                                    var permissionModel =
                                        new PermissionModel
                                        {
                                            PermissionName = permissionListGroup[i],
                                            PermissionValue = permissionValueListGroup[i]
                                        };
                                    permissionModelList.Add(permissionModel);
                                }
                            }
                            roleAccessControlModel.PermissionModelList = permissionModelList;
                            roleAccessControlModelListArray.Add(roleAccessControlModel);
                        }

                    }
                }
            }

            List<RoleAccessControlModel> roleAccessControlModelList =
                printerGroupAccessControlModel.RoleAccessControlModels;

            //Role INFO size
            if (roleAccessControlModelList.Count != roleAccessControlModelListArray.Count)
            {
                return true;
            }

            // After equal role counts, each parsed role needs a stored role with the same RoleId,
            // an equal description and an equal permission count. Every parsed permission also
            // needs a stored one with the same name and value.
            foreach (var testRoleAccessControlModel in roleAccessControlModelListArray)
            {
                var correspondingRole = false;

                foreach (var roleAccessControlModel in roleAccessControlModelList)
                {
                    if (roleAccessControlModel.RoleId != testRoleAccessControlModel.RoleId)
                    {
                        continue;
                    }
                    correspondingRole = true;

                    // Null descriptions become empty on both sides and stay so in both role
                    // objects.
                    if (roleAccessControlModel.Description == null)
                    {
                        roleAccessControlModel.Description = "";
                    }

                    if (testRoleAccessControlModel.Description == null)
                    {
                        testRoleAccessControlModel.Description = "";
                    }
                    if (roleAccessControlModel.Description != testRoleAccessControlModel.Description)
                    {
                        return true;
                    }

                    if (roleAccessControlModel.PermissionModelList.Count != testRoleAccessControlModel.PermissionModelList.Count)
                    {
                        return true;
                    }

                    foreach (var testPermissionModel in testRoleAccessControlModel.PermissionModelList)
                    {
                        var correspondingPermissionResult = false;

                        foreach (var permissionModel in roleAccessControlModel.PermissionModelList)
                        {
                            if (testPermissionModel.PermissionName == permissionModel.PermissionName)
                            {
                                correspondingPermissionResult = true;

                                if (testPermissionModel.PermissionValue != permissionModel.PermissionValue)
                                {
                                    return true;
                                }
                            }

                            // The inner loop stops at the first stored permission with a matching
                            // name.
                            if (correspondingPermissionResult)
                            {
                                break;
                            }
                        }
                        if (!correspondingPermissionResult)
                        {
                            return true;
                        }
                    }
                    // Only the first stored role with a matching id is compared.
                    break;
                }
                if (!correspondingRole)
                {
                    return true;
                }
            }
            // Once every parsed role matched, the result comes from
            // OpenApiPrinterPrinterGroupLdapCompare, which is given the parsed role list.
            return OpenApiPrinterPrinterGroupLdapCompare(model, printerGroupAccessControlModel, roleAccessControlModelListArray);

        }
    }
}
