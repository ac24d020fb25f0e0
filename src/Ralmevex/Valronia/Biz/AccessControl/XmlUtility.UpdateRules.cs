/*
 * Computes the differences between a requested access restriction (arSpec) and its stored
 * counterpart (arDB) and writes them onto arSpec.Attributes as extra XML strings. Rules are
 * compared as triples of key text, value text and assigned role id. Requested rules with no match
 * become additions, and stored rules with no match become deletions. The two member methods fill
 * one add list from the requested side and one delete list from the stored side, so every stored
 * member appears as a deletion and every requested member as an addition. Each method parses its
 * attribute strings through ConvertStringToXmlElement and only reads arDB.
 */
using System.Collections.Generic;
using System.Xml;


namespace Ralmevex.Valronia.Biz.AccessControl
{
    public partial class XmlUtility
    {
        /// <summary>
        /// Returns whether any rule must be added or removed, and leaves the add and delete lists
        /// as XML strings on arSpec.Attributes.
        /// </summary>
        public bool CheckUpdateRules(AccessRestriction arSpec, AccessRestriction arDB)
        {
            // Set to true as soon as either comparison pass finds an unmatched rule; only the full
            // comparison path below relies on it.
            bool isBeginUpdate = false;
            XmlElement specRule = ConvertStringToXmlElement(arSpec.Attributes[Properties.Resources.STR_XML_RULES]);
            XmlElement dbRule = ConvertStringToXmlElement(arDB.Attributes[Properties.Resources.STR_XML_RULES]);

            // When neither side has a non-null element with children, there is nothing to change
            // and nothing is written.
            if (specRule == null || specRule.ChildNodes.Count == 0)
            {
                if(dbRule==null || dbRule.ChildNodes.Count==0)
                    return false;
            }

            // When only the stored side has rules, the stored rules string is copied unchanged as
            // the delete list, so every stored rule is removed.
            if (specRule == null || specRule.ChildNodes.Count == 0)
            {
                if (dbRule != null && dbRule.ChildNodes.Count > 0)
                {
                    arSpec.Attributes.Add(Properties.Resources.STR_XML_RULES_DELETE, arDB.Attributes[Properties.Resources.STR_XML_RULES]);
                    return true;
                }
            }

             // When only the requested side has rules, the requested rules string itself becomes
             // the add list.
             if (specRule != null && specRule.ChildNodes.Count > 0)
             {
                 if (dbRule == null || dbRule.ChildNodes.Count == 0)
                 {
                     arSpec.Attributes.Add(Properties.Resources.STR_XML_RULES_ADD, arSpec.Attributes[Properties.Resources.STR_XML_RULES]);
                     return true;
                 }
             }

            // Past the three early exits, both rule elements are non-null and have children, so
            // the loops below can use them directly. Both result containers reuse the rules
            // element name, so their OuterXml has the same root shape as the input strings.
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement deleteRules = xmlDoc.CreateElement(Properties.Resources.STR_XML_RULES);
            XmlElement addRules = xmlDoc.CreateElement(Properties.Resources.STR_XML_RULES);
            // First pass: a requested rule with no stored rule of equal key, value and role id
            // goes to the add list.
            foreach (XmlElement rule in specRule.ChildNodes)
            {
                // A childless rule element carries no triple, so it is neither compared nor added.
                if (rule.ChildNodes.Count == 0)
                    continue;

                bool isEqual = false;
                string ldapKey = null;
                string ldapValue = null;
                string roleId = null;
                // A missing child element leaves its field null, and null equals null in the match
                // test below.
                foreach (XmlElement ruleChild in rule.ChildNodes)
                {
                    if (ruleChild.Name == Properties.Resources.STR_XML_LDAPKEY)
                    {
                        ldapKey = ruleChild.InnerText;
                    }
                    else if (ruleChild.Name == Properties.Resources.STR_XML_LDAPVALUE)
                    {
                        ldapValue = ruleChild.InnerText;
                    }
                    else if (ruleChild.Name == Properties.Resources.STR_XML_ASSIGNEDROLE)
                    {
                        roleId = ruleChild.GetAttribute(Properties.Resources.STR_XML_ID);
                    }
               }

               string dbKey = null;
               string dbValue = null;
               string dbRoleId = null;
               // Each requested rule scans all stored rules, so this pass costs the product of the
               // two rule counts.
               foreach (XmlElement rulel in dbRule.ChildNodes)
                {
                    if (rulel.ChildNodes.Count == 0)
                        continue;

                    foreach (XmlElement ruleChild in rulel.ChildNodes)
                    {
                        if (ruleChild.Name == Properties.Resources.STR_XML_LDAPKEY)
                        {
                            dbKey = ruleChild.InnerText;
                        }
                        else if (ruleChild.Name == Properties.Resources.STR_XML_LDAPVALUE)
                        {
                            dbValue = ruleChild.InnerText;
                        }
                        else if (ruleChild.Name == Properties.Resources.STR_XML_ASSIGNEDROLE)
                        {
                            dbRoleId = ruleChild.GetAttribute(Properties.Resources.STR_XML_ID);
                        }
                    }

                    // A match needs all three parts equal. C# string equality is ordinal and
                    // case-sensitive, so requested (dept, sales, 5) against stored (dept, Sales,
                    // 5) is no match. The requested rule is added here, and the stored one is
                    // deleted in the second pass.
                    if (ldapKey == dbKey && ldapValue == dbValue && roleId == dbRoleId)
                    {
                        isEqual = true;
                        break;
                    }
 
                }
                // ImportNode with a deep copy is required because the rule belongs to the document
                // parsed from the attribute string, and AppendChild rejects a node owned by
                // another document.
                if (!isEqual)
                {
                    isBeginUpdate = true;
                    addRules.AppendChild(xmlDoc.ImportNode(rule, true));
                }

            }

            // Second pass, the mirror of the first with the sides swapped: a stored rule with no
            // equal requested rule goes to the delete list.
            foreach (XmlElement ruleDB in dbRule.ChildNodes)
            {
                if (ruleDB.ChildNodes.Count == 0)
                    continue;
                bool isEqual = false;
                string ldapKey = null;
                string ldapValue = null;
                string roleId = null;
                foreach (XmlElement ruleChild in ruleDB.ChildNodes)
                {
                    if (ruleChild.Name == Properties.Resources.STR_XML_LDAPKEY)
                    {
                        ldapKey = ruleChild.InnerText;
                    }
                    else if (ruleChild.Name == Properties.Resources.STR_XML_LDAPVALUE)
                    {
                        ldapValue = ruleChild.InnerText;
                    }
                    else if (ruleChild.Name == Properties.Resources.STR_XML_ASSIGNEDROLE)
                    {
                        roleId = ruleChild.GetAttribute(Properties.Resources.STR_XML_ID);
                    }
                }

                string specKey = null;
                string specValue = null;
                string specRoleId = null;
                foreach (XmlElement rule in specRule.ChildNodes)
                {
                    if (rule.ChildNodes.Count == 0)
                        continue;
                    foreach (XmlElement ruleChild in rule.ChildNodes)
                    {
                        if (ruleChild.Name == Properties.Resources.STR_XML_LDAPKEY)
                        {
                            specKey = ruleChild.InnerText;
                        }
                        else if (ruleChild.Name == Properties.Resources.STR_XML_LDAPVALUE)
                        {
                            specValue = ruleChild.InnerText;
                        }
                        else if (ruleChild.Name == Properties.Resources.STR_XML_ASSIGNEDROLE)
                        {
                            specRoleId = ruleChild.GetAttribute(Properties.Resources.STR_XML_ID);
                        }
                    }

                    if (specKey == ldapKey && specValue == ldapValue && specRoleId == roleId)
                    {
                        isEqual = true;
                        break;
                    }

                }
                // Example: requested rules A and B against stored rules B and C give an add list
                // of A, a delete list of C, and a result of true.
                if (!isEqual)
                {
                    isBeginUpdate = true;
                    deleteRules.AppendChild(xmlDoc.ImportNode(ruleDB, true));
                }

            }


            // Each list is written only when it is non-empty, so a side with no differences leaves
            // its key absent. When the rule sets match exactly, nothing is written and the method
            // returns false.
            if (deleteRules.ChildNodes.Count > 0)
            {
                arSpec.Attributes.Add(Properties.Resources.STR_XML_RULES_DELETE, deleteRules.OuterXml);
            }
            if (addRules.ChildNodes.Count > 0)
            {
                arSpec.Attributes.Add(Properties.Resources.STR_XML_RULES_ADD, addRules.OuterXml);
            }

            // True exactly when at least one rule landed in either list.
            return isBeginUpdate;
        }

