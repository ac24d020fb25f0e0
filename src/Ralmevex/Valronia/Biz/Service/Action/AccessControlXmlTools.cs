/*
 * Merges access-control settings from an imported printer setting into the matching server-side
 * setting node. Each method gets the server node and the imported node, whose text is itself a
 * serialized XML document. It parses both, folds the imported entries into the server document and
 * writes the result back as the server node's text. When the server text is empty, the imported
 * text is copied over unchanged. Any exception is logged and leaves the server node unchanged,
 * because the write-back is the last step in every try block.
 */
using System;
using System.Data;
using System.Xml;
using System.Globalization;
using Ralmevex.Valronia.Biz.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.Collect;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Setting;
using System.Data.SqlClient;
using Ralmevex.Valronia.Biz.Common.Authentication;

namespace Ralmevex.Valronia.Biz.Service.Action {
    using Log = Ralmevex.Valronia.Biz.SystemMonitor.Log;
    /// <summary>
    /// Specifies a class name.
    /// </summary>
    public class AccessControlXmlTools
    {
        // Element names of the access lists in the printer and printer group setting XML.
        internal const string UserTag = "users";
        internal const string UserGroupTag = "usergroups";
        internal const string PinTag = "pins";
        internal const string LoginTag = "logins";
        internal const string ApplicationTag = "applications";
        internal const string DocumentTag = "documents";
        internal const string HostTag = "hosts";
        internal const string LdapauthsetupTag = "ldapauthsetup";
        internal const string LocalgroupsTag = "localgroups";
        internal const string LocalusersTag = "localusers";
        internal const string NamepasswordsTag = "namepasswords";
        internal const string NamepinsTag = "namepins";
        internal const string RolesTag = "roles";
        internal const string SupportedpermissionsTag = "supportedpermissions";

        /// <summary>
        /// Functions of an access control list; the item value is the upper-case name.
        /// </summary>
        internal enum AccessControlList
        {
            Print,
            PrintInMono,
            ColorPrint,
            Copy,
            ColorCopy,
            FaxSend,
            ScanToEmail,
            ScanToFaxServer,
            ScanToInternetFax,
            ScanToNetworkPC,
            ScanToUSBMemory,
            USBMemoryToPrint,
            USBMemoryToColorPrint
        }

