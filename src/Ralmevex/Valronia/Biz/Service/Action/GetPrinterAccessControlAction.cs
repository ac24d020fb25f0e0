/*
 * Builds the access-control model for one printer and passes it back through the calling action
 * rather than returning it. DoExecute looks up the printer and may first remove it from parent
 * groups whose members run a different OpenAPI mode. It then sends the access-control component an
 * XML request that names the sections it wants. The mode decides the sections and the parser:
 * "STANDARD" asks for roles, local users and groups, LDAP setup and supported permissions, and
 * merges role permissions into each user; any other mode asks for pins, logins and name passwords.
 * In both modes the application, document and host lists become DataTables rendered by aggregate
 * objects for the caller's session, and a failed query yields an empty model flagged isModelNull.
 * The only state the static helpers share is GaiaAllUserlist, which GetUserKindDisplay reads as
 * seven-column rows.
 */
using System.Collections.Generic;
using System.Data;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Printer;
using System;
using System.Linq;
using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Models;
using Attribute = Ralmevex.Valronia.Biz.Common.Printer.Attribute;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public partial class GetPrinterAccessControlAction : Action
    {
        /// <summary>
        /// Numeric key of the printer. It is sent as the id attribute of the request XML and is
        /// also passed as a string to the three table builders.
        /// </summary>
        private readonly int printerID;
        private readonly bool syncronize;
        /// <summary>
        /// Passed to each aggregate Execute call, so every rendered table is produced for this
        /// caller's session.
        /// </summary>
        private readonly string sessionID;
        /// <summary>
        /// Static, so every instance and every thread sees the same table. GetUserKindDisplay reads
        /// column 1 as a group name, column 2 as its kind and column 6 as a member list in which
        /// each name ends with '#'. The row count is taken as Length / 7.
        /// </summary>
        private static string[,] GaiaAllUserlist;

        /// <summary>
        /// Only stores the arguments. All device, database and aggregate work waits until DoExecute
        /// runs.
        /// </summary>
        public GetPrinterAccessControlAction(int printerID, bool syncronize, string sessionID)
        {
            this.printerID = printerID;
            this.syncronize = syncronize;
            this.sessionID = sessionID;
        }

        /// <summary>
        /// Both branches build a PrinterAccessControlModel with the same four rendered tables, the
        /// VelrotroUser and LogFullModeFlag fields and a processed DevicePassword, so callers can
        /// read the result without knowing the printer's mode.
        /// </summary>
        public override void DoExecute(Action act)
        {
            PrinterComponent pc = (PrinterComponent)PrinterFactory.GetInstance().GetComponent();
            IPrinter printer;

            printer = pc.GetPrinter(this.printerID);

            string openapimode;
            // The mode string picks the XML sections and the parser below. Only the exact value
            // "STANDARD" takes the first branch; "LEGACY" and every other value take the else
            // branch.
            openapimode = PrinterEx.GetOpenAPIMode(printer);

            // Runs before the restriction query. It may remove this printer from parent groups
            // that mix incompatible modes; see removePrinterFromGroup for which combinations
            // trigger a removal.
            removePrinterFromGroup(printer);

            // Read once here but used only in the non-STANDARD branch, where an Fx printer with no
            // user entries is not flagged as an empty model.
            bool isFx = printer.IsFxPrinter();

            if (openapimode == "STANDARD")
            {
                // Builds the request <printers><printer id="..."> with one empty child per
                // section. The names of those empty elements tell the access-control component
                // which sections to fill in for this printer.
                var xmlDocument = new XmlDocument();

                var printersDoc = Tools.ParseToElement("printers", null, xmlDocument);
                // InvariantCulture keeps the id attribute to plain digits whatever the server
                // culture is. Example: printer 1234 always becomes "1234".
                var printerDoc = Tools.ParseToElement("printer", null, new Dictionary<string, string> { { "id", printerID.ToString(System.Globalization.CultureInfo.InvariantCulture) }, }, xmlDocument);
                printersDoc.AppendChild(printerDoc);

                // The STANDARD section set. Compared with the other branch it adds localusers,
                // localgroups, roles, ldapauthsetup and supportedpermissions, and it leaves out
                // pins, logins and namepasswords.
                printerDoc.AppendChild(Tools.ParseToElement("users", null, xmlDocument));
                printerDoc.AppendChild(Tools.ParseToElement("usergroups", null, xmlDocument));
                printerDoc.AppendChild(Tools.ParseToElement("applications", null, xmlDocument));
                printerDoc.AppendChild(Tools.ParseToElement("documents", null, xmlDocument));
                printerDoc.AppendChild(Tools.ParseToElement("hosts", null, xmlDocument));

                printerDoc.AppendChild(Tools.ParseToElement("namepins", null, xmlDocument));

                printerDoc.AppendChild(Tools.ParseToElement("printcontrol", null, xmlDocument));
                printerDoc.AppendChild(Tools.ParseToElement("printpolicy", null, xmlDocument));
                printerDoc.AppendChild(Tools.ParseToElement("panelaccesscontrol", null, xmlDocument));
                printerDoc.AppendChild(Tools.ParseToElement("panelauthmethod", null, xmlDocument));
                printerDoc.AppendChild(Tools.ParseToElement("accesscontrolmode", null, xmlDocument));
                printerDoc.AppendChild(Tools.ParseToElement("jobaccountmode", null, xmlDocument));
                printerDoc.AppendChild(Tools.ParseToElement("logfullmode", null, xmlDocument));

                printerDoc.AppendChild(Tools.ParseToElement("transmitcardtable", null, xmlDocument));
                printerDoc.AppendChild(Tools.ParseToElement("cardsecondauthable", null, xmlDocument));
                printerDoc.AppendChild(Tools.ParseToElement("devicepassword", null, xmlDocument));
                printerDoc.AppendChild(Tools.ParseToElement("useGroupPasswordFlag", null, xmlDocument)); 
                printerDoc.AppendChild(Tools.ParseToElement("localusers", null, xmlDocument));
                printerDoc.AppendChild(Tools.ParseToElement("localgroups", null, xmlDocument));
                printerDoc.AppendChild(Tools.ParseToElement("guestenable", null, xmlDocument));
                printerDoc.AppendChild(Tools.ParseToElement("roles", null, xmlDocument));
                printerDoc.AppendChild(Tools.ParseToElement("ldapauthsetup", null, xmlDocument));
                printerDoc.AppendChild(Tools.ParseToElement("supportedpermissions", null, xmlDocument));

                PrinterAccessControlModel model;
                try
                {
                    IAccessControlComponent component = AccessControlFactory.GetInstance().GetComponent();
                    // The reply mirrors the request. Its first child is cast to the printer
                    // element, so a reply with no children, or whose first node is not an element,
                    // throws here and lands in the catch below.
                    XmlElement xe = component.GetRestriction(printersDoc);

                    model = Tools.ParseToPrinterAccessControlModelOpenAPIStandard("printer", (XmlElement)xe.ChildNodes[0]);

                    // The order of these two calls matters. AddDenyPermissionToRole first widens
                    // every role to the full supported-permission list with Deny or Disable
                    // defaults; RolePermissionToUserAcl then folds those widened role values into
                    // each user. If the calls were swapped, users would only see the permissions
                    // the device listed for each role.
                    AddDenyPermissionToRole(model);
                    RolePermissionToUserAcl(model);

                    // A reply that parsed but declares no supported permissions is still marked as
                    // an empty model, so callers treat it like a failed query.
                    if (model.SupportedpermissionList.Count == 0 || model.SupportedpermissionList == null)
                    {
                        model.isModelNull = true;
                    }
                }
                catch
                {
                    // Any exception from the query, the parse or the role merge is swallowed and
                    // replaced by this empty model. IsPasswordExtendFromGroup is set to true only
                    // in the STANDARD fallback.
                    model = new PrinterAccessControlModel
                    {
                        UserAccessControlModels = new List<UserAccessControlModel>(),
                        AppAccessControlModels = new List<AppAccessControlModel>(),
                        DocAccessControlModels = new List<DocAccessControlModel>(),
                        HostAccessControlModels = new List<HostAccessControlModel>(),
                        RoleAccessControlModels = new List<RoleAccessControlModel>(),
                        SupportedpermissionList = new Dictionary<string, string>(),
                        LdapauthsetupModel = new LdapauthsetupModel(),
                        GuestPermissionModel = new List<GuestPermissionModel>(),
                        NamePins = new Dictionary<string, string>(),
                        isModelNull = true,
                        IsPasswordExtendFromGroup = true
                    };
                }

                // The four table builders run even for the fallback model. There the lists are
                // empty, so each table can hold at most the device-capability row that the builder
                // reads from the printer's database attributes.
                model.UserAccessControlTable = GetUserAccessInfo(model.UserAccessControlModels, printerID.ToString(), openapimode, sessionID);
                model.AppAccessControlTable = GetAppAccessInfo(model.AppAccessControlModels, printerID.ToString(), sessionID);
                model.DocAccessControlTable = GetDocAccessInfo(model.DocAccessControlModels, printerID.ToString(), sessionID);
                model.HostAccessControlTable = GetHostAccessInfo(model.HostAccessControlModels, printerID.ToString(), sessionID);

                // User confirm flags, VelrotroUser and the log-full flag are only filled in when the
                // device reported at least one role. Otherwise they keep their defaults.
                if (model.RoleAccessControlModels.Count > 0)
                {
                    // The scan stops at the first user that has a PIN, a numeric UserID and a
                    // non-empty Paper, Cost or Staple property, and sets UserConfirmMsgFlag.
                    // Example: PinID "12", UserID "7", Paper "", Cost "A4", Staple "" sets the
                    // flag. Users failing any of these tests are skipped, and no later user is
                    // looked up.
                    if (model.UserAccessControlModels != null)
                    {
                        foreach (UserAccessControlModel u in model.UserAccessControlModels)
                        {
                            if (!string.IsNullOrEmpty(u.PinID))
                            {
                                // TryParse leaves non-numeric or empty ids, such as a group's,
                                // skipped instead of throwing. It also avoids a property lookup
                                // for them.
                                int userID = 0;
                                if (int.TryParse(u.UserID, out userID))
                                {
                                    var v = AccessControlFactory.GetInstance().GetComponent().GetUserProperty(userID);
                                    if (v != null)
                                    {
                                        var paper = v["Paper"];
                                        var cost = v["Cost"];
                                        var staple = v["Staple"];
                                        if (paper != "" || cost != "" || staple != "")
                                        {
                                            model.UserConfirmMsgFlag = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (printer != null)
                    {
                        try
                        {
                            // Only GaiaException is caught for this call, so any other exception
                            // escapes DoExecute. The log-full read below catches every exception.
                            model.VelrotroUser = printer.GetVelrotroUser();
                        }
                        catch (GaiaException)
                        {
                            model.VelrotroUser = string.Empty;
                        }

                        try
                        {
                            // The boolean is stored in its ToString form, "True" or "False". An
                            // empty string means the device could not be read.
                            model.LogFullModeFlag = printer.IsLogfullmode().ToString();
                        }
                        catch (Exception)
                        {
                            model.LogFullModeFlag = string.Empty;
                        }
                    }
                }

                //Encrypting the device password
                model.DevicePassword = EncryptedPasswordData(model.DevicePassword);
                // The finished model is handed to the action passed in; DoExecute itself returns
                // nothing.
                act.SetResult(model);
            }
            else
            {
                // Same request envelope as the STANDARD branch, but with the non-standard section
                // set: pins, logins and namepasswords take the place of roles, local users and
                // groups, LDAP setup and supported permissions.
                var xmlDocument = new XmlDocument();

                var printersDoc = Tools.ParseToElement("printers", null, xmlDocument);
                var printerDoc = Tools.ParseToElement("printer", null, new Dictionary<string, string> { { "id", printerID.ToString(System.Globalization.CultureInfo.InvariantCulture) }, }, xmlDocument);
                printersDoc.AppendChild(printerDoc);

                printerDoc.AppendChild(Tools.ParseToElement("users", null, xmlDocument));
                printerDoc.AppendChild(Tools.ParseToElement("usergroups", null, xmlDocument));
                printerDoc.AppendChild(Tools.ParseToElement("pins", null, xmlDocument));
                printerDoc.AppendChild(Tools.ParseToElement("logins", null, xmlDocument));
                printerDoc.AppendChild(Tools.ParseToElement("applications", null, xmlDocument));
                printerDoc.AppendChild(Tools.ParseToElement("documents", null, xmlDocument));
                printerDoc.AppendChild(Tools.ParseToElement("hosts", null, xmlDocument));

                printerDoc.AppendChild(Tools.ParseToElement("namepins", null, xmlDocument));

                printerDoc.AppendChild(Tools.ParseToElement("printcontrol", null, xmlDocument));
                printerDoc.AppendChild(Tools.ParseToElement("printpolicy", null, xmlDocument));
                printerDoc.AppendChild(Tools.ParseToElement("panelaccesscontrol", null, xmlDocument));
                printerDoc.AppendChild(Tools.ParseToElement("panelauthmethod", null, xmlDocument));
                printerDoc.AppendChild(Tools.ParseToElement("accesscontrolmode", null, xmlDocument));
                printerDoc.AppendChild(Tools.ParseToElement("jobaccountmode", null, xmlDocument));
                printerDoc.AppendChild(Tools.ParseToElement("logfullmode", null, xmlDocument));

                printerDoc.AppendChild(Tools.ParseToElement("transmitcardtable", null, xmlDocument));
                printerDoc.AppendChild(Tools.ParseToElement("cardsecondauthable", null, xmlDocument));
                printerDoc.AppendChild(Tools.ParseToElement("useGroupPasswordFlag", null, xmlDocument));
                printerDoc.AppendChild(Tools.ParseToElement("devicepassword", null, xmlDocument));
                printerDoc.AppendChild(Tools.ParseToElement("namepasswords", null, xmlDocument));
                printerDoc.AppendChild(Tools.ParseToElement("guestenable", null, xmlDocument));

                PrinterAccessControlModel model;
                try
                {
                    IAccessControlComponent component = AccessControlFactory.GetInstance().GetComponent();
                    XmlElement xe = component.GetRestriction(printersDoc);
					
                    // Read with the non-standard parser. No role widening and no role-to-user
                    // merge happen in this branch, so user permission values are left as parsed.
                    model = Tools.ParseToPrinterAccessControlModel("printer", (XmlElement)xe.ChildNodes[0]);
                    // A reply with no user entries counts as empty, except for an Fx printer,
                    // whose model stays usable even without users.
                    if (model.UserAccessControlModels.Count == 0 && !isFx)
                    {
                        model.isModelNull = true;
                    }
                }
                catch
                {
                    // Fallback used for any failure in this branch. Unlike the STANDARD fallback,
                    // it leaves IsPasswordExtendFromGroup at the model's default.
                    model = new PrinterAccessControlModel
                    {
                        UserAccessControlModels = new List<UserAccessControlModel>(),
                        AppAccessControlModels = new List<AppAccessControlModel>(),
                        DocAccessControlModels = new List<DocAccessControlModel>(),
                        HostAccessControlModels = new List<HostAccessControlModel>(),
                        RoleAccessControlModels = new List<RoleAccessControlModel>(),
                        SupportedpermissionList = new Dictionary<string, string>(),
                        LdapauthsetupModel = new LdapauthsetupModel(),
                        GuestPermissionModel = new List<GuestPermissionModel>(),
                        NamePins = new Dictionary<string, string>(),
                        isModelNull = true
                    };
                }

                model.UserAccessControlTable = GetUserAccessInfo(model.UserAccessControlModels, printerID.ToString(), openapimode, sessionID);
                model.AppAccessControlTable = GetAppAccessInfo(model.AppAccessControlModels, printerID.ToString(), sessionID);
                model.DocAccessControlTable = GetDocAccessInfo(model.DocAccessControlModels, printerID.ToString(), sessionID);
                model.HostAccessControlTable = GetHostAccessInfo(model.HostAccessControlModels, printerID.ToString(), sessionID);

                // Same scan as the STANDARD branch, including the property lookups. When it stops
                // it sets no field on the model, so UserConfirmMsgFlag keeps its default in this
                // branch.
                if (model.UserAccessControlModels != null)
                {
                    foreach (UserAccessControlModel u in model.UserAccessControlModels)
                    {
                        if (!string.IsNullOrEmpty(u.PinID))
                        {
                            int userID = 0;
                            if (int.TryParse(u.UserID, out userID))
                            {
                                var v = AccessControlFactory.GetInstance().GetComponent().GetUserProperty(userID);
                                if (v != null)
                                {
                                    var paper = v["Paper"];
                                    var cost = v["Cost"];
                                    var staple = v["Staple"];
                                    if (paper != "" || cost != "" || staple != "")
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                // In this branch VelrotroUser and the log-full flag are filled in regardless of roles.
                if (printer != null)
                {
                    try
                    {
                        model.VelrotroUser = printer.GetVelrotroUser();
                    }
                    catch (GaiaException)
                    {
                        model.VelrotroUser = string.Empty;
                    }

                    try
                    {
                        model.LogFullModeFlag = printer.IsLogfullmode().ToString();
                    }
                    catch (Exception)
                    {
                        model.LogFullModeFlag = string.Empty;
                    }
                }

                //Encrypting the device password
                model.DevicePassword = EncryptedPasswordData(model.DevicePassword);
                // Also passed back through act; the model has the same shape as in the STANDARD
                // branch.
                act.SetResult(model);

            }
        }

        /// <summary>
        /// Fills UserKindDisplay with the comma-separated names of the groups that list an entry as
        /// a member. A "localuser" is matched against the LocalusermemberList of each "usergroup"
        /// or "localgroup" entry. A "user" is matched against the UsermemberList of "localgroup"
        /// entries only, and then against the rows of GaiaAllUserlist. Example: user "ann" named in
        /// localgroup "ops", plus a GaiaAllUserlist row "sales" whose members are "bob#ann#", ends
        /// up as "ops,sales". A null list is ignored.
        /// </summary>
        public static void GetUserKindDisplay(List<UserAccessControlModel> userAccessControlModels)
        {
            if (userAccessControlModels != null)
            {
                foreach (var v in userAccessControlModels)
                {
                    if (v.UserKind == "localuser")
                    {
                        // Stays true until the first matching group. The first match replaces
                        // whatever UserKindDisplay held before; each later match adds a comma and
                        // then the group name.
                        var isLocalUserFirst = true;
                        foreach (var w in userAccessControlModels)
                        {
                            if (w.UserKind == "usergroup" || w.UserKind == "localgroup") //localgroup
                            {
                                var temp = w.LocalusermemberList;
                                if (temp.Any(localusermember => localusermember == v.UserName))
                                {
                                    if (isLocalUserFirst)
                                    {
                                        v.UserKindDisplay = string.Empty;
                                        v.UserKindDisplay += w.UserName;
                                        isLocalUserFirst = false;
                                    }
                                    else
                                    {
                                        v.UserKindDisplay += ",";
                                        v.UserKindDisplay += w.UserName;
                                    }
                                }
                            }
                        }

                        // No group listed this local user, so the entry gets the literal code
                        // "0801216" instead of a group name.
                        if (isLocalUserFirst)
                        {
                            if (v.UserKind == "user")
                            {
                                v.UserKindDisplay = "-";
                            }
                            if (v.UserKind == "localuser")
                            {
                                v.UserKindDisplay = "0801216";  //"none";
                            }
                        }
                    }

                    if (v.UserKind == "user")
                    {
                        var isUserFirst = true;
                        foreach (var w in userAccessControlModels)
                        {
                            if (w.UserKind == "usergroup" || w.UserKind == "localgroup") //localgroup
                            {
                                // Only "localgroup" entries pass this test, so the UsermemberList
                                // of a "usergroup" entry is never checked for plain users.
                                if (w.UserKind != "usergroup")
                                {
                                    var temp = w.UsermemberList;
                                    if (temp.Any(usermember => usermember == v.UserName))
                                    {
                                        if (isUserFirst)
                                        {
                                            v.UserKindDisplay = string.Empty;
                                            v.UserKindDisplay += w.UserName;
                                            isUserFirst = false;
                                        }
                                        else
                                        {
                                            v.UserKindDisplay += ",";
                                            v.UserKindDisplay += w.UserName;
                                        }
                                    }
                                }
                            }
                        }

                        // Matches from GaiaAllUserlist are appended after the in-list matches, so
                        // local groups appear first in the display. isUserFirst carries over from
                        // the loop above, so a user already matched gets a comma before each new
                        // name.
                        if (GaiaAllUserlist != null)
                        {
                            // A [rows, 7] array has Length rows * 7, so dividing by 7 gives the
                            // row count; the loop depends on each row having exactly seven
                            // columns.
                            for (int i = 0; i < GaiaAllUserlist.Length / 7; i++)
                            {
                                if (GaiaAllUserlist[i, 2] == "usergroup" || GaiaAllUserlist[i, 2] == "localgroup")
                                {
                                    // The member list must start with "name#" or contain "#name#",
                                    // so each name needs its trailing '#'. Example: in "bob#ann#",
                                    // "ann" matches at index 3. A user called "an" does not match,
                                    // because "#an#" is not in the string.
                                    if (GaiaAllUserlist[i, 6].IndexOf(v.UserName + "#") == 0 || GaiaAllUserlist[i, 6].IndexOf("#" + v.UserName + "#") > 0)
                                    {
                                        if (isUserFirst)
                                        {
                                            v.UserKindDisplay = string.Empty;
                                            v.UserKindDisplay += GaiaAllUserlist[i, 1];
                                            isUserFirst = false;
                                        }
                                        else
                                        {
                                            v.UserKindDisplay += ",";
                                            v.UserKindDisplay += GaiaAllUserlist[i, 1];
                                        }
                                    }
                                }
                            }
                        }

                        // No group matched this plain user, so the entry shows "-".
                        if (isUserFirst)
                        {
                            if (v.UserKind == "user")
                            {
                                v.UserKindDisplay = "-";
                            }
                            if (v.UserKind == "localuser")
                            {
                                v.UserKindDisplay = "0801216";  //"none";                            
                            }
                        }
                    }

                }
                // Runs after all users are done and overwrites the display of every group entry:
                // "usergroup" shows "-" and "localgroup" shows the literal code "0801513".
                foreach (var v in userAccessControlModels)
                {
                    if (v.UserKind == "usergroup")
                    {
                        v.UserKindDisplay = "-";
                    }
                    else if (v.UserKind == "localgroup")
                    {
                        v.UserKindDisplay = "0801513";  //"none";
                    }
                }
            }
        }

        /// <summary>
        /// For each user, looks up every assigned role by RoleId and merges three print
        /// permissions. For each one the value with the higher level is kept, and on a tie the
        /// role's value wins. The values are then converted to ON, OFF or DISABLED. Example: Print
        /// null, role A gives "Allow", role B gives "Deny": null (0) &lt;= Allow (1), so Print
        /// takes Allow; Allow (1) &lt;= Deny (0) is false, so Allow stays and becomes "ON". Taking
        /// the roles in the other order gives the same result.
        /// </summary>
        public static void RolePermissionToUserAcl(PrinterAccessControlModel model)
        {
            foreach (var v in model.UserAccessControlModels)
            {
                // A user with no assigned roles keeps its parsed values; these are still converted
                // below, and empty values become "ON".
                if (v.AssignedroleList != null)
                {
                    foreach (string t in v.AssignedroleList)
                    {
                        foreach (var u in model.RoleAccessControlModels)
                        {
                            if (u.RoleId == t)
                            {
                                foreach (var z in u.PermissionModelList)
                                {
                                    switch (z.PermissionName)
                                    {
                                        case ".PCPrint":
                                            // The user's existing value takes part in the
                                            // comparison, so a value already at "Disable" (level
                                            // 3) can never be lowered by a role.
                                            if (GetPermissionValueLevel(v.Print) <= GetPermissionValueLevel(z.PermissionValue)) { v.Print = z.PermissionValue; }
                                            break;

                                        case ".PCPrint.Color":
                                            if (GetPermissionValueLevel(v.ColorPrint) <= GetPermissionValueLevel(z.PermissionValue)) { v.ColorPrint = z.PermissionValue; }
                                            break;

                                        case ".PCPrint.Color.ToMonochrome":
                                            if (GetPermissionValueLevel(v.PrintInMono) <= GetPermissionValueLevel(z.PermissionValue)) { v.PrintInMono = z.PermissionValue; }
                                            break;
                                    }
                                }
                                // Only the first role with a given id is used, so a duplicate
                                // RoleId adds nothing more.
                                break;
                            }
                        }
                    }
                }

                // A permission that is still null or empty after the merge means nothing
                // restricted it, so it defaults to "ON". A value outside the four known words is
                // left unchanged.
                if (string.IsNullOrEmpty(v.Print))
                {
                    v.Print = "ON";
                }
                else
                {
                    switch (v.Print)
                    {
                        case "Allow":
                            v.Print = "ON";
                            break;
                        case "Deny":
                            v.Print = "OFF";
                            break;
                        case "DenyFixed":
                            v.Print = "OFF";
                            break;
                        case "Disable":
                            v.Print = "DISABLED";
                            break;
                    }
                }

                if (string.IsNullOrEmpty(v.ColorPrint))
                {
                    v.ColorPrint = "ON";
                }
                else
                {
                    switch (v.ColorPrint)
                    {
                        case "Allow":
                            v.ColorPrint = "ON";
                            break;
                        case "Deny":
                            v.ColorPrint = "OFF";
                            break;
                        case "DenyFixed":
                            v.ColorPrint = "OFF";
                            break;
                        case "Disable":
                            v.ColorPrint = "DISABLED";
                            break;
                    }
                }

                if (string.IsNullOrEmpty(v.PrintInMono))
                {
                    v.PrintInMono = "ON";
                }
                else
                {
                    switch (v.PrintInMono)
                    {
                        case "Allow":
                            v.PrintInMono = "ON";
                            break;
                        case "Deny":
                            v.PrintInMono = "OFF";
                            break;
                        case "DenyFixed":
                            v.PrintInMono = "OFF";
                            break;
                        case "Disable":
                            v.PrintInMono = "DISABLED";
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Ranks permission words for RolePermissionToUserAcl: Deny 0, Allow 1, DenyFixed 2,
        /// Disable 3. Null and unknown words such as "ON" also rank 0, so they tie with Deny and
        /// any role value replaces them.
        /// </summary>
        public static int GetPermissionValueLevel(string permissionValue)
        {
            int ret = 0;
            switch (permissionValue)
            {
                case "Deny":
                    ret = 0;
                    break;

                case "Allow":
                    ret = 1;
                    break;

                case "DenyFixed":
                    ret = 2;
                    break;

                case "Disable":
                    ret = 3;
                    break;

                default:
                    ret = 0;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Creates a new UserAccessControlModel for each entry and copies the listed properties
        /// onto it; properties not assigned here keep whatever a new UserAccessControlModel starts
        /// with. The input list must not be null, since foreach over null throws.
        /// </summary>
        public static List<UserAccessControlModel> Clone(List<UserAccessControlModel> userAccessControlModels)
        {
            List<UserAccessControlModel> retUserAccessControlModels = new List<UserAccessControlModel>();

            foreach (var v in userAccessControlModels)
            {
                UserAccessControlModel retUserAccessControlModel = new UserAccessControlModel();
                retUserAccessControlModel.PrinterID = v.PrinterID;
                retUserAccessControlModel.UserID = v.UserID;
                retUserAccessControlModel.UserName = v.UserName;
                retUserAccessControlModel.PinID = v.PinID;
                retUserAccessControlModel.UserKind = v.UserKind;
                retUserAccessControlModel.UserKindDisplay = v.UserKindDisplay;
                retUserAccessControlModel.Print = v.Print;
                retUserAccessControlModel.ColorPrint = v.ColorPrint;
                retUserAccessControlModel.PrintInMono = v.PrintInMono;
                retUserAccessControlModel.Copy = v.Copy;
                retUserAccessControlModel.ColorCopy = v.ColorCopy;
                retUserAccessControlModel.USBMemoryToPrint = v.USBMemoryToPrint;
                retUserAccessControlModel.USBMemoryToColorPrint = v.USBMemoryToColorPrint;
                retUserAccessControlModel.ScanToEmail = v.ScanToEmail;
                retUserAccessControlModel.ScanToNetworkPC = v.ScanToNetworkPC;
                retUserAccessControlModel.ScanToUSBMemory = v.ScanToUSBMemory;
                retUserAccessControlModel.FaxSend = v.FaxSend;
                retUserAccessControlModel.ScanToInternetFax = v.ScanToInternetFax;
                retUserAccessControlModel.ScanToFaxServer = v.ScanToFaxServer;
                retUserAccessControlModel.AssignedroleList = v.AssignedroleList;
                retUserAccessControlModel.LocalusermemberList = v.LocalusermemberList;
                retUserAccessControlModel.UsermemberList = v.UsermemberList;
                retUserAccessControlModels.Add(retUserAccessControlModel);
            }

            return retUserAccessControlModels;
        }

        /// <summary>
        /// Replaces each role's permission list with one entry per supported permission. Names
        /// returned by Tools.GetPermissionListAddProhibit start as "Disable" and all others start
        /// as "Deny"; any value the role already had for the same name is then copied over the
        /// default. Example: supported .PCPrint and .Copy, with .Copy in the prohibit list, and a
        /// role with .PCPrint Allow and .Scan Allow. The result is .PCPrint Allow and .Copy
        /// Disable; .Scan is dropped because it is not supported.
        /// </summary>
        public static void AddDenyPermissionToRole(PrinterAccessControlModel model)
        {
            List<string> list = Tools.GetPermissionListAddProhibit();

            if (model.RoleAccessControlModels != null)
            {
                foreach (var roleAccessControlModel in model.RoleAccessControlModels)
                {
                    List<PermissionModel> listPermissionModel = new List<PermissionModel>();
                    foreach (KeyValuePair<string, string> kvp in model.SupportedpermissionList)
                    {
                        PermissionModel permissionModel = new PermissionModel();
                        permissionModel.PermissionName = kvp.Key;
                        if (list.Contains(permissionModel.PermissionName))
                        {
                            permissionModel.PermissionValue = "Disable";
                        }
                        else
                        {
                            permissionModel.PermissionValue = "Deny";
                        }
                        // The permission code always comes from the supported-permission
                        // dictionary, never from the role's own entry; only PermissionValue is
                        // taken from the role.
                        permissionModel.PermissionCode = kvp.Value;
                        listPermissionModel.Add(permissionModel);
                    }
                    foreach (var permissionModel in roleAccessControlModel.PermissionModelList)
                    {
                        foreach (var newPermissionModel in listPermissionModel)
                        {
                            if (permissionModel.PermissionName == newPermissionModel.PermissionName)
                            {
                                newPermissionModel.PermissionValue = permissionModel.PermissionValue;
                            }
                        }
                    }
                    // Assigning the new list drops every role permission the device does not
                    // report as supported.
                    roleAccessControlModel.PermissionModelList = listPermissionModel;
                }
            }

            // The guest list gets the same widening and overlay as the roles. A null guest list
            // stays null and is not created.
            if (model.GuestPermissionModel != null)
            {
                List<GuestPermissionModel> listPermissionModel = new List<GuestPermissionModel>();
                foreach (KeyValuePair<string, string> kvp in model.SupportedpermissionList)
                {
                    GuestPermissionModel permissionModel = new GuestPermissionModel();
                    permissionModel.PermissionName = kvp.Key;
                    if (list.Contains(permissionModel.PermissionName))
                    {
                        permissionModel.PermissionValue = "Disable";
                    }
                    else
                    {
                        permissionModel.PermissionValue = "Deny";
                    }
                    permissionModel.PermissionCode = kvp.Value;
                    listPermissionModel.Add(permissionModel);
                }
                foreach (var permissionModel in model.GuestPermissionModel)
                {
                    foreach (var newPermissionModel in listPermissionModel)
                    {
                        if (permissionModel.PermissionName == newPermissionModel.PermissionName)
                        {
                            newPermissionModel.PermissionValue = permissionModel.PermissionValue;
                        }
                    }
                }
                model.GuestPermissionModel = listPermissionModel;
            }
        }

        /// <summary>
        /// Builds one table of per-application print settings and renders it through the
        /// "AppAccessControl" aggregate in "Table" format for the session. The first row, if any,
        /// shows what the device supports; then comes one row per configured application.
        /// </summary>
        public static string GetAppAccessInfo(List<AppAccessControlModel> models, string printerid, string sessionID)
        {
            DataTable dt = new DataTable();
            DataColumn dc_f = new DataColumn { ColumnName = "DelFlag" };
            dt.Columns.Add(dc_f);
            DataColumn dc_name = new DataColumn { ColumnName = "AppName" };
            dt.Columns.Add(dc_name);
            DataColumn dc_acesscontrol = new DataColumn { ColumnName = "AccessControl" };
            dt.Columns.Add(dc_acesscontrol);

            DataColumn dc_print = new DataColumn { ColumnName = "Print" };
            dt.Columns.Add(dc_print);
            DataColumn dc_color = new DataColumn { ColumnName = "ColorPrint" };
            dt.Columns.Add(dc_color);
            DataColumn dc_normalpaper = new DataColumn { ColumnName = "PrintInMono" };
            dt.Columns.Add(dc_normalpaper);

            // "group" and "0" skip the device lookup, so no capability row is added. Any other
            // value must be numeric, or Convert.ToInt32 throws.
            if (printerid != "group" && printerid != "0")
            {
                IPrinter printer = ((PrinterComponent)PrinterFactory.GetInstance().GetComponent()).GetPrinter(Convert.ToInt32(printerid));
                var permissionlist = new List<Attribute>();
                permissionlist = printer.GetAccessController().GetCapmApplicationPossibleAttributesDB(printer);

                if (permissionlist.Count > 0)
                {
                    // This capability row is marked by DelFlag "supportapp" and AppName "-". Print
                    // is set to "ON" only when PRINT or PCPRN is supported; otherwise the cell
                    // stays unset.
                    DataRow dr = dt.NewRow();
                    dr["DelFlag"] = "supportapp";
                    dr["AppName"] = "-";
                    dr["AccessControl"] = "0";
                    if (permissionlist.FirstOrDefault(attr => attr.Name == "PRINT") != null
                        || permissionlist.FirstOrDefault(attr => attr.Name == "PCPRN") != null)
                    {
                        dr["Print"] = "ON";
                    }
                    if (permissionlist.FirstOrDefault(attr => attr.Name == "COLOR") != null
                        || permissionlist.FirstOrDefault(attr => attr.Name == "PCPRNCOL") != null)
                    {
                        dr["ColorPrint"] = "ON";
                        var normalAttr = permissionlist.FirstOrDefault(attr => attr.Name == "COLOR");
                        // Mono printing counts as configurable only when the COLOR attribute
                        // exists with exactly three possible values. Example: only PCPRNCOL is
                        // present, so ColorPrint is "ON" but PrintInMono is "DISABLED" because no
                        // COLOR attribute is found.
                        if (normalAttr != null && normalAttr.PossibleValues.Count == 3)
                        {
                            dr["PrintInMono"] = "OFF";
                        }
                        else
                        {
                            dr["PrintInMono"] = "DISABLED";
                        }
                    }
                    else
                    {
                        dr["ColorPrint"] = "DISABLED";
                        dr["PrintInMono"] = "DISABLED";
                    }

                    dt.Rows.Add(dr);
                }
            }
            // get other specified application settings
            if (models != null)
            {
                foreach (AppAccessControlModel m in models)
                {
                    DataRow dr = dt.NewRow();
                    // DelFlag "1" marks the catch-all entry named "otherapplications", compared
                    // without regard to case; every other configured application gets "0".
                    dr["DelFlag"] = "otherapplications".Equals(m.AppName.ToLowerInvariant()) ? "1" : "0";
                    // Apostrophes reach the table as the HTML entity &#39;.
                    dr["AppName"] = m.AppName.Replace("'", "&#39;");
                    string accesscontrol = "0";//All
                    // The checks run in order and the first match wins. Print "OFF" gives "1"
                    // whatever the colour values are. Example: Print "ON", ColorPrint "OFF",
                    // PrintInMono "ON" gives "3"; the same but with PrintInMono null gives "2",
                    // because null is not "ON".
                    if (m.Print == "OFF")
                    {
                        accesscontrol = "1"; //Deny Print
                    }
                    else if (m.ColorPrint == "OFF" && m.PrintInMono == "ON")
                    {
                        accesscontrol = "3"; //Mono Print
                    }
                    else if (m.ColorPrint == "OFF" && m.PrintInMono != "ON")
                    {
                        accesscontrol = "2"; //Deny Color
                    }
                    else
                    {
                        accesscontrol = "0";
                    }
                    dr["AccessControl"] = accesscontrol;

                    // Print is copied as is, so it can be null, while missing colour values are
                    // shown as "DISABLED".
                    dr["Print"] = m.Print;
                    dr["ColorPrint"] = m.ColorPrint ?? "DISABLED";
                    dr["PrintInMono"] = m.PrintInMono ?? "DISABLED";

                    dt.Rows.Add(dr);
                }
            }

            IAggregateObject ao = AggregateFactory.GetInstance().GetComponent().CreateAggregateObject("AppAccessControl");
            ao.InitOutputFormater("Table");
            return ao.Execute(dt, sessionID);
        }

        /// <summary>
        /// Same layout and rules as GetAppAccessInfo, applied to documents. The capability row is
        /// marked "supportdoc" and read from the document attributes in the device database; the
        /// catch-all entry is "otherurls"; the table is rendered by the "DocAccessControl"
        /// aggregate.
        /// </summary>
        public static string GetDocAccessInfo(List<DocAccessControlModel> models, string printerid, string sessionID)
        {
            DataTable dt = new DataTable();
            DataColumn dc_f = new DataColumn { ColumnName = "DelFlag" };
            dt.Columns.Add(dc_f);
            DataColumn dc_name = new DataColumn { ColumnName = "DocName" };
            dt.Columns.Add(dc_name);
            DataColumn dc_acesscontrol = new DataColumn { ColumnName = "AccessControl" };
            dt.Columns.Add(dc_acesscontrol);
            DataColumn dc_print = new DataColumn { ColumnName = "Print" };
            dt.Columns.Add(dc_print);
            DataColumn dc_color = new DataColumn { ColumnName = "ColorPrint" };
            dt.Columns.Add(dc_color);
            DataColumn dc_normalpaper = new DataColumn { ColumnName = "PrintInMono" };
            dt.Columns.Add(dc_normalpaper);

            if (printerid != "group" && printerid != "0")
            {
                IPrinter printer = ((PrinterComponent)PrinterFactory.GetInstance().GetComponent()).GetPrinter(Convert.ToInt32(printerid));
                var permissionlist = new List<Attribute>();
                permissionlist = printer.GetAccessController().GetCapmDocumentPossibleAttributesDB(printer);

                if (permissionlist.Count > 0)
                {
                    DataRow dr = dt.NewRow();

                    dr["DelFlag"] = "supportdoc";
                    dr["DocName"] = "-";
                    dr["AccessControl"] = "0";
                    if (permissionlist.FirstOrDefault(attr => attr.Name == "PRINT") != null
                        || permissionlist.FirstOrDefault(attr => attr.Name == "PCPRN") != null)
                    {
                        dr["Print"] = "ON";
                    }
                    if (permissionlist.FirstOrDefault(attr => attr.Name == "COLOR") != null
                        || permissionlist.FirstOrDefault(attr => attr.Name == "PCPRNCOL") != null)
                    {
                        dr["ColorPrint"] = "ON";
                        var normalAttr = permissionlist.FirstOrDefault(attr => attr.Name == "COLOR");
                        // Same rule as for applications: mono is offered as "OFF" only when COLOR
                        // has exactly three possible values.
                        if (normalAttr != null && normalAttr.PossibleValues.Count == 3)
                        {
                            dr["PrintInMono"] = "OFF";
                        }
                        else
                        {
                            dr["PrintInMono"] = "DISABLED";
                        }
                    }
                    else
                    {
                        dr["ColorPrint"] = "DISABLED";
                        dr["PrintInMono"] = "DISABLED";
                    }

                    dt.Rows.Add(dr);
                }
            }
            if (models != null)
            {
                foreach (DocAccessControlModel m in models)
                {
                    DataRow dr = dt.NewRow();
                    // "otherurls" is matched without regard to case and gets DelFlag "1"; every
                    // other document gets "0".
                    dr["DelFlag"] = "otherurls".Equals(m.DocName.ToLowerInvariant()) ? "1" : "0";
                    dr["DocName"] = m.DocName.Replace("'", "&#39;");
                    string accesscontrol = "0";//All
                    // The codes follow the same order as for applications: deny print "1",
                    // mono-only "3", deny colour "2", otherwise "0".
                    if (m.Print == "OFF")
                    {
                        accesscontrol = "1"; //Deny Print
                    }
                    else if (m.ColorPrint == "OFF" && m.PrintInMono == "ON")
                    {
                        accesscontrol = "3"; //Mono Print
                    }
                    else if (m.ColorPrint == "OFF" && m.PrintInMono != "ON")
                    {
                        accesscontrol = "2"; //Deny Color
                    }
                    else
                    {
                        accesscontrol = "0";
                    }
                    dr["AccessControl"] = accesscontrol;

                    dr["Print"] = m.Print;
                    dr["ColorPrint"] = m.ColorPrint ?? "DISABLED";
                    dr["PrintInMono"] = m.PrintInMono ?? "DISABLED";

                    dt.Rows.Add(dr);
                }

            }

            IAggregateObject ao = AggregateFactory.GetInstance().GetComponent().CreateAggregateObject("DocAccessControl");
            ao.InitOutputFormater("Table");
            return ao.Execute(dt, sessionID);
        }

        /// <summary>
        /// Same layout and rules as GetAppAccessInfo, applied to client host names. The capability
        /// row is marked "supporthost" and read from the host-name attributes in the device
        /// database; the catch-all entry is "otherhostnames"; the table is rendered by the
        /// "HostAccessControl" aggregate.
        /// </summary>
        public static string GetHostAccessInfo(List<HostAccessControlModel> models, string printerid, string sessionID)
        {
            DataTable dt = new DataTable();
            DataColumn dc_f = new DataColumn { ColumnName = "DelFlag" };
            dt.Columns.Add(dc_f);
            DataColumn dc_name = new DataColumn { ColumnName = "HostName" };
            dt.Columns.Add(dc_name);
            DataColumn dc_acesscontrol = new DataColumn { ColumnName = "AccessControl" };
            dt.Columns.Add(dc_acesscontrol);
            DataColumn dc_print = new DataColumn { ColumnName = "Print" };
            dt.Columns.Add(dc_print);
            DataColumn dc_color = new DataColumn { ColumnName = "ColorPrint" };
            dt.Columns.Add(dc_color);
            DataColumn dc_normalpaper = new DataColumn { ColumnName = "PrintInMono" };
            dt.Columns.Add(dc_normalpaper);

            if (printerid != "group" && printerid != "0")
            {
                IPrinter printer = ((PrinterComponent)PrinterFactory.GetInstance().GetComponent()).GetPrinter(Convert.ToInt32(printerid));
                var permissionlist = new List<Attribute>();
                permissionlist = printer.GetAccessController().GetCapmHostNamePossibleAttributesDB(printer);

                if (permissionlist.Count > 0)
                {
                    DataRow dr = dt.NewRow();

                    dr["DelFlag"] = "supporthost";
                    dr["HostName"] = "-";
                    dr["AccessControl"] = "0";
                    if (permissionlist.FirstOrDefault(attr => attr.Name == "PRINT") != null
                        || permissionlist.FirstOrDefault(attr => attr.Name == "PCPRN") != null)
                    {
                        dr["Print"] = "ON";
                    }
                    if (permissionlist.FirstOrDefault(attr => attr.Name == "COLOR") != null
                        || permissionlist.FirstOrDefault(attr => attr.Name == "PCPRNCOL") != null)
                    {
                        dr["ColorPrint"] = "ON";
                        var normalAttr = permissionlist.FirstOrDefault(attr => attr.Name == "COLOR");
                        if (normalAttr != null && normalAttr.PossibleValues.Count == 3)
                        {
                            dr["PrintInMono"] = "OFF";
                        }
                        else
                        {
                            dr["PrintInMono"] = "DISABLED";
                        }
                    }
                    else
                    {
                        dr["ColorPrint"] = "DISABLED";
                        dr["PrintInMono"] = "DISABLED";
                    }

                    dt.Rows.Add(dr);
                }
            }
            if (models != null)
            {
                foreach (HostAccessControlModel m in models)
                {
                    DataRow dr = dt.NewRow();
                    // "otherhostnames" is matched without regard to case and gets DelFlag "1";
                    // every other host gets "0".
                    dr["DelFlag"] = "otherhostnames".Equals(m.HostName.ToLowerInvariant()) ? "1" : "0";
                    dr["HostName"] = m.HostName.Replace("'", "&#39;");
                    string accesscontrol = "0";//All
                    // The codes are worked out the same way as for applications and documents, so
                    // the three tables stay comparable.
                    if (m.Print == "OFF")
                    {
                        accesscontrol = "1"; //Deny Print
                    }
                    else if (m.ColorPrint == "OFF" && m.PrintInMono == "ON")
                    {
                        accesscontrol = "3"; //Mono Print
                    }
                    else if (m.ColorPrint == "OFF" && m.PrintInMono != "ON")
                    {
                        accesscontrol = "2"; //Deny Color
                    }
                    else
                    {
                        accesscontrol = "0";
                    }
                    dr["AccessControl"] = accesscontrol;

                    dr["Print"] = m.Print;
                    dr["ColorPrint"] = m.ColorPrint ?? "DISABLED";
                    dr["PrintInMono"] = m.PrintInMono ?? "DISABLED";

                    dt.Rows.Add(dr);
                }
            }

            IAggregateObject ao = AggregateFactory.GetInstance().GetComponent().CreateAggregateObject("HostAccessControl");
            ao.InitOutputFormater("Table");
            return ao.Execute(dt, sessionID);
        }


        /// <summary>
        /// Takes the printer out of parent groups whose members use a conflicting OpenAPI mode. A
        /// "STANDARD" printer leaves any group that holds a "LEGACY" or "ERRSNMP_NOTSUPPORT"
        /// member; a "LEGACY" printer leaves any group that holds a "STANDARD" member. Example: a
        /// group holding A (STANDARD) and B (LEGACY) loses A when called for A, and loses B when
        /// called for B. Printers in other modes are never removed.
        /// </summary>
        public static void removePrinterFromGroup(IPrinter printer)
        {
            string openapimode = PrinterEx.GetOpenAPIMode(printer);
            //get parents group
            if (openapimode == "STANDARD")
            {
                var parentGroup = printer.GetParents();
                if (parentGroup != null)
                {
                    foreach (IPrinterGroup pg in parentGroup)
                    {

                        //get printer modle list in the group
                        List<IPrinter> printerlist = pg.GetPrinters();
                        // The mode of every member, this printer included, is collected for each
                        // parent group, so the cost grows with group size. The printer's own mode
                        // can never trigger its own removal, since it never matches the
                        // conflicting values.
                        List<String> modeList = new List<String>();
                        foreach (IPrinter p in printerlist)
                        {
                            String modle = PrinterEx.GetOpenAPIMode(p);
                            modeList.Add(modle);
                        }
                        // Any single LEGACY or unsupported member is enough to remove this
                        // STANDARD printer from the group.
                        if (modeList.Contains("LEGACY") || modeList.Contains("ERRSNMP_NOTSUPPORT"))
                        {
                            pg.DeletePrinter(printer);
                        }
                    }
                }
            }

            if (openapimode == "LEGACY")
            {
                var parentGroup = printer.GetParents();
                if (parentGroup != null)
                {
                    foreach (IPrinterGroup pg in parentGroup)
                    {

                        //get printer modle list in the group
                        List<IPrinter> printerlist = pg.GetPrinters();
                        List<String> modeList = new List<String>();
                        foreach (IPrinter p in printerlist)
                        {
                            String modle = PrinterEx.GetOpenAPIMode(p);
                            modeList.Add(modle);
                        }
                        //there is a open api standard printer ,remove the legacy printer
                        if (modeList.Contains("STANDARD"))
                        {
                            pg.DeletePrinter(printer);
                        }
                    }
                }
            }
        }
    }
}
