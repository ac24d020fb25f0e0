/*
 * Turns printer access-control models and cost-formula models into XML element trees built through
 * Tools.ParseToElement. A PrinterAccessControlModel can be written two ways. ToXmlElement writes
 * user entries keyed by ID prefixes and name-pin pairs. ToXmlElementOpenAPIStandard writes
 * role-based entries after WebGroupUserToMode has rewritten local group members through the user
 * component. Each top-level method creates its own XmlDocument and hands it down to the per-entry
 * helpers, so every node shares one owner document. Several OpenAPI helpers change the model they
 * are given, filling in resolved IDs or replacing permission values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Xml;
using System.ServiceModel;
using Ralmevex.Valronia.Biz.Common;
using System.Data;
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Biz.Models
{
    /// <summary>
    /// Holds no static fields. Each call builds its output from the model it is given and, on the
    /// OpenAPI path, from user component lookups.
    /// </summary>
    public static class ModelEx
    {
        /// <summary>
        /// Builds a 'printers' root holding one element named after the lower-cased ObjectType,
        /// with ObjectID as its id attribute. ObjectType must not be null, since ToLowerInvariant
        /// is called on it directly. The root element is returned without being appended to its
        /// XmlDocument, so the caller gets an element whose owner document is the local xmlDoc.
        /// </summary>
        public static XmlElement ToXmlElement(this PrinterAccessControlModel model)
        {
            // Every node below is created from this one document. XmlDocument rejects AppendChild
            // of a node owned by another document, which is why the helpers take it as a
            // parameter.
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement resultDoc = Tools.ParseToElement("printers", null, xmlDoc);
            XmlElement resultElement = Tools.ParseToElement(model.ObjectType.ToLowerInvariant(), null, new Dictionary<string, string>() { { "id", model.ObjectID } }, xmlDoc);
            resultDoc.AppendChild(resultElement);
            // A null DevicePassword is passed as an empty string, so this child is always
            // appended.
            resultElement.AppendChild(Tools.ParseToElement("devicepassword", model.DevicePassword ?? string.Empty, xmlDoc));
            resultElement.AppendChild(Tools.ParseToElement("useGroupPasswordFlag", model.IsPasswordExtendFromGroup ? "1" : "0", xmlDoc));
            // A null or empty mode falls back to a fixed default: jobaccountmode '6' here and
            // accesscontrolmode '0' two lines down. The defaulted values, not the raw model
            // fields, drive the two conditions below.
            string jobaccountMode = string.IsNullOrEmpty(model.JobaccountMode) ? "6" : model.JobaccountMode;
            resultElement.AppendChild(Tools.ParseToElement("jobaccountmode", jobaccountMode, xmlDoc));
            string accessControlMode = string.IsNullOrEmpty(model.AccessControlMode) ? "0" : model.AccessControlMode;
            resultElement.AppendChild(Tools.ParseToElement("accesscontrolmode", accessControlMode, xmlDoc));
            // logfullmode is appended only when job accounting is not mode '0', so the default '6'
            // always includes it. Example: JobaccountMode '0' gives no logfullmode child.
            if (jobaccountMode != "0")
            {
                resultElement.AppendChild(Tools.ParseToElement("logfullmode", string.IsNullOrEmpty(model.Logfullmode) ? "0" : model.Logfullmode, xmlDoc));
            }
            // The restrictions block and the print-control settings after it are emitted only in
            // access-control mode '0' or when ClearAccess is '1'. Example: AccessControlMode '2'
            // with ClearAccess null yields a printer element holding just the four or five
            // settings above.
            if (accessControlMode == "0" || model.ClearAccess == "1")
            {
                // Children are appended in a fixed order: guestenable, user entries, application,
                // document and host entries, then name-pin pairs.
                var restrictionsElement = Tools.ParseToElement("restrictions", null, new Dictionary<string, string>(), xmlDoc);
                string guestenableString = string.IsNullOrEmpty(model.Guestenable) ? "ON" : model.Guestenable;
                restrictionsElement.AppendChild(Tools.ParseToElement("guestenable", guestenableString, xmlDoc));

                // Each user entry yields one element, or two when a name-pin entry adds a
                // namepassword element. It yields null when a '|' ID has the wrong number of
                // parts, and null results are skipped.
                if (model.UserAccessControlModels != null)
                {
                    foreach (var setting in model.UserAccessControlModels)
                    {
                        List<XmlElement> userAcl = setting.ToXmlElement(xmlDoc);
                        if (userAcl != null)
                        {
                            foreach (XmlElement item in userAcl)
                            {
                                restrictionsElement.AppendChild(item);
                            }
                        }
                    }
                }
                // Application, document and host entries each add exactly one element per item,
                // appended in list order.
                if (model.AppAccessControlModels != null)
                {
                    foreach (var setting in model.AppAccessControlModels.Select(setting => setting.ToXmlElement(xmlDoc)))
                    {
                        restrictionsElement.AppendChild(setting);
                    }
                }
                if (model.DocAccessControlModels != null)
                {
                    foreach (var setting in model.DocAccessControlModels.Select(setting => setting.ToXmlElement(xmlDoc)))
                    {
                        restrictionsElement.AppendChild(setting);
                    }
                }
                if (model.HostAccessControlModels != null)
                {
                    foreach (var setting in model.HostAccessControlModels.Select(setting => setting.ToXmlElement(xmlDoc)))
                    {
                        restrictionsElement.AppendChild(setting);
                    }
                }
                // Each dictionary key becomes the namepin text and its value the id attribute.
                // Example: key '1234' with value 'u1' gives a namepin with text 1234 and id u1.
                // Output follows the dictionary's enumeration order.
                if (model.NamePins != null)
                {
                    foreach (var item in model.NamePins.Keys)
                    {
                        XmlElement namepinElement = Tools.ParseToElement("namepin", item, "id", model.NamePins[item], xmlDoc);
                        restrictionsElement.AppendChild(namepinElement);
                    }
                }
                // The restrictions element is attached once all its children are built, and before
                // the print-control settings, so it precedes them in the printer element.
                resultElement.AppendChild(restrictionsElement);
                // PrintControl is upper-cased when set and defaults to 'ON'. The other settings
                // here are copied as given, with '0' defaults.
                resultElement.AppendChild(Tools.ParseToElement("printcontrol", string.IsNullOrEmpty(model.PrintControl) ? "ON" : model.PrintControl.ToUpperInvariant(), xmlDoc));
                resultElement.AppendChild(Tools.ParseToElement("printpolicy", string.IsNullOrEmpty(model.PrintPolicy) ? "0" : model.PrintPolicy, xmlDoc));
                var panelaccesscontrolString = string.IsNullOrEmpty(model.PanelAccessControl) ? "0" : model.PanelAccessControl;
                resultElement.AppendChild(Tools.ParseToElement("panelaccesscontrol", panelaccesscontrolString, xmlDoc));
                // panelauthmethod is appended only when panel access control is exactly '1'. The
                // default '0' or any other value omits it.
                if (panelaccesscontrolString=="1")
                {
                    resultElement.AppendChild(Tools.ParseToElement("panelauthmethod", string.IsNullOrEmpty(model.PanelAuthMethod) ? "0" : model.PanelAuthMethod, xmlDoc));
                }
                // Transmitcardtable and Cardsecondauthable are always appended, passed as an empty
                // string when null.
                resultElement.AppendChild(Tools.ParseToElement("transmitcardtable", string.IsNullOrEmpty(model.Transmitcardtable) ? string.Empty : model.Transmitcardtable, xmlDoc));
                resultElement.AppendChild(Tools.ParseToElement("cardsecondauthable", string.IsNullOrEmpty(model.Cardsecondauthable) ? string.Empty : model.Cardsecondauthable, xmlDoc));
            }
            return resultDoc;
        }

        /// <summary>
        /// Decodes the UserID prefix into an element kind and returns the elements for one user
        /// entry. It returns null when a '|' ID has neither two nor three parts. UserID must not be
        /// null. The checks run in order, so a prefix wins over '|': 'g.a|b' becomes a usergroup
        /// with id 'a|b'.
        /// </summary>
        public static List<XmlElement> ToXmlElement(this UserAccessControlModel model, XmlDocument parent)
        {
            string userType, userId = null, pinId = null, namePassword = null;
            if (model.UserID.StartsWith("g."))
            {
                userType = "usergroup";
                // Replace removes every occurrence of the prefix, not just the leading one.
                // Example: 'g.x.g.y' becomes 'x.y'. The login and pin branches behave the same
                // way.
                userId = model.UserID.Replace("g.", "");
            }
            else if (model.UserID.StartsWith("l."))
            {
                userType = "login";
                userId = model.UserID.Replace("l.", "");
            }
            else if (model.UserID.StartsWith("p."))
            {
                userType = "pin";
                userId = model.UserID.Replace("p.", "");
            }
            else if (model.UserID.Contains("|"))
            {
                // A '|' ID is split into pin, user id and an optional name password. '1234|u1|pw'
                // gives pin 1234, id u1 and password pw. '1234|u1' gives no password. 'a|b|c|d'
                // returns null.
                userType = "namepin";
                var temp = model.UserID.Split('|');
                if (temp.Length == 3)
                {
                    pinId = temp[0];
                    userId = temp[1];
                    namePassword = temp[2];
                }
                else if (temp.Length == 2)
                {
                    pinId = temp[0];
                    userId = temp[1];
                }
                else
                {
                    return null;
                }
            }
            else
            {
                userType = "user";
                userId = model.UserID;
            }
            // Name-pin entries carry no acl children. The namepin element holds the pin as text
            // and the user id as its attribute. A namepassword sibling with the same id is added
            // only when a third field was present.
            if (userType=="namepin")
            {
                var namepin=Tools.ParseToElement(userType, pinId, new Dictionary<string, string> { { "id", userId } }, parent);
                if (namePassword==null)
                {
                    return new List<XmlElement> { namepin };
                }
                var password = Tools.ParseToElement("namepassword", namePassword, new Dictionary<string, string> { { "id", userId } }, parent);
                return new List<XmlElement> { namepin,  password};
            }
            // For the remaining kinds the element gets one acl child per function. Each child
            // holds the upper-cased setting as text and the upper-cased function name as the item
            // attribute. Every setting property must be non-null, since each is upper-cased
            // without a check.
            var element = Tools.ParseToElement(userType, null, "id", userId, parent);
            // Print is always emitted, even when its value is DISABLE. Every other function is
            // skipped when its upper-cased value is DISABLE or DISABLED. Example: ColorPrint
            // 'disabled' is omitted, while 'allow' gives acl text ALLOW with item COLORPRINT.
            element.AppendChild(Tools.ParseToElement("acl", model.Print.ToUpperInvariant(), "item", "Print".ToUpperInvariant(), parent));
            if (model.ColorPrint.ToUpperInvariant() != "DISABLE" && model.ColorPrint.ToUpperInvariant() != "DISABLED")
            {
                element.AppendChild(Tools.ParseToElement("acl", model.ColorPrint.ToUpperInvariant(), "item", "ColorPrint".ToUpperInvariant(), parent));

            }
            if (model.PrintInMono.ToUpperInvariant() != "DISABLE" && model.PrintInMono.ToUpperInvariant() != "DISABLED")
            {
                var mono = model.PrintInMono.ToUpperInvariant();
                element.AppendChild(Tools.ParseToElement("acl", mono, "item", "PrintInMono".ToUpperInvariant(), parent));
            }
            if (model.Copy.ToUpperInvariant() != "DISABLE" && model.Copy.ToUpperInvariant() != "DISABLED")
            {
                element.AppendChild(Tools.ParseToElement("acl", model.Copy.ToUpperInvariant(), "item", "Copy".ToUpperInvariant(), parent));
            }
            if (model.ColorCopy.ToUpperInvariant() != "DISABLE" && model.ColorCopy.ToUpperInvariant() != "DISABLED")
            {
                element.AppendChild(Tools.ParseToElement("acl", model.ColorCopy.ToUpperInvariant(), "item", "ColorCopy".ToUpperInvariant(), parent));

            }
            if (model.USBMemoryToPrint.ToUpperInvariant() != "DISABLE" && model.USBMemoryToPrint.ToUpperInvariant() != "DISABLED")
            {
                element.AppendChild(Tools.ParseToElement("acl", model.USBMemoryToPrint.ToUpperInvariant(), "item", "USBMemoryToPrint".ToUpperInvariant(), parent));
            }
            if (model.USBMemoryToColorPrint.ToUpperInvariant() != "DISABLE" && model.USBMemoryToColorPrint.ToUpperInvariant() != "DISABLED")
            {
                // The mixed-case literal is upper-cased, so the item attribute is
                // USBMEMORYTOCOLORPRINT like the other names.
                element.AppendChild(Tools.ParseToElement("acl", model.USBMemoryToColorPrint.ToUpperInvariant(), "item", "UsbMemoryToColorPrint".ToUpperInvariant(), parent));

            }
            if (model.ScanToEmail.ToUpperInvariant() != "DISABLE" && model.ScanToEmail.ToUpperInvariant() != "DISABLED")
            {
                element.AppendChild(Tools.ParseToElement("acl", model.ScanToEmail.ToUpperInvariant(), "item", "ScanToEmail".ToUpperInvariant(), parent));
            }
            if (model.ScanToNetworkPC.ToUpperInvariant() != "DISABLE" && model.ScanToNetworkPC.ToUpperInvariant() != "DISABLED")
            {
                element.AppendChild(Tools.ParseToElement("acl", model.ScanToNetworkPC.ToUpperInvariant(), "item", "ScanToNetworkPC".ToUpperInvariant(), parent));
            }
            if (model.ScanToUSBMemory.ToUpperInvariant() != "DISABLE" && model.ScanToUSBMemory.ToUpperInvariant() != "DISABLED")
            {
                element.AppendChild(Tools.ParseToElement("acl", model.ScanToUSBMemory.ToUpperInvariant(), "item", "ScanToUsbMemory".ToUpperInvariant(), parent));

            }
            if (model.FaxSend.ToUpperInvariant() != "DISABLE" && model.FaxSend.ToUpperInvariant() != "DISABLED")
            {
                element.AppendChild(Tools.ParseToElement("acl", model.FaxSend.ToUpperInvariant(), "item", "FaxSend".ToUpperInvariant(), parent));
            }
            if (model.ScanToInternetFax.ToUpperInvariant() != "DISABLE" && model.ScanToInternetFax.ToUpperInvariant() != "DISABLED")
            {
                element.AppendChild(Tools.ParseToElement("acl", model.ScanToInternetFax.ToUpperInvariant(), "item", "ScanToInternetFax".ToUpperInvariant(), parent));
            }
            if (model.ScanToFaxServer.ToUpperInvariant() != "DISABLE" && model.ScanToFaxServer.ToUpperInvariant() != "DISABLED")
            {
                element.AppendChild(Tools.ParseToElement("acl", model.ScanToFaxServer.ToUpperInvariant(), "item", "ScanToFaxServer".ToUpperInvariant(), parent));
            }
            return new List<XmlElement> { element };
        }

        /// <summary>
        /// This method and the next two share one shape for application, document and host entries.
        /// Each writes an element named for its kind, with the name as id, and exactly three acl
        /// children for print, color and mono printing. Unlike user entries, none of the three is
        /// left out when disabled, and each value must be non-null.
        /// </summary>
        public static XmlElement ToXmlElement(this AppAccessControlModel model, XmlDocument parent)
        {
            XmlElement element = Tools.ParseToElement("application", null, "id", model.AppName, parent);
            element.AppendChild(Tools.ParseToElement("acl", model.Print.ToUpperInvariant(), "item", "Print".ToUpperInvariant(), parent));
            element.AppendChild(Tools.ParseToElement("acl", model.ColorPrint.ToUpperInvariant(), "item", "ColorPrint".ToUpperInvariant(), parent));
            element.AppendChild(Tools.ParseToElement("acl", model.PrintInMono.ToUpperInvariant(), "item", "PrintInMono".ToUpperInvariant(), parent));
            return element;
        }

        public static XmlElement ToXmlElement(this DocAccessControlModel model, XmlDocument parent)
        {
            XmlElement element = Tools.ParseToElement("document", null, "id", model.DocName, parent);
            element.AppendChild(Tools.ParseToElement("acl", model.Print.ToUpperInvariant(), "item", "Print".ToUpperInvariant(), parent));
            element.AppendChild(Tools.ParseToElement("acl", model.ColorPrint.ToUpperInvariant(), "item", "ColorPrint".ToUpperInvariant(), parent));
            element.AppendChild(Tools.ParseToElement("acl", model.PrintInMono.ToUpperInvariant(), "item", "PrintInMono".ToUpperInvariant(), parent));
            
            return element;
        }

        public static XmlElement ToXmlElement(this HostAccessControlModel model, XmlDocument parent)
        {
            XmlElement element = Tools.ParseToElement("host", null, "id", model.HostName, parent);
            element.AppendChild(Tools.ParseToElement("acl", model.Print.ToUpperInvariant(), "item", "Print".ToUpperInvariant(), parent));
            element.AppendChild(Tools.ParseToElement("acl", model.ColorPrint.ToUpperInvariant(), "item", "ColorPrint".ToUpperInvariant(), parent));
            element.AppendChild(Tools.ParseToElement("acl", model.PrintInMono.ToUpperInvariant(), "item", "PrintInMono".ToUpperInvariant(), parent));
            return element;
        }
        /// <summary>
        /// Formats a cost value with the 'N' format and four decimals. A new NumberFormatInfo uses
        /// culture-independent separators, so '1234.5' becomes '1,234.5000'. Null, empty or exactly
        /// '0' short-circuit to '0', while '0.0' still parses and gives '0.0000'.
        /// </summary>
        private static string ValueTOFormat(string value)
        {
            System.Globalization.NumberFormatInfo percentNfi = new System.Globalization.NumberFormatInfo();
            percentNfi.PercentDecimalDigits = 2;

            percentNfi.NumberDecimalDigits = 4;
            if (string.IsNullOrEmpty(value) || value.Equals("0"))
            {
                return "0";
            }
            else
            {
                // The value is parsed with the invariant culture, so text that does not parse
                // under that culture throws FormatException.
                return double.Parse(value, System.Globalization.CultureInfo.InvariantCulture).ToString("N", percentNfi);
            }
        }
        /// <summary>
        /// Builds a 'formula' root holding one cost element whose id is CostName. Properties are
        /// written with their keys as element names and their values as given. Paper size, type and
        /// tray entries follow in that order: keys are upper-cased into element names, values are
        /// formatted by ValueTOFormat, and a type attribute names the group. Example: PaperSize
        /// {'a4': '0.5'} gives an A4 element with text 0.5000 and type PaperSize.
        /// </summary>
        public static XmlElement ParseToXmlElement(this FormulaModel model)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement resultDoc = Tools.ParseToElement("formula", null, xmlDoc);
            XmlElement element = Tools.ParseToElement("cost", null, "id", model.CostName, xmlDoc);
            if (model.Properties != null)
            {
                foreach (var item in model.Properties)
                {
                    element.AppendChild(Tools.ParseToElement(item.Key, item.Value, xmlDoc));
                }
            }
            if (model.PaperSize != null)
            {
                foreach (var item in model.PaperSize)
                {
                    element.AppendChild(Tools.ParseToElement(item.Key.ToUpperInvariant(), ValueTOFormat(item.Value), "type","PaperSize", xmlDoc));
                }
            }
            if (model.PaperType != null)
            {
                foreach (var item in model.PaperType)
                {
                    element.AppendChild(Tools.ParseToElement(item.Key.ToUpperInvariant(), ValueTOFormat(item.Value), "type", "PaperType", xmlDoc));
                }
            }
            if (model.PaperTray != null)
            {
                foreach (var item in model.PaperTray)
                {
                    element.AppendChild(Tools.ParseToElement(item.Key.ToUpperInvariant(), ValueTOFormat(item.Value), "type", "PaperTray", xmlDoc));
                }
            }
            // The cost element is attached to the root after all its children are added. The root
            // element is returned, not the XmlDocument.
            resultDoc.AppendChild(element);
            return resultDoc;
        }

        //OpenAPI
        public static XmlElement ToXmlElementOpenAPIStandard(this PrinterAccessControlModel model)
        {
            // This must run before the user entries are serialized, because it rewrites local
            // group member lists into user IDs and appends user entries for members not already
            // listed. A null UserAccessControlModels is left null.
            WebGroupUserToMode(model);
            // From here the layout matches ToXmlElement up to the restrictions block, with the
            // same defaults and conditions. The differences are how user entries are written, the
            // added role, guest and LDAP entries, and that name pins are not written.
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement resultDoc = Tools.ParseToElement("printers", null, xmlDoc);
            XmlElement resultElement = Tools.ParseToElement(model.ObjectType.ToLowerInvariant(), null, new Dictionary<string, string> { { "id", model.ObjectID } }, xmlDoc);
            resultDoc.AppendChild(resultElement);
            resultElement.AppendChild(Tools.ParseToElement("devicepassword", model.DevicePassword ?? string.Empty, xmlDoc));
            resultElement.AppendChild(Tools.ParseToElement("useGroupPasswordFlag", model.IsPasswordExtendFromGroup ? "1" : "0", xmlDoc));
            string jobaccountMode = string.IsNullOrEmpty(model.JobaccountMode) ? "6" : model.JobaccountMode;
            resultElement.AppendChild(Tools.ParseToElement("jobaccountmode", jobaccountMode, xmlDoc));
            string accessControlMode = string.IsNullOrEmpty(model.AccessControlMode) ? "0" : model.AccessControlMode;
            resultElement.AppendChild(Tools.ParseToElement("accesscontrolmode", accessControlMode, xmlDoc));
            if (jobaccountMode != "0")
            {
                resultElement.AppendChild(Tools.ParseToElement("logfullmode", string.IsNullOrEmpty(model.Logfullmode) ? "0" : model.Logfullmode, xmlDoc));
            }
            if (accessControlMode == "0" || model.ClearAccess == "1")
            {
                var restrictionsElement = Tools.ParseToElement("restrictions", null, new Dictionary<string, string>(), xmlDoc);
                string guestenableString = string.IsNullOrEmpty(model.Guestenable) ? "ON" : model.Guestenable;
                restrictionsElement.AppendChild(Tools.ParseToElement("guestenable", guestenableString, xmlDoc));

                // User entries go through the OpenAPI serializer, which returns one element or
                // null. Entries with an unknown kind, an unresolvable user or a missing group come
                // back null and are left out. The serializer can also fill in UserID on the model.
                if (model.UserAccessControlModels != null)
                {
                    foreach (var setting in model.UserAccessControlModels)
                    {
                        XmlElement userAcl = setting.ToXmlElementOpenAPIStandard(xmlDoc);
                        if (userAcl != null)
                        {
                            restrictionsElement.AppendChild(userAcl);
                        }
                    }
                }
                if (model.AppAccessControlModels != null)
                {
                    foreach (AppAccessControlModel setting in model.AppAccessControlModels)
                    {
                        XmlElement temp = setting.ToXmlElement(xmlDoc);
                        restrictionsElement.AppendChild(temp);
                    }
                }
                if (model.DocAccessControlModels != null)
                {
                    foreach (var setting in model.DocAccessControlModels.Select(setting => setting.ToXmlElement(xmlDoc)))
                    {
                        restrictionsElement.AppendChild(setting);
                    }
                }
                if (model.HostAccessControlModels != null)
                {
                    foreach (var setting in model.HostAccessControlModels.Select(setting => setting.ToXmlElement(xmlDoc)))
                    {
                        restrictionsElement.AppendChild(setting);
                    }
                }
                // Roles are written after users, applications, documents and hosts. Serializing a
                // role also rewrites its 'Disable' permission values in the model to 'Deny'.
                if (model.RoleAccessControlModels != null)
                {
                    foreach (RoleAccessControlModel setting in model.RoleAccessControlModels)
                    {
                        XmlElement temp = setting.ToXmlElementOpenAPIStandard(xmlDoc);
                        if (temp != null)
                        {
                            restrictionsElement.AppendChild(temp);
                        }
                    }
                }
                // The two reserved roles are emitted only when their setting is non-empty. Each
                // becomes a role element with three fixed permissions derived from the code '0',
                // '1' or '2'.
                if (!string.IsNullOrEmpty(model.EmailPrint))
                {
                    XmlElement temp = ToXmlElementOpenAPIStandard(".NetPrintRole", model.EmailPrint, xmlDoc);
                    restrictionsElement.AppendChild(temp);
                }
                if (!string.IsNullOrEmpty(model.GoogleCloudPrint))
                {
                    XmlElement temp = ToXmlElementOpenAPIStandard(".CloudPrintRole", model.GoogleCloudPrint, xmlDoc);
                    restrictionsElement.AppendChild(temp);
                }
                // The guest role is added only for a non-empty list, so an empty list produces no
                // .GuestRole element.
                if (model.GuestPermissionModel != null&&model.GuestPermissionModel.Count>0)
                {
                    XmlElement temp = model.GuestPermissionModel.ToXmlElementOpenAPIStandard(xmlDoc);
                    restrictionsElement.AppendChild(temp);
                }
                // LDAP setup is written as a single ldapauthsetup element when the model holds
                // one.
                if (model.LdapauthsetupModel != null)
                {
                    XmlElement temp = model.LdapauthsetupModel.ToXmlElementOpenAPIStandard(xmlDoc);
                    if (temp != null)
                    {
                        restrictionsElement.AppendChild(temp);
                    }
                }
                resultElement.AppendChild(restrictionsElement);
                resultElement.AppendChild(Tools.ParseToElement("printcontrol", string.IsNullOrEmpty(model.PrintControl) ? "ON" : model.PrintControl.ToUpperInvariant(), xmlDoc));
                resultElement.AppendChild(Tools.ParseToElement("printpolicy", string.IsNullOrEmpty(model.PrintPolicy) ? "0" : model.PrintPolicy, xmlDoc));
                var panelaccesscontrolString = string.IsNullOrEmpty(model.PanelAccessControl) ? "0" : model.PanelAccessControl;
                resultElement.AppendChild(Tools.ParseToElement("panelaccesscontrol", panelaccesscontrolString, xmlDoc));
                if (panelaccesscontrolString == "1")
                {
                    resultElement.AppendChild(Tools.ParseToElement("panelauthmethod", string.IsNullOrEmpty(model.PanelAuthMethod) ? "0" : model.PanelAuthMethod, xmlDoc));
                }
                resultElement.AppendChild(Tools.ParseToElement("transmitcardtable", string.IsNullOrEmpty(model.Transmitcardtable) ? string.Empty : model.Transmitcardtable, xmlDoc));
                resultElement.AppendChild(Tools.ParseToElement("cardsecondauthable", string.IsNullOrEmpty(model.Cardsecondauthable) ? string.Empty : model.Cardsecondauthable, xmlDoc));
            }
            return resultDoc;
        }

        /// <summary>
        /// Prepares user entries for OpenAPI output and changes the model in place. Each member of
        /// a 'localgroup' entry is resolved to a user ID, and the group's member list is replaced
        /// with the resolved IDs. Any resolved member that no 'user' entry already lists is then
        /// appended as a new 'user' entry. Does nothing when there are no user entries.
        /// </summary>
        public static void WebGroupUserToMode(PrinterAccessControlModel model)
        {
            if (model.UserAccessControlModels == null)
                return;
            // The component is fetched once and reused for every member lookup below.
            IUserComponent userComponent = UserFactory.GetInstance().GetComponent();
            List<string> memberList = new List<string>();
            List<string> userList = new List<string>();
            foreach (UserAccessControlModel userModel in model.UserAccessControlModels)
            {

                // Only entries of kind 'user' count as already listed, and the later comparison is
                // on the UserID string exactly as stored.
                if (userModel.UserKind == "user")
                {
                    userList.Add(userModel.UserID);
                }

                if (userModel.UserKind == "localgroup" && userModel.UsermemberList != null)
                {
                    List<string> usermemberList = new List<string>();
                    foreach (string userid in userModel.UsermemberList)
                    {

                        // Both lookups run for each member, and a domain match is used in
                        // preference to a local one. An ID found by neither is dropped. Example:
                        // members ['a','b'], where 'a' is a domain user with ID 10 and 'b' is
                        // unknown, leave the group's member list as ['10'].
                        IUser user = userComponent.GetUser(userid, UserKind.ADDomain);
                        IUser user1 = userComponent.GetUser(userid, UserKind.LocalUser);
                        if (user == null)
                        {
                            if (user1 != null)
                            {
                                string LocalUserId = user1.GetUserID().ToString();
                                usermemberList.Add(LocalUserId);
                            }
                        }
                        else
                        {
                            string ADUserId = user.GetUserID().ToString();
                            usermemberList.Add(ADUserId);
                        }
                    }
                    userModel.UsermemberList = usermemberList;

                    // Union keeps each resolved ID once across all local groups, so a user who
                    // belongs to two groups gets at most one new entry.
                    memberList = memberList.Union(userModel.UsermemberList).ToList<string>();
                }
            }

            // Except also removes duplicates. New entries are added after the loop above has
            // finished, so the collection is not changed while it is being enumerated. Example:
            // resolved member '10' with no 'user' entry whose UserID is '10' gains an entry with
            // only UserKind 'user' and UserID '10' set.
            IEnumerable<string> nouseridlist = memberList.Except<string>(userList);
            foreach (string nouserid in nouseridlist)
            {
                UserAccessControlModel tempmember = new UserAccessControlModel();
                tempmember.UserKind = "user";
                tempmember.UserID = nouserid;
                model.UserAccessControlModels.Add(tempmember);
            }


        }

        /// <summary>
        /// Returns one element for a user entry according to its exact, case-sensitive UserKind. It
        /// returns null for any other kind, or when a user or group cannot be resolved. Lookups go
        /// through the user component, and resolved IDs are written back into the model's UserID.
        /// </summary>
        public static XmlElement ToXmlElementOpenAPIStandard(this UserAccessControlModel model, XmlDocument parent)
        {
            IUserComponent userComponent = UserFactory.GetInstance().GetComponent();
            if (model.UserKind == "user")
            {
                // A 'user' entry without an ID is resolved by UserName, trying the domain first
                // and the local store second. The found ID is stored on the model, so later calls
                // see it.
                if (string.IsNullOrEmpty(model.UserID))
                {
                    IUser user = userComponent.GetUser(model.UserName, UserKind.ADDomain);
                    IUser user1 = userComponent.GetUser(model.UserName, UserKind.LocalUser);
                    if (user == null)
                    {
                        if (user1 == null)
                        {
                            return null;
                        }
                        else
                        {
                            model.UserID = user1.GetUserID().ToString();
                        }
                    }
                    else
                    {
                        model.UserID = user.GetUserID().ToString();
                    }
                    if (string.IsNullOrEmpty(model.UserID))
                    {
                        return null;
                    }
                }
                // The 'user' element carries only the ID and one assignedrole child per role ID.
                // An empty role ID still produces an element, with an empty id.
                XmlElement element = Tools.ParseToElement(model.UserKind, null, "id", model.UserID, parent);
                if (model.AssignedroleList != null)
                {
                    foreach (string assignedroleId in model.AssignedroleList)
                    {
                        element.AppendChild(Tools.ParseToElement("assignedrole", null, "id", string.IsNullOrEmpty(assignedroleId) ? string.Empty : assignedroleId, parent));
                    }
                }
                return element;
            }
            else if (model.UserKind == "localuser")
            {
                // Local users are identified by UserName rather than UserID. They always carry an
                // assignedpin child, which is empty when PinID is not set.
                XmlElement element = Tools.ParseToElement(model.UserKind, null, "id", string.IsNullOrEmpty(model.UserName) ? string.Empty : model.UserName, parent);
                element.AppendChild(Tools.ParseToElement("assignedpin", string.IsNullOrEmpty(model.PinID) ? string.Empty : model.PinID, parent));
                if (model.AssignedroleList != null)
                {
                    foreach (string assignedroleId in model.AssignedroleList)
                    {
                        element.AppendChild(Tools.ParseToElement("assignedrole", null, "id", string.IsNullOrEmpty(assignedroleId) ? string.Empty : assignedroleId, parent));
                    }
                }
                return element;
            }
            else if (model.UserKind == "usergroup")
            {
                // The group lookup by UserName runs even when UserID is already set. A group the
                // component does not find is left out of the output whatever its stored ID.
                IUserGroup ug = userComponent.GetGroup(model.UserName);
                if (ug == null)
                {
                    return null;
                }
                if (string.IsNullOrEmpty(model.UserID))
                {                    
                    model.UserID = ug.GetGroupID().ToString();
                    if (string.IsNullOrEmpty(model.UserID))
                    {
                        return null;
                    }
                }
                // Groups write their ID, an assignedpin child, the role list and then the local
                // user members, in that order.
                XmlElement element = Tools.ParseToElement(model.UserKind, null, "id", string.IsNullOrEmpty(model.UserID) ? string.Empty : model.UserID, parent);
                element.AppendChild(Tools.ParseToElement("assignedpin", string.IsNullOrEmpty(model.PinID) ? string.Empty : model.PinID, parent));
                if (model.AssignedroleList != null)
                {
                    foreach (string assignedroleId in model.AssignedroleList)
                    {
                        element.AppendChild(Tools.ParseToElement("assignedrole", null, "id", string.IsNullOrEmpty(assignedroleId) ? string.Empty : assignedroleId, parent));
                    }
                }
                if (model.LocalusermemberList != null)
                {
                    foreach (string localusermemberId in model.LocalusermemberList)
                    {
                        element.AppendChild(Tools.ParseToElement("localusermember", null, "id", string.IsNullOrEmpty(localusermemberId) ? string.Empty : localusermemberId, parent));
                    }
                }
                return element;
            }
            else if (model.UserKind == "localgroup")
            {
                // Local groups are keyed by UserName and list roles, then local user members, then
                // user members. The user members are the IDs WebGroupUserToMode resolved when it
                // ran first.
                XmlElement element = Tools.ParseToElement(model.UserKind, null, "id", string.IsNullOrEmpty(model.UserName) ? string.Empty : model.UserName, parent);
                if (model.AssignedroleList != null)
                {
                    foreach (string assignedroleId in model.AssignedroleList)
                    {
                        element.AppendChild(Tools.ParseToElement("assignedrole", null, "id", string.IsNullOrEmpty(assignedroleId) ? string.Empty : assignedroleId, parent));
                    }
                }
                if (model.LocalusermemberList != null)
                {
                    foreach (string localusermemberId in model.LocalusermemberList)
                    {
                        element.AppendChild(Tools.ParseToElement("localusermember", null, "id", string.IsNullOrEmpty(localusermemberId) ? string.Empty : localusermemberId, parent));
                    }
                }

                if (model.UsermemberList != null)
                {
                    foreach (string usermemberId in model.UsermemberList)
                    {
                        element.AppendChild(Tools.ParseToElement("usermember", null, "id", string.IsNullOrEmpty(usermemberId) ? string.Empty : usermemberId, parent));
                    }
                }
                return element;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Writes one role element with a description and one permission per entry, using the
        /// permission name as id. A value of exactly 'Disable' is written as 'Deny', and the
        /// model's PermissionValue is changed to 'Deny' as well. Any other value, including
        /// lower-case 'disable', is written as given, and null is written as empty.
        /// </summary>
        public static XmlElement ToXmlElementOpenAPIStandard(this RoleAccessControlModel model, XmlDocument parent)
        {
            XmlElement element = Tools.ParseToElement("role", null, "id", string.IsNullOrEmpty(model.RoleId) ? string.Empty : model.RoleId, parent);
            element.AppendChild(Tools.ParseToElement("description", string.IsNullOrEmpty(model.Description) ? string.Empty : model.Description, parent));
            if (model.PermissionModelList != null)
            {
                foreach (PermissionModel pm in model.PermissionModelList)
                {
                    if (pm.PermissionValue != "Disable")
                    {
                        element.AppendChild(Tools.ParseToElement("permission", string.IsNullOrEmpty(pm.PermissionValue) ? string.Empty : pm.PermissionValue, "id", string.IsNullOrEmpty(pm.PermissionName) ? string.Empty : pm.PermissionName, parent));
                    }
                    else
                    {
                        pm.PermissionValue = "Deny";
                        element.AppendChild(Tools.ParseToElement("permission", string.IsNullOrEmpty(pm.PermissionValue) ? string.Empty : pm.PermissionValue, "id", string.IsNullOrEmpty(pm.PermissionName) ? string.Empty : pm.PermissionName, parent));
                    }
                }
            }
            return element;
        }

        /// <summary>
        /// Builds a reserved role with the given id and three PC printing permissions. Code '0'
        /// allows all three, '1' denies only color printing and '2' denies all three. Any other
        /// value keeps the all-allow defaults, so '5' gives Allow everywhere.
        /// </summary>
        public static XmlElement ToXmlElementOpenAPIStandard(string reserveRoleName, string reserveRoleValue, XmlDocument parent)
        {
            XmlElement element = Tools.ParseToElement("role", null, "id", string.IsNullOrEmpty(reserveRoleName) ? string.Empty : reserveRoleName, parent);
            string pcPrint = "Allow";
            string colorPrint = "Allow";
            string monoPrint = "Allow";
            if (reserveRoleValue == "0")
            {
                pcPrint = "Allow";
                colorPrint = "Allow";
                monoPrint = "Allow";
            }
            else if (reserveRoleValue == "1")
            {
                pcPrint = "Allow";
                colorPrint = "Deny";
                monoPrint = "Allow";
            }
            else if (reserveRoleValue == "2")
            {
                pcPrint = "Deny";
                colorPrint = "Deny";
                monoPrint = "Deny";
            }
            // The three permission ids are fixed and written in this order whatever the code.
            element.AppendChild(Tools.ParseToElement("permission", pcPrint, "id", ".PCPrint", parent));
            element.AppendChild(Tools.ParseToElement("permission", colorPrint, "id", ".PCPrint.Color", parent));
            element.AppendChild(Tools.ParseToElement("permission", monoPrint, "id", ".PCPrint.Color.ToMonochrome", parent));
            return element;
        }

        /// <summary>
        /// Builds the fixed .GuestRole role from guest permissions, applying the same
        /// 'Disable'-to-'Deny' rewrite to the list items as role entries do. A null list gives a
        /// role element with no permissions, and the printer serializer calls this only for a
        /// non-empty list.
        /// </summary>
        public static XmlElement ToXmlElementOpenAPIStandard(this List<GuestPermissionModel> model, XmlDocument parent)
        {
            XmlElement element = Tools.ParseToElement("role", null, "id", ".GuestRole", parent);
            if (model != null)
            {
                foreach (GuestPermissionModel pm in model)
                {
                    if (pm.PermissionValue != "Disable")
                    {
                        element.AppendChild(Tools.ParseToElement("permission", string.IsNullOrEmpty(pm.PermissionValue) ? string.Empty : pm.PermissionValue, "id", string.IsNullOrEmpty(pm.PermissionName) ? string.Empty : pm.PermissionName, parent));
                    }
                    else
                    {
                        pm.PermissionValue = "Deny";
                        element.AppendChild(Tools.ParseToElement("permission", string.IsNullOrEmpty(pm.PermissionValue) ? string.Empty : pm.PermissionValue, "id", string.IsNullOrEmpty(pm.PermissionName) ? string.Empty : pm.PermissionName, parent));
                    }
                }
            }
            return element;
        }

        /// <summary>
        /// Writes the LDAP setup fields in a fixed order, each as a child holding an empty string
        /// when unset. One rule element per RuleModel follows, in list order, and no rules are
        /// written when the list is null.
        /// </summary>
        public static XmlElement ToXmlElementOpenAPIStandard(this LdapauthsetupModel model, XmlDocument parent)
        {
            XmlElement element = Tools.ParseToElement("ldapauthsetup",null, parent);
            element.AppendChild(Tools.ParseToElement("displayname", string.IsNullOrEmpty(model.Displayname) ? string.Empty : model.Displayname, parent));
            element.AppendChild(Tools.ParseToElement("mailaddress", string.IsNullOrEmpty(model.Mailaddress) ? string.Empty : model.Mailaddress, parent));
            element.AppendChild(Tools.ParseToElement("language", string.IsNullOrEmpty(model.Language) ? string.Empty : model.Language, parent));
            element.AppendChild(Tools.ParseToElement("group", string.IsNullOrEmpty(model.Group) ? string.Empty : model.Group, parent));
            element.AppendChild(Tools.ParseToElement("cardinfo", string.IsNullOrEmpty(model.Cardinfo) ? string.Empty : model.Cardinfo, parent));
            element.AppendChild(Tools.ParseToElement("assignedpin", string.IsNullOrEmpty(model.Assignedpin) ? string.Empty : model.Assignedpin, parent));
            if (model.RuleModelList!=null)
            {
                foreach(RuleModel rm in model.RuleModelList)
                {
                    XmlElement temp = rm.ToXmlElementOpenAPIStandard(parent);
                    if (temp!=null)
                    {
                        element.AppendChild(temp);
                    }
                }
            }
            return element;
        }

        /// <summary>
        /// Each rule holds its LDAP key and value as text. Its assigned role becomes the id
        /// attribute of an assignedrole element that has no text.
        /// </summary>
        public static XmlElement ToXmlElementOpenAPIStandard(this RuleModel model, XmlDocument parent)
        {
            XmlElement element = Tools.ParseToElement("rule", null, parent);
            element.AppendChild(Tools.ParseToElement("ldapkey", string.IsNullOrEmpty(model.Ldapkey) ? string.Empty : string.IsNullOrEmpty(model.Ldapkey) ? string.Empty : model.Ldapkey, parent));
            element.AppendChild(Tools.ParseToElement("ldapvalue", string.IsNullOrEmpty(model.Ldapvalue) ? string.Empty : model.Ldapvalue, parent));
            element.AppendChild(Tools.ParseToElement("assignedrole", null, "id", string.IsNullOrEmpty(model.Assignedrole) ? string.Empty : model.Assignedrole, parent));
            return element;
        }
    }
}
