/*
 * Turns a flat string dictionary of access-control settings into one XML element. The category
 * entry names the element and picks the branch. The name-pin and name-password categories become
 * text-only elements. LDAP auth setup gets optional profile children plus rules parsed from an XML
 * string. Other categories get, in standard mode, user profile children and imported role,
 * permission and member fragments. For a non-empty mode they then get ACL items for print, colour,
 * scan, fax, copy and USB, and finally PIN, name, password and kind children unless the category
 * is PIN or login.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Security.Cryptography;
using Ralmevex.Valronia.Biz.AccessControl.Properties;

using Setting = Ralmevex.Valronia.Biz.Setting;


namespace Ralmevex.Valronia.Biz.AccessControl
{
    public partial class XmlUtility
    {
        /// <summary>
        /// Dictionary型をXmlElement型に変換
        /// </summary>
        public XmlElement ConvertDictionaryToXmlElement(Dictionary<string, string> dict, string OpenApiMode)
        {
            // The category key is required because it supplies the element name. Without it the
            // method returns null instead of throwing, so callers must check for null. A null dict
            // throws NullReferenceException here.
            if (!dict.ContainsKey(Resources.STR_XML_CATEGORY))
                return null;

            // A fresh XmlDocument per call owns every node created below. The returned element is
            // never appended to this document. A caller putting it into another document must
            // ImportNode it first, or AppendChild throws ArgumentException for a node from a
            // different document context.
            XmlDocument xmlDoc = new XmlDocument();

            // The category value becomes the tag name, so it must be a valid XML name or
            // CreateElement throws. Later branches re-read dict[STR_XML_CATEGORY] instead of
            // caching it, which cannot fail only because the key was checked above.
            XmlElement element = xmlDoc.CreateElement(dict[Resources.STR_XML_CATEGORY]);

            // The id is optional and is carried as an attribute, not a child, for every category
            // including the text-only ones.
            if (dict.ContainsKey(Resources.STR_XML_ID))
            {
                element.SetAttribute(Resources.STR_XML_ID, dict[Resources.STR_XML_ID]);
            }
            // String == is ordinal and case-sensitive, so a category that differs only in case
            // from the name-pin or name-password resource falls through to the container path.
            if (dict[Resources.STR_XML_CATEGORY] == Resources.STR_XML_NAMEPIN)
            {
                // There is no ContainsKey guard: a name-pin category without a PIN entry throws
                // KeyNotFoundException. InnerText escapes markup characters, so the PIN is stored
                // as plain text and never parsed as XML.
                element.InnerText = dict[Resources.STR_XML_PIN];
            }
            else if (dict[Resources.STR_XML_CATEGORY] == Resources.STR_XML_NAMEPASSWORD)
            {
                // The same requirement holds for the password entry. The element text is whatever
                // EncryptedData returns for the plain value, not the value itself.
                element.InnerText = EncryptedData(dict[Resources.STR_XML_PASSWORD]);
            }
            else
            {
                // LDAP auth setup is handled entirely inside this branch, so it never reaches the
                // ACL items or the PIN, name, password and kind block further down.
                if (dict[Resources.STR_XML_CATEGORY] == Resources.STR_XML_LDAPAUTHSETUP)
                {
                    // Each profile field is optional and appended only when its key is present.
                    // The order of these checks, not the dictionary's insertion order, fixes the
                    // child order in the output. For example, a dict holding group and then
                    // language still yields language before group.
                    if (dict.ContainsKey(Resources.STR_XML_DISPLAYNAME))
                    {
                        XmlElement EXDisplayNameElement = xmlDoc.CreateElement(Resources.STR_XML_DISPLAYNAME);
                        EXDisplayNameElement.InnerText = dict[Resources.STR_XML_DISPLAYNAME];
                        element.AppendChild(EXDisplayNameElement);
                    }
                    if (dict.ContainsKey(Resources.STR_XML_MAILADDRESS))
                    {
                        XmlElement EXMailAddressElement = xmlDoc.CreateElement(Resources.STR_XML_MAILADDRESS);
                        EXMailAddressElement.InnerText = dict[Resources.STR_XML_MAILADDRESS];
                        element.AppendChild(EXMailAddressElement);
                    }
                    if (dict.ContainsKey(Resources.STR_XML_LANGUAGE))
                    {
                        XmlElement EXLanguageElement = xmlDoc.CreateElement(Resources.STR_XML_LANGUAGE);
                        EXLanguageElement.InnerText = dict[Resources.STR_XML_LANGUAGE];
                        element.AppendChild(EXLanguageElement);
                    }
                    if (dict.ContainsKey(Resources.STR_XML_GROUP))
                    {
                        XmlElement EXGroupElement = xmlDoc.CreateElement(Resources.STR_XML_GROUP);
                        EXGroupElement.InnerText = dict[Resources.STR_XML_GROUP];
                        element.AppendChild(EXGroupElement);
                    }
                    if (dict.ContainsKey(Resources.STR_XML_CARDINFO))
                    {
                        XmlElement CardInfoElement = xmlDoc.CreateElement(Resources.STR_XML_CARDINFO);
                        CardInfoElement.InnerText = dict[Resources.STR_XML_CARDINFO];
                        element.AppendChild(CardInfoElement);
                    }
                    // Here the assigned-pin child comes straight from its own key, unlike the
                    // later branch where the same tag is filled from the PIN key.
                    if (dict.ContainsKey(Resources.STR_XML_ASSIGNEDPIN))
                    {
                        XmlElement CardPinElement = xmlDoc.CreateElement(Resources.STR_XML_ASSIGNEDPIN);
                        CardPinElement.InnerText = dict[Resources.STR_XML_ASSIGNEDPIN];
                        element.AppendChild(CardPinElement);
                    }
                    if (dict.ContainsKey(Resources.STR_XML_CACHEINFO))
                    {
                        XmlElement CacheInfoElement = xmlDoc.CreateElement(Resources.STR_XML_CACHEINFO);
                        CacheInfoElement.InnerText = dict[Resources.STR_XML_CACHEINFO];
                        element.AppendChild(CacheInfoElement);
                    }
                    if (dict.ContainsKey(Resources.STR_XML_CACHEPERIOD))
                    {
                        XmlElement CachePeriodElement = xmlDoc.CreateElement(Resources.STR_XML_CACHEPERIOD);
                        CachePeriodElement.InnerText = dict[Resources.STR_XML_CACHEPERIOD];
                        element.AppendChild(CachePeriodElement);
                    }

                    // Rules arrive as a serialized XML string. ConvertStringToXmlElement parses it
                    // into a wrapper element and only the wrapper's children are copied, so the
                    // wrapper tag itself is dropped. A null or childless result adds nothing.
                    if (dict.ContainsKey(Resources.STR_XML_RULES))
                    {
                        XmlElement EXRulesElement = ConvertStringToXmlElement(dict[Resources.STR_XML_RULES]);
                        if (EXRulesElement != null && EXRulesElement.ChildNodes.Count > 0)
                        {
                            // The foreach casts every child node to XmlElement, so the parsed
                            // wrapper is expected to hold element children only. ImportNode with
                            // deep set to true copies each subtree into xmlDoc, which AppendChild
                            // needs because the parsed nodes belong to another document. Because
                            // this copies rather than moves, the source ChildNodes list does not
                            // change while it is being iterated.
                            foreach (XmlElement childElement in EXRulesElement.ChildNodes)
                            {
                                element.AppendChild(xmlDoc.ImportNode(childElement, true));
                            }
                        }
                    }
                }
                else
                {
                    // User profile children are written only when the mode equals the standard
                    // resource. In any other mode the element carries only the ACL and credential
                    // children below.
                    if (OpenApiMode == Resources.STR_XML_STANDARD)
                    {
                        // Roles, permissions and both member lists use the same fragment pattern
                        // as LDAP rules: parse the string, then import each child element beneath
                        // this element. Their children appear inline, without a wrapper.
                        if (dict.ContainsKey(Resources.STR_XML_ASSIGNEDROLES))
                        {
                            XmlElement EXUserRolesElement = ConvertStringToXmlElement(dict[Resources.STR_XML_ASSIGNEDROLES]);
                            if (EXUserRolesElement != null && EXUserRolesElement.ChildNodes.Count > 0)
                            {
                                foreach (XmlElement childElement in EXUserRolesElement.ChildNodes)
                                {
                                    element.AppendChild((XmlElement)xmlDoc.ImportNode(childElement, true));
                                }
                            }
                        }
                        // Appends run in code order: roles, description, permissions, local user
                        // members, user members, then card id, display name, email and language. A
                        // maintainer reordering these blocks changes the output's child order.
                        if (dict.ContainsKey(Resources.STR_XML_DESCRIPTION))
                        {
                            XmlElement EXUserDescriptionElement = xmlDoc.CreateElement(Resources.STR_XML_DESCRIPTION);
                            EXUserDescriptionElement.InnerText = dict[Resources.STR_XML_DESCRIPTION];
                            element.AppendChild(EXUserDescriptionElement);
                        }
                        if (dict.ContainsKey(Resources.STR_XML_PERMISSIONS))
                        {
                            XmlElement EXUserPermissionElement = ConvertStringToXmlElement(dict[Resources.STR_XML_PERMISSIONS]);
                            if (EXUserPermissionElement != null && EXUserPermissionElement.ChildNodes.Count > 0)
                            {
                                foreach (XmlElement childElement in EXUserPermissionElement.ChildNodes)
                                {
                                    element.AppendChild((XmlElement)xmlDoc.ImportNode(childElement, true));
                                }
                            }
                        }
                        if (dict.ContainsKey(Resources.STR_XML_LOCALUSERMEMBERS))
                        {
                            XmlElement LocalUserMemberElement = ConvertStringToXmlElement(dict[Resources.STR_XML_LOCALUSERMEMBERS]);
                            if (LocalUserMemberElement != null && LocalUserMemberElement.ChildNodes.Count > 0)
                            {
                                foreach (XmlElement childElement in LocalUserMemberElement.ChildNodes)
                                {
                                    element.AppendChild((XmlElement)xmlDoc.ImportNode(childElement, true));
                                }
                            }
                        }
                        if (dict.ContainsKey(Resources.STR_XML_USERMEMBERS))
                        {
                            XmlElement EXUserMemberElement = ConvertStringToXmlElement(dict[Resources.STR_XML_USERMEMBERS]);
                            if (EXUserMemberElement != null && EXUserMemberElement.ChildNodes.Count > 0)
                            {
                                foreach (XmlElement childElement in EXUserMemberElement.ChildNodes)
                                {
                                    element.AppendChild((XmlElement)xmlDoc.ImportNode(childElement, true));
                                }
                            }
                        }
                        if (dict.ContainsKey(Resources.STR_XML_CARDID))
                        {
                            XmlElement CardIdElement = xmlDoc.CreateElement(Resources.STR_XML_CARDID);
                            CardIdElement.InnerText = dict[Resources.STR_XML_CARDID];
                            element.AppendChild(CardIdElement);
                        }
                        if (dict.ContainsKey(Resources.STR_XML_DISPLAYNAME))
                        {
                            XmlElement EXUserDisplaynameElement = xmlDoc.CreateElement(Resources.STR_XML_DISPLAYNAME);
                            EXUserDisplaynameElement.InnerText = dict[Resources.STR_XML_DISPLAYNAME];
                            element.AppendChild(EXUserDisplaynameElement);
                        }
                        // Email reads STR_XML_EMAILADDRESS, a separate resource from the
                        // STR_XML_MAILADDRESS key the LDAP branch reads. A caller filling the
                        // dictionary must use the key the target branch expects.
                        if (dict.ContainsKey(Resources.STR_XML_EMAILADDRESS))
                        {
                            XmlElement EXUserMailAddressElement = xmlDoc.CreateElement(Resources.STR_XML_EMAILADDRESS);
                            EXUserMailAddressElement.InnerText = dict[Resources.STR_XML_EMAILADDRESS];
                            element.AppendChild(EXUserMailAddressElement);
                        }
                        if (dict.ContainsKey(Resources.STR_XML_LANGUAGE))
                        {
                            XmlElement EXUserLanguageElement = xmlDoc.CreateElement(Resources.STR_XML_LANGUAGE);
                            EXUserLanguageElement.InnerText = dict[Resources.STR_XML_LANGUAGE];
                            element.AppendChild(EXUserLanguageElement);
                        }
                    }
                    // An empty mode skips every ACL item. A null mode is not equal to
                    // string.Empty, so it does enter this block.
                    if (OpenApiMode != string.Empty)
                    {
                        // The flag starts true, so a dictionary with no print key at all is
                        // treated as print-allowed when the colour items are worked out below.
                        Boolean isPrintAvailable = true;
                        // The general print key takes priority over the PC print key; when both
                        // are present only STR_PRINT is read. Only a value exactly equal to
                        // STR_OFF prohibits. Any other value, including an empty one or one that
                        // differs only in case, is written as permitted.
                        if (dict.ContainsKey(Resources.STR_PRINT))
                        {
                            XmlElement PrintACLElement = xmlDoc.CreateElement(Resources.STR_XML_ACL);
                            PrintACLElement.SetAttribute(Resources.STR_XML_ITEM, Resources.STR_XML_PRINT);
                            if (dict[Resources.STR_PRINT] == Resources.STR_OFF)
                            {
                                PrintACLElement.InnerText = Resources.STR_PROHIBITED;
                                // Recording the prohibition lets the colour logic below override
                                // whatever colour value was supplied.
                                isPrintAvailable = false;
                            }
                            else
                            {
                                PrintACLElement.InnerText = Resources.STR_PERMITTED;
                            }
                            element.AppendChild(PrintACLElement);
                        }
                        else if (dict.ContainsKey(Resources.STR_PCPRINT))
                        {
                            XmlElement PrintACLElement = xmlDoc.CreateElement(Resources.STR_XML_ACL);
                            PrintACLElement.SetAttribute(Resources.STR_XML_ITEM, Resources.STR_XML_PRINT);
                            if (dict[Resources.STR_PCPRINT] == Resources.STR_OFF)
                            {
                                PrintACLElement.InnerText = Resources.STR_PROHIBITED;
                                isPrintAvailable = false;
                            }
                            else
                            {
                                PrintACLElement.InnerText = Resources.STR_PERMITTED;
                            }
                            element.AppendChild(PrintACLElement);
                        }

                        // Colour mirrors the print pair: STR_COLOR takes priority over
                        // STR_PCPRINTCOLOR. The two chains are independent, so print can come from
                        // STR_PRINT while colour comes from STR_PCPRINTCOLOR. Each of the three
                        // cases appends exactly two ACL items, colour print first and print in
                        // mono second.
                        if (dict.ContainsKey(Resources.STR_COLOR))
                        {
                            // When printing is prohibited the colour value is ignored and the pair
                            // is fixed. For example, PRINT = STR_OFF with COLOR = STR_OFF gives
                            // print prohibited, colour print permitted and print in mono on.
                            if (!isPrintAvailable)
                            {
                                XmlElement ColorPrintACLElement = xmlDoc.CreateElement(Resources.STR_XML_ACL);
                                ColorPrintACLElement.SetAttribute(Resources.STR_XML_ITEM, Resources.STR_XML_COLORPRINT);
                                ColorPrintACLElement.InnerText = Resources.STR_PERMITTED;
                                element.AppendChild(ColorPrintACLElement);

                                XmlElement MonoPrintACLElement = xmlDoc.CreateElement(Resources.STR_XML_ACL);
                                MonoPrintACLElement.SetAttribute(Resources.STR_XML_ITEM, Resources.STR_XML_PRINTINMONO);
                                MonoPrintACLElement.InnerText = Resources.STR_ON;
                                element.AppendChild(MonoPrintACLElement);
                            }
                            else if (dict[Resources.STR_COLOR] == Resources.STR_MONO)
                            {
                                XmlElement ColorPrintACLElement = xmlDoc.CreateElement(Resources.STR_XML_ACL);
                                ColorPrintACLElement.SetAttribute(Resources.STR_XML_ITEM, Resources.STR_XML_COLORPRINT);
                                ColorPrintACLElement.InnerText = Resources.STR_PROHIBITED;
                                element.AppendChild(ColorPrintACLElement);

                                XmlElement MonoPrintACLElement = xmlDoc.CreateElement(Resources.STR_XML_ACL);
                                MonoPrintACLElement.SetAttribute(Resources.STR_XML_ITEM, Resources.STR_XML_PRINTINMONO);
                                MonoPrintACLElement.InnerText = Resources.STR_ON;
                                element.AppendChild(MonoPrintACLElement);
                            }
                            else
                            {
                                // For the remaining values, STR_OFF prohibits colour and anything
                                // else permits it; in both cases print in mono is off. For
                                // example, COLOR = STR_OFF with print allowed gives colour
                                // prohibited and mono off.
                                XmlElement ColorPrintACLElement = xmlDoc.CreateElement(Resources.STR_XML_ACL);
                                ColorPrintACLElement.SetAttribute(Resources.STR_XML_ITEM, Resources.STR_XML_COLORPRINT);
                                if (dict[Resources.STR_COLOR] == Resources.STR_OFF)
                                {
                                    ColorPrintACLElement.InnerText = Resources.STR_PROHIBITED;
                                }
                                else
                                {
                                    ColorPrintACLElement.InnerText = Resources.STR_PERMITTED;
                                }
                                element.AppendChild(ColorPrintACLElement);

                                XmlElement MonoPrintACLElement = xmlDoc.CreateElement(Resources.STR_XML_ACL);
                                MonoPrintACLElement.SetAttribute(Resources.STR_XML_ITEM, Resources.STR_XML_PRINTINMONO);
                                MonoPrintACLElement.InnerText = Resources.STR_OFF;
                                element.AppendChild(MonoPrintACLElement);
                            }
                        }
                        else if (dict.ContainsKey(Resources.STR_PCPRINTCOLOR))
                        {
                            if (!isPrintAvailable)
                            {
                                XmlElement ColorPrintACLElement = xmlDoc.CreateElement(Resources.STR_XML_ACL);
                                ColorPrintACLElement.SetAttribute(Resources.STR_XML_ITEM, Resources.STR_XML_COLORPRINT);
                                ColorPrintACLElement.InnerText = Resources.STR_PERMITTED;
                                element.AppendChild(ColorPrintACLElement);

                                XmlElement MonoPrintACLElement = xmlDoc.CreateElement(Resources.STR_XML_ACL);
                                MonoPrintACLElement.SetAttribute(Resources.STR_XML_ITEM, Resources.STR_XML_PRINTINMONO);
                                MonoPrintACLElement.InnerText = Resources.STR_ON;
                                element.AppendChild(MonoPrintACLElement);
                            }
                            else if (dict[Resources.STR_PCPRINTCOLOR] == Resources.STR_MONO)
                            {
                                XmlElement ColorPrintACLElement = xmlDoc.CreateElement(Resources.STR_XML_ACL);
                                ColorPrintACLElement.SetAttribute(Resources.STR_XML_ITEM, Resources.STR_XML_COLORPRINT);
                                ColorPrintACLElement.InnerText = Resources.STR_PROHIBITED;
                                element.AppendChild(ColorPrintACLElement);

                                XmlElement MonoPrintACLElement = xmlDoc.CreateElement(Resources.STR_XML_ACL);
                                MonoPrintACLElement.SetAttribute(Resources.STR_XML_ITEM, Resources.STR_XML_PRINTINMONO);
                                MonoPrintACLElement.InnerText = Resources.STR_ON;
                                element.AppendChild(MonoPrintACLElement);
                            }
                            else
                            {
                                XmlElement ColorPrintACLElement = xmlDoc.CreateElement(Resources.STR_XML_ACL);
                                ColorPrintACLElement.SetAttribute(Resources.STR_XML_ITEM, Resources.STR_XML_COLORPRINT);
                                if (dict[Resources.STR_PCPRINTCOLOR] == Resources.STR_OFF)
                                {
                                    ColorPrintACLElement.InnerText = Resources.STR_PROHIBITED;
                                }
                                else
                                {
                                    ColorPrintACLElement.InnerText = Resources.STR_PERMITTED;
                                }
                                element.AppendChild(ColorPrintACLElement);

                                XmlElement MonoPrintACLElement = xmlDoc.CreateElement(Resources.STR_XML_ACL);
                                MonoPrintACLElement.SetAttribute(Resources.STR_XML_ITEM, Resources.STR_XML_PRINTINMONO);
                                MonoPrintACLElement.InnerText = Resources.STR_OFF;
                                element.AppendChild(MonoPrintACLElement);
                            }
                        }
                        // The login category gets only the print and colour items above. The scan,
                        // fax, copy and USB items below are written only for other categories.
                        if (dict[Resources.STR_XML_CATEGORY] != Resources.STR_XML_LOGIN)
                        {
                            // Every item below follows one rule. It becomes an ACL element whose
                            // item attribute names the function, with text prohibited when the
                            // value equals STR_OFF exactly and permitted otherwise. Items whose
                            // keys are missing are left out rather than defaulted.
                            if (dict.ContainsKey(Resources.STR_SCANTOEMAIL))
                            {
                                XmlElement ScantoEmailACLElement = xmlDoc.CreateElement(Resources.STR_XML_ACL);
                                ScantoEmailACLElement.SetAttribute(Resources.STR_XML_ITEM, Resources.STR_XML_SCANTOEMAIL);
                                if (dict[Resources.STR_SCANTOEMAIL] == Resources.STR_OFF)
                                {
                                    ScantoEmailACLElement.InnerText = Resources.STR_PROHIBITED;
                                }
                                else
                                {
                                    ScantoEmailACLElement.InnerText = Resources.STR_PERMITTED;
                                }
                                element.AppendChild(ScantoEmailACLElement);
                            }
                            // The dictionary key and the item attribute differ in name: the server
                            // scan key maps to the network-PC item, and the fax key maps to the
                            // fax-send item.
                            if (dict.ContainsKey(Resources.STR_SCANTOSERVER))
                            {
                                XmlElement ScantoSMBACLElement = xmlDoc.CreateElement(Resources.STR_XML_ACL);
                                ScantoSMBACLElement.SetAttribute(Resources.STR_XML_ITEM, Resources.STR_XML_SCANTONETWORKPC);
                                if (dict[Resources.STR_SCANTOSERVER] == Resources.STR_OFF)
                                {
                                    ScantoSMBACLElement.InnerText = Resources.STR_PROHIBITED;
                                }
                                else
                                {
                                    ScantoSMBACLElement.InnerText = Resources.STR_PERMITTED;
                                }
                                element.AppendChild(ScantoSMBACLElement);
                            }
                            if (dict.ContainsKey(Resources.STR_FAX))
                            {
                                XmlElement FaxToNetsendACLElement = xmlDoc.CreateElement(Resources.STR_XML_ACL);
                                FaxToNetsendACLElement.SetAttribute(Resources.STR_XML_ITEM, Resources.STR_XML_FAXSEND);
                                if (dict[Resources.STR_FAX] == Resources.STR_OFF)
                                {
                                    FaxToNetsendACLElement.InnerText = Resources.STR_PROHIBITED;
                                }
                                else
                                {
                                    FaxToNetsendACLElement.InnerText = Resources.STR_PERMITTED;
                                }
                                element.AppendChild(FaxToNetsendACLElement);
                            }
                            if (dict.ContainsKey(Resources.STR_SCANTOUSBMEMORY))
                            {
                                XmlElement ScanXMLACLElement = xmlDoc.CreateElement(Resources.STR_XML_ACL);
                                ScanXMLACLElement.SetAttribute(Resources.STR_XML_ITEM, Resources.STR_XML_SCANTOUSBMEMORY);
                                if (dict[Resources.STR_SCANTOUSBMEMORY] == Resources.STR_OFF)
                                {
                                    ScanXMLACLElement.InnerText = Resources.STR_PROHIBITED;
                                }
                                else
                                {
                                    ScanXMLACLElement.InnerText = Resources.STR_PERMITTED;
                                }
                                element.AppendChild(ScanXMLACLElement);
                            }
                            // Copy and colour copy are written independently. Unlike printing, a
                            // prohibited copy does not change the colour copy item.
                            if (dict.ContainsKey(Resources.STR_COPY))
                            {
                                XmlElement CopyACLElement = xmlDoc.CreateElement(Resources.STR_XML_ACL);
                                CopyACLElement.SetAttribute(Resources.STR_XML_ITEM, Resources.STR_XML_COPY);
                                if (dict[Resources.STR_COPY] == Resources.STR_OFF)
                                {
                                    CopyACLElement.InnerText = Resources.STR_PROHIBITED;
                                }
                                else
                                {
                                    CopyACLElement.InnerText = Resources.STR_PERMITTED;
                                }
                                element.AppendChild(CopyACLElement);
                            }
                            if (dict.ContainsKey(Resources.STR_COPYCOLOR))
                            {
                                XmlElement ColorCopyACLElement = xmlDoc.CreateElement(Resources.STR_XML_ACL);
                                ColorCopyACLElement.SetAttribute(Resources.STR_XML_ITEM, Resources.STR_XML_COLORCOPY);
                                if (dict[Resources.STR_COPYCOLOR] == Resources.STR_OFF)
                                {
                                    ColorCopyACLElement.InnerText = Resources.STR_PROHIBITED;
                                }
                                else
                                {
                                    ColorCopyACLElement.InnerText = Resources.STR_PERMITTED;
                                }
                                element.AppendChild(ColorCopyACLElement);
                            }
                            // USB print and USB colour print are also independent, with no mono
                            // pairing like the one used for regular printing.
                            if (dict.ContainsKey(Resources.STR_USBPRINT))
                            {
                                XmlElement UsbPrintACLElement = xmlDoc.CreateElement(Resources.STR_XML_ACL);
                                UsbPrintACLElement.SetAttribute(Resources.STR_XML_ITEM, Resources.STR_XML_USBMEMORYTOPRINT);
                                if (dict[Resources.STR_USBPRINT] == Resources.STR_OFF)
                                {
                                    UsbPrintACLElement.InnerText = Resources.STR_PROHIBITED;
                                }
                                else
                                {
                                    UsbPrintACLElement.InnerText = Resources.STR_PERMITTED;
                                }
                                element.AppendChild(UsbPrintACLElement);
                            }
                            if (dict.ContainsKey(Resources.STR_USBCOLOR))
                            {
                                XmlElement UsbColorPrintACLElement = xmlDoc.CreateElement(Resources.STR_XML_ACL);
                                UsbColorPrintACLElement.SetAttribute(Resources.STR_XML_ITEM, Resources.STR_XML_USBMEMORYTOCOLORPRINT);
                                if (dict[Resources.STR_USBCOLOR] == Resources.STR_OFF)
                                {
                                    UsbColorPrintACLElement.InnerText = Resources.STR_PROHIBITED;
                                }
                                else
                                {
                                    UsbColorPrintACLElement.InnerText = Resources.STR_PERMITTED;
                                }
                                element.AppendChild(UsbColorPrintACLElement);
                            }
                            if (dict.ContainsKey(Resources.STR_SCANTOIFAX))
                            {
                                XmlElement ScantoInternetFaxElement = xmlDoc.CreateElement(Resources.STR_XML_ACL);
                                ScantoInternetFaxElement.SetAttribute(Resources.STR_XML_ITEM, Resources.STR_XML_SCANTOINTERNETFAX);
                                if (dict[Resources.STR_SCANTOIFAX] == Resources.STR_OFF)
                                {
                                    ScantoInternetFaxElement.InnerText = Resources.STR_PROHIBITED;
                                }
                                else
                                {
                                    ScantoInternetFaxElement.InnerText = Resources.STR_PERMITTED;
                                }
                                element.AppendChild(ScantoInternetFaxElement);
                            }
                            if (dict.ContainsKey(Resources.STR_SCANTOFAXSERVER))
                            {
                                XmlElement ScantoFaxServerElement = xmlDoc.CreateElement(Resources.STR_XML_ACL);
                                ScantoFaxServerElement.SetAttribute(Resources.STR_XML_ITEM, Resources.STR_XML_SCANTOFAXSERVER);
                                if (dict[Resources.STR_SCANTOFAXSERVER] == Resources.STR_OFF)
                                {
                                    ScantoFaxServerElement.InnerText = Resources.STR_PROHIBITED;
                                }
                                else
                                {
                                    ScantoFaxServerElement.InnerText = Resources.STR_PERMITTED;
                                }
                                element.AppendChild(ScantoFaxServerElement);
                            }
                        }
                    }
                    // Credential children are skipped for the PIN and login categories and are
                    // otherwise written in every mode, including an empty one. This check compares
                    // against STR_XML_PIN, not the STR_XML_NAMEPIN resource that is tested at the
                    // top of the method.
                    if (dict[Resources.STR_XML_CATEGORY] != Resources.STR_XML_PIN && dict[Resources.STR_XML_CATEGORY] != Resources.STR_XML_LOGIN)
                    {
                        if (dict.ContainsKey(Resources.STR_XML_PIN))
                        {
                            XmlElement PinElement;
                            // A local user in standard mode gets the PIN under the assigned-pin
                            // tag; every other case uses the PIN tag. The text is the same in both
                            // cases.
                            if (OpenApiMode == Resources.STR_XML_STANDARD && dict[Resources.STR_XML_CATEGORY] == Resources.STR_XML_LOCALUSER)
                            {
                                PinElement = xmlDoc.CreateElement(Resources.STR_XML_ASSIGNEDPIN);
                            }
                            else
                            {
                                PinElement = xmlDoc.CreateElement(Resources.STR_XML_PIN);
                            }

                            PinElement.InnerText = dict[Resources.STR_XML_PIN];
                            element.AppendChild(PinElement);
                        }
                        if (dict.ContainsKey(Resources.STR_XML_NAME))
                        {
                            XmlElement NameElement = xmlDoc.CreateElement(Resources.STR_XML_NAME);

                            NameElement.InnerText = dict[Resources.STR_XML_NAME];
                            element.AppendChild(NameElement);
                        }
                        // The password child, like the name-password category, stores the output
                        // of EncryptedData instead of the plain value.
                        if (dict.ContainsKey(Resources.STR_XML_PASSWORD))
                        {
                            XmlElement PasswordElement = xmlDoc.CreateElement(Resources.STR_XML_PASSWORD);

                            PasswordElement.InnerText = EncryptedData(dict[Resources.STR_XML_PASSWORD]);
                            element.AppendChild(PasswordElement);
                        }
                        if (dict.ContainsKey(Resources.STR_XML_KIND))
                        {
                            XmlElement KindElement = xmlDoc.CreateElement(Resources.STR_XML_KIND);
                            KindElement.InnerText = dict[Resources.STR_XML_KIND];
                            element.AppendChild(KindElement);
                        }
                    }
                }
            }
            // The element may be childless. For example, a dictionary holding only a category
            // other than the name-pin, name-password and LDAP ones yields a bare element, plus the
            // id attribute if one was given.
            return element;
        }
    }
}