        /// <summary>
        /// Builds member add and delete lists for a user group. It returns false before writing
        /// anything when the group id cannot be parsed or resolved, or when the group's users
        /// cannot be read. Otherwise it returns true, even when arSpec is null and nothing is
        /// written.
        /// </summary>
        public bool SetModifiedMemberToUserGroupAccessRestriction(AccessRestriction arSpec, AccessRestriction arDB)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement addMemberEle = xmlDoc.CreateElement(Properties.Resources.STR_XML_MEMBERS_ADD);
            XmlElement deleteMemberEle = xmlDoc.CreateElement(Properties.Resources.STR_XML_MEMBERS_DELETE);
            if (arSpec != null)
            {
                Common.User.IUserGroup usergroup;
                try
                {
                    // The id attribute must parse as an int. Any exception from the parse or from
                    // the lookup chain becomes a false result.
                    usergroup = Common.User.UserFactory.GetInstance().GetComponent().GetGroup(int.Parse(arSpec.Attributes[Properties.Resources.STR_XML_ID]));
                }
                catch
                {
                    return false;
                }
                if (usergroup == null)
                    return false;

                List<Common.User.IUser> users;
                try
                {
                    users = usergroup.GetUserNoReserved();
                }
                catch
                {
                    return false;
                }
                if (users == null)
                    return false;

                // Every user except the three reserved account names is written by user name into
                // both the add and the delete list, so each remaining group user appears on both
                // sides.
                foreach (Common.User.IUser user in users)
                {
                    if (user.GetUserName() == Properties.Resources.STR_ADMIN 
                        || user.GetUserName() == Properties.Resources.STR_EVATICADMIN 
                        || user.GetUserName() == Properties.Resources.STR_MPSADMIN)
                        continue;
                    // Separate element instances are created for each list, because one XmlElement
                    // node can have only one parent.
                    XmlElement addEle = xmlDoc.CreateElement(Properties.Resources.STR_XML_MEMBER);
                    addEle.SetAttribute(Properties.Resources.STR_XML_ID, user.GetUserName());
                    addMemberEle.AppendChild(addEle);

                    XmlElement deleteEle = xmlDoc.CreateElement(Properties.Resources.STR_XML_MEMBER);
                    deleteEle.SetAttribute(Properties.Resources.STR_XML_ID, user.GetUserName());
                    deleteMemberEle.AppendChild(deleteEle);
                }

                // Local user members of the requested restriction join only the add list, with
                // their id attribute copied as is and no lookup.
                if (arSpec.Attributes.ContainsKey(Properties.Resources.STR_XML_LOCALUSERMEMBERS))
                {
                    XmlElement localusermembers = ConvertStringToXmlElement(arSpec.Attributes[Properties.Resources.STR_XML_LOCALUSERMEMBERS]);
                    if (localusermembers != null && localusermembers.ChildNodes.Count > 0)
                    {
                        foreach (XmlElement member in localusermembers)
                        {
                            XmlElement addEle = xmlDoc.CreateElement(Properties.Resources.STR_XML_MEMBER);
                            addEle.SetAttribute(Properties.Resources.STR_XML_ID, member.GetAttribute(Properties.Resources.STR_XML_ID));
                            addMemberEle.AppendChild(addEle);
                        }
                    }
                }

            }
            // The stored restriction contributes only its local user members, all of them to the
            // delete list. When arDB is null, the delete list holds just the group users.
            if (arDB != null)
            {
                if(arDB.Attributes.ContainsKey(Properties.Resources.STR_XML_LOCALUSERMEMBERS))
                {
                    XmlElement localusermembers = ConvertStringToXmlElement(arDB.Attributes[Properties.Resources.STR_XML_LOCALUSERMEMBERS]);
                    if (localusermembers != null && localusermembers.ChildNodes.Count > 0)
                    {
                        foreach (XmlElement member in localusermembers)
                        {
                            XmlElement addEle = xmlDoc.CreateElement(Properties.Resources.STR_XML_MEMBER);
                            addEle.SetAttribute(Properties.Resources.STR_XML_ID, member.GetAttribute(Properties.Resources.STR_XML_ID));
                            deleteMemberEle.AppendChild(addEle);
                        }
                    }
                }
              
            }


