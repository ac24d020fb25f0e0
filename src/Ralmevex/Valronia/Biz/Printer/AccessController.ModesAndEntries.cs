/*
 * Sends PJL commands to a printer, addressed by its "IP" basic property, to set or read its
 * logging modes, edit lock counter, Open API mode and relative time, and to list its PIN, login
 * name, application, document and host name entries. Most operations come in pairs: one calls
 * PJLInfoGetter with the address alone, and the other first calls ResetResponse on a
 * caller-supplied IComPjlSender and then sends through it. Every shown call treats a null or empty
 * reply as a lost connection and throws a GaiaException with the JA_WSCONNECTERR key. The listing
 * methods split the reply into lines and take tab-indented lines as ids, either building each
 * entry here or handing the id list to a three-argument overload. SetRelativeTime measures elapsed
 * time from startTs, which this code only reads.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System.Threading;
using System.Globalization;
using Ralmevex.Valronia.Biz.Common.ComApi;

namespace Ralmevex.Valronia.Biz.Printer
{
    public partial class AccessController : IAccessController
    {
        #region ISetPrinter メンバ
        #region SetKakinLogFullMode
        /// <summary>
        /// Picks one of three PJL commands by mode. The checks are separate ifs rather than a
        /// switch, so a mode other than JOBCANCEL, NOLOG or LOGOVERWRITE sends nothing and returns
        /// without error.
        /// </summary>
        public void SetKakinLogFullMode(IComPjlSender sender, IPrinter printer, LogFullMode mode)
        {
            // Runs before any mode check, so the sender is reset even when the mode matches none
            // of the branches and nothing is sent.
            sender.ResetResponse();

            // ジョブキャンセル:JOBCANCEL
            if (mode.Equals(LogFullMode.JOBCANCEL))
            {
                // Only the command string differs between the three branches. Every setter in this
                // file passes false as the last argument, while the getters pass true.
                string pjlInfo = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), setKakinLogFullModeJobCancelCommand, false);

                if (string.IsNullOrEmpty(pjlInfo))
                {
                    // An empty reply is treated as a connection failure and is not retried. The
                    // same exception with the same key is thrown in every method below.
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.WS, GaiaLevel.ERROR);
                }
            }

            // ログなし:NOLOG
            if (mode.Equals(LogFullMode.NOLOG))
            {
                string pjlInfo = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), setKakinLogFullModeNoLogCommand, false);

                if (string.IsNullOrEmpty(pjlInfo))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.WS, GaiaLevel.ERROR);
                }
            }

            // ログ上書き:LOGOVERWRITE
            if (mode.Equals(LogFullMode.LOGOVERWRITE))
            {
                string pjlInfo = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), setKakinLogFullModeLogOverwriteCommand, false);

                if (string.IsNullOrEmpty(pjlInfo))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.WS, GaiaLevel.ERROR);
                }
            }
        }
        #endregion
        #region SetEditLockCounter

        /// <summary>
        /// string.Format puts the counter into setEditLockCounterCommand, so with a counter of 5
        /// any {0} in it becomes 5. No range check is made on the counter here.
        /// </summary>
        public void SetEditLockCounter(IPrinter printer, int counter)
        {
            string pjlInfo = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), string.Format(setEditLockCounterCommand, counter), false);

            if (string.IsNullOrEmpty(pjlInfo))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.WS, GaiaLevel.ERROR);
            }
        }
        /// <summary>
        /// Same command and formatting as the overload above, but the sender is reset first and the
        /// command goes through it.
        /// </summary>
        public void SetEditLockCounter(IComPjlSender sender, IPrinter printer, int counter)
        {
            sender.ResetResponse();
            string pjlInfo = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), string.Format(setEditLockCounterCommand, counter), false);

            if (string.IsNullOrEmpty(pjlInfo))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.WS, GaiaLevel.ERROR);
            }
        }
        #endregion
        #region SetAcquireLogsMode
        /// <summary>
        /// ログ取得モード
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="mode"></param>
        public void SetAcquireLogsMode(IPrinter printer, LogMode mode)
        {
            // Only LogMode.ON maps to the text ON. Every other LogMode value is sent as OFF.
            string pjlInfo = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), String.Format(setAcquireLogsModeCommand, mode == LogMode.ON ? "ON" : "OFF"),false);

            if (string.IsNullOrEmpty(pjlInfo))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.WS, GaiaLevel.ERROR);
            }
        }
        /// <summary>
        /// Same ON/OFF mapping as the overload above, sent through the reset sender.
        /// </summary>
        public void SetAcquireLogsMode(IComPjlSender sender, IPrinter printer, LogMode mode)
        {
            sender.ResetResponse();
            string pjlInfo = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), String.Format(setAcquireLogsModeCommand, mode == LogMode.ON ? "ON" : "OFF"), false);

            if (string.IsNullOrEmpty(pjlInfo))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.WS, GaiaLevel.ERROR);
            }
        }
        #endregion
        #region SetAcquireLogsOnlyMode
        /// <summary>
        /// ログのみ取得モード
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="mode"></param>
        public void SetAcquireLogsOnlyMode(IPrinter printer, LogMode mode)
        {
            // Same ON/OFF mapping as SetAcquireLogsMode, applied to the logs-only command. Any
            // value other than LogMode.ON is sent as OFF.
            string pjlInfo = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), String.Format(setAcquireLogsOnlyModeCommand, mode == LogMode.ON ? "ON" : "OFF"),false);

            if (string.IsNullOrEmpty(pjlInfo))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.WS, GaiaLevel.ERROR);
            }
        }
        /// <summary>
        /// Sender-based form of the logs-only setter. The sender is reset before the single send.
        /// </summary>
        public void SetAcquireLogsOnlyMode(IComPjlSender sender, IPrinter printer, LogMode mode)
        {
            sender.ResetResponse();
            string pjlInfo = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), String.Format(setAcquireLogsOnlyModeCommand, mode == LogMode.ON ? "ON" : "OFF"), false);

            if (string.IsNullOrEmpty(pjlInfo))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.WS, GaiaLevel.ERROR);
            }
        }
        #endregion
        #region SetOpenAPIMode
        /// <summary>
        /// Open API モード
        /// </summary>
        /// <param name="printer"></param>
        /// <param name="mode"></param>
        public bool SetOpenAPIMode(IPrinter printer, String mode)
        {
            // The retry count and the wait per attempt in seconds come from system settings.
            // int.Parse throws if either one is not an integer string, and this happens before any
            // command is sent.
            int rtCnt = int.Parse(GetSystemInfo("OpenAPIModeConvertRetry"));
            int slSec = int.Parse(GetSystemInfo("OpenAPIModeConvertSleepTime"));

            // Each attempt resends the command, waits, refreshes and reads the mode back. For
            // example, with a retry count of 3 and a wait of 5, a printer that never reports the
            // requested mode gets three sends and about 15 seconds of sleep before false is
            // returned. A count of 0 or less sends nothing and returns false at once.
            for (int i = 0; i < rtCnt;i++)
            {
                string pjlInfo = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), String.Format(setOpenApiModeCommand, mode),false);

                if (string.IsNullOrEmpty(pjlInfo))
                {
                    // An empty reply aborts the whole loop with an exception instead of counting
                    // as one failed attempt. Retries that are left are not tried.
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.WS, GaiaLevel.ERROR);
                }

                // Seconds times 1000 gives the milliseconds that Thread.Sleep takes. A setting of
                // 5 blocks the calling thread for 5000 ms on every attempt, including the one that
                // succeeds.
                Thread.Sleep(slSec * 1000);
                printer.RefreshOpenAPIMode();

                // 変換確認チェック
                string resultMdoe = PrinterEx.GetOpenAPIMode(printer);

                // エラーコードをチェックさせないケース
                if (resultMdoe == "ERRSNMP_NOTSUPPORT")
                {
                    // A read-back of ERRSNMP_NOTSUPPORT counts as success on the first attempt
                    // that sees it. The method returns true without any further sends or waits and
                    // without confirming the new mode.
                    return true;
                }

                // OpenAPIのモードを返す
                if (resultMdoe == mode)
                {
                    // An exact, case-sensitive string comparison with the requested mode.
                    return true;
                }
            }
            // Reached only when every attempt read back something other than the requested mode
            // and other than ERRSNMP_NOTSUPPORT.
            return false;
        }
        /// <summary>
        /// Same retry loop as the overload above. The sender is reset once, before the settings are
        /// read, not before each attempt.
        /// </summary>
        public bool SetOpenAPIMode(IComPjlSender sender, IPrinter printer, String mode)
        {
            sender.ResetResponse();
            int rtCnt = int.Parse(GetSystemInfo("OpenAPIModeConvertRetry"));
            int slSec = int.Parse(GetSystemInfo("OpenAPIModeConvertSleepTime"));

            for (int i = 0; i < rtCnt;i++)
            {
                string pjlInfo = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), String.Format(setOpenApiModeCommand, mode),false);

                if (string.IsNullOrEmpty(pjlInfo))
                {
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.WS, GaiaLevel.ERROR);
                }

                Thread.Sleep(slSec * 1000);

                printer.RefreshOpenAPIMode();

                // 変換確認チェック
                string resultMdoe = PrinterEx.GetOpenAPIMode(printer);

                // エラーコードをチェックさせないケース
                if (resultMdoe == "ERRSNMP_NOTSUPPORT")
                {
                    return true;
                }

                // OpenAPIのモードを返す
                if (resultMdoe == mode)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
        #region SetRelativeTime
        /// <summary>
        /// 相対時間
        /// </summary>
        /// <param name="printer"></param>

        public void SetRelativeTime(IPrinter printer)
        {
            // Starts from the tick count of the current local time. The span is used only for the
            // subtraction from startTs below.
            TimeSpan ts = new TimeSpan(DateTime.Now.Ticks);

            // バージョン取得
            string kakinVersion = PrinterEx.GetKakinVersion(printer);

            // 3.2.5(0-3Byte目) MFP内部の時刻より取得する。標準と同期させる
            // バイナリのバージョンチェック
            bool enableVersion = PrinterEx.GetKakinByte(kakinVersion, 25);
            // When GetKakinByte reports true for this version and 25, the current UTC time
            // replaces local time. On a machine at UTC+9 this makes the difference from startTs
            // nine hours smaller before Duration is applied, given the same startTs.
            if (enableVersion == true)
            {
                // ユーザ入力のUTC時間より取得する
                ts = new TimeSpan(DateTime.UtcNow.Ticks);
            }

            // 相対時間
            TimeSpan espanTime = ts.Subtract(startTs);
            // Duration makes the span non-negative, and the invariant culture ensures a period as
            // the decimal separator, so splitting on "." keeps the whole seconds. For example,
            // 1234.567 seconds gives 1234, and an exact 1234 with no period stays 1234. The
            // fraction is dropped, not rounded.
            string[] splitTimes = Regex.Split(espanTime.Duration().TotalSeconds.ToString(CultureInfo.InvariantCulture), "[.]");

            // Only the whole-seconds text is formatted into setRelativeTime and sent.
            string pjlInfo = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), String.Format(setRelativeTime, splitTimes[0]),false);

            // WSエラーをログに書きこんでいる為、呼び出し元はexception.messgeを見て遷移先を判断している。

            if (string.IsNullOrEmpty(pjlInfo))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.WS, GaiaLevel.ERROR);
            }
        }

        /// <summary>
        /// Same computation as the overload above. The sender is reset before the version is read,
        /// and the command is sent through it.
        /// </summary>
        public void SetRelativeTime(IComPjlSender sender, IPrinter printer)
        {
            sender.ResetResponse();
            TimeSpan ts = new TimeSpan(DateTime.Now.Ticks);

            // バージョン取得
            string kakinVersion = PrinterEx.GetKakinVersion(printer);

            // 3.2.5(0-3Byte目) MFP内部の時刻より取得する。標準と同期させる
            // バイナリのバージョンチェック
            bool enableVersion = PrinterEx.GetKakinByte(kakinVersion, 25);
            if (enableVersion == true)
            {
                // ユーザ入力のUTC時間より取得する
                ts = new TimeSpan(DateTime.UtcNow.Ticks);
            }

            // 相対時間
            TimeSpan espanTime = ts.Subtract(startTs);
            string[] splitTimes = Regex.Split(espanTime.Duration().TotalSeconds.ToString(CultureInfo.InvariantCulture), "[.]");

            string pjlInfo = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), String.Format(setRelativeTime, splitTimes[0]), false);

            // WSエラーをログに書きこんでいる為、呼び出し元はexception.messgeを見て遷移先を判断している。

            if (string.IsNullOrEmpty(pjlInfo))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.WS, GaiaLevel.ERROR);
            }
        }
        #endregion
        #endregion

        #region IGetPrinter メンバ

        #region GetPin/Collection

        /// <summary>
        /// Builds one Pin for the given id without sending the list command first. The possible
        /// attributes are fetched from the same address and passed into InitPin.
        /// </summary>
        public Pin GetPin(IPrinter printer, string pinId)
        {
            return InitPin(printer.GetBasicProperty("IP"), pinId,
                                InitPinPossibleAttributes(printer.GetBasicProperty("IP")));
        }

        public List<Pin> GetPin(IPrinter printer)
        {
            // Lists all PIN ids. The reply is expected as lines in which each id is indented by a
            // tab.
            string pjlInfo = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), getAllPinCommand, true);
            if (string.IsNullOrEmpty(pjlInfo))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.WS, GaiaLevel.ERROR);
            }
            List<Pin> pinsList = new List<Pin>();
            // Splitting on CRLF gives one element per reply line. A trailing CRLF gives a final
            // empty element, which the pattern below rejects because it requires a leading tab.
            string[] pinsIdsToArr = Regex.Split(pjlInfo, "\r\n");
            foreach (string pinIdFormattedTabs in pinsIdsToArr)
            {
                // Accepts only a line that starts with a tab and has no further tabs or spaces
                // after it. A line holding only a tab also matches and yields an empty id.
                if (Regex.IsMatch(pinIdFormattedTabs, @"^[\t][a-z,A-Z,0-9]*$"))
                {
                    // Removes the tab, leaving the bare id.
                    string pinId = Regex.Replace(pinIdFormattedTabs, @"[\t]", String.Empty);
                    // InitPinPossibleAttributes runs again for every matched line. Three ids
                    // therefore cause three attribute lookups as well as three InitPin calls.
                    pinsList.Add(InitPin(printer.GetBasicProperty("IP"), pinId,
                                InitPinPossibleAttributes(printer.GetBasicProperty("IP"))));
                }
            }

            // Checked only after the loop. If any line after the first starts with FAILED, the
            // result is null instead of the list already built, so callers must handle null as
            // well as an empty list.
            if (pjlInfo.Contains("\r\nFAILED"))
            {
                return null;
            }
            return pinsList;
        }
        /// <summary>
        /// Collects only the ids and leaves building the Pin objects to the three-argument
        /// overload. No FAILED check is made here, so whatever ids matched are passed on.
        /// </summary>
        public List<Pin> GetPin(IComPjlSender sender, IPrinter printer)
        {
            sender.ResetResponse();
            string pjlInfo = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), getAllPinCommand, true);
            if (string.IsNullOrEmpty(pjlInfo))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.WS, GaiaLevel.ERROR);
            }
            List<string> pinsIdsList = new List<string>();
            string[] pinsIdsToArr = Regex.Split(pjlInfo, "\r\n");
            foreach (string pinIdFormattedTabs in pinsIdsToArr)
            {
                if (Regex.IsMatch(pinIdFormattedTabs, @"^[\t][a-z,A-Z,0-9]*$"))
                {
                    string pinId = Regex.Replace(pinIdFormattedTabs, @"[\t]", String.Empty);
                    pinsIdsList.Add(pinId);
                }
            }

            // The same sender is passed on. It is not reset again in this method before the call.
            return GetPin(sender, printer, pinsIdsList);
        }
        #endregion
        #region GetCapmLoginName

        /// <summary>
        /// Builds one login-name entry for the given name, with possible attributes fetched first
        /// from the same address.
        /// </summary>
        public CapmLoginName GetCapmLoginName(IPrinter printer, string capmLoginName)
        {
            return InitCapmLoginName(printer.GetBasicProperty("IP"), capmLoginName,
                                     InitCapmLoginNamePossibleAttributes(printer.GetBasicProperty("IP")));
        }
        /// <summary>
        /// Lists all login names. It follows the same steps as the PIN listing but uses a looser
        /// line filter.
        /// </summary>
        public List<CapmLoginName> GetCapmLoginName(IPrinter printer)
        {
            string pjlInfo = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), getAllCapmLoginNameCommand, true);
            if (string.IsNullOrEmpty(pjlInfo))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.WS, GaiaLevel.ERROR);
            }
            List<CapmLoginName> capmLoginNameList = new List<CapmLoginName>();
            string[] capmLoginNameIdsToArr = Regex.Split(pjlInfo, "\r\n");
            foreach (string capmLoginNameIdFormattedTabs in capmLoginNameIdsToArr)
            {
                // Takes any line that starts with a tab, whatever follows it, including spaces.
                // The Replace below strips every tab in the line, not only the leading one, so a
                // name with an inner tab comes out joined.
                if (Regex.IsMatch(capmLoginNameIdFormattedTabs, @"^[\t].*$"))
                {
                    string capmLoginNameId = Regex.Replace(capmLoginNameIdFormattedTabs, @"[\t]", String.Empty);
                    // Possible attributes are fetched again for each name, as in the PIN listing.
                    capmLoginNameList.Add(InitCapmLoginName(printer.GetBasicProperty("IP"), capmLoginNameId,
                                InitCapmLoginNamePossibleAttributes(printer.GetBasicProperty("IP"))));
                }
            }

            // A line starting with FAILED turns the whole result into null, even when names were
            // parsed before it.
            if (pjlInfo.Contains("\r\nFAILED"))
            {
                return null;
            }
            return capmLoginNameList;
        }
        /// <summary>
        /// Sender-based listing. It collects the names and delegates building them to the
        /// three-argument overload, with no FAILED check of its own.
        /// </summary>
        public List<CapmLoginName> GetCapmLoginName(IComPjlSender sender, IPrinter printer)
        {
            sender.ResetResponse();
            string pjlInfo = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), getAllCapmLoginNameCommand, true);
            if (string.IsNullOrEmpty(pjlInfo))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.WS, GaiaLevel.ERROR);
            }
            List<string> capmLoginNameIdsList = new List<string>();
            string[] capmLoginNameIdsToArr = Regex.Split(pjlInfo, "\r\n");
            foreach (string capmLoginNameIdFormattedTabs in capmLoginNameIdsToArr)
            {
                if (Regex.IsMatch(capmLoginNameIdFormattedTabs, @"^[\t].*$"))
                {
                    string capmLoginNameId = Regex.Replace(capmLoginNameIdFormattedTabs, @"[\t]", String.Empty);
                    capmLoginNameIdsList.Add(capmLoginNameId);
                }
            }

            return GetCapmLoginName(sender, printer, capmLoginNameIdsList);
        }
        #endregion
        #region GetCapmApplication

        /// <summary>
        /// Builds one application entry for the given id, with possible attributes fetched first
        /// from the same address.
        /// </summary>
        public CapmApplication GetCapmApplication(IPrinter printer, string capmApplication)
        {
            return InitCapmApplication(printer.GetBasicProperty("IP"), capmApplication,
                                     InitCapmApplicationPossibleAttributes(printer.GetBasicProperty("IP")));
        }
        /// <summary>
        /// Lists all applications. It uses the same line filter, tab stripping and FAILED rule as
        /// the login-name listing.
        /// </summary>
        public List<CapmApplication> GetCapmApplication(IPrinter printer)
        {
            string pjlInfo = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), getAllCapmApplicationCommand, true);
            if (string.IsNullOrEmpty(pjlInfo))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.WS, GaiaLevel.ERROR);
            }
            List<CapmApplication> capmApplicationList = new List<CapmApplication>();
            string[] capmApplicationIdsToArr = Regex.Split(pjlInfo, "\r\n");
            foreach (string capmApplicationIdFormattedTabs in capmApplicationIdsToArr)
            {
                // Any tab-led line is accepted. Every tab in it is removed to form the id.
                if (Regex.IsMatch(capmApplicationIdFormattedTabs, @"^[\t].*$"))
                {
                    string capmApplicationId =
                        Regex.Replace(capmApplicationIdFormattedTabs, @"[\t]", String.Empty);
                    capmApplicationList.Add(InitCapmApplication(printer.GetBasicProperty("IP"), capmApplicationId,
                                InitCapmApplicationPossibleAttributes(printer.GetBasicProperty("IP"))));
                }
            }

            // Returns null rather than a partial list when a line starts with FAILED.
            if (pjlInfo.Contains("\r\nFAILED"))
            {
                return null;
            }
            return capmApplicationList;
        }

        /// <summary>
        /// Collects application ids only and hands them to the three-argument overload. A FAILED
        /// line is not checked here.
        /// </summary>
        public List<CapmApplication> GetCapmApplication(IComPjlSender sender, IPrinter printer)
        {
            sender.ResetResponse();
            string pjlInfo = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), getAllCapmApplicationCommand, true);
            if (string.IsNullOrEmpty(pjlInfo))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.WS, GaiaLevel.ERROR);
            }
            List<string> capmApplicationIdsList = new List<string>();
            string[] capmApplicationIdsToArr = Regex.Split(pjlInfo, "\r\n");
            foreach (string capmApplicationIdFormattedTabs in capmApplicationIdsToArr)
            {
                if (Regex.IsMatch(capmApplicationIdFormattedTabs, @"^[\t].*$"))
                {
                    string capmApplicationId =
                        Regex.Replace(capmApplicationIdFormattedTabs, @"[\t]", String.Empty);
                    capmApplicationIdsList.Add(capmApplicationId);
                }
            }

            return GetCapmApplication(sender, printer, capmApplicationIdsList);
        }
        #endregion
        #region GetCapmDocument

        /// <summary>
        /// Builds one document entry for the given id, with possible attributes fetched first from
        /// the same address.
        /// </summary>
        public CapmDocument GetCapmDocument(IPrinter printer, string capmDocument)
        {
            return InitCapmDocument(printer.GetBasicProperty("IP"), capmDocument,
                                     InitCapmDocumentPossibleAttributes(printer.GetBasicProperty("IP")));
        }
        /// <summary>
        /// Lists all documents with the same parsing as the application listing. Each accepted line
        /// costs its own attribute lookup.
        /// </summary>
        public List<CapmDocument> GetCapmDocument(IPrinter printer)
        {
            string pjlInfo = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), getAllCapmDocumentCommand, true);
            if (string.IsNullOrEmpty(pjlInfo))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.WS, GaiaLevel.ERROR);
            }
            List<CapmDocument> capmDocumentList = new List<CapmDocument>();
            string[] capmDocumentIdsToArr = Regex.Split(pjlInfo, "\r\n");
            foreach (string capmDocumentIdFormattedTabs in capmDocumentIdsToArr)
            {
                if (Regex.IsMatch(capmDocumentIdFormattedTabs, @"^[\t].*$"))
                {
                    string capmDocumentId =
                        Regex.Replace(capmDocumentIdFormattedTabs, @"[\t]", String.Empty);
                    capmDocumentList.Add(InitCapmDocument(printer.GetBasicProperty("IP"), capmDocumentId,
                                InitCapmDocumentPossibleAttributes(printer.GetBasicProperty("IP"))));
                }
            }

            // Returns null when any line after the first starts with FAILED.
            if (pjlInfo.Contains("\r\nFAILED"))
            {
                return null;
            }
            return capmDocumentList;
        }
        /// <summary>
        /// Collects document ids and delegates building them to the three-argument overload. No
        /// FAILED check is made here.
        /// </summary>
        public List<CapmDocument> GetCapmDocument(IComPjlSender sender, IPrinter printer)
        {
            sender.ResetResponse();
            string pjlInfo = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), getAllCapmDocumentCommand, true);
            if (string.IsNullOrEmpty(pjlInfo))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.WS, GaiaLevel.ERROR);
            }
            List<string> capmDocumentIdsList = new List<string>();
            string[] capmDocumentIdsToArr = Regex.Split(pjlInfo, "\r\n");
            foreach (string capmDocumentIdFormattedTabs in capmDocumentIdsToArr)
            {
                if (Regex.IsMatch(capmDocumentIdFormattedTabs, @"^[\t].*$"))
                {
                    string capmDocumentId =
                        Regex.Replace(capmDocumentIdFormattedTabs, @"[\t]", String.Empty);
                    capmDocumentIdsList.Add(capmDocumentId);
                }
            }

            return GetCapmDocument(sender, printer, capmDocumentIdsList);
        }
        #endregion
        #region GetCapmHostName

        /// <summary>
        /// Builds one host-name entry for the given name, with possible attributes fetched first
        /// from the same address.
        /// </summary>
        public CapmHostName GetCapmHostName(IPrinter printer, string capmHostName)
        {
            return InitCapmHostName(printer.GetBasicProperty("IP"), capmHostName,
                                     InitCapmHostNamePossibleAttributes(printer.GetBasicProperty("IP")));
        }
        /// <summary>
        /// Lists all host names. It uses the same tab-led line filter and FAILED-to-null rule as
        /// the other Capm listings.
        /// </summary>
        public List<CapmHostName> GetCapmHostName(IPrinter printer)
        {
            string pjlInfo = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), getAllCapmHostNameCommand, true);
            if (string.IsNullOrEmpty(pjlInfo))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.WS, GaiaLevel.ERROR);
            }
            List<CapmHostName> capmHostNameList = new List<CapmHostName>();
            string[] capmHostNameIdsToArr = Regex.Split(pjlInfo, "\r\n");
            foreach (string capmHostNameIdFormattedTabs in capmHostNameIdsToArr)
            {
                if (Regex.IsMatch(capmHostNameIdFormattedTabs, @"^[\t].*$"))
                {
                    string capmHostNameId = Regex.Replace(capmHostNameIdFormattedTabs, @"[\t]", String.Empty);
                    capmHostNameList.Add(InitCapmHostName(printer.GetBasicProperty("IP"), capmHostNameId,
                                InitCapmHostNamePossibleAttributes(printer.GetBasicProperty("IP"))));
                }
            }

            // A FAILED line discards the parsed names and yields null.
            if (pjlInfo.Contains("\r\nFAILED"))
            {
                return null;
            }
            return capmHostNameList;
        }
        /// <summary>
        /// Collects host names and delegates building them to the three-argument overload. No
        /// FAILED check is made here.
        /// </summary>
        public List<CapmHostName> GetCapmHostName(IComPjlSender sender, IPrinter printer)
        {
            sender.ResetResponse();
            string pjlInfo = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), getAllCapmHostNameCommand, true);
            if (string.IsNullOrEmpty(pjlInfo))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.WS, GaiaLevel.ERROR);
            }
            List<string> capmHostNameIdsList = new List<string>();
            string[] capmHostNameIdsToArr = Regex.Split(pjlInfo, "\r\n");
            foreach (string capmHostNameIdFormattedTabs in capmHostNameIdsToArr)
            {
                if (Regex.IsMatch(capmHostNameIdFormattedTabs, @"^[\t].*$"))
                {
                    string capmHostNameId = Regex.Replace(capmHostNameIdFormattedTabs, @"[\t]", String.Empty);
                    capmHostNameIdsList.Add(capmHostNameId);
                }
            }

            return GetCapmHostName(sender, printer, capmHostNameIdsList);
        }
        #endregion

        #region GetAcquireLogsOnlyMode

        /// <summary>
        /// ログのみ取得モード
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public LogMode GetAcquireLogsOnlyMode(IPrinter printer)
        {
            string pjlInfo = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), getAcquireLogsOnlyModeCommand, true);
            if (string.IsNullOrEmpty(pjlInfo))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.WS, GaiaLevel.ERROR);
            }


            // Any occurrence of FAILED anywhere in the reply, not only at the start of a line,
            // raises an exception here. The listing methods return null in that case instead.
            if (pjlInfo.Contains("FAILED"))
            {
                throw new GaiaException("GetAcquireLogsOnlyMode failed", GaiaError.WS, GaiaLevel.ERROR);
            }

            // The reply is reduced by TryParseMaxCountResultToStr before the mode test, and the
            // result replaces pjlInfo.
            pjlInfo = TryParseMaxCountResultToStr(pjlInfo);

            // Only the substring ON decides the result. Text containing ON gives LogMode.ON, and
            // anything else, such as OFF, gives LogMode.OFF.
            if (!pjlInfo.Contains("ON"))
            {
                return LogMode.OFF;
            }
            else
            {
                return LogMode.ON;
            }
        }

        /// <summary>
        /// Same checks and ON test as the overload above. The sender is reset before the query is
        /// sent through it.
        /// </summary>
        public LogMode GetAcquireLogsOnlyMode(IComPjlSender sender, IPrinter printer)
        {
            sender.ResetResponse();
            string pjlInfo = PJLInfoGetter.GetPJLInfo(sender, printer.GetBasicProperty("IP"), getAcquireLogsOnlyModeCommand, true);
            if (string.IsNullOrEmpty(pjlInfo))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.WS, GaiaLevel.ERROR);
            }


            if (pjlInfo.Contains("FAILED"))
            {
                throw new GaiaException("GetAcquireLogsOnlyMode failed", GaiaError.WS, GaiaLevel.ERROR);
            }

            pjlInfo = TryParseMaxCountResultToStr(pjlInfo);

            if (!pjlInfo.Contains("ON"))
            {
                return LogMode.OFF;
            }
            else
            {
                return LogMode.ON;
            }
        }
        #endregion

        #region GetAcquireLogsMode
        /// <summary>
        /// ログ取得モード
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public LogMode GetAcquireLogsMode(IPrinter printer)
        {
            // Same steps as GetAcquireLogsOnlyMode with the log-mode query. A FAILED reply throws
            // with this method's own message.
            string pjlInfo = PJLInfoGetter.GetPJLInfo(printer.GetBasicProperty("IP"), getAcquireLogsModeCommand, true);
            if (string.IsNullOrEmpty(pjlInfo))
            {
                throw new GaiaException("JA_WSCONNECTERR", GaiaError.WS, GaiaLevel.ERROR);
            }

            if (pjlInfo.Contains("FAILED"))
            {
                throw new GaiaException("GetAcquireLogsMode failed", GaiaError.WS, GaiaLevel.ERROR);
            }

            pjlInfo = TryParseMaxCountResultToStr(pjlInfo);

            // As in the logs-only getter, text containing ON gives LogMode.ON, and anything else
            // gives LogMode.OFF.
            if (!pjlInfo.Contains("ON"))
            {
                return LogMode.OFF;
            }
            else
            {
                return LogMode.ON;
            }
        }
        #endregion
        #endregion
    }
}
