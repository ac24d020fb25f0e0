/*
 * Applies access-control settings to a printer and records how each one went. Outcomes are written
 * either as result and exception attributes on AccessRestriction entries or as result elements
 * added to an XML result document. The methods that write to the device follow one sequence: check
 * a JA version bit, call Connect (an empty returned string means connected), make one PrinterEx
 * call inside a try block, then Disconnect. In that sequence a GaiaException becomes an error
 * message, and any other exception becomes a failure with an empty message. Name/password add and
 * delete also depend on the OpenApiMode field, which is fetched through CheckOpenApiMode until
 * AcquiredOpenApiModeFlag is set. SupportAccessControl caches its answer in Supportaccesscontrol,
 * which RegisterAccessControlModeSetResult uses; the print policy, access control mode and device
 * password methods only check the requested value and send nothing to the device.
 */
using System;
using System.Net.Sockets;
using System.Xml;
using System.Collections.Generic;

using Ralmevex.Valronia.Biz.AccessControl;
using Ralmevex.Valronia.Biz.AccessControl.Properties;

using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.JobAccount;
using Ralmevex.Valronia.Biz.Setting;
using Ralmevex.Valronia.Biz.User;

using Ralmevex.Valronia.Biz.Common.Printer;

using Ralmevex.Valronia.Biz.SystemMonitor;
namespace Ralmevex.Valronia.Biz.AccessControl
{
    public partial class TargetPrinter
    {
        /// <summary>指定したスキャナのOpenAPIが有効のとき、名前とパスワードのペアを追加します。
        /// </summary>
        /// <param name="arAddNamePwList">
        /// 追加する名前とパスワードのリストです。
        /// 名前にOtherLoginNamesが指定された場合は処理しません。
        /// </param>
        public void AddNamePasswordList(List<AccessRestriction> arAddNamePwList)
        {
            // Without JA version bit 15 the method returns at once and writes no result attributes
            // to any entry, so callers see the input list unchanged.
            if (!IsJaVersionbitEnable(15)) return;

            // Collects only entries that can be sent: a name attribute that is not the reserved
            // OtherLoginNames entry and a non-empty password attribute. If none qualify, the
            // method ends here without writing any result attributes.
            List<KeyValuePair<string, string>> nameAndPasswordList = new List<KeyValuePair<string, string>>();
            foreach (AccessRestriction data in arAddNamePwList)
            {
                if (
                    data.Attributes.ContainsKey(Resources.STR_XML_NAMEPASSWORD_ADD_NAME) &&
                    data.Attributes[Resources.STR_XML_NAMEPASSWORD_ADD_NAME] != Resources.STR_XML_OTHERLOGINNAMES &&
                    data.Attributes.ContainsKey(Resources.STR_XML_NAMEPASSWORD_ADD_PASSWORD) &&
                    data.Attributes[Resources.STR_XML_NAMEPASSWORD_ADD_PASSWORD] != String.Empty
                    )
                {
                    KeyValuePair<string, string> pair;
                    pair = new KeyValuePair<string, string>(data.Attributes[Resources.STR_XML_NAMEPASSWORD_ADD_NAME],
                        data.Attributes[Resources.STR_XML_NAMEPASSWORD_ADD_PASSWORD]);
                    nameAndPasswordList.Add(pair);
                }
            }

            //１件以上指定されていた場合のみ処理
            if (nameAndPasswordList.Count != 0)
            {
                // succeeded starts true and is cleared by any failed step; error holds the message
                // written with every result, and stays empty when the failure carries no text.
                bool succeeded = true;
                string error = String.Empty;

                // The OpenAPI mode is queried until CheckOpenApiMode returns true; after that the
                // flag skips further queries, while a false return leaves the flag clear so the
                // next call asks again.
                if ( !AcquiredOpenApiModeFlag && CheckOpenApiMode() ) {
                    AcquiredOpenApiModeFlag= true;
                }

                // Only a known, non-standard OpenAPI mode allows the write; an empty or standard
                // mode sends every entry to the failure branch below with an empty error text.
                if (OpenApiMode != String.Empty && OpenApiMode != Resources.STR_XML_STANDARD)
                {
                    //プリンタに接続
                    error = this.Connect();
                    // Connect reports failure by returning a non-empty message; that message
                    // becomes the exception text on every entry in the failure branch below.
                    if (error == string.Empty)
                    {
                        List<KeyValuePair<string, string>> resultAddNamePwList = null;
                        //プリンタの名前とパスワードを追加
                        try
                        {
                            // The returned list is read as the pairs that failed: a null return,
                            // or a list without an entry's name, counts as success for that entry.
                            resultAddNamePwList = PrinterEx.SetNamePw(printer, nameAndPasswordList);
                        }
                        catch (Exception e)
                        {
                            // Any exception marks the whole batch failed; only a GaiaException
                            // supplies a message, so other exceptions leave error empty.
                            succeeded = false;
                            if (e is GaiaException)
                            {
                                error = ((GaiaException)(e)).GetErrorMsg();
                            }
                        }

                        if (succeeded)
                        {
                            // The results pass walks the caller's list rather than the pairs that
                            // were sent, so each entry with a non-reserved name receives its own
                            // result and exception attributes.
                            foreach (AccessRestriction data in arAddNamePwList)
                            {
                                if (
                                    data.Attributes.ContainsKey(Resources.STR_XML_NAMEPASSWORD_ADD_NAME) &&
                                    data.Attributes[Resources.STR_XML_NAMEPASSWORD_ADD_NAME] != Resources.STR_XML_OTHERLOGINNAMES
                                    )
                                {
                                    bool setError = false;
                                    if (resultAddNamePwList != null)
                                    {
                                        //プリンタから返ってきたオブジェクトから名前が含まれているかチェック
                                        foreach (KeyValuePair<string, string> pair in resultAddNamePwList)
                                        {
                                            // Names are compared with ordinal, case-sensitive
                                            // string equality, and the first match ends the search
                                            // for this entry.
                                            if (pair.Key == data.Attributes[Resources.STR_XML_NAMEPASSWORD_ADD_NAME])
                                            {
                                                setError = true;
                                                break;
                                            }
                                        }
                                    }

                                    string process;
                                    // Example: entries "a" and "b" are sent and the printer
                                    // returns [("b", x)]; "a" gets SUCCEEDED and "b" gets FAILED,
                                    // both with an empty exception text because no exception
                                    // occurred.
                                    if (setError)
                                    {
                                        process = Resources.STR_XML_FAILED;
                                    }
                                    else
                                    {
                                        process = Resources.STR_XML_SUCCEEDED;
                                    }

                                    // Existing result attributes are overwritten and missing ones
                                    // added, so a list processed more than once carries only the
                                    // latest outcome.
                                    if (data.Attributes.ContainsKey(Resources.STR_XML_RESULT_NAMEPASSWORD_ADD))
                                    {
                                        data.Attributes[Resources.STR_XML_RESULT_NAMEPASSWORD_ADD] = process;
                                    }
                                    else
                                    {
                                        data.Attributes.Add(Resources.STR_XML_RESULT_NAMEPASSWORD_ADD, process);
                                    }
                                    // The exception attribute is written on every processed entry,
                                    // as an empty string on success, so readers can rely on it
                                    // being present.
                                    if (data.Attributes.ContainsKey(Resources.STR_XML_EXCEPTION_NAMEPASSWORD_ADD))
                                    {
                                        data.Attributes[Resources.STR_XML_EXCEPTION_NAMEPASSWORD_ADD] = error;
                                    }
                                    else
                                    {
                                        data.Attributes.Add(Resources.STR_XML_EXCEPTION_NAMEPASSWORD_ADD, error);
                                    }
                                }
                            }
                        }
                        //プリンタから切断
                        this.Disconnect();
                    }
                    else
                    {
                        // Connect failed, so the device was never opened and no Disconnect is
                        // needed; error already holds Connect's message.
                        succeeded = false;
                    }

                }
                else
                {
                    succeeded = false;
                }

                //処理失敗
                if (!succeeded)
                {
                    // On any failure every entry with a non-reserved name is marked FAILED,
                    // including entries that were left out of the request for an empty or missing
                    // password, and all of them share the single error text.
                    foreach (AccessRestriction data in arAddNamePwList)
                    {
                        if (
                            data.Attributes.ContainsKey(Resources.STR_XML_NAMEPASSWORD_ADD_NAME) &&
                            data.Attributes[Resources.STR_XML_NAMEPASSWORD_ADD_NAME] != Resources.STR_XML_OTHERLOGINNAMES
                            )
                        {
                            if (data.Attributes.ContainsKey(Resources.STR_XML_RESULT_NAMEPASSWORD_ADD))
                            {
                                data.Attributes[Resources.STR_XML_RESULT_NAMEPASSWORD_ADD] = Resources.STR_XML_FAILED;
                            }
                            else
                            {
                                data.Attributes.Add(Resources.STR_XML_RESULT_NAMEPASSWORD_ADD, Resources.STR_XML_FAILED);
                            }
                            if (data.Attributes.ContainsKey(Resources.STR_XML_EXCEPTION_NAMEPASSWORD_ADD))
                            {
                                data.Attributes[Resources.STR_XML_EXCEPTION_NAMEPASSWORD_ADD] = error;
                            }
                            else
                            {
                                data.Attributes.Add(Resources.STR_XML_EXCEPTION_NAMEPASSWORD_ADD, error);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>指定したスキャナのOpenAPIが有効のとき、
        /// 名前とパスワードのペアのリストを削除します。
        /// </summary>
        /// <param name="arDeleteNamePwList">
        /// 削除する名前とパスワードのリストです。
        /// 名前にOtherLoginNamesが指定された場合は処理しません。
        /// 名前にOtherLoginNamesが指定され処理に失敗した場合は
        /// サポート対象外ですので無視します。
        /// </param>
        public void DeleteNamePasswordList(List<AccessRestriction> arDeleteNamePwList)
        {
            // Deletion follows the same flow as AddNamePasswordList, with the delete attribute
            // keys, PrinterEx.DeleteNamePw and the same bit 15 gate.
            if (!IsJaVersionbitEnable(15)) return;

            // As in the add path, only named, non-reserved entries with a non-empty password are
            // sent; if none qualify, nothing is written to any entry.
            List<KeyValuePair<string, string>> nameAndPasswordList = new List<KeyValuePair<string, string>>();
            foreach (AccessRestriction data in arDeleteNamePwList)
            {
                if (
                    data.Attributes.ContainsKey(Resources.STR_XML_NAMEPASSWORD_DELETE_NAME) &&
                    data.Attributes[Resources.STR_XML_NAMEPASSWORD_DELETE_NAME] != Resources.STR_XML_OTHERLOGINNAMES &&
                    data.Attributes.ContainsKey(Resources.STR_XML_NAMEPASSWORD_DELETE_PASSWORD) &&
                    data.Attributes[Resources.STR_XML_NAMEPASSWORD_DELETE_PASSWORD] != String.Empty
                    )
                {
                    KeyValuePair<string, string> pair;
                    pair = new KeyValuePair<string, string>(data.Attributes[Resources.STR_XML_NAMEPASSWORD_DELETE_NAME],
                        data.Attributes[Resources.STR_XML_NAMEPASSWORD_DELETE_PASSWORD]);
                    nameAndPasswordList.Add(pair);
                }
            }

            //１件以上指定されていた場合のみ処理
            if (nameAndPasswordList.Count != 0)
            {
                bool succeeded = true;
                string error = String.Empty;

                // Same lazy mode check as in AddNamePasswordList; the flag is set only when
                // CheckOpenApiMode returns true.
                if (!AcquiredOpenApiModeFlag && CheckOpenApiMode())
                {
                    AcquiredOpenApiModeFlag = true;
                }

                if (OpenApiMode != String.Empty && OpenApiMode != Resources.STR_XML_STANDARD)
                {
                    //プリンタに接続
                    error = this.Connect();
                    if (error == string.Empty)
                    {
                        List<KeyValuePair<string, string>> resultDeleteNamePwList = null;
                        //プリンタの名前とパスワードを削除
                        try
                        {
                            // The returned pairs are matched by name below, and their Value is
                            // compared with the not-found marker to decide each entry's outcome.
                            resultDeleteNamePwList = PrinterEx.DeleteNamePw(printer, nameAndPasswordList);
                        }
                        catch (Exception e)
                        {
                            succeeded = false;
                            if (e is GaiaException)
                            {
                                error = ((GaiaException)(e)).GetErrorMsg();
                            }
                        }

                        if (succeeded)
                        {
                            foreach (AccessRestriction data in arDeleteNamePwList)
                            {
                                if (
                                    data.Attributes.ContainsKey(Resources.STR_XML_NAMEPASSWORD_DELETE_NAME) &&
                                    data.Attributes[Resources.STR_XML_NAMEPASSWORD_DELETE_NAME] != Resources.STR_XML_OTHERLOGINNAMES
                                    )
                                {
                                    //プリンタから返ってきたオブジェクトから名前が含まれているかチェック
                                    bool setError = false;
                                    if (resultDeleteNamePwList != null)
                                    {
                                        foreach (KeyValuePair<string, string> pair in resultDeleteNamePwList)
                                        {
                                            if (pair.Key == data.Attributes[Resources.STR_XML_NAMEPASSWORD_DELETE_NAME])
                                            {
                                                // A name the printer reports as not found is treated
                                                // as deleted, so removing a name that is already
                                                // absent still yields SUCCEEDED; any other value
                                                // returned for that name yields FAILED.
                                                if (pair.Value != Resources.STR_FAILED_NAME_NOT_FOUND)
                                                {
                                                    setError = true;
                                                }
                                                // Only the first returned pair with a matching name
                                                // is considered, whatever its value.
                                                break;
                                            }
                                        }
                                    }

                                    string process;
                                    if (setError)
                                    {
                                        process = Resources.STR_XML_FAILED;
                                    }
                                    else
                                    {
                                        process = Resources.STR_XML_SUCCEEDED;
                                    }

                                    // Result and exception attributes are overwritten or added as
                                    // in the add path; on this success path the exception text is
                                    // always empty, since Connect returned no message and no
                                    // exception was raised.
                                    if (data.Attributes.ContainsKey(Resources.STR_XML_RESULT_NAMEPASSWORD_DELETE))
                                    {
                                        data.Attributes[Resources.STR_XML_RESULT_NAMEPASSWORD_DELETE] = process;
                                    }
                                    else
                                    {
                                        data.Attributes.Add(Resources.STR_XML_RESULT_NAMEPASSWORD_DELETE, process);
                                    }
                                    if (data.Attributes.ContainsKey(Resources.STR_XML_EXCEPTION_NAMEPASSWORD_DELETE))
                                    {
                                        data.Attributes[Resources.STR_XML_EXCEPTION_NAMEPASSWORD_DELETE] = error;
                                    }
                                    else
                                    {
                                        data.Attributes.Add(Resources.STR_XML_EXCEPTION_NAMEPASSWORD_DELETE, error);
                                    }
                                }
                            }
                        }
                        //プリンタから切断
                        this.Disconnect();
                    }
                    else
                    {
                        // Connect's message stays in error and is written to every entry by the
                        // failure branch below.
                        succeeded = false;
                    }

                }
                else
                {
                    succeeded = false;
                }

                //処理失敗
                if (!succeeded)
                {
                    // Failure marking mirrors the add path, using the delete result and exception
                    // keys and the shared error text.
                    foreach (AccessRestriction data in arDeleteNamePwList)
                    {
                        if (
                            data.Attributes.ContainsKey(Resources.STR_XML_NAMEPASSWORD_DELETE_NAME) &&
                            data.Attributes[Resources.STR_XML_NAMEPASSWORD_DELETE_NAME] != Resources.STR_XML_OTHERLOGINNAMES
                            )
                        {
                            if (data.Attributes.ContainsKey(Resources.STR_XML_RESULT_NAMEPASSWORD_DELETE))
                            {
                                data.Attributes[Resources.STR_XML_RESULT_NAMEPASSWORD_DELETE] = Resources.STR_XML_FAILED;
                            }
                            else
                            {
                                data.Attributes.Add(Resources.STR_XML_RESULT_NAMEPASSWORD_DELETE, Resources.STR_XML_FAILED);
                            }
                            if (data.Attributes.ContainsKey(Resources.STR_XML_EXCEPTION_NAMEPASSWORD_DELETE))
                            {
                                data.Attributes[Resources.STR_XML_EXCEPTION_NAMEPASSWORD_DELETE] = error;
                            }
                            else
                            {
                                data.Attributes.Add(Resources.STR_XML_EXCEPTION_NAMEPASSWORD_DELETE, error);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>指定したidが予約済みのアクセス制限かを判定します。
        /// </summary>
        /// <param name="tn">アクセス規制の判定基準です。</param>
        /// <param name="restrcitionID">チェックを行うアクセス規制のIDです。</param>
        /// <returns>
        /// true  ：予約済みのアクセス規制
        /// false ：予約済みのアクセス規制でなない
        /// </returns>
        public bool IsReservedRestriction(string tn, string restrcitionID)
        {
            // Returns true only when tn and the ID match one of the fixed pairs below; an unknown
            // tn, or an ID reserved under a different tn, gives false. Example: tn STR_XML_LOGIN
            // with ID STR_XML_OTHERLOGINNAMES is true, but the same ID with tn STR_XML_HOST is
            // false.
            bool result = false;

            if (tn == Resources.STR_XML_PIN)
            {
                // The PIN kind has three reserved IDs; all comparisons in this method are exact,
                // case-sensitive string matches.
                if (restrcitionID == Resources.STR_XML_UNREGISTEREDID ||
                    restrcitionID == Resources.STR_XML_LOCALPRINTID ||
                    restrcitionID == Resources.STR_XML_EMAILTOPRINTID)
                {
                    result = true;
                }
            }
            else if (tn == Resources.STR_XML_LOGIN)
            {
                if (restrcitionID == Resources.STR_XML_OTHERLOGINNAMES)
                {
                    result = true;
                }
            }
            else if (tn == Resources.STR_XML_APPLICATION)
            {
                if (restrcitionID == Resources.STR_XML_OTHERAPPLICATIONS)
                {
                    result = true;
                }
            }
            else if (tn == Resources.STR_XML_DOCUMENT)
            {
                if (restrcitionID == Resources.STR_XML_OTHERURLS)
                {
                    result = true;
                }
            }
            else if (tn == Resources.STR_XML_HOST)
            {
                if (restrcitionID == Resources.STR_XML_OTHERHOSTNAMES)
                {
                    result = true;
                }
            }
            else if (tn == Resources.STR_XML_ROLE)
            {
                // The role kind reserves five built-in role IDs, more than any other kind.
                if (restrcitionID == Resources.STR_XML_ADMINROLE ||
                    restrcitionID == Resources.STR_XML_DEFAULTROLE ||
                    restrcitionID == Resources.STR_XML_NETPRINTROLE ||
                    restrcitionID == Resources.STR_XML_CLOUDPRINTROLE ||
                    restrcitionID == Resources.STR_XML_GUESTROLE)
                {
                    result = true;
                }
            }
            else if (tn == Resources.STR_XML_LOCALUSER)
            {
                // The local user kind reserves two IDs; any tn not listed in this chain leaves
                // result false.
                if (restrcitionID == Resources.STR_XML_ADMIN ||
                    restrcitionID == Resources.STR_XML_PMS)
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>プリントコントロールの変更を登録します。
        /// </summary>
        /// <param name="xdacresult">結果XML情報</param>
        /// <param name="item">プリントコントロール情報XML要素</param>
        /// <param name="xeResult">結果要素</param>
        public void RegisterPrintControlSetResult(XmlDocument xdacresult, XmlElement item, XmlElement xeResult)
        {
            //プリントコントロール変更結果
            XmlElement xePrintControl = xdacresult.CreateElement(Resources.STR_XML_PRINTCONTROL);
            // succeeded and error end up in a single result element; error stays empty unless
            // Connect or a GaiaException supplies text.
            bool succeeded = true;
            string error = String.Empty;

            // JA Versionbit (13) が有効でない場合はサポートしていない。
            if (IsJaVersionbitEnable(13))
            {
                // Bit 13 must be enabled; otherwise the method records FAILED with an empty
                // exception text and does not contact the printer.
                error = this.Connect();
                if (error == String.Empty)
                {
                    try
                    {
                        // OFF sets NoPrintPolicy and ON sets UseActualPrintPolicy; any other text
                        // records FAILED, but the connection is still opened and closed.
                        if (item.InnerText == Resources.STR_OFF)
                        {
                            PrinterEx.SetPrintPolicy(GetPrinter(), PrintPolicy.NoPrintPolicy);
                        }
                        else if (item.InnerText == Resources.STR_ON)
                        {
                            PrinterEx.SetPrintPolicy(GetPrinter(), PrintPolicy.UseActualPrintPolicy);
                        }
                        else
                        {
                            succeeded = false;
                        }
                    }
                    catch (Exception e)
                    {
                        succeeded = false;
                        if (e is GaiaException)
                        {
                            error = ((GaiaException)(e)).GetErrorMsg();
                        }
                    }

                    // Disconnect runs after both success and a caught exception, so each
                    // successful Connect is paired with one Disconnect.
                    this.Disconnect();
                }
                else
                {
                    succeeded = false;
                }
            }
            else
            {
                succeeded = false;
            }

            // The result element records a modify operation, with SUCCEEDED or FAILED as text and
            // error as the exception attribute; for example, a failed Connect yields FAILED with
            // Connect's message.
            XmlElement xeResult2 = xdacresult.CreateElement(Resources.STR_XML_RESULT);
            xeResult2.SetAttribute(Resources.STR_XML_PROCESS, Resources.STR_XML_MODIFY);
            if (succeeded)
            {
                xeResult2.InnerText = Resources.STR_XML_SUCCEEDED;
            }
            else
            {
                xeResult2.InnerText = Resources.STR_XML_FAILED;
            }
            xeResult2.SetAttribute(Resources.STR_XML_EXCEPTION, error);

            // The result is nested inside the print-control element, which is then appended to the
            // caller's xeResult; both elements are created from xdacresult, so they belong to that
            // document.
            xePrintControl.AppendChild(xeResult2);
            xeResult.AppendChild(xePrintControl);

        }

        /// <summary>プリントポリシーの変更を登録します。
        /// </summary>
        /// <param name="xdacresult">プリントコントロール変更結果</param>
        /// <param name="item">プリントコントロール情報XML要素</param>
        /// <param name="xeResult">結果要素</param>
        public void RegisterPrintPolicySetResult(XmlDocument xdacresult, XmlElement item, XmlElement xeResult)
        {
            //プリントポリシー変更結果
            XmlElement xeprintpolicy = xdacresult.CreateElement(Resources.STR_XML_PRINTPOLICY);
            // Policy checking never contacts the printer; it only compares the requested value
            // against what the JA version bits allow.
            bool succeeded = true;
            // With bit 13 off but the access-control bit on, only the PIN policy is accepted; for
            // example, a LOGIN request here records FAILED.
            if ( !IsJaVersionbitEnable(13) && IsJaVersionbitEnable((int)JaVersionBit.BIT_ACCESS_CONTROL))
            {
                if (item.InnerText != Resources.STR_XML_POLICYPIN)
                {
                    //失敗扱いとする
                    succeeded = false;
                }
            }
            else if(IsJaVersionbitEnable(13) && IsJaVersionbitEnable((int)JaVersionBit.BIT_ACCESS_CONTROL))
            {
                // With both bits on, both the LOGIN and the PIN policies are accepted and any
                // other value fails.
                if (item.InnerText != Resources.STR_XML_POLICYLOGIN && item.InnerText != Resources.STR_XML_POLICYPIN)
                {
                    //失敗扱いとする
                    succeeded = false;
                }
            }
            else
            {
                // Without the access-control bit every value fails, whatever bit 13 says.
                succeeded = false;
            }

            // Unlike the print-control result, this element gets no exception attribute, since no
            // device call can produce a message.
            XmlElement xeResult2 = xdacresult.CreateElement(Resources.STR_XML_RESULT);
            xeResult2.SetAttribute(Resources.STR_XML_PROCESS, Resources.STR_XML_MODIFY);
            if (succeeded)
            {
                xeResult2.InnerText = Resources.STR_XML_SUCCEEDED;
            }
            else
            {
                xeResult2.InnerText = Resources.STR_XML_FAILED;
            }
            xeprintpolicy.AppendChild(xeResult2);
            xeResult.AppendChild(xeprintpolicy);

            return;

        }

        /// <summary>パネルアクセスコントロールの変更を登録します。
        /// </summary>
        /// <param name="xdacresult">結果XML情報</param>
        /// <param name="item">パネルアクセスコントロール情報XML要素</param>
        /// <param name="xeResult">結果要素</param>
        public void RegisterPanelAccessControlSetResult(XmlDocument xdacresult, XmlElement item, XmlElement xeResult)
        {
            //パネルアクセスコントロール変更結果
            XmlElement xePanelaccesscntrl = xdacresult.CreateElement(Resources.STR_XML_PANELACCESSCONTROL);
            bool succeeded = true;
            string error = String.Empty;

            // Requires bit 15; otherwise FAILED is recorded with an empty exception text and the
            // printer is not contacted.
            if (IsJaVersionbitEnable(15))
            {
                //プリンタに接続
                error = this.Connect();
                if (error == String.Empty)
                {
                    try
                    {
                        // The PIN and user-auth values set the default auth mode on the device;
                        // the invalid value succeeds without any device call.
                        if (item.InnerText == Resources.STR_XML_PANELPIN)
                        {
                            PrinterEx.SetDefaultAuthMode(GetPrinter(), AuthMode.PIN);
                        }
                        else if (item.InnerText == Resources.STR_XML_PANELUSERAUTH)
                        {
                            PrinterEx.SetDefaultAuthMode(GetPrinter(), AuthMode.UserAuth);
                        }
                        //無効
                        else if (item.InnerText == Resources.STR_XML_PANELINVALID)
                        {
                            // 処理は行わない。
                        }
                        //指定なし
                        else if (item.InnerText == Resources.STR_XML_PANELNOTSPECIFIED)
                        {
                            // "標準"値でなければエラー
                            if (OpenApiMode != Resources.STR_XML_STANDARD)
                            {
                                // The not-specified value succeeds only when the OpenApiMode field
                                // already equals the standard value; this method does not call
                                // CheckOpenApiMode, so it uses whatever value an earlier call left
                                // in the field.
                                succeeded = false;
                            }
                        }
                        else
                        {
                            // Unrecognized text records FAILED after the connection has already
                            // been opened; it is closed below as usual.
                            succeeded = false;
                        }

                    }
                    catch (Exception e)
                    {
                        succeeded = false;
                        if (e is GaiaException)
                        {
                            error = ((GaiaException)(e)).GetErrorMsg();
                        }
                    }

                    //プリンタから切断
                    this.Disconnect();
                }
                else
                {
                    succeeded = false;
                }
            }
            else
            {
                succeeded = false;
            }

            // The result element has the same shape as the print-control result: a modify process,
            // the outcome text and error in the exception attribute.
            XmlElement xeResult2 = xdacresult.CreateElement(Resources.STR_XML_RESULT);
            xeResult2.SetAttribute(Resources.STR_XML_PROCESS, Resources.STR_XML_MODIFY);
            if (succeeded)
            {
                xeResult2.InnerText = Resources.STR_XML_SUCCEEDED;
            }
            else
            {
                xeResult2.InnerText = Resources.STR_XML_FAILED;
            }
            xeResult2.SetAttribute(Resources.STR_XML_EXCEPTION, error);

            xePanelaccesscntrl.AppendChild(xeResult2);
            xeResult.AppendChild(xePanelaccesscntrl);

        }

        /// <summary>パネルアクセスコントロールの認証方式の変更を登録します。
        /// </summary>
        /// <param name="xdacresult">結果XML情報</param>
        /// <param name="item">パネルアクセスコントロール認証方式情報XML要素</param>
        /// <param name="xeResult">結果要素</param>
        public void RegisterPanelAuthMethodSetResult(XmlDocument xdacresult, XmlElement item, XmlElement xeResult)
        {
            //パネルアクセスコントロール認証方式変更結果
            XmlElement xePanelauthmethod = xdacresult.CreateElement(Resources.STR_XML_PANELAUTHMETHOD);
            bool succeeded = true;
            string error = String.Empty;

            // Follows the same sequence as RegisterPanelAccessControlSetResult and uses the same
            // bit 15 gate.
            if (IsJaVersionbitEnable(15))
            {
                //プリンタに接続
                error = this.Connect();
                if (error == String.Empty)
                {
                    try
                    {
                        // The three recognized values map to local, LDAP and secure-protocol user
                        // authentication; any other value records FAILED without a device call.
                        if (item.InnerText == Resources.STR_XML_AUTHLOCAL)
                        {
                            PrinterEx.SetUserAuthMode(GetPrinter(), UserAuthMode.Local);
                        }
                        else if (item.InnerText == Resources.STR_XML_AUTHLDAP)
                        {
                            PrinterEx.SetUserAuthMode(GetPrinter(), UserAuthMode.LDAP);
                        }
                        else if (item.InnerText == Resources.STR_XML_AUTHSECUREPROTOCOL)
                        {
                            PrinterEx.SetUserAuthMode(GetPrinter(), UserAuthMode.SecureProtocol);
                        }
                        else
                        {
                            succeeded = false;
                        }

                    }
                    catch (Exception e)
                    {
                        succeeded = false;
                        if (e is GaiaException)
                        {
                            error = ((GaiaException)(e)).GetErrorMsg();
                        }
                    }

                    //プリンタから切断
                    this.Disconnect();
                }
                else
                {
                    succeeded = false;
                }
            }
            else
            {
                succeeded = false;
            }

            XmlElement xeResult2 = xdacresult.CreateElement(Resources.STR_XML_RESULT);
            xeResult2.SetAttribute(Resources.STR_XML_PROCESS, Resources.STR_XML_MODIFY);
            if (succeeded)
            {
                xeResult2.InnerText = Resources.STR_XML_SUCCEEDED;
            }
            else
            {
                xeResult2.InnerText = Resources.STR_XML_FAILED;
            }
            xeResult2.SetAttribute(Resources.STR_XML_EXCEPTION, error);

            xePanelauthmethod.AppendChild(xeResult2);
            xeResult.AppendChild(xePanelauthmethod);

        }

        /// <summary>AccessControl対応有無をチェックします。
        /// </summary>
        /// <returns>
        /// Retern(-1:No inspection 0:Not Support 1:Support)
        /// </returns>
        public int SupportAccessControl()
        {
            // Supportaccesscontrol caches the answer, with -1 meaning not yet known, 0 unsupported
            // and 1 supported. Only a definite answer is stored, so every early return leaves -1
            // and the next call checks again.
            if (Supportaccesscontrol == -1)
            {
                bool result;
                // With bit 6 set the printer is asked directly; only vendor ID 4 goes on to the
                // device's own support query, and any other vendor gives 0.
                if (IsJaVersionbitEnable(6))
                {
                    //プリンタに接続
                    string error = this.Connect();
                    if (error == String.Empty)
                    {
                        try
                        {
                            Int32 vId = PrinterEx.GetVenderId(GetPrinter());

                            if (vId == 4)
                            {
                                result = PrinterEx.SupportAccessControl(GetPrinter());

                            }
                            else
                            {
                                result = false;
                            }
                        }
                        catch (Exception)
                        {
                            //プリンタから切断
                            this.Disconnect();
                            // A failed query disconnects and returns without updating the cache,
                            // so the next call retries the device.
                            return Supportaccesscontrol;
                        }
                        //プリンタから切断
                        this.Disconnect();
                    }
                    else
                    {
                        // Connect failed, so no Disconnect is needed, and the uncached value is
                        // returned.
                        return Supportaccesscontrol;
                    }
                }
                else if (IsJaVersionbitEnable((int)JaVersionBit.BIT_ACCESS_CONTROL))
                {
                    // Without bit 6 but with the access-control bit, support is assumed without
                    // contacting the printer and is cached as 1.
                    result = true;
                }
                else
                {
                    // With neither bit set nothing is stored, so each later call repeats the bit
                    // checks.
                    return Supportaccesscontrol;
                }
                if (result)
                {
                    Supportaccesscontrol = 1;
                }
                else
                {
                    Supportaccesscontrol = 0;
                }
            }
            // Once the cache holds 0 or 1, later calls return here at once without connecting.
            return Supportaccesscontrol;
        }

        /// <summary>アクセスコントロールモードの変更を登録します。
        /// </summary>
        /// <param name="xdacresult">結果XML情報</param>
        /// <param name="item">アクセスコントロールモード情報XML要素</param>
        /// <param name="xeResult">結果要素</param>
        public void RegisterAccessControlModeSetResult(XmlDocument xdacresult, XmlElement item, XmlElement xeResult)
        {
            XmlElement xeaccesscontrolmode = xdacresult.CreateElement(Resources.STR_XML_ACCESSCONTROLMODE);
            bool succeeded = true;

            // The first call may connect to the printer through SupportAccessControl; later calls
            // use its cached answer.
            int result = SupportAccessControl();
            // An unsupported printer (0) accepts only the log-only mode, an unknown state (-1)
            // fails every value, and a supported printer (1) accepts any value; nothing is written
            // to the device here.
            if (result == 0)
            {
                if (item.InnerText != Resources.STR_XML_MODEONLYLOG)
                {
                    succeeded = false;
                }
            }
            else if (result == -1)
            {
                succeeded = false;
            }

            // Like the print policy result, this element carries no exception attribute.
            XmlElement xeResult2 = xdacresult.CreateElement(Resources.STR_XML_RESULT);
            xeResult2.SetAttribute(Resources.STR_XML_PROCESS, Resources.STR_XML_MODIFY);
            if (succeeded)
            {
                xeResult2.InnerText = Resources.STR_XML_SUCCEEDED;
            }
            else
            {
                xeResult2.InnerText = Resources.STR_XML_FAILED;
            }

            xeaccesscontrolmode.AppendChild(xeResult2);
            xeResult.AppendChild(xeaccesscontrolmode);

        }

        /// <summary>デバイスパスワードの変更を登録します。
        /// </summary>
        /// <param name="xdacresult">結果XML情報</param>
        /// <param name="item">アクセスコントロールモード情報XML要素</param>
        /// <param name="xeResult">結果要素</param>
        public void RegisterDevicePasswordModeSetResult(XmlDocument xdacresult, XmlElement item, XmlElement xeResult)
        {
            // Always records SUCCEEDED: item is not read and the printer is not contacted.
            XmlElement xedevicepasswordmode = xdacresult.CreateElement(Resources.STR_XML_DEVICEPASSWORDMODE);

            XmlElement xeResult2 = xdacresult.CreateElement(Resources.STR_XML_RESULT);
            xeResult2.SetAttribute(Resources.STR_XML_PROCESS, Resources.STR_XML_MODIFY);
            xeResult2.InnerText = Resources.STR_XML_SUCCEEDED;
            xedevicepasswordmode.AppendChild(xeResult2);
            xeResult.AppendChild(xedevicepasswordmode);
        }
    }
}
