/*
 * Manages the CAPM host-name restrictions of one printer for the access-control layer. It reads
 * the maximum count, the per-attribute validation specs and the current host list, and it applies
 * add, modify and delete requests. Reads are cached in the upperLimit, registrations and
 * realRestrictions fields, so each is fetched only while it is zero or empty. Each write method
 * opens one printer connection and calls GetAclRestriction(false) so the spec lookup reuses that
 * connection. It then calls the PrinterEx host-name operations and records an outcome per request
 * through CreateResult before disconnecting. Names the printer reports as reserved are kept out of
 * the add and delete calls; they are written with SaveCapmHostName using attributes built locally.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.AccessControl.Properties;
using Attribute = Ralmevex.Valronia.Biz.Common.Printer.Attribute;

namespace Ralmevex.Valronia.Biz.AccessControl
{ 
    /// <summary>
    /// Host名制御クラス
    /// </summary>
    public class CapmHostManager : RestrictionManager
    {

        /// <summary>
        /// 制限最大件数を取得
        /// </summary>
        /// <returns>制限最大件数</returns>
        public override int GetUpperLimit()
        {
            // Zero means the limit has not been fetched yet. Once a non-zero count is stored,
            // later calls return it without touching the printer. A printer that reports zero is
            // therefore queried again on every call.
            if (upperLimit == 0)
            {
                // Connect is treated as successful only when it returns an empty string. Any other
                // text, null included, is taken as an error message and thrown as a GaiaException
                // at the else branch.
                string result = printer.Connect();
                if (result == string.Empty)
                {
                    try
                    {
                        // The count is read from the printer object the factory component holds
                        // for this PrinterID, not through printer.GetPrinter() as the other
                        // methods do.
                        upperLimit = PrinterEx.GetCapmHostNameMaxCount(PrinterFactory.GetInstance().GetComponent().GetPrinter(printer.PrinterID));
                    }
                    catch (Exception ex)
                    {
                        // The connection is closed before rethrowing so a failed query does not
                        // leave it open. The success path disconnects after the try block instead.
                        printer.Disconnect();
                        // A GaiaException passes through with its own message. Any other exception
                        // is replaced by a generic COMMON_OTHER_ORGERR error at ERROR level, and
                        // its original details are not carried over.
                        if (ex is GaiaException)
                            throw;
                        else
                            throw new GaiaException("AccessControl GetUpperLimit Failed", GaiaError.COMMON_OTHER_ORGERR, GaiaLevel.ERROR);
                    }
                    printer.Disconnect();
                }
                else
                {
                    throw new GaiaException(result);
                }
            }
            return upperLimit;
        }


        /// <summary>
        /// アクセス権制限検証関数仕様のリストを取得
        /// </summary>
        /// <param name="bConnect">接続要否</param>
        /// <returns>アクセス権制限検証関数仕様のリスト</returns>
        public override List<AclRegistration> GetAclRestriction(bool bConnect)
        {
            // The spec list is built once. While registrations holds any entry, it is returned as
            // is without consulting the store or the printer. The returned list is that same
            // field, so a caller that changes it changes the cache.
            if (registrations.Count == 0)
            {
                //XML取得
                XmlElement xmlElement = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERSETTING, printer.PrinterID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_HOSTATTRIBUTE, null, null);
                // The stored element is looked up by the printer-setting section, the printer ID
                // formatted in invariant culture, and the host-attribute element name. If it is
                // found, the printer is not contacted and the element is decoded at the else
                // branch.
                if (xmlElement == null)
                {
                    // With bConnect false no Connect is attempted and strResult stays empty, so
                    // the printer is queried over whatever connection the caller already holds.
                    // The write methods in this class pass false while they are connected.
                    string strResult = string.Empty;
                    //プリンタへ接続
                    if(bConnect)
                        strResult = printer.Connect();
                    if (strResult == string.Empty)
                    {
                        try
                        {
                            //CAPM Host名検証仕様を取得
                            List<Attribute> liAttribute = PrinterEx.GetAllCapmHostNamePossibleValues(printer.GetPrinter());
                            // A null attribute list adds nothing and stores nothing. Registrations
                            // then stays empty, and the next call tries the printer again.
                            if (liAttribute != null)
                            {
                                foreach (Attribute attribute in liAttribute)
                                {
                                    AclRegistration registration = new AclRegistration();
                                    registration.SetName(attribute.Name);
                                    registration.SetPossibleValues(attribute.PossibleValues);
                                    registration.SetValue(attribute.Value);
                                    registrations.Add(registration);
                                }

                                // After registrations is filled, the same list is serialised into
                                // a fresh host-attribute element. It is written back under the
                                // keys used for the lookup, so a later call with an empty cache
                                // finds it there instead of asking the printer.
                                XmlDocument doc = new XmlDocument();
                                xmlElement = doc.CreateElement(Resources.STR_XML_HOSTATTRIBUTE);
                                XmlUtility.GetInstance().ConvertAclRegistrationToAclAttributeXml(registrations, xmlElement, doc);
                                DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERSETTING, printer.PrinterID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_HOSTATTRIBUTE, xmlElement);
                            }
                        }
                        catch (Exception ex)
                        {
                            // The connection is closed only if this call opened it; with bConnect
                            // false the caller owns it. Entries already appended to registrations
                            // are not removed here.
                            if (bConnect)
                                printer.Disconnect();
                            if (ex is GaiaException)
                                throw;
                            else
                                throw new GaiaException("AccessControl GetAclRestriction Failed", GaiaError.COMMON_OTHER_ORGERR, GaiaLevel.ERROR);
                        }
                        if (bConnect)
                            printer.Disconnect();
                    }
                    else
                    {
                        // strResult can only be non-empty when this call connected, so this path
                        // is reached only with bConnect true.
                        throw new GaiaException(strResult);
                    }
                }
                else
                {
                    // Entries decoded from the stored element are appended to the still-empty
                    // cache, and that cache is then returned.
                    XmlUtility.GetInstance().ConvertAclAttributeXmlToAclRegistration(xmlElement, registrations);
                }
            }
            return registrations;
        }


        /// <summary>
        /// アクセス権制限リストを取得
        /// </summary>
        /// <returns>アクセス権制限リスト</returns>
        public override List<AccessRestriction> AcquireList()
        {
            // The current host list is cached like the other reads. While realRestrictions has
            // entries, this method does not read the printer again.
            if (realRestrictions.Count == 0)
            {
                //プリンタへ接続
                string result = printer.Connect();
                if (result == string.Empty)
                {
                    try
                    {
                        //CAPM Host名を取得
                        List<CapmHostName> liCapmHostName = PrinterEx.GetCapmHostName(printer.GetPrinter());
                        // A null host list leaves the cache empty and returns it, so the next call
                        // reads the printer again.
                        if (liCapmHostName != null)
                        {
                            foreach (CapmHostName capmHostName in liCapmHostName)
                            {
                                // Hosts whose attribute list is null are skipped and produce no
                                // restriction.
                                List<Attribute> liAttribute = capmHostName.GetAllAttributes();
                                if (liAttribute != null)
                                {
                                    // Each host becomes one restriction bound to this printer. For
                                    // a host h1 with attributes a=1 and b=2, the dictionary holds
                                    // the category entry, the ID entry with h1, then a and b.
                                    AccessRestriction ar = new AccessRestriction(printer);
                                    ar.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_HOST);
                                    ar.Attributes.Add(Resources.STR_XML_ID, capmHostName.GetName());
                                    foreach (Attribute attribute in liAttribute)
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
                        // On any failure the connection is closed and the partly filled cache is
                        // cleared. A later call then starts over instead of returning a partial
                        // list.
                        printer.Disconnect();
                        realRestrictions.Clear();
                        // A GaiaException is rethrown unchanged. Unlike the other reads, any other
                        // failure is rethrown with an empty message.
                        if (ex is GaiaException)
                            throw;
                        else
                            throw new GaiaException(string.Empty, GaiaError.COMMON_OTHER_ORGERR, GaiaLevel.ERROR);
                    }
                    printer.Disconnect();
                }
                else
                {
                    throw new GaiaException(result);
                }
            }

            return realRestrictions;
        }



        /// <summary>
        /// CAPM Host名を追加
        /// </summary>
        /// <param name="arList">アクセス権制限リスト</param>
        public override void AddList(List<AccessRestriction> arList)
        {

            //機能対応可否判定
            if (!printer.IsJaVersionbitEnable((int)eJaFeatures.CapmExtension))
                return;

            //リストの要素数判定
            if (arList.Count == 0)
                return;

            // Execution reaches here only when the printer reports the CAPM extension feature bit
            // and arList is non-empty; otherwise the method returns without recording any result.
            // A failed Connect leads to the final else branch.
            string result = string.Empty;
            result = GetPrinter().Connect();
            if (result == string.Empty)
            {   
                //名称リスト生成
                List<string> nameList = new List<string>();
                // Only entries that carry the add-name key take part; entries without it get no
                // result. Non-reserved names go to nameList for AddCapmHostName, and reserved
                // names are handled by the later loop. For entries h1 and r1 where only r1 is
                // reserved, nameList becomes [h1]. The category key is read by indexer, so it is
                // expected alongside the add-name key.
                foreach (AccessRestriction accessRestriction in arList)
                {
                    if (accessRestriction.Attributes.ContainsKey(Resources.STR_XML_NAME_ADD))
                    {
                        if (!printer.IsReservedRestriction(accessRestriction.Attributes[Resources.STR_XML_CATEGORY], accessRestriction.Attributes[Resources.STR_XML_NAME_ADD]))
                            nameList.Add(accessRestriction.Attributes[Resources.STR_XML_NAME_ADD]);
                    }
                }

                //Validate用リスト取得
                List<AclRegistration> aclRegistrations = new List<AclRegistration>();
                // The spec list is needed to turn request dictionaries into attribute values. It
                // is fetched over the open connection. If it fails, every entry in arList, keyed
                // or not, is marked failed with the Gaia message or an empty one, and the method
                // disconnects and returns before anything is written.
                try
                {
                    aclRegistrations = GetAclRestriction(false);
                }
                catch(Exception ex)
                {
                    if (ex is GaiaException)
                        result = ((GaiaException)ex).GetErrorMsg();
                    foreach (AccessRestriction accessRestriction in arList)
                    {
                        CreateResult(accessRestriction.Attributes, Resources.STR_XML_RESULT_NAME_ADD, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_ADD, result);
                    }
                    GetPrinter().Disconnect();
                    return;
                }

                //Host名追加
                List<CapmHostName> capmHostNameList = null;
                // AddCapmHostName is called only when at least one non-reserved name exists. Its
                // failure is not rethrown: a Gaia message is kept in result, and capmHostNameList
                // stays null, which selects one of the branches below.
                if (nameList.Count > 0)
                {
                    try
                    {
                        capmHostNameList = PrinterEx.AddCapmHostName(printer.GetPrinter(), nameList);
                    }
                    catch (Exception ex)
                    {
                        if (ex is GaiaException)
                            result = ((GaiaException)ex).GetErrorMsg();
                    }
                    // The add step has three outcomes. If a non-empty list comes back, its hosts
                    // receive the request attributes and any name it lacks is built locally. If
                    // the list is null or empty and result is still empty, every name is built
                    // locally. Otherwise each named entry is marked failed. A non-Gaia exception
                    // leaves result empty and so takes the second path.
                    if (capmHostNameList != null && capmHostNameList.Count > 0)
                    {
                        foreach (string nameAdd in nameList)
                        {
                            //arListから同じ名前の制限情報を取得
                            AccessRestriction ar = null;
                            try
                            {
                                // When several entries share a name, Find returns the first one,
                                // so that entry's attributes are applied. The predicate checks
                                // ContainsKey before indexing, so entries without the add key are
                                // simply passed over.
                                ar = arList.Find(delegate(AccessRestriction arParam) { return arParam.Attributes.ContainsKey(Resources.STR_XML_NAME_ADD) && nameAdd == arParam.Attributes[Resources.STR_XML_NAME_ADD]; });
                            }
                            catch
                            {
                                ar = null;
                            }
                            if (ar != null)
                            {
                                CapmHostName capmHostName = null;
                                //CAPM名リストから同じ名前の属性情報を取得
                                try
                                {
                                    // If a returned host has the same name, request attributes are
                                    // layered onto it with SetAttribute. Otherwise a new host is
                                    // built below and appended to the list that will be saved.
                                    capmHostName = capmHostNameList.Find(delegate(CapmHostName clnParam) { return nameAdd == clnParam.GetName(); });
                                }
                                catch
                                {
                                    capmHostName = null;
                                }
                                //初回なら新規生成して属性情報をCapmHostNameへセット
                                if (capmHostName == null)
                                {
                                    // A locally built host takes the requested name and the
                                    // printer's IP basic property. The request dictionary is
                                    // converted against the spec list, and each resulting name and
                                    // value is set on the host.
                                    capmHostName = new CapmHostName(nameAdd, printer.GetPrinter().GetBasicProperty(Resources.STR_XML_IP));
                                    if (capmHostName != null)
                                    {
                                        List<AclRegistration> registrations = XmlUtility.GetInstance().ConvertDictionaryToAclRegistration(ar.Attributes, aclRegistrations);
                                        foreach (AclRegistration registration in registrations)
                                        {
                                            capmHostName.SetAttribute(registration.GetName(), registration.GetValue());
                                        }
                                        capmHostNameList.Add(capmHostName);
                                    }
                                    else
                                    {
                                        CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_ADD, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_ADD, result);
                                    }
                                }
                                else //重複の場合は属性の追記
                                {
                                    // This uses the same conversion as for a new host, applied to
                                    // the host returned by the add step. The host is already in
                                    // capmHostNameList, so it is not appended again.
                                    List<AclRegistration> registrations = XmlUtility.GetInstance().ConvertDictionaryToAclRegistration(ar.Attributes, aclRegistrations);
                                    foreach (AclRegistration registration in registrations)
                                    {
                                        capmHostName.SetAttribute(registration.GetName(), registration.GetValue());
                                    }
                                }
                            }
                        }
                    }
                    else if (result == string.Empty)
                    {
                        //例外なく取得できなかった場合はすべて新規生成してリストへ追加
                        if (capmHostNameList == null)
                            capmHostNameList = new List<CapmHostName>();
                        // No hosts came back but no error message was caught either. Every
                        // requested name is built locally from its request attributes and
                        // appended, to be created by the save below.
                        foreach (string nameAdd in nameList)
                        {
                            //arListから同じ名前の制限情報を取得
                            AccessRestriction ar = null;
                            try
                            {
                                ar = arList.Find(delegate(AccessRestriction arParam) { return arParam.Attributes.ContainsKey(Resources.STR_XML_NAME_ADD) && nameAdd == arParam.Attributes[Resources.STR_XML_NAME_ADD]; });
                            }
                            catch
                            {
                                ar = null;
                            }
                            if (ar != null)
                            {
                                //新規生成して属性情報をCapmHostNameへセット
                                CapmHostName capmHostName = new CapmHostName(nameAdd, printer.GetPrinter().GetBasicProperty(Resources.STR_XML_IP));
                                if (capmHostName != null)
                                {
                                    List<AclRegistration> registrations = XmlUtility.GetInstance().ConvertDictionaryToAclRegistration(ar.Attributes, aclRegistrations);
                                    foreach (AclRegistration registration in registrations)
                                    {
                                        capmHostName.SetAttribute(registration.GetName(), registration.GetValue());
                                    }
                                    capmHostNameList.Add(capmHostName);
                                }
                                else
                                {
                                    CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_ADD, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_ADD, result);
                                }
                            }
                        }
                    }
                    else
                    {
                        // The add call failed with a message, so every entry whose name was in
                        // nameList is marked failed with it. capmHostNameList stays null unless
                        // reserved names are added next.
                        foreach (string nameAdd in nameList)
                        {
                            //arListから同じ名前の制限情報を取得
                            AccessRestriction ar = null;
                            try
                            {
                                ar = arList.Find(delegate(AccessRestriction arParam) { return arParam.Attributes.ContainsKey(Resources.STR_XML_NAME_ADD) && nameAdd == arParam.Attributes[Resources.STR_XML_NAME_ADD]; });
                            }
                            catch
                            {
                                ar = null;
                            }
                            if (ar != null)
                            {
                                CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_ADD, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_ADD, result);
                            }
                        }
                    }
                }

                //各コンポーネントの予約済みHost名処理
                //ここで予約済みのHost名を取得して属性取得処理からはじめ、
                //ローカルの処理でCAPMのリストに追加する
                //名前が重複しているリストから起こしたCAPMのHost名リストを元に
                //振り分ける
                foreach (AccessRestriction accessRestriction in arList)
                {
                    // Reserved names skip AddCapmHostName. A host is built locally with the
                    // request attributes and appended to the same save list, which is created here
                    // if the add step left it null. Reserved names are therefore saved even when
                    // the add call for the other names failed.
                    if (accessRestriction.Attributes.ContainsKey(Resources.STR_XML_NAME_ADD) &&
                        printer.IsReservedRestriction(accessRestriction.Attributes[Resources.STR_XML_CATEGORY], accessRestriction.Attributes[Resources.STR_XML_NAME_ADD]))
                    {
                        CapmHostName capmHostName = new CapmHostName(accessRestriction.Attributes[Resources.STR_XML_NAME_ADD], printer.GetPrinter().GetBasicProperty(Resources.STR_XML_IP));
                        if (capmHostName != null)
                        {
                            if (capmHostNameList == null)
                                capmHostNameList = new List<CapmHostName>();
                            List<AclRegistration> registrations = XmlUtility.GetInstance().ConvertDictionaryToAclRegistration(accessRestriction.Attributes, aclRegistrations);
                            foreach (AclRegistration registration in registrations)
                            {
                                capmHostName.SetAttribute(registration.GetName(), registration.GetValue());
                            }
                            capmHostNameList.Add(capmHostName);
                        }
                        else
                        {
                            CreateResult(accessRestriction.Attributes, Resources.STR_XML_RESULT_NAME_ADD, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_ADD, string.Empty);
                        }
                    }
                }

                // There is nothing to save, for example when only non-reserved names were
                // requested and the add failed. Results already recorded stand, and the connection
                // is closed.
                if (capmHostNameList == null || capmHostNameList.Count == 0)
                {
                    GetPrinter().Disconnect();
                    return;
                }

                //リスト内容でCAPMのHost名情報を保存する
                bool bResult = true;
                // result is reset so that the save outcome does not carry the add step's message.
                result = string.Empty;
                List<KeyValuePair<string,string>> resultList = null;
                try
                {
                    // The save result is read three ways. A null list means every host was saved.
                    // A list of (name, message) pairs names the hosts that failed. An exception
                    // fails everything.
                    resultList = PrinterEx.SaveCapmHostName(printer.GetPrinter(), capmHostNameList);
                }
                catch (Exception ex)
                {
                    bResult = false;
                    if (ex is GaiaException)
                        result = ((GaiaException)ex).GetErrorMsg();
                }
                if (bResult && resultList == null)
                {
                    foreach (AccessRestriction atRestriction in arList)
                    {
                        CapmHostName capmHostName = null;
                        try
                        {
                            // For full success, only entries whose add-name matches a host in the
                            // saved list are marked succeeded.
                            capmHostName = capmHostNameList.Find(delegate(CapmHostName clsParam) { return atRestriction.Attributes[Resources.STR_XML_NAME_ADD] == clsParam.GetName(); });
                        }
                        catch
                        {
                            capmHostName = null;
                        }
                        if (capmHostName != null)
                        {
                            CreateResult(atRestriction.Attributes, Resources.STR_XML_RESULT_NAME_ADD, Resources.STR_XML_SUCCEEDED, Resources.STR_XML_EXCEPTION_NAME_ADD, result);
                        }
                    }
                }
                else if (bResult == false)
                {
                    // The save threw, so every entry matched to a saved host is marked failed. The
                    // message is the Gaia message, or empty for other exceptions.
                    foreach (AccessRestriction atRestriction in arList)
                    {
                        CapmHostName capmHostName = null;
                        try
                        {
                            capmHostName = capmHostNameList.Find(delegate(CapmHostName clsParam) { return atRestriction.Attributes[Resources.STR_XML_NAME_ADD] == clsParam.GetName(); });
                        }
                        catch
                        {
                            capmHostName = null;
                        }
                        if (capmHostName != null)
                        {
                            CreateResult(atRestriction.Attributes, Resources.STR_XML_RESULT_NAME_ADD, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_ADD, result);
                        }
                    }
                }
                else
                {
                    // For a partial result, a host whose name appears as a key in resultList
                    // failed, with that pair's value as its message. A host absent from resultList
                    // succeeded with an empty message. With hosts h1 and r1 and resultList [(h1,
                    // m)], h1 is marked failed with m and r1 succeeded.
                    foreach (CapmHostName clnHost in capmHostNameList)
                    {
                        bool isFound = false;
                        string message = string.Empty;
                        foreach (KeyValuePair<string, string> pair in resultList)
                        {
                            if (pair.Key == clnHost.GetName())
                            {
                                isFound = true;
                                message = pair.Value;
                                break;
                            }
                        }
                        AccessRestriction atRestriction = null;
                        try
                        {
                            // This maps the host back to the first request with the same add-name.
                            // The predicate indexes without ContainsKey, so every entry it passes
                            // before the match must carry that key; otherwise Find throws, the
                            // catch leaves null and this host's request gets no result.
                            atRestriction = arList.Find(delegate(AccessRestriction arParam) { return arParam.Attributes[Resources.STR_XML_NAME_ADD] == clnHost.GetName(); });
                        }
                        catch
                        {
                            atRestriction = null;
                        }
                        if (atRestriction != null)
                        {
                            if (!isFound)
                            {
                                CreateResult(atRestriction.Attributes, Resources.STR_XML_RESULT_NAME_ADD, Resources.STR_XML_SUCCEEDED, Resources.STR_XML_EXCEPTION_NAME_ADD, message);
                            }
                            else
                            {
                                CreateResult(atRestriction.Attributes, Resources.STR_XML_RESULT_NAME_ADD, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_ADD, message);
                            }
                        }
                    }
                }


                // One disconnect serves every path that got past the spec lookup.
                GetPrinter().Disconnect();
            }
            else
            {
                // Connect failed and nothing was sent. Every entry, with or without the add key,
                // is marked failed with the connect message.
                foreach (AccessRestriction accessRestriction in arList)
                {
                    CreateResult(accessRestriction.Attributes, Resources.STR_XML_RESULT_NAME_ADD, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_ADD, result);
                }
            }
        }


        /// <summary>
        /// CAPM Host名を変更
        /// </summary>
        /// <param name="arList">アクセス権制限リスト</param>
        public override void ModifyList(List<AccessRestriction> arList)
        {

            //機能対応可否判定
            if (!printer.IsJaVersionbitEnable((int)eJaFeatures.CapmExtension))
                return;

            //リストの要素数判定
            if (arList.Count == 0)
                return;

            // Modifying saves first. Every entry with the modify-name key, reserved or not, is
            // rebuilt as a host with its requested attributes and saved. Non-reserved names the
            // save rejects are then added with AddCapmHostName and saved a second time.
            string result = string.Empty;
            result = GetPrinter().Connect();
            if (result == string.Empty)
            {
                //CAPMHostNameリスト生成
                List<CapmHostName> capmHostList = new List<CapmHostName>();
                //Validate用リスト取得
                List<AclRegistration> aclRegistrations;
                // The spec lookup reuses the open connection. On failure every entry is marked
                // failed under the modify keys, and the method disconnects and returns without
                // saving.
                try
                {
                    aclRegistrations = GetAclRestriction(false);
                }
                catch (Exception ex)
                {
                    if (ex is GaiaException)
                        result = ((GaiaException)ex).GetErrorMsg();
                    foreach (AccessRestriction accessRestriction in arList)
                    {
                        CreateResult(accessRestriction.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, result);
                    }
                    GetPrinter().Disconnect();
                    return;
                }

                foreach (AccessRestriction accessRestriction in arList)
                {
                    // Entries without the modify-name key are ignored and get no result.
                    if (accessRestriction.Attributes.ContainsKey(Resources.STR_XML_NAME_MODIFY))
                    {
                        CapmHostName capmHostName;
                        try
                        {
                            // If building the host throws, only this entry is marked failed, with
                            // an empty message, and the loop moves on to the next entry.
                            capmHostName = new CapmHostName(accessRestriction.Attributes[Resources.STR_XML_NAME_MODIFY], printer.GetPrinter().GetBasicProperty(Resources.STR_XML_IP));
                        }
                        catch
                        {
                            CreateResult(accessRestriction.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, string.Empty);
                            continue;
                        }
                        // The request dictionary is converted against the spec list. Each
                        // resulting name and value is set on the host before it joins the save
                        // list.
                        List<AclRegistration> registrations = XmlUtility.GetInstance().ConvertDictionaryToAclRegistration(accessRestriction.Attributes, aclRegistrations);
                        foreach (AclRegistration registration in registrations)
                        {
                            capmHostName.SetAttribute(registration.GetName(), registration.GetValue());
                        }
                        capmHostList.Add(capmHostName);
                    }
                }

                // If no entry qualified, nothing is saved and the method goes straight to
                // disconnect.
                if (capmHostList.Count > 0)
                {
                    bool bResult = true;
                    result = string.Empty;
                    List<KeyValuePair<string, string>> resultList = null;
                    try
                    {
                        // The save result is read as in AddList: null means all hosts were saved,
                        // pairs name the failures, and an exception fails every host.
                        resultList = PrinterEx.SaveCapmHostName(printer.GetPrinter(), capmHostList);
                    }
                    catch (Exception ex)
                    {
                        bResult = false;
                        if (ex is GaiaException)
                            result = ((GaiaException)ex).GetErrorMsg();
                    }
                    // For full success, each entry whose modify-name matches a saved host is
                    // marked succeeded with an empty message.
                    if (bResult && resultList == null)
                    {
                        //CAPM側は正常に終了できたので特に何かをする必要はない。
                        foreach (AccessRestriction atRestriction in arList)
                        {
                            CapmHostName capmHostName = null;
                            try
                            {
                                capmHostName = capmHostList.Find(delegate(CapmHostName clnParam) { return atRestriction.Attributes.ContainsKey(Resources.STR_XML_NAME_MODIFY) && atRestriction.Attributes[Resources.STR_XML_NAME_MODIFY] == clnParam.GetName(); });
                            }
                            catch
                            {
                                capmHostName = null;
                            }
                            if (capmHostName != null)
                            {
                                CreateResult(atRestriction.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_SUCCEEDED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, result);
                            }
                        }
                    }
                    else if (bResult == false)
                    {
                        //CAPM側で失敗したので、すべて失敗
                        foreach (AccessRestriction accessRestriction in arList)
                        {
                            CapmHostName capmHostName = null;
                            try
                            {
                                capmHostName = capmHostList.Find(delegate(CapmHostName clnParam) { return accessRestriction.Attributes.ContainsKey(Resources.STR_XML_NAME_MODIFY) && accessRestriction.Attributes[Resources.STR_XML_NAME_MODIFY] == clnParam.GetName(); });
                            }
                            catch
                            {
                                capmHostName = null;
                            }
                            if (capmHostName != null)
                            {
                                CreateResult(accessRestriction.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, result);
                            }
                        }
                    }
                    else
                    {
                        //一部または全部で失敗
                        //CAPM側に存在せず保存できなかった項目を抽出し、
                        //CAPMへ追加する
                        List<string> deleteList = new List<string>();
                        // For each host, a matching key in resultList means the save rejected it.
                        // Rejected non-reserved names are collected in deleteList for a retry as
                        // new hosts. Rejected reserved names are failed at once with the save
                        // message, and accepted hosts succeed. With hosts h1 and h2 and resultList
                        // [(h2, m)], h1 succeeds and h2 goes to the retry list.
                        foreach (CapmHostName clnHost in capmHostList)
                        {
                            bool isFound = false;
                            string message = string.Empty;
                            foreach (KeyValuePair<string, string> pair in resultList)
                            {
                                if (pair.Key == clnHost.GetName())
                                {
                                    isFound = true;
                                    message = pair.Value;
                                    break;
                                }
                            }
                            AccessRestriction atRestriction = null;
                            try
                            {
                                // The modify key is read by indexer. Every request entry checked
                                // before the match must carry that key; otherwise Find throws and
                                // the catch leaves this host without a result.
                                atRestriction = arList.Find(delegate(AccessRestriction arParam) { return arParam.Attributes[Resources.STR_XML_NAME_MODIFY] == clnHost.GetName(); });
                            }
                            catch
                            {
                                atRestriction = null;
                            }
                            if (atRestriction != null)
                            {
                                if (!isFound)
                                {
                                    CreateResult(atRestriction.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_SUCCEEDED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, message);
                                }
                                else
                                {
                                    // Reserved names are never re-added, so a failed save is final
                                    // for them.
                                    if (!printer.IsReservedRestriction(atRestriction.Attributes[Resources.STR_XML_CATEGORY], atRestriction.Attributes[Resources.STR_XML_NAME_MODIFY]))
                                        deleteList.Add(atRestriction.Attributes[Resources.STR_XML_NAME_MODIFY]);
                                    else
                                        CreateResult(atRestriction.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, message);
                                }
                            }
                        }
                        
                        //対象のレコードが無い場合は処理を抜ける
                        if (deleteList.Count > 0)
                        {
                            //CAPMへ追加する

                            //CAPM名リスト取得
                            List<CapmHostName> addCapmHostNameList = null;
                            try
                            {
                                // The retry names are passed to AddCapmHostName. A Gaia failure
                                // leaves its message in result and the returned list null, and the
                                // else branch further down then marks every retry name failed.
                                addCapmHostNameList = PrinterEx.AddCapmHostName(printer.GetPrinter(), deleteList);
                            }
                            catch (Exception ex)
                            {
                                if (ex is GaiaException)
                                    result = ((GaiaException)ex).GetErrorMsg();
                            }

                            // Only hosts the add step returned receive the first matching
                            // request's attributes. Retry names that did not come back are handled
                            // after the second save.
                            if (addCapmHostNameList != null && addCapmHostNameList.Count > 0)
                            {
                                foreach (CapmHostName clnHost in addCapmHostNameList)
                                {
                                    //リストから同じ名前の制限情報を取得
                                    AccessRestriction ar = null;
                                    try
                                    {
                                        ar = arList.Find(delegate(AccessRestriction arParam) { return arParam.Attributes[Resources.STR_XML_NAME_MODIFY] == clnHost.GetName(); });
                                    }
                                    catch
                                    {
                                        ar = null;
                                    }

                                    //初期値があれば属性の追加
                                    if (ar != null)
                                    {
                                        List<AclRegistration> registrations = XmlUtility.GetInstance().ConvertDictionaryToAclRegistration(ar.Attributes, aclRegistrations);
                                        foreach (AclRegistration registration in registrations)
                                        {
                                            clnHost.SetAttribute(registration.GetName(), registration.GetValue());
                                        }
                                    }
                                }

                                // The state is reset so that the second save is judged on its own,
                                // apart from the first save's outcome.
                                bResult = true;
                                result = string.Empty;
                                resultList = null;
                                try
                                {
                                    // The second save covers only the hosts created by the add
                                    // step, and the same three-way reading of its result follows.
                                    resultList = PrinterEx.SaveCapmHostName(printer.GetPrinter(), addCapmHostNameList);
                                }
                                catch (Exception ex)
                                {
                                    bResult = false;
                                    if (ex is GaiaException)
                                        result = ((GaiaException)ex).GetErrorMsg();
                                }
                                // If the retry fully succeeds, entries whose modify-name matches
                                // an added host are marked succeeded.
                                if (bResult && resultList == null)
                                {
                                    //CAPM側は正常に終了できたので特に何かをする必要はない。
                                    foreach (AccessRestriction accessRestriction in arList)
                                    {
                                        CapmHostName capmHostName = null;
                                        try
                                        {
                                            capmHostName = addCapmHostNameList.Find(delegate(CapmHostName clnParam) { return accessRestriction.Attributes.ContainsKey(Resources.STR_XML_NAME_MODIFY) && accessRestriction.Attributes[Resources.STR_XML_NAME_MODIFY] == clnParam.GetName(); });
                                        }
                                        catch
                                        {
                                            capmHostName = null;
                                        }
                                        if (capmHostName != null)
                                        {
                                            CreateResult(accessRestriction.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_SUCCEEDED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, result);
                                        }
                                    }
                                }
                                else if (bResult == false)
                                {
                                    //CAPM側で失敗したので、すべて失敗
                                    foreach (AccessRestriction accessRestriction in arList)
                                    {
                                        CapmHostName capmHostName = null;
                                        try
                                        {
                                            capmHostName = addCapmHostNameList.Find(delegate(CapmHostName clnParam) { return accessRestriction.Attributes.ContainsKey(Resources.STR_XML_NAME_MODIFY) && accessRestriction.Attributes[Resources.STR_XML_NAME_MODIFY] == clnParam.GetName(); });
                                        }
                                        catch
                                        {
                                            capmHostName = null;
                                        }
                                        if (capmHostName != null)
                                        {
                                            CreateResult(accessRestriction.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, result);
                                        }
                                    }
                                }
                                else
                                {
                                    //一部または全部で失敗
                                    foreach (CapmHostName clnHost in addCapmHostNameList)
                                    {
                                        // A partial failure of the retry is judged per host, in
                                        // the same way as the first save.
                                        bool isFound = false;
                                        string message = string.Empty;
                                        foreach (KeyValuePair<string, string> pair in resultList)
                                        {
                                            if (pair.Key == clnHost.GetName())
                                            {
                                                isFound = true;
                                                message = pair.Value;
                                                break;
                                            }
                                        }
                                        AccessRestriction atRestriction = null;
                                        try
                                        {
                                            atRestriction = arList.Find(delegate(AccessRestriction arParam) { return arParam.Attributes[Resources.STR_XML_NAME_MODIFY] == clnHost.GetName(); });
                                        }
                                        catch
                                        {
                                            atRestriction = null;
                                        }
                                        if (atRestriction != null)
                                        {
                                            if (!isFound)
                                            {
                                                CreateResult(atRestriction.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_SUCCEEDED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, message);
                                            }
                                            else
                                            {
                                                CreateResult(atRestriction.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, message);
                                            }
                                        }
                                    }

                                    // Retry names the add step did not return are marked failed
                                    // with result. That value is empty here, because this branch
                                    // runs only when the second save did not throw and result was
                                    // reset before it.
                                    foreach (string nameAdd in deleteList)
                                    {
                                        CapmHostName capmHostName = null;
                                        try
                                        {
                                            capmHostName = addCapmHostNameList.Find(delegate(CapmHostName clnParam) { return clnParam.GetName() == nameAdd; });
                                        }
                                        catch
                                        {
                                            capmHostName = null;
                                        }
                                        if (capmHostName == null)
                                        {
                                            //arListから同じ名前の制限情報を取得
                                            AccessRestriction ar = null;
                                            try
                                            {
                                                ar = arList.Find(delegate(AccessRestriction arParam) { return arParam.Attributes[Resources.STR_XML_NAME_MODIFY] == nameAdd; });
                                            }
                                            catch
                                            {
                                                ar = null;
                                            }
                                            if (ar != null)
                                            {
                                                CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, result);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The add step returned nothing. Every retry name is marked failed
                                // with the add error message, or an empty one if no Gaia message
                                // was caught.
                                foreach (string nameAdd in deleteList)
                                {
                                    //arListから同じ名前の制限情報を取得
                                    AccessRestriction ar = null;
                                    try
                                    {
                                        ar = arList.Find(delegate(AccessRestriction arParam) { return arParam.Attributes[Resources.STR_XML_NAME_MODIFY] == nameAdd; });
                                    }
                                    catch
                                    {
                                        ar = null;
                                    }
                                    if (ar != null)
                                    {
                                        CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, result);
                                    }
                                }
                            }
                        }
                    }
                }
                // One disconnect serves every path after the spec lookup succeeded.
                GetPrinter().Disconnect();
            }
            else
            {
                // Connect failed, so every entry is marked failed under the modify keys with the
                // connect message.
                foreach (AccessRestriction accessRestriction in arList)
                {
                    CreateResult(accessRestriction.Attributes, Resources.STR_XML_RESULT_NAME_MODIFY, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_MODIFY, result);
                }
            }
        }


        /// <summary>
        /// CAPM Host名を削除
        /// </summary>
        /// <param name="arList">アクセス権制限リスト</param>
        public override void DeleteList(List<AccessRestriction> arList)
        {
            //機能対応可否判定
            if (!printer.IsJaVersionbitEnable((int)eJaFeatures.CapmExtension))
                return;

            //リストの要素数判定
            if (arList.Count == 0)
                return;

            // The same guards apply here. Non-reserved names are deleted with DeleteCapmHostName.
            // Reserved names are not deleted; they are saved again with attributes derived only
            // from the spec list.
            string result = string.Empty;
            result = GetPrinter().Connect();
            if (result == string.Empty)
            {
                // bResult records whether the delete call threw.
                bool bResult = true;
                //名称リスト生成
                List<string> nameList = new List<string>();
                // Only entries with the delete-name key take part. Reserved names are set aside
                // for the later loop, and entries without the key get no result.
                foreach (AccessRestriction accessRestriction in arList)
                {
                    if (accessRestriction.Attributes.ContainsKey(Resources.STR_XML_NAME_DELETE))
                    {
                        if (!printer.IsReservedRestriction(accessRestriction.Attributes[Resources.STR_XML_CATEGORY], accessRestriction.Attributes[Resources.STR_XML_NAME_DELETE]))
                            nameList.Add(accessRestriction.Attributes[Resources.STR_XML_NAME_DELETE]);
                    }
                }

                //CAPM Host名を削除
                if (nameList.Count > 0)
                {
                    List<KeyValuePair<string, string>> resultList = null;
                    try
                    {
                        // The delete result is read like the save calls. Null is full success, a
                        // list means some names need checking, and an exception fails every name.
                        resultList = PrinterEx.DeleteCapmHostName(printer.GetPrinter(), nameList);
                    }
                    catch (Exception ex)
                    {
                        bResult = false;
                        if (ex is GaiaException)
                            result = ((GaiaException)ex).GetErrorMsg();
                    }
                    // For full success, each entry whose delete-name is in nameList is marked
                    // succeeded. Reserved entries are left for the later loop.
                    if (bResult && resultList == null)
                    {
                        //CAPM側は正常に終了できたので特に何かをする必要はない。
                        foreach (AccessRestriction atRestriction in arList)
                        {
                            string nameDelete = null;
                            try
                            {
                                nameDelete = nameList.Find(delegate(string nameParam) { return atRestriction.Attributes.ContainsKey(Resources.STR_XML_NAME_DELETE) && atRestriction.Attributes[Resources.STR_XML_NAME_DELETE] == nameParam; });
                            }
                            catch
                            {
                                nameDelete = null;
                            }
                            if (nameDelete != null)
                            {
                                CreateResult(atRestriction.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_SUCCEEDED, Resources.STR_XML_EXCEPTION_NAME_DELETE, result);
                            }
                        }
                    }
                    else if (bResult == false)
                    {
                        //CAPM側で失敗したので、すべて失敗
                        foreach (AccessRestriction atRestriction in arList)
                        {
                            string nameDelete = null;
                            try
                            {
                                nameDelete = nameList.Find(delegate(string nameParam) { return atRestriction.Attributes.ContainsKey(Resources.STR_XML_NAME_DELETE) && atRestriction.Attributes[Resources.STR_XML_NAME_DELETE] == nameParam; });
                            }
                            catch
                            {
                                nameDelete = null;
                            }
                            if (nameDelete != null)
                            {
                                CreateResult(atRestriction.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_DELETE, result);
                            }
                        }
                    }
                    else
                    {
                        //一部または全部で失敗
                        //成功した場合にメッセージ情報がセットされているので、リストにない場合は成功
                        //結果の判定も行う。
                        string resultSegment = string.Empty;
                        // Names kept here are read back from the printer to decide their outcome.
                        // Names not kept are marked succeeded at once with an empty message.
                        List<string> instanceNameList = new List<string>();
                        foreach (string name in nameList)
                        {
                            //削除用リザルト要素の追加及び区分決め
                            bool isFound = true;
                            //CAPM処理結果リスト検索（エラーの場合は見つかる）
                            try
                            {
                                resultList.Find(delegate(KeyValuePair<string, string> rParam) { return rParam.Key == name; });
                            }
                            catch
                            {
                                isFound = false;
                            }
                            //操作対象の制限一覧検索
                            AccessRestriction ar =null;
                            try
                            {
                                // This finds the first entry with this delete-name. The predicate
                                // indexes directly, so an earlier entry without the key makes Find
                                // throw and leaves ar null.
                                ar = arList.Find(delegate(AccessRestriction arParam) { return arParam.Attributes[Resources.STR_XML_NAME_DELETE] == name; });
                            }
                            catch
                            {
                                ar = null;
                            }
                            if (ar != null)
                            {
                                if (!isFound)
                                {
                                    CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_SUCCEEDED, Resources.STR_XML_EXCEPTION_NAME_DELETE, resultSegment);
                                }
                                else
                                {
                                    instanceNameList.Add(ar.Attributes[Resources.STR_XML_NAME_DELETE]);
                                }
                            }
                        }

                        if (instanceNameList.Count > 0)
                        {
                            //削除後CAPM名リスト取得
                            List<CapmHostName> capmHostNameList = null;
                            // GetCapmHostName with a name list reads back those hosts that are
                            // still present. A Gaia failure stores its message in resultSegment
                            // and leaves the list null.
                            try
                            {
                                //削除されなかったリストを取得して比較する
                                capmHostNameList = PrinterEx.GetCapmHostName(printer.GetPrinter(), instanceNameList);
                            }
                            catch (Exception ex)
                            {
                                if (ex is GaiaException)
                                    resultSegment = ((GaiaException)ex).GetErrorMsg();
                            }

                            //名称リストから個々の結果を判定
                            if (capmHostNameList != null && capmHostNameList.Count > 0)
                            {
                                // Each name in nameList is judged by whether it is in the
                                // read-back list. Still present means the delete failed, and
                                // absent means it succeeded. For nameList [h1, h2] and a read-back
                                // of [h2], h1 succeeds and h2 fails. resultSegment is empty on
                                // this path.
                                foreach (string nameDelete in nameList)
                                {
                                    CapmHostName capmHostName = null;
                                    //HostName取得済みリストを検索
                                    try
                                    {
                                        capmHostName = capmHostNameList.Find(delegate(CapmHostName clnParam) { return clnParam.GetName() == nameDelete; });
                                    }
                                    catch
                                    {
                                        capmHostName = null;
                                    }
                                    if (capmHostName != null)
                                    {
                                        //取得できた場合は削除失敗
                                        AccessRestriction ar = null;
                                        try
                                        {
                                            ar = arList.Find(delegate(AccessRestriction arParam) { return arParam.Attributes[Resources.STR_XML_NAME_DELETE] == nameDelete; });
                                        }
                                        catch
                                        {
                                            ar = null;
                                        }
                                        if (ar != null)
                                        {
                                            CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_DELETE, resultSegment);
                                        }
                                    }
                                    else
                                    {
                                        //取得できない場合は削除成功
                                        AccessRestriction ar = null;
                                        try
                                        {
                                            ar = arList.Find(delegate(AccessRestriction arParam) { return arParam.Attributes[Resources.STR_XML_NAME_DELETE] == nameDelete; });
                                        }
                                        catch
                                        {
                                            ar = null;
                                        }
                                        if (ar != null)
                                        {
                                            CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_SUCCEEDED, Resources.STR_XML_EXCEPTION_NAME_DELETE, resultSegment);
                                        }
                                    }
                                }
                            }
                            else if (resultSegment == string.Empty)//結果が空なら全部成功させる
                            {
                                // Nothing came back and no error was caught, so every name is
                                // taken as deleted.
                                foreach (string nameDelete in nameList)
                                {
                                    AccessRestriction ar = null;
                                    try
                                    {
                                        ar = arList.Find(delegate(AccessRestriction arParam) { return arParam.Attributes[Resources.STR_XML_NAME_DELETE] == nameDelete; });
                                    }
                                    catch
                                    {
                                        ar = null;
                                    }
                                    if (ar != null)
                                    {
                                        CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_SUCCEEDED, Resources.STR_XML_EXCEPTION_NAME_DELETE, resultSegment);
                                    }
                                }
                            }
                            else //結果が空でないなら残りは失敗
                            {
                                // The read-back failed with a message, so every name is marked
                                // failed with it.
                                foreach (string nameDelete in nameList)
                                {
                                    AccessRestriction ar = null;
                                    try
                                    {
                                        ar = arList.Find(delegate(AccessRestriction arParam) { return arParam.Attributes[Resources.STR_XML_NAME_DELETE] == nameDelete; });
                                    }
                                    catch
                                    {
                                        ar = null;
                                    }
                                    if (ar != null)
                                    {
                                        CreateResult(ar.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_DELETE, resultSegment);
                                    }
                                }
                            }
                        }
                    }
                }

                //各コンポーネントの予約済みHost名処理
                //ここで予約済みのHost名を取得して属性取得処理からはじめ、
                //ローカルの処理でCAPMのリストに追加する
                //名前が重複しているリストから起こしたCAPMのHost名リストを元に
                //振り分ける
                string aclResult = string.Empty;
                List<AclRegistration> aclRegistrations;
                try
                {
                    // This is the spec lookup for reserved names. Unlike add and modify, a failure
                    // here does not end the method: results from the delete step stand,
                    // aclRegistrations becomes null, and each reserved entry is failed with the
                    // Gaia message at the else branch below.
                    aclRegistrations = GetAclRestriction(false);
                }
                catch (Exception ex)
                {
                    aclRegistrations = null;
                    if (ex is GaiaException)
                        aclResult = ((GaiaException)ex).GetErrorMsg();
                }
                List<CapmHostName> reservedHostList = new List<CapmHostName>();
                foreach (AccessRestriction accessRestriction in arList)
                {
                    // Only entries whose delete-name is reserved are handled here; the
                    // non-reserved ones were decided above.
                    if (accessRestriction.Attributes.ContainsKey(Resources.STR_XML_NAME_DELETE) &&
                        printer.IsReservedRestriction(accessRestriction.Attributes[Resources.STR_XML_CATEGORY], accessRestriction.Attributes[Resources.STR_XML_NAME_DELETE]))
                    {
                        CapmHostName capmHostName = new CapmHostName(accessRestriction.Attributes[Resources.STR_XML_NAME_DELETE], printer.GetPrinter().GetBasicProperty(Resources.STR_XML_IP));
                        if (capmHostName != null && aclRegistrations != null)
                        {
                            // The conversion receives null instead of the request dictionary, so
                            // the host's attributes come from the spec list alone. The host is
                            // then saved instead of being passed to the delete call.
                            List<AclRegistration> registrations = XmlUtility.GetInstance().ConvertDictionaryToAclRegistration(null, aclRegistrations);
                            foreach (AclRegistration registration in registrations)
                            {
                                capmHostName.SetAttribute(registration.GetName(), registration.GetValue());
                            }
                            reservedHostList.Add(capmHostName);
                        }
                        else
                        {
                            CreateResult(accessRestriction.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_DELETE, aclResult);
                        }
                    }
                }

                //リスト内容でCAPMのHost名情報を保存する
                if (reservedHostList.Count > 0)
                {
                    bool bSaveResult = true;
                    string saveResult = string.Empty;
                    List<KeyValuePair<string, string>> saveResultList = null;
                    try
                    {
                        // This saves the rebuilt reserved hosts. saveResult and bSaveResult are
                        // kept apart from the delete step's variables, and the result is read the
                        // same three ways.
                        saveResultList = PrinterEx.SaveCapmHostName(printer.GetPrinter(), reservedHostList);
                    }
                    catch (Exception ex)
                    {
                        bSaveResult = false;
                        if (ex is GaiaException)
                            saveResult = ((GaiaException)ex).GetErrorMsg();
                    }
                    // If the save fully succeeds, each entry whose delete-name matches a rebuilt
                    // reserved host is marked succeeded.
                    if (bSaveResult && saveResultList == null)
                    {
                        foreach (AccessRestriction atRestriction in arList)
                        {
                            CapmHostName capmHostName = null;
                            try
                            {
                                capmHostName = reservedHostList.Find(delegate(CapmHostName clsParam) { return atRestriction.Attributes[Resources.STR_XML_NAME_DELETE] == clsParam.GetName(); });
                            }
                            catch
                            {
                                capmHostName = null;
                            }
                            if (capmHostName != null)
                            {
                                CreateResult(atRestriction.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_SUCCEEDED, Resources.STR_XML_EXCEPTION_NAME_DELETE, saveResult);
                            }
                        }
                    }
                    else if (bSaveResult == false)
                    {
                        foreach (AccessRestriction atRestriction in arList)
                        {
                            CapmHostName capmHostName = null;
                            try
                            {
                                capmHostName = reservedHostList.Find(delegate(CapmHostName clsParam) { return atRestriction.Attributes[Resources.STR_XML_NAME_DELETE] == clsParam.GetName(); });
                            }
                            catch
                            {
                                capmHostName = null;
                            }
                            if (capmHostName != null)
                            {
                                CreateResult(atRestriction.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_DELETE, saveResult);
                            }
                        }
                    }
                    else
                    {
                        // For a partial result, a reserved host listed in saveResultList failed
                        // with the pair's message, and one not listed succeeded.
                        foreach (CapmHostName clnHost in reservedHostList)
                        {
                            bool isFound = false;
                            string message = string.Empty;
                            foreach (KeyValuePair<string, string> pair in saveResultList)
                            {
                                if (pair.Key == clnHost.GetName())
                                {
                                    isFound = true;
                                    message = pair.Value;
                                    break;
                                }
                            }
                            AccessRestriction atRestriction = null;
                            try
                            {
                                atRestriction = arList.Find(delegate(AccessRestriction arParam) { return arParam.Attributes[Resources.STR_XML_NAME_DELETE] == clnHost.GetName(); });
                            }
                            catch
                            {
                                atRestriction = null;
                            }
                            if (atRestriction != null)
                            {
                                if (!isFound)
                                {
                                    CreateResult(atRestriction.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_SUCCEEDED, Resources.STR_XML_EXCEPTION_NAME_DELETE, message);
                                }
                                else
                                {
                                    CreateResult(atRestriction.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_DELETE, message);
                                }
                            }
                        }
                    }
                }
                // Disconnecting and returning here means the loop below runs only when Connect
                // failed.
                GetPrinter().Disconnect();
                return;
            }
            // Connect failed, so every entry, keyed or not, is marked failed under the delete keys
            // with the connect message.
            foreach (AccessRestriction accessRestriction in arList)
            {
                CreateResult(accessRestriction.Attributes, Resources.STR_XML_RESULT_NAME_DELETE, Resources.STR_XML_FAILED, Resources.STR_XML_EXCEPTION_NAME_DELETE, result);
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="prn">プリンタ情報オブジェクト</param>
        public CapmHostManager(TargetPrinter prn)
            : base(prn)
        {
            // The base constructor also receives prn. The printer field is assigned here only when
            // prn is non-null; a null argument leaves the field as the base constructor left it.
            if (prn != null)
            {
                printer = prn;
            }
        }

    }
}
