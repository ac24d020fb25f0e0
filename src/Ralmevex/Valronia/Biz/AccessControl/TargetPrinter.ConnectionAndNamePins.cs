/*
 * Writes access-control and job-account data for a single target printer. The first part records
 * user-group results and printer property changes, either as serialized strings in WriteDBData
 * when Thread is set or directly through DatabaseAccessor under the printer's ID. The job-account
 * part opens and closes printer sessions through PrinterEx and keeps a connection count in
 * OperationCounter. AddNamePinList and DeleteNamePinList use that count through Connect and
 * Disconnect, each wrapping one batch call. They write per-entry result and reason attributes back
 * onto the AccessRestriction objects they receive.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;
using System.Threading;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.AccessControl
{
    /// <summary>
    /// Class to hold information of the target print.  Keeps track of the 
    /// connections to the printer
    /// </summary> 
    public partial class TargetPrinter
    {
        #region AccessControl

        /// <summary>
        /// Processes every user-group entry in AccessRestrictionList, reporting each one into
        /// xeResult and building the user-group set that is then stored. xdacresult must be the
        /// owner document of xeResult, because the elements created from it are appended to
        /// xeResult. Passing null for either one skips the report but still stores the set.
        /// </summary>
        public void SaveUserGroup(XmlDocument xdacresult, XmlElement xeResult, List<AccessRestriction> arDBList)
        {
            // setting the user group
            XmlDocument xdug = new XmlDocument();
            // xugall is never attached to xdug, so it stays a detached element owned by that
            // document. The imported children are collected under it and it is serialized or saved
            // on its own.
            XmlElement xugall = xdug.CreateElement(Properties.Resources.STR_XML_USERGROUPS);
            string strGetResult;
            foreach (AccessRestriction ar in AccessRestrictionList)
            {
                // Only entries whose category attribute equals the user-group resource are
                // handled; every other category in the list is ignored here.
                if (ar.Attributes[Properties.Resources.STR_XML_CATEGORY] == Properties.Resources.STR_XML_USERGROUP)
                {
                    strGetResult = Properties.Resources.STR_XML_SUCCEEDED;
                    ar.Attributes.Add(Properties.Resources.STR_XML_RESULT, strGetResult);

                    // Builds one report node per entry, a user-group element carrying the entry's
                    // ID with a result child that holds the process attribute and the result text.
                    if (xdacresult != null && xeResult != null)
                    {
                        XmlElement xug = xdacresult.CreateElement(Properties.Resources.STR_XML_USERGROUP);
                        xug.SetAttribute(Properties.Resources.STR_XML_ID, ar.Attributes[Properties.Resources.STR_XML_ID]);
                        XmlElement xres = xdacresult.CreateElement(Properties.Resources.STR_XML_RESULT);
                        xres.SetAttribute(Properties.Resources.STR_XML_PROCESS,
                            ar.Attributes[Properties.Resources.STR_XML_PROCESS]);
                        xres.InnerText = strGetResult;
                        xug.AppendChild(xres);
                        xeResult.AppendChild(xug);
                    }

                    if (strGetResult == Properties.Resources.STR_XML_SUCCEEDED)
                    {
                        // Entries with the add, modify or no-op process are carried into the
                        // stored set, while delete entries are left out. A group marked for
                        // deletion therefore drops out of the saved collection.
                        if (ar.Attributes[Properties.Resources.STR_XML_PROCESS] == Properties.Resources.STR_XML_ADD
                            || ar.Attributes[Properties.Resources.STR_XML_PROCESS] == Properties.Resources.STR_XML_MODIFY
                            || ar.Attributes[Properties.Resources.STR_XML_PROCESS] == Properties.Resources.STR_XML_NOP)
                        {
                            XmlElement xe = XmlUtility.GetInstance().ConvertDictionaryToXmlElement(ar.Attributes, OpenApiMode);
                            if (xe != null)
                            {
                                // ImportNode is needed because the converted element belongs to a
                                // different document than xugall. Appending it without the import
                                // would raise an exception for a node from another document.
                                xugall.AppendChild((XmlElement)xdug.ImportNode(xe, true));
                            }
                        }
                    }
                    else
                    {
                        if (ar.Attributes[Properties.Resources.STR_XML_PROCESS] == Properties.Resources.STR_XML_MODIFY
                            || ar.Attributes[Properties.Resources.STR_XML_PROCESS] == Properties.Resources.STR_XML_DELETE)
                        {
                            foreach (AccessRestriction DBar in arDBList)
                            {
                                if (DBar.Attributes[Properties.Resources.STR_XML_CATEGORY] == Properties.Resources.STR_XML_USERGROUP
                                    && DBar.Attributes[Properties.Resources.STR_XML_ID] == ar.Attributes[Properties.Resources.STR_XML_ID])
                                {
                                    XmlElement xeug = XmlUtility.GetInstance().ConvertDictionaryToXmlElement(DBar.Attributes, OpenApiMode);
                                    if (xeug == null)
                                    {
                                        break;
                                    }
                                    xugall.AppendChild((XmlElement)xdug.ImportNode(xeug, true));
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // When Thread is set, the serialized set is kept in WriteDBData under the user-groups
            // key, replacing any earlier value, instead of being written to the database now.
            if (Thread != null)
            {
                if (!WriteDBData.ContainsKey(Properties.Resources.STR_XML_USERGROUPS))
                {
                    WriteDBData.Add(Properties.Resources.STR_XML_USERGROUPS,
                        DatabaseAccessor.GetInstance().ConvertXmlDataToString(xugall));
                }
                else
                {
                    WriteDBData[Properties.Resources.STR_XML_USERGROUPS] =
                        DatabaseAccessor.GetInstance().ConvertXmlDataToString(xugall);
                }
            }
            else
            {
                // With no thread, the set is written at once under the printer-setting section,
                // keyed by PrinterID formatted with the invariant culture so the key text does not
                // vary with the locale.
                DatabaseAccessor.GetInstance().SetXmlData(
                    Properties.Resources.STR_XML_PRINTERSETTING,
                    PrinterID.ToString(CultureInfo.InvariantCulture),
                    Properties.Resources.STR_XML_USERGROUPS, xugall);
            }
        }

        /// <summary>
        /// process to update printer property
        /// </summary>
        public bool SavePrinterProperty(string parentName, XmlElement xeResult, XmlElement xeSpec)
        {
            // Only the first element named parentName in xeResult is used, and its first child
            // must be an element carrying the process attribute and the result text.
            XmlNodeList xnlResult = xeResult.GetElementsByTagName(parentName);
            XmlElement xe;
            // If xeResult has no element named parentName, the method returns true without storing
            // anything, because there is nothing to apply.
            if (xnlResult.Count != 0)
            {
                XmlElement xeResultParent = (XmlElement)xnlResult.Item(0);
                XmlElement xeResultChild = (XmlElement)xeResultParent.ChildNodes[0];

                if (xeResultChild.GetAttribute(Properties.Resources.STR_XML_PROCESS) == Properties.Resources.STR_XML_MODIFY)
                {
                    // A modify request counts as applied for any of five result texts. Two of
                    // them, the HDD-disabled and JVM-disabled results, change the value that gets
                    // stored.
                    if (xeResultChild.InnerText == Properties.Resources.STR_XML_SUCCEEDED
                        || xeResultChild.InnerText == Properties.Resources.STR_XML_NEED_TO_REBOOT_DEVICE
                        || xeResultChild.InnerText == Properties.Resources.STR_XML_DISABLE_HDD
                        || xeResultChild.InnerText == Properties.Resources.STR_XML_DISABLE_JVM
                        || xeResultChild.InnerText == Properties.Resources.STR_XML_OTHERSERVERID)
                    {
                        // xeSpec must contain a parentName element whenever the stored value comes
                        // from the spec, meaning the device-password case and the default case.
                        XmlNodeList xnlSpec = xeSpec.GetElementsByTagName(parentName);
                        XmlElement xeSpecParent = (XmlElement)xnlSpec.Item(0);

                        // For a disabled HDD or JVM result, the spec value is ignored and a new
                        // element holding the disable resource text is stored.
                        if (xeResultChild.InnerText == Properties.Resources.STR_XML_DISABLE_HDD
                            || xeResultChild.InnerText == Properties.Resources.STR_XML_DISABLE_JVM)
                        {
                            XmlDocument xdoc = new XmlDocument();
                            xe = xdoc.CreateElement(parentName);
                            xe.InnerText = Properties.Resources.STR_XML_DISABLE;
                        }
                        else
                        {
                            // A device password is stored as the encrypted form of the spec
                            // element's text, never as the plain text.
                            if (parentName == Properties.Resources.STR_XML_DEVICEPASSWORD)
                            {
                                XmlDocument xd = new XmlDocument();
                                xe = xd.CreateElement(parentName);
                                xe.InnerText = XmlUtility.GetInstance().EncryptedData(xeSpecParent.InnerText);
                            }
                            else
                            {
                                // For the job-account mode property with the other-server-ID
                                // result, the fixed THREE resource value is stored instead of the
                                // requested spec value.
                                if (parentName == Properties.Resources.STR_XML_JOBACCOUNTMODE
                                    && xeResultChild.InnerText == Properties.Resources.STR_XML_OTHERSERVERID)
                                {
                                    XmlDocument xd = new XmlDocument();
                                    xe = xd.CreateElement(parentName);
                                    xe.InnerText = Properties.Resources.STR_XML_THREE;
                                }
                                else
                                {
                                // In all other accepted cases the spec element itself is stored.
                                xe = xeSpecParent;
                            }
                        }
                        }

                        // While Reregist is set nothing is stored, although the method still
                        // returns true.
                        if (!Reregist)
                        {
                            // A device password is not stored when ApplyExistPassword is set. For
                            // example, with parentName equal to the device-password resource, a
                            // modify that succeeded and ApplyExistPassword true, the method
                            // returns true without writing.
                            if (parentName != Properties.Resources.STR_XML_DEVICEPASSWORD || !ApplyExistPassword)
                        {
                                // The same deferral rule as SaveUserGroup applies: with a thread
                                // the value goes into WriteDBData keyed by parentName, and a later
                                // save of the same property replaces the queued string.
                                if (Thread != null)
                                {
                                    if (!WriteDBData.ContainsKey(parentName))
                                    {
                                        WriteDBData.Add(parentName, DatabaseAccessor.GetInstance().ConvertXmlDataToString(xe));
                                    }
                                    else
                                    {
                                        WriteDBData[parentName] = DatabaseAccessor.GetInstance().ConvertXmlDataToString(xe);
                                    }
                                }
                                else
                                {
                                    DatabaseAccessor.GetInstance().SetXmlData(Properties.Resources.STR_XML_PRINTERSETTING,
                                    PrinterID.ToString(CultureInfo.InvariantCulture), parentName, xe);
                                }
                            }
                        }
                        // True means the modify was accepted, whether or not it was stored.
                        return true;
                    }
                }

                // A no-op process needs no storage and is reported as success.
                if (xeResultChild.GetAttribute(Properties.Resources.STR_XML_PROCESS) == Properties.Resources.STR_XML_NOP)
                {
                    return true;
                }
                // Reached for a modify whose result text is not in the accepted set, or for any
                // process other than modify or no-op.
                return false;
            }
            return true;
        }
        #endregion //AccessControl

        #region JobAccount
        /// <summary>
        /// Opens a printer session and returns an empty string on success or when no open is
        /// needed. Otherwise it returns a reason text: the printer's message for a GaiaException,
        /// or the generic connect-error resource for any other failure.
        /// </summary>
        public string Connect()
        {
            string strReasonXml = string.Empty;

            // In any other connect mode, nothing is opened and an empty string is returned, which
            // callers treat the same as success.
            if (ConnectMode == (int)eConnectMode.api || ConnectMode == (int)eConnectMode.apiSecure)
            {
                // The session is opened only while the count is zero, so the count moves only from
                // 0 to 1 here. A second Connect while connected returns empty without opening
                // again, and one Disconnect then brings the count back to 0.
                if (OperationCounter == 0)
                {
                    bool blnResult = true;
                    try
                    {
                        blnResult = PrinterEx.Open(GetPrinter());
                        if (!blnResult)
                        {
                            strReasonXml = Properties.Resources.STR_XML_JA_CONNECTERR;
                        }
                    }
                    catch (Exception e)
                    {
                        blnResult = false;
                        // A GaiaException supplies its own message as the reason. Any other
                        // exception is reported with the generic connect-error text.
                        if (e is GaiaException)
                        {
                            strReasonXml = ((GaiaException)e).GetErrorMsg();
                        }
                        else
                        {
                            strReasonXml = Properties.Resources.STR_XML_JA_CONNECTERR;
                        }
                    }
                    // The count rises only after a confirmed open, so a failed Connect leaves it
                    // at zero and the next call tries again.
                    if (blnResult)
                    {
                        OperationCounter++;
                    }
                }
            }
            return strReasonXml;
        }

        /// <summary>
        /// Closes the session opened by Connect and returns an empty string, or the error text if
        /// the close throws.
        /// </summary>
        public string Disconnect()
        {
            string strReasonXml = string.Empty;

            // The close runs only for the api mode and only while a connection is counted, so
            // calling Disconnect with a zero count does nothing.
            if (ConnectMode == (int)eConnectMode.api && OperationCounter > 0)
            {
                bool blnResult = true;
                try
                {
                    PrinterEx.Close(GetPrinter());
                }
                catch (Exception e)
                {
                    blnResult = false;
                    if (e is GaiaException)
                    {
                        strReasonXml = ((GaiaException)e).GetErrorMsg();
                    }
                    else
                    {
                        strReasonXml = Properties.Resources.STR_XML_JA_DISCONNECTERR;
                    }
                }
                // On a failed close the count is not lowered, so OperationCounter still shows the
                // session as open.
                if (blnResult)
                {
                    OperationCounter--;
                }
            }
            return strReasonXml;
        }

        /// <summary>
        /// connection of WS
        /// </summary>
        public string WSConnect()
        {
            string strReasonXml = string.Empty;

            if (ConnectMode == (int)eConnectMode.api || ConnectMode == (int)eConnectMode.apiSecure)
            {
                if (OperationCounter == 0)
                {
                    bool blnResult = true;
                    try
                    {
                        // Opens a web-service login instead of a printer session, but shares the
                        // same OperationCounter as Connect. Either one being active makes the
                        // other a no-op until the count returns to zero.
                        blnResult = PrinterEx.login(GetPrinter());
                        if (!blnResult)
                        {
                            strReasonXml = Properties.Resources.STR_XML_JA_WSCONNECTERR;
                        }
                    }
                    catch (Exception e)
                    {
                        blnResult = false;
                        if (e is GaiaException)
                        {
                            strReasonXml = ((GaiaException)e).GetErrorMsg();
                        }
                        else
                        {
                            strReasonXml = Properties.Resources.STR_XML_JA_WSCONNECTERR;
                        }
                    }
                    // As with Connect, the count rises only when the login returns true without
                    // throwing.
                    if (blnResult)
                    {
                        OperationCounter++;
                    }
                }
            }
            return strReasonXml;
        }

        /// <summary>
        /// logout of web servece.
        /// </summary>
        public string WSDisconnect()
        {
            string strReasonXml = string.Empty;

            // Logs out only for the api mode with a counted connection. This lowers the same
            // counter that Connect and WSConnect raise.
            if (ConnectMode == (int)eConnectMode.api && OperationCounter > 0)
            {
                bool blnResult = true;
                try
                {
                    PrinterEx.logout(GetPrinter());
                }
                catch (Exception e)
                {
                    blnResult = false;
                    if (e is GaiaException)
                    {
                        strReasonXml = ((GaiaException)e).GetErrorMsg();
                    }
                    else
                    {
                        strReasonXml = Properties.Resources.STR_XML_JA_DISCONNECTERR;
                    }
                }
                if (blnResult)
                {
                    OperationCounter--;
                }
            }
            return strReasonXml;
        }

        /// <summary>
        /// Sends name/PIN pairs to the printer in one batch and writes back, on each qualifying
        /// entry, an add-result attribute of succeeded or failed and a reason attribute. The reason
        /// is empty on success.
        /// </summary>
        public void AddNamePinList(List<AccessRestriction> arAddNamePinList)
        {
            // Runs only when job-account version bit 15 is set or IsTtecAccessControlSupport
            // returns true. Otherwise no entry is touched and no result attributes are written.
            if (IsJaVersionbitEnable(15) ||
                IsTtecAccessControlSupport())
            {
                List<KeyValuePair<string, string>> lsADD_NAMEPIN_LIST = new List<KeyValuePair<string, string>>();
                KeyValuePair<string, string> nAdditem;
                foreach (AccessRestriction ar in arAddNamePinList)
                {
                    // Entries without an add-name attribute, or whose name equals the
                    // other-login-names resource, are skipped here and again in both result loops,
                    // so they never receive result attributes.
                    if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_NAMEPIN_ADD_NAME) &&
                        ar.Attributes[Properties.Resources.STR_XML_NAMEPIN_ADD_NAME]
                                != Properties.Resources.STR_XML_OTHERLOGINNAMES)
                    {
                        nAdditem = new KeyValuePair<string, string>(
                            ar.Attributes[Properties.Resources.STR_XML_NAMEPIN_ADD_NAME],
                            ar.Attributes[Properties.Resources.STR_XML_NAMEPIN_ADD_PIN]);
                        lsADD_NAMEPIN_LIST.Add(nAdditem);
                    }
                }

                // An empty batch makes no printer call and writes no results.
                if (lsADD_NAMEPIN_LIST.Count != 0)
                {
                    bool blnResult = true;
                    string strReasonXml = string.Empty;
                    
                    // Get printer status (for OpenApiMode)
                    if (!AcquiredOpenApiModeFlag && CheckOpenApiMode())
                    {
                        // The flag caches a successful OpenApiMode check, so later batches on this
                        // printer do not query it again. A failed check is retried on the next
                        // call.
                        AcquiredOpenApiModeFlag = true;
                    }

                    //Only calls the API if the OpenAPIMode is enabled/supported for this printer otherwise skips the API call.
                    if (OpenApiMode != string.Empty && OpenApiMode !=
                        Properties.Resources.STR_XML_STANDARD)
                    {
                       
                        // An empty reason from Connect means the session is usable. A non-empty
                        // reason both stops the batch and becomes the reason text recorded on
                        // every entry.
                        strReasonXml = Connect();
                        if (strReasonXml == string.Empty)
                        {
                            List<KeyValuePair<string, string>> resultList = null;
                            try
                            {
                                // The returned list is read as a list of rejections: any name that
                                // appears in it is marked failed, whatever its value.
                                resultList = PrinterEx.SetNamePin(printer, lsADD_NAMEPIN_LIST);
                            }
                            catch (Exception e)
                            {
                                blnResult = false;
                                // A non-Gaia exception leaves the reason empty, so the entries are
                                // marked failed with an empty reason text.
                                if (e is GaiaException)
                                {
                                    strReasonXml = ((GaiaException)e).GetErrorMsg();
                                }
                            }
                            if (blnResult)
                            {
                                foreach (AccessRestriction ar in arAddNamePinList)
                                {
                                    if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_NAMEPIN_ADD_NAME) &&
                                        ar.Attributes[Properties.Resources.STR_XML_NAMEPIN_ADD_NAME]
                                        != Properties.Resources.STR_XML_OTHERLOGINNAMES)
                                    {
                                        bool bRegistResult = true;
                                        // A null result list counts every submitted name as
                                        // succeeded.
                                        if (resultList != null)
                                        {
                                            foreach (KeyValuePair<string, string> kVP in resultList)
                                            {
                                                // The match compares names only. For example, if
                                                // pairs for two names are sent and the printer
                                                // returns a single pair keyed by the second name,
                                                // the first name is marked succeeded and the second
                                                // failed.
                                                if (kVP.Key ==
                                                    ar.Attributes[Properties.Resources.STR_XML_NAMEPIN_ADD_NAME])
                                                {
                                                    bRegistResult = false;
                                                    break;
                                                }
                                            }
                                        }

                                        string strRegistResult;
                                        if (bRegistResult)
                                        {
                                            strRegistResult = Properties.Resources.STR_XML_SUCCEEDED;
                                        }
                                        else
                                        {
                                            strRegistResult = Properties.Resources.STR_XML_FAILED;
                                        }
                            
                                        // Existing result and reason attributes are overwritten
                                        // and missing ones are added, so processing an entry again
                                        // replaces its earlier outcome.
                                        if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_NAMEPIN_ADD))
                                        {
                                            ar.Attributes[Properties.Resources.STR_XML_RESULT_NAMEPIN_ADD] =
                                                strRegistResult;
                                        }
                                        else
                                        {
                                            ar.Attributes.Add(Properties.Resources.STR_XML_RESULT_NAMEPIN_ADD,
                                                strRegistResult);
                                        }

                                        if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_EXCEPTION_NAMEPIN_ADD))
                                        {
                                            ar.Attributes[Properties.Resources.STR_XML_EXCEPTION_NAMEPIN_ADD] =
                                                strReasonXml;
                                        }
                                        else
                                        {
                                            ar.Attributes.Add(Properties.Resources.STR_XML_EXCEPTION_NAMEPIN_ADD, strReasonXml);
                                        }
                                    }
                                }
                            }
                            // Disconnect runs after the batch even when SetNamePin threw, which
                            // returns OperationCounter to its value before Connect.
                            Disconnect();
                        }
                        else
                        {
                            // A failed Connect skips Disconnect, since the count was never raised.
                            blnResult = false;
                        }
                    }
                    else
                    {
                        // When OpenApiMode is empty or standard, no call is made and every
                        // qualifying entry is marked failed with an empty reason.
                        blnResult = false;
                    }

                    // A single failure of the connection, the mode check or the batch call marks
                    // every qualifying entry failed with the same reason text.
                    if (!blnResult)
                    {
                        foreach (AccessRestriction ar in arAddNamePinList)
                        {
                            if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_NAMEPIN_ADD_NAME) &&
                                ar.Attributes[Properties.Resources.STR_XML_NAMEPIN_ADD_NAME]
                                != Properties.Resources.STR_XML_OTHERLOGINNAMES)
                            {
                                if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_NAMEPIN_ADD))
                                {
                                    ar.Attributes[Properties.Resources.STR_XML_RESULT_NAMEPIN_ADD] =
                                        Properties.Resources.STR_XML_FAILED;
                                }
                                else
                                {
                                    ar.Attributes.Add(Properties.Resources.STR_XML_RESULT_NAMEPIN_ADD,
                                        Properties.Resources.STR_XML_FAILED);
                                }

                                if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_EXCEPTION_NAMEPIN_ADD))
                                {
                                    ar.Attributes[Properties.Resources.STR_XML_EXCEPTION_NAMEPIN_ADD] =
                                        strReasonXml;
                                }
                                else
                                {
                                    ar.Attributes.Add(Properties.Resources.STR_XML_EXCEPTION_NAMEPIN_ADD, strReasonXml);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors AddNamePinList for deletions, using the delete-name, delete-PIN, delete-result
        /// and delete-exception attributes instead.
        /// </summary>
        public void DeleteNamePinList(List<AccessRestriction> arDeleteNamePinList)
        {
            // Unlike the add path, deletion is gated on version bit 15 alone, not on
            // IsTtecAccessControlSupport.
            if (IsJaVersionbitEnable(15))
            {
                List<KeyValuePair<string, string>> lsDELETE_NAMEPIN_LIST = new List<KeyValuePair<string, string>>();
                KeyValuePair<string, string> nDelitem;
                foreach (AccessRestriction ar in arDeleteNamePinList)
                {
                    if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_NAMEPIN_DELETE_NAME) &&
                        ar.Attributes[Properties.Resources.STR_XML_NAMEPIN_DELETE_NAME]
                                != Properties.Resources.STR_XML_OTHERLOGINNAMES)
                    {
                        nDelitem = new KeyValuePair<string, string>(
                            ar.Attributes[Properties.Resources.STR_XML_NAMEPIN_DELETE_NAME],
                            ar.Attributes[Properties.Resources.STR_XML_NAMEPIN_DELETE_PIN]);
                        lsDELETE_NAMEPIN_LIST.Add(nDelitem);
                    }
                }

                if (lsDELETE_NAMEPIN_LIST.Count != 0)
                {
                    bool blnResult = true;
                    string strReasonXml = string.Empty;

                    // Get printer status (for OpenApiMode)
                    if (!AcquiredOpenApiModeFlag && CheckOpenApiMode())
                    {
                        AcquiredOpenApiModeFlag = true;
                    }

                    //Only calls the API if the OpenAPIMode is enabled/supported for this printer otherwise skips the API call.
                    if (OpenApiMode != string.Empty && OpenApiMode !=
                        Properties.Resources.STR_XML_STANDARD)
                    {
                        
                        // Connect has the same role as in the add path: an empty reason lets the
                        // batch run, and otherwise that reason is recorded for every entry.
                        strReasonXml = Connect();
                        if (strReasonXml == string.Empty)
                        {
                            List<KeyValuePair<string, string>> resultList = null;
                            try
                            {
                                // As in the add path, each returned pair names an entry the
                                // printer did not delete as asked. Its value is checked below
                                // before the entry is marked failed.
                                resultList = PrinterEx.DeleteNamePin(printer, lsDELETE_NAMEPIN_LIST);
                            }
                            catch (Exception e)
                            {
                                blnResult = false;
                                if (e is GaiaException)
                                {
                                    strReasonXml = ((GaiaException)e).GetErrorMsg();
                                }
                            }
                            if (blnResult)
                            {
                                foreach (AccessRestriction ar in arDeleteNamePinList)
                                {
                                    if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_NAMEPIN_DELETE_NAME) &&
                                        ar.Attributes[Properties.Resources.STR_XML_NAMEPIN_DELETE_NAME]
                                        != Properties.Resources.STR_XML_OTHERLOGINNAMES)
                                    {
                                        bool bRegistResult = true;
                                        if (resultList != null)
                                        {
                                            foreach (KeyValuePair<string, string> kVP in resultList)
                                            {
                                                if (kVP.Key ==
                                                    ar.Attributes[Properties.Resources.STR_XML_NAMEPIN_DELETE_NAME])
                                                {
                                                    // A matching pair whose value is the name-not-found
                                                    // or PIN-not-found resource leaves the entry marked
                                                    // succeeded. Any other value marks it failed.
                                                    if (kVP.Value == Properties.Resources.STR_FAILED_NAME_NOT_FOUND ||
                                                        kVP.Value == Properties.Resources.STR_FAILED_PIN_NOT_FOUND)
                                                    {
                                                        break;
                                                    }
                                                    bRegistResult = false;
                                                    break;
                                                }
                                            }
                                        }

                                        string strRegistResult;
                                        if (bRegistResult)
                                        {
                                            strRegistResult = Properties.Resources.STR_XML_SUCCEEDED;
                                        }
                                        else
                                        {
                                            strRegistResult = Properties.Resources.STR_XML_FAILED;
                                        }
                            
                                        if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_NAMEPIN_DELETE))
                                        {
                                            ar.Attributes[Properties.Resources.STR_XML_RESULT_NAMEPIN_DELETE] =
                                                strRegistResult;
                                        }
                                        else
                                        {
                                            ar.Attributes.Add(Properties.Resources.STR_XML_RESULT_NAMEPIN_DELETE,
                                                strRegistResult);
                                        }

                                        if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_EXCEPTION_NAMEPIN_DELETE))
                                        {
                                            ar.Attributes[Properties.Resources.STR_XML_EXCEPTION_NAMEPIN_DELETE] =
                                                strReasonXml;
                                        }
                                        else
                                        {
                                            ar.Attributes.Add(Properties.Resources.STR_XML_EXCEPTION_NAMEPIN_DELETE, strReasonXml);
                                        }
                                    }
                                }
                            }
                            // The session is closed whether or not DeleteNamePin threw, matching
                            // the add path.
                            Disconnect();
                        }
                        else
                        {
                            blnResult = false;
                        }
                    }
                    else
                    {
                        blnResult = false;
                    }

                    // This uses the same all-failed fallback as the add path, covering a failed
                    // connect, an unsupported OpenApiMode or an exception from the delete call.
                    if (!blnResult)
                    {
                        foreach (AccessRestriction ar in arDeleteNamePinList)
                        {
                            if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_NAMEPIN_DELETE_NAME) &&
                                ar.Attributes[Properties.Resources.STR_XML_NAMEPIN_DELETE_NAME]
                                != Properties.Resources.STR_XML_OTHERLOGINNAMES)
                            {
                                if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_NAMEPIN_DELETE))
                                {
                                    ar.Attributes[Properties.Resources.STR_XML_RESULT_NAMEPIN_DELETE] =
                                        Properties.Resources.STR_XML_FAILED;
                                }
                                else
                                {
                                    ar.Attributes.Add(Properties.Resources.STR_XML_RESULT_NAMEPIN_DELETE,
                                        Properties.Resources.STR_XML_FAILED);
                                }

                                if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_EXCEPTION_NAMEPIN_DELETE))
                                {
                                    ar.Attributes[Properties.Resources.STR_XML_EXCEPTION_NAMEPIN_DELETE] =
                                        strReasonXml;
                                }
                                else
                                {
                                    ar.Attributes.Add(Properties.Resources.STR_XML_EXCEPTION_NAMEPIN_DELETE, strReasonXml);
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
