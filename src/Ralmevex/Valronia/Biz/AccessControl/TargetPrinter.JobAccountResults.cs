/*
 * Applies job-accounting, log-full and card-table settings to a printer, and reports each outcome
 * as a result element appended to a caller-supplied XML tree. When a Register method needs the
 * device, it opens a session with Connect and issues PJL inquiries and PrinterEx setters. Most
 * writes are verified by reading the value back, and the session is closed with Disconnect. Each
 * method ends by appending a RESULT element that carries a succeeded, failed or specific error
 * text plus an exception attribute. When Thread is set, values bound for the database are staged
 * in WriteDBData instead of being written through DatabaseAccessor; GetVenderId caches the vendor
 * ID, while IsSupportedCardTable and IsTtecAccessControlSupport answer capability questions that
 * decide which path a Register method takes.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Threading;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;

using Ralmevex.Valronia.Biz.AccessControl.Properties;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.AccessControl
{
    public partial class TargetPrinter
    {
        /// <summary>
        /// Points the printer's referenced job-log ID at its latest log ID when no reference is set
        /// or the current mode is not-acquire; otherwise the existing reference is kept. Returns an
        /// empty string on success, the Connect error text when the session cannot open, or the
        /// GaiaException message when a PJL call throws. Any other exception leaves the empty
        /// string. The session is closed on both the success path and the exception path.
        /// </summary>
        public string StartOpenApiJobLog()
        {
            String retMessage = string.Empty;
            String result = string.Empty;
            String value = string.Empty;
            // Connect returns an empty string on success; a non-empty string is its error text and
            // is passed straight back without calling Disconnect.
            string exceptiondetails = Connect();
            if (exceptiondetails != string.Empty)
            {
                return exceptiondetails;
            }
            try
            {
                // PJL DINQUIRE reads the current value of the referenced-log-ID variable as a
                // string.
                value = PrinterEx.PjlDinquire(GetPrinter(), "OKIJOBLOGREFERENCEDLOGID");
                // The comparison is against the zero string resource, so a zero reference triggers
                // a reset; not-acquire mode forces the same reset even when a non-zero reference
                // exists.
                if ((value == Resources.STR_XML_ZERO) || (this.JobAccountMode == Resources.STR_XML_JOBACCOUNTMODENOTACQUIRE))
                {
                    result = PrinterEx.PjlDinquire(GetPrinter(), "OKIJOBLOGLATESTLOGID");
                    // PJL DEFAULT stores the latest ID as the new reference; e.g. a reference of
                    // zero and a latest ID of 120 leave the printer with reference 120.
                    PrinterEx.PjlDefault(GetPrinter(), "OKIJOBLOGREFERENCEDLOGID", result);
                    retMessage = result;
                }
                else
                {
                    retMessage = value;
                }
            }
            catch (Exception ex)
            {
                // Disconnect runs before the return value is built, so the session is closed on
                // this failure path as well.
                Disconnect();
                // Only GaiaException supplies message text; other exception types fall through
                // with exceptiondetails still empty from the successful Connect.
                if (ex is GaiaException)
                {
                    exceptiondetails = ((GaiaException)ex).GetErrorMsg();
                }
                return exceptiondetails;
            }
            Disconnect();
            return exceptiondetails;
        }

        /// <summary>
        /// Applies the job-account mode named by item.InnerText (not-acquire, acquire or only-log)
        /// and appends a JOBACCOUNTMODE element holding one RESULT child to xeResult. flag tracks
        /// success, errorMessage holds a specific reason that replaces the generic failed text, and
        /// exceptiondetails becomes the exception attribute. serverid is the server ID the caller
        /// accepts as the printer's previous kakin owner. Control moves forward through labels:
        /// SETACCOUNTITEM after server-ID handling, SETRELATIVETIME once the mode is set, ENDPOINT
        /// to disconnect, and LASTPOINT to build the result.
        /// </summary>
        public void RegisterJobAccountModeSetResult(XmlDocument xdacresult, XmlElement item, XmlElement xeResult, string serverid)
        {
            XmlElement xeJobAccountModeSetResult = xdacresult.CreateElement(Resources.STR_XML_JOBACCOUNTMODE);
            bool flag = true;
            String errorMessage = null;
            string exceptiondetails = string.Empty;

            // 2011 a series support?
            if (IsJaVersionbitEnable((int)JaBit.OpenAPI) && item.InnerText == Resources.STR_XML_JOBACCOUNTMODEACQUIRE)
            {
                // A non-empty GetLatestKakinVersionError blocks acquire mode outright and becomes
                // the exception attribute; jumping to LASTPOINT skips Connect, so no Disconnect is
                // needed.
                if (this.GetLatestKakinVersionError != string.Empty)
                {
                    flag = false;
                    exceptiondetails = this.GetLatestKakinVersionError;
                    goto LASTPOINT;
                }

                bool isNullOrSpace = false;
                // With a Thread present, the staged value in WriteDBData is checked, because
                // staged writes have not reached the database yet; otherwise the stored printer
                // setting is read directly.
                if (Thread != null)
                {
                    if ((WriteDBData.ContainsKey(Resources.STR_XML_DISABLEDPRINTROLENAME) == false) ||
                        (WriteDBData[Resources.STR_XML_DISABLEDPRINTROLENAME] == null) ||
                                (WriteDBData[Resources.STR_XML_DISABLEDPRINTROLENAME] == string.Empty))
                    {
                        isNullOrSpace = true;
                    }
                }
                else
                {
                    string strDisableprintRolename = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_DISABLEDPRINTROLENAME);
                    if ((strDisableprintRolename == null) || (strDisableprintRolename == string.Empty))
                    {
                        isNullOrSpace = true;
                    }
                }

                // Acquire mode under the OpenAPI bit needs a disabled-print role name; without
                // one, the change fails before the printer is touched.
                if (isNullOrSpace)
                {
                    flag = false;
                    if ((WriteDBData.ContainsKey(Resources.STR_XML_ROLES) == true) &&
                            (WriteDBData[Resources.STR_XML_ROLES] != null) &&
                                    (WriteDBData[Resources.STR_XML_ROLES] != string.Empty))
                    {
                        // The staged roles string is parsed, and its child count decides whether
                        // the system-role error is reported. Fewer than 105 children, a null parse
                        // result or no staged roles leave errorMessage null, so the generic failed
                        // text is used.
                        XmlElement xeRoleData = XmlUtility.GetInstance().ConvertStringToXmlElement(WriteDBData[Resources.STR_XML_ROLES]);
                        if (xeRoleData != null)
                        {
                            if (xeRoleData.ChildNodes.Count >= 105)
                            {
                                errorMessage = Resources.STR_XML_DISABLE_GAIASYSTEMROLE;
                            }
                        }
                    }
                    goto LASTPOINT;
                }
            }

            // From here every path falls to ENDPOINT; when Connect fails, flag is cleared and its
            // error text becomes the exception attribute.
            exceptiondetails = Connect();
            if (exceptiondetails == string.Empty)
            {
                try
                {
                    // 2011 a series support?
                    if (IsJaVersionbitEnable((int)JaBit.OpenAPI))
                    {
                        // only log mode or acquire mode ?
                        if ((item.InnerText == Resources.STR_XML_JOBACCOUNTMODEACQUIRE) ||
                            (item.InnerText == Resources.STR_XML_JOBACCOUNTMODEONLYLOG))
                        {
                            // LOGGING ABLE ?
                            String resultMessage = PrinterEx.PjlDinquire(GetPrinter(), "OKILOGGINGABLE");
                            // Both collecting modes require the printer to report logging as
                            // enabled; any other answer fails with the logging-disabled message.
                            if (resultMessage != Resources.STR_XML_ENABLE)
                            {
                                flag = false;
                                errorMessage = Resources.STR_XML_DISABLE_LOGGINGABLE;
                                goto ENDPOINT;
                            }
                        }
                    }

                    // not only log mode ?
                    if (item.InnerText != Resources.STR_XML_JOBACCOUNTMODENOTACQUIRE)
                    {
                        // For both collecting modes, the printer's kakin server ID must end up
                        // equal to this system's server ID before any log mode is changed. A
                        // settings read that throws or returns empty fails without a specific
                        // message.
                        string systemServerId = null;
                        try
                        {
                            // get GAIA server ID
                            SettingFactory factory = SettingFactory.GetInstance();
                            ISettingComponent component = factory.GetComponent();

                            systemServerId = component.GetSystemSetting(Resources.STR_SERVERID);
                        }
                        catch
                        {
                            flag = false;
                            goto ENDPOINT;
                        }

                        if ((systemServerId == null) || (systemServerId == string.Empty))
                        {
                            flag = false;
                            goto ENDPOINT;
                        }


                        // get kakin server ID
                        string retServerID = PrinterEx.GetKakinServerId(GetPrinter());
                        // A null or empty answer from the printer fails the change without a
                        // specific message.
                        if ((retServerID == null) || (retServerID == string.Empty))
                        {
                            flag = false;
                            goto ENDPOINT;
                        }
                        else if (retServerID == Resources.STR_XML_ZERO) // kakin(net log) systemsetting id is 0
                        {
                            // A zero ID is claimed by writing this system's ID and reading it
                            // back; e.g. system ID 7 is written, and a read-back of anything other
                            // than "7" fails. On success the remaining server-ID checks are
                            // skipped by the jump to SETACCOUNTITEM.
                            PrinterEx.SetKakinServerId(GetPrinter(), int.Parse(systemServerId, NumberFormatInfo.CurrentInfo));

                            string retSetting = PrinterEx.GetKakinServerId(GetPrinter());
                            if ((retSetting == null) || (retSetting != systemServerId))
                            {
                                flag = false;
                                goto ENDPOINT;
                            }
                            goto SETACCOUNTITEM;
                        }
                        else if (retServerID != systemServerId)
                        {
                            // other server ?
                            if ((serverid == null) || (serverid == string.Empty) || ((retServerID != serverid) && (serverid != Resources.STR_CONFIDENTIALSERVERID)))
                            {
                                // A printer held by another ID is taken over only when serverid is
                                // non-empty and either equals the printer's current ID or is the
                                // confidential server ID constant. E.g. printer 5, system 7 and
                                // serverid 5 pass; serverid 9 fails with the other-server message.
                                flag = false;
                                errorMessage = Resources.STR_XML_OTHERSERVERID;
                                goto ENDPOINT;
                            }
                            // The takeover first clears the ID to 0, then writes this system's ID;
                            // the read-back must equal the system ID string exactly.
                            PrinterEx.SetKakinServerId(GetPrinter(), 0);
                            PrinterEx.SetKakinServerId(GetPrinter(), int.Parse(systemServerId, NumberFormatInfo.CurrentInfo));
                            String retSetting = PrinterEx.GetKakinServerId(GetPrinter());
                            if ((retSetting == null) || (retSetting != systemServerId))
                            {
                                flag = false;
                                goto ENDPOINT;
                            }
                        }
                    }

                // Mode-specific log settings follow; each write is followed by a read-back, and a
                // mismatch fails the change.
                SETACCOUNTITEM:
                    // not acquire mode ?
                    if (item.InnerText == Resources.STR_XML_JOBACCOUNTMODENOTACQUIRE)
                    {
                        // 2011 a series support?
                        if (IsJaVersionbitEnable((int)JaBit.OpenAPI))
                        {
                            // Under the OpenAPI bit, turning collection off only clears the
                            // disabled-print role name, staged or written directly in the same way
                            // as the earlier check reads it.
                            if (Thread != null)
                            {
                                if (WriteDBData.ContainsKey(Resources.STR_XML_DISABLEDPRINTROLENAME) == false)
                                {
                                    WriteDBData.Add(Resources.STR_XML_DISABLEDPRINTROLENAME, string.Empty);
                                }
                                else
                                {
                                    WriteDBData[Resources.STR_XML_DISABLEDPRINTROLENAME] = string.Empty;
                                }
                            }
                            else
                            {
                                // Without a Thread, the empty role name is written straight to the
                                // printer setting.
                                DatabaseAccessor.GetInstance().SetStringData(Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_DISABLEDPRINTROLENAME, string.Empty);
                            }
                        }
                        else
                        {
                            // acquire logs mode ?
                            int retmode = (int)PrinterEx.GetAcquireLogsMode(GetPrinter());
                            // Not-acquire moves the acquire-logs mode from job log to printing
                            // log; a device already at printing log passes, and any other reported
                            // value fails.
                            if (retmode == ((int)LogMode.LOGMODE_JOBLOG))
                            {
                                PrinterEx.SetAcquireLogsMode(GetPrinter(), LogMode.LOGMODE_PRINTINGLOG);
                                if (PrinterEx.GetAcquireLogsMode(GetPrinter()) != LogMode.LOGMODE_PRINTINGLOG)
                                {
                                    flag = false;
                                    goto ENDPOINT;
                                }
                            }
                            else if (retmode != (int)LogMode.LOGMODE_PRINTINGLOG)
                            {
                                flag = false;
                                goto ENDPOINT;
                            }
                            // 2009 a series support ?
                            if (IsJaVersionbitEnable((int)JaBit.LogsOnlyMode) == true)
                            {
                                // acquire logs only mode ?
                                int retonlymode = (int)PrinterEx.GetAcquireLogsOnlyMode(GetPrinter());
                                // On devices with the LogsOnlyMode bit, the only-mode setting is
                                // moved the same way. After that switch, the OpenAPI mode is set
                                // to standard, and a false return from that call fails the change.
                                if (retonlymode == ((int)LogMode.LOGMODE_JOBLOG))
                                {
                                    PrinterEx.SetAcquireLogsOnlyMode(GetPrinter(), LogMode.LOGMODE_PRINTINGLOG);
                                    if (PrinterEx.GetAcquireLogsOnlyMode(GetPrinter()) != LogMode.LOGMODE_PRINTINGLOG)
                                    {
                                        flag = false;
                                        goto ENDPOINT;
                                    }
                                    if (PrinterEx.SetOpenAPIMode(GetPrinter(), Resources.STR_XML_STANDARD) == false)
                                    {
                                        flag = false;
                                        goto ENDPOINT;
                                    }
                                }
                                else if (retonlymode != (int)LogMode.LOGMODE_PRINTINGLOG)
                                {
                                    flag = false;
                                    goto ENDPOINT;
                                }
                            }
                        }
                        // Not-acquire on both bit paths also releases the printer by setting its
                        // kakin server ID to 0; the read-back must equal the zero string.
                        PrinterEx.SetKakinServerId(GetPrinter(), 0);
                        string retSettingid = PrinterEx.GetKakinServerId(GetPrinter());
                        if ((retSettingid == null) || (retSettingid != Resources.STR_XML_ZERO))
                        {
                            flag = false;
                            goto ENDPOINT;
                        }
                    }
                    // acquire mode ?
                    else if (item.InnerText == Resources.STR_XML_JOBACCOUNTMODEACQUIRE)
                    {
                        // 2011 a series support?
                        if (IsJaVersionbitEnable((int)JaBit.OpenAPI))
                        {
                            // With the OpenAPI bit, the job log is started through
                            // StartOpenApiJobLog, and a non-empty return fails the change. The
                            // jump to SETRELATIVETIME skips the legacy API mode and password steps
                            // below.
                            string startResult = StartOpenApiJobLog();
                            if (startResult != string.Empty)
                            {
                                flag = false;
                                goto ENDPOINT;
                            }
                            goto SETRELATIVETIME;
                        }
                        else
                        {
                            // 2008 / 2009 a series ?
                            if (IsJaVersionbitEnable((int)JaBit.LogsOnlyMode) == true)
                            {
                                // acquire logs only mode ?
                                int retonlymode = (int)PrinterEx.GetAcquireLogsOnlyMode(GetPrinter());
                                // For acquire, the only-mode setting is moved from job log to
                                // printing log and the OpenAPI mode is set to standard; a value
                                // other than the two log modes fails.
                                if (retonlymode == ((int)LogMode.LOGMODE_JOBLOG))
                                {
                                    PrinterEx.SetAcquireLogsOnlyMode(GetPrinter(), LogMode.LOGMODE_PRINTINGLOG);
                                    if (PrinterEx.GetAcquireLogsOnlyMode(GetPrinter()) != LogMode.LOGMODE_PRINTINGLOG)
                                    {
                                        flag = false;
                                        goto ENDPOINT;
                                    }
                                    if (PrinterEx.SetOpenAPIMode(GetPrinter(), Resources.STR_XML_STANDARD) == false)
                                    {
                                        flag = false;
                                        goto ENDPOINT;
                                    }
                                }
                                else if (retonlymode != (int)LogMode.LOGMODE_PRINTINGLOG)
                                {
                                    flag = false;
                                    goto ENDPOINT;
                                }
                            }
                            // acquire logs mode ?
                            int retmode = (int)PrinterEx.GetAcquireLogsMode(GetPrinter());
                            // The acquire-logs mode is then moved from printing log to job log; a
                            // device already at job log passes, and any other value fails.
                            if (retmode == ((int)LogMode.LOGMODE_PRINTINGLOG))
                            {
                                PrinterEx.SetAcquireLogsMode(GetPrinter(), LogMode.LOGMODE_JOBLOG);
                                if (PrinterEx.GetAcquireLogsMode(GetPrinter()) != LogMode.LOGMODE_JOBLOG)
                                {
                                    flag = false;
                                    goto ENDPOINT;
                                }
                            }
                            else if (retmode != (int)LogMode.LOGMODE_JOBLOG)
                            {
                                flag = false;
                                goto ENDPOINT;
                            }

                        }
                        // api mode is legacy
                        if (PrinterEx.SetOpenAPIMode(GetPrinter(), Resources.STR_XML_LEGACY) == false)
                        {
                            flag = false;
                            goto ENDPOINT;
                        }

                        // After the API mode is set to legacy, which replaces any standard setting
                        // written above, devices passing IsTtecAccessControlSupport get the stored
                        // device password registered. A missing password element skips
                        // registration without clearing flag.
                        if (IsTtecAccessControlSupport())
                        {
                            // get password from database (encrypted)
                            XmlElement xePassword = DatabaseAccessor.GetInstance().GetXmlData
                                                                        (
                                                                          Resources.STR_XML_PRINTERSETTING,
                                                                          PrinterID.ToString(CultureInfo.InvariantCulture),
                                                                          Resources.STR_XML_DEVICEPASSWORD
                                                                        );

                            // regist password for http access
                            if (xePassword != null)
                            {
                                // The stored value is decrypted before use; a null result leaves
                                // no password registered and does not fail the change.
                                String password = XmlUtility.GetInstance().DecryptedData(xePassword.InnerText);
                                if (password != null)
                                {
                                    PrinterEx.RegistPassword(GetPrinter(), password);
                                }
                            }
                        }
                    }
                    // only log mode ?
                    else if (item.InnerText == Resources.STR_XML_JOBACCOUNTMODEONLYLOG)
                    {
                        // 2011 a series support?
                        if (IsJaVersionbitEnable((int)JaBit.OpenAPI))
                        {
                            // Only-log under the OpenAPI bit takes the same start-and-skip path as
                            // acquire.
                            string startResult = StartOpenApiJobLog();
                            if (startResult != string.Empty)
                            {
                                flag = false;
                                goto ENDPOINT;
                            }
                            goto SETRELATIVETIME;
                        }
                        else
                        {
                            // 2008 a series ?
                            // acquire logs mode ?
                            int retmode = (int)PrinterEx.GetAcquireLogsMode(GetPrinter());
                            // Without the OpenAPI bit, LogsOnlyMode devices keep the acquire-logs
                            // mode at printing log and record the job log through the only-mode
                            // setting. Devices without that bit but with OpkakinNomal switch the
                            // acquire-logs mode itself to job log. Other combinations leave the
                            // mode as read, and a value other than the two log modes fails.
                            if (retmode == ((int)LogMode.LOGMODE_JOBLOG))
                            {
                                if (IsJaVersionbitEnable((int)JaBit.LogsOnlyMode) == true)
                                {
                                    PrinterEx.SetAcquireLogsMode(GetPrinter(), LogMode.LOGMODE_PRINTINGLOG);
                                    if (PrinterEx.GetAcquireLogsMode(GetPrinter()) != LogMode.LOGMODE_PRINTINGLOG)
                                    {
                                        flag = false;
                                        goto ENDPOINT;
                                    }
                                }
                            }
                            else if (retmode == ((int)LogMode.LOGMODE_PRINTINGLOG))
                            {
                                if (IsJaVersionbitEnable((int)JaBit.LogsOnlyMode) == false)
                                {
                                    if (IsJaVersionbitEnable((int)JaBit.OpkakinNomal) == true)
                                    {
                                        PrinterEx.SetAcquireLogsMode(GetPrinter(), LogMode.LOGMODE_JOBLOG);
                                        if (PrinterEx.GetAcquireLogsMode(GetPrinter()) != LogMode.LOGMODE_JOBLOG)
                                        {
                                            flag = false;
                                            goto ENDPOINT;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                flag = false;
                                goto ENDPOINT;
                            }
                            // 2009a series support ?
                            if (IsJaVersionbitEnable((int)JaBit.LogsOnlyMode) == true)
                            {
                                // acquire logs only mode ?
                                int retonlymode = (int)PrinterEx.GetAcquireLogsOnlyMode(GetPrinter());
                                // The only-mode is moved from printing log to job log; the legacy
                                // API mode is written on every successful pass through this block,
                                // a second time after a switch.
                                if (retonlymode == ((int)LogMode.LOGMODE_PRINTINGLOG))
                                {
                                    PrinterEx.SetAcquireLogsOnlyMode(GetPrinter(), LogMode.LOGMODE_JOBLOG);
                                    if (PrinterEx.GetAcquireLogsOnlyMode(GetPrinter()) != LogMode.LOGMODE_JOBLOG)
                                    {
                                        flag = false;
                                        goto ENDPOINT;
                                    }
                                    if (PrinterEx.SetOpenAPIMode(GetPrinter(), Resources.STR_XML_LEGACY) == false)
                                    {
                                        flag = false;
                                        goto ENDPOINT;
                                    }
                                }
                                else if (retonlymode != (int)LogMode.LOGMODE_JOBLOG)
                                {
                                    flag = false;
                                    goto ENDPOINT;
                                }
                                // api mode is legacy
                                if (PrinterEx.SetOpenAPIMode(GetPrinter(), Resources.STR_XML_LEGACY) == false)
                                {
                                    flag = false;
                                    goto ENDPOINT;
                                }
                            }
                        }

                        // Only-log registers an empty password, replacing whatever was registered
                        // for acquire mode.
                        if (IsTtecAccessControlSupport())
                        {
                            PrinterEx.RegistPassword(GetPrinter(), string.Empty);
                        }
                    }
                    else
                    {
                        // An item text matching none of the three modes fails; with flag false,
                        // the relative-time step is skipped.
                        flag = false;
                    }
                // Reached by every branch that did not jump to ENDPOINT, including the OpenAPI
                // start paths. The printer's relative time is set only on success and only for the
                // two collecting modes.
                SETRELATIVETIME:
                    if (flag == true)
                    {
                        if (item.InnerText != Resources.STR_XML_JOBACCOUNTMODENOTACQUIRE)
                        {
                            PrinterEx.SetRelativeTime(GetPrinter());
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception inside the session fails the change; only GaiaException
                    // contributes message text, and control then reaches ENDPOINT.
                    flag = false;
                    if (ex is GaiaException)
                    {
                        exceptiondetails = ((GaiaException)ex).GetErrorMsg();
                    }
                }
            }
            else
            {
                flag = false;
            }

        // Reached by every path that called Connect, whether or not Connect succeeded.
        ENDPOINT:
            Disconnect();

        // The pre-checks jump here directly, without having connected. A success is turned into a
        // failure when GetOpenApiMode returns an empty string.
        LASTPOINT:
            //verify openapi section exist
            if (flag && GetOpenApiMode() == string.Empty)
            {
                flag = false;
            }

            // The RESULT element gets a modify process attribute. Its text is the succeeded text,
            // errorMessage when one was set, or the generic failed text.
            XmlElement xeProcessResult = xdacresult.CreateElement(Resources.STR_XML_RESULT);
            xeProcessResult.SetAttribute(Resources.STR_XML_PROCESS, Resources.STR_XML_MODIFY);

            if (flag == true)
            {
                xeProcessResult.InnerText = Resources.STR_XML_SUCCEEDED;
            }
            else
            {
                if ((errorMessage == null) || (errorMessage == string.Empty))
                {
                    xeProcessResult.InnerText = Resources.STR_XML_FAILED;
                }
                else
                {
                    xeProcessResult.InnerText = errorMessage;
                }

                // On failure, the current AccessControlMode is persisted as a one-element fragment
                // built in a separate XmlDocument.
                XmlDocument xdItem = new XmlDocument();
                XmlElement xeItem = xdItem.CreateElement(Resources.STR_XML_ACCESSCONTROLMODE);
                xeItem.InnerText = this.AccessControlMode;
                // The fragment is staged as a string in WriteDBData when a Thread is present,
                // adding or overwriting the key; otherwise it is written to the printer setting at
                // once.
                if (Thread != null)
                {
                    if (WriteDBData.ContainsKey(Resources.STR_XML_ACCESSCONTROLMODE) == false)
                    {
                        WriteDBData.Add(Resources.STR_XML_ACCESSCONTROLMODE, DatabaseAccessor.GetInstance().ConvertXmlDataToString(xeItem));
                    }
                    else
                    {
                        WriteDBData[Resources.STR_XML_ACCESSCONTROLMODE] = DatabaseAccessor.GetInstance().ConvertXmlDataToString(xeItem);
                    }
                }
                else
                {
                    DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_ACCESSCONTROLMODE, xeItem);
                }
            }
            // The exception attribute is set on every outcome. It holds the version error, the
            // Connect error or a GaiaException message, and is empty otherwise.
            xeProcessResult.SetAttribute(Resources.STR_XML_EXCEPTION, exceptiondetails);

            xeJobAccountModeSetResult.AppendChild(xeProcessResult);
            xeResult.AppendChild(xeJobAccountModeSetResult);
        }

        /// <summary>
        /// Sets the kakin log-full mode chosen by item.InnerText (cancel job, no log or overwrite)
        /// and appends a LOGFULLMODE element with a succeeded or failed RESULT to xeResult. If any
        /// of the JobLogExtension, ElectronicBoxDevelop, ElectronicBoxUpdateDevelop or
        /// EICCommonService bits is set, nothing is sent and success is reported. Otherwise the
        /// OpkakinNomal bit is required, and the no-log and overwrite choices also need their own
        /// bits.
        /// </summary>
        public void RegisterLogFullModeSetResult(XmlDocument xdacresult, XmlElement item, XmlElement xeResult)
        {
            XmlElement xeLogFullModeSetResult = xdacresult.CreateElement(Resources.STR_XML_LOGFULLMODE);
            bool flag = true;
            string exceptiondetails = string.Empty;
            // All four bits must be clear for the printer to be contacted; e.g. a device with only
            // EICCommonService set reaches the result with flag still true.
            if (IsJaVersionbitEnable((int)JaBit.JobLogExtension) == false &&
                IsJaVersionbitEnable((int)JaBit.ElectronicBoxDevelop) == false &&
                IsJaVersionbitEnable((int)JaBit.ElectronicBoxUpdateDevelop) == false &&
                IsJaVersionbitEnable((int)JaBit.EICCommonService) == false)
            {
                // if supported kakin ?
                if (IsJaVersionbitEnable((int)JaBit.OpkakinNomal) == true)
                {
                    exceptiondetails = Connect();
                    if (exceptiondetails == string.Empty)
                    {
                        try
                        {
                            // The cancel-job choice needs no extra bit beyond OpkakinNomal.
                            if (item.InnerText == Resources.STR_XML_LOGFULLMODEJOBCANCEL)
                            {
                                PrinterEx.SetKakinLogFullMode(GetPrinter(), LogFullMode.LOGFULL_CANCELJOB);
                            }
                            else if (item.InnerText == Resources.STR_XML_LOGFULLMODENOLOG)
                            {
                                // When the OpkakinLogFullNoLog bit is clear, the no-log choice is
                                // rejected. The mode is written only when that bit is set.
                                if (IsJaVersionbitEnable((int)JaBit.OpkakinLogFullNoLog) == false)
                                {
                                    flag = false;
                                }
                                else
                                {
                                    PrinterEx.SetKakinLogFullMode(GetPrinter(), LogFullMode.LOGFULL_NOTACQUIRE);
                                }
                            }
                            else if (item.InnerText == Resources.STR_XML_LOGFULLMODEOVERWRITE)
                            {
                                // 2005 support ?
                                if (IsJaVersionbitEnable((int)JaBit.OpkakinLogFullOverWrite) == true)
                                {
                                    PrinterEx.SetKakinLogFullMode(GetPrinter(), LogFullMode.LOGFULL_OVERWRITE);
                                }
                                else
                                {
                                    flag = false;
                                }
                            }
                            else
                            {
                                // An item text matching none of the three choices fails without
                                // touching the printer, though the session is still closed below.
                                flag = false;
                            }
                        }
                        catch (Exception ex)
                        {
                            flag = false;
                            if (ex is GaiaException)
                            {
                                exceptiondetails = ((GaiaException)ex).GetErrorMsg();
                            }
                        }
                        // Disconnect follows the try/catch, so it runs whether the write
                        // succeeded, was rejected or threw.
                        Disconnect();
                    }
                    else
                    {
                        flag = false;
                    }
                }
                else
                {
                    // A device without the OpkakinNomal bit fails without connecting, and the
                    // exception attribute stays empty.
                    flag = false;
                }
            }

            // Unlike the job-account result, no specific error text is used here; every failure
            // shows the generic failed text.
            XmlElement xeProcessResult = xdacresult.CreateElement(Resources.STR_XML_RESULT);
            xeProcessResult.SetAttribute(Resources.STR_XML_PROCESS, Resources.STR_XML_MODIFY);

            if (flag == true)
            {
                xeProcessResult.InnerText = Resources.STR_XML_SUCCEEDED;
            }
            else
            {
                xeProcessResult.InnerText = Resources.STR_XML_FAILED;
            }
            xeProcessResult.SetAttribute(Resources.STR_XML_EXCEPTION, exceptiondetails);

            xeLogFullModeSetResult.AppendChild(xeProcessResult);
            xeResult.AppendChild(xeLogFullModeSetResult);
        }

        /// <summary>
        /// Reports the printer's card-table support as a code. 1 means an HDD or SD size entry
        /// exists and the common directory listing holds the card-table type key. -1 means storage
        /// exists without that key, and -2 means neither size entry was reported. 0 covers the
        /// EICCommonService bit, a failed Connect, a null query result or any thrown exception.
        /// </summary>
        public int IsSupportedCardTable()
        {
            if (IsJaVersionbitEnable((int)JaBit.EICCommonService) == true)
            {
                return 0;
            }
            string exceptiondetails = Connect();
            if (exceptiondetails == string.Empty)
            {
                int ret;
                try
                {
                    // System info comes back as a key/value dictionary; only the presence of the
                    // HDD or SD size key is checked, not its value.
                    Dictionary<string,string> dicSystemParams = PrinterEx.InfoVelrotroSystem(GetPrinter());
                    if (dicSystemParams == null)
                    {
                        ret = 0;
                    }
                    else if (dicSystemParams.ContainsKey(Resources.STR_HDDSIZE) == true ||
                        dicSystemParams.ContainsKey(Resources.STR_SDSIZE) == true)
                    {
                        // The directory argument already carries its surrounding quotes; the
                        // returned keys are searched for the card-table type.
                        Dictionary<string, string> dicFileList = PrinterEx.FSDirList(GetPrinter(), "\"1:\\common\"", 3, 10);
                        if (dicFileList == null)
                        {
                            ret = 0;
                        }
                        else if (dicFileList.ContainsKey(Resources.STR_ICCARD_AD_TYPE) == true)
                        {
                            ret = 1;
                        }
                        else
                        {
                            ret = -1;
                        }
                    }
                    else
                    {
                        ret = -2;
                    }
                }
                catch
                { 
                    // Any exception is reported as 0, the same code as an unreachable printer, and
                    // the session is still closed below.
                    ret = 0;
                }

                Disconnect();
                return ret;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Applies the card-table transmit switch in item.InnerText and appends a TRANSMITCARDTABLE
        /// element to xeResult. hddchange holds the IsSupportedCardTable code, or -1 directly when
        /// the EICCommonService bit is set. On success, -1 reports the disable-JVM text, -2 the
        /// disable-HDD text and 1 the succeeded text; a 0 code fails.
        /// </summary>
        public void RegisterTransmitCardTableSetResult(XmlDocument xdacresult, XmlElement item, XmlElement xeResult)
        {
            XmlElement xeTransmitCardTableSetResult = xdacresult.CreateElement(Resources.STR_XML_TRANSMITCARDTABLE);
            bool flag = true;
            int hddchange = 0;
            string exceptiondetails = string.Empty;

            if (IsJaVersionbitEnable((int)JaBit.EICCommonService) == true)
            {
                hddchange = -1;
            }
            else
            {
                // IsSupportedCardTable opens and closes its own session, so the delete below
                // connects again.
                hddchange = IsSupportedCardTable();//hdd dev have user card table flag
                if (hddchange == 0)
                {
                    flag = false;
                }
                else if (hddchange == 1 && item.InnerText == Resources.STR_OFF) //change jva use hdd setting from ture to false,delete fisrt.
                {
                    // Turning transmission off on a device with a card table deletes the stored
                    // file when the listing reports its type. A listing without that type succeeds
                    // with nothing deleted, and a null listing fails; turning it on changes
                    // nothing on the device.
                    exceptiondetails = Connect();
                    if (exceptiondetails == string.Empty)
                    {
                        try
                        {
                            Dictionary<string, string> dicFileList = PrinterEx.FSDirList(GetPrinter(), Resources.STR_ICCARD_AD_PATH, 3, 10);
                            if (dicFileList == null) flag = false;

                            else if (dicFileList.ContainsKey(Resources.STR_PJAEIC_TYPE) == true)
                            {
                                // The file is removed by its resource path, not by the entry found
                                // in the listing.
                                PrinterEx.FSDelete(GetPrinter(), Resources.STR_PJAEIC_PATH);
                            }
                        }
                        catch (Exception ex)
                        {
                            flag = false;
                            if (ex is GaiaException)
                            {
                                exceptiondetails = ((GaiaException)ex).GetErrorMsg();
                            }
                        }

                        // Disconnect runs after the try/catch on both outcomes.
                        Disconnect();
                    }
                    else
                    {
                        // A failed Connect fails the change and leaves its error text in the
                        // exception attribute.
                        flag = false;
                    }
                }
            }

            XmlElement xeProcessResult = xdacresult.CreateElement(Resources.STR_XML_RESULT);
            xeProcessResult.SetAttribute(Resources.STR_XML_PROCESS, Resources.STR_XML_MODIFY);

            if (flag == true)
            {
                // A successful -1 or -2 code reports the matching disable text instead of the
                // succeeded text.
                if (hddchange == -1)
                {
                    xeProcessResult.InnerText = Resources.STR_XML_DISABLE_JVM;
                }
                else if (hddchange == -2)
                {
                    xeProcessResult.InnerText = Resources.STR_XML_DISABLE_HDD;
                }
                else
                {
                    xeProcessResult.InnerText = Resources.STR_XML_SUCCEEDED;
                }
            }
            else
            {
                // Every failure, including a 0 code from IsSupportedCardTable, shows the generic
                // failed text.
                xeProcessResult.InnerText = Resources.STR_XML_FAILED;
            }
            xeProcessResult.SetAttribute(Resources.STR_XML_EXCEPTION, exceptiondetails);

            xeTransmitCardTableSetResult.AppendChild(xeProcessResult);
            xeResult.AppendChild(xeTransmitCardTableSetResult);
        }

        /// <summary>
        /// Returns the vendor ID cached in Venderid, querying the printer only while the cache
        /// holds -1. A failed Connect or a thrown exception stores -1 again, so the next call
        /// retries the query.
        /// </summary>
        public int GetVenderId()
        {
            if (Venderid == -1)
            {
                string exceptiondetails = Connect();
                if (exceptiondetails == string.Empty)
                {
                    try
                    {
                        // A successful read replaces the -1 marker, so later calls return the
                        // cached value without connecting.
                        Venderid = PrinterEx.GetVenderId(GetPrinter());
                    }
                    catch (Exception)
                    {
                        Venderid = -1;
                    }
                    Disconnect();
                }
                else
                {
                    Venderid = -1;
                }
            }
            return Venderid;
        }

        /// <summary>
        /// True only when the EICCommonService bit is set, the vendor ID matches the PrinterVender
        /// value compared here, and SupportAccessControl reports HTTP basic access. The &amp;&amp;
        /// chain short-circuits, so GetVenderId, which may open a printer session, is not called on
        /// devices without the EICCommonService bit.
        /// </summary>
        public bool IsTtecAccessControlSupport()
        {
            if ( IsJaVersionbitEnable((int)JaBit.EICCommonService) == true 
                 && GetVenderId() == (int)PrinterVender.VENDOR_EPSON 
                 && SupportAccessControl() == (int)PrinterDeviceFunction.HTTP_BASIC)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