            // Both lists are written whenever arSpec exists, even if empty, which yields a bare
            // element string.
            if (arSpec != null)
            {
                arSpec.Attributes.Add(Properties.Resources.STR_XML_MEMBERS_ADD, addMemberEle.OuterXml);
                arSpec.Attributes.Add(Properties.Resources.STR_XML_MEMBERS_DELETE, deleteMemberEle.OuterXml);
            }

            // Reached after every lookup has succeeded, including when both arguments are null.
            return true;
        }


        /// <summary>
        /// Builds the same add and delete lists for a local user group, taking both user members
        /// and local user members from each side. Any user member whose numeric id cannot be parsed
        /// or resolved aborts with false before anything is written to arSpec.
        /// </summary>
        public bool SetModifiedMemberToLocalUserGroupAccessRestriction(AccessRestriction arSpec, AccessRestriction arDB)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement addMemberEle = xmlDoc.CreateElement(Properties.Resources.STR_XML_MEMBERS_ADD);
            XmlElement deleteMemberEle = xmlDoc.CreateElement(Properties.Resources.STR_XML_MEMBERS_DELETE);
            if (arSpec != null && arSpec.Attributes.ContainsKey(Properties.Resources.STR_XML_USERMEMBERS))
            {
                XmlElement usermembers = ConvertStringToXmlElement(arSpec.Attributes[Properties.Resources.STR_XML_USERMEMBERS]);
                if (usermembers != null && usermembers.ChildNodes.Count > 0)
                {
                    foreach (XmlElement member in usermembers)
                    {
                        Common.User.IUser user;
                        try
                        {
                            // User members are stored by numeric id but written by user name, so
                            // the lists hold names here and raw id attributes for the local user
                            // members further down.
                            user = Common.User.UserFactory.GetInstance().GetComponent().GetUser(int.Parse(member.GetAttribute(Properties.Resources.STR_XML_ID)));
                        }
                        catch
                        {
                            return false;
                        }
                        if (user == null)
                            return false;

                        XmlElement addEle = xmlDoc.CreateElement(Properties.Resources.STR_XML_MEMBER);
                        addEle.SetAttribute(Properties.Resources.STR_XML_ID, user.GetUserName());
                        addMemberEle.AppendChild(addEle);
                    }
                }
            }

