/*
 * Decides whether values posted from a printer or printer group edit page differ from the settings
 * they are compared with. Each compare method returns true as soon as it finds one difference, and
 * returns false only when everything it checks matches. Posted settings arrive in one of two
 * forms: JSON text read by ParseJsonText, or strings cut apart with the Sign1, Sign3 and Sign4
 * separators. Either way they are rebuilt into the same model types that PrinterAccessControlModel
 * holds, so that lists can be matched by a key such as UserID, RoleId, DocName, HostName or
 * AppName. Several methods write default values for empty fields into the posted or stored model
 * objects before comparing, so those objects are changed by the call.
 * OpenApiPrinterUserAccessControlBlockCompare chains the role, LDAP and user checks, and
 * PrinterGroupEditCoreDataCompare compares against either a stored group or a newly created
 * default group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using Ralmevex.Valronia.Gui.Models;
using Ralmevex.Valronia.Gui.Services.Interface;

namespace Ralmevex.Valronia.Gui.Controllers
{
    public partial class CompareController : AbstractController
    {
        /// <summary>
        /// Exists the printer user access control block compare.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="acessControlMode">The acess control mode.</param>
        /// <returns></returns>
        private bool ExistPrinterUserAccessControlBlockCompare(EditPrinterInfoModel model,
                                                               PrinterAccessControlModel acessControlMode)
        {
            // Reads the posted user list from JSON; a null parse result is replaced by an empty
            // list, so an empty post matches a stored list that has no users.
            List<UserAccessControlModel> viewUserAccessControlModel = ParseJsonText<UserAccessControlModel>(model.UserAccessControlSettings) ?? new List<UserAccessControlModel>();
            List<UserAccessControlModel> targetUserAccessControlModel = acessControlMode.UserAccessControlModels;
            // A different count is reported at once; after this check each posted user still has
            // to find a stored user with the same UserID.
            if (viewUserAccessControlModel.Count != targetUserAccessControlModel.Count)
            {
                return true;
            }
            foreach (UserAccessControlModel userAccessControlModel in viewUserAccessControlModel)
            {
                bool isfind = false;
                foreach (UserAccessControlModel localUserAccessControlModel in targetUserAccessControlModel)
                {
                    if (userAccessControlModel.UserID == localUserAccessControlModel.UserID)
                    {
                        isfind = true;
                        //Print 判断为空取ON
                        if (userAccessControlModel.Print != localUserAccessControlModel.Print)
                        {
                            // Both sides are set to "ON" only when they differ, and the new values
                            // are written back into the posted and stored objects. Example: posted
                            // null and stored "ON" gives posted "ON", a match; posted "OFF" and
                            // stored "" gives stored "ON", which still differs, so the method
                            // returns true.
                            if (String.IsNullOrEmpty(localUserAccessControlModel.Print))
                            {
                                localUserAccessControlModel.Print = "ON";
                            }
                            if (String.IsNullOrEmpty(userAccessControlModel.Print))
                            {
                                userAccessControlModel.Print = "ON";
                            }
                            if (userAccessControlModel.Print != localUserAccessControlModel.Print)
                            {
                                return true;
                            }
                        }
                        //ColorPrint 判断为空取DISABLED
                        if (userAccessControlModel.ColorPrint != localUserAccessControlModel.ColorPrint)
                        {
                            // Only the stored side gets the default here and the posted value is
                            // compared as sent. Example: posted "DISABLED" and stored null gives
                            // stored "DISABLED", a match.
                            if (String.IsNullOrEmpty(localUserAccessControlModel.ColorPrint))
                            {
                                localUserAccessControlModel.ColorPrint = "DISABLED";
                            }
                            if (userAccessControlModel.ColorPrint != localUserAccessControlModel.ColorPrint)
                            {
                                return true;
                            }
                        }
                        //PrintInMono 判断为空取DISABLED
                        if (String.IsNullOrEmpty(localUserAccessControlModel.PrintInMono))
                        {
                            localUserAccessControlModel.PrintInMono = "DISABLED";
                        }
                        if (userAccessControlModel.PrintInMono != localUserAccessControlModel.PrintInMono)
                        {
                            return true;
                        }
                        //Copy 判断为空取DISABLED
                        if (String.IsNullOrEmpty(localUserAccessControlModel.Copy))
                        {
                            localUserAccessControlModel.Copy = "DISABLED";
                        }
                        if (userAccessControlModel.Copy != localUserAccessControlModel.Copy)
                        {
                            return true;
                        }
                        //ColorCopy 判断为空取DISABLED
                        if (String.IsNullOrEmpty(localUserAccessControlModel.ColorCopy))
                        {
                            localUserAccessControlModel.ColorCopy = "DISABLED";
                        }
                        if (userAccessControlModel.ColorCopy != localUserAccessControlModel.ColorCopy)
                        {
                            return true;
                        }
                        //USBMemoryToPrint 判断为空取DISABLED
                        if (String.IsNullOrEmpty(localUserAccessControlModel.USBMemoryToPrint))
                        {
                            localUserAccessControlModel.USBMemoryToPrint = "DISABLED";
                        }
                        if (userAccessControlModel.USBMemoryToPrint != localUserAccessControlModel.USBMemoryToPrint)
                        {
                            return true;
                        }
                        //USBMemoryToColorPrint 判断为空取DISABLED
                        if (String.IsNullOrEmpty(localUserAccessControlModel.USBMemoryToColorPrint))
                        {
                            localUserAccessControlModel.USBMemoryToColorPrint = "DISABLED";
                        }
                        if (userAccessControlModel.USBMemoryToColorPrint != localUserAccessControlModel.USBMemoryToColorPrint)
                        {
                            return true;
                        }
                        //ScanToEmail 判断为空取DISABLED
                        if (String.IsNullOrEmpty(localUserAccessControlModel.ScanToEmail))
                        {
                            localUserAccessControlModel.ScanToEmail = "DISABLED";
                        }
                        if (userAccessControlModel.ScanToEmail != localUserAccessControlModel.ScanToEmail)
                        {
                            return true;
                        }
                        //ScanToNetworkPC 判断为空取DISABLED
                        if (String.IsNullOrEmpty(localUserAccessControlModel.ScanToNetworkPC))
                        {
                            localUserAccessControlModel.ScanToNetworkPC = "DISABLED";
                        }
                        if (userAccessControlModel.ScanToNetworkPC != localUserAccessControlModel.ScanToNetworkPC)
                        {
                            return true;
                        }
                        //ScanToUSBMemory 判断为空取DISABLED
                        if (String.IsNullOrEmpty(localUserAccessControlModel.ScanToUSBMemory))
                        {
                            localUserAccessControlModel.ScanToUSBMemory = "DISABLED";
                        }
                        if (userAccessControlModel.ScanToUSBMemory != localUserAccessControlModel.ScanToUSBMemory)
                        {
                            return true;
                        }
                        //FaxSend 判断为空取DISABLED
                        if (String.IsNullOrEmpty(localUserAccessControlModel.FaxSend))
                        {
                            localUserAccessControlModel.FaxSend = "DISABLED";
                        }
                        if (userAccessControlModel.FaxSend != localUserAccessControlModel.FaxSend)
                        {
                            return true;
                        }
                        //ScanToInternetFax 判断为空取DISABLED
                        if (String.IsNullOrEmpty(localUserAccessControlModel.ScanToInternetFax))
                        {
                            localUserAccessControlModel.ScanToInternetFax = "DISABLED";
                        }
                        if (userAccessControlModel.ScanToInternetFax != localUserAccessControlModel.ScanToInternetFax)
                        {
                            return true;
                        }
                        //ScanToFaxServer 判断为空取DISABLED
                        if (String.IsNullOrEmpty(localUserAccessControlModel.ScanToFaxServer))
                        {
                            localUserAccessControlModel.ScanToFaxServer = "DISABLED";
                        }
                        if (userAccessControlModel.ScanToFaxServer != localUserAccessControlModel.ScanToFaxServer)
                        {
                            return true;
                        }
                        // Stops at the first stored user with this UserID, so any later stored
                        // entry with the same ID is not looked at.
                        break;
                    }
                }
                // A posted user whose UserID is not in the stored list counts as a difference;
                // with equal counts this catches a user replaced by another ID.
                if (!isfind)
                {
                    return true;
                }
            }
            // Every posted user found a stored user with equal permissions.
            return false;
        }

        /// <summary>
        /// Openapis the printer user access control block compare.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="acessControlMode">The acess control mode.</param>
        /// <returns></returns>
        private bool OpenApiPrinterUserAccessControlBlockCompare(EditPrinterInfoModel model, PrinterAccessControlModel acessControlMode)
        {
            // The role check runs first and itself ends with the LDAP check; because || stops at
            // the first true, the user check runs only when roles and LDAP settings match.
            return OpenApiPrinterRoleCompare(model, acessControlMode) || OpenApiPrinterUserCompare(model, acessControlMode);
        }

        /// <summary>
        /// Openapis the printer role compare.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="acessControlMode">The acess control mode.</param>
        /// <returns></returns>
        private bool OpenApiPrinterRoleCompare(EditPrinterInfoModel model, PrinterAccessControlModel acessControlMode)
        {
            // Rebuilds the posted roles from StringRoleInfoListArray: records are split by Sign3
            // and fields by Sign4. Field 0 is the RoleId, field 1 the description, and fields 2
            // and 3 are the permission names and values, each split by Sign1 and paired by
            // position. An empty string gives no roles.
            List<RoleAccessControlModel> viewRoleAccessControlModels = new List<RoleAccessControlModel>();
            if (!String.IsNullOrEmpty(model.StringRoleInfoListArray))
            {
                string[] allRoleInfos = model.StringRoleInfoListArray.Split(Sign3, StringSplitOptions.None);
                foreach (string roleInfo in allRoleInfos)
                {
                    string[] arrRoleInfo = roleInfo.Split(Sign4, StringSplitOptions.None);
                    // Records with fewer than four fields are skipped without notice, so they do
                    // not count toward the role total compared below.
                    if (arrRoleInfo.Count() > 3)
                    {                       
                        string[] permissionNames = arrRoleInfo[2].Split(Sign1, StringSplitOptions.None);
                        string[] permissionValues = arrRoleInfo[3].Split(Sign1, StringSplitOptions.None);
                        // A record whose name list and value list have different lengths is
                        // dropped whole. Example: names split into 3 parts and values into 2 means
                        // no role is added.
                        if (permissionNames.Count() == permissionValues.Count())
                        {
                            RoleAccessControlModel roleAccessControlModel = new RoleAccessControlModel();
                            List<PermissionModel> permissionModels = new List<PermissionModel>();
                            roleAccessControlModel.RoleId = arrRoleInfo[0];
                            roleAccessControlModel.Description = arrRoleInfo[1];
                            for (int i = 0; i < permissionNames.Count(); i++)
                            {
                                // Pairs with an empty name or value are skipped; a trailing
                                // separator gives an empty last part, so names "a", "b", "" with
                                // values "1", "2", "" give two permissions.
                                if (!String.IsNullOrEmpty(permissionNames[i]) && !String.IsNullOrEmpty(permissionValues[i]))
                                {
                                    PermissionModel permissionModel = new PermissionModel
                                    {
                                        PermissionName = permissionNames[i],
                                        PermissionValue = permissionValues[i]
                                    };
                                    permissionModels.Add(permissionModel);
                                }
                            }
                            roleAccessControlModel.PermissionModelList = permissionModels;
                            viewRoleAccessControlModels.Add(roleAccessControlModel);
                        }
                    }
                }
            }
            // Posted and stored roles must have the same count before they are matched one by one
            // by RoleId.
            var targetRoleAccessControlModels = acessControlMode.RoleAccessControlModels;
            if (targetRoleAccessControlModels.Count != viewRoleAccessControlModels.Count)
            {
                return true;
            }
            foreach (RoleAccessControlModel roleAccessControlModel in viewRoleAccessControlModels)
            {
                bool isfind = false;
                foreach (RoleAccessControlModel targetRoleAccessControlModel in targetRoleAccessControlModels)
                {
                    if (roleAccessControlModel.RoleId == targetRoleAccessControlModel.RoleId)
                    {
                        isfind = true;
                        //Description 判断是否为Null
                        if (targetRoleAccessControlModel.Description == null)
                        {
                            targetRoleAccessControlModel.Description = "";
                        }
                        if (roleAccessControlModel.Description == null)
                        {
                            roleAccessControlModel.Description = "";
                        }
                        if (targetRoleAccessControlModel.Description != roleAccessControlModel.Description)
                        {
                            return true;
                        }
                        // Permissions are compared by count first; then each posted permission
                        // must find a stored permission with the same name and an equal value, and
                        // order does not matter.
                        if (targetRoleAccessControlModel.PermissionModelList.Count != roleAccessControlModel.PermissionModelList.Count)
                        {
                            return true;
                        }
                        foreach (PermissionModel temppermission in roleAccessControlModel.PermissionModelList)
                        {
                            bool permissionisfind = false;
                            foreach (PermissionModel localpermission in targetRoleAccessControlModel.PermissionModelList)
                            {
                                if (temppermission.PermissionName == localpermission.PermissionName)
                                {
                                    permissionisfind = true;
                                    if (temppermission.PermissionValue != localpermission.PermissionValue)
                                    {
                                        return true;
                                    }
                                }
                                // Leaves the inner loop after the first stored permission with the
                                // same name; permissionisfind is set only on a name match.
                                if (permissionisfind)
                                {
                                    break;
                                }
                            }
                            if (!permissionisfind)
                            {
                                return true;
                            }
                        }
                        // Only the first stored role with this RoleId is compared.
                        break;
                    }
                }
                if (!isfind)
                {
                    return true;
                }
            }
            // The LDAP settings are compared only when every posted role matched. The parsed
            // posted roles are passed on so that LDAP rules can be filtered against them.
            return OpenApiPrinterLdapCompare(model, acessControlMode, viewRoleAccessControlModels);
        }

        /// <summary>
        /// Openapis the printer LDAP compare.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="acessControlMode">The acess control mode.</param>
        /// <param name="roleAccessControlModels">The role access control models.</param>
        /// <returns></returns>
        private bool OpenApiPrinterLdapCompare(EditPrinterInfoModel model, PrinterAccessControlModel acessControlMode, ICollection<RoleAccessControlModel> roleAccessControlModels)
        {
            // The LDAP attribute settings are copied from the post as they are; the rule list
            // starts empty and is filled from LdaprulelistSettings below.
            LdapauthsetupModel viewLdapauthsetupModel = new LdapauthsetupModel
            {
                RuleModelList = new List<RuleModel>(),
                Displayname = model.LdapNameSettings,
                Mailaddress = model.LdapEmailSettings,
                Language = model.LdapLanguageSettings,
                Group = model.LdapGroupSettings,
                Cardinfo = model.LdapICcardSettings,
                Assignedpin = model.LdapPINSettings
            };

            string tempStrRuleModelList = model.LdaprulelistSettings;
            if (!String.IsNullOrEmpty(tempStrRuleModelList))
            {
                // Drops the first three fields of the rule text, each with its trailing separator.
                // If no separator is found, IndexOf gives -1, so Substring(0) leaves the text
                // unchanged.
                tempStrRuleModelList = tempStrRuleModelList.Substring(tempStrRuleModelList.IndexOf(Sign1[0], StringComparison.Ordinal) + 1);
                tempStrRuleModelList = tempStrRuleModelList.Substring(tempStrRuleModelList.IndexOf(Sign1[0], StringComparison.Ordinal) + 1);
                tempStrRuleModelList = tempStrRuleModelList.Substring(tempStrRuleModelList.IndexOf(Sign1[0], StringComparison.Ordinal) + 1);
            }
            // The rest of the text is read in triples of key, value and assigned role, each ended
            // by the first character of Sign1. Example, writing that character as S: "kSvSrS"
            // gives Ldapkey "k", Ldapvalue "v" and Assignedrole "r", and leaves empty text, which
            // ends the loop. Each field therefore has to be followed by the separator.
            while (!String.IsNullOrEmpty(tempStrRuleModelList))
            {
                RuleModel temp = new RuleModel
                {
                    Ldapkey = tempStrRuleModelList.Substring(0, tempStrRuleModelList.IndexOf(Sign1[0], StringComparison.Ordinal))
                };
                tempStrRuleModelList = tempStrRuleModelList.Substring(tempStrRuleModelList.IndexOf(Sign1[0], StringComparison.Ordinal) + 1);
                temp.Ldapvalue = tempStrRuleModelList.Substring(0, tempStrRuleModelList.IndexOf(Sign1[0], StringComparison.Ordinal));
                tempStrRuleModelList = tempStrRuleModelList.Substring(tempStrRuleModelList.IndexOf(Sign1[0], StringComparison.Ordinal) + 1);
                temp.Assignedrole = tempStrRuleModelList.Substring(0, tempStrRuleModelList.IndexOf(Sign1[0], StringComparison.Ordinal));
                tempStrRuleModelList = tempStrRuleModelList.Substring(tempStrRuleModelList.IndexOf(Sign1[0], StringComparison.Ordinal) + 1);

                // A posted rule is kept only if its Assignedrole equals the RoleId of a posted
                // role. When there are no posted roles, every rule is dropped, and dropped rules
                // are not part of the comparison.
                bool isAdd = false;
                if (roleAccessControlModels.Count > 0)
                {
                    if (roleAccessControlModels.Any(temprole => temp.Assignedrole == temprole.RoleId))
                    {
                        isAdd = true;
                    }
                }
                if (isAdd)
                {
                    viewLdapauthsetupModel.RuleModelList.Add(temp);
                }
            }

            LdapauthsetupModel oldLdapauthsetupModel = acessControlMode.LdapauthsetupModel;
            // The attribute fields use plain string equality, so here null and "" count as
            // different, unlike role descriptions.
            if (oldLdapauthsetupModel.Displayname != viewLdapauthsetupModel.Displayname)
            {
                return true;
            }
            if (oldLdapauthsetupModel.Mailaddress != viewLdapauthsetupModel.Mailaddress)
            {
                return true;
            }
            if (oldLdapauthsetupModel.Language != viewLdapauthsetupModel.Language)
            {
                return true;
            }
            if (oldLdapauthsetupModel.Group != viewLdapauthsetupModel.Group)
            {
                return true;
            }
            if (oldLdapauthsetupModel.Cardinfo != viewLdapauthsetupModel.Cardinfo)
            {
                return true;
            }
            if (oldLdapauthsetupModel.Assignedpin != viewLdapauthsetupModel.Assignedpin)
            {
                return true;
            }
            // The kept rules are compared by count first, and then by the match described below.
            if (viewLdapauthsetupModel.RuleModelList.Count != oldLdapauthsetupModel.RuleModelList.Count)
            {
                return true;
            }
            // A rule counts as present when a stored rule shares its Ldapkey, its Ldapvalue and its
            // Assignedrole. A change to any one of the three fields is therefore
            // reported.
            if (viewLdapauthsetupModel.RuleModelList.Select(ruleMode => oldLdapauthsetupModel.RuleModelList.Any(oldRuleMode => oldRuleMode.Ldapkey == ruleMode.Ldapkey && oldRuleMode.Ldapvalue == ruleMode.Ldapvalue && oldRuleMode.Assignedrole == ruleMode.Assignedrole)
                ).Any(isfind => isfind == false))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Openapis the printer user compare.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="acessControlMode">The acess control mode.</param>
        /// <returns></returns>
        private bool OpenApiPrinterUserCompare(EditPrinterInfoModel model, PrinterAccessControlModel acessControlMode)
        {
            // Rebuilds the posted users from StringUserInfoListArray: records are split by Sign3
            // and fields by Sign4. The fields are ID, name, kind and PIN ID, then the assigned
            // roles, local user members and user members, each split by Sign1. Records with fewer
            // than seven fields are skipped.
            List<UserAccessControlModel> viewUserAccessControlModels = new List<UserAccessControlModel>();
            if (!String.IsNullOrEmpty(model.StringUserInfoListArray))
            {
                string[] allUserInfos = model.StringUserInfoListArray.Split(Sign3, StringSplitOptions.None);
                foreach (string userInfo in allUserInfos)
                {
                    string[] arrUserInfo = userInfo.Split(Sign4, StringSplitOptions.None);
                    //用戶网关groupid为g.AAA,展示的时候去掉g.
                    if (arrUserInfo.Count() >= 7)
                    {
                        // The three lists start empty so that the Count checks below work even for
                        // a user without entries.
                        UserAccessControlModel userAccessControlModel = new UserAccessControlModel
                        {
                            AssignedroleList = new List<string>(),
                            LocalusermemberList = new List<string>(),
                            UsermemberList = new List<string>()
                        };
                        // Replace removes every "g." in the ID, not only the leading one. Example:
                        // "g.AAA" becomes "AAA", while an ID that starts with "g" but contains no
                        // "g." is kept unchanged.
                        if (arrUserInfo[0].StartsWith("g"))
                        {
                            arrUserInfo[0] = arrUserInfo[0].Replace("g.", "");
                        }
                        userAccessControlModel.UserID = arrUserInfo[0];
                        userAccessControlModel.UserName = arrUserInfo[1];
                        userAccessControlModel.UserKind = arrUserInfo[2];
                        userAccessControlModel.PinID = arrUserInfo[3];
                        string[] strings = arrUserInfo[4].Split(Sign1, StringSplitOptions.None);
                        string[] localUserMemberLists = arrUserInfo[5].Split(Sign1, StringSplitOptions.None);
                        string[] userMemberLists = arrUserInfo[6].Split(Sign1, StringSplitOptions.None);

                        // Empty parts are dropped, so an empty field or a trailing separator adds
                        // no entry.
                        foreach (string assignedroleList in strings.Where(assignedroleList => !String.IsNullOrEmpty(assignedroleList)))
                        {
                            userAccessControlModel.AssignedroleList.Add(assignedroleList);
                        }
                        foreach (string localUserMemberList in localUserMemberLists.Where(localUserMemberList => !String.IsNullOrEmpty(localUserMemberList)))
                        {
                            userAccessControlModel.LocalusermemberList.Add(localUserMemberList);
                        }
                        foreach (string userMemberList in userMemberLists.Where(userMemberList => !String.IsNullOrEmpty(userMemberList)))
                        {
                            userAccessControlModel.UsermemberList.Add(userMemberList);
                        }
                        viewUserAccessControlModels.Add(userAccessControlModel);
                    }
                }
            }
            List<UserAccessControlModel> targetUserAccessControlModels = acessControlMode.UserAccessControlModels;
            // Posted and stored users must have the same count before they are matched one by one.
            if (targetUserAccessControlModels.Count != viewUserAccessControlModels.Count)
            {
                return true;
            }
            foreach (UserAccessControlModel viewUserAccessControlModel in viewUserAccessControlModels)
            {
                bool isfind = false;
                foreach (UserAccessControlModel localUserAccessControlModel in targetUserAccessControlModels)
                {
                    // Stored users are matched on UserName and UserKind together; UserID and PinID
                    // are parsed above but not compared. Stored entries that do not match are
                    // skipped.
                    if ((localUserAccessControlModel.UserName != viewUserAccessControlModel.UserName) || (localUserAccessControlModel.UserKind != viewUserAccessControlModel.UserKind))
                        continue;
                    // Each of the three lists is checked the same way: equal counts, then every
                    // posted entry has to appear somewhere in the stored list, and order does not
                    // matter. Example: posted ["r1","r2"] against stored ["r2","r1"] matches, and
                    // so does ["r1","r1"] against ["r1","r2"], because only presence is checked.
                    if (localUserAccessControlModel.AssignedroleList.Count != viewUserAccessControlModel.AssignedroleList.Count)
                    {
                        return true;
                    }
                    foreach (var userAssignedroleList in viewUserAccessControlModel.AssignedroleList)
                    {
                        bool allRoleIsChange = false;
                        foreach (var localAssignedroleList in localUserAccessControlModel.AssignedroleList)
                        {
                            if (localAssignedroleList == userAssignedroleList)
                            {
                                allRoleIsChange = true;
                                break;
                            }
                        }
                        if (!allRoleIsChange)
                        {
                            return true;
                        }
                    }

                    if (localUserAccessControlModel.LocalusermemberList.Count != viewUserAccessControlModel.LocalusermemberList.Count)
                    {
                        return true;
                    }
                    foreach (var userLocalusermemberList in viewUserAccessControlModel.LocalusermemberList)
                    {
                        bool allLocalUserIsChange = false;
                        foreach (var localLocalusermemberList in localUserAccessControlModel.LocalusermemberList)
                        {
                            if (localLocalusermemberList == userLocalusermemberList)
                            {
                                allLocalUserIsChange = true;
                                break;
                            }
                        }
                        if (!allLocalUserIsChange)
                        {
                            return true;
                        }
                    }

                    if (localUserAccessControlModel.UsermemberList.Count != viewUserAccessControlModel.UsermemberList.Count)
                    {
                        return true;
                    }
                    foreach (var userUsermemberList in viewUserAccessControlModel.UsermemberList)
                    {
                        bool allUsermemberListIsChange = false;
                        foreach (var localUsermemberList in localUserAccessControlModel.UsermemberList)
                        {
                            if (localUsermemberList == userUsermemberList)
                            {
                                allUsermemberListIsChange = true;
                                break;
                            }
                        }
                        if (!allUsermemberListIsChange)
                        {
                            return true;
                        }
                    }
                    // Set only after all three lists match, since any mismatch has already
                    // returned true.
                    isfind = true;
                    break;
                }
                // No stored user has the same name and kind as this posted user.
                if (!isfind)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Printers the document access control block compare.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="acessControlMode">The acess control mode.</param>
        /// <returns></returns>
        private bool PrinterDocumentAccessControlBlockCompare(EditPrinterInfoModel model,
                                                              PrinterAccessControlModel acessControlMode)
        {
            // Unlike the user compare, a null parse result is not replaced by an empty list. A
            // null post with no stored documents counts as no difference, a null post with stored
            // documents counts as a difference, and otherwise the counts must be equal.
            List<DocAccessControlModel> viewDocAccessControlModel = ParseJsonText<DocAccessControlModel>(model.DocAccessControlSettings);
            List<DocAccessControlModel> targetDocAccessControlModel = acessControlMode.DocAccessControlModels;
            if (viewDocAccessControlModel == null && targetDocAccessControlModel.Count == 0)
            {
                return false;
            }
            if (viewDocAccessControlModel == null && targetDocAccessControlModel.Count > 0)
            {
                return true;
            }
            if (viewDocAccessControlModel != null && viewDocAccessControlModel.Count != targetDocAccessControlModel.Count)
            {
                return true;
            }
            if (viewDocAccessControlModel != null)
            {
                foreach (DocAccessControlModel docAccessControlModel in viewDocAccessControlModel)
                {
                    bool isfind = false;
                    foreach (DocAccessControlModel localDocAccessControlModel in targetDocAccessControlModel)
                    {
                        // Documents are matched by DocName. Print is compared without any default,
                        // while an empty stored ColorPrint or PrintInMono becomes "DISABLED" in
                        // the stored object before it is compared.
                        if (docAccessControlModel.DocName == localDocAccessControlModel.DocName)
                        {
                            if (docAccessControlModel.Print != localDocAccessControlModel.Print)
                            {
                                return true;
                            }
                            //ColorPrint 判断为空取DISABLED
                            if (String.IsNullOrEmpty(localDocAccessControlModel.ColorPrint))
                            {
                                localDocAccessControlModel.ColorPrint = "DISABLED";
                            }
                            if (docAccessControlModel.ColorPrint != localDocAccessControlModel.ColorPrint)
                            {
                                return true;
                            }
                            //PrintInMono 判断为空取DISABLED
                            if (String.IsNullOrEmpty(localDocAccessControlModel.PrintInMono))
                            {
                                localDocAccessControlModel.PrintInMono = "DISABLED";
                            }
                            if (docAccessControlModel.PrintInMono != localDocAccessControlModel.PrintInMono)
                            {
                                return true;
                            }
                            // The document counts as found only after all three fields match.
                            isfind = true;
                            break;
                        }
                    }
                    // A posted document with no stored document of the same name counts as a
                    // difference.
                    if (!isfind)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Printers the host access control block compare.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="acessControlMode">The acess control mode.</param>
        /// <returns></returns>
        private bool PrinterHostAccessControlBlockCompare(EditPrinterInfoModel model,
                                                          PrinterAccessControlModel acessControlMode)
        {
            // Works like the document compare, with hosts matched by HostName; only PrintInMono
            // uses its own matching rules below.
            List<HostAccessControlModel> viewHostAccessControlModel = ParseJsonText<HostAccessControlModel>(model.HostAccessControlSettings);
            List<HostAccessControlModel> targetHostAccessControlModel = acessControlMode.HostAccessControlModels;
            if (viewHostAccessControlModel == null && targetHostAccessControlModel.Count == 0)
            {
                return false;
            }
            if (viewHostAccessControlModel == null && targetHostAccessControlModel.Count > 0)
            {
                return true;
            }
            if (viewHostAccessControlModel != null && viewHostAccessControlModel.Count != targetHostAccessControlModel.Count)
            {
                return true;
            }
            if (viewHostAccessControlModel != null)
            {
                foreach (HostAccessControlModel hostAccessControlModel in viewHostAccessControlModel)
                {
                    bool isfind = false;
                    foreach (HostAccessControlModel localHostAccessControlModel in targetHostAccessControlModel)
                    {
                        if (hostAccessControlModel.HostName == localHostAccessControlModel.HostName)
                        {
                            if (hostAccessControlModel.Print != localHostAccessControlModel.Print)
                            {
                                return true;
                            }
                            //ColorPrint 判断为空取DISABLED
                            if (String.IsNullOrEmpty(localHostAccessControlModel.ColorPrint))
                            {
                                localHostAccessControlModel.ColorPrint = "DISABLED";
                            }
                            if (hostAccessControlModel.ColorPrint != localHostAccessControlModel.ColorPrint)
                            {
                                return true;
                            }
                            // An edited "DISABLED" is turned into "OFF" before comparing. When one
                            // side is empty, either "OFF" or "DISABLED" on the other side counts
                            // as equal. When both sides are non-empty, only "OFF" against a stored
                            // "DISABLED" counts as equal.
                            if(hostAccessControlModel.PrintInMono=="DISABLED")
                            {
                                // The posted object keeps this rewritten value after the call.
                                hostAccessControlModel.PrintInMono = "OFF";
                            }
                            //PrintInMono 判断为空取DISABLED
                            if (hostAccessControlModel.PrintInMono != localHostAccessControlModel.PrintInMono)
                            {
                                // Examples: posted "DISABLED" against stored "DISABLED" becomes
                                // "OFF" against "DISABLED", which reaches the last branch and
                                // counts as equal. Posted "ON" against stored "" returns true in
                                // the first branch. Posted "" against stored "OFF" counts as equal
                                // in the second branch.
                                if (String.IsNullOrEmpty(localHostAccessControlModel.PrintInMono))
                                {
                                    if (hostAccessControlModel.PrintInMono != "OFF" &&
                                        hostAccessControlModel.PrintInMono != "DISABLED")
                                        return true;
                                }
                                else if (String.IsNullOrEmpty(hostAccessControlModel.PrintInMono))
                                {
                                    if (localHostAccessControlModel.PrintInMono != "OFF" &&
                                        localHostAccessControlModel.PrintInMono != "DISABLED")
                                        return true;
                                }
                                else if (hostAccessControlModel.PrintInMono != "OFF" ||
                                         localHostAccessControlModel.PrintInMono != "DISABLED")
                                {
                                    return true;
                                }
                            }
                            isfind = true;
                            break;
                        }
                    }
                    // A posted host with no stored host of the same name counts as a difference.
                    if (!isfind)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Printers the application access control block compare.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="acessControlMode">The acess control mode.</param>
        /// <returns></returns>
        private bool PrinterApplicationAccessControlBlockCompare(EditPrinterInfoModel model,
                                                                 PrinterAccessControlModel acessControlMode)
        {
            // Handles the case where both lists are null. When only the posted list is null, the
            // stored count decides the result; otherwise the counts must be equal before apps are
            // matched by AppName.
            List<AppAccessControlModel> viewAppAccessControlModel = ParseJsonText<AppAccessControlModel>(model.AppAccessControlSettings);
            List<AppAccessControlModel> targetAppAccessControlModel = acessControlMode.AppAccessControlModels;
            if (viewAppAccessControlModel == null && targetAppAccessControlModel == null)
            {
                return false;
            }
            if (viewAppAccessControlModel == null && targetAppAccessControlModel.Count == 0)
            {
                return false;
            }
            else if (viewAppAccessControlModel == null && targetAppAccessControlModel.Count > 0)
            {
                return true;
            }
            else if (viewAppAccessControlModel != null && viewAppAccessControlModel.Count != targetAppAccessControlModel.Count)
            {
                return true;
            }
            if (viewAppAccessControlModel != null)
            {
                foreach (AppAccessControlModel appAccessControlModel in viewAppAccessControlModel)
                {
                    bool isfind = false;
                    foreach (AppAccessControlModel localAppAccessControlModel in targetAppAccessControlModel)
                    {
                        // Apps use the same rules as documents: Print is compared as sent, and an
                        // empty stored ColorPrint or PrintInMono becomes "DISABLED" in the stored
                        // object.
                        if (localAppAccessControlModel.AppName == appAccessControlModel.AppName)
                        {
                            if (localAppAccessControlModel.Print != appAccessControlModel.Print)
                            {
                                return true;
                            }
                            //ColorPrint 判断为空取DISABLED
                            if (String.IsNullOrEmpty(localAppAccessControlModel.ColorPrint))
                            {
                                localAppAccessControlModel.ColorPrint = "DISABLED";
                            }
                            if (localAppAccessControlModel.ColorPrint != appAccessControlModel.ColorPrint)
                            {
                                return true;
                            }
                            //PrintInMono 判断为空取DISABLED
                            if (String.IsNullOrEmpty(localAppAccessControlModel.PrintInMono))
                            {
                                localAppAccessControlModel.PrintInMono = "DISABLED";
                            }
                            if (localAppAccessControlModel.PrintInMono != appAccessControlModel.PrintInMono)
                            {
                                return true;
                            }
                            isfind = true;
                            break;
                        }
                    }
                    // A posted app with no stored app of the same name counts as a difference.
                    if (!isfind)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true when the posted group edit differs from the stored group with the posted
        /// GroupId. When GroupId is empty or cannot be parsed as an int, it compares against a
        /// newly created default group instead.
        /// </summary>
        [HttpPost]
        public bool PrinterGroupEditCoreDataCompare(PrinterGroupEditModel model)
        {
            string lang = System.Web.HttpContext.Current.ApplicationInstance.Session["language"] as string;
            // When the session has no language, the language package is initialised under a lock
            // on the application instance, which keeps requests passing through here from running
            // InitLanguagePackage at the same time. The session value is then read again.
            if (String.IsNullOrEmpty(lang))
            {
                lock (System.Web.HttpContext.Current.ApplicationInstance)
                {
                    MvcApplication.InitLanguagePackage();
                }
                lang = System.Web.HttpContext.Current.ApplicationInstance.Session["language"] as string;
            }
            if (!String.IsNullOrEmpty(model.GroupId))
            {
                int groupId = 0;
                try
                {
                    // Example: "12" parses to 12, while "abc" or a number too large for an int
                    // throws, and the exception handler sends the post to the default-group
                    // compare.
                    groupId = int.Parse(model.GroupId);
                }
                catch
                {
                    return CompareDefaltPrinterGroupEditCore(model, lang);
                }

                var targetGroup = PrinterGroupService.GetPrinterGroup(groupId);
                // Properties are compared first; job access control is compared only when the
                // properties are equal.
                if (PrinterGroupPropertyCompare(model, targetGroup))
                {
                    return true;
                }

                if (PrinterGroupJobAcessControlCompare(model, targetGroup, groupId, lang))
                {
                    return true;
                }
            }
            else
            {
                // When no GroupId is posted, the comparison uses a default group.
                return CompareDefaltPrinterGroupEditCore(model, lang);
            }
            return false;
        }

        /// <summary>
        /// Compares the defalt printer group edit core.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="lang">The lang.</param>
        /// <returns></returns>
        private bool CompareDefaltPrinterGroupEditCore(PrinterGroupEditModel model, string lang)
        {
            // A freshly created default group is the baseline here; group ID 0 is passed to the
            // job access control compare.
            PrinterGroupEditModel tempGroup = CreatePrinterGroupEditModel();

            if (DefaltPrinterGroupPropertyCompare(model, tempGroup))
            {
                return true;
            }

            if (DefaultPrinterGroupJobAcessControlCompare(model, tempGroup, 0, lang))
            {
                return true;
            }
            return false;
        }

        private string GetDefaultPerMission(Dictionary<string, string> defaultPermission)
        {
            // Keys in this list get the hidden value "Disable" in the table below.
            List<string> list = new List<string>
                {
                    ".ManageUser",
                    ".ManageRole",
                    ".ManageAccount",
                    ".EditIndexedScanList",
                    ".DeleteLog",
                    ".EditJobMacro"
                };

            // Builds HTML table markup with one row per permission key. The header texts come from
            // the language package by text ID in the session language.
            StringBuilder userTable = new StringBuilder();
            userTable.Append("<table class=\"DataTable\" id=rolePermissionListTable>");
            userTable.Append("<tr align=\"center\">");
            userTable.Append("<th style=\"display:none\">permission</th>");
            userTable.Append("<th>" + MvcApplication.GetText(Session["language"], "0801367") + "</th>");
            userTable.Append("<th style=\"display:none\">property</th>");
            userTable.Append("<th>" + MvcApplication.GetText(Session["language"], "0801384") + "</th>");
            userTable.Append("</tr>");
            // Rows are written only when the dictionary holds more than one entry; a null, empty
            // or single-entry dictionary gives a table with only the header row.
            if (defaultPermission != null && defaultPermission.Count > 1)
            {
                foreach (KeyValuePair<string, string> pair in defaultPermission)
                {
                    userTable.Append("<tr onclick=\"onClickPermission(this)\">");
                    userTable.Append("<td style=\"display:none\">" + pair.Key + "</td>");
                    // The value is used as a text ID for the shown name; an empty value shows the
                    // key itself instead.
                    if (!String.IsNullOrEmpty(pair.Value))
                    {
                        userTable.Append("<td>" + MvcApplication.GetText(Session["language"], pair.Value) + "</td>");
                    }
                    else
                    {
                        userTable.Append("<td>" + pair.Key + "</td>");
                    }
                    // The hidden cell holds the setting value and the visible cell holds its
                    // translated text: keys in the list get "Disable", the monochrome key gets
                    // "Deny", and every other key gets "Allow". "Disable" and "Deny" use the same
                    // text ID.
                    if (list.Contains(pair.Key))
                    {
                        userTable.Append("<td style=\"display:none\">Disable</td>");
                        userTable.Append("<td>" + MvcApplication.GetText(Session["language"], "0801444") + "</td>");
                    }
                    else if (pair.Key == ".PCPrint.Color.ToMonochrome")
                    {
                        userTable.Append("<td style=\"display:none\">Deny</td>");
                        userTable.Append("<td>" + MvcApplication.GetText(Session["language"], "0801444") + "</td>");
                    }
                    else
                    {
                        userTable.Append("<td style=\"display:none\">Allow</td>");
                        userTable.Append("<td>" + MvcApplication.GetText(Session["language"], "0801369") + "</td>");
                    }
                    userTable.Append("</tr>");
                }
            }
            userTable.Append("</table>");

            return userTable.ToString();
        }

        /// <summary>
        /// Defalts the printer group property compare.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="targetGroup">The target group.</param>
        /// <returns></returns>
        private bool DefaltPrinterGroupPropertyCompare(PrinterGroupEditModel model, PrinterGroupEditModel targetGroup)
        {

            // Each field is compared only when at least one side is non-empty, so null and ""
            // count as equal. Example: default Map null and posted Map "" are skipped, while
            // posted "A" against default null returns true.
            if (!String.IsNullOrEmpty(targetGroup.GroupName) || !String.IsNullOrEmpty(model.GroupName))
            {
                if (targetGroup.GroupName != model.GroupName)
                {
                    return true;
                }
            }
            if (!String.IsNullOrEmpty(targetGroup.Description) || !String.IsNullOrEmpty(model.Description))
            {
                if (targetGroup.Description != model.Description)
                {
                    return true;
                }
            }
            if (!String.IsNullOrEmpty(targetGroup.Map) || !String.IsNullOrEmpty(model.Map))
            {
                if (targetGroup.Map != model.Map)
                {
                    return true;
                }
            }
            if (!String.IsNullOrEmpty(targetGroup.SelectCostName) || !String.IsNullOrEmpty(model.SelectCostName))
            {
                if (targetGroup.SelectCostName != model.SelectCostName)
                {
                    return true;
                }
            }
            if (!String.IsNullOrEmpty(targetGroup.WebPassword) || !String.IsNullOrEmpty(model.WebPassword))
            {
                if (targetGroup.WebPassword != model.WebPassword)
                {
                    return true;
                }
            }
            if (!String.IsNullOrEmpty(targetGroup.ReadSNMPCommunity) || !String.IsNullOrEmpty(model.ReadSNMPCommunity))
            {
                if (targetGroup.ReadSNMPCommunity != model.ReadSNMPCommunity)
                {
                    return true;
                }
            }
            if (!String.IsNullOrEmpty(targetGroup.WriteSNMPCommunity) || !String.IsNullOrEmpty(model.WriteSNMPCommunity))
            {
                if (targetGroup.WriteSNMPCommunity != model.WriteSNMPCommunity)
                {
                    return true;
                }
            }
            if (!String.IsNullOrEmpty(targetGroup.SNMPTrapPort) || !String.IsNullOrEmpty(model.SNMPTrapPort))
            {
                if (targetGroup.SNMPTrapPort != model.SNMPTrapPort)
                {
                    return true;
                }
            }
            // The same rule applies to SubPrintersSelectResult; the order of the operands does not
            // change the result of !=.
            if (!String.IsNullOrEmpty(targetGroup.SubPrintersSelectResult) || !String.IsNullOrEmpty(model.SubPrintersSelectResult))
            {
                if (model.SubPrintersSelectResult != targetGroup.SubPrintersSelectResult)
                {
                    return true;
                }
            }
            // No property differs between the posted and the default group.
            return false;
        }
    }
}
