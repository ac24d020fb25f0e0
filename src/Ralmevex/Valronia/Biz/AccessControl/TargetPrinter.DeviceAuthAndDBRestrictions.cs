/*
 * Writes per-printer setting results into a result XML document and loads stored access
 * restrictions from the per-printer database settings. The three Register methods share one
 * pattern for the IC card second authentication, device administrator password and guest user
 * settings. Each one checks version bits or the OpenAPI mode, then calls Connect, talks to the
 * printer through PrinterEx and calls Disconnect. It then appends a wrapper element that holds one
 * result element, whose text is succeeded or failed and whose exception attribute holds the last
 * error message. Connect returns an empty string on success, and any other text is kept as the
 * error. The GetRestriction methods read stored user or category elements and build
 * AccessRestriction attribute sets from them, using the ACL definitions of a manager object. The
 * failed-user getter wraps these in a new list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;
using Ralmevex.Valronia.Biz.AccessControl.Properties;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.AccessControl
{
    /// <summary>
    /// データベースからプリンタの権限制御情報を取得および更新するクラス
    /// </summary>
    public partial class TargetPrinter
    {
        /// <summary>
        /// ICカード2次認証を設定する
        /// 設定機の場合、不可
        /// </summary>
        /// <param name="xdacresult">dac-result.xml</param>
        /// <param name="item">ローカルに元々ある情報</param>
        /// <param name="xeResult">result要素</param>
        public void RegisterCardSecondAuthableSetResult(XmlDocument xdacresult, XmlElement item, XmlElement xeResult)
        {
            // A single result element goes into this wrapper, and the wrapper is appended to
            // xeResult at the end, so each path of the method adds exactly one entry.
            XmlElement xeCardSecondAuthableResult = xdacresult.CreateElement(Resources.STR_XML_CARDSECONDAUTHABLE);
            bool success = true;
            // The result branch reads retCode before currentValue, so a non-1 code decides the
            // result text even though currentValue stays empty.
            int retCode = 0;                            // JVMで認証できない場合は0、認証できる場合は1、設定機の場合は-1
            string currentValue = string.Empty;         // プリンタからの取得値
            bool needToReboot = false;                  // 再起動が必要かどうか
            string errMsg = string.Empty;               // networkエラーは保存


            //設定機の場合の処理
            if (IsJaVersionbitEnable((int)JaVersionBit.BIT_NOT_ICCARDSECONDAUTH))
            {
                // The device is never contacted in this case. success stays true and the result
                // becomes the JVM-disabled text.
                retCode = -1;
            }
            else
            {
                // Codes 0 and 1 are handled below. Any other value skips the printer with success
                // still true, so -2 reports the HDD-disabled text and other codes report the
                // disable text.
                retCode = IsSupportedCardTable();

                if (retCode == 0)
                {
                    success = false;
                }
                else if (retCode == 1)  // JVMで認証できる
                {
                    // プリンタへネゴシエーション
                    errMsg = Connect();

                    // An empty string means the connection succeeded. Any other text is kept as
                    // the network error and written to the exception attribute.
                    if (errMsg == string.Empty)
                    {
                        try
                        {
                            // 現在値を取得
                            currentValue = PrinterEx.DinquireVelrotroICcardSecondAuthable(GetPrinter());
                            // A missing reply is a failure. A reply that is neither on nor off is
                            // not a failure, but it leads to the disable result text further down.
                            if (currentValue == null || currentValue == string.Empty)
                            {
                                success = false;
                            }
                            // ICカード２次認証設定状態がOn、Offの場合
                            else if ((currentValue == Resources.STR_ON) ||
                                    (currentValue == Resources.STR_OFF))
                            {
                                // ● Java動作状態の必要な情報を取得し、現在の値を再起動する情報として保存するかどうか判定を実施
                                string jvmFunctionInfo = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_PRINTERSETTING,
                                    PrinterID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_JVMVERSION);
                                // The JVM function info is cached per printer in the database. The
                                // printer is asked only when the cached value is empty, and a
                                // non-empty reply is stored so that later calls skip that query.
                                if (jvmFunctionInfo == null || string.IsNullOrEmpty(jvmFunctionInfo))
                                {
                                    // 取得できなかった場合は情報取得を試みる
                                    jvmFunctionInfo = PrinterEx.DinquireVelrotroJavaFunctionMap(GetPrinter());
                                    if (jvmFunctionInfo != null && !string.IsNullOrEmpty(jvmFunctionInfo))
                                    {
                                        // 取得できた場合は保存
                                        DatabaseAccessor.GetInstance().SetStringData(Resources.STR_XML_PRINTERSETTING,
                                                                                    PrinterID.ToString(CultureInfo.InvariantCulture),
                                                                                    Resources.STR_XML_JVMVERSION, jvmFunctionInfo);
                                    }
                                }

                                // 再起動が必要フラグの場合、再起動通知を出す
                                if (jvmFunctionInfo != null && jvmFunctionInfo == Resources.STR_XML_ONE)
                                {
                                    // This flag only changes the reported text. It is set even
                                    // when the requested value equals the current one and nothing
                                    // is written.
                                    needToReboot = true;
                                }

                                // 対応可能な値が設定された場合、更新する（O⇒F or F⇒O ）
                                if ((item.InnerText == Resources.STR_ON) && (currentValue == Resources.STR_OFF))
                                {
                                    // A write is sent only for a real change, On requested while
                                    // Off is set or the reverse. A matching value or any other
                                    // requested text sends nothing and still reports success.
                                    PrinterEx.DefaultVelrotroICcardSecondAuthable(GetPrinter(), item.InnerText);
                                }
                                else if ((item.InnerText == Resources.STR_OFF) && (currentValue == Resources.STR_ON))
                                {
                                    PrinterEx.DefaultVelrotroICcardSecondAuthable(GetPrinter(), item.InnerText);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // Every exception is caught here, but only a GaiaException supplies a
                            // message. Any other exception leaves errMsg empty, so the result
                            // reads failed with an empty exception attribute.
                            success = false;                    // 通信失敗
                            if (e is GaiaException)
                            {
                                errMsg = ((GaiaException)e).GetErrorMsg();    // エラーメッセージ格納
                            }
                        }
                        // The catch swallows every exception, so the connection is always closed
                        // here, whether the printer calls succeeded or threw.
                        Disconnect(); // 通信切断
                    }
                    else
                    {
                        success = false;                        // 通信失敗
                    }
                }
            }

            // 結果を書き込む
            XmlElement xeResultTag = xdacresult.CreateElement(Resources.STR_XML_RESULT);
            // Precedence of the result text: failure first, then code -1, code -2, a current value
            // other than on or off, then the reboot flag, then success. Example: code 1, current
            // Off, requested On and cached JVM info equal to the one-value: the value is written
            // and the reboot text is reported.
            xeResultTag.SetAttribute(Resources.STR_XML_PROCESS, Resources.STR_XML_MODIFY);
            if (success)
            {
                if (retCode == -1)
                {
                    xeResultTag.InnerText = Resources.STR_XML_DISABLE_JVM;
                }
                else if (retCode == -2)
                {
                    xeResultTag.InnerText = Resources.STR_XML_DISABLE_HDD;
                }
                else if ((currentValue != Resources.STR_ON) && 
                            (currentValue != Resources.STR_OFF))
                {
                    xeResultTag.InnerText = Resources.STR_XML_DISABLE;
                }
                else if (needToReboot)
                {
                    xeResultTag.InnerText = Resources.STR_XML_NEED_TO_REBOOT_DEVICE;
                }
                else
                {
                    xeResultTag.InnerText = Resources.STR_XML_SUCCEEDED;
                }
            }
            else
            {
                xeResultTag.InnerText = Resources.STR_XML_FAILED;
            }
            // The attribute is set even when errMsg is empty, so it is present on every result.
            xeResultTag.SetAttribute(Resources.STR_XML_EXCEPTION, errMsg);
            xeCardSecondAuthableResult.AppendChild(xeResultTag);
            xeResult.AppendChild(xeCardSecondAuthableResult);
        }

        /// <summary>
        /// プリンタ管理パスワードを設定する
        /// JA（OpenAPIモード互換・OpenAPIモード標準機・VALRONIA）の場合のみ
        /// </summary>
        /// <param name="xdacresult">dac-result.xml</param>
        /// <param name="item">ローカルに元々ある情報</param>
        /// <param name="xeResult">result要素</param>
        public void RegisterDevicePasswordSetResult(XmlDocument xdacresult, XmlElement item, XmlElement xeResult)
        {
            // The stored outcome is only succeeded or failed, decided by four version-bit branches
            // checked in order.
            XmlElement xeDeviceResult = xdacresult.CreateElement(Resources.STR_XML_DEVICEPASSWORD);
            bool success = true;
            string errMsg = string.Empty;               // networkエラーは保存

            // If any of these four bits is set, the password is sent as a byte packet through
            // CheckPassword. Otherwise the setting-device bit leads to the vendor check and the
            // database path. With only the VALRONIA bit set, nothing is done and the result is
            // succeeded. All remaining versions fail.
            if (IsJaVersionbitEnable((int)JaVersionBit.BIT_JAVA_JA) ||
                IsJaVersionbitEnable((int)JaVersionBit.BIT_JAVA_JAX) || IsJaVersionbitEnable((int)JaVersionBit.BIT_ACCESS_CONTROL) ||
                IsJaVersionbitEnable((int)JaVersionBit.BIT_BODY_ID_CHECK))
            {
                byte[] ret;
                byte[] value;

                // When reuse is requested, the stored password is taken from the database. If that
                // entry is missing or empty, the code falls back to encrypting the password from
                // item.
                if (ApplyExistPassword)
                {
                    // 流用する
                    XmlElement setting = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERSETTING,
                        PrinterID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_DEVICEPASSWORD, null, null);
                    if (setting != null && setting.InnerText != string.Empty)
                    {
                        // A reused password is already stored encrypted, so its text is sent as
                        // raw bytes without being encrypted again. Both sides use
                        // code page 932 (the Japanese ANSI code page, also on Mono).
                        ret = Encoding.GetEncoding(932).GetBytes(setting.InnerText);
                    }
                    else
                    {
                        // The new password text is encoded with the same code page before it is
                        // encrypted, so both sources end up as bytes.
                        ret = XmlUtility.GetInstance().EncryptedData(Encoding.GetEncoding(932).GetBytes(item.InnerText));
                    }
                }
                else
                {
                    ret = XmlUtility.GetInstance().EncryptedData(Encoding.GetEncoding(932).GetBytes(item.InnerText));
                }

                // The packet layout is two 0x01 bytes, one length byte, then the password bytes.
                // Example: a 10-byte password gives a 13-byte packet starting 01 01 0A. The cast
                // keeps only the low 8 bits of the length.
                if (ret != null)
                {
                    // プリンタにパスワードを送信する
                    // 1byte目:0x1 2byte目:0x1 新パスワードを格納して送信する
                    value = new byte[ret.Length + 3];
                    value[0] = 0x01;
                    value[1] = 0x01;
                    value[2] = (byte)(ret.Length);
                    for (int i = 0; i < ret.Length; i++)
                    {
                        value[i + 3] = ret[i];
                    }

                    // プリンタへネゴシエーション
                    errMsg = Connect();
                    if (errMsg == string.Empty)
                    {
                        try
                        {
                            // The boolean from CheckPassword becomes the outcome directly. A false
                            // return is reported as failed with an empty exception attribute.
                            success = PrinterEx.CheckPassword(GetPrinter(), value);
                        }
                        catch (Exception e)
                        {
                            success = false;                    // 通信失敗
                            if (e is GaiaException)
                            {
                                errMsg = ((GaiaException)e).GetErrorMsg();    // エラーメッセージ格納
                            }
                        }
                        Disconnect(); // 通信切断
                    }
                    else
                    {
                        success = false;                        // 通信失敗
                    }
                }
            }
            else if (IsJaVersionbitEnable((int)JaVersionBit.BIT_NOT_ICCARDSECONDAUTH))  // 設定機の場合
            {
                // The vendor id stays -1 when Connect fails or the query throws. In this branch a
                // failed Connect does not clear success itself, though its message is still kept
                // in errMsg.
                int vender;
                vender = -1;

                // プリンタへネゴシエーション
                errMsg = Connect();

                if (errMsg == string.Empty)
                {
                    try
                    {
                        vender = PrinterEx.GetVenderId(GetPrinter());
                    }
                    catch (Exception e)
                    {
                        success = false;                        // 通信失敗
                        if (e is GaiaException)
                        {
                            errMsg = ((GaiaException)e).GetErrorMsg();    // エラーメッセージ格納
                        }
                    }
                    Disconnect();   // 通信切断
                }

                // Only this vendor id goes on to the OpenAPI check. Any other id, including the -1
                // left by a failed query, is reported as failed.
                if (vender == (int)(VenderIdError.VID_RISO))
                {
                    // A return of 1 continues and -1 fails. Any other value does nothing and
                    // leaves success true.
                    int supportOpenApi = SupportAccessControl();
                    switch (supportOpenApi)
                    {
                            // OpenApiが動作している場合
                        case 1:
                            // アクセス制御モードがModeLogの場合のみ処理する
                            XmlNodeList accessControlModeNode = Spec.GetElementsByTagName(Resources.STR_XML_ACCESSCONTROLMODE);
                            // Only the first matching element in Spec is checked. If it is missing
                            // or the mode differs, nothing is stored or sent and the result is
                            // succeeded.
                            if (accessControlModeNode != null && accessControlModeNode.Count > 0 && accessControlModeNode.Item(0).InnerText == Resources.STR_XML_MODELOG)
                            {
                                // 流用するかどうか
                                string encryptedStr = string.Empty;
                                if (ApplyExistPassword)
                                {
                                    // 流用する
                                    XmlElement setting = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERSETTING,
                                    PrinterID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_DEVICEPASSWORD, null, null);
                                    if (setting != null && setting.InnerText != string.Empty)
                                    {
                                        encryptedStr = setting.InnerText;
                                    }
                                    else
                                    {
                                        // This path calls the string overload of EncryptedData,
                                        // because the value is stored as text in the database, not
                                        // sent as bytes.
                                        encryptedStr = XmlUtility.GetInstance().EncryptedData(item.InnerText);
                                    }
                                }
                                else
                                {
                                    encryptedStr = XmlUtility.GetInstance().EncryptedData(item.InnerText);
                                }

                                // エラーはない場合
                                if (encryptedStr != null)
                                {
                                    // 保存パスワードを保管する(失敗した時に戻す)
                                    string oriPass = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_PRINTERSETTING,
                                    PrinterID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_DEVICEPASSWORD);

                                    // バックアップが成功した場合
                                    if (oriPass != null)
                                    {
                                        // AccessControlに用いるためデータベースに保存
                                        XmlElement xeDevicePassValue = xdacresult.CreateElement(Resources.STR_XML_DEVICEPASSWORD);
                                        // A new element is created from xdacresult here only as
                                        // the value for SetXmlData. It is never appended to the
                                        // result tree.
                                        xeDevicePassValue.InnerText = encryptedStr;
                                        // The new password is saved before the printer is asked.
                                        // oriPass, read just before, lets the rollback below
                                        // restore the previous database value if the check fails.
                                        DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERSETTING,
                                        PrinterID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_DEVICEPASSWORD, xeDevicePassValue);

                                        // 管理者パスワード回数を取得しAccessControlを有効にできるか調べる
                                        int adminUpperCount = 0;

                                        // プリンタへネゴシエーション
                                        errMsg = Connect();

                                        if (errMsg == string.Empty)
                                        {
                                            try
                                            {
                                                // A count of zero, whether returned, left from a
                                                // failed Connect, or left by an exception, triggers
                                                // the rollback below.
                                                adminUpperCount = PrinterEx.GetPinMaxCount(GetPrinter());
                                            }
                                            catch (Exception e)
                                            {
                                                success = false;                        // 通信失敗
                                                if (e is GaiaException)
                                                {
                                                    // The printer's error text is compared with two
                                                    // known messages. On a match, access control is
                                                    // switched off in addition to recording the failure.
                                                    errMsg = ((GaiaException)e).GetErrorMsg();    // エラーメッセージ格納

                                                    // OpenApiがサーバ承認、カスタムロールの場合は機能を無効にする
                                                    if (errMsg == Resources.STR_XML_JA_SERVERAUTH || errMsg == Resources.STR_XML_JA_CUSTOMROLE)
                                                    {
                                                        // 機能無効
                                                        DisableAccessControl();
                                                    }
                                                }
                                            }
                                            Disconnect(); // 通信切断
                                        }
                                        else
                                        {
                                            // Unlike the vendor query above, a failed Connect here
                                            // clears success directly. The zero count then also
                                            // restores the database.
                                            success = false;                        // 通信失敗
                                        }

                                        // 情報を取得できなかったら失敗
                                        if (adminUpperCount == 0)
                                        {
                                            // データベースを戻す
                                            DatabaseAccessor.GetInstance().SetStringData(Resources.STR_XML_PRINTERSETTING,
                                            PrinterID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_DEVICEPASSWORD, oriPass);

                                            // The database restore uses SetStringData with the
                                            // backed-up text, while the save above used SetXmlData
                                            // with an element.
                                            success = false;
                                        }
                                    }
                                }
                            }
                            break;

                        // OpenApiが動作していない場合（存在しない）の場合
                        case -1:

                            success = false;
                            break;

                        default:
                            break;
                    }
                }
                else
                {
                    success = false;
                }
            }
            else if (!IsJaVersionbitEnable((int)JaVersionBit.BIT_VALRONIA))
            {
                // These versions fail without any connection. The VALRONIA-only case bypasses this
                // branch and reports succeeded.
                success = false;
            }


            // 結果を書き込む
            XmlElement xeResultTag = xdacresult.CreateElement(Resources.STR_XML_RESULT);
            // errMsg holds the text from the most recent failing Connect or GaiaException on the
            // path taken, or stays empty.
            xeResultTag.SetAttribute(Resources.STR_XML_PROCESS, Resources.STR_XML_MODIFY);
            if (success)
            {
                xeResultTag.InnerText = Resources.STR_XML_SUCCEEDED;
            }
            else
            {
                xeResultTag.InnerText = Resources.STR_XML_FAILED;
            }
            xeResultTag.SetAttribute(Resources.STR_XML_EXCEPTION, errMsg);
            xeDeviceResult.AppendChild(xeResultTag);
            xeResult.AppendChild(xeDeviceResult);
        }

        /// <summary>
        /// OpenAPIの場合のゲストユーザ設定
        /// </summary>
        /// <param name="xdacresult">dac-result.xml</param>
        /// <param name="item">ローカルに元々ある情報</param>
        /// <param name="xeResult">result要素</param>
        public void RegisterGuestEnableSetResult(XmlDocument xdacresult, XmlElement item, XmlElement xeResult)
        {
            XmlElement xeGuestResult = xdacresult.CreateElement(Resources.STR_XML_GUESTENABLE);
            bool success = true;
            string errMsg = string.Empty;               // networkエラーは保存


            // OpenApi動作中のみ行う
            if(OpenApiMode != Resources.STR_XML_STANDARD && OpenApiMode != Resources.STR_XML_LEGACY)
            {
                success = false;
            }
            else
            {
                // 書き込む値はプリンタ固有情報としてOKIGUESTUSERABLEに値を置く
                string newValue;
                // Mapping of the requested value: On gives enable, Off gives disable, and any
                // other text, including empty, also gives enable.
                if (item.InnerText == Resources.STR_ON)
                {
                    newValue = Resources.STR_XML_ENABLE;
                }
                else if (item.InnerText == Resources.STR_OFF)
                {
                    newValue = Resources.STR_XML_DISABLE;
                }
                else
                {
                    newValue = Resources.STR_XML_ENABLE;
                }

                // プリンタへネゴシエーション
                errMsg = Connect();

                if (errMsg == string.Empty)
                {
                    try
                    {
                        // The value is written as a PJL default under this fixed variable name. It
                        // is sent every time, without comparing it to the printer's current value.
                        PrinterEx.PjlDefault(GetPrinter(), @"OKIGUESTUSERABLE", newValue);
                    }
                    catch (Exception e)
                    {
                        success = false;                        // 通信失敗
                        if (e is GaiaException)
                        {
                            errMsg = ((GaiaException)e).GetErrorMsg();    // エラーメッセージ格納
                        }
                    }
                    Disconnect();           // 通信切断
                }
                else
                {
                    success = false;                        // 通信失敗
                }
            }

            // 結果を書き込む
            XmlElement xeResultTag = xdacresult.CreateElement(Resources.STR_XML_RESULT);
            xeResultTag.SetAttribute(Resources.STR_XML_PROCESS, Resources.STR_XML_MODIFY);
            if (success)
            {
                xeResultTag.InnerText = Resources.STR_XML_SUCCEEDED;
            }
            else
            {
                xeResultTag.InnerText = Resources.STR_XML_FAILED;
            }
            xeResultTag.SetAttribute(Resources.STR_XML_EXCEPTION, errMsg);
            xeGuestResult.AppendChild(xeResultTag);
            xeResult.AppendChild(xeGuestResult);
        }

        #region 権限制御

        /// <summary>
        /// データベースから権限制御情報を取得する(メタデータ以外)
        /// </summary>
        /// <param name="parent">親要素名</param>
        /// <param name="child">子要素名</param>
        /// <param name="arDBList">取得したリスト</param>
        public void GetCapmRestrictionFromDBAndAdd(string parent, string child, List<AccessRestriction> arDBList)
        {
            // 親要素を取得する
            XmlElement parentElement = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERSETTING,
                PrinterID.ToString(CultureInfo.InvariantCulture), parent, null, null);

            // 存在していたなら
            if (parentElement != null)
            {
                // 要素を一つづつ格納していく
                XmlNodeList loginList = parentElement.GetElementsByTagName(child);
                // Each child element with a non-empty id and at least one child node yields one
                // AccessRestriction. An element without these is dropped, even though an object
                // was already created for it.
                if (loginList != null)
                {
                    int loginCount = loginList.Count;

                    for (int i = 0; i < loginCount; i++)
                    {
                        // 該当要素を取り出す
                        AccessRestriction accessRestriction = new AccessRestriction(this);
                        XmlElement login = (XmlElement)loginList.Item(i);

                        // The category attribute holds the child tag name given by the caller, not
                        // the parent name.
                        accessRestriction.Attributes.Add(Resources.STR_XML_CATEGORY, child);
                        string id = login.GetAttribute(Resources.STR_XML_ID);
                        if ((id != null) && (id != string.Empty))
                        {
                            accessRestriction.Attributes.Add(Resources.STR_XML_ID, id);

                            // 子要素がある場合
                            if (login.ChildNodes != null && login.ChildNodes.Count != 0)
                            {
                                List<AclRegistration> loginRestrictionList;

                                // CAPMのアクセス制御リストを取得する
                                try
                                {
                                    // The parent name picks the manager whose ACL definitions
                                    // guide the conversion. Any parent other than the four named
                                    // ones uses the PIN manager. The manager is queried again for
                                    // every element.
                                    if (parent == Resources.STR_XML_LOGINS)
                                    {
                                        loginRestrictionList = GetCapmLoginManager().GetAclRestriction(true);
                                    }
                                    else if (parent == Resources.STR_XML_APPLICATIONS)
                                    {
                                        loginRestrictionList = GetCapmApplicationManager().GetAclRestriction(true);
                                    }
                                    else if (parent == Resources.STR_XML_DOCUMENTS)
                                    {
                                        loginRestrictionList = GetCapmDocumentManager().GetAclRestriction(true);
                                    }
                                    else if (parent == Resources.STR_XML_HOSTS)
                                    {
                                        loginRestrictionList = GetCapmHostManager().GetAclRestriction(true);
                                    }
                                    else
                                    {
                                        loginRestrictionList = GetPinManager().GetAclRestriction(true);
                                    }
                                }
                                catch
                                {
                                    // If the manager throws, only the current element is skipped
                                    // and the loop goes on with the next one.
                                    continue;
                                }

                                // XmlElementをAclRegistratioのリストに変換
                                List<AclRegistration> loginRestrictionList2 = XmlUtility.GetInstance().ConvertXmlElementToAclRegistration(login, loginRestrictionList);

                                // Each converted ACL entry becomes one attribute, stored under its
                                // name with its value, next to the category and id attributes.
                                foreach (AclRegistration acl in loginRestrictionList2)
                                {
                                    accessRestriction.Attributes.Add(acl.GetName(), acl.GetValue());
                                }

                                // An entry is added only after all of its ACL attributes are
                                // filled in.
                                arDBList.Add(accessRestriction);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// データベースから権限制御情報を種別ごとに取得する
        /// </summary>
        /// <param name="category">権限制御種別</param>
        /// <param name="arDBList">取得したリスト</param>
        public void GetRestrictionFromDB(string category, List<AccessRestriction> arDBList)
        {
            // 取得する権限制御種別のelementを取得し、その中でuserを探す
            XmlElement failedUserNode = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERSETTING,
                PrinterID.ToString(CultureInfo.InvariantCulture), category, null, null);

            // 存在していたなら
            if (failedUserNode != null)
            {
                // 要素を一つづつ格納していく
                XmlNodeList userList = failedUserNode.GetElementsByTagName(Resources.STR_XML_USER);
                // Only user elements under the category element are read, at any depth, because
                // GetElementsByTagName searches all descendants.
                if (userList != null)
                {
                    int userCount = userList.Count;

                    for (int i = 0; i < userCount; i++)
                    {
                        // 該当要素を取り出す
                        AccessRestriction accessRestriction = new AccessRestriction(this);
                        XmlElement user = (XmlElement)userList.Item(i);

                        // 属性category
                        accessRestriction.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_USER);

                        // 属性ID
                        string id = user.GetAttribute(Resources.STR_XML_ID);
                        if ((id != null) && (id != string.Empty))
                        {
                            accessRestriction.Attributes.Add(Resources.STR_XML_ID, id);

                            // 属性process
                            string process = user.GetAttribute(Resources.STR_XML_PROCESS);
                            // The process attribute is optional and is copied only when it is
                            // non-empty.
                            if (process != null && process != string.Empty)
                            {
                                accessRestriction.Attributes.Add(Resources.STR_XML_PROCESS, process);
                            }

                            // 子要素がある場合
                            if (user.ChildNodes != null && user.ChildNodes.Count != 0)
                            {
                                // メタデータを別途取得する
                                List<AclRegistration> loginRestrictionList;

                                // CAPMのアクセス制御リストを取得する
                                try
                                {
                                    // The PIN manager's ACL definitions are used for every
                                    // category passed to this method.
                                    loginRestrictionList = GetPinManager().GetAclRestriction(true);
                                }
                                catch
                                {
                                    // If the manager throws, only the current user is skipped.
                                    // Entries collected earlier stay in arDBList.
                                    continue;
                                }

                                // XmlElementをAclRegistratioのリストに変換
                                List<AclRegistration> loginRestrictionList2 = XmlUtility.GetInstance().ConvertXmlElementToAclRegistration(user, loginRestrictionList);

                                // 1つずつ取り出し
                                foreach (AclRegistration acl in loginRestrictionList2)
                                {
                                    accessRestriction.Attributes.Add(acl.GetName(), acl.GetValue());
                                }

                                // 種別、PIN、名前、パスワードを取り出す
                                foreach (XmlElement element in user.ChildNodes)
                                {
                                    if (element.Name == Resources.STR_XML_KIND)
                                    {
                                        accessRestriction.Attributes.Add(Resources.STR_XML_KIND, element.InnerText);
                                    }

                                    if (element.Name == Resources.STR_XML_PIN)
                                    {
                                        accessRestriction.Attributes.Add(Resources.STR_XML_PIN, element.InnerText);
                                    }

                                    if (element.Name == Resources.STR_XML_NAME)
                                    {
                                        accessRestriction.Attributes.Add(Resources.STR_XML_NAME, element.InnerText);
                                    }

                                    if (element.Name == Resources.STR_XML_PASSWORD)
                                    {
                                        // The password is the only value that is decrypted, so the
                                        // attribute holds plain text. Kind, PIN and name are
                                        // copied as stored.
                                        accessRestriction.Attributes.Add(Resources.STR_XML_PASSWORD,
                                            XmlUtility.GetInstance().DecryptedData(element.InnerText));
                                    }
                                }


                                // Users without child nodes never reach this point, so they never
                                // appear in the list, even when they have an id.
                                arDBList.Add(accessRestriction);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// データベースから失敗ユーザを取得する
        /// </summary>
        /// <returns>データベースから取得した失敗ユーザ</returns>
        public List<AccessRestriction> GetFailedUserRestrictionFromDB()
        {
            // listを作成
            List<AccessRestriction> arDBList = new List<AccessRestriction>();

            // A new list is filled with users from the failed-user category. It is empty when no
            // matching database entry exists.
            GetRestrictionFromDB(Resources.STR_XML_USERSFAILED, arDBList);
            return arDBList;
        }
        #endregion
    }
}
