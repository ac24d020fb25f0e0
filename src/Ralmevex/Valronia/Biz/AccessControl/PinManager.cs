using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using Ralmevex.Valronia.Biz.AccessControl.Properties;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.AccessControl
{
    /// <summary>
    /// This class provides access control to PIN number.
    /// </summary>
    public class PinManager : RestrictionManager
    {
        /// <summary>
        /// This method gets the PIN number upper limit. 
        /// </summary>
        /// <returns>The upper limit.</returns>
        public override int GetUpperLimit()
        {
            // Zero means the limit has not been read yet. A device that really reports zero is
            // queried again on every call.
            if (0 == upperLimit)
            {
                // Try to connect printer
                string errorMsg = printer.Connect();

                if (string.Empty == errorMsg)
                {
                    try
                    {
                        // Update upper limit
                        upperLimit = PrinterEx.GetPinMaxCount(Common.Printer.PrinterFactory.GetInstance().GetComponent().GetPrinter(printer.PrinterID));
                    }
                    catch (Exception ex)
                    {
                        // Failed while getting upper limit, try to disconnect printer
                        printer.Disconnect();
                        // If already convert to Gaia exception, throw it
                        if (ex is GaiaException)
                        {
                            // A plain throw keeps the original GaiaException and its stack. Any
                            // other exception is replaced by a generic critical one and its
                            // details are lost.
                            throw;
                        }
                        // Other wise, convert to Gaia exception and throw it
                        throw new GaiaException("AccessControl GetUpperLimit Failed", GaiaError.UNKNOWN, GaiaLevel.CRITICAL);
                    }
                    // Successed, need disconnect the printer still
                    printer.Disconnect();
                }
                else
                {
                    // Connect printer failed
                    throw new GaiaException(errorMsg);
                }
            }
            return upperLimit;
        }

        /// <summary>
        /// This method gets the restrictions for PIN.
        /// </summary>
        /// <param name="bConnect">parameter for if it need connect device before get the value</param>
        /// <returns>The restrictions if existed. Otherwise, return null.</returns>
        public override List<AclRegistration> GetAclRestriction(bool bConnect)
        {
            // An empty list means nothing is loaded yet, so a printer that has no PIN attributes
            // is looked up again on every call.
            if (0 == registrations.Count)
            {
                // Get restriction setting xml data from database
                XmlElement xmlData = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERSETTING,
                    printer.PrinterID.ToString(CultureInfo.InvariantCulture),
                    Resources.STR_XML_PINATTRIBUTE);

                // The settings cached in the database win over the device. The device is asked
                // only when this printer has no stored PIN attribute XML.
                if (null == xmlData)
                {
                    // Try to connect printer
                    string errorMsg = string.Empty;
                    // With bConnect false the caller must already hold a connection. errorMsg then
                    // stays empty and the device call runs on it.
                    if (bConnect)
                    {
                        errorMsg = printer.Connect();
                    }

                    if (string.Empty == errorMsg)
                    {
                        try
                        {
                            // Get restriction from device
                            List<Common.Printer.Attribute> restrictions = PrinterEx.GetAllPinPossibleValues(printer.GetPrinter());

                            // A null result from the device leaves registrations empty and writes
                            // nothing to the database, so the next call asks the device again.
                            if (null != restrictions)
                            {
                                foreach (Common.Printer.Attribute attribute in restrictions)
                                {
                                    AclRegistration registration = new AclRegistration();
                                    registration.SetName(attribute.Name);
                                    registration.SetPossibleValues(attribute.PossibleValues);
                                    registration.SetValue(attribute.Value);
                                    registrations.Add(registration);
                                }
                                // The registrations are written back as XML, so later calls and
                                // other instances read them from the database and not from the
                                // device.
                                XmlDocument xdoc = new XmlDocument();
                                xmlData = xdoc.CreateElement(Resources.STR_XML_PINATTRIBUTE);
                                //Convert the data to xml format
                                XmlUtility.GetInstance().ConvertAclRegistrationToAclAttributeXml(registrations, xmlData, xdoc);
                                //Store the xml format restriction setting to database
                                DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERSETTING,
                                    printer.PrinterID.ToString(CultureInfo.InvariantCulture),
                                    Resources.STR_XML_PINATTRIBUTE, xmlData);
                            }
                        }
                        catch (Exception ex)
                        {
                            // The printer is disconnected only when this method connected it, so a
                            // connection owned by the caller stays open.
                            if (bConnect)
                            {
                                printer.Disconnect();
                            }
                            // If already convert to Gaia exception, throw it
                            if (ex is GaiaException)
                            {
                                throw;
                            }
                            // Other wise, convert to Gaia exception and throw it
                            throw new GaiaException("AccessControl GetAclRestriction Failed", GaiaError.UNKNOWN, GaiaLevel.CRITICAL);
                        }
                        if (bConnect)
                        {
                            // Successed, need disconnect the printer still
                            printer.Disconnect();
                        }
                    }
                    else
                    {
                        // Connect printer failed
                        throw new GaiaException(errorMsg);
                    }
                }
                else
                {
                    // Filling from the database also fills the registrations cache, so later calls
                    // return without reading the XML again.
                    XmlUtility.GetInstance().ConvertAclAttributeXmlToAclRegistration(xmlData, registrations);
                }
            }

            // The returned list is the cached field itself, so any change a caller makes to it
            // also changes the cache.
            return registrations;
        }

        /// <summary>
        /// This method acquires files from printer.
        /// </summary>
        /// <returns>The access restriction list if acquire data successfully. If acquire data failed, return null.</returns>
        public override List<AccessRestriction> AcquireList()
        {
			// Check realRestrictions, if it is not empty, it means it already acquired the data from device, directly use the data  
            if (0 == realRestrictions.Count)
            {
                // Try to connect printer
                string errorMsg = printer.Connect();

                if (string.Empty == errorMsg)
                {
                    try
                    {
                        List<Pin> pins = PrinterEx.GetPin(printer.GetPrinter());

                        if (null != pins)
                        {
                            foreach (Pin pin in pins)
                            {
                                List<Common.Printer.Attribute> attributes = pin.GetAllAttributes();

                                if (null != attributes)
                                {
                                    AccessRestriction ar = new AccessRestriction(printer);
                                    // Each entry is tagged with the PIN category and its id before
                                    // the device attributes are added. A device attribute with one
                                    // of those names would make Add throw.
                                    ar.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_PIN);
                                    ar.Attributes.Add(Resources.STR_XML_ID, pin.GetId());
                                    foreach (Common.Printer.Attribute attribute in attributes)
                                    {
                                        ar.Attributes.Add(attribute.Name, attribute.Value);
                                    }
                                    realRestrictions.Add(ar);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        printer.Disconnect();
                        // Clearing the partial list makes a failed read leave no half-filled cache
                        // behind.
                        realRestrictions.Clear();
                        // If already convert to Gaia exception, throw it
                        if (ex is GaiaException)
                        {
                            throw;
                        }
                        // Other wise, convert to Gaia exception and throw it
                        throw new GaiaException("AccessControl AcquireRestriction Failed", GaiaError.UNKNOWN, GaiaLevel.CRITICAL);
                    }

                    // Disconnect printer after acquired the data
                    printer.Disconnect();
                }
                else
                {
                    // Connect printer failed
                    throw new GaiaException(errorMsg);
                }
            }
            // The cached list is returned, so callers share one instance.
            return realRestrictions;
        }

        /// <summary>
        /// This method deletes a list of PINs. 
        /// </summary>
        /// <param name="arList">The list to be deleted.</param>
        public override void DeleteList(List<AccessRestriction> arList)
        {
            // If the printer does not support the PIN feature, directly return
            if (!printer.IsJaVersionbitEnable((int)JaVersionBit.BIT_ACCESS_CONTROL))
            {
                return;
            }
            // If there is no instance need to deal, return directly.
            if (0 == arList.Count)
            {
                return;
            }

            // Try to connect printer
            string errorMsg = string.Empty;
            // The open API mode is probed once per printer object. After a successful check the
            // flag stops later calls from probing again.
            if (!GetPrinter().AcquiredOpenApiModeFlag && GetPrinter().CheckOpenApiMode())
            {
                GetPrinter().AcquiredOpenApiModeFlag = true;
            }
            // PIN changes are sent only when an open API mode is known and is not the standard
            // one. In any other case the whole list falls through and is reported as failed.
            if (string.Empty != GetPrinter().OpenApiMode && Properties.Resources.STR_XML_STANDARD != GetPrinter().OpenApiMode)
            {
                errorMsg = GetPrinter().Connect();

                if (string.Empty == errorMsg)
                {
                    bool bResult = true;
                    List<string> pinNames = new List<string>();
                    foreach (AccessRestriction ar in arList)
                    {
                        // Reserved PINs are never sent to DeletePin. They are collected again
                        // further down and reset to the cached settings, because they are not
                        // removed.
                        if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_PIN_DELETE) && !printer.IsReservedRestriction(Properties.Resources.STR_XML_PIN, ar.Attributes[Properties.Resources.STR_XML_PIN_DELETE]))
                        {
                            pinNames.Add(ar.Attributes[Properties.Resources.STR_XML_PIN_DELETE]);
                        }
                    }

                    // Call device delete method to delete the pin list.
                    if (pinNames.Count > 0)
                    {
                        List<KeyValuePair<string, string>> results = null;
                        try
                        {
                            results = PrinterEx.DeletePin(printer.GetPrinter(), pinNames);
                        }
                        catch (Exception ex)
                        {
                            // The exception is not rethrown. Each entry gets a failure result
                            // instead, so one device error does not stop the batch.
                            bResult = false;
                            if (ex is GaiaException)
                            {
                                errorMsg = ((GaiaException)ex).GetErrorMsg();
                            }
                        }
                        // To indicate it succeed and the result is correct.
                        if (bResult && results == null)
                        {
                            foreach (AccessRestriction ar in arList)
                            {
                                string name = null;
                                try
                                {
                                    name = pinNames.Find(nameParam => ar.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_PIN_DELETE) && ar.Attributes[Properties.Resources.STR_XML_PIN_DELETE] == nameParam);
                                }
                                catch
                                {
                                    name = null;
                                }
                                if (name != null)
                                {
                                    CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_PIN_DELETE, Properties.Resources.STR_XML_SUCCEEDED, Properties.Resources.STR_XML_EXCEPTION_PIN_DELETE, errorMsg);
                                }
                            }
                        }
                        // If the device method does not succeed, add all the results as failed.
                        else if (!bResult)
                        {
                            foreach (AccessRestriction ar in arList)
                            {
                                string name = null;
                                try
                                {
                                    name = pinNames.Find(nameParam => ar.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_PIN_DELETE) && ar.Attributes[Properties.Resources.STR_XML_PIN_DELETE] == nameParam);
                                }
                                catch
                                {
                                    name = null;
                                }
                                if (name != null)
                                {
                                    CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_PIN_DELETE, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_PIN_DELETE, errorMsg);
                                }
                            }
                        }
                        // The device method succeed but result is incorrect, the current method should confirm each pin's result.
                        else
                        {
                            // Define the error message of the confirmation.
                            string checkErrorMsg = string.Empty;
                            // Define reservedNames to cache reserved names if has
                            List<string> reservedNames = new List<string>();
                            // The device method returns the amount for the result, but the amount is not the reserved pin name count. So to distinguish the reserved pin name from the others which needs to delete.
                            foreach (string name in pinNames)
                            {
                                bool bFind = true;
                                try
                                {
                                    // The entries SavePin and DeletePin return are read as the
                                    // failures, keyed by PIN id. A name that appears here is set
                                    // aside as one still to check, not as deleted.
                                    results.Find(rParam => rParam.Key == name);
                                }
                                catch
                                {
                                    bFind = false;
                                }

                                AccessRestriction ar = null;
                                try
                                {
                                    // arList.Find uses the dictionary indexer, so one entry
                                    // without a STR_XML_PIN_DELETE key throws. The catch then
                                    // leaves this name without any result.
                                    ar = arList.Find(arParam => arParam.Attributes[Properties.Resources.STR_XML_PIN_DELETE] == name);
                                }
                                catch
                                {
                                    ar = null;
                                }
                                if (ar != null)
                                {
                                    if (!bFind)
                                    {
                                        CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_PIN_DELETE, Properties.Resources.STR_XML_SUCCEEDED, Properties.Resources.STR_XML_EXCEPTION_PIN_DELETE, checkErrorMsg);
                                    }
                                    else
                                    {
                                        reservedNames.Add(ar.Attributes[Properties.Resources.STR_XML_PIN_DELETE]);
                                    }
                                }
                            }
                            // If the referenced names have reserved names
                            if (reservedNames.Count > 0)
                            {
                                // To check these names whether are existed, because the pin may have been deleted by other means after get the result of Pins.
                                List<Pin> pins = null;
                                try
                                {
                                    pins = PrinterEx.GetPin(printer.GetPrinter(), reservedNames);
                                }
                                catch (Exception ex)
                                {
                                    if (ex is GaiaException)
                                    {
                                        checkErrorMsg = ((GaiaException)ex).GetErrorMsg();
                                    }
                                }
                                // If some of the names still exist, record them as failed and the others as succeeded.
                                if (pins != null && pins.Count > 0)
                                {
                                    foreach (string name in pinNames)
                                    {
                                        Pin pin = null;
                                        try
                                        {
                                            pin = pins.Find(clnParam => name == clnParam.GetId());
                                        }
                                        catch
                                        {
                                            pin = null;
                                        }

                                        AccessRestriction ar = null;
                                        try
                                        {
                                            ar = arList.Find(arParam => arParam.Attributes[Properties.Resources.STR_XML_PIN_DELETE] == name);
                                        }
                                        catch
                                        {
                                            ar = null;
                                        }
                                        if (ar != null)
                                        {
                                            if (pin == null)
                                            {
                                                CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_PIN_DELETE, Properties.Resources.STR_XML_SUCCEEDED, Properties.Resources.STR_XML_EXCEPTION_PIN_DELETE, checkErrorMsg);
                                            }
                                            else
                                            {
                                                CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_PIN_DELETE, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_PIN_DELETE, checkErrorMsg);
                                            }
                                        }
                                    }
                                }
                                // No pin was returned and no error occurred, it means the pins no longer exist. So record the result of that pin as succeeded.
                                else if (checkErrorMsg == string.Empty)
                                {
                                    foreach (string name in pinNames)
                                    {
                                        AccessRestriction ar = null;
                                        try
                                        {
                                            ar = arList.Find(arParam => arParam.Attributes[Properties.Resources.STR_XML_PIN_DELETE] == name);
                                        }
                                        catch
                                        {
                                            ar = null;
                                        }
                                        if (ar != null)
                                        {
                                            CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_PIN_DELETE, Properties.Resources.STR_XML_SUCCEEDED, Properties.Resources.STR_XML_EXCEPTION_PIN_DELETE, checkErrorMsg);
                                        }
                                    }
                                }
                                // Confirm above that the error information is not empty, it means it connects device failed. So record the result of that pin as failed
                                else
                                {
                                    foreach (string name in pinNames)
                                    {
                                        AccessRestriction ar = null;
                                        try
                                        {
                                            ar = arList.Find(arParam => arParam.Attributes[Properties.Resources.STR_XML_PIN_DELETE] == name);
                                        }
                                        catch
                                        {
                                            ar = null;
                                        }
                                        if (ar != null)
                                        {
                                            CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_PIN_DELETE, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_PIN_DELETE, checkErrorMsg);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Get the current restriction setting, need confirm it as not null.
                    string settingErrorMsg = string.Empty;
                    List<AclRegistration> currentSetting = null;
                    try
                    {
                        // The printer is already connected here, so GetAclRestriction must not
                        // connect or disconnect it again. If the settings have to come from the
                        // device, the open connection is used.
                        currentSetting = GetAclRestriction(false);
                    }
                    catch (Exception ex)
                    {
                        currentSetting = null;
                        if (ex is GaiaException)
                        {
                            settingErrorMsg = ((GaiaException)(ex)).GetErrorMsg();
                        }
                    }

                    // A new List to use to save the result after clear pin's setting.
                    List<Pin> pinList = new List<Pin>();

                    // Collected the reserved pins to a new list.
                    foreach (AccessRestriction ar in arList)
                    {
                        if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_PIN_DELETE) && (printer.IsReservedRestriction(Properties.Resources.STR_XML_PIN, ar.Attributes[Properties.Resources.STR_XML_PIN_DELETE])))
                        {
                            // Instance pin
                            Pin pin = new Pin(ar.Attributes[Properties.Resources.STR_XML_PIN_DELETE], printer.GetPrinter().GetBasicProperty(Properties.Resources.STR_XML_IP));
                            // Without currentSetting a reserved PIN cannot be reset, so it fails
                            // with the reason from GetAclRestriction. That reason is empty if the
                            // exception was not a GaiaException.
                            if (pin != null && currentSetting != null)
                            {
                                // Set the registration's value from currentSetting to Pin.
                                List<AclRegistration> registrations = XmlUtility.GetInstance().ConvertDictionaryToAclRegistration(null, currentSetting);
                                foreach (AclRegistration registration in registrations)
                                {
                                    pin.SetAttribute(registration.GetName(), registration.GetValue());
                                }
                                pinList.Add(pin);
                            }
                            else
                            {
                                CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_PIN_DELETE, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_PIN_DELETE, settingErrorMsg);
                            }
                        }
                    }
                    // Reserved PINs are saved in one batch. A null result means none failed, an
                    // exception means all failed, and otherwise each PIN is checked against the
                    // returned failures.
                    if (pinList.Count > 0)
                    {
                        // To define the operate result.
                        bool bOperateResult = true;
                        // Define reason of operate result, it may used to record the result.
                        string bOperateReasons = string.Empty;
                        List<KeyValuePair<string, string>> operateResults = null;
                        // Call device method to do the operation.
                        try
                        {
                            operateResults = PrinterEx.SavePin(printer.GetPrinter(), pinList);
                        }
                        catch (Exception ex)
                        {
                            bOperateResult = false;
                            if (ex is GaiaException)
                            {
                                bOperateReasons = ((GaiaException)ex).GetErrorMsg();
                            }
                        }
                        // If nothing wrong when operating, all of the referenced pin's result are succeeded.
                        if (bOperateResult && operateResults == null)
                        {
                            foreach (AccessRestriction ar in arList)
                            {
                                Pin pin = null;
                                try
                                {
                                    pin = pinList.Find(clsParam => ar.Attributes[Properties.Resources.STR_XML_PIN_DELETE] == clsParam.GetId());
                                }
                                catch
                                {
                                    pin = null;
                                }
                                // Confirm the pin instance is reserved pin.
                                if (pin != null)
                                {
                                    CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_PIN_DELETE, Properties.Resources.STR_XML_SUCCEEDED, Properties.Resources.STR_XML_EXCEPTION_PIN_DELETE, bOperateReasons);
                                }
                            }
                        }
                        // If op not succeeded, all of the referenced pin's result are failed.
                        else if (!bOperateResult)
                        {
                            foreach (AccessRestriction ar in arList)
                            {
                                Pin pin = null;
                                try
                                {
                                    pin = pinList.Find(clsParam => ar.Attributes[Properties.Resources.STR_XML_PIN_DELETE] == clsParam.GetId());
                                }
                                catch
                                {
                                    pin = null;
                                }
                                // Confirm the pin instance is reserved pin.
                                if (pin != null)
                                {
                                    CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_PIN_DELETE, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_PIN_DELETE, bOperateReasons);
                                }
                            }
                        }
                        // If op succeeded but reulst may be incorrect, confirm it again
                        else
                        {
                            // Every pin's result must be confirmed.
                            foreach (Pin pin in pinList)
                            {
                                bool bFound = false;
                                string strResult = string.Empty;
                                // Confirm the setting result by every pin's name.
                                foreach (KeyValuePair<string, string> result in operateResults)
                                {
                                    if (result.Key == pin.GetId())
                                    {
                                        bFound = true;
                                        strResult = result.Value;
                                        break;
                                    }
                                }

                                AccessRestriction ar = null;
                                try
                                {
                                    ar = arList.Find(arParam => arParam.Attributes[Properties.Resources.STR_XML_PIN_DELETE] == pin.GetId());
                                }
                                catch
                                {
                                    ar = null;
                                }
                                if (ar != null)
                                {
                                    if (!bFound)
                                    {
                                        CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_PIN_DELETE, Properties.Resources.STR_XML_SUCCEEDED, Properties.Resources.STR_XML_EXCEPTION_PIN_DELETE, bOperateReasons);
                                    }
                                    else
                                    {
                                        CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_PIN_DELETE, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_PIN_DELETE, strResult);
                                    }
                                }
                            }
                        }
                    }
                    // Reached after both the delete and the reset passes. The connection opened
                    // above is closed on every path that got past Connect.
                    GetPrinter().Disconnect();
                    return;
                }
            }
            // If something wrong or does not support setting PIN from printer, all the things failed to set.
            foreach (AccessRestriction ar in arList)
            {
                CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_PIN_DELETE, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_PIN_DELETE, errorMsg);
            }
        }

        /// <summary>
        /// This method adds a list of PINs.
        /// </summary>
        /// <param name="arList">The list to be added.</param>
        public override void AddList(List<AccessRestriction> arList)
        {
            // If the printer does not support the PIN feature, directly return
            if (!printer.IsJaVersionbitEnable((int)JaVersionBit.BIT_ACCESS_CONTROL))
            {
                return;
            }
            // If there is no instance need to deal, return directly.
            if (0 == arList.Count)
            {
                return;
            }

            // Try to connect printer
            string errorMsg = string.Empty;
            if (!GetPrinter().AcquiredOpenApiModeFlag && GetPrinter().CheckOpenApiMode())
            {
                GetPrinter().AcquiredOpenApiModeFlag = true;
            }
            // The open API mode gate is the same as in DeleteList: only a non-empty, non-standard
            // mode goes on to connect.
            if (string.Empty != GetPrinter().OpenApiMode && Properties.Resources.STR_XML_STANDARD != GetPrinter().OpenApiMode)
            {
                errorMsg = GetPrinter().Connect();

                if (string.Empty == errorMsg)
                {
                    List<string> pinNames = new List<string>();
                    foreach (AccessRestriction ar in arList)
                    {
                        if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_PIN_ADD) && !printer.IsReservedRestriction(Properties.Resources.STR_XML_PIN, ar.Attributes[Properties.Resources.STR_XML_PIN_ADD]))
                        {
                            pinNames.Add(ar.Attributes[Properties.Resources.STR_XML_PIN_ADD]);
                        }
                    }

                    // The pin list to be saved to the device.
                    List<Pin> pins = null;
                    // Check whether it will overwrite the existed pin, because the method 'AddPin' can overwrite the pin if it's existed.
                    // So, before call the method 'AddPin', need to get the existed pin's current restriction setting. If not exsited, it need to use the PrinterSetting's default restriction to set.   
                    List<AclRegistration> currentSetting = null;
                    try
                    {
                        // Pass false for the same reason as in DeleteList: the connection is
                        // already open and is closed only at the end of this method.
                        currentSetting = GetAclRestriction(false);
                    }
                    catch (Exception ex)
                    {
                        // Without the cached settings no PIN can be given values. Every entry,
                        // reserved or not, fails and the printer is disconnected before returning.
                        if (ex is GaiaException)
                        {
                            errorMsg = ((GaiaException)ex).GetErrorMsg();
                        }
                        foreach (AccessRestriction ar in arList)
                        {
                            CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_PIN_ADD, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_PIN_ADD, errorMsg);
                        }
                        GetPrinter().Disconnect();
                        return;
                    }

                    if (pinNames.Count > 0)
                    {
                        try
                        {
                            // AddPin can overwrite an existing PIN and may return fewer pins than
                            // it was asked for. Its result is only a starting list that the save
                            // below completes.
                            pins = PrinterEx.AddPin(printer.GetPrinter(), pinNames);
                        }
                        catch (Exception ex)
                        {
                            if (ex is GaiaException)
                            {
                                errorMsg = ((GaiaException)ex).GetErrorMsg();
                            }
                        }
                        // Success to add the pins.
                        if (pins != null && pins.Count > 0)
                        {
                            foreach (string nameAdd in pinNames)
                            {
                                AccessRestriction ar = null;
                                try
                                {
                                    ar = arList.Find(arParam => arParam.Attributes.ContainsKey(Properties.Resources.STR_XML_PIN_ADD) && (nameAdd == arParam.Attributes[Properties.Resources.STR_XML_PIN_ADD]));
                                }
                                catch
                                {
                                    ar = null;
                                }

                                // To confirm the device method return pin contains the name whether contained it's before, new added, or existed but override.
                                if (ar != null)
                                {
                                    Pin pin = null;
                                    try
                                    {
                                        pin = pins.Find(clnParam => nameAdd == (clnParam).GetId());
                                    }
                                    catch
                                    {
                                        pin = null;
                                    }

                                    // If null, it means it not existed and the device not exported it. So need new it by itself.
                                    if (null == pin)
                                    {
                                        pin = new Pin(nameAdd, printer.GetPrinter().GetBasicProperty(Properties.Resources.STR_XML_IP));
                                        // Confirm it available.
                                        if (pin != null)
                                        {
                                            List<AclRegistration> registrations = XmlUtility.GetInstance().ConvertDictionaryToAclRegistration(ar.Attributes, currentSetting);
                                            foreach (AclRegistration registration in registrations)
                                            {
                                                pin.SetAttribute(registration.GetName(), registration.GetValue());
                                            }
                                            pins.Add(pin);
                                        }
                                        else
                                        {
                                            CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_PIN_ADD, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_PIN_ADD, errorMsg);
                                        }
                                    }
                                    // If existed, it means it is exist or the device method add the pin as exsited pin. So it need confirm whether the device support to modify the pin.
                                    else
                                    {
                                        // If exist and the device does not support set the pin value,it is a incorrect situation.
                                        // To confirm before set the value: if the current is not the new added, even if it is a new name, but the device not recognized it and still export it.
                                        // So still need set the value, except nothing need set.though it may be a useless situation, could avoid the 'exsited pin'
                                        List<AclRegistration> registrations = XmlUtility.GetInstance().ConvertDictionaryToAclRegistration(ar.Attributes, currentSetting);
                                        // A returned pin may be one that already existed, so the
                                        // requested values are applied over whatever it held.
                                        foreach (AclRegistration registration in registrations)
                                        {
                                            pin.SetAttribute(registration.GetName(), registration.GetValue());
                                        }
                                    }
                                }
                            }
                        }
                        // the value of 'errorMsg' confirm as empty just indicate the failure may be due to device unconnected. If not empty, the device might failed or somehow lost. 
                        // But if the value of error message is empty, it is due to the device deos not supported add pin.
                        // To confirm the value of error message, to know whether in this situation: device does not support add the pin.
                        else if (errorMsg == string.Empty)
                        {
                            // If it connected to device and the result is not as expected, means that the device does not supported 'add pin', so need new the pin by the PrinterSetting's default restriction.
                            if (pins == null)
                            {
                                // pins can still be null here when AddPin returned null without
                                // throwing.
                                pins = new List<Pin>();
                            }
                            foreach (string nameAdd in pinNames)
                            {
                                AccessRestriction ar = null;
                                try
                                {
                                    ar = arList.Find(arParam => arParam.Attributes.ContainsKey(Properties.Resources.STR_XML_PIN_ADD) && (nameAdd == arParam.Attributes[Properties.Resources.STR_XML_PIN_ADD]));
                                }
                                catch
                                {
                                    ar = null;
                                }

                                if (ar != null)
                                {
                                    Pin pin = new Pin(nameAdd, printer.GetPrinter().GetBasicProperty(Properties.Resources.STR_XML_IP));
                                    // Confirm the instance valid.
                                    if (pin != null)
                                    {
                                        List<AclRegistration> registrations = XmlUtility.GetInstance().ConvertDictionaryToAclRegistration(ar.Attributes, currentSetting);
                                        foreach (AclRegistration registration in registrations)
                                        {
                                            pin.SetAttribute(registration.GetName(), registration.GetValue());
                                        }
                                        pins.Add(pin);
                                    }
                                    else
                                    {
                                        CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_PIN_ADD, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_PIN_ADD, errorMsg);
                                    }
                                }
                            }
                        }
                        // Only the error message not empty can record the result directly. Means acquired data failed as device is null.
                        else
                        {
                            foreach (string nameAdd in pinNames)
                            {
                                AccessRestriction ar = null;
                                try
                                {
                                    ar = arList.Find(arParam => arParam.Attributes.ContainsKey(Properties.Resources.STR_XML_PIN_ADD) && (nameAdd == arParam.Attributes[Properties.Resources.STR_XML_PIN_ADD]));
                                }
                                catch
                                {
                                    ar = null;
                                }
                                if (ar != null)
                                {
                                    CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_PIN_ADD, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_PIN_ADD, errorMsg);
                                }
                            }
                        }
                    }

                    // Add the reserved pins to Pin List if it exsits.
                    foreach (AccessRestriction argument in arList)
                    {
                        if (argument.Attributes.ContainsKey(Properties.Resources.STR_XML_PIN_ADD) && printer.IsReservedRestriction(Properties.Resources.STR_XML_PIN, argument.Attributes[Properties.Resources.STR_XML_PIN_ADD]))
                        {
                            Pin pin = new Pin(argument.Attributes[Properties.Resources.STR_XML_PIN_ADD], printer.GetPrinter().GetBasicProperty(Properties.Resources.STR_XML_IP));
                            // Confirm the pin available.
                            if (pin != null)
                            {
                                // pins is null when every requested name was reserved or AddPin
                                // returned null, so it is created here before use.
                                if (pins == null)
                                {
                                    pins = new List<Pin>();
                                }
                                List<AclRegistration> registrations = XmlUtility.GetInstance().ConvertDictionaryToAclRegistration(argument.Attributes, currentSetting);
                                foreach (AclRegistration registration in registrations)
                                {
                                    pin.SetAttribute(registration.GetName(), registration.GetValue());
                                }
                                pins.Add(pin);
                            }
                            else
                            {
                                CreateResult(argument.Attributes, Properties.Resources.STR_XML_RESULT_PIN_ADD, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_PIN_ADD, string.Empty);
                            }
                        }
                    }

                    // Confirm if list contains the pin.
                    if (pins != null && pins.Count > 0)
                    {
                        // Define the operate result.
                        bool bOperateResult = true;
                        string bOperateReasons = string.Empty;
                        List<KeyValuePair<string, string>> operateResults = null;
                        // Call device method to set the pin list.
                        try
                        {
                            operateResults = PrinterEx.SavePin(printer.GetPrinter(), pins);
                        }
                        catch (Exception ex)
                        {
                            bOperateResult = false;
                            if (ex is GaiaException)
                            {
                                bOperateReasons = ((GaiaException)ex).GetErrorMsg();
                            }
                        }

                        // If nothing wrong when setting, the result of pin is Succeeded for all of them.
                        if (bOperateResult && operateResults == null)
                        {
                            foreach (AccessRestriction ar in arList)
                            {
                                Pin pin = null;
                                try
                                {
                                    // Entries without a STR_XML_PIN_ADD key make the indexer
                                    // throw. The catch turns that into "not in this batch", so
                                    // such an entry gets no result here.
                                    pin = pins.Find(clsParam => ar.Attributes[Properties.Resources.STR_XML_PIN_ADD] == clsParam.GetId());
                                }
                                catch
                                {
                                    pin = null;
                                }

                                if (pin != null)
                                {
                                    CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_PIN_ADD, Properties.Resources.STR_XML_SUCCEEDED, Properties.Resources.STR_XML_EXCEPTION_PIN_ADD, bOperateReasons);
                                }
                            }
                        }
                        // If a error occurs when setting, the result of pin is failed for all of them.
                        else if (!bOperateResult)
                        {
                            foreach (AccessRestriction ar in arList)
                            {
                                Pin pin = null;
                                try
                                {
                                    pin = pins.Find(clnParam => ar.Attributes[Properties.Resources.STR_XML_PIN_ADD] == clnParam.GetId());
                                }
                                catch
                                {
                                    pin = null;
                                }

                                if (pin != null)
                                {
                                    CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_PIN_ADD, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_PIN_ADD, bOperateReasons);
                                }
                            }
                        }
                        // Whether succeed or not, need checked the result of the pins if possible.
                        else
                        {
                            foreach (Pin cln in pins)
                            {
                                bool bResult = false;
                                string strResult = string.Empty;
                                // Confirm the setting result by every pin's name.
                                foreach (KeyValuePair<string, string> result in operateResults)
                                {
                                    if (result.Key == cln.GetId())
                                    {
                                        bResult = true;
                                        strResult = result.Value;
                                        break;
                                    }
                                }

                                AccessRestriction ar = null;
                                try
                                {
                                    ar = arList.Find(arParam => arParam.Attributes[Properties.Resources.STR_XML_PIN_ADD] == cln.GetId());
                                }
                                catch
                                {
                                    ar = null;
                                }

                                if (ar != null)
                                {
                                    if (!bResult)
                                    {
                                        // strResult is empty here because the PIN was not listed,
                                        // so the success carries no message.
                                        CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_PIN_ADD, Properties.Resources.STR_XML_SUCCEEDED, Properties.Resources.STR_XML_EXCEPTION_PIN_ADD, strResult);
                                    }
                                    else
                                    {
                                        CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_PIN_ADD, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_PIN_ADD, strResult);
                                    }
                                }
                            }
                        }
                    }
                    // Every path after a successful Connect comes here, apart from the early
                    // return when the settings fail, and that return disconnects on its own.
                    GetPrinter().Disconnect();
                    return;
                }
            }
            // If something wrong or does not support setting PIN from printer, all the things failed to set.
            foreach (AccessRestriction ar in arList)
            {
                CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_PIN_ADD, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_PIN_ADD, errorMsg);
            }
        }

        /// <summary>
        /// This method modifies the value of PINs.
        /// </summary>
        /// <param name="arList">The list to be modified.</param>
        public override void ModifyList(List<AccessRestriction> arList)
        {
            // If the printer does not support the PIN feature, directly return
            if (!printer.IsJaVersionbitEnable((int)JaVersionBit.BIT_ACCESS_CONTROL))
            {
                return;
            }
            // If there is no instance need to deal, return directly.
            if (0 == arList.Count)
            {
                return;
            }

            // Try to connect printer
            string errorMsg = string.Empty;
            if (!GetPrinter().AcquiredOpenApiModeFlag && GetPrinter().CheckOpenApiMode())
            {
                GetPrinter().AcquiredOpenApiModeFlag = true;
            }
            // The open API mode gate is the same as in DeleteList and AddList.
            if (string.Empty != GetPrinter().OpenApiMode && Properties.Resources.STR_XML_STANDARD != GetPrinter().OpenApiMode)
            {
                errorMsg = GetPrinter().Connect();
                if (string.Empty == errorMsg)
                {
                    List<Pin> pins = new List<Pin>();
                    // Get the current restriction setting, need confirm it as not null.
                    List<AclRegistration> currentSetting = null;
                    try
                    {
                        // Without the cached settings no PIN can be built, so every entry fails
                        // and the connection is closed here.
                        currentSetting = GetAclRestriction(false);
                    }
                    catch (Exception ex)
                    {
                        if (ex is GaiaException)
                        {
                            errorMsg = ((GaiaException)ex).GetErrorMsg();
                        }
                        foreach (AccessRestriction ar in arList)
                        {
                            CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_PIN_MODIFY, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_PIN_MODIFY, errorMsg);
                        }
                        GetPrinter().Disconnect();
                        return;
                    }

                    foreach (AccessRestriction ar in arList)
                    {
                        if (ar.Attributes.ContainsKey(Properties.Resources.STR_XML_PIN_MODIFY))
                        {
                            Pin pin;
                            try
                            {
                                // Building a Pin can throw for a bad name. That entry alone fails
                                // with an empty reason, and the other entries go on.
                                pin = new Pin(ar.Attributes[Properties.Resources.STR_XML_PIN_MODIFY], printer.GetPrinter().GetBasicProperty(Properties.Resources.STR_XML_IP));
                            }
                            catch
                            {
                                CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_PIN_MODIFY, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_PIN_MODIFY, string.Empty);
                                continue;
                            }
                            // Requested values are merged with currentSetting, so a setting the
                            // request leaves out keeps the value cached for this printer.
                            List<AclRegistration> registrations = XmlUtility.GetInstance().ConvertDictionaryToAclRegistration(ar.Attributes, currentSetting);
                            // Only when the 'unregistered id' set as 'unavailable' can do this action 
                            if ((ar.Attributes[Properties.Resources.STR_XML_PIN_MODIFY] == Properties.Resources.STR_XML_UNREGISTEREDID) && printer.PrintPolicyStatus == Properties.Resources.STR_XML_POLICYLOGIN)
                            {
                                foreach (AclRegistration registration in registrations)
                                {
                                    if (registration.GetName() == Properties.Resources.STR_PCPRINT || registration.GetName() == Properties.Resources.STR_PRINT)
                                    {
                                        registration.SetValue(Properties.Resources.STR_ON);
                                    }
                                    else if (registration.GetName() == Properties.Resources.STR_PCPRINTCOLOR || registration.GetName() == Properties.Resources.STR_COLOR)
                                    {
                                        registration.SetValue(Properties.Resources.STR_ON);
                                    }
                                }
                            }
                            foreach (AclRegistration registration in registrations)
                            {
                                pin.SetAttribute(registration.GetName(), registration.GetValue());
                            }
                            pins.Add(pin);
                        }
                    }

                    // Confirm if list contains the pin.
                    if (pins.Count > 0)
                    {
                        // Define the operate result.
                        bool bOperateResult = true;
                        string bOperateReasons = string.Empty;
                        List<KeyValuePair<string, string>> operateResults = null;
                        // Call device method to set the pin list.
                        try
                        {
                            operateResults = PrinterEx.SavePin(printer.GetPrinter(), pins);
                        }
                        catch (Exception ex)
                        {
                            bOperateResult = false;
                            if (ex is GaiaException)
                            {
                                bOperateReasons = ((GaiaException)ex).GetErrorMsg();
                            }
                        }

                        // If nothing wrong when setting, the result of pin is Succeeded for all of them.
                        if (bOperateResult && operateResults == null)
                        {
                            foreach (AccessRestriction ar in arList)
                            {
                                Pin pin = null;
                                try
                                {
                                    // Entries whose key is missing make the lookup throw. The
                                    // catch skips them, so they get no result from this save.
                                    pin = pins.Find(clnParam => ar.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_PIN_MODIFY) && ar.Attributes[Properties.Resources.STR_XML_PIN_MODIFY] == clnParam.GetId());
                                }
                                catch
                                {
                                    pin = null;
                                }
                                if (pin != null)
                                {
                                    CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_PIN_MODIFY, Properties.Resources.STR_XML_SUCCEEDED, Properties.Resources.STR_XML_EXCEPTION_PIN_MODIFY, bOperateReasons);
                                }
                            }
                        }
                        // If a error occurs when setting, the result of pin is failed for all of them.
                        else if (!bOperateResult)
                        {
                            foreach (AccessRestriction ar in arList)
                            {
                                Pin pin = null;
                                try
                                {
                                    pin = pins.Find(clnParam => ar.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_PIN_MODIFY) && ar.Attributes[Properties.Resources.STR_XML_PIN_MODIFY] == clnParam.GetId());
                                }
                                catch
                                {
                                    pin = null;
                                }
                                if (pin != null)
                                {
                                    CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_PIN_MODIFY, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_PIN_MODIFY, bOperateReasons);
                                }
                            }
                        }
                        // Whether succeed or not, need checked the result of the pins if possible.
                        else
                        {
                            // Define the error message of adding the failed pins.
                            string addErrorMsg = string.Empty;
                            // Names of the failed pins which are not reserved, they will be added and set again.
                            List<string> retryNames = new List<string>();
                            // SavePin returns only the PINs it could not save, as id and reason
                            // pairs. A PIN missing from operateResults is therefore reported as
                            // succeeded, and one found in it as failed or retried.
                            foreach (Pin cln in pins)
                            {
                                bool bResult = false;
                                string strResult = string.Empty;
                                // Confirm the setting result by every pin's name.
                                foreach (KeyValuePair<string, string> result in operateResults)
                                {
                                    if (result.Key == cln.GetId())
                                    {
                                        bResult = true;
                                        strResult = result.Value;
                                        break;
                                    }
                                }

                                AccessRestriction ar = null;
                                try
                                {
                                    // An entry without STR_XML_PIN_MODIFY makes the indexer throw.
                                    // The catch moves on without stopping the loop.
                                    ar = arList.Find(arParam => arParam.Attributes[Properties.Resources.STR_XML_PIN_MODIFY] == cln.GetId());
                                }
                                catch
                                {
                                    ar = null;
                                }

                                if (ar != null)
                                {
                                    // Not being listed in operateResults means the device saved
                                    // this PIN.
                                    if (!bResult)
                                    {
                                        CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_PIN_MODIFY, Properties.Resources.STR_XML_SUCCEEDED, Properties.Resources.STR_XML_EXCEPTION_PIN_MODIFY, strResult);
                                    }
                                    else if (!printer.IsReservedRestriction(Properties.Resources.STR_XML_PIN, ar.Attributes[Properties.Resources.STR_XML_PIN_MODIFY]))
                                    {
                                        retryNames.Add(ar.Attributes[Properties.Resources.STR_XML_PIN_MODIFY]);
                                    }
                                    else
                                    {
                                        CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_PIN_MODIFY, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_PIN_MODIFY, strResult);
                                    }
                                }
                            }

                            if (retryNames.Count > 0)
                            {
                                // Try to add the failed pins to the device.
                                List<Pin> retryPins = null;
                                try
                                {
                                    // AddPin may return only part of retryNames. Any name it
                                    // leaves out is marked failed further down with addErrorMsg.
                                    retryPins = PrinterEx.AddPin(printer.GetPrinter(), retryNames);
                                }
                                catch (Exception ex)
                                {
                                    if (ex is GaiaException)
                                    {
                                        addErrorMsg = ((GaiaException)ex).GetErrorMsg();
                                    }
                                }

                                if (retryPins != null && retryPins.Count > 0)
                                {
                                    // Set the requested values to the added pins.
                                    foreach (Pin cln in retryPins)
                                    {
                                        AccessRestriction ar = null;
                                        try
                                        {
                                            ar = arList.Find(arParam => arParam.Attributes[Properties.Resources.STR_XML_PIN_MODIFY] == cln.GetId());
                                        }
                                        catch
                                        {
                                            ar = null;
                                        }

                                        if (ar != null)
                                        {
                                            // Values are built again from the request and the
                                            // cached settings, because the Pin objects returned by
                                            // AddPin carry none of the requested values.
                                            List<AclRegistration> registrations = XmlUtility.GetInstance().ConvertDictionaryToAclRegistration(ar.Attributes, currentSetting);
                                            foreach (AclRegistration registration in registrations)
                                            {
                                                cln.SetAttribute(registration.GetName(), registration.GetValue());
                                            }
                                        }
                                    }

                                    // Define the operate result.
                                    bool bRetryResult = true;
                                    string retryReasons = string.Empty;
                                    List<KeyValuePair<string, string>> retryResults = null;
                                    // Call device method to set the pin list.
                                    try
                                    {
                                        retryResults = PrinterEx.SavePin(printer.GetPrinter(), retryPins);
                                    }
                                    catch (Exception ex)
                                    {
                                        bRetryResult = false;
                                        if (ex is GaiaException)
                                        {
                                            retryReasons = ((GaiaException)ex).GetErrorMsg();
                                        }
                                    }

                                    // If nothing wrong when setting, the result of pin is Succeeded for all of them.
                                    if (bRetryResult && retryResults == null)
                                    {
                                        foreach (AccessRestriction ar in arList)
                                        {
                                            Pin pin = null;
                                            try
                                            {
                                                pin = retryPins.Find(clnParam => ar.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_PIN_MODIFY) && ar.Attributes[Properties.Resources.STR_XML_PIN_MODIFY] == clnParam.GetId());
                                            }
                                            catch
                                            {
                                                pin = null;
                                            }
                                            if (pin != null)
                                            {
                                                CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_PIN_MODIFY, Properties.Resources.STR_XML_SUCCEEDED, Properties.Resources.STR_XML_EXCEPTION_PIN_MODIFY, retryReasons);
                                            }
                                        }
                                    }
                                    // If a error occurs when setting, the result of pin is failed for all of them.
                                    else if (!bRetryResult)
                                    {
                                        foreach (AccessRestriction ar in arList)
                                        {
                                            Pin pin = null;
                                            try
                                            {
                                                pin = retryPins.Find(clnParam => ar.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_PIN_MODIFY) && ar.Attributes[Properties.Resources.STR_XML_PIN_MODIFY] == clnParam.GetId());
                                            }
                                            catch
                                            {
                                                pin = null;
                                            }
                                            if (pin != null)
                                            {
                                                CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_PIN_MODIFY, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_PIN_MODIFY, retryReasons);
                                            }
                                        }
                                    }
                                    // Whether succeed or not, need checked the result of the pins if possible.
                                    else
                                    {
                                        foreach (Pin cln in retryPins)
                                        {
                                            bool bResult = false;
                                            string strResult = string.Empty;
                                            // Confirm the setting result by every pin's name.
                                            foreach (KeyValuePair<string, string> result in retryResults)
                                            {
                                                if (result.Key == cln.GetId())
                                                {
                                                    bResult = true;
                                                    strResult = result.Value;
                                                    break;
                                                }
                                            }

                                            AccessRestriction ar = null;
                                            try
                                            {
                                                ar = arList.Find(arParam => arParam.Attributes[Properties.Resources.STR_XML_PIN_MODIFY] == cln.GetId());
                                            }
                                            catch
                                            {
                                                ar = null;
                                            }

                                            if (ar != null)
                                            {
                                                if (!bResult)
                                                {
                                                    CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_PIN_MODIFY, Properties.Resources.STR_XML_SUCCEEDED, Properties.Resources.STR_XML_EXCEPTION_PIN_MODIFY, retryReasons);
                                                }
                                                else
                                                {
                                                    CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_PIN_MODIFY, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_PIN_MODIFY, strResult);
                                                }
                                            }
                                        }
                                    }

                                    // The pins which the device did not add are failed.
                                    foreach (string nameAdd in retryNames)
                                    {
                                        Pin pin = null;
                                        try
                                        {
                                            pin = retryPins.Find(clnParam => clnParam.GetId() == nameAdd);
                                        }
                                        catch
                                        {
                                            pin = null;
                                        }

                                        if (pin == null)
                                        {
                                            AccessRestriction ar = null;
                                            try
                                            {
                                                ar = arList.Find(arParam => arParam.Attributes[Properties.Resources.STR_XML_PIN_MODIFY] == nameAdd);
                                            }
                                            catch
                                            {
                                                ar = null;
                                            }
                                            if (ar != null)
                                            {
                                                CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_PIN_MODIFY, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_PIN_MODIFY, addErrorMsg);
                                            }
                                        }
                                    }
                                }
                                // If the pins could not be added, they are failed.
                                else
                                {
                                    // AddPin threw or returned nothing, so every retried name
                                    // fails. addErrorMsg stays empty if the exception was not a
                                    // GaiaException.
                                    foreach (string nameAdd in retryNames)
                                    {
                                        AccessRestriction ar = null;
                                        try
                                        {
                                            ar = arList.Find(arParam => arParam.Attributes[Properties.Resources.STR_XML_PIN_MODIFY] == nameAdd);
                                        }
                                        catch
                                        {
                                            ar = null;
                                        }
                                        if (ar != null)
                                        {
                                            CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_PIN_MODIFY, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_PIN_MODIFY, addErrorMsg);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The single disconnect for every path that connected, apart from the settings
                    // failure, which disconnects and returns early.
                    GetPrinter().Disconnect();
                    return;
                }
            }
            // If something wrong or does not support setting PIN from printer, all the things failed to set.
            foreach (AccessRestriction ar in arList)
            {
                CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_PIN_MODIFY, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_PIN_MODIFY, errorMsg);
            }
        }

        /// <summary>
        /// This method creates a PinManager.
        /// </summary>
        /// <param name="prn">the devcie who will be managed by this mangaer</param>
        public PinManager(TargetPrinter prn) : base(prn)
        {
            // A null printer leaves the field as the base constructor set it.
            if (null != prn)
            {
                printer = prn;
            }
        }
    }
}
