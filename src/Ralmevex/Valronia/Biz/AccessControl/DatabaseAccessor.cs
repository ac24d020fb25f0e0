/*
 * Reads and writes XML and string values in a settings store reached through SettingFactory, where
 * a row is found by setting name and key and holds named string entries. GetXmlData passes a
 * stored string to ConvertStringToXmlData, which expands list containers from one numeric ACL mask
 * per member into one ACL element per permission item, filtered by item registrations from the
 * same row. ConvertXmlDataToString folds that form back into masks before SetXmlData writes it.
 * GetRestriction and GetRestrictionForStandardMode merge several entries into one printer or
 * printer-group element, decrypting passwords and, in standard mode, adding role members.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Globalization;

using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.AccessControl.Properties;

namespace Ralmevex.Valronia.Biz.AccessControl
{
    /// <summary>
    /// This class is used to access xml data from/to table BI_SETTING.
    /// </summary>
    public class DatabaseAccessor
    {
        #region Static.
        /// <summary>
        /// instanced object of DatabaseAccessor class.(singleton)
        /// </summary>
        private static DatabaseAccessor databaseAccessor;

        /// <summary>
        /// This method is used to get instance of this class.
        /// </summary>
        /// <returns>
        /// Instanced object of DatabaseAccessor class.
        /// </returns>
        public static DatabaseAccessor GetInstance()
        {
            // Creates the shared instance on the first call, and every later call returns that
            // same object. The class holds no other state, so the instance only serves as a handle
            // for calling the methods.
            if (databaseAccessor == null)
            {
                databaseAccessor = new DatabaseAccessor();
            }
            return databaseAccessor;
        }
        #endregion

        #region Basic method.
        /// <summary>
        /// Get value of nodes.
        /// </summary>
        /// <param name="target">target, target value.</param>
        /// <param name="bit">bit, bit.</param>
        /// <returns>
        /// Bool type.
        /// Restriction value.
        /// </returns>
        public bool GetFlag(uint target, uint bit)
        {
            // Returns true when any bit of the mask is also set in target. Example: target 9
            // (binary 1001) with bit 8 gives true, and with bit 2 gives false. A mask of 0 can
            // never match, so it always gives false.
            if ((target & bit) != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Convert data of units to xml data of system.
        /// </summary>
        /// <param name="xdTemp">xdTemp, current containing xml doucment.</param>
        /// <param name="category">category, categroy.</param>
        /// <param name="nacl">nacl, current acl value.</param>
        /// <param name="bit">bit, restriction bit.</param>
        /// <param name="xeUserTemp">xeUserTemp, the user to be estimated.</param>
        public void ConvertUnitToAclNode(XmlDocument xdTemp, string category, uint nacl, uint bit, XmlElement xeUserTemp)
        {
            // Builds one ACL element for a single permission item. The item name goes into the
            // item attribute, and the element text is picked from the state of the given bit. The
            // element is created in xdTemp, so xeUserTemp must belong to that same document for
            // the append at the end to succeed.
            XmlElement xeTemp = xdTemp.CreateElement(Resources.STR_XML_ACL);
            xeTemp.SetAttribute(Resources.STR_XML_ITEM, category);

            // For every item except print-in-mono, a set bit means restricted: the text is
            // STR_PROHIBITED when the bit is set and STR_PERMITTED when it is clear. Print-in-mono
            // is a switch instead, giving STR_ON or STR_OFF. Example with nacl 9: print (bit 1)
            // and copy (bit 8) become prohibited, color print (bit 2) becomes permitted, and mono
            // (bit 4) becomes STR_OFF.
            if (GetFlag(nacl, bit))
            {
                // This mapping must stay the exact inverse of the text tests in
                // ConvertXmlDataToString. If the two drift apart, a read followed by a write would
                // silently change stored restrictions.
                if (category == Resources.STR_XML_PRINTINMONO)
                {
                    xeTemp.InnerText = Resources.STR_ON;
                }
                else
                {
                    xeTemp.InnerText = Resources.STR_PROHIBITED;
                }
            }
            else
            {
                if (category == Resources.STR_XML_PRINTINMONO)
                {
                    xeTemp.InnerText = Resources.STR_OFF;
                }
                else
                {
                    xeTemp.InnerText = Resources.STR_PERMITTED;
                }
            }

            // Append new ACL to parent node.
            xeUserTemp.AppendChild(xeTemp);
        }

        /// <summary>
        /// ConvertUnitToRestriction
        /// </summary>
        public void ConvertUnitToRestriction()
        {
        }

        /// <summary>
        /// This method is used to convert string data to xml element.
        /// </summary>
        /// <param name="rs">
        /// rs,
        /// string data
        /// </param>
        /// <param name="dict">xml data</param>
        /// <param name="setting">setting</param>
        /// <param name="key">key</param>
        /// <param name="name">name,id</param>
        /// <param name="id">id(SettingInfo_Key)</param>
        /// <returns>
        /// xml element
        /// </returns>
        public XmlElement ConvertStringToXmlData(string rs, Dictionary<string, string> dict, string setting, string key, string name, string id)
        {
            // A null or empty string gives null before any parsing is done. A non-empty string
            // that is not well-formed XML makes Load throw, and this method does not catch that
            // exception.
            if (rs == null || rs == string.Empty)
            {
                return null;
            }

            XmlDocument xdTemp = new XmlDocument();
            // Clearing the resolver stops Load from fetching external DTDs or entities. Keeping
            // whitespace means the parsed nodes match the stored text exactly.
            xdTemp.XmlResolver = null;
            xdTemp.PreserveWhitespace = true;
            xdTemp.Load(new StringReader(rs));

            // Unless both name and id are non-empty, the whole stored document is handled as a
            // container. When both are given, the final else branch instead looks up a single
            // descendant element by tag name and id attribute, and no ACL expansion is done.
            if (name == null || name == string.Empty || id == null || id == string.Empty || xdTemp.DocumentElement == null)
            {
                if (xdTemp.DocumentElement == null)
                {
                    return null;
                }

                XmlElement xeData = xdTemp.DocumentElement;
                // Only these seven list containers keep a numeric ACL mask per member, so only
                // they are expanded. Any other root element is returned as parsed in the else
                // branch below.
                if (xeData.Name == Resources.STR_XML_USERS || xeData.Name == Resources.STR_XML_USERGROUPS || xeData.Name == Resources.STR_XML_PINS
                    || xeData.Name == Resources.STR_XML_LOGINS || xeData.Name == Resources.STR_XML_APPLICATIONS || xeData.Name == Resources.STR_XML_DOCUMENTS
                    || xeData.Name == Resources.STR_XML_HOSTS)
                {
                    Dictionary<string, string> dicTemp;
                    // The item registrations are stored in another entry of the same row. A caller
                    // that already holds that row's dictionary passes it in; GetXmlData always
                    // does this. Otherwise the row is read again, and a store exception, a missing
                    // row or a missing dictionary gives null.
                    if (dict == null)
                    {
                        SettingInfo info;
                        try
                        {
                            info = SettingFactory.GetInstance().GetComponent().GetNormalSetting(setting, key);
                        }
                        catch
                        {
                            return null;
                        }
                        if (info == null)
                        {
                            return null;
                        }
                        if (info.Info == null)
                        {
                            return null;
                        }
                        dicTemp = info.Info;
                    }
                    else
                    {
                        dicTemp = dict;
                    }

                    // The expanded container is built in a new, separate document and not in the
                    // parsed one. Callers must therefore import the result before appending it to
                    // a node of their own document.
                    XmlDocument xdAclTemp = new XmlDocument();
                    XmlElement xeTemp = xdAclTemp.CreateElement(xeData.Name);

                    // A container whose whole text equals the disable marker is rebuilt as only
                    // that marker. Any members it holds are dropped, and no registration lookup
                    // takes place.
                    if (xeData.InnerText == Resources.STR_XML_DISABLE)
                    {
                        xeTemp.InnerText = Resources.STR_XML_DISABLE;
                    }
                    else
                    {
                        string sAttTemp;
                        // Chooses which row entry lists the registered items for this kind of
                        // container. Users, user groups and PINs share the PIN attribute entry.
                        // Logins, applications, documents and hosts each have an entry of their
                        // own.
                        if (xeData.Name == Resources.STR_XML_USERS || xeData.Name == Resources.STR_XML_USERGROUPS || xeData.Name == Resources.STR_XML_PINS)
                        {
                            sAttTemp = Resources.STR_XML_PINATTRIBUTE;
                        }
                        else if (xeData.Name == Resources.STR_XML_LOGINS)
                        {
                            sAttTemp = Resources.STR_XML_LOGINATTRIBUTE;
                        }
                        else if (xeData.Name == Resources.STR_XML_APPLICATIONS)
                        {
                            sAttTemp = Resources.STR_XML_APPLICATIONATTRIBUTE;
                        }
                        else if (xeData.Name == Resources.STR_XML_DOCUMENTS)
                        {
                            sAttTemp = Resources.STR_XML_DOCUMENTATTRIBUTE;
                        }
                        else if (xeData.Name == Resources.STR_XML_HOSTS)
                        {
                            sAttTemp = Resources.STR_XML_HOSTATTRIBUTE;
                        }
                        else
                        {
                            sAttTemp = Resources.STR_XML_PINATTRIBUTE;
                        }
                        XmlDocument xdAclAttributeTemp;
                        // The registration list stays empty when the attribute entry is missing or
                        // empty, or when it parses without a root. An empty list later means that
                        // every permission item is written, with no filtering.
                        List<AclRegistration> lAclReg = new List<AclRegistration>();
                        if (dicTemp.ContainsKey(sAttTemp))
                        {
                            string sPinAcl = dicTemp[sAttTemp];
                            if (sPinAcl != null && sPinAcl != string.Empty)
                            {
                                xdAclAttributeTemp = new XmlDocument();
                                xdAclAttributeTemp.XmlResolver = null;
                                xdAclAttributeTemp.PreserveWhitespace = true;
                                // Stored attribute XML that is not well-formed throws here, and
                                // the exception is not caught.
                                xdAclAttributeTemp.Load(new StringReader(sPinAcl));
                                if (xdAclAttributeTemp.DocumentElement != null)
                                {
                                    // The list is passed in and read afterwards as the set of
                                    // registered items. The Find calls below check it by name.
                                    XmlUtility.GetInstance().ConvertAclAttributeXmlToAclRegistration(xdAclAttributeTemp.DocumentElement, lAclReg);
                                }
                            }
                        }
                        
                        // Each member is rebuilt with only its id attribute. Its children are then
                        // walked in order, so non-ACL children keep their position relative to the
                        // expanded items. The foreach casts require every child of the container
                        // and of each member to be an element, so stored containers must hold no
                        // text or whitespace between elements.
                        foreach (XmlElement xeUserTemp in xeData.ChildNodes)
                        {
                            XmlElement xeAcl = xdAclTemp.CreateElement(xeUserTemp.Name);
                            // Set ID.
                            xeAcl.SetAttribute(Resources.STR_XML_ID, xeUserTemp.GetAttribute(Resources.STR_XML_ID));

                            // Each ACL child replaces nacl rather than being combined into it. A
                            // member with two ACL children therefore gets two complete expansions,
                            // one after the other.
                            uint nacl=0;
                            // Get existing acl and add.
                            foreach (XmlElement xeNodeTemp in xeUserTemp.ChildNodes)
                            {
                                if (xeNodeTemp.Name == Resources.STR_XML_ACL)
                                {
                                    // The value is the decimal mask written by
                                    // ConvertXmlDataToString. uint.Parse throws on text that is
                                    // non-numeric, negative or too large, and that exception
                                    // leaves this method.
                                    nacl = uint.Parse(xeNodeTemp.InnerText);
                                    AclRegistration aclRegTemp;
                                    try
                                    {
                                        // List.Find returns null when no registration matches the
                                        // delegate. A null result therefore means the item is not
                                        // registered for this kind of container.
                                        aclRegTemp = lAclReg.Find(delegate(AclRegistration aclRegParam)
                                        {
                                            return aclRegParam.GetName() == Resources.STR_XML_PRINT || aclRegParam.GetName() == Resources.STR_PCPRINT;
                                        });
                                    }
                                    catch
                                    {
                                        aclRegTemp = null;
                                    }
                                    // This rule repeats for each item below. With no registrations
                                    // at all, every item is written. Otherwise an item is written
                                    // only when a matching registration exists. Print accepts
                                    // either the print or the PC print registration name.
                                    if (lAclReg.Count == 0 || aclRegTemp != null)
                                    {
                                        ConvertUnitToAclNode(xdAclTemp, Resources.STR_XML_PRINT, nacl, 1, xeAcl);
                                    }

                                    AclRegistration aclRegTemp1;
                                    try
                                    {
                                        aclRegTemp1 = lAclReg.Find(delegate(AclRegistration aclRegParam)
                                             {
                                                 return aclRegParam.GetName() == Resources.STR_COLOR || aclRegParam.GetName() == Resources.STR_PCPRINTCOLOR;
                                             });
                                    }
                                    catch
                                    {
                                        aclRegTemp1 = null;
                                    }
                                    if (lAclReg.Count == 0 || aclRegTemp1 != null)
                                    {
                                        // Color print uses bit 2 and is gated by the color or the
                                        // PC color print registration.
                                        ConvertUnitToAclNode(xdAclTemp, Resources.STR_XML_COLORPRINT, nacl, 2, xeAcl);
                                    }
                                    // Print-in-mono has no registration of its own. It is written
                                    // only when the color registration lists STR_MONO among its
                                    // possible values, or when nothing is registered. Example:
                                    // with print and color registered and STR_MONO allowed, nacl 6
                                    // gives print permitted, color print prohibited and mono
                                    // STR_ON.
                                    if (lAclReg.Count == 0 || (aclRegTemp1 != null && aclRegTemp1.GetPossibleValues().Contains(Resources.STR_MONO)))
                                    {
                                        ConvertUnitToAclNode(xdAclTemp, Resources.STR_XML_PRINTINMONO, nacl, 4, xeAcl);
                                    }
                                    
                                    AclRegistration aclRegTemp2;
                                    try
                                    {
                                        aclRegTemp2 = lAclReg.Find(delegate(AclRegistration aclRegParam)
                                         {
                                             return aclRegParam.GetName() == Resources.STR_COPY;
                                         });
                                    }
                                    catch
                                    {
                                        aclRegTemp2 = null;
                                    }
                                    // Copy uses bit 8 and color copy uses bit 16. Each is gated
                                    // only by its own registration name.
                                    if (lAclReg.Count == 0 || aclRegTemp2 != null)
                                    {
                                        ConvertUnitToAclNode(xdAclTemp, Resources.STR_XML_COPY, nacl, 8, xeAcl);
                                    }

                                    AclRegistration aclRegTemp3;
                                    try
                                    {
                                        aclRegTemp3 = lAclReg.Find(delegate(AclRegistration aclRegParam)
                                        {
                                            return aclRegParam.GetName() == Resources.STR_COPYCOLOR;
                                        });
                                    }
                                    catch
                                    {
                                        aclRegTemp3 = null;
                                    }
                                    if (lAclReg.Count == 0 || aclRegTemp3 != null)
                                    {
                                        ConvertUnitToAclNode(xdAclTemp, Resources.STR_XML_COLORCOPY, nacl, 16, xeAcl);
                                    }

                                    AclRegistration aclRegTemp4;
                                    try
                                    {
                                        aclRegTemp4 = lAclReg.Find(delegate(AclRegistration aclRegParam)
                                             {
                                                 return aclRegParam.GetName() == Resources.STR_USBPRINT;
                                             });
                                    }
                                    catch
                                    {
                                        aclRegTemp4 = null;
                                    }
                                    // Printing from USB memory uses bit 32, and color printing
                                    // from USB memory uses bit 64.
                                    if (lAclReg.Count == 0 || aclRegTemp4 != null)
                                    {
                                        ConvertUnitToAclNode(xdAclTemp, Resources.STR_XML_USBMEMORYTOPRINT, nacl, 32, xeAcl);
                                    }
                                    
                                    AclRegistration aclRegTemp5;
                                    try
                                    {
                                        aclRegTemp5 = lAclReg.Find(delegate(AclRegistration aclRegParam) 
                                    {
                                        return aclRegParam.GetName() == Resources.STR_USBCOLOR;
                                    } );
                                    }
                                    catch
                                    {
                                        aclRegTemp5 = null;
                                    }
                                    if (lAclReg.Count == 0 || aclRegTemp5 != null)
                                    {
                                        ConvertUnitToAclNode(xdAclTemp, Resources.STR_XML_USBMEMORYTOCOLORPRINT, nacl, 64, xeAcl);
                                    }

                                    AclRegistration aclRegTemp6;
                                    try
                                    {
                                        aclRegTemp6 = lAclReg.Find(delegate(AclRegistration aclRegParam)
                                        {
                                            return aclRegParam.GetName() == Resources.STR_SCANTOEMAIL;
                                        });
                                    }
                                    catch
                                    {
                                        aclRegTemp6 = null;
                                    }
                                    // The scan destinations use bits 128 (email), 256 (network PC)
                                    // and 512 (USB memory). Each appears only when its scan
                                    // registration is present or the list is empty.
                                    if (lAclReg.Count == 0 || aclRegTemp6 != null)
                                    {
                                        ConvertUnitToAclNode(xdAclTemp, Resources.STR_XML_SCANTOEMAIL, nacl, 128, xeAcl);
                                    }

                                    AclRegistration aclRegTemp7;
                                    try
                                    {
                                        aclRegTemp7 = lAclReg.Find(delegate(AclRegistration aclRegParam)
                                        {
                                            return aclRegParam.GetName() == Resources.STR_SCANTOSERVER;
                                        });
                                    }
                                    catch
                                    {
                                        aclRegTemp7 = null;
                                    }
                                    if (lAclReg.Count == 0 || aclRegTemp7 != null)
                                    {
                                        ConvertUnitToAclNode(xdAclTemp, Resources.STR_XML_SCANTONETWORKPC, nacl, 256, xeAcl);
                                    }

                                    AclRegistration aclRegTemp8;
                                    try
                                    {
                                        aclRegTemp8 = lAclReg.Find(delegate(AclRegistration aclRegParam)
                                        {
                                            return aclRegParam.GetName() == Resources.STR_SCANTOUSBMEMORY;
                                        });
                                    }
                                    catch
                                    {
                                        aclRegTemp8 = null;
                                    }
                                    if (lAclReg.Count == 0 || aclRegTemp8 != null)
                                    {
                                        ConvertUnitToAclNode(xdAclTemp, Resources.STR_XML_SCANTOUSBMEMORY, nacl, 512, xeAcl);
                                    }

                                    AclRegistration aclRegTemp9;
                                    try
                                    {
                                        aclRegTemp9 = lAclReg.Find(delegate(AclRegistration aclRegParam)
                                        {
                                            return aclRegParam.GetName() == Resources.STR_FAX;
                                        });
                                    }
                                    catch
                                    {
                                        aclRegTemp9 = null;
                                    }
                                    // Fax send uses bit 1024, internet fax uses 2048 and fax
                                    // server uses 4096. The thirteen bits together add up to 8191,
                                    // so that value means every item is restricted and mono is on.
                                    if (lAclReg.Count == 0 || aclRegTemp9 != null)
                                    {
                                        ConvertUnitToAclNode(xdAclTemp, Resources.STR_XML_FAXSEND, nacl, 1024, xeAcl);
                                    }

                                    AclRegistration aclRegTemp10;
                                    try
                                    {
                                        aclRegTemp10 = lAclReg.Find(delegate(AclRegistration aclRegParam)
                                        {
                                            return aclRegParam.GetName() == Resources.STR_SCANTOIFAX;
                                        });
                                    }
                                    catch
                                    {
                                        aclRegTemp10 = null;
                                    }
                                    if (lAclReg.Count == 0 || aclRegTemp10 != null)
                                    {
                                        ConvertUnitToAclNode(xdAclTemp, Resources.STR_XML_SCANTOINTERNETFAX, nacl, 2048, xeAcl);
                                    }

                                    AclRegistration aclRegTemp11;
                                    try
                                    {
                                        aclRegTemp11 = lAclReg.Find(delegate(AclRegistration aclRegParam)
                                        {
                                            return aclRegParam.GetName() == Resources.STR_SCANTOFAXSERVER;
                                        });
                                    }
                                    catch
                                    {
                                        aclRegTemp11 = null;
                                    }
                                    if (lAclReg.Count == 0 || aclRegTemp11 != null)
                                    {
                                        ConvertUnitToAclNode(xdAclTemp, Resources.STR_XML_SCANTOFAXSERVER, nacl, 4096, xeAcl);
                                    }
                                }
                                else
                                {
                                    // Children other than ACL elements are deep-copied into the
                                    // new document without change. Other per-member data therefore
                                    // survives the expansion.
                                    xeAcl.AppendChild(xdAclTemp.ImportNode(xeNodeTemp, true));
                                }
                            }

                            // The member is appended after all its children have been processed.
                            // An empty member still appears, carrying only its id.
                            xeTemp.AppendChild(xeAcl);
                        }
                    }

                    // The result belongs to xdAclTemp and not to the parsed document. It holds the
                    // container name, either the disable marker or the rebuilt members, and no
                    // other attributes.
                    return xeTemp;
                }
                else
                {
                    // Containers of other kinds are returned as the parsed root element, with
                    // attributes and children kept as stored.
                    return xdTemp.DocumentElement;
                }
            }
            else
            {
                // GetElementsByTagName searches all descendants of the root, but not the root
                // itself, for the given tag name. The first element whose id attribute equals id
                // exactly is returned. When nothing matches, the result is null.
                XmlNodeList xdList = xdTemp.DocumentElement.GetElementsByTagName(name);
                for (int i = 0; i < xdList.Count; i++)
                {
                    XmlElement xeIdTemp = (XmlElement)xdList.Item(i);
                    if (xeIdTemp.GetAttribute(Resources.STR_XML_ID) == id)
                    {
                        return xeIdTemp;
                    }
                }

                return null;
            }
        }
        #endregion

        #region Get & Convert & Set xml data.
        /// <summary>
        /// This method is used to get xml data from table BI_SETTING.
        /// </summary>
        /// <param name="setting">setting, setting</param>
        /// <param name="key">key, key.</param>
        /// <param name="value">value, value.</param>
        /// <param name="name">name, 'id'.</param>
        /// <param name="id">
        /// id, 
        /// SettingInfo_Key value.
        /// </param>
        /// <returns>
        /// The xml element of container.
        /// </returns>
        public XmlElement GetXmlData(string setting, string key, string value, string name = null, string id = null)
        {
            // All three identifiers must be non-empty. Otherwise the method returns null without
            // reading the store. name and id may stay null, which selects the container path in
            // ConvertStringToXmlData.
            if (setting == null ||
                setting == string.Empty ||
                key == null ||
                key == string.Empty ||
                value == null ||
                value == string.Empty)
            {
                return null;
            }

            SettingInfo info;
            try
            {
                // Any exception from the store becomes null. A missing row, or a row without the
                // requested entry, also gives null.
                info = SettingFactory.GetInstance().GetComponent().GetNormalSetting(setting, key);
            }
            catch
            {
                return null;
            }
            
            if (info == null)
            {
                return null;
            }

            if (!info.Info.ContainsKey(value))
            {
                return null;
            }

            // The whole row dictionary is passed along, so ConvertStringToXmlData can read the
            // item registrations without a second store read.
            return ConvertStringToXmlData(info.Info[value], info.Info, setting, key, name, id);
        }

        /// <summary>
        /// This method is used to get xml data from table BI_SETTING.
        /// </summary>
        /// <param name="setting">setting, setting</param>
        /// <param name="key">key, key.</param>
        /// <param name="value">value, value.</param>
        /// <param name="name">name, 'id'.</param>
        /// <param name="id">
        /// id, 
        /// SettingInfo_Key value.
        /// </param>
        /// <returns>
        /// The xml element of container.
        /// </returns>
        public XmlElement GetXmlDataForStandardMode(string setting, string key, string value, string name = null, string id = null)
        {
            // Uses the same identifier checks and failure handling as GetXmlData, so any missing
            // piece gives null.
            if (setting == null ||
                setting == string.Empty ||
                key == null ||
                key == string.Empty ||
                value == null ||
                value == string.Empty)
            {
                return null;
            }

            SettingInfo info;
            try
            {
                info = SettingFactory.GetInstance().GetComponent().GetNormalSetting(setting, key);
            }
            catch
            {
                return null;
            }
            
            if (info == null)
            {
                return null;
            }

            if (!info.Info.ContainsKey(value))
            {
                return null;
            }

            // Unlike GetXmlData, an empty stored value is rejected here. The XML is then returned
            // as parsed, with no ACL expansion, so list containers keep their compact numeric
            // masks.
            if (info.Info[value] == null || info.Info[value] == string.Empty)
            {
                return null;
            }

            XmlDocument xdTemp = new XmlDocument();
            xdTemp.XmlResolver = null;
            xdTemp.PreserveWhitespace = true;
            // Stored text that is not well-formed throws from Load, and the exception is not
            // caught.
            xdTemp.Load(new StringReader(info.Info[value]));
            
            return xdTemp.DocumentElement;
        }
        
        /// <summary>
        /// This method is used to get string data.
        /// </summary>
        /// <param name="setting">setting, setting.</param>
        /// <param name="key">key, key.</param>
        /// <param name="value">value, value.</param>
        /// <returns>
        /// The string data.
        /// </returns>
        public string GetStringData(string setting, string key, string value)
        {
            // There are no argument checks here; the identifiers go straight to GetNormalSetting.
            // The result is the raw stored string. A store exception, a missing row or a missing
            // entry gives null.
            SettingInfo info;
            try
            {
                info = SettingFactory.GetInstance().GetComponent().GetNormalSetting(setting, key);
            }
            catch
            {
                return null;
            }
            
            if (info == null)
            {
                return null;
            }

            if (!info.Info.ContainsKey(value))
            {
                return null;
            }

            return info.Info[value];
        }

        /// <summary>
        /// This method is used to convert xml data to string data.
        /// </summary>
        /// <param name="xeData">xeData, xml data.</param>
        /// <returns>string data, string data</returns>
        public string ConvertXmlDataToString(XmlElement xeData)
        {
            // A null element, or one with no child nodes, becomes an empty string. A disabled
            // container whose marker is a text child has one child node, so it passes this check.
            if (xeData == null || xeData.ChildNodes.Count == 0)
            {
                return string.Empty;
            }

            string sData;
            // Handles the same seven container kinds as ConvertStringToXmlData, folding each back
            // into one mask per member. Any other element is serialized exactly as it is.
            if (xeData.Name == Resources.STR_XML_USERS || xeData.Name == Resources.STR_XML_USERGROUPS || xeData.Name == Resources.STR_XML_PINS
                || xeData.Name == Resources.STR_XML_LOGINS || xeData.Name == Resources.STR_XML_APPLICATIONS || xeData.Name == Resources.STR_XML_DOCUMENTS
                || xeData.Name == Resources.STR_XML_HOSTS)
            {
                XmlDocument xdTemp = new XmlDocument();
                XmlElement xeTemp = xdTemp.CreateElement(xeData.Name);

                // A disabled container is stored as only the disable marker. Otherwise every
                // child must be an element, or the foreach cast throws.
                if (xeData.InnerText == Resources.STR_XML_DISABLE)
                {
                    xeTemp.InnerText = Resources.STR_XML_DISABLE;
                }
                else
                foreach (XmlElement xeAcl in xeData.ChildNodes)
                {
                    // Each member keeps only its id attribute and its non-ACL children. All its
                    // ACL items collapse into a single numeric ACL element, which is appended
                    // last.
                    XmlElement xeUser = xdTemp.CreateElement(xeAcl.Name);
                    // Copy Acl setting.
                    xeUser.SetAttribute(Resources.STR_XML_ID, xeAcl.GetAttribute(Resources.STR_XML_ID));

                    // Convert Acl items to bit value.
                    uint nacl = 0;
                    // An item sets a bit only when its text marks it as restricted. Print-in-mono
                    // sets bit 4 when its text is STR_ON. Permitted items, off items and unknown
                    // texts add nothing. Example: print prohibited, copy prohibited and color copy
                    // permitted give 1|8 = 9.
                    foreach (XmlElement xeNode in xeAcl.ChildNodes)
                    {
                        if (xeNode.Name == Resources.STR_XML_ACL)
                        {
                            // The item attribute is tested against each known name in turn. An ACL
                            // element that matches no branch is dropped, not copied, because it is
                            // excluded from the non-ACL else branch.
                            if (xeNode.GetAttribute(Resources.STR_XML_ITEM) == Resources.STR_XML_PRINT
                                && xeNode.InnerText == Resources.STR_PROHIBITED)
                            {
                                nacl |= 1;
                            }
                            else if (xeNode.GetAttribute(Resources.STR_XML_ITEM) == Resources.STR_XML_COLORPRINT
                                && xeNode.InnerText == Resources.STR_PROHIBITED)
                            {
                                nacl |= 2;
                            }
                            else if (xeNode.GetAttribute(Resources.STR_XML_ITEM) == Resources.STR_XML_PRINTINMONO
                                && xeNode.InnerText == Resources.STR_ON)
                            {
                                nacl |= 4;
                            }
                            else if (xeNode.GetAttribute(Resources.STR_XML_ITEM) == Resources.STR_XML_COPY
                                && xeNode.InnerText == Resources.STR_PROHIBITED)
                            {
                                nacl |= 8;
                            }
                            else if (xeNode.GetAttribute(Resources.STR_XML_ITEM) == Resources.STR_XML_COLORCOPY
                                && xeNode.InnerText == Resources.STR_PROHIBITED)
                            {
                                nacl |= 16;
                            }
                            else if (xeNode.GetAttribute(Resources.STR_XML_ITEM) == Resources.STR_XML_USBMEMORYTOPRINT
                                && xeNode.InnerText == Resources.STR_PROHIBITED)
                            {
                                nacl |= 32;
                            }
                            else if (xeNode.GetAttribute(Resources.STR_XML_ITEM) == Resources.STR_XML_USBMEMORYTOCOLORPRINT
                                && xeNode.InnerText == Resources.STR_PROHIBITED)
                            {
                                nacl |= 64;
                            }
                            else if (xeNode.GetAttribute(Resources.STR_XML_ITEM) == Resources.STR_XML_SCANTOEMAIL
                                && xeNode.InnerText == Resources.STR_PROHIBITED)
                            {
                                nacl |= 128;
                            }
                            else if (xeNode.GetAttribute(Resources.STR_XML_ITEM) == Resources.STR_XML_SCANTONETWORKPC
                                && xeNode.InnerText == Resources.STR_PROHIBITED)
                            {
                                nacl |= 256;
                            }
                            else if (xeNode.GetAttribute(Resources.STR_XML_ITEM) == Resources.STR_XML_SCANTOUSBMEMORY
                                && xeNode.InnerText == Resources.STR_PROHIBITED)
                            {
                                nacl |= 512;
                            }
                            else if (xeNode.GetAttribute(Resources.STR_XML_ITEM) == Resources.STR_XML_FAXSEND
                                && xeNode.InnerText == Resources.STR_PROHIBITED)
                            {
                                nacl |= 1024;
                            }
                            else if (xeNode.GetAttribute(Resources.STR_XML_ITEM) == Resources.STR_XML_SCANTOINTERNETFAX
                                && xeNode.InnerText == Resources.STR_PROHIBITED)
                            {
                                nacl |= 2048;
                            }
                            else if (xeNode.GetAttribute(Resources.STR_XML_ITEM) == Resources.STR_XML_SCANTOFAXSERVER
                                && xeNode.InnerText == Resources.STR_PROHIBITED)
                            {
                                nacl |= 4096;
                            }
                        }
                        else
                        {
                            // Copy possible end attributes.
                            xeUser.AppendChild(xdTemp.ImportNode(xeNode, true));
                        }
                    }

                    // The compact ACL element is written even when no bits are set, so every
                    // member carries at least "0". ConvertStringToXmlData reads this value back
                    // with uint.Parse.
                    XmlElement xeTemp1 = xdTemp.CreateElement(Resources.STR_XML_ACL);
                    xeTemp1.InnerText = nacl.ToString();

                    xeUser.AppendChild(xeTemp1);

                    xeTemp.AppendChild(xeUser);
                }

                // OuterXml of an element from a new document contains no XML declaration. Only
                // this container markup is stored.
                sData = xeTemp.OuterXml;
            }
            else
            {
                // Any other kind of element is stored exactly as given, children included.
                sData = xeData.OuterXml;
            }

            return sData;
        }
        
        /// <summary>
        /// This method is used to write xml data to table BI_SETTING.
        /// </summary>
        /// <param name="setting">setting, setting</param>
        /// <param name="key">key, key(SettingInfo_Key value).</param>
        /// <param name="value">value, setting value.</param>
        /// <param name="xeData">xeData, xml element of container.</param>
        public void SetXmlData(string setting, string key, string value, XmlElement xeData)
        {
            // Invalid identifiers end the call without writing anything. Unlike SetStringData, a
            // null xeData is accepted here.
            if (setting == null ||
                setting == string.Empty ||
                key == null ||
                key == string.Empty ||
                value == null ||
                value == string.Empty)
            {
                return;
            }

            // A null or childless container becomes an empty string, and that empty string is
            // still written over the stored value. A later GetXmlData then returns null for it.
            string sData = ConvertXmlDataToString(xeData);

            try
            {
                // Writes a row with a single entry under key. Whether the row's other entries
                // survive depends on SetNormalSetting. Exceptions are swallowed, so the caller
                // gets no sign that a write failed.
                SettingFactory.GetInstance().GetComponent().SetNormalSetting(setting, new SettingInfo()
                {
                    Key = key,
                    Info = new Dictionary<string, string>() { { value, sData } }
                });
            }
            catch
            {
            }
        }

        /// <summary>
        /// This method is used to wirte string data to table BI_SETTING.
        /// </summary>
        /// <param name="setting">setting, setting</param>
        /// <param name="key">key, key(SettingInfo_Key value).</param>
        /// <param name="value">value, setting value.</param>
        /// <param name="sData">sData, string type data.</param>
        public void SetStringData(string setting, string key, string value, string sData)
        {
            // Unlike SetXmlData, this method rejects a null payload. An empty string is still
            // written.
            if (setting == null ||
                setting == string.Empty ||
                key == null ||
                key == string.Empty ||
                value == null ||
                value == string.Empty ||
                sData == null)
            {
                return;
            }

            try
            {
                SettingFactory.GetInstance().GetComponent().SetNormalSetting(setting, new SettingInfo()
                {
                    Key = key,
                    Info = new Dictionary<string, string>() { { value, sData } }
                });
            }
            catch
            {
            }
        }

        /// <summary>
        /// This method is used to write setting data to table BI_SETTING.
        /// </summary>
        /// <param name="setting">setting, setting</param>
        /// <param name="dataSet">dataSet, setting data.</param>
        public void SetStringDataSet(string setting, Dictionary<string, Dictionary<string, string>> dataSet)
        {
            if (setting == null ||
                setting == string.Empty ||
                dataSet == null)
            {
                return;
            }

            List<SettingInfo> lInfo = new List<SettingInfo>();
            // Each outer key becomes a row key. Its inner dictionary is copied entry by entry into
            // a new dictionary, so the SettingInfo does not share the caller's dictionary.
            foreach (string value in dataSet.Keys)
            {
                Dictionary<string, string> d = new Dictionary<string, string>();

                foreach (string s in dataSet[value].Keys)
                {
                    if (!d.ContainsKey(s))
                    {
                        d.Add(s, dataSet[value][s]);
                    }
                    else
                    {
                        d[s] = dataSet[value][s];
                    }
                }

                lInfo.Add(new SettingInfo()
                {
                    Key = value,
                    Info = d
                });
            }
            // An empty dataSet produces no store call at all. Otherwise all rows go to the store
            // in one SetMultiNormalSettings call, and any exception from that call is dropped.
            if (lInfo.Count != 0)
            {
                try
                {
                    SettingFactory.GetInstance().GetComponent().SetMultiNormalSettings(setting, lInfo);
                }
                catch
                {
                }
            }
        }
        #endregion

        #region Combined method.
        /// <summary>
        /// Add users to role.
        /// </summary>
        /// <param name="xeUsers">xeUsers, user nodes.</param>
        /// <param name="xeRole">xeRole, role node.</param>
        /// <param name="xdacresult">xdacresult, current containing document.</param>
        /// <param name="memberType">memberType, member type.</param>
        /// <param name="xeRoleModified">xeRoleModified, modified role node.</param>
        public void AddMembersToRole(XmlElement xeUsers,
            XmlElement xeRole,
            XmlDocument xdacresult,
            string memberType,
            XmlElement xeRoleModified)
        {
            // A null or empty user list adds nothing. Every child of xeUsers must be an element,
            // or the foreach cast throws.
            if (xeUsers != null && xeUsers.ChildNodes.Count > 0)
            {
                foreach (XmlElement xeUserTemp in xeUsers.ChildNodes)
                {
                    // GetElementsByTagName searches all descendants of the user. Assigned-role
                    // elements count at any depth of nesting.
                    XmlNodeList xlAssignedRoles = xeUserTemp.GetElementsByTagName(Resources.STR_XML_ASSIGNEDROLE);
                    if (xlAssignedRoles != null)
                    {
                        for (int i = 0; i < xlAssignedRoles.Count; i++)
                        {
                            XmlElement xeRoleAssignedTemp = (XmlElement)xlAssignedRoles.Item(i);
                            // Matching compares the id attribute text. A role and an assignment
                            // that both lack an id compare equal as empty strings.
                            if (xeRoleAssignedTemp.GetAttribute(Resources.STR_XML_ID) == xeRole.GetAttribute(Resources.STR_XML_ID))
                            {
                                // The member element is created in xdacresult. xeRoleModified must
                                // belong to that document, or AppendChild throws.
                                XmlElement xeRoleMemberTemp = xdacresult.CreateElement(memberType);
                                xeRoleMemberTemp.SetAttribute(Resources.STR_XML_ID, xeUserTemp.GetAttribute(Resources.STR_XML_ID));
                                xeRoleModified.AppendChild(xeRoleMemberTemp);
                                // Stopping at the first match means a user that lists the same
                                // role more than once is added to it only once.
                                break;
                            }
                        }                        
                    }
                }
            }
        }

        /// <summary>
        /// This method is used to get actual restriction in the condition of category and 'id'.
        /// </summary>
        /// <param name="condition">
        /// condition, condition.
        /// Which acl items(user,acl down...) will be get, and 'id'.
        /// </param>
        /// <param name="category">category, category.</param>
        /// <param name="id">id, value in SettingInfo_Key.</param>
        /// <returns>result, The xml data of restriction corresponding to the conditions entered</returns>
        public XmlElement GetRestriction(XmlElement condition, string category, string id)
        {
            // The result is built in a new document, so nodes from the store documents are
            // imported into it below.
            XmlDocument xdresult = new XmlDocument();
            string sTemp;
            // The printer-group setting produces a printer-group element. Any other category
            // produces a printer element. The id is set as an attribute of that element.
            if (category == Resources.STR_XML_PRINTERGROUPSETTING)
            {
                sTemp = Resources.STR_XML_PRINTERGROUP;
            }
            else
            {
                sTemp = Resources.STR_XML_PRINTER;
            }

            XmlElement result = xdresult.CreateElement(sTemp);
            result.SetAttribute(Resources.STR_XML_ID, id);

            // Only the name of each condition child is used, and its content is ignored. Each
            // recognized name causes one GetXmlData read of that entry under (category, id). Names
            // in neither list are skipped.
            foreach (XmlElement xeConditionNodeTemp in condition.ChildNodes)
            {
                // For list entries, the container's members are appended directly to the result,
                // dropping the container wrapper. A disabled container is imported whole instead,
                // so its marker survives.
                if (xeConditionNodeTemp.Name == Resources.STR_XML_USERS || 
                    xeConditionNodeTemp.Name == Resources.STR_XML_USERGROUPS ||
                    xeConditionNodeTemp.Name == Resources.STR_XML_PINS || 
                    xeConditionNodeTemp.Name == Resources.STR_XML_LOGINS ||
                    xeConditionNodeTemp.Name == Resources.STR_XML_APPLICATIONS || 
                    xeConditionNodeTemp.Name == Resources.STR_XML_DOCUMENTS ||
                    xeConditionNodeTemp.Name == Resources.STR_XML_HOSTS || 
                    xeConditionNodeTemp.Name == Resources.STR_XML_NAMEPINS ||
                    xeConditionNodeTemp.Name == Resources.STR_XML_NAMEPASSWORDS ||
                    xeConditionNodeTemp.Name == Resources.STR_XML_REASONABLEINTERVAL)
                {
                    // Passing null for name and id selects the container path, so users, PINs and
                    // the other lists arrive with their ACL items already expanded.
                    XmlElement xeReturned = GetXmlData(category, id, xeConditionNodeTemp.Name, null, null);
                    if (xeReturned != null)
                    {
                        if (xeReturned.InnerText == Resources.STR_XML_DISABLE)
                        {
                            result.AppendChild(xdresult.ImportNode(xeReturned, true));
                        }
                        else
                        {
                            foreach (XmlElement xeActTemp in xeReturned.ChildNodes)
                            {
                                // Each name-password member is rebuilt. Only its id attribute is
                                // kept, and its text becomes the result of
                                // XmlUtility.DecryptedData on the stored text. Other attributes
                                // and any child elements are not carried over.
                                if (xeConditionNodeTemp.Name == Resources.STR_XML_NAMEPASSWORDS)
                                {
                                    XmlDocument xd = new XmlDocument();
                                    XmlElement xeNew = xd.CreateElement(xeActTemp.Name);
                                    xeNew.SetAttribute(Resources.STR_XML_ID, xeActTemp.GetAttribute(Resources.STR_XML_ID));
                                    xeNew.InnerText = XmlUtility.GetInstance().DecryptedData(xeActTemp.InnerText);

                                    result.AppendChild(xdresult.ImportNode(xeNew, true));
                                }
                                else
                                {
                                    result.AppendChild(xdresult.ImportNode(xeActTemp, true));
                                }
                            }
                        }
                    }
                }
                else if (xeConditionNodeTemp.Name == Resources.STR_XML_PRINTCONTROL || 
                    xeConditionNodeTemp.Name == Resources.STR_XML_PRINTPOLICY ||
                    xeConditionNodeTemp.Name == Resources.STR_XML_PANELACCESSCONTROL || 
                    xeConditionNodeTemp.Name == Resources.STR_XML_PANELAUTHMETHOD ||
                    xeConditionNodeTemp.Name == Resources.STR_XML_ACCESSCONTROLMODE ||
                    xeConditionNodeTemp.Name == Resources.STR_XML_JOBACCOUNTMODE ||
                    xeConditionNodeTemp.Name == Resources.STR_XML_LOGFULLMODE || 
                    xeConditionNodeTemp.Name == Resources.STR_XML_TRANSMITCARDTABLE ||
                    xeConditionNodeTemp.Name == Resources.STR_XML_CARDSECONDAUTHABLE || 
                    xeConditionNodeTemp.Name == Resources.STR_XML_DEVICEPASSWORD ||
                    xeConditionNodeTemp.Name == Resources.STR_XML_GUESTENABLE || 
                    xeConditionNodeTemp.Name == Resources.STR_XML_DEVICEPASSWORDMODE)
                {
                    // Each scalar setting is imported as its whole root element. Only the device
                    // password is replaced by a new element of the same name holding the decrypted
                    // text, which drops any attributes.
                    XmlElement xeReturned = GetXmlData(category, id, xeConditionNodeTemp.Name, null, null);
                    if (xeReturned != null)
                    {
                        XmlElement xeToAppend;
                        if (xeConditionNodeTemp.Name == Resources.STR_XML_DEVICEPASSWORD)
                        {
                            XmlDocument xd = new XmlDocument();
                            xeToAppend = xd.CreateElement(xeConditionNodeTemp.Name);
                            xeToAppend.InnerText = XmlUtility.GetInstance().DecryptedData(xeReturned.InnerText);
                        }
                        else
                        {
                            xeToAppend = xeReturned;
                        }

                        // ImportNode makes a deep copy into xdresult. The returned nodes belong to
                        // other documents and could not be appended directly.
                        result.AppendChild(xdresult.ImportNode(xeToAppend, true));
                    }
                }
            }

            // When no condition produced any data, the result is null rather than an empty printer
            // element.
            if (result.ChildNodes.Count == 0)
            {
                return null;
            }
            else
            {
                return result;
            }
        }
        
        /// <summary>
        /// This method is used to get actual restriction in the condition of category and 'id'.
        /// </summary>
        /// <param name="condition">
        /// condition, condition.
        /// Which acl items(user,acl down...) will be get, and 'id'.
        /// </param>
        /// <param name="category">category, category.</param>
        /// <param name="id">id, value in SettingInfo_Key.</param>
        /// <returns>result, The xml data of restriction corresponding to the conditions entered</returns>
        public XmlElement GetRestrictionForStandardMode(XmlElement condition, string category, string id)
        {
            XmlDocument xdresult = new XmlDocument();
            string sTemp;
            if (category == Resources.STR_XML_PRINTERGROUPSETTING)
            {
                sTemp = Resources.STR_XML_PRINTERGROUP;
            }
            else
            {
                sTemp = Resources.STR_XML_PRINTER;
            }

            XmlElement result = xdresult.CreateElement(sTemp);
            result.SetAttribute(Resources.STR_XML_ID, id);

            foreach (XmlElement xeConditionNodeTemp in condition.ChildNodes)
            {
                // These user-directory entries are read through GetXmlDataForStandardMode and
                // copied raw. Unlike in GetRestriction, users and user groups keep their compact
                // numeric ACL form.
                if (xeConditionNodeTemp.Name == Resources.STR_XML_USERS || 
                    xeConditionNodeTemp.Name == Resources.STR_XML_USERGROUPS || 
                    xeConditionNodeTemp.Name == Resources.STR_XML_LOCALUSERS ||
                    xeConditionNodeTemp.Name == Resources.STR_XML_LOCALGROUPS ||
                    xeConditionNodeTemp.Name == Resources.STR_XML_ROLES ||
                    xeConditionNodeTemp.Name == Resources.STR_XML_LDAPAUTHSETUP || 
                    xeConditionNodeTemp.Name == Resources.STR_XML_SUPPORTEDPERMISSIONS)
                {
                    XmlElement xeReturned = GetXmlDataForStandardMode(category, id, xeConditionNodeTemp.Name, null, null);
                    if (xeReturned != null)
                    {
                        if (xeReturned.InnerText == Resources.STR_XML_DISABLE)
                        {
                            result.AppendChild(xdresult.ImportNode(xeReturned, true));
                        }
                        else
                        {
                            foreach (XmlElement xeActTemp in xeReturned.ChildNodes)
                            {
                                // Each role is first imported into xdresult, and members are
                                // appended to that copy. The role element read from the store is
                                // left unchanged.
                                if (xeConditionNodeTemp.Name == Resources.STR_XML_ROLES)
                                {
                                    XmlElement xeRole;
                                    xeRole = (XmlElement)xdresult.ImportNode(xeActTemp, true);

                                    // Both user lists are read again from the store for every
                                    // role. Users become user members and local users become
                                    // local-user members, and users always come first within a
                                    // role.
                                    XmlElement xeTemp = GetXmlDataForStandardMode(category, id, Resources.STR_XML_USERS, null, null);
                                    AddMembersToRole(xeTemp, xeActTemp, xdresult, Resources.STR_XML_USERMEMBER, xeRole);

                                    XmlElement xeTemp1 = GetXmlDataForStandardMode(category, id, Resources.STR_XML_LOCALUSERS, null, null);
                                    AddMembersToRole(xeTemp1, xeActTemp, xdresult, Resources.STR_XML_LOCALUSERMEMBER, xeRole);

                                    result.AppendChild(xeRole);
                                }
                                else
                                {
                                    result.AppendChild(xdresult.ImportNode(xeActTemp, true));
                                }
                            }
                        }
                    }
                }
                else if (xeConditionNodeTemp.Name == Resources.STR_XML_PINS ||
                    xeConditionNodeTemp.Name == Resources.STR_XML_LOGINS ||
                    xeConditionNodeTemp.Name == Resources.STR_XML_APPLICATIONS ||
                    xeConditionNodeTemp.Name == Resources.STR_XML_DOCUMENTS ||
                    xeConditionNodeTemp.Name == Resources.STR_XML_HOSTS ||
                    xeConditionNodeTemp.Name == Resources.STR_XML_NAMEPINS ||
                    xeConditionNodeTemp.Name == Resources.STR_XML_NAMEPASSWORDS ||
                    xeConditionNodeTemp.Name == Resources.STR_XML_REASONABLEINTERVAL)
                {
                    // PINs and the remaining lists follow the GetRestriction path, with ACL
                    // expansion through GetXmlData and decryption of name-password values.
                    XmlElement xeReturned = GetXmlData(category, id, xeConditionNodeTemp.Name, null, null);
                    if (xeReturned != null)
                    {
                        if (xeReturned.InnerText == Resources.STR_XML_DISABLE)
                        {
                            result.AppendChild(xdresult.ImportNode(xeReturned, true));
                        }
                        else
                        {
                            foreach (XmlElement xeActTemp in xeReturned.ChildNodes)
                            {
                                if (xeConditionNodeTemp.Name == Resources.STR_XML_NAMEPASSWORDS)
                                {
                                    XmlDocument xd = new XmlDocument();
                                    XmlElement xeNew = xd.CreateElement(xeActTemp.Name);
                                    xeNew.SetAttribute(Resources.STR_XML_ID, xeActTemp.GetAttribute(Resources.STR_XML_ID));
                                    xeNew.InnerText = XmlUtility.GetInstance().DecryptedData(xeActTemp.InnerText);

                                    result.AppendChild(xdresult.ImportNode(xeNew, true));
                                }
                                else
                                {
                                    result.AppendChild(xdresult.ImportNode(xeActTemp, true));
                                }
                            }
                        }
                    }
                }
                else if (xeConditionNodeTemp.Name == Resources.STR_XML_PRINTCONTROL ||
                    xeConditionNodeTemp.Name == Resources.STR_XML_PRINTPOLICY ||
                    xeConditionNodeTemp.Name == Resources.STR_XML_PANELACCESSCONTROL ||
                    xeConditionNodeTemp.Name == Resources.STR_XML_PANELAUTHMETHOD ||
                    xeConditionNodeTemp.Name == Resources.STR_XML_ACCESSCONTROLMODE ||
                    xeConditionNodeTemp.Name == Resources.STR_XML_JOBACCOUNTMODE ||
                    xeConditionNodeTemp.Name == Resources.STR_XML_LOGFULLMODE ||
                    xeConditionNodeTemp.Name == Resources.STR_XML_TRANSMITCARDTABLE ||
                    xeConditionNodeTemp.Name == Resources.STR_XML_CARDSECONDAUTHABLE ||
                    xeConditionNodeTemp.Name == Resources.STR_XML_DEVICEPASSWORD ||
                    xeConditionNodeTemp.Name == Resources.STR_XML_GUESTENABLE ||
                    xeConditionNodeTemp.Name == Resources.STR_XML_DEVICEPASSWORDMODE)
                {
                    // Scalar settings are handled exactly as in GetRestriction, including
                    // decryption of the device password into a new element.
                    XmlElement xeReturned = GetXmlData(category, id, xeConditionNodeTemp.Name, null, null);
                    if (xeReturned != null)
                    {
                        XmlElement xeToAppend;
                        if (xeConditionNodeTemp.Name == Resources.STR_XML_DEVICEPASSWORD)
                        {
                            XmlDocument xd = new XmlDocument();
                            xeToAppend = xd.CreateElement(xeConditionNodeTemp.Name);
                            xeToAppend.InnerText = XmlUtility.GetInstance().DecryptedData(xeReturned.InnerText);
                        }
                        else
                        {
                            xeToAppend = xeReturned;
                        }

                        result.AppendChild(xdresult.ImportNode(xeToAppend, true));
                    }
                }
            }

            // When no condition produced any data, the result is null.
            if (result.ChildNodes.Count == 0)
            {
                return null;
            }
            else
            {
                return result;
            }
        }

        /// <summary>
        /// This method is used to get device id list.If failed, then return null.
        /// </summary>
        /// <param name="setting">setting, setting.</param>
        /// <param name="name">name, name.</param>
        /// <param name="id">id, id.</param>
        /// <returns>
        /// List of device id.
        /// </returns>
        public List<int> GetDeviceIDList(string setting, string name, string id)
        {
            List<int> result = new List<int>();

            List<SettingInfo> lSettingInfo;
            try
            {
                // Reads every row stored under the setting. Any exception, or a null list, gives
                // null.
                lSettingInfo = SettingFactory.GetInstance().GetComponent().GetNormalSetting(setting);
            }
            catch
            {
                return null;
            }

            if (lSettingInfo == null)
            {
                return null;
            }

            foreach (SettingInfo info in lSettingInfo)
            {
                // There are three cases. When name and id are both null, every row key is listed.
                // When name is non-empty and id is non-null, a row is kept only if its name entry
                // parses to a root whose text equals id. Any other combination matches no rows.
                if (name == null && id == null)
                {
                    // Row keys must be decimal integers. int.Parse throws otherwise, and the
                    // exception leaves the method.
                    result.Add(int.Parse(info.Key));
                }
                else if (name != null && name != string.Empty
                    && id != null
                    && info.Info.ContainsKey(name)
                    && info.Info[name] != null && info.Info[name] != string.Empty)
                {
                    XmlDocument xd = new XmlDocument();
                    xd.XmlResolver = null;
                    xd.PreserveWhitespace = true;
                    xd.Load(new StringReader(info.Info[name]));
                    
                    // InnerText joins the text of all descendants. A root with nested elements is
                    // therefore compared using that joined text.
                    if (xd.DocumentElement != null && xd.DocumentElement.InnerText == id)
                    {
                        result.Add(int.Parse(info.Key));
                    }
                }
            }

            // An empty result is reported as null, the same as a failed read. Null therefore
            // stands both for no matches and for a store error.
            if (result.Count == 0)
            {
                return null;
            }

            return result;
        }

        /// <summary>
        /// This method is used to accquire user property by using common setting empty group.
        /// </summary>
        /// <param name="settingname">
        /// settingname, 
        /// Setting name must be range from '$UserRestrictionSetting$' or '$UserGroupRestrictionSetting$'.
        /// </param>
        /// <param name="uid">uid, user index.</param>
        /// <returns>
        /// User property in dictionary type.
        /// </returns>
        public Dictionary<string, string> AcquireUserProperty(string settingname, int uid)
        {
            SettingInfo info;
            try
            {
                // The user index is formatted with the invariant culture, so the row key is plain
                // digits: 42 becomes "42" and -3 becomes "-3".
                info = SettingFactory.GetInstance().GetComponent().GetNormalSetting(settingname, uid.ToString(CultureInfo.InvariantCulture));
            }
            catch
            {
                return null;
            }
            // Only the store read is guarded. Every lookup below uses the dictionary indexer, so a
            // row that lacks any entry read here throws KeyNotFoundException out of the method.
            if (info != null)
            {
                Dictionary<string, string> dInfo = new Dictionary<string, string>();
                // Group processing is included only for the user setting. Any value other than the
                // recognized on and off values is replaced by on.
                if (settingname == Resources.STR_XML_USERSETTING)
                {
                    if (info.Info[Resources.STR_XML_GROUPPROCESS] != Resources.STR_XML_GROUPPROCESSON 
                        && info.Info[Resources.STR_XML_GROUPPROCESS] != Resources.STR_XML_GROUPPROCESSOFF)
                    {
                        dInfo.Add(Resources.STR_XML_GROUPPROCESS, Resources.STR_XML_GROUPPROCESSON);
                    }
                    else
                    {
                        dInfo.Add(Resources.STR_XML_GROUPPROCESS, info.Info[Resources.STR_XML_GROUPPROCESS]);
                    }
                }

                // Enable flags accept only STR_XML_ONE or STR_XML_ZERO. Anything else, including
                // an empty value, becomes STR_XML_ZERO. Cost, staple and usage-mail-before-expiry
                // follow the same rule.
                if (info.Info[Resources.STR_XML_PAPERENABLE] != Resources.STR_XML_ONE && info.Info[Resources.STR_XML_PAPERENABLE] != Resources.STR_XML_ZERO)
                {
                    dInfo.Add(Resources.STR_XML_PAPERENABLE, Resources.STR_XML_ZERO);
                }
                else
                {
                    dInfo.Add(Resources.STR_XML_PAPERENABLE, info.Info[Resources.STR_XML_PAPERENABLE]);
                }

                // The second value paired with each enable flag is copied without any check.
                dInfo.Add(Resources.STR_XML_PAPER2, info.Info[Resources.STR_XML_PAPER2]);

                if (info.Info[Resources.STR_XML_COSTENABLE] != Resources.STR_XML_ONE && info.Info[Resources.STR_XML_COSTENABLE] != Resources.STR_XML_ZERO)
                {
                    dInfo.Add(Resources.STR_XML_COSTENABLE, Resources.STR_XML_ZERO);
                }
                else
                {
                    dInfo.Add(Resources.STR_XML_COSTENABLE, info.Info[Resources.STR_XML_COSTENABLE]);
                }

                dInfo.Add(Resources.STR_XML_COST2, info.Info[Resources.STR_XML_COST2]);

                if (info.Info[Resources.STR_XML_STAPLEENABLE] != Resources.STR_XML_ONE && info.Info[Resources.STR_XML_STAPLEENABLE] != Resources.STR_XML_ZERO)
                {
                    dInfo.Add(Resources.STR_XML_STAPLEENABLE, Resources.STR_XML_ZERO);
                }
                else
                {
                    dInfo.Add(Resources.STR_XML_STAPLEENABLE, info.Info[Resources.STR_XML_STAPLEENABLE]);
                }

                dInfo.Add(Resources.STR_XML_STAPLE2, info.Info[Resources.STR_XML_STAPLE2]);
                
                // The mail switches accept only their own on and off values. Any other value
                // becomes off.
                if (info.Info[Resources.STR_XML_EXCEEDLIMITMAIL] != Resources.STR_XML_EXCEEDLIMITMAILON
                    && info.Info[Resources.STR_XML_EXCEEDLIMITMAIL] != Resources.STR_XML_EXCEEDLIMITMAILOFF)
                {
                    dInfo.Add(Resources.STR_XML_EXCEEDLIMITMAIL, Resources.STR_XML_EXCEEDLIMITMAILOFF);
                }
                else
                {
                    dInfo.Add(Resources.STR_XML_EXCEEDLIMITMAIL, info.Info[Resources.STR_XML_EXCEEDLIMITMAIL]);
                }

                if (info.Info[Resources.STR_XML_RESETMAIL] != Resources.STR_XML_RESETMAILON
                    && info.Info[Resources.STR_XML_RESETMAIL] != Resources.STR_XML_RESETMAILOFF)
                {
                    dInfo.Add(Resources.STR_XML_RESETMAIL, Resources.STR_XML_RESETMAILOFF);
                }
                else
                {
                    dInfo.Add(Resources.STR_XML_RESETMAIL, info.Info[Resources.STR_XML_RESETMAIL]);
                }

                // Term unit keeps month, week or day. Anything else becomes STR_XML_TERMUNITNONE,
                // so a stored none value also stays none.
                if (info.Info[Resources.STR_XML_TERMUNIT] != Resources.STR_XML_TERMUNITMONTH
                    && info.Info[Resources.STR_XML_TERMUNIT] != Resources.STR_XML_TERMUNITWEEK
                    && info.Info[Resources.STR_XML_TERMUNIT] != Resources.STR_XML_TERMUNITDAY)
                {
                    dInfo.Add(Resources.STR_XML_TERMUNIT, Resources.STR_XML_TERMUNITNONE);
                }
                else
                {
                    dInfo.Add(Resources.STR_XML_TERMUNIT, info.Info[Resources.STR_XML_TERMUNIT]);
                }
                
                // Term and expire day are copied exactly as stored, with no range check.
                dInfo.Add(Resources.STR_XML_TERM, info.Info[Resources.STR_XML_TERM]);
                
                dInfo.Add(Resources.STR_XML_EXPIREDAY, info.Info[Resources.STR_XML_EXPIREDAY]);
                
                // Carry-over uses the same on/off rule, defaulting to off.
                if (info.Info[Resources.STR_XML_CARRYOVER] != Resources.STR_XML_CARRYOVERON 
                    && info.Info[Resources.STR_XML_CARRYOVER] != Resources.STR_XML_CARRYOVEROFF)
                {
                    dInfo.Add(Resources.STR_XML_CARRYOVER, Resources.STR_XML_CARRYOVEROFF);
                }
                else
                {
                    dInfo.Add(Resources.STR_XML_CARRYOVER, info.Info[Resources.STR_XML_CARRYOVER]);
                }

                // Limit-value priority is included only for the user-group setting.
                if (settingname == Resources.STR_XML_USERGROUPSETTING)
                {
                    dInfo.Add(Resources.STR_XML_LIMITVALUEPRIORITY, info.Info[Resources.STR_XML_LIMITVALUEPRIORITY]);
                }

                if (info.Info[Resources.STR_XML_USAGEMAILBEFOREEXPIREENABLE] != Resources.STR_XML_ONE && info.Info[Resources.STR_XML_USAGEMAILBEFOREEXPIREENABLE] != Resources.STR_XML_ZERO)
                {
                    dInfo.Add(Resources.STR_XML_USAGEMAILBEFOREEXPIREENABLE, Resources.STR_XML_ZERO);
                }
                else
                {
                    dInfo.Add(Resources.STR_XML_USAGEMAILBEFOREEXPIREENABLE, info.Info[Resources.STR_XML_USAGEMAILBEFOREEXPIREENABLE]);
                }
                // The usage-mail term and the latest reset date are copied unchecked.
                dInfo.Add(Resources.STR_XML_USAGEMAILBEFOREEXPIRETERM, info.Info[Resources.STR_XML_USAGEMAILBEFOREEXPIRETERM]);
                dInfo.Add(Resources.STR_XML_LATESTRESETUSAGEDATE, info.Info[Resources.STR_XML_LATESTRESETUSAGEDATE]);
                
                // The returned dictionary is newly built. Changes the caller makes to it do not
                // reach the stored row until written back.
                return dInfo;
            }

            // A row that is missing from the store gives null.
            return null;
        }
        #endregion
    }
}
