/*
 * Reads and writes a printer's local user accounts through SOAP calls on the held TargetPrinter.
 * Device user records become AccessRestriction attribute dictionaries, and add, modify and delete
 * requests are taken back from such dictionaries. Each device call uses one pattern: WSConnect,
 * and only when it returns an empty string, a PrinterEx request followed by WSDisconnect. Reads
 * are cached in the restrictions list, and read failures are thrown as GaiaException. Write
 * outcomes are not thrown; CreateResult stores them in each entry's Attributes as a
 * result/exception key pair. AddList and ModifyList pass existing users to SetUserListRole and
 * then SetUserInfo, and pass users to be created to AddUserList.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using SxpSoap;
using sxp = SxpSoap.sxp;


namespace Ralmevex.Valronia.Biz.AccessControl
{
    /// <summary>
    /// user class
    /// </summary>
    public class UserManager
    {
        /// <summary>
        /// Set only by the constructor, and only when its argument is non-null. Every device call
        /// in this class goes through it (OpenApiMode, WSConnect, GetPrinter,
        /// IsReservedRestriction). While it is null, those methods throw NullReferenceException.
        /// </summary>
        protected TargetPrinter printer = null;//printer information

        /// <summary>
        /// Zero means not yet set. Within this class only GetUpperLimit writes it, replacing zero
        /// with a default. Because it is protected, derived classes can set another value before
        /// the first call.
        /// </summary>
        protected int upperLimit = 0;//define the limit user number a printer can hold
        
        /// <summary>
        /// Retrieve printer information from UserManager class
        /// </summary>
        /// <returns>TargetPrinter</returns>
        public TargetPrinter GetPrinter()
        {
            // Returns the reference held in the field, not a copy, so changes made through it
            // affect this manager. It is null when the constructor was given null.
            return this.printer;
        }

        /// <summary>
        ///replace old result if already exist, create new if not exist 
        /// </summary>
        /// <param name="dict"> dictionary table </param>
        /// <param name="category_result"> category name for result </param>
        /// <param name="result"> result success or failed</param>
        /// <param name="category_exception"> category name for exception</param>
        /// <param name="exception"> exception with failure reason </param>
        public void CreateResult(Dictionary<string, string> dict, string category_result, string result, string category_exception, string exception)
        {
            // Upserts both keys, so a later stage overwrites an earlier outcome under the same key
            // pair instead of throwing on a duplicate Add. For example, SetUserListRole may write
            // FAILED, and AddList then skips that entry. On success the callers pass an empty
            // exception text. dict must be non-null, and null key names throw from Dictionary.
            if (dict.ContainsKey(category_result))
            {
                dict[category_result] = result;
            }
            else
            {
                dict.Add(category_result, result);
            }

            // Written after the result key. If both category names are the same string, this
            // exception text replaces the result that was just stored.
            if (dict.ContainsKey(category_exception))
            {
                dict[category_exception] = exception;
            }
            else
            {
                dict.Add(category_exception, exception);
            }
        }

        /// <summary>
        /// Return the maximum number of users can be set 
        /// </summary>
        public virtual int GetUpperLimit()
        {
            // Only zero is replaced with the default. Any other value already in the field,
            // including a negative one, is returned unchanged.
            if (upperLimit == 0)
            {
                upperLimit = 5050;//default device's local user maximum number
            }
            return upperLimit;
        }

        /// <summary>
        /// get user list
        /// </summary>
        protected List<AccessRestriction> restrictions = new List<AccessRestriction>();
        /// <summary>
        /// Builds the list only when the cached list is empty; otherwise it returns the cache
        /// without contacting the device. The returned object is the restrictions field itself, so
        /// callers share it, and a later failure that calls Clear empties their copy as well. If
        /// the device has no users to report, the cache stays empty and every call queries the
        /// device again.
        /// </summary>
        public virtual List<AccessRestriction> AcquireList(System.Xml.XmlElement xeSupportedPermissions)
        {
            if (this.restrictions.Count == 0)
            {
                // userIndex is the 1-based start of the next page. userMax holds the size of the
                // last page and also guards the loop, so a page reporting count 0 ends it.
                // totalCount is taken from the first page.
                uint userIndex = 1, userMax = 5050, totalCount = 0;
                while (userMax > 0)
                {
                    String strResult = string.Empty;
                    sxp.getUserInfoListResponse response = null;
                    // A fresh filter is built for each page, and every request asks for userType
                    // ROLE entries.
                    sxp.UserInfoFiltersType userInfoFilters = new sxp.UserInfoFiltersType();
                    userInfoFilters.userType = sxp.UserType.ROLE;
                    userInfoFilters.userTypeSpecified = true;                    
                    try
                    {
                        // Connects separately for each page. A non-empty return is an error
                        // message, and in that case no request is sent and response stays null.
                        strResult = printer.WSConnect();
                        if (strResult == string.Empty)
                        {
                            // Asks for up to 5050 entries starting at userIndex. The device
                            // decides how many it returns and reports that number in
                            // listInfo.count.
                            response = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.getUserInfoList(printer.GetPrinter(), userIndex, 5050, userInfoFilters);
                            printer.WSDisconnect();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception during connect or request empties the cache, so users
                        // gathered from earlier pages are discarded. The message is then rethrown
                        // as a GaiaException. GaiaException keeps its own message; other
                        // exceptions get the generic connection-error text.
                        if (ex is Common.SystemMonitor.GaiaException)
                        {
                            strResult = ((Common.SystemMonitor.GaiaException)ex).GetErrorMsg();
                        }
                        else
                        {
                            strResult = Properties.Resources.STR_XML_JA_WSCONNECTERR;
                        }
                        this.restrictions.Clear();
                        throw new Common.SystemMonitor.GaiaException(strResult);
                    }

                    // response is null here only when WSConnect returned a message. That message
                    // is thrown at the final else branch.
                    if (response != null)
                    {
                        if (response.result)
                        {
                            if (response.userInfoList != null)
                            {
                                foreach (sxp.UserInfoType user in response.userInfoList)
                                {
                                    // Names that the printer reports as reserved local users are
                                    // left out of the list entirely.
                                    if (printer.IsReservedRestriction(Properties.Resources.STR_XML_LOCALUSER, user.userId.userName) == false)
                                    {
                                        // Each kept user becomes one AccessRestriction tagged with
                                        // the local-user category.
                                        AccessRestriction ar = new AccessRestriction(printer);
                                        ar.Attributes.Add(Properties.Resources.STR_XML_CATEGORY, Properties.Resources.STR_XML_LOCALUSER);

                                        // Null device fields are stored as empty strings, so the
                                        // id, pin, card id, display name, email and language keys
                                        // are present on every entry this method builds.
                                        if (user.userId.userName == null)
                                            ar.Attributes.Add(Properties.Resources.STR_XML_ID, string.Empty);
                                        else
                                            ar.Attributes.Add(Properties.Resources.STR_XML_ID, user.userId.userName);

                                        // The pin is stored as its decimal text. SetUserInfo and
                                        // AddUserList later turn it back into an int with
                                        // int.Parse.
                                        if (user.personalInfo.pin == null)
                                            ar.Attributes.Add(Properties.Resources.STR_XML_PIN, string.Empty);
                                        else
                                            ar.Attributes.Add(Properties.Resources.STR_XML_PIN, user.personalInfo.pin.ToString());

                                        if (user.personalInfo.cardId == null)
                                            ar.Attributes.Add(Properties.Resources.STR_XML_CARDID, string.Empty);
                                        else
                                            ar.Attributes.Add(Properties.Resources.STR_XML_CARDID, user.personalInfo.cardId);


                                        if (user.personalInfo.displayName == null)
                                            ar.Attributes.Add(Properties.Resources.STR_XML_DISPLAYNAME, string.Empty);
                                        else
                                            ar.Attributes.Add(Properties.Resources.STR_XML_DISPLAYNAME, user.personalInfo.displayName);


                                        if (user.personalInfo.emailAddress == null)
                                            ar.Attributes.Add(Properties.Resources.STR_XML_EMAILADDRESS, string.Empty);
                                        else
                                            ar.Attributes.Add(Properties.Resources.STR_XML_EMAILADDRESS, user.personalInfo.emailAddress);


                                        if (user.personalInfo.language == null)
                                            ar.Attributes.Add(Properties.Resources.STR_XML_LANGUAGE, string.Empty);
                                        else
                                            ar.Attributes.Add(Properties.Resources.STR_XML_LANGUAGE, user.personalInfo.language);

                                        // Roles are stored as one XML string: an assigned-roles
                                        // element with one child per role, each carrying the role
                                        // name in its id attribute. A null role name becomes an
                                        // empty id. The XmlDocument serves only to create the
                                        // elements, and the string is what other methods parse
                                        // back with ConvertStringToXmlElement.
                                        if (user.roleNameList != null)
                                        {
                                            XmlDocument xd = new XmlDocument();
                                            XmlElement xrRoleList = xd.CreateElement(Properties.Resources.STR_XML_ASSIGNEDROLES);


                                            foreach (string role in user.roleNameList)
                                            {

                                                XmlElement xrRole = xd.CreateElement(Properties.Resources.STR_XML_ASSIGNEDROLE);
                                                if (role == null)
                                                    xrRole.SetAttribute(Properties.Resources.STR_XML_ID, string.Empty);
                                                else
                                                    xrRole.SetAttribute(Properties.Resources.STR_XML_ID, role);
                                                xrRoleList.AppendChild(xrRole);

                                            }
                                            // The key is added only when at least one child was
                                            // created. A user with an empty role array therefore
                                            // has no assigned-roles key.
                                            if (xrRoleList.ChildNodes.Count != 0)
                                                ar.Attributes.Add(Properties.Resources.STR_XML_ASSIGNEDROLES, xrRoleList.OuterXml);

                                        }
                                        this.restrictions.Add(ar);
                                    }
                                }
                            }

                            // Paging example: with a total of 7000 and a first page of 5050,
                            // userIndex becomes 5051. That is not above 7000, so a second page
                            // starting at 5051 returns 1950, userIndex becomes 7001, and the loop
                            // breaks.
                            if (response.listInfo != null)
                            {
                                userMax = response.listInfo.count;
                                // The total is read only from the first page. Totals reported on
                                // later pages are ignored.
                                if (userIndex == 1)
                                    totalCount = response.listInfo.total;

                                userIndex = userIndex + userMax;

                                if (userIndex > totalCount)
                                    break;
                            }
                            else
                            {
                                // A successful response without listInfo discards everything
                                // gathered in this call and returns the now-empty cache instead of
                                // throwing.
                                this.restrictions.Clear();
                                return this.restrictions;
                            }
                        }
                        else
                        {
                            // At this point strResult still holds WSConnect's return for this
                            // page. The thrown GaiaException carries that value, not the device's
                            // error reason.
                            this.restrictions.Clear();
                            throw new Ralmevex.Valronia.Biz.Common.SystemMonitor.GaiaException(strResult);
                        }
                    }
                    else
                    {
                        this.restrictions.Clear();
                        throw new Ralmevex.Valronia.Biz.Common.SystemMonitor.GaiaException(strResult);
                    }
                }
            }
            return this.restrictions;

        }

        /// <summary>
        /// delete batch user list
        /// </summary>
        public virtual void DeleteList(List<AccessRestriction> arList)
        {
            // Does nothing unless the printer's OpenApiMode equals the standard value and the list
            // has entries. In those cases no entry receives a result.
            if ((printer.OpenApiMode != Properties.Resources.STR_XML_STANDARD) || (arList.Count == 0))
            {
                return;
            }

            List<string> nameDelete = new List<string>();

            foreach (AccessRestriction ar in arList)
            {                
                // Only entries carrying the delete-name key are processed. Entries without it are
                // left untouched and get no result keys.
                if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_NAME_DELETE))
                {
                    nameDelete.Add(ar.Attributes[Properties.Resources.STR_XML_NAME_DELETE]);
                }                    
            }
            
            if (nameDelete.Count > 0)
            {
                // One deleteLocalUser call per collected name. A name listed twice is deleted
                // twice, and the second call can then report that the user was not found.
                foreach (string name in nameDelete)
                {
                    String strResult = string.Empty;
                    sxp.deleteLocalUserResponse response = null;
                    //set up connection                    
                    try
                    {
                        strResult = printer.WSConnect();
                        if (strResult == string.Empty)
                        {
                            response = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.deleteLocalUser(printer.GetPrinter(), name);
                            printer.WSDisconnect();
                        }
                }
                    catch (Exception ex)
                    {
                        // A failed connect or request does not stop the loop. The message is kept,
                        // response stays null, and the matching entry is marked FAILED further
                        // down.
                        if (ex is Common.SystemMonitor.GaiaException)
                        {
                            strResult = ((Common.SystemMonitor.GaiaException)ex).GetErrorMsg();
                        }
                        else
                        {
                            strResult = Properties.Resources.STR_XML_JA_WSCONNECTERR;
                        }
                    }

                    AccessRestriction ar = null;
                    try
                    {
                        // Finds the first entry whose delete name matches. The indexer throws
                        // KeyNotFoundException on any entry checked before the match that lacks
                        // the key; the catch turns this into no match, and no result is written.
                        // Duplicate names always resolve to their first entry.
                        ar = arList.Find(delegate(AccessRestriction arParam) { return arParam.Attributes[Properties.Resources.STR_XML_NAME_DELETE] == name; });
                    }
                    catch
                    {
                        ar = null;
                    }

                    if (ar != null)
                    {
                        if (response != null)
                        {
                            if (response.result)
                            {
                                // On success the exception text is strResult, which holds
                                // WSConnect's empty return.
                                CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_NAME_DELETE, Properties.Resources.STR_XML_SUCCEEDED, Properties.Resources.STR_XML_EXCEPTION_NAME_DELETE, strResult);
                            }
                            else
                            {
                                // The device's error code is mapped to a text. A not-found reason
                                // writes no result, so deleting a user that is already absent
                                // leaves the entry without a result.
                                strResult = XmlUtility.GetInstance().GetOpenAPIErrorReason(response.errorReason.Value);
                                if (strResult != Properties.Resources.STR_XML_NOTFOUND) 
                                    CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_NAME_DELETE, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_NAME_DELETE, strResult);
                            }
                        }
                        else
                        {
                            // Reached when WSConnect returned a message, or an exception occurred.
                            // That message is recorded as the failure reason.
                            CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_NAME_DELETE, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_NAME_DELETE, strResult);
                        }
                    }
                }        
            }            
        }

        #region AddModifyList由于存在代码共用，所以设定共用的内容SetUserInfo、SetUserListRole、AddUserList
        /// <summary>
        /// set user information
        /// </summary>
        /// <param name="ar">user structure</param>
        /// <param name="userNameKey">username key</param>
        /// <returns>result</returns>
        public String SetUserInfo(AccessRestriction ar, string userNameKey)
        {
            //if all attributes are false, return empty string
            if ((ar.Attributes.ContainsKey(Properties.Resources.STR_XML_UPDATE_CARDID) && ar.Attributes[Properties.Resources.STR_XML_UPDATE_CARDID] == Properties.Resources.STR_XML_ONE) ||
                (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_UPDATE_DISPLAYNAME) && ar.Attributes[Properties.Resources.STR_XML_UPDATE_DISPLAYNAME] == Properties.Resources.STR_XML_ONE) ||
                (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_UPDATE_EMAILADDRESS) && ar.Attributes[Properties.Resources.STR_XML_UPDATE_EMAILADDRESS] == Properties.Resources.STR_XML_ONE) ||
                (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_UPDATE_LANGUAGE) && ar.Attributes[Properties.Resources.STR_XML_UPDATE_LANGUAGE] == Properties.Resources.STR_XML_ONE) ||
                (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_UPDATE_PIN) && ar.Attributes[Properties.Resources.STR_XML_UPDATE_PIN] == Properties.Resources.STR_XML_ONE))
            {
                // Only attributes that are present and non-empty are copied. Other
                // PersonalInfoType fields stay null, so an empty attribute cannot clear a value
                // through this call. The return value is empty for success, or when there is
                // nothing to update, and is an error text otherwise.
                String strResult = string.Empty;
                sxp.setLocalUserInfoResponse response = null;
                sxp.PersonalInfoType personalInfo = new sxp.PersonalInfoType();

                if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_DISPLAYNAME) &&
                    ar.Attributes[Properties.Resources.STR_XML_DISPLAYNAME] != null &&
                    ar.Attributes[Properties.Resources.STR_XML_DISPLAYNAME] != string.Empty)
                    personalInfo.displayName = ar.Attributes[Properties.Resources.STR_XML_DISPLAYNAME];


                if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_EMAILADDRESS) && 
                    ar.Attributes[Properties.Resources.STR_XML_EMAILADDRESS] != null &&
                    ar.Attributes[Properties.Resources.STR_XML_EMAILADDRESS] != string.Empty)
                    personalInfo.emailAddress = ar.Attributes[Properties.Resources.STR_XML_EMAILADDRESS];

                if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_LANGUAGE) && 
                    ar.Attributes[Properties.Resources.STR_XML_LANGUAGE] != null && 
                    ar.Attributes[Properties.Resources.STR_XML_LANGUAGE] != string.Empty)
                    personalInfo.language = ar.Attributes[Properties.Resources.STR_XML_LANGUAGE];

                if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_PIN) &&
                    ar.Attributes[Properties.Resources.STR_XML_PIN] != null &&
                    ar.Attributes[Properties.Resources.STR_XML_PIN] != string.Empty)
                {
                    // int.Parse throws FormatException or OverflowException for a non-numeric or
                    // out-of-range pin. The call sits outside the try block, so the exception
                    // leaves this method and passes up through AddList or ModifyList. pinSpecified
                    // must be set alongside pin so that the pin is sent.
                    personalInfo.pin = int.Parse(ar.Attributes[Properties.Resources.STR_XML_PIN]);
                    personalInfo.pinSpecified = true;
                }

                if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_CARDID) &&
                    ar.Attributes[Properties.Resources.STR_XML_CARDID] != null &&
                    ar.Attributes[Properties.Resources.STR_XML_CARDID] != string.Empty)
                    personalInfo.cardId = ar.Attributes[Properties.Resources.STR_XML_CARDID];

                //set up connection
                try
                {
                    strResult = printer.WSConnect();
                    if (strResult == string.Empty)
                    {
                        // The user is found by the value under userNameKey, so the same method
                        // serves the add and modify flows. If that key is missing, the indexer
                        // throws inside the try block, and the method returns the generic
                        // connection-error text.
                        response = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.setLocalUserInfo(printer.GetPrinter(), ar.Attributes[userNameKey], personalInfo);
                        printer.WSDisconnect();
                    }
                        
                }
                catch (Exception ex)
                {
                    // Exceptions are returned as text rather than rethrown. The caller records the
                    // text as the failure reason.
                    if (ex is Common.SystemMonitor.GaiaException)
                    {
                        strResult = ((Common.SystemMonitor.GaiaException)ex).GetErrorMsg();
                    }
                    else
                    {
                        strResult = Properties.Resources.STR_XML_JA_WSCONNECTERR;
                    }
                    return strResult;
                }

                if (response != null)
                {
                    if (response.result)
                    {
                        return strResult;//return success
                    }
                    else
                    {
                        // A false result is returned as the mapped error text, including a
                        // not-found reason. The caller therefore marks the user FAILED.
                        strResult = XmlUtility.GetInstance().GetOpenAPIErrorReason(response.errorReason.Value);
                        return strResult;
                    }
                }
                else
                {
                    // A null response means WSConnect returned a message, but the generic
                    // connection-error text is returned here instead of that message.
                    strResult = Properties.Resources.STR_XML_JA_WSCONNECTERR;
                    return strResult;
                }
            }

            // Reached when no update flag equals the "one" value. Callers treat the empty string
            // as success without any device call.
            return string.Empty;//return success

        }

        /// <summary>
        /// set the user list role
        /// </summary>
        public void SetUserListRole(List<AccessRestriction> arModifyList, List<AccessRestriction> arRoleList, string nameKey, string resultKey, string exceptionKey)
        {
            /*
             * 给torimatome用广播设定50个以上时应判定
             */
            foreach (AccessRestriction ar in arModifyList)
            {
                // First pass: entries whose add-role list names 50 or more roles other than the
                // default role are marked FAILED up front. Later passes skip every entry marked
                // FAILED. For example, 50 non-default roles plus the default role counts 50 and is
                // rejected, while 49 plus the default role passes.
                if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_UPDATE_ROLE) && ar.Attributes[Properties.Resources.STR_XML_UPDATE_ROLE] == Properties.Resources.STR_XML_ONE)
                {
                    if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_ASSIGNEDROLES_ADD))
                    {
                        int countRole = 0;
                        XmlElement xeOutputAdd = XmlUtility.GetInstance().ConvertStringToXmlElement(ar.Attributes[Properties.Resources.STR_XML_ASSIGNEDROLES_ADD]);
                        if (xeOutputAdd != null && xeOutputAdd.ChildNodes.Count > 0)
                        {
                            for (int j = 0; j < xeOutputAdd.ChildNodes.Count; j++)
                            {
                                string id = ((XmlElement)xeOutputAdd.ChildNodes.Item(j)).GetAttribute(Properties.Resources.STR_XML_ID);
                                if (id != Properties.Resources.STR_XML_DEFAULTROLE)
                                {
                                    countRole = countRole + 1;
                                }
                            }
                            if (countRole >= 50)
                            {
                                CreateResult(ar.Attributes, resultKey, Properties.Resources.STR_XML_FAILED, exceptionKey, Properties.Resources.STR_XML_MAXIMUMNUMBEREXCEEDED);
                            }
                        }
                    }
                }
            }

            // Collects users whose add-role list includes the default role. The final pass uses it
            // to decide who should not be removed from the default role. It is filled only if the
            // default role appears in arRoleList.
            List<AccessRestriction> defaultRoleList = new List<AccessRestriction>();
            foreach (AccessRestriction userRole in arRoleList)
            {
                // For each role, removals run before additions. A user whose removal fails is
                // marked FAILED and is skipped for this role's additions and for every later role.
                List<AccessRestriction> deleteListIn = new List<AccessRestriction>();
                foreach (AccessRestriction ar in arModifyList)
                {
                    if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_UPDATE_ROLE) && ar.Attributes[Properties.Resources.STR_XML_UPDATE_ROLE] == Properties.Resources.STR_XML_ONE)
                    {
                        // Skips entries already marked FAILED by the limit check or by an earlier
                        // role call.
                        if (ar.Attributes.ContainsKey(resultKey) && ar.Attributes[resultKey] == Properties.Resources.STR_XML_FAILED)
                            continue;

                        if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_ASSIGNEDROLES_DELETE))
                        {
                            XmlElement xeOutput = XmlUtility.GetInstance().ConvertStringToXmlElement(ar.Attributes[Properties.Resources.STR_XML_ASSIGNEDROLES_DELETE]);
                            if (xeOutput != null && xeOutput.ChildNodes.Count > 0)
                            {
                                for (int j = 0; j < xeOutput.ChildNodes.Count; j++)
                                {
                                    XmlElement xeRole = (XmlElement)xeOutput.ChildNodes.Item(j);
                                    // A user joins this role's removal batch when any id in its
                                    // delete-role list equals the role's id. The break keeps a
                                    // user from being added twice even if the XML lists the role
                                    // twice.
                                    if (xeRole.GetAttribute(Properties.Resources.STR_XML_ID) == userRole.Attributes[Properties.Resources.STR_XML_ID])
                                    {
                                        deleteListIn.Add(ar);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                if (deleteListIn.Count > 0)
                {
                    int i = 0;
                    // deleteListIn.Count is above zero here, so the array is never empty and the
                    // later check on i always holds.
                    sxp.UserIDType[] deleteListOut = new sxp.UserIDType[deleteListIn.Count];
                    foreach (AccessRestriction ar in deleteListIn)
                    {
                        deleteListOut[i] = new sxp.UserIDType();
                        deleteListOut[i].userName = ar.Attributes[nameKey];
                        // Users are identified by name with userType ROLE, matching the filter
                        // used by AcquireList.
                        deleteListOut[i].userType = sxp.UserType.ROLE;

                        i++;
                    }

                    if (i > 0)
                    {
                        bool isFailed = false;
                        String strResult = string.Empty;
                        sxp.removeUsersFromRoleResponse response = null;

                        try
                        {
                            strResult = printer.WSConnect();
                            if (strResult == string.Empty)
                            {
                                // One request removes the whole batch from this role, so the
                                // outcome applies to every user in it.
                                response = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.removeUsersFromRole(printer.GetPrinter(), deleteListOut, userRole.Attributes[Properties.Resources.STR_XML_ID]);
                                printer.WSDisconnect();
                            }
                                
                        }
                        catch (Exception ex)
                        {
                            if (ex is Common.SystemMonitor.GaiaException)
                            {
                                strResult = ((Common.SystemMonitor.GaiaException)ex).GetErrorMsg();
                            }
                            else
                            {
                                strResult = Properties.Resources.STR_XML_JA_WSCONNECTERR;
                            }
                            isFailed = true;
                        }

                        if (!isFailed)
                        {
                            if (response == null)
                                isFailed = true;
                            else if (response.result == false)
                            {
                                strResult = XmlUtility.GetInstance().GetOpenAPIErrorReason(response.errorReason.Value);
                                // A not-found reason is accepted as success, so removing a user
                                // from a role it does not hold does not fail.
                                if (strResult != Properties.Resources.STR_XML_NOTFOUND)
                                    isFailed = true;
                            }
                        }

                        if (isFailed)
                        {
                            // On failure every user in the batch is marked FAILED with the same
                            // reason, because one request covered them all.
                            foreach (AccessRestriction ar in deleteListIn)
                            {
                                CreateResult(ar.Attributes, resultKey, Properties.Resources.STR_XML_FAILED, exceptionKey, strResult);
                            }
                        }
                    }
                }

                // Built after the removal results are recorded, so users that just failed removal
                // for this role are left out.
                List<AccessRestriction> addListIn = new List<AccessRestriction>();
                foreach (AccessRestriction ar in arModifyList)
                {
                    if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_UPDATE_ROLE) && ar.Attributes[Properties.Resources.STR_XML_UPDATE_ROLE] == Properties.Resources.STR_XML_ONE)
                    {
                        if (ar.Attributes.ContainsKey(resultKey) && ar.Attributes[resultKey] == Properties.Resources.STR_XML_FAILED)
                            continue;

                        if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_ASSIGNEDROLES_ADD))
                        {
                            XmlElement xeOutput = XmlUtility.GetInstance().ConvertStringToXmlElement(ar.Attributes[Properties.Resources.STR_XML_ASSIGNEDROLES_ADD]);
                            if (xeOutput != null && xeOutput.ChildNodes.Count > 0)
                            {
                                for (int j = 0; j < xeOutput.ChildNodes.Count; j++)
                                {
                                    XmlElement xeRole = (XmlElement)xeOutput.ChildNodes.Item(j);
                                    if (xeRole.GetAttribute(Properties.Resources.STR_XML_ID) == userRole.Attributes[Properties.Resources.STR_XML_ID])
                                    {
                                        // The default role is not sent through addUsersToRole. Its
                                        // users are only recorded, which keeps them out of the
                                        // final removal from the default role.
                                        if (userRole.Attributes[Properties.Resources.STR_XML_ID] == Properties.Resources.STR_XML_DEFAULTROLE)
                                        {
                                            defaultRoleList.Add(ar);
                                            break;
                                        }
                                        addListIn.Add(ar);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                // No request is made for a role that no remaining user asked to join.
                if (addListIn.Count > 0)
                {
                    int i = 0;
                    sxp.UserIDType[] addListOut = new sxp.UserIDType[addListIn.Count];
                    foreach (AccessRestriction ar in addListIn)
                    {
                        addListOut[i] = new sxp.UserIDType();
                        addListOut[i].userName = ar.Attributes[nameKey];
                        addListOut[i].userType = sxp.UserType.ROLE;

                        i++;
                    }

                    if (i > 0)
                    {
                        bool isFailed = false;
                        String strResult = string.Empty;
                        sxp.addUsersToRoleResponse response = null;

                        try
                        {
                            strResult = printer.WSConnect();
                            if (strResult == string.Empty)
                            {
                                response = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.addUsersToRole(printer.GetPrinter(), addListOut, userRole.Attributes[Properties.Resources.STR_XML_ID]);
                                printer.WSDisconnect();
                            }
                        }
                        catch (Exception ex)
                        {
                            if (ex is Common.SystemMonitor.GaiaException)
                            {
                                strResult = ((Common.SystemMonitor.GaiaException)ex).GetErrorMsg();
                            }
                            else
                            {
                                strResult = Properties.Resources.STR_XML_JA_WSCONNECTERR;
                            }
                            isFailed = true;
                        }

                        if (!isFailed)
                        {
                            if (response == null)
                                isFailed = true;
                            else if (response.result == false)
                            {
                                // Unlike the removals, any false result here is a failure,
                                // including a not-found reason.
                                isFailed = true;
                                strResult = XmlUtility.GetInstance().GetOpenAPIErrorReason(response.errorReason.Value);
                            }
                        }

                        if (isFailed)
                        {
                            foreach (AccessRestriction ar in addListIn)
                            {
                                CreateResult(ar.Attributes, resultKey, Properties.Resources.STR_XML_FAILED, exceptionKey, strResult);
                            }
                        }
                    }
                }
            }
            {
                // Final pass: every role-updated user that has not failed and did not ask for the
                // default role is removed from the default role. Example: with users a and b,
                // where only a listed the default role and it appears in arRoleList, only b is
                // sent.
                List<AccessRestriction> noAssignedRoles = new System.Collections.Generic.List<AccessRestriction>();
                foreach (AccessRestriction ar in arModifyList)
                {
                    if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_UPDATE_ROLE) && ar.Attributes[Properties.Resources.STR_XML_UPDATE_ROLE] == Properties.Resources.STR_XML_ONE)
                    {
                        if (ar.Attributes.ContainsKey(resultKey) && ar.Attributes[resultKey] == Properties.Resources.STR_XML_FAILED)
                            continue;

                        // Matching is by the value under nameKey, so two entries with the same
                        // name count as one here.
                        if (defaultRoleList.Count > 0)
                        {
                            bool found = false;
                            foreach (AccessRestriction arIn in defaultRoleList)
                            {
                                if (arIn.Attributes[nameKey] == ar.Attributes[nameKey])
                                {
                                    found = true;
                                    break;
                                }
                            }
                            if (found)
                                continue;
                        }
                        noAssignedRoles.Add(ar);
                    }

                }
                if (noAssignedRoles.Count > 0)
                {
                    int i = 0;
                    sxp.UserIDType[] deleteList = new sxp.UserIDType[noAssignedRoles.Count];
                    foreach (AccessRestriction ar in noAssignedRoles)
                    {
                        deleteList[i] = new sxp.UserIDType();
                        deleteList[i].userName = ar.Attributes[nameKey];
                        deleteList[i].userType = sxp.UserType.ROLE;

                        i++;
                    }

                    if (i > 0)
                    {
                        bool isFailed = false;
                        String strResult = string.Empty;
                        sxp.removeUsersFromRoleResponse response = null;

                        try
                        {
                            strResult = printer.WSConnect();
                            if (strResult == string.Empty)
                            {
                                // One request for the whole group, always with the default role
                                // id.
                                response = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.removeUsersFromRole(printer.GetPrinter(), deleteList, Properties.Resources.STR_XML_DEFAULTROLE);
                                printer.WSDisconnect();
                            }
                        }
                        catch (Exception ex)
                        {
                            if (ex is Common.SystemMonitor.GaiaException)
                            {
                                strResult = ((Common.SystemMonitor.GaiaException)ex).GetErrorMsg();
                            }
                            else
                            {
                                strResult = Properties.Resources.STR_XML_JA_WSCONNECTERR;
                            }

                            isFailed = true;
                        }

                        if (!isFailed)
                        {
                            if (response == null)
                                isFailed = true;
                            else if (response.result == false)
                            {
                                strResult = XmlUtility.GetInstance().GetOpenAPIErrorReason(response.errorReason.Value);
                                // Not-found is accepted here too, so users that were never in the
                                // default role do not fail.
                                if (strResult != Properties.Resources.STR_XML_NOTFOUND)
                                    isFailed = true;
                            }
                        }

                        if (isFailed)
                        {
                            foreach (AccessRestriction ar in noAssignedRoles)
                            {
                                CreateResult(ar.Attributes, resultKey, Properties.Resources.STR_XML_FAILED, exceptionKey, strResult);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// add user list
        /// </summary>
        public void AddUserList(List<AccessRestriction> arAddList, string nameKey, string resultKey, string exceptionKey)
        {
            // Reassigned at the start of each batch by WSConnect or by the catch block, so one
            // batch's message does not carry into the next.
            String strResult = string.Empty;
            sxp.createLocalUsersResponse response = null;

            // i is advanced by the inner loop, not by this for statement. Each outer pass consumes
            // exactly one batch.
            for (int i = 0; i < arAddList.Count; )
            {
                response = null;
                sxp.UserAttributeType[] addList;
                int currentCount = 0;
                // Batches hold at most 100 users. For 250 entries, the passes take 100, 100 and
                // 50, with i ending at 100, 200 and 250. For an empty list the loop does not run
                // and no request is sent.
                int differenceCount = arAddList.Count - i;

                if (differenceCount > 100)
                {
                    currentCount = 100;                    
                }
                else
                {
                    currentCount = differenceCount;
                }

                addList = new sxp.UserAttributeType[currentCount];
                for (int j = 0; j < currentCount; )
                {
                    addList[j] = new sxp.UserAttributeType();

                    // A missing or empty password is sent as an empty string rather than null.
                    if (arAddList[i].Attributes.ContainsKey(Properties.Resources.STR_XML_PASSWORD) &&
                        arAddList[i].Attributes[Properties.Resources.STR_XML_PASSWORD] != null &&
                        arAddList[i].Attributes[Properties.Resources.STR_XML_PASSWORD] != string.Empty)
                        addList[j].password = arAddList[i].Attributes[Properties.Resources.STR_XML_PASSWORD];
                    else
                        addList[j].password = string.Empty;

                    // Only present, non-empty attributes are copied. Other personal fields stay
                    // null.
                    addList[j].personalInfo = new sxp.PersonalInfoType();

                    if (arAddList[i].Attributes.ContainsKey(Properties.Resources.STR_XML_CARDID) &&
                        arAddList[i].Attributes[Properties.Resources.STR_XML_CARDID] != null &&
                        arAddList[i].Attributes[Properties.Resources.STR_XML_CARDID] != string.Empty)
                        addList[j].personalInfo.cardId = arAddList[i].Attributes[Properties.Resources.STR_XML_CARDID];

                    if (arAddList[i].Attributes.ContainsKey(Properties.Resources.STR_XML_DISPLAYNAME) &&
                        arAddList[i].Attributes[Properties.Resources.STR_XML_DISPLAYNAME] != null &&
                        arAddList[i].Attributes[Properties.Resources.STR_XML_DISPLAYNAME] != string.Empty)
                        addList[j].personalInfo.displayName = arAddList[i].Attributes[Properties.Resources.STR_XML_DISPLAYNAME];

                    if (arAddList[i].Attributes.ContainsKey(Properties.Resources.STR_XML_EMAILADDRESS) &&
                        arAddList[i].Attributes[Properties.Resources.STR_XML_EMAILADDRESS] != null &&
                        arAddList[i].Attributes[Properties.Resources.STR_XML_EMAILADDRESS] != string.Empty)
                        addList[j].personalInfo.emailAddress = arAddList[i].Attributes[Properties.Resources.STR_XML_EMAILADDRESS];

                    if (arAddList[i].Attributes.ContainsKey(Properties.Resources.STR_XML_LANGUAGE) &&
                        arAddList[i].Attributes[Properties.Resources.STR_XML_LANGUAGE] != null &&
                        arAddList[i].Attributes[Properties.Resources.STR_XML_LANGUAGE] != string.Empty)
                        addList[j].personalInfo.language = arAddList[i].Attributes[Properties.Resources.STR_XML_LANGUAGE];

                    if (arAddList[i].Attributes.ContainsKey(Properties.Resources.STR_XML_PIN) &&
                        arAddList[i].Attributes[Properties.Resources.STR_XML_PIN] != null &&
                        arAddList[i].Attributes[Properties.Resources.STR_XML_PIN] != string.Empty)
                    {
                        // int.Parse runs outside the try block, so a bad pin throws out of this
                        // method and cuts the call short. Batches already sent keep their results,
                        // and the rest of the list gets none.
                        addList[j].personalInfo.pin = int.Parse(arAddList[i].Attributes[Properties.Resources.STR_XML_PIN]);
                        addList[j].personalInfo.pinSpecified = true;
                    }

                    // Roles come from the assigned-roles XML string. When the key is missing or
                    // the XML has no children, the user is created with only the default role, so
                    // no user is sent without a role.
                    string[] roleList = null;
                    if (arAddList[i].Attributes.ContainsKey(Properties.Resources.STR_XML_ASSIGNEDROLES))
                    {
                        XmlElement xeOutput = XmlUtility.GetInstance().ConvertStringToXmlElement(arAddList[i].Attributes[Properties.Resources.STR_XML_ASSIGNEDROLES]);
                        if (xeOutput != null && xeOutput.ChildNodes.Count > 0)
                        {
                            roleList = new string[xeOutput.ChildNodes.Count];
                            for (int k = 0; k < xeOutput.ChildNodes.Count; k++)
                            {
                                roleList[k] = ((XmlElement)xeOutput.ChildNodes.Item(k)).GetAttribute(Properties.Resources.STR_XML_ID);
                            }
                        }
                        else
                        {
                            roleList = new string[1];
                            roleList[0] = Properties.Resources.STR_XML_DEFAULTROLE;
                        }
                    }
                    else
                    {
                        roleList = new string[1];
                        roleList[0] = Properties.Resources.STR_XML_DEFAULTROLE;
                    }
                    addList[j].roleNameList = roleList;
                    // The user name is read with the indexer. A missing nameKey throws
                    // KeyNotFoundException outside the try block.
                    addList[j].userName = arAddList[i].Attributes[nameKey];

                    j++;
                    i++;
                }
                //set up connection
                try
                {
                    // One createLocalUsers request per batch, so the device accepts or rejects the
                    // batch as a unit.
                    strResult = printer.WSConnect();
                    if (strResult == string.Empty)
                    {
                        response = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.createLocalUsers(printer.GetPrinter(), addList);
                        printer.WSDisconnect();
                    }
                }
                catch (Exception ex)
                {
                    if (ex is Common.SystemMonitor.GaiaException)
                    {
                        strResult = ((Common.SystemMonitor.GaiaException)ex).GetErrorMsg();
                    }
                    else
                    {
                        strResult = Properties.Resources.STR_XML_JA_WSCONNECTERR;
                    }
                }
                {
                    string result;

                    // A null response means WSConnect returned a message or an exception was
                    // caught. strResult already holds that text, and the batch is marked FAILED
                    // with it.
                    if (response != null)
                    {
                        if (response.result)
                        {
                            result = Properties.Resources.STR_XML_SUCCEEDED;
                        }
                        else
                        {
                            strResult = XmlUtility.GetInstance().GetOpenAPIErrorReason(response.errorReason.Value);
                            result = Properties.Resources.STR_XML_FAILED;
                        }
                    }
                    else
                    {
                        result = Properties.Resources.STR_XML_FAILED;
                    }

                    // The outcome of the batch is written only to the entries of that batch, so
                    // results written by earlier batches are kept.
                    for (int k = i - currentCount; k < i; k++)
                    {
                        CreateResult(arAddList[k].Attributes, resultKey, result, exceptionKey, strResult);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// add
        /// </summary>
        public virtual void AddList(List<AccessRestriction> arList, List<AccessRestriction> accessRestrictionList)
        {
            // Does nothing unless the printer is in standard OpenApiMode and arList has entries.
            // Skipped entries get no result keys.
            if ((printer.OpenApiMode != Properties.Resources.STR_XML_STANDARD) || (arList.Count == 0))
            {
                return;
            }

            // Keeps only role entries with an id that failed none of the role delete, add or
            // modify steps. Role assignment then targets only roles known to be in place on the
            // device.
            List<AccessRestriction> roleSuccess = new List<AccessRestriction>();
            foreach (AccessRestriction ar in accessRestrictionList)
            {
                if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_CATEGORY) && ar.Attributes[Properties.Resources.STR_XML_CATEGORY] == Properties.Resources.STR_XML_ROLE &&
                    ar.Attributes.ContainsKey(Properties.Resources.STR_XML_ID))
                {
                    if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_ROLE_DELETE) && ar.Attributes[Properties.Resources.STR_XML_RESULT_ROLE_DELETE] == Properties.Resources.STR_XML_FAILED)
                        continue;

                    if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_ROLE_ADD) && ar.Attributes[Properties.Resources.STR_XML_RESULT_ROLE_ADD] == Properties.Resources.STR_XML_FAILED)
                        continue;

                    if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_ROLE_MODIFY) && ar.Attributes[Properties.Resources.STR_XML_RESULT_ROLE_MODIFY] == Properties.Resources.STR_XML_FAILED)
                        continue;

                    roleSuccess.Add(ar);
                }
            }

            List<AccessRestriction> addList = new List<AccessRestriction>();
            List<AccessRestriction> addModifyList = new List<AccessRestriction>();
            foreach (AccessRestriction ar in arList)
            {
                
                // Takes entries that carry an add name and a category other than the local-user
                // category. Entries without a category are skipped.
                if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_NAME_ADD) && ar.Attributes.ContainsKey(Properties.Resources.STR_XML_CATEGORY) && ar.Attributes[Properties.Resources.STR_XML_CATEGORY] != Properties.Resources.STR_XML_LOCALUSER)
                {
                    // Entries that also carry the add-modify key are treated as existing users and
                    // updated in place. The others are created through AddUserList.
                    if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_NAME_ADD_MODIFY))
                        addModifyList.Add(ar);
                    else
                        addList.Add(ar);
                }
            }

            if (addModifyList.Count > 0)
            {
                // Role changes run first and may mark entries FAILED. Those entries are then
                // skipped, so their personal information is not sent.
                this.SetUserListRole(addModifyList, roleSuccess, Properties.Resources.STR_XML_NAME_ADD, Properties.Resources.STR_XML_RESULT_NAME_ADD, Properties.Resources.STR_XML_EXCEPTION_NAME_ADD);
                foreach (AccessRestriction ar in addModifyList)
                {
                    if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_NAME_ADD) && ar.Attributes[Properties.Resources.STR_XML_RESULT_NAME_ADD] == Properties.Resources.STR_XML_FAILED)
                        continue;

                    // An empty return counts as success. Entries whose update flags are all unset
                    // are marked SUCCEEDED without any device call.
                    string exception = this.SetUserInfo(ar, Properties.Resources.STR_XML_NAME_ADD);

                    if (exception == string.Empty)
                    {
                        this.CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_NAME_ADD, Properties.Resources.STR_XML_SUCCEEDED, Properties.Resources.STR_XML_EXCEPTION_NAME_ADD, exception);
                    }
                    else
                    {
                        this.CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_NAME_ADD, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_NAME_ADD, exception);
                    }
                }
            }

            if (addList.Count > 0)
            {
                // New users are created in batches, and each entry gets its outcome under the add
                // result and exception keys.
                AddUserList(addList, Properties.Resources.STR_XML_NAME_ADD, Properties.Resources.STR_XML_RESULT_NAME_ADD, Properties.Resources.STR_XML_EXCEPTION_NAME_ADD);
            }
        }

        /// <summary>
        /// modify user list
        /// </summary>
        public virtual void ModifyList(List<AccessRestriction> arList, List<AccessRestriction> accessRestrictionList)
        {
            // Same guard as AddList: standard OpenApiMode and a non-empty list, otherwise no entry
            // gets a result.
            if ((printer.OpenApiMode != Properties.Resources.STR_XML_STANDARD) || (arList.Count == 0))
            {
                return;
            }


            // Same role filter as AddList: role entries with an id that failed none of the role
            // steps.
            List<AccessRestriction> roleSuccess = new List<AccessRestriction>();
            foreach (AccessRestriction ar in accessRestrictionList)
            {
                if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_CATEGORY) && ar.Attributes[Properties.Resources.STR_XML_CATEGORY] == Properties.Resources.STR_XML_ROLE &&
                    ar.Attributes.ContainsKey(Properties.Resources.STR_XML_ID))
                {
                    if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_ROLE_DELETE) && ar.Attributes[Properties.Resources.STR_XML_RESULT_ROLE_DELETE] == Properties.Resources.STR_XML_FAILED)
                        continue;

                    if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_ROLE_ADD) && ar.Attributes[Properties.Resources.STR_XML_RESULT_ROLE_ADD] == Properties.Resources.STR_XML_FAILED)
                        continue;

                    if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_ROLE_MODIFY) && ar.Attributes[Properties.Resources.STR_XML_RESULT_ROLE_MODIFY] == Properties.Resources.STR_XML_FAILED)
                        continue;

                    roleSuccess.Add(ar);
                }
            }

            List<AccessRestriction> addModifyList = new List<AccessRestriction>();
            List<AccessRestriction> addList = new List<AccessRestriction>();
            foreach (AccessRestriction ar in arList)
            {
                // Only entries with a modify name take part. Entries with any update flag,
                // including the role flag, are updated in place. The rest go to a path that
                // deletes the user and creates it again.
                if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_NAME_MODIFY))
                {
                    if (((ar.Attributes.ContainsKey(Properties.Resources.STR_XML_UPDATE_CARDID) && ar.Attributes[Properties.Resources.STR_XML_UPDATE_CARDID] == Properties.Resources.STR_XML_ONE) ||
                        (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_UPDATE_DISPLAYNAME) && ar.Attributes[Properties.Resources.STR_XML_UPDATE_DISPLAYNAME] == Properties.Resources.STR_XML_ONE) ||
                        (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_UPDATE_EMAILADDRESS) && ar.Attributes[Properties.Resources.STR_XML_UPDATE_EMAILADDRESS] == Properties.Resources.STR_XML_ONE) ||
                        (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_UPDATE_LANGUAGE) && ar.Attributes[Properties.Resources.STR_XML_UPDATE_LANGUAGE] == Properties.Resources.STR_XML_ONE) ||
                        (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_UPDATE_PIN) && ar.Attributes[Properties.Resources.STR_XML_UPDATE_PIN] == Properties.Resources.STR_XML_ONE) ||
                        (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_UPDATE_ROLE) && ar.Attributes[Properties.Resources.STR_XML_UPDATE_ROLE] == Properties.Resources.STR_XML_ONE)))
                        addModifyList.Add(ar);
                    else
                        addList.Add(ar);
                }
            }

            // The in-place path mirrors AddList: roles first, then personal information for
            // entries that have not failed, with outcomes under the modify result keys.
            if (addModifyList.Count > 0)
            {
                this.SetUserListRole(addModifyList, roleSuccess, Properties.Resources.STR_XML_NAME_MODIFY, Properties.Resources.STR_XML_RESULT_NAME_MODIFY, Properties.Resources.STR_XML_EXCEPTION_NAME_MODIFY);
                foreach (AccessRestriction ar in addModifyList)
                {
                    if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_NAME_MODIFY) && ar.Attributes[Properties.Resources.STR_XML_RESULT_NAME_MODIFY] == Properties.Resources.STR_XML_FAILED)
                        continue;

                    string exception = this.SetUserInfo(ar, Properties.Resources.STR_XML_NAME_MODIFY);

                    if (exception == string.Empty)
                        CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_NAME_MODIFY, Properties.Resources.STR_XML_SUCCEEDED, Properties.Resources.STR_XML_EXCEPTION_NAME_MODIFY, exception);
                    else
                        CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_NAME_MODIFY, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_NAME_MODIFY, exception);
                }
            }

            
            // Recreate path: each user is deleted one by one, and only deletions that succeed are
            // queued for a single AddUserList call.
            if (addList.Count > 0)
            {
                {
                    List<AccessRestriction> addListIn = new List<AccessRestriction>();
                    foreach (AccessRestriction ar in addList)
                    {
                        if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_ASSIGNEDROLES))
                        {
                            XmlElement xeOutput = XmlUtility.GetInstance().ConvertStringToXmlElement(ar.Attributes[Properties.Resources.STR_XML_ASSIGNEDROLES]);
                            if (xeOutput != null && xeOutput.ChildNodes.Count > 0)
                            {
                                // Counts every assigned role, including the default role. 51 or
                                // more is rejected before the user is deleted, so the existing
                                // account is kept. Exactly 50 passes.
                                if (xeOutput.ChildNodes.Count >= 51)
                                {
                                    CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_NAME_MODIFY, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_NAME_MODIFY, Properties.Resources.STR_XML_MAXIMUMNUMBEREXCEEDED);
                                    continue;
                                }
                            }
                        }
                        
                        String strResult = string.Empty;
                        sxp.deleteLocalUserResponse response = null;
                        //set up connection
                        try
                        {
                            strResult = printer.WSConnect();
                            if (strResult == string.Empty)
                            {
                                // Deletes the user by its modify name before it is created again
                                // from the entry's attributes.
                                response = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.deleteLocalUser(printer.GetPrinter(), ar.Attributes[Properties.Resources.STR_XML_NAME_MODIFY]);
                                printer.WSDisconnect();
                            }
                        }
                        catch (Exception ex)
                        {
                            if (ex is Common.SystemMonitor.GaiaException)
                            {
                                strResult = ((Common.SystemMonitor.GaiaException)ex).GetErrorMsg();
                            }
                            else
                            {
                                strResult = Properties.Resources.STR_XML_JA_WSCONNECTERR;
                            }

                            // On a connect or request exception the entry is marked FAILED, and
                            // the loop moves on without queuing it for creation.
                            CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_NAME_MODIFY, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_NAME_MODIFY, strResult);
                            continue;
                        }

                        if (response != null)
                        {
                            if (response.result)
                            {
                                // Only users whose deletion succeeded are created again. A failed
                                // deletion leaves the device account unchanged.
                                addListIn.Add(ar);
                            }
                            else
                            {
                                strResult = XmlUtility.GetInstance().GetOpenAPIErrorReason(response.errorReason.Value);
                                // A not-found reason records no result and does not queue the
                                // entry, so such an entry ends with neither success nor failure.
                                if (strResult != Properties.Resources.STR_XML_NOTFOUND)
                                    CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_NAME_MODIFY, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_NAME_MODIFY, strResult);                                
                            }
                        }
                        else
                        {
                            CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_NAME_MODIFY, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_NAME_MODIFY, strResult);
                        }
                    }

                    if (addListIn.Count > 0)
                    {
                        // Recreated users get their outcome under the modify keys, so callers read
                        // add and modify results from separate key pairs.
                        AddUserList(addListIn, Properties.Resources.STR_XML_NAME_MODIFY, Properties.Resources.STR_XML_RESULT_NAME_MODIFY, Properties.Resources.STR_XML_EXCEPTION_NAME_MODIFY);
                    }
                }

            }
          
        }

        /// <summary>
        /// The printer reference is kept as given, and a later change to that object is seen by
        /// this manager.
        /// </summary>
        public UserManager(TargetPrinter prn)
        {
            // A null argument leaves printer null. Any later call that uses it then throws
            // NullReferenceException.
            if (prn != null)
            {
                printer = prn;
            }
        }
    }
}
