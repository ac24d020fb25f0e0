/*
 * Clears a printer's stored user-access data in stages, in a fixed order: Capm login names,
 * applications, document URLs and host names, then name-PINs, name-passwords, PINs and roles. Each
 * stage is gated by version bits and the open API mode. A device stage opens a connection with
 * Connect (WSConnect for roles), makes one PrinterEx delete or reset call and disconnects. When
 * both XML arguments are non-null, it appends an element whose Result child reads Succeeded or
 * Failed and carries an error text. A failed device stage jumps to EndPoint and skips every later
 * stage; at EndPoint each category whose flag is still true has its database key emptied, and the
 * method returns true only when all eight flags are true.
 */
namespace Ralmevex.Valronia.Biz.AccessControl
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.Sockets;
    using System.Security.Principal;
    using System.Xml;
    using Ralmevex.Valronia.Biz.Common;
    using Ralmevex.Valronia.Biz.Common.Printer;
    using Ralmevex.Valronia.Biz.Common.SystemMonitor;

    using SxpSoap;
    
    using Ralmevex.Valronia.Biz.User;
    using Ralmevex.Valronia.Biz.Setting;

    using System.Globalization;
    using System.Threading;
    /// <summary>
    /// Target printer class
    /// </summary>
    public partial class TargetPrinter
    {
        #region Public Methods

        /// <summary>
        /// Delete user processing.(POST/PUT)
        /// </summary>
        /// <param name="xdacresult">xml document</param>
        /// <param name="xeResult">xml element</param>
        /// <param name="bDisableAccessControl">true : Initial settings flag / false : change setting flag </param>
        /// <returns>True:Succeeded/False:Failed</returns>
        public bool DeleteUserProc(XmlDocument xdacresult, XmlElement xeResult, bool bDisableAccessControl)
        {
            // logins
            bool bDeleteLoginResult = true;
            // applications
            bool bDeleteApplicationResult = true;
            // pins
            bool bDeletePinResult = true;
            // documents
            bool bDeleteDocResult = true;
            // hosts
            bool bDeleteHostResult = true;
            // namepins
            bool bDeleteNamePinResult = true;
            // namepasswords
            bool bDeleteNamePasswordResult = true;
            // roles
            bool bDeleteRoleResult = true;

            // The four Capm stages run only when the CapmExtension bit is set. Inside it, the
            // login-name stage also needs an open API mode that is non-empty and not the standard
            // value. The application, document and host stages that follow need only the bit.
            if (IsJaVersionbitEnable((int)eJaFeatures.CapmExtension))
            {
                // login name
                if (this.OpenApiMode != string.Empty && this.OpenApiMode != Properties.Resources.STR_XML_STANDARD)
                {
                    // connectionMessage holds, in turn, Connect's error text, an exception's
                    // message or the device's first error entry. Whatever it ends as becomes the
                    // Exception attribute of this stage's report.
                    string connectionMessage = String.Empty;
                    bool bSucceed = true;

                    // A single entry naming all login names asks the device to remove every login
                    // in one call instead of one call per name.
                    List<string> loginNames = new List<string>();
                    loginNames.Add(Properties.Resources.STR_XML_ALLLOGINNAMES);
                    List<KeyValuePair<string, string>> errorLoginName = null;
                    
                    // Connect returns an empty string on success. Any other text is its error, no
                    // delete is tried, and that text is what the report shows.
                    connectionMessage = this.Connect();
                    if (connectionMessage == String.Empty)
                    {
                        try
                        {
                            // The returned list holds the entries the device could not delete, as
                            // key/value pairs. Null or empty means nothing was refused.
                            errorLoginName = PrinterEx.DeleteCapmLoginName(this.printer, loginNames);
                        }
                        catch (Exception ex)
                        {
                            // Connection Disconnection result
                            bSucceed = false;

                            // connection error message
                            if (ex is GaiaException)
                            {
                                // Only GaiaException supplies a message here. Any other exception
                                // leaves connectionMessage empty, so the report reads Failed with
                                // an empty Exception attribute.
                                connectionMessage = (ex as GaiaException).GetErrorMsg();
                            }
                        }

                        // Disconnect runs after the try/catch whether or not the delete threw.
                        // This closes the connection before the next stage calls Connect again.
                        this.Disconnect();
                    }
                    else
                    {
                        // Connection Disconnection result
                        bSucceed = false;
                    }

                    // The device can refuse entries without throwing. If it does, the stage fails
                    // and only the first entry's Value is reported; any further entries are
                    // dropped.
                    if (errorLoginName != null && errorLoginName.Count > 0)
                    {
                        bSucceed = false;
                        connectionMessage = errorLoginName[0].Value;
                    }

                    if (!bSucceed)
                    {
                        bDeleteLoginResult = false;
                    }

                    // The report is built only when both XML arguments are non-null. The stage's
                    // flag and its jump to EndPoint do not depend on it, so callers passing null
                    // still get the same return value and database updates.
                    if (xdacresult != null && xeResult != null)
                    {
                        XmlElement xeProc;
                        XmlElement xeResults;

                        // The stage element is named for the category and carries the all-names
                        // value as its id. Its Result child records the Delete process, the
                        // message as the Exception attribute, and Succeeded or Failed as text.
                        xeProc = xdacresult.CreateElement(Properties.Resources.STR_XML_LOGIN);
                        xeProc.SetAttribute(Properties.Resources.STR_XML_ID, Properties.Resources.STR_XML_ALLLOGINNAMES);

                        xeResults = xdacresult.CreateElement(Properties.Resources.STR_XML_RESULT);
                        xeResults.SetAttribute(Properties.Resources.STR_XML_PROCESS, Properties.Resources.STR_XML_DELETE);
                        xeResults.SetAttribute(Properties.Resources.STR_XML_EXCEPTION, connectionMessage);
                        if (bSucceed)
                        {
                            xeResults.InnerText = Properties.Resources.STR_XML_SUCCEEDED;
                        }
                        else
                        {
                            xeResults.InnerText = Properties.Resources.STR_XML_FAILED;
                        }

                        xeProc.AppendChild(xeResults);
                        xeResult.AppendChild(xeProc);
                    }

                    // A failed login stage ends device work here. Applications, documents, hosts,
                    // name-PINs, PINs and roles are not attempted, and their flags stay true.
                    if (!bSucceed)
                    {
                        goto EndPoint;
                    }
                }

                // applications name
                {
                    // The application stage repeats the login sequence with DeleteCapmApplication
                    // and the all-applications entry. It runs even when the open API mode gate of
                    // the login stage was false.
                    string connectionMessage = String.Empty;
                    bool bSucceed = true;

                    List<string> applicationNames = new List<string>();
                    applicationNames.Add(Properties.Resources.STR_XML_ALLAPPLICATIONS);
                    List<KeyValuePair<string, string>> errorApplicationName = null;

                    // Each stage reconnects on its own, because the previous stage has already
                    // called Disconnect.
                    connectionMessage = this.Connect();
                    if (connectionMessage == String.Empty)
                    {
                        try
                        {
                            errorApplicationName = PrinterEx.DeleteCapmApplication(this.printer, applicationNames);
                        }
                        catch (Exception ex)
                        {
                            // Connection Disconnection result
                            bSucceed = false;

                            // connection error message
                            if (ex is GaiaException)
                            {
                                connectionMessage = (ex as GaiaException).GetErrorMsg();
                            }
                        }

                        this.Disconnect();
                    }
                    else
                    {
                        // Connection Disconnection result
                        bSucceed = false;
                    }

                    // As with logins, only the first refused application's Value is kept as the
                    // message.
                    if (errorApplicationName != null && errorApplicationName.Count > 0)
                    {
                        bSucceed = false;
                        connectionMessage = errorApplicationName[0].Value;
                    }

                    if (!bSucceed)
                    {
                        bDeleteApplicationResult = false;
                    }

                    if (xdacresult != null && xeResult != null)
                    {
                        XmlElement xeProc;
                        XmlElement xeResults;

                        // The report element uses the application tag with the all-applications
                        // value as id. The Result child follows the same layout as the login
                        // report.
                        xeProc = xdacresult.CreateElement(Properties.Resources.STR_XML_APPLICATION);
                        xeProc.SetAttribute(Properties.Resources.STR_XML_ID, Properties.Resources.STR_XML_ALLAPPLICATIONS);

                        xeResults = xdacresult.CreateElement(Properties.Resources.STR_XML_RESULT);
                        xeResults.SetAttribute(Properties.Resources.STR_XML_PROCESS, Properties.Resources.STR_XML_DELETE);
                        xeResults.SetAttribute(Properties.Resources.STR_XML_EXCEPTION, connectionMessage);
                        if (bSucceed)
                        {
                            xeResults.InnerText = Properties.Resources.STR_XML_SUCCEEDED;
                        }
                        else
                        {
                            xeResults.InnerText = Properties.Resources.STR_XML_FAILED;
                        }

                        xeProc.AppendChild(xeResults);
                        xeResult.AppendChild(xeProc);
                    }

                    // On failure, the document and host stages and every later stage are skipped.
                    if (!bSucceed)
                    {
                        goto EndPoint;
                    }
                }

                // document URLs
                {
                    string connectionMessage = String.Empty;
                    bool bSucceed = true;

                    List<string> documentUrls = new List<string>();
                    // A single all-URLs entry covers every document URL in one DeleteCapmDocument
                    // call.
                    documentUrls.Add(Properties.Resources.STR_XML_ALLURLS);
                    List<KeyValuePair<string, string>> errorDocumentUrl = null;

                    connectionMessage = this.Connect();
                    if (connectionMessage == String.Empty)
                    {
                        try
                        {
                            errorDocumentUrl = PrinterEx.DeleteCapmDocument(this.printer, documentUrls);
                        }
                        catch (Exception ex)
                        {
                            // Connection Disconnection result
                            bSucceed = false;

                            // connection error message
                            if (ex is GaiaException)
                            {
                                connectionMessage = (ex as GaiaException).GetErrorMsg();
                            }
                        }

                        this.Disconnect();
                    }
                    else
                    {
                        // Connection Disconnection result
                        bSucceed = false;
                    }

                    // A refused document entry fails the stage even though no exception was
                    // thrown.
                    if (errorDocumentUrl != null && errorDocumentUrl.Count > 0)
                    {
                        bSucceed = false;
                        connectionMessage = errorDocumentUrl[0].Value;
                    }

                    if (!bSucceed)
                    {
                        bDeleteDocResult = false;
                    }

                    if (xdacresult != null && xeResult != null)
                    {
                        XmlElement xeProc;
                        XmlElement xeResults;

                        xeProc = xdacresult.CreateElement(Properties.Resources.STR_XML_DOCUMENT);
                        xeProc.SetAttribute(Properties.Resources.STR_XML_ID, Properties.Resources.STR_XML_ALLURLS);

                        xeResults = xdacresult.CreateElement(Properties.Resources.STR_XML_RESULT);
                        xeResults.SetAttribute(Properties.Resources.STR_XML_PROCESS, Properties.Resources.STR_XML_DELETE);
                        xeResults.SetAttribute(Properties.Resources.STR_XML_EXCEPTION, connectionMessage);
                        if (bSucceed)
                        {
                            xeResults.InnerText = Properties.Resources.STR_XML_SUCCEEDED;
                        }
                        else
                        {
                            xeResults.InnerText = Properties.Resources.STR_XML_FAILED;
                        }

                        xeProc.AppendChild(xeResults);
                        xeResult.AppendChild(xeProc);
                    }

                    // On failure, the host stage and all non-Capm stages are skipped, leaving
                    // their flags true.
                    if (!bSucceed)
                    {
                        goto EndPoint;
                    }
                }

                // host names
                {
                    string connectionMessage = String.Empty;
                    bool bSucceed = true;

                    List<string> hostNames = new List<string>();
                    // A single all-host-names entry covers every host in one DeleteCapmHostName
                    // call. This is the last of the Capm stages.
                    hostNames.Add(Properties.Resources.STR_XML_ALLHOSTNAMES);
                    List<KeyValuePair<string, string>> errorHostName = null;

                    connectionMessage = this.Connect();
                    if (connectionMessage == String.Empty)
                    {
                        try
                        {
                            errorHostName = PrinterEx.DeleteCapmHostName(this.printer, hostNames);
                        }
                        catch (Exception ex)
                        {
                            // Connection Disconnection result
                            bSucceed = false;

                            // connection error message
                            if (ex is GaiaException)
                            {
                                connectionMessage = (ex as GaiaException).GetErrorMsg();
                            }
                        }

                        this.Disconnect();
                    }
                    else
                    {
                        // Connection Disconnection result
                        bSucceed = false;
                    }

                    // Only the first refused host's Value becomes the reported message.
                    if (errorHostName != null && errorHostName.Count > 0)
                    {
                        bSucceed = false;
                        connectionMessage = errorHostName[0].Value;
                    }

                    if (!bSucceed)
                    {
                        bDeleteHostResult = false;
                    }

                    if (xdacresult != null && xeResult != null)
                    {
                        XmlElement xeProc;
                        XmlElement xeResults;

                        xeProc = xdacresult.CreateElement(Properties.Resources.STR_XML_HOST);
                        xeProc.SetAttribute(Properties.Resources.STR_XML_ID, Properties.Resources.STR_XML_ALLHOSTNAMES);

                        xeResults = xdacresult.CreateElement(Properties.Resources.STR_XML_RESULT);
                        xeResults.SetAttribute(Properties.Resources.STR_XML_PROCESS, Properties.Resources.STR_XML_DELETE);
                        xeResults.SetAttribute(Properties.Resources.STR_XML_EXCEPTION, connectionMessage);
                        if (bSucceed)
                        {
                            xeResults.InnerText = Properties.Resources.STR_XML_SUCCEEDED;
                        }
                        else
                        {
                            xeResults.InnerText = Properties.Resources.STR_XML_FAILED;
                        }

                        xeProc.AppendChild(xeResults);
                        xeResult.AppendChild(xeProc);
                    }

                    // This jump bypasses the no-device branch below as well as every later device
                    // stage.
                    if (!bSucceed)
                    {
                        goto EndPoint;
                    }
                }
            }

            // This branch applies only to printers without the Zenlavo access-control support and
            // with no open API mode. No device call is made in it; the affected categories are
            // reported as failed.
            if (this.IsJaVersionbitEnable(15) ||
                this.IsJaVersionbitEnable((int)JaVersionBit.BIT_ACCESS_CONTROL))
            {
                // When this inner test is false, control falls through to the device stages below.
                // This happens when the support check passes or GetOpenApiMode returns a non-empty
                // mode.
                if (!this.IsTtecAccessControlSupport() && this.GetOpenApiMode() == string.Empty)
                {
                    // namepins
                    if (this.IsJaVersionbitEnable(15))
                    {
                        // The name-PIN category is marked failed without any device call. Its
                        // report has an empty Exception attribute and, unlike the later name-PIN
                        // report, no id attribute.
                        bDeleteNamePinResult = false;

                        if (xdacresult != null && xeResult != null)
                        {
                            XmlElement xeNamePin;
                            XmlElement xeResults;


                            // This element is appended directly under xeResult, like every other
                            // stage report in the method.
                            xeNamePin = xdacresult.CreateElement(Properties.Resources.STR_XML_NAMEPIN);

                            xeResults = xdacresult.CreateElement(Properties.Resources.STR_XML_RESULT);
                            xeResults.SetAttribute(Properties.Resources.STR_XML_PROCESS, Properties.Resources.STR_XML_DELETE);
                            xeResults.SetAttribute(Properties.Resources.STR_XML_EXCEPTION, string.Empty);
                            if (bDeleteNamePinResult)
                            {
                                xeResults.InnerText = Properties.Resources.STR_XML_SUCCEEDED;
                            }
                            else
                            {
                                xeResults.InnerText = Properties.Resources.STR_XML_FAILED;
                            }

                            xeNamePin.AppendChild(xeResults);
                            xeResult.AppendChild(xeNamePin);
                        }

                        // namepasswords
                        bDeleteNamePasswordResult = false;

                        if (xdacresult != null && xeResult != null)
                        {
                            XmlElement xeNamePassword;
                            XmlElement xeResults;


                            // The element layout matches the name-PIN report: a category tag with
                            // no id, then a Result child holding Delete, an empty exception and
                            // the failure text.
                            xeNamePassword = xdacresult.CreateElement(Properties.Resources.STR_XML_NAMEPASSWORD);

                            xeResults = xdacresult.CreateElement(Properties.Resources.STR_XML_RESULT);
                            xeResults.SetAttribute(Properties.Resources.STR_XML_PROCESS, Properties.Resources.STR_XML_DELETE);
                            xeResults.SetAttribute(Properties.Resources.STR_XML_EXCEPTION, string.Empty);
                            if (bDeleteNamePasswordResult)
                            {
                                xeResults.InnerText = Properties.Resources.STR_XML_SUCCEEDED;
                            }
                            else
                            {
                                xeResults.InnerText = Properties.Resources.STR_XML_FAILED;
                            }

                            xeNamePassword.AppendChild(xeResults);
                            xeResult.AppendChild(xeNamePassword);
                        }
                    }

                    // pins
                    if (!this.IsJaVersionbitEnable((int)JaVersionBit.BIT_ACCESS_CONTROL))
                    {
                        // Without BIT_ACCESS_CONTROL, no PIN report is made and the PIN flag stays
                        // true. The jump still skips the roles and default-access steps.
                        goto EndPoint;
                    }

                    // The PIN flag is cleared before the XML null check. So even when no report is
                    // wanted, the method returns false and the Pins and Users keys are kept.
                    bDeletePinResult = false;

                    if (xdacresult == null || xeResult == null)
                    {
                        goto EndPoint;
                    }

                    XmlElement xePin;
                    XmlElement xesResult;

                    xePin = xdacresult.CreateElement(Properties.Resources.STR_XML_PIN);
                    // The PIN report uses the zero resource value as its id, the same id the
                    // device PIN stage below sends and reports.
                    xePin.SetAttribute(Properties.Resources.STR_XML_ID, Properties.Resources.STR_XML_ZERO);

                    xesResult = xdacresult.CreateElement(Properties.Resources.STR_XML_RESULT);
                    xesResult.SetAttribute(Properties.Resources.STR_XML_PROCESS, Properties.Resources.STR_XML_DELETE);
                    xesResult.SetAttribute(Properties.Resources.STR_XML_EXCEPTION, string.Empty);
                    if (bDeletePinResult)
                    {
                        xesResult.InnerText = Properties.Resources.STR_XML_SUCCEEDED;
                    }
                    else
                    {
                        xesResult.InnerText = Properties.Resources.STR_XML_FAILED;
                    }

                    xePin.AppendChild(xesResult);
                    xeResult.AppendChild(xePin);
                    // After the PIN report this branch always ends at EndPoint. No stage below,
                    // including roles and default access, runs on this path.
                    goto EndPoint;
                }
            }

            // namepins
            if (this.IsJaVersionbitEnable(15) &&
                    this.OpenApiMode != string.Empty &&
                        this.OpenApiMode != Properties.Resources.STR_XML_STANDARD)
            {
                // The device name-PIN stage needs bit 15 and a non-empty, non-standard open API
                // mode. It resets rather than deletes, through the printer returned by GetPrinter.
                string connectionMessage = String.Empty;

                connectionMessage = this.Connect();
                if (connectionMessage == String.Empty)
                {
                    try
                    {
                        PrinterEx.ResetNamePin(this.GetPrinter());
                    }
                    catch (Exception ex)
                    {
                        // ResetNamePin returns nothing, so only an exception or a failed Connect
                        // can mark this stage failed.
                        bDeleteNamePinResult = false;
                        // connection error message
                        if (ex is GaiaException)
                        {
                            connectionMessage = (ex as GaiaException).GetErrorMsg();
                        }
                    }

                    this.Disconnect();
                }
                else
                {
                    // A failed Connect leaves its own error text in connectionMessage for the
                    // report.
                    bDeleteNamePinResult = false;
                }

                if (xdacresult != null && xeResult != null)
                {
                    XmlElement xeNamePin;
                    XmlElement xeResults;

                    // This name-PIN report has no id attribute, matching the name-PIN report of
                    // the no-device branch.
                    xeNamePin = xdacresult.CreateElement(Properties.Resources.STR_XML_NAMEPIN);

                    xeResults = xdacresult.CreateElement(Properties.Resources.STR_XML_RESULT);
                    xeResults.SetAttribute(Properties.Resources.STR_XML_PROCESS, Properties.Resources.STR_XML_DELETE);
                    xeResults.SetAttribute(Properties.Resources.STR_XML_EXCEPTION, connectionMessage);
                    if (bDeleteNamePinResult)
                    {
                        xeResults.InnerText = Properties.Resources.STR_XML_SUCCEEDED;
                    }
                    else
                    {
                        xeResults.InnerText = Properties.Resources.STR_XML_FAILED;
                    }

                    xeNamePin.AppendChild(xeResults);
                    xeResult.AppendChild(xeNamePin);
                }

                // A failed name-PIN reset skips the name-password, PIN and role stages.
                if (!bDeleteNamePinResult)
                {
                    goto EndPoint;
                }
            }

            // namepasswords
            if (this.IsJaVersionbitEnable(15) &&
                    this.OpenApiMode != string.Empty &&
                        this.OpenApiMode != Properties.Resources.STR_XML_STANDARD)
            {
                // The name-password stage has the same gate and the same connect, reset,
                // disconnect and report sequence as name-PINs, using ResetNamePw.
                string connectionMessage = String.Empty;

                connectionMessage = this.Connect();
                if (connectionMessage == String.Empty)
                {
                    try
                    {
                        PrinterEx.ResetNamePw(this.GetPrinter());
                    }
                    catch (Exception ex)
                    {
                        // As with ResetNamePin, only an exception can fail the call itself.
                        bDeleteNamePasswordResult = false;
                        // connection error message
                        if (ex is GaiaException)
                        {
                            connectionMessage = (ex as GaiaException).GetErrorMsg();
                        }
                    }

                    this.Disconnect();
                }
                else
                {
                    bDeleteNamePasswordResult = false;
                }

                if (xdacresult != null && xeResult != null)
                {
                    XmlElement xeNamePassword;
                    XmlElement xeResults;

                    xeNamePassword = xdacresult.CreateElement(Properties.Resources.STR_XML_NAMEPASSWORD);

                    xeResults = xdacresult.CreateElement(Properties.Resources.STR_XML_RESULT);
                    xeResults.SetAttribute(Properties.Resources.STR_XML_PROCESS, Properties.Resources.STR_XML_DELETE);
                    xeResults.SetAttribute(Properties.Resources.STR_XML_EXCEPTION, connectionMessage);
                    if (bDeleteNamePasswordResult)
                    {
                        xeResults.InnerText = Properties.Resources.STR_XML_SUCCEEDED;
                    }
                    else
                    {
                        xeResults.InnerText = Properties.Resources.STR_XML_FAILED;
                    }

                    xeNamePassword.AppendChild(xeResults);
                    xeResult.AppendChild(xeNamePassword);
                }

                // A failed reset here skips the PIN and role stages and the default-access step.
                if (!bDeleteNamePasswordResult)
                {
                    goto EndPoint;
                }
            }

            // pins
            if (this.IsJaVersionbitEnable((int)JaVersionBit.BIT_ACCESS_CONTROL) &&
                    this.OpenApiMode != string.Empty &&
                        this.OpenApiMode != Properties.Resources.STR_XML_STANDARD)
            {
                // The device PIN stage needs BIT_ACCESS_CONTROL and a non-empty, non-standard open
                // API mode. bSucceed collects the outcome of whichever of the two PIN paths runs.
                bool bSucceed = true;

                string connectionMessage = string.Empty;
                // With Zenlavo support, all PINs are removed through DeleteAllPin, and this path
                // does not call Connect or Disconnect itself.
                if (this.IsTtecAccessControlSupport())
                {
                    try
                    {
                        PrinterEx.DeleteAllPin(this.GetPrinter());
                    }
                    catch (Exception ex)
                    {
                        bSucceed = false;
                        // error message
                        if (ex is GaiaException)
                        {
                            // Only a GaiaException supplies text. That text is then compared
                            // against the two resource messages below.
                            connectionMessage = (ex as GaiaException).GetErrorMsg();
                        }

                        //MFP2.0 disable -> V1.0
                        if (connectionMessage == Properties.Resources.STR_XML_JA_SERVERAUTH||
                            connectionMessage == Properties.Resources.STR_XML_JA_CUSTOMROLE)
                        {
                            // If the error text equals either resource message,
                            // DisableAccessControl runs. The stage is still reported as failed and
                            // the method still jumps to EndPoint.
                            this.DisableAccessControl();
                        }
                    }
                }
                else
                {
                    // Without Zenlavo support, the PIN delete sends a single id and relies on the
                    // device's error list for partial failures.
                    List<string> pinIds = new List<string>();

                    // The zero resource value is the only id sent. It is the same value written as
                    // the PIN element's id in the report.
                    pinIds.Add(Properties.Resources.STR_XML_ZERO);

                    List<KeyValuePair<string, string>> errorPinId;

                    errorPinId = null;

                    // This path manages its own connection, unlike the DeleteAllPin path above.
                    connectionMessage = this.Connect();
                    if (connectionMessage == String.Empty)
                    {
                        try
                        {
                            errorPinId = PrinterEx.DeletePin(this.printer, pinIds);
                        }
                        catch (Exception ex)
                        {
                            // connection result
                            bSucceed = false;
                            // error message
                            if (ex is GaiaException)
                            {
                                connectionMessage = (ex as GaiaException).GetErrorMsg();
                            }
                        }

                        this.Disconnect();
                    }
                    else
                    {
                        // connection result
                        bSucceed = false;
                    }

                    if (errorPinId != null &&
                            errorPinId.Count > 0)
                    {
                        bSucceed = false;
                        // The first refused PIN's Value becomes the message, and the stage fails
                        // even without an exception.
                        connectionMessage = errorPinId[0].Value;
                    }
                }

                if (!bSucceed)
                {
                    // The local outcome is copied into bDeletePinResult, which gates the Pins and
                    // Users keys and feeds the return value.
                    bDeletePinResult = false;
                }

                if (xdacresult != null && xeResult != null)
                {
                    XmlElement xeProc;
                    XmlElement xeResults;

                    // Both PIN paths produce the same report: a PIN element with the zero id and a
                    // Result child.
                    xeProc = xdacresult.CreateElement(Properties.Resources.STR_XML_PIN);
                    xeProc.SetAttribute(Properties.Resources.STR_XML_ID, Properties.Resources.STR_XML_ZERO);

                    xeResults = xdacresult.CreateElement(Properties.Resources.STR_XML_RESULT);
                    xeResults.SetAttribute(Properties.Resources.STR_XML_PROCESS, Properties.Resources.STR_XML_DELETE);
                    xeResults.SetAttribute(Properties.Resources.STR_XML_EXCEPTION, connectionMessage);
                    if (bSucceed)
                    {
                        xeResults.InnerText = Properties.Resources.STR_XML_SUCCEEDED;
                    }
                    else
                    {
                        xeResults.InnerText = Properties.Resources.STR_XML_FAILED;
                    }

                    xeProc.AppendChild(xeResults);
                    xeResult.AppendChild(xeProc);
                }

                if (!bDeletePinResult)
                {
                    // A PIN failure skips the role stage and the default-access step.
                    goto EndPoint;
                }
            }

            // roles
            if (this.OpenApiMode == Properties.Resources.STR_XML_STANDARD)
            {
                // The role stage runs only in standard open API mode, so it never runs together
                // with the name-PIN, name-password or device PIN stages. It is the only stage that
                // uses WSConnect and WSDisconnect.
                bool bDeleteAccountResult = true;

                string connectionMessage = String.Empty;

                // response stays null unless deleteAllRole returns. A null response alone marks
                // the stage failed at the check below.
                SxpSoap.sxp.deleteAllRoleResponse response = null;

                connectionMessage = this.WSConnect();
                if (connectionMessage == String.Empty)
                {
                    try
                    {
                        response = PrinterEx.deleteAllRole(this.printer);

                        // WSDisconnect sits inside the try after the delete. An exception from
                        // either call is therefore handled by the same catch.
                        this.WSDisconnect();
                    }
                    catch (Exception ex)
                    {
                        bDeleteAccountResult = false;
                        // error message
                        if (ex is GaiaException)
                        {
                            connectionMessage = (ex as GaiaException).GetErrorMsg();
                        }
                        else
                        {
                            // Unlike the other stages, a non-Gaia exception here yields a fixed
                            // connection-error message, so the Exception attribute is not left
                            // empty.
                            connectionMessage = Properties.Resources.STR_XML_JA_WSCONNECTERR;
                        }
                    }
                }
                else
                {
                    bDeleteAccountResult = false;
                }

                if (response != null)
                {
                    if (!response.result)
                    {
                        // The response's errorReason value is turned into display text by
                        // XmlUtility. That text replaces any earlier message.
                        connectionMessage = XmlUtility.GetInstance().GetOpenAPIErrorReason(response.errorReason.Value);
                        bDeleteAccountResult = false;
                    }
                }
                else
                {
                    bDeleteAccountResult = false;
                }

                if (!bDeleteAccountResult)
                {
                    // bDeleteAccountResult is local to this stage. Only its copy in
                    // bDeleteRoleResult reaches the Roles key and the return value.
                    bDeleteRoleResult = false;
                }

                if (xdacresult != null && xeResult != null)
                {
                    XmlElement xeRole;
                    XmlElement xeResults;

                    // The role report has no id attribute. It records the same Delete process and
                    // Succeeded or Failed text as the other stages.
                    xeRole = xdacresult.CreateElement(Properties.Resources.STR_XML_ROLE);

                    xeResults = xdacresult.CreateElement(Properties.Resources.STR_XML_RESULT);
                    xeResults.SetAttribute(Properties.Resources.STR_XML_PROCESS, Properties.Resources.STR_XML_DELETE);
                    xeResults.SetAttribute(Properties.Resources.STR_XML_EXCEPTION, connectionMessage);
                    if (bDeleteAccountResult)
                    {
                        xeResults.InnerText = Properties.Resources.STR_XML_SUCCEEDED;
                    }
                    else
                    {
                        xeResults.InnerText = Properties.Resources.STR_XML_FAILED;
                    }

                    xeRole.AppendChild(xeResults);
                    xeResult.AppendChild(xeRole);
                }

                if (!bDeleteRoleResult)
                {
                    goto EndPoint;
                }
            }

            // Disable AdministratorAuthentication
            // Disable customRolesettings
            if (this.IsJaVersionbitEnable(15))
            {
               // bDisableAccessControl is read only here. It turns on a final call that needs bit
               // 15 as well.
               if(bDisableAccessControl)
                {

                    string connectionMessage = String.Empty;

                    connectionMessage = this.Connect();
                    if (connectionMessage == String.Empty)
                    {
                        try
                        {
                            // The printer is looked up by PrinterID through PrinterFactory rather
                            // than taken from the printer field.
                            PrinterEx.DeleteDefaultAccessControl(PrinterFactory.GetInstance().GetComponent().GetPrinter(this.PrinterID));
                        }
                        catch (Exception ex)
                        {
                            // connection error message
                            if (ex is GaiaException)
                            {
                                // The captured message goes into no flag and no report, so this
                                // step never changes the return value or which keys are cleared.
                                connectionMessage = (ex as GaiaException).GetErrorMsg();
                            }
                        }
                        this.Disconnect();
                    }    
                
                }
            
            }



            // EndPoint is reached either by a jump or by falling through. The UserGroups key is
            // cleared on every path, even when every stage failed.
            EndPoint:
            if (this.Thread != null)
            {
                // When Thread is set, the cleared value is queued in WriteDBData rather than
                // written at once. Dictionary.Add throws on an existing key, so an existing entry
                // is overwritten through the indexer instead.
                if (!this.WriteDBData.ContainsKey(Properties.Resources.STR_XML_USERGROUPS))
                {
                    this.WriteDBData.Add(Properties.Resources.STR_XML_USERGROUPS, string.Empty);
                }
                else
                {
                    this.WriteDBData[Properties.Resources.STR_XML_USERGROUPS] = string.Empty;
                }
            }
            else
            {
                // Without Thread, the empty value is written at once under the printer-setting
                // section. The printer id is formatted with the invariant culture.
                DatabaseAccessor.GetInstance().SetStringData(
                    Properties.Resources.STR_XML_PRINTERSETTING,
                    this.PrinterID.ToString(CultureInfo.InvariantCulture),
                    Properties.Resources.STR_XML_USERGROUPS,
                    string.Empty);
            }

            // The Users key is cleared only when PINs, logins, name-PINs and name-passwords all
            // succeeded; the application, document, host and role flags do not matter here.
            // Example: a failed name-password reset keeps the Users key even though the Pins key
            // is still cleared below.
            if (bDeletePinResult)
            {
                if (bDeleteLoginResult)
                {
                    if (bDeleteNamePinResult)
                    {
                        if (bDeleteNamePasswordResult)
                        {
                            if (this.Thread != null)
                            {
                                if (!this.WriteDBData.ContainsKey(Properties.Resources.STR_XML_USERS))
                                {
                                    this.WriteDBData.Add(Properties.Resources.STR_XML_USERS, string.Empty);
                                }
                                else
                                {
                                    this.WriteDBData[Properties.Resources.STR_XML_USERS] = string.Empty;
                                }
                            }
                            else
                            {
                                DatabaseAccessor.GetInstance().SetStringData(
                                    Properties.Resources.STR_XML_PRINTERSETTING,
                                    this.PrinterID.ToString(CultureInfo.InvariantCulture),
                                    Properties.Resources.STR_XML_USERS,
                                    string.Empty);
                            }
                        }
                    }
                }
            }

            // From here on, each category's key is cleared on its own flag alone. This uses the
            // same queued or immediate choice driven by Thread.
            if (bDeletePinResult)
            {
                if (this.Thread != null)
                {
                    if (!this.WriteDBData.ContainsKey(Properties.Resources.STR_XML_PINS))
                    {
                        this.WriteDBData.Add(Properties.Resources.STR_XML_PINS, string.Empty);
                    }
                    else
                    {
                        this.WriteDBData[Properties.Resources.STR_XML_PINS] = string.Empty;
                    }
                }
                else
                {
                    DatabaseAccessor.GetInstance().SetStringData(
                        Properties.Resources.STR_XML_PRINTERSETTING,
                        this.PrinterID.ToString(CultureInfo.InvariantCulture),
                        Properties.Resources.STR_XML_PINS,
                        string.Empty);
                }
            }

            // The Logins key is cleared when the login stage succeeded or never ran.
            if (bDeleteLoginResult)
            {
                if (this.Thread != null)
                {
                    if (!this.WriteDBData.ContainsKey(Properties.Resources.STR_XML_LOGINS))
                    {
                        this.WriteDBData.Add(Properties.Resources.STR_XML_LOGINS, string.Empty);
                    }
                    else
                    {
                        this.WriteDBData[Properties.Resources.STR_XML_LOGINS] = string.Empty;
                    }
                }
                else
                {
                    DatabaseAccessor.GetInstance().SetStringData(
                        Properties.Resources.STR_XML_PRINTERSETTING,
                        this.PrinterID.ToString(CultureInfo.InvariantCulture),
                        Properties.Resources.STR_XML_LOGINS,
                        string.Empty);
                }
            }

            // The Applications key is kept only when the application stage ran and failed.
            if (bDeleteApplicationResult)
            {
                if (this.Thread != null)
                {
                    if (!this.WriteDBData.ContainsKey(Properties.Resources.STR_XML_APPLICATIONS))
                    {
                        this.WriteDBData.Add(Properties.Resources.STR_XML_APPLICATIONS, string.Empty);
                    }
                    else
                    {
                        this.WriteDBData[Properties.Resources.STR_XML_APPLICATIONS] = string.Empty;
                    }
                }
                else
                {
                    DatabaseAccessor.GetInstance().SetStringData(
                        Properties.Resources.STR_XML_PRINTERSETTING,
                        this.PrinterID.ToString(CultureInfo.InvariantCulture),
                        Properties.Resources.STR_XML_APPLICATIONS,
                        string.Empty);
                }
            }

            // The Documents key is cleared unless the document stage ran and failed, including
            // when an earlier Capm failure skipped it.
            if (bDeleteDocResult)
            {
                if (this.Thread != null)
                {
                    if (!this.WriteDBData.ContainsKey(Properties.Resources.STR_XML_DOCUMENTS))
                    {
                        this.WriteDBData.Add(Properties.Resources.STR_XML_DOCUMENTS, string.Empty);
                    }
                    else
                    {
                        this.WriteDBData[Properties.Resources.STR_XML_DOCUMENTS] = string.Empty;
                    }
                }
                else
                {
                    DatabaseAccessor.GetInstance().SetStringData(
                        Properties.Resources.STR_XML_PRINTERSETTING,
                        this.PrinterID.ToString(CultureInfo.InvariantCulture),
                        Properties.Resources.STR_XML_DOCUMENTS,
                        string.Empty);
                }
            }

            // The Hosts key follows the host stage's flag in the same way.
            if (bDeleteHostResult)
            {
                if (this.Thread != null)
                {
                    if (!this.WriteDBData.ContainsKey(Properties.Resources.STR_XML_HOSTS))
                    {
                        this.WriteDBData.Add(Properties.Resources.STR_XML_HOSTS, string.Empty);
                    }
                    else
                    {
                        this.WriteDBData[Properties.Resources.STR_XML_HOSTS] = string.Empty;
                    }
                }
                else
                {
                    DatabaseAccessor.GetInstance().SetStringData(
                        Properties.Resources.STR_XML_PRINTERSETTING,
                        this.PrinterID.ToString(CultureInfo.InvariantCulture),
                        Properties.Resources.STR_XML_HOSTS,
                        string.Empty);
                }
            }

            // The NamePins key is kept after a failed reset or after the no-device branch marks
            // name-PINs failed.
            if (bDeleteNamePinResult)
            {
                if (this.Thread != null)
                {
                    if (!this.WriteDBData.ContainsKey(Properties.Resources.STR_XML_NAMEPINS))
                    {
                        this.WriteDBData.Add(Properties.Resources.STR_XML_NAMEPINS, string.Empty);
                    }
                    else
                    {
                        this.WriteDBData[Properties.Resources.STR_XML_NAMEPINS] = string.Empty;
                    }
                }
                else
                {
                    DatabaseAccessor.GetInstance().SetStringData(
                        Properties.Resources.STR_XML_PRINTERSETTING,
                        this.PrinterID.ToString(CultureInfo.InvariantCulture),
                        Properties.Resources.STR_XML_NAMEPINS,
                        string.Empty);
                }
            }

            // The NamePasswords key follows its flag the same way as NamePins.
            if (bDeleteNamePasswordResult)
            {
                if (this.Thread != null)
                {
                    if (!this.WriteDBData.ContainsKey(Properties.Resources.STR_XML_NAMEPASSWORDS))
                    {
                        this.WriteDBData.Add(Properties.Resources.STR_XML_NAMEPASSWORDS, string.Empty);
                    }
                    else
                    {
                        this.WriteDBData[Properties.Resources.STR_XML_NAMEPASSWORDS] = string.Empty;
                    }
                }
                else
                {
                    DatabaseAccessor.GetInstance().SetStringData(
                        Properties.Resources.STR_XML_PRINTERSETTING,
                        this.PrinterID.ToString(CultureInfo.InvariantCulture),
                        Properties.Resources.STR_XML_NAMEPASSWORDS,
                        string.Empty);
                }
            }

            // The Roles key is kept only after a failed role stage. Outside standard mode the role
            // stage never runs, so this key is always cleared.
            if (bDeleteRoleResult)
            {
                if (this.Thread != null)
                {
                    if (!this.WriteDBData.ContainsKey(Properties.Resources.STR_XML_ROLES))
                    {
                        this.WriteDBData.Add(Properties.Resources.STR_XML_ROLES, string.Empty);
                    }
                    else
                    {
                        this.WriteDBData[Properties.Resources.STR_XML_ROLES] = string.Empty;
                    }
                }
                else
                {
                    DatabaseAccessor.GetInstance().SetStringData(
                        Properties.Resources.STR_XML_PRINTERSETTING,
                        this.PrinterID.ToString(CultureInfo.InvariantCulture),
                        Properties.Resources.STR_XML_ROLES,
                        string.Empty);
                }
            }

            // The non-short-circuit & evaluates all eight flags, so the result is true only when
            // each is true. Example: with no version bits set and an empty open API mode, no stage
            // runs, every flag stays true, every key is cleared and the method returns true.
            return bDeletePinResult & bDeleteLoginResult & bDeleteApplicationResult &
                    bDeleteDocResult & bDeleteHostResult & bDeleteNamePinResult &
                        bDeleteNamePasswordResult & bDeleteRoleResult;

        }
        #endregion Public Methods
    }
}
