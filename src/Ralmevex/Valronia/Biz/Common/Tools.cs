/*
 * Turns printer access-control XML into model objects, and folds the results a device reports back
 * into one summary table per printer. The ParseToElement overloads all chain into the dictionary
 * overload, which builds a single element. The model parsers walk child elements by name, hand
 * each kind to its own parser, and use reflection to copy children tagged with an item attribute
 * onto string properties. On the result side, ParseToAccessControlResult normalizes each result
 * element. ParseToDataTable then calls ParsePrinterResult, which merges the results through
 * SetResult into category keys under a key built from the printer's IP. The Open API parsers also
 * load a prohibited-permission file from the configured install path and force those permissions
 * to Disable.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using Ralmevex.Valronia.Biz.Models;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Session;
using Ralmevex.Valronia.Biz.Common.User;
using System.Reflection;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Setting;

namespace Ralmevex.Valronia.Biz.Common
{
    /// <summary>
    /// Holds no fields. Results depend only on the arguments, on the permission files read from
    /// disk, and on the user, printer and setting components fetched from their factories at call
    /// time.
    /// </summary>
    public static class Tools
    {
        /// <summary>
        /// Creates an element with optional text and no attributes in a new throwaway document, by
        /// passing null attributes and a null document to the four-argument overload.
        /// </summary>
        public static XmlElement ParseToElement(string name, string innerText)
        {
            return ParseToElement(name, innerText, null, null);
        }

        /// <summary>
        /// Same as the two-argument form, but creates the element in the caller's document, so it
        /// can be appended there without importing.
        /// </summary>
        public static XmlElement ParseToElement(string name, string innerText, XmlDocument xmlDoc)
        {
            return ParseToElement(name, innerText, null, xmlDoc);
        }

        /// <summary>
        /// Wraps one attribute pair in a dictionary before delegating. attrName must not be null,
        /// because a Dictionary key cannot be null and the constructor throws ArgumentNullException
        /// before the empty-key skip in the four-argument overload is reached.
        /// </summary>
        public static XmlElement ParseToElement(string name, string innerText, string attrName, string attrValue, XmlDocument xmlDoc)
        {
            Dictionary<string, string> attrs = new Dictionary<string, string>
            {
                { attrName, attrValue }
            };
            return ParseToElement(name, innerText, attrs, xmlDoc);
        }

        /// <summary>
        /// Null or empty attribute keys are skipped, and null values are written as empty strings.
        /// When no document is given, the element belongs to a new throwaway document, so it must
        /// be imported before it can go into another one.
        /// </summary>
        public static XmlElement ParseToElement(string name, string innerText, Dictionary<string, string> attrs, XmlDocument xmlDoc)
        {
            // The name is checked before any document is created, so an empty name never leaves an
            // orphan document behind.
            if (string.IsNullOrEmpty(name))
            {
                throw new GaiaException("ParseToElement Error", GaiaError.WithMessage, GaiaLevel.Level4);
            }

            // The new document is the element's OwnerDocument. That is why the summary requires an
            // import before the element is used elsewhere.
            if (xmlDoc == null)
            {
                xmlDoc = new XmlDocument();
            }

            XmlElement ele = xmlDoc.CreateElement(name);

            // Null or empty text is not assigned, so the element is returned with no child nodes.
            if (!string.IsNullOrEmpty(innerText))
            {
                ele.InnerText = innerText;
            }

            if (attrs != null)
            {
                // Attributes are applied in the dictionary's enumeration order. SetAttribute
                // creates the attribute, or replaces its value if the name already exists.
                foreach (string key in attrs.Keys)
                {
                    if (!string.IsNullOrEmpty(key))
                    {
                        ele.SetAttribute(key, attrs[key] ?? string.Empty);
                    }
                }
            }

            return ele;
        }

        #region XmlElement
        /// <summary>
        /// Converts one device result element into an AccessControlResult. ItemType starts as the
        /// element name and may be rewritten to an addX or devicepassword type, so the summary
        /// files the result under a different category.
        /// </summary>
        public static AccessControlResult ParseToAccessControlResult(this XmlElement xmlElement)
        {
            // ItemType keeps the element name's exact casing. The == comparisons further down
            // therefore only match lowercase names such as "user" or "transmitcardtable", while
            // the later summary step compares case-insensitively.
            AccessControlResult result = new AccessControlResult
            {
                ItemType = xmlElement.Name,
                ID = xmlElement.Attributes["id"] == null ? string.Empty : xmlElement.Attributes["id"].Value,
                Process = xmlElement.Attributes["process"] == null ? string.Empty : xmlElement.Attributes["process"].Value
            };

            // For transmitcardtable with several children, only the first result whose process is
            // Send is used. If there is none, Result stays null and Process keeps the element
            // attribute.
            if (xmlElement.Name == "transmitcardtable" && xmlElement.ChildNodes.Count > 1)
            {
                // GetElementsByTagName searches every descendant, not only direct children, so
                // nested result elements are candidates too. The list is in document order, which
                // is why the first Send match is the one kept.
                XmlNodeList nodeList = xmlElement.GetElementsByTagName("result");
                foreach (XmlNode node in nodeList)
                {
                    // The Send test is case-sensitive. Example: children <result
                    // process="Verify">OK</result><result process="Send">SUCEEDED</result> give
                    // Process "Send" and Result "SUCEEDED".
                    if (node.Attributes["process"] != null && node.Attributes["process"].Value == "Send")
                    {
                        // The enclosing test already requires the process attribute, so this
                        // always reads its value, which is "Send".
                        result.Process = node.Attributes != null && node.Attributes["process"] == null ? string.Empty : node.Attributes["process"].Value;
                        result.Result = node.InnerText;
                        break;
                    }
                }
            }
            else
            {
                // An element with no children keeps only ItemType, ID and Process, and Result is
                // never assigned. A transmitcardtable with exactly one child also takes this
                // branch instead of the Send search.
                if (xmlElement.ChildNodes.Count > 0)
                {
                    // Only the first child is inspected. Any further children of the element are
                    // ignored on this path.
                    XmlNode node = xmlElement.ChildNodes[0];
                    // Connection-level errors reported on any text-only element are rewritten as a
                    // devicepassword Modify result. ParsePrinterResult then files them under
                    // Connection, where isFailed mode keeps the JA_ code.
                    if (node is XmlText)
                    {
                        result.Result = node.InnerText;
                        if (xmlElement.Attributes["exception"] != null)
                        {
                            // The exception codes are compared case-sensitively. Any other
                            // exception value keeps the text result and the original ItemType and
                            // Process.
                            if ((xmlElement.Attributes["exception"].Value == "JA_WSCONNECTERR") || (xmlElement.Attributes["exception"].Value == "JA_CONNECTERR"))
                            {
                                result.Result = xmlElement.Attributes["exception"].Value;
                                result.Process = "Modify";
                                result.ItemType = "devicepassword";
                            }
                        }
                    }
                    // Capacity errors are mapped to distinct add types so the summary can report
                    // them separately. When both add and modify exceptions are present, the modify
                    // mapping is applied last and wins.
                    if (node is XmlElement)
                    {
                        // Each block keys on the element name. The renamed types such as addUser
                        // are not tested by any later block, so at most one of these blocks
                        // applies to a given element.
                        if (result.ItemType == "user" || result.ItemType == "localuser")
                        {
                            if (node.Attributes["exception_name_add"] != null && node.Attributes["exception_name_add"].Value == "MaximumNumberExceeded")
                            {
                                result.ItemType = "addUser";
                                result.Result = "MaximumNumberExceeded";
                            }
                            if (node.Attributes["exception_name_modify"] != null && node.Attributes["exception_name_modify"].Value == "MaximumNumberExceeded")
                            {
                                result.ItemType = "addUserToRole";
                                result.Result = "MaximumNumberExceeded";
                            }
                        }
                        if (result.ItemType == "usergroup" || result.ItemType == "localgroup")
                        {
                            if (node.Attributes["exception_name_add"] != null && node.Attributes["exception_name_add"].Value == "MaximumNumberExceeded")
                            {
                                result.ItemType = "addGroup";
                                result.Result = "MaximumNumberExceeded";
                            }
                            if (node.Attributes["exception_name_modify"] != null && node.Attributes["exception_name_modify"].Value == "MaximumNumberExceeded")
                            {
                                result.ItemType = "addUserToGroup";
                                result.Result = "MaximumNumberExceeded";
                            }
                        }
                        // Roles and LDAP rules report their capacity error under their own
                        // attribute names, exception_role_add and exception_rules_add, rather than
                        // exception_name_add.
                        if (result.ItemType == "role" && node.Attributes["exception_role_add"] != null && node.Attributes["exception_role_add"].Value == "MaximumNumberExceeded")
                        {
                            result.ItemType = "addRole";
                            result.Result = "MaximumNumberExceeded";
                        }

                        if (result.ItemType == "ldapauthsetup" && node.Attributes["exception_rules_add"] != null && node.Attributes["exception_rules_add"].Value == "MaximumNumberExceeded")
                        {
                            result.ItemType = "addLdap";
                            result.Result = "MaximumNumberExceeded";
                        }

                        // Process is taken from the child element. This throws if the child lacks
                        // a process attribute, because the null test only selects the empty branch
                        // when Attributes is non-null and process is null.
                        if (node.Attributes != null)
                        {
                            result.Process = node.Attributes != null && node.Attributes["process"] == null ? string.Empty : node.Attributes["process"].Value;
                        }

                        // Only devicepassword children carry an exception attribute that replaces
                        // the result text. For every other element, the child's inner text becomes
                        // the Result. This also overwrites the MaximumNumberExceeded value set
                        // above.
                        string nodeEx = "" + (xmlElement.Name == "devicepassword" && node.Attributes != null ? (node.Attributes["exception"] == null ? string.Empty : node.Attributes["exception"].Value) : "");
                        // Example: a devicepassword child <x exception="JA_LOGINFAILED">text</x>
                        // gives Result "JA_LOGINFAILED". Without the attribute, nodeEx is empty
                        // and the child's text is used.
                        if (nodeEx != "")
                        {
                            result.Result = nodeEx;
                        }
                        else
                        {
                            result.Result = node.InnerText;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// A missing id becomes "0", which stands for the catch-all login-name entry rather than a
        /// real user. Any other id must parse as an int, or int.Parse throws.
        /// </summary>
        public static UserAccessControlResult ParseToUserAccessControlResult(XmlElement xmlElement)
        {
            UserAccessControlResult result = new UserAccessControlResult
            {
                UserID = xmlElement.Attributes["id"] == null ? "0" : xmlElement.Attributes["id"].Value,
            };
            if (result.UserID == "0")
            {
                result.UserName = "OtherLoginNames";
            }
            else
            {
                // The user component is fetched on each call. A user it cannot find gives an empty
                // UserName, not an error.
                IUserComponent userComponent = UserFactory.GetInstance().GetComponent();
                IUser user = userComponent.GetUser(int.Parse(result.UserID));
                result.UserName = user == null ? string.Empty : user.GetUserName();
            }

            // The list is always created, so callers can enumerate SubItemResult even for a user
            // element with no children.
            result.SubItemResult = new List<AccessControlResult>();
            // The foreach casts every child to XmlElement. A text or comment child directly under
            // the user element throws InvalidCastException.
            foreach (XmlElement item in xmlElement.ChildNodes)
            {
                // Children go through the same normalization as printer-level results, so they
                // follow the same ItemType and Result rewriting rules.
                AccessControlResult subItemResult = ParseToAccessControlResult(item);
                result.SubItemResult.Add(subItemResult);
            }

            return result;
        }

        /// <summary>
        /// A null element yields a model whose collections are all null. Callers must check the
        /// result before enumerating it.
        /// </summary>
        public static PrinterAccessControlModel ParseToPrinterAccessControlModel(string objType, XmlElement xmlElment)
        {
            PrinterAccessControlModel printerAccessControlModel = new PrinterAccessControlModel();
            if (xmlElment == null)
            {
                return printerAccessControlModel;
            }

            // A missing id falls back to "0", the same default the user parsers use.
            printerAccessControlModel.ObjectID = xmlElment.Attributes["id"] == null ? "0" : xmlElment.Attributes["id"].Value;
            printerAccessControlModel.ObjectType = objType;
            // Every collection is created before the child loop so each branch can add without
            // null checks. ObjectType comes from the caller, not from the XML.
            printerAccessControlModel.UserAccessControlModels = new List<UserAccessControlModel>();
            printerAccessControlModel.AppAccessControlModels = new List<AppAccessControlModel>();
            printerAccessControlModel.DocAccessControlModels = new List<DocAccessControlModel>();
            printerAccessControlModel.HostAccessControlModels = new List<HostAccessControlModel>();
            printerAccessControlModel.RoleAccessControlModels = new List<RoleAccessControlModel>();
            printerAccessControlModel.SupportedpermissionList = new Dictionary<string, string>();
            printerAccessControlModel.LdapauthsetupModel = new LdapauthsetupModel();
            printerAccessControlModel.GuestPermissionModel = new List<GuestPermissionModel>();
            printerAccessControlModel.NamePins = new Dictionary<string, string>();
            // The flag defaults to true only when the element is absent. When present, any text
            // other than "0" also means true.
            XmlNode isPasswordExtendFromGroup = xmlElment.SelectSingleNode("useGroupPasswordFlag");
            if (isPasswordExtendFromGroup == null)
            {
                printerAccessControlModel.IsPasswordExtendFromGroup = true;
            }
            // Element names are matched case-insensitively. Unknown children are ignored. A
            // non-element child throws on the cast.
            foreach (XmlElement item in xmlElment.ChildNodes)
            {
                // All five user-like kinds share one list. Downstream code tells them apart by the
                // UserID prefix and UserKind that ParseToUserAccessControlModel sets.
                if (item.Name.ToLowerInvariant() == "user" || item.Name.ToLowerInvariant() == "usergroup" || item.Name.ToLowerInvariant() == "login" || item.Name.ToLowerInvariant() == "pin" || item.Name.ToLowerInvariant() == "namepin")
                {
                    // The list built so far is passed in so namepin entries can copy rights from a
                    // pin parsed earlier. This makes document order matter: a namepin listed
                    // before its pin gets no rights.
                    UserAccessControlModel userAccessControlModel = ParseToUserAccessControlModel(item, printerAccessControlModel.UserAccessControlModels);
                    printerAccessControlModel.UserAccessControlModels.Add(userAccessControlModel);
                }
                else if (item.Name.ToLowerInvariant() == "application")
                {
                    // Applications, documents and hosts each use the generic item-attribute
                    // parser, named by their id attribute.
                    AppAccessControlModel appAccessControlModel = ParseToAppAccessControlModel(item);
                    printerAccessControlModel.AppAccessControlModels.Add(appAccessControlModel);
                }
                else if (item.Name.ToLowerInvariant() == "document")
                {
                    DocAccessControlModel docAccessControlModel = ParseToDocAccessControlModel(item);
                    printerAccessControlModel.DocAccessControlModels.Add(docAccessControlModel);
                }
                else if (item.Name.ToLowerInvariant() == "host")
                {
                    HostAccessControlModel hostAccessControlModel = ParseToHostAccessControlModel(item);
                    printerAccessControlModel.HostAccessControlModels.Add(hostAccessControlModel);
                }
                else if (item.Name.ToLowerInvariant() == "printcontrol")
                {
                    // Mode settings keep the raw text with no validation or conversion. If an
                    // element is repeated, the later value overwrites the earlier one.
                    printerAccessControlModel.PrintControl = item.InnerText ?? string.Empty;
                }
                else if (item.Name.ToLowerInvariant() == "printpolicy")
                {
                    printerAccessControlModel.PrintPolicy = item.InnerText ?? string.Empty;
                }
                else if (item.Name.ToLowerInvariant() == "panelaccesscontrol")
                {
                    printerAccessControlModel.PanelAccessControl = item.InnerText ?? string.Empty;
                }
                else if (item.Name.ToLowerInvariant() == "panelauthmethod")
                {
                    printerAccessControlModel.PanelAuthMethod = item.InnerText ?? string.Empty;
                }
                else if (item.Name.ToLowerInvariant() == "accesscontrolmode")
                {
                    printerAccessControlModel.AccessControlMode = item.InnerText ?? string.Empty;
                }
                else if (item.Name.ToLowerInvariant() == "jobaccountmode")
                {
                    printerAccessControlModel.JobaccountMode = item.InnerText ?? string.Empty;
                }
                else if (item.Name.ToLowerInvariant() == "transmitcardtable")
                {
                    printerAccessControlModel.Transmitcardtable = item.InnerText ?? string.Empty;
                }
                else if (item.Name.ToLowerInvariant() == "cardsecondauthable")
                {
                    printerAccessControlModel.Cardsecondauthable = item.InnerText ?? string.Empty;
                }
                else if (item.Name.ToLowerInvariant() == "devicepassword")
                {
                    printerAccessControlModel.DevicePassword = item.InnerText ?? string.Empty;
                }
                else if (item.Name.ToLowerInvariant() == "usegrouppasswordflag")
                {
                    printerAccessControlModel.IsPasswordExtendFromGroup = (item.InnerText == "0" ? false : true);
                }
                else if (item.Name.ToLowerInvariant() == "serverid")
                {
                    printerAccessControlModel.ServerID = item.InnerText ?? string.Empty;
                }
                else if (item.Name.ToLowerInvariant() == "logfullmode")
                {
                    printerAccessControlModel.Logfullmode = item.InnerText ?? string.Empty;
                }
                else if (item.Name.ToLowerInvariant() == "guestenable")
                {
                    printerAccessControlModel.Guestenable = item.InnerText;
                }
            }
            // No child is matched against role, supportedpermission or ldapauthsetup here.
            // RoleAccessControlModels, SupportedpermissionList, NamePins and GuestPermissionModel
            // therefore stay empty, and LdapauthsetupModel keeps its default instance. Only the
            // Open API variant fills them.
            return printerAccessControlModel;
        }

        /// <summary>
        /// Encodes the entry kind into UserID with a prefix. Groups become "g.N", login names
        /// "l.name", pins "p.N", and name-pins "pin|name". Plain numeric ids are directory users.
        /// Later code and callers branch on these prefixes.
        /// </summary>
        public static UserAccessControlModel ParseToUserAccessControlModel(XmlElement xmlElement, List<UserAccessControlModel> userAccessControlModels)
        {
            UserAccessControlModel userAccessControlModel = new UserAccessControlModel();
            string nodeName = xmlElement.Name.ToLowerInvariant();
            // A missing id becomes "0". For an unprefixed kind such as user, that leads to the
            // OtherLoginNames entry further down.
            userAccessControlModel.UserID = xmlElement.Attributes["id"] == null ? "0" : xmlElement.Attributes["id"].Value;
            if (nodeName.ToLowerInvariant() == "usergroup")
            {
                // Example: <usergroup id="12"> gives UserID "g.12" and PinID "-". The name and
                // kind are filled in later by the group lookup.
                userAccessControlModel.UserID = "g." + userAccessControlModel.UserID;
                userAccessControlModel.PinID = "-";
            }
            if (nodeName.ToLowerInvariant() == "login")
            {
                // Example: <login id="scan01"> gives UserName "scan01" and UserID "l.scan01". The
                // prefix keeps login entries out of both lookups below, so they go straight to the
                // item settings.
                userAccessControlModel.UserName = userAccessControlModel.UserID;
                userAccessControlModel.UserID = "l." + userAccessControlModel.UserID;
                userAccessControlModel.UserKind = "login";
                userAccessControlModel.PinID = "-";
            }
            if (nodeName.ToLowerInvariant() == "pin")
            {
                // Only these two pin ids keep the id as the display name. All other pins show "-".
                if (userAccessControlModel.UserID != "1879048192" && userAccessControlModel.UserID != "1879048194")
                {
                    userAccessControlModel.UserName = "-";
                }
                else
                {
                    userAccessControlModel.UserName = userAccessControlModel.UserID;
                }
                // PinID takes the unprefixed id before the prefix is added, so later namepin
                // entries can match on it. Example: id "5" gives PinID "5", UserID "p.5" and
                // UserName "-".
                userAccessControlModel.PinID = userAccessControlModel.UserID;
                userAccessControlModel.UserID = "p." + userAccessControlModel.UserID;
                userAccessControlModel.UserKind = "pin";
            }
            if (nodeName.ToLowerInvariant() == "namepin")
            {
                userAccessControlModel.UserName = userAccessControlModel.UserID;
                // For a namepin, the id attribute is the login name and the element text is the
                // pin. Example: <namepin id="scan01">5</namepin> gives UserName "scan01", PinID
                // "5" and UserID "5|scan01".
                userAccessControlModel.PinID = xmlElement.InnerText;
                userAccessControlModel.UserID = userAccessControlModel.PinID + "|" + userAccessControlModel.UserID;
                userAccessControlModel.UserKind = "namepin";
                // Copies rights from every earlier entry with the same PinID, so the last match
                // wins. The method returns before the generic property loop, which means a
                // namepin's own child settings are never read.
                foreach (UserAccessControlModel itemTemp in userAccessControlModels)
                {
                    if (itemTemp.PinID == userAccessControlModel.PinID)
                    {
                        userAccessControlModel.Print = itemTemp.Print;
                        userAccessControlModel.ColorPrint = itemTemp.ColorPrint;
                        userAccessControlModel.PrintInMono = itemTemp.PrintInMono;
                        userAccessControlModel.Copy = itemTemp.Copy;
                        userAccessControlModel.ColorCopy = itemTemp.ColorCopy;
                        userAccessControlModel.USBMemoryToPrint = itemTemp.USBMemoryToPrint;
                        userAccessControlModel.USBMemoryToColorPrint = itemTemp.USBMemoryToColorPrint;
                        userAccessControlModel.ScanToEmail = itemTemp.ScanToEmail;
                        userAccessControlModel.ScanToNetworkPC = itemTemp.ScanToNetworkPC;
                        userAccessControlModel.ScanToUSBMemory = itemTemp.ScanToUSBMemory;
                        userAccessControlModel.FaxSend = itemTemp.FaxSend;
                        userAccessControlModel.ScanToInternetFax = itemTemp.ScanToInternetFax;
                        userAccessControlModel.ScanToFaxServer = itemTemp.ScanToFaxServer;
                    }
                }
                return userAccessControlModel;
            }

            // Fetched once here and shared by the user lookup and the group lookup below.
            IUserComponent userComponent = UserFactory.GetInstance().GetComponent();
            // Only unprefixed ids reach int.Parse. A non-numeric id without a prefix throws
            // FormatException.
            if (!userAccessControlModel.UserID.StartsWith("g.") && !userAccessControlModel.UserID.StartsWith("l.") && !userAccessControlModel.UserID.StartsWith("p."))
            {
                // Id 0 is the catch-all entry for login names not listed elsewhere, not a user
                // lookup.
                if (int.Parse(userAccessControlModel.UserID) == 0)
                {
                    userAccessControlModel.UserName = "OtherLoginNames";
                    // The catch-all row gets fixed values in its columns, so it needs no directory
                    // lookup.
                    userAccessControlModel.PinID = "0";
                    userAccessControlModel.UserKind = "";
                    userAccessControlModel.ParentGroup = "";
                }
                else
                {
                    // The id is parsed a second time for the lookup. If the component has no such
                    // user, UserName, PinID, UserKind and ParentGroup are left unset.
                    IUser user = userComponent.GetUser(int.Parse(userAccessControlModel.UserID));
                    if (user != null)
                    {
                        userAccessControlModel.UserName = user.GetUserName();
                        userAccessControlModel.PinID = user.GetUserSetting("Pin");
                        userAccessControlModel.UserKind = user.GetUserKind().ToString();
                        // Example: a user in groups Sales and Print gives ParentGroup
                        // "Sales,Print". A user in no group gives an empty string.
                        List<string> groupNames = user.GetUserGroup().Select(u => u.GetGroupName()).ToList();
                        userAccessControlModel.ParentGroup = string.Join(",", groupNames);
                    }
                }
            }
            // Only usergroup entries carry this prefix at this point, so this branch resolves
            // group names alone.
            if (userAccessControlModel.UserID.StartsWith("g."))
            {
                // Replace removes every "g." occurrence, not just the prefix. This is harmless
                // only while group ids are numeric.
                IUserGroup group = userComponent.GetGroup(int.Parse(userAccessControlModel.UserID.Replace("g.", "")));
                if (group != null)
                {
                    userAccessControlModel.UserName = group.GetGroupName();
                    // For groups, UserKind comes from the group type reported by the component
                    // rather than from a fixed text.
                    userAccessControlModel.UserKind = group.GetGroupType().ToString();
                    List<string> parentGroupNames = group.GetParents().Select(u => u.GetGroupName()).ToList();
                    userAccessControlModel.ParentGroup = string.Join(",", parentGroupNames);
                }
            }

            // Each child's item attribute names a model property, matched case-insensitively.
            // Settings are applied in document order, so a repeated item keeps its last value.
            foreach (XmlElement item in xmlElement.ChildNodes)
            {
                // The child's element name is not checked, only its item attribute. Example:
                // <right item="colorprint">Allow</right> sets ColorPrint to "Allow", because the
                // property lookup ignores case.
                if (item.Attributes["item"] != null && !string.IsNullOrEmpty(item.Attributes["item"].Value))
                {
                    string propertyName = item.Attributes["item"].Value;
                    string value = item.InnerText;
                    SetPropertyValue(userAccessControlModel, propertyName, value);
                }
            }
            return userAccessControlModel;
        }

        /// <summary>
        /// Builds an application entry named by its id attribute, or an empty name when it is
        /// missing. Each child with an item attribute is copied onto the property of the same name
        /// through SetPropertyValue, and every child must be an element for the cast in the loop.
        /// </summary>
        public static AppAccessControlModel ParseToAppAccessControlModel(XmlElement xmlElement)
        {
            AppAccessControlModel appAccessControlModel = new AppAccessControlModel();
            appAccessControlModel.AppName = xmlElement.Attributes["id"] == null ? string.Empty : xmlElement.Attributes["id"].Value;
            foreach (XmlElement item in xmlElement.ChildNodes)
            {
                if (item.Attributes["item"] != null && !string.IsNullOrEmpty(item.Attributes["item"].Value))
                {
                    string propertyName = item.Attributes["item"].Value;
                    string value = item.InnerText;
                    SetPropertyValue(appAccessControlModel, propertyName, value);
                }
            }
            return appAccessControlModel;
        }

        /// <summary>
        /// Builds a document entry the same way as the application parser. DocName comes from the
        /// id attribute, and item-tagged children set same-named string properties in document
        /// order.
        /// </summary>
        public static DocAccessControlModel ParseToDocAccessControlModel(XmlElement xmlElement)
        {
            DocAccessControlModel docAccessControlModel = new DocAccessControlModel();
            docAccessControlModel.DocName = xmlElement.Attributes["id"] == null ? string.Empty : xmlElement.Attributes["id"].Value;
            foreach (XmlElement item in xmlElement.ChildNodes)
            {
                if (item.Attributes["item"] != null && !string.IsNullOrEmpty(item.Attributes["item"].Value))
                {
                    string propertyName = item.Attributes["item"].Value;
                    string value = item.InnerText;
                    SetPropertyValue(docAccessControlModel, propertyName, value);
                }
            }
            return docAccessControlModel;
        }

        /// <summary>
        /// Builds a host entry the same way. HostName comes from the id attribute, and each
        /// item-tagged child sets a same-named string property, with a later child winning over an
        /// earlier one.
        /// </summary>
        public static HostAccessControlModel ParseToHostAccessControlModel(XmlElement xmlElement)
        {
            HostAccessControlModel hostAccessControlModel = new HostAccessControlModel();
            hostAccessControlModel.HostName = xmlElement.Attributes["id"] == null ? string.Empty : xmlElement.Attributes["id"].Value;
            foreach (XmlElement item in xmlElement.ChildNodes)
            {
                if (item.Attributes["item"] != null && !string.IsNullOrEmpty(item.Attributes["item"].Value))
                {
                    string propertyName = item.Attributes["item"].Value;
                    string value = item.InnerText;
                    SetPropertyValue(hostAccessControlModel, propertyName, value);
                }
            }
            return hostAccessControlModel;
        }

        /// <summary>
        /// Untyped children go into Properties under an upper-cased name. Paper size, type and tray
        /// entries go under lower-cased names. Duplicate names overwrite earlier ones. Children
        /// with any other type value are dropped.
        /// </summary>
        public static FormulaModel ParseToFormulaModel(this XmlElement xmlElement)
        {
            FormulaModel formulaModel = new FormulaModel
            {
                Properties = new Dictionary<string, string>(),
                PaperSize = new Dictionary<string, string>(),
                PaperType = new Dictionary<string, string>(),
                PaperTray = new Dictionary<string, string>(),
                CostName = xmlElement.GetAttribute("id")
            };

            // GetAttribute returns an empty string for a missing attribute, so a child without
            // type lands in Properties. The type values are compared case-sensitively. Example:
            // <Mono>0.1</Mono> goes to Properties["MONO"], and <A4 type="PaperSize">2</A4> goes to
            // PaperSize["a4"].
            foreach (XmlElement item in xmlElement.ChildNodes)
            {
                if (string.IsNullOrEmpty(item.GetAttribute("type")))
                {
                    formulaModel.Properties[item.Name.ToUpperInvariant()] = item.InnerText;
                }
                else if (item.GetAttribute("type") == "PaperSize")
                {
                    formulaModel.PaperSize[item.Name.ToLowerInvariant()] = item.InnerText;
                }
                else if (item.GetAttribute("type") == "PaperType")
                {
                    formulaModel.PaperType[item.Name.ToLowerInvariant()] = item.InnerText;
                }
                else if (item.GetAttribute("type") == "PaperTray")
                {
                    formulaModel.PaperTray[item.Name.ToLowerInvariant()] = item.InnerText;
                }
            }

            return formulaModel;
        }

        /// <summary>
        /// Unknown property names are silently ignored. The value is assigned as-is, so the target
        /// property must be string-typed or SetValue throws ArgumentException.
        /// </summary>
        private static void SetPropertyValue(object obj, string propertyName, object value)
        {
            // Only public instance properties are searched. With IgnoreCase, two properties whose
            // names differ only by case would make GetProperty throw AmbiguousMatchException.
            PropertyInfo prop = obj.GetType().GetProperty(propertyName,
                BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (prop != null)
            {
                prop.SetValue(obj, value, null);
            }
        }
        #endregion XmlElement

        #region Parse Result
        /// <summary>
        /// Only the "printer" type is handled. Any other type, null user results, or an unknown
        /// printer gives an empty table.
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> ParseToDataTable(this PrinterAccessControlResult printerAccessControlResult, string type)
        {
           // At most one row is returned, under the key built by ParsePrinterResult.
           Dictionary<string, Dictionary<string, string>> resultTable = new Dictionary<string, Dictionary<string, string>>();
            // ParsePrinterResult enumerates AccessControlResults as well, so that list must also
            // be non-null when this branch runs.
            if ((printerAccessControlResult.UserAccessControlResults != null) && (type == "printer"))
            {
                    string printerId = printerAccessControlResult.PrinterID;
                    string printerIP;
                    Dictionary<string, string> pRresult;
                    // PrinterID must parse as an int, because ParsePrinterResult passes it to
                    // int.Parse.
                    ParsePrinterResult(printerId, printerAccessControlResult, out printerIP, out pRresult);
                    // A printer that the printer component does not know comes back with a null
                    // key and is left out of the table.
                    if (!string.IsNullOrEmpty(printerIP))
                    {
                        resultTable.Add(printerIP, pRresult);
                    }
             }
            return resultTable;
        }

        /// <summary>
        /// Builds one printer's summary. The key is the IP joined with the discovery name, or with
        /// the serial number for agent printers. The values map categories such as Connection,
        /// User, Group, Role, Rules and the Add* capacity keys to SUCEEDED, FAILED, a JA_ code, or
        /// a JobaccountMode code. Items fold through SetResult in list order, then all per-user
        /// sub-results follow. Both outputs are null for an unknown printer.
        /// </summary>
        private static void ParsePrinterResult(string printerId, PrinterAccessControlResult printerAccessControlResult, out string key, out Dictionary<string, string> pResult)
        {
            IPrinterComponent printerComponent = PrinterFactory.GetInstance().GetComponent();
            IPrinter printer = printerComponent.GetPrinter(int.Parse(printerId));
            if (printer == null)
            {
                key = null;
                pResult = null;
                return;
            }
            // Example: IP value X and discovery name Y give the key "X_Y". An agent printer with
            // serial S gives "X_S".
            if (!printer.GetAgentFlag())
            {
                key = printer.GetBasicProperty("IP") + "_" + printer.GetProperty("Discovery.Name");
            }
            else
            {
                key = printer.GetBasicProperty("IP") + "_" + printer.GetBasicProperty("SerialNumber");
            }

            // The ItemType checks below use culture-aware, case-insensitive comparison. A
            // "devicepassword" produced by the result parser therefore matches "DevicePassword".
            pResult = new Dictionary<string, string>();
            foreach (AccessControlResult item in printerAccessControlResult.AccessControlResults)
            {
                // Connection-type items feed the Connection key in isFailed mode. That lets JA_
                // codes reach the summary instead of being flattened to FAILED.
                if (item.ItemType.Equals("DevicePassword", StringComparison.CurrentCultureIgnoreCase) ||
                    item.ItemType.Equals("accesscontrolmode", StringComparison.CurrentCultureIgnoreCase) ||
                    item.ItemType.Equals("panelaccesscontrol", StringComparison.CurrentCultureIgnoreCase) ||
                    item.ItemType.Equals("printpolicy", StringComparison.CurrentCultureIgnoreCase) ||
                    item.ItemType.Equals("printcontrol", StringComparison.CurrentCultureIgnoreCase) ||
                    item.ItemType.Equals("transmitcardtable", StringComparison.CurrentCultureIgnoreCase) ||
                    item.ItemType.Equals("cardsecondauthable", StringComparison.CurrentCultureIgnoreCase) ||
                    item.ItemType.Equals("jobaccountmode", StringComparison.CurrentCultureIgnoreCase) ||
                    item.ItemType.Equals("logfullmode", StringComparison.CurrentCultureIgnoreCase))
                {
                    SetResult(ref pResult, "Connection", item.Result, true);
                    // SetResult in isFailed mode lets a later SUCEEDED overwrite an earlier
                    // failure. A failed jobaccountmode is forced back to FAILED here so the
                    // Connection entry does not report success after it.
                    if (item.ItemType == "jobaccountmode" && (item.Result == "FAILED" && (pResult.ContainsKey("Connection") && pResult["Connection"] == "SUCEEDED")))
                    {
                        pResult["Connection"] = "FAILED";
                    }
                }
                // These are independent ifs, not else-ifs. A jobaccountmode item therefore feeds
                // Connection above and can also add a JobaccountMode entry below.
                if (item.ItemType.Equals("application", StringComparison.CurrentCultureIgnoreCase))
                {
                    SetResult(ref pResult, "Application", item.Result);
                }
                if (item.ItemType.Equals("document", StringComparison.CurrentCultureIgnoreCase))
                {
                    SetResult(ref pResult, "Document", item.Result);
                }
                if (item.ItemType.Equals("host", StringComparison.CurrentCultureIgnoreCase))
                {
                    SetResult(ref pResult, "Host", item.Result);
                }
                // namepin, namepassword, user and localuser items all share the User key, so a
                // single non-success among them marks User FAILED.
                if (item.ItemType.Equals("namepin", StringComparison.CurrentCultureIgnoreCase))
                {
                    SetResult(ref pResult, "User", item.Result);
                }
                if (item.ItemType.Equals("namepassword", StringComparison.CurrentCultureIgnoreCase))
                {
                    SetResult(ref pResult, "User", item.Result);
                }
                if (item.ItemType.Equals("user", StringComparison.CurrentCultureIgnoreCase))
                {
                    SetResult(ref pResult, "User", item.Result);
                }
                if (item.ItemType.Equals("localuser", StringComparison.CurrentCultureIgnoreCase))
                {
                    SetResult(ref pResult, "User", item.Result);
                }
                // Directory and local groups share the Group key, folded under the same
                // first-wins, failure-sticks rule.
                if (item.ItemType.Equals("usergroup", StringComparison.CurrentCultureIgnoreCase))
                {
                    SetResult(ref pResult, "Group", item.Result);
                }
                if (item.ItemType.Equals("localgroup", StringComparison.CurrentCultureIgnoreCase))
                {
                    SetResult(ref pResult, "Group", item.Result);
                }
                if (item.ItemType.Equals("role", StringComparison.CurrentCultureIgnoreCase))
                {
                    SetResult(ref pResult, "Role", item.Result);
                }
                // LDAP auth setup results are reported under Rules, not under a key of their own
                // name.
                if (item.ItemType.Equals("ldapauthsetup", StringComparison.CurrentCultureIgnoreCase))
                {
                    SetResult(ref pResult, "Rules", item.Result);
                }
                // The Add* keys receive items renamed by ParseToAccessControlResult. Their value
                // still goes through SetResult, so anything other than SUCEEDED is stored as
                // FAILED.
                if (item.ItemType.Equals("addUser", StringComparison.CurrentCultureIgnoreCase))
                {
                    SetResult(ref pResult, "AddUser", item.Result);
                }
                if (item.ItemType.Equals("addUserToRole", StringComparison.CurrentCultureIgnoreCase))
                {
                    SetResult(ref pResult, "AddUserToRole", item.Result);
                }
                if (item.ItemType.Equals("addGroup", StringComparison.CurrentCultureIgnoreCase))
                {
                    SetResult(ref pResult, "AddGroup", item.Result);
                }
                if (item.ItemType.Equals("addUserToGroup", StringComparison.CurrentCultureIgnoreCase))
                {
                    SetResult(ref pResult, "AddUserToGroup", item.Result);
                }
                if (item.ItemType.Equals("addRole", StringComparison.CurrentCultureIgnoreCase))
                {
                    SetResult(ref pResult, "AddRole", item.Result);
                }
                if (item.ItemType.Equals("addLdap", StringComparison.CurrentCultureIgnoreCase))
                {
                    SetResult(ref pResult, "AddLdap", item.Result);
                }
                // Dictionary.Add throws if JobaccountMode is already present, so this relies on
                // one jobaccountmode item per printer result.
                if (item.ItemType.Equals("jobaccountmode", StringComparison.CurrentCultureIgnoreCase) && item.Result == "DISABLE_GAIASYSTEMROLE")
                {
                    pResult.Add("JobaccountMode", "DISABLE_GAIASYSTEMROLE");
                }
                else if (item.ItemType.Equals("jobaccountmode", StringComparison.CurrentCultureIgnoreCase) && item.Result == "DISABLE_LOGGINGABLE")
                {
                    pResult.Add("JobaccountMode", "DISABLE_LOGGINGABLE");
                }
                // An AgentPrinter result always counts as a successful connection, whatever its
                // text says. Any other "result" item passes its own text through.
                if (item.ItemType.Equals("result", StringComparison.CurrentCultureIgnoreCase)
                    && item.Process.Equals("AgentPrinter", StringComparison.CurrentCultureIgnoreCase))
                {
                    SetResult(ref pResult, "Connection", "SUCEEDED");
                }
                else
                    if (item.ItemType.Equals("result", StringComparison.CurrentCultureIgnoreCase))
                    {
                        SetResult(ref pResult, "Connection", item.Result);
                    }
            }
            // Every per-user sub-result is folded into the single User key. One failed sub-item
            // makes User FAILED for the whole printer.
            foreach (UserAccessControlResult item in printerAccessControlResult.UserAccessControlResults)
            {
                // A null SubItemResult is skipped, so a user entry without sub-results adds
                // nothing to the User key.
                if (item.SubItemResult != null)
                {
                    foreach (AccessControlResult subItem in item.SubItemResult)
                    {
                         SetResult(ref pResult, "User", subItem.Result);
                    }
                }
            }
            // An empty summary means the device returned nothing usable. It is reported as a
            // failed connection, so the printer still shows up in the table.
            if (pResult.Count == 0)
            {
                SetResult(ref pResult, "Connection", "FAILED");
            }
        }

        /// <summary>
        /// Folds one device result into the summary under key. The first result seen for a key sets
        /// SUCEEDED or FAILED; any later non-success result becomes FAILED. With isFailed false,
        /// any non-success result overrides an earlier value with FAILED, so a later SUCEEDED never
        /// clears a failure. With isFailed true (used for connection-type items), SUCEEDED and the listed
        /// JA_ codes overwrite whatever is stored, so the last such result wins.
        /// </summary>
        private static void SetResult(ref Dictionary<string, string> pResult, string key, string result, bool isFailed = false)
        {
            if (!pResult.ContainsKey(key))
            {
                if (result.Equals("SUCEEDED", StringComparison.CurrentCultureIgnoreCase))
                {
                    pResult[key] = result;
                }
                else
                {
                    pResult[key] = "FAILED";
                }
            }
            // Both steps run on the same call, so a first JA_ code is stored as FAILED and then
            // immediately replaced by the code itself. Example in isFailed mode: FAILED then
            // SUCEEDED ends as SUCEEDED, and JA_CONNECTERR then FAILED ends as JA_CONNECTERR,
            // because FAILED is not in the overwrite list.
            if (isFailed)
            {
                if (result.Equals("SUCEEDED", StringComparison.CurrentCultureIgnoreCase))
                {
                    pResult[key] = result;
                }
                if (result.Equals("JA_INCORRECTPWD", StringComparison.CurrentCultureIgnoreCase))
                {
                    pResult[key] = result;
                }
                if (result.Equals("JA_LOGINFAILED", StringComparison.CurrentCultureIgnoreCase))
                {
                    pResult[key] = result;
                }
                if (result.Equals("JA_LIMITREACHED", StringComparison.CurrentCultureIgnoreCase))
                {
                    pResult[key] = result;
                }
                if (result.Equals("JA_SERVERAUTH", StringComparison.CurrentCultureIgnoreCase))
                {
                    pResult[key] = result;
                }
                if (result.Equals("JA_CUSTOMROLE", StringComparison.CurrentCultureIgnoreCase))
                {
                    pResult[key] = result;
                }
                if (result.Equals("JA_WSCONNECTERR", StringComparison.CurrentCultureIgnoreCase))
                {
                    pResult[key] = result;
                }
                if (result.Equals("JA_CONNECTERR", StringComparison.CurrentCultureIgnoreCase))
                {
                    pResult[key] = result;
                }

            }
            else
            {
                // Example without isFailed: SUCEEDED, FAILED, SUCEEDED for User ends as FAILED.
                // The comparison ignores case, and a stored success keeps the casing the caller
                // passed.
                if (!result.Equals("SUCEEDED", StringComparison.CurrentCultureIgnoreCase))
                {
                    pResult[key] = "FAILED";
                }
            }
        }

        /// <summary>
        /// Merges per-printer tables. When two printers produce the same IP-based key, the first
        /// one in the list is kept and later ones are dropped. The printergroup argument is not
        /// read.
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> ParseToDataTable(this List<PrinterAccessControlResult> list, string printergroup)
        {
            Dictionary<string, Dictionary<string, string>> resultTable = new Dictionary<string, Dictionary<string, string>>();
            foreach (PrinterAccessControlResult printerAccessControlResult in list)
            {
                // Each printer is summarized on its own. A printer unknown to the printer
                // component contributes no row.
                Dictionary<string, Dictionary<string, string>> printerResultAccessControlTable = Tools.ParseToDataTable(printerAccessControlResult, "printer");
                foreach (string key in printerResultAccessControlTable.Keys)
                {
                    if (!resultTable.ContainsKey(key))
                    {
                        resultTable.Add(key, printerResultAccessControlTable[key]);
                    }
                }
            }

            return resultTable;
        }

        #endregion End Parse Result

        #region support Open API Standard
        /// <summary>
        /// Open API variant. The prohibited-permission file is read on every call, even when the
        /// element is null.
        /// </summary>
        public static PrinterAccessControlModel ParseToPrinterAccessControlModelOpenAPIStandard(string objType, XmlElement xmlElment)
        {
            List<string> disablePermissionList = GetPermissionListAddProhibit();

            PrinterAccessControlModel printerAccessControlModel = new PrinterAccessControlModel();
            if (xmlElment == null)
            {
                return printerAccessControlModel;
            }
            // Same defaults as the first parser: a missing id becomes "0", and every collection is
            // created before the child loop.
            printerAccessControlModel.ObjectID = xmlElment.Attributes["id"] == null ? "0" : xmlElment.Attributes["id"].Value;
            printerAccessControlModel.ObjectType = objType;
            printerAccessControlModel.UserAccessControlModels = new List<UserAccessControlModel>();
            printerAccessControlModel.AppAccessControlModels = new List<AppAccessControlModel>();
            printerAccessControlModel.DocAccessControlModels = new List<DocAccessControlModel>();
            printerAccessControlModel.HostAccessControlModels = new List<HostAccessControlModel>();
            printerAccessControlModel.RoleAccessControlModels = new List<RoleAccessControlModel>();
            printerAccessControlModel.SupportedpermissionList = new Dictionary<string, string>();
            printerAccessControlModel.LdapauthsetupModel = new LdapauthsetupModel();
            printerAccessControlModel.GuestPermissionModel = new List<GuestPermissionModel>();
            printerAccessControlModel.NamePins = new Dictionary<string, string>();
            XmlNode isPasswordExtendFromGroup = xmlElment.SelectSingleNode("useGroupPasswordFlag");
            if (isPasswordExtendFromGroup == null)
            {
                printerAccessControlModel.IsPasswordExtendFromGroup = true;
            }
            foreach (XmlElement item in xmlElment.ChildNodes)
            {
                // Unlike the first parser, login, pin and namepin children are not read here,
                // while localuser and localgroup are. An entry whose directory lookup fails comes
                // back null and is skipped.
                if (item.Name.ToLowerInvariant() == "user" || item.Name.ToLowerInvariant() == "usergroup" || item.Name.ToLowerInvariant() == "localuser" || item.Name.ToLowerInvariant() == "localgroup")
                {
                    UserAccessControlModel userAccessControlModel = ParseToUserAccessControlModelOpenAPIStandard(item);
                    if (userAccessControlModel != null)
                    {
                        printerAccessControlModel.UserAccessControlModels.Add(userAccessControlModel);
                    }
                }
                else if (item.Name.ToLowerInvariant() == "role")
                {
                    // Reserved roles are matched by exact id including the leading dot. The print
                    // roles collapse into a single mode code, guest rights are stored separately,
                    // and every other role becomes a normal role entry. A role without an id
                    // throws.
                    if (item.Attributes["id"].Value == ".NetPrintRole")
                    {
                        // EmailPrint and GoogleCloudPrint hold the "0", "1" or "2" code from
                        // GetReserveRoleValue, not the role's permissions.
                        string emailPrint = Tools.GetReserveRoleValue(item);
                        printerAccessControlModel.EmailPrint = emailPrint;
                    }
                    else if (item.Attributes["id"].Value == ".CloudPrintRole")
                    {
                        string googleCloudPrint = Tools.GetReserveRoleValue(item);
                        printerAccessControlModel.GoogleCloudPrint = googleCloudPrint;
                    }
                    else if (item.Attributes["id"].Value == ".GuestRole")
                    {
                        // GetGuestPermissionModel returns a list in every case, so this replaces
                        // the empty list created above.
                        List<GuestPermissionModel> guestPermissionModel = Tools.GetGuestPermissionModel(item, disablePermissionList);
                        if (guestPermissionModel != null)
                        {
                            printerAccessControlModel.GuestPermissionModel = guestPermissionModel;
                        }
                    }
                    else
                    {
                        // ParseToRoleAccessControlModelOpenAPIStandard can return null, so null
                        // entries may be added to the list.
                        RoleAccessControlModel roleAccessControlModel = ParseToRoleAccessControlModelOpenAPIStandard(item, disablePermissionList);
                        if (printerAccessControlModel.RoleAccessControlModels != null)
                        {
                            printerAccessControlModel.RoleAccessControlModels.Add(roleAccessControlModel);
                        }
                    }
                }
                else if (item.Name.ToLowerInvariant() == "guestenable")
                {
                    printerAccessControlModel.Guestenable = item.InnerText;
                }
                else if (item.Name.ToLowerInvariant() == "supportedpermission")
                {
                    // Dictionary.Add throws on a repeated permission id. An empty description
                    // falls back to the id as its label.
                    if (string.IsNullOrEmpty(item.Attributes["description"].Value))
                    {
                        // The id and description attributes must both be present for the Value
                        // reads. Example: <supportedpermission id=".PCPrint" description=""/> maps
                        // ".PCPrint" to ".PCPrint".
                        printerAccessControlModel.SupportedpermissionList.Add(item.Attributes["id"].Value, item.Attributes["id"].Value);
                    }
                    else
                    {
                        printerAccessControlModel.SupportedpermissionList.Add(item.Attributes["id"].Value, item.Attributes["description"].Value);
                    }

                }
                else if (item.Name.ToLowerInvariant() == "application")
                {
                    AppAccessControlModel appAccessControlModel = ParseToAppAccessControlModel(item);
                    printerAccessControlModel.AppAccessControlModels.Add(appAccessControlModel);
                }
                else if (item.Name.ToLowerInvariant() == "document")
                {
                    DocAccessControlModel docAccessControlModel = ParseToDocAccessControlModel(item);
                    printerAccessControlModel.DocAccessControlModels.Add(docAccessControlModel);
                }
                else if (item.Name.ToLowerInvariant() == "host")
                {
                    HostAccessControlModel hostAccessControlModel = ParseToHostAccessControlModel(item);
                    printerAccessControlModel.HostAccessControlModels.Add(hostAccessControlModel);
                }
                else if (item.Name.ToLowerInvariant() == "printcontrol")
                {
                    printerAccessControlModel.PrintControl = item.InnerText ?? string.Empty;
                }
                else if (item.Name.ToLowerInvariant() == "printpolicy")
                {
                    printerAccessControlModel.PrintPolicy = item.InnerText ?? string.Empty;
                }
                else if (item.Name.ToLowerInvariant() == "panelaccesscontrol")
                {
                    printerAccessControlModel.PanelAccessControl = item.InnerText ?? string.Empty;
                }
                else if (item.Name.ToLowerInvariant() == "panelauthmethod")
                {
                    printerAccessControlModel.PanelAuthMethod = item.InnerText ?? string.Empty;
                }
                else if (item.Name.ToLowerInvariant() == "accesscontrolmode")
                {
                    printerAccessControlModel.AccessControlMode = item.InnerText ?? string.Empty;
                }
                else if (item.Name.ToLowerInvariant() == "jobaccountmode")
                {
                    printerAccessControlModel.JobaccountMode = item.InnerText ?? string.Empty;
                }
                else if (item.Name.ToLowerInvariant() == "transmitcardtable")
                {
                    printerAccessControlModel.Transmitcardtable = item.InnerText ?? string.Empty;
                }
                else if (item.Name.ToLowerInvariant() == "cardsecondauthable")
                {
                    printerAccessControlModel.Cardsecondauthable = item.InnerText ?? string.Empty;
                }
                else if (item.Name.ToLowerInvariant() == "devicepassword")
                {
                    printerAccessControlModel.DevicePassword = item.InnerText ?? string.Empty;
                }
                else if (item.Name.ToLowerInvariant() == "usegrouppasswordflag")
                {
                    printerAccessControlModel.IsPasswordExtendFromGroup = item.InnerText == "0" ? false : true;
                }
                else if (item.Name.ToLowerInvariant() == "serverid")
                {
                    printerAccessControlModel.ServerID = item.InnerText ?? string.Empty;
                }
                else if (item.Name.ToLowerInvariant() == "logfullmode")
                {
                    printerAccessControlModel.Logfullmode = item.InnerText ?? string.Empty;
                }
                else if (item.Name.ToLowerInvariant() == "ldapauthsetup")
                {
                    // ParseToLdapauthsetupModelOpenAPIStandard never returns null, so an
                    // ldapauthsetup child always replaces the default model. If several are
                    // present, the last one is kept.
                    LdapauthsetupModel ldapauthsetupModel = ParseToLdapauthsetupModelOpenAPIStandard(item);
                    if (ldapauthsetupModel != null)
                    {
                        printerAccessControlModel.LdapauthsetupModel = ldapauthsetupModel;
                    }
                }
            }
            // Users in this model carry their kind in UserKind, with no ID prefixes. Local entries
            // keep their name in UserName and an empty UserID.
            return printerAccessControlModel;
        }

        /// <summary>
        /// Returns null when looking up a directory group or user throws, for example on a
        /// non-numeric id. The caller then skips the entry. Local users and groups are keyed by
        /// name: UserName takes the id and UserID is cleared.
        /// </summary>
        public static UserAccessControlModel ParseToUserAccessControlModelOpenAPIStandard(XmlElement xmlElement)
        {
            IUserComponent userComponent = UserFactory.GetInstance().GetComponent();
            UserAccessControlModel userAccessControlModel = new UserAccessControlModel();
            // All three lists are created up front, so every returned entry has non-null lists
            // whatever its kind.
            userAccessControlModel.AssignedroleList = new List<string>();
            userAccessControlModel.LocalusermemberList = new List<string>();
            userAccessControlModel.UsermemberList = new List<string>();
            string nodeName = xmlElement.Name.ToLowerInvariant();
            // A missing id becomes "0". For a directory group or user, that id is passed to the
            // lookup like any other.
            userAccessControlModel.UserID = xmlElement.Attributes["id"] == null ? "0" : xmlElement.Attributes["id"].Value;

            if (nodeName.ToLowerInvariant() == "usergroup")
            {
                userAccessControlModel.PinID = "-";
                userAccessControlModel.UserKind = "usergroup";
                // Members and roles are collected before the lookup. If the lookup throws, they
                // are discarded together with the entry.
                foreach (XmlElement item in xmlElement.ChildNodes)
                {
                    if (item.Name.ToLowerInvariant() == "localusermember")
                    {
                        // Each localusermember and assignedrole child must carry an id attribute,
                        // or reading Value throws.
                        userAccessControlModel.LocalusermemberList.Add(item.Attributes["id"].Value);
                    }
                    if (item.Name.ToLowerInvariant() == "assignedrole")
                    {
                        userAccessControlModel.AssignedroleList.Add(item.Attributes["id"].Value);
                    }
                }
                try
                {
                    IUserGroup group = userComponent.GetGroup(int.Parse(userAccessControlModel.UserID));
                    if (group != null)
                    {
                        userAccessControlModel.UserName = group.GetGroupName();
                        List<string> parentGroupNames = group.GetParents().Select(u => u.GetGroupName()).ToList();
                        userAccessControlModel.ParentGroup = string.Join(",", parentGroupNames);
                        // The member list shows the group's directory users by name, not the
                        // localusermember entries.
                        List<IUser> users = group.GetUser();
                        foreach (IUser user in users)
                        {
                            userAccessControlModel.UsermemberList.Add(user.GetUserName());
                        }
                    }
                }
                catch
                {
                    return null;
                }
            }

            if (nodeName.ToLowerInvariant() == "localgroup")
            {
                userAccessControlModel.PinID = "-";
                userAccessControlModel.UserKind = "localgroup";
                // Example: <localgroup id="Team"> gives UserName "Team", an empty UserID, and
                // UserKind "localgroup".
                userAccessControlModel.UserName = userAccessControlModel.UserID;
                userAccessControlModel.UserID = string.Empty;
                foreach (XmlElement item in xmlElement.ChildNodes)
                {
                    if (item.Name.ToLowerInvariant() == "localusermember")
                    {
                        userAccessControlModel.LocalusermemberList.Add(item.Attributes["id"].Value);
                    }
                    // This lookup sits outside any try block, so a non-numeric usermember id
                    // propagates FormatException to the caller instead of producing null. Unknown
                    // user ids are skipped.
                    if (item.Name.ToLowerInvariant() == "usermember" && !string.IsNullOrEmpty(item.Attributes["id"].Value))
                    {
                        IUser user = userComponent.GetUser(int.Parse(item.Attributes["id"].Value));
                        if (user != null)
                        {
                            string userName = user.GetUserName();
                            userAccessControlModel.UsermemberList.Add(userName);
                        }
                    }
                    if (item.Name.ToLowerInvariant() == "assignedrole")
                    {
                        userAccessControlModel.AssignedroleList.Add(item.Attributes["id"].Value);
                    }
                }
            }

            if (nodeName.ToLowerInvariant() == "user")
            {
                // Example: <user id="7"> keeps UserID "7" and takes its name, PIN and group list
                // from the directory user.
                userAccessControlModel.UserKind = "user";
                foreach (XmlElement item in xmlElement.ChildNodes)
                {
                    if (item.Name.ToLowerInvariant() == "assignedrole")
                    {
                        userAccessControlModel.AssignedroleList.Add(item.Attributes["id"].Value);
                    }
                }

                try
                {
                    // An empty id attribute skips the lookup and returns the entry with only its
                    // kind and assigned roles.
                    if (!string.IsNullOrEmpty(userAccessControlModel.UserID))
                    {
                        IUser user = userComponent.GetUser(int.Parse(userAccessControlModel.UserID));
                        if (user != null)
                        {
                            userAccessControlModel.UserName = user.GetUserName();
                            userAccessControlModel.PinID = user.GetUserSetting("Pin");
                            List<string> groupNames = user.GetUserGroup().Select(u => u.GetGroupName()).ToList();
                            userAccessControlModel.ParentGroup = string.Join(",", groupNames);
                        } 
                    
                    }
                
                }
                catch
                {
                    return null;
                }
             }

            if (nodeName.ToLowerInvariant() == "localuser")
            {
                userAccessControlModel.UserKind = "localuser";
                // Local users are keyed by name. Example: <localuser id="scan01"> gives UserName
                // "scan01", an empty UserID, and a PinID taken from its assignedpin child.
                userAccessControlModel.UserName = userAccessControlModel.UserID;
                userAccessControlModel.UserID = string.Empty;
                foreach (XmlElement item in xmlElement.ChildNodes)
                {
                    // Only the last assignedpin child is kept.
                    if (item.Name.ToLowerInvariant() == "assignedpin")
                    {
                        userAccessControlModel.PinID = item.InnerText;
                    }
                    if (item.Name.ToLowerInvariant() == "assignedrole")
                    {
                        userAccessControlModel.AssignedroleList.Add(item.Attributes["id"].Value);
                    }
                }
            }

            return userAccessControlModel;

        }

        /// <summary>
        /// Reserved roles return null. Prohibited permissions are forced to Disable for every role
        /// except .AdminRole.
        /// </summary>
        public static RoleAccessControlModel ParseToRoleAccessControlModelOpenAPIStandard(XmlElement xmlElement, List<string> disablePermissionList)
        {
            RoleAccessControlModel roleAccessControlModel = new RoleAccessControlModel();
            roleAccessControlModel.PermissionModelList = new List<PermissionModel>();
            string roleId = xmlElement.Attributes["id"].Value;
            // This check is written without the leading dot on NetPrintRole, so ".NetPrintRole" is
            // not caught here.
            if (roleId == "NetPrintRole" || roleId == ".CloudPrintRole" || roleId == ".GuestRole")
            {
                return null;
            }
            roleAccessControlModel.RoleId = xmlElement.Attributes["id"].Value;
            // The children are read in two passes. The first pass picks the description, with the
            // last one winning. The second builds permissions in document order, so where the
            // description sits does not matter.
            foreach (XmlElement item in xmlElement.ChildNodes)
            {
                if (item.Name.ToLowerInvariant() == "description")
                {
                    roleAccessControlModel.Description = item.InnerText;
                }
            }
            foreach (XmlElement item in xmlElement.ChildNodes)
            {
                if (item.Name.ToLowerInvariant() == "permission")
                {
                    PermissionModel permissionModel = new PermissionModel();
                    permissionModel.PermissionName = item.Attributes["id"].Value;
                    // Example: if the prohibit file lists a permission, a custom role's entry for
                    // it becomes Disable, while .AdminRole keeps the XML text.
                    if (disablePermissionList.Contains(permissionModel.PermissionName) && roleAccessControlModel.RoleId!=".AdminRole")
                    {
                        permissionModel.PermissionValue = "Disable";
                    }
                    else
                    {
                        permissionModel.PermissionValue = item.InnerText;
                    }
                    
                    // Every permission child adds one entry, including duplicates, so a repeated
                    // id appears twice in PermissionModelList.
                    roleAccessControlModel.PermissionModelList.Add(permissionModel);
                }
            }
            return roleAccessControlModel;
        }

        //function:get Total Power
        public static Dictionary<string, string> GetPermissionCodeList()
        {
            // The catalogue is loaded from the install path on every call, with no caching. It
            // maps each Permission name attribute to its code attribute.
            string absPath = Ralmevex.Valronia.Biz.Common.Setting.SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath");
            string xmlPath = Path.Combine(absPath, "xml\\PrinterMeta\\Permission\\Permission.xml");
            XmlDocument xmlDocument = new XmlDocument();
            // A null XmlResolver stops the loader from resolving external DTDs or entities that
            // the file references.
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(xmlPath);
            XmlNodeList permissionList = xmlDocument.SelectNodes("/PrinterPermissions/PermissionList/Permission");
            Dictionary<string, string> permissionDictionary = new Dictionary<string, string>();
            if (permissionList != null)
            {
                foreach (XmlNode item in permissionList)
                {
                    // Every Permission node needs both name and code, and names must be unique, or
                    // the Value read or Dictionary.Add throws.
                    if (item.Attributes != null) permissionDictionary.Add(item.Attributes["name"].Value, item.Attributes["code"].Value);
                }
            }
            return permissionDictionary;
        }

        /// <summary>
        /// Names listed here are forced to Disable in roles and guest rights. Nodes without a name
        /// are skipped.
        /// </summary>
        public static List<string> GetPermissionListAddProhibit()
        {
            // Read the same way as the catalogue, from a sibling file. The Open API printer parser
            // reloads it on each call.
            string absPath = Ralmevex.Valronia.Biz.Common.Setting.SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath");
            string xmlPath = Path.Combine(absPath, "xml\\PrinterMeta\\Permission\\PermissionAddProhibit.xml");
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(xmlPath);
            XmlNodeList permissionList = xmlDocument.SelectNodes("/PrinterPermissions/PermissionList/Permission");
            List<string> permissionAddProhibitList = new List<string>();
            if (permissionList != null)
            {
                foreach (XmlNode item in permissionList)
                {
                    // Duplicate names are kept as repeated entries. That does not change the
                    // outcome, since callers only test membership with Contains.
                    if (item.Attributes["name"] != null) permissionAddProhibitList.Add(item.Attributes["name"].Value);
                }
            }
            return permissionAddProhibitList;
        }

        /// <summary>
        /// Fills the LDAP attribute mappings from same-named children, with the last one winning,
        /// and adds one RuleModel per rule child. The rule list is always created. Mapping fields
        /// with no matching child stay unset.
        /// </summary>
        public static LdapauthsetupModel ParseToLdapauthsetupModelOpenAPIStandard(XmlElement xmlElement)
        {
            LdapauthsetupModel ldapauthsetupModel = new LdapauthsetupModel();
            ldapauthsetupModel.RuleModelList = new List<RuleModel>();
            foreach (XmlElement item in xmlElement.ChildNodes)
            {
                if (item.Name.ToLowerInvariant() == "displayname")
                {
                    ldapauthsetupModel.Displayname = item.InnerText;
                }
                if (item.Name.ToLowerInvariant() == "mailaddress")
                {
                    ldapauthsetupModel.Mailaddress = item.InnerText;
                }
                if (item.Name.ToLowerInvariant() == "language")
                {
                    ldapauthsetupModel.Language = item.InnerText;
                }
                if (item.Name.ToLowerInvariant() == "group")
                {
                    ldapauthsetupModel.Group = item.InnerText;
                }
                if (item.Name.ToLowerInvariant() == "cardinfo")
                {
                    ldapauthsetupModel.Cardinfo = item.InnerText;
                }
                if (item.Name.ToLowerInvariant() == "assignedpin")
                {
                    ldapauthsetupModel.Assignedpin = item.InnerText;
                }

                if (item.Name.ToLowerInvariant() == "rule")
                {
                    RuleModel ruleModel = ParseToRuleModelOpenAPIStandard(item);
                    // ParseToRuleModelOpenAPIStandard never returns null, so every rule child adds
                    // an entry, even one with no recognized children.
                    if (ruleModel != null)
                    {
                        ldapauthsetupModel.RuleModelList.Add(ruleModel);
                    }

                }
            }
            return ldapauthsetupModel;
        }

        /// <summary>
        /// Only the last ldapkey, ldapvalue and assignedrole in a rule are kept. An assignedrole
        /// without an id throws.
        /// </summary>
        public static RuleModel ParseToRuleModelOpenAPIStandard(XmlElement xmlElement)
        {
            RuleModel ruleModel = new RuleModel();
            foreach (XmlElement item in xmlElement.ChildNodes)
            {
                if (item.Name.ToLowerInvariant() == "ldapkey")
                {
                    ruleModel.Ldapkey = item.InnerText;

                }
                if (item.Name.ToLowerInvariant() == "ldapvalue")
                {
                    ruleModel.Ldapvalue = item.InnerText;
                }
                if (item.Name.ToLowerInvariant() == "assignedrole")
                {
                    ruleModel.Assignedrole = item.Attributes["id"].Value;
                }
            }
            return ruleModel;
        }
        #endregion support Open API Standard

        #region support Reserve Role
        /// <summary>
        /// Folds three print permissions into one code. "0" means colour allowed, "1" means
        /// mono-only conversion, and "2" means printing denied. Missing permissions count as Deny.
        /// Any other combination, such as print allowed with colour and mono both denied, falls
        /// back to "0".
        /// </summary>
        public static string GetReserveRoleValue(XmlElement xmlElement)
        {
            // The Deny defaults make an absent permission behave as denied. Example: .PCPrint
            // Allow with .PCPrint.Color Allow gives "0". Allow, Deny and ToMonochrome Allow give
            // "1". .PCPrint Deny gives "2".
            string pCPrintValue = "Deny";
            string colorValue = "Deny";
            string monoValue = "Deny";
            foreach (XmlElement item in xmlElement.ChildNodes)
            {
                // Children without an id are ignored, and so are ids other than the three print
                // permissions.
                if (item.Attributes["id"] != null)
                {
                    if (item.Attributes["id"].Value == ".PCPrint")
                    {
                        pCPrintValue = item.InnerText;
                    }
                    if (item.Attributes["id"].Value == ".PCPrint.Color")
                    {
                        colorValue = item.InnerText;
                    }
                    if (item.Attributes["id"].Value == ".PCPrint.Color.ToMonochrome")
                    {
                        monoValue = item.InnerText;
                    }
                }
            }
            if (pCPrintValue == "Allow" && colorValue == "Allow")
            {
                return "0";
            }
            if (pCPrintValue == "Allow" && colorValue == "Deny" && monoValue == "Allow")
            {
                return "1";
            }
            // Values are compared case-sensitively, so any text other than Allow or Deny matches
            // neither. Example: .PCPrint "allow" fails every test and falls through to "0".
            if (pCPrintValue == "Deny")
            {
                return "2";
            }
            return "0";
        }

        /// <summary>
        /// Unlike roles, guest rights have no admin exemption: every prohibited permission becomes
        /// Disable.
        /// </summary>
        public static List<GuestPermissionModel> GetGuestPermissionModel(XmlElement xmlElement, List<string> disablePermissionList)
        {
            // Returns an empty list when the role has no permission children. Each permission
            // child must carry an id attribute.
            List<GuestPermissionModel> guestPermissionModel = new List<GuestPermissionModel>();
            foreach (XmlElement item in xmlElement.ChildNodes)
            {
                if (item.Name.ToLowerInvariant() == "permission")
                {
                    GuestPermissionModel permissionModel = new GuestPermissionModel();
                    permissionModel.PermissionName = item.Attributes["id"].Value;
                    // Example: if the prohibit file lists a permission, the guest entry for it is
                    // stored as Disable whatever the XML says. Unlisted permissions keep their
                    // inner text.
                    if (disablePermissionList.Contains(permissionModel.PermissionName))
                    {
                        permissionModel.PermissionValue = "Disable";
                    }
                    else
                    {
                        permissionModel.PermissionValue = item.InnerText;
                    }
                    guestPermissionModel.Add(permissionModel);
                }
            }
            return guestPermissionModel;
        }
        #endregion support Reserve Role
    }
}
