/*
 * Manages application access restrictions on a printer: it reads the per-application limit, the
 * attribute schema and the current list of restrictions, and it applies batches of deletions,
 * additions and modifications. Each read method caches its result in an inherited field
 * (upperLimit, registrations or realRestrictions) and asks the printer through PrinterEx only
 * while that cache is empty. Each batch method connects once and calls GetAclRestriction(false) on
 * that open connection to get the attribute registrations. It then sends its changes, writes a
 * succeeded or failed result into each entry's attribute map through CreateResult, and
 * disconnects. Entries are matched to printer objects by name, and names the printer reports as
 * reserved are saved with attributes instead of being created or deleted.
 */
using System;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;
using Ralmevex.Valronia.Biz.AccessControl.Properties;
using Attribute = Ralmevex.Valronia.Biz.Common.Printer.Attribute;

namespace Ralmevex.Valronia.Biz.AccessControl
{
    /// <summary>
    /// Restriction manager for the application category. Every entry it builds carries the
    /// application category and the printer-side name under the ID key. Each batch method first
    /// checks APPLICATION_ACCESSCTRL_LIMIT_BIT through IsJaVersionbitEnable and returns without
    /// writing any result when the bit is off or the list is empty.
    /// </summary>
    public class CapmApplicationManager : RestrictionManager
    {
        /// <summary>
        /// 应用访问限制的版本位
        /// </summary>
        private const int APPLICATION_ACCESSCTRL_LIMIT_BIT = 13;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="prn">打印机</param>
        public CapmApplicationManager(TargetPrinter prn) : base(prn) 
        {
            // The base constructor also receives prn. The field is assigned here only when the
            // printer is non-null, so a null printer leaves the field as the base constructor left
            // it.
            if (prn != null)
            { 
                printer = prn;
            }
        }
        
       /// <summary>
       /// 获取应用的限制数目
       /// </summary>
       /// <returns>应用限制数目</returns>
       /// <exception cref="GaiaException">所有方法将错误转换为GaiaException发送给调用者</exception>
        public override int GetUpperLimit()
        {
            // Zero marks the limit as not yet read. A nonzero value is cached for the life of this
            // manager, while a printer that really reports zero is asked again on every call.
            if (upperLimit == 0)
            {
                // Connect reports failure as a message string rather than an exception, and an
                // empty string means the connection is open. Every method in this class branches
                // on that string in the same way.
                string connectErr = printer.Connect();

                if (connectErr == String.Empty)
                {
                    try
                    {
                        // The limit is read from the printer object that PrinterFactory looks up
                        // by PrinterID, not from printer.GetPrinter() as the other methods use.
                        upperLimit = PrinterEx.GetCapmApplicationMaxCount(PrinterFactory.GetInstance().GetComponent().GetPrinter(printer.PrinterID));
                    }
                    catch (Exception ex)
                    {
                        // The connection is closed before the exception leaves, so a failed query
                        // does not leave it open. The success path disconnects after the try block
                        // instead.
                        printer.Disconnect();
                        //GaiaException 直接抛出
                        if (ex is GaiaException)
                        {
                            // A bare throw keeps the original GaiaException and its stack trace.
                            // Any other exception type raised by the query is replaced by a
                            // generic AccessControl error, so callers that catch GaiaException
                            // also see those failures.
                            throw;
                        }
                        //其他异常转换为GaiaException发送给调用者
                        throw new GaiaException("AccessControl GetUpperLimit Failed",
                                                    GaiaError.AccessControl, GaiaLevel.Error);
                        
                    }
                    // Disconnect runs only after the limit has been stored in the cache field.
                    printer.Disconnect();
                }
                else
                {
                    // The text Connect returned becomes the exception message, and no Disconnect
                    // is called on this path.
                    throw new GaiaException(connectErr);
                }
            }

            // Returns the cached value. This is also the path on every later call once a nonzero
            // limit is stored.
            return upperLimit;
        }

        

