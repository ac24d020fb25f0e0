/*
 * Reads and changes the login-name restrictions held on one printer, and caches what it reads for
 * the life of the instance. GetUpperLimit, GetAclRestriction and AcquireList each fill a cache on
 * first use: upperLimit, registrations and realRestrictions. The permission definitions are also
 * stored in the database under the printer ID. DeleteList, AddList and ModifyList take a list of
 * request items and open one printer session, where an empty Connect result means success. They
 * record each item's outcome as result and message entries in its Attributes through CreateResult
 * rather than throwing, and they call GetAclRestriction(false) inside that session so the
 * definitions are read without a second connect. Names the printer treats as reserved are handled
 * apart: delete saves them with attributes from the definitions instead of removing them, add
 * configures them without the create call, and modify never re-creates them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Printer;
using Attribute = Ralmevex.Valronia.Biz.Common.Printer.Attribute;

namespace Ralmevex.Valronia.Biz.AccessControl
{
    /// <summary>
    /// CAPM LoginNameに対して、制限の取得・制限の削除・制限の追加・制限の変更をします。
    /// </summary>
    public class CapmLoginManager : RestrictionManager
    {
        /// <summary>
        /// CAPMログイン名の上限数を取得します。
        /// </summary>
        /// <returns>CAPMログイン名の上限数</returns>
        public override int GetUpperLimit()
        {
            // Zero means not yet read. The limit is fetched from the printer once and cached; a
            // printer reporting 0 is asked again on every call.
            if (upperLimit == 0)
            {
                // The connection is opened only on a cache miss, because the limit query below
                // needs a live session. Both the success path and the failure path close it again,
                // so a call never leaves the printer connected.
                string result = printer.Connect();

                // Success is signalled only by the exact empty string. Any other text skips the
                // query and is raised as the exception message in the else branch.
                if (result == string.Empty)
                {
                    try
                    {
                        // The limit is read from the printer object that the factory component
                        // looks up by this printer's ID. The other methods here use
                        // printer.GetPrinter() instead. The value read is stored straight into the
                        // cache field.
                        upperLimit = PrinterEx.GetCapmLoginNameMaxCount(Ralmevex.Valronia.Biz.Common.Printer.PrinterFactory.GetInstance().GetComponent().GetPrinter(printer.PrinterID));
                    }
                    catch (Exception exception)
                    {
                        // Disconnect before rethrowing so the session is not left open. Non-Gaia
                        // errors are wrapped so callers only ever see GaiaException.
                        printer.Disconnect();
                        if (exception is GaiaException)
                        {
                            throw;
                        }
                        else
                        {
                            // Only the fixed message text and the error and level codes go into
                            // the new exception. The original exception is not passed along, so
                            // its details stop here.
                            throw new GaiaException("AccessControl GetUpperLimit Failed", GaiaError.Error, GaiaLevel.Fatal);
                        }
                    }

                    // Disconnect on the normal path. The catch block has its own Disconnect
                    // because it leaves the method by throwing, so each Connect is matched by
                    // exactly one Disconnect.
                    printer.Disconnect();
                }
                else
                {
                    // A non-empty Connect result is the error message, so it becomes the exception
                    // text.
                    throw new GaiaException(result);
                }
            }

            // The cached value is returned. It is zero only when the printer itself reported zero,
            // and in that case the next call queries the printer again.
            return upperLimit;                       
        }

        /// <summary>
        /// CAPMログイン名の認証種別に対しての全ての制限項目を取得します。
        /// </summary>
        /// <param name="bConnect">GetAPIDataInfoの呼び出しによるp_Connectの有無(True:あり False:なし)</param>
        /// <returns>認証種別に対しての全ての制限項目の配列</returns>
        public override List<AclRegistration> GetAclRestriction(bool bConnect)
        {
            // Definitions are loaded once per instance. Afterwards the cached list is returned
            // unchanged, even if the printer changes.
            if (this.registrations.Count == 0)
            {
                // The database copy keyed by printer ID is preferred, so the printer is queried
                // only when no definitions have been stored yet.
                XmlElement ndAcAtSetting = DatabaseAccessor.GetInstance().GetXmlData(Properties.Resources.STR_XML_PRINTERSETTING, this.printer.PrinterID.ToString(CultureInfo.InvariantCulture), Properties.Resources.STR_XML_LOGINATTRIBUTE, null, null);
                // A null element means nothing has been stored yet for this printer ID. Only then
                // is the printer asked, and the answer is written back to the database for later
                // instances.
                if (ndAcAtSetting == null)
                {
                    //DBに保存されている属性情報が無い場合はプリンタから情報取得
                    string result = string.Empty;

                    // Callers that already hold a connection pass false, so this method neither
                    // connects nor disconnects and their session stays open.
                    if (bConnect)
                    {
                        // Only the bConnect path opens a session here. If that Connect fails, its
                        // message skips the query and is thrown in the else branch below.
                        result = this.printer.Connect();
                    }

                    // With bConnect false, result stays empty and the printer query always runs on
                    // the caller's connection.
                    if (result == string.Empty)
                    {
                        try
                        {
                            // Each returned Attribute is copied into a new AclRegistration with
                            // its name, possible values and current value. The printer's order is
                            // kept, so the cached list, the saved XML and later conversions all
                            // see the same sequence.
                            List<Attribute> capmAttrs = PrinterEx.GetAllCapmLoginNamePossibleValues(this.printer.GetPrinter());
                            if (capmAttrs != null)
                            {
                                foreach (Attribute capmAttr in capmAttrs)
                                {
                                    AclRegistration registration = new AclRegistration();
                                    registration.SetName(capmAttr.Name);
                                    registration.SetPossibleValues(capmAttr.PossibleValues);
                                    registration.SetValue(capmAttr.Value);
                                    // Entries are appended to the instance list that is returned
                                    // to every later caller. The same list is then converted to
                                    // XML just below, so the database copy and the in-memory copy
                                    // start out with the same entries.
                                    registrations.Add(registration);
                                }

                                //ドキュメントオブジェクトを作成しXMLオブジェクトを取得
                                XmlDocument xmlDoc = new XmlDocument();
                                // The element name matches the key used by GetXmlData, so the next
                                // call finds this cache entry.
                                ndAcAtSetting = xmlDoc.CreateElement(Properties.Resources.STR_XML_LOGINATTRIBUTE);

                                //アプリケーション登録フォルダのXMLに属性情報をSave
                                XmlUtility.GetInstance().ConvertAclRegistrationToAclAttributeXml(registrations, ndAcAtSetting, xmlDoc);
                                // Definitions are persisted only when the printer returned some. A
                                // null list leaves the cache empty and the printer is queried
                                // again next time.
                                DatabaseAccessor.GetInstance().SetXmlData(Properties.Resources.STR_XML_PRINTERSETTING, this.printer.PrinterID.ToString(CultureInfo.InvariantCulture), Properties.Resources.STR_XML_LOGINATTRIBUTE, ndAcAtSetting);
                            }
                        }
                        catch (Exception exception)
                        {
                            // Disconnect only when this method opened the connection; otherwise
                            // closing it would break the caller's session.
                            if (bConnect)
                            {
                                this.printer.Disconnect();
                            }

                            if (exception is GaiaException)
                            {
                                throw;
                            }
                            else
                            {
                                // Any non-Gaia failure in the query, the XML conversion or the
                                // database save becomes this fixed-text GaiaException, so callers
                                // such as DeleteList, AddList and ModifyList only need to read a
                                // GaiaException message.
                                throw new GaiaException("AccessControl GetAclRestriction Failed", GaiaError.Error, GaiaLevel.Fatal);
                            }
                        }

                        // The normal-path Disconnect mirrors the catch block. Only a session
                        // opened by this call is closed, so a caller passing false keeps its
                        // connection for the steps that follow.
                        if (bConnect)
                        {
                            this.printer.Disconnect();
                        }
                    }
                    else
                    {
                        // This is reachable only with bConnect true, since result otherwise stays
                        // empty. The message thrown is the one Connect returned.
                        throw new GaiaException(result);
                    }
                }
                else
                {
                    //DBにキャッシュされているデータ変換
                    XmlUtility.GetInstance().ConvertAclAttributeXmlToAclRegistration(ndAcAtSetting, registrations);
                }
            }

            // The field itself is returned, not a copy. Changes a caller makes to this list
            // therefore change the cache that later calls return.
            return this.registrations;
        }

        /// <summary>
        /// プリンター内に設定されているすべてのCAPMログイン名をAccessRestrictionのリストとして取得します。
        /// </summary>
        /// <returns>CAPMログイン名情報のコレクション</returns>
        public override List<AccessRestriction> AcquireList()
        {
            // The list is read from the printer only while it is empty; later calls return the
            // same list without contacting the printer.
            if (this.realRestrictions.Count == 0)
            {
                List<CapmLoginName> CapmLoginNames;

                // Connect is attempted only while the list is empty. If the printer reports no
                // names, or none with attributes, the list stays empty and the next call contacts
                // the printer again.
                string result = this.printer.Connect();
                if (result == string.Empty)
                {
                    try
                    {
                        // The one-argument overload reads the names to list. DeleteList calls the
                        // overload that also takes a list of names when it checks whether
                        // particular names are still present.
                        CapmLoginNames = PrinterEx.GetCapmLoginName(this.printer.GetPrinter());
                        if (CapmLoginNames != null)
                        {
                            foreach (CapmLoginName CapmLoginName in CapmLoginNames)
                            {
                                // Entries with no attributes are skipped. Each restriction gets a
                                // category, its name as ID, and then one entry per printer
                                // attribute.
                                List<Attribute> Attributes = CapmLoginName.GetAllAttributes();
                                if (Attributes != null)
                                {
                                    AccessRestriction realRestriction = new AccessRestriction(this.printer);
                                    // Example: a name "guest" with attributes Print=On and
                                    // Color=Off becomes a dictionary holding the category key
                                    // mapped to the login value, the ID key mapped to "guest",
                                    // then Print=On and Color=Off, in that order.
                                    realRestriction.Attributes.Add(Properties.Resources.STR_XML_CATEGORY, Properties.Resources.STR_XML_LOGIN);
                                    realRestriction.Attributes.Add(Properties.Resources.STR_XML_ID, CapmLoginName.GetName());
                                    foreach (Attribute Attribute in Attributes)
                                    {
                                        // Dictionary.Add throws on a duplicate key, so an
                                        // attribute named like the category or ID key fails the
                                        // whole read.
                                        realRestriction.Attributes.Add(Attribute.Name, Attribute.Value);
                                    }
                                    // Only names with a non-null attribute list are added, so the
                                    // cached count can be lower than the number of names the
                                    // printer returned.
                                    this.realRestrictions.Add(realRestriction);
                                }
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        this.printer.Disconnect();
                        // The list is cleared on failure so a half-filled list is not cached and
                        // returned by the next call.
                        this.realRestrictions.Clear();
                        if (exception is GaiaException)
                        {
                            throw;
                        }
                        else
                        {
                            // Non-Gaia errors are wrapped with an empty message, so callers only
                            // see GaiaException.
                            throw new GaiaException(string.Empty, GaiaError.Error, GaiaLevel.Fatal);
                        }
                    }

                    // Normal-path Disconnect after the whole list is built. The catch block closes
                    // the session itself before rethrowing, so both paths leave the printer
                    // disconnected.
                    this.printer.Disconnect();
                }
                else
                {
                    // A failed Connect throws with the printer's message and leaves the cache
                    // untouched and still empty, so a retry starts from scratch.
                    throw new GaiaException(result);
                }
            }

            // The shared cached list is returned. A second caller receives the same instance,
            // including any changes the first caller made.
            return this.realRestrictions;
        }

        /// <summary>
        /// プリンター内に設定されているCAPMログイン名のうち、
        /// ArAccessUrlにて渡されたコレクションに含まれるCAPMログイン名情報を削除します。
        /// </summary>
        /// <param name="arList">NameDeleteがDeleteの制限値が設定された制限情報のリスト</param>
        public override void DeleteList(List<AccessRestriction> arList)
        {
            //JAVersion可否チェック
            if (!this.printer.IsJaVersionbitEnable((int)eJaFeatures.CapmExtension) || arList.Count == 0)
            {
                // With the feature off or no items, the method returns before connecting and
                // writes no result entries, so callers find no result keys on any item.
                return;
            }

            string result = string.Empty;

            result = this.GetPrinter().Connect();
            if (result == string.Empty)
            {
                // The flag records only whether the delete call threw. Outcomes for single names
                // come from the list the call returns.
                bool isSucceeded = true;
                // Holds the non-reserved names to delete, in request order. Nothing is removed as
                // a duplicate, so a name requested twice is sent twice.
                List<string> nameDeleteValues = new List<string>();

                //CAPMログイン名リストの作成
                foreach (AccessRestriction arAccessUrl in arList)
                {
                    // The delete list is built from non-reserved names only. Reserved names are
                    // reset further down instead of being removed.
                    if (arAccessUrl.Attributes.ContainsKey(Properties.Resources.STR_XML_NAME_DELETE))
                    {
                        if (!this.printer.IsReservedRestriction(Properties.Resources.STR_XML_LOGIN, arAccessUrl.Attributes[Properties.Resources.STR_XML_NAME_DELETE]))
                        {
                            // Items without the delete key are passed over here and get no result
                            // from the delete step. Reserved names are skipped too and are handled
                            // in the later section.
                            nameDeleteValues.Add(arAccessUrl.Attributes[Properties.Resources.STR_XML_NAME_DELETE]);
                        }
                    }
                }

                // When every requested name is reserved, the delete call is skipped completely and
                // only the reserved-name section below runs.
                if (nameDeleteValues.Count > 0)
                {
                    //CAPMログイン名情報の削除
                    List<KeyValuePair<string, string>> deleteResults = null;
                    try
                    {
                        // The three branches below split on the call's outcome: it threw, it
                        // returned null, or it returned a list of name and message pairs.
                        deleteResults = PrinterEx.DeleteCapmLoginName(this.printer.GetPrinter(), nameDeleteValues);
                    }
                    catch (Exception exception)
                    {
                        isSucceeded = false;
                        if (exception is GaiaException)
                        {
                            // Only a GaiaException supplies a message. Any other exception fails
                            // the items with result still empty, because Connect succeeded with
                            // the empty string.
                            result = ((GaiaException)exception).GetErrorMsg();
                        }
                    }

                    // A null result from a call that did not throw means the whole batch went
                    // through, so every requested name is marked succeeded.
                    if (isSucceeded && deleteResults == null)
                    {
                        // Each request item is matched to the delete list by its delete-key value.
                        // Reserved items and items without the key find no match and get no result
                        // in this branch.
                        foreach (AccessRestriction ar in arList)
                        {
                            string nameDel = null;
                            try
                            {
                                nameDel = nameDeleteValues.Find(delegate(string nameParam)
                                            {
                                                return ar.Attributes.ContainsKey(Properties.Resources.STR_XML_NAME_DELETE) && ar.Attributes[Properties.Resources.STR_XML_NAME_DELETE] == nameParam;
                                            });
                            }
                            catch
                            {
                                nameDel = null;
                            }
                            if (nameDel != null)
                            {
                                // The arguments are the item's attribute dictionary, the result
                                // key, the outcome value, the exception key and a message. Here
                                // the message is the empty Connect result.
                                CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_NAME_DELETE, Properties.Resources.STR_XML_SUCCEEDED, Properties.Resources.STR_XML_EXCEPTION_NAME_DELETE, result);
                            }
                        }
                    }
                    else if (!isSucceeded)
                    {
                        // A thrown delete fails every non-reserved item. All of them get the same
                        // text: the exception's message, or an empty string for non-Gaia errors.
                        foreach (AccessRestriction ar in arList)
                        {
                            string nameDel = null;
                            try
                            {
                                nameDel = nameDeleteValues.Find(delegate(string nameParam)
                                            {
                                                return ar.Attributes.ContainsKey(Properties.Resources.STR_XML_NAME_DELETE) && ar.Attributes[Properties.Resources.STR_XML_NAME_DELETE] == nameParam;
                                            });
                            }
                            catch
                            {
                                nameDel = null;
                            }
                            if (nameDel != null)
                            {
                                CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_NAME_DELETE, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_NAME_DELETE, result);
                            }
                        }
                    }
                    else
                    {
                        //削除名の有無チェック
                        List<string> notExistDelNameList = new List<string>();
                        foreach (string name in nameDeleteValues)
                        {
                            bool isSuccess = true;
                            try
                            {
                                deleteResults.Find(delegate(KeyValuePair<string, string> rParam)
                                {
                                    return rParam.Key == name;
                                });
                            }
                            catch
                            {
                                isSuccess = false;
                            }

                            AccessRestriction Error = null;
                            try
                            {
                                Error = arList.Find(delegate(AccessRestriction arParam)
                                {
                                    return arParam.Attributes[Properties.Resources.STR_XML_NAME_DELETE] == name;
                                });
                            }
                            catch
                            {
                                Error = null;
                            }

                            // A name whose request item cannot be found gets no result and is not
                            // checked against the printer afterwards.
                            if (Error == null)
                            {
                                continue;
                            }

                            if (!isSuccess)
                            {
                                CreateResult(Error.Attributes, Properties.Resources.STR_XML_RESULT_NAME_DELETE, Properties.Resources.STR_XML_SUCCEEDED, Properties.Resources.STR_XML_EXCEPTION_NAME_DELETE, result);
                            }
                            else
                            {
                                // Names collected here are not taken as deleted on the strength of
                                // the delete response. Their presence on the printer is checked in
                                // the lookup below.
                                notExistDelNameList.Add(Error.Attributes[Properties.Resources.STR_XML_NAME_DELETE]);
                            }
                        }

                        // The printer is asked which of the listed names still exist. A name that
                        // is still there is reported as failed; a name that is gone is reported as
                        // succeeded.
                        if (notExistDelNameList.Count > 0)
                        {
                            List<CapmLoginName> list = null;
                            try
                            {
                                // 削除名の存在チェック
                                list = PrinterEx.GetCapmLoginName(this.printer.GetPrinter(), notExistDelNameList);
                            }
                            catch (Exception exception)
                            {
                                if (exception is GaiaException)
                                {
                                    // If the lookup throws a GaiaException, list stays null and
                                    // result becomes non-empty. That routes to the final branch,
                                    // where every non-reserved item is failed with the lookup's
                                    // message.
                                    result = ((GaiaException)exception).GetErrorMsg();
                                }
                            }

                            // At least one name is still present, so each requested name is judged
                            // on its own by whether it appears in the lookup.
                            if (list != null && list.Count > 0)
                            {
                                // The loop runs over every non-reserved delete name, not only the
                                // checked ones, so each such item gets a result from this one
                                // lookup.
                                foreach (string name in nameDeleteValues)
                                {
                                    CapmLoginName cln = null;
                                    try
                                    {
                                        // いない場合は成功
                                        cln = list.Find(delegate(CapmLoginName clnParam)
                                        {
                                            // Names are compared with ==, which is an ordinal,
                                            // case-sensitive comparison in C#. "Guest" and "guest"
                                            // count as different names here.
                                            return clnParam.GetName() == name;
                                        }
                                            );
                                    }
                                    catch
                                    {
                                        cln = null;
                                    }

                                    AccessRestriction arAccessUrl = null;
                                    try
                                    {
                                        arAccessUrl = arList.Find(delegate(AccessRestriction arParam)
                                        {
                                            return arParam.Attributes[Properties.Resources.STR_XML_NAME_DELETE] == name;
                                        });
                                    }
                                    catch
                                    {
                                        arAccessUrl = null;
                                    }

                                    // A request item that cannot be found leaves its name without
                                    // any result entry.
                                    if (arAccessUrl != null)
                                    {
                                        if (cln == null)
                                        {
                                            this.CreateResult(arAccessUrl.Attributes, Properties.Resources.STR_XML_RESULT_NAME_DELETE, Properties.Resources.STR_XML_SUCCEEDED, Properties.Resources.STR_XML_EXCEPTION_NAME_DELETE, result);
                                        }
                                        else
                                        {
                                            this.CreateResult(arAccessUrl.Attributes, Properties.Resources.STR_XML_RESULT_NAME_DELETE, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_NAME_DELETE, result);
                                        }
                                    }
                                }
                            }
                            else if (result == string.Empty )
                            {
                                // An empty lookup with no error means none of the names is still
                                // present. Example: delete "a" and "b", and the lookup returns an
                                // empty list, so both items are marked succeeded with an empty
                                // message.
                                foreach ( string name in nameDeleteValues )
                                {
                                    AccessRestriction arAccessUrl = null;
                                    try
                                    {
                                        arAccessUrl = arList.Find(delegate(AccessRestriction arParam)
                                        {
                                            return arParam.Attributes[Properties.Resources.STR_XML_NAME_DELETE] == name;
                                        });
                                    }
                                    catch
                                    {
                                        arAccessUrl = null;
                                    }

                                    if (arAccessUrl != null)
                                    {
                                        this.CreateResult(arAccessUrl.Attributes, Properties.Resources.STR_XML_RESULT_NAME_DELETE, Properties.Resources.STR_XML_SUCCEEDED, Properties.Resources.STR_XML_EXCEPTION_NAME_DELETE, result);
                                    }
                                }
                            }
                            else
                            {
                                // いる場合は失敗
                                foreach ( string name in nameDeleteValues )
                                {
                                    AccessRestriction arAccessUrl = null;
                                    try
                                    {
                                        arAccessUrl = arList.Find(delegate(AccessRestriction arParam)
                                        {
                                            return arParam.Attributes[Properties.Resources.STR_XML_NAME_DELETE] == name;
                                        });
                                    }
                                    catch
                                    {
                                        arAccessUrl = null;
                                    }

                                    if (arAccessUrl != null)
                                    {
                                        // This branch runs only after the lookup threw a
                                        // GaiaException, because result is empty on entry to this
                                        // section. Each item fails with that exception's message.
                                        this.CreateResult(arAccessUrl.Attributes, Properties.Resources.STR_XML_RESULT_NAME_DELETE, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_NAME_DELETE, result);
                                    }
                                }
                            }
                        }
                    }
                }

                // APP予約名の削除
                {
                    {
                        {
                            // result is cleared so that a message from the delete step does not
                            // leak into the reserved-name results.
                            result = string.Empty;

                            //CAPMログイン名の属性情報を取得する
                            List<AclRegistration> aclRegistrationList;

                            try
                            {
                                // The definitions supply the attributes a reserved name is saved
                                // with. They come from the instance cache or the database when
                                // present, so the printer is queried only on first use.
                                aclRegistrationList = this.GetAclRestriction(false);
                            }
                            catch (Exception exception)
                            {
                                aclRegistrationList = null;
                                if (exception is GaiaException)
                                {
                                    result = ((GaiaException)exception).GetErrorMsg();
                                }
                            }
                            {
                                // Collects the reserved names to save, each already carrying its
                                // attributes from the definitions. All of them go to the printer
                                // in one save call below.
                                List<CapmLoginName> reservedNames = new List<CapmLoginName>();
                                //CAPMログイン名登録情報の作成：予約名
                                foreach (AccessRestriction arCapmLogin in arList)
                                {
                                    if (arCapmLogin.Attributes.ContainsKey(Properties.Resources.STR_XML_NAME_DELETE))
                                    {
                                        // Only reserved names are handled here; non-reserved names
                                        // went through the delete call above, so each request item
                                        // is reported by exactly one branch.
                                        if (this.printer.IsReservedRestriction(Properties.Resources.STR_XML_LOGIN, arCapmLogin.Attributes[Properties.Resources.STR_XML_NAME_DELETE]))
                                        {
                                            // The name object is built locally from the requested
                                            // name and the printer's basic IP property. It is not
                                            // read back from the printer first.
                                            CapmLoginName setCapmLoginName = new CapmLoginName(arCapmLogin.Attributes[Properties.Resources.STR_XML_NAME_DELETE], this.printer.GetPrinter().GetBasicProperty(Properties.Resources.STR_XML_IP));
                                            // Without permission definitions a reserved name
                                            // cannot be reset, so it is failed at once with the
                                            // message from GetAclRestriction.
                                            if (setCapmLoginName != null && aclRegistrationList != null)
                                            {
                                                // Unlike AddList and ModifyList, no request
                                                // dictionary is passed here, only the definitions
                                                // list. The values the item asked for therefore play
                                                // no part in what is saved.
                                                List<AclRegistration> setAclRegistrationList = XmlUtility.GetInstance().ConvertDictionaryToAclRegistration(null, aclRegistrationList);
                                                foreach (AclRegistration setAclRegistration in setAclRegistrationList)
                                                {
                                                    setCapmLoginName.SetAttribute(setAclRegistration.GetName(), setAclRegistration.GetValue());
                                                }

                                                reservedNames.Add(setCapmLoginName);
                                            }
                                            else
                                            {
                                                this.CreateResult(arCapmLogin.Attributes, Properties.Resources.STR_XML_RESULT_NAME_DELETE, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_NAME_DELETE, result);
                                            }
                                        }
                                    }
                                }
                                {
                                    // The save runs only when at least one reserved name was
                                    // built. Items that failed for lack of definitions already
                                    // have their result.
                                    if (reservedNames.Count > 0)
                                    {
                                        // The flag is reused from the delete step, so it is reset
                                        // before the save. Otherwise a failed delete would make
                                        // the save look failed.
                                        isSucceeded = true;
                                        string exMessage = string.Empty;

                                        //CAPMログイン名登録情報の更新
                                        List<KeyValuePair<string, string>> results = null;
                                        try
                                        {
                                            results =
                                                PrinterEx.SaveCapmLoginName(this.printer.GetPrinter(), reservedNames);
                                        }
                                        catch (Exception exception)
                                        {
                                            isSucceeded = false;
                                            if (exception is GaiaException)
                                            {
                                                // The save's message is kept in exMessage, apart
                                                // from result, which holds only the definitions
                                                // error used just above.
                                                exMessage = ((GaiaException)exception).GetErrorMsg();
                                            }
                                        }

                                        if (isSucceeded && results == null)
                                        {
                                            // Items are matched to the saved names by their
                                            // delete-key value, so each reserved request item gets
                                            // exactly one result in this branch.
                                            foreach (AccessRestriction ar in arList)
                                            {
                                                CapmLoginName cln = null;
                                                try
                                                {
                                                    cln = reservedNames.Find(delegate(CapmLoginName clnParam)
                                                    {
                                                        return ar.Attributes[Properties.Resources.STR_XML_NAME_DELETE] == clnParam.GetName();
                                                    });
                                                }
                                                catch
                                                {
                                                    cln = null;
                                                }

                                                if (cln != null)
                                                {
                                                    CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_NAME_DELETE, Properties.Resources.STR_XML_SUCCEEDED, Properties.Resources.STR_XML_EXCEPTION_NAME_DELETE, exMessage);
                                                }
                                            }
                                        }
                                        else if (!isSucceeded )
                                        {
                                            // A thrown save fails every reserved item with the
                                            // same text: the exception's message, or an empty
                                            // string for non-Gaia errors.
                                            foreach ( AccessRestriction ar in arList )
                                            {
                                                CapmLoginName cln = null;
                                                try
                                                {
                                                    cln = reservedNames.Find(delegate(CapmLoginName clnParam)
                                                    {
                                                        return ar.Attributes[Properties.Resources.STR_XML_NAME_DELETE] == clnParam.GetName();
                                                    });
                                                }
                                                catch
                                                {
                                                    cln = null;
                                                }
                                                if ( cln != null )
                                                {
                                                    CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_NAME_DELETE, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_NAME_DELETE, exMessage);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Example: saving "a" and "b" returns [("a","busy")].
                                            // "a" is marked failed with "busy" and "b" is marked
                                            // succeeded with an empty message.
                                            foreach (CapmLoginName cln in reservedNames)
                                            {
                                                bool isSuccess = false;
                                                string msgResult = string.Empty;
                                                //結果を格納する
                                                foreach (KeyValuePair<string, string> kv in results)
                                                {
                                                    // The first pair whose key equals the name wins, and
                                                    // any later pair for the same name is ignored.
                                                    if (kv.Key == cln.GetName())
                                                    {
                                                        isSuccess = true;
                                                        msgResult = kv.Value;
                                                        break;
                                                    }
                                                }

                                                AccessRestriction ar = null;
                                                try
                                                {
                                                    ar = arList.Find(delegate(AccessRestriction arParam)
                                                    {
                                                        return arParam.Attributes[Properties.Resources.STR_XML_NAME_DELETE] == cln.GetName();
                                                    });
                                                }
                                                catch
                                                {
                                                    ar = null;
                                                }

                                                if (ar != null)
                                                {
                                                    if (!isSuccess)
                                                    {
                                                        CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_NAME_DELETE, Properties.Resources.STR_XML_SUCCEEDED, Properties.Resources.STR_XML_EXCEPTION_NAME_DELETE, msgResult);
                                                    }
                                                    else
                                                    {
                                                        CreateResult(ar.Attributes, Properties.Resources.STR_XML_RESULT_NAME_DELETE, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_NAME_DELETE, msgResult);
                                                    }

                                                }
                                            }
                                        }
                                    }
                                }
                                // The only Disconnect on the connected path sits after the
                                // reserved-name reset, so both the delete and the reset share one
                                // printer session.
                                this.GetPrinter().Disconnect();
                            }
                        }
                    }
                }
            }
            else
            {
                // Without a session, every item in the list is failed with the connect message,
                // whether or not it carries a delete key.
                foreach (AccessRestriction arAccessUrl in arList)
                {
                    CreateResult(arAccessUrl.Attributes, Properties.Resources.STR_XML_RESULT_NAME_DELETE, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_NAME_DELETE, result);
                }
            }
        }
        /// <summary>
        /// プリンター内にCAPMログイン名情報を作成し、ArAccessUrlにて渡されたコレクション内容を設定します。
        /// </summary>
        /// <param name="arList">NameAddがAddの制限値が設定された制限情報のリスト</param>
        public override void AddList(List<AccessRestriction> arList)
		{
			// Same feature gate as DeleteList: with bit 13 off or an empty list, nothing is done
			// and no result is recorded.
			if (!this.printer.IsJaVersionbitEnable((int)eJaFeatures.CapmExtension) || arList.Count == 0)
			{
				return;
			}

			string result = string.Empty;

			// One session covers the definitions read, the add call and the final save. The early
			// return after a definitions failure and the normal end both disconnect.
			result = this.GetPrinter().Connect();
			if (result == string.Empty)
			{
				// Non-reserved names to create, in request order. On the connected path, items
				// without the add key are ignored and get no result.
				List<string> nameAddValues = new List<string>();

				//CAPMログイン名リストの作成
				foreach ( AccessRestriction arAccessUrl in arList )
				{
					// Only non-reserved names go to the add call; reserved names are not created
					// but set up directly further down.
					if ( arAccessUrl.Attributes.ContainsKey(Properties.Resources.STR_XML_NAME_ADD) )
					{
						//予約名以外は格納
						if (!this.printer.IsReservedRestriction(Properties.Resources.STR_XML_LOGIN, arAccessUrl.Attributes[Properties.Resources.STR_XML_NAME_ADD]))
						{
							nameAddValues.Add(arAccessUrl.Attributes[Properties.Resources.STR_XML_NAME_ADD]);
						}
					}
				}

				//CAPMログイン名に対しての属性情報を取得する
				List<AclRegistration> aclRegistrationList;

				// Definitions are required to turn request values into attributes. Without them
				// every item fails and the method returns after disconnecting.
				try
				{
					aclRegistrationList = this.GetAclRestriction(false);
				}
				catch (Exception exception)
				{
					if (exception is GaiaException)
					{
						result = ((GaiaException)exception).GetErrorMsg();
					}

					foreach (AccessRestriction arAccessUrl in arList)
					{
						CreateResult(arAccessUrl.Attributes, Properties.Resources.STR_XML_RESULT_NAME_ADD, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_NAME_ADD, result);
					}
					this.GetPrinter().Disconnect();
					return;
				}
				
				// Stays null when no non-reserved name was requested or the add call threw. The
				// reserved-name loop creates the list if it still needs one.
				List<CapmLoginName> capmLoginNames = null;
				//取得結果
				if (nameAddValues.Count > 0)
				{
					//CAPMログイン名登録情報の作成：通常
					try
					{
                        // The call returns the created name objects. If it throws, the list stays
                        // null and only a GaiaException sets result, which selects the error
                        // branch below.
                        capmLoginNames = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.AddCapmLoginName(printer.GetPrinter(), nameAddValues);
					}
					catch (Exception exception)
					{
						if (exception is GaiaException)
						{
							result = ((GaiaException)exception).GetErrorMsg();
						}
					}

					// Names the printer created get the requested attributes. A requested name not
					// in the returned list is built locally and appended, so it is still saved
					// below.
					if (capmLoginNames != null && capmLoginNames.Count > 0)
					{
						foreach (string nameAdd in nameAddValues)
						{
							AccessRestriction arAccessUrl = null;
							try
							{
								arAccessUrl = arList.Find(delegate(AccessRestriction arParam)
								{
									return arParam.Attributes.ContainsKey(Properties.Resources.STR_XML_NAME_ADD) && nameAdd == arParam.Attributes[Properties.Resources.STR_XML_NAME_ADD];
								});
							}
							catch
							{
								arAccessUrl = null;
							}
							if (arAccessUrl != null)
							{
								// 正常に作成された場合、属性を変更する
								CapmLoginName cln = null;
								try
								{
									cln = capmLoginNames.Find(delegate(CapmLoginName clnParam)
									{
										return nameAdd == clnParam.GetName();
									}
									);
								}
								catch
								{
									cln = null;
								}
								if (cln == null)
								{
									cln = new CapmLoginName(nameAdd, this.printer.GetPrinter().GetBasicProperty(Properties.Resources.STR_XML_IP));
									if (cln != null)
									{
										// The request item's attributes are converted with the
										// definitions into name and value pairs, which are then
										// set as the attributes of the locally built name.
										List<AclRegistration> ars = XmlUtility.GetInstance().ConvertDictionaryToAclRegistration(arAccessUrl.Attributes, aclRegistrationList);
										foreach (AclRegistration ar in ars)
										{
											cln.SetAttribute(ar.GetName(), ar.GetValue());
										}

										// The loop runs over nameAddValues, not capmLoginNames, so
										// appending here does not disturb the iteration. The new
										// entry is saved with the others.
										capmLoginNames.Add(cln);
									}
									else
									{
										CreateResult(arAccessUrl.Attributes, Properties.Resources.STR_XML_RESULT_NAME_ADD, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_NAME_ADD, result);
									}
								}
								else
								{
									// A name the printer returned keeps its own object and only
									// has the requested values set on it.
									List<AclRegistration> ars = XmlUtility.GetInstance().ConvertDictionaryToAclRegistration(arAccessUrl.Attributes, aclRegistrationList);
									foreach (AclRegistration ar in ars)
									{
										cln.SetAttribute(ar.GetName(), ar.GetValue());
									}
								}
							}
						}
					}
					else if ( result == string.Empty )
					{
						//resultではなく、CAPMログインを作り直しているケースなのでCapmLoginNameを作り直す
						if (capmLoginNames == null)
						{
							// A null or empty add result with no error message leads to building
							// every requested name locally, so the save below still sends all of
							// them.
							capmLoginNames = new List<CapmLoginName>();
						}

						foreach (string nameAdd in nameAddValues)
						{
							AccessRestriction arAccessUrl = null;

							try
							{
								arAccessUrl = arList.Find(delegate(AccessRestriction arParam)
								{
									return arParam.Attributes.ContainsKey(Properties.Resources.STR_XML_NAME_ADD) && nameAdd == arParam.Attributes[Properties.Resources.STR_XML_NAME_ADD];
								});
							}
							catch
							{
								arAccessUrl = null;
							}

							if (arAccessUrl != null)
							{
								// 正常に作成された場合、属性を変更する
								CapmLoginName cln = new CapmLoginName(nameAdd, this.printer.GetPrinter().GetBasicProperty(Properties.Resources.STR_XML_IP));
								if (cln != null)
								{
									List<AclRegistration> ars = XmlUtility.GetInstance().ConvertDictionaryToAclRegistration(arAccessUrl.Attributes, aclRegistrationList);
									foreach (AclRegistration ar in ars)
									{
										cln.SetAttribute(ar.GetName(), ar.GetValue());
									}

									capmLoginNames.Add(cln);
								}
								else
								{
									CreateResult(arAccessUrl.Attributes, Properties.Resources.STR_XML_RESULT_NAME_ADD, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_NAME_ADD, result);
								}
							}
						}
					}
					else
					{
						//error
						foreach (string nameAdd in nameAddValues)
						{
							AccessRestriction arAccessUrl = null;
							try
							{
								arAccessUrl = arList.Find(delegate(AccessRestriction arParam)
								{
									return arParam.Attributes.ContainsKey(Properties.Resources.STR_XML_NAME_ADD) && nameAdd == arParam.Attributes[Properties.Resources.STR_XML_NAME_ADD];
								});
							}
							catch
							{
								arAccessUrl = null;
							}
							if (arAccessUrl != null)
							{
								// The add call raised a GaiaException, so these items fail with
								// its message. Nothing is added to the save list for them.
								CreateResult(arAccessUrl.Attributes, Properties.Resources.STR_XML_RESULT_NAME_ADD, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_NAME_ADD, result);
							}
						}
					}
				}

				//予約名に対しての処理
				foreach (AccessRestriction arAccessUrl in arList)
				{
					if (arAccessUrl.Attributes.ContainsKey(Properties.Resources.STR_XML_NAME_ADD))
					{
						if (this.printer.IsReservedRestriction(Properties.Resources.STR_XML_LOGIN, arAccessUrl.Attributes[Properties.Resources.STR_XML_NAME_ADD]))
						{
							// New認可名セットアップ
							CapmLoginName cln = new CapmLoginName(arAccessUrl.Attributes[Properties.Resources.STR_XML_NAME_ADD], this.printer.GetPrinter().GetBasicProperty(Properties.Resources.STR_XML_IP));
							if (cln != null)
							{
								// The list can still be null here, when no non-reserved names were
								// requested or the add call threw.
								if (capmLoginNames == null)
								{
									capmLoginNames = new List<CapmLoginName>();
								}

								// Reserved names are converted against the same definitions as
								// non-reserved names, so both kinds reach the save call in the
								// same form.
								List<AclRegistration> ars = XmlUtility.GetInstance().ConvertDictionaryToAclRegistration(arAccessUrl.Attributes, aclRegistrationList);
								foreach (AclRegistration ar in ars)
								{
									cln.SetAttribute(ar.GetName(), ar.GetValue());
								}

								capmLoginNames.Add(cln);
							}
							else
							{
								CreateResult(arAccessUrl.Attributes, Properties.Resources.STR_XML_RESULT_NAME_ADD, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_NAME_ADD, string.Empty);
							}
						}
					}
				}

				//CAPMログイン名登録情報の更新
				if (capmLoginNames != null && capmLoginNames.Count > 0)
				{
					// Created, locally built and reserved names all go to the printer in this one
					// save call.
					bool isSucceeded = true;
					string exMessage = string.Empty;
					List<KeyValuePair<string, string>> results = null;
					try
					{
						results =
							Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.SaveCapmLoginName(printer.GetPrinter(), capmLoginNames);
					}
					catch (Exception exception)
					{
						isSucceeded = false;
						if (exception is GaiaException)
						{
							exMessage = ((GaiaException)exception).GetErrorMsg();
						}
					}

					// A null result from a save that did not throw means every name saved, so all
					// matched items succeed.
					if (isSucceeded && results == null)
					{
						foreach (AccessRestriction arAccessUrl in arList)
						{
							CapmLoginName cln = null;
							try
							{
								cln = capmLoginNames.Find(delegate(CapmLoginName clsParam)
								{
									return arAccessUrl.Attributes[Properties.Resources.STR_XML_NAME_ADD] == clsParam.GetName();
								});
							}
							catch
							{
								cln = null;
							}
							if (cln != null)
							{
								CreateResult(arAccessUrl.Attributes, Properties.Resources.STR_XML_RESULT_NAME_ADD, Properties.Resources.STR_XML_SUCCEEDED, Properties.Resources.STR_XML_EXCEPTION_NAME_ADD, exMessage);
							}
						}
					}
					else if (!isSucceeded)
					{
						// A thrown save fails every item whose name is in the save list, with the
						// exception's message or an empty string.
						foreach (AccessRestriction arAccessUrl in arList)
						{
							CapmLoginName cln = null;
							try
							{
								cln = capmLoginNames.Find(delegate(CapmLoginName clsParam)
								{
									return arAccessUrl.Attributes[Properties.Resources.STR_XML_NAME_ADD] == clsParam.GetName();
								});
							}
							catch
							{
								cln = null;
							}
							if (cln != null)
							{
								CreateResult(arAccessUrl.Attributes, Properties.Resources.STR_XML_RESULT_NAME_ADD, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_NAME_ADD, exMessage);
							}
						}
					}
					else
					{
						//結果セット
						foreach (CapmLoginName cln in capmLoginNames)
						{
							bool isSuccess = false;
							string Result = string.Empty;
							// A key in the save results marks that name as failed and its value is
							// the message; no matching key means the save succeeded for that name.
							foreach (KeyValuePair<string, string> kv in results)
							{
								if (kv.Key == cln.GetName())
								{
									isSuccess = true;
									Result = kv.Value;
									break;
								}
							}

							AccessRestriction arAccessUrl = null;
							try
							{
								arAccessUrl = arList.Find(delegate(AccessRestriction arParam)
								{
									return arParam.Attributes[Properties.Resources.STR_XML_NAME_ADD] == cln.GetName();
								});
							}
							catch
							{
								arAccessUrl = null;
							}
							if (arAccessUrl != null)
							{
								// Example: saving "a" and "b" returns [("b","in use")]. "a" is
								// marked succeeded with an empty message, and "b" is marked failed
								// with "in use".
								if (!isSuccess)
								{
									CreateResult(arAccessUrl.Attributes, Properties.Resources.STR_XML_RESULT_NAME_ADD, Properties.Resources.STR_XML_SUCCEEDED, Properties.Resources.STR_XML_EXCEPTION_NAME_ADD, Result);
								}
								else
								{
									CreateResult(arAccessUrl.Attributes, Properties.Resources.STR_XML_RESULT_NAME_ADD, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_NAME_ADD, Result);
								}
							}
						}
					}
				}
				
				// A single Disconnect serves every connected path that did not already return
				// after the definitions failure.
				this.GetPrinter().Disconnect();
			}
			else
			{
				// Connect failed, so every item is failed with the connect message.
				foreach (AccessRestriction arAccessUrl in arList)
				{
					CreateResult(arAccessUrl.Attributes, Properties.Resources.STR_XML_RESULT_NAME_ADD, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_NAME_ADD, result);
				}
			}
		}
		
		/// <summary>
		/// プリンター内に設定されているCAPMログイン名のうち、
		/// ArAccessUrlにて渡されたコレクションに含まれるCAPMログイン名情報の内容を変更します。
		/// </summary>
		/// <param name="arList">NameModifyがModifyの制限値が設定された制限情報のリスト</param>
		public override void ModifyList(List<AccessRestriction> arList)
		{
			// Same feature gate as the other list operations.
			if (!this.printer.IsJaVersionbitEnable((int)eJaFeatures.CapmExtension) || arList.Count == 0)
			{
				return;
			}

			string result = string.Empty;

			// One session covers the definitions read, the first save and any re-creation round.
			// The early return and the normal end both disconnect.
			result = this.GetPrinter().Connect();
			if (result == string.Empty)
			{
				//CAPMログイン名登録情報の作成
				List<CapmLoginName> capmLoginNames = new List<CapmLoginName>();
				List<AclRegistration> aclRegistrationList;
				// Definitions are required to build the attributes. Without them every item fails
				// and the method returns after disconnecting.
				try
				{
					aclRegistrationList = GetAclRestriction(false);
				}
				catch (Exception exception)
				{
					if (exception is GaiaException)
					{
						result = ((GaiaException)exception).GetErrorMsg();
					}

					foreach (AccessRestriction arAccessUrl in arList)
					{
						CreateResult(arAccessUrl.Attributes, Properties.Resources.STR_XML_RESULT_NAME_MODIFY, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_NAME_MODIFY, result);
					}

					this.GetPrinter().Disconnect();
					return;
				}

				// Items without the modify key are skipped and get no result on the connected
				// path.
				foreach (AccessRestriction arAccessUrl in arList)
				{
					if (arAccessUrl.Attributes.ContainsKey(Properties.Resources.STR_XML_NAME_MODIFY))
					{
						//ここでエラーが出る時は設定値そのものがエラーが出ているので、単純に処理をする
						CapmLoginName capmLoginName;
						// A name the constructor rejects fails only its own item; the remaining
						// items still go ahead.
						try
						{
							capmLoginName = new CapmLoginName(arAccessUrl.Attributes[Properties.Resources.STR_XML_NAME_MODIFY], this.printer.GetPrinter().GetBasicProperty(Properties.Resources.STR_XML_IP));
						}
						catch
						{
							// The constructor's exception text is not kept. The item fails with an
							// empty message.
							this.CreateResult(arAccessUrl.Attributes, Properties.Resources.STR_XML_RESULT_NAME_MODIFY, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_NAME_MODIFY, string.Empty);
							continue;
						}
						// The request values are converted with the definitions. The override
						// below edits these converted entries before they are set on the name
						// object.
						List<AclRegistration> setAclRegistrations = XmlUtility.GetInstance().ConvertDictionaryToAclRegistration(arAccessUrl.Attributes, aclRegistrationList);
                        // For a reserved name under the PIN print policy, the print and color
                        // permissions are forced on, whatever the request asked for.
                        if (this.printer.IsReservedRestriction(Properties.Resources.STR_XML_LOGIN, arAccessUrl.Attributes[Properties.Resources.STR_XML_NAME_MODIFY]) && this.printer.PrintPolicyStatus == Properties.Resources.STR_XML_POLICYPIN)
                        {
                            foreach (AclRegistration setAclRegistration in setAclRegistrations)
                            {
                                if (setAclRegistration.GetName() == Properties.Resources.STR_PCPRINT || setAclRegistration.GetName() == Properties.Resources.STR_PRINT)
                                {
                                    setAclRegistration.SetValue(Properties.Resources.STR_ON);
                                }
                                else if (setAclRegistration.GetName() == Properties.Resources.STR_PCPRINTCOLOR || setAclRegistration.GetName() == Properties.Resources.STR_COLOR)
                                {
                                    setAclRegistration.SetValue(Properties.Resources.STR_ON);
                                }
                            }
                        }

						foreach (AclRegistration setAclRegistration in setAclRegistrations)
						{
							capmLoginName.SetAttribute(setAclRegistration.GetName(), setAclRegistration.GetValue());
						}

						// Only names that were built reach the save list, so an item that failed
						// construction gets exactly one result.
						capmLoginNames.Add(capmLoginName);
					}
				}

				//CAPMログイン名登録情報の更新
				if (capmLoginNames.Count > 0)
				{
					// The first save updates every built name in one call, and its outcome decides
					// whether any re-creation is attempted.
					bool isSucceeded = true;
					string exMessage = string.Empty;
					List<KeyValuePair<string, string>> results = null;
					try
					{
						results =
							Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.SaveCapmLoginName(printer.GetPrinter(), capmLoginNames);
					}
					catch(Exception exception)
					{
						isSucceeded = false;
						if (exception is GaiaException)
						{
							exMessage = ((GaiaException)exception).GetErrorMsg();
						}
					}

					// A save that did not throw and returned null means every name was updated, so
					// each matched item is marked succeeded.
					if (isSucceeded && results == null)
					{
						foreach (AccessRestriction arAccessUrl in arList)
						{
							CapmLoginName cln = null;
							try
							{
								cln = capmLoginNames.Find(delegate(CapmLoginName clnParam)
								{
									return arAccessUrl.Attributes.ContainsKey(Properties.Resources.STR_XML_NAME_MODIFY) && arAccessUrl.Attributes[Properties.Resources.STR_XML_NAME_MODIFY] == clnParam.GetName();
								});
							}
							catch
							{
								cln = null;
							}
							if (cln != null)
							{
								CreateResult(arAccessUrl.Attributes, Properties.Resources.STR_XML_RESULT_NAME_MODIFY, Properties.Resources.STR_XML_SUCCEEDED, Properties.Resources.STR_XML_EXCEPTION_NAME_MODIFY, exMessage);
							}
						}
					}
					else if ( !isSucceeded )
					{
						// A thrown save fails all built items at once, and no re-creation is
						// attempted on this path.
						foreach ( AccessRestriction arAccessUrl in arList )
						{
							CapmLoginName cln = null;
							try
							{
								cln = capmLoginNames.Find(delegate(CapmLoginName clnParam)
								{
									return arAccessUrl.Attributes.ContainsKey(Properties.Resources.STR_XML_NAME_MODIFY) && arAccessUrl.Attributes[Properties.Resources.STR_XML_NAME_MODIFY] == clnParam.GetName();
								});
							}
							catch
							{
								cln = null;
							}
							if ( cln != null)
							{
								CreateResult(arAccessUrl.Attributes, Properties.Resources.STR_XML_RESULT_NAME_MODIFY, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_NAME_MODIFY, exMessage);
							}
						}
					}
					else
					{
						// Stays empty unless the re-creation add call throws a GaiaException.
						string addMessage = string.Empty;
						// Filled in the order of the save list. It drives both the add call and
						// the final check for names the printer did not return.
						List<string> nameAddValues = new List<string>();

						//結果プロパティを追加
						foreach (CapmLoginName cln in capmLoginNames)
						{
							bool isSuccess = false;
							string Result = string.Empty;
							// Same rule as the other save results: a matching key means the change
							// failed for this name, and no key means it succeeded.
							foreach (KeyValuePair<string, string> kv in results)
							{
								if (kv.Key == cln.GetName())
								{
									isSuccess = true;
									Result = kv.Value;
									break;
								}
							}

							AccessRestriction arAccessUrl = null;
							try
							{
								arAccessUrl = arList.Find(delegate(AccessRestriction arParam)
								{
									return arParam.Attributes[Properties.Resources.STR_XML_NAME_MODIFY] == cln.GetName();
								});
							}
							catch
							{
								arAccessUrl = null;
							}
							if (arAccessUrl != null)
							{
								// Names missing from the results succeeded. A failed non-reserved
								// name is not reported yet but queued for re-creation. A failed
								// reserved name is reported as failed at once, because reserved
								// names are never re-created.
								if (!isSuccess)
								{
									// This success carries exMessage, which is empty here because
									// the first save did not throw.
									CreateResult(arAccessUrl.Attributes, Properties.Resources.STR_XML_RESULT_NAME_MODIFY, Properties.Resources.STR_XML_SUCCEEDED, Properties.Resources.STR_XML_EXCEPTION_NAME_MODIFY, exMessage);
								}
								else if (!this.printer.IsReservedRestriction(Properties.Resources.STR_XML_LOGIN, arAccessUrl.Attributes[Properties.Resources.STR_XML_NAME_MODIFY]))
								{
									//変更に失敗した予約名以外のCAPMログイン名は作成し直す
									nameAddValues.Add(arAccessUrl.Attributes[Properties.Resources.STR_XML_NAME_MODIFY]);
								}
								else
								{
									CreateResult(arAccessUrl.Attributes, Properties.Resources.STR_XML_RESULT_NAME_MODIFY, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_NAME_MODIFY, Result);
								}
							}
						}

						// Re-creation is a second round trip: add the names, then save attributes
						// onto what the printer returned. Each step reports its own message
						// (addMessage, addSaveMessage) so the right text reaches each item.
						if (nameAddValues.Count > 0)
						{
							List<CapmLoginName> addedLoginNames = null;
							try
							{
								// If this call throws, addedLoginNames stays null and every queued
								// name goes to the last branch, where it fails with addMessage.
								addedLoginNames = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.AddCapmLoginName(printer.GetPrinter(), nameAddValues);
							}
							catch (Exception exception)
							{
								if (exception is GaiaException)
								{
									addMessage = ((GaiaException)exception).GetErrorMsg();
								}
							}

							// Attributes are applied only to names the printer returned. They are
							// matched back to request items by name.
							if (addedLoginNames != null && addedLoginNames.Count > 0)
							{
								//作成したCAPMログイン名に属性を設定する
								foreach (CapmLoginName cln in addedLoginNames)
								{
									AccessRestriction arAccessUrl = null;
									try
									{
										arAccessUrl = arList.Find(delegate(AccessRestriction arParam)
										{
											return arParam.Attributes[Properties.Resources.STR_XML_NAME_MODIFY] == cln.GetName();
										});
									}
									catch
									{
										arAccessUrl = null;
									}
									if (arAccessUrl != null)
									{
										// The same request values and definitions as in the first
										// attempt are converted again and set on the object the
										// printer returned.
										List<AclRegistration> ars = XmlUtility.GetInstance().ConvertDictionaryToAclRegistration(arAccessUrl.Attributes, aclRegistrationList);
										foreach (AclRegistration ar in ars)
										{
											cln.SetAttribute(ar.GetName(), ar.GetValue());
										}
									}
								}

								bool isAddSucceeded = true;
								string addSaveMessage = string.Empty;
								List<KeyValuePair<string, string>> addResults = null;
								try
								{
									addResults =
										Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.SaveCapmLoginName(printer.GetPrinter(), addedLoginNames);
								}
								catch (Exception exception)
								{
									isAddSucceeded = false;
									if (exception is GaiaException)
									{
										addSaveMessage = ((GaiaException)exception).GetErrorMsg();
									}
								}

								// Outcome of saving the re-created names: a null result means all
								// succeeded, and a thrown exception fails them all.
								if (isAddSucceeded && addResults == null)
								{
									foreach (AccessRestriction arAccessUrl in arList)
									{
										CapmLoginName cln = null;
										try
										{
											cln = addedLoginNames.Find(delegate(CapmLoginName clnParam)
											{
												return arAccessUrl.Attributes.ContainsKey(Properties.Resources.STR_XML_NAME_MODIFY) && arAccessUrl.Attributes[Properties.Resources.STR_XML_NAME_MODIFY] == clnParam.GetName();
											});
										}
										catch
										{
											cln = null;
										}
										if (cln != null)
										{
											CreateResult(arAccessUrl.Attributes, Properties.Resources.STR_XML_RESULT_NAME_MODIFY, Properties.Resources.STR_XML_SUCCEEDED, Properties.Resources.STR_XML_EXCEPTION_NAME_MODIFY, addSaveMessage);
										}
									}
								}
								else if (!isAddSucceeded)
								{
									foreach (AccessRestriction arAccessUrl in arList)
									{
										CapmLoginName cln = null;
										try
										{
											cln = addedLoginNames.Find(delegate(CapmLoginName clnParam)
											{
												return arAccessUrl.Attributes.ContainsKey(Properties.Resources.STR_XML_NAME_MODIFY) && arAccessUrl.Attributes[Properties.Resources.STR_XML_NAME_MODIFY] == clnParam.GetName();
											});
										}
										catch
										{
											cln = null;
										}
										if (cln != null)
										{
											CreateResult(arAccessUrl.Attributes, Properties.Resources.STR_XML_RESULT_NAME_MODIFY, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_NAME_MODIFY, addSaveMessage);
										}
									}
								}
								else
								{
									foreach (CapmLoginName cln in addedLoginNames)
									{
										bool isSuccess = false;
										string Result = string.Empty;
										// A key in the second save's results marks the re-created
										// name as failed; no key means success.
										foreach (KeyValuePair<string, string> kv in addResults)
										{
											if (kv.Key == cln.GetName())
											{
												isSuccess = true;
												Result = kv.Value;
												break;
											}
										}

										AccessRestriction arAccessUrl = null;
										try
										{
											arAccessUrl = arList.Find(delegate(AccessRestriction arParam)
											{
												return arParam.Attributes[Properties.Resources.STR_XML_NAME_MODIFY] == cln.GetName();
											});
										}
										catch
										{
											arAccessUrl = null;
										}
										if (arAccessUrl != null)
										{
											// Example: re-created "a" with no pair in addResults
											// is marked succeeded, while a pair ("a","msg") marks
											// it failed with "msg".
											if (!isSuccess)
											{
												CreateResult(arAccessUrl.Attributes, Properties.Resources.STR_XML_RESULT_NAME_MODIFY, Properties.Resources.STR_XML_SUCCEEDED, Properties.Resources.STR_XML_EXCEPTION_NAME_MODIFY, addSaveMessage);
											}
											else
											{
												CreateResult(arAccessUrl.Attributes, Properties.Resources.STR_XML_RESULT_NAME_MODIFY, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_NAME_MODIFY, Result);
											}
										}
									}

									//作成されなかったCAPMログイン名は失敗
									foreach (string nameAdd in nameAddValues)
									{
										// Here the add call did not throw, so addMessage is empty
										// and a name the printer did not return fails with no
										// message text.
										CapmLoginName cln = null;
										try
										{
											cln = addedLoginNames.Find(delegate(CapmLoginName clnParam)
											{
												return clnParam.GetName() == nameAdd;
											});
										}
										catch
										{
											cln = null;
										}
										if (cln == null)
										{
											AccessRestriction arAccessUrl = null;
											try
											{
												arAccessUrl = arList.Find(delegate(AccessRestriction arParam)
												{
													return arParam.Attributes[Properties.Resources.STR_XML_NAME_MODIFY] == nameAdd;
												});
											}
											catch
											{
												arAccessUrl = null;
											}
											if (arAccessUrl != null)
											{
												CreateResult(arAccessUrl.Attributes, Properties.Resources.STR_XML_RESULT_NAME_MODIFY, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_NAME_MODIFY, addMessage);
											}
										}
									}
								}
							}
							else
							{
								// Reached when the add call threw or returned no names. Every
								// queued name fails with addMessage, which is empty when no names
								// came back.
								foreach (string nameAdd in nameAddValues)
								{
									AccessRestriction arAccessUrl = null;
									try
									{
										arAccessUrl = arList.Find(delegate(AccessRestriction arParam)
										{
											return arParam.Attributes[Properties.Resources.STR_XML_NAME_MODIFY] == nameAdd;
										});
									}
									catch
									{
										arAccessUrl = null;
									}
									if (arAccessUrl != null)
									{
										CreateResult(arAccessUrl.Attributes, Properties.Resources.STR_XML_RESULT_NAME_MODIFY, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_NAME_MODIFY, addMessage);
									}
								}
							}
						}
					}
				}

				this.GetPrinter().Disconnect();
			}
			else
			{
				// Connect failed, so every item is failed with the connect message.
				foreach (AccessRestriction arAccessUrl in arList)
				{
					CreateResult(arAccessUrl.Attributes, Properties.Resources.STR_XML_RESULT_NAME_MODIFY, Properties.Resources.STR_XML_FAILED, Properties.Resources.STR_XML_EXCEPTION_NAME_MODIFY, result);
				}
			}
		}

		/// <summary>
		/// 対象プリンターを指定してCapmLoginManagerを初期化します。
		/// </summary>
		/// <param name="prn">対象プリンター</param>
		public CapmLoginManager(TargetPrinter prn) : base(prn)
		{
			// The base constructor also receives prn; the field is set again here only when prn is
			// not null.
			if (prn != null)
			{
				printer = prn;
			}
		}
    }
}
