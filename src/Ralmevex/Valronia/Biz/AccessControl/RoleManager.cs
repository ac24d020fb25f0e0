/*
 * Manages printer roles and the LDAP setup by translating between device web-service responses and
 * AccessRestriction entries. The LDAP setup maps LDAP attributes to device user fields and LDAP
 * values to roles. Each entry's Attributes dictionary holds plain strings and XML text. Reads fill
 * three per-instance caches: the supported-permission element, the LDAP setup entry and the
 * inherited restrictions list. Each is reloaded only while empty, or on request for the permission
 * definition. The batch writers (ModifyLdapAuthSetupList, DeleteList, AddList and ModifyList) take
 * entries carrying request keys and act only in the standard API mode. They wrap device calls in
 * WSConnect and WSDisconnect and write each outcome back onto the requesting entry through
 * CreateResult. GetPermissionDefinition feeds both CreateAccessRestrictionFromRoleInfo and the
 * reserved-role reset in DeleteList, and IsPermissionSupportedOnlyAdmin limits what non-admin
 * roles receive.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;

using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.JobAccount;
using Ralmevex.Valronia.Biz.Printer;
using Ralmevex.Valronia.Biz.Setting;
using Ralmevex.Valronia.Biz.SystemMonitor;
using Ralmevex.Valronia.Biz.User;
using Ralmevex.Valronia.Biz.AccessControl.Properties;
using SxpSoap.sxp;

namespace Ralmevex.Valronia.Biz.AccessControl
{
    /// <summary>
    ///  ロール管理クラス
    ///  ロール情報管理
    ///  LDAPユーザ属性の射影設定・ロール分配設定管理
    /// </summary>
    public class RoleManager : UserManager
    {
        #region アトリビュート

        /// <summary>
        ///  ロール対象権限のXMLデータ格納アトリビュート
        /// </summary>
        private XmlElement permissionDefinition;

        /// <summary>
        ///  LDAP認証情報のアクセス制限クラスを格納するアトリビュート
        /// </summary>
        private AccessRestriction ldapAuthSetup;

        #endregion

        /// <summary>
        ///   リストの上限値を取得する
        /// </summary>
        /// <returns>上限値を返す</returns>
        public override int GetUpperLimit()
        {
            // Zero means no limit has been set yet, so the default of 100 is stored on first use
            // and returned from then on.
            if( this.upperLimit == 0 )
            {
                // The default is written into the field rather than only returned, so code that
                // reads upperLimit directly after the first call already sees 100. A nonzero value
                // set anywhere else is kept, because this branch runs only while the field is
                // exactly zero.
                this.upperLimit = 100;
            }
            // Any nonzero value is passed through unchanged, including a negative one. Only the
            // exact value zero is replaced by the default.
            return upperLimit;
        }

        /// <summary>
        ///   ロール対象権限のXMLデータを取得する
        /// </summary>
        /// <param name="bSyncronize">ロール対象権限同期の可否</param>
        /// <returns>ロール対象権限を表すXMLのXmlElement</returns>
        public XmlElement GetPermissionDefinition( bool bSyncronize )
        {
            // A cached definition is reused unless the caller forces a refresh. A refresh always
            // goes to the device, even when the database already has a copy.
            if( this.permissionDefinition == null || bSyncronize )
            {
                // The database copy is keyed by the printer ID in invariant-culture form, so the
                // key text does not depend on the current thread culture.
                XmlElement spDef = DatabaseAccessor.GetInstance().GetXmlData(
                                                        Resources.STR_XML_PRINTERSETTING,
                                                        this.printer.PrinterID.ToString( CultureInfo.InvariantCulture ),
                                                        Resources.STR_XML_SUPPORTEDPERMISSIONS,
                                                        null,
                                                        null
                                                              );
                // ロール対象権限のXMLデータがデータベースに存在しないか、強制同期が指定された場合
                if( spDef == null || bSyncronize )
                {
                    // プリンタからロール対象権限を取得する
                    string connectErrMsg = Constants.STR_EMPTY;
                    // This stays null when WSConnect returns a message, because the request is
                    // then skipped. That leads to the null return in the else branch below, and
                    // the cache is not touched.
                    SxpSoap.sxp.getPermissionDefinitionListResponse res = null;
                    try
                    {
                        // An empty returned string is the only success signal from the connect.
                        // Any other text skips the request without throwing. An exception from the
                        // connect itself goes to the catch below instead.
                        connectErrMsg = this.printer.WSConnect();
                        if( connectErrMsg == Constants.STR_EMPTY )
                        {
                            // Only one request is made, for entries 1 to 100. Any definitions past
                            // the hundredth are not part of the result.
                            res = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.getPermissionDefinitionList(
                                                                                            this.printer.GetPrinter(),
                                                                                            1u,
                                                                                            100u
                                                                                                        );
                            // The disconnect is reached only when the call returns normally. If
                            // the call throws, control goes straight to the catch.
                            this.printer.WSDisconnect();
                        }
                    }
                    catch( Exception ex )
                    {
                        if( ex is GaiaException )
                        {
                            // A GaiaException carries its own message text. Every other exception
                            // type is mapped to the generic web-service connection error resource.
                            // The same mapping is repeated after every device call in this class.
                            connectErrMsg = ( (GaiaException) ex ).GetErrorMsg();
                        }
                        else
                        {
                            connectErrMsg = Resources.STR_XML_JA_WSCONNECTERR;
                        }
                        // On a connection failure the method returns null but leaves any earlier
                        // cached definition in the field. A later call with false can then still
                        // return that older definition.
                        return null;
                    }
                    // Since exceptions have already returned, res can only be null here when the
                    // connect message was non-empty. A non-null response still needs result true
                    // before anything is cached.
                    if( res != null && res.result )
                    {
                        // DBに保存するXMLの作成
                        XmlDocument targetDoc = new XmlDocument();
                        // The root element is built in a new document that is used only here. This
                        // method does not write the new definition to the database; it only keeps
                        // it in the field.
                        spDef = targetDoc.CreateElement( Resources.STR_XML_SUPPORTEDPERMISSIONS );
                        // An empty definitionList gives an empty root element, and that element is
                        // still cached. CreateAccessRestrictionFromRoleInfo and DeleteList check
                        // ChildNodes.Count, so they then behave as if no permissions were
                        // supported.
                        foreach( SxpSoap.sxp.PermissionDefinitionType pDef in res.definitionList )
                        {
                            // One child element is created per device definition, in the order the
                            // device returned them. Duplicate names from the device would give
                            // duplicate children, because nothing here merges them.
                            XmlElement permissionElement = targetDoc.CreateElement( Resources.STR_XML_SUPPORTEDPERMISSION );
                            // Each supported permission is stored as an element whose ID attribute
                            // holds the device permission name.
                            // CreateAccessRestrictionFromRoleInfo and DeleteList read the same
                            // attribute back.
                            permissionElement.SetAttribute( Resources.STR_XML_ID,  pDef.permissionName );
                            // The description is kept as a second attribute on the same element.
                            // The methods in this class that walk the definition read only the ID
                            // attribute.
                            permissionElement.SetAttribute( Resources.STR_XML_DESCRIPTION, pDef.description );
                            spDef.AppendChild( permissionElement );
                        }
                        // Later calls receive this same element instance, not a copy. A caller
                        // that changes it therefore changes what every later caller sees, until
                        // the next successful refresh or database load replaces the field.
                        this.permissionDefinition = spDef;
                    }
                    else
                    {
                        // A device answer with result false also yields null, and the cache stays
                        // as it was.
                        return null;
                    }
                }
                else
                {
                    // On the database path the stored element is cached as it is, with no check of
                    // its child count. An empty stored list is cached just like a full one.
                    this.permissionDefinition = spDef;
                }
            }
            // This point is reached for a cache hit, a database load or a successful device read.
            // Every failure path has already returned null.
            return this.permissionDefinition;
        }

        /// <summary>
        ///   LDAP認証情報の変更処理
        /// </summary>
        /// <param name="ar">アクセス制限クラス</param>
        /// <param name="key">処理させるトークン</param>
        /// <param name="resultkey">処理結果格納のトークン</param>
        /// <param name="exceptionkey">例外格納のトークン</param>
        public void SetLdapInternalAttrMap( AccessRestriction ar, string key, string resultkey, string exceptionkey )
        {
            // An entry without this key is left untouched: no device call is made and neither the
            // result key nor the exception key is written. This lets ModifyLdapAuthSetupList call
            // all six field updates on every entry, with only the fields the entry names taking
            // effect.
            if( ar.Attributes.ContainsKey( key ) )
            {
                // This starts empty and is reset by the connect below. On a plain success the
                // success result is therefore recorded with an empty message.
                string connectErrMsg = Constants.STR_EMPTY;
                // Both responses start null. Whether each is still null after the try is how the
                // outcome logic below tells which calls actually ran.
                SxpSoap.sxp.setLdapInternalAttrMapResponse setLdapInternalAttrMapRes = null;
                SxpSoap.sxp.clearLdapInternalAttrMapResponse clearLdapInternalAttrMapRes = null;
                // This is left unassigned on purpose. Every branch of the key chain below either
                // assigns it or returns, which C# definite assignment requires before it is passed
                // to the device calls.
                SxpSoap.sxp.UserInternalAttrType attrType;
                // Each accepted key maps to exactly one device user field. ModifyLdapAuthSetupList
                // calls this once per field with the matching key.
                if( key == Resources.STR_XML_DISPLAYNAME_MODIFY )
                {
                    attrType = UserInternalAttrType.displayName;
                }
                else if( key == Resources.STR_XML_MAILADDRESS_MODIFY )
                {
                    attrType = UserInternalAttrType.mail;
                }
                else if( key == Resources.STR_XML_LANGUAGE_MODIFY )
                {
                    attrType = UserInternalAttrType.preferredLanguage;
                }
                else if( key == Resources.STR_XML_GROUP_MODIFY )
                {
                    // The group key targets the device department field. AcquireLdapAuthSetup uses
                    // the same pairing in reverse, storing department under the group key, so a
                    // value read from there and sent back here lands in the same field.
                    attrType = UserInternalAttrType.department;
                }
                else if( key == Resources.STR_XML_CARDINFO_MODIFY )
                {
                    attrType = UserInternalAttrType.cardInformation;
                }
                else if( key == Resources.STR_XML_ASSIGNEDPIN_MODIFY )
                {
                    attrType = UserInternalAttrType.assignedPin;
                }
                else
                {
                    // A key outside the six known ones returns without recording any result on the
                    // entry.
                    return;
                }

                // Only one connection is opened per field. For an empty value, both the null set
                // and the possible clear run on it before the single disconnect.
                try
                {
                    connectErrMsg = this.printer.WSConnect();
                    if( connectErrMsg == Constants.STR_EMPTY )
                    {
                        // An empty value means the mapping should be removed. The code first sends
                        // a set with a null attribute, and uses the explicit clear call only when
                        // the device rejects that set as an invalid argument.
                        if( ar.Attributes[ key ] == Constants.STR_EMPTY )
                        {
                            // 空文字の場合はClearを使用する
                            setLdapInternalAttrMapRes = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.setLdapInternalAttrMap(
                                                                                                this.printer.GetPrinter(),
                                                                                                attrType,
                                                                                                null
                                                                                                                 );
                            // The clear call is made only when the error reason is exactly
                            // invalid-argument. Any other failure of the null set is reported as
                            // is.
                            if( setLdapInternalAttrMapRes != null &&
                                !setLdapInternalAttrMapRes.result &&
                                XmlUtility.GetInstance().GetOpenAPIErrorReason(
                                                         setLdapInternalAttrMapRes.errorReason.Value
                                                      ) == Resources.STR_XML_INVALIDARGUMENT )
                            {
                                // The rejected set response is kept rather than replaced. The
                                // outcome logic below first sees result false on it and only then
                                // looks at this clear response.
                                clearLdapInternalAttrMapRes = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.clearLdapInternalAttrMap(
                                                                                                          this.printer.GetPrinter(),
                                                                                                          attrType
                                                                                                                              );
                            }
                        }
                        else
                        {
                            // A non-empty value is passed through as the LDAP attribute name for
                            // this device field. No clear is attempted on this path, whatever the
                            // set returns.
                            setLdapInternalAttrMapRes = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.setLdapInternalAttrMap(
                                                                                                this.printer.GetPrinter(),
                                                                                                attrType,
                                                                                                ar.Attributes[ key ]
                                                                                                                         );
                        }
                        // This is skipped when any call above throws, because the catch below does
                        // not disconnect.
                        this.printer.WSDisconnect();
                    }
                }
                catch( Exception ex )
                {
                    if( ex is GaiaException )
                    {
                        connectErrMsg = ( (GaiaException) ex ).GetErrorMsg();
                    }
                    else
                    {
                        connectErrMsg = Resources.STR_XML_JA_WSCONNECTERR;
                    }
                }

                // A null set response means the connection failed or the call threw. In that case
                // the connection message, or an empty string, is recorded as a failure.
                if( setLdapInternalAttrMapRes != null )
                {
                    // When the set succeeds it decides the outcome alone. An accepted null set
                    // means no clear was sent, so clearLdapInternalAttrMapRes is still null and is
                    // not consulted.
                    if( setLdapInternalAttrMapRes.result )
                    {
                        // The outcome goes to CreateResult along with the entry's own attribute
                        // dictionary and the per-field result and exception keys. Each of the six
                        // fields therefore has its own pair of outcome keys on the same entry.
                        this.CreateResult(
                                             ar.Attributes,
                                             resultkey,
                                             Resources.STR_XML_SUCCEEDED,
                                             exceptionkey,
                                             connectErrMsg
                                         );
                    }
                    else
                    {
                        // A non-null clear response exists only when the null set was rejected as
                        // an invalid argument. The clear result then decides the outcome in place
                        // of the set result.
                        if( clearLdapInternalAttrMapRes != null )
                        {
                            // This is reached only for an empty value whose null set was rejected
                            // as an invalid argument and whose clear call returned a response.
                            if( clearLdapInternalAttrMapRes.result )
                            {
                                this.CreateResult(
                                                     ar.Attributes,
                                                     resultkey,
                                                     Resources.STR_XML_SUCCEEDED,
                                                     exceptionkey,
                                                     connectErrMsg
                                                 );
                            }
                            else
                            {
                                // On a failed clear the recorded reason comes from the clear
                                // response, not from the rejected set.
                                connectErrMsg = XmlUtility.GetInstance().GetOpenAPIErrorReason( clearLdapInternalAttrMapRes.errorReason.Value );
                                this.CreateResult(
                                                    ar.Attributes,
                                                    resultkey,
                                                    Resources.STR_XML_FAILED,
                                                    exceptionkey,
                                                    connectErrMsg
                                                 );
                            }
                        }
                        else
                        {
                            // This is reached for a rejected non-empty set, or for a rejected null
                            // set whose reason was anything other than invalid argument. The set's
                            // own reason text is recorded.
                            connectErrMsg = XmlUtility.GetInstance().GetOpenAPIErrorReason( setLdapInternalAttrMapRes.errorReason.Value );
                            this.CreateResult(
                                                ar.Attributes,
                                                resultkey,
                                                Resources.STR_XML_FAILED,
                                                exceptionkey,
                                                connectErrMsg
                                             );
                        }
                    }
                }
                else
                {
                    // When the connection succeeded but the set call itself returned null, the
                    // recorded failure message is still empty, because connectErrMsg was reset by
                    // the successful connect.
                    this.CreateResult(
                                         ar.Attributes,
                                         resultkey,
                                         Resources.STR_XML_FAILED,
                                         exceptionkey,
                                         connectErrMsg
                                     );
                }
            }
        }

        /// <summary>
        ///   Get LDAP auth setup info
        /// </summary>
        /// <returns>アクセス制限クラスのリスト</returns>
        public AccessRestriction AcquireLdapAuthSetup()
        {
            // The setup is built once per manager instance and then returned unchanged on every
            // later call. The field is assigned only after both device reads succeed, and nothing
            // in this class clears it. A failed first attempt leaves it null, so the next call
            // tries the device again.
            if( this.ldapAuthSetup == null )
            {
                // LDAP認証情報の取得
                string connectErrMsg = Constants.STR_EMPTY;
                // The attribute map and the role-mapping list are fetched over two separate
                // connections. A failure in either one discards the whole result.
                SxpSoap.sxp.getLdapInternalAttrMapResponse getLdapInternalAttrMapRes = null;
                try
                {
                    // The first connection reads only the attribute map. It is closed before the
                    // role-mapping list is requested.
                    connectErrMsg = this.printer.WSConnect();
                    if( connectErrMsg == Constants.STR_EMPTY )
                    {
                        getLdapInternalAttrMapRes = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.getLdapInternalAttrMap(
                                                                                            this.printer.GetPrinter()
                                                                                                                 );
                        // This is skipped when getLdapInternalAttrMap throws, because control goes
                        // straight to the catch.
                        this.printer.WSDisconnect();
                    }
                }
                catch( Exception ex )
                {
                    if( ex is GaiaException )
                    {
                        connectErrMsg = ( (GaiaException) ex ).GetErrorMsg();
                    }
                    else
                    {
                        connectErrMsg = Resources.STR_XML_JA_WSCONNECTERR;
                    }
                    // While the cache is still empty, the field is null here, so every failure
                    // exit in this method returns null.
                    return this.ldapAuthSetup;
                }
                // A null response here means the connect returned a message, so the request was
                // never sent. A response with result false has its reason read into connectErrMsg
                // before the same null return.
                if( getLdapInternalAttrMapRes != null )
                {
                    if( !getLdapInternalAttrMapRes.result )
                    {
                        connectErrMsg = XmlUtility.GetInstance().GetOpenAPIErrorReason( getLdapInternalAttrMapRes.errorReason.Value );
                        return this.ldapAuthSetup;
                    }
                }
                else
                {
                    return this.ldapAuthSetup;
                }
                // LDAP認証情報に対応するロールマッピング情報の取得
                SxpSoap.sxp.getLdapRoleMappingListResponse getLdapRoleMappingListRes = null;
                try
                {
                    // The second connection is opened fresh, because the first was closed right
                    // after the map call.
                    connectErrMsg = this.printer.WSConnect();
                    if( connectErrMsg == Constants.STR_EMPTY )
                    {
                        // The role-mapping list is requested as a single page of entries 1 to
                        // 5000. No further pages are fetched.
                        getLdapRoleMappingListRes = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.getLdapRoleMappingList(
                                                                                                this.printer.GetPrinter(),
                                                                                                1u,
                                                                                                5000u
                                                                                                                    );
                        this.printer.WSDisconnect();
                    }
                }
                catch( Exception ex )
                {
                    if( ex is GaiaException )
                    {
                        connectErrMsg = ( (GaiaException) ex ).GetErrorMsg();
                    }
                    else
                    {
                        connectErrMsg = Resources.STR_XML_JA_WSCONNECTERR;
                    }
                    return this.ldapAuthSetup;
                }
                // This uses the same checks as the map response: null, or result false, returns
                // the still-null cache.
                if( getLdapRoleMappingListRes != null )
                {
                    if( !getLdapRoleMappingListRes.result )
                    {
                        connectErrMsg = XmlUtility.GetInstance().GetOpenAPIErrorReason( getLdapRoleMappingListRes.errorReason.Value );
                        return this.ldapAuthSetup;
                    }
                }
                else
                {
                    return this.ldapAuthSetup;
                }

                // The entry is built only after both reads succeed, so the cache never holds a
                // half-filled setup. It is tied to the same printer as the manager.
                AccessRestriction accessRestriction = new AccessRestriction( this.printer );
                // The category marks this entry as the LDAP setup so it can be told apart from
                // role entries, which CreateAccessRestrictionFromRoleInfo tags with the role
                // category.
                accessRestriction.Attributes.Add( Resources.STR_XML_CATEGORY, Resources.STR_XML_LDAPAUTHSETUP );
                // A device attribute with no LDAP attribute mapped is stored as an empty string,
                // never null. This matches SetLdapInternalAttrMap, which treats an empty value as
                // a request to clear.
                foreach( SxpSoap.sxp.LdapInternalAttrMapEntryType probe in getLdapInternalAttrMapRes.map )
                {
                    string attrValue = null;
                    if( probe.ldapAttribute == null )
                    {
                        attrValue = Constants.STR_EMPTY;
                    }
                    else
                    {
                        attrValue = probe.ldapAttribute;
                    }
                    // Internal attributes other than these six are skipped. If the device reports
                    // the same attribute twice, Add would throw on the duplicate key.
                    if( probe.internalAttribute == UserInternalAttrType.cardInformation )
                    {
                        // For example, a device entry that maps cardInformation to an LDAP
                        // attribute called employeeCard stores employeeCard under the card-info
                        // key. An entry with no LDAP attribute stores an empty string under the
                        // same key.
                        accessRestriction.Attributes.Add( Resources.STR_XML_CARDINFO, attrValue );
                    }
                    else if( probe.internalAttribute == UserInternalAttrType.displayName )
                    {
                        accessRestriction.Attributes.Add( Resources.STR_XML_DISPLAYNAME, attrValue );
                    }
                    else if( probe.internalAttribute == UserInternalAttrType.mail )
                    {
                        accessRestriction.Attributes.Add( Resources.STR_XML_MAILADDRESS, attrValue );
                    }
                    else if( probe.internalAttribute == UserInternalAttrType.department )
                    {
                        accessRestriction.Attributes.Add( Resources.STR_XML_GROUP, attrValue );
                    }
                    else if( probe.internalAttribute == UserInternalAttrType.preferredLanguage )
                    {
                        accessRestriction.Attributes.Add( Resources.STR_XML_LANGUAGE, attrValue );
                    }
                    else if( probe.internalAttribute == UserInternalAttrType.assignedPin )
                    {
                        accessRestriction.Attributes.Add( Resources.STR_XML_ASSIGNEDPIN, attrValue );
                    }
                }
                // The cache entries are always present but always empty in this result.
                accessRestriction.Attributes.Add( Resources.STR_XML_CACHEINFO, Constants.STR_EMPTY );
                accessRestriction.Attributes.Add( Resources.STR_XML_CACHEPERIOD, Constants.STR_EMPTY );
                // The rules attribute is added only when the device returns a list. Callers must
                // therefore allow for a missing rules key as well as an empty rules element.
                if( getLdapRoleMappingListRes.ldapRoleMappingList != null )
                {
                    // The rules are built in a separate document and stored as an XML string,
                    // because Attributes holds only string values. Readers parse the string back,
                    // as ModifyLdapAuthSetupList does with ConvertStringToXmlElement.
                    XmlDocument ldapRoleMappingDoc = new XmlDocument();
                    XmlElement ldapRoleMappingRules = ldapRoleMappingDoc.CreateElement( Resources.STR_XML_RULES );
                    // Each rule is written as a key element, a value element and an assigned-role
                    // element with an ID attribute. ModifyLdapAuthSetupList parses rules back from
                    // this same shape.
                    foreach( SxpSoap.sxp.LdapRoleMappingEntryType probe in getLdapRoleMappingListRes.ldapRoleMappingList )
                    {
                        // For example, a device entry with key department, value Sales and role
                        // Editors becomes a rule holding a key element with text department, a
                        // value element with text Sales, and an assigned-role element whose ID is
                        // Editors.
                        XmlElement ldapRoleMappingRule = ldapRoleMappingDoc.CreateElement( Resources.STR_XML_RULE );
                        XmlElement ldapRoleMappingKey = ldapRoleMappingDoc.CreateElement( Resources.STR_XML_LDAPKEY );
                        // Null strings from the device are written as empty text, so a rule always
                        // has all three children.
                        if( probe.ldapAttrKey == null )
                        {
                            ldapRoleMappingKey.InnerText = Constants.STR_EMPTY;
                        }
                        else
                        {
                            ldapRoleMappingKey.InnerText = probe.ldapAttrKey;
                        }
                        ldapRoleMappingRule.AppendChild( ldapRoleMappingKey );
                        XmlElement ldapRoleMappingValue = ldapRoleMappingDoc.CreateElement( Resources.STR_XML_LDAPVALUE );
                        if( probe.ldapAttrValue == null )
                        {
                            ldapRoleMappingValue.InnerText = Constants.STR_EMPTY;
                        }
                        else
                        {
                            ldapRoleMappingValue.InnerText = probe.ldapAttrValue;
                        }
                        ldapRoleMappingRule.AppendChild( ldapRoleMappingValue );
                        XmlElement ldapRoleMappingRole = ldapRoleMappingDoc.CreateElement( Resources.STR_XML_ASSIGNEDROLE );
                        if( probe.roleName == null )
                        {
                            ldapRoleMappingRole.SetAttribute( Resources.STR_XML_ID, Constants.STR_EMPTY );
                        }
                        else
                        {
                            ldapRoleMappingRole.SetAttribute( Resources.STR_XML_ID, probe.roleName );
                        }
                        ldapRoleMappingRule.AppendChild( ldapRoleMappingRole );
                        ldapRoleMappingRules.AppendChild( ldapRoleMappingRule );
                    }
                    // An empty device list still yields a rules element with no children, stored
                    // as its XML text. Only a null list leaves the rules key out entirely.
                    accessRestriction.Attributes.Add( Resources.STR_XML_RULES, ldapRoleMappingRules.OuterXml );
                }
                // The cached entry is handed out by reference on every later call. Changes a
                // caller makes to its Attributes are therefore seen by later callers.
                this.ldapAuthSetup = accessRestriction;
            }
            // The return is null until both reads have once succeeded. After that it is the same
            // cached entry every time.
            return this.ldapAuthSetup;
        }

        /// <summary>
        ///   Update LDAP auth setup info
        /// </summary>
        /// <param name="arList">アクセス制限クラスのリスト</param>
        public void ModifyLdapAuthSetupList( List<AccessRestriction> arList )
        {
            // Nothing is sent unless the printer's API mode is standard, and nothing is done for
            // an empty list. In both cases no results are recorded.
            if( this.printer.OpenApiMode != Resources.STR_XML_STANDARD || arList.Count == 0 )
            {
                // This check happens before any entry is looked at, so in non-standard mode no
                // result or exception key is written on any entry.
                return;
            }

            // Entries are processed strictly in list order. For each entry the fields are sent
            // first, then the rule deletes, then the rule adds. The delete-before-add order lets
            // one entry replace a rule by deleting the old one and adding the new one.
            foreach( AccessRestriction probe in arList )
            {
                // The six field updates are independent. A failure in one is recorded on the entry
                // and does not stop the others or the rule changes.
                this.SetLdapInternalAttrMap(
                                               probe,
                                               Resources.STR_XML_DISPLAYNAME_MODIFY,
                                               Resources.STR_XML_RESULT_DISPLAYNAME_MODIFY,
                                               Resources.STR_XML_EXCEPTION_DISPLAYNAME_MODIFY
                                           );
                this.SetLdapInternalAttrMap(
                                               probe,
                                               Resources.STR_XML_MAILADDRESS_MODIFY,
                                               Resources.STR_XML_RESULT_MAILADDRESS_MODIFY,
                                               Resources.STR_XML_EXCEPTION_MAILADDRESS_MODIFY
                                           );
                this.SetLdapInternalAttrMap(
                                               probe,
                                               Resources.STR_XML_LANGUAGE_MODIFY,
                                               Resources.STR_XML_RESULT_LANGUAGE_MODIFY,
                                               Resources.STR_XML_EXCEPTION_LANGUAGE_MODIFY
                                           );
                this.SetLdapInternalAttrMap(
                                               probe,
                                               Resources.STR_XML_GROUP_MODIFY,
                                               Resources.STR_XML_RESULT_GROUP_MODIFY,
                                               Resources.STR_XML_EXCEPTION_GROUP_MODIFY
                                           );
                this.SetLdapInternalAttrMap(
                                               probe,
                                               Resources.STR_XML_CARDINFO_MODIFY,
                                               Resources.STR_XML_RESULT_CARDINFO_MODIFY,
                                               Resources.STR_XML_EXCEPTION_CARDINFO_MODIFY
                                           );
                // The PIN field is updated last among the six. As with the others, an entry
                // without the matching modify key skips this call entirely.
                this.SetLdapInternalAttrMap(
                                               probe,
                                               Resources.STR_XML_ASSIGNEDPIN_MODIFY,
                                               Resources.STR_XML_RESULT_ASSIGNEDPIN_MODIFY,
                                               Resources.STR_XML_EXCEPTION_ASSIGNEDPIN_MODIFY
                                           );

                // ロールマッピングルールの削除をする
                if( probe.Attributes.ContainsKey( Resources.STR_XML_RULES_DELETE ) )
                {
                    // The delete value is rule XML in the same shape that AcquireLdapAuthSetup
                    // produces. If the text cannot be turned into an element, no delete result is
                    // recorded.
                    XmlElement ldapRoleMappingRulesElement = XmlUtility.GetInstance().ConvertStringToXmlElement(
                                                                             probe.Attributes[ Resources.STR_XML_RULES_DELETE ]
                                                                                                       );
                    if( ldapRoleMappingRulesElement != null )
                    {
                        // This starts true, so a rules element with no children records success
                        // without any device call.
                        bool isDeleteLdapRoleMappingCompleted = true;
                        // One message variable is shared across all rules in the set, and each
                        // connect resets it. The recorded message is therefore the one from the
                        // last rule processed. An accepted not-found on that last rule leaves the
                        // not-found reason text beside a success result.
                        string connectErrMsg = Constants.STR_EMPTY;
                        // Every child of the rules element is cast to XmlElement. Rules text
                        // containing other node kinds, such as whitespace or comments, would fail
                        // the cast.
                        foreach( XmlElement ruleElement in ldapRoleMappingRulesElement.ChildNodes )
                        {
                            if( ruleElement != null )
                            {
                                SxpSoap.sxp.deleteLdapRoleMappingInfoResponse deleteLdapRoleMappingInfoRes = null;
                                // A new entry object is made for every rule, so a field missing
                                // from one rule is never carried over from the rule before it.
                                SxpSoap.sxp.LdapRoleMappingEntryType ldapRoleMappingInfo = new SxpSoap.sxp.LdapRoleMappingEntryType();
                                // Children with unknown names are ignored. A rule missing a child
                                // is sent with that field left at its default.
                                foreach( XmlElement childElement in ruleElement.ChildNodes )
                                {
                                    // Child names are compared exactly, case included, against the
                                    // same resource names that AcquireLdapAuthSetup writes. A
                                    // hand-written rule must use those exact element names.
                                    if( childElement.Name == Resources.STR_XML_LDAPKEY )
                                    {
                                        ldapRoleMappingInfo.ldapAttrKey = childElement.InnerText;
                                    }
                                    else if( childElement.Name == Resources.STR_XML_LDAPVALUE )
                                    {
                                        ldapRoleMappingInfo.ldapAttrValue = childElement.InnerText;
                                    }
                                    else if( childElement.Name == Resources.STR_XML_ASSIGNEDROLE )
                                    {
                                        // GetAttribute returns an empty string, not null, when the
                                        // ID attribute is missing. Such a rule is sent with an
                                        // empty role name.
                                        ldapRoleMappingInfo.roleName = childElement.GetAttribute( Resources.STR_XML_ID );
                                    }
                                }
                                try
                                {
                                    // Each rule gets its own connection. An exception or a null
                                    // response stops the loop, so later rules in the same set are
                                    // not attempted.
                                    connectErrMsg = this.printer.WSConnect();
                                    // A non-empty connect message skips the call and leaves the
                                    // response null. That leads to the null-response branch below,
                                    // which stops the loop.
                                    if( connectErrMsg == Constants.STR_EMPTY )
                                    {
                                        deleteLdapRoleMappingInfoRes = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.deleteLdapRoleMappingInfo(
                                                                                                           this.printer.GetPrinter(),
                                                                                                           ldapRoleMappingInfo
                                                                                                                             );
                                        // This is skipped if deleteLdapRoleMappingInfo throws,
                                        // because the catch handles the exception without
                                        // disconnecting.
                                        this.printer.WSDisconnect();
                                    }
                                }
                                catch( Exception ex )
                                {
                                    if( ex is GaiaException )
                                    {
                                        connectErrMsg = ( (GaiaException) ex ).GetErrorMsg();
                                    }
                                    else
                                    {
                                        connectErrMsg = Resources.STR_XML_JA_WSCONNECTERR;
                                    }
                                    isDeleteLdapRoleMappingCompleted = false;
                                    break;
                                }
                                // Each rule is checked before the next one is sent. Any rejection
                                // other than not-found stops the loop at once.
                                if( deleteLdapRoleMappingInfoRes != null )
                                {
                                    if( !deleteLdapRoleMappingInfoRes.result )
                                    {
                                        connectErrMsg = XmlUtility.GetInstance().GetOpenAPIErrorReason(
                                                                           deleteLdapRoleMappingInfoRes.errorReason.Value
                                                                                              );
                                        // A rule the device reports as not found counts as
                                        // deleted. This lets the same delete be repeated without
                                        // failing.
                                        if( connectErrMsg != Resources.STR_XML_NOTFOUND )
                                        {
                                            isDeleteLdapRoleMappingCompleted = false;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    isDeleteLdapRoleMappingCompleted = false;
                                    break;
                                }
                            }
                        }
                        // For example, take rules A, B and C. If B is reported not found and C
                        // succeeds, the set records success. If B fails for any other reason, C is
                        // never sent and a failure is recorded with B's reason.
                        if( isDeleteLdapRoleMappingCompleted )
                        {
                            this.CreateResult(
                                                 probe.Attributes,
                                                 Resources.STR_XML_RESULT_RULES_DELETE,
                                                 Resources.STR_XML_SUCCEEDED,
                                                 Resources.STR_XML_EXCEPTION_RULES_DELETE,
                                                 connectErrMsg
                                             );
                        }
                        else
                        {
                            this.CreateResult(
                                                 probe.Attributes,
                                                 Resources.STR_XML_RESULT_RULES_DELETE,
                                                 Resources.STR_XML_FAILED,
                                                 Resources.STR_XML_EXCEPTION_RULES_DELETE,
                                                 connectErrMsg
                                             );
                            // A failed rule delete ends the whole method. The add set of this
                            // entry, and every later entry in the list, are left untouched with no
                            // result recorded.
                            return;
                        }
                    }
                }

                // ロールマッピングルールの追加をする
                if( probe.Attributes.ContainsKey( Resources.STR_XML_RULES_ADD ) )
                {
                    // Adds parse the same rule shape as deletes. Unparsable text records no
                    // result.
                    XmlElement ldapRoleMappingRulesElement = XmlUtility.GetInstance().ConvertStringToXmlElement(
                                                                             probe.Attributes[ Resources.STR_XML_RULES_ADD ]
                                                                                                       );
                    if( ldapRoleMappingRulesElement != null )
                    {
                        // As with deletes, this starts true, so an add set with no rule children
                        // records success without contacting the device.
                        bool isAddLdapRoleMappingCompleted = true;
                        // This is shared across the set and reset by each connect, so the recorded
                        // message comes from the last rule handled. That can be an accepted
                        // already-exists reason even when the result is success.
                        string connectErrMsg = Constants.STR_EMPTY;
                        foreach( XmlElement ruleElement in ldapRoleMappingRulesElement.ChildNodes )
                        {
                            if( ruleElement != null )
                            {
                                SxpSoap.sxp.addLdapRoleMappingInfoResponse addLdapRoleMappingInfoRes = null;
                                SxpSoap.sxp.LdapRoleMappingEntryType ldapRoleMappingInfo = new SxpSoap.sxp.LdapRoleMappingEntryType();
                                // Rule children are read exactly as in the delete pass. A rule
                                // missing a child is sent with that field left at its default.
                                foreach( XmlElement childElement in ruleElement.ChildNodes )
                                {
                                    if( childElement.Name == Resources.STR_XML_LDAPKEY )
                                    {
                                        ldapRoleMappingInfo.ldapAttrKey = childElement.InnerText;
                                    }
                                    else if( childElement.Name == Resources.STR_XML_LDAPVALUE )
                                    {
                                        ldapRoleMappingInfo.ldapAttrValue = childElement.InnerText;
                                    }
                                    else if( childElement.Name == Resources.STR_XML_ASSIGNEDROLE )
                                    {
                                        ldapRoleMappingInfo.roleName = childElement.GetAttribute( Resources.STR_XML_ID );
                                    }
                                }
                                try
                                {
                                    // Each added rule gets its own connection, opened and closed
                                    // around a single add call.
                                    connectErrMsg = this.printer.WSConnect();
                                    if( connectErrMsg == Constants.STR_EMPTY )
                                    {
                                        addLdapRoleMappingInfoRes = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.addLdapRoleMappingInfo(
                                                                                                           this.printer.GetPrinter(),
                                                                                                           ldapRoleMappingInfo
                                                                                                                             );
                                        this.printer.WSDisconnect();
                                    }
                                }
                                catch( Exception ex )
                                {
                                    if( ex is GaiaException )
                                    {
                                        connectErrMsg = ( (GaiaException) ex ).GetErrorMsg();
                                    }
                                    else
                                    {
                                        connectErrMsg = Resources.STR_XML_JA_WSCONNECTERR;
                                    }
                                    isAddLdapRoleMappingCompleted = false;
                                    break;
                                }

                                // A null response means either the connect returned a message or
                                // the add returned nothing. In both cases the loop stops and the
                                // set is recorded as failed.
                                if( addLdapRoleMappingInfoRes != null )
                                {
                                    if( !addLdapRoleMappingInfoRes.result )
                                    {
                                        connectErrMsg = XmlUtility.GetInstance().GetOpenAPIErrorReason(
                                                                           addLdapRoleMappingInfoRes.errorReason.Value
                                                                                              );
                                        // A rule that already exists counts as added, so repeating
                                        // an add does not fail.
                                        if( connectErrMsg != Resources.STR_XML_ALREADYEXISTS )
                                        {
                                            isAddLdapRoleMappingCompleted = false;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    isAddLdapRoleMappingCompleted = false;
                                    break;
                                }
                            }
                        }
                        // A failed add set is recorded on this entry only. The loop then goes on
                        // to the next entry's field updates.
                        if( isAddLdapRoleMappingCompleted )
                        {
                            this.CreateResult(
                                                 probe.Attributes,
                                                 Resources.STR_XML_RESULT_RULES_ADD,
                                                 Resources.STR_XML_SUCCEEDED,
                                                 Resources.STR_XML_EXCEPTION_RULES_ADD,
                                                 connectErrMsg
                                             );
                        }
                        else
                        {
                            // Unlike a failed delete, a failed add does not end the method, and
                            // processing moves on to the next entry.
                            this.CreateResult(
                                                 probe.Attributes,
                                                 Resources.STR_XML_RESULT_RULES_ADD,
                                                 Resources.STR_XML_FAILED,
                                                 Resources.STR_XML_EXCEPTION_RULES_ADD,
                                                 connectErrMsg
                                             );
                        }
                    }
                }
            }
        }

        /// <summary>
        ///   ロール情報からアクセス制限クラスを生成する
        /// </summary>
        /// <param name="roleInfo">ロール情報</param>
        /// <param name="xeSupportedPermissionsArg">ロール対象権限のXMLデータを格納するXmlElement</param>
        /// <returns>生成したアクセス制限クラス</returns>
        public AccessRestriction CreateAccessRestrictionFromRoleInfo( RoleInfoType roleInfo,
                                                                      XmlElement   xeSupportedPermissionsArg )
        {
            // アクセス制限クラスの作成
            AccessRestriction accessRestriction = new AccessRestriction( this.printer );
            // Every role entry gets the category, ID and description keys, with null device
            // strings turned into empty text. Readers can therefore index these three keys without
            // a ContainsKey check.
            accessRestriction.Attributes.Add( Resources.STR_XML_CATEGORY, Resources.STR_XML_ROLE );
            if( roleInfo.roleName == null )
            {
                accessRestriction.Attributes.Add( Resources.STR_XML_ID, Constants.STR_EMPTY );
            }
            else
            {
                accessRestriction.Attributes.Add( Resources.STR_XML_ID, roleInfo.roleName );
            }
            if( roleInfo.description == null )
            {
                accessRestriction.Attributes.Add( Resources.STR_XML_DESCRIPTION, Constants.STR_EMPTY );
            }
            else
            {
                accessRestriction.Attributes.Add( Resources.STR_XML_DESCRIPTION, roleInfo.description );
            }
            XmlElement xeSupportedPermissions = null;
            // Callers building many roles can pass the definition once. When it is null, the
            // cached or freshly loaded definition is used instead.
            if( xeSupportedPermissionsArg != null )
            {
                xeSupportedPermissions = xeSupportedPermissionsArg;
            }
            else
            {
                // Passing false means any cached definition is used as it is. Only the first call,
                // or a call made after a failed load left the cache null, goes to the database or
                // the device.
                xeSupportedPermissions = this.GetPermissionDefinition( false );
            }
            // Without a non-empty supported-permission list, the entry carries no permissions
            // attribute at all, even if the role itself has permissions.
            if( xeSupportedPermissions != null && xeSupportedPermissions.ChildNodes.Count != 0 )
            {
                // 権限設定情報の作成
                XmlDocument permissionDoc = new XmlDocument();
                // The permissions element is built in its own document and stored as XML text
                // under the permissions key, the same form that AddList and ModifyList parse back.
                XmlElement permissionsElement = permissionDoc.CreateElement( Resources.STR_XML_PERMISSIONS );
                if( roleInfo.permissions != null )
                {
                    // Role permissions are written first, in device order. Duplicate names from
                    // the device are written twice, because no merging is done here.
                    foreach( PermissionType probe in roleInfo.permissions )
                    {
                        XmlElement permissionElement = permissionDoc.CreateElement( Resources.STR_XML_PERMISSION );
                        if( probe.permissionName == null )
                        {
                            permissionElement.SetAttribute( Resources.STR_XML_ID, Constants.STR_EMPTY );
                        }
                        else
                        {
                            permissionElement.SetAttribute( Resources.STR_XML_ID, probe.permissionName );
                        }
                        // Values other than permit and denyFixed are written as Deny.
                        if( probe.value == PermissionValueType.permit )
                        {
                            permissionElement.InnerText = Resources.STR_XML_ALLOW;
                        }
                        else if( probe.value == PermissionValueType.denyFixed )
                        {
                            permissionElement.InnerText = Resources.STR_XML_DENYFIXED;
                        }
                        else
                        {
                            permissionElement.InnerText = Resources.STR_XML_DENY;
                        }
                        permissionsElement.AppendChild( permissionElement );
                    }
                    // Supported permissions that the role does not list are appended as Deny, so
                    // the result covers every supported name. For example, if a role holds
                    // A=permit and the supported set is A, B, C, the output is A Allow, B Deny, C
                    // Deny. Permissions the role lists that are not in the supported set are kept
                    // as well.
                    foreach( XmlElement probe in xeSupportedPermissions.ChildNodes )
                    {
                        // This is a plain linear search: each supported name is compared with
                        // every role permission, so the cost grows with the product of the two
                        // list sizes.
                        bool hasSameNameEntity = false;
                        foreach( PermissionType innerProbe in roleInfo.permissions )
                        {
                            // A role permission whose name is null never matches, because
                            // GetAttribute returns a string, an empty one at worst, and never
                            // null.
                            if( probe.GetAttribute( Resources.STR_XML_ID ) == innerProbe.permissionName )
                            {
                                hasSameNameEntity = true;
                                break;
                            }
                        }
                        if( !hasSameNameEntity )
                        {
                            XmlElement permissionElement = permissionDoc.CreateElement( Resources.STR_XML_PERMISSION );
                            permissionElement.SetAttribute(
                                                             Resources.STR_XML_ID,
                                                             probe.GetAttribute( Resources.STR_XML_ID )
                                                          );
                            permissionElement.InnerText = Resources.STR_XML_DENY;
                            permissionsElement.AppendChild( permissionElement );
                        }
                    }
                    // The permissions text is stored only on this path and the one below, both of
                    // which need a non-empty supported list.
                    accessRestriction.Attributes.Add( Resources.STR_XML_PERMISSIONS, permissionsElement.OuterXml );
                }
                else
                {
                    // A role with no permission array gets every supported permission as Deny.
                    foreach( XmlElement probe in xeSupportedPermissions.ChildNodes )
                    {
                        // With no role permissions, the output simply mirrors the supported list,
                        // in the same order, with every entry set to Deny.
                        XmlElement permissionElement = permissionDoc.CreateElement( Resources.STR_XML_PERMISSION );
                        permissionElement.SetAttribute( Resources.STR_XML_ID, probe.GetAttribute( Resources.STR_XML_ID ) );
                        permissionElement.InnerText = Resources.STR_XML_DENY;
                        permissionsElement.AppendChild( permissionElement );
                    }
                    accessRestriction.Attributes.Add( Resources.STR_XML_PERMISSIONS, permissionsElement.OuterXml );
                }
            }
            // The new entry is returned without being added to restrictions. AcquireList does the
            // adding, which keeps this method free of side effects on the cached list.
            return accessRestriction;
        }

        /// <summary>
        ///  アクセス制限クラスのリストを取得する
        /// </summary>
        /// <param name="xeSupportedPermissions">ロール対象権限のXMLデータを格納するXmlElement</param>
        /// <returns>アクセス制限クラスのリスト</returns>
        public override List<AccessRestriction> AcquireList( XmlElement xeSupportedPermissions )
        {
            // The list is filled only while it is empty, so a list filled by an earlier call is
            // returned without contacting the device. Every failure path leaves it empty, so the
            // next call tries again from the start.
            if( this.restrictions.Count == 0 )
            {
                // *.roleのパス
                string connectErrMsg = Constants.STR_EMPTY;
                SxpSoap.sxp.getRoleInfoResponse netPrintRes = null;
                SxpSoap.sxp.getRoleInfoResponse cloudPrintRes = null;
                SxpSoap.sxp.getRoleInfoResponse guestRes = null;
                try
                {
                    // One connection serves all three reserved-role lookups. An exception in any
                    // of them discards all three.
                    connectErrMsg = this.printer.WSConnect();
                    if( connectErrMsg == Constants.STR_EMPTY )
                    {
                        // The three reserved roles are fetched by name before the paged list. They
                        // therefore come first in the result, in this fixed order.
                        netPrintRes = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.getRoleInfo(
                                                                                this.printer.GetPrinter(),
                                                                                Resources.STR_XML_NETPRINTROLE
                                                                                           );
                        cloudPrintRes = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.getRoleInfo(
                                                                                  this.printer.GetPrinter(),
                                                                                  Resources.STR_XML_CLOUDPRINTROLE
                                                                                             );
                        guestRes = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.getRoleInfo(
                                                                            this.printer.GetPrinter(),
                                                                            Resources.STR_XML_GUESTROLE
                                                                            );
                        // This is skipped when any of the three lookups throws. The catch then
                        // returns the still-empty list.
                        this.printer.WSDisconnect();
                    }
                }
                catch( Exception ex )
                {
                    if( ex is GaiaException )
                    {
                        connectErrMsg = ( (GaiaException) ex ).GetErrorMsg();
                    }
                    else
                    {
                        connectErrMsg = Resources.STR_XML_JA_WSCONNECTERR;
                    }
                    // This early return happens before anything has been added, so the list is
                    // still empty here.
                    return this.restrictions;
                }
                // A reserved role that the device does not return, or returns as failed, is simply
                // left out. This does not cause the whole list to be cleared.
                if( netPrintRes != null && netPrintRes.result && netPrintRes.roleInfo != null )
                {
                    // The same supported-permission element is passed for every role. When it is
                    // null, each call falls back to GetPermissionDefinition(false), which loads
                    // once and then serves the cached element.
                    AccessRestriction restriction = this.CreateAccessRestrictionFromRoleInfo(
                                                                            netPrintRes.roleInfo,
                                                                            xeSupportedPermissions
                                                                                              );
                    // Each entry is added as soon as it is built. That is why later page failures
                    // must clear the list rather than simply return.
                    this.restrictions.Add( restriction );
                }
                if( cloudPrintRes != null && cloudPrintRes.result && cloudPrintRes.roleInfo != null )
                {
                    AccessRestriction restriction = this.CreateAccessRestrictionFromRoleInfo(
                                                                            cloudPrintRes.roleInfo,
                                                                            xeSupportedPermissions
                                                                                              );
                    this.restrictions.Add( restriction );
                }
                if( guestRes != null && guestRes.result && guestRes.roleInfo != null )
                {
                    AccessRestriction restriction = this.CreateAccessRestrictionFromRoleInfo(
                                                                            guestRes.roleInfo,
                                                                            xeSupportedPermissions
                                                                                              );
                    this.restrictions.Add( restriction );
                }

                // その他のロールを取得するパス
                uint index = Constants.UINT_ONE;
                // This starts nonzero only so the loop body runs at least once. After each page it
                // holds that page's reported count.
                uint limit = 100u;
                // This stays zero until the first page sets it from listInfo.total.
                uint total = Constants.UINT_ZERO;
                // A page whose reported count is zero sets limit to zero, and that also ends the
                // loop.
                while( limit != Constants.UINT_ZERO )
                {
                    // The message is reset for every page, so text from an earlier page is not
                    // carried into this one.
                    connectErrMsg = Constants.STR_EMPTY;
                    SxpSoap.sxp.getRoleInfoListResponse res = null;
                    try
                    {
                        connectErrMsg = this.printer.WSConnect();
                        if( connectErrMsg == Constants.STR_EMPTY )
                        {
                            // Each page request asks for up to 100 roles starting at index, and
                            // each page uses its own connection.
                            res = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.getRoleInfoList(
                                                                                this.printer.GetPrinter(),
                                                                                index,
                                                                                100u
                                                                                           );
                            this.printer.WSDisconnect();
                        }
                    }
                    catch( Exception ex )
                    {
                        if( ex is GaiaException )
                        {
                            connectErrMsg = ( (GaiaException) ex ).GetErrorMsg();
                        }
                        else
                        {
                            connectErrMsg = Resources.STR_XML_JA_WSCONNECTERR;
                        }
                        // A failure on any page clears the whole list, including the reserved
                        // roles and earlier pages. The caller never sees a partial list.
                        this.restrictions.Clear();
                        return this.restrictions;
                    }
                    if( res != null )
                    {
                        if( res.result )
                        {
                            // A successful page with a null role list adds nothing, but the index
                            // still advances by the count in listInfo.
                            if( res.roleInfoList != null )
                            {
                                foreach( RoleInfoType roleInfo in res.roleInfoList )
                                {
                                    AccessRestriction restriction = this.CreateAccessRestrictionFromRoleInfo(
                                                                                        roleInfo,
                                                                                        xeSupportedPermissions
                                                                                                            );
                                    this.restrictions.Add( restriction );
                                }
                            }
                            if( res.listInfo != null )
                            {
                                // The page's reported count, not the number of roles actually
                                // returned, decides how far the index moves.
                                limit = res.listInfo.count;
                                if( index == Constants.UINT_ONE )
                                {
                                    // The total is read only from the first page. Later pages move
                                    // the index by their own count but are compared against this
                                    // first total.
                                    total = res.listInfo.total;
                                }
                                // For example, with a device total of 250: page one starts at 1
                                // with count 100, so the index becomes 101. Page two moves it to
                                // 201. Page three has count 50 and moves it to 251, which is
                                // greater than 250, so the loop ends after 250 roles.
                                index += limit;
                                if( index > total )
                                {
                                    // The loop ends here when the index passes the total, and
                                    // otherwise only when a page reports count zero.
                                    break;
                                }
                            }
                            else
                            {
                                this.restrictions.Clear();
                                return this.restrictions;
                            }
                        }
                        else
                        {
                            this.restrictions.Clear();
                            return this.restrictions;
                        }
                    }
                    else
                    {
                        this.restrictions.Clear();
                        return this.restrictions;
                    }
                }
            }

            // The same list instance is returned on every path, so callers hold a reference to the
            // manager's own cached list.
            return this.restrictions;
        }

        /// <summary>
        ///   アクセス制限クラスのリストの削除処理
        /// </summary>
        /// <param name="arList">アクセス制限リスト</param>
        public override void DeleteList( List<AccessRestriction> arList )
        {
            // No work and no results unless the API mode is standard and the list is not empty.
            if( this.printer.OpenApiMode != Resources.STR_XML_STANDARD || arList.Count == 0 )
            {
                // This check comes before any entry is read, so in non-standard mode no entry
                // receives a delete result.
                return;
            }

            List<string> preDefinedRoleNameList = new List<string>();
            // Names are collected first and sorted by IsReservedRestriction on the role category.
            // Ordinary names are deleted outright, while reserved names are reset below instead of
            // deleted.
            List<string> deleteRoleNameList     = new List<string>();
            foreach( AccessRestriction restriction in arList )
            {
                // Entries without the role-delete key are ignored here and receive nothing from
                // this method.
                if( restriction.Attributes.ContainsKey( Resources.STR_XML_ROLE_DELETE ) )
                {
                    // Every requested name goes into exactly one of the two lists: roles to
                    // delete, or reserved roles to reset.
                    if( !this.printer.IsReservedRestriction(
                                          Resources.STR_XML_ROLE,
                                          restriction.Attributes[ Resources.STR_XML_ROLE_DELETE ]
                                                            )
                      )
                    {
                        deleteRoleNameList.Add( restriction.Attributes[ Resources.STR_XML_ROLE_DELETE ] );
                    }
                    else
                    {
                        preDefinedRoleNameList.Add( restriction.Attributes[ Resources.STR_XML_ROLE_DELETE ] );
                    }
                }
            }
            // ロールの削除
            if( deleteRoleNameList.Count > 0 )
            {
                // Ordinary roles are deleted one per connection, in request order. A failure on
                // one name does not stop the next.
                foreach( string name in deleteRoleNameList )
                {
                    string connectErrMsg = Constants.STR_EMPTY;
                    SxpSoap.sxp.deleteRoleResponse res = null;
                    try
                    {
                        connectErrMsg = this.printer.WSConnect();
                        if( connectErrMsg == Constants.STR_EMPTY )
                        {
                            res = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.deleteRole(
                                                                    this.printer.GetPrinter(),
                                                                    name
                                                                                      );
                            this.printer.WSDisconnect();
                        }
                    }
                    catch( Exception ex )
                    {
                        if( ex is GaiaException )
                        {
                            connectErrMsg = ( (GaiaException) ex ).GetErrorMsg();
                        }
                        else
                        {
                            connectErrMsg = Resources.STR_XML_JA_WSCONNECTERR;
                        }
                    }

                    // The result has to be matched back by name because deleteRoleNameList holds
                    // only strings, not the entries they came from.
                    AccessRestriction deleteAccessRestriction = null;
                    try
                    {
                        // The result is written to the first entry whose delete value equals the
                        // name. If two entries request the same name, the role is deleted twice
                        // and only the first entry receives results.
                        deleteAccessRestriction = arList.Find( delegate( AccessRestriction arParam )
                                                               {
                                                                   return arParam.Attributes.ContainsKey( Resources.STR_XML_ROLE_DELETE ) &&
                                                                          arParam.Attributes[ Resources.STR_XML_ROLE_DELETE ] == name;
                                                               }
                                                             );
                    }
                    catch
                    {
                        // Any exception from the search leaves the entry null, and the outcome for
                        // this name is then not recorded anywhere.
                        deleteAccessRestriction = null;
                    }
                    if( deleteAccessRestriction != null )
                    {
                        if( res != null )
                        {
                            if( res.result )
                            {
                                this.CreateResult(
                                                    deleteAccessRestriction.Attributes,
                                                    Resources.STR_XML_RESULT_ROLE_DELETE,
                                                    Resources.STR_XML_SUCCEEDED,
                                                    Resources.STR_XML_EXCEPTION_ROLE_DELETE,
                                                    connectErrMsg
                                                 );
                            }
                            else
                            {
                                // As with the rule deletes, the reason text is kept in
                                // connectErrMsg. It is passed along with either outcome below.
                                connectErrMsg = XmlUtility.GetInstance().GetOpenAPIErrorReason( res.errorReason.Value );
                                // A role that is already gone counts as deleted.
                                if( connectErrMsg != Resources.STR_XML_NOTFOUND )
                                {
                                    this.CreateResult(
                                                        deleteAccessRestriction.Attributes,
                                                        Resources.STR_XML_RESULT_ROLE_DELETE,
                                                        Resources.STR_XML_FAILED,
                                                        Resources.STR_XML_EXCEPTION_ROLE_DELETE,
                                                        connectErrMsg
                                                     );
                                }
                                else
                                {
                                    this.CreateResult(
                                                        deleteAccessRestriction.Attributes,
                                                        Resources.STR_XML_RESULT_ROLE_DELETE,
                                                        Resources.STR_XML_SUCCEEDED,
                                                        Resources.STR_XML_EXCEPTION_ROLE_DELETE,
                                                        connectErrMsg
                                                     );
                                }
                            }
                        }
                        else
                        {
                            // A null response means the connect returned a message, or the call
                            // returned nothing. Either way the connect text, possibly empty, is
                            // recorded as a failure.
                            this.CreateResult(
                                                deleteAccessRestriction.Attributes,
                                                Resources.STR_XML_RESULT_ROLE_DELETE,
                                                Resources.STR_XML_FAILED,
                                                Resources.STR_XML_EXCEPTION_ROLE_DELETE,
                                                connectErrMsg
                                             );
                        }
                    }
                }
            }
            // 予約ロールの権限初期化
            if( preDefinedRoleNameList.Count > 0 )
            {
                // Resetting a reserved role needs the supported-permission list. If that list is
                // null or empty, reserved names get no result at all.
                XmlElement permissionDefinition = this.GetPermissionDefinition( false );
                // The definition is loaded once for all reserved names, from the cache when one is
                // present.
                if( permissionDefinition != null && permissionDefinition.ChildNodes.Count > 0 )
                {
                    foreach( string name in preDefinedRoleNameList )
                    {
                        // The admin reserved role is never reset, and its entry receives no
                        // result.
                        if( name != Resources.STR_XML_ADMINROLE )
                        {
                            // 対象権限
                            bool result = true;
                            // Resetting a reserved role means granting permit on every supported
                            // permission except the admin-only ones. It does not mean removing
                            // them.
                            string connectErrMsg = Constants.STR_EMPTY;
                            try
                            {
                                // All permission changes for one reserved role share a single
                                // connection. The first failure ends that role's loop.
                                connectErrMsg = this.printer.WSConnect();
                                if( connectErrMsg == Constants.STR_EMPTY )
                                {
                                    // For example, with supported permissions Print, .ManageUser
                                    // and Scan, a reserved role other than admin gets remove then
                                    // add permit for Print and for Scan, while .ManageUser is
                                    // skipped.
                                    foreach( XmlElement xmlElement in permissionDefinition.ChildNodes )
                                    {
                                        // Admin-only permissions are skipped, so a reset never
                                        // grants them to a non-admin role.
                                        if(
                                             !( name == Resources.STR_XML_ADMINROLE ) &&
                                             this.IsPermissionSupportedOnlyAdmin(
                                                                                    xmlElement.GetAttribute(
                                                                                        Resources.STR_XML_ID
                                                                                                               )
                                                                                )
                                          )
                                        {
                                            // スキップ
                                            continue;
                                        }
                                        // The existing value is removed first and permit is then
                                        // added. Not-found on the remove and already-exists on the
                                        // add are accepted, so the reset can be repeated safely.
                                        SxpSoap.sxp.removePermissionResponse removePermissionRes =
                                            Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.removePermission(
                                                                                        this.printer.GetPrinter(),
                                                                                        name,
                                                                                        xmlElement.GetAttribute(
                                                                                            Resources.STR_XML_ID
                                                                                                                  )
                                                                                                      );
                                        if( removePermissionRes != null )
                                        {
                                            if( !removePermissionRes.result )
                                            {
                                                string errorReason = XmlUtility.GetInstance().GetOpenAPIErrorReason(
                                                                                        removePermissionRes.errorReason.Value
                                                                                                           );
                                                if( errorReason != Resources.STR_XML_NOTFOUND )
                                                {
                                                    result = false;
                                                    connectErrMsg = errorReason;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // A null remove response counts as a failure but
                                            // leaves connectErrMsg empty. The recorded failure
                                            // then has no reason text.
                                            result = false;
                                        }
                                        // The add is sent only when the remove succeeded or was
                                        // reported as not found.
                                        if( result )
                                        {
                                            SxpSoap.sxp.addPermissionResponse addPermissionRes =
                                                Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.addPermission(
                                                                                this.printer.GetPrinter(),
                                                                                name,
                                                                                xmlElement.GetAttribute(
                                                                                    Resources.STR_XML_ID
                                                                                                       ),
                                                                                PermissionValueType.permit
                                                                                                       );
                                            if( addPermissionRes != null )
                                            {
                                                if( !addPermissionRes.result )
                                                {
                                                    string errorReason = XmlUtility.GetInstance().GetOpenAPIErrorReason(
                                                                                            addPermissionRes.errorReason.Value
                                                                                                               );
                                                    if( errorReason != Resources.STR_XML_ALREADYEXISTS )
                                                    {
                                                        result = false;
                                                        connectErrMsg = errorReason;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                result = false;
                                            }
                                        }
                                        // The loop stops at the first failing permission.
                                        // Permissions before it stay reset, and those after it
                                        // keep their previous values.
                                        if( !result )
                                        {
                                            break;
                                        }
                                    }
                                    // An exception inside the loop skips this disconnect and goes
                                    // straight to the catch.
                                    this.printer.WSDisconnect();
                                }
                            }
                            catch( Exception ex )
                            {
                                if( ex is GaiaException )
                                {
                                    connectErrMsg = ( (GaiaException) ex ).GetErrorMsg();
                                }
                                else
                                {
                                    connectErrMsg = Resources.STR_XML_JA_WSCONNECTERR;
                                }
                                // An exception marks the role as failed, and the disconnect inside
                                // the try is skipped.
                                result = false;
                            }

                            // This uses the same first-match lookup by role-delete value as the
                            // ordinary delete pass.
                            AccessRestriction deleteAccessRestriction = null;
                            try
                            {
                                deleteAccessRestriction = arList.Find( delegate( AccessRestriction arParam )
                                                                       {
                                                                           return arParam.Attributes.ContainsKey( Resources.STR_XML_ROLE_DELETE ) &&
                                                                                  arParam.Attributes[ Resources.STR_XML_ROLE_DELETE ] == name;
                                                                       }
                                                                     );
                            }
                            catch
                            {
                                deleteAccessRestriction = null;
                            }
                            if( deleteAccessRestriction != null )
                            {
                                if( !result )
                                {
                                    this.CreateResult(
                                                         deleteAccessRestriction.Attributes,
                                                         Resources.STR_XML_RESULT_ROLE_DELETE,
                                                         Resources.STR_XML_FAILED,
                                                         Resources.STR_XML_EXCEPTION_ROLE_DELETE,
                                                         connectErrMsg
                                                     );
                                }
                                else
                                {
                                    this.CreateResult(
                                                         deleteAccessRestriction.Attributes,
                                                         Resources.STR_XML_RESULT_ROLE_DELETE,
                                                         Resources.STR_XML_SUCCEEDED,
                                                         Resources.STR_XML_EXCEPTION_ROLE_DELETE,
                                                         connectErrMsg
                                                     );
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        ///   管理者のみがサポートする権限か判定する
        /// </summary>
        /// <param name="name">権限名</param>
        /// <returns>判定結果</returns>
        public bool IsPermissionSupportedOnlyAdmin( string name )
        {
            // The comparison is exact and case-sensitive against six fixed names. Any other text,
            // including an empty string or null, returns false.
            if( name == ".ManageUser" ||
                name == ".EditIndexedScanList" ||
                name == ".ManageRole" ||
                name == ".DeleteLog" ||
                name == ".ManageAccount" ||
                name == ".EditJobMacro" )
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        ///   アクセス制限クラスのリストの追加処理
        /// </summary>
        /// <param name="arList">アクセス制限クラスのリスト</param>
        /// <param name="accessRestrictionList">アクセス制限クラスのリスト取得時の一時リスト</param>
        public override void AddList( List<AccessRestriction> arList, List<AccessRestriction> accessRestrictionList )
        {
            // As in the other batch methods, nothing happens and no result is written unless the
            // mode is standard and the list is non-empty.
            if( this.printer.OpenApiMode != Resources.STR_XML_STANDARD || arList.Count == 0 )
            {
                return;
            }

            // Entries whose create call reports already-exists are collected here and then handled
            // by the update pass. That pass reads the role name from the ID attribute rather than
            // from the role-add attribute.
            List<AccessRestriction> alreadyExistsRoleList = new List<AccessRestriction>();
            List<AccessRestriction> addRoleList           = new List<AccessRestriction>();
            foreach( AccessRestriction restriction in arList )
            {
                // Only entries carrying the role-add key take part, and the value of that key is
                // the role name.
                if( restriction.Attributes.ContainsKey( Resources.STR_XML_ROLE_ADD ) )
                {
                    // Reserved names are dropped with no result recorded.
                    if( !this.printer.IsReservedRestriction(
                                          Resources.STR_XML_ROLE,
                                          restriction.Attributes[ Resources.STR_XML_ROLE_ADD ]
                                                            )
                      )
                    {
                        addRoleList.Add( restriction );
                    }
                }
            }

            // 追加ロールの処理
            if( addRoleList.Count > 0 )
            {
                // Roles are created one at a time, each on its own connection, in the order of the
                // request list.
                foreach( AccessRestriction restriction in addRoleList )
                {
                    // An empty or missing description is sent as the space resource rather than as
                    // an empty string.
                    string description = Resources.STR_SPACE;
                    // The description must be both present and non-empty to be sent as it is.
                    if( restriction.Attributes.ContainsKey( Resources.STR_XML_DESCRIPTION ) &&
                        restriction.Attributes[ Resources.STR_XML_DESCRIPTION ] != Constants.STR_EMPTY )
                    {
                        description = restriction.Attributes[ Resources.STR_XML_DESCRIPTION ];
                    }
                    XmlElement permissions = null;
                    // The permissions text is parsed into an element. Text that cannot be parsed
                    // leaves this null, and the role is then skipped.
                    if( restriction.Attributes.ContainsKey( Resources.STR_XML_PERMISSIONS ) )
                    {
                        permissions = XmlUtility.GetInstance().ConvertStringToXmlElement(
                                                         restriction.Attributes[ Resources.STR_XML_PERMISSIONS ]
                                                                                );
                    }
                    // If the entry has no parsable, non-empty permission list, the role is not
                    // created and no result is recorded for it.
                    if( permissions != null && permissions.ChildNodes.Count > 0 )
                    {
                        int permissionCount = 0;
                        // The first pass only counts permissions, so the array can be sized
                        // exactly. A non-admin role leaves out admin-only permissions; the admin
                        // role keeps all of them. For example, 5 permissions with 1 admin-only
                        // gives an array of 4 for an ordinary role and 5 for admin.
                        for( int i = 0; i < permissions.ChildNodes.Count; i++ )
                        {
                            // Each child is cast to XmlElement, and its permission name is read
                            // from the ID attribute.
                            string permName = ( (XmlElement) permissions.ChildNodes.Item( i ) )
                                .GetAttribute( Resources.STR_XML_ID );
                            if(
                                 !(
                                      restriction.Attributes[ Resources.STR_XML_ROLE_ADD ] != Resources.STR_XML_ADMINROLE &&
                                      this.IsPermissionSupportedOnlyAdmin( permName )
                                  )
                              )
                            {
                                permissionCount ++;
                            }
                            else if(
                                      restriction.Attributes[ Resources.STR_XML_ROLE_ADD ] ==
                                      Resources.STR_XML_ADMINROLE
                                   )
                            {
                                permissionCount ++;
                            }
                        }
                        PermissionType[] inputPermissions = new PermissionType[ permissionCount ];

                        // j walks every child, while index advances only for kept permissions.
                        // index therefore ends equal to permissionCount, and every array slot is
                        // filled.
                        int j = 0, index = 0;
                        for( ; j < permissions.ChildNodes.Count; j++ )
                        {
                            XmlElement permissionElement = (XmlElement) permissions.ChildNodes.Item( j );
                            string permName = permissionElement.GetAttribute( Resources.STR_XML_ID );
                            if(
                                 !(
                                      restriction.Attributes[ Resources.STR_XML_ROLE_ADD ] != Resources.STR_XML_ADMINROLE &&
                                      this.IsPermissionSupportedOnlyAdmin( permName )
                                  )
                              )
                            {
                                // Each kept permission gets a new PermissionType carrying the name
                                // and a value mapped from the element text.
                                inputPermissions[ index ] = new PermissionType();
                                inputPermissions[ index ].permissionName = permName;
                                if( permissionElement.InnerText == Resources.STR_XML_ALLOW )
                                {
                                    inputPermissions[ index ].value = PermissionValueType.permit;
                                }
                                else if( permissionElement.InnerText == Resources.STR_XML_DENY )
                                {
                                    inputPermissions[ index ].value = PermissionValueType.deny;
                                }
                                else if( permissionElement.InnerText == Resources.STR_XML_DENYFIXED )
                                {
                                    inputPermissions[ index ].value = PermissionValueType.denyFixed;
                                }
                                else
                                {
                                    // Permission text that is not Allow, Deny or DenyFixed is sent
                                    // as permit.
                                    inputPermissions[ index ].value = PermissionValueType.permit;
                                }
                                index ++;
                            }
                        }

                        string connectErrMsg = Constants.STR_EMPTY;
                        SxpSoap.sxp.createRoleResponse res = null;
                        try
                        {
                            // One connection is opened per created role.
                            connectErrMsg = this.printer.WSConnect();
                            if( connectErrMsg == Constants.STR_EMPTY )
                            {
                                // The role name comes from the role-add attribute, and the
                                // description is the value defaulted to the space resource above.
                                res = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.createRole(
                                                                this.printer.GetPrinter(),
                                                                restriction.Attributes[ Resources.STR_XML_ROLE_ADD ],
                                                                description,
                                                                inputPermissions
                                                                                          );
                                this.printer.WSDisconnect();
                            }
                        }
                        catch( Exception ex )
                        {
                            if( ex is GaiaException )
                            {
                                connectErrMsg = ( (GaiaException) ex ).GetErrorMsg();
                            }
                            else
                            {
                                connectErrMsg = Resources.STR_XML_JA_WSCONNECTERR;
                            }
                            // A thrown exception records the failure at once and moves on to the
                            // next role. The disconnect inside the try is skipped.
                            this.CreateResult(
                                                 restriction.Attributes,
                                                 Resources.STR_XML_RESULT_ROLE_ADD,
                                                 Resources.STR_XML_FAILED,
                                                 Resources.STR_XML_EXCEPTION_ROLE_ADD,
                                                 connectErrMsg
                                             );
                            continue;
                        }
                        if( res != null )
                        {
                            if( res.result )
                            {
                                this.CreateResult(
                                                     restriction.Attributes,
                                                     Resources.STR_XML_RESULT_ROLE_ADD,
                                                     Resources.STR_XML_SUCCEEDED,
                                                     Resources.STR_XML_EXCEPTION_ROLE_ADD,
                                                     connectErrMsg
                                                 );
                            }
                            else
                            {
                                // The device reason text decides between a recorded failure and a
                                // handoff to the update pass.
                                connectErrMsg = XmlUtility.GetInstance().GetOpenAPIErrorReason( res.errorReason.Value );
                                // Already-exists is not treated as a failure. The entry is set
                                // aside for the update pass below, which records its result.
                                if( connectErrMsg != Resources.STR_XML_ALREADYEXISTS )
                                {
                                    this.CreateResult(
                                                         restriction.Attributes,
                                                         Resources.STR_XML_RESULT_ROLE_ADD,
                                                         Resources.STR_XML_FAILED,
                                                         Resources.STR_XML_EXCEPTION_ROLE_ADD,
                                                         connectErrMsg
                                                     );
                                }
                                else
                                {
                                    alreadyExistsRoleList.Add( restriction );
                                }
                            }
                        }
                        else
                        {
                            // A null response here means the connect returned a message, or the
                            // create returned nothing. The connect text, possibly empty, is
                            // recorded.
                            this.CreateResult(
                                                restriction.Attributes,
                                                Resources.STR_XML_RESULT_ROLE_ADD,
                                                Resources.STR_XML_FAILED,
                                                Resources.STR_XML_EXCEPTION_ROLE_ADD,
                                                connectErrMsg
                                             );
                        }
                    }
                }
            }

            // 既存ロールの更新処理
            if( alreadyExistsRoleList.Count > 0 )
            {
                // Existing roles are updated in the order their create calls reported
                // already-exists.
                foreach( AccessRestriction restriction in alreadyExistsRoleList )
                {
                    string connectErrMsg = Constants.STR_EMPTY;
                    // This starts true. Every permission step and the description step can only
                    // clear it, and it decides the single result recorded for the role.
                    bool result = true;

                    // 権限設定情報
                    XmlElement permissions = null;
                    // An entry that reaches this pass without permissions text skips straight to
                    // the description step. With no description key either, it records success
                    // without any further device call.
                    if(
                         restriction.Attributes.ContainsKey( Resources.STR_XML_PERMISSIONS ) &&
                         restriction.Attributes[ Resources.STR_XML_PERMISSIONS ] != Constants.STR_EMPTY
                      )
                    {
                        permissions = XmlUtility.GetInstance().ConvertStringToXmlElement(
                                                         restriction.Attributes[ Resources.STR_XML_PERMISSIONS ]
                                                                                );
                        if( permissions != null && permissions.ChildNodes.Count > 0 )
                        {
                            // Each permission child is cast to XmlElement and handled in document
                            // order.
                            foreach( XmlElement permissionElement in permissions.ChildNodes )
                            {
                                // The role name here is read from the ID attribute, not from the
                                // role-add attribute used when creating. Both must name the same
                                // role.
                                if( !(
                                        restriction.Attributes[ Resources.STR_XML_ID ] != Resources.STR_XML_ADMINROLE &&
                                        this.IsPermissionSupportedOnlyAdmin(
                                                 permissionElement.GetAttribute( Resources.STR_XML_ID )
                                                                           )
                                    ) )
                                {
                                    try
                                    {
                                        // A fresh connection is opened for every kept permission
                                        // and closed after that permission's calls.
                                        connectErrMsg = this.printer.WSConnect();
                                        if( connectErrMsg == Constants.STR_EMPTY )
                                        {
                                            // Allow is applied as remove then add permit. Deny is
                                            // applied as remove only. DenyFixed is applied through
                                            // a change call. Permission text of any other kind
                                            // sends nothing but still uses a connection.
                                            if( permissionElement.InnerText == Resources.STR_XML_ALLOW )
                                            {
                                                // Allow first removes any existing value, so the add
                                                // that follows sets permit whatever state the
                                                // permission was in.
                                                SxpSoap.sxp.removePermissionResponse removePermissionRes =
                                                    Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.removePermission(
                                                                                this.printer.GetPrinter(),
                                                                                restriction.Attributes[ Resources.STR_XML_ID ],
                                                                                permissionElement.GetAttribute(
                                                                                    Resources.STR_XML_ID
                                                                                                              )
                                                                                                              );
                                                if( removePermissionRes != null )
                                                {
                                                    if( !removePermissionRes.result )
                                                    {
                                                        string errorReason =
                                                            XmlUtility.GetInstance().GetOpenAPIErrorReason(
                                                                removePermissionRes.errorReason.Value
                                                                                                  );
                                                        // Not-found on remove and already-exists on add are
                                                        // accepted so the update can be repeated.
                                                        if( errorReason != Resources.STR_XML_NOTFOUND )
                                                        {
                                                            result = false;
                                                            connectErrMsg = errorReason;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    result = false;
                                                }
                                                // The add is skipped once result is false, whether
                                                // the failure came from this remove or from an
                                                // earlier permission.
                                                if( result )
                                                {
                                                    SxpSoap.sxp.addPermissionResponse addPermissionRes =
                                                        Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.addPermission(
                                                                                        this.printer.GetPrinter(),
                                                                                        restriction.Attributes[ Resources.STR_XML_ID ],
                                                                                        permissionElement.GetAttribute(
                                                                                            Resources.STR_XML_ID
                                                                                                              ),
                                                                                        PermissionValueType.permit
                                                                                                              );
                                                    if( addPermissionRes != null )
                                                    {
                                                        if( !addPermissionRes.result )
                                                        {
                                                            string errorReason =
                                                                XmlUtility.GetInstance().GetOpenAPIErrorReason(
                                                                    addPermissionRes.errorReason.Value
                                                                                                      );
                                                            if( errorReason != Resources.STR_XML_ALREADYEXISTS )
                                                            {
                                                                result = false;
                                                                connectErrMsg = errorReason;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        result = false;
                                                    }
                                                }
                                            }
                                            else if( permissionElement.InnerText == Resources.STR_XML_DENY )
                                            {
                                                // Deny removes the permission from the role rather
                                                // than sending a deny value. A not-found reason
                                                // counts as done.
                                                SxpSoap.sxp.removePermissionResponse removePermissionRes =
                                                    Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.removePermission(
                                                                                        this.printer.GetPrinter(),
                                                                                        restriction.Attributes[ Resources.STR_XML_ID ],
                                                                                        permissionElement.GetAttribute(
                                                                                            Resources.STR_XML_ID
                                                                                                              )
                                                                                                              );
                                                if( removePermissionRes != null )
                                                {
                                                    if( !removePermissionRes.result )
                                                    {
                                                        string errorReason = XmlUtility.GetInstance().GetOpenAPIErrorReason(
                                                                                    removePermissionRes.errorReason.Value
                                                                                                                   );
                                                        if( errorReason != Resources.STR_XML_NOTFOUND )
                                                        {
                                                            result = false;
                                                            connectErrMsg = errorReason;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    result = false;
                                                }
                                            }
                                            else if( permissionElement.InnerText == Resources.STR_XML_DENYFIXED )
                                            {
                                                // DenyFixed is set with a single change call, with
                                                // no remove beforehand.
                                                SxpSoap.sxp.changePermissionResponse changePermissionRes =
                                                    Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.changePermission(
                                                                                      this.printer.GetPrinter(),
                                                                                      restriction.Attributes[ Resources.STR_XML_ID ],
                                                                                      permissionElement.GetAttribute(
                                                                                          Resources.STR_XML_ID
                                                                                                            ),
                                                                                    PermissionValueType.denyFixed
                                                                                                              );
                                                if( changePermissionRes != null )
                                                {
                                                    if( !changePermissionRes.result )
                                                    {
                                                        connectErrMsg = XmlUtility.GetInstance().GetOpenAPIErrorReason(
                                                                                    changePermissionRes.errorReason.Value
                                                                                                              );
                                                        // Unlike remove and add, the change call accepts no
                                                        // error reason as success.
                                                        result = false;
                                                    }
                                                }
                                                else
                                                {
                                                    result = false;
                                                }
                                            }
                                            // This closes the per-permission connection. It is
                                            // reached after failed device calls too, because those
                                            // only clear result. The loop then goes on to the next
                                            // permission.
                                            this.printer.WSDisconnect();
                                        }
                                        else
                                        {
                                            // A failed connection stops this role's permission
                                            // loop and the role is reported as failed.
                                            result = false;
                                            // A non-empty connect message is kept as the recorded
                                            // reason and ends this role's permission loop.
                                            break;
                                        }
                                    }
                                    catch( Exception ex )
                                    {
                                        if( ex is GaiaException )
                                        {
                                            connectErrMsg = ( (GaiaException) ex ).GetErrorMsg();
                                        }
                                        else
                                        {
                                            connectErrMsg = Resources.STR_XML_JA_WSCONNECTERR;
                                        }
                                        result = false;
                                        // An exception ends this role's permission loop. The
                                        // disconnect inside the try is skipped.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // 説明項目の処理
                    if(
                         result &&
                         restriction.Attributes.ContainsKey( Resources.STR_XML_DESCRIPTION )
                      )
                    {
                        // The description step runs only when every permission step succeeded and
                        // the entry has a description key. An empty description is sent as the
                        // space resource.
                        string description = Resources.STR_SPACE;
                        if( restriction.Attributes[ Resources.STR_XML_DESCRIPTION ] != Constants.STR_EMPTY )
                        {
                            description = restriction.Attributes[ Resources.STR_XML_DESCRIPTION ];
                        }
                        // An exception thrown while connecting marks the role as failed.
                        try
                        {
                            // The connect sits in its own try, separate from the setRoleInfo call,
                            // so an exception from either one is caught and recorded as a failure.
                            connectErrMsg = this.printer.WSConnect();
                        }
                        catch( Exception ex )
                        {
                            if( ex is GaiaException )
                            {
                                connectErrMsg = ( (GaiaException) ex ).GetErrorMsg();
                            }
                            else
                            {
                                connectErrMsg = Resources.STR_XML_JA_WSCONNECTERR;
                            }
                            result = false;
                        }
                        if( connectErrMsg == Constants.STR_EMPTY )
                        {
                            SxpSoap.sxp.setRoleInfoResponse setRoleInfoRes = null;
                            try
                            {
                                // The role named by the ID attribute gets the new description.
                                setRoleInfoRes = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.setRoleInfo(
                                                                           this.printer.GetPrinter(),
                                                                           restriction.Attributes[ Resources.STR_XML_ID ],
                                                                           description );
                            }
                            catch( Exception ex )
                            {
                                if( ex is GaiaException )
                                {
                                    connectErrMsg = ( (GaiaException) ex ).GetErrorMsg();
                                }
                                else
                                {
                                    connectErrMsg = Resources.STR_XML_JA_WSCONNECTERR;
                                }
                                result = false;
                            }
                            if( setRoleInfoRes != null )
                            {
                                if( !setRoleInfoRes.result )
                                {
                                    connectErrMsg = XmlUtility.GetInstance().GetOpenAPIErrorReason( setRoleInfoRes.errorReason.Value );
                                    result = false;
                                }
                            }
                            else
                            {
                                result = false;
                            }
                            // The disconnect runs even when setRoleInfo threw, because that
                            // exception is caught inside this block.
                            this.printer.WSDisconnect();
                        }
                    }
                    // One result is recorded per role under the role-add keys, the same keys a
                    // fresh create uses. Callers see no difference between a created role and an
                    // updated one.
                    if( result )
                    {
                        this.CreateResult(
                                             restriction.Attributes,
                                             Resources.STR_XML_RESULT_ROLE_ADD,
                                             Resources.STR_XML_SUCCEEDED,
                                             Resources.STR_XML_EXCEPTION_ROLE_ADD,
                                             connectErrMsg
                                         );
                    }
                    else
                    {
                        this.CreateResult(
                                             restriction.Attributes,
                                             Resources.STR_XML_RESULT_ROLE_ADD,
                                             Resources.STR_XML_FAILED,
                                             Resources.STR_XML_EXCEPTION_ROLE_ADD,
                                             connectErrMsg
                                         );
                    }
                }
            }
        }

        /// <summary>
        ///   アクセス制限クラスのリストの変更処理
        /// </summary>
        /// <param name="arList">アクセス制限クラスのリスト</param>
        /// <param name="accessRestrictionList">アクセス制限クラスのリスト取得時の一時リスト</param>
        public override void ModifyList(
                                         List<AccessRestriction> arList,
                                         List<AccessRestriction> accessRestrictionList
                                       )
        {
            // This uses the same standard-mode and empty-list gate as the other batch methods.
            if( this.printer.OpenApiMode != Resources.STR_XML_STANDARD || arList.Count == 0 )
            {
                return;
            }

            List<AccessRestriction> modifyRoleList = new List<AccessRestriction>();
            foreach( AccessRestriction restriction in arList )
            {
                // The admin role is never modified, and no result is recorded for it.
                if(
                     restriction.Attributes.ContainsKey( Resources.STR_XML_ROLE_MODIFY ) &&
                     restriction.Attributes[ Resources.STR_XML_ROLE_MODIFY ] != Resources.STR_XML_ADMINROLE
                  )
                {
                    // Entries are collected in list order, and only those carrying the role-modify
                    // key with a name other than admin are kept.
                    modifyRoleList.Add( restriction );
                }
            }
            // ロール変更の処理
            if( modifyRoleList.Count > 0 )
            {
                foreach( AccessRestriction restriction in modifyRoleList )
                {
                    string connectErrMsg = Constants.STR_EMPTY;
                    // A single result covers the permission and description steps together. It
                    // starts true and can only be cleared.
                    bool result = true;

                    // 権限設定情報
                    if( restriction.Attributes.ContainsKey( Resources.STR_XML_UPDATE_PERMISSION ) &&
                        restriction.Attributes[ Resources.STR_XML_UPDATE_PERMISSION ] == Resources.STR_XML_ONE &&
                        restriction.Attributes.ContainsKey( Resources.STR_XML_PERMISSIONS ) &&
                        restriction.Attributes[ Resources.STR_XML_PERMISSIONS ] != Constants.STR_EMPTY )
                    {
                        // Permissions are applied only when the update-permission flag equals the
                        // one resource and the permissions text is non-empty. Any other flag value
                        // leaves the role's permissions alone.
                        XmlElement permissions = XmlUtility.GetInstance().ConvertStringToXmlElement(
                                                         restriction.Attributes[ Resources.STR_XML_PERMISSIONS ]
                                                                                           );
                        if( permissions != null && permissions.ChildNodes.Count > 0 )
                        {
                            // Each child is cast to XmlElement and handled in document order, one
                            // connection per kept permission.
                            foreach( XmlElement permissionElement in permissions.ChildNodes )
                            {
                                // Admin-only permissions are skipped for non-admin roles. The role
                                // name is read from the ID attribute.
                                if(
                                     !(
                                          restriction.Attributes[ Resources.STR_XML_ID ] != Resources.STR_XML_ADMINROLE &&
                                          this.IsPermissionSupportedOnlyAdmin(
                                              permissionElement.GetAttribute( Resources.STR_XML_ID )
                                                                             )
                                      )
                                  )
                                {
                                    try
                                    {
                                        // A connect that returns a message ends this role's
                                        // permission loop and is recorded as its reason.
                                        connectErrMsg = this.printer.WSConnect();
                                        if( connectErrMsg == Constants.STR_EMPTY )
                                        {
                                            // Same per-permission mapping as the update pass in
                                            // AddList: Allow is remove then add permit, Deny is
                                            // remove, DenyFixed is change.
                                            if( permissionElement.InnerText == Resources.STR_XML_ALLOW )
                                            {
                                                SxpSoap.sxp.removePermissionResponse removePermissionRes =
                                                    Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.removePermission(
                                                                                                this.printer.GetPrinter(),
                                                                                                restriction.Attributes[ Resources.STR_XML_ID ],
                                                                                                permissionElement.GetAttribute(
                                                                                                    Resources.STR_XML_ID
                                                                                                                              )
                                                                                                              );
                                                if( removePermissionRes != null )
                                                {
                                                    if( !removePermissionRes.result )
                                                    {
                                                        string errorReason = XmlUtility.GetInstance().GetOpenAPIErrorReason(
                                                                                    removePermissionRes.errorReason.Value
                                                                                                                   );
                                                        if( errorReason != Resources.STR_XML_NOTFOUND )
                                                        {
                                                            result = false;
                                                            connectErrMsg = errorReason;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    result = false;
                                                }
                                                if( result )
                                                {
                                                    SxpSoap.sxp.addPermissionResponse addPermissionRes =
                                                        Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.addPermission(
                                                                                      this.printer.GetPrinter(),
                                                                                      restriction.Attributes[ Resources.STR_XML_ID ],
                                                                                      permissionElement.GetAttribute(
                                                                                          Resources.STR_XML_ID
                                                                                                                ),
                                                                                      PermissionValueType.permit
                                                                                                              );
                                                    if( addPermissionRes != null )
                                                    {
                                                        if( !addPermissionRes.result )
                                                        {
                                                            string errorReason =
                                                                XmlUtility.GetInstance().GetOpenAPIErrorReason(
                                                                    addPermissionRes.errorReason.Value
                                                                                                      );
                                                            if( errorReason != Resources.STR_XML_ALREADYEXISTS )
                                                            {
                                                                result = false;
                                                                connectErrMsg = errorReason;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        result = false;
                                                    }
                                                }
                                            }
                                            else if( permissionElement.InnerText == Resources.STR_XML_DENY )
                                            {
                                                SxpSoap.sxp.removePermissionResponse removePermissionRes =
                                                    Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.removePermission(
                                                                                this.printer.GetPrinter(),
                                                                                restriction.Attributes[ Resources.STR_XML_ID ],
                                                                                permissionElement.GetAttribute(
                                                                                    Resources.STR_XML_ID
                                                                                                              )
                                                                                                              );
                                                if( removePermissionRes != null )
                                                {
                                                    if( !removePermissionRes.result )
                                                    {
                                                        string errorReason = XmlUtility.GetInstance().GetOpenAPIErrorReason(
                                                                                        removePermissionRes.errorReason.Value
                                                                                                                   );
                                                        if( errorReason != Resources.STR_XML_NOTFOUND )
                                                        {
                                                            result = false;
                                                            connectErrMsg = errorReason;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    result = false;
                                                }
                                            }
                                            else if( permissionElement.InnerText == Resources.STR_XML_DENYFIXED )
                                            {
                                                // DenyFixed is applied with one change call, with no
                                                // remove beforehand, and any error reason is a
                                                // failure.
                                                SxpSoap.sxp.changePermissionResponse changePermissionRes =
                                                    Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.changePermission(
                                                                                       this.printer.GetPrinter(),
                                                                                       restriction.Attributes[ Resources.STR_XML_ID ],
                                                                                       permissionElement.GetAttribute(
                                                                                           Resources.STR_XML_ID
                                                                                                                 ),
                                                                                       PermissionValueType.denyFixed
                                                                                                              );
                                                if( changePermissionRes != null )
                                                {
                                                    if( !changePermissionRes.result )
                                                    {
                                                        connectErrMsg = XmlUtility.GetInstance().GetOpenAPIErrorReason(
                                                                                    changePermissionRes.errorReason.Value
                                                                                                              );
                                                        result = false;
                                                    }
                                                }
                                                else
                                                {
                                                    result = false;
                                                }
                                            }
                                            // This closes the per-permission connection. It is
                                            // reached after failed calls as well, so the loop
                                            // continues with the next permission.
                                            this.printer.WSDisconnect();
                                        }
                                        else
                                        {
                                            result = false;
                                            break;
                                        }
                                    }
                                    catch( Exception ex )
                                    {
                                        if( ex is GaiaException )
                                        {
                                            connectErrMsg = ( (GaiaException) ex ).GetErrorMsg();
                                        }
                                        else
                                        {
                                            connectErrMsg = Resources.STR_XML_JA_WSCONNECTERR;
                                        }
                                        result = false;
                                        // An exception ends the permission loop for this role. The
                                        // disconnect inside the try is skipped.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // 説明項目の処理
                    if(
                         result &&
                         restriction.Attributes.ContainsKey( Resources.STR_XML_UPDATE_DESCRIPTION ) &&
                         restriction.Attributes[ Resources.STR_XML_UPDATE_DESCRIPTION ] == Resources.STR_XML_ONE &&
                         restriction.Attributes.ContainsKey( Resources.STR_XML_DESCRIPTION )
                      )
                    {
                        // The description is updated only when its own update flag equals the one
                        // resource, the entry has a description key, and every permission step
                        // succeeded. An empty description is sent as the space resource.
                        string description = Resources.STR_SPACE;
                        if( restriction.Attributes[ Resources.STR_XML_DESCRIPTION ] != Constants.STR_EMPTY )
                        {
                            description = restriction.Attributes[ Resources.STR_XML_DESCRIPTION ];
                        }
                        // An exception thrown while connecting marks the role as failed.
                        try
                        {
                            // The connect is kept in its own try, so an exception here clears
                            // result and is recorded without reaching setRoleInfo.
                            connectErrMsg = this.printer.WSConnect();
                        }
                        catch( Exception ex )
                        {
                            if( ex is GaiaException )
                            {
                                connectErrMsg = ( (GaiaException) ex ).GetErrorMsg();
                            }
                            else
                            {
                                connectErrMsg = Resources.STR_XML_JA_WSCONNECTERR;
                            }
                            result = false;
                        }
                        if( connectErrMsg == Constants.STR_EMPTY )
                        {
                            SxpSoap.sxp.setRoleInfoResponse setRoleInfoRes = null;
                            try
                            {
                                // The role to change is named by the ID attribute, while the
                                // role-modify value only chose the entry. Both must name the same
                                // role.
                                setRoleInfoRes = Ralmevex.Valronia.Biz.Common.Printer.PrinterEx.setRoleInfo(
                                                                           this.printer.GetPrinter(),
                                                                           restriction.Attributes[ Resources.STR_XML_ID ],
                                                                           description );
                            }
                            catch( Exception ex )
                            {
                                if( ex is GaiaException )
                                {
                                    connectErrMsg = ( (GaiaException) ex ).GetErrorMsg();
                                }
                                else
                                {
                                    connectErrMsg = Resources.STR_XML_JA_WSCONNECTERR;
                                }
                                result = false;
                            }
                            if( setRoleInfoRes != null )
                            {
                                if( !setRoleInfoRes.result )
                                {
                                    connectErrMsg = XmlUtility.GetInstance().GetOpenAPIErrorReason( setRoleInfoRes.errorReason.Value );
                                    result = false;
                                }
                            }
                            else
                            {
                                result = false;
                            }
                            // The disconnect runs even when setRoleInfo threw, because that
                            // exception was caught just above.
                            this.printer.WSDisconnect();
                        }
                    }

                    // Exactly one outcome is recorded per modified role, under the role-modify
                    // result and exception keys.
                    if( result )
                    {
                        this.CreateResult(
                                             restriction.Attributes,
                                             Resources.STR_XML_RESULT_ROLE_MODIFY,
                                             Resources.STR_XML_SUCCEEDED,
                                             Resources.STR_XML_EXCEPTION_ROLE_MODIFY,
                                             connectErrMsg
                                         );
                    }
                    else
                    {
                        this.CreateResult(
                                             restriction.Attributes,
                                             Resources.STR_XML_RESULT_ROLE_MODIFY,
                                             Resources.STR_XML_FAILED,
                                             Resources.STR_XML_EXCEPTION_ROLE_MODIFY,
                                             connectErrMsg
                                         );
                    }
                }
            }
        }
        /// <summary>
        ///  constructor
        /// </summary>
        /// <param name="prn">プリンタクラス</param>
        public RoleManager( TargetPrinter prn ) : base( prn )
        {
            // The base constructor also receives the printer. A null printer leaves whatever the
            // base constructor assigned.
            if( prn != null )
            {
                // The inherited printer field is what every device call in this class goes
                // through. WSConnect, GetPrinter, OpenApiMode and IsReservedRestriction are all
                // read from it.
                this.printer = prn;
            }
        }
    }
}
