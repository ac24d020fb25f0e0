/*
 * Manages local groups on a printer through web-service calls: reading the group list, deleting,
 * creating and modifying groups, with each request wrapped in a WSConnect/WSDisconnect pair on the
 * shared printer object. AcquireList pages through the printer's group list and caches the result
 * in the inherited restrictions list, so later calls return that cache until it is emptied.
 * DeleteList, AddList and ModifyList return early unless the printer's OpenApiMode matches the
 * STR_XML_STANDARD resource and the input list is non-empty. They then pick out the entries that
 * carry their own name key and write outcomes back into those entries' Attributes through
 * CreateResult. Member updates, both in SetGroupMember and inside ModifyList, replace a group's
 * membership: every current member is removed first, and then the listed members are added.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using SxpSoap.sxp;
using Ralmevex.Valronia.Biz.Printer;
using Ralmevex.Valronia.Biz.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.AccessControl
{
    /// <summary>
    /// Reuses the UserManager plumbing (printer field, restrictions list, CreateResult) but talks
    /// to the group calls of PrinterEx. It stores each group as an AccessRestriction whose
    /// Attributes hold string values keyed by resource names.
    /// </summary>
    public class GroupManager : UserManager
    {
        /// <summary>
        /// The base constructor receives the same printer. The assignment below sets the inherited
        /// printer field again only when a printer was actually given.
        /// </summary>
        public GroupManager(TargetPrinter prn) : base(prn)
        {
            // A null printer leaves printer as whatever the base constructor set. Every later
            // method dereferences printer, so a usable printer must be in place before any of them
            // is called.
            if (prn != null)
            {
                printer = prn;
            }
        }

        /// <summary>
        /// Returns the maximum number of groups. Zero counts as not yet set, so the first call
        /// stores 1000 and later calls return the stored value without asking anything else.
        /// </summary>
        public override int GetUpperLimit()
        {
            // Any non-zero value already in upperLimit is returned unchanged. Only zero is
            // replaced.
            if (this.upperLimit == 0)	// overrride this method without using file option to decrease number of transactions.
            {
                this.upperLimit = 1000;
            }

            return this.upperLimit;
        }

        //get current group list
        public override List<AccessRestriction> AcquireList(XmlElement xeSupportedPermissions)
        {
            // The list is fetched only when the cache is empty. A non-empty restrictions list is
            // returned as it stands, with no printer traffic, so callers must clear it to force a
            // re-read.
            if (this.restrictions.Count == 0)
            {
                // Positions on the printer side are 1-based. nStart is the index of the first
                // group to request on each page.
                uint nStart = 1;        // 1 to 1000
                // The non-zero seed only serves to enter the loop. After the first successful
                // page, nTotal holds the count of groups that page returned, and a page of zero
                // groups ends the loop.
                uint nTotal = 5050;
                // Filled from the first page only. It is the total number of groups the printer
                // reports, and the loop stops once nStart passes it.
                uint nTotalData = 0;
                // Each pass requests up to 1000 groups starting at nStart, appends them to
                // restrictions, then advances nStart. Any failure along the way clears the partly
                // filled list so no half list is cached.
                while (nTotal != 0)
                {
                    string errMsg = string.Empty;
                    getGroupInfoListResponse gilr = null;
                    try
                    {
                        // WSConnect returns an empty string on success and an error text
                        // otherwise. On a connect error gilr stays null, and the null check below
                        // turns it into a GaiaException carrying that text.
                        errMsg = this.printer.WSConnect();
                        if (errMsg == string.Empty)
                        {
                            // Asks for one page of at most 1000 groups. The connection is closed
                            // right after the call so each page uses its own connect/disconnect
                            // pair.
                            gilr = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.getGroupInfoList(this.printer.GetPrinter(), nStart, 1000);
                            this.printer.WSDisconnect();
                        }
                    }
                    catch(Exception e)
                    {
                        // A GaiaException keeps its own message. Any other exception is reported
                        // with the generic STR_XML_JA_WSCONNECTERR text. In both cases the cache
                        // is emptied and a new GaiaException is thrown to the caller.
                        if (e is Ralmevex.Valronia.Biz.Common.SystemMonitor.GaiaException)
                        {
                            errMsg = ((Ralmevex.Valronia.Biz.Common.SystemMonitor.GaiaException)e).GetErrorMsg();
                        }
                        else
                        {
                            errMsg = AccessControl.Properties.Resources.STR_XML_JA_WSCONNECTERR;
                        }

                        this.restrictions.Clear();
                        throw new Ralmevex.Valronia.Biz.Common.SystemMonitor.GaiaException(errMsg);
                    }

                    // A null response here means WSConnect returned an error. A response with
                    // result false means the printer refused the request. Both clear the cache and
                    // throw, using whatever text errMsg holds at that point.
                    if (gilr != null)
                    {
                        if (gilr.result)
                        {
                            if (gilr.groupInfoList != null)
                            {
                                // Each GroupInfoType becomes one AccessRestriction. A null name or
                                // description is stored as an empty string so that every entry
                                // always has the category, ID, description and member keys.
                                foreach (GroupInfoType git in gilr.groupInfoList)
                                {
                                    AccessRestriction ar = new AccessRestriction(printer);

                                    // Marks the entry as a local group, which separates these
                                    // entries from other kinds held in the same attribute format.
                                    ar.Attributes.Add(AccessControl.Properties.Resources.STR_XML_CATEGORY, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LOCALGROUP);

                                    // Dictionary.Add throws on a duplicate key. Each key is added
                                    // exactly once per fresh AccessRestriction, so the null checks
                                    // pick the value rather than guard against double adds.
                                    if (git.groupName == null)
                                    {
                                        ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID, string.Empty);
                                    }
                                    else
                                    {
                                        ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID, git.groupName);
                                    }

                                    if (git.description == null)
                                    {
                                        ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DESCRIPTION, string.Empty);
                                    }
                                    else
                                    {
                                        ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DESCRIPTION, git.description);
                                    }

                                    //Create Local User Member Tag ({id,...})
                                    XmlDocument xdLocalUserMember = new XmlDocument();
                                    // Members are serialised as an XML fragment: one container
                                    // element with a child element per user, each child carrying
                                    // the user name in its ID attribute. The fragment is then
                                    // stored as a plain string attribute.
                                    XmlElement xeLocalUserMember = xdLocalUserMember.CreateElement(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LOCALUSERMEMBERS);
                                    // A group with no userIdList still gets an empty container
                                    // element, so readers of the members attribute can always
                                    // parse it.
                                    if (git.userIdList != null)
                                    {
                                        foreach (UserIDType uit in git.userIdList)
                                        {
                                            XmlElement xeLocalUserMemberNode = xdLocalUserMember.CreateElement(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LOCALUSERMEMBER);
                                            // A null userName is written as an empty ID attribute
                                            // rather than skipped, so the child count matches the
                                            // printer's member count.
                                            if (uit.userName == null)
                                            {
                                                xeLocalUserMemberNode.SetAttribute(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID, string.Empty);
                                            }
                                            else
                                            {
                                                xeLocalUserMemberNode.SetAttribute(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID, uit.userName);
                                            }

                                            xeLocalUserMember.AppendChild(xeLocalUserMemberNode);
                                        }
                                    }

                                    // OuterXml turns the element into a string such as a container
                                    // holding one child per member. The XmlDocument itself is not
                                    // kept.
                                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LOCALUSERMEMBERS, xeLocalUserMember.OuterXml);

                                    // Entries are appended in the order the printer returned them,
                                    // page after page, so the cache keeps the printer's order.
                                    this.restrictions.Add(ar);
                                }
                            }

                            // listInfo drives paging. For example, with 2500 groups: page one
                            // returns count 1000 and total 2500, so nStart becomes 1001; page two
                            // moves it to 2001; page three returns 500, nStart becomes 2501, which
                            // exceeds 2500, and the loop breaks.
                            if (gilr.listInfo != null)
                            {
                                nTotal = gilr.listInfo.count;
                                // Only the first page sets nTotalData, so a total that changes
                                // between pages does not move the stopping point.
                                if (nStart == 1)
                                {
                                    nTotalData = gilr.listInfo.total;
                                }
                                nStart = nStart + nTotal;
                                // The break is the normal exit. The while condition catches only a
                                // page whose count is zero.
                                if (nStart > nTotalData)
                                {
                                    break;
                                }
                            }
                            else
                            {
                                // A successful response with no listInfo cannot be paged. The
                                // method returns the emptied list instead of throwing, so the
                                // caller sees no groups.
                                this.restrictions.Clear();
                                return this.restrictions;
                            }
                        }
                        else
                        {
                            // The printer answered with result false. Nothing from this run is
                            // kept, and the exception carries the current errMsg.
                            this.restrictions.Clear();
                            throw new Ralmevex.Valronia.Biz.Common.SystemMonitor.GaiaException(errMsg);
                        }
                    }
                    else
                    {
                        // No response object came back, which happens when WSConnect returned an
                        // error text.
                        this.restrictions.Clear();
                        throw new Ralmevex.Valronia.Biz.Common.SystemMonitor.GaiaException(errMsg);
                    }
                }
            }

            // On the cached path this is the list from an earlier call. On the fetch path it holds
            // every group gathered across all pages.
            return this.restrictions;
        }

        /// <summary>
        /// Deletes each group named under the STR_XML_NAME_DELETE key and records per-entry success
        /// or failure in that entry's Attributes. Errors are reported through CreateResult rather
        /// than thrown.
        /// </summary>
        public override void DeleteList(List<AccessRestriction> arList)
        {
            // Outside the standard OpenAPI mode, or with nothing to do, the method returns without
            // touching the printer or writing any result.
            if(printer.OpenApiMode != AccessControl.Properties.Resources.STR_XML_STANDARD ||
                arList.Count == 0)
            {
                return;
            }

            // Entries without the delete-name key are ignored. The names are collected first, and
            // each one is later mapped back to its entry by value.
            List<string> deleteNameList = new List<string>();
            foreach (AccessRestriction ar in arList)
            {
                if (ar.Attributes.ContainsKey(AccessControl.Properties.Resources.STR_XML_NAME_DELETE))
                {
                    deleteNameList.Add(ar.Attributes[AccessControl.Properties.Resources.STR_XML_NAME_DELETE]);
                }
            }

            if (deleteNameList.Count > 0)
            {
                // One connect/delete/disconnect cycle per name. A failure for one name does not
                // stop the rest.
                foreach (string name in deleteNameList)
                {
                    string errMsg = string.Empty;
                    deleteGroupResponse dgr = null;
                    try
                    {
                        //to send to printer
                        errMsg = this.printer.WSConnect();
                        if (errMsg == string.Empty)
                        {
                            // On success dgr carries the printer's verdict. If WSConnect returned
                            // an error, dgr stays null and errMsg keeps the connect error for the
                            // failure result below.
                            dgr = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.deleteGroup(this.printer.GetPrinter(), name);
                            this.printer.WSDisconnect();
                        }
                    }
                    catch (Exception e)
                    {
                        // Exceptions are turned into a message only. dgr stays null, so the code
                        // below records a failure for this name.
                        if (e is Ralmevex.Valronia.Biz.Common.SystemMonitor.GaiaException)
                        {
                            errMsg = ((Ralmevex.Valronia.Biz.Common.SystemMonitor.GaiaException)e).GetErrorMsg();
                        }
                        else
                        {
                            errMsg = AccessControl.Properties.Resources.STR_XML_JA_WSCONNECTERR;
                        }
                    }

                    //get resource and set message
                    AccessRestriction ar = null;
                    // Finds the first entry whose delete name equals this name. With duplicate
                    // names in arList, every duplicate triggers a delete call, but each result is
                    // written onto the first matching entry only.
                    try
                    {
                        //find from the list (arList) 
                        ar = arList.Find(delegate(AccessRestriction arParam)
                        {
                            // ContainsKey is checked before the indexer so entries lacking the key
                            // are skipped instead of throwing KeyNotFoundException.
                            return arParam.Attributes.ContainsKey(AccessControl.Properties.Resources.STR_XML_NAME_DELETE) &&
                                arParam.Attributes[AccessControl.Properties.Resources.STR_XML_NAME_DELETE] == name;
                        });
                    }
                    catch
                    {
                        ar = null;
                    }

                    // With no matching entry there is nowhere to store a result, and the outcome
                    // for this name is dropped.
                    if (ar != null)
                    {
                        if (dgr != null)
                        {
                            // result true means the printer deleted the group. errMsg is the empty
                            // string from WSConnect, so the exception attribute is passed an empty
                            // message.
                            if (dgr.result)
                            {
                                this.CreateResult(ar.Attributes,
                                    AccessControl.Properties.Resources.STR_XML_RESULT_NAME_DELETE, AccessControl.Properties.Resources.STR_XML_SUCCEEDED,
                                    Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_EXCEPTION_NAME_DELETE, errMsg);
                            }
                            else  //failed in Printer
                            {
                                // The printer's errorReason code is mapped to a text. That text
                                // decides whether the failure counts: a missing group is treated
                                // as already deleted.
                                errMsg = XmlUtility.GetInstance().GetOpenAPIErrorReason(dgr.errorReason.Value);
                                if (errMsg != AccessControl.Properties.Resources.STR_XML_NOTFOUND)
                                {
                                    this.CreateResult(ar.Attributes,
                                        AccessControl.Properties.Resources.STR_XML_RESULT_NAME_DELETE, AccessControl.Properties.Resources.STR_XML_FAILED,
                                        Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_EXCEPTION_NAME_DELETE, errMsg);
                                }
                                else // if NOTFOUND, then return sucecss
                                {
                                    // NOTFOUND is reported as success so that deleting a group
                                    // that is already gone does not fail the request. The mapped
                                    // reason text is still passed along.
                                    this.CreateResult(ar.Attributes,
                                        AccessControl.Properties.Resources.STR_XML_RESULT_NAME_DELETE, AccessControl.Properties.Resources.STR_XML_SUCCEEDED,
                                        Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_EXCEPTION_NAME_DELETE, errMsg);
                                }
                            }
                        }
                        else   //failed for WSConnect
                        {
                            // A null response means the connect step or the call failed. errMsg
                            // holds either the connect error or the text taken from the caught
                            // exception.
                            this.CreateResult(ar.Attributes,
                                AccessControl.Properties.Resources.STR_XML_RESULT_NAME_DELETE, AccessControl.Properties.Resources.STR_XML_FAILED,
                                Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_EXCEPTION_NAME_DELETE, errMsg);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates each group named under STR_XML_NAME_ADD, with its description and initial
        /// members. When the printer says the group already exists, the membership is replaced
        /// through SetGroupMember instead.
        /// </summary>
        public override void AddList(List<AccessRestriction> arList, List<AccessRestriction> accessRestrictionList)
        {
            if (printer.OpenApiMode != AccessControl.Properties.Resources.STR_XML_STANDARD ||
                arList.Count == 0)
            {
                return;
            }

            // Only entries with the add-name key are processed. They keep their arList order, and
            // results are written back into those same objects.
            List<AccessRestriction> newList = new List<AccessRestriction>();
            foreach (AccessRestriction ar in arList)
            {
                if (ar.Attributes.ContainsKey(AccessControl.Properties.Resources.STR_XML_NAME_ADD))
                {
                    newList.Add(ar);
                }
            }

            if (newList.Count > 0)
            {
                // Each entry is handled independently. A failure records a result and moves to the
                // next entry.
                for (int i = 0; i < newList.Count; i++)
                {
                    UserIDType[] maddidt = null;
                    // STR_XML_MEMBERS_ADD holds an XML string in the same shape AcquireList
                    // produces. Its child elements' ID attributes become user names. Without that
                    // key, or with no children, maddidt stays null and the group is created
                    // without members.
                    if (newList[i].Attributes.ContainsKey(AccessControl.Properties.Resources.STR_XML_MEMBERS_ADD))
                    {
                        System.Xml.XmlElement xe = XmlUtility.GetInstance().ConvertStringToXmlElement(newList[i].Attributes[AccessControl.Properties.Resources.STR_XML_MEMBERS_ADD]);
                        if (xe != null)
                        {
                            if (xe.ChildNodes.Count > 0)
                            {
                                // The array is sized from ChildNodes.Count, and every child is
                                // cast to XmlElement by the foreach. The fragment is therefore
                                // expected to contain element children only, each one filling one
                                // slot.
                                maddidt = new UserIDType[xe.ChildNodes.Count];
                                int cnt = 0;
                                foreach (System.Xml.XmlElement xn in xe.ChildNodes)
                                {
                                    maddidt[cnt] = new UserIDType();
                                    maddidt[cnt].userName = xn.GetAttribute(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID);
                                    maddidt[cnt].userType = UserType.LOCALUSER;
                                    cnt++;
                                }
                            }
                        }
                    }

                    // A missing or empty description is replaced by the STR_SPACE resource string
                    // before it is sent. A non-empty description is passed through unchanged.
                    string errDescription = AccessControl.Properties.Resources.STR_SPACE;
                    if (newList[i].Attributes.ContainsKey(AccessControl.Properties.Resources.STR_XML_DESCRIPTION) && newList[i].Attributes[AccessControl.Properties.Resources.STR_XML_DESCRIPTION] != string.Empty)
                    {
                        errDescription = newList[i].Attributes[AccessControl.Properties.Resources.STR_XML_DESCRIPTION];
                    }

                    // errMsg starts empty and is overwritten by WSConnect. If the connect fails,
                    // cgr stays null and the failure branch below reports that connect text.
                    string errMsg = string.Empty;
                    createGroupResponse cgr = null;
                    try
                    {
                        //to send to printer
                        errMsg = this.printer.WSConnect();
                        if (errMsg == string.Empty)
                        {
                            // Sends the group name, description and optional member array in one
                            // call, then closes the connection.
                            cgr = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.createGroup(this.printer.GetPrinter(),
                                newList[i].Attributes[AccessControl.Properties.Resources.STR_XML_NAME_ADD], errDescription, maddidt);

                            this.printer.WSDisconnect();
                        }
                    }
                    catch (Exception e)
                    {
                        // An exception records a failure right away with the exception's message
                        // or the generic connect error. The continue skips the result handling
                        // below for this entry.
                        if (e is Ralmevex.Valronia.Biz.Common.SystemMonitor.GaiaException)
                        {
                            errMsg = ((Ralmevex.Valronia.Biz.Common.SystemMonitor.GaiaException)e).GetErrorMsg();
                        }
                        else
                        {
                            errMsg = AccessControl.Properties.Resources.STR_XML_JA_WSCONNECTERR;
                        }

                        //to set Add result 
                        CreateResult(newList[i].Attributes,
                            AccessControl.Properties.Resources.STR_XML_RESULT_NAME_ADD, AccessControl.Properties.Resources.STR_XML_FAILED,
                            Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_EXCEPTION_NAME_ADD, errMsg);
                        continue;
                    }

                    //get errMsg and set Add result
                    string EXC_resault;
                    // EXC_resault collects the outcome so one CreateResult call at the end writes
                    // it. Every branch below assigns it.
                    if (cgr != null)
                    {
                        if (cgr.result)
                        {
                            EXC_resault = AccessControl.Properties.Resources.STR_XML_SUCCEEDED;
                        }
                        else
                        {
                            errMsg = XmlUtility.GetInstance().GetOpenAPIErrorReason(cgr.errorReason.Value); 
                            // Any reason other than ALREADYEXISTS is a plain failure carrying the
                            // mapped reason text.
                            if (errMsg != AccessControl.Properties.Resources.STR_XML_ALREADYEXISTS)
                            {
                                EXC_resault = AccessControl.Properties.Resources.STR_XML_FAILED;
                            }
                            else  //if AlreadyExists , then update members
                            {
                                // For an existing group, the add is turned into a membership
                                // update under the same add-name key. SetGroupMember returns an
                                // empty string on success and an error text otherwise, and that
                                // text becomes errMsg for the result.
                                errMsg = SetGroupMember(newList[i], AccessControl.Properties.Resources.STR_XML_NAME_ADD);
                                if (errMsg != string.Empty)
                                {
                                    EXC_resault = AccessControl.Properties.Resources.STR_XML_FAILED;
                                }
                                else
                                {
                                    EXC_resault = AccessControl.Properties.Resources.STR_XML_SUCCEEDED;
                                }
                            }
                        }
                    }
                    else   //failed for WSConnect or others
                    {
                        // A null response means the connect failed. errMsg still holds the connect
                        // error text.
                        EXC_resault = AccessControl.Properties.Resources.STR_XML_FAILED;
                    }

                    // Writes the outcome under the add result key and the message under the add
                    // exception key. On plain success the message is the empty string from
                    // WSConnect.
                    this.CreateResult(newList[i].Attributes,
                        AccessControl.Properties.Resources.STR_XML_RESULT_NAME_ADD, EXC_resault,
                        Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_EXCEPTION_NAME_ADD, errMsg);
                }
            }
        }

        /// <summary>
        /// Replaces the members of the group named by ar.Attributes[nameKey] in three calls: read
        /// the current members, remove all of them, add those listed under STR_XML_MEMBERS_ADD. It
        /// returns an empty string on success or the first error text, and it stops at that first
        /// error.
        /// </summary>
        public string SetGroupMember(AccessRestriction ar, string nameKey)
        {
            // Collects the distinct current member names. The Contains check keeps a name that
            // appears twice from being sent twice in the removal call.
            List<string> cugr = new List<string>();

            //1. to get current group user    
            string errMsg = string.Empty;
            getGroupInfoResponse mgir = null;
            try
            {
                errMsg = this.printer.WSConnect();
                if (errMsg == string.Empty)
                {
                    // The group name comes from nameKey, so the same method serves any caller
                    // whose entries store the name under a different key.
                    mgir = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.getGroupInfo(this.printer.GetPrinter(), ar.Attributes[nameKey]);
                    this.printer.WSDisconnect();
                }
            }
            catch (Exception e)
            {
                if (e is Ralmevex.Valronia.Biz.Common.SystemMonitor.GaiaException)
                {
                    errMsg = ((Ralmevex.Valronia.Biz.Common.SystemMonitor.GaiaException)e).GetErrorMsg();
                }
                else
                {
                    errMsg = AccessControl.Properties.Resources.STR_XML_JA_WSCONNECTERR;
                }
                return errMsg;
            }

            // Any exception in the read step has already returned. Here a null response means
            // WSConnect failed, and result false means the printer refused the request.
            if (mgir != null)
            {
                if (mgir.result)
                {
                    if (mgir.groupInfo != null)
                    {
                        if (mgir.groupInfo.userIdList != null)
                        {
                            // A group with no groupInfo or no userIdList leaves cugr empty, so the
                            // removal step below is skipped.
                            foreach (UserIDType uit in mgir.groupInfo.userIdList)
                            {
                                if (!cugr.Contains(uit.userName))
                                {
                                    cugr.Add(uit.userName);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Unlike removal and addition, a read failure is never tolerated, NOTFOUND
                    // included. The mapped reason is returned and nothing is changed.
                    errMsg = XmlUtility.GetInstance().GetOpenAPIErrorReason(mgir.errorReason.Value);
                    return errMsg;
                }
            }
            else
            {
                // A null response is reported with the generic connect error text, not with the
                // text WSConnect returned.
                errMsg = AccessControl.Properties.Resources.STR_XML_JA_WSCONNECTERR;
                return errMsg;
            }



            //2. removeUsersFromGroup   
            UserIDType[] idArray = new UserIDType[cugr.Count];
            // Every current member is re-sent as a LOCALUSER entry. For example, current members
            // u1 and u2 with u2 and u3 listed to add: step 2 removes u1 and u2, step 3 adds u2 and
            // u3, and the group ends with u2 and u3.
            int cntdel = 0;
            foreach (string s in cugr)
            {
                idArray[cntdel] = new UserIDType();
                idArray[cntdel].userName = s;
                idArray[cntdel].userType = UserType.LOCALUSER;
                cntdel++;
            }

            // An empty group skips the removal call entirely.
            if (cntdel > 0)
            {
                removeUsersFromGroupResponse grugr = null;
                try
                {
                    errMsg = this.printer.WSConnect();
                    if (errMsg == string.Empty)
                    {
                        // If this call succeeds and the add step later fails, the group is left
                        // without the members removed here, because nothing restores them.
                        grugr = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.removeUsersFromGroup(this.printer.GetPrinter(), idArray, ar.Attributes[nameKey]);
                        this.printer.WSDisconnect();
                    }
                }
                catch (Exception e)
                {
                    if (e is Ralmevex.Valronia.Biz.Common.SystemMonitor.GaiaException)
                    {
                        errMsg = ((Ralmevex.Valronia.Biz.Common.SystemMonitor.GaiaException)e).GetErrorMsg();
                    }
                    else
                    {
                        errMsg = AccessControl.Properties.Resources.STR_XML_JA_WSCONNECTERR;
                    }
                    return errMsg;
                }

                if (grugr != null)
                {
                    // A NOTFOUND reason is tolerated and the method goes on to the add step.
                    // errMsg then holds that NOTFOUND text until the add step overwrites it.
                    if (!grugr.result)
                    {
                        errMsg = XmlUtility.GetInstance().GetOpenAPIErrorReason(grugr.errorReason.Value);
                        if (errMsg != AccessControl.Properties.Resources.STR_XML_NOTFOUND)
                        {
                            return errMsg;
                        }
                    }
                }
                else   //failed for WSConnect or others
                {
                    // No response means the connect failed. The generic connect error is returned
                    // and the add step does not run.
                    errMsg = AccessControl.Properties.Resources.STR_XML_JA_WSCONNECTERR;
                    return errMsg;
                }
            }

            //3. addUsersToGroup 
            UserIDType[] mudidt = null;
            // The add step runs only when the members attribute exists and parses to an element
            // with at least one child. Otherwise the method ends after removal with the group
            // emptied.
            if (ar.Attributes.ContainsKey(AccessControl.Properties.Resources.STR_XML_MEMBERS_ADD))
            {
                System.Xml.XmlElement xe = XmlUtility.GetInstance().ConvertStringToXmlElement(ar.Attributes[AccessControl.Properties.Resources.STR_XML_MEMBERS_ADD]);
                if (xe != null)
                {
                    if (xe.ChildNodes.Count > 0)
                    {
                        // Builds the add array the same way AddList does: one LOCALUSER per child
                        // element, named by its ID attribute.
                        mudidt = new UserIDType[xe.ChildNodes.Count];
                        int cntadd = 0;
                        foreach (System.Xml.XmlElement xn in xe.ChildNodes)
                        {
                            mudidt[cntadd] = new UserIDType();
                            mudidt[cntadd].userName = xn.GetAttribute(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID);
                            mudidt[cntadd].userType = UserType.LOCALUSER;
                            cntadd++;
                        }

                        //Set members
                        addUsersToGroupResponse aidgr = null;
                        try
                        {
                            errMsg = this.printer.WSConnect();
                            if (errMsg == string.Empty)
                            {
                                // Sends all listed members in one call to the group named by
                                // nameKey, then disconnects.
                                aidgr = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.addUsersToGroup(this.printer.GetPrinter(),
                                    mudidt, ar.Attributes[nameKey]);

                                this.printer.WSDisconnect();
                            }
                        }
                        catch (Exception e)
                        {
                            if (e is Ralmevex.Valronia.Biz.Common.SystemMonitor.GaiaException)
                            {
                                errMsg = ((Ralmevex.Valronia.Biz.Common.SystemMonitor.GaiaException)e).GetErrorMsg();
                            }
                            else
                            {
                                errMsg = AccessControl.Properties.Resources.STR_XML_JA_WSCONNECTERR;
                            }
                            return errMsg;
                        }

                        if (aidgr != null)
                        {
                            // On success errMsg is the empty string from WSConnect, which callers
                            // read as success.
                            if (aidgr.result)
                            {
                                return errMsg;
                            }
                            else//if AlreadyExists , then update members
                            {
                                errMsg = XmlUtility.GetInstance().GetOpenAPIErrorReason(aidgr.errorReason.Value);
                                // An ALREADYEXISTS reason, meaning a listed user is already a
                                // member, is reported as success by returning an empty string. Any
                                // other reason is returned as the error text.
                                if (errMsg != AccessControl.Properties.Resources.STR_XML_ALREADYEXISTS)
                                {
                                    return errMsg;  //failed for WSConnect or others
                                }
                                else //error message is NULL
                                {
                                    return string.Empty;
                                }
                            }
                        }
                        else
                        {
                            errMsg = AccessControl.Properties.Resources.STR_XML_JA_WSCONNECTERR;
                            return errMsg;
                        }
                    }
                }
            }
            // Reached when the add step is skipped. The returned value is whatever errMsg holds
            // after the earlier steps.
            return errMsg;
        }

        /// <summary>
        /// Applies up to two independent updates to each entry named under STR_XML_NAME_MODIFY: a
        /// description change, then a membership replacement. Which ones run depends on their flags
        /// equalling STR_XML_ONE. A failure in either records a modify failure and skips the rest
        /// of that entry.
        /// </summary>
        public override void ModifyList(List<AccessRestriction> arList, List<AccessRestriction> accessRestrictionList)
        {
            // Same early exit as DeleteList and AddList: non-standard OpenAPI mode or an empty
            // input does nothing.
            if (printer.OpenApiMode != AccessControl.Properties.Resources.STR_XML_STANDARD ||
                arList.Count == 0)
            {
                return;
            }

            // Entries without the modify-name key are ignored. Results are written into the
            // original objects, since newList holds the same references.
            List<AccessRestriction> newList = new List<AccessRestriction>();
            foreach (AccessRestriction ar in arList)
            {
                if (ar.Attributes.ContainsKey(AccessControl.Properties.Resources.STR_XML_NAME_MODIFY))
                {
                    newList.Add(ar);
                }
            }

            if (newList.Count > 0)
            {
                foreach (AccessRestriction ar in newList)
                {
                    // The description is sent only when its update flag equals STR_XML_ONE and a
                    // description value is present. A flag that is set without a description skips
                    // this phase and goes straight to the member check.
                    if (ar.Attributes.ContainsKey(AccessControl.Properties.Resources.STR_XML_UPDATE_DESCRIPTION) && ar.Attributes[AccessControl.Properties.Resources.STR_XML_UPDATE_DESCRIPTION] == AccessControl.Properties.Resources.STR_XML_ONE &&
                        ar.Attributes.ContainsKey(AccessControl.Properties.Resources.STR_XML_DESCRIPTION))
                    {
                        //to send to printer
                        string errMsg = string.Empty;
                        setGroupInfoResponse mgir = null;
                        try
                        {
                            errMsg = this.printer.WSConnect();
                            if (errMsg == string.Empty)
                            {
                                // As in AddList, a null or empty description becomes the STR_SPACE
                                // resource string before being sent.
                                string errDescription = AccessControl.Properties.Resources.STR_SPACE;
                                if (ar.Attributes[AccessControl.Properties.Resources.STR_XML_DESCRIPTION] != null && ar.Attributes[AccessControl.Properties.Resources.STR_XML_DESCRIPTION] != string.Empty)
                                {
                                    errDescription = ar.Attributes[AccessControl.Properties.Resources.STR_XML_DESCRIPTION];
                                }

                                // Sends only the name and description. No result is written for a
                                // successful description change, so an entry that updates only its
                                // description ends with no modify result at all.
                                mgir = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.setGroupInfo(this.printer.GetPrinter(),
                                    ar.Attributes[AccessControl.Properties.Resources.STR_XML_NAME_MODIFY], errDescription);
                    
                                this.printer.WSDisconnect();
                            }
                        }
                        catch (Exception e)
                        {
                            // An exception records a failure with the exception's message or the
                            // generic connect error, and continue skips the member phase for this
                            // entry.
                            if (e is Ralmevex.Valronia.Biz.Common.SystemMonitor.GaiaException)
                            {
                                errMsg = ((Ralmevex.Valronia.Biz.Common.SystemMonitor.GaiaException)e).GetErrorMsg();
                            }
                            else
                            {
                                errMsg = AccessControl.Properties.Resources.STR_XML_JA_WSCONNECTERR;
                            }

                            //to set Modify result 
                            CreateResult(ar.Attributes,
                                AccessControl.Properties.Resources.STR_XML_RESULT_NAME_MODIFY, AccessControl.Properties.Resources.STR_XML_FAILED,
                                Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_EXCEPTION_NAME_MODIFY, errMsg);
                            continue;
                        }

                        //get errMsg and set Modify result
                        if (mgir != null)
                        {
                            // A NOTFOUND reason is not recorded as a failure. The code falls
                            // through to the member phase for this entry.
                            if (!mgir.result)
                            {
                                errMsg = XmlUtility.GetInstance().GetOpenAPIErrorReason(mgir.errorReason.Value);

                                if (errMsg != AccessControl.Properties.Resources.STR_XML_NOTFOUND) // if errMsg is "NOTFOUND", then setting to skip
                                {
                                    CreateResult(ar.Attributes,
                                        AccessControl.Properties.Resources.STR_XML_RESULT_NAME_MODIFY, AccessControl.Properties.Resources.STR_XML_FAILED,
                                        Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_EXCEPTION_NAME_MODIFY, errMsg);
                                    continue;
                                }
                            }
                        }
                        else   //failed for WSConnect
                        {
                            // A null response means WSConnect failed. errMsg holds its text, and
                            // the member phase is skipped.
                            CreateResult(ar.Attributes,
                                AccessControl.Properties.Resources.STR_XML_RESULT_NAME_MODIFY, AccessControl.Properties.Resources.STR_XML_FAILED,
                                Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_EXCEPTION_NAME_MODIFY, errMsg);
                            continue;
                        }
                    }

                    // Either member flag equalling STR_XML_ONE starts the same read/remove/add
                    // sequence SetGroupMember performs. Here each failure is written with
                    // CreateResult and ends the entry with continue instead of returning a string.
                    if ((ar.Attributes.ContainsKey(AccessControl.Properties.Resources.STR_XML_UPDATE_LOCALUSERMEMBER) && ar.Attributes[AccessControl.Properties.Resources.STR_XML_UPDATE_LOCALUSERMEMBER] == AccessControl.Properties.Resources.STR_XML_ONE) ||
                        (ar.Attributes.ContainsKey(AccessControl.Properties.Resources.STR_XML_UPDATE_USERMEMBER) && ar.Attributes[AccessControl.Properties.Resources.STR_XML_UPDATE_USERMEMBER] == AccessControl.Properties.Resources.STR_XML_ONE))
                    {
                        //1. to get current group user    
                        List<string> cugr = new List<string>();
                        // This errMsg and mgir are new variables scoped to the member phase.
                        // Nothing from the description phase carries over.
                        string errMsg = string.Empty;
                        getGroupInfoResponse mgir = null;
                        try
                        {
                            errMsg = this.printer.WSConnect();
                            if (errMsg == string.Empty)
                            {
                                // Reads the current members of the group named under the
                                // modify-name key. The result decides what must be removed before
                                // the new list is added.
                                mgir = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.getGroupInfo(this.printer.GetPrinter(),
                                    ar.Attributes[AccessControl.Properties.Resources.STR_XML_NAME_MODIFY]);

                                this.printer.WSDisconnect();
                            }
                        }
                        catch (Exception e)
                        {
                            if (e is Ralmevex.Valronia.Biz.Common.SystemMonitor.GaiaException)
                            {
                                errMsg = ((Ralmevex.Valronia.Biz.Common.SystemMonitor.GaiaException)e).GetErrorMsg();
                            }
                            else
                            {
                                errMsg = AccessControl.Properties.Resources.STR_XML_JA_WSCONNECTERR;
                            }

                            //to set Modify result 
                            CreateResult(ar.Attributes,
                                AccessControl.Properties.Resources.STR_XML_RESULT_NAME_MODIFY, AccessControl.Properties.Resources.STR_XML_FAILED,
                                Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_EXCEPTION_NAME_MODIFY, errMsg);
                            continue;
                        }

                        // Members are gathered into cugr without duplicates. A response lacking
                        // groupInfo or userIdList leaves cugr empty, and the removal call is then
                        // skipped.
                        if (mgir != null)
                        {
                            if (mgir.result)
                            {
                                if (mgir.groupInfo != null)
                                {
                                    if (mgir.groupInfo.userIdList != null)
                                    {
                                        foreach (UserIDType uit in mgir.groupInfo.userIdList)
                                        {
                                            if (!cugr.Contains(uit.userName))
                                            {
                                                cugr.Add(uit.userName);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A read refused by the printer is recorded as a failure without
                                // mapping errorReason. The message passed is the current errMsg
                                // from WSConnect.
                                CreateResult(ar.Attributes,
                                    AccessControl.Properties.Resources.STR_XML_RESULT_NAME_MODIFY, AccessControl.Properties.Resources.STR_XML_FAILED,
                                    Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_EXCEPTION_NAME_MODIFY, errMsg);
                                continue;
                            }
                        }
                        else
                        {
                            // A null read response means the connect failed. errMsg carries the
                            // connect error into the failure result.
                            CreateResult(ar.Attributes,
                                AccessControl.Properties.Resources.STR_XML_RESULT_NAME_MODIFY, AccessControl.Properties.Resources.STR_XML_FAILED,
                                Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_EXCEPTION_NAME_MODIFY, errMsg);
                            continue;
                        }

                        //2. removeUsersFromGroup
                        UserIDType[] idArray = new UserIDType[cugr.Count];
                        // Turns each distinct current member into a LOCALUSER entry so the whole
                        // existing membership goes out in one removal call.
                        int cntdel = 0;
                        foreach (string s in cugr)
                        {
                            idArray[cntdel] = new UserIDType();
                            idArray[cntdel].userName = s;
                            idArray[cntdel].userType = UserType.LOCALUSER;
                            cntdel++;
                        }

                        // Skipped for a group with no current members.
                        if (cntdel > 0)
                        {
                            removeUsersFromGroupResponse grugr = null;
                            try
                            {
                                errMsg = this.printer.WSConnect();
                                if (errMsg == string.Empty)
                                {
                                    // Removes every current member from the group. If the later
                                    // add fails, the group keeps none of the removed members.
                                    grugr = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.removeUsersFromGroup(this.printer.GetPrinter(),
                                        idArray, ar.Attributes[AccessControl.Properties.Resources.STR_XML_NAME_MODIFY]);

                                    this.printer.WSDisconnect();
                                }
                            }
                            catch (Exception e)
                            {
                                if (e is Ralmevex.Valronia.Biz.Common.SystemMonitor.GaiaException)
                                {
                                    errMsg = ((Ralmevex.Valronia.Biz.Common.SystemMonitor.GaiaException)e).GetErrorMsg();
                                }
                                else
                                {
                                    errMsg = AccessControl.Properties.Resources.STR_XML_JA_WSCONNECTERR;
                                }

                                //to set Modify result 
                                CreateResult(ar.Attributes,
                                    AccessControl.Properties.Resources.STR_XML_RESULT_NAME_MODIFY, AccessControl.Properties.Resources.STR_XML_FAILED,
                                    Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_EXCEPTION_NAME_MODIFY, errMsg);
                                continue;
                            }

                            if (grugr != null)
                            {
                                if (!grugr.result)
                                {
                                    // set error message
                                    errMsg = XmlUtility.GetInstance().GetOpenAPIErrorReason(grugr.errorReason.Value);

                                    // NOTFOUND from removal is tolerated so the update can go on.
                                    // Any other mapped reason records a failure and skips the add
                                    // step.
                                    if (errMsg != AccessControl.Properties.Resources.STR_XML_NOTFOUND)
                                    {
                                        CreateResult(ar.Attributes,
                                            AccessControl.Properties.Resources.STR_XML_RESULT_NAME_MODIFY, AccessControl.Properties.Resources.STR_XML_FAILED,
                                            Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_EXCEPTION_NAME_MODIFY, errMsg);
                                        continue;
                                    }
                                }
                            }
                            else   //failed for WSConnect
                            {
                                // A null removal response means the connect failed, and the add
                                // step is not attempted.
                                CreateResult(ar.Attributes,
                                    AccessControl.Properties.Resources.STR_XML_RESULT_NAME_MODIFY, AccessControl.Properties.Resources.STR_XML_FAILED,
                                    Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_EXCEPTION_NAME_MODIFY, errMsg);
                                continue;
                            }
                        }

                        //3. addUsersToGroup 
                        UserIDType[] mudidt = null;
                        // As in SetGroupMember, the add step and its result are reached only when
                        // STR_XML_MEMBERS_ADD parses to an element with children. Otherwise no
                        // modify result is written for this entry, even though its members were
                        // removed.
                        if (ar.Attributes.ContainsKey(AccessControl.Properties.Resources.STR_XML_MEMBERS_ADD))
                        {
                            System.Xml.XmlElement xe = XmlUtility.GetInstance().ConvertStringToXmlElement(ar.Attributes[AccessControl.Properties.Resources.STR_XML_MEMBERS_ADD]);
                            if (xe != null)
                            {
                                if (xe.ChildNodes.Count > 0)
                                {
                                    // One LOCALUSER slot per child element, named by that child's
                                    // ID attribute.
                                    mudidt = new UserIDType[xe.ChildNodes.Count];             
                                    int cntadd = 0;
                                    foreach (System.Xml.XmlElement xn in xe.ChildNodes)
                                    {
                                        mudidt[cntadd] = new UserIDType();
                                        mudidt[cntadd].userName = xn.GetAttribute(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID);
                                        mudidt[cntadd].userType = UserType.LOCALUSER;
                                        cntadd++;
                                    }

                                    //Set members
                                    addUsersToGroupResponse aidgr = null;
                                    try
                                    {
                                        errMsg = this.printer.WSConnect();
                                        if (errMsg == string.Empty)
                                        {
                                            // Adds the listed members to the group in one call,
                                            // then disconnects.
                                            aidgr = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.addUsersToGroup(this.printer.GetPrinter(),
                                                mudidt, ar.Attributes[AccessControl.Properties.Resources.STR_XML_NAME_MODIFY]);

                                            this.printer.WSDisconnect();
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        if (e is Ralmevex.Valronia.Biz.Common.SystemMonitor.GaiaException)
                                        {
                                            errMsg = ((Ralmevex.Valronia.Biz.Common.SystemMonitor.GaiaException)e).GetErrorMsg();
                                        }
                                        else
                                        {
                                            errMsg = AccessControl.Properties.Resources.STR_XML_JA_WSCONNECTERR;
                                        }

                                        //to set Modify result 
                                        CreateResult(ar.Attributes,
                                            AccessControl.Properties.Resources.STR_XML_RESULT_NAME_MODIFY, AccessControl.Properties.Resources.STR_XML_FAILED,
                                            Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_EXCEPTION_NAME_MODIFY, errMsg);

                                        continue;
                                    }

                                    //get errMsg and set Modify result
                                    string EXC_resault;
                                    // EXC_resault is set on every branch, and the single
                                    // CreateResult call after it records the member phase outcome.
                                    if (aidgr != null)
                                    {
                                        if (aidgr.result)
                                        {
                                            EXC_resault = AccessControl.Properties.Resources.STR_XML_SUCCEEDED;
                                        }
                                        else//if AlreadyExists , then update members
                                        {
                                            errMsg = XmlUtility.GetInstance().GetOpenAPIErrorReason(aidgr.errorReason.Value);
                                            // ALREADYEXISTS is counted as success. Any other
                                            // mapped reason is a failure whose text becomes the
                                            // exception message.
                                            if (errMsg != AccessControl.Properties.Resources.STR_XML_ALREADYEXISTS)
                                            {
                                                EXC_resault = AccessControl.Properties.Resources.STR_XML_FAILED;
                                            }
                                            else  //error message is Null
                                            {
                                                EXC_resault = AccessControl.Properties.Resources.STR_XML_SUCCEEDED;
                                            }
                                        }
                                    }
                                    else   //failed for WSConnect
                                    {
                                        EXC_resault = AccessControl.Properties.Resources.STR_XML_FAILED;
                                    }

                                    // The only place where ModifyList records success. The outcome
                                    // goes under the modify result key and errMsg under the modify
                                    // exception key.
                                    this.CreateResult(ar.Attributes,
                                        AccessControl.Properties.Resources.STR_XML_RESULT_NAME_MODIFY, EXC_resault,
                                        Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_EXCEPTION_NAME_MODIFY, errMsg);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