        //AccessControl
        internal static void AccessControlMerge(XmlNode targetNode, XmlNode xmlImportPropertyNode)
        {
            // Replace-or-append merge keyed by the id attribute. An imported item whose id matches
            // a server item replaces that item's whole inner XML. An unmatched item becomes a new
            // server element. Server items missing from the import are kept, so the result is the
            // union of both lists, with the import winning on shared ids.
            try
            {
                XmlDocument mxSonganXmlDoc = new XmlDocument();
                XmlDocument serverXmlDoc = new XmlDocument();

                if (!string.IsNullOrEmpty(xmlImportPropertyNode.InnerText))
                {
                    mxSonganXmlDoc.LoadXml(xmlImportPropertyNode.InnerText);
                }

                // With no server value there is nothing to merge into, so the imported text is
                // taken as is, even if it is empty too.
                if (!string.IsNullOrEmpty(targetNode.InnerText))
                {
                    serverXmlDoc.LoadXml(targetNode.InnerText);
                }
                else
                {
                    targetNode.InnerText = xmlImportPropertyNode.InnerText;
                    return;
                }

                // The server root is looked up by the list name itself, for example /users, and
                // new items are appended to it.
                XmlNode serverxmlRootNode = serverXmlDoc.SelectSingleNode("/" + targetNode.Name); 
                // Item elements are named by dropping the last character of the list name, so a
                // targetNode named usergroups gives the path /usergroups/usergroup.
                XmlNodeList xlmRestrictionNodeList= mxSonganXmlDoc.SelectNodes("/" + targetNode.Name + "/" + targetNode.Name.Substring(0, targetNode.Name.Length - 1));
                XmlNodeList serverRestrictionNodeList = serverXmlDoc.SelectNodes("/" + targetNode.Name + "/" + targetNode.Name.Substring(0, targetNode.Name.Length - 1));
                
                if (xlmRestrictionNodeList != null)
                {
                    foreach (XmlNode node in xlmRestrictionNodeList)
                    {
                        XmlElement serverItem = null;
                        if (node.Attributes != null)
                        {
                            // If an imported item has no id attribute, the indexer yields null and
                            // reading Value throws, which aborts the whole merge through the
                            // catch.
                            string id = node.Attributes["id"].Value;
                            if (serverRestrictionNodeList != null)
                                foreach (XmlNode serverNode in serverRestrictionNodeList)
                                {
                                    // The first server item with the same id wins, and later
                                    // server items with that id are not touched.
                                    if (serverNode.Attributes != null && serverNode.Attributes["id"].Value == id)
                                    {
                                        serverItem = (XmlElement)serverNode;
                                        break;
                                    }
                                }
                            if (serverItem != null)
                            {
                                // Only the content is replaced; the attributes already on the
                                // server element stay as they were.
                                serverItem.InnerXml = node.InnerXml;
                            }
                            else
                            {
                                // A new item gets only the id attribute from the imported element,
                                // so any other attributes on it are not carried over, and it is
                                // placed after the existing server items.
                                serverItem = serverXmlDoc.CreateElement(targetNode.Name.Substring(0, targetNode.Name.Length - 1));
                                serverItem.SetAttribute("id", id);
                                serverItem.InnerXml = node.InnerXml;
                                // When the server document's root is not named like targetNode,
                                // new items are built but never attached, so they are missing from
                                // the written-back text.
                                if (serverxmlRootNode != null)
                                {
                                    serverxmlRootNode.AppendChild(serverItem);
                                }
                            }


                        }
                    }
                }

                // Assigning InnerText stores the serialized document as escaped text, the same
                // form that was parsed at the start.
                targetNode.InnerText = serverXmlDoc.InnerXml.ToString(CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
                // Failures are logged under the DoImportPrinterSetting category with the list name
                // and no separator, for example userserror.
                Log.WriteLogByTime("DoImportPrinterSetting", targetNode.Name +"error." , e.Message);
            }

        }
        //SupportedpermissionsMerge
        internal static void AccessControlSupportedpermissionsMerge(XmlNode targetNode, XmlNode xmlImportPropertyNode)
        {
            // Imported entries take effect only when the server value is empty. Otherwise the
            // server document is written back re-serialized. A parse failure in either text is
            // logged, and the server node keeps its value.
            try
            {
                XmlDocument mxSonganXmlDoc = new XmlDocument();
                XmlDocument serverXmlDoc = new XmlDocument();

                if (!string.IsNullOrEmpty(xmlImportPropertyNode.InnerText))
                {
                    mxSonganXmlDoc.LoadXml(xmlImportPropertyNode.InnerText);
                }

                if (!string.IsNullOrEmpty(targetNode.InnerText))
                {
                    serverXmlDoc.LoadXml(targetNode.InnerText);
                }
                else
                {
                    targetNode.InnerText = xmlImportPropertyNode.InnerText;
                    return;
                }

                targetNode.InnerText = serverXmlDoc.InnerXml;
            }
            catch (Exception e)
            {
                Log.WriteLogByTime("DoImportPrinterSetting", targetNode.Name + "error.", e.Message);
            }
        }
        //LDAPMerge
        internal static void AccessControlLDAPMerge(XmlNode targetNode, XmlNode xmlImportPropertyNode)
        {
            // Works on one settings element nested under a root of the same name, for example
            // /ldapauthsetup/ldapauthsetup. If the imported element has any rule children, its
            // entire content replaces the server's. Otherwise each imported child sets the text of
            // the first same-named server child, or is appended when the server has none, and
            // children found only on the server are kept.
            try
            {
                XmlDocument mxSonganXmlDoc = new XmlDocument();
                XmlDocument serverXmlDoc = new XmlDocument();

                if (!string.IsNullOrEmpty(xmlImportPropertyNode.InnerText))
                {
                    mxSonganXmlDoc.LoadXml(xmlImportPropertyNode.InnerText);
                }

                if (!string.IsNullOrEmpty(targetNode.InnerText))
                {
                    serverXmlDoc.LoadXml(targetNode.InnerText);
                }
                else
                {
                    targetNode.InnerText = xmlImportPropertyNode.InnerText;
                    return;
                }
                
                XmlNode xlmRootNode = mxSonganXmlDoc.SelectSingleNode("/" + targetNode.Name + "/" + targetNode.Name);
                XmlNode serverRootNode = serverXmlDoc.SelectSingleNode("/" + targetNode.Name + "/" + targetNode.Name);
                // If either document lacks the nested element, the resulting null is dereferenced;
                // this is caught and logged, and targetNode is left unchanged.
                XmlNodeList xlmRuleNodeList = xlmRootNode.SelectNodes("rule");
                //Rule
                if (xlmRuleNodeList!=null && xlmRuleNodeList.Count>0 )
                {
                    // Rules are not merged one by one: when the import brings any rule, its whole
                    // content, non-rule children included, replaces the server element's content.
                    serverRootNode.InnerXml = xlmRootNode.InnerXml;
                }
                else 
                {
                    // Without imported rules the server's own rules survive, since only children
                    // named in the import are touched.
                    foreach (XmlNode node in xlmRootNode.ChildNodes)
                    {
                        if (node.Name != "rule")
                        {
                            // The child name is used as a relative XPath, so only the first server
                            // child with that name is updated.
                            XmlNode serverNode = serverRootNode.SelectSingleNode(node.Name);
                            if (serverNode != null)
                            {
                                // Only text is copied, so a server child that had nested elements
                                // ends up holding just the imported child's text.
                                serverNode.InnerText = node.InnerText;
                            }
                            else
                            {
                                XmlElement xeNode = serverXmlDoc.CreateElement(node.Name);
                                xeNode.InnerText = node.InnerText;
                                serverRootNode.AppendChild(xeNode);
                            }
                        }
                        else
                        {
                            XmlElement xele = serverXmlDoc.CreateElement(targetNode.Name);
                            xele.InnerXml = node.InnerXml;
                            if (serverRootNode != null)
                            {
                                serverRootNode.AppendChild(xele);
                            }
                        }
                    }
                }

                targetNode.InnerText = serverXmlDoc.InnerXml;
            }
            catch (Exception e)
            {
                Log.WriteLogByTime("DoImportPrinterSetting", targetNode.Name + "error.", e.Message);
            }
        }
        //LocalUsersMerge
        internal static void AccessControlLocalUsersMerge(XmlNode targetNode, XmlNode xmlImportPropertyNode)
        {
            // Merges local users keyed by id, with their assignedpin as a guard. A user found by
            // id is merged field by field only when its PIN is unchanged. A user with a new id is
            // added only if its PIN is not already taken on the server.
            try
            {
                XmlDocument mxSonganXmlDoc = new XmlDocument();
                XmlDocument serverXmlDoc = new XmlDocument();

                if (!string.IsNullOrEmpty(xmlImportPropertyNode.InnerText))
                {
                    mxSonganXmlDoc.LoadXml(xmlImportPropertyNode.InnerText);
                }

                if (!string.IsNullOrEmpty(targetNode.InnerText))
                {
                    serverXmlDoc.LoadXml(targetNode.InnerText);
                }
                else
                {
                    targetNode.InnerText = xmlImportPropertyNode.InnerText;
                    return;
                }

                XmlNode serverxmlRootNode = serverXmlDoc.SelectSingleNode("/" + targetNode.Name); 
                XmlNodeList xlmRestrictionNodeList= mxSonganXmlDoc.SelectNodes("/" + targetNode.Name + "/" + targetNode.Name.Substring(0, targetNode.Name.Length - 1));
                XmlNodeList serverRestrictionNodeList = serverXmlDoc.SelectNodes("/" + targetNode.Name + "/" + targetNode.Name.Substring(0, targetNode.Name.Length - 1));
                // An imported or server item lacking an id attribute throws here and aborts the
                // merge through the catch, leaving targetNode unchanged.
                foreach (XmlNode node in xlmRestrictionNodeList)
                {
                    XmlElement serverItem = null;
                    string id = node.Attributes["id"].Value;
                    foreach (XmlNode serverNode in serverRestrictionNodeList)
                    {
                        if (serverNode.Attributes["id"].Value == id)
                        {
                            serverItem = (XmlElement)serverNode;
                            break;
                        }
                    }
                    //新旧pin相同
                    if (serverItem != null)
                    {
                        XmlNode serverPinNode = serverItem.SelectSingleNode("assignedpin");
                        XmlNode importPinNode = node.SelectSingleNode("assignedpin");
                        // A missing assignedpin compares as null, so two items that both lack one
                        // count as matching. For example, server id 7 with PIN 1234 and imported
                        // id 7 with PIN 5678 leaves the server item untouched.
                        if ((serverPinNode == null ? null : serverPinNode.InnerText) == (importPinNode == null ? null : importPinNode.InnerText))
                        {
                            // Matching items are merged child by child: the first same-named
                            // server child gets the imported text, missing children are appended,
                            // and children found only on the server survive.
                            foreach (XmlNode childnode in node.ChildNodes)
                            {
                                XmlNode tmpNode = serverItem.SelectSingleNode(childnode.Name);
                                if (tmpNode!=null)
                                {
                                    tmpNode.InnerText = childnode.InnerText;
                                }
                                else
                                {
                                    XmlElement xeNode = serverXmlDoc.CreateElement(childnode.Name);
                                    xeNode.InnerText = childnode.InnerText;
                                    serverItem.AppendChild(xeNode);
                                }
                            }
                        }
                    }
                    else
                    {
                        // An imported user with a new id is added only when no server user has the
                        // same non-null assignedpin text. For example, imported id 9 with PIN 1234
                        // is skipped while server id 7 holds 1234, and an imported user without
                        // assignedpin is always added.
                        bool flag = true;
                        foreach (XmlNode serverNode in serverRestrictionNodeList)
                        {
                            XmlNode serverPinNode = serverNode.SelectSingleNode("assignedpin");
                            XmlNode importPinNode = node.SelectSingleNode("assignedpin");
                            if (serverPinNode != null && importPinNode != null && serverPinNode.InnerText == importPinNode.InnerText)
                            {
                                flag = false;
                                break;
                            }
                        }
                        if (flag)
                        {
                            // New users keep only the id attribute from the imported element, plus
                            // its full inner XML.
                            serverItem = serverXmlDoc.CreateElement(targetNode.Name.Substring(0, targetNode.Name.Length - 1));
                            serverItem.SetAttribute("id", id);
                            serverItem.InnerXml = node.InnerXml;
                            serverxmlRootNode.AppendChild(serverItem);
                        }
                    }
                }

                targetNode.InnerText = serverXmlDoc.InnerXml;
            }
            catch (Exception e)
            {
                Log.WriteLogByTime("DoImportPrinterSetting", targetNode.Name + "error.", e.Message);
            }
        }
        //RoleMerge
        internal static void AccessControlRoleMerge(XmlNode targetNode, XmlNode xmlImportPropertyNode)
        {
            // Same id-keyed replace-or-append merge as AccessControlMerge. Here an item on either
            // side that lacks its id attribute throws and is logged, and targetNode keeps its
            // value.
            try
            {
                XmlDocument mxSonganXmlDoc = new XmlDocument();
                XmlDocument serverXmlDoc = new XmlDocument();

                if (!string.IsNullOrEmpty(xmlImportPropertyNode.InnerText))
                {
                    mxSonganXmlDoc.LoadXml(xmlImportPropertyNode.InnerText);
                }

                if (!string.IsNullOrEmpty(targetNode.InnerText))
                {
                    serverXmlDoc.LoadXml(targetNode.InnerText);
                }
                else
                {
                    targetNode.InnerText = xmlImportPropertyNode.InnerText;
                    return;
                }

                XmlNode serverxmlRootNode = serverXmlDoc.SelectSingleNode("/" + targetNode.Name);
                XmlNodeList xlmRestrictionNodeList = mxSonganXmlDoc.SelectNodes("/" + targetNode.Name + "/" + targetNode.Name.Substring(0, targetNode.Name.Length - 1));
                XmlNodeList serverRestrictionNodeList = serverXmlDoc.SelectNodes("/" + targetNode.Name + "/" + targetNode.Name.Substring(0, targetNode.Name.Length - 1));
                foreach (XmlNode node in xlmRestrictionNodeList)
                {
                    XmlElement serverItem = null;
                    string id = node.Attributes["id"].Value;
                    foreach (XmlNode serverNode in serverRestrictionNodeList)
                    {
                        if (serverNode.Attributes["id"].Value == id)
                        {
                            serverItem = (XmlElement)serverNode;
                            break;
                        }
                    }
                    if (serverItem != null)
                    {
                        serverItem.InnerXml = node.InnerXml;
                    }
                    else
                    {
                        serverItem = serverXmlDoc.CreateElement(targetNode.Name.Substring(0, targetNode.Name.Length - 1));
                        serverItem.SetAttribute("id", id);
                        serverItem.InnerXml = node.InnerXml;
                        // New roles are left out of the written-back text if the server root
                        // element is not named like targetNode.
                        if (serverxmlRootNode != null)
                        {
                            serverxmlRootNode.AppendChild(serverItem);
                        }
                    }


                }

                targetNode.InnerText = serverXmlDoc.InnerXml.ToString();
            }
            catch (Exception e)
            {
                Log.WriteLogByTime("DoImportPrinterSetting", targetNode.Name + "error.", e.Message);
            }

        }
        //NamePinsAndNamePasswords
        internal static void AccessNamePinsAndNamePasswordsMerge(XmlNode targetNode, XmlNode xmlImportPropertyNode)
        {

            // Same id-keyed replace-or-append merge as AccessControlMerge. Here a server root not
            // named like targetNode makes the append throw, so the merge is logged as failed
            // instead of new items being dropped.
            try
            {
                XmlDocument mxSonganXmlDoc = new XmlDocument();
                XmlDocument serverXmlDoc = new XmlDocument();

                if (!string.IsNullOrEmpty(xmlImportPropertyNode.InnerText))
                {
                    mxSonganXmlDoc.LoadXml(xmlImportPropertyNode.InnerText);
                }

                if (!string.IsNullOrEmpty(targetNode.InnerText))
                {
                    serverXmlDoc.LoadXml(targetNode.InnerText);
                }
                else
                {
                    targetNode.InnerText = xmlImportPropertyNode.InnerText;
                    return;
                }

                XmlNode serverxmlRootNode = serverXmlDoc.SelectSingleNode("/" + targetNode.Name); 
                XmlNodeList xlmRestrictionNodeList= mxSonganXmlDoc.SelectNodes("/" + targetNode.Name + "/" + targetNode.Name.Substring(0, targetNode.Name.Length - 1));
                XmlNodeList serverRestrictionNodeList = serverXmlDoc.SelectNodes("/" + targetNode.Name + "/" + targetNode.Name.Substring(0, targetNode.Name.Length - 1));
                foreach (XmlNode node in xlmRestrictionNodeList)
                {
                    XmlElement serverItem = null;
                    string id = node.Attributes["id"].Value;
                    foreach (XmlNode serverNode in serverRestrictionNodeList)
                    {
                        if (serverNode.Attributes["id"].Value == id)
                        {
                            serverItem = (XmlElement)serverNode;
                            break;
                        }
                    }
                    if (serverItem != null)
                    {
                        serverItem.InnerXml = node.InnerXml;
                    }
                    else
                    {
                        serverItem = serverXmlDoc.CreateElement(targetNode.Name.Substring(0, targetNode.Name.Length - 1));
                        serverItem.SetAttribute("id", id);
                        serverItem.InnerXml = node.InnerXml;
                        serverxmlRootNode.AppendChild(serverItem);
                    }
                }

                targetNode.InnerText = serverXmlDoc.InnerXml.ToString();
            }
            catch (Exception e)
            {
                Log.WriteLogByTime("DoImportPrinterSetting", targetNode.Name + "error.", e.Message);
            }
        }
    }
}
