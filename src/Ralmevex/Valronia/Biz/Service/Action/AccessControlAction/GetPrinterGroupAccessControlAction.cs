/*
 * Builds the access-control model for a printer group and hands it to the calling action as its
 * result. For group 0 it merges two XML template files. For a real group it first deletes printers
 * whose communication mode clashes with the first known mode in the group, then classifies the
 * group and sends a restriction request shaped for standard or legacy printers. Every path fills
 * gaps from a template, falls back to an empty model when the try block throws, sets the
 * confirm-message flag from user quotas, formats four ACL tables with the session ID and passes
 * the device password through EncryptedPasswordData last.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Printer;
using System.Xml;

namespace Ralmevex.Valronia.Biz.Service.Action.AccessControlAction
{
    /// <summary>
    /// An action whose DoExecute writes its result to the action passed in rather than returning
    /// it. The instance holds the group ID, the session ID and a flag that carries over between
    /// runs.
    /// </summary>
    public class GetPrinterGroupAccessControlAction : Action
    {
        /// <summary>
        /// Group 0 selects the template-only path in DoExecute. Any other value is passed to
        /// GetPrinterGroup and written as the id attribute of the restriction request.
        /// </summary>
        private readonly int groupID;
        /// <summary>
        /// Passed unchanged to every table formatter, so the user, application, document and host
        /// tables are all built for this session.
        /// </summary>
        private readonly string sessionID;
        /// <summary>
        /// Starts false and is only ever set to true, never reset. A second DoExecute on the same
        /// instance therefore reports true, and because the quota loops test it first, they skip
        /// every user once it is set.
        /// </summary>
        private bool userConfirmMsgFlag;

        /// <summary>
        /// Only stores the two values; no lookup or validation happens until DoExecute runs.
        /// </summary>
        public GetPrinterGroupAccessControlAction(int groupID, string sessionID)
        {
            this.groupID = groupID;
            this.sessionID = sessionID;
        }

        /// <summary>
        /// Takes one of three paths: template defaults for group 0, the standard query when the
        /// group's mode is exactly "STANDARD", and the legacy query for every other mode. Each path
        /// ends with one call to act.SetResult with a PrinterAccessControlModel, except when an
        /// exception escapes from outside a try block.
        /// </summary>
        public override void DoExecute(Action act)
        {
            #region Get Printer Group Access Control
            // Group 0 never touches the printer component. The model comes only from the two
            // template files, and "MIX" is the fixed mode passed when the user table is formatted.
            if (groupID == 0)
            {
                // Assigned in both the try and the catch, so it is always set before the shared
                // post-processing below.
                Models.PrinterAccessControlModel printerAccessControlModel;

                try
                {
                    //legacy mode
                    XmlDocument xmlDoc = new XmlDocument();
                    // The template path is the "Gaia.AbsPath" system setting joined with a
                    // relative path. A missing setting, a missing file or malformed XML throws
                    // here, and control goes to the catch below.
                    string strXmlPath = System.IO.Path.Combine(Biz.Common.Setting.SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), @"xml\Printer\GroupMeta\PrinterGroupDefaultSetting.xml");
                    xmlDoc.Load(strXmlPath);
                    XmlElement xmlElement = xmlDoc.DocumentElement;
                    // The first child node of the root is cast to XmlElement. If that node is a
                    // comment or whitespace, the cast throws InvalidCastException, which also
                    // lands in the catch.
                    printerAccessControlModel = Biz.Common.Tools.ParseToPrinterAccessControlModel("printergroup", (XmlElement)xmlElement.ChildNodes[0]);

                    //StandardMode Mode
                    string strXmlPath2 = System.IO.Path.Combine(Biz.Common.Setting.SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), @"xml\Printer\GroupMeta\PrinterGroupDefaultSettingOpenAPIStandard.xml");
                    // Reloading the same XmlDocument replaces its content. The legacy model was
                    // already parsed out of it and xmlElement is not read again, so nothing below
                    // depends on the first file's nodes.
                    xmlDoc.Load(strXmlPath2);
                    XmlElement xmlElement2 = xmlDoc.DocumentElement;
                    Models.PrinterAccessControlModel printerAccessControlModelNew = Biz.Common.Tools.ParseToPrinterAccessControlModelOpenAPIStandard("printergroup", (XmlElement)xmlElement2.ChildNodes[0]);
                    // The legacy template keeps its user, application, document and host lists.
                    // Roles, guest enable, supported permissions, LDAP setup, the EmailPrint and
                    // GoogleCloudPrint values and guest permissions are all overwritten from the
                    // standard template.
                    printerAccessControlModel.RoleAccessControlModels = printerAccessControlModelNew.RoleAccessControlModels;
                    printerAccessControlModel.Guestenable = printerAccessControlModelNew.Guestenable;
                    printerAccessControlModel.SupportedpermissionList = printerAccessControlModelNew.SupportedpermissionList;
                    printerAccessControlModel.LdapauthsetupModel = printerAccessControlModelNew.LdapauthsetupModel;
                    printerAccessControlModel.EmailPrint = printerAccessControlModelNew.EmailPrint;
                    printerAccessControlModel.GoogleCloudPrint = printerAccessControlModelNew.GoogleCloudPrint;
                    printerAccessControlModel.GuestPermissionModel = printerAccessControlModelNew.GuestPermissionModel;

                    // Both role helpers run after all seven overlays, so they work on the merged
                    // model and not on the legacy template alone.
                    GetPrinterAccessControlAction.AddDenyPermissionToRole(printerAccessControlModel);
                    GetPrinterAccessControlAction.RolePermissionToUserAcl(printerAccessControlModel);
                }
                catch
                {
                    // Any exception in the try yields a model with empty collections and an empty
                    // LDAP setup. Fields not listed here, such as DevicePassword and PrintControl,
                    // keep their default values, and no template data is loaded on this path.
                    printerAccessControlModel = new Models.PrinterAccessControlModel
                    {
                        UserAccessControlModels = new List<Models.UserAccessControlModel>(),
                        AppAccessControlModels = new List<Models.AppAccessControlModel>(),
                        DocAccessControlModels = new List<Models.DocAccessControlModel>(),
                        HostAccessControlModels = new List<Models.HostAccessControlModel>(),
                        RoleAccessControlModels = new List<Models.RoleAccessControlModel>(),
                        SupportedpermissionList = new Dictionary<string, string>(),
                        LdapauthsetupModel = new Models.LdapauthsetupModel(),
                        GuestPermissionModel = new List<Models.GuestPermissionModel>(),
                        NamePins = new Dictionary<string, string>()
                    };
                }

                // Quota check. A user needs a non-empty PinID and a UserID that parses as an int
                // before their properties are fetched. The first such user with any non-empty
                // Paper, Cost or Staple value sets the flag and ends the loop; for example, Paper
                // "", Cost "100", Staple "" sets it.
                if (printerAccessControlModel.UserAccessControlModels != null)
                {
                    foreach (Models.UserAccessControlModel userInfo in printerAccessControlModel.UserAccessControlModels)
                    {
                        if (!userConfirmMsgFlag && !string.IsNullOrEmpty(userInfo.PinID))
                        {
                            int intUserID = 0;
                            if (int.TryParse(userInfo.UserID, out intUserID))
                            {
                                Dictionary<string, string> userProperties = Common.AccessControl.AccessControlFactory.GetInstance().GetComponent().GetUserProperty(intUserID);
                                if (userProperties != null)
                                {
                                    // The indexer needs all three keys to exist. A missing key
                                    // throws KeyNotFoundException, and because this loop is
                                    // outside the try, that exception leaves DoExecute. A null
                                    // value counts as set, since null != "" is true.
                                    string paperLimit = userProperties["Paper"];
                                    string costLimit = userProperties["Cost"];
                                    string stapleLimit = userProperties["Staple"];
                                    if (paperLimit != "" || costLimit != "" || stapleLimit != "")
                                    {
                                        this.userConfirmMsgFlag = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                // Copies the instance flag, so a true value left by an earlier run is reported
                // even when no user in this model has a quota.
                printerAccessControlModel.UserConfirmMsgFlag = this.userConfirmMsgFlag;

                //格式化ACL表格数据
                printerAccessControlModel.UserAccessControlTable = GetPrinterAccessControlAction.GetUserAccessInfo(printerAccessControlModel.UserAccessControlModels, "group", "MIX", this.sessionID);
                printerAccessControlModel.AppAccessControlTable = GetPrinterAccessControlAction.GetAppAccessInfo(printerAccessControlModel.AppAccessControlModels, "group", this.sessionID);
                printerAccessControlModel.DocAccessControlTable = GetPrinterAccessControlAction.GetDocAccessInfo(printerAccessControlModel.DocAccessControlModels, "group", this.sessionID);
                printerAccessControlModel.HostAccessControlTable = GetPrinterAccessControlAction.GetHostAccessInfo(printerAccessControlModel.HostAccessControlModels, "group", this.sessionID);
                // Runs after every other field is final. SetResult receives whatever
                // EncryptedPasswordData returns, not the value read from the template or the
                // query.
                printerAccessControlModel.DevicePassword = Action.EncryptedPasswordData(printerAccessControlModel.DevicePassword);
                act.SetResult(printerAccessControlModel);
                
                // Returning here keeps group 0 away from GetPrinterGroup and the mode logic below.
                return;
            }
            #endregion


            #region Get Printer Group Setting

            //得到PrinterGroup对象，然后遍历其中各个IPrinter子对象
            Common.Printer.IPrinterComponent printerComponent = Common.Printer.PrinterFactory.GetInstance().GetComponent();
            // removePrinterFromGroup is called on this group object before GetPrintGroupMode reads
            // the group's printers, so the deletions are requested before the mode is worked out.
            Common.Printer.IPrinterGroup printerGroup = printerComponent.GetPrinterGroup(groupID);
            removePrinterFromGroup(printerGroup);
            string mode = GetPrintGroupMode(printerGroup);
            // Only the exact string "STANDARD" takes this branch. "MIX", "NOTSUPPORT" and an empty
            // mode all go to the legacy branch.
            if (mode == "STANDARD")
            {
                XmlDocument xmlDoc = new XmlDocument();
                // The request is a printers root holding one printergroup element. Its id
                // attribute is the group ID formatted with the invariant culture, so it is plain
                // digits with an optional minus sign whatever the server locale; group 12 gives
                // id="12".
                XmlElement xmlElement_printers = Biz.Common.Tools.ParseToElement("printers", null, xmlDoc);
                string xml_printergroup = "printergroup";
                Dictionary<string, string> groupAttributes = new Dictionary<string, string>();
                groupAttributes.Add("id", groupID.ToString(System.Globalization.CultureInfo.InvariantCulture));
                XmlElement xmlElement_printergroup = Biz.Common.Tools.ParseToElement(xml_printergroup, null, groupAttributes, xmlDoc);
                xmlElement_printers.AppendChild(xmlElement_printergroup);
                
                //构建配置XmlDoc
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("users", null, xmlDoc));
                // Each empty child names one section to request from GetRestriction. The standard
                // request adds localusers, localgroups, roles, ldapauthsetup and
                // supportedpermissions, which the legacy request leaves out.
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("usergroups", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("applications", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("documents", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("hosts", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("namepins", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("printcontrol", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("printpolicy", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("panelaccesscontrol", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("panelauthmethod", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("accesscontrolmode", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("jobaccountmode", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("logfullmode", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("transmitcardtable", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("cardsecondauthable", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("devicepassword", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("localusers", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("localgroups", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("guestenable", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("roles", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("ldapauthsetup", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("supportedpermissions", null, xmlDoc));

                Models.PrinterAccessControlModel printerAccessControlModel;
                try
                {
                    XmlDocument xmlDoc_other = new XmlDocument();
                    // The standard template is loaded before the restriction query. If it is
                    // missing or unreadable, the whole try fails and the queried data is discarded
                    // along with it.
                    string strXmlPath = System.IO.Path.Combine(Biz.Common.Setting.SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), @"xml\Printer\GroupMeta\PrinterGroupDefaultSettingOpenAPIStandard.xml");
                    xmlDoc_other.Load(strXmlPath);
                    XmlElement xmlElement_other = xmlDoc_other.DocumentElement;
                    Models.PrinterAccessControlModel printerAccessControlModel_other = Biz.Common.Tools.ParseToPrinterAccessControlModelOpenAPIStandard("printergroup", (XmlElement)xmlElement_other.ChildNodes[0]);

                    //standard mode
                    Common.AccessControl.IAccessControlComponent component = Common.AccessControl.AccessControlFactory.GetInstance().GetComponent();
                    // GetRestriction receives the printers root, not the printergroup element. The
                    // first child of the element it returns is parsed with the standard-mode
                    // parser.
                    XmlElement xmlElement = component.GetRestriction(xmlElement_printers);
                    printerAccessControlModel = Biz.Common.Tools.ParseToPrinterAccessControlModelOpenAPIStandard("printergroup", (XmlElement)xmlElement.ChildNodes[0]);
                    // Gap filling: each list that comes back empty is replaced by the whole
                    // template list, and a non-empty queried list is kept as is, not merged.
                    // Reading Count on a null list throws NullReferenceException, which sends
                    // control to the catch.
                    if (printerAccessControlModel.RoleAccessControlModels.Count == 0)
                    {
                        printerAccessControlModel.RoleAccessControlModels = printerAccessControlModel_other.RoleAccessControlModels;
                    }
                    if (printerAccessControlModel.GuestPermissionModel.Count == 0)
                    {
                        printerAccessControlModel.GuestPermissionModel = printerAccessControlModel_other.GuestPermissionModel;
                    }
                    if (printerAccessControlModel.HostAccessControlModels.Count == 0)
                    {
                        printerAccessControlModel.HostAccessControlModels = printerAccessControlModel_other.HostAccessControlModels;
                    }
                    if (printerAccessControlModel.AppAccessControlModels.Count == 0)
                    {
                        printerAccessControlModel.AppAccessControlModels = printerAccessControlModel_other.AppAccessControlModels;
                    }
                    if (printerAccessControlModel.DocAccessControlModels.Count == 0)
                    {
                        printerAccessControlModel.DocAccessControlModels = printerAccessControlModel_other.DocAccessControlModels;
                    }
                    // Supported permissions and PrintControl come from the template every time,
                    // whatever the query returned for them.
                    printerAccessControlModel.SupportedpermissionList = printerAccessControlModel_other.SupportedpermissionList;
                    printerAccessControlModel.PrintControl = printerAccessControlModel_other.PrintControl;

                    // Runs after the gap filling, so the template roles are used when the query
                    // returned none.
                    GetPrinterAccessControlAction.AddDenyPermissionToRole(printerAccessControlModel);
                    GetPrinterAccessControlAction.RolePermissionToUserAcl(printerAccessControlModel);
                }
                catch
                {
                    // Fallback for the standard path: start empty, then take roles, guest
                    // permissions, host, application and document lists and supported permissions
                    // from the standard template. This template load is not inside a try, so if it
                    // fails the exception leaves DoExecute.
                    printerAccessControlModel = new Models.PrinterAccessControlModel
                    {
                        UserAccessControlModels = new List<Models.UserAccessControlModel>(),
                        AppAccessControlModels = new List<Models.AppAccessControlModel>(),
                        DocAccessControlModels = new List<Models.DocAccessControlModel>(),
                        HostAccessControlModels = new List<Models.HostAccessControlModel>(),
                        RoleAccessControlModels = new List<Models.RoleAccessControlModel>(),
                        SupportedpermissionList = new Dictionary<string, string>(),
                        LdapauthsetupModel = new Models.LdapauthsetupModel(),
                        GuestPermissionModel = new List<Models.GuestPermissionModel>(),
                        NamePins = new Dictionary<string, string>()
                    };

                    XmlDocument xmlDoc_default = new XmlDocument();
                    string strXmlPath = System.IO.Path.Combine(Biz.Common.Setting.SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), @"xml\Printer\GroupMeta\PrinterGroupDefaultSettingOpenAPIStandard.xml");
                    xmlDoc_default.Load(strXmlPath);
                    XmlElement xmlElement = xmlDoc_default.DocumentElement;
                    Models.PrinterAccessControlModel printerAccessControlModel_other = Biz.Common.Tools.ParseToPrinterAccessControlModelOpenAPIStandard("printergroup", (XmlElement)xmlElement.ChildNodes[0]);
                    printerAccessControlModel.RoleAccessControlModels = printerAccessControlModel_other.RoleAccessControlModels;
                    printerAccessControlModel.GuestPermissionModel = printerAccessControlModel_other.GuestPermissionModel;
                    printerAccessControlModel.HostAccessControlModels = printerAccessControlModel_other.HostAccessControlModels;
                    printerAccessControlModel.AppAccessControlModels = printerAccessControlModel_other.AppAccessControlModels;
                    printerAccessControlModel.DocAccessControlModels = printerAccessControlModel_other.DocAccessControlModels;
                    printerAccessControlModel.SupportedpermissionList = printerAccessControlModel_other.SupportedpermissionList;
                    GetPrinterAccessControlAction.AddDenyPermissionToRole(printerAccessControlModel);
                    GetPrinterAccessControlAction.RolePermissionToUserAcl(printerAccessControlModel);
                    // PrintControl is set after the role helpers here and before them in the try;
                    // both paths end with the template's PrintControl.
                    printerAccessControlModel.PrintControl = printerAccessControlModel_other.PrintControl;
                }

                // Same quota scan as the group-0 path, run on the queried or fallback users.
                if (printerAccessControlModel.UserAccessControlModels != null)
                {
                    foreach (Models.UserAccessControlModel userInfo in printerAccessControlModel.UserAccessControlModels)
                    {
                        if (!userConfirmMsgFlag && !string.IsNullOrEmpty(userInfo.PinID))
                        {
                            int intUserID = 0;
                            if (int.TryParse(userInfo.UserID, out intUserID))
                            {
                                Dictionary<string, string> userProperties = Common.AccessControl.AccessControlFactory.GetInstance().GetComponent().GetUserProperty(intUserID);
                                if (userProperties != null)
                                {
                                    string paperLimit = userProperties["Paper"];
                                    string costLimit = userProperties["Cost"];
                                    string stapleLimit = userProperties["Staple"];
                                    if (paperLimit != "" || costLimit != "" || stapleLimit != "")
                                    {
                                        this.userConfirmMsgFlag = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                printerAccessControlModel.UserConfirmMsgFlag = this.userConfirmMsgFlag;

                //格式化ACL表格数据
                printerAccessControlModel.UserAccessControlTable = GetPrinterAccessControlAction.GetUserAccessInfo(printerAccessControlModel.UserAccessControlModels, "group", mode, this.sessionID);
                printerAccessControlModel.AppAccessControlTable = GetPrinterAccessControlAction.GetAppAccessInfo(printerAccessControlModel.AppAccessControlModels, "group", this.sessionID);
                printerAccessControlModel.DocAccessControlTable = GetPrinterAccessControlAction.GetDocAccessInfo(printerAccessControlModel.DocAccessControlModels, "group", this.sessionID);
                printerAccessControlModel.HostAccessControlTable = GetPrinterAccessControlAction.GetHostAccessInfo(printerAccessControlModel.HostAccessControlModels, "group", this.sessionID);
                printerAccessControlModel.DevicePassword = Action.EncryptedPasswordData(printerAccessControlModel.DevicePassword);
                act.SetResult(printerAccessControlModel);
            }
            else
            {
                // Legacy request. It uses the same printers and printergroup envelope as the
                // standard branch.
                XmlDocument xmlDoc = new XmlDocument();
                XmlElement xmlElement_printers = Biz.Common.Tools.ParseToElement("printers", null, xmlDoc);
                string xml_printergroup = "printergroup";
                Dictionary<string, string> groupAttributes = new Dictionary<string, string>();
                groupAttributes.Add("id", groupID.ToString(System.Globalization.CultureInfo.InvariantCulture));
                XmlElement xmlElement_printergroup = Biz.Common.Tools.ParseToElement(xml_printergroup, null, groupAttributes, xmlDoc);
                xmlElement_printers.AppendChild(xmlElement_printergroup);

                //构建配置XmlDoc
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("users", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("usergroups", null, xmlDoc));
                // pins and logins are requested only in this branch.
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("pins", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("logins", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("applications", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("documents", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("hosts", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("namepins", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("printcontrol", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("printpolicy", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("panelaccesscontrol", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("panelauthmethod", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("accesscontrolmode", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("jobaccountmode", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("logfullmode", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("transmitcardtable", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("cardsecondauthable", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("devicepassword", null, xmlDoc));
                xmlElement_printergroup.AppendChild(Biz.Common.Tools.ParseToElement("guestenable", null, xmlDoc));

                Models.PrinterAccessControlModel printerAccessControlModel;
                try
                {
                    Common.AccessControl.IAccessControlComponent component = Common.AccessControl.AccessControlFactory.GetInstance().GetComponent();
                    // Unlike the standard branch, the query runs before the template is loaded, so
                    // a missing template still fails only after the restriction call. Both results
                    // are parsed with the legacy parser.
                    XmlElement xmlElement = component.GetRestriction(xmlElement_printers);
                    printerAccessControlModel = Biz.Common.Tools.ParseToPrinterAccessControlModel("printergroup", (XmlElement)xmlElement.ChildNodes[0]);
                    XmlDocument xmlDoc_other = new XmlDocument();
                    string strXmlPath = System.IO.Path.Combine(Biz.Common.Setting.SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), @"xml\Printer\GroupMeta\PrinterGroupDefaultSetting.xml");
                    xmlDoc_other.Load(strXmlPath);
                    XmlElement xmlElement_other = xmlDoc_other.DocumentElement;
                    Models.PrinterAccessControlModel printerAccessControlModel_other = Biz.Common.Tools.ParseToPrinterAccessControlModel("printergroup", (XmlElement)xmlElement_other.ChildNodes[0]);
                    // Only the user, host, application and document lists are filled from the
                    // legacy template when empty. Roles and guest permissions stay as the query
                    // returned them, and no role helpers run on this path.
                    if (printerAccessControlModel.UserAccessControlModels.Count == 0)
                    {
                        printerAccessControlModel.UserAccessControlModels = printerAccessControlModel_other.UserAccessControlModels;
                    }
                    if (printerAccessControlModel.HostAccessControlModels.Count == 0)
                    {
                        printerAccessControlModel.HostAccessControlModels = printerAccessControlModel_other.HostAccessControlModels;
                    }
                    if (printerAccessControlModel.AppAccessControlModels.Count == 0)
                    {
                        printerAccessControlModel.AppAccessControlModels = printerAccessControlModel_other.AppAccessControlModels;
                    }
                    if (printerAccessControlModel.DocAccessControlModels.Count == 0)
                    {
                        printerAccessControlModel.DocAccessControlModels = printerAccessControlModel_other.DocAccessControlModels;
                    }
                    // PrintControl is taken from the legacy template every time, as in the
                    // standard branch.
                    printerAccessControlModel.PrintControl = printerAccessControlModel_other.PrintControl;
                }
                catch
                {
                    // Fallback for the legacy path: empty model, then PrintControl and the user,
                    // host, application and document lists from the legacy template. That load is
                    // not guarded, so a failure there leaves DoExecute.
                    printerAccessControlModel = new Models.PrinterAccessControlModel
                    {
                        UserAccessControlModels = new List<Models.UserAccessControlModel>(),
                        AppAccessControlModels = new List<Models.AppAccessControlModel>(),
                        DocAccessControlModels = new List<Models.DocAccessControlModel>(),
                        HostAccessControlModels = new List<Models.HostAccessControlModel>(),
                        RoleAccessControlModels = new List<Models.RoleAccessControlModel>(),
                        SupportedpermissionList = new Dictionary<string, string>(),
                        LdapauthsetupModel = new Models.LdapauthsetupModel(),
                        GuestPermissionModel = new List<Models.GuestPermissionModel>(),
                        NamePins = new Dictionary<string, string>()
                    };
                    XmlDocument xmlDoc_other = new XmlDocument();
                    string strXmlPath = System.IO.Path.Combine(Biz.Common.Setting.SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), @"xml\Printer\GroupMeta\PrinterGroupDefaultSetting.xml");
                    xmlDoc_other.Load(strXmlPath);
                    XmlElement xmlElement_other = xmlDoc_other.DocumentElement;
                    Models.PrinterAccessControlModel printerAccessControlModel_other = Biz.Common.Tools.ParseToPrinterAccessControlModel("printergroup", (XmlElement)xmlElement_other.ChildNodes[0]);
                    printerAccessControlModel.PrintControl = printerAccessControlModel_other.PrintControl;
                    printerAccessControlModel.UserAccessControlModels = printerAccessControlModel_other.UserAccessControlModels;
                    printerAccessControlModel.HostAccessControlModels = printerAccessControlModel_other.HostAccessControlModels;
                    printerAccessControlModel.AppAccessControlModels = printerAccessControlModel_other.AppAccessControlModels;
                    printerAccessControlModel.DocAccessControlModels = printerAccessControlModel_other.DocAccessControlModels;
                }

                // Same quota scan again; template users copied in above are included.
                if (printerAccessControlModel.UserAccessControlModels != null)
                {
                    foreach (Models.UserAccessControlModel userInfo in printerAccessControlModel.UserAccessControlModels)
                    {
                        if (!userConfirmMsgFlag && !string.IsNullOrEmpty(userInfo.PinID))
                        {
                            int intUserID = 0;
                            if (int.TryParse(userInfo.UserID, out intUserID))
                            {
                                Dictionary<string, string> userProperties = Common.AccessControl.AccessControlFactory.GetInstance().GetComponent().GetUserProperty(intUserID);
                                if (userProperties != null)
                                {
                                    string paperLimit = userProperties["Paper"];
                                    string costLimit = userProperties["Cost"];
                                    string stapleLimit = userProperties["Staple"];
                                    if (paperLimit != "" || costLimit != "" || stapleLimit != "")
                                    {
                                        this.userConfirmMsgFlag = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                printerAccessControlModel.UserConfirmMsgFlag = this.userConfirmMsgFlag;

                //格式化ACL表格数据
                printerAccessControlModel.UserAccessControlTable = GetPrinterAccessControlAction.GetUserAccessInfo(printerAccessControlModel.UserAccessControlModels, "group", mode, this.sessionID);
                printerAccessControlModel.AppAccessControlTable = GetPrinterAccessControlAction.GetAppAccessInfo(printerAccessControlModel.AppAccessControlModels, "group", this.sessionID);
                printerAccessControlModel.DocAccessControlTable = GetPrinterAccessControlAction.GetDocAccessInfo(printerAccessControlModel.DocAccessControlModels, "group", this.sessionID);
                printerAccessControlModel.HostAccessControlTable = GetPrinterAccessControlAction.GetHostAccessInfo(printerAccessControlModel.HostAccessControlModels, "group", this.sessionID);
                printerAccessControlModel.DevicePassword = Action.EncryptedPasswordData(printerAccessControlModel.DevicePassword);
                act.SetResult(printerAccessControlModel);
            }
            #endregion
        }

        /// <summary>
        /// Classifies a group by its printers' OpenAPI modes. A null group or any exception gives
        /// "MIX". The first "STANDARD" printer returns "STANDARD" at once. An empty or unknown mode
        /// sets "NOTSUPPORT", and a later "LEGACY" printer then returns "MIX". For example,
        /// [unknown, LEGACY] gives "MIX", [LEGACY, unknown] gives "NOTSUPPORT", and [LEGACY,
        /// LEGACY] or an empty list gives the empty string.
        /// </summary>
        public static string GetPrintGroupMode(Common.Printer.IPrinterGroup printerGroup)
        {
            // Stays empty until a printer sets it, and is returned as is when no case returns
            // early.
            string resultMode = string.Empty;
            try
            {
                if (printerGroup == null)
                {
                    return "MIX";
                }
                List<Common.Printer.IPrinter> listPrinter = printerGroup.GetPrinters();
                // If GetPrinters returns null, the foreach throws NullReferenceException and the
                // catch turns it into "MIX"; null entries in the list are skipped.
                foreach (Common.Printer.IPrinter printer in listPrinter)
                {
                    if (printer != null)
                    {
                        string mode = Common.Printer.PrinterEx.GetOpenAPIMode(printer);
                        // An empty mode sets "NOTSUPPORT" here and also falls into the default
                        // case, which sets the same value.
                        if (string.IsNullOrEmpty(mode))
                        {
                            resultMode = "NOTSUPPORT";
                        }
                        switch (mode)// 切换模式
                        {
                            // 双向通讯模式
                            case "STANDARD":
                                // One standard printer is enough, even if earlier printers were
                                // legacy or unknown.
                                return "STANDARD";
                            // 单向通讯模式
                            case "LEGACY":
                                // A legacy printer produces "MIX" only when an unknown or empty
                                // mode came before it; otherwise the result is unchanged.
                                if (resultMode == "NOTSUPPORT")
                                {
                                    return "MIX"; // 混合模式
                                }
                                break;
                            case "ERRSNMP_NOTSUPPORT":
                                // Returns "MIX" only when resultMode already holds "LEGACY";
                                // otherwise this printer leaves the result unchanged.
                                if (resultMode == "LEGACY")
                                {
                                    return "MIX"; // 混合模式
                                }
                                break;
                            // 未知模式
                            default:
                                // Any value not listed, such as an unrecognised mode string,
                                // counts as unsupported.
                                resultMode = "NOTSUPPORT";
                                break;
                        }
                    }
                }
            }
            catch
            {
                return "MIX"; // 混合模式
            }
            return resultMode;
        }

        /// <summary>
        /// Keeps the group to one communication family. The first non-empty mode found while
        /// enumerating the printers decides: "LEGACY" or "ERRSNMP_NOTSUPPORT" deletes every
        /// "STANDARD" printer, and "STANDARD" deletes every "LEGACY" and "ERRSNMP_NOTSUPPORT"
        /// printer. Printers with empty or other modes are never deleted; modes [empty, LEGACY,
        /// STANDARD] delete only the third printer.
        /// </summary>
        public static void removePrinterFromGroup(Common.Printer.IPrinterGroup printerGroup)
        {
            //判断组织机构下的打印机的模式
            List<Common.Printer.IPrinter> printers = printerGroup.GetPrinters();
            if (printers != null)
            {
                string flagMode = string.Empty;
                // Each printer's mode is read once and cached here. Dictionary.Add throws
                // ArgumentException if the same printer appears twice, and a null printer throws
                // ArgumentNullException as a key.
                Dictionary<Common.Printer.IPrinter, string> printerModes = new Dictionary<Common.Printer.IPrinter, string>();
                foreach (Common.Printer.IPrinter printer in printers)
                {
                    string mode = Common.Printer.PrinterEx.GetOpenAPIMode(printer);
                    printerModes.Add(printer, mode);
                }
                // Collects printers to delete. Deletion waits until the scans are finished, so the
                // group's printers are not changed while the decision is being made.
                List<Common.Printer.IPrinter> allprinter = new List<Common.Printer.IPrinter>();
                foreach (var pm in printerModes)
                {
                    // If every printer has an empty mode, flagMode stays empty and nothing is
                    // deleted.
                    if (!string.IsNullOrEmpty(pm.Value))
                    {
                        flagMode = pm.Value;
                        break;
                    }
                }

                if (!string.IsNullOrEmpty(flagMode))
                {
                    // Legacy-side flag: only printers reporting exactly "STANDARD" are marked for
                    // deletion.
                    if (flagMode == "ERRSNMP_NOTSUPPORT" || flagMode == "LEGACY")
                    {
                        foreach (var pm in printerModes)
                        {
                            if (!string.IsNullOrEmpty(pm.Value) && pm.Value == "STANDARD")
                            {
                                allprinter.Add(pm.Key);
                            }
                        }
                    }

                    // Standard-side flag: the opposite rule. Because flagMode holds a single
                    // value, at most one of the two scans runs.
                    if (flagMode == "STANDARD")
                    {
                        foreach (var pm in printerModes)
                        {
                            if (!string.IsNullOrEmpty(pm.Value))
                            {
                                if (pm.Value == "ERRSNMP_NOTSUPPORT" || pm.Value == "LEGACY")
                                {
                                    allprinter.Add(pm.Key);
                                }
                            }
                        }
                    }
                }

                if (allprinter != null)
                {
                    foreach (var tmp in allprinter)
                    {
                        // DeletePrinter is called on the group passed in, once for each collected
                        // printer.
                        printerGroup.DeletePrinter(tmp);
                    }
                }
            }
        }
    }
}
