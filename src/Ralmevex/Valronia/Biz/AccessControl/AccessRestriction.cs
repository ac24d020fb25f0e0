/*
 * Holds one access rule as a string dictionary of attributes plus an optional target printer, and
 * decides whether that rule governs a requested action. Callers fill Attributes directly, since
 * the dictionary has no setter and this class adds no entries itself except in Clone. They then
 * call Apply with the action's category and process and a result list. When the rule's
 * STR_XML_CATEGORY and STR_XML_PROCESS values fit the request, plus an update flag for some
 * actions, Apply appends this instance to that list. Because Apply only appends, one list can
 * gather the matches of many rules in turn. Clone rebuilds the attribute dictionary so a copy can
 * be edited without touching the original.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.AccessControl.Properties;

namespace Ralmevex.Valronia.Biz.AccessControl
{
    /// <summary>
    /// The class defines no Equals override, so list membership and comparison of instances are by
    /// reference.
    /// </summary>
    public class AccessRestriction : ICloneable
    {
        /// <summary>
        /// Holds all of the key-value attribute pairs that describes the
        /// operation that the user is going to perform.
        /// </summary>
        private Dictionary<string, string> attributes = new Dictionary<string, string>();

        /// <summary>
        /// Gets all the elements of the current AccessRestriction
        /// </summary>
        public Dictionary<string, string> Attributes
        {
            // Returns the live dictionary, not a copy, so entries callers add here are exactly
            // what Apply later reads. The dictionary is built without a comparer, so keys compare
            // with the default ordinal, case-sensitive string comparison.
            get { return attributes; }
        }

        // Target printer of the access restriction
        private TargetPrinter printer;

        /// <summary>
        /// Gets the Target printer of the access restriction
        /// </summary>
        public TargetPrinter Printer
        {
            // This is null when the instance was built with the parameterless constructor. Within
            // this class only Clone reads it, to carry it over to the copy.
            get { return printer; }
        }

        /// <summary>
        /// Constructor that takes in the target printer
        /// </summary>
        /// <param name="p"></param>
        public AccessRestriction(TargetPrinter p)
        {
            // The printer is stored without a null check, so null is accepted and stands for a
            // rule with no specific printer.
            printer = p;
        }

        /// <summary>
        /// Constructor without a target printer (printer group rules)
        /// </summary>
        public AccessRestriction()
            : this(null)
        {
        }

        ~AccessRestriction()
        {
        }

        /// <summary>
        /// Applies an access restriction depending on the user action
        /// </summary>
        /// <param name="category"></param>
        /// <param name="process"></param>
        public void Apply(string category, string process, List<AccessRestriction> arProcessList)
        {
            // A null or empty category or process ends the call without touching arProcessList. On
            // this path, and on every other path that finds no match, a null list causes no error;
            // only a match dereferences it.
            if (category == null || category == String.Empty ||
                process == null || process == String.Empty)
            {
                return;
            }

            // Every branch below reads these two keys through the indexer, which throws
            // KeyNotFoundException for a missing key. Checking them here means a rule lacking
            // either key simply never matches. The optional update flags are instead checked with
            // ContainsKey at the point of use.
            if (!Attributes.ContainsKey(Resources.STR_XML_CATEGORY) ||
                !Attributes.ContainsKey(Resources.STR_XML_PROCESS))
            {
                return;
            }
            // Each request category has its own block, and the requested process then picks a
            // sub-block. At most one Add happens per call, because every Add is followed by return
            // or by the end of the method. The == tests are ordinal and case-sensitive, so
            // attribute values must equal the resource strings exactly. A category that matches
            // none of the blocks adds nothing.
            if (category == Resources.STR_XML_LOGIN)
            {
                // Login requests handle add, modify and delete. Any other process value falls
                // through every branch, so the list is left unchanged.
                if (process == Resources.STR_XML_ADD)
                {
                    // A rule on the user category can also govern login changes. A user-modify
                    // rule counts only when its STR_XML_UPDATE_NAME flag equals STR_XML_ONE, while
                    // a user-add rule counts for any login add.
                    if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER)
                    {
                        if (Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_MODIFY)
                        {
                            // The flag key is optional, so ContainsKey guards the indexer. A
                            // user-modify rule without the key, or with another value, leaves this
                            // branch and the method ends with no Add.
                            if (Attributes.ContainsKey(Resources.STR_XML_UPDATE_NAME) &&
                                Attributes[Resources.STR_XML_UPDATE_NAME] == Resources.STR_XML_ONE)
                            {
                                arProcessList.Add(this);
                                // Returning right after Add keeps a rule from being appended twice
                                // in one call. A second Apply with the same list would append it
                                // again, because List accepts duplicates.
                                return;
                            }
                        }
                        else if (Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_ADD)
                        {
                            arProcessList.Add(this);
                            return;
                        }
                    }
                    else if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_LOGIN &&
                        Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_ADD)
                    {
                        // A rule whose own category is login matches only when its process equals
                        // the requested one, here add.
                        arProcessList.Add(this);
                        return;
                    }
                }
                else if (process == Resources.STR_XML_MODIFY)
                {
                    // For a login modify, any user-modify rule matches with no update flag
                    // required, unlike the add and delete cases.
                    if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER)
                    {
                        if (Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_MODIFY)
                        {
                            arProcessList.Add(this);
                            return;
                        }
                    }
                    else if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_LOGIN &&
                        Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_MODIFY)
                    {
                        arProcessList.Add(this);
                        return;
                    }
                }
                else if (process == Resources.STR_XML_DELETE)
                {
                    // Login delete mirrors login add: a user-modify rule needs STR_XML_UPDATE_NAME
                    // equal to STR_XML_ONE, and any other user rule must have delete as its
                    // process.
                    if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER)
                    {
                        if (Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_MODIFY)
                        {
                            if (Attributes.ContainsKey(Resources.STR_XML_UPDATE_NAME) &&
                                Attributes[Resources.STR_XML_UPDATE_NAME] == Resources.STR_XML_ONE)
                            {
                                arProcessList.Add(this);
                                return;
                            }
                        }
                        else if (Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_DELETE)
                        {
                            arProcessList.Add(this);
                            return;
                        }
                    }
                    else if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_LOGIN &&
                        Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_DELETE)
                    {
                        arProcessList.Add(this);
                        return;
                    }
                }
            }
            else if (category == Resources.STR_XML_NAMEPIN)
            {
                // Name-PIN requests have only add and delete branches, so a modify request in this
                // category never adds the rule. The flag consulted is STR_XML_UPDATE_NAMEPIN
                // rather than STR_XML_UPDATE_NAME.
                if (process == Resources.STR_XML_ADD)
                {
                    if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER)
                    {
                        if (Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_MODIFY)
                        {
                            if (Attributes.ContainsKey(Resources.STR_XML_UPDATE_NAMEPIN) &&
                                Attributes[Resources.STR_XML_UPDATE_NAMEPIN] == Resources.STR_XML_ONE)
                            {
                                arProcessList.Add(this);
                                return;
                            }
                        }
                        else if (Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_ADD)
                        {
                            arProcessList.Add(this);
                            return;
                        }
                    }
                    else if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_NAMEPIN &&
                        Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_ADD)
                    {
                        arProcessList.Add(this);
                        return;
                    }
                }
                else if (process == Resources.STR_XML_DELETE)
                {
                    if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER)
                    {
                        if (Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_MODIFY)
                        {
                            if (Attributes.ContainsKey(Resources.STR_XML_UPDATE_NAMEPIN) &&
                                Attributes[Resources.STR_XML_UPDATE_NAMEPIN] == Resources.STR_XML_ONE)
                            {
                                arProcessList.Add(this);
                                return;
                            }
                        }
                        else if (Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_DELETE)
                        {
                            arProcessList.Add(this);
                            return;
                        }
                    }
                    else if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_NAMEPIN &&
                        Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_DELETE)
                    {
                        arProcessList.Add(this);
                        return;
                    }
                }
            }
            else if (category == Resources.STR_XML_NAMEPASSWORD)
            {
                // This block has the same shape as the name-PIN block, with
                // STR_XML_UPDATE_NAMEPASSWORD as the flag. Modify again has no branch.
                if (process == Resources.STR_XML_ADD)
                {
                    if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER)
                    {
                        if (Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_MODIFY)
                        {
                            if (Attributes.ContainsKey(Resources.STR_XML_UPDATE_NAMEPASSWORD) &&
                                Attributes[Resources.STR_XML_UPDATE_NAMEPASSWORD] == Resources.STR_XML_ONE)
                            {
                                arProcessList.Add(this);
                                return;
                            }
                        }
                        else if (Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_ADD)
                        {
                            arProcessList.Add(this);
                            return;
                        }
                    }
                    else if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_NAMEPASSWORD &&
                        Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_ADD)
                    {
                        arProcessList.Add(this);
                        return;
                    }
                }
                else if (process == Resources.STR_XML_DELETE)
                {
                    if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER)
                    {
                        if (Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_MODIFY)
                        {
                            if (Attributes.ContainsKey(Resources.STR_XML_UPDATE_NAMEPASSWORD) &&
                                Attributes[Resources.STR_XML_UPDATE_NAMEPASSWORD] == Resources.STR_XML_ONE)
                            {
                                arProcessList.Add(this);
                                return;
                            }
                        }
                        else if (Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_DELETE)
                        {
                            arProcessList.Add(this);
                            return;
                        }
                    }
                    else if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_NAMEPASSWORD &&
                        Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_DELETE)
                    {
                        arProcessList.Add(this);
                        return;
                    }
                }
            }
            else if (category == Resources.STR_XML_PIN)
            {
                // PIN requests handle all three processes. As with login, modify accepts any
                // user-modify rule, while add and delete need STR_XML_UPDATE_PIN equal to
                // STR_XML_ONE on a user-modify rule.
                if (process == Resources.STR_XML_ADD)
                {
                    if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER)
                    {
                        if (Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_MODIFY)
                        {
                            if (Attributes.ContainsKey(Resources.STR_XML_UPDATE_PIN) &&
                                Attributes[Resources.STR_XML_UPDATE_PIN] == Resources.STR_XML_ONE)
                            {
                                arProcessList.Add(this);
                                return;
                            }
                        }
                        else if (Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_ADD)
                        {
                            arProcessList.Add(this);
                            return;
                        }
                    }
                    else if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_PIN &&
                        Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_ADD)
                    {
                        arProcessList.Add(this);
                        return;
                    }
                }
                else if (process == Resources.STR_XML_MODIFY)
                {
                     if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER)
                    {
                        if (Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_MODIFY)
                        {
                            arProcessList.Add(this);
                            return;
                        }
                    }
                    else if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_PIN &&
                        Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_MODIFY)
                    {
                        arProcessList.Add(this);
                        return;
                    }
                }
                else if (process == Resources.STR_XML_DELETE)
                {
                    if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER)
                    {
                        if (Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_MODIFY)
                        {
                            // Example: Apply(STR_XML_PIN, STR_XML_DELETE, list) on a rule with
                            // category STR_XML_USER, process STR_XML_MODIFY and STR_XML_UPDATE_PIN
                            // set to STR_XML_ONE passes the user test, the modify test and this
                            // test, so the rule is appended. The same rule without a
                            // STR_XML_UPDATE_PIN entry fails here and returns with the list
                            // unchanged.
                            if (Attributes.ContainsKey(Resources.STR_XML_UPDATE_PIN) &&
                                Attributes[Resources.STR_XML_UPDATE_PIN] == Resources.STR_XML_ONE)
                            {
                                arProcessList.Add(this);
                                return;
                            }
                        }
                        else if (Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_DELETE)
                        {
                            arProcessList.Add(this);
                            return;
                        }
                    }
                    else if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_PIN &&
                        Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_DELETE)
                    {
                        arProcessList.Add(this);
                        return;
                    }
                }
            }
            else if (category == Resources.STR_XML_APPLICATION)
            {
                // Application requests match only a rule whose own category and process equal the
                // request exactly. No user rule and no update flag take part.
                if (process == Resources.STR_XML_ADD)
                {
                    if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_APPLICATION &&
                        Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_ADD)
                    {
                        arProcessList.Add(this);
                        return;
                    }
                }
                else if (process == Resources.STR_XML_MODIFY)
                {
                    if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_APPLICATION &&
                        Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_MODIFY)
                    {
                        arProcessList.Add(this);
                        return;
                    }
                }
                else if (process == Resources.STR_XML_DELETE &&
                        Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_APPLICATION &&
                        Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_DELETE)
                {
                    arProcessList.Add(this);
                    return;
                }
            }
            else if (category == Resources.STR_XML_DOCUMENT)
            {
                // Documents use the same exact-match rule as applications, for add, modify and
                // delete.
                if (process == Resources.STR_XML_ADD)
                {
                    if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_DOCUMENT &&
                        Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_ADD)
                    {
                        arProcessList.Add(this);
                        return;
                    }
                }
                else if (process == Resources.STR_XML_MODIFY)
                {
                    if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_DOCUMENT &&
                        Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_MODIFY)
                    {
                        arProcessList.Add(this);
                        return;
                    }
                }
                else if (process == Resources.STR_XML_DELETE &&
                        Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_DOCUMENT &&
                        Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_DELETE)
                {
                    arProcessList.Add(this);
                    return;
                }
            }
            else if (category == Resources.STR_XML_HOST)
            {
                // Hosts use the same exact-match rule as applications.
                if (process == Resources.STR_XML_ADD)
                {
                    if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_HOST &&
                        Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_ADD)
                    {
                        arProcessList.Add(this);
                        return;
                    }
                }
                else if (process == Resources.STR_XML_MODIFY)
                {
                    if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_HOST &&
                        Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_MODIFY)
                    {
                        arProcessList.Add(this);
                        return;
                    }
                }
                else if (process == Resources.STR_XML_DELETE &&
                        Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_HOST &&
                        Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_DELETE)
                {
                    arProcessList.Add(this);
                    return;
                }
            }
            else if (category == Resources.STR_XML_ROLE)
            {
                // Roles also use exact matching only. Any process other than add, modify or delete
                // adds nothing.
                if (process == Resources.STR_XML_ADD)
                {
                    if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_ROLE &&
                        Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_ADD)
                    {
                        arProcessList.Add(this);
                        return;
                    }
                }
                else if (process == Resources.STR_XML_MODIFY)
                {
                    if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_ROLE &&
                        Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_MODIFY)
                    {
                        arProcessList.Add(this);
                        return;
                    }
                }
                else if (process == Resources.STR_XML_DELETE &&
                        Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_ROLE &&
                        Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_DELETE)
                {
                    arProcessList.Add(this);
                    return;
                }
            }
            else if (category == Resources.STR_XML_USER)
            {
                // For user requests, a user-category rule matches on its own process. For add and
                // delete it also matches when it is a user-modify rule whose STR_XML_UPDATE_NAME
                // equals STR_XML_ONE. A rule with category STR_XML_LOCALUSER matches only on the
                // same process.
                if (process == Resources.STR_XML_ADD)
                {
                    if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER)
                    {
                        if (Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_ADD)
                        {
                            arProcessList.Add(this);
                            return;
                        }
                        else if (Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_MODIFY &&
                            Attributes.ContainsKey(Resources.STR_XML_UPDATE_NAME) &&
                            Attributes[Resources.STR_XML_UPDATE_NAME] == Resources.STR_XML_ONE)
                        {
                            // This is reached only when the process is modify and the
                            // STR_XML_UPDATE_NAME entry exists and equals STR_XML_ONE. The &&
                            // chain evaluates left to right, so the indexer never runs on a
                            // missing key.
                            arProcessList.Add(this);
                            return;
                        }
                    }
                    else if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_LOCALUSER &&
                        Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_ADD)
                    {
                        arProcessList.Add(this);
                        return;
                    }
                }
                else if (process == Resources.STR_XML_MODIFY)
                {
                    // For a user modify, any user-modify rule matches without a flag check, as
                    // does a local-user rule whose process is modify.
                    if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER)
                    {
                        if (Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_MODIFY)
                        {
                            arProcessList.Add(this);
                            return;
                        }
                    }
                    else if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_LOCALUSER &&
                        Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_MODIFY)
                    {
                        arProcessList.Add(this);
                        return;
                    }
                }
                else if (process == Resources.STR_XML_DELETE)
                {
                    // Delete accepts a user-delete rule, or a user-modify rule carrying the
                    // STR_XML_UPDATE_NAME flag, or a local-user delete rule.
                    if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER)
                    {
                        if (Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_DELETE)
                        {
                            arProcessList.Add(this);
                            return;
                        }
                        else if (Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_MODIFY &&
                            Attributes.ContainsKey(Resources.STR_XML_UPDATE_NAME) &&
                            Attributes[Resources.STR_XML_UPDATE_NAME] == Resources.STR_XML_ONE)
                        {
                            arProcessList.Add(this);
                            return;
                        }
                    }
                    else if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_LOCALUSER &&
                        Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_DELETE)
                    {
                        arProcessList.Add(this);
                        return;
                    }
                }
            }
            else if (category == Resources.STR_XML_USERGROUP)
            {
                // User groups follow the user block exactly. STR_XML_USERGROUP and
                // STR_XML_LOCALGROUP take the place of the user and local-user categories, and the
                // same STR_XML_UPDATE_NAME flag is used.
                if (process == Resources.STR_XML_ADD)
                {
                    if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USERGROUP)
                    {
                        if (Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_ADD)
                        {
                            arProcessList.Add(this);
                            return;
                        }
                        else if (Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_MODIFY &&
                            Attributes.ContainsKey(Resources.STR_XML_UPDATE_NAME) &&
                            Attributes[Resources.STR_XML_UPDATE_NAME] == Resources.STR_XML_ONE)
                        {
                            arProcessList.Add(this);
                            return;
                        }
                    }
                    else if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_LOCALGROUP &&
                        Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_ADD)
                    {
                        arProcessList.Add(this);
                        return;
                    }
                }
                else if (process == Resources.STR_XML_MODIFY)
                {
                    if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USERGROUP)
                    {
                        if (Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_MODIFY)
                        {
                            arProcessList.Add(this);
                            return;
                        }
                    }
                    else if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_LOCALGROUP &&
                        Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_MODIFY)
                    {
                        arProcessList.Add(this);
                        return;
                    }
                }
                else if (process == Resources.STR_XML_DELETE)
                {
                    // A group-modify rule with STR_XML_UPDATE_NAME equal to STR_XML_ONE counts for
                    // a group delete, just as it does for a group add.
                    if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USERGROUP)
                    {
                        if (Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_DELETE)
                        {
                            arProcessList.Add(this);
                            return;
                        }
                        else if (Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_MODIFY &&
                            Attributes.ContainsKey(Resources.STR_XML_UPDATE_NAME) &&
                            Attributes[Resources.STR_XML_UPDATE_NAME] == Resources.STR_XML_ONE)
                        {
                            arProcessList.Add(this);
                            return;
                        }
                    }
                    else if (Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_LOCALGROUP &&
                        Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_DELETE)
                    {
                        arProcessList.Add(this);
                        return;
                    }
                }
            }
            else if (category == Resources.STR_XML_LDAPAUTHSETUP)
            {
                // LDAP authentication setup has only a modify case, which needs an exact match. No
                // return follows the Add because nothing after it runs in the method.
                if (process == Resources.STR_XML_MODIFY && 
                    Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_LDAPAUTHSETUP &&
                    Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_MODIFY)
                {
                    arProcessList.Add(this);
                }
            }
        }

        #region ICloneable Members

        /// <summary>
        /// Builds a new rule through the printer constructor, so the copy gets the same Printer
        /// value, then copies each attribute pair into the copy's fresh dictionary. Strings are
        /// immutable, so sharing the key and value strings is enough to make the two dictionaries
        /// independent. Source keys are unique under the same default comparer, so Add cannot throw
        /// for a duplicate key.
        /// </summary>
        public object Clone()
        {
            AccessRestriction new_ar = new AccessRestriction(this.Printer);
            foreach (string key in this.Attributes.Keys)
            {
                new_ar.Attributes.Add(key, this.Attributes[key]);
            }
            // The copy is returned as object to satisfy ICloneable, so callers cast it back to
            // AccessRestriction. Example: a rule with category and process entries yields a copy
            // with two entries; adding an update flag to the copy leaves the original at two.
            return new_ar;
        }

        #endregion
    }
}
