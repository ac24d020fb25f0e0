/*
 * Extension methods on IPrinter that send every device operation through the printer's access
 * controller, using a held-open PJL connection for the printer's IP when there is one. Open and
 * Close keep senders in a static, lock-guarded dictionary keyed by IP, so printer objects with the
 * same IP share one connection. Call picks the controller overload that takes a sender or the one
 * without it, depending on whether a sender is registered. WithSender serves operations that exist
 * here only with a sender: it reuses the registered one or opens one for the single call, and
 * throws when that connection fails. The settings part reads and writes per-printer values in the
 * "PrinterSetting" store, including a saved status string that the flag checks read by character
 * position or hand to the model's executor, so GetLatestKakinVersion must run before those flags
 * reflect the device.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Common.Printer
{
    using Ralmevex.Valronia.Biz.Printer;

    /// <summary>
    /// プリンタ操作の窓口。Every device call goes to the printer's access controller; when the
    /// printer was opened with Open, the controller's sender overload is used with that
    /// connection until Close.
    /// </summary>
    public static partial class PrinterEx
    {
        /// <summary>
        /// 金融取引関連状態の保存キー（PrinterSetting）
        /// </summary>
        private const string KakinVersionKey = "KakinVersion";

        /// <summary>
        /// Open中のPJL接続（IP毎）
        /// </summary>
        private static readonly Dictionary<string, IComPjlSender> OpenSenders = new Dictionary<string, IComPjlSender>();

        #region 接続

        /// <summary>
        /// プリンタとのPJL接続を開く
        /// </summary>
        public static bool Open(this IPrinter printer)
        {
            // The IP is the registry key, so a printer whose IP property changes between Open and
            // Close can no longer find its sender.
            var ip = printer.GetBasicProperty(PrinterMetaFixedColumn.IP.ToString());
            // Closing first means a second Open for the same IP replaces the old connection
            // instead of leaking it: the old sender is removed, closed and disposed before the new
            // one is made.
            Close(printer);
            var sender = CreateSender(ip);
            // On failure the new sender is disposed and never registered, so later calls keep
            // using the sender-less overloads and Open reports false.
            if (!sender.Open())
            {
                sender.Dispose();
                return false;
            }

            // Only the dictionary update is locked; the network open above runs outside the lock
            // so other threads can still look up senders meanwhile.
            lock (OpenSenders)
            {
                OpenSenders[ip] = sender;
            }

            return true;
        }

        /// <summary>
        /// Openで開いた接続を閉じる
        /// </summary>
        public static void Close(this IPrinter printer)
        {
            // A printer that was never opened, or whose IP is null, returns early and nothing is
            // sent to the device.
            var ip = printer.GetBasicProperty(PrinterMetaFixedColumn.IP.ToString());
            IComPjlSender sender;
            lock (OpenSenders)
            {
                if (ip == null || !OpenSenders.TryGetValue(ip, out sender))
                {
                    return;
                }

                // The entry is removed inside the lock, so only this thread ends up holding the
                // sender that it closes and disposes below.
                OpenSenders.Remove(ip);
            }

            // Close and dispose run after the lock is released, so a slow disconnect does not
            // block other threads' lookups; the using block disposes the sender even if Close
            // throws.
            using (sender)
            {
                sender.Close();
            }
        }

        /// <summary>
        /// Each call builds a new sender from the component factories; the sender is not opened
        /// here, and the caller must Open it and later dispose it.
        /// </summary>
        private static IComPjlSender CreateSender(string ip)
        {
            return ComApiFactory.GetInstance().GetComponent().GetPjlManager().GetPjlSender(ip);
        }

        /// <summary>
        /// Returns the sender registered by Open for this printer's IP, or null when there is none
        /// or the IP is null.
        /// </summary>
        private static IComPjlSender GetOpenSender(IPrinter printer)
        {
            var ip = printer.GetBasicProperty(PrinterMetaFixedColumn.IP.ToString());
            IComPjlSender sender;
            lock (OpenSenders)
            {
                // The lookup is done under the same lock as Open and Close, but the sender it
                // returns can still be closed by another thread after the lock is released.
                return ip != null && OpenSenders.TryGetValue(ip, out sender) ? sender : null;
            }
        }

        /// <summary>
        /// Runs exactly one of the two delegates: withSender gets the registered connection, alone
        /// is used when nothing is open. Each caller passes the matching controller overloads, so
        /// the result type is the same either way.
        /// </summary>
        private static T Call<T>(IPrinter printer, Func<IComPjlSender, T> withSender, Func<T> alone)
        {
            var sender = GetOpenSender(printer);
            return sender != null ? withSender(sender) : alone();
        }

        /// <summary>
        /// Same choice as the generic Call, for operations that return nothing.
        /// </summary>
        private static void Call(IPrinter printer, System.Action<IComPjlSender> withSender, System.Action alone)
        {
            var sender = GetOpenSender(printer);
            if (sender != null)
            {
                withSender(sender);
            }
            else
            {
                alone();
            }
        }

        /// <summary>
        /// For calls that need a sender: the opened one, or one opened for this call only.
        /// </summary>
        private static T WithSender<T>(IPrinter printer, Func<IComPjlSender, T> call)
        {
            // A registered sender is used as is and left open; only a connection created here is
            // closed afterwards.
            var sender = GetOpenSender(printer);
            if (sender != null)
            {
                return call(sender);
            }

            // The temporary sender is never put into OpenSenders, so other calls running at the
            // same time do not see it, and using disposes it on every exit path.
            using (sender = CreateSender(printer.GetBasicProperty(PrinterMetaFixedColumn.IP.ToString())))
            {
                if (!sender.Open())
                {
                    // Unlike Call, there is no sender-less fallback here, so a failed connection
                    // becomes a GaiaException with WS_CONNECT_ERR instead of a return value.
                    throw new GaiaException("JA_WSCONNECTERR", GaiaError.WS_CONNECT_ERR, GaiaLevel.ERROR);
                }

                // The finally closes the temporary connection whether the call returns or throws;
                // the using above then disposes it.
                try
                {
                    return call(sender);
                }
                finally
                {
                    sender.Close();
                }
            }
        }

        #endregion

        #region 設定・状態

        /// <summary>
        /// プリンタ設定（"PrinterSetting"、キーはプリンタID）の値。無い時はnull
        /// </summary>
        public static string GetPrinterSetting(this IPrinter printer, string key)
        {
            // The printer ID is formatted with the invariant culture so the store key does not
            // depend on the machine's locale; for example, ID 1234 is always the key "1234", with
            // no group separators.
            var setting = SettingFactory.GetInstance().GetComponent().GetNormalSetting("PrinterSetting", Convert.ToString(printer.GetPrinterID(), CultureInfo.InvariantCulture));
            // A missing setting, a missing Info dictionary and a missing key all give null, so
            // callers cannot tell those cases apart.
            if (setting == null || setting.Info == null || !setting.Info.ContainsKey(key))
            {
                return null;
            }

            return setting.Info[key];
        }

        /// <summary>
        /// プリンタ設定の値を保存する
        /// </summary>
        public static void SetPrinterSetting(this IPrinter printer, string key, string value)
        {
            // Writes a SettingInfo whose Info dictionary holds only this one key; this method does
            // not read the existing entry first.
            SettingFactory.GetInstance().GetComponent().SetNormalSetting("PrinterSetting", new SettingInfo
            {
                Key = Convert.ToString(printer.GetPrinterID(), CultureInfo.InvariantCulture),
                Info = new Dictionary<string, string> { { key, value } }
            });
        }

        /// <summary>
        /// エージェント経由のプリンタか（基本属性AgentFlag）
        /// </summary>
        public static bool GetAgentFlag(this IPrinter printer)
        {
            bool flag;
            // bool.TryParse ignores case, so "True" and "TRUE" give true, while null, "1" or "yes"
            // fail to parse and give false.
            return bool.TryParse(printer.GetBasicProperty(PrinterMetaFixedColumn.AgentFlag.ToString()), out flag) && flag;
        }

        /// <summary>
        /// FX機か：機種名（ModelClass）に"RX"を含む。Decided from the model only, because
        /// GetAccessController itself asks this.
        /// </summary>
        public static bool IsFxPrinter(this IPrinter printer)
        {
            var model = printer.GetBasicProperty(PrinterMetaFixedColumn.ModelClass.ToString());
            // The test ignores case because the model name is upper-cased first; a model string
            // such as "model-rx1" counts, and a null model gives false.
            return model != null && model.ToUpperInvariant().Contains("RX");
        }

        /// <summary>
        /// OpenAPIモード（RefreshOpenAPIModeで更新される基本属性）
        /// </summary>
        public static string GetOpenAPIMode(this IPrinter printer)
        {
            // When GetAgentFlagP reports true, "AGENT" is returned without reading the stored mode
            // property.
            if (printer.GetAgentFlagP())
            {
                return "AGENT";
            }

            // A missing mode property becomes an empty string, so callers can compare the result
            // without a null check.
            return printer.GetBasicProperty(PrinterMetaFixedColumn.OpenApiMode.ToString()) ?? string.Empty;
        }

        /// <summary>
        /// 金融取引関連状態の idx 文字目が"1"か（2進数文字列）
        /// </summary>
        public static bool GetKakinByte(string kakinVersion, int index)
        {
            // Only the character '1' counts as set; a null string, a negative index or an index
            // past the end gives false. For example, "0010" with index 2 gives true, and the same
            // string with index 4 gives false.
            return kakinVersion != null && index >= 0 && index < kakinVersion.Length && kakinVersion[index] == '1';
        }

        /// <summary>
        /// 金融取引関連状態の idx 文字目："true"、"false"、範囲外は""
        /// </summary>
        public static string GetKakinByteEx(string kakinVersion, int index)
        {
            // Gives three possible answers so a caller can tell an unknown position from a cleared
            // one. For "0010", index 1 gives "false", index 2 gives "true", and index 4 or -1
            // gives "".
            if (kakinVersion == null || index < 0 || index >= kakinVersion.Length)
            {
                return string.Empty;
            }

            return kakinVersion[index] == '1' ? "true" : "false";
        }

        /// <summary>
        /// 保存済みの金融取引関連状態（プリンタに問い合わせない）
        /// </summary>
        public static string GetKakinVersion1(this IPrinter printer)
        {
            // Reads only what GetLatestKakinVersion last saved; before any save the result is an
            // empty string, and every flag derived from it is false.
            return GetPrinterSetting(printer, KakinVersionKey) ?? string.Empty;
        }

        /// <summary>
        /// プリンタから金融取引関連状態を取得して保存する
        /// </summary>
        public static string GetLatestKakinVersion(this IPrinter printer)
        {
            // This goes to the device through Call, so it uses the open connection when one is
            // registered.
            var version = GetKakinVersion(printer);
            // Saving the result is what makes GetKakinVersion1, IsOpenAPIJobLog and the
            // ExecuteFlag checks reflect the device; a failing query throws before anything is
            // overwritten.
            SetPrinterSetting(printer, KakinVersionKey, version);
            return version;
        }

        /// <summary>
        /// OpenAPIのジョブログか（金融取引関連状態の25文字目）
        /// </summary>
        public static bool IsOpenAPIJobLog(this IPrinter printer)
        {
            // Index 25 is zero-based, so this tests the 26th character of the saved string; a
            // string of 25 characters or fewer, or none saved yet, gives false.
            return GetKakinByte(GetKakinVersion1(printer), 25);
        }

        /// <summary>
        /// This and the following Is* checks run a named model executor on the saved status string;
        /// they do not contact the device themselves.
        /// </summary>
        public static bool IsCapm(this IPrinter printer)
        {
            return ExecuteFlag(printer, "IsCapm");
        }

        public static bool IsPanel(this IPrinter printer)
        {
            return ExecuteFlag(printer, "IsPanel");
        }

        public static bool IsLogFull(this IPrinter printer)
        {
            return ExecuteFlag(printer, "IsLogFull");
        }

        /// <summary>
        /// ログフルモードの設定がある機種か（IsLogFullと同じ判定）
        /// </summary>
        public static bool IsLogfullmode(this IPrinter printer)
        {
            // Just forwards to IsLogFull, so both names always give the same answer.
            return IsLogFull(printer);
        }

        public static bool IsJava(this IPrinter printer)
        {
            return ExecuteFlag(printer, "IsJava");
        }

        public static bool IsUserAuth(this IPrinter printer)
        {
            return ExecuteFlag(printer, "IsUserAuth");
        }

        public static bool IsVelrotroKakinLogSuport(this IPrinter printer)
        {
            return ExecuteFlag(printer, "IsVelrotroKakinLogSuport");
        }

        public static bool IsPrinterControl(this IPrinter printer)
        {
            return ExecuteFlag(printer, "IsPrinterControl");
        }

        /// <summary>
        /// 機種のExecutor（meta XMLのExecutor Name=）を保存済みの金融取引関連状態で実行する。
        /// A model without that executor answers false.
        /// </summary>
        private static bool ExecuteFlag(IPrinter printer, string name)
        {
            // Only the concrete Printer class carries the model type used to run executors; any
            // other IPrinter implementation, or a Printer without a type, answers false.
            var target = printer as Ralmevex.Valronia.Biz.Printer.Printer;
            if (target == null || target.type == null)
            {
                return false;
            }

            // The executor receives the printer, the executor name and the saved status string,
            // which is empty before GetLatestKakinVersion has stored one.
            var result = target.type.Execute(printer, name, GetKakinVersion1(printer));
            // Only a boxed true counts; null, a string such as "true" or any other type gives
            // false.
            return result is bool && (bool)result;
        }

        #endregion

        #region アクセスコントローラ

        /// <summary>
        /// From here on, each lambda calls printer.GetAccessController() itself, so the controller
        /// is fetched only on the branch Call chooses. The sender overload receives the registered
        /// connection first, and the other arguments are passed on unchanged.
        /// </summary>
        public static int GetPinMaxCount(this IPrinter printer)
        {
            // The count comes from whichever GetPinMaxCount overload matches the connection state;
            // this method does not cache or check the value.
            return Call(printer, s => printer.GetAccessController().GetPinMaxCount(s, printer), () => printer.GetAccessController().GetPinMaxCount(printer));
        }

        public static int GetCapmApplicationMaxCount(this IPrinter printer)
        {
            return Call(printer, s => printer.GetAccessController().GetCapmApplicationMaxCount(s, printer), () => printer.GetAccessController().GetCapmApplicationMaxCount(printer));
        }

        public static int GetCapmDocumentMaxCount(this IPrinter printer)
        {
            return Call(printer, s => printer.GetAccessController().GetCapmDocumentMaxCount(s, printer), () => printer.GetAccessController().GetCapmDocumentMaxCount(printer));
        }

        public static int GetCapmHostNameMaxCount(this IPrinter printer)
        {
            return Call(printer, s => printer.GetAccessController().GetCapmHostNameMaxCount(s, printer), () => printer.GetAccessController().GetCapmHostNameMaxCount(printer));
        }

        public static int GetCapmLoginNameMaxCount(this IPrinter printer)
        {
            return Call(printer, s => printer.GetAccessController().GetCapmLoginNameMaxCount(s, printer), () => printer.GetAccessController().GetCapmLoginNameMaxCount(printer));
        }

        // The whole-list readers take the per-entry overloads: the sender overloads send one batch even for an empty
        // list, and a device leaves an empty batch unanswered.
        public static List<Pin> GetPin(this IPrinter printer)
        {
            // This goes straight to the controller and does not pass the connection registered by
            // Open, even when one exists.
            return printer.GetAccessController().GetPin(printer);
        }

        public static List<CapmApplication> GetCapmApplication(this IPrinter printer)
        {
            return printer.GetAccessController().GetCapmApplication(printer);
        }

        public static List<CapmDocument> GetCapmDocument(this IPrinter printer)
        {
            return printer.GetAccessController().GetCapmDocument(printer);
        }

        public static List<CapmHostName> GetCapmHostName(this IPrinter printer)
        {
            return printer.GetAccessController().GetCapmHostName(printer);
        }

        public static List<CapmLoginName> GetCapmLoginName(this IPrinter printer)
        {
            return printer.GetAccessController().GetCapmLoginName(printer);
        }

        /// <summary>
        /// The public name says "values" but it forwards to the controller's
        /// GetPinPossibleAttributes; the four Capm variants below map their names the same way.
        /// </summary>
        public static List<Attribute> GetAllPinPossibleValues(this IPrinter printer)
        {
            return Call(printer, s => printer.GetAccessController().GetPinPossibleAttributes(s, printer), () => printer.GetAccessController().GetPinPossibleAttributes(printer));
        }

        public static List<Attribute> GetAllCapmApplicationPossibleValues(this IPrinter printer)
        {
            return Call(printer, s => printer.GetAccessController().GetCapmApplicationPossibleAttributes(s, printer), () => printer.GetAccessController().GetCapmApplicationPossibleAttributes(printer));
        }

        public static List<Attribute> GetAllCapmDocumentPossibleValues(this IPrinter printer)
        {
            return Call(printer, s => printer.GetAccessController().GetCapmDocumentPossibleAttributes(s, printer), () => printer.GetAccessController().GetCapmDocumentPossibleAttributes(printer));
        }

        public static List<Attribute> GetAllCapmHostNamePossibleValues(this IPrinter printer)
        {
            return Call(printer, s => printer.GetAccessController().GetCapmHostNamePossibleAttributes(s, printer), () => printer.GetAccessController().GetCapmHostNamePossibleAttributes(printer));
        }

        public static List<Attribute> GetAllCapmLoginNamePossibleValues(this IPrinter printer)
        {
            return Call(printer, s => printer.GetAccessController().GetCapmLoginNamePossibleAttributes(s, printer), () => printer.GetAccessController().GetCapmLoginNamePossibleAttributes(printer));
        }

        /// <summary>
        /// The name/PIN list readers and writers below return key/value pairs exactly as the
        /// controller builds them; nothing here filters or reorders them.
        /// </summary>
        public static List<KeyValuePair<string, string>> GetNamePinList(this IPrinter printer)
        {
            return Call(printer, s => printer.GetAccessController().GetNamePinList(s, printer), () => printer.GetAccessController().GetNamePinList(printer));
        }

        /// <summary>
        /// The input list is captured by the lambdas and passed to whichever overload runs, so the
        /// caller's list object reaches the controller unchanged.
        /// </summary>
        public static List<KeyValuePair<string, string>> SetNamePin(this IPrinter printer, List<KeyValuePair<string, string>> namePins)
        {
            return Call(printer, s => printer.GetAccessController().SetNamePin(s, printer, namePins), () => printer.GetAccessController().SetNamePin(printer, namePins));
        }

        public static void ResetNamePin(this IPrinter printer)
        {
            Call(printer, s => printer.GetAccessController().ResetNamePin(s, printer), () => printer.GetAccessController().ResetNamePin(printer));
        }

        public static List<KeyValuePair<string, string>> DeleteNamePin(this IPrinter printer, List<KeyValuePair<string, string>> namePins)
        {
            return Call(printer, s => printer.GetAccessController().DeleteNamePin(s, printer, namePins), () => printer.GetAccessController().DeleteNamePin(printer, namePins));
        }

        public static List<KeyValuePair<string, string>> GetNamePwList(this IPrinter printer)
        {
            return Call(printer, s => printer.GetAccessController().GetNamePwList(s, printer), () => printer.GetAccessController().GetNamePwList(printer));
        }

        public static List<KeyValuePair<string, string>> SetNamePw(this IPrinter printer, List<KeyValuePair<string, string>> list)
        {
            return Call(printer, s => printer.GetAccessController().SetNamePw(s, printer, list), () => printer.GetAccessController().SetNamePw(printer, list));
        }

        public static void ResetNamePw(this IPrinter printer)
        {
            Call(printer, s => printer.GetAccessController().ResetNamePw(s, printer), () => printer.GetAccessController().ResetNamePw(printer));
        }

        public static List<KeyValuePair<string, string>> DeleteNamePw(this IPrinter printer, List<KeyValuePair<string, string>> list)
        {
            return Call(printer, s => printer.GetAccessController().DeleteNamePw(s, printer, list), () => printer.GetAccessController().DeleteNamePw(printer, list));
        }

        /// <summary>
        /// This is the live device query; GetKakinVersion1 reads only the saved copy, and
        /// GetLatestKakinVersion calls this and stores the result.
        /// </summary>
        public static string GetKakinVersion(this IPrinter printer)
        {
            return Call(printer, s => printer.GetAccessController().GetKakinVersion(s, printer), () => printer.GetAccessController().GetKakinVersion(printer));
        }

        /// <summary>
        /// Forwards to the controller's GetVelrotroSystem; the dictionary is returned as the
        /// controller builds it.
        /// </summary>
        public static Dictionary<string, string> InfoVelrotroSystem(this IPrinter printer)
        {
            return Call(printer, s => printer.GetAccessController().GetVelrotroSystem(s, printer), () => printer.GetAccessController().GetVelrotroSystem(printer));
        }

        public static LogMode GetAcquireLogsOnlyMode(this IPrinter printer)
        {
            return Call(printer, s => printer.GetAccessController().GetAcquireLogsOnlyMode(s, printer), () => printer.GetAccessController().GetAcquireLogsOnlyMode(printer));
        }

        public static void SetAcquireLogsOnlyMode(this IPrinter printer, LogMode mode)
        {
            Call(printer, s => printer.GetAccessController().SetAcquireLogsOnlyMode(s, printer, mode), () => printer.GetAccessController().SetAcquireLogsOnlyMode(printer, mode));
        }

        public static LogMode GetAcquireLogsMode(this IPrinter printer)
        {
            return Call(printer, s => printer.GetAccessController().GetAcquireLogsMode(s, printer), () => printer.GetAccessController().GetAcquireLogsMode(printer));
        }

        public static void SetAcquireLogsMode(this IPrinter printer, LogMode mode)
        {
            Call(printer, s => printer.GetAccessController().SetAcquireLogsMode(s, printer, mode), () => printer.GetAccessController().SetAcquireLogsMode(printer, mode));
        }

        public static string GetKakinServerId(this IPrinter printer)
        {
            return Call(printer, s => printer.GetAccessController().GetKakinServerId(s, printer), () => printer.GetAccessController().GetKakinServerId(printer));
        }

        /// <summary>
        /// The server ID is passed as an int here, although GetKakinServerId returns it as a
        /// string.
        /// </summary>
        public static void SetKakinServerId(this IPrinter printer, int serverId)
        {
            Call(printer, s => printer.GetAccessController().SetKakinServerId(s, printer, serverId), () => printer.GetAccessController().SetKakinServerId(printer, serverId));
        }

        public static PrintPolicy GetPrintPolicy(this IPrinter printer)
        {
            return Call(printer, s => printer.GetAccessController().GetPrintPolicy(s, printer), () => printer.GetAccessController().GetPrintPolicy(printer));
        }

        public static void SetPrintPolicy(this IPrinter printer, PrintPolicy policy)
        {
            Call(printer, s => printer.GetAccessController().SetPrintPolicy(s, printer, policy), () => printer.GetAccessController().SetPrintPolicy(printer, policy));
        }

        public static AuthMode GetDefaultAuthMode(this IPrinter printer)
        {
            return Call(printer, s => printer.GetAccessController().GetDefaultAuthMode(s, printer), () => printer.GetAccessController().GetDefaultAuthMode(printer));
        }

        public static void SetDefaultAuthMode(this IPrinter printer, AuthMode mode)
        {
            Call(printer, s => printer.GetAccessController().SetDefaultAuthMode(s, printer, mode), () => printer.GetAccessController().SetDefaultAuthMode(printer, mode));
        }

        public static UserAuthMode GetUserAuthMode(this IPrinter printer)
        {
            return Call(printer, s => printer.GetAccessController().GetUserAuthMode(s, printer), () => printer.GetAccessController().GetUserAuthMode(printer));
        }

        public static void SetUserAuthMode(this IPrinter printer, UserAuthMode mode)
        {
            Call(printer, s => printer.GetAccessController().SetUserAuthMode(s, printer, mode), () => printer.GetAccessController().SetUserAuthMode(printer, mode));
        }

        public static LogFullMode GetKakinLogFullMode(this IPrinter printer)
        {
            return Call(printer, s => printer.GetAccessController().GetKakinLogFullMode(s, printer), () => printer.GetAccessController().GetKakinLogFullMode(printer));
        }

        public static void SetKakinLogFullMode(this IPrinter printer, LogFullMode mode)
        {
            Call(printer, s => printer.GetAccessController().SetKakinLogFullMode(s, printer, mode), () => printer.GetAccessController().SetKakinLogFullMode(printer, mode));
        }

        public static int GetKakinNumMaxName(this IPrinter printer)
        {
            return Call(printer, s => printer.GetAccessController().GetKakinNumMaxName(s, printer), () => printer.GetAccessController().GetKakinNumMaxName(printer));
        }

        public static int GetEditLockCounter(this IPrinter printer)
        {
            return Call(printer, s => printer.GetAccessController().GetEditLockCounter(s, printer), () => printer.GetAccessController().GetEditLockCounter(printer));
        }

        public static void SetEditLockCounter(this IPrinter printer, int counter)
        {
            Call(printer, s => printer.GetAccessController().SetEditLockCounter(s, printer, counter), () => printer.GetAccessController().SetEditLockCounter(printer, counter));
        }

        public static string GetEngineBlackDrumLimit(this IPrinter printer)
        {
            return Call(printer, s => printer.GetAccessController().GetEngineBlackDrumLimit(s, printer), () => printer.GetAccessController().GetEngineBlackDrumLimit(printer));
        }

        public static string GetEngineYellowDrumLimit(this IPrinter printer)
        {
            return Call(printer, s => printer.GetAccessController().GetEngineYellowDrumLimit(s, printer), () => printer.GetAccessController().GetEngineYellowDrumLimit(printer));
        }

        public static string GetEngineCyanDrumLimit(this IPrinter printer)
        {
            return Call(printer, s => printer.GetAccessController().GetEngineCyanDrumLimit(s, printer), () => printer.GetAccessController().GetEngineCyanDrumLimit(printer));
        }

        public static string GetEngineMagentaDrumLimit(this IPrinter printer)
        {
            return Call(printer, s => printer.GetAccessController().GetEngineMagentaDrumLimit(s, printer), () => printer.GetAccessController().GetEngineMagentaDrumLimit(printer));
        }

        public static string GetClearDrumLimit(this IPrinter printer)
        {
            return Call(printer, s => printer.GetAccessController().GetClearDrumLimit(s, printer), () => printer.GetAccessController().GetClearDrumLimit(printer));
        }

        public static string GetWhiteDrumLimit(this IPrinter printer)
        {
            return Call(printer, s => printer.GetAccessController().GetWhiteDrumLimit(s, printer), () => printer.GetAccessController().GetWhiteDrumLimit(printer));
        }

        public static void SetRelativeTime(this IPrinter printer)
        {
            Call(printer, s => printer.GetAccessController().SetRelativeTime(s, printer), () => printer.GetAccessController().SetRelativeTime(printer));
        }

        /// <summary>
        /// Forwards to GetFsdirlist; name, entry and count are passed through in the same order.
        /// </summary>
        public static Dictionary<string, string> FSDirList(this IPrinter printer, string name, int entry, int count)
        {
            return Call(printer, s => printer.GetAccessController().GetFsdirlist(s, printer, name, entry, count), () => printer.GetAccessController().GetFsdirlist(printer, name, entry, count));
        }

        public static string DinquireVelrotroICcardSecondAuthable(this IPrinter printer)
        {
            return Call(printer, s => printer.GetAccessController().DinquireVelrotroICcardSecondAuthable(s, printer), () => printer.GetAccessController().DinquireVelrotroICcardSecondAuthable(printer));
        }

        public static string DinquireVelrotroJavaFunctionMap(this IPrinter printer)
        {
            return Call(printer, s => printer.GetAccessController().DinquireVelrotroJavaFunctionMap(s, printer), () => printer.GetAccessController().DinquireVelrotroJavaFunctionMap(printer));
        }

        public static string FSUpload(this IPrinter printer, string name, int offset, int size)
        {
            return Call(printer, s => printer.GetAccessController().FSUpload(s, printer, name, offset, size), () => printer.GetAccessController().FSUpload(printer, name, offset, size));
        }

        /// <summary>
        /// The arguments go on in size, name, data order, which differs from FSUpload's name-first
        /// order.
        /// </summary>
        public static void FSDownload(this IPrinter printer, int size, string name, byte[] data)
        {
            Call(printer, s => printer.GetAccessController().FSDownload(s, printer, size, name, data), () => printer.GetAccessController().FSDownload(printer, size, name, data));
        }

        public static void DefaultVelrotroICcardSecondAuthable(this IPrinter printer, string mode)
        {
            Call(printer, s => printer.GetAccessController().DefaultVelrotroICcardSecondAuthable(s, printer, mode), () => printer.GetAccessController().DefaultVelrotroICcardSecondAuthable(printer, mode));
        }

        public static void VelrotroSystemReboot(this IPrinter printer)
        {
            Call(printer, s => printer.GetAccessController().VelrotroSystemReboot(s, printer), () => printer.GetAccessController().VelrotroSystemReboot(printer));
        }

        public static void FSDelete(this IPrinter printer, string name)
        {
            Call(printer, s => printer.GetAccessController().FSDelete(s, printer, name), () => printer.GetAccessController().FSDelete(printer, name));
        }

        /// <summary>
        /// The password bytes are passed through as given; nothing here copies or clears them.
        /// </summary>
        public static bool CheckPassword(this IPrinter printer, byte[] bytes)
        {
            return Call(printer, s => printer.GetAccessController().CheckPassword(s, printer, bytes), () => printer.GetAccessController().CheckPassword(printer, bytes));
        }

        public static int DinquireNum(this IPrinter printer)
        {
            return Call(printer, s => printer.GetAccessController().DinquireNum(s, printer), () => printer.GetAccessController().DinquireNum(printer));
        }

        public static void SetDefaultAccessControl(this IPrinter printer)
        {
            Call(printer, s => printer.GetAccessController().SetDefaultAccessControl(s, printer), () => printer.GetAccessController().SetDefaultAccessControl(printer));
        }

        public static void DeleteDefaultAccessControl(this IPrinter printer)
        {
            Call(printer, s => printer.GetAccessController().DeleteDefaultAccessControl(s, printer), () => printer.GetAccessController().DeleteDefaultAccessControl(printer));
        }

        /// <summary>
        /// The boolean result from the controller is returned as is; this method does not update
        /// the OpenApiMode property that GetOpenAPIMode reads.
        /// </summary>
        public static bool SetOpenAPIMode(this IPrinter printer, string mode)
        {
            return Call(printer, s => printer.GetAccessController().SetOpenAPIMode(s, printer, mode), () => printer.GetAccessController().SetOpenAPIMode(printer, mode));
        }

        public static string PjlDinquire(this IPrinter printer, string key)
        {
            return Call(printer, s => printer.GetAccessController().PjlDinquire(s, printer, key), () => printer.GetAccessController().PjlDinquire(printer, key));
        }

        public static void PjlDefault(this IPrinter printer, string key, string value)
        {
            Call(printer, s => printer.GetAccessController().PjlDefault(s, printer, key, value), () => printer.GetAccessController().PjlDefault(printer, key, value));
        }

        public static string GetVelrotroUser(this IPrinter printer)
        {
            return Call(printer, s => printer.GetAccessController().GetVelrotroUser(s, printer), () => printer.GetAccessController().GetVelrotroUser(printer));
        }

        public static void DeleteAllPin(this IPrinter printer)
        {
            Call(printer, s => printer.GetAccessController().DeleteAllPin(s, printer), () => printer.GetAccessController().DeleteAllPin(printer));
        }

        public static bool SupportAccessControl(this IPrinter printer)
        {
            return Call(printer, s => printer.GetAccessController().SupportAccessControl(s, printer), () => printer.GetAccessController().SupportAccessControl(printer));
        }

        public static void SetDuplexMode(this IPrinter printer, int value)
        {
            Call(printer, s => printer.GetAccessController().SetDuplexMode(s, printer, value), () => printer.GetAccessController().SetDuplexMode(printer, value));
        }

        public static int GetVenderId(this IPrinter printer)
        {
            return Call(printer, s => printer.GetAccessController().GetVenderId(s, printer), () => printer.GetAccessController().GetVenderId(printer));
        }

        public static bool RegistPassword(this IPrinter printer, string password)
        {
            return Call(printer, s => printer.GetAccessController().RegistPassword(s, printer, password), () => printer.GetAccessController().RegistPassword(printer, password));
        }

        /// <summary>
        /// From here to the end, calls go through WithSender: without a prior Open, each call opens
        /// and closes its own connection and throws when it cannot connect. Calling Open first lets
        /// a series of these calls share one connection.
        /// </summary>
        public static List<Pin> AddPin(this IPrinter printer, List<string> pinIds)
        {
            // The ID list goes to the controller's sender overload; the returned Pin list is
            // whatever the controller builds from the device's answers.
            return WithSender(printer, s => printer.GetAccessController().AddPin(s, printer, pinIds));
        }

        public static List<CapmLoginName> AddCapmLoginName(this IPrinter printer, List<string> names)
        {
            return WithSender(printer, s => printer.GetAccessController().AddCapmLoginName(s, printer, names));
        }

        public static List<CapmApplication> AddCapmApplication(this IPrinter printer, List<string> names)
        {
            return WithSender(printer, s => printer.GetAccessController().AddCapmApplication(s, printer, names));
        }

        public static List<CapmDocument> AddCapmDocument(this IPrinter printer, List<string> names)
        {
            return WithSender(printer, s => printer.GetAccessController().AddCapmDocument(s, printer, names));
        }

        public static List<CapmHostName> AddCapmHostName(this IPrinter printer, List<string> names)
        {
            return WithSender(printer, s => printer.GetAccessController().AddCapmHostName(s, printer, names));
        }

        /// <summary>
        /// This overload fetches only the listed entries over one connection, while the no-argument
        /// GetPin above reads the whole list without a sender.
        /// </summary>
        public static List<Pin> GetPin(this IPrinter printer, List<string> pinIds)
        {
            return WithSender(printer, s => printer.GetAccessController().GetPin(s, printer, pinIds));
        }

        public static List<CapmLoginName> GetCapmLoginName(this IPrinter printer, List<string> names)
        {
            return WithSender(printer, s => printer.GetAccessController().GetCapmLoginName(s, printer, names));
        }

        public static List<CapmApplication> GetCapmApplication(this IPrinter printer, List<string> names)
        {
            return WithSender(printer, s => printer.GetAccessController().GetCapmApplication(s, printer, names));
        }

        public static List<CapmDocument> GetCapmDocument(this IPrinter printer, List<string> names)
        {
            return WithSender(printer, s => printer.GetAccessController().GetCapmDocument(s, printer, names));
        }

        public static List<CapmHostName> GetCapmHostName(this IPrinter printer, List<string> names)
        {
            return WithSender(printer, s => printer.GetAccessController().GetCapmHostName(s, printer, names));
        }

        /// <summary>
        /// Save and Delete return key/value pairs from the controller as given; WithSender adds
        /// only connection handling around them.
        /// </summary>
        public static List<KeyValuePair<string, string>> SavePin(this IPrinter printer, List<Pin> pins)
        {
            return WithSender(printer, s => printer.GetAccessController().SavePin(s, printer, pins));
        }

        public static List<KeyValuePair<string, string>> SaveCapmLoginName(this IPrinter printer, List<CapmLoginName> list)
        {
            return WithSender(printer, s => printer.GetAccessController().SaveCapmLoginName(s, printer, list));
        }

        public static List<KeyValuePair<string, string>> SaveCapmApplication(this IPrinter printer, List<CapmApplication> list)
        {
            return WithSender(printer, s => printer.GetAccessController().SaveCapmApplication(s, printer, list));
        }

        public static List<KeyValuePair<string, string>> SaveCapmDocument(this IPrinter printer, List<CapmDocument> list)
        {
            return WithSender(printer, s => printer.GetAccessController().SaveCapmDocument(s, printer, list));
        }

        public static List<KeyValuePair<string, string>> SaveCapmHostName(this IPrinter printer, List<CapmHostName> list)
        {
            return WithSender(printer, s => printer.GetAccessController().SaveCapmHostName(s, printer, list));
        }

        /// <summary>
        /// Deletes by ID through a sender; DeleteAllPin above clears everything and uses Call, so
        /// it can also run with no connection open.
        /// </summary>
        public static List<KeyValuePair<string, string>> DeletePin(this IPrinter printer, List<string> pinIds)
        {
            return WithSender(printer, s => printer.GetAccessController().DeletePin(s, printer, pinIds));
        }

        public static List<KeyValuePair<string, string>> DeleteCapmLoginName(this IPrinter printer, List<string> names)
        {
            return WithSender(printer, s => printer.GetAccessController().DeleteCapmLoginName(s, printer, names));
        }

        public static List<KeyValuePair<string, string>> DeleteCapmApplication(this IPrinter printer, List<string> names)
        {
            return WithSender(printer, s => printer.GetAccessController().DeleteCapmApplication(s, printer, names));
        }

        public static List<KeyValuePair<string, string>> DeleteCapmDocument(this IPrinter printer, List<string> names)
        {
            return WithSender(printer, s => printer.GetAccessController().DeleteCapmDocument(s, printer, names));
        }

        public static List<KeyValuePair<string, string>> DeleteCapmHostName(this IPrinter printer, List<string> names)
        {
            return WithSender(printer, s => printer.GetAccessController().DeleteCapmHostName(s, printer, names));
        }

        #endregion
    }
}
