/*
 * Compares, reads and updates the access restrictions stored for one printer, and syncs some of
 * them with the device. CompareRestriction reads the printer's stored restriction from the
 * database and calls CompareUnitRestriction once per restriction type against Spec. GetRestriction
 * and the OpenAPI mode methods share the OpenApiMode, Spec, Result and Reregist members:
 * GetOpenApiMode records the mode that GetRestriction later uses to choose its query, and
 * CheckOpenApiMode temporarily swaps Spec and Result to reapply stored restrictions. Device access
 * is always bracketed by Connect and Disconnect. Database writes are queued in WriteDBData while
 * Thread is set, and go straight to DatabaseAccessor otherwise.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;
using System.Threading;
using Ralmevex.Valronia.Biz.AccessControl.Properties;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.AccessControl
{
    /// <summary>
    /// 制御対象となるプリンタに換算する機能提供クラスです。
    /// </summary>
    public partial class TargetPrinter
    {
        /// <summary>
        /// 機能制限情報の比較を行います。
        /// </summary>
        /// <param name="rType">設定を確認する制限種類</param>
        /// <param name="xeSpec">適用したい機能制限情報</param>
        /// <param name="xeDB">DBから取得した登録されている機能制限情報</param>
        /// <returns></returns>
        public bool CompareUnitRestriction(String rType, XmlElement xeSpec, XmlElement xeDB)
        {
            //適用したい機能制限情報から登録制限数を取得
            XmlNodeList xeListSpec = xeSpec.GetElementsByTagName(rType);
            // Every spec element of the given type is paired with every stored element of the same
            // type, and only pairs whose ID attributes match are compared. A spec element whose ID
            // is not stored at all never counts as a change.
            for (int i = 0; i < xeListSpec.Count; i++)
            {
                XmlElement specSubElement = (XmlElement)xeListSpec.Item(i);
                //制限情報から制限数を取得
                XmlNodeList xeListDB = xeDB.GetElementsByTagName(rType);
                // The stored list is fetched again for each spec element, so the number of
                // comparisons is spec count times stored count.
                for (int i2 = 0; i2 < xeListDB.Count; i2++)
                {
                    XmlElement dbSubElement = (XmlElement)xeListDB.Item(i2);

                    //同じIDの場合処理対象
                    if (specSubElement.GetAttribute(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID) ==
                            dbSubElement.GetAttribute(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID))
                    {

                        //ACLの取得
                        List<AclRegistration> registedAcl;
                        try
                        {
                            // The registered ACL list comes from the manager for the restriction
                            // type. The login, application, document and host types each have
                            // their own manager, and every other type, including user and PIN,
                            // falls through to the PIN manager.
                            if (rType == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LOGIN)
                            {
                                registedAcl = GetCapmLoginManager().GetAclRestriction(true);
                            }
                            else if (rType == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_APPLICATION)
                            {
                                registedAcl = GetCapmApplicationManager().GetAclRestriction(true);
                            }
                            else if (rType == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DOCUMENT)
                            {
                                registedAcl = GetCapmDocumentManager().GetAclRestriction(true);
                            }
                            else if (rType == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_HOST)
                            {
                                registedAcl = GetCapmHostManager().GetAclRestriction(true);
                            }
                            else
                            {
                                registedAcl = GetPinManager().GetAclRestriction(true);
                            }
                        }
                        catch
                        {
                            // A failure to read the registered ACL skips only this ID pair. The
                            // pair then counts as unchanged, and the loop moves on to the next
                            // stored element.
                            continue;
                        }

                        // Both sides are converted against the same registered ACL list, so their
                        // entries can be compared directly by name and value.
                        List<AclRegistration> spec = XmlUtility.GetInstance().ConvertXmlElementToAclRegistration(specSubElement, registedAcl);
                        List<AclRegistration> db = XmlUtility.GetInstance().ConvertXmlElementToAclRegistration(dbSubElement, registedAcl);

                        //適用したい機能制限登録数　をループさせてDBの制限数が＋１になっていなければ違う。
                        foreach (var userAcl in spec)
                        {
                            // A change is reported only when a spec entry has no stored entry with
                            // the same name and value. Entries that exist only in the database are
                            // ignored. For example, spec {a=1, b=2} against stored {a=1} returns
                            // true, but spec {a=1} against stored {a=1, b=2} returns false.
                            if (db.Exists(param => param.GetName() == userAcl.GetName() && param.GetValue() == userAcl.GetValue()) == false)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            //登録数に変わりがなかったら、制限情報の比較をする。
            return false;
        }

        /// <summary>
        /// 機能制限情報の比較を行います。
        /// </summary>
        /// <returns>設定に変更がある場合は<c>true</c>であり、変更がない場合は<c>false</c>です。</returns>
        public bool CompareRestriction()
        {
            // DBから該当するプリンタの情報を取得する。
            XmlDocument docDB = new XmlDocument();
            // The printer element with an ID attribute and six empty type containers is the query
            // passed to DatabaseAccessor.GetRestriction. It names which categories of this
            // printer's stored setting to read.
            XmlElement XePrinterDB = docDB.CreateElement(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PRINTER);
            XePrinterDB.SetAttribute(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID, PrinterID.ToString());

            XmlElement XeUsers = docDB.CreateElement(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_USERS);
            XePrinterDB.AppendChild(XeUsers);

            XmlElement XePins = docDB.CreateElement(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PINS);
            XePrinterDB.AppendChild(XePins);

            XmlElement XeLogins = docDB.CreateElement(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LOGINS);
            XePrinterDB.AppendChild(XeLogins);

            XmlElement XeApplications = docDB.CreateElement(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_APPLICATIONS);
            XePrinterDB.AppendChild(XeApplications);

            XmlElement XeDocuments = docDB.CreateElement(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DOCUMENTS);
            XePrinterDB.AppendChild(XeDocuments);

            XmlElement XeHosts = docDB.CreateElement(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_HOSTS);
            XePrinterDB.AppendChild(XeHosts);

            XmlElement XePrinterDBForResult = DatabaseAccessor.GetInstance().GetRestriction(XePrinterDB, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture));

            // If no stored setting comes back, there is nothing to compare against, so the result
            // is reported as no change.
            if (XePrinterDBForResult == null)
            {
                return false;
            }

            // The six types are checked in this order, and the || stops at the first type that
            // reports a change. The remaining types are then not compared, and their ACL managers
            // are not queried.
            if (CompareUnitRestriction(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_USER, Spec, XePrinterDBForResult) ||
                CompareUnitRestriction(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN, Spec, XePrinterDBForResult) ||
                CompareUnitRestriction(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LOGIN, Spec, XePrinterDBForResult) ||
                CompareUnitRestriction(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_APPLICATION, Spec, XePrinterDBForResult) ||
                CompareUnitRestriction(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DOCUMENT, Spec, XePrinterDBForResult) ||
                CompareUnitRestriction(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_HOST, Spec, XePrinterDBForResult))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 登録されている機能制限の情報をデータベースから取得します。
        /// </summary>
        /// <returns>
        /// 取得した機能制限情報をMUF（Xml文字列)を含むXmlElementオブジェクトで返します。
        /// </returns>
        public XmlElement GetRestriction()
        {
            // OpenApiMode is set by GetOpenApiMode. Only the STANDARD value selects the
            // standard-mode query, and a null or any other value uses the general query. Both
            // queries use Spec as the template.
            if (OpenApiMode != null && OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_STANDARD)
            {
                Result = DatabaseAccessor.GetInstance().GetRestrictionForStandardMode(Spec, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture));
            }
            else
            {
                Result = DatabaseAccessor.GetInstance().GetRestriction(Spec, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture));
            }
            // The value is also kept in Result, which CheckOpenApiMode saves before reregistration
            // and restores afterwards.
            return Result;
        }

        /// <summary>
        /// プリンタに登録されているユーザ名に紐付いたPINを取得します。
        /// </summary>
        /// <returns>
        ///  登録されているユーザ名とPINのリストを返します。例外が発生した場合はnullを返します。
        /// </returns>
        public List<AccessRestriction> AcquireNamePin()
        {
            List<System.Collections.Generic.KeyValuePair<string, string>> pairs = null;
            List<AccessRestriction> accessRestrictionList = new List<AccessRestriction>();
            // 「GetNamePinList」が失敗した場合に原因が接続失敗なのか取得失敗なのかをさらに詳しく調べる仕様になっていないので、事前に「Connect」の成否をチェックし、失敗していたらそのエラーコードを返す。
            string strErrorMsg = this.Connect();
            // Connect returns an empty string on success and an error message otherwise, so any
            // non-empty value means the printer was not reached.
            if (strErrorMsg == string.Empty)
            {
                try
                {
                    pairs = PrinterEx.GetNamePinList(printer);
                }
                catch (Exception e)
                {
                    // The connection is closed before either exit from the catch block, so a
                    // failed read does not leave the printer connected.
                    this.Disconnect();

                    // A GaiaException is rethrown unchanged to the caller. Any other exception
                    // becomes a null return, the same value as a null list from the printer.
                    if (e is GaiaException)
                    {
                        throw;
                    }

                    return null;
                }
                this.Disconnect();
            }
            else
            {
                // A connection failure is reported as a GaiaException carrying Connect's message.
                // It is never reported as a null return, so callers can tell the two failures
                // apart.
                throw new GaiaException(strErrorMsg);
            }

            if (pairs == null)
            {
                return null;
            }

            // Each name and PIN pair becomes one entry whose category is NAMEPIN, with the name as
            // ID. An empty list from the printer yields an empty but non-null list.
            foreach (var pair in pairs)
            {
                AccessRestriction access = new AccessRestriction(this);
                access.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPIN);
                access.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID, pair.Key);
                access.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN, pair.Value);
                accessRestrictionList.Add(access);
            }

            return accessRestrictionList;
        }

        /// <summary>
        /// プリンタに登録されているユーザ名に紐付いたパスワードを取得します。
        /// </summary>
        /// <returns>
        ///  登録されているユーザ名とパスワードのリストを返します。例外が発生した場合はnullを返します。
        /// </returns>
        public List<AccessRestriction> AcquireNamePassword()
        {
            List<System.Collections.Generic.KeyValuePair<string, string>> pairs = null;
            List<AccessRestriction> accessRestrictionList = new List<AccessRestriction>();

            // 「GetNamePwList」が失敗した場合に原因が接続失敗なのか取得失敗なのかをさらに詳しく調べる仕様になっていないので、事前に「Connect」の成否をチェックし、失敗していたらそのエラーコードを返す。
            string strErrorMsg = this.Connect();
            // Same control flow as AcquireNamePin: a connection failure throws, a GaiaException
            // during retrieval is rethrown, and any other retrieval failure or a null list returns
            // null.
            if (strErrorMsg == string.Empty)
            {
                try
                {
                    pairs = PrinterEx.GetNamePwList(printer);
                }
                catch (Exception e)
                {
                    this.Disconnect();

                    if (e is GaiaException)
                    {
                        throw;
                    }

                    return null;
                }
                this.Disconnect();
            }
            else
            {
                throw new GaiaException(strErrorMsg);
            }

            if (pairs == null)
            {
                return null;
            }

            // Each name and password pair becomes one entry whose category is NAMEPASSWORD, with
            // the name as ID and the password under the PASSWORD attribute.
            foreach (var pair in pairs)
            {
                AccessRestriction access = new AccessRestriction(this);
                access.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPASSWORD);
                access.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID, pair.Key);
                access.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PASSWORD, pair.Value);
                accessRestrictionList.Add(access);
            }

            return accessRestrictionList;
        }

        /// <summary>
        /// プリンタに登録されているLockCounterをインクリメントします。
        /// </summary>
        public void UpdateLockCounter()
        {
            // The counter is touched only when version bit 16 is enabled. Otherwise the method
            // returns without connecting.
            if (IsJaVersionbitEnable(16) == false)
            {
                // JA16設定時のみ、Clouse実行を行う
                return;
            }

            string strErrorMsg = Connect();
            // If Connect fails, the method returns silently with no error and no database write.
            if (strErrorMsg == string.Empty)
            {
                int edit_lock_counter;
                try
                {
                    edit_lock_counter = PrinterEx.GetEditLockCounter(printer);
                }
                catch
                {
                    // If the counter cannot be read, nothing is incremented or written, and the
                    // connection is closed.
                    Disconnect();
                    return;
                }

                // The new value is one more than the printer's current counter. Under the default
                // unchecked arithmetic, int.MaxValue would wrap to int.MinValue.
                edit_lock_counter++;

                try
                {
                    PrinterEx.SetEditLockCounter(printer, edit_lock_counter);
                }
                catch
                {
                    // If the printer rejects the write, the database is left untouched, so only a
                    // value the printer accepted is recorded.
                    Disconnect();
                    return;
                }

                Disconnect();

                // While Thread is set, the write is queued in WriteDBData under the LOCKCOUNTER
                // key. A later call overwrites any pending value, so only the latest counter is
                // written.
                if (Thread != null)
                {
                    // 同期中はプリンタが利用中の場合があるため、書き込みは別スレッドで実行する事とする。
                    if (WriteDBData.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LOCKCOUNTER) == false)
                    {
                        WriteDBData.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LOCKCOUNTER, edit_lock_counter.ToString());
                    }
                    else
                    {
                        WriteDBData[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LOCKCOUNTER] = edit_lock_counter.ToString();
                    }
                }
                else
                {
                    // With no synchronization thread, the new counter is written straight to this
                    // printer's PRINTERSETTING entry.
                    DatabaseAccessor.GetInstance().SetStringData(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture), Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LOCKCOUNTER, edit_lock_counter.ToString());
                }
            }
        }


        /// <summary>
        /// Restrictionをまとめて削除する。
        /// </summary>
        /// <param name="categories">
        ///  Restrictionを削除する種類のリストを渡して下さい。
        /// </param>
        public void DeleteRestrictionAllFromDB(List<string> categories)
        {
            // A null or empty list clears only the USERS category. It is queued or written
            // directly by the same Thread rule as the loop below.
            if (categories == null ||
                categories.Count == 0)
            {
                if (Thread != null)
                {
                    if (WriteDBData.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_USERS) == false)
                    {
                        WriteDBData.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_USERS, string.Empty);
                    }
                    else
                    {
                        WriteDBData[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_USERS] = string.Empty;
                    }
                    return;
                }

                DatabaseAccessor.GetInstance().SetStringData(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture), Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_USERS, string.Empty);
                return;
            }

            // Each named category is set to an empty string. A category listed twice just
            // overwrites its queued entry with the same empty value.
            foreach (string category in categories)
            {
                if (Thread != null)
                {
                    // 同期中はプリンタが利用中の場合があるため、書き込みは別スレッドで実行する事とする。
                    if (WriteDBData.ContainsKey(category) == false)
                    {
                        WriteDBData.Add(category, string.Empty);
                    }
                    else
                    {
                        WriteDBData[category] = string.Empty;
                    }
                }
                else
                {
                    DatabaseAccessor.GetInstance().SetStringData(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture), category, String.Empty);
                }
            }
        }

        /// <summary>
        /// 対象となる機器とのデータの同期を行います。
        /// </summary>
        /// <remarks>データの同期では以下の処理を行います。
        /// <list type="number">
        /// <item><description>Spec(適用したい機能制限情報MUF)を参照し、該当するプリンタの制限情報をプリンタに適用する</description></item>
        /// <item><description>Reregistに基づき、任意の制限情報を削除する</description></item>
        /// <item><description>もしResult(プリンタへの機能制限適用結果のMRF)がnullの場合、処理を行う</description></item>
        /// <item><description>プリンタから制限情報を取得し、DBの適切なパスに登録する。
        /// ただし、呼び出し元がTargetPrinterTreeのUpdateMethodの場合挿入と重複の削除のみ行い、それ以外の場合すべての制限を一掃してから制限を登録し直す。</description></item>
        /// </list>
        /// </remarks>
        public void SyncronizeEx()
        {
            // The current checkLockCounter member is passed through unchanged as the argument to
            // Syncronize.
            Syncronize(checkLockCounter);
        }

        /// <summary>
        /// プリンタのOpenAPI関連のモードを取得します。
        /// </summary>
        /// <returns>
        ///  STANDARDモードの場合は"STANDARD"、非対応の場合は"Nonsupport"、取得失敗の場合は空文字列を返します。
        ///  それ以外は同期時登録したOpenAPIモードを返します。
        /// </returns>
        public string GetOpenApiMode()
        {
            try
            {
                // The mode is read from the device and stored in OpenApiMode, which GetRestriction
                // reads afterwards.
                string strMode = printer.RefreshOpenAPIMode();

                // A null or empty reply is stored as an empty string, the same value stored when
                // the read throws.
                if (strMode == null ||
                    strMode == string.Empty)
                {
                    OpenApiMode = string.Empty;
                }
                else if (strMode == "ERRSNMP_NOTSUPPORT")
                {
                    OpenApiMode = Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NONSUPPORT;
                }
                else
                {
                    OpenApiMode = strMode;
                }
            }
            catch (Exception)
            {
                OpenApiMode = string.Empty;
            }
            return OpenApiMode;
        }

        /// <summary>
        /// プリンタのOpenAPI関連のモードをチェックします。
        /// </summary>
        /// <remarks>ＦＷバージョンアップ後にJobAccountモードの設定が変わっていない場合は再登録を行う。
        /// </remarks>
        /// <returns>
        ///  再登録発生時にプリンタへの制限処理まで正常に完了した場合は<c>true</c>です。
        ///  再登録を行った場合以外やプリンタへの制限処理に失敗した場合は<c>false</c>を返します。
        /// </returns>
        public bool CheckOpenApiMode()
        {
            // Only a printer in STANDARD mode enters reregistration. For any other mode, the
            // method skips to the final check on OpenApiMode.
            if (GetOpenApiMode() == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_STANDARD)
            {
                // The query reads the stored user groups, users, PINs, name PINs and job account
                // mode for this printer. The result becomes the Spec for reregistration.
                XmlDocument xmlDoc = new XmlDocument();
                XmlElement xmePrinter = xmlDoc.CreateElement(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PRINTER);
                xmePrinter.SetAttribute(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID, PrinterID.ToString());

                XmlElement xmeUsergroups = xmlDoc.CreateElement(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_USERGROUPS);
                xmePrinter.AppendChild(xmeUsergroups);

                XmlElement xmeUsers = xmlDoc.CreateElement(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_USERS);
                xmePrinter.AppendChild(xmeUsers);

                XmlElement xmePINs = xmlDoc.CreateElement(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PINS);
                xmePrinter.AppendChild(xmePINs);

                XmlElement xmeNAMEPINs = xmlDoc.CreateElement(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPINS);
                xmePrinter.AppendChild(xmeNAMEPINs);

                XmlElement xmeJabcmode = xmlDoc.CreateElement(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_JOBACCOUNTMODE);
                xmePrinter.AppendChild(xmeJabcmode);

                XmlElement restriction = DatabaseAccessor.GetInstance().GetRestriction(xmePrinter, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PRINTERSETTING, PrinterID.ToString());
                if (restriction == null)
                {
                    return false;
                }

                // 各パラメータ退避
                bool bReregistOrg = Reregist;
                XmlElement xeSpecOrg = Spec;
                XmlElement xeResultOrg = Result;

                // 他制限再登録防止
                XmlNodeList nls = restriction.GetElementsByTagName(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_JOBACCOUNTMODE);
                // With no stored job account mode, the method returns false before Reregist, Spec
                // or Result are changed.
                if (nls == null ||
                    nls.Count == 0)
                {
                    return false;
                }
                else
                {
                    // Values ONE and TWO go straight to reregistration with the element kept. Any
                    // other value is first removed from the restriction element, so it is not
                    // reapplied, and the printer's log acquisition must be Off.
                    if (nls.Item(0).InnerText != Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE &&
                        nls.Item(0).InnerText != Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_TWO)
                    {
                        restriction.RemoveChild(nls.Item(0));

                        // 解析開始
                        string strErrorMsg = Connect();
                        if (strErrorMsg == string.Empty)
                        {
                            try
                            {
                                // 解析開始オンにする場合
                                // ログ取得はOffで。
                                int nMode = (int)PrinterEx.GetAcquireLogsMode(GetPrinter());
                                // An Online mode is switched to Off and read back to confirm it.
                                // An Off mode needs no change. Any other mode aborts with false.
                                if (nMode == (int)LogMode.Online)
                                {
                                    PrinterEx.SetAcquireLogsMode(GetPrinter(), LogMode.Off);
                                    if (PrinterEx.GetAcquireLogsMode(GetPrinter()) != LogMode.Off)
                                    {
                                        // A switch that did not take effect ends the check with
                                        // false, after disconnecting, without reregistering.
                                        Disconnect();
                                        return false;
                                    }
                                    //else、ログ取得offモードにできた場合上記で取得したnModeを使用するため、
                                    //処理を変更しない
                                }
                                else if (nMode == (int)LogMode.Off)
                                {
                                    //オフに変更する必要がないので、処理を変更しない
                                }
                                else
                                {
                                    Disconnect();
                                    return false;
                                }
                            }
                            catch (Exception e)
                            {
                                // Any exception during the log mode step closes the connection and
                                // returns false. The saved parameters have not been changed yet at
                                // this point.
                                Disconnect();

                                if (e is GaiaException)
                                {
                                    strErrorMsg = ((GaiaException)e).GetErrorMsg();
                                }
                                return false;
                            }
                            Disconnect();
                        }
                        else
                        {
                            // If the printer cannot be reached, the method returns false before
                            // any member is changed.
                            return false;
                        }
                    }
                }

                // 再登録開始
                Reregist = true;
                // Reregistration replaces Spec with the restriction just read from the database
                // and sets Reregist. SetRestriction(null) then applies it, and its outcome is read
                // from Result.
                Spec = restriction;

                // ResultをNullにする。
                SetRestriction(null);

                // 制限登録
                bool bSuccess = true;
                // Success requires at least one RESULT element and no element equal to FAILED. For
                // example, results [OK, FAILED] give false, and no RESULT elements also give
                // false.
                XmlNodeList resultNodeList = Result.GetElementsByTagName(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_RESULT);
                if (resultNodeList == null ||
                    resultNodeList.Count == 0)
                {
                    bSuccess = false;
                }
                else
                {
                    for (int i = 0; i < resultNodeList.Count; i++)
                    {
                        if (resultNodeList.Item(i).InnerText == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_FAILED)
                        {
                            // 1つでも失敗する場合はエラー
                            bSuccess = false;
                            break;
                        }
                    }
                }

                // 退避したパラメータをリストア
                Reregist = bReregistOrg;
                // Spec and Result are put back, together with Reregist above, so callers see the
                // same values they had before the call.
                Spec = xeSpecOrg;
                Result = xeResultOrg;

                return bSuccess;
            }

            // For a mode other than STANDARD, an empty mode (an empty reply or a failed read)
            // returns false. Any other mode, including NONSUPPORT, returns true without
            // reregistering.
            if (OpenApiMode == string.Empty)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
