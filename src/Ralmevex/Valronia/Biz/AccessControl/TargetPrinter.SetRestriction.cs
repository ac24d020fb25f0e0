/*
 * Applies one printer's access-control settings from the Spec XML and builds a result element in
 * this.Result that records each step's outcome. Each setting found in Spec goes through
 * RegisterPrinterProperty and then SavePrinterProperty, which both write into Result. The order is
 * fixed: device password mode, device password and access control mode come first, then job
 * account mode checks, panel and print settings, clearing of stored user data for some mode
 * changes, users, and job account mode (before or after users, depending on JA version bit 25).
 * The cached fields such as AccessControlMode, PanelAccessControl, PrintPolicyStatus and
 * PanelAuthMethod are then compared and updated, and printer calls are bracketed by Connect and
 * Disconnect. A failed save of certain settings returns Result early, and the transmit card table
 * is sent only when something relevant changed.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using System.Globalization;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.AccessControl.Properties;
using Ralmevex.Valronia.Biz.Setting;
using Ralmevex.Valronia.Biz.JobAccount;
 

namespace Ralmevex.Valronia.Biz.AccessControl
{
    public partial class TargetPrinter
    {
        /// <summary>
        /// 制限設定を実行する。
        /// </summary>
        /// <param name="accomponent">アクセス制御バッチ登録/変更バッチ</param>
        /// <returns>制限設定結果XML</returns>
        public XmlElement SetRestriction(AccessControlComponent accomponent)
        {
            // Result and the elements built below are created from this one document, and the
            // document is passed to the helper methods that also write into Result.
            XmlDocument doc = new XmlDocument();
            //制限設定結果XML作成
            this.Result = doc.CreateElement(AccessControl.Properties.Resources.STR_XML_PRINTER);
            // Result is kept on the instance and replaced on every call, because later steps read
            // it back, such as the transmit card table check near the end.
            this.Result.SetAttribute(AccessControl.Properties.Resources.STR_XML_ID, this.PrinterID.ToString());

            //Agentの場合
            if (this.IsAgent())
            {
                // Agent printers get a single result marked succeeded under the agent-printer
                // process and return at once, so none of the settings in Spec are registered or
                // saved for them.
                XmlElement resultElement = doc.CreateElement(AccessControl.Properties.Resources.STR_XML_RESULT);
                resultElement.SetAttribute(AccessControl.Properties.Resources.STR_XML_PROCESS, AccessControl.Properties.Resources.STR_XML_AGENTPRINTER);
                resultElement.InnerText = AccessControl.Properties.Resources.STR_XML_SUCCEEDED;
                this.Result.AppendChild(resultElement);
                return this.Result;
            }

            //デバイスパスワードモード情報有りの場合
            XmlNodeList devicePasswordModeNodeList = this.Spec.GetElementsByTagName(AccessControl.Properties.Resources.STR_XML_DEVICEPASSWORDMODE);
            // GetElementsByTagName searches every descendant of Spec, so the tag is found at any
            // depth. An empty list means the setting is absent, and that setting is skipped.
            if (devicePasswordModeNodeList != null && devicePasswordModeNodeList.Count != 0)
            {
                //プリンタプロパティのマスターを登録
                this.RegisterPrinterProperty(doc, AccessControl.Properties.Resources.STR_XML_DEVICEPASSWORDMODE, this.Result, this.Spec);
                //デバイスパスワードモード制限設定
                if (!this.SavePrinterProperty(AccessControl.Properties.Resources.STR_XML_DEVICEPASSWORDMODE, this.Result, this.Spec))
                {
                    // A failed save stops the whole run here. Result then holds only what was
                    // written so far, and none of the later settings, users or the card table are
                    // processed.
                    return this.Result;
                }
            }
            //デバイスパスワード情報有りの場合
            XmlNodeList devicePasswordNodeList = this.Spec.GetElementsByTagName(AccessControl.Properties.Resources.STR_XML_DEVICEPASSWORD);
            // Device password follows the same pattern as device password mode, and a failed save
            // also ends the run.
            if (devicePasswordNodeList != null && devicePasswordNodeList.Count != 0)
            {
                //プリンタプロパティのマスターを登録
                this.RegisterPrinterProperty(doc, AccessControl.Properties.Resources.STR_XML_DEVICEPASSWORD, this.Result, this.Spec);
                //デバイスパスワード制限設定
                if (!this.SavePrinterProperty(AccessControl.Properties.Resources.STR_XML_DEVICEPASSWORD, this.Result, this.Spec))
                {
                    // An early return here leaves access control mode and everything after it
                    // unapplied.
                    return this.Result;
                }
            }

            //アクセス制御有効/無効リレーション情報有りの場合
            //アクセス制御有効/無効リレーション情報は参照のみ設定がなければ処理終了
            //NOTE: this needs to be processed before processing JobAccountMode because we need to check the AccessControlMode
            // value if it needs updating for JA Version bit 16
            XmlNodeList accessControlModeNodeList = this.Spec.GetElementsByTagName(AccessControl.Properties.Resources.STR_XML_ACCESSCONTROLMODE);
            // Access control mode is saved before any job account mode handling, so that the value
            // read back later through GetXmlData already reflects this request.
            if (accessControlModeNodeList != null && accessControlModeNodeList.Count != 0)
            {
                //プリンタプロパティのマスターを登録
                this.RegisterPrinterProperty(doc, AccessControl.Properties.Resources.STR_XML_ACCESSCONTROLMODE, this.Result, this.Spec);
                //アクセス制御有効/無効リレーション制限設定
                if (!this.SavePrinterProperty(AccessControl.Properties.Resources.STR_XML_ACCESSCONTROLMODE, this.Result, this.Spec))
                {
                    // A failed save here skips the job account mode version check, the panel
                    // settings and all user handling.
                    return this.Result;
                }

            }
            // BoolAcquire turns true when any JobAccountMode element in Spec carries the acquire
            // text. It decides whether the panel settings are saved before the job account and
            // user handling, or only after the log-full setting.
            bool BoolAcquire = false;

            //NOTE: processed here to be able to make adjustments to AccessControlMode (RestrictionAccountMode) prior
            //to processing PanelAccessControl and Users
            //課金アカウント管理モードリレーション情報有りの場合
            XmlNodeList jobAccountModeNodeList = Spec.GetElementsByTagName(AccessControl.Properties.Resources.STR_XML_JOBACCOUNTMODE);
            if (jobAccountModeNodeList != null && jobAccountModeNodeList.Count != 0)
            {
                // Every matching element is visited, and the version check below runs once per
                // element, so repeated JobAccountMode tags cause repeated database reads and
                // printer connections.
                foreach(XmlElement node in jobAccountModeNodeList)
                {
                    if(node.InnerText == Properties.Resources.STR_XML_JOBACCOUNTMODEACQUIRE)
                    {
                        BoolAcquire = true;
                    }

                    #region: check kakin version
                    // for JA Version bit 16 -- checking if kakin is already latest version
                    XmlElement comparejaxmldata = null;
                    // The stored job account mode is looked up by printer ID, formatted with the
                    // invariant culture. Standard mode reads it through its own accessor method,
                    // and every other mode uses GetXmlData.
                    if (OpenApiMode == Properties.Resources.STR_XML_STANDARD)
                    {
                        comparejaxmldata = DatabaseAccessor.GetInstance().GetXmlDataForStandardMode(AccessControl.Properties.Resources.STR_XML_PRINTERSETTING, this.PrinterID.ToString(CultureInfo.InvariantCulture), AccessControl.Properties.Resources.STR_XML_JOBACCOUNTMODE, null, null);
                    }
                    else
                    {
                        comparejaxmldata = DatabaseAccessor.GetInstance().GetXmlData(AccessControl.Properties.Resources.STR_XML_PRINTERSETTING, this.PrinterID.ToString(CultureInfo.InvariantCulture), AccessControl.Properties.Resources.STR_XML_JOBACCOUNTMODE, null, null);
                    }

                    // The printer is queried only when nothing is stored or the requested text
                    // differs from the stored text. An unchanged mode skips the connection
                    // entirely.
                    if (comparejaxmldata == null || node.InnerText != comparejaxmldata.InnerText)
                    {
                        //check scc version
                        if(IsJaVersionbitEnable((int)JaVersionBit.BIT_ACCESS_CONTROL))
                        {
                            //try to connect to kakin
                            string connectResultMessage = Connect();
                            // An empty message from Connect is treated as a successful connection.
                            // Any other message skips the query and leaves
                            // GetLatestKakinVersionError untouched.
                            if (connectResultMessage == string.Empty)
                            {
                                string kakinSccSAALatestVer = string.Empty;
                                // The version stays empty unless GetLatestKakinVersion returns
                                // normally, and the checks after Disconnect rely on that.
                                try
                                {
                                    kakinSccSAALatestVer = PrinterEx.GetLatestKakinVersion(GetPrinter());
                                }
                                catch (Exception ex)
                                {
                                    // Only a GaiaException supplies a message. Any other exception
                                    // is absorbed with no message, and the version stays empty.
                                    if (ex is GaiaException)
                                    {
                                        //WSへの接続に失敗した場合
                                        connectResultMessage = (ex as GaiaException).GetErrorMsg();
                                    }
                                }
                                // Disconnect runs after the query whether or not it threw, because
                                // the catch absorbs every exception.
                                Disconnect();

                                // An empty version is tested first, so any failed query records
                                // the generic WS connection error resource. The exception's own
                                // message is used only when a version was also returned.
                                if (kakinSccSAALatestVer == string.Empty)
                                {
                                    GetLatestKakinVersionError = Resources.STR_XML_JA_WSCONNECTERR;
                                }
                                else if (connectResultMessage != string.Empty)
                                {
                                    GetLatestKakinVersionError = connectResultMessage;
                                }
                            }
                        }
                    }
                    #endregion
                }

            }

            // On the acquire path, panel access control and panel auth method are saved here,
            // ahead of the user handling. Their save results are not checked, so a failure does
            // not stop the run.
            if (BoolAcquire)
            {
                // The same variable is reused for the panel auth method lookup below.
                XmlNodeList panelAccessControlNodeList;
                //パネルアクセス制御リレーション情報有りの場合
                panelAccessControlNodeList = Spec.GetElementsByTagName(AccessControl.Properties.Resources.STR_XML_PANELACCESSCONTROL);
                // Panel access control is saved in any mode when present in Spec.
                if (panelAccessControlNodeList != null && panelAccessControlNodeList.Count != 0)
                {
                    //プリンタプロパティのマスターを登録
                    this.RegisterPrinterProperty(doc, AccessControl.Properties.Resources.STR_XML_PANELACCESSCONTROL, this.Result, this.Spec);
                    //パネルアクセス制御リレーション制限設定
                    this.SavePrinterProperty(AccessControl.Properties.Resources.STR_XML_PANELACCESSCONTROL, this.Result, this.Spec);
                }

                //AccessControlModeが拡張A（AccountManageMode2）の場合
                if (OpenApiMode != Properties.Resources.STR_XML_STANDARD)
                {
                    //パネル認証方式リレーション情報有りの場合
                    panelAccessControlNodeList = Spec.GetElementsByTagName(AccessControl.Properties.Resources.STR_XML_PANELAUTHMETHOD);
                    // Panel auth method is considered only outside standard mode, and its save
                    // result is ignored.
                    if (panelAccessControlNodeList != null && panelAccessControlNodeList.Count != 0)
                    {
                        //プリンタプロパティのマスターを登録
                        this.RegisterPrinterProperty(doc, AccessControl.Properties.Resources.STR_XML_PANELAUTHMETHOD, this.Result, this.Spec);
                        //パネル認証方式リレーション制限設定
                        this.SavePrinterProperty(AccessControl.Properties.Resources.STR_XML_PANELAUTHMETHOD, this.Result, this.Spec);
                    }
                }

            }

            //AccessControlModeが拡張AまたはBのとき
            if (OpenApiMode != Properties.Resources.STR_XML_STANDARD)
            {
                //印刷ポリシーリレーション情報有りの場合
                XmlNodeList printPolicyNodeList = Spec.GetElementsByTagName(AccessControl.Properties.Resources.STR_XML_PRINTPOLICY);
                // Print policy is applied only outside standard mode. A failed save is recorded in
                // Result by the helper but does not end the run.
                if (printPolicyNodeList != null && printPolicyNodeList.Count != 0)
                {
                    //プリンタプロパティのマスターを登録
                    this.RegisterPrinterProperty(doc, AccessControl.Properties.Resources.STR_XML_PRINTPOLICY, this.Result, this.Spec);
                    //印刷ポリシーリレーション制限設定
                    this.SavePrinterProperty(AccessControl.Properties.Resources.STR_XML_PRINTPOLICY, this.Result, this.Spec);
                }
            }

            //印刷制御リレーション情報有りの場合
            XmlNodeList printControlNodeList = Spec.GetElementsByTagName(AccessControl.Properties.Resources.STR_XML_PRINTCONTROL);
            // Print control is handled in every mode, and its save result is ignored.
            if (printControlNodeList != null && printControlNodeList.Count != 0)
            {
                //プリンタプロパティのマスターを登録
                this.RegisterPrinterProperty(doc, AccessControl.Properties.Resources.STR_XML_PRINTCONTROL, this.Result, this.Spec);
                //印刷制御リレーション制限設定
                this.SavePrinterProperty(AccessControl.Properties.Resources.STR_XML_PRINTCONTROL, this.Result, this.Spec);
            }

            //カード認証方式リレーション情報有りの場合
            XmlNodeList transmitCardTableNodeList;

            //AccessControlModeが標準または課金確認モード以外のとき
            if (OpenApiMode != Properties.Resources.STR_XML_STANDARD && OpenApiMode != Properties.Resources.STR_XML_LEGACY)
            {
                //カード送信テーブルリレーション情報有りの場合
                transmitCardTableNodeList = Spec.GetElementsByTagName(AccessControl.Properties.Resources.STR_XML_TRANSMITCARDTABLE);
                // This block runs only when the mode is neither standard nor legacy. Unlike print
                // policy, a failed save of the transmit card table ends the run.
                if (transmitCardTableNodeList != null && transmitCardTableNodeList.Count != 0)
                {
                    //プリンタプロパティのマスターを登録
                    this.RegisterPrinterProperty(doc, AccessControl.Properties.Resources.STR_XML_TRANSMITCARDTABLE, this.Result, this.Spec);
                    //カード送信テーブル制限設定
                    if (!this.SavePrinterProperty(AccessControl.Properties.Resources.STR_XML_TRANSMITCARDTABLE, this.Result, this.Spec))
                    {
                        // Returning here skips card-second-auth, job account mode, users and the
                        // card table send.
                        return this.Result;
                    }
                }

                //カード認証可能リレーション情報有りの場合
                XmlNodeList cardSecondAuthableNodeList = Spec.GetElementsByTagName(AccessControl.Properties.Resources.STR_XML_CARDSECONDAUTHABLE);
                // Card-second-auth is saved after the transmit card table, and a failed save also
                // ends the run.
                if (cardSecondAuthableNodeList != null && cardSecondAuthableNodeList.Count != 0)
                {
                    //プリンタプロパティのマスターを登録
                    this.RegisterPrinterProperty(doc, AccessControl.Properties.Resources.STR_XML_CARDSECONDAUTHABLE, this.Result, this.Spec);

                    //カード認証可能リレーション制限設定
                    if (!this.SavePrinterProperty(AccessControl.Properties.Resources.STR_XML_CARDSECONDAUTHABLE, this.Result, this.Spec))
                    {
                        // An early return here leaves job account mode and user data unprocessed.
                        return this.Result;
                    }
                }
            }

            //ユーザー情報とパスワード情報を登録するなら、課金アカウント管理モードは「課金集計」
            bool BoolConvertOpenApiMode = true; //JA Version bit25ON かつ 標準モード、又は非標準モード→非標準モード以外はBoolConvertOpenApiMode=true、JA Version bit25ON かつ 標準モード→非標準モード', BoolConvertOpenApiMode=false

            //Convertオープンモード＆標準モード＆課金集計以外
            XmlNodeList jobAccountModeNodeList2 = Spec.GetElementsByTagName(AccessControl.Properties.Resources.STR_XML_JOBACCOUNTMODE);
            // Holds the stored job account mode in the legacy branch, and is compared with the
            // first requested value.
            XmlElement jobAccountModeNode;

            //AccessControlModeが課金確認モードのとき
            if (OpenApiMode == Properties.Resources.STR_XML_LEGACY)
            {
                // Legacy mode looks only at the first JobAccountMode element, and only when its
                // text is ZERO or TWO. Other values leave stored data and BoolConvertOpenApiMode
                // unchanged.
                if (jobAccountModeNodeList2 != null && jobAccountModeNodeList2.Count != 0)
                {
                    if (jobAccountModeNodeList2.Item(0).InnerText == AccessControl.Properties.Resources.STR_XML_ZERO || jobAccountModeNodeList2.Item(0).InnerText == AccessControl.Properties.Resources.STR_XML_TWO)
                    {
                        // Only GetXmlData is used here, because this branch is reached only in
                        // legacy mode, where the non-standard accessor applies.
                        jobAccountModeNode = DatabaseAccessor.GetInstance().GetXmlData(AccessControl.Properties.Resources.STR_XML_PRINTERSETTING, this.PrinterID.ToString(CultureInfo.InvariantCulture), AccessControl.Properties.Resources.STR_XML_JOBACCOUNTMODE, null, null);
                        // With nothing stored, no lists are deleted and BoolConvertOpenApiMode
                        // stays true, so the requested mode is still saved below.
                        if (jobAccountModeNode != null)
                        {
                            // Example: stored ONE and requested TWO delete the users, user groups,
                            // PINs, name/PIN and name/password lists from the database.
                            // PermittedChangeOpenApiModeFlag is not consulted for this transition.
                            if (jobAccountModeNodeList2.Item(0).InnerText == AccessControl.Properties.Resources.STR_XML_TWO && jobAccountModeNode.InnerText == AccessControl.Properties.Resources.STR_XML_ONE)
                            {
                                //ユーザー情報、グループ情報、PIN情報、Name/PIN情報、Name/Password情報を全削除
                                var TempList = new List<string>();
                                TempList.Add(AccessControl.Properties.Resources.STR_XML_USERS);
                                TempList.Add(AccessControl.Properties.Resources.STR_XML_USERGROUPS);
                                TempList.Add(AccessControl.Properties.Resources.STR_XML_PINS);
                                TempList.Add(AccessControl.Properties.Resources.STR_XML_NAMEPINS);
                                TempList.Add(AccessControl.Properties.Resources.STR_XML_NAMEPASSWORDS);
                                DeleteRestrictionAllFromDB(TempList);
                            }

                            // Example: stored ONE or TWO and requested ZERO. Without permission,
                            // BoolConvertOpenApiMode becomes false and no data is deleted. With
                            // permission, the same five lists are cleared.
                            if (jobAccountModeNodeList2.Item(0).InnerText == AccessControl.Properties.Resources.STR_XML_ZERO && (jobAccountModeNode.InnerText == AccessControl.Properties.Resources.STR_XML_ONE || jobAccountModeNode.InnerText == AccessControl.Properties.Resources.STR_XML_TWO))
                            {
                                if (!this.PermittedChangeOpenApiModeFlag)
                                {
                                    // A false value blocks both later job account mode saves,
                                    // whether bit 25 is on or off, so the stored mode stays as it
                                    // was.
                                    BoolConvertOpenApiMode = false;
                                }
                                else
                                {
                                    //ユーザー情報、グループ情報、PIN情報、Name/PIN情報、Name/Password情報を全削除
                                    var TempList = new List<string>();
                                    TempList.Add(AccessControl.Properties.Resources.STR_XML_USERS);
                                    TempList.Add(AccessControl.Properties.Resources.STR_XML_USERGROUPS);
                                    TempList.Add(AccessControl.Properties.Resources.STR_XML_PINS);
                                    TempList.Add(AccessControl.Properties.Resources.STR_XML_NAMEPINS);
                                    TempList.Add(AccessControl.Properties.Resources.STR_XML_NAMEPASSWORDS);
                                    DeleteRestrictionAllFromDB(TempList);
                                }
                            }
                        }
                    }
                }
            }
            //標準モードのとき
            else if (OpenApiMode == Properties.Resources.STR_XML_STANDARD)
            {
                // The lookup runs again on the same Spec with the same tag, so it yields the same
                // elements as the earlier query.
                jobAccountModeNodeList2 = Spec.GetElementsByTagName(AccessControl.Properties.Resources.STR_XML_JOBACCOUNTMODE);

                //課金集計または拡張Aのとき
                if (jobAccountModeNodeList2 != null && jobAccountModeNodeList2.Count != 0)
                {
                    // In standard mode the requested value alone decides this, and the stored
                    // value is not read. ONE or TWO triggers the deletion and permission checks
                    // below.
                    if (jobAccountModeNodeList2.Item(0).InnerText == AccessControl.Properties.Resources.STR_XML_ONE || jobAccountModeNodeList2.Item(0).InnerText == AccessControl.Properties.Resources.STR_XML_TWO)
                    {
                        //JA Version bit25OFF　なら、ユーザー役割情報、ロール情報、ユーザー情報、グループ情報、LocalUser情報、LocalGroup情報、LDAPAuthSetup情報を全削除
                        if (!IsJaVersionbitEnable(25) && this.PermittedChangeOpenApiModeFlag)
                        {
                            var TempList = new List<string>();
                            TempList.Add(AccessControl.Properties.Resources.STR_XML_SUPPORTEDPERMISSIONS);
                            TempList.Add(AccessControl.Properties.Resources.STR_XML_ROLES);
                            TempList.Add(AccessControl.Properties.Resources.STR_XML_USERS);
                            TempList.Add(AccessControl.Properties.Resources.STR_XML_USERGROUPS);
                            TempList.Add(AccessControl.Properties.Resources.STR_XML_LOCALUSERS);
                            TempList.Add(AccessControl.Properties.Resources.STR_XML_LOCALGROUPS);
                            TempList.Add(AccessControl.Properties.Resources.STR_XML_LDAPAUTHSETUP);
                            DeleteRestrictionAllFromDB(TempList);
                        }

                        // Without permission the request to move to ONE or TWO is not saved,
                        // though the other settings in Spec still are.
                        if (!this.PermittedChangeOpenApiModeFlag)
                        {
                            BoolConvertOpenApiMode = false;
                        }
                    }
                }
            }

            //課金アカウント管理モードリレーション情報有りの場合
            if (BoolConvertOpenApiMode && !IsJaVersionbitEnable(25))
            {
                // With bit 25 off, job account mode is saved here, before user registration. With
                // bit 25 on, it is saved after the users instead. A failed save ends the run.
                XmlNodeList jobAccountModeNodeList3 = Spec.GetElementsByTagName(AccessControl.Properties.Resources.STR_XML_JOBACCOUNTMODE);
                if (jobAccountModeNodeList3 != null && jobAccountModeNodeList3.Count != 0)
                {
                    //プリンタプロパティのマスターを登録
                    this.RegisterPrinterProperty(doc, AccessControl.Properties.Resources.STR_XML_JOBACCOUNTMODE, this.Result, this.Spec);
                    //課金アカウント管理モードリレーション制限設定
                    if (!this.SavePrinterProperty(AccessControl.Properties.Resources.STR_XML_JOBACCOUNTMODE, this.Result, this.Spec))
                    {
                        return this.Result;
                    }
                }
            }

            //ログ制限情報有りの場合
            XmlNodeList logFullModeNodeList = Spec.GetElementsByTagName(AccessControl.Properties.Resources.STR_XML_LOGFULLMODE);
            // The log-full setting applies in every mode, and its save result is ignored.
            if (logFullModeNodeList != null && logFullModeNodeList.Count != 0)
            {
                //プリンタプロパティのマスターを登録
                this.RegisterPrinterProperty(doc, AccessControl.Properties.Resources.STR_XML_LOGFULLMODE, this.Result, this.Spec);
                //ログ制限制限設定
                this.SavePrinterProperty(AccessControl.Properties.Resources.STR_XML_LOGFULLMODE, this.Result, this.Spec);
            }
           
            //パネルアクセス制御リレーション情報有りの場合(checkしたときのみ)
            if (!BoolAcquire)
            {
                //パネルアクセス制御リレーション情報有りの場合
                XmlNodeList panelAccessControlNodeList;
                // The non-acquire path saves panel access control here, after job account mode and
                // the log-full setting, rather than before them.
                panelAccessControlNodeList = Spec.GetElementsByTagName(AccessControl.Properties.Resources.STR_XML_PANELACCESSCONTROL);
                if (panelAccessControlNodeList != null && panelAccessControlNodeList.Count != 0)
                {
                    //プリンタプロパティのマスターを登録
                    this.RegisterPrinterProperty(doc, AccessControl.Properties.Resources.STR_XML_PANELACCESSCONTROL, this.Result, this.Spec);
                    //パネルアクセス制御リレーション制限設定
                    this.SavePrinterProperty(AccessControl.Properties.Resources.STR_XML_PANELACCESSCONTROL, this.Result, this.Spec);
                }

                //AccessControlModeが拡張A（AccountManageMode2）の場合
                if (OpenApiMode != Properties.Resources.STR_XML_STANDARD)
                {
                    //パネル認証方式リレーション情報有りの場合
                    panelAccessControlNodeList = Spec.GetElementsByTagName(AccessControl.Properties.Resources.STR_XML_PANELAUTHMETHOD);
                    // As on the acquire path, panel auth method is saved only outside standard
                    // mode.
                    if (panelAccessControlNodeList != null && panelAccessControlNodeList.Count != 0)
                    {
                        //プリンタプロパティのマスターを登録
                        this.RegisterPrinterProperty(doc, AccessControl.Properties.Resources.STR_XML_PANELAUTHMETHOD, this.Result, this.Spec);
                        //パネル認証方式リレーション制限設定
                        this.SavePrinterProperty(AccessControl.Properties.Resources.STR_XML_PANELAUTHMETHOD, this.Result, this.Spec);
                    }
                }
            }

            // Both values are read back through GetXmlData after the saves above. The panel value
            // is reused for the default-access-control decisions and for the PanelAccessControl
            // cache update further down.
            XmlElement panelAccessControlXmlData = GetXmlData(AccessControl.Properties.Resources.STR_XML_PANELACCESSCONTROL);
            XmlElement accessControlModeXmlData = GetXmlData(AccessControl.Properties.Resources.STR_XML_ACCESSCONTROLMODE);

            // Without an access control mode value, no default access control call is made and
            // UpdateAccessControlModeFlag is left as it was.
            if (accessControlModeXmlData != null)
            {
                //2011/11/8 Prod化　ここから
                if (accessControlModeXmlData.InnerText != AccessControlMode)
                {
                    // Updating the cached AccessControlMode here means the else branch below runs
                    // only when the mode did not change.
                    UpdateAccessControlModeFlag = true;
                    AccessControlMode = accessControlModeXmlData.InnerText;

                    // Default access control on the printer changes in this branch only with JA
                    // version bit 15 on. ONE removes it; ZERO sets it, but only when the panel
                    // value is present and not the invalid value.
                    if (IsJaVersionbitEnable(15))
                    {
                        if (accessControlModeXmlData.InnerText == Resources.STR_XML_ONE)
                        {
                            // Any connection or GaiaException message gathered here is not
                            // reported in Result.
                            string connectResultMessage = string.Empty;
                            connectResultMessage = Connect();
                            if (connectResultMessage == string.Empty)
                            {
                                try
                                {
                                    // Disconnect follows only a successful Connect, and any
                                    // exception from the delete call is absorbed.
                                    PrinterEx.DeleteDefaultAccessControl(GetPrinter());
                                }
                                catch (Exception ex)
                                {
                                    if (ex is GaiaException)
                                    {
                                        //WSへの接続に失敗した場合
                                        connectResultMessage = (ex as GaiaException).GetErrorMsg();
                                    }
                                }
                                Disconnect();
                            }

                        }
                        else if (accessControlModeXmlData.InnerText == Resources.STR_XML_ZERO && panelAccessControlXmlData != null && panelAccessControlXmlData.InnerText != Resources.STR_XML_PANELINVALID)
                        {   //Version bit15 ONの制御
                            // Example: mode ZERO with a valid panel value calls
                            // SetDefaultAccessControl when the job account mode read back is ZERO,
                            // or when bit 25 is on regardless of job account mode.
                            XmlElement jobAccountModeXmlData = GetXmlData(AccessControl.Properties.Resources.STR_XML_JOBACCOUNTMODE);
                            if ((jobAccountModeXmlData != null && jobAccountModeXmlData.InnerText == Resources.STR_XML_ZERO) || IsJaVersionbitEnable(25))
                            {
                                string connectResultMessage = string.Empty;
                                connectResultMessage = Connect();
                                if (connectResultMessage == string.Empty)
                                {

                                    try
                                    {
                                        // Exceptions are absorbed, so a failure here does not stop
                                        // the user handling or the cache updates that follow.
                                        PrinterEx.SetDefaultAccessControl(GetPrinter());
                                    }
                                    catch (Exception ex)
                                    {
                                        if (ex is GaiaException)
                                        {
                                            //WSへの接続に失敗した場合
                                            connectResultMessage = (ex as GaiaException).GetErrorMsg();
                                        }
                                    }
                                    // Disconnect runs only in the branch where Connect succeeded.
                                    Disconnect();
                                }
                            }
                        }
                    }
                }
                //2011/11/8 Prod化　ここまで
                else if (accessControlModeXmlData.InnerText == Resources.STR_XML_ZERO)
                {
                    // When the mode is unchanged and ZERO, three independent checks follow. Each
                    // opens its own connection, so one call can connect to the printer up to three
                    // times.
                    XmlElement jobAccountModeXmlData = GetXmlData(AccessControl.Properties.Resources.STR_XML_JOBACCOUNTMODE);
                    if (jobAccountModeXmlData != null)
                    {
                        // The default is set when job account mode became ZERO (different from the
                        // cached JobAccountMode) and bit 25 is off. JobAccountMode itself is not
                        // updated here.
                        if (jobAccountModeXmlData.InnerText == Resources.STR_XML_ZERO && jobAccountModeXmlData.InnerText != JobAccountMode && !IsJaVersionbitEnable(25))
                        {
                            string connectResultMessage = string.Empty;
                            connectResultMessage = Connect();
                            if (connectResultMessage == string.Empty)
                            {
                                try
                                {
                                    // Failure only changes the local message, and nothing records
                                    // it in Result.
                                    PrinterEx.SetDefaultAccessControl(GetPrinter());
                                }
                                catch (Exception ex)
                                {
                                    if (ex is GaiaException)
                                    {
                                        //WSへの接続に失敗した場合
                                        connectResultMessage = (ex as GaiaException).GetErrorMsg();
                                    }
                                }
                                Disconnect();
                            }
                        }
                    }

                    // These two checks compare against the cached PanelAccessControl, which is
                    // refreshed only further down. Moving that refresh above this point would make
                    // both conditions false.
                    if (panelAccessControlXmlData != null && panelAccessControlXmlData.InnerText == Resources.STR_XML_PANELINVALID && panelAccessControlXmlData.InnerText != PanelAccessControl)
                    {
                      string connectResultMessage = string.Empty;
                          connectResultMessage = Connect();
                      if (connectResultMessage == string.Empty)
                      {
                         try
                         {
                            // Turning the panel to the invalid value removes the printer's default
                            // access control.
                            PrinterEx.DeleteDefaultAccessControl(GetPrinter());
                        }
                        catch (Exception ex)
                        {
                           if (ex is GaiaException)
                           {
                                   //WSへの接続に失敗した場合
                               connectResultMessage = (ex as GaiaException).GetErrorMsg();
                           }
                        }
                        Disconnect();
                      }

                    }
                    // Example: cached value invalid and new value anything else sets the default
                    // access control again.
                    if (panelAccessControlXmlData != null && panelAccessControlXmlData.InnerText != Resources.STR_XML_PANELINVALID && PanelAccessControl == Resources.STR_XML_PANELINVALID)
                    {
                        string connectResultMessage = string.Empty;
                        connectResultMessage = Connect();
                        if (connectResultMessage == string.Empty)
                        {
                            try
                            {
                                // As above, the outcome of this call is not reported in Result.
                                PrinterEx.SetDefaultAccessControl(GetPrinter());
                            }
                            catch (Exception ex)
                            {
                                if (ex is GaiaException)
                                {
                                    //WSへの接続に失敗した場合
                                    connectResultMessage = (ex as GaiaException).GetErrorMsg();
                                }
                            }
                            Disconnect();
                        }

                    }
                }
            }

            //パネルアクセス制御リレーション情報の参照(Prod化)　ここから
            if(OpenApiMode != Resources.STR_XML_STANDARD)
            {
                // Print policy is cached only outside standard mode. A change sets
                // UpdatePrintPolicyFlag and stores the new text.
                XmlElement printPolicyXmlData = GetXmlData(AccessControl.Properties.Resources.STR_XML_PRINTPOLICY);
                if (printPolicyXmlData != null)
                {
                    if (printPolicyXmlData.InnerText != PrintPolicyStatus)
                    {
                        UpdatePrintPolicyFlag = true;
                        PrintPolicyStatus = printPolicyXmlData.InnerText;
                    }
                }
            }

            // This refresh of the panel cache must stay after the default-access-control checks
            // above, which depend on the old cached value.
            if (panelAccessControlXmlData != null)
            {
                if (panelAccessControlXmlData.InnerText != PanelAccessControl)
                {
                    // UpdatePanelAccessControlFlag is only ever set to true here, never reset.
                    UpdatePanelAccessControlFlag = true;
                    PanelAccessControl = panelAccessControlXmlData.InnerText;
                }
            }

            if (OpenApiMode != Resources.STR_XML_STANDARD)
            {
                // Panel auth method is cached only outside standard mode, and the flag and stored
                // value change together.
                XmlElement panelAuthMethodXmlData = GetXmlData(AccessControl.Properties.Resources.STR_XML_PANELAUTHMETHOD);
                if (panelAuthMethodXmlData != null)
                {
                    if (panelAuthMethodXmlData.InnerText != PanelAuthMethod)
                    {
                        UpdatePanelAuthMethodFlag = true;
                        PanelAuthMethod = panelAuthMethodXmlData.InnerText;
                    }
                }
            }
            //パネルアクセス制御リレーション情報の参照(Prod化)　ここまで

            //ゲストユーザー許可情報有りの場合
            XmlNodeList guestEnableNodeList;
            //標準または課金確認モードのとき
            if (this.OpenApiMode == Resources.STR_XML_STANDARD || this.OpenApiMode == Resources.STR_XML_LEGACY)
            {
                //ゲストユーザー許可リレーション情報有りの場合
                guestEnableNodeList = Spec.GetElementsByTagName(AccessControl.Properties.Resources.STR_XML_GUESTENABLE);
                // Guest enable is processed only in standard or legacy mode, and its save result
                // is ignored.
                if (guestEnableNodeList != null && guestEnableNodeList.Count != 0)
                {
                    //プリンタプロパティのマスターを登録
                    this.RegisterPrinterProperty(doc, AccessControl.Properties.Resources.STR_XML_GUESTENABLE, this.Result, this.Spec);
                    //ゲストユーザー許可リレーション制限設定
                    this.SavePrinterProperty(AccessControl.Properties.Resources.STR_XML_GUESTENABLE, this.Result, this.Spec);
                }
            }

            //制限情報有りの場合
            XmlNodeList restrictionsNodeList = Spec.GetElementsByTagName(AccessControl.Properties.Resources.STR_XML_RESTRICTIONS);
            // User handling starts only when Spec has a Restrictions element. The lookups below
            // search all of Spec, so a matching tag anywhere counts as user data.
            if (restrictionsNodeList != null && restrictionsNodeList.Count != 0)
            {
                //ユーザー情報　グループ情報　PIN情報　ログイン情報　アプリケーション情報　ドキュメント情報　ホスト情報　特定PIN情報　特定ユーザーパスワード情報有り
                XmlNodeList userNodeList = Spec.GetElementsByTagName(AccessControl.Properties.Resources.STR_XML_USER);
                XmlNodeList userGropNodeList = Spec.GetElementsByTagName(AccessControl.Properties.Resources.STR_XML_USERGROUP);
                XmlNodeList pinNodeList = Spec.GetElementsByTagName(AccessControl.Properties.Resources.STR_XML_PIN);
                XmlNodeList LoginNodeList = Spec.GetElementsByTagName(AccessControl.Properties.Resources.STR_XML_LOGIN);
                XmlNodeList applicationNodeList = Spec.GetElementsByTagName(AccessControl.Properties.Resources.STR_XML_APPLICATION);
                XmlNodeList docuementNodeList = Spec.GetElementsByTagName(AccessControl.Properties.Resources.STR_XML_DOCUMENT);
                XmlNodeList hostNodeList = Spec.GetElementsByTagName(AccessControl.Properties.Resources.STR_XML_HOST);
                XmlNodeList namepinNodeList = Spec.GetElementsByTagName(AccessControl.Properties.Resources.STR_XML_NAMEPIN);
                XmlNodeList namepasswordNodeList = Spec.GetElementsByTagName(AccessControl.Properties.Resources.STR_XML_NAMEPASSWORD);
                XmlNodeList localUserNodeList = Spec.GetElementsByTagName(AccessControl.Properties.Resources.STR_XML_LOCALUSER); 
                XmlNodeList localGroupNodeList = Spec.GetElementsByTagName(AccessControl.Properties.Resources.STR_XML_LOCALGROUP); 
                //2011/11/9 Prod化　ここから
                XmlNodeList roleNodeList = Spec.GetElementsByTagName(AccessControl.Properties.Resources.STR_XML_ROLE);
                // Roles and LDAP auth setup are the last of the thirteen kinds checked. When all
                // thirteen lists are empty, the request counts as having no user data.
                XmlNodeList LDAPAuthSetupNodeList = Spec.GetElementsByTagName(AccessControl.Properties.Resources.STR_XML_LDAPAUTHSETUP);
                //2011/11/9 Prod化　ここまで

                if ((userNodeList                == null || userNodeList.Count == 0) &&
                    (userGropNodeList            == null || userGropNodeList.Count == 0) &&
                    (pinNodeList                 == null || pinNodeList.Count == 0) &&
                    (LoginNodeList               == null || LoginNodeList.Count == 0) &&
                    (applicationNodeList         == null || applicationNodeList.Count == 0) &&
                    (docuementNodeList           == null || docuementNodeList.Count == 0) &&
                    (hostNodeList                == null || hostNodeList.Count == 0) &&
                    (namepinNodeList             == null || namepinNodeList.Count == 0) &&
                    (namepasswordNodeList        == null || namepasswordNodeList.Count == 0) &&
                    (localUserNodeList           == null || localUserNodeList.Count == 0) &&
                    (localGroupNodeList          == null || localGroupNodeList.Count == 0) &&
                    (roleNodeList                == null || roleNodeList.Count == 0) &&
                    (LDAPAuthSetupNodeList       == null || LDAPAuthSetupNodeList.Count == 0) &&
                    (IsJaVersionbitEnable(1) || IsTtecAccessControlSupport()))
                {
                    // This branch needs all thirteen lists empty, plus either JA version bit 1 or
                    // Ttec support. Stored users and PINs are read to decide whether anything
                    // needs clearing.
                    XmlElement TempxmlData = DatabaseAccessor.GetInstance().GetXmlData(AccessControl.Properties.Resources.STR_XML_PRINTERSETTING, this.PrinterID.ToString(CultureInfo.InvariantCulture), AccessControl.Properties.Resources.STR_XML_USERS, null, null);
                    XmlElement TempxmlData2 = DatabaseAccessor.GetInstance().GetXmlData(AccessControl.Properties.Resources.STR_XML_PRINTERSETTING, this.PrinterID.ToString(CultureInfo.InvariantCulture), AccessControl.Properties.Resources.STR_XML_PINS, null, null);

                    //アカウント管理モード１→０の場合ユーザーを削除する
                    if(!(IsTtecAccessControlSupport() && TempxmlData == null && TempxmlData2 == null))
                    { 
                        //ユーザー情報すべて削除
                        this.DeleteUserProc(doc, this.Result, true);
                    }
                }
                else
                {
                    //ユーザー情報及びドキュメント情報とアプリケーション情報、特定PIN情報、特定ユーザーパスワード情報有りの場合
                    RegisterUserProc(doc, this.Result, Spec);
                }
            }

            //課金アカウントオープン　ここから
            //アクセスコントロール有効→無効かつJA Version bit25があるとき
            //では、アクセスコントロールの課金アカウント管理を「課金集計」に変更する
            if (BoolConvertOpenApiMode && IsJaVersionbitEnable(25))
            {
                // With bit 25 on, job account mode is saved after the users have been registered
                // or deleted. A failed save returns before the transmit card table step.
                XmlNodeList jobAccountModeNodeList4 = Spec.GetElementsByTagName(AccessControl.Properties.Resources.STR_XML_JOBACCOUNTMODE);
                if (jobAccountModeNodeList4 != null && jobAccountModeNodeList4.Count != 0)
                {
                    //プリンタプロパティのマスターを登録
                    this.RegisterPrinterProperty(doc, AccessControl.Properties.Resources.STR_XML_JOBACCOUNTMODE, this.Result, this.Spec);
                    //課金アカウント管理モードリレーション制限設定
                    if (!this.SavePrinterProperty(AccessControl.Properties.Resources.STR_XML_JOBACCOUNTMODE, this.Result, this.Spec))
                    {
                        return this.Result;
                    }
                }
            }
            //課金アカウントオープン　ここまで

            //履歴保存には、転送カードテーブルは関係ないので戻る。
            if (OpenApiMode == Resources.STR_XML_LEGACY || OpenApiMode == Resources.STR_XML_STANDARD)
            {
                // Standard and legacy modes end here, because the transmit card table does not
                // apply to them.
                return Result;
            }


            // The card table is sent only when the value read back is STR_ON. A missing value or
            // any other text returns Result unchanged.
            XmlElement transmitCardTableXmlData = GetXmlData(AccessControl.Properties.Resources.STR_XML_TRANSMITCARDTABLE);
            if (transmitCardTableXmlData != null)
            {
                if (transmitCardTableXmlData.InnerText != Resources.STR_ON)
                {
                    return Result;
                }
            }
            else
            {
                return Result;
            }

            // This becomes true either when Result records a successful modify of the transmit
            // card table, or when any user restriction succeeded with a process other than NOP.
            Boolean SetTransmitCardTable = false;

            //カード送信テーブル変更ありのとき
            XmlNodeList printPirocessList = this.Result.GetElementsByTagName(AccessControl.Properties.Resources.STR_XML_TRANSMITCARDTABLE);
            if (printPirocessList != null && printPirocessList.Count != 0)
            {
                // Only the first transmit card table element in Result and its first result child
                // are inspected.
                XmlElement printElement = (XmlElement)printPirocessList.Item(0);
                XmlNodeList printProcess = printElement.GetElementsByTagName(AccessControl.Properties.Resources.STR_XML_RESULT);
                if (printProcess != null && printProcess.Count != 0)
                {
                    XmlElement printEle = (XmlElement)printProcess.Item(0);
                    // Example: process MODIFY with text SUCCEEDED marks the table as changed. A
                    // failed modify or any other process does not.
                    if (printEle.GetAttribute(AccessControl.Properties.Resources.STR_XML_PROCESS) == AccessControl.Properties.Resources.STR_XML_MODIFY && printEle.InnerText == AccessControl.Properties.Resources.STR_XML_SUCCEEDED)
                    {
                        SetTransmitCardTable = true;
                    }
                }
            }
            if (!SetTransmitCardTable)
            {
                AccessRestriction Restriction;
                try
                {
                    // Find returns null when no entry matches. Any exception during the search
                    // ends the run without sending the table.
                    Restriction = AccessRestrictionList.Find(arParam => arParam.Attributes[AccessControl.Properties.Resources.STR_XML_CATEGORY] == AccessControl.Properties.Resources.STR_XML_USER && arParam.Attributes[AccessControl.Properties.Resources.STR_XML_RESULT] == AccessControl.Properties.Resources.STR_XML_SUCCEEDED && arParam.Attributes[AccessControl.Properties.Resources.STR_XML_PROCESS] != AccessControl.Properties.Resources.STR_XML_NOP);
                }
                catch
                {
                    return Result;
                }
                if (Restriction != null)
                {
                    SetTransmitCardTable = true;
                }
            }

            //有効/無効断定
            if (!SetTransmitCardTable)
            {
                // With neither trigger present, nothing is sent and Result is returned as built.
                return Result;
            }

            //リレーション情報を取得
            string stTransmitCardTable = this.TransmitCardTable(accomponent);
            //リスナーの結果情報制限設定を作成
            XmlElement resultElement2 = doc.CreateElement(AccessControl.Properties.Resources.STR_XML_RESULT);
            // The string from TransmitCardTable(accomponent) becomes the text of a new result
            // tagged with the send process.
            resultElement2.SetAttribute(AccessControl.Properties.Resources.STR_XML_PROCESS, AccessControl.Properties.Resources.STR_XML_SEND);
            resultElement2.InnerText = stTransmitCardTable;

            // The send result goes under the existing transmit card table element if
            // SavePrinterProperty created one earlier. Otherwise a new element is created under
            // Result.
            printPirocessList = this.Result.GetElementsByTagName(AccessControl.Properties.Resources.STR_XML_TRANSMITCARDTABLE);
            if (printPirocessList != null && printPirocessList.Count != 0)
            {
                XmlElement printElement = (XmlElement)printPirocessList.Item(0);
                // If the first item is not an element, the send result is dropped and Result is
                // returned without it.
                if (printElement == null)
                {
                    return Result;
                }
                printElement.AppendChild(resultElement2);
            }
            else
            {
                // This element is created from the same document as Result, so it can be appended
                // to Result directly.
                XmlElement printElement = doc.CreateElement(AccessControl.Properties.Resources.STR_XML_TRANSMITCARDTABLE);
                printElement.AppendChild(resultElement2);
                Result.AppendChild(printElement);
            }
            //プリンタリストに制限設定結果XMLを追加
            return this.Result;
        }//public XmlElement SetRestriction(AccessControlComponent accomponent)
    }//public class TargetPrinter
}
