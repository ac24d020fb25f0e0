/*
 * Decides which requested printer settings are written into a result XML, builds and sends a
 * filtered card table to this printer, and reads stored printer-setting XML.
 * RegisterPrinterProperty compares each requested item with the value stored in the database, then
 * passes it to the Register...SetResult method for that setting. TransmitCardTable works through
 * system settings, a file-existence check, user restrictions from the database, and CardTable
 * load, save and transmit steps. Each way it can fail becomes a result string, and some of those
 * also send an error through XmlUtility. GetXmlData serves pending WriteDBData values while a
 * thread is set, and IsAgent falls back to true if the printer query throws.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Xml;
using System.Globalization;

using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.JobAccount;

using Ralmevex.Valronia.Biz.AccessControl.Properties;



namespace Ralmevex.Valronia.Biz.AccessControl 
{
	public partial class TargetPrinter 
    {
        #region プリンタから取得したプロパティを結果XMLに登録する
        /**********************************/
        /*  プリンタから取得したプロパティを結果XMLに登録する  */
        /**********************************/
        #region RegisterPrinterProperty
        /// <summary>
        /// 個別設定．
        /// </summary>
        /// <param name="xdacresult">結果メモリ．</param>
        /// <param name="child">設定項目子要素名．</param>
        /// <param name="xeResult">結果キー要素．</param>
        /// <param name="xeSpec">要求選択要素．</param>
        public void RegisterPrinterProperty(XmlDocument xdacresult, string child, XmlElement xeResult, XmlElement xeSpec)
        {
            // Holds a server ID, passed only to RegisterJobAccountModeSetResult. It comes from the
            // request's own server-ID element if there is one, otherwise from the system setting,
            // and stays null if that setting lookup throws.
            string sIInitWriteFlag = null;

            ////プリンタIDが指定されているか取得  
            XmlNodeList xnlPrinterIDList = xeSpec.GetElementsByTagName(Resources.STR_XML_SERVERID);
            // When several server-ID elements are present, only the first one's text is used.
            if (xnlPrinterIDList.Count != 0)
            {
                sIInitWriteFlag = xnlPrinterIDList.Item(0).InnerText;
            }
            else
            {
                try
                {
                    // Any exception from the settings lookup is swallowed, so a missing setting
                    // simply yields a null server ID.
                    sIInitWriteFlag = SettingFactory.GetInstance().GetComponent().GetSystemSetting(Resources.STR_XML_OTHERSERVERID2);
                }
                catch
                {
                    sIInitWriteFlag = null;
                }
            }

            XmlElement xeDBdataItem;
            // With Reregist set, the stored value is deliberately not read, so every requested
            // item is registered as if nothing had been stored before.
            if (this.Reregist)
            {
                xeDBdataItem = null;
            }
            else
            {
                // The printer ID is formatted with the invariant culture to build the lookup key.
                // A null return means nothing is stored and takes the same path as Reregist.
                xeDBdataItem = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture), child, null, null);
            }
            // Nothing to compare against, so every requested element with this tag name is passed
            // to its handler unconditionally.
            if (xeDBdataItem == null)
            {
                XmlNodeList xnlSpecItemList = xeSpec.GetElementsByTagName(child);
                // If the request has no element for this setting, nothing is written to the
                // result.
                if (xnlSpecItemList == null || xnlSpecItemList.Count == 0) return;

                // GetElementsByTagName searches all descendants, so nested elements with the same
                // name are handled too. A child name that matches none of the branches produces
                // nothing.
                foreach (XmlElement xeSpecItem in xnlSpecItemList)
                {
                    if (child == Resources.STR_XML_PRINTCONTROL)
                    {
                        this.RegisterPrintControlSetResult(xdacresult, xeSpecItem, xeResult);
                    }
                    else if (child == Resources.STR_XML_PRINTPOLICY)
                    {
                        this.RegisterPrintPolicySetResult(xdacresult, xeSpecItem, xeResult);
                    }
                    else if (child == Resources.STR_XML_PANELACCESSCONTROL)
                    {
                        this.RegisterPanelAccessControlSetResult(xdacresult, xeSpecItem, xeResult);
                    }
                    else if (child == Resources.STR_XML_PANELAUTHMETHOD)
                    {
                        this.RegisterPanelAuthMethodSetResult(xdacresult, xeSpecItem, xeResult);
                    }
                    else if (child == Resources.STR_XML_ACCESSCONTROLMODE)
                    {
                        this.RegisterAccessControlModeSetResult(xdacresult, xeSpecItem, xeResult);
                    }
                    else if (child == Resources.STR_XML_JOBACCOUNTMODE)
                    {
                        // Job account mode is the only setting whose handler also needs the server
                        // ID resolved above.
                        this.RegisterJobAccountModeSetResult(xdacresult, xeSpecItem, xeResult, sIInitWriteFlag);
                    }
                    else if (child == Resources.STR_XML_LOGFULLMODE)
                    {
                        this.RegisterLogFullModeSetResult(xdacresult, xeSpecItem, xeResult);
                    }
                    else if (child == Resources.STR_XML_TRANSMITCARDTABLE)
                    {
                        this.RegisterTransmitCardTableSetResult(xdacresult, xeSpecItem, xeResult);
                    }
                    else if (child == Resources.STR_XML_CARDSECONDAUTHABLE)
                    {
                        this.RegisterCardSecondAuthableSetResult(xdacresult, xeSpecItem, xeResult);
                    }
                    else if (child == Resources.STR_XML_DEVICEPASSWORD)
                    {
                        this.RegisterDevicePasswordSetResult(xdacresult, xeSpecItem, xeResult);
                    }
                    else if (child == Resources.STR_XML_GUESTENABLE)
                    {
                        this.RegisterGuestEnableSetResult(xdacresult, xeSpecItem, xeResult);
                    }
                    else if (child == Resources.STR_XML_DEVICEPASSWORDMODE)
                    {
                        this.RegisterDevicePasswordModeSetResult(xdacresult, xeSpecItem, xeResult);
                    }
                }
            }
            else
            {
                XmlNodeList xnlSpecItemList = xeSpec.GetElementsByTagName(child);
                if (xnlSpecItemList == null || xnlSpecItemList.Count == 0) return;

                foreach (XmlElement xeSpecItem in xnlSpecItemList)
                {
                    // Only requested values whose text differs from the stored text are
                    // registered, so an unchanged setting is not written again. Device password is
                    // left out of this chain and handled after it.
                    if (xeSpecItem.InnerText != xeDBdataItem.InnerText)
                    {
                        if (child == Resources.STR_XML_PRINTCONTROL)
                        {
                            this.RegisterPrintControlSetResult(xdacresult, xeSpecItem, xeResult);
                        }
                        else if (child == Resources.STR_XML_PRINTPOLICY)
                        {
                            this.RegisterPrintPolicySetResult(xdacresult, xeSpecItem, xeResult);
                        }
                        else if (child == Resources.STR_XML_PANELACCESSCONTROL)
                        {
                            this.RegisterPanelAccessControlSetResult(xdacresult, xeSpecItem, xeResult);
                        }
                        else if (child == Resources.STR_XML_PANELAUTHMETHOD)
                        {
                            this.RegisterPanelAuthMethodSetResult(xdacresult, xeSpecItem, xeResult);
                        }
                        else if (child == Resources.STR_XML_ACCESSCONTROLMODE)
                        {
                            this.RegisterAccessControlModeSetResult(xdacresult, xeSpecItem, xeResult);
                        }
                        else if (child == Resources.STR_XML_JOBACCOUNTMODE)
                        {
                            // A single transition is suppressed. When the stored text equals
                            // STR_XML_THREE and the requested text equals STR_XML_ZERO, nothing is
                            // registered and the stored mode stands. Any other differing pair is
                            // registered.
                            if (!(xeDBdataItem.InnerText == Resources.STR_XML_THREE && xeSpecItem.InnerText == Resources.STR_XML_ZERO))
                            {
                                this.RegisterJobAccountModeSetResult(xdacresult, xeSpecItem, xeResult, sIInitWriteFlag);
                            }
                        }
                        else if (child == Resources.STR_XML_LOGFULLMODE)
                        {
                            this.RegisterLogFullModeSetResult(xdacresult, xeSpecItem, xeResult);
                        }
                        else if (child == Resources.STR_XML_TRANSMITCARDTABLE)
                        {
                            this.RegisterTransmitCardTableSetResult(xdacresult, xeSpecItem, xeResult);
                        }
                        else if (child == Resources.STR_XML_CARDSECONDAUTHABLE)
                        {
                            this.RegisterCardSecondAuthableSetResult(xdacresult, xeSpecItem, xeResult);
                        }
                        else if (child == Resources.STR_XML_GUESTENABLE)
                        {
                            this.RegisterGuestEnableSetResult(xdacresult, xeSpecItem, xeResult);
                        }
                        else if (child == Resources.STR_XML_DEVICEPASSWORDMODE)
                        {
                            this.RegisterDevicePasswordModeSetResult(xdacresult, xeSpecItem, xeResult);
                        }
                    }
                    // Device password is registered for every requested element in this branch,
                    // whether or not its text matches the stored value. Because the comparison
                    // chain above has no device-password branch, it is never registered twice.
                    if (child == Resources.STR_XML_DEVICEPASSWORD)
                    {
                        this.RegisterDevicePasswordSetResult(xdacresult, xeSpecItem, xeResult);
                    }
                }
            }
        }
        #endregion
        #endregion



        /**********************************/
        /*  カードテーブル転送  */
        /**********************************/
        #region TransmitCardTable
        /// <summary>
        /// カーテーブル転送．
        /// </summary>
        /// <returns>結果．</returns>
        public string TransmitCardTable(AccessControlComponent accomponent)
        {

            // Starts as failure. It stays that way if a CardTable cannot be created or if the
            // transmit results hold no entry for this printer.
            string result = Resources.STR_XML_FAILED;

            string bExternalCardSupport;
            try
            {
                bExternalCardSupport = SettingFactory.GetInstance().GetComponent().GetSystemSetting(Resources.STR_XML_ICCARDCREATESTATUS);
            }
            catch
            {
                bExternalCardSupport = null;
            }

            // Card table creation must be switched on: only a setting exactly equal to
            // STR_XML_TRUE lets the transfer go ahead. A missing setting or a lookup exception
            // ends with DISABLE_CREATE_CARDTABLE.
            if (bExternalCardSupport == null || bExternalCardSupport != Resources.STR_XML_TRUE)
            {
                result = Resources.STR_XML_DISABLE_CREATE_CARDTABLE;
            }
            else
            {
                string sGaiaABSPath;
                try
                {
                    // Base directory for both the source card table and the per-printer temporary
                    // file. If it cannot be read, the result is reported as "card table not
                    // found".
                    sGaiaABSPath = SettingFactory.GetInstance().GetComponent().GetSystemSetting(Resources.STR_GAIAABSPATH);
                }
                catch
                {
                    sGaiaABSPath = null;
                }

                if (sGaiaABSPath == null)
                {
                    result = Resources.STR_XML_NOT_FOUND_CARDTABLE;
                }
                else
                {
                    ///カードテーブルファイルがあるかチェック
                    string sCardTablePath = Path.Combine(sGaiaABSPath, Resources.STR_CARDTABLEPATH);
                    if (sCardTablePath == null || sCardTablePath == string.Empty)
                    {
                        result = Resources.STR_XML_NOT_FOUND_CARDTABLE;
                    }
                    else if (!File.Exists(sCardTablePath))
                    {
                        // The source card table must already exist on disk; nothing is created
                        // here.
                        result = Resources.STR_XML_NOT_FOUND_CARDTABLE;
                    }
                    else
                    {

                        CardTable oCardTable;
                        try
                        {
                            oCardTable = new CardTable();
                        }
                        catch
                        {
                            oCardTable = null;
                        }

                        if (oCardTable != null)
                        {
                            // Loads the full card table. The filtered copy built below contains
                            // only the users that have access restrictions.
                            oCardTable.Load(sCardTablePath);

                            CardTable oFilteringCardTable;
                            try
                            {
                                oFilteringCardTable = new CardTable();
                            }
                            catch
                            {
                                oFilteringCardTable = null;
                            }

                            if (oFilteringCardTable != null)
                            {
                                // Filters the table: for each restriction whose category is USER,
                                // the first card-table record with the same name and PIN is cloned
                                // into the filtered table. Records with no matching restriction
                                // are dropped, and a restriction repeated with the same name and
                                // PIN adds that record twice.
                                List<AccessRestriction> oList = GetUserRestrictionFromDB();
                                foreach (AccessRestriction ac in oList)
                                {
                                    if (ac.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER)
                                    {
                                        UserRecord ur;
                                        try
                                        {
                                            // List.Find returns null when no record matches. Any
                                            // exception during the match skips only this
                                            // restriction, not the whole transfer.
                                            ur = oCardTable.UserRecordList.Find(urParam => (urParam.Name == ac.Attributes[Resources.STR_XML_NAME] && urParam.Pin == ac.Attributes[Resources.STR_XML_PIN]));
                                        }
                                        catch
                                        {
                                            continue;
                                        }

                                        if (ur != null)
                                        {
                                            // Cloned so the filtered table does not share record
                                            // objects with the loaded source table.
                                            oFilteringCardTable.UserRecordList.Add((UserRecord)ur.Clone());
                                        }
                                    }
                                }


                                /////カードIDが既に登録されているかチェック。
                                List<UserRecord> listUserRecord = oFilteringCardTable.GetRecordOverlapCardID();
                                // Any duplicated card ID among the filtered records stops the
                                // transfer before anything is saved or sent. The OVERLAP_CARDID
                                // result triggers its error at the end of the method.
                                if (listUserRecord != null && listUserRecord.Count != 0)
                                {
                                    result = Resources.STR_XML_OVERLAP_CARDID;
                                }
                                else
                                {
                                    //保存
                                    string path = Path.Combine(sGaiaABSPath, this.PrinterID.ToString() + Resources.STR_CARDTABLEPATH);
                                    if (path != null && path != String.Empty)
                                    {
                                        oFilteringCardTable.Save(path);

                                        CardTable oCardTable2 = new CardTable();

                                        //転送
                                        if (oCardTable2 != null)
                                        {
                                            // The table is reloaded from the saved file rather
                                            // than reusing the in-memory copy. This printer is
                                            // then added as the only transmit target.
                                            oCardTable2.Load(path);

                                            oCardTable2.PrinterList.Add(this);
                                            oCardTable2.transmit();

                                            // transmit fills Result keyed by printer ID text, and
                                            // this printer's entry becomes the returned result.
                                            // With no entry, the result stays FAILED.
                                            if (oCardTable2.Result.ContainsKey(PrinterID.ToString()))
                                            {
                                                result = oCardTable2.Result[PrinterID.ToString()];
                                            }

                                            List<UserRecord> listBlankUserRecord;
                                            // Blank card IDs are reported as a separate error
                                            // after the transmission; they do not change the
                                            // returned result.
                                            listBlankUserRecord = oCardTable2.GetRecordBlankCardID();
                                            if (listBlankUserRecord != null && listBlankUserRecord.Count != 0)
                                            {
                                                XmlUtility.GetInstance().SendError(Resources.STR_ERRORSTRINGID_BLANK_CARDID, accomponent);
                                            }

                                            //削除
                                            FileInfo file = new FileInfo(path);
                                            // Removes the per-printer temporary file once the
                                            // transfer has finished.
                                            file.Delete();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Maps specific results to error messages: the JVM and HDD results both send the HDD
            // error. Any other result is returned without sending an error here.
            if (result == Resources.STR_XML_DISABLE_JVM || result == Resources.STR_XML_DISABLE_HDD)
            {
                XmlUtility.GetInstance().SendError(Resources.STR_ERRORSTRINGID_DISABLE_HDD, accomponent);
            }
            else if (result == Resources.STR_XML_EXCEED_MAX_NUM)
            {
                XmlUtility.GetInstance().SendError(Resources.STR_ERRORSTRINGID_EXCEED_MAX_NUM, accomponent);
            }
            else if (result == Resources.STR_XML_OVERLAP_CARDID)
            {
                XmlUtility.GetInstance().SendError(Resources.STR_ERRORSTRINGID_OVERLAP_CARDID, accomponent);
            }
            return result;
        }
        #endregion



        #region SetRestrictionEx
        /**********************************/
        /*  アクセス制限拡張設置  */
        /**********************************/

        /// <summary>
        /// 制限を付与する．
        /// </summary>
        public void SetRestrictionEx()
        {
            // Applies restrictions using this instance's component field rather than one passed
            // in.
            this.SetRestriction(component);
        }
        #endregion



        #region GetXmlData
        /**********************************/
        /*  DBのXMLデータファイル情報を取得  */
        /**********************************/

        #region 任意カラム名 XMLデータ取得
        /// <summary>
        /// DBのXMLデータファイル情報を取得
        /// </summary>
        /// <returns>DBのXMLデータファイル情報</returns>
        public XmlElement GetXmlData(string name)
        {
            // While a thread is set, a pending value held in WriteDBData under this name is
            // returned, converted to XML. Callers therefore see settings that are queued but not
            // yet written to the database.
            if (this.Thread != null && WriteDBData.ContainsKey(name))
            {
                return DatabaseAccessor.GetInstance().ConvertStringToXmlData(this.WriteDBData[name], null, Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture), null, null);
            }
            else
            {
                // Only the STANDARD OpenApiMode uses the standard-mode reader; any other value,
                // null included, uses the normal database read.
                if (this.OpenApiMode == Resources.STR_XML_STANDARD)
                {
                    return DatabaseAccessor.GetInstance().GetXmlDataForStandardMode(Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture), name, null, null);
                }
                else
                {
                    return DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture), name, null, null);
                }
            }
        }
        #endregion



        /**********************************/
        /*   エージェントで実行するかを返す   */
        /**********************************/
        #region IsAgent
        /// <summary>
        /// エージェントで実行するかを返す．
        /// </summary>
        /// <returns>should be run on agent or not .If true, should be.</returns>
        public bool IsAgent()
        {
            bool isAgent = false;
            try
            {
                // If the printer query throws, execution defaults to the agent. For a
                // GaiaException, GetErrorMsg is called but its result is not used.
                isAgent = printer.GetAgentFlagP();
            }
            catch (Exception ex)
            {
                if (ex is GaiaException)
                {
                    ((GaiaException)ex).GetErrorMsg();
                }
                return true;
            }
            return isAgent;
        }
        #endregion
        #endregion
    }
}
