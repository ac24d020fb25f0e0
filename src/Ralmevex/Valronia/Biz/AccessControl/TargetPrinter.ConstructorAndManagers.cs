/*
 * Builds and manages the access-control state for one printer. The constructor clears the flags
 * and counters, reads six per-printer settings from the database (using a default when a setting
 * is missing), and resolves the open API mode from the printer. CheckUserAttribute builds a merged
 * list from the database user restrictions and the authentication-failure list, then hands it to
 * XmlUtility for comparison. It then updates users on the device, saves them, and may transmit the
 * card table, recording outcomes under the Result element. IsJaVersionbitEnable loads the version
 * bit string once and caches it. Each manager getter uses either that check or OpenApiMode to
 * decide whether its manager can be created, then builds the manager once and keeps it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.Globalization;

using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.AccessControl.Properties;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.JobAccount;

namespace Ralmevex.Valronia.Biz.AccessControl
{
    /**
     * @class   TargetPrinter
     * @brief   Save the information of printer
     */
    public partial class TargetPrinter
    {
        private int venderid = -1;
        private int supportaccesscontrol = -1;

        /// <summary>
        /// Created empty with every instance, so the list exists before any manager or check runs.
        /// </summary>
        private List<AccessRestriction> accessRestrictionList = new List<AccessRestriction>();
        /// <summary>
        /// Also starts empty for every new instance.
        /// </summary>
        private Dictionary<string, string> writeDBData = new Dictionary<string, string>();

        /**
         * @brief   Constructor
         *
         * @see     Functions
         * @param   id              printer ID          [I] printerID
         * @param   prn             printer object      [IN] printer
         * @return  none
         */
        public TargetPrinter(int id, IPrinter prn)
        {

            // Assigned before the database reads below, because each of them builds its lookup key
            // from PrinterID.
            printerID = id;
            printer = prn;
            // All four update flags start cleared, and the error code starts empty.
            updateAccessControlModeFlag = false;
            updatePrintPolicyFlag = false;
            updatePanelAccessControlFlag = false;
            updatePanelAuthMethodFlag = false;
            errorCode = string.Empty;
            operationCounter = 0;
            // The connection mode is stored as the int value of eConnectMode.api rather than as
            // the enum itself.
            connectMode = (int)eConnectMode.api;
            reregist = false;
            openApiMode = string.Empty;
            // The open API mode starts unacquired, but changing it is permitted.
            acquiredOpenApiModeFlag = false;
            permittedChangeOpenApiModeFlag = true;
            disabledPrintRoleName = string.Empty;
            getLatestKakinVersionError = string.Empty;
            applyExistPassword = false;

            // Load access contol mode from DB
            XmlElement accessControlModeElement = DatabaseAccessor.GetInstance().GetXmlData(
                Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture),
                Resources.STR_XML_ACCESSCONTROLMODE, null, null);
            // A node that exists is used as-is, even if its text is empty. Only a missing node
            // falls back to the default. The same pattern repeats for each setting below.
            if (accessControlModeElement != null)
            {
                accessControlMode = accessControlModeElement.InnerText;
            }
            else
            {
                // Without a stored access control mode, the default is STR_XML_ONE.
                // CheckUserAttribute only proceeds when the mode is STR_XML_ZERO.
                accessControlMode = Resources.STR_XML_ONE;
            }

            // Load print policy status from DB
            XmlElement printPolicyStatusElement = DatabaseAccessor.GetInstance().GetXmlData(
                Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture),
                Resources.STR_XML_PRINTPOLICY, null, null);
            if (printPolicyStatusElement != null)
            {
                printPolicyStatus = printPolicyStatusElement.InnerText;
            }
            else
            {
                // Without a stored print policy, the default is the PIN policy value.
                printPolicyStatus = Resources.STR_XML_POLICYPIN;
            }

            XmlElement panelAccControlElement = DatabaseAccessor.GetInstance().GetXmlData(
                Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture),
                Resources.STR_XML_PANELACCESSCONTROL, null, null);
            if (panelAccControlElement != null)
            {
                panelAccessControl = panelAccControlElement.InnerText;
            }
            else
            {
                // Panel access control defaults to STR_XML_ZERO when the database has no entry.
                panelAccessControl = Resources.STR_XML_ZERO;
            }

            XmlElement panelAuthMethodElement = DatabaseAccessor.GetInstance().GetXmlData(
                Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture),
                Resources.STR_XML_PANELAUTHMETHOD, null, null);
            if (panelAuthMethodElement != null)
            {
                panelAuthMethod = panelAuthMethodElement.InnerText;
            }
            else
            {
                // Panel authentication method also defaults to STR_XML_ZERO.
                panelAuthMethod = Resources.STR_XML_ZERO;
            }

            XmlElement jobAccountElement = DatabaseAccessor.GetInstance().GetXmlData(
                Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture),
                Resources.STR_XML_JOBACCOUNTMODE, null, null);
            if (jobAccountElement != null)
            {
                jobAccountMode = jobAccountElement.InnerText;
            }
            else
            {
                // Job account mode defaults to STR_XML_ZERO.
                jobAccountMode = Resources.STR_XML_ZERO;
            }

            // Same lookup as the ones above, keyed by printer ID, for the device password mode
            // setting.
            XmlElement devicePasswordModeElement = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_DEVICEPASSWORDMODE, null, null);
            if (devicePasswordModeElement != null)
            {
                devicePasswordMode = devicePasswordModeElement.InnerText;
            }
            else
            {
                // Device password mode defaults to STR_XML_ONE, the same default as access control
                // mode.
                devicePasswordMode = Resources.STR_XML_ONE;
            }


            // Any exception here is swallowed, including one from the property read, the cast, or
            // GetOpenApiMode. Construction therefore never fails because the open API mode cannot
            // be resolved.
            try
            {
                // If the property holds a non-string value, the cast throws. The catch below then
                // leaves OpenApiMode empty.
                string openApiModeElement = (string)printer.GetProperty("OpenApiMode");
                // When the printer object has no cached value, GetOpenApiMode is asked to obtain
                // the mode instead.
                if (openApiModeElement == null || openApiModeElement == string.Empty)
                {
                    GetOpenApiMode();
                }
                else
                {
                    // This marker string from the printer is translated into the
                    // STR_XML_NONSUPPORT resource value rather than stored verbatim.
                    if (openApiModeElement == "ERRSNMP_NOTSUPPORT")
                    {
                        OpenApiMode = Resources.STR_XML_NONSUPPORT;
                    }
                    else
                    {
                        OpenApiMode = openApiModeElement;
                    }
                }                
            }
            catch (Exception)
            {
                // On any failure the mode is left empty. The role, user and group manager getters
                // then refuse to build unless it equals STR_XML_STANDARD.
                OpenApiMode = string.Empty;
            }
        }

        /**
         * @brief   finalize object
         *
         * @date    11/25/2010
         * @see     Functions
         * @param   none
         * @return  none
         */
        ~TargetPrinter()
        {
        }

        /**
         * @brief      Check for the user has right to permit authentication
         *             Caption all restriction manager
         *             Compare the data
         *             Update to printer or DB;
         * @param      none
         * @return     none
         */
        public XmlElement CheckUserAttribute(AccessControlComponent accomponent)
        {
            // Return unless AccessControlMode is zero
            XmlElement accessControlModeElement = DatabaseAccessor.GetInstance().GetXmlData(
                Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture),
                Resources.STR_XML_ACCESSCONTROLMODE, null, null);
            // The mode is read again from the database instead of using the value cached by the
            // constructor, so a later change is honoured. A missing node also ends the check with
            // null.
            if (accessControlModeElement == null || accessControlModeElement.InnerText != Resources.STR_XML_ZERO)
            {
                return null;
            }

            // Get authentication fail list
            List<AccessRestriction> arlAuthenticationFailureList = GetFailedUserRestrictionFromDB();

            // List is empty; No update printer task will be done. Just return
            if (arlAuthenticationFailureList == null || arlAuthenticationFailureList.Count == 0)
            {
                // No failed authentications means nothing to reconcile, so null is returned and
                // Result is not touched.
                return null;
            }

            XmlDocument document = new XmlDocument();
            // Result is assigned before the database read below. A null return at that point
            // therefore still leaves Result holding this fresh printer element.
            Result = document.CreateElement(Resources.STR_XML_PRINTER);
            Result.SetAttribute(Resources.STR_XML_ID, PrinterID.ToString());
            
            // Example: the database holds users 7 and 9, and the failure list holds user 7 with
            // MODIFY and user 12 with ADD. The update list becomes the failure record for 7
            // (Process removed), then a clone of 9, then the failure record for 12 (Process kept
            // as ADD).
            List<AccessRestriction> arlUpdateList = new List<AccessRestriction>();

            // Get records from DB
            List<AccessRestriction> arlDBList = GetUserRestrictionFromDB();

            // Return if cannot obtain records from DB
            if (arlDBList == null)
            {
                return null;
            }

            // Process Add and Update actions
            foreach (AccessRestriction arTemp in arlDBList)
            {
                // This first pass only takes user-category records that carry both a category and
                // an ID. Other categories are appended by the third pass.
                if (arTemp.Attributes.ContainsKey(Resources.STR_XML_CATEGORY) &&
                    arTemp.Attributes.ContainsKey(Resources.STR_XML_ID) &&
                    arTemp.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER)
                {
                    AccessRestriction arTempClone = (AccessRestriction)arTemp.Clone();
                    AccessRestriction arFailedUser;

                    try
                    {
                        // The indexer throws if any failure record lacks a category or ID key. The
                        // whole search is then treated as "not found", and the database record is
                        // kept unchanged.
                        arFailedUser = arlAuthenticationFailureList.Find(delegate(AccessRestriction arParam)
                                        {
                                            return (arParam.Attributes[Resources.STR_XML_CATEGORY]
                                                    == arTemp.Attributes[Resources.STR_XML_CATEGORY]
                                                    && arParam.Attributes[Resources.STR_XML_ID]
                                                    == arTemp.Attributes[Resources.STR_XML_ID]);
                                        });
                    }
                    catch
                    {
                        arFailedUser = null;
                    }

                    // A user with no failure entry keeps its database state, added as a clone so
                    // later changes do not touch arlDBList.
                    if (arFailedUser == null)
                    {
                        arlUpdateList.Add(arTempClone);
                    }
                    else
                    {
                        // A matching failure entry with any other Process value, or with no
                        // Process attribute at all, causes the user to be left out of the update
                        // list.
                        if (arFailedUser.Attributes.ContainsKey(Resources.STR_XML_PROCESS))
                        {
                            if (arFailedUser.Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_MODIFY)
                            {
                                // Remove "Process" attribute
                                arFailedUser.Attributes.Remove(Resources.STR_XML_PROCESS);
                                // The entry inside the failure list itself is modified here. Once
                                // Process is removed, it is the failure record, not the database
                                // copy, that goes forward.
                                arlUpdateList.Add(arFailedUser);
                            }
                            else if (arFailedUser.Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_ADD)
                            {
                                //no change
                                arlUpdateList.Add(arTempClone);
                            }
                        }

                    }
                }
            }

            // Process Delete action
            foreach (AccessRestriction arFailedUser in arlAuthenticationFailureList)
            {
                // The second pass collects only failure entries marked ADD. These are appended
                // only when no record with the same category and ID exists in the database list.
                if (arFailedUser.Attributes.ContainsKey(Resources.STR_XML_PROCESS)
                    && arFailedUser.Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_ADD)
                {
                    AccessRestriction arFindInDb;
                    try
                    {
                        // If any database record lacks a category or ID key, the search throws and
                        // the failure entry is appended, even if a matching record exists.
                        arFindInDb = arlDBList.Find(delegate(AccessRestriction arParam)
                                        {
                                            return (arParam.Attributes[Resources.STR_XML_CATEGORY]
                                                    == arFailedUser.Attributes[Resources.STR_XML_CATEGORY]
                                                    && arParam.Attributes[Resources.STR_XML_ID]
                                                    == arFailedUser.Attributes[Resources.STR_XML_ID]);
                                        });
                    }
                    catch
                    {
                        arFindInDb = null;
                    }

                    if (arFindInDb == null)
                    {
                        arlUpdateList.Add(arFailedUser);
                    }
                }
            }


            // The third pass appends clones of every non-user database record that carries both
            // keys, placing them after the user entries.
            foreach (AccessRestriction arTemp in arlDBList)
            {
                if (arTemp.Attributes.ContainsKey(Resources.STR_XML_CATEGORY) &&
                    arTemp.Attributes.ContainsKey(Resources.STR_XML_ID))
                {
                    // Not use capm access restriction
                    if (arTemp.Attributes[Resources.STR_XML_CATEGORY] != Resources.STR_XML_USER)
                    {
                        AccessRestriction arTempClone = (AccessRestriction)arTemp.Clone();
                        arlUpdateList.Add(arTempClone);
                    }
                }
            }
            
            // The merged list, the database list and AccessRestrictionList are passed along with
            // the print policy flag and OpenApiMode. The transmit check further down reads
            // AccessRestrictionList, so this call must come first.
            XmlUtility.GetInstance().CheckUpdateUserRestriction(arlUpdateList, arlDBList, AccessRestrictionList,
                    UpdatePrintPolicyFlag,OpenApiMode);
            
            
            
            // The device update runs before SaveUser. SaveUser receives the document and Result so
            // it can add its output under the printer element.
            UpdateUserOnDevice();
            SaveUser(Resources.STR_XML_USER,Resources.STR_XML_USERS,document,Result,arlDBList,true);
            // The card table is sent only when this setting exists and equals STR_ON. Otherwise
            // Result is returned with just the user output.
            XmlElement transmitCardTableElement = DatabaseAccessor.GetInstance().GetXmlData(
                Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(),
                Resources.STR_XML_TRANSMITCARDTABLE, null, null);
            if (transmitCardTableElement != null)
            {
                if (transmitCardTableElement.InnerText != Resources.STR_ON)
                {
                    return Result;
                }
            }
            else
            {
                return Result;
            }

            bool transmit = false;
            AccessRestriction arCheck;
            try
            {
                // Looks for at least one user entry whose result is SUCCEEDED and whose process is
                // not NOP. An entry missing any of those three keys makes Find throw, which counts
                // as no match.
                arCheck = AccessRestrictionList.Find(delegate(AccessRestriction arParam)
                {
                    return (arParam.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER &&
                            arParam.Attributes[Resources.STR_XML_RESULT] == Resources.STR_XML_SUCCEEDED &&
                            arParam.Attributes[Resources.STR_XML_PROCESS] != Resources.STR_XML_NOP
                    );
                });
            }
            catch
            {
                arCheck = null;
            }
            if (arCheck != null)
            {
                transmit = true;
            }
            // Without a successful non-NOP user change, no card table is sent.
            if (transmit)
            {
                // The text returned by TransmitCardTable becomes the content of a result element
                // marked with the SEND process.
                string resultTransmitCardTable = TransmitCardTable(accomponent);
                XmlElement result = document.CreateElement(Resources.STR_XML_RESULT);
                result.SetAttribute(Resources.STR_XML_PROCESS, Resources.STR_XML_SEND);
                result.InnerText = resultTransmitCardTable;

                // GetElementsByTagName searches every descendant of Result. An existing card table
                // element added earlier, for example by SaveUser, is reused, and only the first
                // match receives the result.
                XmlNodeList nodeList = Result.GetElementsByTagName(Resources.STR_XML_TRANSMITCARDTABLE);
                if (nodeList != null && nodeList.Count != 0)
                {
                    XmlElement transmitCardTable = (XmlElement)nodeList.Item(0);
                    // If the first item cannot be read as an element, Result is returned without
                    // the transmit outcome.
                    if (transmitCardTable == null)
                    {
                        return Result;
                    }
                    transmitCardTable.AppendChild(result);
                }
                else
                {
                    // With no existing element, a new card table element is created to hold the
                    // transmit result and appended to Result.
                    XmlElement transmitCardTable = document.CreateElement(Resources.STR_XML_TRANSMITCARDTABLE);
                    transmitCardTable.AppendChild(result);
                    Result.AppendChild(transmitCardTable);
                }
            }
            return Result;
        }

        public bool IsJaVersionbitEnable(int bit)
        {
            // The result starts true, and each failure path below sets it false.
            bool ret = true;
            string javersion_str = null;
            // Javersion is cached on the instance. Once it is set, later calls skip both the
            // database and the printer.
            if (Javersion == null)
            {
                javersion_str = DatabaseAccessor.GetInstance().GetStringData(
                        Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_KAKINVERSION);
                // An empty or missing stored value means the version must be read from the printer
                // through a Connect/Disconnect pair.
                if (javersion_str == null || javersion_str == String.Empty)
                {
                    string err = "";
                    err = Connect();
                    // Connect reports success as an empty string. Any other text is treated as the
                    // error and stored in ErrorCode.
                    if (err == String.Empty)
                    {
                        try
                        {
                            Javersion = PrinterEx.GetKakinVersion(GetPrinter());
                        }
                        catch (Exception e)
                        {
                            // Any exception makes the check fail. Only a GaiaException updates
                            // ErrorCode; other exception types leave it unchanged.
                            ret = false;
                            if (e is GaiaException)
                            {
                                ErrorCode = ((GaiaException)e).GetErrorMsg();
                            }
                        }
                        // Disconnect runs whether GetKakinVersion succeeded or threw, because the
                        // catch above absorbs every exception.
                        Disconnect();
                    }
                    else
                    {
                        ret = false;
                        ErrorCode = err;
                    }
                }
                else
                {
                    this.Javersion = javersion_str;
                }
            }

            // If loading failed, Javersion stays null, so the next call tries the database and the
            // printer again.
            if (Javersion == null)
            {
                ret = false;
            }
            else if (bit >= Javersion.Length || bit < 0)
            {
                ret = false;
            }
            else if (Javersion[Javersion.Length - 1 - bit] != '1')
            {
                ret = false;
            }


            return ret;
        }


        /**
         * @brief     Get reference of PinManager
         * @param     none
         * @return    none
         **/
        public RestrictionManager GetPinManager()
        {
            try
            {
                // Every call checks the access control bit again. This is cheap once Javersion is
                // cached, and a cached manager is still refused if the bit is off.
                if (!IsJaVersionbitEnable((int)JaVersionBit.BIT_ACCESS_CONTROL))
                {
                    throw new GaiaException("AccessControl GetPinManager Not supported", GaiaError.RESULT_FAIL_ERROR, GaiaLevel.LEVEL_ERROR);
                }
                // The manager is created once, passed this printer, and reused on later calls.
                if (pinManager == null)
                {
                    pinManager = new PinManager(this);
                }                
            }
            catch (Exception exOther)
            {
                // A GaiaException is rethrown unchanged. Any other exception becomes a
                // GaiaException with an empty message and RESULT_FAIL_ERROR.
                if (exOther is GaiaException)
                {
                    throw;
                }
                throw new GaiaException(string.Empty, GaiaError.RESULT_FAIL_ERROR, GaiaLevel.LEVEL_ERROR);
            }

            return pinManager;
        }

        /**
         * @brief    Get reference of CapmLoginManager
         * @param     none
         * @return    none
         **/
        public RestrictionManager GetCapmLoginManager()
        {
            try
            {
                // The login, application, document and host managers all depend on the same
                // CapmExtension bit, so they are either all available or all refused together.
                if (!IsJaVersionbitEnable((int)eJaFeatures.CapmExtension))
                {
                    throw new GaiaException("AccessControl GetCapmLoginManager Not supported", GaiaError.RESULT_FAIL_ERROR, GaiaLevel.LEVEL_ERROR);
                }
                if (capmLoginManager == null)
                {
                    // Created once and kept for the lifetime of this printer object.
                    capmLoginManager = new CapmLoginManager(this);
                }                
            }
            catch (Exception exOther)
            {
                if (exOther is GaiaException)
                {
                    throw;
                }
                throw new GaiaException(string.Empty, GaiaError.RESULT_FAIL_ERROR, GaiaLevel.LEVEL_ERROR);
            }
            
            return capmLoginManager;
        }

        /**
         * @brief     Get reference of CapmApplicationManager
         * @param      none
         * @return     none
         */
        public RestrictionManager GetCapmApplicationManager()
        {
            try
            {
                // Uses the same CapmExtension check and the same create-once rule as the login
                // manager.
                if (!IsJaVersionbitEnable((int)eJaFeatures.CapmExtension))
                {
                    throw new GaiaException("AccessControl GetCapmApplicationManager Not supported", GaiaError.RESULT_FAIL_ERROR, GaiaLevel.LEVEL_ERROR);
                }
                if (capmApplicationManager == null)
                {
                    capmApplicationManager = new CapmApplicationManager(this);
                }                
            }
            catch (Exception exOther)
            {
                if (exOther is GaiaException)
                {
                    throw;
                }
                throw new GaiaException(string.Empty, GaiaError.RESULT_FAIL_ERROR, GaiaLevel.LEVEL_ERROR);
            }
            
            return capmApplicationManager;
        }

        /**
         * @brief     Get reference of CapmDocumentManager
         * @param      none
         * @return     none
         */
        public RestrictionManager GetCapmDocumentManager()
        {
            try
            {
                // Uses the same CapmExtension check and the same create-once rule as the login
                // manager.
                if (!IsJaVersionbitEnable((int)eJaFeatures.CapmExtension))
                {
                    throw new GaiaException("AccessControl GetCapmDocumentManager Not supported", GaiaError.RESULT_FAIL_ERROR, GaiaLevel.LEVEL_ERROR);
                }
                if (capmDocumentManager == null)
                {
                    capmDocumentManager = new CapmDocumentManager(this);
                }                
            }
            catch (Exception exOther)
            {
                if (exOther is GaiaException)
                {
                    throw;
                }
                throw new GaiaException(string.Empty, GaiaError.RESULT_FAIL_ERROR, GaiaLevel.LEVEL_ERROR);
            }
            
            return capmDocumentManager;
        }

        /**
         * @brief     Get reference of CapmHostManager
         * @param      none
         * @return     none
         */
        public RestrictionManager GetCapmHostManager()
        {
            try
            {
                // Uses the same CapmExtension check and the same create-once rule as the login
                // manager.
                if (!IsJaVersionbitEnable((int)eJaFeatures.CapmExtension))
                {
                    throw new GaiaException("AccessControl GetCapmHostManager Not supported", GaiaError.RESULT_FAIL_ERROR, GaiaLevel.LEVEL_ERROR);
                }
                if (capmHostManager == null)
                {
                    capmHostManager = new CapmHostManager(this);
                }                
            }
            catch (Exception exOther)
            {
                if (exOther is GaiaException)
                {
                    throw;
                }
                throw new GaiaException(string.Empty, GaiaError.RESULT_FAIL_ERROR, GaiaLevel.LEVEL_ERROR);
            }
            
            return capmHostManager;
        }

        /**
         * @brief     Get reference of NamePinManager
         * @param      none
         * @return     none
         */
        public NamePinManager GetNamePinManager()
        {
            try
            {
                // Gated on bit 15 of the version string, passed as a literal rather than an enum
                // member.
                if (!IsJaVersionbitEnable(15))
                {
                    throw new GaiaException("AccessControl GetNamePinManager Not supported", GaiaError.RESULT_FAIL_ERROR, GaiaLevel.LEVEL_ERROR);
                }
                if (namePinManager == null)
                {
                    namePinManager = new NamePinManager(this);
                }
                
            }
            catch (Exception exOther)
            {
                if (exOther is GaiaException)
                {
                    throw;
                }
                throw new GaiaException(string.Empty, GaiaError.RESULT_FAIL_ERROR, GaiaLevel.LEVEL_ERROR);
            }

            return namePinManager;
        }

        public RoleManager GetRoleManager()
        {
            try
            {
                // The role, user and group managers are gated on OpenApiMode equalling
                // STR_XML_STANDARD rather than on a version bit. The constructor sets OpenApiMode,
                // so the unsupported and empty cases are both refused here.
                if (OpenApiMode != Resources.STR_XML_STANDARD)
                {
                    throw new GaiaException("AccessControl GetRoleManager Not supported", GaiaError.RESULT_FAIL_ERROR, GaiaLevel.LEVEL_ERROR);
                }

                if (roleManager == null)
                {
                    // Built once with this printer and cached, like the other managers.
                    roleManager = new RoleManager(this);
                }

            }
            catch (Exception exOther)
            {
                if (exOther is GaiaException)
                {
                    throw;
                }
                throw new GaiaException(string.Empty, GaiaError.RESULT_FAIL_ERROR, GaiaLevel.LEVEL_ERROR);
            }

            return roleManager;
        }

        public UserManager GetUserManager()
        {
            try
            {
                // Uses the same OpenApiMode requirement as the role manager.
                if (OpenApiMode != Resources.STR_XML_STANDARD)
                {
                    throw new GaiaException("AccessControl GetUserManager Not supported", GaiaError.RESULT_FAIL_ERROR, GaiaLevel.LEVEL_ERROR);
                }

                if (userManager == null)
                {
                    userManager = new UserManager(this);
                }
            }
            catch (Exception exOther)
            {
                if (exOther is GaiaException)
                {
                    throw;
                }
                throw new GaiaException(string.Empty, GaiaError.RESULT_FAIL_ERROR, GaiaLevel.LEVEL_ERROR);
            }

            return userManager;
        }

        public GroupManager GetGroupManager()
        {
            try
            {
                // Uses the same OpenApiMode requirement as the role and user managers.
                if (OpenApiMode != Resources.STR_XML_STANDARD)
                {
                    throw new GaiaException("AccessControl GetUserManager Not supported", GaiaError.RESULT_FAIL_ERROR, GaiaLevel.LEVEL_ERROR);
                }

                if (groupManager == null)
                {
                    groupManager = new GroupManager(this);
                }
            }
            catch (Exception exOther)
            {
                // Wraps failures the same way as the other getters, so callers only ever see
                // GaiaException.
                if (exOther is GaiaException)
                {
                    throw;
                }
                throw new GaiaException(string.Empty, GaiaError.RESULT_FAIL_ERROR, GaiaLevel.LEVEL_ERROR);
            }

            return groupManager;
        }
    }//End TargetPrinter
}//End namespace