            // Stored user members fill the delete list the same way. A failed lookup here also
            // returns false, and the adds already built are discarded.
            if (arDB != null && arDB.Attributes.ContainsKey(Properties.Resources.STR_XML_USERMEMBERS))
            {
                XmlElement usermembers = ConvertStringToXmlElement(arDB.Attributes[Properties.Resources.STR_XML_USERMEMBERS]);
                if (usermembers != null && usermembers.ChildNodes.Count > 0)
                {
                    foreach (XmlElement member in usermembers)
                    {
                        Common.User.IUser user;
                        try
                        {
                            user = Common.User.UserFactory.GetInstance().GetComponent().GetUser(int.Parse(member.GetAttribute(Properties.Resources.STR_XML_ID)));
                        }
                        catch
                        {
                            return false;
                        }
                        if (user == null)
                            return false;

                        XmlElement addEle = xmlDoc.CreateElement(Properties.Resources.STR_XML_MEMBER);
                        addEle.SetAttribute(Properties.Resources.STR_XML_ID, user.GetUserName());
                        deleteMemberEle.AppendChild(addEle);
                    }
                }
            }

            // Local user members are copied by id attribute without lookup: requested ones go to
            // the add list here, and stored ones go to the delete list in the next block.
            if (arSpec != null && arSpec.Attributes.ContainsKey(Properties.Resources.STR_XML_LOCALUSERMEMBERS))
            {
                XmlElement localusermembers = ConvertStringToXmlElement(arSpec.Attributes[Properties.Resources.STR_XML_LOCALUSERMEMBERS]);
                if(localusermembers!=null && localusermembers.ChildNodes.Count>0)
                {
                    foreach (XmlElement member in localusermembers)
                    {
                        XmlElement addEle = xmlDoc.CreateElement(Properties.Resources.STR_XML_MEMBER);
                        addEle.SetAttribute(Properties.Resources.STR_XML_ID, member.GetAttribute(Properties.Resources.STR_XML_ID));
                        addMemberEle.AppendChild(addEle);
                    }
                }
            }

            if (arDB != null && arDB.Attributes.ContainsKey(Properties.Resources.STR_XML_LOCALUSERMEMBERS))
            {
                XmlElement localusermembers = ConvertStringToXmlElement(arDB.Attributes[Properties.Resources.STR_XML_LOCALUSERMEMBERS]);
                if(localusermembers!=null && localusermembers.ChildNodes.Count>0)
                {
                    foreach (XmlElement member in localusermembers)
                    {
                        XmlElement addEle = xmlDoc.CreateElement(Properties.Resources.STR_XML_MEMBER);
                        addEle.SetAttribute(Properties.Resources.STR_XML_ID, member.GetAttribute(Properties.Resources.STR_XML_ID));
                        deleteMemberEle.AppendChild(addEle);
                    }
                }
            }

            // These writes run only after every lookup has succeeded, so arSpec receives both keys
            // or neither.
            if (arSpec != null)
            {
                arSpec.Attributes.Add(Properties.Resources.STR_XML_MEMBERS_ADD, addMemberEle.OuterXml);
                arSpec.Attributes.Add(Properties.Resources.STR_XML_MEMBERS_DELETE, deleteMemberEle.OuterXml);
            }

            return true;
        }

    }
}