        /// <summary>
        /// 获取数据库会社限制的限制类型和值
        /// </summary>
        /// <param name="bConnect">打印机是否连接</param>
        /// <returns>验证属性列表</returns>
        /// <exception cref="GaiaException">所有方法将错误转换为GaiaException发送给调用者</exception>
        public override List<AclRegistration> GetAclRestriction(bool bConnect)
        {
            // An empty registrations list means the schema is not loaded yet. The stored copy in
            // the database, keyed by PrinterID, is tried first, and the printer is asked only when
            // no stored copy exists.
            if (registrations.Count == 0)
            {
                // The key is PrinterID formatted with the invariant culture, so the same printer
                // maps to the same database record whatever the current culture is. SetXmlData
                // below writes under the same key, which is what lets a later call or a new
                // manager take the database branch and skip the printer.
                XmlElement xmlData = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERSETTING,
                                                printer.PrinterID.ToString(CultureInfo.InvariantCulture),
                                                Resources.STR_XML_APPLICATIONATTRIBUTE, null,null);
                // A null element means nothing has been stored for this printer yet, so the schema
                // has to be fetched from the printer.
                if (xmlData == null)
                {
                    string connectErr = string.Empty;
                    // bConnect is false when the caller already holds an open connection.
                    // DeleteList, AddList and ModifyList all pass false after their own Connect,
                    // so in that case this method neither opens nor closes the connection.
                    // connectErr then stays empty and the query runs on the caller's connection.
                    if (bConnect)
                    {
                        connectErr = printer.Connect();
                    }
                  
                    // With bConnect false this test always passes, because connectErr keeps its
                    // empty initial value.
                    if (connectErr == String.Empty)
                    {
                        try
                        {
                            // Each printer attribute becomes one registration that holds its name,
                            // its allowed values and its current value. A null list adds nothing
                            // and stores nothing, so the method returns an empty list and the next
                            // call asks the printer again.
                            List<Attribute> attrs = PrinterEx.GetAllCapmApplicationPossibleValues(printer.GetPrinter());
                            if (attrs != null)
                            {
                                foreach (Attribute attr in attrs)
                                {
                                    AclRegistration reg = new AclRegistration();
                                    reg.SetName(attr.Name);
                                    reg.SetPossibleValues(attr.PossibleValues);
                                    reg.SetValue(attr.Value);

                                    registrations.Add(reg);
                                }

                                // The new registrations are serialized under an element named by
                                // STR_XML_APPLICATIONATTRIBUTE and saved to the database. The
                                // XmlDocument serves only to create that element and is not kept.
                                XmlDocument doc = new XmlDocument();
                                xmlData = doc.CreateElement(Resources.STR_XML_APPLICATIONATTRIBUTE);
                                XmlUtility.GetInstance().ConvertAclRegistrationToAclAttributeXml(registrations, xmlData, doc);
                                DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERSETTING,
                                                printer.PrinterID.ToString(CultureInfo.InvariantCulture),
                                                Resources.STR_XML_APPLICATIONATTRIBUTE, xmlData);
                            }

                        }
                        catch (Exception ex)
                        {
                            // The disconnect mirrors the connect: only a connection this call
                            // opened is closed, and a caller-owned connection is left for the
                            // caller to close.
                            if (bConnect)
                            {
                                printer.Disconnect();
                            }
                            //GaiaException 直接抛出
                            if (ex is GaiaException)
                            {
                                throw;
                            }
                            //其他异常转换为GaiaException发送给调用者
                            throw new GaiaException("AccessControl GetAclRestriction Failed",
                                                        GaiaError.AccessControl, GaiaLevel.Error);

                        }
                        // Same rule on the success path: the connection is closed only when this
                        // call opened it.
                        if (bConnect)
                        {
                            printer.Disconnect();
                        }
                    }
                    else
                    {
                        // Unlike GetUpperLimit, a connect failure here is reported with a fixed
                        // resource message rather than the text Connect returned.
                        throw new GaiaException(Resources.STR_XML_JA_CONNECTERR);
                    }
                }
                else
                {
                    // Stored XML is converted straight into the registrations list without
                    // contacting the printer, so a database copy takes priority over the printer's
                    // current attribute values.
                    XmlUtility.GetInstance().ConvertAclAttributeXmlToAclRegistration(xmlData, registrations);
                }
                
            }
            // The returned list is the cached field itself, not a copy.
            return registrations;
        }


        /// <summary>
        /// 获取数据
        /// </summary>
        /// <returns>打印机的应用限制数据</returns>
        /// <exception cref="GaiaException">所有方法将错误转换为GaiaException发送给调用者</exception>
        public override List<AccessRestriction> AcquireList()
        {
            // An empty realRestrictions list means the list is not loaded yet. A printer with no
            // applications, or whose applications all have null attribute lists, is therefore
            // asked again on every call.
            if (realRestrictions.Count == 0)
            {
                string connectErr = printer.Connect();
                if (connectErr == String.Empty)
                {
                    try
                    {
                        // A null result from the printer adds nothing, and the method returns the
                        // still-empty list.
                        List<CapmApplication> cas = PrinterEx.GetCapmApplication(printer.GetPrinter());
                        if (cas != null)
                        {
                            foreach (CapmApplication ca in cas)
                            {
                                // An application whose attribute list is null is skipped and
                                // produces no entry.
                                List<Attribute> attrs = ca.GetAllAttributes();
                                if (attrs != null)
                                {
                                    AccessRestriction ar = new AccessRestriction(printer);
                                    // Each entry starts with the category key and the application
                                    // name under the ID key, followed by one key per printer
                                    // attribute holding that attribute's value.
                                    ar.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_APPLICATION);
                                    ar.Attributes.Add(Resources.STR_XML_ID, ca.GetName());
                                    foreach (Attribute attr in attrs)
                                    {
                                        ar.Attributes.Add(attr.Name, attr.Value);
                                    }
                                    realRestrictions.Add(ar);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        printer.Disconnect();
                        // Clearing the list on failure keeps a partly built list out of the cache.
                        // A non-empty list would make later calls skip the printer.
                        realRestrictions.Clear();
                        //GaiaException 直接抛出
                        if (ex is GaiaException)
                        {
                            throw;
                        }
                        //其他异常转换为GaiaException发送给调用者
                        throw new GaiaException(String.Empty, GaiaError.AccessControl, GaiaLevel.Error);
                    }
                    // The connection is closed only after all entries have been built, so the
                    // whole list comes from one connection.
                    printer.Disconnect();
                }
                else
                {
                    throw new GaiaException(Resources.STR_XML_JA_CONNECTERR);
                }
            }
            // Returns the cached field itself; later calls return the same list without asking the
            // printer.
            return realRestrictions;
        }
        
        /// <summary>
        /// 打印机删除数据
        /// </summary>
        /// <param name="arList">限制列表</param>
        /// <exception cref="GaiaException">所有方法将错误转换为GaiaException发送给调用者</exception>
        public override void DeleteList(List<AccessRestriction> arList)
        {
            //参数检查
            if (!printer.IsJaVersionbitEnable(APPLICATION_ACCESSCTRL_LIMIT_BIT)
                || arList.Count == 0)
            {
                // This early return writes no result into any entry. arList must be non-null,
                // because its Count is read in the guard.
                return;
            }

            string err = String.Empty;
            // The deletion runs in two phases on one connection. Ordinary names are deleted with
            // DeleteCapmApplication, and reserved names are saved back with attribute values
            // instead. A failed connect skips both phases, and the loop at the end then marks
            // every entry failed with the connect message.
            err = GetPrinter().Connect();
            if (err == String.Empty)
            {
                bool deleteResult = true;
                // Only entries that carry the delete name key and are not reserved for their
                // category are queued here. The category key is read for every entry that has the
                // name key, so such entries must carry it.
                List<string> deletingNames = new List<string>();
                foreach (AccessRestriction ar in arList)
                {
                    if (ar.Attributes.ContainsKey(Resources.STR_XML_NAME_DELETE)
                        && !printer.IsReservedRestriction(ar.Attributes[Resources.STR_XML_CATEGORY], ar.Attributes[Resources.STR_XML_NAME_DELETE]))
                    {
                        deletingNames.Add(ar.Attributes[Resources.STR_XML_NAME_DELETE]);
                    }
                }
                if (deletingNames.Count > 0)
                {
                    // DeleteCapmApplication returns null when every name was deleted and returns
                    // name/message pairs when some names were not. The three branches below handle
                    // a clean result, an exception that fails the whole batch, and a partial list
                    // that is checked against the printer.
                    List<KeyValuePair<string, string>> errorNameValue = null;
                    try
                    {
                        errorNameValue = PrinterEx.DeleteCapmApplication(printer.GetPrinter(), deletingNames);
                    }
                    catch (Exception ex)
                    {
                        deleteResult = false;
                        if (ex is GaiaException)
                        {
                            // Only a GaiaException contributes a message. Any other exception
                            // still marks the batch failed but leaves err empty, so the failed
                            // results carry an empty message.
                            err = ((GaiaException)ex).GetErrorMsg();
                        }
                    }
                    // The first phase is skipped entirely when no ordinary names were queued, and
                    // the reserved phase below still runs.
                    if (deleteResult && errorNameValue == null)
                    {
                        // For example, with entries A, B and a reserved C, deletingNames holds A
                        // and B. A and B are marked succeeded here, and C is left for the reserved
                        // phase below.
                        foreach (AccessRestriction ar in arList)
                        {
                            string nameDeleteTmp = null;
                            try
                            {
                                nameDeleteTmp = deletingNames.Find(nameParam => (ar.Attributes.ContainsKey(Resources.STR_XML_NAME_DELETE)
                                                            && ar.Attributes[Resources.STR_XML_NAME_DELETE] == nameParam));
                            }
                            catch
                            {
                                // An entry that lacks the name key is treated as unmatched
                                // and gets no result.
                                nameDeleteTmp = null;
                            }
                            if (nameDeleteTmp != null)
                            {
                                CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_SUCCEEDED, Resources.STR_XML_EXCEPTION_NAME_DELETE, err);
                            }
                        }
                    }
                    else if (!deleteResult)
                    {
                        foreach (AccessRestriction ar in arList)
                        {
                            string nameDeleteTmp = null;
                            try
                            {
                                nameDeleteTmp = deletingNames.Find(nameParam => (ar.Attributes.ContainsKey(Resources.STR_XML_NAME_DELETE)
                                                            && ar.Attributes[Resources.STR_XML_NAME_DELETE] == nameParam));
                            }
                            catch
                            {
                                nameDeleteTmp = null;
                            }
                            if (nameDeleteTmp != null)
                            {
                                CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_DELETE, err);
                            }
                        }
                    }
                    else
                    {
                        // err1 holds only the message of the recheck query below and is passed to
                        // every result written in this branch.
                        string err1 = String.Empty;
                        List<string> nameLeft = new List<string>();
                        foreach (string name in deletingNames)
                        {
                            // The flag is cleared only if the lookup throws. While it stays set,
                            // the name is queued in nameLeft, and its outcome is decided by
                            // reading the printer again rather than by the reported pair.
                            bool errorNameValueTmp = true;
                            try
                            {
                                errorNameValue.Find(rParam => rParam.Key == name);
                            }
                            catch
                            {
                                errorNameValueTmp = false;
                            }
                            AccessRestriction ar = null;
                            try
                            {
                                // This lookup reads the delete key of each entry it visits. If
                                // that read throws for an entry before the match, the catch leaves
                                // ar null and the name receives no result.
                                ar = arList.Find(arParam => (arParam.Attributes[Resources.STR_XML_NAME_DELETE]) == name);
                            }
                            catch
                            {
                                ar = null;
                            }
                            if (ar != null)
                            {
                                if (!errorNameValueTmp)
                                {
                                    CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_SUCCEEDED, Resources.STR_XML_EXCEPTION_NAME_DELETE, err1);
                                }
                                else
                                {
                                    // The name is read back from the matched entry, which has the
                                    // same value as name.
                                    nameLeft.Add(ar.Attributes[Resources.STR_XML_NAME_DELETE]);
                                }
                            }
                        }
                        // Reading back the names still in question decides their outcome: a name
                        // the printer still returns was not deleted.
                        if (nameLeft.Count > 0)
                        {
                            // The result loops below walk all of deletingNames rather than only
                            // nameLeft, so names already marked succeeded above are written again
                            // with the outcome found here.
                            List<CapmApplication> capmApplications = null;
                            try
                            {
                                capmApplications = PrinterEx.GetCapmApplication(printer.GetPrinter(), nameLeft);
                            }
                            catch (Exception ex)
                            {
                                if (ex is GaiaException)
                                {
                                    err1 = ((GaiaException)ex).GetErrorMsg();
                                }
                            }
                            // Example: deletingNames holds A and B and the printer returns only B.
                            // A is marked succeeded and B failed, both with err1.
                            if (capmApplications != null && capmApplications.Count > 0)
                            {
                                foreach (string name in deletingNames)
                                {
                                    CapmApplication cla = null;
                                    try
                                    {
                                        cla = capmApplications.Find(clnParam => (clnParam.GetName()) == name);
                                    }
                                    catch
                                    {
                                        cla = null;
                                    }
                                    AccessRestriction ar = null;
                                    try
                                    {
                                        ar = arList.Find(arParam => (arParam.Attributes[Resources.STR_XML_NAME_DELETE]) == name);
                                    }
                                    catch
                                    {
                                        ar = null;
                                    }
                                    if (ar != null)
                                    {
                                        if (cla == null)
                                        {
                                            CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_SUCCEEDED, Resources.STR_XML_EXCEPTION_NAME_DELETE, err1);
                                        }
                                        else
                                        {
                                            CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_DELETE, err1);
                                        }
                                    }
                                }
                            }
                            else if (err1 == String.Empty)
                            {
                                foreach (string name in deletingNames)
                                {
                                    AccessRestriction ar = null;
                                    try
                                    {
                                        ar = arList.Find(arParam => (arParam.Attributes[Resources.STR_XML_NAME_DELETE]) == name);
                                    }
                                    catch
                                    {
                                        ar = null;
                                    }
                                    if (ar != null)
                                    {
                                        CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_SUCCEEDED, Resources.STR_XML_EXCEPTION_NAME_DELETE, err1);
                                    }
                                }
                            }
                            else
                            {
                                // A GaiaException from the read marks every deleting name failed
                                // with that exception's message.
                                foreach (string name in deletingNames)
                                {
                                    AccessRestriction ar = null;
                                    try
                                    {
                                        ar = arList.Find(arParam => (arParam.Attributes[Resources.STR_XML_NAME_DELETE]) == name);
                                    }
                                    catch
                                    {
                                        ar = null;
                                    }
                                    if (ar != null)
                                    {
                                        CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_DELETE, err1);
                                    }
                                }
                            }
                        }
                    }
                }

                // The reserved phase runs whether or not the first phase did anything.
                // Registrations come from GetAclRestriction without reconnecting. A failure leaves
                // aclRegs null, and every reserved entry is then marked failed with err2.
                string err2 = String.Empty;
                List<AclRegistration> aclRegs = null;
                try
                {
                    aclRegs = GetAclRestriction(false);
                }
                catch (Exception ex)
                {
                    aclRegs = null;
                    if (ex is GaiaException)
                    {
                        err2 = ((GaiaException)ex).GetErrorMsg();
                    }
                }
                List<CapmApplication> addingNames = new List<CapmApplication>();
                foreach (AccessRestriction ar in arList)
                {
                    if (ar.Attributes.ContainsKey(Resources.STR_XML_NAME_DELETE)
                        && printer.IsReservedRestriction(ar.Attributes[Resources.STR_XML_CATEGORY], ar.Attributes[Resources.STR_XML_NAME_DELETE]))
                    {
                        CapmApplication cla;
                        // A reserved name is not deleted. Instead an application object with that
                        // name and the printer's IP property is built and saved with attribute
                        // values taken from the registrations.
                        cla = new CapmApplication(ar.Attributes[Resources.STR_XML_NAME_DELETE],
                                                    printer.GetPrinter().GetBasicProperty(Resources.STR_XML_IP));
                        // The failure branch is reached only when aclRegs is null, because the
                        // object was created just above.
                        if (cla != null && aclRegs != null)
                        {
                            // Null is passed instead of the entry's attribute map, so the values
                            // depend only on the registrations and not on the entry. AddList and
                            // ModifyList pass the entry's own map here.
                            List<AclRegistration> aclRegList = XmlUtility.GetInstance().ConvertDictionaryToAclRegistration(null, aclRegs);
                            foreach (AclRegistration reg in aclRegList)
                            {
                                cla.SetAttribute(reg.GetName(), reg.GetValue());
                            }
                            addingNames.Add(cla);
                        }
                        else
                        {
                            CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_DELETE, err2);
                        }
                    }
                }
                // Nothing is saved when the list has no reserved entries, or when every reserved
                // entry already failed for lack of registrations.
                if (addingNames.Count > 0)
                {
                    bool setAclResult = true;
                    string err3 = String.Empty;
                    List<KeyValuePair<string, string>> errNameValue = null;
                    try
                    {
                        // SaveCapmApplication follows the same pattern as the delete call: null on
                        // full success, name/message pairs on partial failure, and an exception
                        // when the whole save fails.
                        errNameValue = PrinterEx.SaveCapmApplication(printer.GetPrinter(), addingNames);
                    }
                    catch (Exception ex)
                    {
                        setAclResult = false;
                        if (ex is GaiaException)
                        {
                            err3 = ((GaiaException)ex).GetErrorMsg();
                        }
                    }
                    // On full success, every entry whose delete name matches a saved object is
                    // marked succeeded. Ordinary entries were already answered in the first phase
                    // and do not match here.
                    if (setAclResult && errNameValue == null)
                    {
                        foreach (AccessRestriction ar in arList)
                        {
                            CapmApplication cla = null;
                            try
                            {
                                cla = addingNames.Find(clsParam => (ar.Attributes[Resources.STR_XML_NAME_DELETE]) == clsParam.GetName());
                            }
                            catch
                            {
                                cla = null;
                            }
                            if (cla != null)
                            {
                                CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_SUCCEEDED, Resources.STR_XML_EXCEPTION_NAME_DELETE, err3);
                            }
                        }
                    }
                    else if (!setAclResult)
                    {
                        // The whole save failed, so every reserved entry that was sent is marked
                        // failed with err3. err3 is empty unless the exception was a
                        // GaiaException.
                        foreach (AccessRestriction ar in arList)
                        {
                            CapmApplication cla = null;
                            try
                            {
                                cla = addingNames.Find(clsParam => (ar.Attributes[Resources.STR_XML_NAME_DELETE]) == clsParam.GetName());
                            }
                            catch
                            {
                                cla = null;
                            }
                            if (cla != null)
                            {
                                CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_DELETE, err3);
                            }
                        }
                    }
                    else
                    {
                        foreach (CapmApplication cla in addingNames)
                        {
                            bool item = false;
                            string err4 = String.Empty;
                            // Only the first pair whose key equals the object's name counts, and
                            // its message becomes the failure text. For example, pairs [(C, msg)]
                            // for saved objects C and D give C failed with msg and D succeeded
                            // with an empty message.
                            foreach (KeyValuePair<string, string> kv in errNameValue)
                            {
                                if (kv.Key == cla.GetName())
                                {
                                    item = true;
                                    err4 = kv.Value;
                                    break;
                                }
                            }
                            AccessRestriction ar = null;
                            try
                            {
                                // An entry without the delete key can make this lookup throw; the
                                // catch then leaves ar null and no result is written for that
                                // object.
                                ar = arList.Find(arParam => (arParam.Attributes[Resources.STR_XML_NAME_DELETE]) == cla.GetName());
                            }
                            catch
                            {
                                ar = null;
                            }
                            if (ar != null)
                            {
                                if (!item)
                                {
                                    CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_SUCCEEDED, Resources.STR_XML_EXCEPTION_NAME_DELETE, err4);
                                }
                                else
                                {
                                    CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_DELETE, err4);
                                }
                            }
                        }
                    }
                }
                // Closes the connection used by both phases. The return keeps the connect-failure
                // loop below from also running.
                GetPrinter().Disconnect();
                return;
            }
            // Reached only when Connect failed: every entry, including entries without the delete
            // key, gets a failed result carrying the connect message.
            foreach (AccessRestriction ar in arList)
            {
                CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_DELETE, err);
            }
        }

        /// <summary>
        /// 打印机添加数据
        /// </summary>
        /// <param name="arList">限制列表</param>
        /// <exception cref="GaiaException">所有方法将错误转换为GaiaException发送给调用者</exception>
        public override void AddList(List<AccessRestriction> arList)
        {
            //参数检查
            if (!printer.IsJaVersionbitEnable(APPLICATION_ACCESSCTRL_LIMIT_BIT)
                || arList.Count == 0)
            {
                // Same guard as DeleteList: nothing is written to the entries when the application
                // bit is off or the list is empty.
                return;
            }

            string err = String.Empty;
            err = GetPrinter().Connect();
            if (err == String.Empty)
            {
                // Non-reserved names that carry the add key are created on the printer first.
                // Reserved names are not created; they are only saved with attributes in a later
                // step.
                List<string> addingNames = new List<string>();
                foreach (AccessRestriction ar in arList)
                {
                    if (ar.Attributes.ContainsKey(Resources.STR_XML_NAME_ADD)
                        && !printer.IsReservedRestriction(ar.Attributes[Resources.STR_XML_CATEGORY], ar.Attributes[Resources.STR_XML_NAME_ADD]))
                    {
                        addingNames.Add(ar.Attributes[Resources.STR_XML_NAME_ADD]);
                    }
                }
                List<CapmApplication> problemNames = null;
                List<AclRegistration> aclRegs;
                try
                {
                    // Registrations are loaded before anything is sent, so a schema failure aborts
                    // the whole batch. Every entry, with or without the add key, is then marked
                    // failed and the connection is closed.
                    aclRegs = GetAclRestriction(false);
                }
                catch (Exception ex)
                {
                    if (ex is GaiaException)
                    {
                        err = ((GaiaException)ex).GetErrorMsg();
                    }
                    foreach (AccessRestriction ar in arList)
                    {
                        CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_ADD, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_ADD, err);
                    }
                    GetPrinter().Disconnect();
                    return;
                }
                // With no ordinary names, the add call is skipped and only reserved entries can
                // reach the save below.
                if (addingNames.Count > 0)
                {
                    try
                    {
                        // The returned list is used as the set of objects to save. Attributes are
                        // filled in for each name it contains, and a new object is created locally
                        // for any name it lacks.
                        problemNames = PrinterEx.AddCapmApplication(printer.GetPrinter(), addingNames);
                    }
                    catch (Exception ex)
                    {
                        // A non-GaiaException leaves err empty and problemNames null, so the
                        // branch below then builds every object locally, as if the call had
                        // returned nothing.
                        if (ex is GaiaException)
                        {
                            err = ((GaiaException)ex).GetErrorMsg();
                        }
                    }

                    // Example: names A and B, and the call returns an object for B only. B gets
                    // its entry's attributes applied, and a new object for A is appended, so
                    // problemNames ends up holding both.
                    if (problemNames != null && problemNames.Count > 0)
                    {
                        foreach (string nameAdd in addingNames)
                        {
                            AccessRestriction ar = null;
                            try
                            {
                                ar = arList.Find(arParam => (arParam.Attributes.ContainsKey(Resources.STR_XML_NAME_ADD)
                                                            && nameAdd == arParam.Attributes[Resources.STR_XML_NAME_ADD]));
                            }
                            catch 
                            {
                                ar = null;
                            }
                            if (ar != null)
                            {
                                CapmApplication cla = null;
                                try
                                {
                                    // Matching is by exact name between the requested string and
                                    // the returned object's name.
                                    cla = problemNames.Find(clnParam => (nameAdd == clnParam.GetName()));
                                }
                                catch
                                {
                                    cla = null;
                                }
                                if (cla == null)
                                {
                                    cla = new CapmApplication(nameAdd,
                                                              printer.GetPrinter().GetBasicProperty(Resources.STR_XML_IP));
                                    if (cla != null)
                                    {
                                        // Attribute values are built from this entry's own map
                                        // together with the registrations, so each entry's
                                        // requested values reach the object.
                                        List<AclRegistration> aclRegList = XmlUtility.GetInstance().ConvertDictionaryToAclRegistration(ar.Attributes, aclRegs);
                                        foreach (AclRegistration reg in aclRegList)
                                        {
                                            cla.SetAttribute(reg.GetName(), reg.GetValue());
                                        }
                                        problemNames.Add(cla);
                                    }
                                    else
                                    {
                                        CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_ADD, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_ADD, err);
                                    }
                                }
                                else
                                {
                                    List<AclRegistration> aclRegList = XmlUtility.GetInstance().ConvertDictionaryToAclRegistration(ar.Attributes, aclRegs);
                                    foreach (AclRegistration reg in aclRegList)
                                    {
                                        cla.SetAttribute(reg.GetName(), reg.GetValue());
                                    }
                                }
                            }
                        }
                    }
                    else if(err == String.Empty)
                    {
                        if (problemNames == null)
                        {
                            problemNames = new List<CapmApplication>();
                        }
                        // Each object is built from its entry's map and the registrations, the
                        // same way as the fill-in step above.
                        foreach (string nameAdd in addingNames)
                        {
                            AccessRestriction ar = null;
                            try
                            {
                                ar = arList.Find(arParam => (arParam.Attributes.ContainsKey(Resources.STR_XML_NAME_ADD)
                                                            && nameAdd == arParam.Attributes[Resources.STR_XML_NAME_ADD]));
                            }
                            catch
                            {
                                ar = null;
                            }
                            if (ar != null)
                            {
                                CapmApplication cla = new CapmApplication(nameAdd,
                                                           printer.GetPrinter().GetBasicProperty(Resources.STR_XML_IP));
                                if (cla != null)
                                {
                                    List<AclRegistration> aclRegList = XmlUtility.GetInstance().ConvertDictionaryToAclRegistration(ar.Attributes, aclRegs);
                                    foreach (AclRegistration reg in aclRegList)
                                    {
                                        cla.SetAttribute(reg.GetName(), reg.GetValue());
                                    }
                                    problemNames.Add(cla);
                                }
                                else
                                {
                                    CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_ADD, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_ADD, err);
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (string nameAdd in addingNames)
                        {
                            AccessRestriction ar = null;
                            try
                            {
                                ar = arList.Find(arParam => (arParam.Attributes.ContainsKey(Resources.STR_XML_NAME_ADD)
                                                            && nameAdd == arParam.Attributes[Resources.STR_XML_NAME_ADD]));
                            }
                            catch
                            {
                                ar = null;
                            }
                            if (ar != null)
                            {
                                CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_ADD, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_ADD, err);
                            }
                        }
                    }
                }

                // Reserved entries join the same save list. They are created locally from their
                // entry attributes and are processed even when the add step failed.
                foreach (AccessRestriction ar in arList)
                {
                    if (ar.Attributes.ContainsKey(Resources.STR_XML_NAME_ADD)
                        && printer.IsReservedRestriction(ar.Attributes[Resources.STR_XML_CATEGORY], ar.Attributes[Resources.STR_XML_NAME_ADD]))
                    {
                        CapmApplication cla;
                        cla = new CapmApplication(ar.Attributes[Resources.STR_XML_NAME_ADD],
                                                    printer.GetPrinter().GetBasicProperty(Resources.STR_XML_IP));
                        if (cla != null)
                        {

                            if (problemNames == null)
                            {
                                problemNames = new List<CapmApplication>();
                            }
                            List<AclRegistration> aclRegList = XmlUtility.GetInstance().ConvertDictionaryToAclRegistration(ar.Attributes, aclRegs);
                            foreach (AclRegistration reg in aclRegList)
                            {
                                cla.SetAttribute(reg.GetName(), reg.GetValue());
                            }
                            problemNames.Add(cla);
                        }
                        else
                        {
                            CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_ADD, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_ADD, String.Empty);
                        }
                    }
                }
                // One save covers both the added objects and the reserved ones, and its results
                // follow the same three-way pattern as in DeleteList.
                if (problemNames != null && problemNames.Count > 0)
                {
                    bool setAclResult = true;
                    string err1 = String.Empty;
                    List<KeyValuePair<string, string>> errNameValue = null;
                    try
                    {
                        errNameValue = PrinterEx.SaveCapmApplication(printer.GetPrinter(), problemNames);
                    }
                    catch (Exception ex)
                    {
                        setAclResult = false;
                        if (ex is GaiaException)
                        {
                            err1 = ((GaiaException)ex).GetErrorMsg();
                        }
                    }
                    if (setAclResult && errNameValue == null)
                    {
                        foreach (AccessRestriction ar in arList)
                        {
                            CapmApplication cla = null;
                            try
                            {
                                // The lookup reads the add key of each entry. If that read throws
                                // for an entry without the key, the catch skips the entry and it
                                // gets no result here.
                                cla = problemNames.Find(clsParam => (ar.Attributes[Resources.STR_XML_NAME_ADD]) == clsParam.GetName());
                            }
                            catch
                            {
                                cla = null;
                            }
                            if (cla != null)
                            {
                                CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_ADD, Resources.STR_XML_SUCCEEDED, Resources.STR_XML_EXCEPTION_NAME_ADD, err1);
                            }
                        }
                    }
                    else if (!setAclResult)
                    {
                        // The whole save failed: every entry that matches an object in the save
                        // list is marked failed with err1.
                        foreach (AccessRestriction ar in arList)
                        {
                            CapmApplication cla = null;
                            try
                            {
                                cla = problemNames.Find(clsParam => (ar.Attributes[Resources.STR_XML_NAME_ADD]) == clsParam.GetName());
                            }
                            catch
                            {
                                cla = null;
                            }
                            if (cla != null)
                            {
                                CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_ADD, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_ADD, err1);
                            }
                        }
                    }
                    else
                    {
                        foreach (CapmApplication cla in problemNames)
                        {
                            bool item = false;
                            string err2 = String.Empty;
                            // The first pair whose key equals the object's name marks that object
                            // failed with the pair's message; an object with no pair is marked
                            // succeeded.
                            foreach (KeyValuePair<string, string> kv in errNameValue)
                            {
                                if (kv.Key == cla.GetName())
                                {
                                    item = true;
                                    err2 = kv.Value;
                                    break;
                                }
                            }
                            AccessRestriction ar = null;
                            try
                            {
                                ar = arList.Find(arParam => (arParam.Attributes[Resources.STR_XML_NAME_ADD]) == cla.GetName());
                            }
                            catch
                            {
                                ar = null;
                            }
                            if (ar != null)
                            {
                                if (!item)
                                {
                                    CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_ADD, Resources.STR_XML_SUCCEEDED, Resources.STR_XML_EXCEPTION_NAME_ADD, err2);
                                }
                                else
                                {
                                    CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_ADD, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_ADD, err2);
                                }
                            }
                        }
                    }
                }
                GetPrinter().Disconnect();
                return;
            }
            // Connect failed: every entry gets a failed add result carrying the connect message.
            foreach (AccessRestriction ar in arList)
            {
                CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_ADD, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_ADD, err);
            }


        }

        /// <summary>
        /// 修改数据，同时会同时修改已经存在和不存在的借用程序数据
        /// </summary>
        /// <param name="arList">限制列表</param>
        /// <exception cref="GaiaException">所有方法将错误转换为GaiaException发送给调用者</exception>
        public override void ModifyList(List<AccessRestriction> arList)
        {
            //参数检查
            if (!printer.IsJaVersionbitEnable(APPLICATION_ACCESSCTRL_LIMIT_BIT)
                || arList.Count == 0)
            {
                // Same guard as the other batch methods: no results are written when the bit is
                // off or the list is empty.
                return;
            }

            string err = String.Empty;
            err = GetPrinter().Connect();
            if (err == String.Empty)
            {
                List<CapmApplication> modifyingCLAs = new List<CapmApplication>();
                List<AclRegistration> aclRegs = null;
                try
                {
                    // As in AddList, a registration failure marks every entry failed with the
                    // error message and ends the call after disconnecting.
                    aclRegs = GetAclRestriction(false);
                }
                catch (Exception ex)
                {
                    if (ex is GaiaException)
                    {
                        err = ((GaiaException)ex).GetErrorMsg();
                    }
                    foreach (AccessRestriction ar in arList)
                    {
                        CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, err);
                    }
                    GetPrinter().Disconnect();
                    return;
                }
                // Every entry with the modify key is included, whether reserved or not. An object
                // is built for its name and filled from the entry's map and the registrations.
                foreach (AccessRestriction ar in arList)
                {
                    if (ar.Attributes.ContainsKey(Resources.STR_XML_NAME_MODIFY))
                    {
                        CapmApplication cla = null;
                        try
                        {
                            // If building the object throws, only that entry is marked failed with
                            // an empty message and the rest of the batch continues.
                            cla = new CapmApplication(ar.Attributes[Resources.STR_XML_NAME_MODIFY],
                                                       printer.GetPrinter().GetBasicProperty(Resources.STR_XML_IP));
                        }
                        catch
                        {
                            CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, String.Empty);
                            continue;
                        }
                        List<AclRegistration> aclRegList = XmlUtility.GetInstance().ConvertDictionaryToAclRegistration(ar.Attributes, aclRegs);
                        foreach (AclRegistration reg in aclRegList)
                        {
                            cla.SetAttribute(reg.GetName(), reg.GetValue());
                        }
                        modifyingCLAs.Add(cla);

                    }
                }
                // When no entry carries the modify key, nothing is sent and no result is written
                // before disconnecting.
                if (modifyingCLAs.Count > 0)
                {
                    bool setResult = true;
                    string err1 = String.Empty;
                    List<KeyValuePair<string, string>> errNameValue = null;
                    try
                    {
                        // All objects are saved in one call. A name the save rejects is retried by
                        // adding it and saving again, unless it is reserved.
                        errNameValue = PrinterEx.SaveCapmApplication(printer.GetPrinter(), modifyingCLAs);
                    }
                    catch (Exception ex)
                    {
                        setResult = false;
                        if (ex is GaiaException)
                        {
                            err1 = ((GaiaException)ex).GetErrorMsg();
                        }
                    }
                    if (setResult && errNameValue == null)
                    {
                        foreach (AccessRestriction ar in arList)
                        {
                            CapmApplication clsCreate = null;
                            try
                            {
                                // Only entries that carry the modify name key are matched. The
                                // others get no result on this path.
                                clsCreate = modifyingCLAs.Find(clnParam => (ar.Attributes.ContainsKey(Resources.STR_XML_NAME_MODIFY)
                                                            && (ar.Attributes[Resources.STR_XML_NAME_MODIFY]) == clnParam.GetName()));
                            }
                            catch
                            {
                                clsCreate = null;
                            }
                            if (clsCreate != null)
                            {
                                CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_SUCCEEDED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, err1);
                            }
                        }
                    }
                    else if (!setResult)
                    {
                        // The whole save failed: every entry that has an object in the batch is
                        // marked failed with err1.
                        foreach (AccessRestriction ar in arList)
                        {

                            CapmApplication clsCreate = null;
                            try
                            {
                                clsCreate = modifyingCLAs.Find(clnParam => (ar.Attributes.ContainsKey(Resources.STR_XML_NAME_MODIFY)
                                                            && (ar.Attributes[Resources.STR_XML_NAME_MODIFY]) == clnParam.GetName()));
                            }
                            catch
                            {
                                clsCreate = null;
                            }
                            if (clsCreate != null)
                            {
                                CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, err1);
                            }
                        }
                    }
                    else
                    {
                        // Names in the first save's error pairs go three ways. A name with no pair
                        // is succeeded, a rejected non-reserved name is queued for adding, and a
                        // rejected reserved name fails with its pair's message. Example: saving A,
                        // B and a reserved R with pairs for B and R marks A succeeded, queues B,
                        // and fails R.
                        List<string> modifyingNamesAdd = new List<string>();
                        foreach (CapmApplication cla in modifyingCLAs)
                        {
                            bool item = false;
                            string err2 = String.Empty;
                            foreach (KeyValuePair<string, string> kv in errNameValue)
                            {
                                if (kv.Key == cla.GetName())
                                {
                                    item = true;
                                    err2 = kv.Value;
                                    break;
                                }
                            }
                            AccessRestriction ar = null;
                            try
                            {
                                // If reading the modify key of an entry throws, the catch leaves
                                // ar null and this object gets no result.
                                ar = arList.Find(arParam => (arParam.Attributes[Resources.STR_XML_NAME_MODIFY]) == cla.GetName());
                            }
                            catch
                            {
                                ar = null;
                            }
                            if (ar != null)
                            {
                                if (!item)
                                {
                                    CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_SUCCEEDED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, err2);
                                }
                                else if (!printer.IsReservedRestriction(ar.Attributes[Resources.STR_XML_CATEGORY], ar.Attributes[Resources.STR_XML_NAME_MODIFY]))
                                {
                                    modifyingNamesAdd.Add(ar.Attributes[Resources.STR_XML_NAME_MODIFY]);
                                }
                                else
                                {
                                    CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, err2);
                                }
                            }
                        }
                        #region processAdding
                        if (modifyingNamesAdd.Count > 0)
                        {
                            List<CapmApplication> problemAddingNames = null;
                            try
                            {
                                // The add call reuses err, which is still empty after the
                                // successful connect and registration load. Only a GaiaException
                                // here gives it a message, and that message is used by the failure
                                // loops below.
                                problemAddingNames = PrinterEx.AddCapmApplication(printer.GetPrinter(), modifyingNamesAdd);
                            }
                            catch (Exception ex)
                            {
                                if (ex is GaiaException)
                                {
                                    err = ((GaiaException)ex).GetErrorMsg();
                                }
                            }
                            // Each returned object gets the attributes of its entry, and the whole
                            // list is saved again. A returned name with no matching entry is saved
                            // without those attributes.
                            if (problemAddingNames != null && problemAddingNames.Count > 0)
                            {
                                foreach(CapmApplication cla in problemAddingNames)
                                {
                                    AccessRestriction ar = null;
                                    try
                                    {
                                        ar = arList.Find(arParam => (arParam.Attributes[Resources.STR_XML_NAME_MODIFY]) == cla.GetName());
                                    }
                                    catch
                                    {
                                        ar = null;
                                    }
                                    if (ar != null)
                                    {
                                        List<AclRegistration> aclRegList = XmlUtility.GetInstance().ConvertDictionaryToAclRegistration(ar.Attributes, aclRegs);
                                        foreach (AclRegistration reg in aclRegList)
                                        {
                                            cla.SetAttribute(reg.GetName(), reg.GetValue());
                                        }
                                    }
                                }
                                #region saveadding

                                // These locals track the second save separately from the first, so
                                // its outcome does not overwrite setResult or err1.
                                bool setResultAdd = true;
                                string err3 = String.Empty;
                                List<KeyValuePair<string, string>> errNameValueAdd = null;
                                try
                                {
                                    errNameValueAdd = PrinterEx.SaveCapmApplication(printer.GetPrinter(), problemAddingNames);
                                }
                                catch (Exception ex)
                                {
                                    setResultAdd = false;
                                    if (ex is GaiaException)
                                    {
                                        err3 = ((GaiaException)ex).GetErrorMsg();
                                    }
                                }
                                // On full success of the second save, every entry whose modify
                                // name matches a re-saved object is marked succeeded.
                                if (setResultAdd && errNameValueAdd == null)
                                {
                                    foreach (AccessRestriction ar in arList)
                                    {
                                        CapmApplication cla = null;
                                        try
                                        {
                                            cla = problemAddingNames.Find(clsParam => (ar.Attributes.ContainsKey(Resources.STR_XML_NAME_MODIFY)
                                                                        && (ar.Attributes[Resources.STR_XML_NAME_MODIFY]) == clsParam.GetName()));
                                        }
                                        catch
                                        {
                                            cla = null;
                                        }
                                        if (cla != null)
                                        {
                                            CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_SUCCEEDED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, err3);
                                        }
                                    }
                                }
                                else if (!setResultAdd)
                                {
                                    // The second save failed entirely: every matched entry is
                                    // marked failed with err3.
                                    foreach (AccessRestriction ar in arList)
                                    {
                                        CapmApplication cla = null;
                                        try
                                        {
                                            cla = problemAddingNames.Find(clsParam => (ar.Attributes.ContainsKey(Resources.STR_XML_NAME_MODIFY)
                                                                                    && (ar.Attributes[Resources.STR_XML_NAME_MODIFY]) == clsParam.GetName()));
                                        }
                                        catch
                                        {
                                            cla = null;
                                        }
                                        if (cla != null)
                                        {
                                            CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, err3);
                                        }
                                    }
                                }
                                else
                                {
                                    // Each re-saved object is judged by the second save's pairs,
                                    // in the same way as the first save.
                                    foreach (CapmApplication cla in problemAddingNames)
                                    {
                                        bool item = false;
                                        string err4 = String.Empty;
                                        foreach (KeyValuePair<string, string> kv in errNameValueAdd)
                                        {
                                            if (kv.Key == cla.GetName())
                                            {
                                                item = true;
                                                err4 = kv.Value;
                                                break;
                                            }
                                        }
                                        AccessRestriction ar = null;
                                        try
                                        {
                                            ar = arList.Find(arParam => (arParam.Attributes[Resources.STR_XML_NAME_MODIFY]) == cla.GetName());
                                        }
                                        catch
                                        {
                                            ar = null;
                                        }
                                        if (ar != null)
                                        {
                                            if (!item)
                                            {
                                                CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_SUCCEEDED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, err4);
                                            }
                                            else
                                            {
                                                CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, err4);
                                            }
                                        }
                                    }
                                    // Queued names that the add call did not return are marked
                                    // failed with err. This check runs only when the second save
                                    // reports per-name errors.
                                    foreach (string nameAdd in modifyingNamesAdd)
                                    {
                                        CapmApplication cla = null;
                                        try
                                        {
                                            cla = problemAddingNames.Find(clnParam => (clnParam.GetName() == nameAdd));
                                        }
                                        catch
                                        {
                                            cla = null;
                                        }
                                        if (cla == null)
                                        {
                                            AccessRestriction ar = null;
                                            try
                                            {
                                                ar = arList.Find(arParam => (arParam.Attributes[Resources.STR_XML_NAME_MODIFY]) == nameAdd);
                                            }
                                            catch
                                            {
                                                ar = null;
                                            }
                                            if (ar != null)
                                            {
                                                CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, err);
                                            }
                                        }
                                    }
                                }
                                #endregion
                            }
                            else
                            {
                                // When the add call returns nothing, every queued name is marked
                                // failed with err, which is empty unless the add call raised a
                                // GaiaException.
                                foreach(string nameAdd in modifyingNamesAdd)
                                {
                                    AccessRestriction ar = null;
                                    try
                                    {
                                        ar = arList.Find(arParam => (arParam.Attributes[Resources.STR_XML_NAME_MODIFY]) == nameAdd);
                                    }
                                    catch
                                    {
                                        ar = null;
                                    }
                                    if (ar != null)
                                    {
                                        CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, err);
                                    }
                                }
                            }
                        }
                        #endregion processAdding
                    }
                }
                // Closes the single connection used for the save, add and re-save steps.
                GetPrinter().Disconnect();
                return;
            }
            // Connect failed: every entry gets a failed modify result carrying the connect
            // message.
            foreach (AccessRestriction ar in arList)
            {
                CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, err);
            }
        }
    }
}
