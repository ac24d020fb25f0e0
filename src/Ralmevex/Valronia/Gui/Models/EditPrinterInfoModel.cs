/*
 * Holds the values an MVC printer-edit page works with: device identity, SNMP and LDAP settings,
 * access-control flags, drop-down option lists and scheduler fields. Almost every member is a
 * plain auto-property that nothing in the class reads. The one exception is ParseModelToArray. It
 * reads the role and user lists on the attached PrinterAccessControlModel and flattens each into a
 * two-dimensional string grid on that same object. Values inside the grid are joined with a
 * one-character separator and escaped for backslash and single quote. PrinterAccessControlModel
 * must therefore be assigned before that method runs.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;

namespace Ralmevex.Valronia.Gui.Models
{
    //设备基础信息Model
    public class EditPrinterInfoModel
    {
        /// <summary>
        /// 被选中的机种ID
        /// </summary>
        public string SelectPrinterID { get; set; }

        /// <summary>
        /// 机种
        /// </summary>
        public IEnumerable<SelectListItem> SelectPrinter { get; set; }

        /// <summary>
        /// Option list for a drop-down, built from SelectListItem entries in the same way as
        /// SelectPrinter above.
        /// </summary>
        public IEnumerable<SelectListItem> SelectFormula { get; set; }


        /// <summary>
        /// These settings are all plain strings, so ports, versions and on/off flags arrive
        /// unparsed; nothing in this class converts or validates them.
        /// </summary>
        public string PrinterInfo { get; set; }
        public string PrinterIP { get; set; }
        public string PrinterIPType { get; set; }
        public string PrinterMac { get; set; }
        public string ModelClass { get; set; }
        public string PrinterStatus { get; set; }
        public string PrinterName { get; set; }
        public string PrinterID { get; set; }
        public string WebPassword { get; set; }
        public string SnmpVersion { get; set; }
        public string SnmpV3Mode { get; set; }
        public string Usage { get; set; }
        public string V1Community { get; set; }
        public string V3Authentication { get; set; }
        public string V3Community { get; set; }
        public string V3Privacy { get; set; }
        public string V3UserName { get; set; }
        public string SelectCostName { get; set; }
        public string Maker { get; set; }
        public string SetLocation { get; set; }
        public string NICVersion { get; set; }
        public string CuVersion { get; set; }
        public string PuVersion { get; set; }
        public string ScannerVersion { get; set; }
        public string Contacter { get; set; }
        public string SerialNumber { get; set; }
        public string ReadSNMPCommunity { get; set; }
        public string WriteSNMPCommunity { get; set; }
        public string SNMPTrapPort { get; set; }
        public string Trap { get; set; }
        public string AssetNumber { get; set; }
        public string PrinterLog { get; set; }
        public string Contact { get; set; }
        public string Location { get; set; }
        public string SNMPCommunity { get; set; }
        public string Group { get; set; }
        //Ldap Info
        public string LdapNameSettings { get; set; }
        public string LdapEmailSettings { get; set; }
        public string LdapLanguageSettings { get; set; }
        public string LdapGroupSettings { get; set; }
        public string LdapICcardSettings { get; set; }
        public string LdapPINSettings { get; set; }
        public string LdaprulelistSettings { get; set; }

        //GuestSettings
        public string GuestPermissionSettings { get; set; }
        public string GuestPermissionEnable { get; set; }

        //AssignedList
        public string UserAccessControlSettings { get; set; }
        public string AppAccessControlSettings { get; set; }
        public string DocAccessControlSettings { get; set; }
        public string HostAccessControlSettings { get; set; }

        public string NamePinsSettings { get; set; }

        //User Control Info
        public string JobaccountMode { get; set; }
        public string ServerID { get; set; }
        public string Transmitcardtable { get; set; }
        public string Cardsecondauthable { get; set; }

        public string Logfullmode { get; set; }
        public string ConnetFlag { get; set; }
        public string PrintControl { get; set; }
        public string PrintControlValue { get; set; }
        public string AccessControlMode { get; set; }
        public string PrintPolicy { get; set; }
        public string PanelAccessControl { get; set; }
        public string PanelAuthMethod { get; set; }
        public string PrinterLogCheck { get; set; }
        public string PrintControlCheck { get; set; }

        public PrinterAccessControlResult AccessControlResult { get; set; }

        /// <summary>
        /// ParseModelToArray dereferences this object with no null check and also writes its
        /// results back into it. A null value therefore makes that method throw a
        /// NullReferenceException on its first statement.
        /// </summary>
        public PrinterAccessControlModel PrinterAccessControlModel { get; set; }

        /// <summary>
        /// Boolean switches, unlike the string-valued settings above. None has an initializer, so
        /// each is false until it is set.
        /// </summary>
        public bool IsCapm { get; set; }
        public bool IsPanel { get; set; }
        public bool IsLogFull { get; set; }
        public bool IsJava { get; set; }
        public bool IsPrinterControl { get; set; }
        public bool IsPrinterPolicy { get; set; }
        public bool IsFxPrinter { get; set; }
        public bool IsUserAuth { get; set; }

        //OpenApi
        public string OpenAPIMode { get; set; }
        public bool IsSupportLegacy { get; set; }

        public string EmailPrint { get; set; }
        public string GoogleCloudPrint { get; set; }
        public string DefaultPermission { get; set; }
        public string DisabledPrintRoleName { get; set; }
        public bool DisabledPrintRoleNameMsgFlag { get; set; }

        //保存UserInfoListArray的string
        public string StringUserInfoListArray { get; set; }

        //保存RoleInfoListArray的string
        public string StringRoleInfoListArray { get; set; }

        //分割字符
        public string[] strListSplitSign { get; set; }


        public string IsVelrotroKakinLogSuport { get; set; }

        /// <summary>
        /// 保存两个string
        /// </summary>
        public void ParseModelToArray()
        {
            // Builds the separator from a single byte through ASCII decoding, which gives a
            // one-character string. The same separator is appended after every joined item in both
            // grids below.
            byte[] bytes = new byte[1] { 7 };
            //字符串类型分割值
            string strSplitSign = System.Text.Encoding.ASCII.GetString(bytes);

            // If the role list is null, this whole block is skipped and RoleInfoListArray keeps
            // whatever value it already had.
            if (this.PrinterAccessControlModel.RoleAccessControlModels != null)
            {
                // The grid has one row per role and five columns: role id, description, permission
                // names, permission values and permission codes. An empty list yields a zero-row
                // grid rather than null.
                this.PrinterAccessControlModel.RoleInfoListArray = new string[this.PrinterAccessControlModel.RoleAccessControlModels.Count, 5];

                // Every role fills its own row; a null PermissionModelList leaves the three
                // permission strings empty.
                int i = 0;
                if (this.PrinterAccessControlModel.RoleAccessControlModels != null)
                {
                    foreach (RoleAccessControlModel item in this.PrinterAccessControlModel.RoleAccessControlModels)
                    {
                        // The three strings declared below are rebuilt for every role, so one
                        // role's permissions never leak into the next row.
                        List<PermissionModel> listPerItem = item.PermissionModelList;
                        //角色权限Info

                        string PermissionNamestring = string.Empty;
                        string PermissionValuestring = string.Empty;
                        string PermissionCodestring = string.Empty;

                        if (listPerItem != null)
                        {
                       
                            // Each permission contributes one entry to all three strings, so the
                            // nth entry of the names, values and codes strings describe the same
                            // permission. For permissions A and B, the names string becomes A,
                            // separator, B, separator. The trailing separator means that splitting
                            // it yields an extra empty last piece.
                            foreach (PermissionModel model in listPerItem)
                            {
                                PermissionNamestring += model.PermissionName;
                                PermissionNamestring += strSplitSign;

                                PermissionValuestring += model.PermissionValue;
                                PermissionValuestring += strSplitSign;

                                PermissionCodestring += model.PermissionCode;
                                PermissionCodestring += strSplitSign;
                              
                            }
                        }
                        //增加时，数组为空时会报错，需要进行非空check
                        if (!string.IsNullOrEmpty(item.RoleId))
                        {
                            //角色名RoleID                         
                            this.PrinterAccessControlModel.RoleInfoListArray[i, 0] = item.RoleId.Replace("\\", "\\\\").Replace("'", "\\'"); ;
                        }
                        // The escaping doubles backslashes before it escapes quotes, and that
                        // order matters. For a description a'b\c, the first Replace gives a'b\\c
                        // and the second gives a\'b\\c. Reversing the order would double the
                        // backslash inserted before the quote, giving a\\'b\\c.
                        if (!string.IsNullOrEmpty(item.Description))
                        {
                            //角色备注Description
                            this.PrinterAccessControlModel.RoleInfoListArray[i, 1] = item.Description.Replace("\\", "\\\\").Replace("'", "\\'"); ;                           
                        }
                        // Only the names and codes strings are escaped. The values string goes
                        // into column 3 unchanged, so a quote or backslash inside a permission
                        // value stays as it is.
                        if (!string.IsNullOrEmpty(PermissionNamestring))
                        {
                            //权限名PermissionName
                            this.PrinterAccessControlModel.RoleInfoListArray[i, 2] = PermissionNamestring.Replace("\\", "\\\\").Replace("'", "\\'"); ;
                        }
                       
                        //权限值PermissionValue
                        this.PrinterAccessControlModel.RoleInfoListArray[i, 3] = PermissionValuestring;
                        // A role whose permission list is empty or null keeps null in
                        // columns 2 and 4. Column 3 still receives an empty string, because it
                        // is assigned without the emptiness check.
                        if (!string.IsNullOrEmpty(PermissionCodestring))
                        {
                            //权限代码PermissionCode
                            this.PrinterAccessControlModel.RoleInfoListArray[i, 4] = PermissionCodestring.Replace("\\", "\\\\").Replace("'", "\\'"); ;
                        }
                        // The row index moves forward exactly once per role, even when every
                        // column of that row was left null. Row i therefore always matches the ith
                        // role in the list.
                        i++;
                    }
                }
            }

            // If the user list is null, this block is skipped and UserInfoListArray is left
            // untouched, just as for the roles above.
            if (this.PrinterAccessControlModel.UserAccessControlModels != null)
            {
                // The grid has one row per user and seven columns: user id, user name, user kind,
                // PIN id, assigned roles, local member list and member list.
                this.PrinterAccessControlModel.UserInfoListArray = new string[this.PrinterAccessControlModel.UserAccessControlModels.Count, 7];

                int i = 0;
                if (this.PrinterAccessControlModel.UserAccessControlModels != null)
                {
                    foreach (UserAccessControlModel item in this.PrinterAccessControlModel.UserAccessControlModels)
                    {
                        // Joins the assigned role names with the separator, which is also appended
                        // after the last one. A null or empty role list leaves this string empty,
                        // so column 4 stays null.
                        string powerGroupstring = string.Empty;
                        if (item.AssignedroleList != null)
                        {
                            //权限组AssignedroleList
                            foreach (string powerGroup in item.AssignedroleList)
                            {
                                powerGroupstring += powerGroup;
                                powerGroupstring += strSplitSign;
                            }
                        }

                        // The two member lists are joined in the same way as the roles. Each is
                        // checked for null on its own, so a user may carry either list without the
                        // other.
                        string localusermemberString = string.Empty;
                        if (item.LocalusermemberList != null)
                        {
                            //用户邮箱LocalusermemberList
                            foreach (string LocalusermemberList in item.LocalusermemberList)
                            {
                                localusermemberString += LocalusermemberList;
                                localusermemberString += strSplitSign;
                            }
                        }

                        string usermemberString = string.Empty;
                        if (item.UsermemberList != null)
                        {
                            //用户组邮箱
                            foreach (string UsermemberList in item.UsermemberList)
                            {
                                usermemberString += UsermemberList;
                                usermemberString += strSplitSign;
                            }
                        }
                        // The user id and name are escaped only when they are non-empty. Otherwise
                        // columns 0 and 1 of this row stay null rather than becoming an empty
                        // string.
                        if (!string.IsNullOrEmpty(item.UserID))
                        {
                            //用户ID
                            this.PrinterAccessControlModel.UserInfoListArray[i, 0] = item.UserID.Replace("\\", "\\\\").Replace("'", "\\'");
                        }
                        // UserKind and PinID, the next two assignments, are copied without the
                        // emptiness check or the escaping. They can therefore be null or contain
                        // raw quotes and backslashes.
                        if (!string.IsNullOrEmpty(item.UserName))
                        {
                            //用户名UserName
                            this.PrinterAccessControlModel.UserInfoListArray[i, 1] = item.UserName.Replace("\\", "\\\\").Replace("'", "\\'");
                        }
                        //用户属性UserKind
                        this.PrinterAccessControlModel.UserInfoListArray[i, 2] = item.UserKind;
                        //PIN_IDPinID
                        this.PrinterAccessControlModel.UserInfoListArray[i, 3] = item.PinID;
                        // Columns 4 to 6 are written only when their joined string has content,
                        // and each is escaped with the same backslash-then-quote order used for
                        // the roles.
                        if (!string.IsNullOrEmpty(powerGroupstring))
                        {
                            //权限组
                            this.PrinterAccessControlModel.UserInfoListArray[i, 4] = powerGroupstring.Replace("\\", "\\\\").Replace("'", "\\'"); 
                        }
                        if (!string.IsNullOrEmpty(localusermemberString))
                        {
                            //用户邮箱    
                            this.PrinterAccessControlModel.UserInfoListArray[i, 5] = localusermemberString.Replace("\\", "\\\\").Replace("'", "\\'"); ;
                        }
                        if (!string.IsNullOrEmpty(usermemberString))
                        {
                            //用户组邮箱
                            this.PrinterAccessControlModel.UserInfoListArray[i, 6] = usermemberString.Replace("\\", "\\\\").Replace("'", "\\'");
                        }

                        // The row index moves forward once per user, whatever was written, so row
                        // i matches the ith user in UserAccessControlModels.
                        i++;
                    }
                }
            }
        }

        public string SelectGroupName { get; set; }
        public string SelectGroupMapID { get; set; }
        public IEnumerable<SelectListItem> SelectGroupParents { get; set; }
        public string SubPrinterList { get; set; }
        public IEnumerable<SelectListItem> Maps { get; set; }
        public string Protocol { get; set; }
        public string TimeDefineType { get; set; }
        public string ExecuteData { get; set; }
        public string ExecuteHour { get; set; }
        public string ExecuteMinite { get; set; }
        public string ExecuteHour2 { get; set; }
        public string ExecuteMinite2 { get; set; }
        public bool Repeatable { get; set; }
        public string Repeat { get; set; }
        public string MailAddress { get; set; }
        public string Comment { get; set; }
        public string InfoRange { get; set; }
        public string InfoRangeUnit { get; set; }
        public string ActionType { get; set; }
        public string ActionName { get; set; }
        public string TimerBase { get; set; }
        public string TimerBase2 { get; set; }
        public string UpdataTimeRequest { get; set; }
        public string TimeListRequest { get; set; }
        public string UpdataTimeRequest2 { get; set; }
        public string TimeListRequest2 { get; set; }
        public string RelativeTimeListRequest { get; set; }
        public string RelativeTimeListRequest2 { get; set; }
        /// <summary>
        /// Neither time list has an initializer, so both are null until assigned.
        /// </summary>
        public List<string> TimeList { get; set; }
        public List<string> TimeList2 { get; set; }
        public string RelativeSchedulerIsExist { get; set; }
        public string RelativeSchedulerIsExist2 { get; set; }

        public bool UserAlert { get; set; }
        public string DevicePassword { get; set; }
        public bool UserConfirmMsgFlag { get; set; }
        public string IsPrinterLog { get; set; }
        public string PrinterLogOff { get; set; }
        public string VelrotroUser { get; set; }
        public string LogFullModeFlag { get; set; }
        public string ClearAccess { get; set; }
        public bool HavePrinterAccess { get; set; }
        public bool JobAccountOffFlag { get; set; }

        /// <summary>
        /// 密码强化
        /// </summary>
        public bool IsPasswordExtendFromGroup
        {
            // Unlike the other properties, this one uses an explicit backing field so that it can
            // start with a non-default value.
            get { return isExtendFromGroup; }
            set { isExtendFromGroup = value; }
        }

        /// <summary>
        /// Starts true. The same-named auto-property on PrinterAccessControlModel starts false, so
        /// the two models disagree unless this value is copied across explicitly.
        /// </summary>
        private bool isExtendFromGroup = true;
    }
}
